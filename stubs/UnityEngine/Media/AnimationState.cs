// Stand-in for UnityEngine.AnimationState: one clip's playback in an Animation (time, speed, enabled).
namespace UnityEngine
{
    [System.Serializable] // so that a cloned Animation gets its own states
    public class AnimationState
    {
        internal bool m_Fresh; // started and not yet advanced: events at its start time are still due

        internal AnimationState(string name, AnimationClip clip, WrapMode wrapMode)
        {
            this.name = name;
            this.clip = clip;
            this.wrapMode = wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip.length; } }
    }
}
