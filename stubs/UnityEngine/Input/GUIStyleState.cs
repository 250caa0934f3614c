// Stand-in for UnityEngine.GUIStyleState: a GUI style's background and text color in one state.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }
}
