/*
 * Persistent rating prompt that stays hidden until show is called and appears only while the
 * player has not rated. Rating saves the rated flag and then opens the Google Play page for this
 * app's identifier, so the prompt does not appear again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rate : MonoBehaviour
{
    public static Rate instance;

    bool isVisible;

    [SerializeField]
    Button rateButton;

    [SerializeField]
    Button closeButton;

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

            // Starts hidden. close plays a tap sound, so SoundManager must exist before this runs.
            close();
        }
    }

    void Start()
    {
        rateButton.onClick.AddListener(
        () =>
        {
            rate();
        }
        );

        closeButton.onClick.AddListener(

        () =>
        {
            close();
        }

        );

    }

    public void rate()
    {
        DataManager.instance.data.isRated = true;

        DataManager.instance.Save();

        SoundManager.instance.tap();

        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);

        close();
    }

    public void close()
    {
        isVisible = false;

        refresh();

        SoundManager.instance.tap();
    }

    void refresh()
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void show()
    {
        // Ignored once the player has rated or while the prompt is already showing, so repeated
        // calls from Settings' close do nothing more.
        if (!DataManager.instance.data.isRated && !isVisible)
        {
            isVisible = true;

            refresh();
        }
    }
}
