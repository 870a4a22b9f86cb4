/*
 * An attack ability that registers with the animal's mouth trigger. It takes each living animal of
 * another side that enters as an activator. Act hits the first activator for 10 plus 5 per level,
 * e.g. 20 at level 2. For the player it also shows that enemy's health fraction and counts kills
 * toward mission tasks. RemoveDead runs every frame and before each hit, so dead or destroyed
 * targets stop keeping the ability active.
 */
using UnityEngine;

//атака: активна, пока в триггере живой враг
public class AttackAbility : ActiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float damage = 10;
    public StatBar enemyHealthBar;

    public override void AbilityStart()
    {
        base.AbilityStart();

        // Registration comes after base.AbilityStart, so the trigger only reports to an ability
        // whose state is already set.
        triggerCollider.itemCheckers.Add(this);
    }

    public override bool CheckItem(GameObject item)
    {
        Animal a = item.GetComponent<Animal>();
        // Same-side animals are never attacked, and a target with no Health or zero health is
        // refused.
        if (a != null && a.side != animal.side)
        {
            Health health = a.GetAbility<Health>();
            if (health != null && health.Value > 0)
            {
                AddActivator(item);
                return true;
            }
        }
        return false;
    }

    public override void UncheckItem(GameObject item)
    {
        RemoveActivator(item);
    }

    public override void Act()
    {
        base.Act();

        RemoveDead();
        if (activators.Count == 0)
            return;

        animal.animator.SetTrigger("attack");
        Health target = Enemy(activators[0]);
        // The kill flag returned here drives both the mission count and removing the target.
        bool killed = target.ApplyDamage(damage + level * 5, true);

        if (playerAbility)
        {
            ShowEnemyHealth(target.Value / target.maxValue);
            if (killed)
                CountKill(target.animal);
        }

        if (killed)
            RemoveActivator(target.animal.gameObject);
    }

    protected override void Update()
    {
        base.Update();

        RemoveDead();
    }

    //убитые враги (и суперударом) больше не активируют
    void RemoveDead()
    {
        // The cast-and-compare uses Unity's null check, so destroyed objects are dropped; || keeps
        // Enemy from being called on them. UpdateState runs only if something was removed.
        if (activators.RemoveAll(a => (GameObject)a == null || Enemy(a).Value <= 0) > 0)
            UpdateState();
    }

    static Health Enemy(object item)
    {
        return ((GameObject)item).GetComponent<Animal>().GetAbility<Health>();
    }

    //убийства игрока засчитываются в задания
    public static void CountKill(Animal victim)
    {
        // The boss check comes first, so a boss of the enemy side counts as KillBoss, not
        // KillPredator.
        if (victim.GetAbility<BossAbility>() != null)
            Mission.Progress(TaskType.KillBoss, 1);
        else if (victim.side == Animal.Side.Enemie)
            Mission.Progress(TaskType.KillPredator, 1);
        else
            Mission.Progress(TaskType.KillPeacefulAnimal, 1);
    }

    public void ShowEnemyHealth(float fraction)
    {
        // At zero the bar hides, so a kill leaves no empty enemy bar on screen.
        enemyHealthBar.gameObject.SetActive(fraction > 0);
        enemyHealthBar.FillAmount = fraction;
    }
}
