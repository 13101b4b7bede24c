/*
 * Tests the robots and placeable items. The warehouse robot shuttles food from the warehouse to
 * the feeder, feeders and base stations are bought by clicking, a station's range circle toggles
 * on click, and the station's harvester robot collects mature fish within range. The helpers look
 * up scene objects afresh on each call. PlaceStation adds 20 gold before buying and returns the
 * last station found after a short wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RobotTests : Play
{
    static Warehouse TheWarehouse
    {
        get { return GameObject.Find("Warehouse").GetComponent<Warehouse>(); }
    }

    static Feeder TheFeeder
    {
        get { return GameObject.Find("Feeder").GetComponent<Feeder>(); }
    }

    static BaseStation PlaceStation(Vector3 world)
    {
        GoldSystem.Instance.currentGold += 20;
        Player.Press("StationButton");
        ClickAt(world);
        Run("wait 0.1");
        return Object.FindObjectsOfType<BaseStation>().Last();
    }

    [Fact]
    public void TheWarehouseRobotRefillsAnEmptyFeederAndComesBack()
    {
        Robot robot = GameObject.Find("Robot").GetComponent<Robot>();
        // After one second the robot waits 1.5 units from the warehouse holding 50, with 50 left
        // in store. Emptying the feeder makes it deliver all 50.
        Run("wait 1");
        Assert.Equal(1.5f, Vector3.Distance(robot.transform.position, TheWarehouse.transform.position), 3);
        Assert.Equal(50, robot.currentTransportAmount);
        Assert.Equal(50, TheWarehouse.currentStorage);
        Assert.False(Active("WarehouseWarning"));
        TheFeeder.currentHungerStorage = 0;
        Run("wait 8");
        Assert.Equal(50, TheFeeder.currentHungerStorage);
        Assert.Equal("Food", TheFeeder.tag);
        // On its return the robot loads the last 50, which empties the warehouse and shows the
        // warning. Adding 500 is capped at 100 and hides the warning.
        Run("wait 10");
        Assert.Equal(1.5f, Vector3.Distance(robot.transform.position, TheWarehouse.transform.position), 3);
        Assert.Equal(0, TheWarehouse.currentStorage);
        Assert.True(Active("WarehouseWarning"));
        TheWarehouse.AddStorage(500);
        Assert.Equal(100, TheWarehouse.currentStorage);
        Assert.False(Active("WarehouseWarning"));
    }

    [Fact]
    public void TheRobotCarriesAndGivesOnlyWhatItHas()
    {
        Robot robot = GameObject.Find("Robot").GetComponent<Robot>();
        Run("wait 0.1");
        // With 5 left in store and the robot set to 10, it loads only the remaining 5 and later
        // hands over exactly the 15 it carries.
        TheWarehouse.RemoveStorage(45);
        robot.currentTransportAmount = 10;
        Run("wait 0.1");
        Assert.Equal(15, robot.currentTransportAmount);
        Assert.Equal(0, TheWarehouse.currentStorage);
        TheFeeder.currentHungerStorage = 0;
        Run("wait 8");
        Assert.Equal(15, TheFeeder.currentHungerStorage);
        Assert.Equal(0, robot.currentTransportAmount);
    }

    [Fact]
    public void AFeederIsBoughtWhereThePlayerClicks()
    {
        // While placing, the cursor image follows the mouse. The feeder lands at the click's world
        // point, 10 units from the camera, and costs 5 of the 10 gold.
        Run("press FeederButton", "move 300 300");
        GameObject cursor = GameObject.Find("CursorImage");
        Assert.Equal(new Vector3(300, 300, 0), cursor.transform.position);
        Assert.True(cursor.GetComponent<UnityEngine.UI.Image>().enabled);
        Run("click 300 300", "wait 0.1");
        Feeder feeder = Object.FindObjectsOfType<Feeder>().Last();
        Assert.Equal("Feeder(Clone)", feeder.name);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(300, 300, 10)), feeder.transform.position);
        Assert.Equal("Food", feeder.tag);
        Assert.Equal(5, Gold);
        Assert.False(cursor.GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void NoItemIsPlacedAfterARightClickOrWithTooLittleGold()
    {
        // The right click cancels placement, and 4 gold is below the price of 5, so only the
        // scene's own feeder remains.
        Run("press FeederButton", "rclick 300 300", "click 300 300");
        GoldSystem.Instance.currentGold = 4;
        Run("press FeederButton", "click 300 300");
        Assert.Single(Object.FindObjectsOfType<Feeder>());
        Assert.Equal(4, Gold);
        Assert.Contains("Not enough gold to start placing item.", log.ToString());
    }

    [Fact]
    public void ClickingAStationTogglesItsRangeCircle()
    {
        BaseStation station = PlaceStation(new Vector3(2, 1, 0));
        Assert.Equal("BaseStation(Clone)", station.name);
        Assert.NotNull(station.GetComponentInChildren<HarvesterRobot>());
        LineRenderer line = station.GetComponent<LineRenderer>();
        Assert.False(line.enabled);
        // A click 0.3 units from the centre shows a circle of 51 points, all 5 units out and
        // starting on the +x side. Clicking the station again hides it.
        ClickAt(new Vector3(2.3f, 1, 0));
        Assert.True(line.enabled);
        Assert.Equal(51, line.positionCount);
        Assert.All(line.points, point => Assert.Equal(5f, Vector3.Distance(point, station.transform.position), 3));
        Assert.Equal(station.transform.position + new Vector3(5, 0, 0), line.points[0]);
        ClickAt(new Vector3(2, 1, 0));
        Assert.False(line.enabled);

        // A station scaled 2 takes clicks on its 2 x 2 sprite alone.
        GameObject.Find("StationButton").GetComponent<PlaceItemHandler>().itemPrefab.transform.localScale = new Vector3(2, 2, 1);
        // At scale 2 the sprite reaches 1 unit from the centre at -3. A click 1.5 units away
        // misses, and one 0.9 units away hits.
        line = PlaceStation(new Vector3(-3, 1, 0)).GetComponent<LineRenderer>();
        ClickAt(new Vector3(-1.5f, 1, 0));
        Assert.False(line.enabled);
        ClickAt(new Vector3(-2.1f, 1, 0));
        Assert.True(line.enabled);
    }

    [Fact]
    public void TheHarvesterRobotHarvestsMatureFishInRangeAndGoesHome()
    {
        BaseStation station = PlaceStation(new Vector3(0, 1, 0));
        // The fish sits about 2.83 units from the station and is stopped so it stays in range. A
        // sell price of 12.5 pays 12 gold when it is harvested, and a destroyed Unity object
        // compares equal to null.
        Fish fish = Buy(1, new Vector3(2, -1, 0));
        int gold = Gold;
        Run("wait 0.1");
        fish.moveSpeed = 0;
        fish.sellPrice = 12.5f;
        Run("wait 36");
        Assert.True(fish == null);
        Assert.Equal(1, GlobalDatabase.Instance.GetHarvestCount(1));
        Assert.Equal(gold + 12, Gold);
        Transform robot = station.GetComponentInChildren<HarvesterRobot>().transform;
        Assert.NotEqual(station.transform.position, robot.position);
        // The robot is still away after the harvest and is back at the station four seconds later.
        Run("wait 4");
        Assert.Equal(station.transform.position, robot.position);
    }

    [Fact]
    public void TheHarvesterRobotLeavesFishBeyondTheStationsRange()
    {
        PlaceStation(new Vector3(0, 0, 0));
        GoldSystem.Instance.currentGold = 10;
        Fish near = Buy(1, new Vector3(4.9f, 0, 0));
        Fish far = Buy(1, new Vector3(-5.1f, 0, 0));
        Run("wait 0.1");
        near.moveSpeed = 0;
        far.moveSpeed = 0;
        // Both fish are pinned 4.9 and 5.1 units from the station, against a range of 5. Only the
        // near one is harvested; the far one matures and stays.
        near.transform.position = new Vector3(4.9f, 0, 0);
        far.transform.position = new Vector3(-5.1f, 0, 0);
        Run("wait 40");
        Assert.True(near == null);
        Assert.False(far == null);
        Assert.Equal("Mature", far.tag);
    }
}
