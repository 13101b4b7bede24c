/*
 * Runs one fish's life: a growth countdown and a hunger count. When growth reaches zero the fish
 * is tagged Mature, and a click or a robot can then harvest it. Hunger drops every
 * hungerDecreaseInterval seconds until the fish turns Hungry. Update handles clicks, advances
 * growth and checks hunger, then calls Move. Move patrols through FishMovement or, when hungry,
 * chases the nearest Food-tagged object and refills through RecoverHunger. ChangeState keeps the
 * indicator sprite in step with the state.
 */
using UnityEngine;
using System.Collections;

public class Fish : MonoBehaviour
{
    public int fishID;
    public float basePrice;
    public float sellPrice;
    public float moveSpeed;
    public int hungerLevel = 10;
    public float hungryMoveSpeed;
    public float growthDuration;
    public int maxHungerLevel = 10; // 变量初始为 10
    /// <summary>
    /// With 10 seconds per step and a full level of 10, an immature fish that is never fed turns
    /// hungry after about 100 seconds.
    /// </summary>
    private float hungerDecreaseInterval = 10f; // 饥饿度减少的间隔时间
    public bool isHungry = false;

    /// <summary>
    /// currentState is not set in Start, so it begins at State1, the enum's default value.
    /// </summary>
    private enum FishState
    {
        State1,
        State3,
        Hungry
    }

    private FishState currentState;
    private bool isMature = false;
    private float growthTimeRemaining;
    private SpriteRenderer spriteRenderer;
    public Sprite state1Sprite;
    public Sprite state3Sprite;
    public Sprite hungrySprite;
    public SpriteRenderer stateIndicatorSprite;
    private FishMovement fishMovement;

    // 添加音效变量
    public AudioClip harvestSound;
    public AudioClip speedUpSound;
    private AudioSource audioSource; // 使用 AudioSource 播放音效

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>(); // 安全获取 SpriteRenderer
        fishMovement = GetComponent<FishMovement>();
        audioSource = GetComponent<AudioSource>(); // 获取 AudioSource 组件

        // Update overwrites growthDuration with the time left, so after Start it holds the
        // remaining time, not the full duration.
        growthTimeRemaining = growthDuration;
        // HarvesterRobot looks only for Mature, so this tag keeps the robot away until growth
        // ends.
        gameObject.tag = "Immature";

        StartCoroutine(HungerTimer());
        stateIndicatorSprite.enabled = false;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hitCollider = Physics2D.OverlapPoint(mousePos);
            // OverlapPoint returns a single collider, so the click counts only when that collider
            // belongs to this fish.
            if (hitCollider != null && hitCollider.gameObject == gameObject)
            {
                if (!isMature)
                {
                    // A click speeds growth only while the fish still has hunger left.
                    if (hungerLevel > 0)
                    {
                        DecreaseGrowthTime();
                        StartCoroutine(ClickFeedback()); // 调用点击反馈
                        PlaySound(speedUpSound); // 播放加速音效
                    }
                }
                else
                {
                    HarvestFish();
                    PlaySound(harvestSound); // 播放收获音效
                }
            }
        }

        // Growth is frozen in the Hungry state and resumes once RecoverHunger moves the fish out
        // of it.
        if (currentState != FishState.Hungry)
        {
            if (growthTimeRemaining > 0)
            {
                growthTimeRemaining -= Time.deltaTime;
                growthDuration = growthTimeRemaining;
            }

            // This branch runs every frame after maturity, not once, so state, tag and indicator
            // are reapplied each time.
            if (growthTimeRemaining <= 0f)
            {
                ChangeState(FishState.State3);
                isMature = true;
                gameObject.tag = "Mature";
                stateIndicatorSprite.enabled = true;
                stateIndicatorSprite.color = Color.white;
            }
        }

        // Repeats HungerTimer's check each frame, so a hungerLevel changed from outside takes
        // effect without waiting for the timer.
        if (hungerLevel <= 0 && !isHungry && !isMature)
        {
            isHungry = true;
            ChangeState(FishState.Hungry);
        }

        // Called after the checks above, so a fish that has just turned hungry starts hunting in
        // the same frame.
        Move();
    }

    void DecreaseGrowthTime()
    {
        
        // Each click takes one second off. With 0.6 s left the countdown goes to 0, not -0.4, and
        // the growth check later in the same Update then matures the fish.
        if (growthTimeRemaining > 1)
        {
            growthTimeRemaining -= 1;
        }
        else
        {
            growthTimeRemaining = 0;
        }
        Debug.Log("加速生长时间减少");
        Debug.Log("播放加速音效");
        PlaySound(speedUpSound); // 播放加速音效
    }

    void HarvestFish()
    {
        if (isMature)
        {
            // sellPrice is truncated to int, so 12.9 pays 12; HarvesterRobot rounds instead.
            GlobalDatabase.Instance.AddHarvest(fishID);
            GoldSystem.Instance.AddGold((int)sellPrice);
            Debug.Log("收获鱼");
            Debug.Log("播放收获音效");
            // Played at the fish's place, not on its own AudioSource, which goes with the fish.
            AudioSource.PlayClipAtPoint(harvestSound, transform.position); // 播放收获音效
            Destroy(gameObject);
        }
    }

    IEnumerator HungerTimer()
    {
        // Loops for the fish's life; Unity stops the coroutine when the object is destroyed.
        while (true)
        {
            yield return new WaitForSeconds(hungerDecreaseInterval);

            // Hunger falls only before maturity, so a mature fish keeps the level it had.
            if (hungerLevel > 0 && !isMature)
            {
                hungerLevel -= 1;
            }

            if (hungerLevel <= 0 && !isHungry)
            {
                if (!isMature)
                {
                    isHungry = true;
                    ChangeState(FishState.Hungry);
                }
            }
        }
    }

/// <summary>
/// Refills hunger from a Feeder's stock or by a fixed amount, then clears the hungry state. Feeder
/// example: maxHungerLevel 10, hungerLevel 0 and stock 50 give remainingCapacity 10, so the fish
/// ends at 10 and the stock at 40. With stock 4, the fish gains 4 and the stock drops to 0.
/// </summary>
public void RecoverHunger(int amount, Feeder feeder = null)
{
    if (feeder != null)
    {
        Debug.Log("回血");
        int remainingCapacity = maxHungerLevel - hungerLevel;
        if (feeder.currentHungerStorage >= remainingCapacity)
        {
            // 鱼恢复到满饥饿值
            hungerLevel += remainingCapacity;
            feeder.currentHungerStorage -= remainingCapacity;
        }
        else
        {
            // 恢复 feeder 增加的饥饿值
            hungerLevel += feeder.currentHungerStorage;
            feeder.currentHungerStorage = 0;
        }

        // 防止超过最大饥饿值
        if (hungerLevel > maxHungerLevel)
        {
            hungerLevel = maxHungerLevel;
        }

        // 更新 feeder 状态
        feeder.UpdateFeederState();
    }
    else
    {
        // 恢复饥饿值
        hungerLevel += amount;

        // 防止超过最大饥饿值
        if (hungerLevel > maxHungerLevel)
        {
            hungerLevel = maxHungerLevel;
        }
    }

    // A fish that is not hungry only gains hunger here; a hungry one returns to State3 or State1,
    // chosen by isMature.
    if (isHungry)
    {
        isHungry = false;
        stateIndicatorSprite.enabled = false;
        if (isMature)
        {
            ChangeState(FishState.State3);
        }
        else
        {
            ChangeState(FishState.State1);
        }
    }
}

    /// <summary>
    /// Indicator is hidden for State1, white for State3, and a fixed custom color for Hungry.
    /// </summary>
    void ChangeState(FishState newState)
    {
        currentState = newState;
        switch (newState)
        {
            case FishState.State1:
                stateIndicatorSprite.enabled = false;
                break;
            case FishState.State3:
                stateIndicatorSprite.enabled = true;
                stateIndicatorSprite.color = Color.white;
                break;
            case FishState.Hungry:
                stateIndicatorSprite.enabled = true;
                stateIndicatorSprite.color = new Color(9f / 255f, 247f / 255f, 32f / 255f);
                break;
        }
    }

    void Move()
    {
        if (isHungry)
        {
            float currentSpeed = hungryMoveSpeed;

            // Feeders that hold stock are tagged Food too, so the loop below tells loose food and
            // feeders apart by component.
            GameObject[] foodObjects = GameObject.FindGameObjectsWithTag("Food");

            GameObject closestFood = null;
            GameObject closestFeeder = null;
            float closestFoodDistance = Mathf.Infinity;
            float closestFeederDistance = Mathf.Infinity;

            foreach (GameObject obj in foodObjects)
            {
                float distance = Vector3.Distance(transform.position, obj.transform.position);
                if (obj.GetComponent<Food>() != null && distance < closestFoodDistance)
                {
                    closestFood = obj;
                    closestFoodDistance = distance;
                }
                else if (obj.GetComponent<Feeder>() != null && distance < closestFeederDistance)
                {
                    closestFeeder = obj;
                    closestFeederDistance = distance;
                }
            }

            // Any loose food is chosen over every feeder, even a much nearer one; a feeder is used
            // only when no Food component was found.
            if (closestFood != null)
            {
                MoveTowards(closestFood, currentSpeed);
                AdjustFishRotationAndFlip(closestFood.transform.position);

                // Food is hidden at once and destroyed once eaten, so only the first fish within
                // 0.5 units gets it.
                if (Vector3.Distance(transform.position, closestFood.transform.position) < 0.5f)
                {
                    Food food = closestFood.GetComponent<Food>();
                    if (food != null)
                    {
                        RecoverHunger(food.hungerRecoveryAmount);
                        closestFood.SetActive(false);
                        Destroy(closestFood);
                    }
                }
            }
            else if (closestFeeder != null)
            {
                MoveTowards(closestFeeder, currentSpeed);
                AdjustFishRotationAndFlip(closestFeeder.transform.position);

                // Within 0.5 units the fish draws from the feeder; RecoverHunger clears isHungry,
                // so the chase ends on the next frame.
                if (Vector3.Distance(transform.position, closestFeeder.transform.position) < 0.5f)
                {
                    Feeder feeder = closestFeeder.GetComponent<Feeder>();
                    if (feeder != null)
                    {
                        RecoverHunger(0, feeder); // 从 feeder 的储量中恢复鱼的饥饿值
                    }
                }
            }
            else if (fishMovement != null)
            {
                // A hungry fish with nothing to eat keeps patrolling at its hungry speed.
                fishMovement.Patrol(currentSpeed);
            }
        }
        else if (fishMovement != null)
        {
            fishMovement.Patrol(moveSpeed);
        }
    }

    void MoveTowards(GameObject target, float speed)
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
    }

    void AdjustFishRotationAndFlip(Vector3 targetPosition)
    {
        Vector3 directionToTarget = (targetPosition - transform.position).normalized;

        // Atan2 gives the heading in degrees; a target straight above gives 90.
        float angle = Mathf.Atan2(directionToTarget.y, directionToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        Vector3 E = fishMovement.E.position;
        Vector3 W = fishMovement.W.position;
        Vector3 N = fishMovement.N.position;
        Vector3 S = fishMovement.S.position;

        // Handle X-axis swap
        bool shouldFlipX = (directionToTarget.x > 0 && E.x < W.x) || (directionToTarget.x < 0 && E.x > W.x);
        bool shouldFlipY = (directionToTarget.y > 0 && N.y < S.y) || (directionToTarget.y < 0 && N.y > S.y);

        if (shouldFlipX)
        {
            transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        }

        if (shouldFlipY)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
        }

        // Prevent upside-down rotation
        N = fishMovement.N.position;
        S = fishMovement.S.position;

        if (S.y > N.y)
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
        }
    }

    GameObject FindClosestFood()
    {
        GameObject[] foodObjects = GameObject.FindGameObjectsWithTag("Food");
        GameObject closestFood = null;
        float closestDistance = Mathf.Infinity;

        foreach (GameObject food in foodObjects)
        {
            float distance = Vector3.Distance(transform.position, food.transform.position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestFood = food;
            }
        }

        return closestFood;
    }

    GameObject FindClosestFeeder()
    {
        // Keeps only Food-tagged objects that carry a Feeder with stock above zero and returns the
        // nearest of them, or null.
        GameObject[] foodObjects = GameObject.FindGameObjectsWithTag("Food");
        GameObject closestFeeder = null;
        float closestDistance = Mathf.Infinity;

        foreach (GameObject obj in foodObjects)
        {
            Feeder feeder = obj.GetComponent<Feeder>();
            if (feeder != null && feeder.currentHungerStorage > 0)
            {
                float distance = Vector3.Distance(transform.position, obj.transform.position);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestFeeder = obj;
                }
            }
        }

        return closestFeeder;
    }

    /// <summary>
    /// Enlarges the fish by 5% for 0.1 seconds, then takes that 5% off again, so feedbacks that
    /// overlap each undo only their own.
    /// </summary>
    IEnumerator ClickFeedback()
    {
        // 保存当前缩放值
        Vector3 originalScale = transform.localScale;
        // 将鱼的缩放值增大 5%
        Vector3 targetScale = originalScale * 1.05f;
        transform.localScale = targetScale;

        // 等待 0.1 秒
        yield return new WaitForSeconds(0.1f);

        // 恢复鱼的缩放值
        transform.localScale = transform.localScale / 1.05f;
    }

    /// <summary>
    /// Plays a clip once on this fish's AudioSource, enabling the source first if needed; a missing
    /// source or clip only logs a warning.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        // 确保 AudioSource 组件已启用且不为 null
        if (audioSource != null)
        {
            // 确保 AudioSource 是启用的
            if (!audioSource.enabled)
            {
                audioSource.enabled = true;
            }

            if (clip != null)
            {
                // 播放音效
                audioSource.PlayOneShot(clip);
            }
            else
            {
                Debug.LogWarning("Audio clip is null, cannot play sound.");
            }
        }
        else
        {
            Debug.LogWarning("AudioSource is not assigned or has been destroyed.");
        }
    }
}
