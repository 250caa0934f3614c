/*
 * Rotates this object around Z from the target's local Y: each 0.001 units of rise adds one full
 * turn.
 */
using UnityEngine;

public class HPPressPinAngle : MonoBehaviour
{
    public Transform m_Taget;
    public float m_BaseAngle = 30.0f;

	// Update is called once per frame
	void Update ()
     {
		if(!m_Taget)
            return;

        float ypos = m_Taget.localPosition.y;
        transform.localEulerAngles = new Vector3(0, 0, -(ypos * 1000 * 360 + m_BaseAngle));
	}
}
