/*
 * Plays the game's sound effects on its AudioSource while sound is on in the saved settings. The
 * first instance is kept alive across scenes and any later copy destroys itself.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    [SerializeField]
    AudioClip tapClip, buyClip, lockedClip, coinsClip, levelUpClip;

    AudioSource source;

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

            source = gameObject.GetComponent<AudioSource>();
        }
    }

    void play(AudioClip clip)
    {
        if (DataManager.instance.data.uiData.soundFlag)
        {
            source.PlayOneShot(clip);
        }
    }

    public void tap()
    {
        play(tapClip);
    }

    public void buy()
    {
        play(buyClip);
    }

    public void locked()
    {
        play(lockedClip);
    }

    public void coins()
    {
        play(coinsClip);
    }

    public void levelUp()
    {
        play(levelUpClip);
    }
}
