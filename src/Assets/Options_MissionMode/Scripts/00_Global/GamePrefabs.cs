/*
 * Spawns configured prefabs at scene points when the scene wakes, then watches each spawned object
 * and frees its point once the object is destroyed. The static Instance is looked up lazily in the
 * scene and becomes the parent of each item's container. Each GameItem keeps a list of spawned
 * objects and a list of free points, and SpawnItem and CheckSpawned move points between them. With
 * keepCount, a destroyed object is replaced at a random free point. Other scripts read the public
 * prefab arrays through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePrefabs : MonoBehaviour
{
    static GamePrefabs instance;
    public static GamePrefabs Instance
    {
        get
        {
            // The scene is searched only while the cached reference is null, and that includes
            // after the found object has been destroyed.
            if(instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }
            return instance;
        }
    }

    [System.Serializable]
    public class CockroachSimulatorItems
    {
        public GameObject egg;
        public Transform[] humanWaypoints;
    }

    public CockroachSimulatorItems cockroachSimulatorItems;

    [System.Serializable]
    public class GameItem
    {
        public string name;
        public string tag;

        public GameObject[] items;
        public Transform pointsContainer;

        [HideInInspector]
        public Transform container;

        [HideInInspector]
        public Transform[] points;
        public bool spawnAll = true;
        public int spawnCount;

        public bool keepCount;
        public bool randomYRotation = true;
        int checkIndex;

        List<Spawned> spawned;
        List<Transform> usefulPoints;

        public class Spawned
        {
            public GameObject go;
            public Transform point;

            public Spawned(GameObject _go, Transform _point)
            {
                go = _go;
                point = _point;
            }
        }

        /// <summary>
        /// Must run before CheckSpawned, because the first call creates the container and both
        /// tracking lists; later calls reuse them and add more objects. With spawnAll false, each
        /// spawn takes its point off the free list, so spawnCount points are picked without
        /// repeats.
        /// </summary>
        public void Spawn()
        {
            points = pointsContainer.Childs();

            if(container == null)
            {
                container = new GameObject(name).transform;
                container.parent = Instance.transform;

                usefulPoints = new List<Transform>(points);
                spawned = new List<Spawned>();
            }

            if(spawnAll)
            {
                for (int i = 0; i < points.Length; i++)
                {
                    SpawnItem(points[i]);
                }
            }
            else
            {
                for (int i = 0; i < spawnCount; i++)
                {
                    SpawnItem(usefulPoints.RandomItem());
                }
            }
        }

        void SpawnItem(Transform point)
        {
            Quaternion rot = randomYRotation ? QuaternionExtensions.RandomYRotation() : point.rotation;
            GameObject go = Instantiate(items.RandomItem(), point.position, rot) as GameObject;
            go.transform.parent = container;
            // An empty tag leaves the prefab's own tag in place.
            if(!string.Equals(tag, string.Empty))
            {
                go.tag = tag;
            }
            Spawned s = new Spawned(go, point);
            spawned.Add(s);
            // Taking the point out keeps later random picks off occupied points; CheckSpawned adds
            // it back when the object is gone.
            usefulPoints.Remove(point);
        }

        /// <summary>
        /// Checks one spawned entry per call and cycles through the list; when the index runs past
        /// the end, that call only wraps it back to 0.
        /// </summary>
        public void CheckSpawned()
        {
            if(checkIndex >= spawned.Count || checkIndex < 0)
            {
                checkIndex = 0;
                return;
            }

            // Destroyed Unity objects compare equal to null, and that is how a removed item is
            // detected here.
            if(spawned[checkIndex].go == null)
            {
                usefulPoints.Add(spawned[checkIndex].point);
                if(keepCount)
                {
                    SpawnItem(usefulPoints.RandomItem());
                }

                spawned.RemoveAt(checkIndex);
                // Stepping back cancels the increment below, so the entry that shifted into this
                // slot is checked next. With 3 entries and index 1 removed, the former index 2
                // becomes index 1 and is checked on the next call.
                checkIndex--;
            }
            checkIndex++;
        }
    }

    public GameItem[] items;

    public GameObject[] bots;
    public GameObject[] allys;

    public GameObject makeChildParticles;
    public GameObject childBot;

    public GameObject childGrowUpParticles;

    public GameObject mapMark;

    public GameObject mannequinCamera;

    /// <summary>
    /// Every item spawns once here; Update then checks one entry of each item per frame.
    /// </summary>
    void Awake()
    {
        foreach (var item in items)
        {
            item.Spawn();
        }
    }

	void Start ()
    {
	
	}

    void Update()
    {
        foreach (var item in items)
        {
            item.CheckSpawned();
        }
    }
}
