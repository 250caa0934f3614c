/*
 * Prepares a set of glassware and moves the selected object into view. Init hides every object in
 * m_HideObjectlist and gives each renderer in m_Objectlist the CrackGlass material. It depends on
 * Start having already sized m_BeakerRender. StartMoveTo flies the current FindManager selection
 * along an arc to a fixed point scaled by the Laboratory object's x scale, then attaches
 * GlasswareRotateControl so the object spins. GlasswareButtonControl later destroys that component
 * when it sends the object back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GlasswareControl : MonoBehaviour 
{
	/// <summary>
	/// Overwritten in Start with the length of m_Objectlist, so an Inspector value here is not
	/// kept.
	/// </summary>
	public int m_Count = 0;
	public GameObject[] m_Objectlist;
	public GameObject[] m_HideObjectlist;
	
	public Material NormalGlass;
	public Material CrackGlass;
	public float m_DefaultTransitionTime = 0.5f;
	
	private GameObject m_Object = null;
	private int[] m_Index = null;
	
	/// <summary>
	/// Created in Start with one slot per listed object and filled in Init.
	/// </summary>
	private Renderer[] m_BeakerRender;
	
	private float m_LaboratoryScaleFactor;
	
	//-------------------------------------------
	void Start () 
	{
		// Start needs an active object named "Laboratory"; the target point in StartMoveTo scales
		// with its x scale.
		m_LaboratoryScaleFactor = GameObject.Find( "Laboratory" ).gameObject.transform.localScale.x;
	
		m_Count = m_Objectlist.Length;
		
		m_BeakerRender = new Renderer[ m_Count ];
	}
	//------------------------------------------
	public void Init( float t, UnityAction doneAction  )
	{
		//HideObject
		for( int i = 0; i < m_HideObjectlist.Length; i++ )
		{
			m_HideObjectlist[ i ].SetActive( false );
		}
		
		for( int i = 0; i < m_Count; i++ )
		{
			// Each listed object needs a Renderer; otherwise the material assignment below
			// dereferences null.
			m_BeakerRender[ i ] = m_Objectlist[ i ].GetComponent< Renderer >();
		
			m_BeakerRender[ i ].material = CrackGlass;
		}
		
		if (doneAction != null) doneAction();
	}
	//------------------------------------------------------
	public void StartObjectMoveTo()
	{
		StartMoveTo( m_DefaultTransitionTime, null );
	}
		
	//------------------------------------------------------
	public void StartMoveTo( float t, UnityAction doneAction )
	{
		m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();
		//Return Position 
		Vector3 position = m_Object.transform.position;
		
		// The target is a fixed world point, not derived from any camera. A scale factor of 1
		// gives (1.66, 1.6, -3.2) and a factor of 2 gives (3.32, 3.2, -6.4).
		StartCoroutine( MoveToCam( m_Object, position, new Vector3( 1.66f * m_LaboratoryScaleFactor, 1.6f * m_LaboratoryScaleFactor, -3.2f * m_LaboratoryScaleFactor), t, doneAction ));
	}
	
	//-----------------------------------------------------------
	IEnumerator MoveTo( GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction )
	{
		// Follows the same arc as MoveToCam but adds no rotation at the end.
		float ElapsedTime = 0;
		
		
		while (ElapsedTime <= elapse )
		{
			Vector3 center = ( startPos + endPos ) * 0.5F;
			center -= new Vector3( 1f,1f,1f);
			Vector3 riseRelCenter = startPos - center;
			Vector3 setRelCenter = endPos - center;


			// Increment the elapsed time
			ElapsedTime += Time.deltaTime;
		
			// Calculate progress
			float fracComplete = ElapsedTime / elapse;
		
		
			m_obj.transform.position = Vector3.Slerp( riseRelCenter, setRelCenter, fracComplete );
			m_obj.transform.position += center;
		
			// Move to next frame
			
			yield return null;
		}
		
		// Movement Complete
		if (doneAction != null) doneAction();
	}
	//-----------------------------------------------------------
	IEnumerator MoveToCam( GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction )
	{
		float ElapsedTime = 0;
		
		
		while (ElapsedTime <= elapse )
		{
			Vector3 center = ( startPos + endPos ) * 0.5F;
			center -= new Vector3( 1f,1f,1f);
			Vector3 riseRelCenter = startPos - center;
			Vector3 setRelCenter = endPos - center;


			// Increment the elapsed time
			ElapsedTime += Time.deltaTime;
		
			// Calculate progress
			float fracComplete = ElapsedTime / elapse;
		
		
			// Because Slerp clamps the fraction, the object ends at endPos. After the loop a
			// GlasswareRotateControl is attached, and the object keeps spinning until that
			// component is removed.
			m_obj.transform.position = Vector3.Slerp( riseRelCenter, setRelCenter, fracComplete );
			m_obj.transform.position += center;
		
			// Move to next frame
			
			yield return null;
		}
		
		//Object Rotate
		m_obj.AddComponent<GlasswareRotateControl>();
		
		// Movement Complete
		if (doneAction != null) doneAction();
	}
}
