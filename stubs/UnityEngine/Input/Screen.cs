// Stand-in for UnityEngine.Screen: the size and mode of a headless 1920x1080 display.
namespace UnityEngine
{
    public static class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;
        private static bool s_FullScreen;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }

        public static bool fullScreen { get { return s_FullScreen; } set { s_FullScreen = value; } }

        // The display's modes, smallest first; the last is the display's own size.
        public static Resolution[] resolutions
        {
            get
            {
                return new Resolution[]
                {
                    new Resolution { width = 1280, height = 720 },
                    new Resolution { width = 1600, height = 900 },
                    new Resolution { width = 1920, height = 1080 },
                };
            }
        }

        internal static void Reset() { SetResolution(1920, 1080, false); }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }
    }
}
