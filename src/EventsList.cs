/*
 * Maps each EVENT value to the string name used as a key in MvcApplication's event table. The
 * first instance is kept in the static field, but every instance builds its own dic.
 */
using UnityEngine;
using System.Collections.Generic;

public enum EVENT { NONE, TEST, HOME, SETTINGS, UPDATE_SHOP, SOUND_VALUE_CHANGED, MUSIC_VALUE_CHANGED, CLICKED };

public class EventsList : MvcBehaviour
{
    public static EventsList instance;

    public Dictionary<EVENT, string> dic;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        dic = new Dictionary<EVENT, string> { 
            { EVENT.NONE, "none" },
            {EVENT.TEST,"test"},
            {EVENT.HOME,"home"},
            {EVENT.SETTINGS,"settings"},
            {EVENT.UPDATE_SHOP,"updateShop"},
            {EVENT.SOUND_VALUE_CHANGED,"soundValueChanged"},
            {EVENT.MUSIC_VALUE_CHANGED,"musicValueChanged"},
            {EVENT.CLICKED,"clicked"}
        };
    }
}
