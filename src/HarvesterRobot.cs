/*
 * Drives a robot that collects Mature fish inside its parent BaseStation's detectionRange. With no
 * target, it counts idle time and, past idleTimeBeforeReturn, drifts back to the station while
 * searching again. With a target, it closes in to harvestRange and harvests. Whenever the robot is
 * outside the range, Update also pulls it toward the station.
 */
using UnityEngine;

public class HarvesterRobot : MonoBehaviour
{
    public float moveSpeed;
    public float harvestRange;
    public float idleTimeBeforeReturn = 3f; // 空闲状态下的时间，超过这个时间才触发回到初始位置的逻辑
    public Sprite idleSprite;
    public Sprite harvestSprite;

    private SpriteRenderer spriteRenderer;
    private Fish targetFish;
    private bool isHarvesting = false;
    private Transform baseStation;
    private float idleTimer = 0f;
    private BaseStation baseStationScript; // 获取基站脚本中的检测范围

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = idleSprite;
        // The parent is taken as the station, so the robot must be a child of an object that has
        // BaseStation.
        baseStation = transform.parent;
        baseStationScript = baseStation.GetComponent<BaseStation>();
    }

    void Update()
    {
        if (!isHarvesting)
        {
            targetFish = FindClosestMatureFish();

            if (targetFish != null)
            {
                isHarvesting = true;
                spriteRenderer.sprite = harvestSprite;
            }
            else
            {
                // 如果没有找到目标，增加空闲时间计时
                idleTimer += Time.deltaTime;

                // 只有在空闲时间超过阈值时才返回到初始位置
                if (idleTimer >= idleTimeBeforeReturn)
                {
                    MoveTowardsInitialPosition();
                }
            }
        }
        else
        {
            // The target is dropped once it has been destroyed, for example by a click, or once it
            // is no longer tagged Mature.
            if (targetFish == null || !targetFish.CompareTag("Mature"))
            {
                isHarvesting = false;
                spriteRenderer.sprite = idleSprite;
                idleTimer = 0f; // 重置空闲时间
            }
            else
            {
                MoveTowardsTarget();
            }
        }

        // 确保机器人始终在基站边界内
        if (!IsWithinRange(transform.position))
        {
            // This can run in the same frame as a chase step, so outside the range the robot moves
            // both toward the fish and toward the station.
            MoveTowardsInitialPosition();
        }
    }

    Fish FindClosestMatureFish()
    {
        Fish[] allFish = FindObjectsOfType<Fish>();
        Fish closestFish = null;
        // Starting at detectionRange means a fish counts only if it is nearer than that to the
        // robot and also inside the range around the station.
        float closestDistance = baseStationScript.detectionRange;

        foreach (Fish fish in allFish)
        {
            if (fish.CompareTag("Mature"))
            {
                float distance = Vector3.Distance(transform.position, fish.transform.position);
                if (distance < closestDistance && IsWithinRange(fish.transform.position))
                {
                    closestDistance = distance;
                    closestFish = fish;
                }
            }
        }

        return closestFish;
    }

    void MoveTowardsTarget()
    {
        if (targetFish != null)
        {
            Vector3 targetPosition = targetFish.transform.position;
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, targetPosition) < harvestRange)
            {
                HarvestFish();
            }
        }
    }

    void MoveTowardsInitialPosition()
    {
        // 向基站位置移动
        transform.position = Vector3.MoveTowards(transform.position, baseStation.position, moveSpeed * Time.deltaTime);

        // 重新检查是否有新的鱼进入范围
        targetFish = FindClosestMatureFish();
        if (targetFish != null)
        {
            isHarvesting = true;
            spriteRenderer.sprite = harvestSprite;
        }
    }

    void HarvestFish()
    {
        if (targetFish != null)
        {
            GlobalDatabase.Instance.AddHarvest(targetFish.fishID);
            // Mathf.RoundToInt rounds halves to even, so 12.5 pays 12 and 12.6 pays 13.
            GoldSystem.Instance.AddGold(Mathf.RoundToInt(targetFish.sellPrice));
            Destroy(targetFish.gameObject);
        }
        isHarvesting = false;
        spriteRenderer.sprite = idleSprite;
        idleTimer = 0f; // 重置空闲时间
    }

    // 检查位置是否在基站范围内
    bool IsWithinRange(Vector3 position)
    {
        // Distance is measured from the station, and a point on the boundary counts as inside.
        return Vector3.Distance(baseStation.position, position) <= baseStationScript.detectionRange;
    }
}
