/*
 * Keeps the one persistent Data object. It loads the object from Easy Save under Loader.key, or
 * creates, seeds and saves a fresh one.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager instance;

    public Data data;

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

    public void Load()
    {
        if (ES2.Exists(Loader.key))
        {
            data = ES2.Load<Data>(Loader.key);
        }
        else
        {
            data = new Data();

            // Fills the new data with level targets and units. It reads DataManager.instance.data,
            // so both instance and data must be set before this call.
            StaticData.AddStaticData();

            Save();
        }
    }

    public void Save()
    {
        ES2.Save(data, Loader.key);
    }

    public void reset()
    {
        // Does nothing when no save exists. Otherwise it deletes the save, rebuilds fresh data
        // through Load, and reloads the main scene.
        if(ES2.Exists(Loader.key))
        {
            ES2.Delete(Loader.key);

            data = null;

            Load();

            System.GC.Collect();

            bl_SceneLoaderUtils.GetLoader.LoadLevel("Scene");
        }
    }
}
