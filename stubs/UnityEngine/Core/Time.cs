// Stand-in for UnityEngine.Time: a clock that moves only when the host steps a frame (fixed deltaTime).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_FixedTime;
        internal static float s_DeltaTime, s_UnscaledDeltaTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;

        public static float time { get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; } }
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get { return s_FrameCount; } }

        // Called by the host at the start of each frame.
        internal static void BeginFrame(float dt)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = dt;
            s_DeltaTime = dt;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = s_FixedTime = 0.0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            fixedDeltaTime = 0.02f;
        }
    }
}
