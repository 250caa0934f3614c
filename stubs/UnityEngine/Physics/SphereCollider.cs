// Stand-in for UnityEngine.SphereCollider: a sphere by center and radius, tested by its enclosing box.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * (2f * radius)); }

        // A sphere scales by the largest axis of the object's scale, so its box stays a cube.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }
}
