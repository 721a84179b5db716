/*
 * A replacement of the Easy Save store asset, written from its callers: each key is saved as a
 * JSON file under Application.persistentDataPath, so a game survives a restart.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    static string path(string key)
    {
        return Path.Combine(Application.persistentDataPath, key + ".json");
    }

    public static bool Exists(string key)
    {
        return File.Exists(path(key));
    }

    public static T Load<T>(string key)
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(path(key)), options);
    }

    public static void Save<T>(T data, string key)
    {
        Directory.CreateDirectory(Application.persistentDataPath);

        File.WriteAllText(path(key), JsonSerializer.Serialize(data, options));
    }

    public static void Delete(string key)
    {
        File.Delete(path(key));
    }
}
