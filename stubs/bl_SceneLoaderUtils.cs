/*
 * A replacement of the scene loader store asset, written from its callers: LoadLevel hands on to
 * SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

public static class bl_SceneLoaderUtils
{
    public static bl_SceneLoader GetLoader { get; } = new bl_SceneLoader();
}

public class bl_SceneLoader
{
    public void LoadLevel(string level)
    {
        SceneManager.LoadScene(level);
    }
}
