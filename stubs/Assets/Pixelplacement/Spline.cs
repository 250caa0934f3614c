// Stand-in for Pixelplacement.Spline: a curve through the SplineAnchor children of this object, in
// hierarchy order, one cubic Bezier segment between two anchors. A segment's inner points are the
// anchors' OutTangent/InTangent transforms where set, else taken from the neighbouring anchors
// (Catmull-Rom), so the curve passes smoothly through every anchor.
using UnityEngine;

namespace Pixelplacement
{
    public class Spline : MonoBehaviour
    {
        const int SamplesPerSegment = 16;

        // World position at percentage (0..1) of the curve. Normalized spaces the percentage by arc
        // length (even speed); otherwise every segment takes an equal share of it.
        public Vector3 GetPosition(float percentage, bool normalized = true)
        {
            Vector3[] points = ControlPoints();
            if (points.Length == 0)
                return transform.position;
            int segments = (points.Length - 1) / 3;
            if (segments == 0)
                return points[0];
            percentage = Mathf.Clamp01(percentage);
            float t = normalized ? ArcLengthParameter(points, segments, percentage) : percentage * segments;
            return Evaluate(points, segments, t);
        }

        // Unit direction of travel at percentage of the curve.
        public Vector3 GetDirection(float percentage)
        {
            const float step = 0.001f;
            Vector3 from = GetPosition(Mathf.Clamp01(percentage - step));
            Vector3 to = GetPosition(Mathf.Clamp01(percentage + step));
            return (to - from).normalized;
        }

        // Bezier control points: anchor, out tangent, in tangent, anchor, ... in world space.
        Vector3[] ControlPoints()
        {
            SplineAnchor[] anchors = GetComponentsInChildren<SplineAnchor>();
            int count = anchors.Length;
            if (count == 0)
                return new Vector3[0];
            Vector3[] p = new Vector3[count];
            for (int i = 0; i < count; i++)
                p[i] = anchors[i].transform.position;
            Vector3[] points = new Vector3[3 * (count - 1) + 1];
            for (int i = 0; i < count - 1; i++)
            {
                Vector3 before = p[Mathf.Max(i - 1, 0)];
                Vector3 after = p[Mathf.Min(i + 2, count - 1)];
                points[3 * i] = p[i];
                points[3 * i + 1] = anchors[i].OutTangent != null
                    ? anchors[i].OutTangent.position
                    : p[i] + (p[i + 1] - before) / 6f;
                points[3 * i + 2] = anchors[i + 1].InTangent != null
                    ? anchors[i + 1].InTangent.position
                    : p[i + 1] - (after - p[i]) / 6f;
            }
            points[points.Length - 1] = p[count - 1];
            return points;
        }

        // t runs from 0 to the segment count; its whole part picks the segment.
        static Vector3 Evaluate(Vector3[] points, int segments, float t)
        {
            int segment = Mathf.Min((int)t, segments - 1);
            float u = t - segment;
            float v = 1f - u;
            int k = 3 * segment;
            return points[k] * (v * v * v)
                + points[k + 1] * (3f * v * v * u)
                + points[k + 2] * (3f * v * u * u)
                + points[k + 3] * (u * u * u);
        }

        // The curve parameter at which the travelled length is percentage of the whole length.
        static float ArcLengthParameter(Vector3[] points, int segments, float percentage)
        {
            if (percentage >= 1f)
                return segments;
            int samples = segments * SamplesPerSegment;
            float[] lengths = new float[samples + 1];
            Vector3 previous = points[0];
            for (int s = 1; s <= samples; s++)
            {
                Vector3 current = Evaluate(points, segments, (float)s / SamplesPerSegment);
                lengths[s] = lengths[s - 1] + Vector3.Distance(previous, current);
                previous = current;
            }
            float total = lengths[samples];
            if (total <= 0f)
                return percentage * segments;
            float wanted = percentage * total;
            int index = 1;
            while (index < samples && lengths[index] < wanted)
                index++;
            float span = lengths[index] - lengths[index - 1];
            float within = span > 0f ? (wanted - lengths[index - 1]) / span : 0f;
            return (index - 1 + within) / SamplesPerSegment;
        }
    }
}
