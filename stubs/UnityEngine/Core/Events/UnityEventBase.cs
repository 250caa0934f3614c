// Stand-in for UnityEngine.Events.UnityEventBase: the listener lists of a UnityEvent. Persistent
// listeners stand for the ones wired in the inspector (the host's scene builders add them through
// Host.AddPersistentListener); runtime ones come from AddListener. Invoke calls persistent ones first.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> m_Persistent = new List<Delegate>();
        [NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

        public int GetPersistentEventCount() { return m_Persistent.Count; }

        public void RemoveAllListeners() { m_Calls.Clear(); }

        internal void AddCall(Delegate call)
        {
            if (call != null)
                m_Calls.Add(call);
        }

        internal void RemoveCall(Delegate call) { m_Calls.RemoveAll(d => d.Equals(call)); }

        internal Delegate[] Snapshot()
        {
            var all = new Delegate[m_Persistent.Count + m_Calls.Count];
            m_Persistent.CopyTo(all, 0);
            m_Calls.CopyTo(all, m_Persistent.Count);
            return all;
        }

        // The copy an Instantiate makes: persistent listeners are kept (retargeted to the clone of an
        // object inside the original), runtime ones are not.
        internal UnityEventBase CloneForInstantiate(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.m_Persistent = m_Persistent.ConvertAll(d => d.Target is Object o && map.TryGetValue(o, out var m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
            copy.m_Calls = new List<Delegate>();
            return copy;
        }
    }
}
