// Stand-in for UnityEngine.SceneManagement.SceneManager: scene loads go through the host, which runs
// the registered builder at the end of the frame.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return Host.s_ActiveScene; }

        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName, null); }

        // Climbs to progress 0.9 over a few frames; completes (loads) once allowSceneActivation is true.
        // A scene with no builder logs an error and gives null, as Unity does.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Host.HasScene(sceneName))
            {
                Host.LogMissingScene(sceneName);
                return null;
            }
            var op = new AsyncOperation();
            Host.RequestLoad(sceneName, op);
            return op;
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void Reset() { sceneLoaded = null; }
    }
}
