// Stand-in for UnityEngine.Time: simulated time, advanced frame by frame by EngineHost (no wall clock).
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaled, fixedNow, fixedAccumulator;
        internal static bool inFixedStep;
        static float scale = 1f, delta;

        public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } internal set { delta = value; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get { return (float)unscaled; } }
        /// <summary>
        /// Unity reads the real clock here, but this stub returns simulated unscaled time, which
        /// moves only as frames are stepped.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaled; } }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            now = unscaled = fixedNow = fixedAccumulator = 0;
            inFixedStep = false;
            scale = 1f; delta = 0f; unscaledDeltaTime = 0f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }
}
