/*
 * Sleep need that drains each tick and forces the SleepAbility into sleep at 5 or less.
 */
using UnityEngine;

public class Sleepinness : StatAbility
{
    public float decreaseSpeed = 0.3f;

    SleepAbility sleepAbility;

    public override void AbilityStart()
    {
        base.AbilityStart();

        sleepAbility = GetAbility<SleepAbility>();
    }

    public override void Act()
    {
        base.Act();

        Value -= decreaseSpeed * refreshTime;

        if(Value <= 5)
        {
            // Called on each Act while the value stays at 5 or below.
            sleepAbility.ForcedSleep();
        }
    }

    public void Regen(float regen)
    {
        Value += regen;
    }
}
