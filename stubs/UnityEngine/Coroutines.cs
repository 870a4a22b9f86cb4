// Stand-in for UnityEngine's coroutines and yield instructions, resumed by EngineHost's frames (Unity itself cannot run here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // Like Unity's: an IEnumerator that keeps the coroutine waiting, frame after frame, while keepWaiting.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, FixedUpdate }
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Wait wait;
        int frame;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        // Frame: the pass after Update (null, 0, WaitForSeconds, yielded coroutines); the others their own pass.
        internal bool Ready(Wait phase)
        {
            if (done) return false;
            switch (wait)
            {
                case Wait.Frame: return phase == Wait.Frame && Time.frameCount > frame;
                case Wait.Seconds: return phase == Wait.Frame && Time.frameCount > frame && Time.now >= until - 1e-6;
                default: return phase == wait;
            }
        }

        // Runs the body up to its next yield and records what it waits for.
        internal void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e, owner, "coroutine"); Finish(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                frame = Time.frameCount;
                if (y is WaitForSeconds) { wait = Wait.Seconds; until = Time.now + ((WaitForSeconds)y).seconds; }
                else if (y is WaitForFixedUpdate) wait = Wait.FixedUpdate;
                else wait = Wait.Frame;   // null, 0, or any other object
                return;
            }
        }

        void Finish() { done = true; }
    }
}
