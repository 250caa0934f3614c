/*
 * Tests a world point against the bounds of several colliders and keeps the latest answer in a
 * public flag.
 */
using UnityEngine;

public class BoundsCheck : MonoBehaviour
{
    public Collider[] m_ForbiddenAreas;
    public bool m_LastestCheck;

    public BoundsCheck()
    {

    }

    public bool IsInForbiddenBounds(Vector3 point)
    {
        foreach (Collider forbidden in m_ForbiddenAreas)
        {
            // Collider bounds are a world-space axis-aligned box, so a rotated collider covers the
            // whole box that encloses it.
            if (forbidden.bounds.Contains(point))
            {
                m_LastestCheck = true;
                return true;
            }
        }
        m_LastestCheck = false;
        return false;
    }
}
