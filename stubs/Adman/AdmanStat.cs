// Stand-in for AdmanStat of the Adman audio-ad SDK: no tracking server here, so statistics events go nowhere.
using System.Collections.Generic;
using UnityEngine;

namespace Adman
{
    public class AdmanStat
    {
        public const string Click = "click";

        public AdmanStat(MonoBehaviour parent) { }
        public AdmanStat(MonoBehaviour parent, Dictionary<string, string[]> urls) { }

        public void Send(string name) { }
    }
}
