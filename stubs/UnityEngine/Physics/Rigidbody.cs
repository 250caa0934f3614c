// Stand-in for UnityEngine.Rigidbody: physics settings held as state; nothing falls or moves.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }
}
