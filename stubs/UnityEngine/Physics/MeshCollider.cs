// Stand-in for UnityEngine.MeshCollider: a mesh shape, tested by the mesh's bounds (the object's
// MeshFilter mesh when none is set, else a unit cube).
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        internal override Bounds LocalBox()
        {
            Mesh mesh = sharedMesh;
            if (mesh == null)
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                mesh = filter != null ? filter.sharedMesh : null;
            }
            return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
        }
    }
}
