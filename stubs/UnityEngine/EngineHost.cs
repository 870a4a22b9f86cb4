// Stand-in for Unity's player loop: the host steps frames; Engine keeps the live objects and sends their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every frame lasts exactly this long; Unity measures the real time between frames.
        /// </summary>
        public static float frameTime = 0.02f;

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }

        // Steps frames until that much unscaled time has passed.
        public static void Run(float seconds)
        {
            double end = Time.unscaled + seconds - 1e-6;
            while (Time.unscaled < end) Engine.Frame();
        }

        // Destroys every object at once and starts time afresh; registered scene builders stay.
        public static void Reset()
        {
            Engine.DestroyAll();
            Time.Reset();
            SceneManager.ResetState();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<DestroyEntry> destroyQueue = new List<DestroyEntry>();
        internal static GameObject newOwner;
        internal static bool inFrame;
        static List<MonoBehaviour> deferred;
        static int deferDepth;
        static readonly Dictionary<MessageKey, MethodInfo> messages = new Dictionary<MessageKey, MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Frame()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                float dt = EngineHost.frameTime;
                Time.unscaled += dt;
                Time.unscaledDeltaTime = dt;
                Time.deltaTime = dt * Time.timeScale;
                Time.now += Time.deltaTime;
                if (Time.timeScale > 0 && Time.fixedDeltaTime > 0)
                {
                    Time.fixedAccumulator += Time.deltaTime;
                    // There is no cap on how many fixed steps one frame may run; Unity limits this
                    // with Time.maximumDeltaTime.
                    while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
                    {
                        Time.fixedAccumulator -= Time.fixedDeltaTime;
                        Time.fixedNow += Time.fixedDeltaTime;
                        Time.inFixedStep = true;
                        // Unity also steps physics after FixedUpdate and sends collision and
                        // trigger messages; nothing here does.
                        foreach (var mb in behaviours.ToArray()) if (Started(mb)) Call(mb, "FixedUpdate");
                        RunCoroutines(Coroutine.Wait.FixedUpdate);
                        Time.inFixedStep = false;
                    }
                }
                foreach (var mb in behaviours.ToArray()) Started(mb);
                foreach (var mb in behaviours.ToArray()) if (Started(mb)) Call(mb, "Update");
                RunCoroutines(Coroutine.Wait.Frame);
                foreach (var mb in behaviours.ToArray()) if (mb.live && mb.started) Call(mb, "LateUpdate");
                DestroyDue();
            }
            finally { inFrame = false; Time.inFixedStep = false; }
            SceneManager.LoadPending();
        }

        // Start runs once, before the first update of an enabled, active behaviour.
        static bool Started(MonoBehaviour mb)
        {
            if (!mb.live) return false;
            if (!mb.started) { mb.started = true; Call(mb, "Start"); }
            return mb.live;
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.Ready(phase)) co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void DestroyDue()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var due = destroyQueue.FindAll(d => d.time <= Time.now + 1e-6);
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(d => d.time <= Time.now + 1e-6);
                foreach (var d in due) if (d.obj) d.obj.DestroyNow();
            }
        }

        internal static void DestroyAll()
        {
            for (int pass = 0; pass < 10 && objects.Count > 0; pass++)
                foreach (var go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null) go.DestroyNow();
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
        }

        // Awake/OnEnable wait while a scene or a copy is being built, then run in creation order.
        internal static void BeginDefer() { if (deferDepth++ == 0) deferred = new List<MonoBehaviour>(); }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            var list = deferred;
            deferred = null;
            foreach (var mb in list) RunWake(mb);
        }

        internal static void Wake(MonoBehaviour mb) { if (deferDepth > 0) deferred.Add(mb); else RunWake(mb); }

        static void RunWake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb) { if (!mb.live) { mb.live = true; Call(mb, "OnEnable"); } }
        internal static void Disable(MonoBehaviour mb) { if (mb.live) { mb.live = false; Call(mb, "OnDisable"); } }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                {
                    var mb = (MonoBehaviour)c;
                    if (active) Wake(mb);
                    else { Disable(mb); mb.StopAllCoroutines(); }
                }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static List<Object> FindAll(Type type)
        {
            var found = new List<Object>();
            foreach (var go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        // A message is the first parameterless method of that name, from the runtime type down (private ones too).
        static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (messages.TryGetValue(new MessageKey(type, name), out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(object) && !Serializer.IsCore(t); t = t.BaseType)
                m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
            return messages[new MessageKey(type, name)] = m;
        }

        internal static void Call(Object target, string message)
        {
            var m = Find(target.GetType(), message);
            if (m != null) Invoke(target, m, null, message);
        }

        // SendMessage: a method taking the value, else a parameterless one.
        internal static void Send(MonoBehaviour mb, string name, object value)
        {
            for (var t = mb.GetType(); !Serializer.IsCore(t); t = t.BaseType)
            {
                var m = value == null ? null : t.GetMethod(name, Declared, null, new[] { value.GetType() }, null);
                var args = m != null ? new[] { value } : null;
                if ((object)m == null) m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (m != null) { Invoke(mb, m, args, name); return; }
            }
        }

        // Like Unity, an exception in a script is reported and the frame goes on; an IEnumerator message runs as a coroutine.
        static void Invoke(Object target, MethodInfo m, object[] args, string message)
        {
            try
            {
                var routine = m.Invoke(target, args) as IEnumerator;
                if (routine != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException, target, message); }
        }

        internal static void Report(Exception e, Object target, string message)
        {
            // Exceptions go to standard error even when Debug.writer is null; Unity logs them
            // through its own console.
            Console.Error.WriteLine(e.GetType().Name + " in " + ((object)target != null ? target.GetType().Name : null) + "." + message + ": " + e.Message + "\n" + e.StackTrace);
        }

        // An object waiting in destroyQueue and the time it is due.
        internal struct DestroyEntry
        {
            internal Object obj;
            internal double time;
            internal DestroyEntry(Object obj, double time) { this.obj = obj; this.time = time; }
        }

        // The key of messages: a runtime type and a message name, equal when both are.
        struct MessageKey : IEquatable<MessageKey>
        {
            readonly Type type;
            readonly string name;
            internal MessageKey(Type type, string name) { this.type = type; this.name = name; }
            public bool Equals(MessageKey other) { return EqualityComparer<Type>.Default.Equals(type, other.type) && EqualityComparer<string>.Default.Equals(name, other.name); }
            public override bool Equals(object obj) { return obj is MessageKey && Equals((MessageKey)obj); }
            public override int GetHashCode() { return HashCode.Combine(type, name); }
        }
    }
}
