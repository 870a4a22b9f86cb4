/*
 * Lets an animal feed on animals of another side that come into its trigger collider. CheckItem
 * hands dead ones to EatAbility at once and keeps the Health of living ones. Act checks those each
 * step and hands any at zero to EatAbility and, if present, GrabAbility. UncheckItem drops the
 * tracked Health and clears EatAbility's food when the item was its activator.
 */
using System.Collections.Generic;

using UnityEngine;

public class PredatorAbility : PassiveAbility
{
	public PlayerTriggerCollider triggerCollider;
	public bool playerCanMoveAnimals;

	EatAbility eatAbility;
	GrabAbility grabAbility;

	List<Health> itemsToCheck;

	public override void AbilityStart()
	{
		base.AbilityStart();

		eatAbility = animal.GetAbility<EatAbility>();
		grabAbility = GetAbility<GrabAbility>();

		triggerCollider.itemCheckers.Add(this);

		itemsToCheck = new List<Health>();
	}

	public override void Act()
    {
        base.Act();

		// Entries at zero stay in the list, so they are handed over again on every Act until they
		// are unchecked or become null.
		foreach (var health in itemsToCheck)
        {
            if (health != null)
            {
                if (health.Value == 0)
                {
					var victim = health.animal;
					victim.tag = "food";
					eatAbility.food = Food.Check(victim.gameObject);
					eatAbility.CheckItem(victim.gameObject);

					if (grabAbility != null)
					{
						grabAbility.CheckItem(victim.gameObject);
					}

				}
			}
            else
            {
				// The list cannot change inside foreach, so the loop stops after one removal; at
				// most one null entry is cleared per Act.
				itemsToCheck.Remove(health);
				break;
            }
        }
    }

    public override bool CheckItem(GameObject item)
    {
		// The true argument includes inactive children in the search for the Animal.
		var a = item.GetComponentInChildren<Animal>(true);

		if (a != null)
        {
			if (a.side != animal.side)
			{
				var h = a.GetAbility<Health>();
				if (h != null)
				{
					if (h.Value == 0)
					{
						a.tag = "food";
						eatAbility.food = Food.Check(item);
						eatAbility.CheckItem(item);
						// True only for a target already dead; a living target is tracked but
						// still returns false.
						return true;
					}
					else
					{
						itemsToCheck.Add(h);
					}
				}
			}
		}
		return false;
	}

    public override void UncheckItem(GameObject item)
	{
		base.UncheckItem(item);

		// food is cleared only when this item was actually one of EatAbility's activators.
		if (eatAbility.RemoveActivator(item))
		{
			eatAbility.food = null;
		}

		var a = item.GetComponentInChildren<Animal>(true);

		if (a != null)
		{
			if (a.side != animal.side)
			{
				var h = a.GetAbility<Health>();
				if (h != null)
				{
					itemsToCheck.Remove(h);
				}
			}
		}
	}
}
