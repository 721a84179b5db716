/*
 * A stand-in of the Unity engine's plain types and services: time, the application, saved
 * preferences, logging, maths, colours and vectors, cameras and canvases, sound (a device
 * stand-in that prints what it plays), sprites from Resources and plain 2D physics.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get
            {
                return (float)Host.now;
            }
        }

        public static float deltaTime
        {
            get
            {
                return Host.step;
            }
        }
    }

    /// <summary>
    /// The host sets identifier and persistentDataPath.
    /// </summary>
    public static class Application
    {
        public static string identifier;

        public static string persistentDataPath;

        public static int targetFrameRate;

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>
    /// Kept as lines of key=value in a file under Application.persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            }
        }

        static Dictionary<string, string> read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static void set(string key, IFormattable value)
        {
            Dictionary<string, string> prefs = read();

            prefs[key] = value.ToString(null, CultureInfo.InvariantCulture);

            Directory.CreateDirectory(Application.persistentDataPath);

            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        static string get(string key)
        {
            return read().TryGetValue(key, out string value) ? value : "0";
        }

        public static void SetFloat(string key, float value)
        {
            set(key, value);
        }

        public static float GetFloat(string key)
        {
            return float.Parse(get(key), CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            set(key, value);
        }

        public static int GetInt(string key)
        {
            return int.Parse(get(key), CultureInfo.InvariantCulture);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// Excludes max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public class Canvas : Component
    {
        public RenderMode renderMode;

        public Camera worldCamera;
    }

    public class Camera : Component
    {
        /// <summary>
        /// The first active camera of the scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                return Object.FindObjectOfType<Camera>();
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public AudioClip clip;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip?.name + " at volume " + volume);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// A sprite for each image file in the folder Resources/PATH beside the program, named after
        /// the file; none for a missing folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Sprite, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);

            return !Directory.Exists(folder) ? new T[0] : Directory.GetFiles(folder, "*.png").OrderBy(f => f).Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1, rotation;

        internal Vector2 velocity;

        internal float angularVelocity;

        /// <summary>
        /// A force applied over one physics step to a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * Host.step;

            velocity.y += force.y * Host.step;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque * Host.step;
        }
    }

    /// <summary>
    /// A box of the given size around the object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger;

        public Vector2 size = new Vector2(1, 1);
    }
}
