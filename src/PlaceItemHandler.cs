/*
 * A button click with enough gold shows a cursor image that follows the mouse. A left click then
 * spends the cost and spawns the prefab at that world point, and a right click cancels without
 * spending.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceItemHandler : MonoBehaviour
{
    public GameObject itemPrefab;
    public float itemCost;
    public Sprite itemSprite;
    private bool isPlacingItem = false;
    private Image cursorImage;

    void Start()
    {
        // Built at runtime under the object named Canvas, so the scene must contain one.
        GameObject cursorObject = new GameObject("CursorImage");
        cursorObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
        cursorImage = cursorObject.AddComponent<Image>();
        cursorImage.enabled = false;
        cursorImage.sprite = itemSprite;


        GetComponent<Button>().onClick.AddListener(OnButtonClicked);
    }

    void Update()
    {
        if (isPlacingItem)
        {
            Vector3 mousePosition = Input.mousePosition;
            cursorImage.transform.position = mousePosition;

            if (Input.GetMouseButtonDown(0))
            {
                Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                worldPosition.z = 0;
                // Gold is checked again here because it may have changed since the click; on
                // failure placing stays active, so the player can retry or cancel.
                if (GoldSystem.Instance.SpendGold(Mathf.RoundToInt(itemCost)))
                {
                    Instantiate(itemPrefab, worldPosition, Quaternion.identity);
                    isPlacingItem = false;
                    cursorImage.enabled = false;
                }
                else
                {
                    Debug.Log("Not enough gold to place item.");
                }
            }

            if (Input.GetMouseButtonDown(1))
            {
                isPlacingItem = false;
                cursorImage.enabled = false;
            }
        }
    }

    void OnButtonClicked()
    {
        // The cost is rounded the same way as when spending, e.g. 12.5 rounds to 12.
        if (GoldSystem.Instance.currentGold >= Mathf.RoundToInt(itemCost))
        {
            isPlacingItem = true;
            cursorImage.enabled = true;
        }
        else
        {
            Debug.Log("Not enough gold to start placing item.");
        }
    }
}
