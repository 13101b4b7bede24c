/*
 * Scrolls the camera along x at speed world units per second while D or the right arrow, or A or
 * the left arrow, is held; the right keys win when both are held.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    private float speed;

    void Update()
    {
        float horizontal = 0f;

        // 检查按键输入
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            // 右键持续按下，摄像机向右移动
            horizontal = 1f;
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            // Left movement is applied only while x is above 0.
            if(transform.position.x>0)
                // 左键持续按下，摄像机向左移动
                horizontal = -1f;
        }

        // 更新摄像机位置
        transform.position = new Vector3(transform.position.x + horizontal * speed * Time.deltaTime,
                                         transform.position.y,
                                         transform.position.z);
    }
}
