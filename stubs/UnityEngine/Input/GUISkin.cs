// Stand-in for UnityEngine.GUISkin: the set of immediate-mode GUI styles.
namespace UnityEngine
{
    public class GUISkin
    {
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
    }
}
