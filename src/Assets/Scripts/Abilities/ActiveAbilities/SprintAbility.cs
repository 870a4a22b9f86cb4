/*
 * Toggleable sprint that multiplies every MoveAbility's speed by a per-level factor while on, and
 * drains endurance each tick. It is kept off by its own deactivator: Enable removes it and applies
 * the factor, and Disable adds it back and divides the factor out. On the first scene it is hidden
 * and gets no references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility
{
    public float enduranceDecrease = 5;

    public Button button;

    public float[] perLevelSpeedMultipliers;

    List<MoveAbility> moveAbilities;
    Endurance endurance;

    float startTime;

    public override void AbilityStart()
    {
        // In scene 0 the move and endurance references are never set; Update guards with the same
        // scene check.
        if (Application.loadedLevel == 0)
        {
            gameObject.SetActive(false);
            AddDeactivator(this);
            return;
        }

        base.AbilityStart();

        moveAbilities = GetAbilities<MoveAbility>();
        endurance = GetAbility<Endurance>();
        // Sprint starts switched off.
        AddDeactivator(this);
    }

    void Update()
    {
        if(playerAbility && Application.loadedLevel != 0)
        {
            // The button locks at 5 or less, a higher threshold than the zero that Act checks.
            if(endurance.Value <= 5)
            {
                button.interactable = false;
                Disable();
            }
            else
            {
                button.interactable = true;
            }
        }
    }

    public void Enable()
    {
        if (!active && endurance.Value > 0)
        {
            RemoveDeactivator(this);
            foreach (MoveAbility moveAbility in moveAbilities)
            {
                // Dividing by the same factor in Disable restores the speed: with factor 1.5, a
                // multiplier of 1 becomes 1.5 and then 1 again. The active checks stop the factor
                // being applied twice.
                moveAbility.speedMultiplyer *= perLevelSpeedMultipliers[level];
            }
        }
    }

    public void Disable()
    {
        if (active)
        {
            AddDeactivator(this);
            foreach (MoveAbility moveAbility in moveAbilities)
            {
                moveAbility.speedMultiplyer /= perLevelSpeedMultipliers[level];
            }
        }
    }

    public override void Act()
    {
        base.Act();
        if (inMenu)
            return;

        if (active)
        {
            // Drain scales with tick length: 5 per second with a refreshTime of 0.5 removes 2.5
            // per tick.
            endurance.Value -= enduranceDecrease * refreshTime;
        }

        if (endurance.Value <= 0)
        {
            Disable();
        }
    }
}
