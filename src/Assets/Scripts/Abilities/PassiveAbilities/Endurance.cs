/*
 * Endurance stat that regenerates each tick. Movement reduces the regen, and flying turns it into
 * a drain. It also halves the speed of all move abilities when the stat goes low and doubles it
 * back when it returns to normal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Endurance : StatAbility
{
    public float regenRate = 10; //восстановление выносливости в секунду

    List<MoveAbility> moveAbilities;
    AttackAbility attackAbility;

    List<MoveAbility> activeMove;

    MoveAbility ActiveMove
    {
        get
        {
            // Exactly one move ability is expected to be active; zero or several logs an error and
            // gives null, which Act treats as no active move.
            activeMove = moveAbilities.Where(o => o.active).ToList<MoveAbility>();
            if(activeMove.Count != 1)
            {
                Debug.LogError("Ожидаемый результат: Move абилки должны включаться и выключаться правильно");
                return null;
            }
            return activeMove[0];
        }
    }

    public override void AbilityStart()
    {
        moveAbilities = GetAbilities<MoveAbility>();
        attackAbility = GetAbility<AttackAbility>();

        base.AbilityStart();
    }

    public override void Act()
    {
        base.Act();

        float change = regenRate;

        MoveAbility move = ActiveMove;

        float movingSpeed = animal.rb.velocity.magnitude;


        //если абилка не полет
        if (move != null && !(move as FlyAbility))
            movingSpeed = move.moveDirection.y;

        if (movingSpeed > 0)
        {
            // Example with regenRate 10: speed 0.2 gives 5 per second, and 0.4 or more gives 0.
            if (movingSpeed >= 0.4f)
                change = 0;
            else change /= 2;

        }

        // Flying overrides the above with a drain of 1 per second.
        if (move as FlyAbility)
            change = -1;

        Value += change * refreshTime;
    }

    public void Change(float change)
    {
        // Unlike Act, this change is not scaled by refreshTime.
        Value += change;
    }

    protected override void OnLowValue()
    {
        base.OnLowValue();
        foreach (MoveAbility moveAbility in moveAbilities)
        {
            moveAbility.speedMultiplyer *= 0.5f;
        }
    }

    protected override void OnNormalValue()
    {
        base.OnNormalValue();
        foreach (MoveAbility moveAbility in moveAbilities)
        {
            // Undoes the halving in OnLowValue exactly, provided the two callbacks alternate.
            moveAbility.speedMultiplyer *= 2;
        }
    }
}
