/*
 * Exercises menu-scene UI helpers and the cheat switch by faking Input state and clicks, then
 * stepping the engine. UiHelperTests writes touches, the mouse position and the left button
 * straight into Input. Its Dispose empties them again before the base check, so no input carries
 * over to the next test. CheatRuleTests points the cloud data folder at a temporary directory that
 * holds a balance file, and a finally block deletes the directory and restores the folder.
 */
using System.IO;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's UI helpers, each driven as the player's touches, mouse or buttons would.
public class UiHelperTests : MenuTest
{
    public override void Dispose()
    {
        Input.touches = new Touch[0];
        Input.mousePosition = Vector3.zero;
        Input.mouseButtonDown[0] = false;
        base.Dispose();
    }

    [Fact]
    public void ScrollViewHelperScrollsAPageAndBack()
    {
        Load(0);
        var helper = Find<ScrollViewHelper>();
        Click("ScrollRight");
        Click("ScrollRight");
        // Two right clicks plus ten frames bring the normalized position to the right end, at
        // least 0.99. Two left clicks bring it back to within 0.01 of zero.
        EngineHost.Step(10);
        Assert.InRange(helper.scrollRect.horizontalNormalizedPosition, .99f, 1);
        Click("ScrollLeft");
        Click("ScrollLeft");
        EngineHost.Step(10);
        Assert.InRange(helper.scrollRect.horizontalNormalizedPosition, 0, .01f);
    }

    [Fact]
    public void PinchZoomScalesTheMapUpToItsLimitAndHoldsTheScroll()
    {
        Load(0);
        var zoom = Find<PinchZoom>();
        // The second touch has moved 200 px, and the scale grows by that delta times 0.5 over the
        // screen width: on a 1000 px screen, 1 + 200 * 0.5 / 1000 = 1.1. The scroll rect is
        // disabled while the pinch lasts.
        Input.touches = new[] { new Touch(), new Touch { position = new Vector2(400, 0), deltaPosition = new Vector2(200, 0) } };
        EngineHost.Step();
        Assert.Equal(1 + 200 * .5f / Screen.width, zoom.transform.localScale.x, 4);
        Assert.False(zoom.scrollRect.enabled);

        // A 9000 px move would overshoot, so the scale is clamped at this object's limit of 2.
        // When no touches remain, the scroll rect is enabled again.
        Input.touches = new[] { new Touch(), new Touch { position = new Vector2(9000, 0), deltaPosition = new Vector2(9000, 0) } };
        EngineHost.Step();
        Assert.Equal(2, zoom.transform.localScale.x);
        Input.touches = new Touch[0];
        EngineHost.Step();
        Assert.True(zoom.scrollRect.enabled);

        zoom.enabled = false; // the default limits, from 1 to 7
        // The new component scales the same transform from the 2 it has already reached, and its
        // higher limit lets it grow past 2.
        var pinch = zoom.gameObject.AddComponent<PinchZoom>();
        pinch.scrollRect = zoom.scrollRect;
        Input.touches = new[] { new Touch(), new Touch { position = new Vector2(400, 0), deltaPosition = new Vector2(200, 0) } };
        EngineHost.Step();
        Assert.Equal(2 + 200 * .5f / Screen.width, zoom.transform.localScale.x, 4);
    }

    [Fact]
    public void AnimationsHelperPlaysAnActionAndSendsItsEventsToTheAnimatedObject()
    {
        Load(0);
        var model = new GameObject("Model");
        model.AddComponent<Animation>();
        var helper = model.AddComponent<AnimationsHelper>();
        helper.actions = new[] { new CharacterAction { name = "attack", animationName = "Attack", interrupt = true,
            events = new[] { new CharacterAction.AnimationEvent { functionName = "Hit" } } } };
        // SetTrigger with an action's name plays that action's animation and sets each event's
        // target to the helper's own object.
        helper.SetTrigger("attack");
        Assert.True(helper.animation.IsPlaying("Attack"));
        Assert.Equal(model, helper.actions[0].events[0].go);
    }

    [Fact]
    public void SwipesFollowTheMouse()
    {
        Load(0);
        var panel = Find<SwipePanelLevel>();
        panel.SetActiveSwipe(true);
        Input.mousePosition = new Vector3(100, 0);
        Input.mouseButtonDown[0] = true;
        EngineHost.Step();
        Input.mouseButtonDown[0] = false;
        Input.mousePosition = new Vector3(150, 0);
        EngineHost.Step();
        // A press at x 100 followed by a move to 150 gives dx of 50 times the frame's deltaTime,
        // and after 10 seconds the panel settles at x 150.
        Assert.Equal(50 * Time.deltaTime, Find<SimpleSwipe>().dx, 4);

        EngineHost.Run(10);
        Assert.Equal(150, panel.transform.position.x, 0);
    }

    [Fact]
    public void TextStyleAppliesItsStyle()
    {
        Load(0);
        var title = Find<TextStyle>();
        // The scene's style gives a font size of 40 and a shadow offset of (2, -2), with no
        // outline component.
        Assert.Equal(40, title.GetComponent<Text>().fontSize);
        Assert.Equal(new Vector2(2, -2), title.GetComponent<Shadow>().effectDistance);
        Assert.Null(title.GetComponent<Outline>());
    }

    [Fact]
    public void DailyRewardShowsTodaysImage()
    {
        Load(0);
        Assert.Equal("Day1", Find<DailyReward>().todayImage.sprite.name);
    }

    [Fact]
    public void ClickBehaviourSendsItsFunctionToTheObjectAndItsChildren()
    {
        Load(0);
        Click("RewardButton");
        // The click's function reaches the Text under TestAds, which ends up reading Reward
        // followed by a newline.
        Assert.Equal("Reward\n", Find<TestAds>().GetComponentInChildren<Text>().text);
    }
}

public class CheatRuleTests : MenuTest
{
    [Fact]
    public void TheTapCodeOpensNoCheatsWhenTheCloudSwitchesThemOff()
    {
        // The old folder is kept so that finally can put it back.
        string folder = LANRIDORCloud.dataFolder;
        LANRIDORCloud.dataFolder = Directory.CreateTempSubdirectory().FullName;
        // The balance file sets the cheats parameter to 0.
        File.WriteAllText(Path.Combine(LANRIDORCloud.dataFolder, "balance.json"), "{\"_AllAppsParameters\": [{\"name\": \"cheats\", \"value\": 0}]}");
        try
        {
            Load(1);
            EngineHost.Step();
            // Five left-right tap pairs are made, and the cheats panel must still be hidden
            // afterwards.
            for (int i = 0; i < 5; i++) { Click("CheatLeft"); Click("CheatRight"); }
            EngineHost.Step();
            Assert.False(Find<ScriptForCheats>().cheats.activeSelf);
        }
        finally
        {
            Directory.Delete(LANRIDORCloud.dataFolder, true);
            LANRIDORCloud.dataFolder = folder;
        }
    }
}
