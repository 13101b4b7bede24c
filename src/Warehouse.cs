/*
 * AddStorage and RemoveStorage change storage, clamping it to the range 0 to maxStorage.
 * warningImage shows while storage is under a tenth of capacity, rechecked every frame.
 */
using UnityEngine;
public class Warehouse : MonoBehaviour
{
    public int maxStorage = 100; // 最大存储量
    public int currentStorage; // 当前存储量
    public int robotSlots = 1; // 机器人进仓库槽位
    public GameObject warningImage; // 警告图片的引用

    void Start()
    {
        UpdateWarehouseState();
    }

    void Update()
    {
        UpdateWarehouseState();
    }

    public void UpdateWarehouseState()
    {
        // With maxStorage 100 the threshold is 10.0, so the warning shows at 9 or less and hides
        // at 10.
        if (currentStorage < maxStorage * 0.1f)
        {
            warningImage.SetActive(true);
        }
        else
        {
            warningImage.SetActive(false);
        }
    }

    // 添加存储量
    public void AddStorage(int amount)
    {
        currentStorage += amount;
        if (currentStorage > maxStorage)
        {
            currentStorage = maxStorage;
        }
        UpdateWarehouseState();
    }

    // 移除存储量
    public void RemoveStorage(int amount)
    {
        currentStorage -= amount;
        if (currentStorage < 0)
        {
            currentStorage = 0;
        }
        UpdateWarehouseState();
    }
}
