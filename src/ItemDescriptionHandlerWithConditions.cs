/*
 * Shows harvest progress for each unlock condition of one fish. Start fetches the fish data once
 * by ID, writes each condition's global harvest count as "current/required" into the matching text
 * slot, shows that slot's image only when the requirement is met, and hides unused slots. Update
 * repeats the same pass each frame while the data exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDescriptionHandlerWithConditions : MonoBehaviour
{
    public int fishID;
    /// <summary>
    /// Slot i shows condition i; conditions beyond the length of the shorter of the two arrays are
    /// not displayed.
    /// </summary>
    public Text[] conditionTexts; 
    public Image[] conditionMetImages; 
    private FishNamespace.FishData fishData;

    void Start()
    {
        fishData = GlobalDatabase.Instance.GetFishDataByID(fishID);
        // On a failed lookup fishData stays null, so Update also skips all work.
        if (fishData == null)
        {
            Debug.LogError("Fish data not found for ID: " + fishID);
            return;
        }

        for (int i = 0; i < fishData.unlockConditions.Length; i++)
        {
            if (i >= conditionTexts.Length || i >= conditionMetImages.Length)
                break;

            int conditionFishID = fishData.unlockConditions[i].fishID;
            int requiredCount = fishData.unlockConditions[i].requiredCount;
            int currentCount = GlobalDatabase.Instance.GetHarvestCount(conditionFishID);

            conditionTexts[i].text = currentCount + "/" + requiredCount;

            // Progress is capped at the requirement: 7 harvested of 5 required shows 5/5, not 7/5.
            if (currentCount >= requiredCount)
            {
                conditionTexts[i].text = requiredCount.ToString() + "/" + requiredCount.ToString();
                conditionMetImages[i].gameObject.SetActive(true);
            }
            else
            {
                conditionMetImages[i].gameObject.SetActive(false);
            }
        }

        // Slots past the condition count are hidden; with no conditions, every text slot is
        // hidden.
        for (int i = fishData.unlockConditions.Length; i < conditionTexts.Length; i++)
        {
            conditionTexts[i].gameObject.SetActive(false);
            conditionMetImages[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (fishData != null)
        {
            for (int i = 0; i < fishData.unlockConditions.Length; i++)
            {
                if (i >= conditionTexts.Length || i >= conditionMetImages.Length)
                    break;

                int conditionFishID = fishData.unlockConditions[i].fishID;
                int requiredCount = fishData.unlockConditions[i].requiredCount;
                int currentCount = GlobalDatabase.Instance.GetHarvestCount(conditionFishID);

                if (currentCount >= requiredCount)
                {
                    conditionTexts[i].text = requiredCount.ToString() + "/" + requiredCount.ToString();
                    conditionMetImages[i].gameObject.SetActive(true);
                }
                else
                {
                    conditionTexts[i].text = currentCount.ToString() + "/" + requiredCount.ToString();
                    conditionMetImages[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
