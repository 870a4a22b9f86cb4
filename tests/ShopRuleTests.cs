/*
 * Checks shop rules in the menu scene. Each test seeds scores and saved levels, selections or
 * purchases in PlayerPrefs before Load(0), then acts through a shop row, a skin item or a button.
 * It then asserts on both the live state and the saved values. The keys show that ability levels
 * are stored per skin index, in the form Ability_Health_skin0_level.
 */
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopRuleTests : MenuTest
{
    [Fact]
    public void UpgradeWithoutEnoughMoneyChangesNothing()
    {
        PlayerPrefs.SetInt("scores", 50);
        Load(0);
        // The ad call count is recorded so the test can show that a failed purchase shows no ad.
        int ads = GBNHZshow.Instance.showCalls;

        Row("Health").buyButton.GetComponent<Button>().onClick.Invoke();

        // 50 scores cannot pay for the Health upgrade, so the level, the live scores and the saved
        // scores stay the same.
        Assert.Equal(0, Player.Instance.GetAbility<Health>().level);
        Assert.Equal(50, GameManager.Instance.scores);
        Assert.Equal(50, PlayerPrefs.GetInt("scores"));
        Assert.Equal(ads, GBNHZshow.Instance.showCalls);
    }

    [Fact]
    public void AbilityAtItsLastLevelHidesItsPriceAndBuysNothing()
    {
        PlayerPrefs.SetInt("scores", 1000);
        PlayerPrefs.SetInt("Ability_Health_skin0_level", 3);
        Load(0);
        var row = Row("Health");
        // Level 3 is the last one, so both the buy button and the price are hidden, and Upgrade
        // keeps level 3 and all 1000 scores.
        Assert.False(row.buyButton.activeSelf);
        Assert.False(row.priceText.gameObject.activeSelf);

        row.Upgrade();

        Assert.Equal(3, Player.Instance.GetAbility<Health>().level);
        Assert.Equal(1000, PlayerPrefs.GetInt("scores"));
    }

    [Fact]
    public void GrowingPastTheLastAgeWrapsToTheFirstWithoutCharge()
    {
        PlayerPrefs.SetInt("scores", 1000);
        PlayerPrefs.SetInt("Customizable_AgeAbility_selected", 2);
        PlayerPrefs.SetInt("Customizable_AgeAbility_1_bought", 1);
        PlayerPrefs.SetInt("Customizable_AgeAbility_2_bought", 1);
        Load(0);
        // Age 2 is selected and bought, giving a scale of 2. Grow wraps to age 0 at scale 1 and
        // charges nothing.
        Assert.Equal(2f, Player.Instance.transform.localScale.x);

        Click("Grow");

        Assert.Equal(0, Find<AgesShop>().selectedAge);
        Assert.Equal(1f, Player.Instance.transform.localScale.x);
        Assert.Equal(1000, PlayerPrefs.GetInt("scores"));
    }

    [Fact]
    public void AnUnaffordableSkinIsNeitherBoughtNorSelected()
    {
        PlayerPrefs.SetInt("scores", 100);
        Load(0);
        var item = SkinItem(2);

        item.Select();

        // 100 scores cannot buy skin 2, so skin 0 and its Brown material stay in use.
        Assert.False(item.skin.bought);
        Assert.True(item.priceText.gameObject.activeSelf);
        Assert.Equal(0, SkinsShop.Instance.selectedSkin);
        Assert.Equal("Brown", Player.Instance.GetComponentInChildren<Renderer>().sharedMaterial.name);
        Assert.Equal(100, PlayerPrefs.GetInt("scores"));
    }

    [Fact]
    public void AbilityLevelsAreKeptPerSkin()
    {
        PlayerPrefs.SetInt("scores", 1000);
        PlayerPrefs.SetInt("Ability_Health_skin0_level", 2);
        Load(0);
        SkinItem(1).Select();
        // Skin 1 starts its own Health at level 0, and the upgrade writes the skin1 key while
        // skin0 stays at 2.
        Assert.Equal(0, Player.Instance.GetAbility<Health>().level);

        Row("Health").Upgrade();

        Assert.Equal(1, PlayerPrefs.GetInt("Ability_Health_skin1_level"));
        Assert.Equal(2, PlayerPrefs.GetInt("Ability_Health_skin0_level"));
    }

    [Fact]
    public void ABoughtSkinStaysBoughtAndSelectedAndIsPickedAgainFree()
    {
        PlayerPrefs.SetInt("scores", 500);
        Load(0);
        SkinItem(1).Select();
        Load(0);
        // Buying skin 1 from 500 costs 300, which the 200 left at the end shows. After a reload it
        // is still selected, with the Red material and no price, and picking it again after skin 0
        // charges nothing more.
        Assert.Equal(1, SkinsShop.Instance.selectedSkin);
        Assert.Equal("Red", Player.Instance.GetComponentInChildren<Renderer>().sharedMaterial.name);
        Assert.False(SkinItem(1).priceText.gameObject.activeSelf);

        SkinItem(0).Select();
        SkinItem(1).Select();

        Assert.Equal(1, SkinsShop.Instance.selectedSkin);
        Assert.Equal(200, PlayerPrefs.GetInt("scores"));
    }
}
