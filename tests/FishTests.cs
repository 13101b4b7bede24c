/*
 * Checks a fish's life cycle by running scripted frames through the inherited Play helpers and
 * then reading the Fish, its FishMovement and the Feeder. The fish goes from growth through clicks
 * and patrol to hunger and feeding. The timings in the assertions count the frame a click runs in,
 * so a click on its own still lets 0.02 s of growth pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FishTests : Play
{
    /// <summary>
    /// Looks the feeder up by name on every read, so the test sees the live object; if no active
    /// object is named Feeder, Find gives null and the read throws.
    /// </summary>
    static Feeder TheFeeder
    {
        get { return GameObject.Find("Feeder").GetComponent<Feeder>(); }
    }

    [Fact]
    public void AFishMaturesAfterItsGrowthTime()
    {
        Fish fish = Buy(1, Vector3.zero);
        Run("wait 34");
        Assert.Equal("Immature", fish.tag);
        Run("wait 1.5");
        Assert.Equal("Mature", fish.tag);
        Assert.True(fish.stateIndicatorSprite.enabled);
        Assert.Equal(Color.white, fish.stateIndicatorSprite.color);
    }

    [Fact]
    public void ClickingAnImmatureFishTakesASecondOffAndSwellsIt()
    {
        Fish fish = Buy(2, Vector3.zero);
        Run("wait 1");
        float growth = fish.growthDuration;
        ClickAt(fish.transform.position);
        // The click runs one 0.02 s frame of growth and takes a full second off on top, so 1.02 in
        // all, and swells the fish to 1.05 until it settles back within 0.2 s.
        Assert.Equal(growth - 1.02f, fish.growthDuration, 3);
        Assert.Equal(1.05f, Mathf.Abs(fish.transform.localScale.x), 3);
        Assert.Contains("sound speedup", log.ToString());
        Run("wait 0.2");
        Assert.Equal(1f, Mathf.Abs(fish.transform.localScale.x), 3);

        // Two clicks within 0.1 s swell it twice and shrink it back to its size.
        ClickAt(fish.transform.position);
        ClickAt(fish.transform.position);
        Run("wait 0.2");
        Assert.Equal(1f, Mathf.Abs(fish.transform.localScale.x), 3);

        // With no hunger left a click does nothing.
        fish.hungerLevel = 0;
        growth = fish.growthDuration;
        ClickAt(fish.transform.position);
        // With zero hunger only the 0.02 s frame of the click comes off.
        Assert.Equal(growth - 0.02f, fish.growthDuration, 3);
    }

    [Fact]
    public void ClickingAMatureFishHarvestsIt()
    {
        Fish fish = Buy(1, Vector3.zero);
        Run("wait 36");
        ClickAt(fish.transform.position);
        // The harvested fish is destroyed, and a destroyed object compares equal to null.
        Assert.True(fish == null);
        Assert.Equal(1, GlobalDatabase.Instance.GetHarvestCount(1));
        Assert.Equal(7 + 11, Gold);
        // Played where the fish was, so the fish's end does not cut it off.
        Assert.Contains("sound harvest at", log.ToString());
    }

    [Fact]
    public void AFishPatrolsFacingTheWayItSwims()
    {
        Fish fish = Buy(1, Vector3.zero);
        FishMovement movement = fish.GetComponent<FishMovement>();
        Vector3 start = fish.transform.position;
        for (int i = 0; i < 500; i++)
        {
            Vector3 before = fish.transform.position;
            Run("wait 0.02");
            Vector3 way = fish.transform.position - before;
            // Over 500 frames of 0.02 s, 10 s in all, each step must have a positive dot product
            // with the direction from the W marker to the E marker, while N stays at or above S.
            Assert.True(way.x * (movement.E.position.x - movement.W.position.x) + way.y * (movement.E.position.y - movement.W.position.y) > 0);
            Assert.True(movement.N.position.y >= movement.S.position.y);
        }
        Assert.True(Vector3.Distance(start, fish.transform.position) > 1);
    }

    [Fact]
    public void AHungryFishStopsGrowingAndRecoversAtTheFeeder()
    {
        Fish fish = Buy(2, Vector3.zero);
        Run("wait 50.1");
        Assert.True(fish.isHungry);
        Assert.Equal(new Color(9f / 255f, 247f / 255f, 32f / 255f), fish.stateIndicatorSprite.color);
        float growth = fish.growthDuration;
        Run("wait 1");
        // Once hungry after 50.1 s, growth stays frozen for a whole second.
        Assert.Equal(growth, fish.growthDuration);
        Run("wait 8");
        Assert.False(fish.isHungry);
        Assert.Equal(10, fish.hungerLevel);
        // Within 8 more seconds the fish is at 10 hunger and the feeder is down to 40.
        Assert.Equal(40, TheFeeder.currentHungerStorage);
        Assert.True(fish.growthDuration < growth);
    }

    [Fact]
    public void AHungryFishEatsDroppedFood()
    {
        Fish fish = Buy(2, Vector3.zero);
        Run("wait 50.1", "press FoodButton");
        ClickAt(fish.transform.position + new Vector3(1, 0, 0));
        // The click lands 1 unit beside the fish, so it drops food instead of harvesting or
        // speeding it up.
        Assert.Single(Object.FindObjectsOfType<Food>());
        Run("wait 2");
        Assert.Empty(Object.FindObjectsOfType<Food>());
        Assert.False(fish.isHungry);
        Assert.Equal(5, fish.hungerLevel);
        Assert.Equal(50, TheFeeder.currentHungerStorage);
    }

    [Fact]
    public void FoodIsDroppedOnlyOnTheWorldUntilARightClick()
    {
        Run("press FoodButton", "click 100 100", "click 200 100");
        Host.pointerOverUI = true;
        Run("click 300 100");
        Host.pointerOverUI = false;
        Run("rclick 400 100", "click 500 100");
        // The first two clicks drop food; the third is over UI, and the fifth comes after the
        // right click, so neither drops any.
        Assert.Equal(2, Object.FindObjectsOfType<Food>().Length);
    }

    [Fact]
    public void FoodRestoresHungerOnlyUpToTheMaximum()
    {
        Fish fish = Buy(2, Vector3.zero);
        Run("wait 0.1");
        fish.hungerLevel = 8;
        fish.isHungry = true;
        Run("press FoodButton");
        ClickAt(fish.transform.position);
        Run("wait 0.1");
        // A fish at 8 is raised only to the maximum of 10.
        Assert.Equal(10, fish.hungerLevel);
        Assert.False(fish.isHungry);
    }

    [Fact]
    public void AFishDrainsAFeederThatHoldsLessThanItLacks()
    {
        Fish fish = Buy(2, Vector3.zero);
        Run("wait 0.1");
        TheFeeder.currentHungerStorage = 4;
        Run("wait 50", "wait 8");
        // The feeder holds only 4, so the fish takes all of it and reaches 4, and the emptied
        // feeder is retagged and shows its empty sprite.
        Assert.Equal(4, fish.hungerLevel);
        Assert.Equal(0, TheFeeder.currentHungerStorage);
        Assert.Equal("EmptyFeeder", TheFeeder.tag);
        Assert.Equal("feeder-empty", TheFeeder.GetComponent<SpriteRenderer>().sprite.name);
    }
}
