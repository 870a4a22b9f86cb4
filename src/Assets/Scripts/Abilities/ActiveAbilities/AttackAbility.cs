using UnityEngine;

//атака: активна, пока в триггере живой враг
public class AttackAbility : ActiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float damage = 10;
    public StatBar enemyHealthBar;

    Health enemy;

    public override void AbilityStart()
    {
        base.AbilityStart();

        triggerCollider.itemCheckers.Add(this);
    }

    public override bool CheckItem(GameObject item)
    {
        Animal a = item.GetComponent<Animal>();
        if (a != null && a.side != animal.side)
        {
            Health health = a.GetAbility<Health>();
            if (health != null && health.Value > 0)
            {
                enemy = health;
                AddActivator(item);
                return true;
            }
        }
        return false;
    }

    public override void UncheckItem(GameObject item)
    {
        if (RemoveActivator(item) && enemy != null && enemy.animal.gameObject == item)
        {
            enemy = null;
        }
    }

    public override void Act()
    {
        base.Act();

        if (enemy == null)
            return;

        animal.animator.SetTrigger("attack");
        Health target = enemy;
        bool killed = target.ApplyDamage(damage + level * 5, true);

        if (playerAbility)
        {
            ShowEnemyHealth(target.Value / target.maxValue);
            if (killed)
                CountKill(target.animal);
        }

        if (killed)
        {
            enemy = null;
            RemoveActivator(target.animal.gameObject);
        }
    }

    //убийства игрока засчитываются в задания
    public static void CountKill(Animal victim)
    {
        if (victim.GetAbility<BossAbility>() != null)
            Mission.Progress(TaskType.KillBoss, 1);
        else if (victim.side == Animal.Side.Enemie)
            Mission.Progress(TaskType.KillPredator, 1);
        else
            Mission.Progress(TaskType.KillPeacefulAnimal, 1);
    }

    public void ShowEnemyHealth(float fraction)
    {
        enemyHealthBar.gameObject.SetActive(fraction > 0);
        enemyHealthBar.FillAmount = fraction;
    }
}
