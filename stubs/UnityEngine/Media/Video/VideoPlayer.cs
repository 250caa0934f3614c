// Stand-in for UnityEngine.Video.VideoPlayer: plays a clip silently in stand-in time. Preparation
// completes on the next frame; at the end loopPointReached fires and the player loops (isLooping) or stops.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        private bool m_Playing;
        private bool m_Preparing;
        private bool m_Started;
        private int m_LastUpdateFrame = -2;
        private int m_LastUpdateId; // whose update m_LastUpdateFrame was (a clone copies the field)
        private VideoClip m_Clip;

        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public event EventHandler started;

        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public double time { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get { return m_Playing; } }

        public VideoClip clip
        {
            get { return m_Clip; }
            set { if (value != m_Clip) { Stop(); m_Clip = value; } }
        }
        public double length { get { return Media != null ? Media.length : 0.0; } }

        // The clip to play; a destroyed clip reads as none.
        private VideoClip Media { get { return m_Clip == null ? null : m_Clip; } }

        public void Prepare()
        {
            if (Media != null && !isPrepared)
                m_Preparing = true;
        }

        public void Play()
        {
            if (Media == null)
                return;
            Prepare();
            if (!m_Playing && time >= length)
                time = 0.0; // played to the end before: start again
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Preparing = false;
            m_Started = false;
            isPrepared = false;
            time = 0.0;
        }

        internal override void EngineUpdate()
        {
            // Not updated last frame: enabled (or activated) since, so play on awake as Unity does on enable.
            bool enabledNow = m_LastUpdateId != GetInstanceID() || m_LastUpdateFrame != Time.frameCount - 1;
            m_LastUpdateFrame = Time.frameCount;
            m_LastUpdateId = GetInstanceID();
            if (enabledNow && playOnAwake && !m_Playing)
                Play();

            if (m_Preparing)
            {
                m_Preparing = false;
                isPrepared = true;
                if (prepareCompleted != null) prepareCompleted(this);
                return;
            }
            if (!isPlaying || !isPrepared)
                return;
            if (!m_Started)
            {
                m_Started = true;
                if (started != null) started(this);
            }

            time += Time.deltaTime * playbackSpeed;
            double end = length;
            if (time < end)
                return;
            if (isLooping && end > 0.0)
            {
                time %= end;
            }
            else
            {
                m_Playing = false;
                m_Started = false;
                time = end;
            }
            if (loopPointReached != null) loopPointReached(this);
        }
    }
}
