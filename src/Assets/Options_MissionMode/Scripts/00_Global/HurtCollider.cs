/*
 * Damages any Animal standing inside the trigger once a delay has passed, and keeps a set number
 * of food objects spawned on its points. Food prefabs come from the GamePrefabs item named Food. A
 * food point counts as taken while it has any child, so food that is eaten or destroyed frees the
 * point. Update retries the food spawn every respawnTimer seconds, and the trigger callbacks share
 * enableTimer to delay damage and to show connectedObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class HurtCollider : MonoBehaviour
{
    public float hurtRate = 1;
    public float disableDelay;
    public GameObject connectedObject;

    public Transform[] foodPoints;
    public GameObject[] foodPrefabs;
    public int foodToSpawn = 3;
    public float respawnTimer = 5f;

    float lastSpawn;

    float lastModeChange;
    bool active;
    float enableTimer;

	void Awake ()
    {
        if(disableDelay > 0)
        {
            lastModeChange = Random.Range(-disableDelay, 0);
            connectedObject.SetActive(false);
        }
        else
        {
            active = true;
        }

        var list = new List<GamePrefabs.GameItem>(GamePrefabs.Instance.items);
        // Needs a GamePrefabs item named exactly Food; otherwise Find returns null and reading
        // items throws.
        foodPrefabs = list.Find(o => o.name.Equals("Food")).items;

        SpawnFood();
	}

    void SpawnFood()
    {
        List<Transform> freePoints = new List<Transform>(foodPoints);

        // Spawned food is parented to its point, so a point with children is treated as taken.
        int occupatedCount = freePoints.RemoveAll(o => o.childCount > 0);

        // When there are too few points nothing spawns and lastSpawn is not updated, so Update
        // tries again every frame.
        if(freePoints.Count + occupatedCount < foodToSpawn)
        {
            Debug.Log("Not enough points!");
            return;
        }  

        // Starting at the occupied count tops the food up to foodToSpawn: with 5 points, 2
        // occupied and foodToSpawn 3, one food is spawned.
        for (int i = occupatedCount; i < foodToSpawn; i++)
        {
            Transform randomPoint = freePoints.RandomItem();
            Instantiate(foodPrefabs.RandomItem(), randomPoint.position, randomPoint.rotation, randomPoint);
            freePoints.Remove(randomPoint);
        } 
        
        lastSpawn = Time.time;
    }
	
	void Update ()
    {
	    if(lastSpawn + respawnTimer < Time.time)
        {
            SpawnFood();
        }
	}

    void OnTriggerStay(Collider col)
    {
        Animal an = col.GetComponent<Animal>();
        if (an != null)
        {
            // The timer is shared by all Animals inside and grows once per staying Animal on each
            // physics step.
            enableTimer += Time.deltaTime;
            if(enableTimer > disableDelay)
            {
                if (connectedObject != null)
                {
                    connectedObject.SetActive(true);
                }

                Health health = an.GetAbility<Health>();
                RegenerationAbility regen = an.GetAbility<RegenerationAbility>();
                if (health != null)
                {
                    // Adding regenSpeed offsets the animal's regeneration: hurtRate 1 with
                    // regenSpeed 2 applies 3 damage per second.
                    float rate = hurtRate;
                    if (regen != null)
                    {
                        rate += regen.regenSpeed;
                    }
                    health.ApplyDamage(rate * Time.deltaTime, false, false);
                }
            }
            
            
        }
    }

    void OnTriggerExit(Collider col)
    {
        Animal an = col.GetComponent<Animal>();
        if(an != null)
        {
            // Any Animal leaving resets the delay and hides connectedObject, even while others are
            // still inside.
            enableTimer = 0;
            if (connectedObject != null)
            {
                connectedObject.SetActive(false);
            }
        }
    }
}
