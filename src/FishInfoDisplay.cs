/*
 * Fills four text fields once at Start with the catalogue data for fishID, looked up through
 * GlobalDatabase; later changes to fishID are not redrawn.
 */
using UnityEngine;
using UnityEngine.UI;
using FishNamespace;

public class FishInfoDisplay : MonoBehaviour
{
    public int fishID; // 用于标识当前鱼的ID

    public Text fishNameText;
    public Text sellPriceText;
    public Text growthTimeText;
    public Text hungerLevelText;

    void Start()
    {
        UpdateFishInfo(fishID);
    }

    void UpdateFishInfo(int fishID)
    {
        FishData fishData = GlobalDatabase.Instance.GetFishDataByID(fishID);

        if (fishData != null)
        {
            fishNameText.text = fishData.fishName;
            sellPriceText.text = "售价: " + fishData.sellPrice;
            growthTimeText.text = "生长时间: " + fishData.growthTime + "秒";
            hungerLevelText.text = "饥饿度: " + fishData.hungerLevel;
        }
        else
        {
            // A null lookup means no catalogue fish has this ID, for example 0 or 9, so the fields
            // show English placeholders and a warning is logged.
            fishNameText.text = "Name: N/A";
            sellPriceText.text = "Sell Price: N/A";
            growthTimeText.text = "Growth Time: N/A";
            hungerLevelText.text = "Hunger Level: N/A";
            Debug.LogWarning("Fish ID not found: " + fishID);
        }
    }
}
