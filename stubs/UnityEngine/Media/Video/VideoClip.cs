// Stand-in for UnityEngine.Video.VideoClip: a video known by its frame count and rate, no frames.
// A placeholder clip is 1 second at 30 frames a second; the counts can be set.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public VideoClip() { }

        public ulong frameCount { get; set; } = 30;
        public double frameRate { get; set; } = 30.0;
        public double length { get { return frameRate > 0.0 ? frameCount / frameRate : 0.0; } }
    }
}
