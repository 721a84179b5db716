/*
 * Keeps one persistent popup that shows the given text until its close button is pressed; any
 * later copy destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomMessage : MonoBehaviour
{
    public static CustomMessage instance;

    [SerializeField]
    private Text text;

    [SerializeField]
    private Button closeButton;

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

            text.text = string.Empty;

            closeButton.onClick.AddListener(
            () =>
            {
                close();
            }
            );

            // Starts hidden. Because close calls SoundManager.instance, SoundManager must already
            // exist.
            close();
        }
    }

    public void show(string text)
    {
        this.text.text = text;

        gameObject.SetActive(true);
    }

    public void close()
    {
        SoundManager.instance.tap();

        gameObject.SetActive(false);
    }
}
