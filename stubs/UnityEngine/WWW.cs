// Stand-in for Unity's WWW downloader: there is no network here, so every request ends at once with an error.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { }

        public override bool keepWaiting => false;
        public bool isDone => true;
        public string error => "no network";
        public Texture2D texture => null;
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) => null;
    }
}
