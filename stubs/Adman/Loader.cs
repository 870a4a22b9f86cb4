// Stand-in for Loader of the Adman audio-ad SDK: fetches through WWW, which has no network here, so it fails.
using System;
using System.Collections;
using UnityEngine;

namespace Adman
{
    public class Loader
    {
        MonoBehaviour parent;

        public event Action<WWW> OnSuccess;
        public event Action<string> OnFail;

        public Loader(MonoBehaviour parent) { this.parent = parent; }

        public void Get(string url) { parent.StartCoroutine(Fetch(url)); }

        IEnumerator Fetch(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error)) { if (OnSuccess != null) OnSuccess(www); }
            else if (OnFail != null) OnFail(www.error);
        }
    }
}
