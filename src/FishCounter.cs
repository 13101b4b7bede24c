/*
 * Singleton that recounts fish each frame as all objects tagged Immature or Mature. It refreshes
 * the count text and enables or disables every FishButtonHandler found at Start, depending on
 * whether the count has reached fishLimit. FishLimitUpgrade raises the limit through
 * UpdateFishLimit, and CanAddFish reports the same comparison from the last count.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishCounter : MonoBehaviour
{
    public static FishCounter Instance { get; private set; }
    public int fishLimit = 5; // 初始可以养殖的鱼的最大数量

    public Text fishCountText; // UI文本
    private int currentFishCount = 0;

    // 按钮处理脚本的引用
    private FishButtonHandler[] fishButtonHandlers;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        fishButtonHandlers = FindObjectsOfType<FishButtonHandler>();
        UpdateFishCount();
        UpdateFishCountText();
    }

    void Update()
    {
        UpdateFishCount();
        UpdateFishCountText();

        // 根据鱼的当前数量和鱼的数量上限来启用或禁用按钮
        foreach (FishButtonHandler handler in fishButtonHandlers)
        {
            // Example: with the default limit 5 and five tagged fish, 5 >= 5 disables the
            // handlers; a disabled handler gets no Update calls, so an armed placement cannot
            // complete until the count drops.
            if (currentFishCount >= fishLimit)
            {
                handler.enabled = false; // 禁用按钮
            }
            else
            {
                handler.enabled = true; // 启用按钮
            }
        }
    }

    public void UpdateFishLimit(int newLimit)
    {
        fishLimit = newLimit; // 更新鱼的最大数量限制
    }

    void UpdateFishCount()
    {
        int immatureCount = GameObject.FindGameObjectsWithTag("Immature").Length;
        int matureCount = GameObject.FindGameObjectsWithTag("Mature").Length;
        currentFishCount = immatureCount + matureCount; // 统计包括没成熟成熟的鱼
    }

    void UpdateFishCountText()
    {
        fishCountText.text = "鱼数量: " + currentFishCount + " / " + fishLimit;
    }

    public bool CanAddFish()
    {
        return currentFishCount < fishLimit;
    }
}
