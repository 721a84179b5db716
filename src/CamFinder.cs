/*
 * Each physics step, while the object is active and its Canvas has no camera, this switches the
 * Canvas to screen-space-camera mode and assigns the main camera to it.
 */
using UnityEngine;

public class CamFinder : MonoBehaviour
{
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy)
        {
            if (gameObject.GetComponent<Canvas>().worldCamera == null)
            {
                refresh();
            }
        }
    }

    void refresh()
    {
        Canvas c = gameObject.GetComponent<Canvas>();
        c.renderMode = RenderMode.ScreenSpaceCamera;
        c.worldCamera = Camera.main;
    }
}
