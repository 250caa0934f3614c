/*
 * Drives a two-round pick-and-place exercise. The player clicks a lab tool, then a table target,
 * and the tool flies along a spline to that target; the story is notified after each step.
 * SubstageClickNClickProps turns story commands into stage changes and hands over the story's done
 * callback. OnClickEvent and OnMovePositionClickEvent advance the selection, and
 * MoveObjectToTarget animates the tool. MoveToMovePositionCompleted records the tool's new slot in
 * ObjectLocationControl and calls CompleteAction, which fires the stored callback once.
 * PrepareSubstage must run before play to snapshot the starting transforms, which FinalizeSubstage
 * restores after stopping tweens and removing the added click and mouse-over components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using HighlightingSystem;
using Pixelplacement;
using StoryMaker;


public class SubstageClickNClick : MonoBehaviour
{

	public GameObject m_ZincObj;
	public GameObject m_FlaskBlankObj;
	public GameObject m_Flask01mlObj;
	public GameObject m_Flask05mlObj;
	public GameObject m_Flask1mlObj;
	public GameObject m_DistilledWaterObj;
	public GameObject m_LaboratoryObj;

	public Spline m_defaultSpline;
	public Spline m_ObjectToCameraSpline;

	
	/// <summary>
	/// Story-driven stages, each set by a public method called from SubstageClickNClickProps,
	/// except Finish, which only DelayedAction sets after the second move completes.
	/// </summary>
	enum ClickNClick
	{
		None,
		First_Select_Flask,
		First_Select_Move_Position,
		Second_Select_Flask,
		Second_Select_Move_Position,
		Finish
	}

	private Vector3 m_FumeHoodRotate;
	private Vector3 m_TableRotate;
	private Vector3 m_AASTableRotate;

	/// <summary>
	/// True while a spline tween runs; OnClickEvent ignores clicks until
	/// MoveToMovePositionCompleted clears it.
	/// </summary>
	private bool m_Moving;
	private bool m_Finishing;

	private bool m_SelectFlaskCompleted;
	private bool m_SelectMovePositionCompleted;

	private string m_HoldObjectName;
	private string m_MoveObjectPositionName;

	/// <summary>
	/// Tool picked and awaiting a target; null means no pending selection, which is what
	/// OnClickEvent and OnMovePositionClickEvent branch on.
	/// </summary>
	private GameObject m_FirstSelectObject;
	private GameObject m_LastSelectObject;
	/// <summary>
	/// Target clicked last; MoveObjectToTarget and MoveToMovePositionCompleted both map its name to
	/// a slot index, so it must be set before a move starts.
	/// </summary>
	private GameObject m_CurrentTargetObj;

	/// <summary>
	/// Starting position and rotation of each assigned tool, captured by PrepareSubstage and
	/// written back by FinalizeSubstage.
	/// </summary>
	private List<ObjectOriginTransform> m_OriginTransformList;

	const float CAMERA_OBJECT_MOVE_TIME = 1.0f;
	/// <summary>
	/// Seconds taken by the spline move in MoveObjectToTarget.
	/// </summary>
	const float MAX_ROTATION_TIME = 1.5f;
	const float DEFAULT_MOVE_TIME = 1.5f;

	/// <summary>
	/// Story done callback; DelayedAction invokes it and then nulls it, so each SetCallback yields
	/// at most one completion.
	/// </summary>
	UnityEngine.Events.UnityAction m_DoneAction;
	private ClickNClick m_State;

	public SubstageClickNClick()
	{
		m_FumeHoodRotate = new Vector3(-90, 0, 90);
		m_TableRotate = new Vector3(-90, 0, 0);
		m_AASTableRotate = new Vector3(-90, 90, 180);
		m_OriginTransformList = new List<ObjectOriginTransform>();
	}
		

	/// <summary>
	/// Resets the flags and snapshots the current transform of each assigned tool. Unassigned
	/// fields are skipped, so FinalizeSubstage restores only the tools recorded here; call this
	/// before any tool is moved.
	/// </summary>
	public void PrepareSubstage()
	{
		m_State = ClickNClick.None;
		m_Finishing = false;
		m_Moving = false;
		m_SelectFlaskCompleted = false;
		m_SelectMovePositionCompleted = false;

		if (m_ZincObj)
		{
			m_OriginTransformList.Add(
				new ObjectOriginTransform(
					m_ZincObj,
					m_ZincObj.transform.position, 
					m_ZincObj.transform.eulerAngles
				));
		}

		if (m_Flask01mlObj)
		{
			m_OriginTransformList.Add(
				new ObjectOriginTransform(
					m_Flask01mlObj,
					m_Flask01mlObj.transform.position, 
					m_Flask01mlObj.transform.eulerAngles
				));
		}

		if (m_FlaskBlankObj)
		{
			m_OriginTransformList.Add( 
				new ObjectOriginTransform(
					m_FlaskBlankObj,
					m_FlaskBlankObj.transform.position,
					m_FlaskBlankObj.transform.eulerAngles
				));
		}

		if (m_Flask05mlObj)
		{
			m_OriginTransformList.Add(
				new ObjectOriginTransform(
					m_Flask05mlObj,
					m_Flask05mlObj.transform.position, 
					m_Flask05mlObj.transform.eulerAngles
				));
		}

		if (m_Flask1mlObj)
		{
			m_OriginTransformList.Add(
				new ObjectOriginTransform(
					m_Flask1mlObj,
					m_Flask1mlObj.transform.position, 
					m_Flask1mlObj.transform.eulerAngles
				));
		}

		if (m_DistilledWaterObj)
		{
			m_OriginTransformList.Add(
				new ObjectOriginTransform(
					m_DistilledWaterObj,
					m_DistilledWaterObj.transform.position, 
					m_DistilledWaterObj.transform.eulerAngles
				));
		}
	}

	public void FinalizeSubstage()
	{
		SingleSceneObject<GCameraDirector>.G.UnLock();

		m_State = ClickNClick.None;
		m_Finishing = false;
		m_Moving = false;
		m_SelectFlaskCompleted = false;
		m_SelectMovePositionCompleted = false;

		// Stopping coroutines and finishing tweens before the positions are restored below keeps a
		// running animation from overwriting the restored transforms.
		StopAllCoroutines();
		Pixelplacement.Tween.FinishAll();
		HighlighterInteraction.TriggerAllOff();
		m_FirstSelectObject = null;

		SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

		// 툴에 달린 이벤트 감시 자료 지우기
		DestroyObjectClickControl(m_ZincObj);
		DestroyObjectClickControl(m_FlaskBlankObj);
		DestroyObjectClickControl(m_Flask01mlObj);
		DestroyObjectClickControl(m_Flask05mlObj);
		DestroyObjectClickControl(m_Flask1mlObj);
		DestroyObjectClickControl(m_DistilledWaterObj);

		TestUsePipetMouseOverControl(false);

		// ObjectOriginTransform 목록으로 변경된 위치들을 초기화
		foreach (var transform in m_OriginTransformList)
		{
			transform.Object.transform.position = transform.Position;
			transform.Object.transform.eulerAngles = transform.EulerAngle;
		}

		SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
	}

	// 이동할 실험 도구 선택
	public void FirstSelectFlask()
	{
		m_State = ClickNClick.First_Select_Flask;

		// In the first round only m_Flask01mlObj is flashed and given a ToolObjectClickControl;
		// the other tools receive one only when DelayedAction reaches Finish.
		HighlightObj(m_Flask01mlObj, true);

		AddObjectClickControl(m_Flask01mlObj);
	}

	public void FirstSelectMovePosition()
	{
		m_State = ClickNClick.First_Select_Move_Position;
	}


	// 이동할 실험 도구 선택
	public void SecondSelectFlask()
	{
		m_State = ClickNClick.Second_Select_Flask;

		// No click component is added here; the one added in FirstSelectFlask is still present,
		// since only FinalizeSubstage removes it.
		HighlightObj(m_Flask01mlObj, true);
	}

	public void SecondSelectMovePosition()
	{
		m_State = ClickNClick.Second_Select_Move_Position;
	}

	public void SetCallback(UnityEngine.Events.UnityAction doneAction)
	{
		m_DoneAction = doneAction;
	}

	/// <summary>
	/// Handles a click on one of the six named tools; any other name falls through the switch and
	/// does nothing.
	/// </summary>
	public void OnClickEvent(GameObject obj)
	{
		if (m_Moving)
			return;

		switch (obj.name)
		{
		case "F.T3.100_blank" :
		case "F.T3.100_01" :
		case "F.T3.100_05" :
		case "F.T3.100_1" :
		case "Zinc" :
		case "DistilledWater" :
			{
				// With a tool already held, only the Finish stage reacts: clicking the same tool
				// again turns its highlight off and drops the selection, and any other click is
				// ignored.
				if (m_FirstSelectObject != null)
				{
					switch (m_State)
					{
					// 마지막 단계
					case ClickNClick.Finish:

						if (m_FirstSelectObject == obj)
						{
							HighlightObj(obj, false, null);

							m_FirstSelectObject = null;
						}
						break;
					}
				}
				else
				{
					switch (m_State)
					{
					/// 처음나 두번재로 오브젝트를 선택할때
					/// ---------------------------------------
					/// 첫번째나 두번째로 실험 도구를 선택할 수 있다
					///	하나의 실험도구를 선택등 뒤에 선택과 이동을 시작하기 때문에
					/// 여기가 아니라 그 다음의 선택과 이동이 끝나고 불림
					/// 하지만 선택후 이동하기전 취소하는 경우를 대비한다
					case ClickNClick.First_Select_Flask :
					// Picking a tool in a select stage reports completion at once through the
					// deferred CompleteAction, so the story can move on to the position stage
					// while the tool stays held below.
					case ClickNClick.Second_Select_Flask :
						CompleteAction();
						break;
					}

					// Set in any stage, even None or Finish, so after the exercise a tool can
					// still be picked and moved.
					m_FirstSelectObject = obj;

					// 이동할 수 있는 곳에 하이라이트 표시
					SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();

					// 현재 오브젝트 하이라이트 표시
					HighlightObj(obj, true, null);
				}
			}

			break;
		}
	}

	/// <summary>
	/// Ignored unless a tool is held. Example: holding the 0.1 ml flask and clicking any target
	/// except the excluded scale target hides the target outlines, unhighlights the flask and
	/// starts the 1.5 second spline move.
	/// </summary>
	public void OnMovePositionClickEvent(GameObject target)
	{
		if (m_FirstSelectObject == null)
			return;

		switch (target.name)
		{
		// 샤프트 스탠드는 셋트가 맞질 않다
		case "Target Pos AAS_Right_Scale" :
			break;
		default :
			{
				// 이동할 위치 실선을 제거
				SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

				// 이동할 실험도구 찾았으면 하이라이트 끄기
				HighlightObj(m_FirstSelectObject, false, null);

				m_CurrentTargetObj = target;

				// 선택한 오브젝트 이동 시작
				MoveObjectToTarget(
					m_FirstSelectObject, 
					m_defaultSpline,
					target, 
					MoveToMovePositionCompleted
				);
			}
			break;
		}
	}


	// 하이라이트 보여주기
	private void HighlightObj (GameObject obj, bool enable)
	{
		Highlighter hl = obj.GetComponent<Highlighter>();

		if (hl != null)
		{
			hl.enabled = (enable) ? true : false;
			hl.tween = (enable) ? true : false;
		}
	}

	/// <summary>
	/// Steady highlight: turning it on enables a constant glow with tweening off, and turning it
	/// off disables it and sets tween back on. obj must carry a Highlighter, since hl is used
	/// without a null check.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
	{
		Highlighter hl = obj.GetComponent<Highlighter>();
		hl.enabled = enable;
		hl.tween = !enable;
		hl.constant = enable;
	}

	/// <summary>
	/// Adds ToolObjectClickControl at most once per object; null objects are skipped.
	/// </summary>
	private void AddObjectClickControl(GameObject obj)
	{
		if (obj == null)
			return;

		ToolObjectClickControl toolObj = obj.GetComponent<ToolObjectClickControl>();

		if (toolObj == null)
			obj.AddComponent<ToolObjectClickControl>();
	}

	private void DestroyObjectClickControl(GameObject obj)
	{
		if (obj == null)
			return;

		ToolObjectClickControl toolObj = obj.GetComponent<ToolObjectClickControl>();

		if (toolObj != null)
			Destroy(toolObj);
	}

	private void AddObjectMouseOverControl(GameObject obj)
	{
		if (obj == null)
			return;

		ObjectMouseOverManager toolObj = obj.GetComponent<ObjectMouseOverManager>();

		if (toolObj == null)
			toolObj = obj.AddComponent<ObjectMouseOverManager>();
	}

	private void DestroyObjectMouseOverControl(GameObject obj)
	{
		if (obj == null)
			return;

		ObjectMouseOverManager toolObj = obj.GetComponent<ObjectMouseOverManager>();

		if (toolObj)
			Destroy(toolObj);
	}

	/// <summary>
	/// Zero-delay Invoke defers DelayedAction instead of running it inside the current click or
	/// tween callback.
	/// </summary>
	private void CompleteAction()
	{
		Invoke("DelayedAction", 0f);
	}

	/// <summary>
	/// Reads m_State as it is when the deferred call runs. Only after the second move does it
	/// switch to Finish and make all six tools clickable and hover-aware. In every case it then
	/// closes the story message box and fires the stored callback once.
	/// </summary>
	private void DelayedAction()
	{
		switch (m_State)
		{
		case ClickNClick.Second_Select_Move_Position :
			m_State = ClickNClick.Finish;

			AddObjectClickControl(m_ZincObj);
			AddObjectClickControl(m_FlaskBlankObj);
			AddObjectClickControl(m_Flask01mlObj);
			AddObjectClickControl(m_Flask05mlObj);
			AddObjectClickControl(m_Flask1mlObj);
			AddObjectClickControl(m_DistilledWaterObj);

			TestUsePipetMouseOverControl(true);
			break;
		}

		if (m_DoneAction != null)
		{
			MessageBoxController<GMessageBoxStory>.G.CloseMessage();
			m_DoneAction.Invoke();
			m_DoneAction = null;
		}
	}

	/// <summary>
	/// StartAnchor is placed at the object's current position and EndAnchor at the
	/// ObjectLocationControl.posList entry for the target's slot. The tween therefore runs from
	/// where the object stands to the target slot, over MAX_ROTATION_TIME seconds with ease-in-out.
	/// </summary>
	private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
	{
		m_Moving = true;

		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();

		foreach (var anchor in anchors)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}

			if (anchor.name == "EndAnchor")
			{
				// Uses m_CurrentTargetObj rather than targetObj, so callers must set it first.
				int toIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);

				anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[toIndex];
			}
		}

		Tween.Spline(spline, obj.transform, 0, 1, false, 
			MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, 
			null, callback, true);
	}

	/**
	 * 	실험 도구 이동완료
	 */
	private void MoveToMovePositionCompleted(GameObject target)
	{
		// Frees the slot that the callback's GameObject name maps to when GetPositionIndex returns
		// 0 or more. It then writes the moved tool's name into the target's slot and clears the
		// selection.
		m_Moving = false;

		if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
		{
			SingleSceneObject<ObjectLocationControl>.G.objects[
				SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) ] = string.Empty;;
		}

		int toIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);

		SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(toIndex, m_FirstSelectObject.name);

		m_FirstSelectObject = null;

		// Either move stage reports completion; in any other stage the move only updates the
		// slots.
		switch (m_State)
		{
		// 첫번째 단계의 움직임이 성공적으로 끝났을때
		case ClickNClick.First_Select_Move_Position :
			CompleteAction();
			break;
		// 같은 선택과 움직이기를 반복하는 두번째 단계의 움직임이 끝났을때
		case ClickNClick.Second_Select_Move_Position :
			CompleteAction();
			break;
		}
	}

	// 실험툴에 마우스 오버 올렸을 경우 펩팅에 포함된 물체면 없애고 설명 보여주기
	private void TestUsePipetMouseOverControl(bool add)
	{
		if (add)
		{
			AddObjectMouseOverControl(m_ZincObj);
			AddObjectMouseOverControl(m_FlaskBlankObj);
			AddObjectMouseOverControl(m_Flask01mlObj);
			AddObjectMouseOverControl(m_Flask05mlObj);
			AddObjectMouseOverControl(m_Flask1mlObj);
			AddObjectMouseOverControl(m_DistilledWaterObj);
		}
		else
		{
			DestroyObjectMouseOverControl(m_ZincObj);
			DestroyObjectMouseOverControl(m_FlaskBlankObj);
			DestroyObjectMouseOverControl(m_Flask01mlObj);
			DestroyObjectMouseOverControl(m_Flask05mlObj);
			DestroyObjectMouseOverControl(m_Flask1mlObj);
			DestroyObjectMouseOverControl(m_DistilledWaterObj);
		}
	}


	/// <summary>
	/// Scales target over totalTime seconds, down to a tenth of its scale when isCamera is true and
	/// up to ten times otherwise. Example: a start scale of 2 with isCamera false ends at 20, and
	/// the final assignment snaps to that value whatever the last frame's step was.
	/// </summary>
	private IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, Action callback)
	{
		float elapsedTime = 0;
		Vector3 startScale = target.transform.localScale;
		Vector3 endScale = isCamera ?
			target.transform.localScale * 0.1f : target.transform.localScale * 10f;
		
		Debug.Log(" ### AnimationScale isCamera = " + isCamera + ", endScale = " + endScale);

		while (elapsedTime <= totalTime)
		{
			elapsedTime += Time.deltaTime; // update is frame-rate independent
			target.transform.localScale
			= Vector3.Lerp(startScale, endScale, elapsedTime / totalTime);
			yield return null;
		}

		target.transform.localScale = endScale;

		if (callback != null)
			callback();
	}

	/// <summary>
	/// Each frame lerps from the current rotation toward endPos, given as Euler angles, with t =
	/// elapsed/duration, so the turn eases out rather than running at a steady rate. The last pass
	/// has t above 1, which Lerp clamps, so the object lands on the target before callback receives
	/// obj.
	/// </summary>
	private IEnumerator RotateObj(GameObject obj, Vector3 endPos, float durationTime, Action<GameObject> callback)
	{
		float elapsedTime = 0;

		while (elapsedTime <= durationTime)
		{
			elapsedTime += Time.deltaTime; // update is frame-rate independent
			obj.transform.rotation = Quaternion.Lerp(
				obj.transform.rotation,
				Quaternion.Euler(endPos),
				elapsedTime / durationTime);
			yield return null;
		}

		if (callback != null)
			callback(obj);
	}
}

/// <summary>
/// Bridges story commands to the SubstageClickNClick on the same GameObject.
/// </summary>
public class SubstageClickNClickProps : StageProps
{
	private SubstageClickNClick m_SubstageClickNClickScript;

	private void Start()
	{
		// 스크립트 얻어오기
		var obj = gameObject;

		m_SubstageClickNClickScript = obj.GetComponent<SubstageClickNClick>();
	}

	public override void Resotre()
	{
	}

	/// <summary>
	/// Stores done before dispatching, so the callback belongs to the step being started; an
	/// unknown command only replaces the callback.
	/// </summary>
	public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		Debug.Log("SubstageClickNClickProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand);

		m_SubstageClickNClickScript.SetCallback(done);

		switch (playActor.CustomCommand)
		{
		// 선택과 움직이기의 첫번째 단계
		case "First Select Flask" :
			m_SubstageClickNClickScript.FirstSelectFlask();
			break;
		case "First Select Move Position" :
			m_SubstageClickNClickScript.FirstSelectMovePosition();
			break;
		// 선택과 움직이기를 반복하는 두번째 단계
		case "One More SelectFlask" :
			m_SubstageClickNClickScript.SecondSelectFlask();
			break;
		case "Second Select Move Position" :
			m_SubstageClickNClickScript.SecondSelectMovePosition();
			break;
		}
	}
}
