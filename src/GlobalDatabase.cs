/*
 * Persistent singleton that keeps a harvest count for each catalogue fish ID and answers catalogue
 * lookups. The first instance survives scene loads, and later duplicates destroy themselves.
 * Counts start at 0 for every ID in FishDatabase.
 */
using UnityEngine;
using System.Collections.Generic;
using FishNamespace;

public class GlobalDatabase : MonoBehaviour
{
    public static GlobalDatabase Instance { get; private set; }

    // 全局数据库中存储各类鱼的收获次数
    public Dictionary<int, int> fishHarvestCounts;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            InitializeDatabase();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void InitializeDatabase()
    {
        fishHarvestCounts = new Dictionary<int, int>();

        foreach (FishData fish in FishDatabase.fishList)
        {
            fishHarvestCounts[fish.fishID] = 0;
        }
    }

    /// <summary>
    /// IDs not in the catalogue are ignored rather than added, so counts exist only for catalogue
    /// fish.
    /// </summary>
    public void AddHarvest(int fishID)
    {
        if (fishHarvestCounts.ContainsKey(fishID))
        {
            fishHarvestCounts[fishID]++;
        }
    }
    public int GetHarvestCount(int fishID)
    {
        if (fishHarvestCounts.ContainsKey(fishID))
        {
            return fishHarvestCounts[fishID];
        }
        return 0; // 返回0
    }
    /// <summary>
    /// Linear search of the catalogue; returns null when no fish has the ID.
    /// </summary>
    public FishData GetFishDataByID(int fishID)
    {
        return FishDatabase.fishList.Find(fish => fish.fishID == fishID);
    }
}
