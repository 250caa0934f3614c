// Stand-in for UnityEngine.Collider: a shape for ray tests, kept as a local box whose world bounds
// follow the transform. No simulation.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The world axis-aligned box around the shape.
        public virtual Bounds bounds { get { return WorldBounds(transform, LocalBox()); } }

        // The shape's box in the object's own space.
        internal abstract Bounds LocalBox();

        // The world axis-aligned box around a local box placed by a transform (its eight corners).
        internal static Bounds WorldBounds(Transform transform, Bounds local)
        {
            Vector3 c = local.center, e = local.extents;
            Bounds world = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z);
                world.Encapsulate(transform.TransformPoint(c + corner));
            }
            return world;
        }
    }
}
