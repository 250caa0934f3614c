/*
 * Fills the parent LiquidVolume from particle hits. The first hit while below full sets the level
 * straight to 0.45, and each later hit adds fillSpeed. The rigidbody follows the liquid surface
 * only after that first hit.
 */
using UnityEngine;

namespace LiquidVolumeFX
{
	public class LiquidLevelPouring02Sync : MonoBehaviour
	{

		public float fillSpeed = 0.01f;
		public float sinkFactor = 0.1f;

		private LiquidVolume lv;
	    private Rigidbody rb;
	    /// <summary>
	    /// Stays false until the first hit below full, so the UpdateColliderPos call in Start does
	    /// nothing.
	    /// </summary>
	    private bool FirstColl;
	   
	    void Start()
	    {
	        rb = GetComponent<Rigidbody>();
			lv = transform.parent.GetComponent<LiquidVolume> ();
	        FirstColl= false;
	        UpdateColliderPos();
	    }
	 
	    void OnParticleCollision(GameObject other)
	    {
			if (lv.level < 1) {
				if (!FirstColl) {
					// This hit does not reposition the body, so it first moves on the next hit.
					lv.level = 0.45f;
					FirstColl = true;
				} else {
					lv.level += fillSpeed;
					UpdateColliderPos ();
				}
			} else {
				UpdateColliderPos ();
			}
	    }
	 
	    void UpdateColliderPos()
	    {
	        if (FirstColl)
	        {
	            Vector3 myPos = new Vector3(transform.position.x, lv.liquidSurfaceYPosition-transform.localScale.y,transform.position.z);
	         
	            rb.position = myPos;
				if (lv.level >= 1) {
					// Once the volume is full, each hit jitters the rotation by up to ±5 degrees
					// per axis.
					transform.localRotation =  Quaternion.Euler (Random.value * 10 - 5, Random.value * 10 - 5, Random.value * 10 - 5);
				} else {
					transform.localRotation =  Quaternion.Euler (0, 0, 0);
				}
	         
	         Debug.Log (lv.liquidSurfaceYPosition);
	
	        }
	    }
	}
}
