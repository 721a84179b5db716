/*
 * Shows the tutorial popup only when the loader set the tutorial flag to 1 on a first run.
 * Otherwise the popup destroys itself at once, and closing it also destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessage : MonoBehaviour
{
    [SerializeField]
    Button closeButton;

    void Awake()
    {
        if (PlayerPrefs.GetInt("tutorial") == 1)
        {
            closeButton.onClick.AddListener(
            () =>
            {
                close();
            }
            );
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void close()
    {
        SoundManager.instance.tap();

        Destroy(this.gameObject);
    }
}
