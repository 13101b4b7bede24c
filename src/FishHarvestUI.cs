/*
 * Shows one harvest count per configured entry and rereads GlobalDatabase every frame, so the
 * texts follow harvests without any event wiring.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FishHarvestUI : MonoBehaviour
{
    [System.Serializable]
    public class FishHarvestEntry
    {
        public int fishID;
        public Text harvestCountText; // UI元素展示收获次数
    }

    public List<FishHarvestEntry> fishHarvestEntries = new List<FishHarvestEntry>();

    void Start()
    {
        UpdateFishHarvestUI();
    }

    void Update()
    {
        UpdateFishHarvestUI();
    }

    /// <summary>
    /// The new entry has fishID 0 and no Text, so the refresh skips it until a Text is assigned; ID
    /// 0 matches no catalogue fish.
    /// </summary>
    public void AddFishHarvestEntry()
    {
        FishHarvestEntry newEntry = new FishHarvestEntry();
        fishHarvestEntries.Add(newEntry);
    }

    /// <summary>
    /// Refreshed every frame. Entries with no harvestCountText yet are skipped, and unknown IDs
    /// show 0.
    /// </summary>
    void UpdateFishHarvestUI()
    {
        foreach (FishHarvestEntry entry in fishHarvestEntries)
        {
            if (entry.harvestCountText == null)
            {
                continue;
            }
            int count = GlobalDatabase.Instance.GetHarvestCount(entry.fishID);
            // On an int, the F0 format prints the plain number with no decimals, for example 12
            // becomes "12".
            entry.harvestCountText.text = count.ToString("F0");
        }
    }
}
