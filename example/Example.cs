/*
 * The start: it plays the engine's part. It builds the scenes "Loader", "Scene" and "Resume" from
 * the objects, prefabs and serialized fields the scripts use, loads "Loader", and reads commands
 * from standard input: wait SECONDS runs frames, click PATH presses the button of the active object
 * at that path, show prints the screen.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main()
    {
        Application.identifier = "local.example.farm";

        // ES2 writes each saved key as a JSON file in this folder, so the saved files outlive the
        // process.
        Application.persistentDataPath = Path.Combine(Environment.CurrentDirectory, "save");

        // Builders must be registered before the first frame, because loading a scene calls the
        // builder stored under its name.
        register();

        SceneManager.LoadScene("Loader");

        // Host.frame loads a requested scene only at the end of the frame. This frame therefore
        // builds Loader and sends it Awake and OnEnable, and its scripts get Start on the first
        // frame that a later wait runs.
        Host.frame();

        // Between commands the game is frozen: Update, coroutines, invokes, pending Destroy calls
        // and scene loads all wait for the next wait command. End of input ends Main.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            command(line);
        }
    }

    public static void register()
    {
        Host.scenes["Loader"] = loader;

        Host.scenes["Scene"] = scene;

        Host.scenes["Resume"] = resume;
    }

    public static void command(string line)
    {
        // Splitting into at most two parts keeps spaces inside a path, so the line click X/Buy
        // Sell/Buy keeps X/Buy Sell/Buy as one path. An empty line leaves words[0] empty and
        // prints the help.
        string[] words = line.Trim().Split(' ', 2);

        switch (words[0])
        {
            case "wait":

                // With a step of 1/30 s, wait 1 runs 30 frames and wait 2.5 runs 75. The invariant
                // culture keeps the dot as the decimal mark on any locale.
                Host.wait(float.Parse(words[1], CultureInfo.InvariantCulture));

                break;

            case "click":

                click(words[1]);

                break;

            case "show":

                Console.Write(Host.texts());

                break;

            default:

                Console.WriteLine("commands: wait SECONDS, click PATH, show");

                break;
        }
    }

    public static void click(string path)
    {
        // Host.find gives null when any part of the path is missing or inactive, and the
        // conditional call then skips GetComponent.
        Button button = Host.find(path)?.GetComponent<Button>();

        if (button == null)
        {
            Console.WriteLine("no button at " + path);

            return;
        }

        // A listener's exception is logged here, so one failing click does not end the command
        // loop.
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    static GameObject obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);

        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }

        return go;
    }

    /// <summary>
    /// Adds a component and sets its fields, private ones included, as the engine's serializer
    /// does.
    /// </summary>
    static T add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = go.AddComponent<T>();

        foreach ((string field, object value) in fields)
        {
            // Private fields are found only when they are declared on T itself. A name that T
            // lacks makes GetField return null, and SetValue then throws.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }

        return component;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        Text t = add<Text>(obj(name, parent));

        t.text = value;

        return t;
    }

    static Button button(string name, GameObject parent)
    {
        GameObject go = obj(name, parent);

        add<Image>(go);

        // The label is a child named Text that shows the button's own name.
        text("Text", go, name);

        return add<Button>(go);
    }

    static AudioClip clip(string name)
    {
        return new AudioClip { name = name };
    }

    static GameObject canvas(string name, GameObject go = null)
    {
        // popup passes in its asset object, so the prefab root is itself the canvas; otherwise a
        // new root is made.
        go = go ?? obj(name);

        add<Canvas>(go);

        add<CamFinder>(go);

        return go;
    }

    static GameObject prefab<T>(string name) where T : Component, new()
    {
        // Marked as an asset, the object and everything on it stay out of the scene and get no
        // messages until copied with Instantiate.
        GameObject go = Host.asset(obj(name));

        add<T>(go);

        return go;
    }

    /// <summary>
    /// A popup prefab on its own canvas; each field that ends in "Button" gets a button, any other
    /// a text.
    /// </summary>
    static GameObject popup<T>(string name, params string[] fields) where T : MonoBehaviour, new()
    {
        GameObject go = canvas(name, Host.asset(obj(name)));

        // Each field gets a child of the popup. For example, Settings with title and closeButton
        // gets a Text named title reading Settings and a button labeled closeButton. The object
        // cast lets both branches share one type.
        add<T>(go, fields.Select(f => (f, f.EndsWith("Button") ? (object)button(f, go) : text(f, go, name))).ToArray());

        return go;
    }

    static MvcApplication app()
    {
        // Every builder calls this, since loading a scene destroys each root not kept by
        // DontDestroyOnLoad, camera and App included.
        add<Camera>(obj("Main Camera"));

        GameObject go = obj("App");

        add<EventsList>(go);

        // The containers must exist before MvcApplication so that its controller and view fields
        // can point at them. The builders later fill the containers' members by plain assignment.
        return add<MvcApplication>(go, ("controller", add<ControllerContainer>(go)), ("view", add<ViewContainer>(go)));
    }

    static void loader()
    {
        app();

        Text status = text("Status", canvas("Canvas"));

        // SoundManager takes its AudioSource from its own object when it wakes, so both must sit
        // on the same prefab object.
        GameObject sound = prefab<AudioSource>("SoundManager");

        add<SoundManager>(sound, ("tapClip", clip("tap")), ("buyClip", clip("buy")), ("lockedClip", clip("locked")), ("coinsClip", clip("coins")), ("levelUpClip", clip("levelUp")));

        GameObject go = obj("Loader");

        add<AudioSource>(go, ("clip", clip("music")));

        // Each manager and popup reaches Loader as an uncopied prefab, so none of them wakes while
        // this scene loads.
        add<Loader>(go, ("statusText", status),
            ("dataManager", prefab<DataManager>("DataManager")),
            ("soundManager", sound),
            ("spriteManager", prefab<FMSpriteManager>("FMSpriteManager")),
            ("stubManager", prefab<StubManager>("StubManager")),
            ("settings", popup<Settings>("Settings", "title", "closeButton")),
            ("xmlSaver", prefab<XMLSaver>("XMLSaver")),
            ("customMessage", popup<CustomMessage>("CustomMessage", "text", "closeButton")),
            ("rateManager", popup<Rate>("Rate", "rateButton", "closeButton")));
    }

    static GameObject coin(string name)
    {
        GameObject go = Host.asset(obj(name));

        add<Image>(go);

        add<Rigidbody2D>(go);

        // Host tests overlap with this size as a box centered on the position, here 0.5 wide and
        // 0.5 tall.
        add<Collider2D>(go, ("size", new Vector2(0.5f, 0.5f)));

        return go;
    }

    static GameObject imageText(string name, GameObject parent)
    {
        GameObject go = obj(name, parent);

        add<Image>(go);

        text("Text", go);

        return go;
    }

    static void scene()
    {
        MvcApplication a = app();

        GameObject ui = canvas("Canvas");

        GameObject coins = obj("Thrown", ui), rain = obj("Rain", ui), panel = obj("Panel", obj("Machines", ui));

        // The row prefab lies in the scene, inactive and outside the panel that MachineView fills.
        GameObject row = obj("Row", ui);

        // Host.find, texts and FindObjectOfType all skip inactive objects, so the row and its
        // children neither show nor can be clicked.
        row.SetActive(false);

        add<Image>(row);

        GameObject icon = obj("Icon", row);

        add<Image>(icon);

        imageText("Own", icon);

        text("Text", obj("Name", row));

        imageText("Capacity", row);

        imageText("Price", row);

        button("Buy", obj("Buy Sell", row));

        // Sell joins Buy under the same Buy Sell object, which is found again by name among the
        // row's direct children.
        button("Sell", row.transform.Find("Buy Sell").gameObject);

        Button clicker = button("Clicker", ui);

        // These are set by assignment because add only fills fields of the component it creates.
        a.controller.sceneController = add<SceneController>(a.gameObject);

        a.controller.machine = add<MachineController>(a.gameObject);

        a.view.sceneView = add<SceneView>(a.gameObject, ("currentLevelText", text("Level", ui)), ("currentLevelSlider", add<Slider>(obj("LevelSlider", ui))),
            ("totalCoinsText", text("Coins", ui)), ("coinsPerSecondText", text("Income", ui)), ("netWorthText", text("NetWorth", ui)),
            ("clickerButton", clicker), ("settingsButton", button("Settings", ui)), ("x2Slider", add<Slider>(obj("X2Slider", ui))), ("x2RewardedVideoButton", button("X2", ui)));

        a.view.machine = add<MachineView>(a.gameObject, ("machinePrefab", row), ("machinePanel", panel));

        add<Shed>(a.gameObject, ("originalBigCoin", clicker.gameObject), ("bigCoinPrefab", coin("BigCoin")), ("bigCoinPanel", coins));

        // Both of Rain's panels are the same Rain object.
        add<Rain>(a.gameObject, ("coinPrefab", coin("Coin")), ("coinPanel", rain), ("spawnerPanel", rain));

        GameObject collector = obj("Collector");

        // The collector is a root outside the canvas. Its trigger box spans y from -12.5 to -11.5,
        // so a falling coin of size 0.5 enters once its y reaches -11.25 with x within 50.25 of 0.
        collector.transform.position = new Vector3(0, -12);

        // The collector needs no Rigidbody2D, because Host pairs each trigger only with colliders
        // whose objects have one, such as the coins.
        add<Collider2D>(collector, ("isTrigger", true), ("size", new Vector2(100, 1)));

        add<Collector>(collector);

        GameObject tutorial = obj("Tutorial", ui);

        text("Text", tutorial, "Tap the big coin to earn coins");

        add<TutorialMessage>(tutorial, ("closeButton", button("closeButton", tutorial)));

        add<IPX>(obj("IPX", ui));
    }

    static void resume()
    {
        MvcApplication a = app();

        GameObject ui = canvas("Canvas");

        // Setting controller.resume makes StubManager pass a video reward to this screen. The main
        // scene leaves it unset, so a reward there starts the x2 boost instead.
        a.controller.resume = add<ResumeController>(ui, ("coinsText", text("Reward", ui)), ("takeItButton", button("TakeIt", ui)), ("x2Button", button("X2", ui)));
    }
}
