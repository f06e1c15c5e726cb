// Stand-in for SmoothMoves' BoneAnimation: named clips that "play" for a clip length of game time, without bones.
using UnityEngine;

namespace SmoothMoves
{
    public delegate void BoneAnimationFinishEvent();

    [RequireComponent(typeof(Animation))]
    [RequireComponent(typeof(SkinnedMeshRenderer))]
    public class BoneAnimation : MonoBehaviour
    {
        /// <summary>
        /// Every clip lasts one second of game time here, whatever its name; real SmoothMoves clips
        /// run for their own length.
        /// </summary>
        const float ClipLength = 1f;

        public bool playAutomatically = true;
        string clip;
        float playedFor;

        void Start()
        {
            if (playAutomatically && clip == null) Play();
        }

        void Update()
        {
            if (clip == null) return;
            playedFor += Time.deltaTime;
            Animation settings = animation;
            bool loops = settings != null && (settings.wrapMode == WrapMode.Loop || settings.wrapMode == WrapMode.PingPong);
            if (playedFor >= ClipLength && !loops) clip = null;
        }

        public void Play() { Play("default"); }
        public void Play(int clipIndex) { Play("clip" + clipIndex); }

        public void Play(string clipName)
        {
            clip = clipName;
            playedFor = 0;
        }

        public void Stop() { clip = null; }

        public bool IsPlaying(string clipName) { return clip != null && clip == clipName; }
    }
}
