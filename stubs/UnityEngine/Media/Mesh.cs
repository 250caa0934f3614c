// Stand-in for UnityEngine.Mesh: geometry known only by its bounds (a placeholder mesh is a unit cube).
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }
}
