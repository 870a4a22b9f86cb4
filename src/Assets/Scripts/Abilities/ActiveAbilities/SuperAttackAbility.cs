/*
 * Area special attack that becomes usable only while AttackAbility is active. Act spends a fixed
 * endurance cost and starts a 10-unit button cooldown. It then plays the attack animation and
 * damages every animal of another side listed in the trigger collider.
 */
using UnityEngine;

public class SuperAttackAbility : ActiveAbility
{
    public float enduranceCost = 25;

    AttackAbility attackAbility;

    Endurance endurance;

    public PlayerTriggerCollider triggerCollider;

    public override void AbilityStart()
    {
        base.AbilityStart();

        attackAbility = GetAbility<AttackAbility>();
        endurance = GetAbility<Endurance>();
    }

    protected override void Update()
    {
        base.Update();

        //Если мы типа дрались то мы можем использовать агрессию
        if (attackAbility.active)
        {
            AddActivator(this);
        }
        else
        {
            RemoveActivator(this);
        }
    }

    public override void Act()
    {
        base.Act();

        // With too little endurance nothing happens, not even the cooldown.
        if (endurance.Value >= enduranceCost)
        {
            endurance.Value -= enduranceCost;
            buttonCoolDown.SetTimer(10);

            animal.animator.SetTrigger("specialAttack");
            foreach (GameObject o in triggerCollider.collidedObjects)
            {
                // Null entries in the collider list are skipped.
                if (o == null)
                    continue;

                // This local hides the field, so the owner's side is read through this.animal.
                Animal animal = o.GetComponent<Animal>();

                //Если это животное нам не соклан, то применяется удар по его жизням
                if (animal != null && animal.side != this.animal.side)
                {
                    Health health = animal.GetAbility<Health>();

                    if (health != null)
                    {
                        // Damage grows with level: level 2 deals 25 + 20 = 45. A kill is counted
                        // only for the player's own ability.
                        if (health.ApplyDamage(25 + level * 10, true) && playerAbility)
                            AttackAbility.CountKill(animal);

                        if (playerAbility)
                        {
                            // Shows the target's remaining health as a fraction of its maximum.
                            attackAbility.ShowEnemyHealth(health.Value / health.maxValue);
                        }
                    }
                }
            }

        }


    }
}
