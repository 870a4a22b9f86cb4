/*
 * Health stat that applies damage, runs death and resurrection, and flashes a screen overlay when
 * the player is hurt. ApplyDamage lowers Value and calls Die once it reaches zero or below. Die
 * deactivates every ability of the animal with this component as the key and freezes the
 * rigidbody. It then either ends the game for the player or updates the saved ally and child
 * counts. Resurrect reverses the animator, deactivator and constraint changes and refills health.
 */
using LANRIDOR;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Health : StatAbility
{
    public AudioClip attackedSound;
    public AudioClip deathSound;

    /// <summary>
    /// Real time of the player's last hit, set in ApplyDamage.
    /// </summary>
    public float lastDamage;

    Coroutine damageFadeCoroutine;

    GetAllysAbility getAllysAbility;

    public override void AbilityStart()
    {
        base.AbilityStart();
        getAllysAbility = GetAbility<GetAllysAbility>();
    }

    public void Resurrect()
    {
        animal.animator.SetBool("dead", false);
        // Fires the same die trigger as Die, but with dead set to false.
        animal.animator.SetTrigger("die");

        foreach (Ability ability in animal.abilities)
        {
            ability.RemoveDeactivator(this);
        }

        Rigidbody rb = animal.GetComponent<Rigidbody>();

        // Back to rotation-only freezing, replacing the position freeze set in Die.
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        UIController.Instance.damageFader.color = new Color(1, 1, 1, 0);
        Value = maxValue;
    }

    //урон. Возвращает умер ли бот
    public bool ApplyDamage(float damage, bool isAttack, bool playSound = true)
    {
        //если корова уже умерла, то дамаг не происходит
        if (Value == 0)
            return false;

        // A stat already at exactly zero returned false above, so a dead animal gets no second
        // Die.
        Value -= damage;

        if (playerAbility)
        {
            if (getAllysAbility != null)
            {
                if (isAttack)
                {
                    // Only attacks on the player can do this: with a 10% chance per hit, a random
                    // ally takes 9999 damage, and a null pick skips it.
                    if (UnityEngine.Random.value < 0.1f)
                    {
                        AllyAbility randomAlly = getAllysAbility.allies.RandomItem();
                        if (randomAlly != null)
                        {
                            randomAlly.GetAbility<Health>().ApplyDamage(9999, true);
                        }
                    }
                }
            }

            lastDamage = Time.realtimeSinceStartup;

            // A new hit restarts the fade from full opacity instead of running two fades at once.
            if (damageFadeCoroutine != null)
                StopCoroutine(damageFadeCoroutine);

            damageFadeCoroutine = StartCoroutine(DamageFadeCoroutine());
        }


        if (Value <= 0)
        {
            // A killing hit returns before the sound code, so the attacked sound plays only for
            // hits that are survived.
            Die();
            return true;
        }

        //визуализация урона
        if (playSound)
        {
            if (isAttack)
            {
                if (animal.audioSource != null && attackedSound != null)
                {
                    animal.audioSource.PlayOneShot(attackedSound);
                }
            }
        }
        return false;
    }

    public void Regen(float regen)
    {
        Value += regen;
    }

    IEnumerator DamageFadeCoroutine()
    {
        float timer = Time.time + 0.3f;
        Color c = Color.white;
        c.a = 1;
        float changePerFrame;

        while (timer > Time.time && c.a > 0)
        {
            // Fraction of the 0.3 s already passed: 0.15 s in gives alpha 0.5.
            changePerFrame = (Time.time - (timer - 0.3f)) / 0.3f;
            c.a = 1 - changePerFrame;
            UIController.Instance.damageFader.color = c;
            yield return 0;
        }

        // The overlay always ends fully transparent, whichever loop condition ended it.
        c.a = 0;
        UIController.Instance.damageFader.color = c;
    }

    void Die()
    {
        animal.animator.SetBool("dead", true);
        animal.animator.SetTrigger("die");

        foreach (Ability ability in animal.abilities)
        {
            ability.AddDeactivator(this);
        }

        Rigidbody rb = animal.GetComponent<Rigidbody>();

        // Freezes all position axes plus rotation so the body stays where it fell.
        rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;

        if (playerAbility)
        {
            GameManager.Instance.Lose();
        }
        else
        {
            AllyAbility ally = GetAbility<AllyAbility>();

            if(ally)
            {
                ChildAbility child = GetAbility<ChildAbility>();
                // A grown child is removed through its parent; otherwise the parent's child count
                // drops and is saved.
                if(child && child.parent.grownChilds.Exists(o => o.child == child))
                {
                    child.parent.RemoveGrownChild(child);
                }
                else if(child)
                {
                    child.parent.childsCount--;

                    PlayerPrefs.SetInt("childsCount", child.parent.childsCount);
                }
                GetAllysAbility followers = Player.Instance.GetAbility<GetAllysAbility>();
                // The saved ally count drops only if the ally was in the list and is flagged as an
                // ally.
                if(followers.allies.Remove(ally) && ally.isAlly)
                {
                    followers.alliesCount--;
                    PlayerPrefs.SetInt("alliesCount", followers.alliesCount);
                }
            }
        }
    }
}
