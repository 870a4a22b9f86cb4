/*
 * Puts the animal to sleep. The ability is enabled by activators: a Home-tagged object in the
 * trigger collider, or the ability itself when sleep is forced. Using it runs a coroutine that
 * blacks out the screen, pauses game time for six real seconds, then restores sleepiness and full
 * health. Other abilities that were active are deactivated for the duration and released
 * afterwards. Sleepinness calls ForcedSleep when it runs low, which brings its own activator and a
 * smaller regen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SleepAbility : ActiveAbility
{
    public Sprite sleepSprite;

    public PlayerTriggerCollider triggerCollider;

    public float sleepTime = 5;
    public float forcedSleepRegen = 30;

    Sleepinness sleepiness;
    Health health;

    GameObject home;

    List<Ability> disabledAbilities;

    public override void AbilityStart()
    {
        base.AbilityStart();

        health = GetAbility<Health>();
        sleepiness = GetAbility<Sleepinness>();

        triggerCollider.itemCheckers.Add(this);

        gameObject.SetActive(false);
    }

    public override void Act()
    {
        base.Act();
        // Voluntary sleep passes 10000 as the regen, far above the forced amount, so sleeping at
        // home restores much more sleepiness.
        StartCoroutine(SleepCoroutine(10000));
    }

    public override bool CheckItem(GameObject item)
    {
        if (item.CompareTag("Home"))
        {
            // The last Home seen is kept so that UncheckItem removes the same object it added as
            // an activator.
            home = item;
            AddActivator(home);
            return true;
        }
        return false;
    }

    public override void UncheckItem(GameObject item)
    {
        if(item.CompareTag("Home"))
        {
            RemoveActivator(home);
        }
    }

    public void ForcedSleep()
    {
        // Self-activation keeps the ability usable away from Home; the coroutine's last step
        // removes it again.
        AddActivator(this);
        StartCoroutine(SleepCoroutine(forcedSleepRegen));
    }

    IEnumerator SleepCoroutine(float sleepinnessRegen)
    {
        //отключаем кнопку и прочие абилки
        button.gameObject.SetActive(false);

        // Only abilities active at this moment are recorded, so the release loop later does not
        // touch ones that were already off.
        disabledAbilities = new List<Ability>();
        foreach (Ability ability in animal.abilities)
        {
            if (ability != this)
            {
                if (ability.gameObject.activeSelf)
                {
                    disabledAbilities.Add(ability);
                    ability.AddDeactivator(this);
                }
            }
        }

        UIController.Instance.FadeTo(Color.black);

        // This wait uses scaled time and runs while the screen fades.
        yield return new WaitForSeconds(1.5f);

        // From here scaled time is frozen, so the loop below counts realtimeSinceStartup; a
        // WaitForSeconds would never finish while timeScale is 0.
        Time.timeScale = 0;
        UIController.Instance.ShowProgressBar(sleepSprite, 0, 1, 5, true);
        float startTime = Time.realtimeSinceStartup;

        while (startTime + 6 > Time.realtimeSinceStartup)
        {
            yield return 0;
        }

        Time.timeScale = 1;

        UIController.Instance.FadeTo(new Color(0, 0, 0, 0));

        sleepiness.Regen(sleepinnessRegen);
        health.Value = health.maxValue;

        foreach (Ability ability in disabledAbilities)
        {
            ability.RemoveDeactivator(this);
        }

        RemoveActivator(this);
    }
}
