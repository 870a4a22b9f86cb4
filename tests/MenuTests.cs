/*
 * Tests the menu's shops, counters, scene switching, cheats, SDK test screen, event manager,
 * settings and the Adman ad player. MenuTest finds controls by GameObject name or item index among
 * every loaded object, so each test acts on what a player would press. Every lookup uses
 * Array.Find and gives null when nothing matches.
 */
using System;
using Adman;
using LANRIDOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu's controls as a player reaches them.
public abstract class MenuTest : SceneTest
{
    /// <summary>
    /// With no button of that name, Array.Find gives null and the Invoke throws.
    /// </summary>
    protected static void Click(string button)
    {
        Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == button).onClick.Invoke();
    }

    protected static UpgradableAbility Row(string ability)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<UpgradableAbility>(), r => r.name == ability);
    }

    protected static SkinShopItem SkinItem(int index)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<SkinShopItem>(), i => i.index == index);
    }
}

public class MenuTests : MenuTest
{
    [Fact]
    public void AbilityShopUpgradeBuysALevelSavedPerSkin()
    {
        PlayerPrefs.SetInt("scores", 500);
        Load(0);

        var row = Row("Health");
        row.buyButton.GetComponent<Button>().onClick.Invoke();

        // One upgrade spends 100 of the 500 scores and raises Health to level 1 with a max of 125.
        // It saves the level under the skin-0 key, prices the next level at 200, fills a third of
        // the bar and logs an analytics event.
        Assert.Equal(1, Player.Instance.GetAbility<Health>().level);
        Assert.Equal(125, Player.Instance.GetAbility<Health>().maxValue, 0);
        Assert.Equal(400, PlayerPrefs.GetInt("scores"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ability_Health_skin0_level"));
        Assert.Equal("200", row.priceText.text);
        Assert.Equal(1 / 3f, row.bar.fill.fillAmount, 3);
        Assert.Contains("Upgrade: Health=1", LANRIDORFlurry.Instance.events);
        Load(1);
        // The game scene reads the saved level, so health starts at 125.
        Assert.Equal(125, Player.Instance.GetAbility<Health>().Value, 0);
    }

    [Fact]
    public void AgesShopGrowsToTheNextAgeWhichIsKeptAndReachesTheGame()
    {
        PlayerPrefs.SetInt("scores", 1000);
        Load(0);
        PlayerPrefs.SetInt("tutorialPassed", 0);
        Click("Grow");
        EngineHost.Step();
        // Growing spends 250 of 1000 and scales the player to 1.5. The chosen age survives a menu
        // reload and reaches the game's AgeAbility.
        Assert.Equal(750, PlayerPrefs.GetInt("scores"));
        Assert.Equal(1.5f, Player.Instance.transform.localScale.x);

        Load(0);
        Assert.Equal(1, Find<AgesShop>().selectedAge);
        Assert.Equal(1.5f, Player.Instance.transform.localScale.x);
        Load(1);
        Assert.Equal(1, Player.Instance.GetAbility<AgeAbility>().selected);
        Assert.Equal(1.5f, Player.Instance.transform.localScale.x);
    }

    [Fact]
    public void SkinsShopBuysAndSelectsASkinShownOnItsMannequin()
    {
        PlayerPrefs.SetInt("scores", 500);
        Load(0);
        var item = SkinItem(1);
        Assert.Equal("Red", item.skinName.text);
        Assert.Same(item.mannequin.camera.targetTexture, item.skinImage.texture);
        // Skin 1 is named Red. Its mannequin camera renders into the texture the item shows, and
        // the mannequin wears the Red material.
        Assert.Equal("Red", item.mannequin.GetComponentInChildren<Renderer>().sharedMaterial.name);

        item.GetComponentInChildren<Button>().onClick.Invoke();

        Assert.Equal(200, PlayerPrefs.GetInt("scores"));
        Assert.False(item.priceText.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedSkin"));
        // Buying spends 300 of 500, hides the price, saves the skin as selected and puts Red on
        // the player.
        Assert.Equal("Red", Player.Instance.GetComponentInChildren<Renderer>().sharedMaterial.name);
    }

    [Fact]
    public void CountersShowScoresCrystalsAndXpInMenuAndGame()
    {
        PlayerPrefs.SetInt("scores", 70);
        foreach (int scene in new[] { 0, 1 })
        {
            Load(scene);
            var counters = UnityEngine.Object.FindObjectsOfType<CounterUpdater>();   // Scores, Crystals, Xp: nothing earns the last two
            Assert.Equal(new[] { "70", "0", "0" }, Array.ConvertAll(counters, c => c.GetComponent<Text>().text));
        }
    }

    [Fact]
    public void SceneSwaperGoesToTheNextSceneAndBackToTheFirstAndTestAdsRestarts()
    {
        Load(0);
        Click("PlayButton");
        EngineHost.Step();
        // Play takes effect after a frame; Menu takes effect at once.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Click("MenuButton");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        var sdk = Find<TestAds>();
        Click("Restart");
        // Restart destroys the TestAds object, which Unity's == then reports as null, and the game
        // stays in scene 0.
        Assert.True(sdk == null);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CheatsTapCodeOpensThePanelWhenTheCloudAllowsIt()
    {
        Load(1);
        EngineHost.Step();
        Assert.Null(Find<OnCheats>());
        // Five Left-Right pairs make the tap code. They open the cheats panel, and the next load
        // has an OnCheats object.
        for (int i = 0; i < 5; i++) { Click("CheatLeft"); Click("CheatRight"); }
        EngineHost.Step();
        Assert.True(Find<ScriptForCheats>().cheats.activeSelf);

        Load(1);
        Assert.NotNull(Find<OnCheats>());
    }

    [Fact]
    public void SdkTestScreenShowsTheAdLoadStateAndTheCloudCharacters()
    {
        Load(0);
        EngineHost.Step();
        var sdk = Find<TestAds>();
        string log = sdk.GetComponentInChildren<Text>().text;
        // The log lists a cloud character with its value in a red rich-text tag and notes the
        // missing crosspromo data. The screen's first child stays off.
        Assert.Contains("1 - Spider (3) <color=red>60</color>", log);
        Assert.Contains("Не загружены данные по Crosspromo", log);
        Assert.False(sdk.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void EventManagerAddsTriggersAndRemovesListeners()
    {
        int calls = 0;
        UnityEngine.Events.UnityAction one = () => calls++, ten = () => calls += 10;
        LANRIDOREventManager.AddEventListener("menuEvent", one);
        LANRIDOREventManager.AddEventListener("menuEvent", ten);
        LANRIDOREventManager.TriggerEvent("menuEvent");
        LANRIDOREventManager.RemoveEventListener("menuEvent", ten);
        LANRIDOREventManager.TriggerEvent("menuEvent");
        // The first trigger calls both listeners: 1 + 10. After ten is removed, the second calls
        // only one: 11 + 1 = 12.
        Assert.Equal(12, calls);
    }

    [Fact]
    public void SettingsShowTheSavedVolumes()
    {
        PlayerPrefs.SetFloat("soundVolume", .3f);
        PlayerPrefs.SetFloat("musicVolume", .6f);
        Load(0);
        Assert.Equal(.3f, Find<SettingsManager>().soundSlider.value);
        // Both sliders show the saved volumes. The stub's Slider clamps to 0–1, so both values
        // pass through unchanged.
        Assert.Equal(.6f, Find<SettingsManager>().musicSlider.value);
    }

    [Fact]
    public void AdmanPrepareTriesEachSourceEndsInMissingAdAndControlsFollowTheStates()
    {
        Load(0);
        var log = new System.IO.StringWriter();
        // Debug output is captured only during Prepare, by pointing Debug.writer at a StringWriter
        // and then clearing it.
        Debug.writer = log;
        var adman = new Adman.Adman(Find<SceneSwaper>(), new AdmanId(1));
        adman.Prepare();
        Debug.writer = null;
        Assert.Contains("Dalrarel", log.ToString());
        Assert.Contains("Mail.ru", log.ToString());
        // Both named ad sources appear in the log and the state ends at MissingAd, where preparing
        // is allowed again but playing is not.
        Assert.Equal(AdmanState.MissingAd, adman.GetState());
        Assert.True(adman.CanPrepare());
        Assert.False(adman.CanPlay());

        adman.BuildPlayer();   // an ad arrived: the SDK builds the player, loads the clip and reports it prepared
        adman.source.clip = new AudioClip();
        adman.SetAutoPlay(true);
        adman.Prepared();
        // With auto play on, Prepared goes straight to Playing, and Pause and Play switch between
        // Paused and Playing.
        Assert.Equal(AdmanState.Playing, adman.GetState());
        adman.Pause();
        Assert.Equal(AdmanState.Paused, adman.GetState());
        adman.Play();
        Assert.Equal(AdmanState.Playing, adman.GetState());
        adman.ChangeAdmanState(AdmanState.Rewind); // a rewind tap, then the clip ends
        adman.source.Stop();
        EngineHost.Step();
        // Once the source has stopped, a frame later playback counts as completed. Stop then gives
        // PlaybackStopped.
        Assert.Equal(AdmanState.PlaybackCompleted, adman.GetState());
        adman.Play();
        adman.Stop();
        Assert.Equal(AdmanState.PlaybackStopped, adman.GetState());

        adman.SetVolume(0);
        adman.SetAutoPlay(false);
        adman.Prepared();
        adman.Play();
        // With volume 0 and auto play off, Prepared followed by Play ends in Error.
        Assert.Equal(AdmanState.Error, adman.GetState());
    }

    [Fact]
    public void AdsActivatorSwitchesItsAdObjectsOn()
    {
        Load(0);
        Assert.NotNull(Find<TestAds>());
    }
}
