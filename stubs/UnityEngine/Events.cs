// Stand-in for Unity's events (UnityEvent, UnityAction) and the event-system data types.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added at run time; as in Unity, Instantiate does not copy them.
    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls;
        public void AddListener(UnityAction call) { if (calls == null) calls = new List<UnityAction>(); calls.Add(call); }
        public void RemoveListener(UnityAction call) { if (calls != null) calls.RemoveAll(c => c == call); }
        public void Invoke()
        {
            if (calls == null) return;
            foreach (var c in calls.ToArray()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls;
        public void Invoke(T0 arg0)
        {
            if (calls == null) return;
            foreach (var c in calls.ToArray()) c(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Imported by the game, nothing used.
    public interface ILocalUser { }
}
