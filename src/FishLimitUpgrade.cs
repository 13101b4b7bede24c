/*
 * Sells fish-limit levels. Each upgrade spends gold through GoldSystem, raises currentLevel by one
 * and pushes the matching limit to FishCounter, then refreshes the level and next-cost texts.
 * Levels are 1-based, and fishLimits and upgradeCosts are indexed in parallel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishLimitUpgrade : MonoBehaviour
{
    public Text currentLevelText; // UI文本
    public Text nextLevelCostText; // UI文本
    public Button upgradeButton; // UI按钮

    public int currentLevel = 1; // 当前等级
    public int[] fishLimits = { 5, 10, 15, 20, 25, 30 }; // 各等级对应的饲养鱼的数量上限
    /// <summary>
    /// upgradeCosts[i] is the price of going from level i to level i+1, so index 0 is never
    /// charged; at level 1 the next upgrade costs 10 and sets the limit to fishLimits[1] = 10.
    /// </summary>
    public int[] upgradeCosts = { 0, 10, 15, 20, 25, 30 }; // 升级到下一等级所需的金币数

    private int currentFishLimit; // 当前饲养鱼的数量上限

    void Start()
    {
        currentFishLimit = fishLimits[currentLevel - 1];
        UpdateUI();
        upgradeButton.onClick.AddListener(UpgradeFishLimit);
    }

    void UpdateUI()
    {
        currentLevelText.text = "当前等级: " + currentLevel;
        if (currentLevel < fishLimits.Length)
        {
            nextLevelCostText.text = "升级费用: " + upgradeCosts[currentLevel];
        }
        else
        {
            nextLevelCostText.text = "已达到最高等级";
            upgradeButton.interactable = false; // 禁用按钮，不允许再升级
        }
    }

    void UpgradeFishLimit()
    {
        if (currentLevel < fishLimits.Length && GoldSystem.Instance.SpendGold(upgradeCosts[currentLevel]))
        {
            currentLevel++;
            currentFishLimit = fishLimits[currentLevel - 1];
            FishCounter.Instance.UpdateFishLimit(currentFishLimit); // 更新饲养鱼的上限
            UpdateUI();
        }
        else
        {
            Debug.Log("金币不足或已达最高等级，无法升级。");
        }
    }
}
