// Stand-in for UnityEngine.SceneManagement.Scene: a handle to a loaded scene (the active one, or the
// DontDestroyOnLoad scene).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        internal int m_Handle;

        internal Scene(string name, int handle)
        {
            m_Name = name;
            m_Handle = handle;
        }

        public string name { get { return m_Name; } }
        public bool isLoaded { get { return m_Handle == Host.s_ActiveScene.m_Handle || m_Handle == Host.s_DontDestroyScene.m_Handle; } }

        public GameObject[] GetRootGameObjects()
        {
            var roots = new System.Collections.Generic.List<GameObject>();
            // An unloaded scene gives an empty array here, unlike Unity, which throws an
            // ArgumentException.
            if (isLoaded)
                foreach (var go in Host.LiveObjects())
                    if (go.transform.parent is null && go.m_DontDestroy == (m_Handle == Host.s_DontDestroyScene.m_Handle))
                        roots.Add(go);
            return roots.ToArray();
        }

        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }
}
