/*
 * Checks the rules abilities share on the player of scene 1: activator and deactivator tokens, a
 * paused passive stat, stat bounds with the endurance speed penalty, eating food and reporting
 * deaths. Each test loads through Load, reaches abilities with GameTests' static Ab and Bot, and
 * advances game time with EngineHost.Run.
 */
using UnityEngine;
using Xunit;
using static GameTests;

public class AbilityRuleTests : SceneTest
{
    [Fact]
    public void AnActiveAbilityNeedsAnActivatorAndNoDeactivator()
    {
        Load(1);
        var eat = Ab<EatAbility>();
        // Any objects can serve as tokens. The ability is active only while it holds an activator
        // and no deactivator, and switching it off also switches its GameObject off.
        object food = new object(), sleep = new object();
        Assert.False(eat.active);

        eat.AddActivator(food);
        Assert.True(eat.active);
        eat.AddDeactivator(sleep);
        Assert.False(eat.active);
        Assert.False(eat.gameObject.activeSelf);

        eat.RemoveDeactivator(sleep);
        Assert.True(eat.active && eat.gameObject.activeSelf);
        Assert.True(eat.RemoveActivator(food));
        Assert.False(eat.RemoveActivator(food));
        Assert.False(eat.active);
    }

    [Fact]
    public void ADeactivatedPassiveAbilityPausesAndResumesOnce()
    {
        Load(1);
        var satiety = Ab<Satiety>();
        satiety.AddDeactivator(this);
        satiety.Value = 50;
        EngineHost.Run(2);
        Assert.Equal(50, satiety.Value);

        satiety.RemoveDeactivator(this);
        EngineHost.Run(2);
        // While paused, two seconds leave satiety at 50. Once resumed, two seconds take it to 49,
        // compared to one decimal place.
        Assert.Equal(49, satiety.Value, 1);
    }

    [Fact]
    public void StatsStayWithinBoundsAndLowEnduranceHalvesTheSpeedOnce()
    {
        Load(1);
        var endurance = Ab<Endurance>();
        var move = Ab<MoveAbility>();
        endurance.Value = -5;
        Assert.Equal(0, endurance.Value);
        Assert.Equal(.5f, move.speedMultiplyer);

        endurance.Value = .1f;
        // At 0.1, endurance is still low, but the multiplier stays 0.5 and is not halved again to
        // 0.25.
        Assert.Equal(.5f, move.speedMultiplyer);
        endurance.Value = 150;
        Assert.Equal(100, endurance.Value);
        Assert.Equal(1, move.speedMultiplyer);
    }

    [Fact]
    public void FoodIsEatenBySizeOnceThenGone()
    {
        Load(1);
        var crumb = Find<Food>();
        Ab<Satiety>().Value = 0;
        Assert.Equal(.5f, crumb.Eat(Ab<EatAbility>(), 1));
        Assert.Equal(.5f, crumb.Eat(Ab<EatAbility>(), 5));
        // The crumb gives 0.5, then its last 0.5 even though 5 is asked for, then nothing. The 1.0
        // eaten takes satiety from 0 to 40.
        Assert.Equal(0, crumb.Eat(Ab<EatAbility>(), 1));
        Assert.Equal(40, Ab<Satiety>().Value);

        EngineHost.Run(1);
        Assert.True(crumb == null);
    }

    [Fact]
    public void InfiniteFoodStartsOverWhenEaten()
    {
        Load(1);
        var crumb = Find<Food>();
        crumb.infinite = true;
        Ab<Satiety>().Value = 0;
        crumb.Eat(Ab<EatAbility>(), 2);
        crumb.Eat(Ab<EatAbility>(), 2);
        Assert.Equal(80, Ab<Satiety>().Value);

        EngineHost.Run(1);
        Assert.True(crumb != null);
    }

    [Fact]
    public void ApplyDamageSaysWhetherTheVictimDiedAndSparesTheDead()
    {
        Load(1);
        var spider = Bot("Spider").GetAbility<Health>();
        Assert.False(spider.ApplyDamage(10, true));
        Assert.True(spider.ApplyDamage(50, true));
        Assert.False(spider.ApplyDamage(10, true));
    }
}
