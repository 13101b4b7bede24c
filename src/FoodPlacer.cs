/*
 * Drops a food prefab at the clicked world point while placing mode is on. StartPlacingFood turns
 * the mode on; a right click or CancelPlacingFood turns it off. The mode stays on after each drop,
 * so every left click adds one more.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class FoodPlacer : MonoBehaviour
{
    public GameObject foodPrefab;
    private bool isPlacingFood = false;

    void Update()
    {
        if (isPlacingFood && Input.GetMouseButtonDown(0))
        {
            PlaceFood();
        }
        if (Input.GetMouseButtonDown(1)) // 右键取消放置点
        {
            CancelPlacingFood();
        }
    }

    public void StartPlacingFood()
    {
        isPlacingFood = true;
    }

    public void CancelPlacingFood()
    {
        isPlacingFood = false;
    }

    // 放置食物
    private void PlaceFood()
    {
        // 检查鼠标是否在 UI 元素上
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0f; // 确保在 2D 平面
        Instantiate(foodPrefab, mousePos, Quaternion.identity);
    }
}
