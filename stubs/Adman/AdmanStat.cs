// Stand-in for AdmanStat of the Adman audio-ad SDK: statistics events are recorded, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace Adman
{
    public class AdmanStat
    {
        public const string Click = "click";

        public readonly List<string> sent = new List<string>();
        public Dictionary<string, string[]> urls;
        MonoBehaviour parent;

        public AdmanStat(MonoBehaviour parent) { this.parent = parent; }
        public AdmanStat(MonoBehaviour parent, Dictionary<string, string[]> urls) : this(parent) { this.urls = urls; }

        public void Send(string name) { sent.Add(name); }
    }
}
