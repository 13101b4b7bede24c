/*
 * Fills the shop with one button per fish in FishDatabase.fishList, labelled with name and price.
 * A click buys the fish only if gold covers the price and every unlock condition with a nonzero
 * fishID has a harvest count at or above its requirement. Hovering shows an info panel built from
 * the fish data and current harvest counts, and leaving hides it. Buying deducts gold and then
 * calls StartPlacingFish, which only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    public GameObject shopMenu;
    public GameObject fishButtonPrefab;
    public Transform fishButtonParent;
    public GameObject fishInfoPanel;
    public Text fishInfoText;

    void Start()
    {
        PopulateShop();
    }

    void PopulateShop()
    {
        foreach (var fishData in FishDatabase.fishList)
        {
            // Each button prefab needs a Button, a child Text and a MouseOverHandler, or the
            // lookups below return null.
            GameObject button = Instantiate(fishButtonPrefab, fishButtonParent);
            Button buttonComponent = button.GetComponent<Button>();
            Text buttonText = button.GetComponentInChildren<Text>();
            buttonText.text = $"{fishData.fishName} - {fishData.basePrice} Gold";

            // The foreach variable is captured fresh on each iteration, so each lambda refers to
            // its own fish.
            buttonComponent.onClick.AddListener(() => OnFishButtonClicked(fishData));
            button.GetComponent<MouseOverHandler>().onMouseOver += () => ShowFishInfo(fishData);
            button.GetComponent<MouseOverHandler>().onMouseExit += () => HideFishInfo();
        }
    }

    void OnFishButtonClicked(FishNamespace.FishData fishData)
    {
        if (GoldSystem.Instance.currentGold >= fishData.basePrice)
        {
            bool canPurchase = true;
            foreach (var condition in fishData.unlockConditions)
            {
                // A condition with fishID 0 is treated as an empty slot and is skipped both here
                // and in the info text.
                if (condition.fishID != 0 && GlobalDatabase.Instance.GetHarvestCount(condition.fishID) < condition.requiredCount)
                {
                    canPurchase = false;
                    break;
                }
            }

            if (canPurchase)
            {
                GoldSystem.Instance.SpendGold(fishData.basePrice);
                StartPlacingFish(fishData);
            }
            else
            {
                Debug.Log("条件不足，无法购买该鱼");
            }
        }
        else
        {
            Debug.Log("金币不足，无法购买该鱼");
        }
    }

    void StartPlacingFish(FishNamespace.FishData fishData)
    {
        Debug.Log("开始放置 " + fishData.fishName);
    }

    void ShowFishInfo(FishNamespace.FishData fishData)
    {
        fishInfoPanel.SetActive(true);

        // Rebuilt on each hover, so it shows harvest counts as of the moment the pointer enters.
        string conditions = "";
        foreach (var condition in fishData.unlockConditions)
        {
            if (condition.fishID != 0)
            {
                int harvestCount = GlobalDatabase.Instance.GetHarvestCount(condition.fishID);
                conditions += $"鱼{condition.fishID}: {harvestCount}/{condition.requiredCount}\n";
            }
        }

        fishInfoText.text = $"名称: {fishData.fishName}\n" +
                            $"价格: {fishData.basePrice} Gold\n" +
                            $"生长时间: {fishData.growthTime} 秒\n" +
                            $"饥饿度: {fishData.hungerLevel}\n" +
                            $"出售价格: {fishData.sellPrice} Gold\n" +
                            "解锁条件:\n" + conditions;
    }

    void HideFishInfo()
    {
        fishInfoPanel.SetActive(false);
    }
}
