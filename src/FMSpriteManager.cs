/*
 * Loads every sprite sheet from Resources once and looks up single sprites by sheet and name.
 * Awake keeps the first instance alive across scenes and destroys any later copy, so the arrays
 * are filled only once.
 */
using UnityEngine;
using System.Linq;

public enum SheetType { NONE, TEST, LOADING, HARDWARE, HARDWARE_GREY, GENERIC, UI };

public class FMSpriteManager : MonoBehaviour
{
    public static FMSpriteManager instance;

    [HideInInspector]
    public Sprite[] TEST;

    [HideInInspector]
    public Sprite[] LOADING;

    [HideInInspector]
    public Sprite[] HARDWARE;

    [HideInInspector]
    public Sprite[] HARDWARE_GREY;

    [HideInInspector]
    public Sprite[] GENERIC;

    [HideInInspector]
    public Sprite[] UI;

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

            Load();
        }
    }

    private void Load()
    {
        // All sheets sit under this Resources folder. HARDWARE reads the "Machines" folder and
        // HARDWARE_GREY reads "Machines Grey", so these names do not match the field names.
        string path = "_SHEETS/";

        TEST = Resources.LoadAll<Sprite>(path + "Test");

        LOADING = Resources.LoadAll<Sprite>(path + "Loading");

        HARDWARE = Resources.LoadAll<Sprite>(path + "Machines");

        HARDWARE_GREY = Resources.LoadAll<Sprite>(path + "Machines Grey");

        GENERIC = Resources.LoadAll<Sprite>(path + "Generic");

        UI = Resources.LoadAll<Sprite>(path + "UI");
    }

    public Sprite getSprite(SheetType type, string name)
    {
        Sprite sprite = null;

        // NONE and LOADING have no case here, so they return null even though LOADING's array is
        // filled.
        switch (type)
        {
            case SheetType.TEST:

                // Single throws unless exactly one sprite in the sheet has this name, so sprite
                // names must be unique within each sheet.
                sprite = TEST.Single(s => s.name == name);

                break;

            case SheetType.HARDWARE:

                sprite = HARDWARE.Single(s => s.name == name);

                break;

            case SheetType.HARDWARE_GREY:

                sprite = HARDWARE_GREY.Single(s => s.name == name);

                break;

            case SheetType.GENERIC:

                sprite = GENERIC.Single(s => s.name == name);

                break;

            case SheetType.UI:

                sprite = UI.Single(s => s.name == name);

                break;
        }

        return sprite;
    }
}
