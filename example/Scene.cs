using System.Reflection;
using FishNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as Unity would load it from a scene file: the objects of
/// shared/JOBS.md, every script of src/ on them and wired as the inspector would.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        GameObject prefabs = Make("Prefabs", null, 0, 0);
        prefabs.SetActive(false);
        GameObject[] fishPrefabs = { MakeFish(prefabs.transform, 1), MakeFish(prefabs.transform, 2), MakeFish(prefabs.transform, 3) };
        GameObject food = Make("Food", prefabs.transform, 0, 0);
        food.tag = "Food";
        food.AddComponent<Food>();
        GameObject feeder = MakeFeeder(prefabs.transform, 0, 0);
        GameObject station = Make("BaseStation", prefabs.transform, 0, 0);
        station.AddComponent<SpriteRenderer>().sprite = Art("station");
        station.AddComponent<BaseStation>();
        GameObject harvester = Make("HarvesterRobot", station.transform, 0, 0);
        harvester.AddComponent<SpriteRenderer>();
        HarvesterRobot harvesterRobot = harvester.AddComponent<HarvesterRobot>();
        harvesterRobot.moveSpeed = 3;
        harvesterRobot.harvestRange = 0.3f;
        GameObject shopButton = Make("ShopFishButton", prefabs.transform, 0, 0);
        shopButton.AddComponent<Button>();
        shopButton.AddComponent<Image>();
        shopButton.AddComponent<MouseOverHandler>();
        Label("Text", shopButton.transform);

        GameObject camera = Make("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        Camera view = camera.AddComponent<Camera>();
        view.orthographic = true;
        view.orthographicSize = 5;
        typeof(CameraMovement).GetField("speed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera.AddComponent<CameraMovement>(), 5f);
        camera.AddComponent<WallpaperManager>();
        Make("EventSystem", null, 0, 0).AddComponent<EventSystem>();
        GameObject gameManager = Make("GameManager", null, 0, 0);
        gameManager.AddComponent<GlobalDatabase>();
        GoldSystem goldSystem = gameManager.AddComponent<GoldSystem>();
        FishCounter fishCounter = gameManager.AddComponent<FishCounter>();
        gameManager.AddComponent<ButtonSoundManager>().clickSound = new AudioClip { name = "click" };
        FoodPlacer foodPlacer = Make("FoodPlacer", null, 0, 0).AddComponent<FoodPlacer>();
        foodPlacer.foodPrefab = food;

        Transform canvas = Make("Canvas", null, 0, 0).transform;
        goldSystem.goldText = Label("GoldText", canvas);
        fishCounter.fishCountText = Label("FishCountText", canvas);
        GameObject warehouseWarning = Make("WarehouseWarning", canvas, 0, 0);
        warehouseWarning.AddComponent<Image>();
        for (int n = 1; n <= 3; n++)
        {
            FishData row = FishDatabase.fishList[n - 1];
            GameObject button = Make("FishButton" + n, canvas, 0, 0);
            button.AddComponent<Button>();
            button.AddComponent<Image>();
            FishButtonHandler handler = button.AddComponent<FishButtonHandler>();
            handler.fishPrefab = fishPrefabs[n - 1];
            handler.basePrice = row.basePrice;
            handler.basePriceText = Label("FishButton" + n + "Price", button.transform);
            handler.requiredFishID1 = row.unlockConditions[0].fishID;
            handler.requiredCount1 = row.unlockConditions[0].requiredCount;
            handler.requiredFishID2 = row.unlockConditions[1].fishID;
            handler.requiredCount2 = row.unlockConditions[1].requiredCount;
            handler.requiredFishID3 = row.unlockConditions[2].fishID;
            handler.requiredCount3 = row.unlockConditions[2].requiredCount;
            if (n == 3)
            {
                GameObject description = Make("Fish3Description", button.transform, 0, 0);
                button.AddComponent<ItemDescriptionHandler>().descriptionPanel = description;
                ItemDescriptionHandlerWithConditions conditions = description.AddComponent<ItemDescriptionHandlerWithConditions>();
                conditions.fishID = 3;
                conditions.conditionTexts = new Text[3];
                conditions.conditionMetImages = new Image[3];
                for (int i = 0; i < 3; i++)
                {
                    conditions.conditionTexts[i] = Label("Condition" + (i + 1), description.transform);
                    conditions.conditionMetImages[i] = Make("Tick" + (i + 1), description.transform, 0, 0).AddComponent<Image>();
                }
                MakeFishInfo(description, 3);
            }
        }
        GameObject foodButton = Make("FoodButton", canvas, 0, 0);
        foodButton.AddComponent<Button>().onClick.AddListener(foodPlacer.StartPlacingFood);
        MakeItemButton(canvas, "FeederButton", feeder, 5, Art("feeder"));
        MakeItemButton(canvas, "StationButton", station, 20, null);

        GameObject menus = Make("Menus", canvas, 0, 0);
        MenuManager menuManager = menus.AddComponent<MenuManager>();
        menuManager.buttons = new[] { MakeButton("ShopTab", menus.transform), MakeButton("UpgradeTab", menus.transform), MakeButton("HarvestTab", menus.transform) };
        GameObject shopMenu = Make("ShopMenu", canvas, 0, 0);
        GameObject upgradeMenu = Make("UpgradeMenu", canvas, 0, 0);
        GameObject harvestMenu = Make("HarvestMenu", canvas, 0, 0);
        menuManager.menus = new[] { shopMenu, upgradeMenu, harvestMenu };
        StoreManager storeManager = shopMenu.AddComponent<StoreManager>();
        storeManager.fishButtonPrefab = shopButton;
        storeManager.fishButtonParent = Make("ShopContent", shopMenu.transform, 0, 0).transform;
        storeManager.fishInfoPanel = Make("ShopInfoPanel", shopMenu.transform, 0, 0);
        storeManager.fishInfoText = Label("ShopInfoText", storeManager.fishInfoPanel.transform);
        storeManager.fishInfoPanel.SetActive(false);
        FishLimitUpgrade fishLimitUpgrade = upgradeMenu.AddComponent<FishLimitUpgrade>();
        fishLimitUpgrade.currentLevelText = Label("LevelText", upgradeMenu.transform);
        fishLimitUpgrade.nextLevelCostText = Label("UpgradeCostText", upgradeMenu.transform);
        fishLimitUpgrade.upgradeButton = MakeButton("UpgradeButton", upgradeMenu.transform);
        FishHarvestUI fishHarvestUI = harvestMenu.AddComponent<FishHarvestUI>();
        for (int n = 1; n <= 8; n++)
        {
            fishHarvestUI.fishHarvestEntries.Add(new FishHarvestUI.FishHarvestEntry { fishID = n, harvestCountText = Label("Harvest" + n, harvestMenu.transform) });
        }
        MakeFishInfo(Make("Fish1Info", harvestMenu.transform, 0, 0), 1);

        GameObject settingsButton = Make("SettingsButton", canvas, 0, 0);
        TogglePanel togglePanel = settingsButton.AddComponent<TogglePanel>();
        togglePanel.panel = Make("SettingsPanel", canvas, 0, 0);
        settingsButton.AddComponent<Button>().onClick.AddListener(togglePanel.TogglePanelVisibility);
        Button quitButton = MakeButton("QuitButton", togglePanel.panel.transform);
        quitButton.onClick.AddListener(quitButton.gameObject.AddComponent<QuitGameButton>().QuitGame);
        Animator drawer = Make("Drawer", canvas, 0, 0).AddComponent<Animator>();
        GameObject drawerButton = Make("DrawerButton", canvas, 0, 0);
        drawerButton.AddComponent<Button>();
        drawerButton.AddComponent<Image>();
        AnimationToggle animationToggle = drawerButton.AddComponent<AnimationToggle>();
        animationToggle.animator = drawer;
        animationToggle.forwardAnimationName = "DrawerOpen";
        animationToggle.reverseAnimationName = "DrawerClose";
        animationToggle.forwardImage = Art("open");
        animationToggle.reverseImage = Art("close");

        GameObject warehouse = Make("Warehouse", null, -7, -4);
        Warehouse warehouseScript = warehouse.AddComponent<Warehouse>();
        warehouseScript.currentStorage = 100;
        warehouseScript.warningImage = warehouseWarning;
        Make("Robot", warehouse.transform, 0, 0).AddComponent<Robot>().rotationRadius = 1.5f;
        MakeFeeder(null, 7, -4);
        GameObject driftFish = Make("DriftFish", null, 8, 3);
        driftFish.AddComponent<BoxCollider2D>();
        driftFish.AddComponent<FishMovement2>().speed = 1;
        GameObject cleaner = Make("Cleaner", null, -10, 0);
        cleaner.AddComponent<ObjectsCleaner>();
        cleaner.GetComponent<BoxCollider2D>().size = new Vector2(1, 12);
        cleaner.GetComponent<BoxCollider2D>().isTrigger = true;
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent, 0, 0).AddComponent<Text>();
    }

    static Button MakeButton(string name, Transform parent)
    {
        return Make(name, parent, 0, 0).AddComponent<Button>();
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // A fish's values come from its FishDatabase row; moveSpeed and hungryMoveSpeed have no row,
    // so the prefab sets them as the inspector would.
    static GameObject MakeFish(Transform prefabs, int fishID)
    {
        FishData row = FishDatabase.fishList[fishID - 1];
        GameObject fish = Make("Fish" + fishID, prefabs, 0, 0);
        fish.AddComponent<SpriteRenderer>().sprite = Art("fish" + fishID);
        fish.AddComponent<AudioSource>();
        fish.AddComponent<CircleCollider2D>().radius = 0.5f;
        Fish script = fish.AddComponent<Fish>();
        script.fishID = row.fishID;
        script.basePrice = row.basePrice;
        script.sellPrice = row.sellPrice;
        script.growthDuration = row.growthTime;
        script.hungerLevel = row.hungerLevel;
        script.moveSpeed = 1;
        script.hungryMoveSpeed = 2;
        script.harvestSound = new AudioClip { name = "harvest" };
        script.speedUpSound = new AudioClip { name = "speedup" };
        script.stateIndicatorSprite = Make("Indicator", fish.transform, 0, 0).AddComponent<SpriteRenderer>();
        script.stateIndicatorSprite.sprite = Art("indicator");
        FishMovement movement = fish.AddComponent<FishMovement>();
        movement.N = Make("N", fish.transform, 0, 0.5f).transform;
        movement.S = Make("S", fish.transform, 0, -0.5f).transform;
        movement.W = Make("W", fish.transform, -0.5f, 0).transform;
        movement.E = Make("E", fish.transform, 0.5f, 0).transform;
        return fish;
    }

    static GameObject MakeFeeder(Transform parent, float x, float y)
    {
        GameObject feeder = Make("Feeder", parent, x, y);
        feeder.AddComponent<SpriteRenderer>();
        Feeder script = feeder.AddComponent<Feeder>();
        script.maxHungerStorage = 50;
        script.activeSprite = Art("feeder");
        script.emptySprite = Art("feeder-empty");
        return feeder;
    }

    static void MakeFishInfo(GameObject panel, int fishID)
    {
        FishInfoDisplay display = panel.AddComponent<FishInfoDisplay>();
        display.fishID = fishID;
        display.fishNameText = Label("Fish" + fishID + "Name", panel.transform);
        display.sellPriceText = Label("Fish" + fishID + "SellPrice", panel.transform);
        display.growthTimeText = Label("Fish" + fishID + "GrowthTime", panel.transform);
        display.hungerLevelText = Label("Fish" + fishID + "Hunger", panel.transform);
    }

    static void MakeItemButton(Transform canvas, string name, GameObject itemPrefab, float itemCost, Sprite itemSprite)
    {
        PlaceItemHandler handler = MakeButton(name, canvas).gameObject.AddComponent<PlaceItemHandler>();
        handler.itemPrefab = itemPrefab;
        handler.itemCost = itemCost;
        handler.itemSprite = itemSprite;
    }
}
