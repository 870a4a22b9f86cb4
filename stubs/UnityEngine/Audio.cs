// Stand-in for Unity's audio (no sound: sources keep their play/pause state only).
namespace UnityEngine
{
    public enum AudioType { MPEG = 13, OGGVORBIS = 14}

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        [System.NonSerialized] bool playing, paused;

        public bool isPlaying { get { return playing; } }

        // As in Unity, a source without a clip does not play.
        public void Play() { playing = clip != null; paused = false; }
        public void Pause() { if (playing) { playing = false; paused = true; } }
        public void UnPause() { if (paused) { playing = true; paused = false; } }
        public void Stop() { playing = paused = false; time = 0; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
