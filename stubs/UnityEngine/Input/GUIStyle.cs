// Stand-in for UnityEngine.GUIStyle: how an immediate-mode GUI element looks (state only).
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            normal.background = other.normal.background;
            normal.textColor = other.normal.textColor;
        }

        public string name { get; set; } = "";
        public GUIStyleState normal { get; } = new GUIStyleState();
    }
}
