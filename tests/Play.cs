/*
 * Runs the game as the start joins it: the example's scene builders on the stand-in engine,
 * frames, clicks, the screen and the saved data. Each test is a fresh run with its own save folder
 * and the game's singletons cleared, as the engine's start of a run leaves them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
    protected StringWriter output = new StringWriter();

    string path = Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid());

    public Play()
    {
        Console.SetOut(output);
    }

    /// <summary>
    /// Starts the player on this test's save folder, from the Loader scene.
    /// </summary>
    protected void start()
    {
        foreach (Type t in typeof(Loader).Assembly.GetTypes())
        {
            t.GetField("instance", BindingFlags.Public | BindingFlags.Static)?.SetValue(null, null);
        }

        Host.reset();

        Application.identifier = "local.test.farm";

        Application.persistentDataPath = path;

        Example.register();

        SceneManager.LoadScene("Loader");

        Host.frame();
    }

    /// <summary>
    /// Starts the player and lets the boot screen open the next scene.
    /// </summary>
    protected void boot()
    {
        start();

        Host.wait(10);
    }

    /// <summary>
    /// Boots as boot does, but sets data.xml to true once the identity check has run and before
    /// the main scene starts, so that taps count.
    /// </summary>
    protected void bootPastTheCheck()
    {
        start();
        Host.wait(8.5f);
        data.xml = true;
        Host.wait(1.5f);
    }

    /// <summary>
    /// Saves a player past level 0 with these coins and income, boots again and reads the reward
    /// that the resume screen offers.
    /// </summary>
    protected double resume(double coins, double income)
    {
        boot();
        data.currentLevel = 1;
        data.totalCoins = coins;
        data.coinsPerSecond = income;
        DataManager.instance.Save();
        boot();

        return double.Parse(text("Canvas/Reward"));
    }

    protected static Data data
    {
        get
        {
            return DataManager.instance.data;
        }
    }

    protected static SceneController scene
    {
        get
        {
            return UnityEngine.Object.FindObjectOfType<SceneController>();
        }
    }

    protected static Data saved()
    {
        return ES2.Load<Data>(Loader.key);
    }

    protected static string text(string at)
    {
        return Host.find(at)?.GetComponent<Text>().text;
    }

    protected static bool shown(string at)
    {
        return Host.find(at) != null;
    }

    protected static void click(string at)
    {
        Example.click(at);
    }

    protected static string row(int i, string part)
    {
        return "Canvas/Machines/Panel/" + i + "/" + part;
    }

    protected int heard(string line)
    {
        return output.ToString().Split('\n').Count(l => l.StartsWith(line));
    }

    public void Dispose()
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
    }
}
