/*
 * Tweens an object's local position between two endpoints recorded from the editor, moving only
 * the axes flagged true, then invokes an optional completion handler. The public entry points
 * start the MoveAnimation coroutine, and SetHandler supplies the callback.
 */
using UnityEngine;
using System.Collections;

public partial class FumeHoodDoorOpenCloser : MonoBehaviour {
	Vector3 m_OpenPosition, m_ClosePosition;
	
	/// <summary>
	/// Axis mask: an unflagged axis keeps its current value for the whole move.
	/// </summary>
	public bool   m_X;
	public bool   m_Y;
	public bool   m_Z;
	
	public float m_DefaultTransitionTime = 0.5f;

	SubStageFumeHood.CompleteHandler m_CompletionHandler;
	
	public void DoorOpen() 
	{
		// Passing false makes the open position the target; DoorClose passes true to target the
		// close position.
		StartCoroutine(MoveAnimation(false, true, m_DefaultTransitionTime));
	}
	public void DoorClose() 
	{
		StartCoroutine(MoveAnimation(true, true, m_DefaultTransitionTime));
	}
	public void StartOpenClose(bool openClose, float t)
	{
		StartCoroutine(MoveAnimation(openClose, true, t));
	}
	[ContextMenu("Close 위치 지정")]
	public void UpdateClosePostion()
	{
		m_ClosePosition = transform.localPosition;
	}
	[ContextMenu("Open 위치 지정")]
	public void UpdateOpenPostion()
	{
		m_OpenPosition = transform.localPosition;
	}
	[ContextMenu("Close 위치로 이동")]
	public void PositionToClose()
	{
		transform.localPosition = m_ClosePosition;
	}
	[ContextMenu("Hide 위치로 이동")]
	public void PositionToOpen()
	{
		transform.localPosition = m_OpenPosition;
	}
	
	public void SetHandler(SubStageFumeHood.CompleteHandler handler) { m_CompletionHandler = handler; }
	
	IEnumerator MoveAnimation(bool openClose, bool isCallback, float t)
	{
		// A negative duration falls back to the default, and zero skips the loop and snaps
		// straight to the target.
		t = t >= 0 ? t : m_DefaultTransitionTime;
		
		Vector3 openPosition  = openClose ? m_OpenPosition  : m_ClosePosition;
		Vector3 closePosition = !openClose ? m_OpenPosition  : m_ClosePosition;
		
		// When the object is already at the target there is no motion, but the completion handler
		// still runs.
		if(closePosition != this.transform.localPosition)
		{
			//먼저 한번 화면 갱신을 시킨 후 해야 정확한 시작 위치에서 시작함
			//한 프레임 양보
			yield return null;

			//프레임 시작 시점
			Vector3 startPosition = this.transform.localPosition;
			float   elType        = 0;
			
			while(elType < t)
			{
				// Easing: progress from 0 to 1 maps to -90..90 degrees, then to (sin+1)/2, giving
				// an ease-in-out curve. At half the time this gives 0.5, and at a quarter about
				// 0.146.
				float normalized = elType / t;
				//보간
				normalized = Mathf.Lerp(-90, 90, normalized);
				normalized = (Mathf.Sin(normalized * Mathf.Deg2Rad) + 1) / 2;
				
				//캐싱
				startPosition = this.transform.localPosition;
				
				//중간 이동
				Vector3 el = Vector3.Lerp(openPosition, closePosition, normalized);
				
				//선택된 요소만 이동함
				if(m_X)
					startPosition.x = el.x;
				if(m_Y)
					startPosition.y = el.y;
				if(m_Z)
					startPosition.z = el.z;
				
				//최종 이동
				this.transform.localPosition = startPosition;
				
				//한 프레임 양보
				yield return null;
				//프레임 증가
				elType += Time.deltaTime;
			}
			
			//자투리 거리를 보정합니다.
			startPosition = this.transform.localPosition;
			
			// The last frame can stop short of the target, so the flagged axes are snapped to it
			// exactly.
			if(m_X)
				startPosition.x = closePosition.x;
			if(m_Y)
				startPosition.y = closePosition.y;
			if(m_Z)
				startPosition.z = closePosition.z;
			
			this.transform.localPosition = startPosition;
		}
		
		//마지막에 위치가 변경된 이후
		if(isCallback && m_CompletionHandler != null)
			m_CompletionHandler();
	}
}
