// Stand-in for UnityEngine.Physics: ray casts against the world bounds of every enabled collider on an
// active object, nearest hit first. No simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        // Every hit along the ray, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || !collider.gameObject.activeInHierarchy)
                    continue;
                if ((layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                float distance;
                if (!collider.bounds.IntersectRay(ray, out distance) || distance > maxDistance)
                    continue;
                hits.Add(new RaycastHit { collider = collider, point = ray.GetPoint(distance), distance = distance });
            }
            return hits.OrderBy(h => h.distance).ToArray(); // stable: ties keep the search order
        }
    }
}
