/*
 * Hatches an egg: parent must be set before Start, which reads the grow time from the parent's
 * GrowEggAbility, shows a progress bar and waits that long in a coroutine. Hatching spawns
 * cockroachesToSpawn random ally prefabs, pays 50 money, reports mission progress and plays a
 * sound before the egg goes half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CockroachEgg : MonoBehaviour {
    public int cockroachesToSpawn = 1;
    public Sprite eggProgressSprite;
    public LayEggAbility parent;
    GrowEggAbility growEggAbility;
    // Use this for initialization
    void Start () {
        growEggAbility = parent.GetAbility<GrowEggAbility>();
        UIController.Instance.NewProgressBar(eggProgressSprite, 0, 1, growEggAbility.currentGrowTime, false);
        StartCoroutine(Await());
	}

    IEnumerator Await()
    {
        yield return new WaitForSeconds(growEggAbility.currentGrowTime);
        SpawnCockroach();
    }

    void SpawnCockroach()
    {
        for (int i = 0; i < cockroachesToSpawn; i++)
        {
            // Each spawn keeps the egg's tilt and adds a random yaw between 0 and 360 degrees.
            Quaternion rotation = Quaternion.Euler((transform.localEulerAngles + Vector3.up * Random.Range(0f, 360f)));
            GameObject bot = Instantiate(GamePrefabs.Instance.allys.RandomItem(), transform.position, rotation);
        }

        Destroy(gameObject, .5f);
        LANRIDOR.GameManager.Instance.AddMoney(50);
        Mission.Progress(TaskType.GrowCockroach, cockroachesToSpawn);
        GetComponent<AudioSource>().Play();
    }
}
