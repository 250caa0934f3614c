// Stand-in for UnityEngine.WaitForSecondsRealtime: waits on unscaled time (which also moves only by frames).
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_WaitUntil = -1.0;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0.0)
                    m_WaitUntil = Time.s_UnscaledTime + waitTime;
                bool wait = Time.s_UnscaledTime + Host.kTimeEpsilon < m_WaitUntil;
                if (!wait)
                    m_WaitUntil = -1.0;
                return wait;
            }
        }

        public override void Reset() { m_WaitUntil = -1.0; }
    }
}
