/*
 * A stand-in of the Unity engine's UI, events and scene manager: texts, images, buttons with
 * onClick, sliders that keep their value within their bounds, scroll views, UnityEvent, and
 * LoadScene, which loads the scene at the end of the frame.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Component
    {
        float current;

        public float minValue, maxValue = 1;

        public float value
        {
            get
            {
                return current;
            }
            set
            {
                current = Math.Clamp(value, minValue, Math.Max(minValue, maxValue));
            }
        }
    }

    public class ScrollRect : Component
    {
        public Vector2 normalizedPosition;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.loading = sceneName;
        }
    }
}
