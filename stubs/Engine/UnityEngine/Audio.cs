// Stand-in for UnityEngine's AudioSource, AudioClip and AudioListener: silent, keeping the play state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Always zero here, while Unity gives the clip's duration in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
