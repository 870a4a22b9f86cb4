/*
 * Lets an animal carry a carcass, meaning food with an Animal component that is not fully eaten.
 * CheckItem, fed by the trigger collider, takes a carcass only while nothing is carried. Each Act
 * toggles carrying and passes the new value to the carcass's SetTrigger. Update holds the carried
 * carcass carryDistance ahead of the animal. While carrying, items that leave the collider keep
 * their activator and the carcass.
 */
using UnityEngine;

//перенос туши: берёт или бросает
public class GrabAbility : ActiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float carryDistance = .5f;

    Food carcass;
    bool carrying;

    public override void AbilityStart()
    {
        base.AbilityStart();

        triggerCollider.itemCheckers.Add(this);
    }

    public override bool CheckItem(GameObject item)
    {
        if (carrying || !item.CompareTag("food") || item.GetComponent<Animal>() == null || Food.Check(item).progress >= 1)
            return false;

        carcass = Food.Check(item);
        AddActivator(item);
        return true;
    }

    public override void UncheckItem(GameObject item)
    {
        if (!carrying && RemoveActivator(item))
        {
            carcass = null;
        }
    }

    public override void Act()
    {
        base.Act();

        if (carcass == null && activators.Count > 0)
            carcass = Food.Check(activators[0] as GameObject);
        if (carcass == null)
            return;

        carrying = !carrying;
        carcass.SetTrigger(carrying);
    }

    protected override void Update()
    {
        base.Update();

        //туша съедена или уничтожена: нести больше нечего
        if (carcass != null && carcass.progress >= 1)
        {
            RemoveActivator(carcass.gameObject);
            carcass = null;
        }
        // Losing the carcass ends carrying, so the next Act picks a carcass up instead of dropping
        // one.
        if (carcass == null)
            carrying = false;
        else if (carrying)
        {
            carcass.transform.position = animal.transform.position + animal.transform.forward * carryDistance;
        }
    }
}
