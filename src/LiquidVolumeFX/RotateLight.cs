using UnityEngine;

namespace LiquidVolumeFX
{
	public class RotateLight : MonoBehaviour
	{
	
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Offset swings between -5 and 25 degrees, moving 8 degrees per second.
			float angle = Mathf.PingPong (Time.time * 8, 30) - 5;
			transform.localRotation = Quaternion.Euler (new Vector3 (2, 180 + angle, 0));
		}
	}
}
