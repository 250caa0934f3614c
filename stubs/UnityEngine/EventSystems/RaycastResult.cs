// Stand-in for UnityEngine.EventSystems.RaycastResult: one object hit under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
