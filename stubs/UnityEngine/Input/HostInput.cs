// Stand-in for the host's keyboard and mouse: the input part of UnityEngine.Host (Core/Host.cs holds
// the rest). Whatever is set between frames counts from the next frame, Time.frameCount + 1.
namespace UnityEngine
{
    public static partial class Host
    {
        // Types a key: GetKeyDown and GetKey are true for the next frame, GetKeyUp the frame after.
        public static void Key(KeyCode key)
        {
            Key(key, true);
            Key(key, false);
        }

        // Presses (down = true) or releases a key; a pressed key stays held until released, and is
        // held for at least one frame.
        public static void Key(KeyCode key, bool down)
        {
            int next = Time.frameCount + 1;
            Input.KeySpan span;
            bool known = Input.s_Keys.TryGetValue(key, out span);
            if (down)
            {
                if (known && span.until > next && span.from <= next)
                    return; // already held
                span.from = next;
                span.until = int.MaxValue;
            }
            else
            {
                if (!known || span.until != int.MaxValue)
                    return; // not held
                span.until = System.Math.Max(next, span.from + 1);
            }
            Input.s_Keys[key] = span;
        }

        // Presses or releases mouse button 0 (left), 1 (right) or 2 (middle); it reads as KeyCode.Mouse0 + button too.
        public static void MouseButton(int button, bool down)
        {
            Key(KeyCode.Mouse0 + button, down);
        }

        // The mouse position in screen pixels, origin at the bottom left. A move sets the next frame's
        // "Mouse X" and "Mouse Y" axes to its distance, at Unity's default sensitivity (0.1 a pixel).
        public static Vector3 MousePosition
        {
            get { return Input.s_MousePosition; }
            set
            {
                Axis("Mouse X", (value.x - Input.s_MousePosition.x) * 0.1f);
                Axis("Mouse Y", (value.y - Input.s_MousePosition.y) * 0.1f);
                Input.s_MousePosition = value;
            }
        }

        // Sets an axis ("Mouse ScrollWheel", "Mouse X", "Mouse Y" ...) for the next frame only.
        public static void Axis(string axisName, float value)
        {
            Input.s_Axes[axisName] = new System.Collections.Generic.KeyValuePair<int, float>(Time.frameCount + 1, value);
        }

        // Host.Reset: no key, button or axis held, the mouse at the origin, the display and settings as at start.
        static partial void ResetInput()
        {
            Input.s_Keys.Clear();
            Input.s_Axes.Clear();
            Input.s_MousePosition = Vector3.zero;
            Screen.Reset();
            QualitySettings.Reset();
            GUIUtility.systemCopyBuffer = "";
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }
}
