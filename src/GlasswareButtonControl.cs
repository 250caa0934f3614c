/*
 * Shows and hides the m_GlassButtonControl panel and sends the currently selected object back to
 * its slot. The slot is a posList entry in ObjectLocationControl, looked up by the object's name.
 * Before moving, it removes the object's GlasswareRotateControl so the spin added by
 * GlasswareControl stops. The MoveTo coroutine carries the object along an arc, then hides the
 * panel if Init last showed it, then runs the callback. m_Show is the state shared between Init,
 * Hide and that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GlasswareButtonControl : MonoBehaviour 
{

	public GameObject m_GlassControl = null;

	/// <summary>
	/// Must be assigned, because Init and Hide call SetActive on it without a null check.
	/// </summary>
	public GameObject m_GlassButtonControl = null;

	/// <summary>
	/// The default is passed on as t.
	/// </summary>
	public float m_DefaultTransitionTime = 0.5f;
	
	/// <summary>
	/// Replaced by the current selection each time a move starts.
	/// </summary>
	private GameObject m_Object = null;
	/// <summary>
	/// Set in Start from the x scale of the object named "Laboratory". Start therefore needs an
	/// active object with that name.
	/// </summary>
	private float m_LaboratoryScaleFactor;
	
	//transition
	private bool m_Show = false;

	//-------------------------------------------
	// Use this for initialization
	//-------------------------------------------
	void Start () 
	{
		m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
	}

	//-------------------------------------------
	public void Init( float t, UnityAction doneAction  )
	{
		// The t argument does not delay anything; the panel appears at once and doneAction runs in
		// the same call.
		m_GlassButtonControl.SetActive( true );
		
		m_Show = true;
		
		if (doneAction != null) doneAction();
	}

	//-------------------------------------------
	public void Hide(float t, UnityAction doneAction)
	{
		// As with Init, the panel hides immediately and t has no effect.
		m_GlassButtonControl.SetActive( false );
		
		m_Show = false;
		
		if (doneAction != null) doneAction();
	}
	
	//--------------------------------------------
	public void ShowButton()
	{
		Init( 0f, null );
	}
	
	//--------------------------------------------
	public void HideButton()
	{
		Hide( 0f, null );
	}
	
	//------------------------------------------------------
	public void StartObjectMoveTo()
	{
		StartMoveTo( m_DefaultTransitionTime, null );
	}
	//------------------------------------------------------
	public void StartObjectMoveToRecycleBin()
	{
		StartMoveToRecycleBin( m_DefaultTransitionTime, null );
	}
	//------------------------------------------------------
	public void StartMoveTo( float t, UnityAction doneAction )
	{
		// The selection is read once here, so changing the selection during the move does not
		// redirect it.
		m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();
		//Return Position 
		Vector3 position = m_Object.transform.position;
		
		// The returned index is used directly into posList, so the object's name must map to a
		// valid slot.
		int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex( m_Object.name );
		
		//Rotate Stop
		Destroy( m_Object.GetComponent<GlasswareRotateControl>() );
		
		StartCoroutine( MoveTo( m_Object, position, SingleSceneObject<ObjectLocationControl>.G.posList[ index ], t, doneAction ));
	}
	//-----------------------------------------------------------
	public void StartMoveToRecycleBin( float t, UnityAction doneAction )
	{
		m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();
		//Return Position 
		Vector3 position = m_Object.transform.position;
		
		int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex( m_Object.name );
		
		//Rotate Stop
		Destroy( m_Object.GetComponent<GlasswareRotateControl>() );
		
		// The target comes from the same posList lookup as StartMoveTo, so the object returns to
		// its own slot here too.
		StartCoroutine( MoveTo( m_Object, position, SingleSceneObject<ObjectLocationControl>.G.posList[ index ], t, doneAction ));
	}
	//-----------------------------------------------------------
	IEnumerator MoveTo( GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction )
	{
		float ElapsedTime = 0;
		
		
		while (ElapsedTime <= elapse )
		{
			// Shifting the midpoint by (1,1,1) moves the pivot off the straight line between the
			// two points. Slerp around that pivot then gives a curved path. For example, start
			// (0,0,0) and end (2,0,0) give center (0,-1,-1) and offsets (0,1,1) and (2,1,1).
			Vector3 center = ( startPos + endPos ) * 0.5F;
			center -= new Vector3( 1f,1f,1f);
			Vector3 riseRelCenter = startPos - center;
			Vector3 setRelCenter = endPos - center;


			// Increment the elapsed time
			ElapsedTime += Time.deltaTime;
		
			// Calculate progress
			float fracComplete = ElapsedTime / elapse;
		
		
			// Vector3.Slerp clamps the fraction to 0..1. The last frame, where elapsed time passes
			// elapse, therefore lands exactly on endPos. With elapse 0 the fraction is infinite
			// and is clamped to 1.
			m_obj.transform.position = Vector3.Slerp( riseRelCenter, setRelCenter, fracComplete );
			m_obj.transform.position += center;
		
			// Move to next frame
			
			yield return null;
		}
		
		//Hide
		if( m_Show )
		{
			// Hides the panel only if it is currently shown, and calls HideButton, which passes no
			// callback of its own.
			HideButton();
		}
		
		// Movement Complete
		if (doneAction != null) doneAction();
	}

}
