// Stand-in for UnityEngine.Video.VideoPlayer: plays a clip (or a url, as a 1 second placeholder)
// silently in stand-in time. Preparation completes on the next frame; at the end loopPointReached
// fires and the player loops (isLooping) or stops.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        private bool m_Playing;
        private bool m_Paused;
        private bool m_Preparing;
        private bool m_Started;
        private int m_LastUpdateFrame = -2;
        private int m_LastUpdateId; // whose update m_LastUpdateFrame was (a clone copies the field)
        private VideoClip m_Clip;
        private string m_Url = "";
        private VideoClip m_UrlMedia;

        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public event EventHandler started;

        public VideoSource source { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public double time { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }

        public VideoClip clip
        {
            get { return m_Clip; }
            set { if (value != m_Clip) { Stop(); m_Clip = value; } }
        }

        public string url
        {
            get { return m_Url; }
            set { if (value != m_Url) { Stop(); m_Url = value ?? ""; m_UrlMedia = null; } }
        }

        public long frame
        {
            get { return Media == null ? -1 : (long)(time * Media.frameRate); }
            set { if (Media != null && Media.frameRate > 0.0) time = value / Media.frameRate; }
        }

        public ulong frameCount { get { return Media != null ? Media.frameCount : 0; } }
        public float frameRate { get { return Media != null ? (float)Media.frameRate : 0f; } }
        public double length { get { return Media != null ? Media.length : 0.0; } }

        // What the source points at: the clip, or a placeholder for a url.
        private VideoClip Media
        {
            get
            {
                if (source != VideoSource.Url)
                    return m_Clip == null ? null : m_Clip; // a destroyed clip reads as none
                if (m_Url.Length == 0)
                    return null;
                if (m_UrlMedia == null)
                    m_UrlMedia = new VideoClip { name = m_Url };
                return m_UrlMedia;
            }
        }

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
            m_Paused = false;
        }

        public void Pause()
        {
            if (Media == null)
                return;
            Prepare();
            m_Playing = true;
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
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
