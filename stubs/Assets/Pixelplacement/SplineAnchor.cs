// Stand-in for Pixelplacement.SplineAnchor: a point of a Spline; its own transform is the anchor,
// and optional tangent transforms shape the curve (without them the spline eases through its anchors).
using UnityEngine;

namespace Pixelplacement
{
    public class SplineAnchor : MonoBehaviour
    {
        public Transform InTangent;
        public Transform OutTangent;
    }
}
