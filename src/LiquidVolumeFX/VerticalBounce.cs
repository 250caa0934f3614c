/*
 * Bobs the object around local y = 0: speed is pushed downward while y is at or above zero and
 * upward below it, so y oscillates.
 */
using UnityEngine;

namespace LiquidVolumeFX
{
	public class VerticalBounce : MonoBehaviour
	{
	
		[Range (0, 0.1f)]
		public float acceleration = 0.1f;
	
		private float y;
		private float direction = 1;
		private float speed = 0.01f;
	
		// Update is called once per frame
		void Update ()
		{
			transform.localPosition = new Vector3 (transform.localPosition.x, y, transform.localPosition.z);
			y += speed;
			direction = (y < 0) ? 1 : -1;
			speed += Time.deltaTime * direction * acceleration;
		}
	
	}
}
