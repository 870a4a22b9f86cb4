// Stand-in for Unity's WWW downloader: there is no network here, so every request ends at once with an error.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { }

        public override bool keepWaiting { get { return false; } }
        public bool isDone { get { return true; } }
        public string error { get { return "no network"; } }
        public Texture2D texture { get { return null; } }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return null; }
    }
}
