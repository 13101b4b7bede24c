using UnityEngine;

// Specify that this script requires a BoxCollider2D component
[RequireComponent(typeof(BoxCollider2D))]

public class ObjectsCleaner : MonoBehaviour
{
    // Detect when an object enters the collider's trigger area
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Destroy the object that enters the collider's trigger area
        Destroy(collision.gameObject);
    }
}
