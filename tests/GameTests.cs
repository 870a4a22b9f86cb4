/*
 * Plays scene 1 as a player would: joystick movement, wall moves, stats over time, sprinting,
 * sleeping, fights, death and resurrection, carcasses and allies. Input arrives as virtual axes
 * set by Push, button clicks, trigger entries and exits on Mouth, or direct ability calls.
 * EngineHost.Run or Step then advances game time before the asserts. The static P, Ab and Bot
 * helpers are shared with the other test classes.
 */
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class GameTests : SceneTest
{
    /// <summary>
    /// P is read anew on each use, so after a Load it gives the new scene's player.
    /// </summary>
    internal static Player P => Player.Instance;
    internal static T Ab<T>() where T : Ability => P.GetAbility<T>();

    // A bot of the game's world, by its prefab's name.
    internal static Bot Bot(string name) => Object.FindObjectsOfType<Bot>().First(b => b.name == name + "(Clone)");

    /// <summary>
    /// The axes keep their values until set again, so a later Push(0, 0) is what ends the joystick
    /// input.
    /// </summary>
    static void Push(float horizontal, float vertical)
    {
        CrossPlatformInputManager.SetAxis("Horizontal", horizontal);
        CrossPlatformInputManager.SetAxis("Vertical", vertical);
    }

    [Fact]
    public void JoystickMovesTurnsAndAnimatesThePlayer()
    {
        Load(1);
        Push(1, 1);
        EngineHost.Run(1);

        var v = P.rb.velocity;
        // Input (1, 1) gives a ground speed of 2 × 0.707 ≈ 1.41, checked to two decimals. The yaw
        // is 90 × 0.707 ≈ 63.6°, compared to whole degrees.
        Assert.Equal(2 * .707f, new Vector2(v.x, v.z).magnitude, 2);
        Assert.Equal(90 * .707f, P.transform.eulerAngles.y, 0);
        Assert.True(P.animator.GetFloat("moveForward") > .3f);

        Ab<MoveAbility>().moveSound = new AudioClip(); // the body moves a metre a second: its move sound starts
        for (int i = 0; i < 3; i++) { P.transform.position += Vector3.forward * Time.deltaTime; EngineHost.Step(); }
        Assert.True(P.audioSource.isPlaying);
    }

    [Fact]
    public void WallMoveSpendsEnduranceAndTheFallButtonDropsThePlayer()
    {
        Scenes.wallMovePlayer = true;
        Load(1);
        var fall = Ab<WallMoveAbility>().buttonFall;
        Push(0, 1);
        EngineHost.Run(1);

        // One second on the wall costs about one point of endurance, from 100 to 99.
        Assert.Equal(99, Ab<Endurance>().Value, 1);
        Assert.Equal(new Vector3(0, -1, 1), P.rb.velocity);
        Assert.False(P.rb.useGravity);
        Assert.True(fall.activeSelf);

        Click(fall.GetComponent<Button>());
        EngineHost.Run(1); // falling: no surface move, no endurance spent
        Assert.False(fall.activeSelf);
        Assert.True(P.rb.useGravity);
        Assert.Equal(99, Ab<Endurance>().Value, 1);
        Load(0); // the menu's player has no HUD and no wall move
    }

    [Fact]
    public void StatsRunDownHealAndForceSleepOverTime()
    {
        Load(1);
        Ab<Health>().Value = 50;
        Ab<Endurance>().Value = 50;
        EngineHost.Run(4);

        // Over four seconds, satiety falls half a point a second (100 to 98) and health heals half
        // a point a second (50 to 52). Endurance recovers ten a second (50 to 90), and the satiety
        // bar fills as value / 100.
        Assert.Equal(98, Ab<Satiety>().Value, 0);
        Assert.Equal(52, Ab<Health>().Value, 0);
        Assert.Equal(90, Ab<Endurance>().Value, 0);
        Assert.Equal(.98f, Ab<Satiety>().statBar.FillAmount, 2);

        Ab<Satiety>().Value = 0; // hungry: hurts, no healing
        EngineHost.Run(4);
        // While starving, health falls one point a second instead: 52 to 48 in four seconds.
        Assert.Equal(48, Ab<Health>().Value, 0);

        Ab<Sleepinness>().Value = 6; // falls to 5 and the player falls asleep
        EngineHost.Run(5);
        Assert.Equal(0, Time.timeScale);

        Find<SceneSwaper>().NextScene(); // the menu button mid-sleep, then Play
        Find<SceneSwaper>().NextScene();
        EngineHost.Step();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SprintSpeedsUpSpendsEnduranceAndStopsWhenItRunsLow()
    {
        Load(1);
        var sprint = Ab<SprintAbility>();
        Push(0, 1);
        Click(sprint.button);
        EngineHost.Run(1);
        Assert.Equal(3, P.rb.velocity.z, 1);
        // Sprinting raises forward speed from 2 to 3 and costs five endurance a second: 100 to 95.
        Assert.Equal(95, Ab<Endurance>().Value, 0);

        EngineHost.Run(19); // endurance down to 5
        // At 5 endurance the sprint switches off, its button is disabled and speed drops back to
        // the walking 2.
        Assert.False(sprint.active);
        Assert.False(sprint.button.interactable);
        Assert.Equal(2, P.rb.velocity.z, 1);

        Push(0, 0);
        EngineHost.Run(10); // rested: the sprint can be used again
        Push(0, 1);
        Click(sprint.button);
        EngineHost.Run(1);
        Assert.Equal(3, P.rb.velocity.z, 1);
    }

    [Fact]
    public void SleepingAtHomeStopsTimeThenRestoresSleepinessAndHealth()
    {
        Load(1);
        Ab<Health>().Value = 50;
        Ab<Sleepinness>().Value = 40;
        var sleep = Ab<SleepAbility>();
        Enter(Mouth, Scenes.home);

        Click(sleep.button);
        EngineHost.Run(2);
        Assert.False(sleep.button.gameObject.activeSelf); // no second sleep over the first
        // Two seconds in, time is stopped under a black fade with the progress bar shown. Six
        // seconds later time runs again, with sleepiness and health full.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Color.black, UIController.Instance.fadeScreen.color);
        Assert.True(UIController.Instance.progressBar.gameObject.activeSelf);

        EngineHost.Run(6);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Ab<Sleepinness>().Value, 0);
        Assert.Equal(100, Ab<Health>().Value);
    }

    [Fact]
    public void FightingHitsSuperAttacksWithCooldownAndCountsTheKill()
    {
        Load(1);
        Mission.Instance.tasks[0] = new Task(TaskType.KillPredator, 1); // the first task is a kill
        var spider = Bot("Spider").GetAbility<Health>();
        var beetle = Bot("Beetle").GetAbility<Health>();
        var attack = Ab<AttackAbility>();
        var super = Ab<SuperAttackAbility>();
        Enter(Mouth, spider.animal.gameObject);
        Click(attack.button);
        Assert.Equal(50, spider.Value);
        // One attack takes the spider from 60 to 50, so the enemy bar shows 50 / 60 ≈ 0.833.
        Assert.Equal(50f / 60, attack.enemyHealthBar.FillAmount, 3);

        beetle.Value = 20; // a second enemy in reach, weak enough for the super attack
        Enter(Mouth, beetle.animal.gameObject);
        EngineHost.Step();
        Click(super.button);
        EngineHost.Step();
        // The super attack hits both enemies in reach: the spider goes from 50 to 25 and the
        // beetle from 20 to 0. It costs 25 endurance and leaves its button disabled.
        Assert.Equal(25, spider.Value);
        Assert.Equal(0, beetle.Value);
        Assert.Equal(75, Ab<Endurance>().Value, 0);
        Assert.False(super.button.interactable);

        for (int i = 0; i < 3; i++) Click(attack.button);
        // Three more attacks bring the spider from 25 to 0, and the score then reads 50.
        Assert.Equal(0, spider.Value);
        Assert.Equal(50, GameManager.Instance.scores);
        EngineHost.Step();
        Assert.False(attack.button.gameObject.activeSelf); // no live enemy left
    }

    [Fact]
    public void DeathLosesTheGameOrCountsTheAllyOutAndResurrectUndoesIt()
    {
        PlayerPrefs.SetInt("childsCount", 1); // a child of the last game, grown up at the start
        Load(1);
        var female = Bot("Female");
        Enter(Mouth, female.gameObject);
        female.GetAbility<Health>().ApplyDamage(100, true);
        Bot("Child").GetAbility<Health>().ApplyDamage(100, true);
        // Killing a recruited ally and a child counts each out of its saved total, so both totals
        // end at 0 and the allies list is empty.
        Assert.Equal(0, PlayerPrefs.GetInt("alliesCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("childsCount")); // a child grown at the start was still counted in childsCount
        Assert.Empty(Ab<GetAllysAbility>().allies);

        Ab<Health>().ApplyDamage(100, false);
        Assert.Equal(GameManager.GameState.Lose, GameManager.Instance.state);
        Assert.True(GameManager.Instance.losePanel.activeSelf);
        // The player's death switches the state to Lose, shows the lose panel and stops movement.
        Assert.False(Ab<MoveAbility>().active);

        Click(GameManager.Instance.losePanel.GetComponentInChildren<Button>());
        Assert.Equal(GameManager.GameState.Play, GameManager.Instance.state);
        Assert.False(GameManager.Instance.losePanel.activeSelf);
        Assert.True(Ab<MoveAbility>().active);
        // The lose panel's button resurrects the player: the state is back to Play, the panel is
        // hidden, movement is on and health is 100.
        Assert.Equal(100, Ab<Health>().Value);
    }

    [Fact]
    public void ADeadEnemyIsCarriedAndEatenBiteByBite()
    {
        Load(1);
        var beetle = Bot("Beetle");
        Enter(Mouth, beetle.gameObject);
        for (int i = 0; i < 3; i++) Click(Ab<AttackAbility>().button);
        EngineHost.Step();
        // Three attacks kill the beetle, and one frame later its body is tagged food.
        Assert.Equal("food", beetle.tag);

        Click(Ab<GrabAbility>().button);
        P.transform.position = new Vector3(1, 0, 0);
        EngineHost.Step();
        // The carried body sits half a unit ahead of the player, who faces +z here: (1, 0, 0) +
        // (0, 0, 0.5).
        Assert.Equal(new Vector3(1, 0, .5f), beetle.transform.position);

        Ab<Satiety>().Value = 50;
        Click(Ab<EatAbility>().button);
        Click(Ab<EatAbility>().button);
        // Two bites eat the whole carcass, raising satiety by its size × 20.
        Assert.Equal(50 + beetle.size * 20, Ab<Satiety>().Value, 1);
        Assert.Equal(50, GameManager.Instance.scores);
        EngineHost.Step();
        Assert.False(Ab<EatAbility>().button.gameObject.activeSelf); // the eaten carcass is not taken again
        Assert.False(Ab<GrabAbility>().button.gameObject.activeSelf);
        Assert.NotEqual(new Vector3(1, 0, .5f), beetle.transform.position);

        EngineHost.Run(1.5f); // the eaten carcass is gone: a new carcass can be grabbed
        var spider = Bot("Spider");
        spider.GetAbility<Health>().ApplyDamage(100, true);
        Enter(Mouth, spider.gameObject);
        Scenes.human.GetComponent<Animal>().GetAbility<Health>().ApplyDamage(1000, true);
        Enter(Mouth, Scenes.human);
        Exit(Mouth, spider.gameObject); // the carcass not taken leaves; the human's is still in reach
        Click(Ab<GrabAbility>().button);
        EngineHost.Step();
        // Grab takes the human's carcass, which then sits half a unit along the player's forward.
        Assert.Equal(P.transform.position + P.transform.forward * .5f, Scenes.human.transform.position);
    }

    [Fact]
    public void AlliesInReachFollowThePlayerAndComeBackNextGame()
    {
        Load(1);
        var female = Bot("Female");
        Enter(Mouth, female.gameObject);
        Assert.Equal(P.transform, female.GetAbility<PathFindAbility>().target);
        // A female coming into reach becomes an ally that follows the player, and the saved ally
        // count rises to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("alliesCount"));

        Load(1); // the next game
        // Reloading reads that count back and brings one ally, which again follows the player.
        var ally = Assert.Single(Ab<GetAllysAbility>().allies);
        Assert.Equal(P.transform, ally.GetAbility<PathFindAbility>().target);
    }
}
