/*
 * Plays the fish-tank game through the Play base and checks buying, unlocking, the fish limit and
 * upgrades. Each test either issues player commands or calls the gold, harvest and counter
 * singletons directly, then reads UI texts, gold and live fish. Every test starts from a fresh
 * scene with 10 gold and a limit of 5 fish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void GoldTextShowsTheGoldAtStartAndAfterEachChange()
    {
        Assert.Equal("10", TextOf("GoldText"));
        // Buying fish 2 takes the 10 starting gold to 7. Gold added through the singleton
        // refreshes the text too: 7 + 4 = 11.
        Run("press FishButton2", "click 960 540");
        Assert.Equal("7", TextOf("GoldText"));
        GoldSystem.Instance.AddGold(4);
        Assert.Equal("11", TextOf("GoldText"));
    }

    [Fact]
    public void BuyingAFishPlacesItWhereThePlayerClicks()
    {
        Run("press FishButton1", "click 960 540", "wait 1");
        Fish fish = Assert.Single(AllFish);
        Assert.Equal("Fish1(Clone)", fish.name);
        Assert.Equal("Immature", fish.tag);
        // The screen point 960, 540 must place the fish within 1.5 units of the world origin.
        Assert.True(Vector3.Distance(fish.transform.position, Vector3.zero) < 1.5f);
        Assert.Equal("7", TextOf("GoldText"));
        Assert.Equal("3", TextOf("FishButton1Price"));
        Assert.Equal("鱼数量: 1 / 5", TextOf("FishCountText"));
    }

    [Fact]
    public void NoFishIsPlacedAfterARightClickOrWithoutGold()
    {
        // The right click cancels the first placement, so the left click after it places nothing.
        // Then 2 gold is below the price of 3, and the purchase is refused with gold unchanged.
        Run("press FishButton1", "rclick 960 540", "click 960 540");
        GoldSystem.Instance.currentGold = 2;
        Run("press FishButton1", "click 960 540");
        Assert.Empty(AllFish);
        Assert.Equal(2, Gold);
        Assert.Contains("Cannot purchase fish due to insufficient conditions or gold.", log.ToString());
    }

    [Fact]
    public void TheThirdFishUnlocksAfterFourHarvestsEachOfTheFirstTwo()
    {
        Run("press FishButton3", "click 960 540");
        Assert.Empty(AllFish);
        Assert.Contains("Cannot purchase fish", log.ToString());
        // The last pass of the loop adds fish 1 again, so fish 1 ends with five harvests and fish
        // 2 with only three. Fish 3 stays locked until one more fish 2 harvest makes four, and it
        // then costs 5 of the 10 gold.
        for (int i = 0; i < 4; i++)
        {
            GlobalDatabase.Instance.AddHarvest(1);
            GlobalDatabase.Instance.AddHarvest(i < 3 ? 2 : 1);
        }
        Run("press FishButton3", "click 960 540");
        Assert.Empty(AllFish);
        GlobalDatabase.Instance.AddHarvest(2);
        Run("press FishButton3", "click 960 540");
        Assert.Equal("Fish3(Clone)", Assert.Single(AllFish).name);
        Assert.Equal(5, Gold);
    }

    [Fact]
    public void AtTheFishLimitTheButtonsStopPlacingFish()
    {
        // Five fish at x -2 to 2 fill the limit of 5. The sixth attempt adds nothing and leaves
        // every fish button handler disabled.
        GoldSystem.Instance.currentGold = 100;
        for (int i = 0; i < 5; i++)
        {
            Buy(1, new Vector3(i - 2, 0, 0));
        }
        Run("wait 0.1", "press FishButton1", "click 960 540", "wait 0.1");
        Assert.Equal(5, AllFish.Length);
        Assert.Equal("鱼数量: 5 / 5", TextOf("FishCountText"));
        Assert.False(FishCounter.Instance.CanAddFish());
        Assert.All(Object.FindObjectsOfType<FishButtonHandler>(), handler => Assert.False(handler.enabled));
        Assert.Contains("FishButtonHandler disabled", Player.Show());
    }

    [Fact]
    public void UpgradingRaisesTheLimitUntilTheTopLevel()
    {
        // The first upgrade spends all 10 gold and raises the limit from 5 to 10. The next press,
        // at 0 gold against a cost of 15, is refused.
        Run("press UpgradeButton");
        Assert.Equal("当前等级: 2", TextOf("LevelText"));
        Assert.Equal("升级费用: 15", TextOf("UpgradeCostText"));
        Assert.Equal(10, FishCounter.Instance.fishLimit);
        Assert.Equal(0, Gold);
        Run("press UpgradeButton");
        Assert.Equal("当前等级: 2", TextOf("LevelText"));
        Assert.Contains("金币不足或已达最高等级，无法升级。", log.ToString());
        GoldSystem.Instance.currentGold = 1000;
        // These four presses cost 15, 20, 25 and 30 and reach the top level, with a limit of 30
        // and a button that is no longer interactable.
        Run("press UpgradeButton", "press UpgradeButton", "press UpgradeButton", "press UpgradeButton", "wait 0.1");
        Assert.Equal(30, FishCounter.Instance.fishLimit);
        Assert.Equal("鱼数量: 0 / 30", TextOf("FishCountText"));
        Assert.Equal("已达到最高等级", TextOf("UpgradeCostText"));
        Assert.Contains("UpgradeButton at (0.00, 0.00, 0.00) screen (960, 540); button not interactable", Player.Show());
        Assert.Equal(1000 - 15 - 20 - 25 - 30, Gold);
    }
}
