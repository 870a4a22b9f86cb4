/*
 * Checks mission, child, respawn, hazard, weapon, button and camera rules in scene 1. Each test
 * loads the scene through Load, advances the engine with EngineHost.Step or Run, and then asserts
 * on singletons, scene objects and PlayerPrefs. Since the base constructor clears PlayerPrefs and
 * seeds the random generator with 1, keys start at zero unless a test sets them first. The child
 * tests use GameTests2 for birth and feeding, and GameTests.Bot to find a spawned bot by name.
 */
using System.Linq;
using LANRIDOR;
using UnityEngine;
using Xunit;

public class MissionRuleTests : SceneTest
{
    /// <summary>
    /// This is queried again on each access, so after a Destroy and a respawn it reflects the
    /// current Food children of the first child of GamePrefabs, not an earlier array.
    /// </summary>
    static Food[] Crumbs => GamePrefabs.Instance.transform.GetChild(0).GetComponentsInChildren<Food>();

    [Fact]
    public void ProgressOfAnotherTypeDoesNotCountForTheTask()
    {
        Load(1);
        // Progress of a type the current task does not ask for returns false and leaves both the
        // task index and the scores at zero.
        Assert.False(Mission.Progress(TaskType.KillPredator, 5));
        Assert.Equal(0, Mission.Instance.currentTask);
        Assert.Equal(0, GameManager.Instance.scores);
    }

    [Fact]
    public void UnfedChildrenStarveAndThePlayerIsTold()
    {
        Load(1);
        var children = GameTests2.GiveBirth();
        // Two feedings leave the first child short, and after 61 simulated seconds it has been
        // destroyed, which Unity's bool conversion reports as false.
        GameTests2.Feed(children[0], 2);
        EngineHost.Run(61);
        Assert.False(children[0]);
        Assert.Empty(Object.FindObjectsOfType<ChildAbility>());
        Assert.Equal("All your childs starved to death.", GameManager.Instance.infoText.text);
        // The starved litter is also removed from the saved child count.
        Assert.Equal(0, PlayerPrefs.GetInt("childsCount"));
        Assert.Equal(0, Mission.Instance.currentTask); // the mission starts over from its first task
        var next = GameTests2.GiveBirth();
        Assert.Equal(2, next.Length); // the next female can give birth
        GameTests2.Feed(next[0], 1);
        Assert.True(next[0].active); // the starved litter's feedings do not count for the next
        Load(1);
        Assert.Equal(2, Object.FindObjectsOfType<ChildAbility>().Length); // at the next start only the living children come back
    }

    [Fact]
    public void GrownChildrenAreBroughtBackAtTheNextStart()
    {
        // Saves one grown child whose position is written with Vector3.ToString, and loading the
        // scene must read it back.
        PlayerPrefs.SetInt("grownChildsCount", 1);
        PlayerPrefs.SetString("grownChild_0", new Vector3(1, 0, 2).ToString());
        Load(1);
        var child = GameTests.Bot("Child").transform;
        Assert.Equal(new Vector3(1, 0, 2), child.position);
        // The restored child has a scale of 2, compared to three decimal places.
        Assert.Equal(2, child.localScale.x, 3);

        // Killing it with 1000 damage clears both saved counts.
        child.GetComponent<Animal>().GetAbility<Health>().ApplyDamage(1000, true);
        Assert.Equal(0, PlayerPrefs.GetInt("grownChildsCount"));
        Assert.Equal(0, PlayerPrefs.GetInt("childsCount"));
    }

    [Fact]
    public void BirthWithoutAFemaleLeftIsCancelled()
    {
        Load(1);
        var female = Object.FindObjectsOfType<AllyAbility>()[0];
        // The mouth trigger touches the female and then the home, and she is killed before the
        // birth button is pressed.
        Enter(Mouth, female.animal.gameObject);
        Enter(Mouth, Scenes.home);
        female.GetAbility<Health>().ApplyDamage(1000, true);
        var makeChild = Player.Instance.GetAbility<MakeChildAbility>();
        makeChild.button.onClick.Invoke();
        EngineHost.Step();
        // With no female left, one frame after the click the button is hidden and no child exists.
        Assert.False(makeChild.button.gameObject.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<ChildAbility>());
    }

    [Fact]
    public void GamePrefabsRespawnsAnyRemovedItem()
    {
        Load(1);
        // Removes the third of three crumbs, and within five frames the count is back to three.
        Object.Destroy(Crumbs[2].gameObject);
        EngineHost.Step(5);
        Assert.Equal(3, Crumbs.Length);
    }

    [Fact]
    public void SprayDoesNotHurtAPredator()
    {
        Load(1);
        var spider = Object.FindObjectsOfType<Bot>().First(b => b.name.StartsWith("Spider"));
        Enter(Scenes.human.GetComponentInChildren<Spray>(), spider.gameObject);
        EngineHost.Run(1);
        // The spider's health is still 60 after one second in the human's spray trigger.
        Assert.Equal(60, spider.GetAbility<Health>().Value);
    }

    [Fact]
    public void FireHurtsOnlyAfterItsDelay()
    {
        Load(1);
        var player = Player.Instance;
        var fire = Scenes.hurtZone.GetComponent<HurtCollider>();
        // With a one-second delay, 45 frames of contact leave health at 100 and the connected
        // object off, while 10 more frames bring damage and switch it on.
        fire.disableDelay = 1;
        void Stay(int frames)
        {
            // OnTriggerStay is sent once for each stepped frame, as physics contact would send it.
            for (int i = 0; i < frames; i++) { fire.SendMessage("OnTriggerStay", player.GetComponent<Collider>()); EngineHost.Step(); }
        }
        Stay(45);
        Assert.Equal(100, player.GetAbility<Health>().Value);
        Assert.False(fire.connectedObject.activeSelf);
        Stay(10);
        Assert.True(player.GetAbility<Health>().Value < 100);
        Assert.True(fire.connectedObject.activeSelf);
    }

    [Fact]
    public void HumanPunchesOnlyAPlayerInReach()
    {
        Load(1);
        var weapon = Scenes.human.GetComponentInChildren<WeaponAttackAbility>();
        weapon.currentWeapon.type = Weapon.Type.Punch;
        // The player starts out of reach, so after 0.3 s the hand target stays on the human. Once
        // the player is moved to the hand's origin, the target reaches the player.
        EngineHost.Run(.3f);
        Assert.Equal(Scenes.human.transform.position, weapon.handTarget.position);
        Player.Instance.transform.position = weapon.handOriginPos.position;
        EngineHost.Run(.3f);
        Assert.Equal(Player.Instance.transform.position, weapon.handTarget.position);
    }

    [Fact]
    public void LayEggButtonCoolsDown()
    {
        Load(1);
        var button = Player.Instance.GetAbility<LayEggAbility>().button;
        button.onClick.Invoke();
        EngineHost.Step();
        // The button cannot be pressed one frame after the click and can be pressed again after 30
        // seconds.
        Assert.False(button.interactable);
        EngineHost.Run(30);
        Assert.True(button.interactable);
    }

    [Fact]
    public void SecondClickOfTheCameraButtonReturnsToTheFollowView()
    {
        Load(1);
        var changer = Object.FindObjectOfType<CamChanger>();
        changer.ChangeCam();
        changer.ChangeCam();
        // Two ChangeCam calls bring the follow camera back to the scene's camera target with
        // damping on.
        Assert.Equal(Scenes.cameraTarget, changer.smoothFollow.target);
        Assert.True(changer.smoothFollow.useDamping);
    }
}
