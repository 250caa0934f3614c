// Stand-in for UnityEngine.SceneManagement.LoadSceneMode: only Single loads are made.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
