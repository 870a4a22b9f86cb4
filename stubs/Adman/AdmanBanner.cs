// Stand-in for AdmanBanner of the Adman audio-ad SDK: the player's state, events and AudioSource; no drawing.
using System;
using System.Collections;
using UnityEngine;

namespace Adman
{
    public class AdmanBanner
    {
        public MonoBehaviour parent;
        public AdmanData data;
        public AudioSource source;
        public Texture image;
        public float scale;
        public float positionValue;

        public event Action OnCompletion;
        public event Action OnPrepared;
        public event Action OnClick;
        public event Action<string> StatEventReached;
        public event Action<AdmanState> StateChanged;

        AdmanState playerState = AdmanState.Initial;
        Coroutine progressUpdater;

        public AdmanBanner(MonoBehaviour parent) { this.parent = parent; }

        public void ChangeAdmanState(AdmanState state)
        {
            // PlaybackAction and Rewind are requests to the player, not its states.
            if (state != AdmanState.PlaybackAction && state != AdmanState.Rewind) playerState = state;
            if (StateChanged != null) StateChanged(state);
        }

        public void Prepared() { if (OnPrepared != null) OnPrepared(); }

        // No banner is drawn here.
        public void TogglePlaybackImage(AdmanState state) { }

        // The banner's click tracker: no network here.
        public void TouchBanner(string url) { }

        public void SendStatEvent(string name) { if (StatEventReached != null) StatEventReached(name); }

        public void BuildPlayer()
        {
            if (source == null) source = parent.gameObject.AddComponent<AudioSource>();
        }

        public void StartPlayProgressUpdater()
        {
            if (progressUpdater != null) parent.StopCoroutine(progressUpdater);
            progressUpdater = parent.StartCoroutine(PlayProgress());
        }

        IEnumerator PlayProgress()
        {
            while (source != null && source.isPlaying)
            {
                positionValue = source.time;
                yield return null;
            }
            progressUpdater = null;
            // Pause, Stop and Reset change the state before the source stops; only a finished clip completes.
            if (playerState == AdmanState.Playing || playerState == AdmanState.PlaybackResumed)
                if (OnCompletion != null) OnCompletion();
        }

        public void ShowBanner(int x, int y, int layer, string sortingLayer) { }
    }
}
