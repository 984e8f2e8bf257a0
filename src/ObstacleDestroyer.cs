/*
 * Destroys any object that collides with this one or enters its trigger.
 */
using UnityEngine;

public class ObstacleDestroyer : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(collision.gameObject);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
