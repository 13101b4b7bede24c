/*
 * Holds a stock of hunger points for fish and shows its state: above zero the object is tagged
 * Food and shows the active sprite, at zero it is tagged EmptyFeeder and shows the empty sprite.
 */
using UnityEngine;

public class Feeder : MonoBehaviour
{
    public int maxHungerStorage = 50;
    public int hungerRecoveryAmount;
    public int currentHungerStorage;
    public Sprite activeSprite;
    public Sprite emptySprite;
    private SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        currentHungerStorage = maxHungerStorage;
        UpdateFeederState();
    }

    void Update()
    {
        // Rerun every frame so any outside change to the public currentHungerStorage shows up
        // without a call.
        UpdateFeederState();
    }

    public void UpdateFeederState()
    {
        if (currentHungerStorage > 0)
        {
            gameObject.tag = "Food";
            spriteRenderer.sprite = activeSprite;
        }
        else
        {
            gameObject.tag = "EmptyFeeder";
            spriteRenderer.sprite = emptySprite;
        }
    }

    // 在 Scene 视图中绘制 Feeder 的边界
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
