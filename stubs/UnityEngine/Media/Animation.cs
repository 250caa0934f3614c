// Stand-in for UnityEngine.Animation (legacy): plays clips by name, advancing each playing state's time
// with the stand-in clock and sending the clips' events; moves nothing. A clip name the object does not
// have gets a placeholder state (1 second clip), so scripts that drive states by name keep running.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();

        // The default clip, played by Play().
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in m_States)
                    if (state.enabled) return true;
                return false;
            }
        }

        public AnimationState this[string name] { get { return State(name); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(newName, clip, clip.wrapMode));
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Starts the state from its current time (0 unless set), stopping the others.
        public bool Play(string animation)
        {
            AnimationState state = State(animation);
            foreach (AnimationState other in m_States)
                if (other != state && other.enabled) Stop(other);
            if (!state.enabled)
                state.m_Fresh = true;
            state.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in m_States)
                Stop(state);
        }

        private void Stop(AnimationState state)
        {
            state.enabled = false;
            state.time = 0f;
            state.m_Fresh = false;
        }

        private AnimationState State(string name)
        {
            AnimationState state = m_States.Find(s => s.name == name);
            if (state == null)
            {
                AnimationClip stateClip = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                state = new AnimationState(name, stateClip, stateClip.wrapMode);
                m_States.Add(state);
            }
            return state;
        }

        internal override void EngineUpdate()
        {
            foreach (AnimationState state in m_States.ToArray())
            {
                if (!state.enabled)
                    continue;
                float length = state.length;
                float from = state.time;
                float to = from + Time.deltaTime * state.speed;
                state.time = to;
                bool first = state.m_Fresh;
                state.m_Fresh = false;
                SendEvents(state, from, to, first);
                if (!state.enabled)
                    continue; // an event stopped it

                WrapMode mode = state.wrapMode != WrapMode.Default ? state.wrapMode : wrapMode;
                bool ended = state.speed >= 0f ? to >= length : to <= 0f;
                if (!ended)
                    continue;
                if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && length > 0f)
                    state.time = ((to % length) + length) % length;
                else if (mode == WrapMode.ClampForever)
                    state.time = Mathf.Clamp(to, 0f, length);
                else
                    Stop(state);
            }
        }

        // Sends the events whose time the state passed this frame (its start included on the first frame).
        private void SendEvents(AnimationState state, float from, float to, bool first)
        {
            foreach (AnimationEvent evt in state.clip.events)
            {
                bool passed = to >= from
                    ? (first ? evt.time >= from : evt.time > from) && evt.time <= to
                    : (first ? evt.time <= from : evt.time < from) && evt.time >= to;
                if (passed && !string.IsNullOrEmpty(evt.functionName))
                    gameObject.SendMessage(evt.functionName, evt.stringParameter);
            }
        }
    }
}
