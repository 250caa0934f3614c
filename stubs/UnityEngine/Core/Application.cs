// Stand-in for UnityEngine.Application: the running player's paths and state; Quit goes to the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }

        // <program folder>/Program_Data, with forward slashes as Unity gives it.
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Program_Data").Replace('\\', '/'); }
        }

        public static void Quit() { Host.Quit(); }
    }
}
