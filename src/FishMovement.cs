/*
 * Moves a fish along a fixed loop of random waypoints. Start reads the main camera to set a
 * minimum leg length and a height cap, then builds the waypoints once. Fish calls Patrol every
 * frame with the speed it wants. Patrol steps toward the current point, then turns and mirrors the
 * fish to match its heading, using the N, S, W and E transforms that Fish also reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishMovement : MonoBehaviour
{
    public Transform N;
    public Transform S;
    public Transform W;
    public Transform E;
    public float waypointRadius = 0.2f;
    public int numberOfWaypoints = 5;
    public Vector2 areaSize = new Vector2(17f, 10f);

    private List<Vector3> waypoints;
    private int currentWaypointIndex;
    private Camera mainCamera;
    private float minDistance;
    private float maxYValue;
    private const int maxAttempts = 100;
    private Fish fish;

    void Start()
    {
        mainCamera = Camera.main;
        minDistance = GetMinDistance();
        maxYValue = GetMaxYValue();
        fish = GetComponent<Fish>();
        GenerateWaypoints();
    }

    float GetMinDistance()
    {
        Vector3 bottomLeft = mainCamera.ViewportToWorldPoint(new Vector3(0, 0, mainCamera.nearClipPlane));
        Vector3 topRight = mainCamera.ViewportToWorldPoint(new Vector3(1, 1, mainCamera.nearClipPlane));
        float diagonal = Vector3.Distance(bottomLeft, topRight);
        // A 16 by 9 view has a diagonal of about 18.36, so each leg must be at least about 2.62
        // units.
        return diagonal / 7f;
    }

    float GetMaxYValue()
    {
        Vector3 topMiddle = mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 1, mainCamera.nearClipPlane));
        Vector3 bottomMiddle = mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0, mainCamera.nearClipPlane));
        float height = topMiddle.y - bottomMiddle.y;
        // Two thirds up the view: with the bottom at -5 and a height of 10, the cap is about y
        // 1.67.
        return bottomMiddle.y + (height * 2 / 3);
    }

    void GenerateWaypoints()
    {
        waypoints = new List<Vector3>();

        // Points come from a box centred on the world origin, not on the fish; the default 17 by
        // 10 size gives x from -8.5 to 8.5 and y from -5 to 5.
        float randomX = Random.Range(-areaSize.x / 2, areaSize.x / 2);
        float randomY = Random.Range(-areaSize.y / 2, areaSize.y / 2);
        Vector3 initialWaypoint = new Vector3(randomX, randomY, 0);
        waypoints.Add(initialWaypoint);

        for (int i = 1; i < numberOfWaypoints; i++)
        {
            Vector3 previousWaypoint = waypoints[i - 1];
            Vector3 newWaypoint;
            float angle;
            float distance;
            int attempts = 0;

            // A candidate is drawn again while it heads more than 45 degrees off +x from the
            // previous point, lies nearer than minDistance, or sits above maxYValue.
            do
            {
                randomX = Random.Range(-areaSize.x / 2, areaSize.x / 2);
                randomY = Random.Range(-areaSize.y / 2, areaSize.y / 2);
                newWaypoint = new Vector3(randomX, randomY, 0);

                angle = Mathf.Abs(Vector3.Angle(newWaypoint - previousWaypoint, Vector3.right));
                distance = Vector3.Distance(previousWaypoint, newWaypoint);

                attempts++;
            }
            while ((angle > 45f || distance < minDistance || newWaypoint.y > maxYValue) && attempts < maxAttempts);

            // After 100 tries the last candidate is kept whether or not it fits, so the loop
            // always ends.
            waypoints.Add(newWaypoint);
        }
    }

    public void Patrol(float speed)
    {
        if (waypoints.Count == 0)
            return;

        Vector3 targetWaypoint = waypoints[currentWaypointIndex];
        float distance = speed * Time.deltaTime;
        // Direction is taken before the move, so it is still defined on the frame the fish lands
        // on the waypoint.
        Vector3 direction = (targetWaypoint - transform.position).normalized;

        transform.position = Vector3.MoveTowards(transform.position, targetWaypoint, distance);

        if (Vector3.Distance(transform.position, targetWaypoint) < waypointRadius)
        {
            // The index wraps, so with 5 points the fish visits 0, 1, 2, 3, 4, 0 and so on.
            currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Count;
        }

        UpdateMarkers(direction);
    }

    void UpdateMarkers(Vector3 direction)
    {
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

        Vector3 east = E.position;
        Vector3 west = W.position;
        Vector3 north = N.position;
        Vector3 south = S.position;

        // Handle X-axis swap
        if ((direction.x > 0 && east.x < west.x) || (direction.x < 0 && east.x > west.x))
        {
            FlipX();
        }

        // Prevent upside-down rotation
        if ((south.y > north.y && north.y - south.y > Mathf.Epsilon) || (north.y < south.y && south.y - north.y > Mathf.Epsilon))
        {
            FlipY();
        }
        north = N.position;
        south = S.position;

        if (south.y > north.y)
        {
            FlipY();
        }
    }

    void FlipX()
    {
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }

    void FlipY()
    {
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * -1, transform.localScale.z);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (waypoints != null)
        {
            foreach (Vector3 waypoint in waypoints)
            {
                Gizmos.DrawSphere(waypoint, waypointRadius);
            }
        }
    }
}
