/*
 * Groups the scene, machine and resume controllers so MvcApplication.controller can reach them.
 */
using UnityEngine;

public class ControllerContainer : MvcBehaviour
{
    public SceneController sceneController;

    public MachineController machine;

    public ResumeController resume;
}
