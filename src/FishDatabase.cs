/*
 * Holds the fixed catalogue of eight fish: name, prices, growth time in seconds, hunger level and
 * three unlock conditions each. The list is built once by the static constructor and read through
 * GlobalDatabase, which seeds a harvest count of 0 for every ID here and looks fish up by ID for
 * display. Because GlobalDatabase copies the IDs in its Awake, this list decides which fish can
 * ever have a harvest count above 0. Conditions filled with fishID 0 and requiredCount 0 mark
 * empty slots, so every fish carries exactly three conditions.
 */
using System.Collections.Generic;
using FishNamespace;

public static class FishDatabase
{
    /// <summary>
    /// Public and writable, but GlobalDatabase reads it only in its Awake, so fish added afterwards
    /// get no harvest-count key and AddHarvest ignores them.
    /// </summary>
    public static List<FishData> fishList;

    /// <summary>
    /// The runtime runs this before the first access to fishList, so GlobalDatabase sees the full
    /// list even when its Awake is the first code to touch the class.
    /// </summary>
    static FishDatabase()
    {
        // IDs run 1 to 8 with no gaps, so a lookup for 0 or 9 finds nothing. Conditions only name
        // lower IDs, making each fish depend on earlier ones. For example, fish 3 needs 4 harvests
        // each of fish 1 and 2, and fish 5 needs 15 of fish 1, 30 of fish 3 and 17 of fish 4. Fish
        // 1 and 2 have only empty conditions. FishButtonHandler keeps its own basePrice and
        // requirement fields, set per button, so editing values here does not change those
        // buttons.
        fishList = new List<FishData>
        {
            new FishData { fishID = 1, fishName = "鲻鱼", basePrice = 3, sellPrice = 11, growthTime = 35, hungerLevel = 5,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 0, requiredCount = 0 }, 
                                                            new FishUnlockCondition { fishID = 0, requiredCount = 0 },
                                                            new FishUnlockCondition { fishID = 0, requiredCount = 0 } } },

            new FishData { fishID = 2, fishName = "鲫鱼", basePrice = 3, sellPrice = 34, growthTime = 60, hungerLevel = 5,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 0, requiredCount = 0 }, 
                                                            new FishUnlockCondition { fishID = 0, requiredCount = 0 },
                                                            new FishUnlockCondition { fishID = 0, requiredCount = 0 } } },

            new FishData { fishID = 3, fishName = "鲱鱼", basePrice = 5, sellPrice = 54, growthTime = 75, hungerLevel = 5,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 1, requiredCount = 4 }, 
                                                            new FishUnlockCondition { fishID = 2, requiredCount = 4 },
                                                            new FishUnlockCondition { fishID = 0, requiredCount = 0 } } },

            new FishData { fishID = 4, fishName = "鲭鱼", basePrice = 7, sellPrice = 75, growthTime = 90, hungerLevel = 6,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 2, requiredCount = 4 }, 
                                                            new FishUnlockCondition { fishID = 3, requiredCount = 10 },
                                                            new FishUnlockCondition { fishID = 0, requiredCount = 0 } } },

            new FishData { fishID = 5, fishName = "石斑鱼", basePrice = 9, sellPrice = 92, growthTime = 95, hungerLevel = 7,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 1, requiredCount = 15 }, 
                                                            new FishUnlockCondition { fishID = 3, requiredCount = 30 },
                                                            new FishUnlockCondition { fishID = 4, requiredCount = 17 } } },

            new FishData { fishID = 6, fishName = "濑鱼", basePrice = 10, sellPrice = 103, growthTime = 105, hungerLevel = 8,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 1, requiredCount = 36 }, 
                                                            new FishUnlockCondition { fishID = 2, requiredCount = 17 },
                                                            new FishUnlockCondition { fishID = 4, requiredCount = 16 } } },

            new FishData { fishID = 7, fishName = "鲷鱼", basePrice = 13, sellPrice = 121, growthTime = 115, hungerLevel = 8,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 3, requiredCount = 30 }, 
                                                            new FishUnlockCondition { fishID = 5, requiredCount = 40 },
                                                            new FishUnlockCondition { fishID = 6, requiredCount = 40 } } },

            new FishData { fishID = 8, fishName = "白鱼", basePrice = 15, sellPrice = 138, growthTime = 125, hungerLevel = 9,
                unlockConditions = new FishUnlockCondition[]{ new FishUnlockCondition { fishID = 2, requiredCount = 50 }, 
                                                            new FishUnlockCondition { fishID = 4, requiredCount = 50 },
                                                            new FishUnlockCondition { fishID = 6, requiredCount = 50 } } }
        };
    }
}
