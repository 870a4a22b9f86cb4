// Stand-in for GBNHZinit of the LANRIDOR ads SDK: there is no ad network, so every load fails on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    static readonly List<Action<bool>> listeners = new List<Action<bool>>();
    static GBNHZinit loader;

    // A listener is told on the next frame that the load failed.
    public static void AddOnLoadListener(Action<bool> listener)
    {
        if (loader == null)
        {
            listeners.Clear();
            loader = new GameObject("GBNHZinit").AddComponent<GBNHZinit>();
        }
        listeners.Add(listener);
    }

    public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }

    void Update()
    {
        var told = listeners.ToArray();
        listeners.Clear();
        foreach (var listener in told) listener(false);
    }
}
