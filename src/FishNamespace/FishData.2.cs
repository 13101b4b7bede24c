using UnityEngine;

namespace FishNamespace
{
    /// <summary>
    /// Serializable so that lists of fish can be edited in the Unity inspector.
    /// </summary>
    [System.Serializable]
    public class FishUnlockCondition
    {
        /// <summary>
        /// A fishID of 0 marks an unused condition.
        /// </summary>
        public int fishID;
        public int requiredCount;
    }

    [System.Serializable]
    public class FishData
    {
        public int fishID;
        public string fishName;
        public int basePrice;
        public int sellPrice;
        public float growthTime;
        public int hungerLevel;
        public FishUnlockCondition[] unlockConditions;
    }
}
