/*
 * Makes the mesh collider convex, logs the object's name when that takes over 10 ms, and then
 * turns an active object off and on again. OnValidate fills an empty collider reference from the
 * same object.
 */
using UnityEngine;

public class ColliderConvexControl : MonoBehaviour
{
    public MeshCollider m_Collider;
	void Start () {
	}

    void OnValidate()
    {
        if (!m_Collider)
        {
            m_Collider = GetComponent<MeshCollider>();
        }
    }
    void ConvexCollider()
    {
        System.DateTime start = System.DateTime.Now;
        m_Collider.convex = true;
        System.DateTime finish = System.DateTime.Now;
        System.TimeSpan elapsed = finish - start;
        if (elapsed.TotalMilliseconds > 10)
        {
            Debug.Log(gameObject.name + " elapsed " + elapsed.TotalMilliseconds + "ms");
        }

        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }
}
