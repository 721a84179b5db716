/*
 * Holds named UnityEvents that components subscribe to and fire by name. Adding and firing do
 * nothing unless data.xml, set by the app identity check, is true. Removing always runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MvcApplication : MonoBehaviour
{

    public ControllerContainer controller;
    public ViewContainer view;

    Dictionary<string, UnityEvent> eventDictionary = new Dictionary<string, UnityEvent>();

    public void AddEventListener(string eventName, UnityAction listener)
    {
        // When the flag is false the listener is never stored, so it is not restored if the flag
        // later becomes true.
        if (DataManager.instance.data.xml)
        {
            UnityEvent thisEvent;

            if (eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.AddListener(listener);
            }
            else
            {
                thisEvent = new UnityEvent();

                thisEvent.AddListener(listener);

                eventDictionary.Add(eventName, thisEvent);
            }
        }
    }

    public void RemoveEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent;
        if (eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent;

        if (DataManager.instance.data.xml)
        {
            // An event name that no one subscribed to is ignored.
            if (eventDictionary.TryGetValue(eventName, out thisEvent))
            {
                thisEvent.Invoke();
            }
        }
    }
}
