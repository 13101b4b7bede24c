/*
 * Turns a shop button into a fish-placement mode. A click checks the three harvest-count
 * requirements and that gold covers the rounded base price, then arms this handler and disarms any
 * other through the shared static activeHandler. While armed, Update waits for a left click
 * outside the UI, charges gold through GoldSystem and spawns fishPrefab at the mouse's world
 * point. A right click cancels, and a left click ends the mode whether or not the charge succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishButtonHandler : MonoBehaviour
{
    public GameObject fishPrefab; // 鱼预制体
    public Text basePriceText; // 显示基础价格的UI文本
    public float basePrice; // 鱼的基础价格
    public int requiredFishID1, requiredCount1;
    public int requiredFishID2, requiredCount2;
    public int requiredFishID3, requiredCount3;
    private bool isPlacingFish = false;
    /// <summary>
    /// Shared by all handlers so only the most recently armed one stays in placement mode; it keeps
    /// pointing at that handler after placement ends.
    /// </summary>
    private static FishButtonHandler activeHandler = null;

    void Start()
    {
        if (basePriceText != null)
        {
            basePriceText.text = basePrice.ToString("F0");
        }

        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }

    void Update()
    {
        if (isPlacingFish)
        {
            // The UI check stops the click on the shop button itself, or on any other UI element,
            // from placing a fish at the same moment.
            if (Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePosition.z = 0; // 确保鱼位于正确的层

                // 使用取整方法生成鱼
                if (GoldSystem.Instance.SpendGold(Mathf.RoundToInt(basePrice)))
                {
                    Instantiate(fishPrefab, mousePosition, Quaternion.identity);
                    isPlacingFish = false;
                }
                else
                {
                    isPlacingFish = false;
                    Debug.Log("太贵啦");
                }
            }

            if (Input.GetMouseButtonDown(1)) // 右键取消生成鱼
            {
                isPlacingFish = false;
            }
        }
    }

    void OnButtonClicked()
    {
        if (CheckUnlockConditions() && GoldSystem.Instance.currentGold >= Mathf.RoundToInt(basePrice))
        {
            if (activeHandler != null && activeHandler != this)
            {
                activeHandler.isPlacingFish = false;
            }

            isPlacingFish = true;
            activeHandler = this;
        }
        else
        {
            Debug.Log("Cannot purchase fish due to insufficient conditions or gold.");
        }
    }

    bool CheckUnlockConditions()
    {
        // An unused slot can hold a count of 0, which any harvest count passes, including the 0
        // returned for an unknown ID.
        bool condition1Met = GlobalDatabase.Instance.GetHarvestCount(requiredFishID1) >= requiredCount1;
        bool condition2Met = GlobalDatabase.Instance.GetHarvestCount(requiredFishID2) >= requiredCount2;
        bool condition3Met = GlobalDatabase.Instance.GetHarvestCount(requiredFishID3) >= requiredCount3;

        return condition1Met && condition2Met && condition3Met;
    }
}
