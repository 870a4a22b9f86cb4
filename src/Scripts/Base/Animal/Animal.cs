/*
 * Gives a game character one hub for its Ability components. Awake caches the Animator,
 * AudioSource and Rigidbody from its children, measures a size and wires up each child Ability.
 * Abilities are then found by type through a cache dictionary that falls back to scanning the
 * list. Collisions on this object are passed on to the abilities that added themselves to
 * collisionCheckers. An optional map marker follows the animal each frame and is destroyed with
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensionMethods;
using System;

public class Animal : MonoBehaviour {

    public enum Side {
        Ally,
        Neutral,
        Enemie
    }

    public Side side;
    [HideInInspector]
    public List<Ability> abilities;
    public AudioSource audioSource;
    public float size;
    /// <summary>
    /// Keyed by exact runtime type at start; the GetAbility methods also add entries for types they
    /// find by scanning, so later lookups skip the scan.
    /// </summary>
    protected Dictionary<Type, Ability> abilitiesDictionary;
    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public Animator animator;
    [HideInInspector]
    public Rigidbody rb;
    [ColorBackground(ColorBackground.ColorType.DebugOnly)]
    public List<Ability> collisionCheckers;
    public GameObject mapMark;

    protected virtual void Awake() {
        animator = GetComponentInChildren<Animator>();
        audioSource = GetComponentInChildren<AudioSource>();
        rb = GetComponentInChildren<Rigidbody>();
        CalculateSize();
        InitializeAbilities();
    }

    /// <summary>
    /// Sums the bounds diagonal of every child renderer, then scales by the animator's local x
    /// scale. For example, two renderers with bounds (1,2,2) give 3 + 3 = 6, and a scale of 0.5
    /// makes size 3.
    /// </summary>
    protected virtual void CalculateSize() {
        size = 0;
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (var renderer in renderers) {
            size += renderer.bounds.size.magnitude;
        }
        size *= animator.transform.localScale.x;
    }

    //Fill list of animal abilities
    protected virtual void InitializeAbilities() {
        collisionCheckers = new List<Ability>();
        abilities = new List<Ability>(GetComponentsInChildren<Ability>());
        foreach (var a in abilities) {
            a.animal = this;
        }

        //Fill abilities dictionary
        abilitiesDictionary = new Dictionary<System.Type, Ability>();
        foreach (var a in abilities) {
            // If two abilities share a runtime type, only the first in child order is cached.
            if (!abilitiesDictionary.ContainsKey(a.GetType()))
                abilitiesDictionary.Add(a.GetType(), a);
        }

        //Invoke all awake methods
        foreach (var a in abilities) {
            a.AbilityAwake();
        }

        //Invoke all start methods
        foreach (var a in abilities) {
            a.AbilityStart();
        }
    }

    //Get ability by type. If can't return null.
    public T GetAbility<T>() where T : Ability {
        Ability result;
        // An exact-type hit returns at once; a base type misses here and goes to the scan below.
        if (abilitiesDictionary.TryGetValue(typeof(T), out result)) {
            return result as T;
        }

        foreach (var ability in abilities) {
            try {
                // A failed cast throws and is caught, so that ability is skipped; the first one
                // that casts is cached under typeof(T).
                var possibleAbility = (T)ability;
                if (possibleAbility != null) {
                    abilitiesDictionary.Add(typeof(T), possibleAbility);
                    return possibleAbility;
                }
            } catch (Exception) {
            }
        }
        return null;
    }

    public Ability GetAbility(System.Type abilityType) {
        Ability result;
        if (abilitiesDictionary.TryGetValue(abilityType, out result)) {
            return result;
        }

        foreach (var ability in abilities) {
            try {
                // Matches an ability whose class declares abilityType as a public nested type, not
                // one whose own type is abilityType.
                var list = new List<System.Type>(ability.GetType().GetNestedTypes());
                if (list.Contains(abilityType)) {
                    abilitiesDictionary.Add(abilityType, ability);
                    return ability;
                }
            } catch (Exception) {
            }
        }
        return null;
    }

    //Get all abilities of type.
    public List<T> GetAbilities<T>() where T : Ability {
        List<T> result = new List<T>();
        foreach (var ability in abilities) {
            try {
                T possibleAbility = (T)ability;
                if (possibleAbility != null) {
                    result.Add(possibleAbility);
                }
            } catch (Exception) {
            }
        }
        return result;
    }

    protected virtual void Update() {
        if (mapMark != null) {
            mapMark.transform.position = transform.position.XZ(mapMark.transform.position);
            mapMark.transform.eulerAngles = transform.eulerAngles.Y();
        }
    }

    protected virtual void OnDestroy() {
        Destroy(mapMark);
    }

    protected virtual void OnCollisionEnter(Collision col) {
        // Null entries are skipped, not removed.
        for (int i = 0; i < collisionCheckers.Count; i++) {
            if (collisionCheckers[i] != null)
                collisionCheckers[i].AnimalOnCollisionEnter(col);
        }
    }

    protected virtual void OnCollisionStay(Collision col) {
        for (int i = 0; i < collisionCheckers.Count; i++) {
            if (collisionCheckers[i] != null)
                collisionCheckers[i].AnimalOnCollisionStay(col);
        }
    }

    protected virtual void OnCollisionExit(Collision col) {
        for (int i = 0; i < collisionCheckers.Count; i++) {
            if (collisionCheckers[i] != null)
                collisionCheckers[i].AnimalOnCollisionExit(col);
        }
    }
}
