// Stand-in for UnityEngine.Video.VideoRenderMode: where a VideoPlayer would draw its frames.
namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        CameraFarPlane = 0,
        CameraNearPlane = 1,
        RenderTexture = 2,
        MaterialOverride = 3,
        APIOnly = 4,
    }
}
