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
    }
}
