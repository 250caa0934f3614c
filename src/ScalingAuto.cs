/*
 * Grows the scale uniformly at m_ScalingSpeed per second, snapping back to zero once its length
 * exceeds m_ScalingMax.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScalingAuto : MonoBehaviour
{
	public float m_ScalingMin;
	[Range(0, 1f)]
	public float m_ScalingSpeed = 0.5f;
	public float m_ScalingMax = 1.0f;

	void Update() 
	{
		if (m_ScalingSpeed == 0)
		{
			this.transform.localScale = Vector3.zero;
			return;
		}

		// The length of (s,s,s) is s×√3, so a maximum of 1 resets each axis near 0.577.
		if (this.transform.localScale.magnitude > m_ScalingMax)
		{
			this.transform.localScale = Vector3.zero;
			return;
		}
		
		float scale = Time.deltaTime * m_ScalingSpeed;
		this.transform.localScale += Vector3.one * scale;
	}
	
}
