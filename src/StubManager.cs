/*
 * Keeps the ad network as ads. The first instance is kept alive across scenes and any later copy
 * destroys itself.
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
        }
    }
}
