/*
 * Deactivates its own game object as soon as it wakes.
 */
using UnityEngine;

public class IPX : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
