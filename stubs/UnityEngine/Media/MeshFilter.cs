// Stand-in for UnityEngine.MeshFilter: which mesh an object shows.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
