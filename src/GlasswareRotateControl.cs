/*
 * Spins its object about local Z at five degrees per second while attached.
 */
using UnityEngine;


public class GlasswareRotateControl : MonoBehaviour 
{

	void Start () 
	{
		
		
	}
	
	
	void Update () 
	{
		
		gameObject.transform.Rotate( 0f, 0f, Time.deltaTime * 5f);
	}
}
