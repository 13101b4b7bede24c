/*
 * Checks the menus: shop buttons built from FishDatabase, hover panels, fish info cards, the
 * harvest tally, unlock progress, tabs, settings, the drawer, the click sound and quitting. Each
 * test drives the scene through the Play base's commands and reads UI texts, active objects and
 * the printed log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheShopListsEveryFishAndShowsItsInfoOnHover()
    {
        GameObject[] buttons = Object.FindObjectsOfType<MouseOverHandler>().Select(h => h.gameObject).ToArray();
        // Shop buttons are found by their MouseOverHandler. Their labels must follow
        // FishDatabase.fishList in order, as name, dash, base price and Gold.
        Assert.Equal(FishDatabase.fishList.Select(f => f.fishName + " - " + f.basePrice + " Gold"), buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.All(buttons, b => Assert.Equal("ShopFishButton(Clone)", b.name));
        Assert.False(Active("ShopInfoPanel"));
        // The trailing number picks one of the equally named clones, here the third fish. Its info
        // shows 0/4 progress on the four harvests each of fish 1 and fish 2 that it needs.
        Run("hover ShopFishButton(Clone) 3");
        Assert.Equal("名称: 鲱鱼\n价格: 5 Gold\n生长时间: 75 秒\n饥饿度: 5\n出售价格: 54 Gold\n解锁条件:\n鱼1: 0/4\n鱼2: 0/4\n", TextOf("ShopInfoText"));
        Run("leave ShopFishButton(Clone) 3");
        Assert.False(Active("ShopInfoPanel"));
    }

    [Fact]
    public void TheShopSellsOnlyAffordableUnlockedFish()
    {
        // Fish 3 is locked and fish 8 costs more than 10 gold, so both presses only log a message.
        // Fish 1 then starts placing and takes 3 gold.
        Run("press ShopFishButton(Clone) 3", "press ShopFishButton(Clone) 8");
        Assert.Equal(10, Gold);
        Run("press ShopFishButton(Clone) 1");
        Assert.Equal(7, Gold);
        // Keeping only the log lines that contain 鱼 separates the shop messages from other output.
        Assert.Equal(new[] { "条件不足，无法购买该鱼", "金币不足，无法购买该鱼", "开始放置 鲻鱼" }, log.ToString().Split('\n').Where(l => l.Contains("鱼")).Select(l => l.Trim()));
    }

    [Fact]
    public void AFishCardShowsItsFishOrNA()
    {
        Assert.Equal(new[] { "鲻鱼", "售价: 11", "生长时间: 35秒", "饥饿度: 5" }, new[] { "Fish1Name", "Fish1SellPrice", "Fish1GrowthTime", "Fish1Hunger" }.Select(TextOf));
        FishInfoDisplay card = GameObject.Find("Fish1Info").GetComponent<FishInfoDisplay>();
        // A copy of the card pointed at an ID absent from the database shows N/A texts after the
        // short wait and logs a warning.
        GameObject unknown = Object.Instantiate(card.gameObject, card.transform.parent);
        unknown.GetComponent<FishInfoDisplay>().fishID = 99;
        Run("wait 0.1");
        Assert.Equal("Name: N/A", unknown.GetComponent<FishInfoDisplay>().fishNameText.text);
        Assert.Equal("Hunger Level: N/A", unknown.GetComponent<FishInfoDisplay>().hungerLevelText.text);
        Assert.Contains("warning: Fish ID not found: 99", log.ToString());
    }

    [Fact]
    public void TheHarvestTallyFollowsTheHarvestCounts()
    {
        // An entry added at run time has no text yet and is passed over.
        GameObject.Find("HarvestMenu").GetComponent<FishHarvestUI>().AddFishHarvestEntry();
        // One fish 2 harvest and two fish 8 harvests appear as 1 and 2 in the second and eighth
        // tallies.
        GlobalDatabase.Instance.AddHarvest(2);
        GlobalDatabase.Instance.AddHarvest(8);
        GlobalDatabase.Instance.AddHarvest(8);
        Run("wait 0.02");
        Assert.Equal(new[] { "0", "1", "0", "0", "0", "0", "0", "2" }, Enumerable.Range(1, 8).Select(n => TextOf("Harvest" + n)));
        Assert.DoesNotContain("exception", log.ToString());
    }

    [Fact]
    public void UnlockProgressIsCappedAndTickedOnceMet()
    {
        Run("hover FishButton3");
        // The third condition needs nothing, so it reads 0/0 and is ticked from the start.
        Assert.Equal(new[] { "0/4", "0/4", "0/0" }, new[] { "Condition1", "Condition2", "Condition3" }.Select(TextOf));
        Assert.Equal(new[] { false, false, true }, new[] { "Tick1", "Tick2", "Tick3" }.Select(Active));
        // Six fish 1 harvests display as 4/4, because progress is capped at the requirement, and
        // this ticks the first condition. One fish 2 harvest shows 1/4.
        for (int i = 0; i < 6; i++)
        {
            GlobalDatabase.Instance.AddHarvest(1);
        }
        GlobalDatabase.Instance.AddHarvest(2);
        Run("wait 0.02");
        Assert.Equal(new[] { "4/4", "1/4", "0/0" }, new[] { "Condition1", "Condition2", "Condition3" }.Select(TextOf));
        Assert.Equal(new[] { true, false, true }, new[] { "Tick1", "Tick2", "Tick3" }.Select(Active));
    }

    [Fact]
    public void HoveringTheThirdFishButtonShowsItsDescription()
    {
        Assert.False(Active("Fish3Description"));
        Run("hover FishButton3");
        Assert.True(Active("Fish3Description"));
        Assert.Equal("鲱鱼", TextOf("Fish3Name"));
        Run("leave FishButton3");
        Assert.False(Active("Fish3Description"));
    }

    [Fact]
    public void ATabShowsItsMenuAlone()
    {
        Run("press UpgradeTab");
        Assert.Equal(new[] { false, true, false }, new[] { "ShopMenu", "UpgradeMenu", "HarvestMenu" }.Select(Active));
        Run("press HarvestTab");
        Assert.Equal(new[] { false, false, true }, new[] { "ShopMenu", "UpgradeMenu", "HarvestMenu" }.Select(Active));
    }

    [Fact]
    public void TheSettingsButtonTogglesItsPanel()
    {
        Assert.False(Active("SettingsPanel"));
        Run("press SettingsButton");
        Assert.True(Active("QuitButton"));
        Run("press SettingsButton");
        Assert.False(Active("SettingsPanel"));
    }

    [Fact]
    public void TheDrawerButtonAlternatesOpenAndClose()
    {
        Animator drawer = GameObject.Find("Drawer").GetComponent<Animator>();
        Image image = GameObject.Find("DrawerButton").GetComponent<Image>();
        // The drawer starts idle with the open icon. Each press swaps both the animation state and
        // the icon.
        Assert.Equal(("Idle", "open"), (drawer.state, image.sprite.name));
        Run("press DrawerButton");
        Assert.Equal(("DrawerOpen", "close"), (drawer.state, image.sprite.name));
        Run("press DrawerButton");
        Assert.Equal(("DrawerClose", "open"), (drawer.state, image.sprite.name));
    }

    [Fact]
    public void ButtonsActiveAtStartPlayTheClickSound()
    {
        Run("press FoodButton", "press ShopFishButton(Clone) 1");
        // Exactly one of the two presses logs the click sound.
        Assert.Single(log.ToString().Split('\n'), line => line == "sound click");
    }

    [Fact]
    public void TheQuitButtonEndsTheGame()
    {
        // Player.Run returns true while the game runs and false once quit is pressed.
        Assert.True(Player.Run("press SettingsButton"));
        Assert.False(Player.Run("press QuitButton"));
        Assert.Contains("quit\n", log.ToString());
    }
}
