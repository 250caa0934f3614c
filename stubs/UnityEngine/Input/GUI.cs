// Stand-in for UnityEngine.GUI: the immediate-mode GUI; draws nothing headless.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Box(Rect position, string text, GUIStyle style) { }
    }
}
