/*
 * Destroys any object whose 2D collider enters this object's trigger.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);
    }
}
