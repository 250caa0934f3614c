// Stand-in for UnityEngine.AudioClip: a sound known by its length, no samples. A placeholder clip is
// 1 second long (44100 samples at 44100 Hz).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }

        public int samples { get; private set; } = 44100;
        public int frequency { get; private set; } = 44100;

        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
    }
}
