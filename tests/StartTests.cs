/*
 * Checks that loading scene 1 wakes the player's abilities, fills satiety to 100, shows the saved
 * 70 scores and shows the first task's name.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void GameStartWakesAbilitiesFillsStatsAndShowsTheFirstTask()
    {
        PlayerPrefs.SetInt("scores", 70);
        Load(1);

        var player = Player.Instance;
        Assert.True(player.GetAbility<Health>().active);
        Assert.Equal(100, player.GetAbility<Satiety>().Value, 0);
        Assert.Equal("70", Find<UIController>().moneyCounters[0].text);
        Assert.Equal("Eat 1 times", MissionManager.Instance.missionName.text);

        var mission = Mission.Instance; // a mission with no tasks of its own, on the 20% draw, starts at its second task
        mission.tasks.Clear();
        mission.generate = false;
        // Seed 18 makes the draw land on the second task, at index 1, and that task's name is then
        // shown.
        Random.InitState(18);
        mission.SendMessage("Start");
        Assert.Equal(1, mission.currentTask);
        Assert.Equal(mission.tasks[1].name, MissionManager.Instance.missionName.text);
    }
}
