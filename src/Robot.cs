/*
 * Runs a delivery robot as a state machine of four flags, checked in priority order each frame:
 * travel to a feeder, return to the warehouse, move to the top of the orbit, reset the angle,
 * otherwise idle. While idling it orbits its parent Warehouse, refills its load from it and looks
 * for a feeder tagged EmptyFeeder with no hunger storage left. Each handler clears its own flag
 * and sets the next, so one state runs per frame.
 */
using UnityEngine;

public class Robot : MonoBehaviour
{
    public int maxTransportAmount = 50; // 最大运输量
    public int currentTransportAmount; // 当前运输量
    public float moveSpeed = 2.0f; // 运输速度
    public Transform rotationCenter; // 公转中心
    public float rotationRadius = 2.0f; // 公转半径

    private Warehouse warehouse; // 仓库引用
    private Feeder targetFeeder; // 目标投食器
    private bool isTransporting = false; // 当前机器人正在运输？
    private bool returningToWarehouse = false; // 机器人返回仓库？
    private bool movingToRotationTrack = false; // 机器人移动到公转轨道中？
    private bool startingRotation = false; // 开始公转？
    private float currentAngle;

    void Start()
    {
        // Needs a Warehouse on this object or a parent; rotationCenter is overwritten with its
        // transform, replacing any inspector value.
        warehouse = GetComponentInParent<Warehouse>();
        rotationCenter = warehouse.transform;
        // With the sin/cos offset below, PI/2 gives sin 1 and cos 0, so the robot starts to the
        // right of the centre.
        currentAngle = Mathf.PI / 2;
    }

    void Update()
    {
        if (isTransporting)
        {
            TransportToFeeder();
            
        }
        else if (returningToWarehouse)
        {
            ReturnToWarehouse();
        }
        else if (movingToRotationTrack)
        {
            MoveToRotationTrack();
        }
        else if (startingRotation)
        {
            StartRotation();
        }
        else
        {
            IdleAroundWarehouse();
            CheckForFeeder();
        }
    }

    void IdleAroundWarehouse()
    {
        // moveSpeed acts as radians per second here, and the angle grows clockwise from the top;
        // with the defaults 2 and radius 2, the robot covers about 4 units per second.
        currentAngle += moveSpeed * Time.deltaTime;
        Vector3 offset = new Vector3(Mathf.Sin(currentAngle), Mathf.Cos(currentAngle), 0) * rotationRadius;
        transform.position = rotationCenter.position + offset;

        // Takes only what fills the load: with a load of 30 out of 50 and 100 in storage, 20 is
        // removed; with 12 in storage, all 12 are taken and the load becomes 42.
        if (currentTransportAmount < maxTransportAmount)
        {
            int neededAmount = maxTransportAmount - currentTransportAmount;
            if (warehouse.currentStorage >= neededAmount)
            {
                warehouse.RemoveStorage(neededAmount);
                currentTransportAmount = maxTransportAmount;
            }
            else
            {
                currentTransportAmount += warehouse.currentStorage;
                warehouse.RemoveStorage(warehouse.currentStorage);
            }
        }
    }

    void CheckForFeeder()
    {
        GameObject[] feeders = GameObject.FindGameObjectsWithTag("EmptyFeeder");
        foreach (GameObject feederObj in feeders)
        {
            Feeder feeder = feederObj.GetComponent<Feeder>();
            if (feeder != null && feeder.currentHungerStorage <= 0)
            {
                targetFeeder = feeder;
                isTransporting = true;
                return;
            }
        }
    }

    void TransportToFeeder()
    {
        // If the target is destroyed or refilled before arrival, it is dropped and the robot heads
        // back anyway.
        if (targetFeeder != null && targetFeeder.currentHungerStorage <= 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetFeeder.transform.position, moveSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, targetFeeder.transform.position) < 0.5f)
            {
                // The feeder is at 0 or below, so this is at least maxHungerStorage. Example: with
                // a max of 20, a load of 50 fills it and leaves 30; a load of 8 leaves the feeder
                // at 8.
                int neededAmount = targetFeeder.maxHungerStorage - targetFeeder.currentHungerStorage;

                if (currentTransportAmount >= neededAmount)
                {
                    targetFeeder.currentHungerStorage = targetFeeder.maxHungerStorage;
                    currentTransportAmount -= neededAmount;
                }
                else
                {
                    targetFeeder.currentHungerStorage += currentTransportAmount;
                    currentTransportAmount = 0;
                }

                isTransporting = false;
                returningToWarehouse = true;
            }
        }
        else
        {
            isTransporting = false;
            returningToWarehouse = true;
        }
    }

    void ReturnToWarehouse()
    {
        transform.position = Vector3.MoveTowards(transform.position, warehouse.transform.position, moveSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, warehouse.transform.position) < 0.5f)
        {
            returningToWarehouse = false;
            movingToRotationTrack = true;
        }
    }

    void MoveToRotationTrack()
    {
        // The point straight above the centre is angle 0 in the idle formula, so StartRotation can
        // snap there without a visible jump.
        Vector3 targetPosition = rotationCenter.position + new Vector3(0, rotationRadius, 0);
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, moveSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, targetPosition) < 0.1f)
        {
            movingToRotationTrack = false;
            startingRotation = true;
        }
    }

    void StartRotation()
    {
        // The robot stands at the point above the centre, which is angle 0. The idle orbit carries
        // on from that angle on the next frame.
        currentAngle = 0;
        Vector3 offset = new Vector3(Mathf.Sin(currentAngle), Mathf.Cos(currentAngle), 0) * rotationRadius;
        transform.position = rotationCenter.position + offset;
        startingRotation = false;
    }
}
