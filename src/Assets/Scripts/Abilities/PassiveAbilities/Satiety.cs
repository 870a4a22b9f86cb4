/*
 * Hunger stat that drains each tick and, once empty, hurts health by damageSpeed per second as
 * non-attack damage.
 */
using UnityEngine;

public class Satiety : StatAbility
{
    public float lowingSpeed = 0.5f;
    public float damageSpeed = 1;

    Health health;

    public override void AbilityStart()
    {
        base.AbilityStart();

        health = GetAbility<Health>();
    }

    public override void Act()
    {
        base.Act();

        //если сытость пустая, то отняли единичку жизни
        Value -= lowingSpeed * refreshTime;
        // Only a value of exactly zero triggers it; non-attack damage skips the hit sound and the
        // ally effect.
        if (Value == 0)
            health.ApplyDamage(damageSpeed * refreshTime, false);
    }
}
