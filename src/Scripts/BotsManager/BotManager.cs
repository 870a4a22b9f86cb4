/*
 * Keeps the bot count near maxBots and runs only bots near the player: Start spawns one bot per
 * waypoint plus allysCount allies, and Update checks botCheckStep bots per frame in turn and tops
 * up at random waypoints. Bots enter and leave the bots list from their own Awake and OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class BotManager : MonoBehaviour
{
    public float maxBotDistance = 30;
    public int maxBots = 200;
    public int allysCount = 5;
    public int botCheckStep = 10;
    public int currentStep;
    public Transform wayPointsContainer;
    [HideInInspector]
    public Transform[] wayPoints;
    public Transform allysPointsContainer;
    [HideInInspector]
    public Transform[] allysPoints;
    [HideInInspector]
    public List<Bot> bots;

    float sqrMaxBotDistance;
    Transform player;
    Transform botContainer;

    private static BotManager instance;
    public static BotManager Instance {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<BotManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        wayPoints = wayPointsContainer.Childs();
        allysPoints = allysPointsContainer.Childs();
    }

    void Start()
    {
        botContainer = new GameObject("BotsContainer").transform;
        player = Player.Instance.transform;
        // Squared distances avoid a square root: 30 units gives 900, so a bot 25 away (625) runs
        // and one 31 away (961) is turned off.
        sqrMaxBotDistance = maxBotDistance * maxBotDistance;
        Initialize();
    }

    void Update()
    {
        // With 25 bots and a step of 10, frames check 0-9, 10-19, then 20-24, after which 30
        // exceeds 25 and the cycle restarts.
        int startIndex = currentStep * botCheckStep;
        for (int i = startIndex; i < startIndex + botCheckStep && i < bots.Count; i++)
        {
            CheckBot(bots[i]);
        }

        currentStep++;
        if(currentStep * botCheckStep > bots.Count)
        {
            currentStep = 0;
        }

        InstantiateBots();
    }

    private void Initialize()
    {
        foreach (var wayPoint in wayPoints)
        {
            GameObject bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), wayPoint.position, wayPoint.rotation, botContainer);
            CheckBot(bot);
        }

        for (int i = 0; i < allysCount; i++)
        {
            Transform randomPair = allysPoints.RandomItem();
            GameObject bot = Instantiate(GamePrefabs.Instance.allys.RandomItem(), randomPair.position, randomPair.rotation, botContainer);
            CheckBot(bot);
        }
    }

    private void InstantiateBots()
    {
        // When each spawned prefab carries a Bot, its Awake adds it to bots during Instantiate, so
        // the bound shrinks as i grows: 180 of 200 bots gives 10 spawns this frame.
        for (int i = 0; i < maxBots - bots.Count; i++)
        {
            GameObject bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), wayPoints.RandomItem().position, Quaternion.identity, botContainer);
            CheckBot(bot);
        }
    }

    void CheckBot(Bot bot)
    {
        CheckBot(bot.gameObject);
    }

    void CheckBot(GameObject bot)
    {
        float sqrDistance = (player.position - bot.transform.position).sqrMagnitude;
        if (sqrDistance > sqrMaxBotDistance)
        {
            bot.SetActive(false);
        }
        else
        {
            bot.SetActive(true);
        }
    }
}
