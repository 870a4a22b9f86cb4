// Stand-in for UnityEngine.GameObject (Unity itself cannot run here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object", false) { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            Engine.newOwner = this;
            transform = rectTransform ? new RectTransform() : new Transform();
            Engine.newOwner = null;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted here; Unity throws for a tag that is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        /// <summary>
        /// A plain string compare that never checks the tag, unlike Unity, which reports a tag that
        /// is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // A destroyed object is ignored silently here; Unity throws MissingReferenceException
            // when a destroyed object is used.
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("Can't add " + type + " as a component");
            if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(transform) ? transform : null;
            Engine.newOwner = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            finally { Engine.newOwner = null; }
            c.owner = this;
            components.Add(c);
            Serializer.FillEmpty(c, 0);
            if (c is MonoBehaviour)
            {
                var mb = (MonoBehaviour)c;
                Engine.behaviours.Add(mb);
                if (activeInHierarchy) Engine.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T) return (T)(object)c; return default; }
        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T) list.Add((T)(object)c);
            foreach (var child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components) if (c is T) return (T)(object)c;
            return default;
        }

        // Messages go to every MonoBehaviour of an active object, private methods too.
        public void SendMessage(string methodName, object value = null)
        {
            // With no receiver the message is dropped silently; Unity's default
            // SendMessageOptions.RequireReceiver logs an error instead.
            if (destroyed || !activeInHierarchy) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && !((MonoBehaviour)c).destroyed) Engine.Send((MonoBehaviour)c, methodName, value);
        }

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            if (destroyed || !activeInHierarchy) return;
            SendMessage(methodName, parameter);
            foreach (var child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, parameter);
        }

        // Builds the copy of a hierarchy (objects, transforms, components with their enabled state); fields are copied afterwards.
        internal static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.CopyLocal(source.transform);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var nc = copy.AddComponent(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).isEnabled = ((Behaviour)c).isEnabled;
                map[c] = nc;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Engine.ActiveChanged(this, false);
            foreach (var c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            transform.Detach();
            Engine.objects.Remove(this);
            transform.destroyed = destroyed = true;
        }
    }
}
