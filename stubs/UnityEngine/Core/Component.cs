// Stand-in for UnityEngine.Component: the part of a GameObject; forwards lookups and messages to it.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;     // Awake has run
        internal bool m_OnEnabled;  // OnEnable has run, OnDisable not yet
        internal bool m_Started;    // Start has run

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }

        internal override string GetName() { return m_GameObject is null ? m_Name : m_GameObject.name; }

        internal override void SetName(string value)
        {
            if (m_GameObject is null)
                m_Name = value;
            else
                m_GameObject.name = value;
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public void SendMessageUpwards(string methodName) { m_GameObject.SendMessageUpwards(methodName); }

        // Engine components that advance with time (animation, audio, video ...) override this; the frame
        // loop calls it once a frame after LateUpdate, on active GameObjects (enabled Behaviours only).
        internal virtual void EngineUpdate() { }
    }
}
