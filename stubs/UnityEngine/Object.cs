// Stand-in for UnityEngine's object model: Object and Unity's serialization rules (Unity itself cannot run here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return (other is Object) ? this == (Object)other : other == null && !Alive(this); }

        // A destroyed object compares equal to null, as in Unity.
        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, new Placement(position, rotation)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, new Placement(position, rotation)); }

        static Object Clone(Object original, Transform parent, Placement? pose)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((original is Component) ? ((Component)original).gameObject : null);
            if (source == null)
            {
                // MemberwiseClone keeps every field of the original, so non-serialized fields keep
                // its values and share its references; Unity instead builds a fresh instance and
                // copies only serialized data into it.
                var asset = (Object)original.MemberwiseClone();
                asset.id = ++lastId;
                asset.objectName = original.name + "(Clone)";
                Serializer.Copy(original, asset, null, 0);
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            Engine.BeginDefer();
            try
            {
                var copy = GameObject.CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                var t = copy.transform;
                if (parent != null) t.SetParent(parent, false);
                else { t.localPosition = source.transform.position; t.localRotation = source.transform.rotation; }
                if (pose != null) { t.position = pose.Value.position; t.rotation = pose.Value.rotation; }
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        Serializer.Copy(pair.Key, pair.Value, map, 0);
            }
            finally { Engine.EndDefer(); }
            return map[original];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add(new Engine.DestroyEntry(obj, Time.now + Math.Max(0, t))); }
        public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { foreach (var o in Engine.FindAll(type)) return o; return null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray(); }

        // Where Instantiate puts the copy: a position and a rotation.
        struct Placement
        {
            internal Vector3 position;
            internal Quaternion rotation;
            internal Placement(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }
        }
    }

    // Unity's serialization rules: which fields are kept, filled when null, and copied by Instantiate.
    internal static class Serializer
    {
        /// <summary>
        /// Nesting stops at seven levels here, while Unity's serialization depth limit is ten.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsCore(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject) || t == typeof(ScriptableObject);
        }

        // Public or [SerializeField] fields of serializable types; the engine's own types keep all their state.
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] found;
            if (fields.TryGetValue(type, out found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && !IsCore(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)
                        && (f.IsPublic || t.Assembly == engine || f.IsDefined(typeof(SerializeField), true)))
                        list.Add(f);
            return fields[type] = list.ToArray();
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            var element = t.IsArray && t.GetArrayRank() == 1 ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
            if (element != null) return !element.IsArray && !IsList(element) && Serializable(element);
            if (t.IsArray || t.IsAbstract || t.IsInterface || t.IsPointer || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false)
                || t.Assembly == engine && (t.IsValueType || t.Namespace == "UnityEngine.Events" || t.Name == "AnimationCurve" || t.Name == "Gradient" || t.Name == "RectOffset");
        }

        internal static object New(Type t)
        {
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { if (ctor != null) return ctor.Invoke(null); } catch (TargetInvocationException) { }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // A new object's null serialized fields get empty values, as Unity's deserialization gives them.
        internal static void FillEmpty(object o, int depth)
        {
            foreach (var f in Fields(o.GetType()))
            {
                var t = f.FieldType;
                if (t.IsValueType || typeof(Object).IsAssignableFrom(t) || f.GetValue(o) != null) continue;
                object value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : IsList(t) ? Activator.CreateInstance(t) : depth < MaxDepth ? New(t) : null;
                if (value != null && !(value is string) && !(value is IEnumerable)) FillEmpty(value, depth + 1);
                if (value != null) f.SetValue(o, value);
            }
        }

        // Copies serialized fields deeply; references to objects of the copied hierarchy point at their copies.
        internal static void Copy(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map, depth));
        }

        static object Value(object v, Dictionary<Object, Object> map, int depth)
        {
            // A serializable struct is copied as one value, so lists, arrays or class objects
            // inside it stay shared with the original; Unity copies those contents as well.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object)
            {
                var o = (Object)v;
                Object copy;
                return map != null && map.TryGetValue(o, out copy) ? copy : o;
            }
            if (v is Array)
            {
                var a = (Array)v;
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth), i);
                return r;
            }
            if (v is IList)
            {
                var l = (IList)v;
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) r.Add(Value(e, map, depth));
                return r;
            }
            if (depth >= MaxDepth) return null;
            var c = New(v.GetType());
            Copy(v, c, map, depth + 1);
            return c;
        }
    }
}
