// Part of UnityEngine.Host for the media area (no Unity counterpart): what Host.Reset restores here.
namespace UnityEngine
{
    public static partial class Host
    {
        // Host.Reset: full master volume, audio not paused.
        static partial void ResetMedia()
        {
            AudioListener.volume = 1f;
            AudioListener.pause = false;
        }
    }
}
