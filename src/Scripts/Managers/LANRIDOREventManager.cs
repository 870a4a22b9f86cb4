/*
 * A lazily created singleton that maps event names to UnityEvents: listeners are added or removed
 * by name, and TriggerEvent invokes every listener registered under that name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LANRIDOREventManager {
    readonly Dictionary<string, UnityEvent> eventDictionary;

    public static LANRIDOREventManager instance;

    LANRIDOREventManager()
    {
        eventDictionary = new Dictionary<string, UnityEvent>();
    }

    public static LANRIDOREventManager Instance
    {
        get
        {
            // The ?? assignment creates the manager on first use, so no scene object is needed.
            return instance ?? (instance = new LANRIDOREventManager());
        }
    }

    public static void AddEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveEventListener(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
