// Stand-in for UnityEngine.Input: keys, mouse buttons, mouse position and axes as the host sets them
// (Host.Key, Host.MouseButton, Host.MousePosition, Host.Axis). Down/up states last one frame,
// keyed off Time.frameCount.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // A key is held for frames [from, until); GetKeyDown is true on frame "from", GetKeyUp on "until".
        internal struct KeySpan
        {
            public int from;
            public int until;
        }

        internal static readonly Dictionary<KeyCode, KeySpan> s_Keys = new Dictionary<KeyCode, KeySpan>();
        internal static readonly Dictionary<string, KeyValuePair<int, float>> s_Axes = new Dictionary<string, KeyValuePair<int, float>>();
        internal static Vector3 s_MousePosition;

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetKey(KeyCode key)
        {
            KeySpan span;
            int frame = Time.frameCount;
            return s_Keys.TryGetValue(key, out span) && frame >= span.from && frame < span.until;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            KeySpan span;
            return s_Keys.TryGetValue(key, out span) && Time.frameCount == span.from;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            KeySpan span;
            return s_Keys.TryGetValue(key, out span) && Time.frameCount == span.until;
        }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        // Any axis reads 0 unless the host set it for this frame.
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static float GetAxisRaw(string axisName)
        {
            KeyValuePair<int, float> value;
            if (s_Axes.TryGetValue(axisName, out value) && value.Key == Time.frameCount)
                return value.Value;
            return 0f;
        }
    }
}
