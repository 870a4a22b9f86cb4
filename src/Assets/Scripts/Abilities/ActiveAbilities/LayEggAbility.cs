/*
 * Lays an egg where the animal stands. The ability is its own activator, so it needs no nearby
 * item, and the button's cooldown is set to coolDown seconds.
 */
using UnityEngine;

//откладывание яйца
public class LayEggAbility : ActiveAbility
{
    public float coolDown = 30;

    public override void AbilityStart()
    {
        base.AbilityStart();

        AddActivator(this);
    }

    public override void Act()
    {
        base.Act();

        GameObject egg = Instantiate(GamePrefabs.Instance.cockroachSimulatorItems.egg, animal.transform.position, animal.transform.rotation);
        egg.GetComponent<CockroachEgg>().parent = this;

        if (buttonCoolDown != null)
            buttonCoolDown.SetTimer(coolDown);
    }
}
