/*
 * Makes queued mesh colliders convex across several frames, so that no single frame converts them
 * all. ConvexMeshCollider appends to a shared list, and the coroutine drains it one slice per
 * frame until it is empty. Each slice works from the front of the list and stops once the slice
 * has run past 10 ms. It then removes every entry it handled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GAsyncConvex : SingleSceneObject<GAsyncConvex> {

    public float m_SliceTimeMs = 10;

    List<MeshCollider> m_ConvextColliders = new List<MeshCollider>();
	void Start () {
        
	}

    public void ConvexMeshCollider(MeshCollider collider)
    {
        m_ConvextColliders.Add(collider);
        // A count of one means the list was empty, so no coroutine is running; later adds join the
        // running drain.
        if (m_ConvextColliders.Count == 1)
        {
            StartCoroutine(Convexing());
        }
    }

    IEnumerator Convexing()
    {
        // The first slice waits a frame, so colliders queued in the same frame share that slice.
        yield return null;
        while (m_ConvextColliders.Count > 0)
        {
            DoConvexSlice();
            yield return null;
        }

    }

    void DoConvexSlice()
    {
        System.DateTime sliceStart = System.DateTime.Now;
        int idx = 0;
        for (idx = 0; idx < m_ConvextColliders.Count; ++idx)
        {
            System.DateTime start = System.DateTime.Now;
            // A destroyed or null entry is skipped but still falls inside the range that is
            // removed.
            if (m_ConvextColliders[idx] == null)
                continue;
            m_ConvextColliders[idx].convex = true;
            if(m_ConvextColliders[idx].gameObject.activeInHierarchy)
            {
                m_ConvextColliders[idx].gameObject.SetActive(false);
                m_ConvextColliders[idx].gameObject.SetActive(true);
            }
            System.DateTime finish = System.DateTime.Now;
            System.TimeSpan slice = finish - sliceStart;
            if ((finish - start).TotalMilliseconds > 10)
                Debug.Log(m_ConvextColliders[idx].gameObject.name + " elapsed " + slice.TotalMilliseconds + "ms");
            // The time is measured from the start of the slice, so one slow collider can end the
            // slice by itself.
            if (slice.TotalMilliseconds > 10)
            {
                break;
            }
        }
        // After a break, idx points at the collider just handled, so one is added to remove it
        // too. For example, with 5 queued and a break at idx 2, 3 are removed. A full pass leaves
        // idx equal to Count and removes all of them.
        if (idx != m_ConvextColliders.Count)
            ++idx;
        m_ConvextColliders.RemoveRange(0, idx);
        Debug.Log("Convex Slice Count : " + idx);
    }
}
