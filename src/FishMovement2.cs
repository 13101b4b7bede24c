using UnityEngine;

/// <summary>
/// Slides the object left at speed units per second. At the default speed of 0 it does not move.
/// </summary>
public class FishMovement2 : MonoBehaviour
{
    // Public variable to set the speed of the fish through the inspector
    public float speed = 0f; // Default speed

    // Update is called once per frame
    void Update()
    {
        // Move the fish to the left
        transform.Translate(Vector3.left * Time.deltaTime * speed);
    }

    // Set the speed externally (e.g., through the inspector)
    internal void SetSpeed(float speed)
    {
        this.speed = speed;
    }
}
