/*
 * Makes any object edible: Food.Check finds or attaches a Food on a target, Awake sizes it from
 * its renderers and gathers its solid colliders, and Eat raises a 0-to-1 progress by damage
 * divided by size until the eater is credited with size and the object is removed or, when
 * infinite, starts over.
 */
using System.Collections.Generic;
using UnityEngine;

public class Food : MonoBehaviour
{
    public bool infinite;
    public float size;
    public float progress;
    public bool isSpecial;
    public bool needToDestroyParent;
    public List<Collider> colliders;

    public static Food Check(GameObject target)
    {
        if(target == null)
        {
            return null;
        }
        Food food = target.GetComponent<Food>();
        if (food == null)
        {
            food = target.GetComponentInParent<Food>();
        }
        if (food == null)
        {
            // AddComponent runs Awake at once on an active object, so the renderer-based size is
            // computed first and then replaced by the animal's size.
            food = target.AddComponent<Food>();
            Animal animal = target.GetComponent<Animal>();
            if (animal != null)
            {
                food.size = animal.size;
                if (animal.GetAbility<BossAbility>() != null)
                {
                    food.isSpecial = true;
                }
            }
        }
        return food;
    }

    void Awake()
    {
        if (size == 0)
        {
            var renderers = GetComponentsInChildren<Renderer>();
            foreach (var item in renderers)
            {
                // Each renderer adds its world bounds' diagonal; bounds of 3 by 4 by 0 add 5.
                size += item.bounds.size.magnitude;
            }
        }

        colliders = new List<Collider>(GetComponentsInChildren<Collider>());
        for (int i = 0; i < colliders.Count; i++)
        {
            // Stepping i back after RemoveAt keeps the collider that slides into slot i from being
            // skipped; SetTrigger later toggles only colliders that were solid here.
            if (colliders[i].isTrigger)
            {
                colliders.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Returns the change in clamped progress: size 4, progress 0.5 and damage 1 give 0.75 and
    /// return 0.25; damage 3 reaches 1.25, credits the eater and returns 0.5.
    /// </summary>
    public float Eat(EatAbility target, float damage)
    {
        float oldProgress = progress >= 1 ? 1 : progress;
        if (progress < 1)
        {
            progress += damage / size;
            if (progress >= 1)
            {
                target.Ate(size);
                if (!infinite)
                {
                    transform.position = Vector3.down * -999999;
                    Destroy(this.gameObject, 1);
                    // The parent goes only when this is its last child, a little after the child
                    // itself.
                    if(needToDestroyParent && transform.parent.childCount == 1)
                    {
                        Destroy(transform.parent.gameObject, 1.1f);
                    }
                }
                else
                {
                    progress = 0;
                }
            }
        }
        float newProgress = progress >= 1 ? 1 : progress;
        return newProgress - oldProgress;
    }

    public void SetTrigger(bool isTrigger)
    {
        foreach (var item in colliders)
        {
            item.isTrigger = isTrigger;
        }
    }
}
