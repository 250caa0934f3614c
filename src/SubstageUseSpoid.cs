/*
 * Runs a step-by-step spoid exercise: an outside sequencer calls PrepareSubstage, then the step
 * methods (SelectSpoid through SpoidSecondPress), and each one sets m_State and highlights the
 * object the user must act on next. Clicks come in through OnClickEvent and long presses or
 * releases through OnLongPressEvent. These check m_State and the press cycle in m_SpoidState, then
 * start spline tweens or liquid-level coroutines. Completion callbacks call CompleteAction, which
 * fires the callback stored by SetCallback once and clears it, so each step needs a fresh
 * SetCallback. FinalizeSubstage stops all motion and restores the transforms saved at prepare
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Pixelplacement;
using HighlightingSystem;

public class SubstageUseSpoid : MonoBehaviour {
	public GameObject m_SpoidObj;
	public GameObject m_DistilledWaterSpoidEmitterObj;

	[Header("---Panel---")]
	public GameObject m_VolumeSetPanelObj;
	public InputField m_VolumeValueInputField;
	public GameObject m_VolumeSetPanelMarkTagetObj;

	public GameObject m_DistilledWaterBeakerObj;
	public GameObject m_BlankBeakerObj;

	public GameObject m_WarningMessageBoxObj;
	public Text m_MessageText;
	public Button m_WarningMessageOKButton;

	public GameObject m_WiperObj;

	[Header("---Spline Path---")]
	public Spline m_defaultSpline;
	public Spline m_SpoidToBeakerSpline;

	private enum UseSpoid {
		None,
		Select_Spoid,
		Move_To_DistilledWater_Beaker,
		Setting_Volume_Value,
		Spoid_First_Press,
		Move_To_Blank_Beaker_SelectSpoid,
		Move_To_Blank_Beaker,
		Spoid_Second_Press,
		Move_To_WasteBasket_SelectPipet,
		
		Finish
	}
	private enum Spoid_State {
		None = 0,
		First_Press = 1,
		First_Release = 2,
		Second_Press = 3,
	}

	/// <summary>
	/// Set true when any spline move starts and cleared by the move's completion callback; while
	/// true, OnClickEvent ignores every click, so a second move cannot start mid-flight.
	/// </summary>
	private bool m_Moving;
	/// <summary>
	/// Set by FinalizeSubstage before Tween.FinishAll, so move-completion callbacks that run
	/// afterwards return early instead of advancing the step; PrepareSubstage clears it again.
	/// </summary>
	private bool m_Finishing;
	/// <summary>
	/// Raised when the first press is released in the distilled-water beaker; the next click on the
	/// spoid consumes the flag instead of selecting the spoid.
	/// </summary>
	private bool m_SpoidNoSelected;
	/// <summary>
	/// Stays empty until a spoid is sent to a beaker; OnLongPressEvent ignores presses while it is
	/// empty.
	/// </summary>
	private string m_UseSpoidName = string.Empty;
	private string UseSpoidName
	{
		get { return m_UseSpoidName; }
		set { m_UseSpoidName = value; }
	}

	/// <summary>
	/// The beaker the spoid was last sent to; long-press handling branches on its name to decide
	/// whether to draw or dispense.
	/// </summary>
	private GameObject m_SpoidCurrentStayObject;
	private GameObject SpoidCurrentStayObject
	{
		get { return m_SpoidCurrentStayObject; }
		set { m_SpoidCurrentStayObject = value; }
	}
	
	/// <summary>
	/// World rotation the spoid is turned to when it returns to the table.
	/// </summary>
	private Vector3 m_SpoidTableRotate = new Vector3(-90f, 0f, 0f);
	/// <summary>
	/// Captured in PrepareSubstage and used as the end point of the move back to the table.
	/// </summary>
	private Vector3 m_SpoidOriginPosition = Vector3.zero;

	private string m_MoveObjectPositionName;
	/// <summary>
	/// The object picked by the first click of a two-click move; the second click on a beaker uses
	/// it as the thing to move. Cleared on deselect, in move completions and in FinalizeSubstage.
	/// </summary>
	private GameObject m_FirstSelectObject;
	private GameObject m_LastSelectObject;
	/// <summary>
	/// Set in OnMovePositionClickEvent and read by MoveObjectToTarget and
	/// MoveToMovePositionCompleted to look up the table slot index.
	/// </summary>
	private GameObject m_CurrentTargetObj;
	/// <summary>
	/// The beaker whose "EnterObject" label is currently renamed; SetEnterObjectName resets the
	/// previous one first, so at most one beaker is labelled at a time.
	/// </summary>
	private GameObject m_CurrentEnterObject;
	/// <summary>
	/// Filled in PrepareSubstage and replayed in FinalizeSubstage to put the spoid and wiper back
	/// where they started.
	/// </summary>
	private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform> ();

	private const float m_SpoidObiStartLifeSpanTime = 0.2f;
	private const float m_SpoidObiEndLifeSpan = 0.05f;
	private const float m_SpoidLiquidVolumeTime = 1f;
	/// <summary>
	/// Spoid liquid level after drawing; dispensing animates from this value back to 0.
	/// </summary>
	private const float FILL_SPOID_FULLLEVEL = 0.3f;

	/// <summary>
	/// Delay before the spoid starts rotating during a move; RotateObj then rotates for 1.5 - 0.5 =
	/// 1.0 s, so the turn ends together with the 1.5 s move.
	/// </summary>
	private const float m_SpoidRotateDelayTime = 0.5f;
	
	/// <summary>
	/// AnimateBeakerLiquidVolume replaces whatever end value it is given with one of the next two
	/// constants, chosen by whether the beaker is empty.
	/// </summary>
	private const float FILL_BEAKER_FULLLEVEL = 0.05f;
	private const float FIRST_FILL_BEAKER_LEVEL = 0.11f;
	private const float OTHER_FILL_BEAKER_LEVEL = 0.012f;

	private const float OK_LIQUIDVOLUME_TIME = 4f;

	private const float MAX_ROTATION_TIME = 1.5f; // Note: 這邊控制旋轉的狀況，1.5f = 大致上一圈，
	/// <summary>
	/// Duration of every spline move in this class.
	/// </summary>
	private const float DEFAULT_MOVE_TIME = 1.5f;

	/// <summary>
	/// Fired once by DelayedAction and then cleared, so a later CompleteAction does nothing until
	/// SetCallback is called again.
	/// </summary>
	private UnityAction m_DoneAction;
	private UseSpoid m_State = UseSpoid.None;
	/// <summary>
	/// Press cycle None, First_Press, First_Release, Second_Press, back to None; only
	/// UpdateSpoidState advances it.
	/// </summary>
	private Spoid_State m_SpoidState = Spoid_State.None;

	/// <summary>
	/// Must run before the step methods: it resets flags, shows the props, records the start
	/// transforms and hooks the warning button.
	/// </summary>
	public void PrepareSubstage() {
		m_State = UseSpoid.None;
		m_SpoidState = Spoid_State.None;
		m_SpoidOriginPosition = Vector3.zero;

		m_Moving = false;
		m_Finishing = false;
		m_SpoidNoSelected = false;

		m_SpoidObj.SetActive (true);

		m_DistilledWaterBeakerObj.SetActive (true);
		m_BlankBeakerObj.SetActive (true);
		m_WiperObj.SetActive (true);

		if (m_SpoidObj) {
			m_OriginTransformList.Add (new ObjectOriginTransform (m_SpoidObj, m_SpoidObj.transform.position, m_SpoidObj.transform.eulerAngles));
		}

		if (m_WiperObj) {
			m_OriginTransformList.Add (new ObjectOriginTransform (m_WiperObj, m_WiperObj.transform.position, m_WiperObj.transform.eulerAngles));
		}

		// Saved separately from the list because MoveSpoidToTable needs it as the return target.
		m_SpoidOriginPosition = m_SpoidObj.transform.position;

		// FinalizeSubstage removes all listeners, so calling prepare again after a finalize does
		// not stack handlers.
		m_WarningMessageOKButton.onClick.AddListener (OnClickWarningPopupCloseButton);
	}

	/// <summary>
	/// Tears the exercise down in an order that matters: m_Finishing is raised before
	/// Tween.FinishAll so completion callbacks bail out, and coroutines are stopped before the
	/// liquid levels are zeroed so a running animation cannot overwrite them.
	/// </summary>
	public void FinalizeSubstage() {
		SingleSceneObject<GCameraDirector>.G.UnLock ();

		m_State = UseSpoid.None;
		m_SpoidState = Spoid_State.None;
		m_SpoidOriginPosition = Vector3.zero;

		m_Moving = false;
		m_Finishing = true;
		m_SpoidNoSelected = false;

		StopAllCoroutines ();
		Tween.FinishAll ();
		HighlighterInteraction.TriggerAllOff ();
		m_FirstSelectObject = null;
		SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus ();

		DestroyObjectClickControl (m_SpoidObj);
		DestroyObjectClickControl (m_DistilledWaterBeakerObj);
		DestroyObjectClickControl (m_BlankBeakerObj);

		DestroyInstantImageBlinkControl (m_VolumeSetPanelMarkTagetObj);

		TestUsePipetMouseOverControl (false);

		m_DistilledWaterSpoidEmitterObj.SetActive (false);
		m_VolumeSetPanelMarkTagetObj.SetActive (false);
		// Resets to a value other than the "6" that OnSpoidValueUpdate waits for, so the next run
		// does not complete the volume step at once.
		m_VolumeValueInputField.text = "5";
		 
		LiquidVolumeFX.LiquidVolume liquidVolume = m_SpoidObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
		if (liquidVolume) {
			liquidVolume.level = 0f; 
		}

		liquidVolume = m_BlankBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
		if (liquidVolume) {
			liquidVolume.level = 0f; 
		}

		m_SpoidObj.SetActive (false);
		m_DistilledWaterBeakerObj.SetActive (false);
		m_BlankBeakerObj.SetActive (false);
		m_VolumeSetPanelObj.SetActive (false);
		m_WiperObj.SetActive (false);

		// Restores positions and angles after deactivation, leaving the objects ready for the next
		// PrepareSubstage.
		foreach (ObjectOriginTransform origin in m_OriginTransformList) {
			origin.Object.transform.position = origin.Position;
			origin.Object.transform.eulerAngles = origin.EulerAngle;
		}

		m_WarningMessageOKButton.onClick.RemoveAllListeners ();
		SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets ();
	}


	/// <summary>
	/// Each step method sets m_State, highlights a target and, where a click is needed, adds a
	/// click component; it does not wait for the user.
	/// </summary>
	public void SelectSpoid() {
		m_State = UseSpoid.Select_Spoid;
		HighlightObj (m_SpoidObj, true);
		AddObjectClickControl (m_SpoidObj);
	}
	
	public void MoveToDistilledWaterBeaker() {
		m_State = UseSpoid.Move_To_DistilledWater_Beaker;
		HighlightObj (m_DistilledWaterBeakerObj, true);
		AddObjectClickControl (m_DistilledWaterBeakerObj);
	}

	public void SettingVolumeValue() {
		m_State = UseSpoid.Setting_Volume_Value;
		m_VolumeSetPanelObj.SetActive (true);

		BlinkSetVolumePanel ();
	}

	/// <summary>
	/// Only highlights; progress for this step comes from OnLongPressEvent and the spoid fill
	/// animation.
	/// </summary>
	public void SpoidFirstPress() {
		m_State = UseSpoid.Spoid_First_Press;
		HighlightObj (m_SpoidObj, true);
	}

	/// <summary>
	/// Uses the _SelectSpoid sub-state: the user must click the spoid first, and OnClickEvent then
	/// switches to Move_To_Blank_Beaker and enables clicks on the blank beaker.
	/// </summary>
	public void MoveToBlankBeaker() {
		m_State = UseSpoid.Move_To_Blank_Beaker_SelectSpoid;
		HighlightObj (m_SpoidObj, true);
	}

	public void SpoidSecondPress() {
		m_State = UseSpoid.Spoid_Second_Press;
		HighlightObj (m_SpoidObj, true);
	}

	public void SetCallback(UnityAction doneAction) {
		m_DoneAction = doneAction;
	}

	/// <summary>
	/// Two-click pattern: clicking the spoid selects it, and clicking a beaker afterwards sends the
	/// selected spoid there. Clicking the selected spoid again deselects it.
	/// </summary>
	public void OnClickEvent(GameObject obj) {
		Debug.Log (" ### OnClickEvent() obj.name = " + obj.name);

		if (m_Moving)
			return;

		switch (obj.name) {
		case "DistilledWater_Spoid":
			if (m_FirstSelectObject != null) {
				if (m_FirstSelectObject == obj) {
					SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus ();
					HighlightObj (m_FirstSelectObject, false, null);
					m_FirstSelectObject = null;
					return;
				}
			} else {
				// Trace after the first release: the flag is set, so a spoid click only clears it,
				// although the state switch below still runs. Move_To_Blank_Beaker_SelectSpoid
				// becomes Move_To_Blank_Beaker, but nothing is selected, so a blank-beaker click
				// does nothing until the spoid is clicked once more.
				if (m_SpoidNoSelected) {
					m_SpoidNoSelected = false;
				} else {
					m_FirstSelectObject = obj;
					HighlightObj (obj, true, null);
				}

				// Runs whenever nothing was selected before this click, whether or not the click
				// selected the spoid.
				switch (m_State) {
				case UseSpoid.Select_Spoid:
					MoveToDistilledWaterBeaker ();
					break;

				case UseSpoid.Move_To_Blank_Beaker_SelectSpoid:
					m_State = UseSpoid.Move_To_Blank_Beaker;
					HighlightObj (m_BlankBeakerObj, true);
					AddObjectClickControl (m_BlankBeakerObj);
					break;
				}
			}
			break;

		// Acts only when a spoid is already selected. It records the spoid as the beaker's user,
		// starts the move and parks the hidden wiper at the spoid's Wiper_Position.
		case "DistilledWaterBeaker":
			if (m_FirstSelectObject != null) {
				if (m_FirstSelectObject.name.Contains ("Spoid")) {
					m_LastSelectObject = obj;
					UseSpoidName = m_FirstSelectObject.name;
					SpoidCurrentStayObject = obj;
						
					MoveSpoidToBeaker (m_FirstSelectObject, m_LastSelectObject, m_SpoidToBeakerSpline, MoveSpoidToBeakerCompleted);

					GameObject posObj = m_SpoidObj.transform.Find ("Wiper_Position").gameObject;
					m_WiperObj.transform.position = posObj.transform.position;
					m_WiperObj.SetActive (false);

					SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus ();

					HighlightObj (m_FirstSelectObject, false, null);
					HighlightObj (obj, false, null);
				}
			}
			break;

		// Same as the distilled-water case, except that the volume panel is hidden before the
		// move.
		case "BlankBeaker":
			if (m_FirstSelectObject != null) {
				if (m_FirstSelectObject.name.Contains ("Spoid")) {
					m_LastSelectObject = obj;
					UseSpoidName = m_FirstSelectObject.name;
					SpoidCurrentStayObject = obj;
						
					m_VolumeSetPanelObj.SetActive (false);

					MoveSpoidToBeaker (m_FirstSelectObject, m_LastSelectObject, m_SpoidToBeakerSpline, MoveSpoidToBeakerCompleted);

					SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus ();

					HighlightObj (m_FirstSelectObject, false, null);
					HighlightObj (obj, false, null);
				}
			}
			break;
		}
	}

	/// <summary>
	/// True is handled as a press and false as a release. Only the press-step states and Finish get
	/// past the first switch.
	/// </summary>
	public void OnLongPressEvent(GameObject obj, bool longPressed) {
		switch (m_State) {
		case UseSpoid.Spoid_First_Press:
		case UseSpoid.Spoid_Second_Press:
		case UseSpoid.Finish:
			break;
		default:
			return;
		}
			
		// Full trace: a press in the distilled beaker moves None to First_Press; its release moves
		// to First_Release and fills the spoid 0 to 0.3. A press in the blank beaker moves to
		// Second_Press and dispenses; its release returns to None and sends the spoid home.
		switch (obj.name) {
		case "DistilledWater_Spoid":
			if (UseSpoidName != string.Empty) {
				if (longPressed) {
					if (SpoidCurrentStayObject != null) {
						switch (m_SpoidState) {
						case Spoid_State.None:
							switch (SpoidCurrentStayObject.name) {
							case "DistilledWaterBeaker":
								UpdateSpoidState ();
								break;
							}
							break;

						case Spoid_State.First_Release:
							switch (SpoidCurrentStayObject.name) {
							case "BlankBeaker":
								UpdateSpoidState ();

								// flow is only assigned for the spoid name that the outer case
								// already matched.
								LiquidFlow flow = null;
								switch (obj.name) {
								case "DistilledWater_Spoid":
									m_DistilledWaterSpoidEmitterObj.SetActive (true);
									flow = m_DistilledWaterSpoidEmitterObj.GetComponentInChildren<LiquidFlow> ();
									break;
								}
								flow.Init (m_SpoidObiStartLifeSpanTime, m_SpoidObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
								flow.Show ();

								// Both coroutines run in parallel over the same 1 s: the spoid
								// empties from 0.3 to 0 while the beaker rises. SpoidObiComplete
								// hides the emitter once the spoid is empty.
								StartCoroutine (AnimateSpoidLiquidVolume (obj, FILL_SPOID_FULLLEVEL, 0, m_SpoidLiquidVolumeTime, true, AnimateSpoidLiquidVolumeCompleted, SpoidObiComplete));
								StartCoroutine (AnimateBeakerLiquidVolume (SpoidCurrentStayObject, obj, 0, FILL_BEAKER_FULLLEVEL, m_SpoidLiquidVolumeTime, true, AnimateBeakerLiquidVolumeCompleted));
								break;
							}
							break;
						}
					}
				} else {
					if (SpoidCurrentStayObject != null) {
						switch (m_SpoidState) {
						case Spoid_State.First_Press:
							switch (SpoidCurrentStayObject.name) {
							case "DistilledWaterBeaker":
								m_SpoidNoSelected = true;
								UpdateSpoidState ();
								StartCoroutine (AnimateSpoidLiquidVolume (obj, 0, FILL_SPOID_FULLLEVEL, m_SpoidLiquidVolumeTime, true, AnimateSpoidLiquidVolumeCompleted));

								// Labels the spoid's UseSolution child with the beaker's name.
								SetUseSolutionName (obj, SpoidCurrentStayObject);

								// Text that is not a number is read as 0. The result is only used
								// to build a local SolutionInfo.
								float volume;
								float.TryParse (m_VolumeValueInputField.text, out volume);
								// m_CurrentEnterObject here is the beaker that SetEnterObjectName
								// labelled when the spoid arrived.
								SolutionInfo originSolutionInfo = new SolutionInfo (m_CurrentEnterObject.name, volume);

								break;
							}
							break;

						case Spoid_State.Second_Press:
							switch (SpoidCurrentStayObject.name) {
							case "BlankBeaker":
								UpdateSpoidState ();

								// UpdateSpoidState has just set m_SpoidState to None, so the
								// nested None check under Finish always passes at this point.
								switch (m_State) {
								case UseSpoid.Spoid_Second_Press:
									MoveSpoidToTable (m_SpoidObj, m_SpoidOriginPosition, m_defaultSpline, MoveSpoidToTableCompleted);
									HighlightObj (m_SpoidObj, false, null);
									break;

								case UseSpoid.Finish:
									switch (m_SpoidState) {
									case Spoid_State.None:
										MoveSpoidToTable (m_SpoidObj, m_SpoidOriginPosition, m_defaultSpline, MoveSpoidToTableCompleted);
										HighlightObj (m_SpoidObj, false, null);
										break;
									}
									break;
								}
								break;
							}
							break;
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Moves the currently selected object to a clicked table slot. It does nothing when no object
	/// is selected.
	/// </summary>
	public void OnMovePositionClickEvent(GameObject target) {
		if (m_FirstSelectObject == null)
			return;

		string name = m_FirstSelectObject.name;

		SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus ();
		HighlightObj (m_FirstSelectObject, false, null);

		m_CurrentTargetObj = target;
		MoveObjectToTarget (m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
	}

	/// <summary>
	/// Completes the volume step only in Setting_Volume_Value and only on the exact text "6"; text
	/// such as "6.0" or " 6" does not match.
	/// </summary>
	public void OnSpoidValueUpdate() {
		switch (m_State) {
		case UseSpoid.Setting_Volume_Value:
			if (m_VolumeValueInputField.text == "6") {
				m_VolumeSetPanelMarkTagetObj.SetActive (false);
				CompleteAction ();
			}
			break;
		}
	}

	/// <summary>
	/// Tweened highlight: enable turns on both the highlighter and its tween. Objects without a
	/// Highlighter are skipped.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable) {
		Highlighter hl = obj.GetComponent<Highlighter> ();
		if (hl != null) {
			hl.enabled = (enable) ? true : false;
			hl.tween = (enable) ? true : false;
		}
	}

	/// <summary>
	/// Steady highlight when enabled; expects obj to carry a Highlighter.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback) {
		Highlighter hl = obj.GetComponent<Highlighter> ();
		hl.enabled = enable;
		hl.tween = !enable;
		hl.constant = enable;
	}

	/// <summary>
	/// Adds the component only if it is missing, so repeated step calls do not stack duplicates;
	/// the Destroy helpers below remove it.
	/// </summary>
	private void AddObjectClickControl(GameObject obj) {
		if (obj == null)
			return;

		ToolObjectClickControl ctrl = obj.GetComponent<ToolObjectClickControl> ();
		if (ctrl == null) {
			obj.AddComponent<ToolObjectClickControl> ();
		}
	}

	private void DestroyObjectClickControl(GameObject obj) {
		if (obj == null)
			return;

		ToolObjectClickControl ctrl = obj.GetComponent<ToolObjectClickControl> ();
		if (ctrl != null) {
			Destroy (ctrl);
		}
	}

	private void AddObjectMouseOverControl(GameObject obj) {
		if (obj == null)
			return;

		ObjectMouseOverManager ctrl = obj.GetComponent<ObjectMouseOverManager> ();
		if (ctrl == null) {
			ctrl = obj.AddComponent<ObjectMouseOverManager> ();
		}
	}

	private void DestroyObjectMouseOverControl(GameObject obj) {
		if (obj == null)
			return;

		ObjectMouseOverManager ctrl = obj.GetComponent<ObjectMouseOverManager> ();
		if (ctrl) {
			Destroy (ctrl);
		}
	}

	private void AddInstantImageBlinkControl(GameObject obj) {
		if (obj == null)
			return;

		InstantImageBlink instant = obj.GetComponent<InstantImageBlink> ();
		if (instant == null) {
			obj.AddComponent<InstantImageBlink> ();
		}
	}

	private void DestroyInstantImageBlinkControl(GameObject obj) {
		if (obj == null)
			return;

		InstantImageBlink instant = obj.GetComponent<InstantImageBlink> ();
		if (instant != null) {
			Destroy (instant);
		}
	}

	private void OnClickWarningPopupCloseButton() {
		m_WarningMessageBoxObj.SetActive (false);
	}

	private void BlinkSetVolumePanel() {
		m_VolumeSetPanelMarkTagetObj.SetActive (true);
		AddInstantImageBlinkControl (m_VolumeSetPanelMarkTagetObj);
	}

	/// <summary>
	/// Returns the name of the first child of "EnterObject", or an empty string when the object has
	/// no such child.
	/// </summary>
	private string GetEnterObjectName(GameObject obj) {
		Transform tf = obj.transform.Find ("EnterObject");
		if (tf == null) {
			return string.Empty;
		}

		GameObject enterObj = tf.gameObject.transform.GetChild (0).gameObject;
		return enterObj.name;
	}

	/// <summary>
	/// Marks which tool sits in a beaker by renaming the first child of its "EnterObject" to the
	/// tool's name. The previously marked beaker is reset to "None" first, even when it is the same
	/// beaker.
	/// </summary>
	private void SetEnterObjectName(GameObject obj, GameObject enterObj) {
		Transform tf = obj.transform.Find ("EnterObject");
		if (tf == null) {
			return;
		}

		if (m_CurrentEnterObject != null) {
			GameObject currentEnterObj = m_CurrentEnterObject.transform.Find ("EnterObject").gameObject;
			currentEnterObj.transform.GetChild (0).gameObject.name = "None";
			m_CurrentEnterObject = null;
		} 

		GameObject toLabObj = tf.gameObject.transform.GetChild (0).gameObject;
		toLabObj.name = enterObj.name;
		m_CurrentEnterObject = obj;
	}

	private void SetEnterObjectDefault() {
		if (m_CurrentEnterObject == null)
			return;
		
		GameObject currentEnterObj = m_CurrentEnterObject.transform.Find ("EnterObject").gameObject;
		currentEnterObj.transform.GetChild (0).gameObject.name = "None";
		m_CurrentEnterObject = null;
	}

	/// <summary>
	/// Advances the press cycle one step; from Second_Press it wraps to None.
	/// </summary>
	private void UpdateSpoidState() {
		switch (m_SpoidState) {
		case Spoid_State.None:
			m_SpoidState = Spoid_State.First_Press;
			break;

		case Spoid_State.First_Press:
			m_SpoidState = Spoid_State.First_Release;
			break;

		case Spoid_State.First_Release:
			m_SpoidState = Spoid_State.Second_Press;
			break;

		case Spoid_State.Second_Press:
			m_SpoidState = Spoid_State.None;
			break;
		}
	}

	private void SetUseSolutionName(GameObject spoidObj, GameObject solutionObj) {
		Transform useSolutionObj = spoidObj.transform.Find("UseSolution") ;
		if (useSolutionObj == null) {
			return;
		}
		GameObject toLabObj = useSolutionObj.GetChild (0).gameObject;
		toLabObj.name = solutionObj.name;
	}

	/// <summary>
	/// Uses Invoke with the method name as a string, so renaming DelayedAction would stop this call
	/// from reaching it.
	/// </summary>
	private void CompleteAction() {
		Invoke ("DelayedAction", 0f);
	}

	/// <summary>
	/// Closes the story message box and then fires and clears the step callback; it does nothing
	/// when no callback is stored.
	/// </summary>
	private void DelayedAction() {
		if (m_DoneAction != null) {
			MessageBoxController<GMessageBoxStory>.G.CloseMessage ();

			m_DoneAction ();
			m_DoneAction = null;
		}
	}

	/// <summary>
	/// The spline is shared, so its StartAnchor and EndAnchor are overwritten for each move. The
	/// end point comes from ObjectLocationControl.posList at the slot index of m_CurrentTargetObj,
	/// and the tween runs 0 to 1 over 1.5 s with ease-in-out before calling callback.
	/// </summary>
	private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback) {
		m_Moving = true;

		SplineAnchor[] anchorList = spline.gameObject.GetComponentsInChildren<SplineAnchor> ();
		foreach (SplineAnchor obj1 in anchorList) {
			if (obj1.name == "StartAnchor") {
				obj1.gameObject.transform.position = obj.transform.position;
			}

			if (obj1.name == "EndAnchor") {
				int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex (m_CurrentTargetObj.name);
				obj1.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
			}
		}
		Tween.Spline (spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// The end point and rotation come from the target's "SpoidPosition" child. The rotation starts
	/// as the spoid's own angles and is replaced by that child's local angles, which RotateObj then
	/// applies as a world rotation.
	/// </summary>
	private void MoveSpoidToBeaker(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback) {
		m_Moving = true;

		Vector3 rotationValue = obj.transform.eulerAngles;

		SplineAnchor[] anchorList = spline.gameObject.GetComponentsInChildren<SplineAnchor> ();
		foreach (SplineAnchor obj1 in anchorList) {
			if (obj1.name == "StartAnchor") {
				obj1.gameObject.transform.position = obj.transform.position;
			}

			if (obj1.name == "EndAnchor") {
				GameObject posObj = target.transform.Find ("SpoidPosition").gameObject;
				if (posObj) {
					obj1.gameObject.transform.position = posObj.transform.position;
					rotationValue = posObj.transform.localEulerAngles;
				}
			}
		}
		Tween.Spline (spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		StartCoroutine( RotateObj (obj.transform, rotationValue, null, m_SpoidRotateDelayTime));
	}

	/// <summary>
	/// Same spline setup, ending at the saved origin and turning to m_SpoidTableRotate after the
	/// 0.5 s delay.
	/// </summary>
	private void MoveSpoidToTable(GameObject obj, Vector3 position, Spline spline, System.Action<GameObject> callback) {
		m_Moving = true;

		SplineAnchor[] anchorList = spline.gameObject.GetComponentsInChildren<SplineAnchor> ();
		foreach (SplineAnchor obj1 in anchorList) {
			if (obj1.name == "StartAnchor") {
				obj1.gameObject.transform.position = obj.transform.position;
			}

			if (obj1.name == "EndAnchor") {
				obj1.gameObject.transform.position = position;
			}
		}
		Tween.Spline (spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		StartCoroutine (RotateObj (obj.transform, m_SpoidTableRotate, null, m_SpoidRotateDelayTime));
	}

	/// <summary>
	/// If the moved object already held a slot, that entry in ObjectLocationControl.objects is
	/// emptied first; then the new slot records the selected object's name.
	/// </summary>
	private void MoveToMovePositionCompleted(GameObject target) {
		m_Moving = false;

		if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex (target.name) >= 0) {
			SingleSceneObject<ObjectLocationControl>.G.objects [SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex (target.name)] = string.Empty;
		}
		int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex (m_CurrentTargetObj.name);
		SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex (index, m_FirstSelectObject.name);

		m_FirstSelectObject = null;
	}

	/// <summary>
	/// Only the first-press fill finishes its step here; the second-press step finishes when the
	/// return move completes.
	/// </summary>
	private void AnimateSpoidLiquidVolumeCompleted(GameObject obj) {
		switch (m_State) {
		case UseSpoid.Spoid_First_Press:
			CompleteAction();
			break;
		}
	}

	private void AnimateBeakerLiquidVolumeCompleted(GameObject obj) {
	}

	private void SpoidObiComplete(GameObject target) {
		switch (target.name) {
		case "DistilledWater_Spoid":
			m_DistilledWaterSpoidEmitterObj.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// On arrival the beaker is labelled with the spoid's name, and the step completes only for the
	/// two move states. In Finish, returning the spoid to the distilled beaker shows the volume
	/// panel again. The selection is cleared in every case.
	/// </summary>
	private void MoveSpoidToBeakerCompleted(GameObject obj) {
		if (m_Finishing)
			return;
		
		m_Moving = false;
		SetEnterObjectName (m_LastSelectObject, m_FirstSelectObject);

		switch (m_State) {
		case UseSpoid.Move_To_DistilledWater_Beaker:
			CompleteAction ();
			break;

		case UseSpoid.Move_To_Blank_Beaker:
			CompleteAction ();
			m_VolumeSetPanelObj.SetActive (false);
			break;

		case UseSpoid.Finish:
			if (m_LastSelectObject.name == "DistilledWaterBeaker") {
				m_VolumeSetPanelObj.SetActive (true);
			}
			break;
		}

		m_FirstSelectObject = null;
		m_LastSelectObject = null;
	}

	/// <summary>
	/// Clears the beaker label and the selection. Returning after the second press switches to
	/// Finish, shows the wiper at the spoid's Wiper_Position, enables mouse-over on the three props
	/// and completes the step; later returns in Finish only reposition the wiper.
	/// </summary>
	private void MoveSpoidToTableCompleted(GameObject obj) {
		if (m_Finishing)
			return;
		
		GameObject posObj = null;

		m_Moving = false;
		SetEnterObjectDefault ();

		m_FirstSelectObject = null;
		m_LastSelectObject = null;

		switch (m_State) {
		case UseSpoid.Move_To_Blank_Beaker:
			CompleteAction ();
			break;

		case UseSpoid.Spoid_Second_Press:
			m_State = UseSpoid.Finish;
			posObj = m_SpoidObj.transform.Find ("Wiper_Position").gameObject;
			m_WiperObj.transform.position = posObj.transform.position;
			m_WiperObj.SetActive (true);
			TestUsePipetMouseOverControl (true);
			CompleteAction ();
			break;

		case UseSpoid.Finish:
			posObj = m_SpoidObj.transform.Find ("Wiper_Position").gameObject;
			m_WiperObj.transform.position = posObj.transform.position;
			m_WiperObj.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Adds or removes the mouse-over component on the spoid and both beakers together.
	/// </summary>
	private void TestUsePipetMouseOverControl(bool add) {
		if (add) {
			AddObjectMouseOverControl (m_SpoidObj);
			AddObjectMouseOverControl (m_DistilledWaterBeakerObj);
			AddObjectMouseOverControl (m_BlankBeakerObj);
		} else {
			DestroyObjectMouseOverControl (m_SpoidObj);
			DestroyObjectMouseOverControl (m_DistilledWaterBeakerObj);
			DestroyObjectMouseOverControl (m_BlankBeakerObj);
		}
	}

	// Spoid
	IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback) {
		// Each frame lerps from the current rotation toward the target with a growing t, so the
		// remaining angle shrinks faster than a linear turn; once t reaches 1, the rotation lands
		// on endPos.
		float elapsedTime = 0;
		while (elapsedTime <= MAX_ROTATION_TIME) {
			elapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp (obj.transform.rotation, Quaternion.Euler (endPos), elapsedTime / MAX_ROTATION_TIME);
			yield return null;
		}

		if (callback != null)
			callback (obj);
	}

	// Spoid
	IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime = 0) {
		float elapsedTime = 0;
		// The run time is shortened by the delay so the turn ends with the move: delay 0.5 gives
		// 1.5 - 0.5 = 1.0 s, and delay 2 gives 2 - 1.5 = 0.5 s.
		float clacTotalTime = MAX_ROTATION_TIME;

		if (delayTime != 0) {
			yield return new WaitForSeconds (delayTime);
		}

		if (delayTime > MAX_ROTATION_TIME) {
			clacTotalTime = delayTime - MAX_ROTATION_TIME;
		} else {
			clacTotalTime = MAX_ROTATION_TIME - delayTime;
		}

		// t is still divided by the full 1.5 s, so with delay 0.5 the loop stops at t of about
		// 0.67; the repeated lerping from the current rotation has usually closed most of the gap
		// by then.
		while (elapsedTime <= clacTotalTime) {
			elapsedTime += Time.deltaTime;
			source.rotation = Quaternion.Lerp (source.rotation, Quaternion.Euler (endPos), elapsedTime / MAX_ROTATION_TIME);
			yield return null;
		}

		if (callback != null)
			callback (source.gameObject);
	}

	/// <summary>
	/// Lerps the level, or turbulence2 when islevel is false, from startValue to endValue over
	/// totalTime. On the last frame t can exceed 1, but Mathf.Lerp clamps, so the value ends
	/// exactly at endValue. callback runs before obiCallback.
	/// </summary>
	IEnumerator AnimateSpoidLiquidVolume(GameObject obj, float startValue, float endValue, float totalTime, bool islevel, System.Action<GameObject> callback, System.Action<GameObject> obiCallback = null) {
		LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

		float elapsedTime = 0;
		while (elapsedTime <= totalTime) {
			elapsedTime += Time.deltaTime;
			float value = Mathf.Lerp (startValue, endValue, elapsedTime/totalTime);

			if (islevel) {
				liquidVolume.level = value;
			} else {
				liquidVolume.turbulence2 = value;
			}
			yield return null;
		}

		if (callback != null)
			callback (obj);

		if (obiCallback != null)
			obiCallback (obj);
	}

	IEnumerator AnimateBeakerLiquidVolume(GameObject beakerObj, GameObject spoidObj, float startValue, float endValue, float totalTime, bool islevel, System.Action<GameObject> callback) {
		LiquidVolumeFX.LiquidVolume liquidVolume = beakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

		float elapsedTime = 0;
		// The rise is added to the starting level: an empty beaker goes 0 to 0.11, and a beaker
		// already at 0.11 goes to 0.122.
		float originLevel = liquidVolume.level;
		if (originLevel == 0) {
			endValue = FIRST_FILL_BEAKER_LEVEL;
		} else {
			endValue = OTHER_FILL_BEAKER_LEVEL;
		}

		while (elapsedTime <= totalTime) {
			elapsedTime += Time.deltaTime;
			float value = Mathf.Lerp (startValue, endValue, elapsedTime/totalTime);

			if (islevel) {
				liquidVolume.level = originLevel + value;
			} else {
				liquidVolume.turbulence2 = value;
			}
			yield return null;
		}

		if (callback != null)
			callback (beakerObj);
	}
}
