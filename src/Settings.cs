/*
 * A single persistent panel whose visibility is held in isVisible and applied by refresh. Every
 * refresh fires the shop update event, and closing the panel also offers the rating prompt. reset
 * starts a new game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MvcBehaviour
{
    public static Settings instance;

    [SerializeField]
    Text title;

    [SerializeField]
    Button closeButton;

    bool isVisible;

    private void Awake()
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
        }
    }

    void Start ()
    {
        closeButton.onClick.AddListener(
            () =>
            {
                close();
            }
        );

        // isVisible starts false, so the panel is hidden as soon as the button is wired.
        refresh();
    }

    void close()
    {
        SoundManager.instance.tap();

        isVisible = false;

        refresh();

        Rate.instance.show();
    }

    void refresh()
    {
        // Fires on every show and close. App drops it unless the app identity check passed.
        App.TriggerEvent(EventsList.instance.dic[EVENT.UPDATE_SHOP]);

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
        if (!isVisible)
        {
            isVisible = true;

            refresh();
        }
    }

    public void reset()
    {
        DataManager.instance.reset();
    }
}
