// Stand-in for UnityEngine.BoxCollider: a box by center and size in the object's space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBox() { return new Bounds(center, size); }
    }
}
