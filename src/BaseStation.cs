/*
 * Gives a station a trigger collider sized to its sprite and a red circle of radius
 * detectionRange, which a mouse click shows or hides. Start builds both components. Update redraws
 * the circle only while it is shown, so it follows a moving station. The Scene view gets a
 * matching gizmo.
 */
using UnityEngine;

public class BaseStation : MonoBehaviour
{
    public float detectionRange = 5f;
    public int segments = 50; // 圆周上的分段数

    private LineRenderer lineRenderer;
    private SpriteRenderer spriteRenderer;
    private CircleCollider2D collider2D;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        // 添加碰撞器
        collider2D = gameObject.AddComponent<CircleCollider2D>();
        collider2D.isTrigger = true; // 设置碰撞器为触发器
        // Extents are half the sprite's bounds, so a sprite 2 units wide gives radius 1; a sprite
        // must be assigned before Start runs.
        collider2D.radius = spriteRenderer.sprite.bounds.extents.x; // 碰撞器半径为基站图片的一半

        // 添加 LineRenderer 用于绘制范围
        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.positionCount = segments + 1; // 需要加1来闭合圆周
        lineRenderer.widthMultiplier = 0.05f;
        lineRenderer.loop = true; // 设置LineRenderer为循环模式
        // World space keeps the drawn radius in world units, as robots measure detectionRange.
        lineRenderer.useWorldSpace = true;
        lineRenderer.material = new Material(Shader.Find("Sprites/Default"));
        lineRenderer.startColor = Color.red;
        lineRenderer.endColor = Color.red;
        lineRenderer.enabled = false; // 初始为不可见

        CreateCircle(); // 初始化绘制圆形范围
    }

    void Update()
    {
        // 更新范围的绘制
        if (lineRenderer.enabled)
        {
            CreateCircle();
        }
    }

    void OnMouseDown()
    {
        // 切换显示或隐藏范围
        lineRenderer.enabled = !lineRenderer.enabled;
    }

    void CreateCircle()
    {
        // 圆的角度步长
        float angleStep = 2f * Mathf.PI / segments;
        float angle = 0f;

        // 设置圆形范围上的每个点
        for (int i = 0; i < (segments + 1); i++)
        {
            float x = detectionRange * Mathf.Cos(angle);
            float y = detectionRange * Mathf.Sin(angle);
            Vector3 pos = transform.position + new Vector3(x, y, 0);

            lineRenderer.SetPosition(i, pos);

            angle += angleStep;
        }
    }

    // 在 Scene 视图中绘制一个圆形的范围指示
    private void OnDrawGizmos()
    {
        // spriteRenderer is set only in Start, so the gizmo is skipped in edit mode before play.
        if (spriteRenderer == null)
        {
            return;
        }

        Gizmos.color = Color.green;

        // 绘制整个圆形范围
        Gizmos.DrawWireSphere(transform.position, detectionRange);
    }
}
