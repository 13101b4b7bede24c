using System;

namespace FishNamespace
{   // 鱼解锁条件数据结构
    /// <summary>
    /// A condition passes when the harvest count of fishID is at least requiredCount, so
    /// requiredCount 0 always passes.
    /// Serializable so that lists of fish can be edited in the Unity inspector.
    /// </summary>
    [Serializable]

    public class FishUnlockCondition
    {
        /// <summary>
        /// A fishID of 0 marks an unused condition.
        /// </summary>
        public int fishID; // 前置鱼的ID
        public int requiredCount; // 需要被收获的次数
    }

    [Serializable]
    public class FishData
    {
        public int fishID;
        public string fishName;
        public int basePrice;
        public int sellPrice;
        public float growthTime; // 单位为秒
        public int hungerLevel;
        public FishUnlockCondition[] unlockConditions;
    }
}
