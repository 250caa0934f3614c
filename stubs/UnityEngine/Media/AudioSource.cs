// Stand-in for UnityEngine.AudioSource: plays clips silently; a clip plays for its length in stand-in
// time (scaled by pitch), then stops unless it loops. One-shots keep isPlaying true while they last.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private readonly List<float> m_OneShots = new List<float>(); // seconds left of each one-shot
        private int m_LastUpdateFrame = -2;
        private int m_LastUpdateId; // whose update m_LastUpdateFrame was (a clone copies the field)

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }

        public bool isPlaying { get { return m_Playing || m_OneShots.Count > 0; } }

        public void Play()
        {
            if (clip == null)
                return;
            m_Playing = true;
            time = 0f;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
                m_OneShots.Add(clip.length);
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShots.Clear();
            time = 0f;
        }

        internal override void EngineUpdate()
        {
            // Not updated last frame: enabled (or activated) since, so play on awake as Unity does on enable.
            bool enabledNow = m_LastUpdateId != GetInstanceID() || m_LastUpdateFrame != Time.frameCount - 1;
            m_LastUpdateFrame = Time.frameCount;
            m_LastUpdateId = GetInstanceID();
            if (enabledNow && playOnAwake && clip != null && !m_Playing)
            {
                Play();
                return;
            }

            if (AudioListener.pause)
                return;
            float step = Time.deltaTime * Mathf.Abs(pitch);
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= step;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
            if (!m_Playing)
                return;
            float length = clip != null ? clip.length : 0f;
            time += step;
            if (time < length)
                return;
            if (loop && length > 0f)
            {
                time %= length;
            }
            else
            {
                m_Playing = false;
                time = 0f;
            }
        }
    }
}
