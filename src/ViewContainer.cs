/*
 * Groups the scene and machine views so MvcApplication.view can reach them.
 */
using UnityEngine;

public class ViewContainer : MvcBehaviour
{
    public SceneView sceneView;

    public MachineView machine;
}
