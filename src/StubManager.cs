/*
 * Keeps the ad network as ads and hands the reward of a rewarded video to the current scene: the
 * resume screen doubles its reward, the main scene starts the x2 boost. The first instance is kept
 * alive across scenes and any later copy destroys itself.
 */
using UnityEngine;

public class StubManager : MonoBehaviour
{
    public static StubManager instance;

    public Ads ads;

    void Awake()
    {
        makeInstance();
    }

    void makeInstance()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;

            DontDestroyOnLoad(this.gameObject);

            ads = new Ads();

            ads.rewarded += rewarded;
        }
    }

    void rewarded()
    {
        // Looked up on each reward, since the scene changes under this persistent object.
        MvcApplication app = FindObjectOfType<MvcApplication>();

        if (app.controller.resume != null)
        {
            app.controller.resume.x2Completed();
        }
        else
        {
            app.controller.sceneController.x2Start();
        }
    }
}
