// Stand-in for UnityEngine's Application, Debug and StaticBatchingUtility (Unity itself cannot run here).
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        // What the game asked of the platform, e.g. "OpenURL http://..." or "ExternalEval window.open(...)".
        public static readonly List<string> calls = new List<string>();

        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static bool isMobilePlatform { get; set; } = true;
        public static bool isWebPlayer { get; set; }
        public static void OpenURL(string url) { calls.Add("OpenURL " + url); }
        public static void ExternalEval(string script) { calls.Add("ExternalEval " + script); }
    }

    public static class Debug
    {
        // Quiet by default; a host may set a writer (e.g. Console.Out) to see the game's log.
        public static TextWriter writer;

        public static void Log(object message) { var w = writer; if (w != null) w.WriteLine(message); }
        public static void LogError(object message) { var w = writer; if (w != null) w.WriteLine("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
