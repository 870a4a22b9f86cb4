// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity itself cannot run here).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        // AddComponent sets the owner before the constructor runs, so a constructor may already use it.
        public Component() { owner = Engine.newOwner; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return (object)owner != null ? owner.transform : null; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        internal override string GetName() { return owner != null ? owner.name : base.GetName(); }
        internal override void SetName(string value) { if (owner != null) owner.name = value; else base.SetName(value); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>
        /// Unity's SendMessage also takes a SendMessageOptions argument; this stub passes only the
        /// name and one value.
        /// </summary>
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { Debug.LogError("Can't destroy Transform component of " + name); return; }
            if (this is MonoBehaviour)
            {
                var mb = (MonoBehaviour)this;
                Engine.Disable(mb);
                mb.StopAllCoroutines();
                if (mb.awoken) Engine.Call(mb, "OnDestroy");
                Engine.behaviours.Remove(mb);
            }
            owner.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour && ((MonoBehaviour)this).awoken && !destroyed && owner.activeInHierarchy)
                {
                    var mb = (MonoBehaviour)this;
                    if (value) Engine.Enable(mb); else Engine.Disable(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;   // live: OnEnable called and no OnDisable since

        /// <summary>
        /// Unity also starts a coroutine from a method name string; only the IEnumerator form
        /// exists in this stub.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        /// <summary>
        /// Unity can also stop a coroutine by its IEnumerator or method name; this stub takes only
        /// a Coroutine handle.
        /// </summary>
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }

        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines) if (co.owner == this) co.done = true;
        }
    }
}
