/*
 * Runs the boot screen. It plays music at the saved volume, then creates the persistent managers
 * one per second while counting down from 8 on screen, and finally loads the resume or main scene.
 * A missing save entry marks a first run, which sets full music volume and turns the tutorial flag
 * on. Each manager is created only while its static instance is still null, so coming back to this
 * scene makes no duplicates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loader : MonoBehaviour
{

    /// <summary>
    /// Easy Save key under which the whole Data object is stored; DataManager reads and writes it
    /// too.
    /// </summary>
    public const string key = "data";

    bool firstTime;

    [SerializeField]
    Text statusText;

    /// <summary>
    /// Goes down by one for each of the eight managers.
    /// </summary>
    int totalLoad = 8;

    public GameObject stubManager, dataManager, settings, spriteManager, customMessage, soundManager, rateManager, xmlSaver;

    void Awake()
    {
        AudioSource music = gameObject.GetComponent<AudioSource>();

        // This is read in Awake, before DataManager exists, because DataManager saves under this
        // key the first time it loads.
        firstTime = !ES2.Exists(Loader.key);

        if (firstTime)
        {
            music.volume = 1;

            PlayerPrefs.SetFloat("LMusicVol", 1);
        }
        else
        {
            music.volume = PlayerPrefs.GetFloat("LMusicVol");
        }

        music.Play();
    }

    void Start()
    {
        statusText.text = totalLoad.ToString();

        StartCoroutine(loadManagers());
    }

    IEnumerator loadManagers()
    {
        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        // DataManager comes first because XMLSaver writes into its data and the final step reads
        // currentLevel.
        if (DataManager.instance == null)
        {
            Instantiate(dataManager);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        // SoundManager must exist before CustomMessage and Rate, whose Awake hides them through
        // close, and close plays a tap sound.
        if (SoundManager.instance == null)
        {
            Instantiate(soundManager);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        if (FMSpriteManager.instance == null)
        {
            Instantiate(spriteManager);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        if (StubManager.instance == null)
        {
            Instantiate(stubManager);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        if (Settings.instance == null)
        {
            Instantiate(settings);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        if (XMLSaver.instance == null)
        {
            Instantiate(xmlSaver);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        if (CustomMessage.instance == null)
        {
            Instantiate(customMessage);
        }

        totalLoad--;

        yield return new WaitForSeconds(1);

        statusText.text = totalLoad.ToString();

        if (Rate.instance == null)
        {
            Instantiate(rateManager);
        }

        totalLoad--;

        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(1);

        statusText.text = "0";

        // A first run always goes to the main scene with the tutorial on. A returning player past
        // level 0 goes to the resume screen for the reward.
        if (firstTime)
        {
            bl_SceneLoaderUtils.GetLoader.LoadLevel("Scene");

            PlayerPrefs.SetInt("tutorial", 1);
        }
        else
        {
            if (DataManager.instance.data.currentLevel > 0)
            {
                bl_SceneLoaderUtils.GetLoader.LoadLevel("Resume");
            }
            else
            {
                bl_SceneLoaderUtils.GetLoader.LoadLevel("Scene");
            }

            PlayerPrefs.SetInt("tutorial", 0);
        }
    }
}
