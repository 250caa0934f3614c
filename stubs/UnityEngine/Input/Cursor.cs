// Stand-in for UnityEngine.Cursor: holds the cursor image last set; nothing is drawn.
namespace UnityEngine
{
    public static class Cursor
    {
        internal static Texture2D s_Texture;
        internal static Vector2 s_Hotspot;
        internal static CursorMode s_Mode;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            s_Texture = texture;
            s_Hotspot = hotspot;
            s_Mode = cursorMode;
        }
    }
}
