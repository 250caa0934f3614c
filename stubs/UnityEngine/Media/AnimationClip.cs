// Stand-in for UnityEngine.AnimationClip: a legacy clip known by name, length and events (no curves).
// A placeholder clip lasts 1 second.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }

        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set
            {
                m_Events.Clear();
                if (value != null) m_Events.AddRange(value);
            }
        }

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }
}
