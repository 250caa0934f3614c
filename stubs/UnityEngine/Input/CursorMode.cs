// Stand-in for UnityEngine.CursorMode: how a custom cursor is drawn.
namespace UnityEngine
{
    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1,
    }
}
