/*
 * Covers the rest of scene 1: births, feeding children, eggs, missions and the win, spawn points,
 * the fire zone, bot switching, the human's weapon, the camera, signs, the controls panel, stat
 * bar flashing and the first-start tutorial. GiveBirth and Feed are public or internal statics so
 * other tests can bring a female home or feed a child. All lists every loaded object of a type.
 */
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests2 : SceneTest
{
    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();

    // A recruited female brought home gives birth to two children (scene loaded).
    public static ChildAbility[] GiveBirth()
    {
        // The mother is the first ally without a ChildAbility. The ! uses Unity's bool conversion,
        // so a missing ability counts as false.
        var female = All<AllyAbility>().First(a => !a.GetAbility<ChildAbility>());
        Enter(Mouth, female.animal.gameObject);
        Enter(Mouth, Scenes.home);
        Click(Player.Instance.GetAbility<MakeChildAbility>().button);
        // Seven seconds of game time let the birth finish before the children are counted.
        EngineHost.Run(7);
        return All<ChildAbility>().Where(c => c.active).ToArray(); // grown children keep theirs, switched off
    }

    // Brings food to the child, as many times.
    internal static void Feed(ChildAbility child, int times)
    {
        // Each pass moves one Food onto the child and gives it two frames to eat. With fewer Food
        // objects than times, Take feeds fewer times.
        foreach (var crumb in All<Food>().Take(times))
        {
            crumb.transform.position = child.animal.transform.position;
            EngineHost.Step(2);
        }
    }

    [Fact]
    public void FemaleBroughtHomeGivesBirthAndThreeFeedingsGrowTheChildrenUp()
    {
        Load(1);
        var children = GiveBirth();
        Assert.Equal(2, children.Length);
        // A birth is worth 100 scores and adds two to the saved child count.
        Assert.Equal(100, GameManager.Instance.scores);

        Assert.Equal(2, PlayerPrefs.GetInt("childsCount"));

        children[1].animal.transform.position = children[0].animal.transform.position; // one food near both feeds once
        Feed(children[0], 2);
        Assert.Equal(0, PlayerPrefs.GetInt("grownChildsCount"));
        Feed(children[0], 1);
        // Two feedings leave the children young. The third grows both, moves them from childsCount
        // to grownChildsCount and doubles their scale.
        Assert.Equal(2, PlayerPrefs.GetInt("grownChildsCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("childsCount"));
        Assert.Equal(2, children[1].animal.transform.localScale.x, 3);
        Assert.Equal(2, GiveBirth().Length); // grown children let the next female give birth
    }

    [Fact]
    public void TheMotherIsTheRecruitedFemaleNotAChildAndLeavesTheAlliesOnce()
    {
        PlayerPrefs.SetInt("childsCount", 1); // a child of the last game follows the player
        Load(1);
        var mother = GameTests.Bot("Female");
        GiveBirth();
        // After the birth the mother is no longer an ally: the count is 0, and the only ally left
        // is the child of the last game.
        Assert.Equal(0, PlayerPrefs.GetInt("alliesCount"));
        Assert.True(Assert.Single(Player.Instance.GetAbility<GetAllysAbility>().allies).GetAbility<ChildAbility>());

        mother.GetAbility<Health>().ApplyDamage(100, true);
        // Her later death does not count her out a second time, so the count stays 0.
        Assert.Equal(0, PlayerPrefs.GetInt("alliesCount"));
    }

    [Fact]
    public void LaidEggHatchesTwoAlliesAfterItsGrowTime()
    {
        Load(1);
        int allies = All<AllyAbility>().Length;
        Player.Instance.GetAbility<LayEggAbility>().button.onClick.Invoke();
        EngineHost.Run(9);
        Assert.Equal(allies, All<AllyAbility>().Length);
        EngineHost.Run(2);
        // Nothing hatches within nine seconds. By eleven, two allies have come out and the score
        // is 50.
        Assert.Equal(allies + 2, All<AllyAbility>().Length);
        Assert.Equal(50, GameManager.Instance.scores);
    }

    [Fact]
    public void EatingTwiceDoesBothTasksPaysTheRewardAndWins()
    {
        Load(1);
        var eat = Player.Instance.GetAbility<EatAbility>();
        foreach (var crumb in All<Food>().Take(2)) Enter(Mouth, crumb.gameObject);
        for (int i = 0; i < 4; i++) eat.button.onClick.Invoke(); // two bites each, one food after the other
        EngineHost.Step();
        // With both tasks done the score is 600, and the level reward text reads 500.
        Assert.Equal(600, GameManager.Instance.scores);
        Assert.Equal(GameManager.GameState.Win, GameManager.Instance.state);
        Assert.Equal("500", GameManager.Instance.levelReward.text);
        EngineHost.Run(5);
        Assert.Equal(0, MissionManager.Instance.missionName.color.a);

        PlayerPrefs.SetInt("alliesCount", 2);
        All<UnityEngine.UI.Button>().First(b => b.name == "RestartButton").onClick.Invoke();
        Assert.Equal(0, PlayerPrefs.GetInt("Mission_Mission 1_progress"));
        // Restart clears the saved progress of Mission 1 and the ally count.
        Assert.Equal(0, PlayerPrefs.GetInt("alliesCount"));
    }

    [Fact]
    public void GamePrefabsSpawnsAFoodItemAtEachPoint()
    {
        Load(1);
        var points = GamePrefabs.Instance.items[0].pointsContainer;
        var items = GamePrefabs.Instance.transform.GetChild(0);
        // Spawned items are children of GamePrefabs' first child, one at each point of the first
        // item's container, in the same order.
        Assert.Equal(3, items.childCount);
        for (int i = 0; i < 3; i++)
            Assert.Equal(points.GetChild(i).position, items.GetChild(i).position);
    }

    [Fact]
    public void FireHurtsThePlayerInsideAndLaysFoodAgain()
    {
        Load(1);
        var player = Player.Instance;
        for (int i = 0; i < 50; i++)
        {
            // Unity sends OnTriggerStay each physics step while a collider stays inside a trigger.
            // Here it is sent by hand for 50 frames, and health ends at 95.
            Scenes.hurtZone.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
            EngineHost.Step();
        }
        Assert.Equal(95, player.GetAbility<Health>().Value, 0);

        var laid = Scenes.hurtZone.GetComponentsInChildren<Food>();
        Object.Destroy(laid[0].gameObject);
        EngineHost.Run(5);
        // Once one laid food is destroyed, five seconds later the zone holds two again.
        Assert.Equal(2, Scenes.hurtZone.GetComponentsInChildren<Food>().Length);
    }

    [Fact]
    public void BotsAreSwitchedByDistanceAndAlliesFollowThePlayerWithAYellowMark()
    {
        Load(1);
        // Six bots are active at the start, and an ally's map mark is yellow.
        Assert.Equal(6, BotManager.Instance.bots.Count(b => b.gameObject.activeSelf));
        var female = All<AllyAbility>()[0].animal;
        Assert.Equal(Color.yellow, female.mapMark.GetComponentInChildren<Renderer>().material.color);

        Enter(Mouth, female.gameObject);
        EngineHost.Step(2);
        // Two frames after recruiting, the female moves toward the player with −0.8 on x.
        Assert.Equal(-.8f, female.GetAbility<MoveAbility>().moveDirection.x, 3);

        female.transform.position = Vector3.right * 100;
        EngineHost.Step();
        Assert.False(female.gameObject.activeSelf);

        Player.Instance.transform.position = Vector3.right * -100; // far from the waypoints, one more bot is made
        BotManager.Instance.maxBots = 7;
        EngineHost.Step(3);
        // With the cap raised to 7, three frames bring the bot count to 7.
        Assert.Equal(7, BotManager.Instance.bots.Count);
    }

    [Fact]
    public void HumanSpraysThePlayerInReachAndTheSprayHurtsAndSlowsAPeacefulAnimal()
    {
        Load(1);
        var weapon = Scenes.human.GetComponentInChildren<WeaponAttackAbility>();
        Player.Instance.transform.position = weapon.handOriginPos.position; // next to the human
        EngineHost.Run(1.3f);
        Assert.True(weapon.ik.solvers.rightHand.IKPositionWeight > .7f);
        // After 1.3 seconds, the human's right-hand IK weight is past 0.7 and its hand target is
        // within 0.05 of the player.
        Assert.True(Vector3.Distance(Player.Instance.transform.position, weapon.handTarget.position) < .05f);

        var beetle = All<Bot>().First(b => b.side == Animal.Side.Neutral);
        var beetles = new[] { beetle, Object.Instantiate(beetle) };
        var spray = Scenes.human.GetComponentInChildren<Spray>();
        Enter(spray, beetles[0].gameObject);
        EngineHost.Run(1);
        Assert.Equal(.5f, beetles[0].GetAbility<MoveAbility>().speedMultiplyer);
        // One second in the spray halves the beetle's speed and leaves it at 20 health.
        Assert.Equal(20, beetles[0].GetAbility<Health>().Value, 0);

        Enter(spray, beetles[1].gameObject); // the spray moves on: the first beetle gets its speed back
        EngineHost.Run(5.1f);
        Assert.Equal(1, beetles[0].GetAbility<MoveAbility>().speedMultiplyer);
        Assert.Equal(1, beetles[1].GetAbility<MoveAbility>().speedMultiplyer);
    }

    [Fact]
    public void CameraFollowsItsTargetAndTheButtonSwitchesToFirstPerson()
    {
        Load(1);
        var cam = Camera.main.transform;
        EngineHost.Run(2);
        // Two seconds bring the camera within 0.1 of its target. The CamButton then puts it
        // exactly on the first-person target a frame later.
        Assert.True(Vector3.Distance(cam.position, Scenes.cameraTarget.position) < .1f);

        All<UnityEngine.UI.Button>().First(b => b.name == "CamButton").onClick.Invoke();
        EngineHost.Step();
        Assert.Equal(Scenes.firstPersonTarget.position, cam.position);
    }

    [Fact]
    public void SignFacesTheCameraAndTheControlsPanelGivesTheDrag()
    {
        Load(1);
        var sign = Scenes.home.GetComponentInChildren<Billboard>().transform;
        EngineHost.Step();
        // A dot product above 0.999 keeps the sign's forward within about 2.6° of the direction to
        // the camera, since acos(0.999) ≈ 2.56°.
        Assert.True(Vector3.Dot(sign.forward, (Camera.main.transform.position - sign.position).normalized) > .999f);

        var panel = Find<ControlsPanel>();
        panel.PointerDown(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(100, 100) });
        panel.Drag(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(60, 90) });
        EngineHost.Step();
        // The vector is the press point minus the drag point: (100, 100) − (60, 90) = (40, 10).
        Assert.Equal(new Vector3(40, 10, 0), panel.currentVector);
    }

    [Fact]
    public void LowStatBarFlashesUntilTheStatIsBack()
    {
        Load(1);
        var health = Player.Instance.GetAbility<Health>();
        health.Value = 10;
        EngineHost.Run(.1f);
        Assert.True(health.statBar.fader.color.a < 1);
        health.Value = 100;
        // Back at 100, the fader is white again at once, with no frame run.
        Assert.Equal(Color.white, health.statBar.fader.color);
    }

    [Fact]
    public void FirstStartShowsTheTutorialThatStopsTimeUntilItsPanelsAreClickedThrough()
    {
        SceneManager.LoadScene(1);
        EngineHost.Step();
        var tutorial = Find<Tutorial>();
        Assert.Equal(0, Time.timeScale);
        tutorial.NextPanel();
        tutorial.NextPanel();
        Assert.Equal(1, Time.timeScale);
        Assert.False(tutorial.gameObject.activeSelf);
        // Time stays stopped until two NextPanel calls pass the panels. The tutorial then hides
        // and tutorialPassed is saved as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialPassed"));
    }
}
