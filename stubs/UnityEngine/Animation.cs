// Stand-in for Unity's animation systems (nothing is animated: parameters and play state are kept).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { UnscaledTime = 2 }

    // Keeps its parameters; as in Unity, GetBool reads a trigger's state.
    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        /// <summary>
        /// The trigger stays true here, since nothing consumes it; in Unity a transition resets it.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    // Legacy animation: remembers the playing clip name and the queue.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly Queue<string> queued = new Queue<string>();
        [System.NonSerialized] string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // An unknown name gets a new state here, while Unity returns null.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool IsPlaying(string name) { return playing == name; }
        /// <summary>
        /// Returns true even for an unknown clip, unlike Unity, which returns false.
        /// </summary>
        public bool Play(string name) { playing = name; queued.Clear(); return true; }
        public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }

        public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f)
        {
            if (playing == null) Play(name); else queued.Enqueue(name);
            return this[name];
        }
    }
}
