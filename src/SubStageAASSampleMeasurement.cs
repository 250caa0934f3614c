/*
 * Runs a step-by-step AAS sample-measurement exercise in a Unity scene as a chain of states. Each
 * public step sets m_State and then highlights, tweens or animates an object; the matching
 * completion callback (click, animation string, tween, camera arrival, coroutine or UI button)
 * reads m_State to choose the next step. A blank flask and three sample flasks are visited in turn
 * through m_SelectFlaskState: the cap opens, the flask rides a spline to the instrument, the
 * learner confirms on the program panel, the liquid level drops and the flask goes back.
 * Program-window panels and their Moniter copies are switched together from m_ProgramState. When a
 * step hands control back, CompleteAction fires the one callback registered with SetCallback;
 * PrepareSubstage must run before any step, and FinalizeSubstage restores recorded transforms and
 * empties the panel lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LiquidVolumeFX;
using Pixelplacement;
using HighlightingSystem;

////////////////////////////////////////////////////////////////////////////

public partial class SubStageAASSampleMeasurement : MonoBehaviour
{
  	/// <summary>
  	/// World position of the selected flask, captured in MoveFlaskToAASInstrument before the flask
  	/// leaves the table. MoveToObject later moves the return spline's EndAnchor here, so each flask
  	/// lands back on its own spot. It is overwritten for every flask.
  	/// </summary>
  	private Vector3 m_FlaskOriginPosition;

  	#region INSPECTOR
	/// <summary>
	/// Valves and gauges are rotated relative to their current angles by GasControl, and
	/// FinalizeSubstage puts them back from the origin list.
	/// </summary>
	public GameObject m_AcetyleneGasValveObj;
	public GameObject m_AirGasValveObj;
	public GameObject m_AcetyleneGasGageObj;
	public GameObject m_AirGasGageObj;
	public GameObject m_LampDoorObj;
	public GameObject[] m_ZincLampObjs;
	/// <summary>
	/// The two glow materials get their _EmissionColor switched between white and black by
	/// AASFireLampControl, so the change shows on every renderer sharing them.
	/// </summary>
	public GameObject m_AASFireObj;
	public Material m_AASGlow;
	public Material m_GlowGlass;
	/// <summary>
	/// FireAnimation scrolls this material's _MainTex offset every frame while the lamp is on.
	/// </summary>
	public Material m_AASFire;

	/// <summary>
	/// Moniter objects copy the program-window panels below. MoniterProgramListControl keeps
	/// exactly one of the listed ones active.
	/// </summary>
	public GameObject m_MoniterHighlightObj;
	public GameObject m_MoniterScreenMainObj;
	public GameObject m_MoniterScreenDevelopObj;
	public GameObject m_MoniterAnalysisObj;
	public GameObject m_MoniterAnalysisBlankObj;
	public GameObject m_MoniterAnalysis01mgObj;
	public GameObject m_MoniterAnalysis05mgObj;
	public GameObject m_MoniterAnalysis1mgObj;
	public GameObject m_MoniterAnalysisCalibrationCurveObj;
	public GameObject m_MoniterSampleObj;
	public GameObject m_MoniterSampleBlankObj;
	public GameObject m_MoniterSampleFirstObj;
	public GameObject m_MoniterSampleSecondObj;
	public GameObject m_MoniterSampleThirdObj;
	public GameObject m_MoniterLabelsObj;
	public GameObject m_MoniterAnalysisResultObj;
	public GameObject m_MoniterConfirmObj;
	public Text m_MoniterConfirmMessageTxt;
	public Button m_MoniterScreenBtn;
	/// <summary>
	/// Parent layer of the program window. ProgramListControl hides the whole window by
	/// deactivating only this layer, leaving the child panels' own active flags as they are.
	/// </summary>
	public GameObject m_AASProgramLayerObj;
	public GameObject m_ProgramMainObj;
	public GameObject m_ProgramDevelopObj;
	public GameObject m_ProgramAnalysisDefaultObj;
	public Button m_ProgramAnalysisStartBtn;
	public GameObject m_ProgramAnalysisBlankObj;
	public GameObject m_ProgramAnalysis01mgObj;
	public GameObject m_ProgramAnalysis05mgObj;
	public GameObject m_ProgramAnalysis1mgObj;
	public GameObject m_ProgramAnalysisCalibrationCurveObj;
	public GameObject m_ProgramSampleObj;
	public Button m_ProgramAnalysisSampleStartBtn;
	public GameObject m_ProgramSampleBlankObj;
	public GameObject m_ProgramSampleFirstObj;
	public GameObject m_ProgramSampleSecondObj;
	public GameObject m_ProgramSampleThirdObj;
	public GameObject m_ProgramLabelsObj;
	public GameObject m_PorgramAnalysisResultObj;
	/// <summary>
	/// Shown while a confirmation is pending. A click on m_ProgramMinimizedBtn can end the
	/// START_MEASUREMENT and PREPARE_SAMPLE_MEASUREMENT steps early through OnClickMinimizedButton.
	/// </summary>
	public GameObject m_ProgramMinimizedObj;
	public Button m_ProgramMinimizedBtn;
	public GameObject m_ProgramConfirmObj;
	public Text m_ProgramConfirmMessageTxt;
	public Button m_ProgramConfirmOKBtn;
	public Button m_ProgramConfirmCancelBtn;

	/// <summary>
	/// Flask caps start as children of their flasks. Opening a cap reparents it to the flask's
	/// parent so it stays put while the flask moves, and FinalizeSubstage reparents it back.
	/// </summary>
	public GameObject m_AASDefaultBottleObj;
	public GameObject m_SampleBlankFlaskObj;
	public GameObject m_SampleFirstFlaskObj;
	public GameObject m_SampleSecondFlaskObj;
	public GameObject m_SampleThirdFlaskObj;
	public GameObject m_SampleBlankFlaskCapObj;
	public GameObject m_SampleFirstFlaskCapObj;
	public GameObject m_SampleSecondFlaskCapObj;
	public GameObject m_SampleThirdFlaskCapObj;


	/// <summary>
	/// PrepareSampleMeasurement fills these with the fixed text "0.4366m": the first field for the
	/// FIRST flask, and the other two for the SECOND flask.
	/// </summary>
	public InputField m_SFFMValueInputField;
	public InputField m_SSFMValueInputField;
	public InputField m_SSSMValueInputField;

	/// <summary>
	/// CompleteMeasurement fills all three with the same fixed text.
	/// </summary>
	public InputField m_STFMValueInputField;
	public InputField m_STSMValueInputField;
	public InputField m_STTMValueInputField;

	/// <summary>
	/// CalcSampleConcentration writes "0.4366m" into these and reads it back as the signal values.
	/// It then overwrites them with the computed results.
	/// </summary>
	public InputField m_SampleFirstMeasurementValueInputField;
	public InputField m_SampleSecondMeasurementValueInputField;
	public InputField m_SampleThirdMeasurementValueInputField;

	public Button m_ProgramLabelsBtn;

	/// <summary>
	/// The learner fills these in the order first weight, first volume, second weight and so on.
	/// InputSubmitCallBack lets a field pass unless its text is exactly "0.0".
	/// </summary>
	public InputField m_SampleFirstWeightValueInputField;
	public InputField m_SampleSecondWeightValueInputField;
	public InputField m_SampleThirdWeightValueInputField;
	public InputField m_SampleFirstVolumeValueInputField;
	public InputField m_SampleSecondVolumeValueInputField;
	public InputField m_SampleThirdVolumeValueInputField;
	
	/// <summary>
	/// Gets its click listener only when the input steps reach FINISH, and
	/// OnClickProgramAnalysisButtonControl removes it again.
	/// </summary>
	public Button m_ProgramAnalysisBtn;
	public GameObject m_AASMachinePowerButtonObj;
	public GameObject m_AASMachinePowerLampObj;

	/// <summary>
	/// Plays the line-down and line-up clips. CompletedAni reacts to the strings
	/// AASBottleLineDownComplete and AASBottleLineUpComplete to continue the step that started the
	/// clip.
	/// </summary>
	public Animation m_AASBottleLineAnimation;

	/// <summary>
	/// Used exactly as laid out in the scene: forward to carry the default bottle to the table, and
	/// in reverse to carry it back to the AAS instrument.
	/// </summary>
	public Spline m_AASDefaultBottleToTableSpline;
	/// <summary>
	/// The flask and cap splines are reused for every flask. MoveToObject moves their StartAnchor
	/// and EndAnchor children to the current cap or flask before each tween.
	/// </summary>
	public Spline m_OpenFlaskCapSpline;
	public Spline m_FlaskToAASInstrumentSpline;
	public Spline m_FlaskToTableSpline;
	public Spline m_CloseFlaskCapSpline;

	/// <summary>
	/// Shoot locations handed to the camera director. Reaching them resumes the chain in
	/// MoveCameraComplete.
	/// </summary>
	public GameObject m_MoveCameraSunStageCenter;
	public GameObject m_MoveCameraAASFlask;
	#endregion

  	#region PRIVATE MEMBERS
	/// <summary>
	/// One-shot completion callback. DelayedAction calls it and then clears it, so each SetCallback
	/// registration fires at most once.
	/// </summary>
	private UnityAction m_DoneAction;
	/// <summary>
	/// Never changed in the shown code. While true, CompleteHighLight adds the click component and
	/// collider that make the highlighted object clickable.
	/// </summary>
	private bool m_InteractionMode = true;
	/// <summary>
	/// World Euler angles for the power button. The on and off values differ only in the X tilt:
	/// -15 versus 15 degrees.
	/// </summary>
	private Vector3 m_PowerButtonOnRotate = new Vector3(-15f, -90f, 0f);
	private Vector3 m_PowerButtonOffRotate = new Vector3(15f, -90f, 0f);
	/// <summary>
	/// Loop condition of FireAnimation. Clearing it ends every running FireAnimation coroutine on
	/// its next frame.
	/// </summary>
	private bool m_FireAnimation;
	/// <summary>
	/// Set by the minimized button. The next ScheduleTimer to finish clears it and drops its
	/// callback instead of calling it, so a click and the 2-second timer cannot both complete the
	/// same step.
	/// </summary>
	private bool m_MinimizedButtonClicked;

	/// <summary>
	/// The object the current step waits on. OnClickEvent switches off its highlight no matter
	/// which object raised the click.
	/// </summary>
	private GameObject m_CurrentUseObject;
	private GameObject m_CurrentHighlightObject;

	/// <summary>
	/// Start transforms recorded by AddOriginTransformList and written back by FinalizeSubstage.
	/// </summary>
	private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
	/// <summary>
	/// Filled in PrepareSubstage and cleared in FinalizeSubstage. Both panel switchers iterate
	/// these lists to decide what is shown.
	/// </summary>
	private List<GameObject> m_ProgramObjectList = new List<GameObject>();
	private List<GameObject> m_MoniterProgramObjectList = new List<GameObject>();

	/// <summary>
	/// Duration in seconds of every spline tween and of the flask liquid animation.
	/// </summary>
	private const float MAX_TRANSITION_TIME = 1.5f;
	private const float MAX_LIQUID_VOLUME = 0.421f;
	/// <summary>
	/// The liquid level each flask is lowered to after its measurement.
	/// </summary>
	private const float MIN_LIQUID_VOLUME = 0.39f;

	/// <summary>
	/// Current step of the exercise. Every callback switches on this value, so a callback arriving
	/// in a state without a matching case does nothing.
	/// </summary>
	private SAMPLEMEASUREMENTSTATE m_State;
	/// <summary>
	/// Selects the panel that ProgramDisplayControl shows. AASProgramControl rewrites it whenever
	/// it switches panels.
	/// </summary>
	private PROGRAMSTATE m_ProgramState;
	/// <summary>
	/// The current field in the weight and volume input sequence.
	/// </summary>
	private INPUTFIELDSTATE m_InputState;
	/// <summary>
	/// Which flask the cycle is on. Only UpdateSelectFlaskState advances it.
	/// </summary>
	private SELECTFLASKSTATE m_SelectFlaskState;


	#endregion

	#region MonoBehaviour functions

	// Update is called once per frame
	void Update() {}
	/// <summary>
	/// Turning the lamp off here clears the fire loop flag and sets both emission colours to black,
	/// even if the component is disabled before FinalizeSubstage runs.
	/// </summary>
	void OnDisable() 
	{
		AASFireLampControl(false);
	}

	#endregion
	//--------------------------------------------------------------//	

	public void PrepareSubstage()
	{
		// Resetting all four states and the minimized flag lets a new run start from the blank
		// flask, because UpdateSelectFlaskState moves NONE to BLANK.
		m_State = SAMPLEMEASUREMENTSTATE.PREPARE_SUBSTAGE;
		m_ProgramState = PROGRAMSTATE.NONE;
		m_InputState = INPUTFIELDSTATE.NONE;
		m_SelectFlaskState = SELECTFLASKSTATE.NONE;
		m_MinimizedButtonClicked = false;

		// Origin transforms are captured before GasControl rotates the valves and gauges, so
		// FinalizeSubstage restores the angles they had before gas was turned on.
		AddOriginTransformList();
		AASFireLampControl(true);
		// GasControl rotates relative to the current angles. A second call with true, without a
		// restore in between, would turn them further.
		GasControl(true);
		AASPowerButtonControl(true);

		// These lists are appended to without being cleared here. FinalizeSubstage clears them, so
		// PrepareSubstage and FinalizeSubstage are expected to alternate, or every panel would be
		// listed twice.
		m_ProgramObjectList.Add(m_ProgramMainObj);
		m_ProgramObjectList.Add(m_ProgramDevelopObj);
		m_ProgramObjectList.Add(m_ProgramSampleObj);
		m_ProgramObjectList.Add(m_ProgramSampleBlankObj);
		m_ProgramObjectList.Add(m_ProgramSampleFirstObj);
		m_ProgramObjectList.Add(m_ProgramSampleSecondObj);
		m_ProgramObjectList.Add(m_ProgramSampleThirdObj);
		m_ProgramObjectList.Add(m_ProgramLabelsObj);
		m_ProgramObjectList.Add(m_PorgramAnalysisResultObj);

		m_MoniterProgramObjectList.Add(m_MoniterScreenMainObj);
		m_MoniterProgramObjectList.Add(m_MoniterScreenDevelopObj);
		m_MoniterProgramObjectList.Add(m_MoniterSampleObj);
		m_MoniterProgramObjectList.Add(m_MoniterSampleBlankObj);
		m_MoniterProgramObjectList.Add(m_MoniterSampleFirstObj);
		m_MoniterProgramObjectList.Add(m_MoniterSampleSecondObj);
		m_MoniterProgramObjectList.Add(m_MoniterSampleThirdObj);
		m_MoniterProgramObjectList.Add(m_MoniterLabelsObj);
		m_MoniterProgramObjectList.Add(m_MoniterAnalysisResultObj);

		// Only the minimized button is wired here. The other buttons get listeners in the step
		// that uses them.
		if(m_ProgramMinimizedBtn)
		{
			m_ProgramMinimizedBtn.onClick.AddListener(OnClickMinimizedButton);
		}
		
		// Must follow the list filling, since ProgramListInitialize hides only the objects that
		// are listed.
		ProgramListInitialize();
		// m_ProgramState is NONE here, so this goes through SHOW_MAIN_PANEL with show false. The
		// state becomes MAIN, the program layer is hidden and the Moniter shows its main screen.
		ProgramDisplayControl(false);
	}

	//--------------------------------------------------------------//	

	public void FinalizeSubstage()
	{
		// State is set first so that callbacks still pending from tweens or animations find no
		// matching case in their switches and start no further step.
		m_State = SAMPLEMEASUREMENTSTATE.FINALIZE_SUBSTAGE;
		m_ProgramState = PROGRAMSTATE.NONE;
		m_InputState = INPUTFIELDSTATE.NONE;
		m_SelectFlaskState = SELECTFLASKSTATE.NONE;
		m_MinimizedButtonClicked = false;

		// Plays the line-down clip; with m_State now FINALIZE_SUBSTAGE, CompletedAni ignores its
		// completion.
		AnimationAASBottleLinePlay("Down");
		m_MoniterScreenMainObj.SetActive(true);
		m_MoniterScreenDevelopObj.SetActive(false);

		// Stops timers, the liquid animation and FireAnimation. Tween.FinishAll then ends any
		// running spline tweens.
		StopAllCoroutines();
		Tween.FinishAll();
		HighlighterInteraction.TriggerAllOff();

		// Opened caps were reparented to the flask's parent, so they are put back under their
		// flasks before the recorded transforms are restored.
		m_SampleBlankFlaskCapObj.transform.parent = m_SampleBlankFlaskObj.transform;
		m_SampleFirstFlaskCapObj.transform.parent = m_SampleFirstFlaskObj.transform;
		m_SampleSecondFlaskCapObj.transform.parent = m_SampleSecondFlaskObj.transform;
		m_SampleThirdFlaskCapObj.transform.parent = m_SampleThirdFlaskObj.transform;

		AASFireLampControl(false);
		AASPowerButtonControl(false);
		// An empty message with show false hides both confirm panels and removes every listener
		// from the OK button.
		ProgramConfirmControl(string.Empty);
		// Hides the listed panels before the lists are cleared; after Clear the panel switchers
		// can no longer reach them.
		ProgramListInitialize();
		m_ProgramObjectList.Clear();
		m_MoniterProgramObjectList.Clear();
	
		if(m_ProgramMinimizedBtn)
		{
			m_ProgramMinimizedBtn.onClick.RemoveAllListeners();
		}

		// Restores world position and Euler angles for each recorded object. This also undoes the
		// valve and gauge rotations, since FinalizeSubstage does not call GasControl(false).
		foreach (ObjectOriginTransform objectOriginTransform in m_OriginTransformList)
		{ 
			objectOriginTransform.Object.transform.position = objectOriginTransform.Position;
			objectOriginTransform.Object.transform.eulerAngles = objectOriginTransform.EulerAngle;
		}
	}

	//--------------------------------------------------------------//	

	public void StartMeasurement()
	{
		// Entry step: shows the sample-analysis panel and waits for the start button.
		// MeasurementStartClickControl continues from the click.
		m_State = SAMPLEMEASUREMENTSTATE.START_MEASUREMENT;
		m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE;

		if(m_ProgramAnalysisSampleStartBtn)
		{
			// Each call adds another listener, and MeasurementStartClickControl removes all of
			// them on the first click.
			m_ProgramAnalysisSampleStartBtn.onClick.AddListener(() => {MeasurementStartClickControl();});
		}

		ProgramDisplayControl(true);
		
		// The blinking marker is the button's first child. MarkTargetBlinkControl reads a
		// MarkTargetBlink component from it.
		GameObject markObj = m_ProgramAnalysisSampleStartBtn.transform.GetChild(0).gameObject;
		MarkTargetBlinkControl(markObj,true);

		// Gives the start button the current UI selection so the learner's next action lands on
		// it.
		m_ProgramAnalysisSampleStartBtn.Select();
	}

	//--------------------------------------------------------------//	

	public void MoveDefaultBottleToTable()
	{
		// StartMeasurement leaves the program state at ANALYSIS_SAMPLE, so passing false hides the
		// program window. The highlight callback then makes the bottle clickable; OnClickEvent
		// plays the line-up clip, and CompletedAni moves the bottle.
		ProgramDisplayControl(false);
		m_State = SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE;
		m_CurrentUseObject = m_AASDefaultBottleObj;
		HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
	}
	
	//--------------------------------------------------------------//	

	public void OpenSampleFlaskCap()
	{
		// Runs once per flask. UpdateSelectFlaskState advances NONE→BLANK→FIRST→SECOND→THIRD, so
		// the first call targets the blank flask's cap. Later calls come from MoveToCompleted
		// after the previous flask's cap closes.
		m_State = SAMPLEMEASUREMENTSTATE.OPEN_SAMPLE_FLASK_CAP;
		UpdateSelectFlaskState();
		
		m_CurrentUseObject = GetSelectFlaskCap();
		HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
	}

	//--------------------------------------------------------------//	
	
	public void MoveFlaskToAASInstrument()
	{
		m_State = SAMPLEMEASUREMENTSTATE.MOVETO_SAMPLE_FLASK_TO_AAS;

		m_CurrentUseObject = GetSelectFlask();
		// Captured before the flask is tweened, because MoveToObject later uses it as the end
		// point of the return path.
		m_FlaskOriginPosition = m_CurrentUseObject.transform.position;
		HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
	}

	//--------------------------------------------------------------//	

	public void StartSampleBlankMeasurement()
	{
		m_State = SAMPLEMEASUREMENTSTATE.START_SAMPLEBLANK_MEASUREMENT;

		// Keeps the previous step's panel on screen while the confirmation is pending. BLANK shows
		// the sample start panel, FIRST the blank panel, SECOND the first-sample panel and THIRD
		// the second-sample panel; NONE leaves m_ProgramState unchanged.
		switch(m_SelectFlaskState)
		{
			case SELECTFLASKSTATE.BLANK:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE;	
				break;	
			case SELECTFLASKSTATE.FIRST:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_BLANK;	
				break;
			case SELECTFLASKSTATE.SECOND:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_FIRST;	
				break;
			case SELECTFLASKSTATE.THIRD:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_SECOND;	
				break;
		}
		
		ProgramDisplayControl(true);
		// The OK listener was added when the confirmation was shown. For the blank flask that was
		// MeasurementStartClickControl; for later flasks it was PrepareSampleMeasurement during
		// the previous flask. ConfirmOKButtonClickControl continues the flow.
		GameObject markObj = m_ProgramConfirmOKBtn.transform.GetChild(0).gameObject;
		MarkTargetBlinkControl(markObj,true);
		
		// Hides the minimized view so the full panel with its OK button is shown.
		m_ProgramMinimizedObj.SetActive(false);

		m_ProgramConfirmOKBtn.Select();
	}

	//--------------------------------------------------------------//	

	public void MoveCameraToAASFlask()
	{
		// MoveCameraComplete then lowers the selected flask's liquid and, when that is done, sends
		// the camera back to the centre.
		m_State = SAMPLEMEASUREMENTSTATE.MOVETO_CAMERA_TO_AAS_FLASK;
		MoveCamera(m_MoveCameraAASFlask);
	}

	//--------------------------------------------------------------//	

	public void MoveCameraToSubStageCenter()
	{
		// On arrival, MoveCameraComplete sends the third flask back to the table and every other
		// flask to PrepareSampleMeasurement.
		m_State = SAMPLEMEASUREMENTSTATE.MOVETO_CAMERA_TO_CENTER;
		MoveCamera(m_MoveCameraSunStageCenter);
	}

	//--------------------------------------------------------------//	

	public void PrepareSampleMeasurement()
	{
		GameObject markObj = null;
		m_State = SAMPLEMEASUREMENTSTATE.PREPARE_SAMPLE_MEASUREMENT;


		// Each flask case shows its own sample panel, raises the minimized view with a blinking
		// marker, shows the confirmation for the next solution and starts a 2-second timer. Either
		// the timer or a minimized-button click then calls CompleteAction. The THIRD case is
		// empty, because MoveCameraComplete routes the third flask past this method.
		switch(m_SelectFlaskState)
		{
			case SELECTFLASKSTATE.BLANK:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_BLANK;	
				ProgramDisplayControl(true);
				m_ProgramMinimizedObj.SetActive(true);
				markObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);
				ProgramConfirmControl("Present solution Sample 001",true);
				// ScheduleTimer only waits and then runs the callback, so no object is passed.
				StartCoroutine(ScheduleTimer(null, 2f, delegate() {ScheduleTimerComplete();}));
				break;	

			case SELECTFLASKSTATE.FIRST:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_FIRST;	
				ProgramDisplayControl(true);
				m_ProgramMinimizedObj.SetActive(true);
				markObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);
				ProgramConfirmControl("Present solution Sample 002",true);
				// Fixed display text; it is not computed from any measurement in the shown code.
				m_SFFMValueInputField.text = "0.4366m";
				StartCoroutine(ScheduleTimer(null, 2f, delegate() {ScheduleTimerComplete();}));
				break;

			case SELECTFLASKSTATE.SECOND:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_SECOND;	
				ProgramDisplayControl(true);
				m_ProgramMinimizedObj.SetActive(true);	
				markObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);
				ProgramConfirmControl("Present solution Sample 003",true);
				m_SSFMValueInputField.text = "0.4366m";
				m_SSSMValueInputField.text = "0.4366m";
				StartCoroutine(ScheduleTimer(null, 2f, delegate() {ScheduleTimerComplete();}));
				break;
			case SELECTFLASKSTATE.THIRD:

				break;
		}
	}

	//--------------------------------------------------------------//	

	public void MoveAASFlaskToTable()
	{
		// Reached from MoveCameraComplete for the third flask. After the flask is clicked, the
		// line-up clip plays, and CompletedAni moves the flask along the return spline to
		// m_FlaskOriginPosition.
		ProgramDisplayControl(false);
		m_State = SAMPLEMEASUREMENTSTATE.MOVETO_AAS_FLASK_TO_TABLE;
		m_CurrentUseObject = GetSelectFlask();
		HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
	}

	//--------------------------------------------------------------//	
	
	public void CloseSampleFlaskCap()
	{
		m_State = SAMPLEMEASUREMENTSTATE.CLOSE_SAMPLE_FLASK_CAP;
		// No click is waited for here; the cap tween starts at once. MoveToCompleted then opens
		// the next flask's cap or, after the third flask, moves the default bottle back.
		MoveToObject();
	}

	//--------------------------------------------------------------//	

	public void MoveDefaultBottleToAAS()
	{
		m_State = SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS;
		m_CurrentUseObject = m_AASDefaultBottleObj;
		// After the click, MoveToObject runs the bottle spline in reverse. The line-down clip then
		// plays, and CompletedAni calls CompleteMeasurement.
		HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
	}
	
	//--------------------------------------------------------------//	

	public void CompleteMeasurement()
	{
		m_State = SAMPLEMEASUREMENTSTATE.COMPLETE_MEASUREMENT;
		// Shows the third-sample panel with its three fields filled and the confirmation hidden.
		// Hiding it also removes the OK button's listeners, and CompleteAction then hands control
		// back.
		m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_THIRD;
		ProgramDisplayControl(true);
		m_STFMValueInputField.text = "0.4366m";
		m_STSMValueInputField.text = "0.4366m";
		m_STTMValueInputField.text = "0.4366m";
		ProgramConfirmControl("Present solution Sample 003", false);

		CompleteAction();
	}
		
	//--------------------------------------------------------------//	

	public void SelectLabelsTab()
	{
		m_State = SAMPLEMEASUREMENTSTATE.SELECT_LABELS_TAB;

		m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_THIRD;
		ProgramDisplayControl(true);

		// The click reaches OnClickProgramLabelButtonControl, which removes this listener and
		// moves on to InputSampleWeightVolume only while m_State is SELECT_LABELS_TAB.
		m_ProgramLabelsBtn.onClick.AddListener(() => {OnClickProgramLabelButtonControl();});
		GameObject markObj = m_ProgramLabelsBtn.transform.GetChild(0).gameObject;
		MarkTargetBlinkControl(markObj,true);
		
		m_ProgramLabelsBtn.Select();
	}

	//--------------------------------------------------------------//	

	public void InputSampleWeightVolume()
	{
		m_State = SAMPLEMEASUREMENTSTATE.INPUT_SAMPLE_WEIGHT_VOLUME;

		m_ProgramState = PROGRAMSTATE.LABELS_INPUT;
		ProgramDisplayControl(true);

		// Listeners go on all six fields, but the callbacks act only on the field named by
		// m_InputState, which starts at FIRST_WEIGHT.
		LabelsInputListenerControl(true);
		m_InputState = INPUTFIELDSTATE.FIRST_WEIGHT;
        LabelsInputFieldHighlightControl();

	}
	//--------------------------------------------------------------//	
	
	public void SelectAnalysisTab()
	{
		m_State = SAMPLEMEASUREMENTSTATE.SELECT_ANALYSIS_TAB;

		m_ProgramState = PROGRAMSTATE.ANALYSIS_RESULT;
		ProgramDisplayControl(true);

		// Results are written into the measurement fields before CompleteAction hands control
		// back.
		CalcSampleConcentration();
		
		CompleteAction();
	}

	//--------------------------------------------------------------//

	private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
	{
		// Every Highlighter under obj is switched together, so all child parts of a flask or
		// bottle light up as one.
		Highlighter[] highLights = obj.GetComponentsInChildren<Highlighter>();
		foreach (Highlighter h in highLights)
		{
			h.enabled = enable ? true : false;
			h.tween = enable ? true : false;
		}

		// m_CurrentHighlightObject tracks only the last object turned on, and any disable clears
		// it.
		if(enable)
		{
			m_CurrentHighlightObject = obj;
		}
		else
		{
			m_CurrentHighlightObject = null;
		}

		// The callback runs synchronously with the same object, so CompleteHighLight sees the
		// m_State the caller just set.
		if(callback != null)
		{
			callback(obj);
		}
	}
	
	//--------------------------------------------------------------//	

	private void CompleteHighLight(GameObject obj)
	{
		if(m_InteractionMode)
		{
			// Every listed state does the same thing: it adds a click component and an enabled
			// MeshCollider to the current object so it can be clicked. Other states get no
			// clickable object.
			switch(m_State)
			{
					case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:					
						AddSubStageObjectClickControl(m_CurrentUseObject);
						MeshColliderControl(m_CurrentUseObject, true);
						break;
					case SAMPLEMEASUREMENTSTATE.OPEN_SAMPLE_FLASK_CAP:	
						AddSubStageObjectClickControl(m_CurrentUseObject);
						MeshColliderControl(m_CurrentUseObject, true);
						break;
					case SAMPLEMEASUREMENTSTATE.MOVETO_SAMPLE_FLASK_TO_AAS:
						AddSubStageObjectClickControl(m_CurrentUseObject);
						MeshColliderControl(m_CurrentUseObject, true);
						break;
					case SAMPLEMEASUREMENTSTATE.MOVETO_AAS_FLASK_TO_TABLE:	
						AddSubStageObjectClickControl(m_CurrentUseObject);
						MeshColliderControl(m_CurrentUseObject, true);
						break;
					case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
						AddSubStageObjectClickControl(m_CurrentUseObject);
						MeshColliderControl(m_CurrentUseObject, true);
						break;
			}
		}
	}

	//--------------------------------------------------------------//	

	public void OnClickEvent(GameObject obj)
	{
		// The current-use object is unhighlighted whichever obj was passed in; obj itself is not
		// read.
		HighlightObj(m_CurrentUseObject,false,null);

		// The bottle-to-table and flask-to-table steps first play the line-up clip and move only
		// when CompletedAni reports it. The cap, flask-to-instrument and bottle-back steps start
		// their tween directly.
		switch(m_State)
		{
			case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
				AnimationAASBottleLinePlay("Up");
				break;
			case SAMPLEMEASUREMENTSTATE.OPEN_SAMPLE_FLASK_CAP:	
				MoveToObject();
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_SAMPLE_FLASK_TO_AAS:
				MoveToObject();
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_AAS_FLASK_TO_TABLE:
				AnimationAASBottleLinePlay("Up");
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
				MoveToObject();
				break;
		}
	}

	//--------------------------------------------------------------//	
	public void CompletedAni(string eventString)
	{
			// Line-down completion continues the flask-at-instrument and bottle-back steps.
			// Line-up completion starts the tween for the bottle-to-table and flask-to-table
			// steps. Other strings or states are ignored.
			switch(eventString)
			{
				case "AASBottleLineDownComplete":
				{
						switch(m_State)
						{
							case SAMPLEMEASUREMENTSTATE.MOVETO_SAMPLE_FLASK_TO_AAS:					
								StartSampleBlankMeasurement();
								break;
							case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:					
								CompleteMeasurement();
								break;
						}
						break;
				}
				case "AASBottleLineUpComplete":
				{
							switch(m_State)
							{
								case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:					
									MoveToObject();
									break;
								case SAMPLEMEASUREMENTSTATE.MOVETO_AAS_FLASK_TO_TABLE:					
									MoveToObject();
									break;
							}
						break;
				}
					
			}
	}

	//--------------------------------------------------------------//	

	public void SetCallback(UnityAction doneAction)
	{	
		// Replaces any callback not yet fired. The next DelayedAction consumes it.
		m_DoneAction = doneAction;
	}

	//--------------------------------------------------------------//	

	private void AddOriginTransformList()
	{
		// Each object is checked for null, so unset inspector fields are skipped. Every call
		// appends new entries to the list.
		if(m_AcetyleneGasValveObj)
		{		
			m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasValveObj,m_AcetyleneGasValveObj.transform.position,
																m_AcetyleneGasValveObj.transform.eulerAngles));
		}
		if(m_AirGasValveObj)
		{		
			m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasValveObj,m_AirGasValveObj.transform.position,
																m_AirGasValveObj.transform.eulerAngles));
		}

		if(m_AcetyleneGasGageObj)
		{	
			m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasGageObj,m_AcetyleneGasGageObj.transform.position,
																m_AcetyleneGasGageObj.transform.eulerAngles));
		}
		if(m_AirGasGageObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasGageObj,m_AirGasGageObj.transform.position,
                                               					m_AirGasGageObj.transform.eulerAngles));
		}

		if(m_AASDefaultBottleObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_AASDefaultBottleObj,m_AASDefaultBottleObj.transform.position,
                                               					m_AASDefaultBottleObj.transform.eulerAngles));
		}
		if(m_SampleBlankFlaskObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleBlankFlaskObj,m_SampleBlankFlaskObj.transform.position,
                                               					m_SampleBlankFlaskObj.transform.eulerAngles));		
		}
		if(m_SampleFirstFlaskObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleFirstFlaskObj,m_SampleFirstFlaskObj.transform.position,
                                               					m_SampleFirstFlaskObj.transform.eulerAngles));		
		}
		if(m_SampleSecondFlaskObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleSecondFlaskObj,m_SampleSecondFlaskObj.transform.position,
                                               					m_SampleSecondFlaskObj.transform.eulerAngles));		
		}	
		if(m_SampleThirdFlaskObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleThirdFlaskObj,m_SampleThirdFlaskObj.transform.position,
                                               					m_SampleThirdFlaskObj.transform.eulerAngles));		
		}
		if(m_SampleBlankFlaskCapObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleBlankFlaskCapObj,m_SampleBlankFlaskCapObj.transform.position,
                                               					m_SampleBlankFlaskCapObj.transform.eulerAngles));		
		}
		if(m_SampleFirstFlaskCapObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleFirstFlaskCapObj,m_SampleFirstFlaskCapObj.transform.position,
                                               					m_SampleFirstFlaskCapObj.transform.eulerAngles));		
		}
		if(m_SampleSecondFlaskCapObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleSecondFlaskCapObj,m_SampleSecondFlaskCapObj.transform.position,
                                               					m_SampleSecondFlaskCapObj.transform.eulerAngles));		
		}
		if(m_SampleThirdFlaskCapObj)
		{	
		    m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleThirdFlaskCapObj,m_SampleThirdFlaskCapObj.transform.position,
                                               					m_SampleThirdFlaskCapObj.transform.eulerAngles));		
		}
		
	}

	//--------------------------------------------------------------//	

	private void MoveCamera(GameObject obj)
	{
		// With a null target no move starts and MoveCameraComplete never runs, so the step chain
		// stops here.
		if(obj == null)
		{
			return;
		}
		SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
		// Now we give the command to start moving:
		SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
		SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
	}
	
	//--------------------------------------------------------------//	

	private void MoveCameraComplete()
	{
		// Continues the chain by m_State, since the director's completion callback carries no
		// other context.
		switch(m_State)
		{
			case SAMPLEMEASUREMENTSTATE.MOVETO_CAMERA_TO_AAS_FLASK:
				StartCoroutine(AnimateFlaskLiquidVolume(GetSelectFlask(), MAX_TRANSITION_TIME, delegate() {LiquidvolumeAnimationComplete();}));
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_CAMERA_TO_CENTER:
				// The third flask skips PrepareSampleMeasurement and goes straight back to the
				// table.
				if(m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
				{
					MoveAASFlaskToTable();
				}
				else
				{
					PrepareSampleMeasurement();
				}
				break;

		}
	}

	//--------------------------------------------------------------//	

	private void CompleteAction()
	{
		// Invoke with a zero delay runs DelayedAction outside the current call stack, so the
		// calling step finishes its own work first.
		Invoke("DelayedAction", 0f);
	}

	//--------------------------------------------------------------//	

	private void DelayedAction()
	{
		// Without a registered callback nothing happens, not even closing the message box.
		if (m_DoneAction != null)
		{
			// Now dismiss the message box:
			MessageBoxController<GMessageBoxStory>.G.CloseMessage();

			//Whatever is registered as the "done" action is now called...
			m_DoneAction();

			//... and we clean the event so it can be reassigned to a new listener or event
			m_DoneAction = null;
		}
	}

	//--------------------------------------------------------------//	

	private void UpdateSelectFlaskState()
	{
		// THIRD wraps back to NONE. Another call after that would leave no flask selected, and
		// GetSelectFlask would return null.
		switch(m_SelectFlaskState)
		{
			case SELECTFLASKSTATE.NONE:	
				m_SelectFlaskState = SELECTFLASKSTATE.BLANK;
				break;
			case SELECTFLASKSTATE.BLANK:
				m_SelectFlaskState = SELECTFLASKSTATE.FIRST;
				break;	
			case SELECTFLASKSTATE.FIRST:
				m_SelectFlaskState = SELECTFLASKSTATE.SECOND;
				break;
			case SELECTFLASKSTATE.SECOND:
				m_SelectFlaskState = SELECTFLASKSTATE.THIRD;
				break;	
			case SELECTFLASKSTATE.THIRD:
				m_SelectFlaskState = SELECTFLASKSTATE.NONE;
				break;								
		}
	}

	//--------------------------------------------------------------//	

	private GameObject GetSelectFlask()
	{
		// NONE maps to null, and callers use the result without a null check. They must therefore
		// run only after OpenSampleFlaskCap has selected a flask.
		switch(m_SelectFlaskState)
		{
			case SELECTFLASKSTATE.BLANK:
				return m_SampleBlankFlaskObj;	
			case SELECTFLASKSTATE.FIRST:
				return m_SampleFirstFlaskObj;	
			case SELECTFLASKSTATE.SECOND:
				return m_SampleSecondFlaskObj;	
			case SELECTFLASKSTATE.THIRD:
				return m_SampleThirdFlaskObj;	
		}	
		return null;			
	}

	//--------------------------------------------------------------//	

	private GameObject GetSelectFlaskCap()
	{
		// Same mapping as GetSelectFlask, but for the caps; NONE again gives null.
		switch(m_SelectFlaskState)
		{
			case SELECTFLASKSTATE.BLANK:
				return m_SampleBlankFlaskCapObj;	
			case SELECTFLASKSTATE.FIRST:
				return m_SampleFirstFlaskCapObj;	
			case SELECTFLASKSTATE.SECOND:
				return m_SampleSecondFlaskCapObj;	
			case SELECTFLASKSTATE.THIRD:
				return m_SampleThirdFlaskCapObj;	
		}	
		return null;			
	}
	//--------------------------------------------------------------//	

	private void MeshColliderControl(GameObject obj, bool enabled)  
	{
		
		if (obj == null)
		{
			return;
		}
		// A MeshCollider is added only when none exists, so repeated calls reuse the same
		// component and only toggle it.
		MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
		if(meshCollider == null)
		{
			meshCollider = obj.AddComponent<MeshCollider>();
		}
		meshCollider.enabled = enabled;
	}

	//--------------------------------------------------------------//	

	private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)  
	{

		if (obj == null)
		{
			return;
		}
		SubStageObjectClickControl subStageObjectClickControl = null;
		// Without a name, the component goes on obj itself. With a name, it goes on the first
		// child Highlighter whose GameObject has that name, and nothing is added if none matches.
		// An existing component is reused in both cases.
		if(selectObjectName == null)
		{
			subStageObjectClickControl = obj.GetComponent<SubStageObjectClickControl>();
			if(subStageObjectClickControl == null)
			{
				subStageObjectClickControl = obj.AddComponent<SubStageObjectClickControl>();
			}
		}
		else
		{
			Highlighter[] objHighlighter = obj.GetComponentsInChildren<Highlighter>();
			foreach(Highlighter h in objHighlighter)
			{				
				if(h.name == selectObjectName)
				{
					subStageObjectClickControl = h.gameObject.GetComponent<SubStageObjectClickControl>();
					if(subStageObjectClickControl == null)
					{
						subStageObjectClickControl = h.gameObject.AddComponent<SubStageObjectClickControl>();
					}
					break;
				}
			}
		}

	}

	//--------------------------------------------------------------//	

	private void DestroySubStageObjectClickControl(GameObject obj)  
	{
		
		if (obj == null)
		{
			return;
		}
		// Removes only a component on obj itself, not on its children.
		SubStageObjectClickControl subStageObjectClickControl = obj.GetComponent<SubStageObjectClickControl>();
		if(subStageObjectClickControl)
		{
			Destroy(subStageObjectClickControl);
		}
	}

	//--------------------------------------------------------------//	

	private void MoveToObject()
	{
		SplineAnchor[] anchors;
		// Spline anchors are found by the names StartAnchor and EndAnchor among the spline's
		// children. Anchors with any other name are left where they are.
		switch(m_State)
		{
			case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
				anchors = m_AASDefaultBottleToTableSpline.GetComponentsInChildren<SplineAnchor>();	
				TweenMoveTo(m_AASDefaultBottleToTableSpline, m_AASDefaultBottleObj.transform, delegate(GameObject target) {MoveToCompleted(target);});
				break;

			case SAMPLEMEASUREMENTSTATE.OPEN_SAMPLE_FLASK_CAP:
				
				anchors = m_OpenFlaskCapSpline.GetComponentsInChildren<SplineAnchor>();	
				foreach (SplineAnchor anchor in anchors)
				{
            		if(anchor.name == "StartAnchor")
					{
						// The path starts from where the cap currently sits, so the same spline
						// works for whichever flask is selected.
						anchor.gameObject.transform.position = GetSelectFlaskCap().transform.position;
					}
					if(anchor.name == "EndAnchor")
					{
						// The selected flask must have a child named OpenCapPosition; its position
						// becomes the end of the cap's path.
						GameObject obj = GetSelectFlask().transform.Find("OpenCapPosition").gameObject;
						if(obj)
						{
							anchor.gameObject.transform.position = obj.transform.position;
						}
					}
				}	
				TweenMoveTo(m_OpenFlaskCapSpline, GetSelectFlaskCap().transform, delegate(GameObject target) {MoveToCompleted(target);});
				break;

			case SAMPLEMEASUREMENTSTATE.MOVETO_SAMPLE_FLASK_TO_AAS:
				
				anchors = m_FlaskToAASInstrumentSpline.GetComponentsInChildren<SplineAnchor>();	
				foreach (SplineAnchor anchor in anchors)
				{
            		if(anchor.name == "StartAnchor")
					{
						// Only the start is moved. The end stays wherever the spline's EndAnchor
						// was placed in the scene, so every flask arrives at the same spot on the
						// instrument.
						anchor.gameObject.transform.position = GetSelectFlask().transform.position;
					}
				}	
				TweenMoveTo(m_FlaskToAASInstrumentSpline, GetSelectFlask().transform, delegate(GameObject target) {MoveToCompleted(target);});
				break;

			case SAMPLEMEASUREMENTSTATE.MOVETO_AAS_FLASK_TO_TABLE:
				
				anchors = m_FlaskToTableSpline.GetComponentsInChildren<SplineAnchor>();	
				foreach (SplineAnchor anchor in anchors)
				{
            		if(anchor.name == "StartAnchor")
					{
						anchor.gameObject.transform.position = GetSelectFlask().transform.position;
					}
					if(anchor.name == "EndAnchor")
					{
						// Ends at the position recorded before the flask left, returning it to its
						// own place on the table.
						anchor.gameObject.transform.position = m_FlaskOriginPosition;
					}
				}	
				TweenMoveTo(m_FlaskToTableSpline, GetSelectFlask().transform, delegate(GameObject target) {MoveToCompleted(target);});
				break;

			case SAMPLEMEASUREMENTSTATE.CLOSE_SAMPLE_FLASK_CAP:
				
				anchors = m_CloseFlaskCapSpline.GetComponentsInChildren<SplineAnchor>();	
				foreach (SplineAnchor anchor in anchors)
				{
            		if(anchor.name == "StartAnchor")
					{
						anchor.gameObject.transform.position = GetSelectFlaskCap().transform.position;
					}
					if(anchor.name == "EndAnchor")
					{
						// The flask's CloseCapPosition child gives the end point where the cap
						// goes back on.
						GameObject obj = GetSelectFlask().transform.Find("CloseCapPosition").gameObject;
						if(obj)
						{
							anchor.gameObject.transform.position = obj.transform.position;
						}
					}
				}	
				TweenMoveTo(m_CloseFlaskCapSpline, GetSelectFlaskCap().transform, delegate(GameObject target) {MoveToCompleted(target);});
				break;
				
			case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
				
				anchors = m_AASDefaultBottleToTableSpline.GetComponentsInChildren<SplineAnchor>();	
				// Reverse runs the bottle spline from its end to its start, taking the bottle back
				// along the path it came.
				TweenMoveTo(m_AASDefaultBottleToTableSpline, m_AASDefaultBottleObj.transform, delegate(GameObject target) {MoveToCompleted(target);}, true);
				break;
		}
	}

	//--------------------------------------------------------------//	
	
	private void TweenMoveTo(Spline spline, Transform source, Action<GameObject> callback, bool reverse = false)
	{
		// Both branches run one ease-in-out pass of MAX_TRANSITION_TIME seconds with no delay and
		// no looping; reverse only swaps the percentages from 0→1 to 1→0. MoveToCompleted, the
		// callback used here, ignores its argument and reads m_State.
		if(reverse)
    	{
			Tween.Spline(spline, source, 1, 0, false, MAX_TRANSITION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, 
						callback, true);
		}
		else
		{
			Tween.Spline(spline, source, 0, 1, false, MAX_TRANSITION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null,
						callback, true);
		}
	}
	
	//--------------------------------------------------------------//	

	private void MoveToCompleted(GameObject target)
	{
		switch(m_State)
		{
			case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:					
				OpenSampleFlaskCap();
				break;
			case SAMPLEMEASUREMENTSTATE.OPEN_SAMPLE_FLASK_CAP:	
				// The opened cap is moved out from under the flask so the next flask tween does
				// not carry it along.
				GetSelectFlaskCap().transform.parent = GetSelectFlask().transform.parent;
				MoveFlaskToAASInstrument();
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_SAMPLE_FLASK_TO_AAS:
				
				AnimationAASBottleLinePlay("Down");
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_AAS_FLASK_TO_TABLE:
				CloseSampleFlaskCap();
				break;
			case SAMPLEMEASUREMENTSTATE.CLOSE_SAMPLE_FLASK_CAP:	
				// After the third flask's cap closes, the bottle goes back to the instrument.
				// Otherwise the next flask's cap opens, which also advances the selected flask.
				if(m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
				{
					MoveDefaultBottleToAAS();
				}
				else
				{
					OpenSampleFlaskCap();
				}
				break;
			case SAMPLEMEASUREMENTSTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
				AnimationAASBottleLinePlay("Down");
				break;
		}		
	}

	//--------------------------------------------------------------//	

	private void AASFireLampControl(bool on)
	{
		// Each call with true starts another FireAnimation coroutine. A single call with false
		// stops all of them because they share m_FireAnimation.
		if(on)
		{	
			m_AASGlow.SetColor("_EmissionColor", Color.white);
			m_GlowGlass.SetColor("_EmissionColor", Color.white);
			m_AASFireObj.SetActive(true);

			m_FireAnimation = true;
			StartCoroutine(FireAnimation());
		}
		else
		{
			m_FireAnimation = false;
			m_AASGlow.SetColor("_EmissionColor", Color.black);
			m_GlowGlass.SetColor("_EmissionColor", Color.black);
			if(m_AASFireObj)
			{	
				m_AASFireObj.SetActive(false);	
			}
		}
	}

	//--------------------------------------------------------------//	

	private void GasControl(bool on)
	{
		Vector3 rotate;
		// Angles are computed from the current local angles, so on and off must alternate. Both
		// valves get the rotation derived from the acetylene valve, and both gauges the rotation
		// derived from the air gauge; Y and Z of the valves are set to fixed values.
		if(on)
		{	
			rotate = m_AcetyleneGasValveObj.transform.localEulerAngles;
			rotate = new Vector3(rotate.x + 180, -90, 90);
			m_AcetyleneGasValveObj.transform.localEulerAngles = rotate;
			m_AirGasValveObj.transform.localEulerAngles = rotate;

			rotate = m_AirGasGageObj.transform.localEulerAngles;
			rotate = new Vector3(rotate.x - 145, rotate.y, rotate.z);

			m_AcetyleneGasGageObj.transform.localEulerAngles = rotate;
			m_AirGasGageObj.transform.localEulerAngles = rotate;
			
		}
		else
		{
			rotate = m_AcetyleneGasValveObj.transform.localEulerAngles;
			rotate = new Vector3(rotate.x - 180, -90, 90);
			m_AcetyleneGasValveObj.transform.localEulerAngles = rotate;
			m_AirGasValveObj.transform.localEulerAngles = rotate;

			rotate = m_AirGasGageObj.transform.localEulerAngles;
			rotate = new Vector3(rotate.x + 145, rotate.y, rotate.z);

			m_AcetyleneGasGageObj.transform.localEulerAngles = rotate;
			m_AirGasGageObj.transform.localEulerAngles = rotate;
		}
	}

	//--------------------------------------------------------------//	

	private void AASPowerButtonControl(bool on)
	{
		MeshRenderer meshRenderer = null;
		// Sets the button's world rotation to a fixed on or off angle. It also swaps the lamp's
		// material, which is loaded from Resources by path on each call.
		if(on)
		{	
			m_AASMachinePowerButtonObj.transform.eulerAngles = m_PowerButtonOnRotate;
			meshRenderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
			meshRenderer.material = Resources.Load("Materials/Green_Light_LED") as Material;
		}
		else
		{
			m_AASMachinePowerButtonObj.transform.eulerAngles = m_PowerButtonOffRotate;
			meshRenderer = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
			meshRenderer.material = Resources.Load("Materials/Green_LED") as Material;
		}
	}

	//--------------------------------------------------------------//	
	/// List preparation

	private void ProgramListInitialize()
	{
		// The layer is activated but every listed panel is hidden, so the window shows no panel
		// until ProgramListControl picks one.
		m_AASProgramLayerObj.SetActive(true);
		
		foreach (GameObject obj in m_ProgramObjectList)
		{		
			obj.gameObject.SetActive(false);
		}

		foreach (GameObject obj in m_MoniterProgramObjectList)
		{		
			obj.gameObject.SetActive(false);
		}

		// The Moniter is left showing its main screen.
		MoniterProgramListControl(m_MoniterScreenMainObj);

	}

	//--------------------------------------------------------------//	

	private void ProgramDisplayControl(bool show = false)
	{
		// Maps the stored program state to a panel command. NONE and MAIN ignore show: NONE hides
		// the window and MAIN shows it. States with no case, such as DEVELOP, change nothing.
		switch(m_ProgramState)
		{
			case PROGRAMSTATE.NONE:
				AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL,false);
				break;
			case PROGRAMSTATE.MAIN:
				AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL,true);
				break;	
			case PROGRAMSTATE.ANALYSIS_SAMPLE:
				AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_PANEL,show);
				break;
			case PROGRAMSTATE.ANALYSIS_SAMPLE_BLANK:
				AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_BLANK_PANEL,show);
				break;	
			case PROGRAMSTATE.ANALYSIS_SAMPLE_FIRST:
				AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_FIRST_PANEL,show);
				break;

			case PROGRAMSTATE.ANALYSIS_SAMPLE_SECOND:
				AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_SECOND_PANEL,show);
				break;

			case PROGRAMSTATE.ANALYSIS_SAMPLE_THIRD:
				AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_THIRD_PANEL,show);
				break;

			case PROGRAMSTATE.LABELS_INPUT:
				AASProgramControl(PROGRAMCOMMAND.SHOW_LABELS_PANEL,show);
				break;

			case PROGRAMSTATE.ANALYSIS_RESULT:
				AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_RESULT_PANEL,show);
				break;
		}
	}
	//--------------------------------------------------------------//	

	private void AASProgramControl(PROGRAMCOMMAND cmd, bool showUI = false)
	{
		// Each case records the matching program state and shows its panel, or hides the whole
		// window when showUI is false. It also switches the Moniter to the matching object, even
		// while the window is hidden. Commands with no case change nothing.
		switch(cmd)
		{
			case PROGRAMCOMMAND.SHOW_MAIN_PANEL:
				m_ProgramState = PROGRAMSTATE.MAIN;
				ProgramListControl(m_ProgramMainObj, showUI);
				MoniterProgramListControl(m_MoniterScreenMainObj);
				break;
			case PROGRAMCOMMAND.SHOW_DEVELOP_PANEL:
				m_ProgramState = PROGRAMSTATE.DEVELOP;
				ProgramListControl(m_ProgramDevelopObj, showUI);
				MoniterProgramListControl(m_MoniterScreenDevelopObj);
				break;
			case PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_PANEL:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE;
				ProgramListControl(m_ProgramSampleObj, showUI);
				MoniterProgramListControl(m_MoniterSampleObj);
				break;

			case PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_BLANK_PANEL:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_BLANK;
				ProgramListControl(m_ProgramSampleBlankObj, showUI);
				MoniterProgramListControl(m_MoniterSampleFirstObj);
				break;
            case PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_FIRST_PANEL:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_FIRST;
				ProgramListControl(m_ProgramSampleFirstObj, showUI);
				MoniterProgramListControl(m_MoniterSampleFirstObj);
				break;
            case PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_SECOND_PANEL:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_SECOND;
				ProgramListControl(m_ProgramSampleSecondObj, showUI);
				MoniterProgramListControl(m_MoniterSampleSecondObj);
				break;
            case PROGRAMCOMMAND.SHOW_ANALYSIS_SAMPLE_THIRD_PANEL:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_THIRD;
				ProgramListControl(m_ProgramSampleThirdObj, showUI);
				MoniterProgramListControl(m_MoniterSampleThirdObj);
				break;

            case PROGRAMCOMMAND.SHOW_LABELS_PANEL:
				m_ProgramState = PROGRAMSTATE.LABELS_INPUT;
				ProgramListControl(m_ProgramLabelsObj, showUI);
				MoniterProgramListControl(m_MoniterLabelsObj);
				break;

            case PROGRAMCOMMAND.SHOW_ANALYSIS_RESULT_PANEL:
				m_ProgramState = PROGRAMSTATE.ANALYSIS_RESULT;
				ProgramListControl(m_PorgramAnalysisResultObj, showUI);
				MoniterProgramListControl(m_MoniterAnalysisResultObj);
				break;
		}
	}

	//--------------------------------------------------------------//	

	private void ProgramListControl(GameObject showObj, bool show = true)
	{
		// Hiding only deactivates the layer; the child panels keep their active flags until the
		// next call with show true resets them.
		if(!show)
		{
			m_AASProgramLayerObj.SetActive(show);
			return;
		}
		m_AASProgramLayerObj.SetActive(show);
		// Only showObj stays active. If showObj is not in the list, all panels go off.
		foreach (GameObject obj in m_ProgramObjectList)
		{		
				if(obj.gameObject == showObj)
				{
					obj.gameObject.SetActive(show);	
				}
				else
				{
					obj.gameObject.SetActive(false);
				}
		}

	}

	//--------------------------------------------------------------//	

	private void MoniterProgramListControl(GameObject showObj)
	{
		// The Moniter has no layer toggle: the matching listed object is turned on and every other
		// listed object off.
		foreach (GameObject obj in m_MoniterProgramObjectList)
		{		
				if(obj.gameObject == showObj)
				{
					obj.gameObject.SetActive(true);	
				}
				else
				{
					obj.gameObject.SetActive(false);
				}
		}

	}

	//--------------------------------------------------------------//	

	private void MeasurementStartClickControl()
	{
		// Listeners are removed before the state check, so even a click in another state disarms
		// the button.
		m_ProgramAnalysisSampleStartBtn.onClick.RemoveAllListeners();
        switch(m_State)
        {
            case SAMPLEMEASUREMENTSTATE.START_MEASUREMENT:

                // Question: Start Measurement?
                GameObject markObj = m_ProgramAnalysisSampleStartBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(markObj,false);

				m_ProgramMinimizedObj.SetActive(true);
				markObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);
				ProgramConfirmControl("Present solution Sample Zero",true);
				// The timer races the minimized button, and whichever comes first calls
				// CompleteAction. After a click, m_MinimizedButtonClicked stops the timer from
				// completing the step a second time.
				StartCoroutine(ScheduleTimer(null,2f, delegate() {ScheduleTimerComplete();}));
			 	break;	
			default:
				break;

		}
	
	}
	//--------------------------------------------------------------//	
	private void OnClickMinimizedButton()
	{
		// The flag is set in every state, including states where no step completes here. The next
		// timer to finish will still drop its callback.
		m_MinimizedButtonClicked = true;
		switch(m_State)
		{
			case SAMPLEMEASUREMENTSTATE.START_MEASUREMENT:
				CompleteAction();
				break;
			case SAMPLEMEASUREMENTSTATE.PREPARE_SAMPLE_MEASUREMENT:
				CompleteAction();
				break;
		}
	}
	//--------------------------------------------------------------//	

	private void ProgramConfirmControl(string msg, bool show = false)  
	{
		// The program window and the Moniter get the same message and the same visibility.
		m_ProgramConfirmObj.SetActive(show);	
		m_ProgramConfirmMessageTxt.text = msg;
		m_MoniterConfirmObj.SetActive(show);
		m_MoniterConfirmMessageTxt.text = msg;
		if(show)
		{
			// Showing adds one more OK listener each time. Hiding removes all of them, and so does
			// ConfirmOKButtonClickControl.
			if(m_ProgramConfirmOKBtn)
			{
				m_ProgramConfirmOKBtn.onClick.AddListener(() => {ConfirmOKButtonClickControl();});
			}
		}
		else
		{
			if(m_ProgramConfirmOKBtn)
			{
				m_ProgramConfirmOKBtn.onClick.RemoveAllListeners();
			}
		}
	}

	//--------------------------------------------------------------//	

	private void ConfirmOKButtonClickControl()
	{
		switch(m_State)
		{
			// Acts only after StartSampleBlankMeasurement. Clicks in other states leave the
			// listener in place.
			case SAMPLEMEASUREMENTSTATE.START_SAMPLEBLANK_MEASUREMENT:
				if(m_ProgramConfirmOKBtn)
				{
					m_ProgramConfirmOKBtn.onClick.RemoveAllListeners();
				}
				m_ProgramState = PROGRAMSTATE.ANALYSIS_SAMPLE_BLANK;
				GameObject markObj = m_ProgramConfirmOKBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);
				// With the blank-sample state and show false, the window is hidden while the
				// Moniter switches to its matching object, before the camera moves to the flask.
				ProgramDisplayControl(false);
				MoveCameraToAASFlask();
				break;
			default:
				break;
		}
	}

	//--------------------------------------------------------------//	

	private void OnClickProgramLabelButtonControl()
	{
		switch(m_State)
		{
			case SAMPLEMEASUREMENTSTATE.SELECT_LABELS_TAB:
				m_ProgramLabelsBtn.onClick.RemoveAllListeners();	
				GameObject markObj = m_ProgramLabelsBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				InputSampleWeightVolume();
				break;
			default:
				break;

		}
	}

	//--------------------------------------------------------------//	

	private void OnClickProgramAnalysisButtonControl()
	{
		switch(m_State)
		{
			// Acts only once the input sequence has finished. It removes its own listener and
			// moves on to the result panel.
			case SAMPLEMEASUREMENTSTATE.INPUT_SAMPLE_WEIGHT_VOLUME:
				m_ProgramAnalysisBtn.onClick.RemoveAllListeners();	
				GameObject markObj = m_ProgramAnalysisBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				SelectAnalysisTab();
				break;
			default:
				break;

		}
	}

	//--------------------------------------------------------------//	

	private void LabelsInputListenerControl(bool add)
	{
		// The same two handlers go on all six fields. Removal clears every listener on these
		// events, including any added elsewhere.
		if(add)
		{
			m_SampleFirstWeightValueInputField.onValueChanged.AddListener(delegate {InputChangedCallBack();});
			m_SampleFirstWeightValueInputField.onEndEdit.AddListener(delegate {InputSubmitCallBack();});	
			m_SampleFirstVolumeValueInputField.onValueChanged.AddListener(delegate {InputChangedCallBack();});
			m_SampleFirstVolumeValueInputField.onEndEdit.AddListener(delegate {InputSubmitCallBack();});	
			m_SampleSecondWeightValueInputField.onValueChanged.AddListener(delegate {InputChangedCallBack();});
			m_SampleSecondWeightValueInputField.onEndEdit.AddListener(delegate {InputSubmitCallBack();});	
			m_SampleSecondVolumeValueInputField.onValueChanged.AddListener(delegate {InputChangedCallBack();});
			m_SampleSecondVolumeValueInputField.onEndEdit.AddListener(delegate {InputSubmitCallBack();});		
			m_SampleThirdWeightValueInputField.onValueChanged.AddListener(delegate {InputChangedCallBack();});
			m_SampleThirdWeightValueInputField.onEndEdit.AddListener(delegate {InputSubmitCallBack();});	
			m_SampleThirdVolumeValueInputField.onValueChanged.AddListener(delegate {InputChangedCallBack();});
			m_SampleThirdVolumeValueInputField.onEndEdit.AddListener(delegate {InputSubmitCallBack();});	
		}
		else
		{
			m_SampleFirstWeightValueInputField.onEndEdit.RemoveAllListeners();		
			m_SampleFirstWeightValueInputField.onValueChanged.RemoveAllListeners();	
			m_SampleFirstVolumeValueInputField.onEndEdit.RemoveAllListeners();		
			m_SampleFirstVolumeValueInputField.onValueChanged.RemoveAllListeners();	
			m_SampleSecondWeightValueInputField.onEndEdit.RemoveAllListeners();		
			m_SampleSecondWeightValueInputField.onValueChanged.RemoveAllListeners();	
			m_SampleSecondVolumeValueInputField.onEndEdit.RemoveAllListeners();		
			m_SampleSecondVolumeValueInputField.onValueChanged.RemoveAllListeners();	
			m_SampleThirdWeightValueInputField.onEndEdit.RemoveAllListeners();		
			m_SampleThirdWeightValueInputField.onValueChanged.RemoveAllListeners();	
			m_SampleThirdVolumeValueInputField.onEndEdit.RemoveAllListeners();		
			m_SampleThirdVolumeValueInputField.onValueChanged.RemoveAllListeners();	
		}
	}

	//--------------------------------------------------------------//	
	private void LabelsInputFieldHighlightControl()
	{
		GameObject markObj = null;
		// Each step stops the previous field's marker, focuses the current field and starts its
		// marker. FINISH removes the field listeners and arms the analysis button.
		switch(m_InputState)
		{
			case INPUTFIELDSTATE.FIRST_WEIGHT:
				m_SampleFirstWeightValueInputField.ActivateInputField();
				markObj = m_SampleFirstWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);		
				break;
			case INPUTFIELDSTATE.FIRST_VOLUME:
				markObj = m_SampleFirstWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				m_SampleFirstVolumeValueInputField.ActivateInputField();
				markObj = m_SampleFirstVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);	
				break;	
			case INPUTFIELDSTATE.SECOND_WEIGHT:
				markObj = m_SampleFirstVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				m_SampleSecondWeightValueInputField.ActivateInputField();
				markObj = m_SampleSecondWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);	
				break;

			case INPUTFIELDSTATE.SECOND_VOLUME:
				markObj = m_SampleSecondWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				m_SampleSecondVolumeValueInputField.ActivateInputField();
				markObj = m_SampleSecondVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);	
				break;

			case INPUTFIELDSTATE.THIRD_WEIGHT:
				markObj = m_SampleSecondVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				m_SampleThirdWeightValueInputField.ActivateInputField();
				markObj = m_SampleThirdWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);	
				break;

			case INPUTFIELDSTATE.THIRD_VOLUME:
				markObj = m_SampleThirdWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				m_SampleThirdVolumeValueInputField.ActivateInputField();
				markObj = m_SampleThirdVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);	
				break;	 						

			case INPUTFIELDSTATE.FINISH:
				markObj = m_SampleThirdVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				LabelsInputListenerControl(false);
				markObj = m_ProgramAnalysisBtn.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,true);	
				m_ProgramAnalysisBtn.onClick.AddListener(OnClickProgramAnalysisButtonControl);
				m_ProgramAnalysisBtn.Select();

				break;
		}
	}

	//--------------------------------------------------------------//	


	private void InputChangedCallBack()
	{	

		// Any edit in any field refocuses the current step's field and stops its marker. The field
		// that was actually edited is not checked.
		switch(m_InputState)
		{
			case INPUTFIELDSTATE.FIRST_WEIGHT:
				m_SampleFirstWeightValueInputField.ActivateInputField();
				GameObject markObj = m_SampleFirstWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);		
				break;
			case INPUTFIELDSTATE.FIRST_VOLUME:
				m_SampleFirstVolumeValueInputField.ActivateInputField();
				markObj = m_SampleFirstVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				break;	
			case INPUTFIELDSTATE.SECOND_WEIGHT:
				m_SampleSecondWeightValueInputField.ActivateInputField();
				markObj = m_SampleSecondWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				break;
			case INPUTFIELDSTATE.SECOND_VOLUME:
				m_SampleSecondVolumeValueInputField.ActivateInputField();
				markObj = m_SampleSecondVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				break;
			case INPUTFIELDSTATE.THIRD_WEIGHT:
				m_SampleThirdWeightValueInputField.ActivateInputField();
				markObj = m_SampleThirdWeightValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				break;
			case INPUTFIELDSTATE.THIRD_VOLUME:
				m_SampleThirdVolumeValueInputField.ActivateInputField();
				markObj = m_SampleThirdVolumeValueInputField.transform.GetChild(0).gameObject;
				MarkTargetBlinkControl(markObj,false);	
				break;	 						

		}
	}

	//--------------------------------------------------------------//	

	private void InputSubmitCallBack()
	{	
		GameObject markObj = null;
		// Ending an edit on any field tests only the current step's field. Text exactly "0.0"
		// restarts the marker and keeps the step. Any other text, including empty, advances
		// FIRST_WEIGHT→FIRST_VOLUME→SECOND_WEIGHT→SECOND_VOLUME→THIRD_WEIGHT→THIRD_VOLUME→FINISH.
		switch(m_InputState)
		{
			case INPUTFIELDSTATE.FIRST_WEIGHT:
				markObj = m_SampleFirstWeightValueInputField.transform.GetChild(0).gameObject;
				if(m_SampleFirstWeightValueInputField.text == "0.0")
				{
					MarkTargetBlinkControl(markObj,true);
					return;
				}	
				m_InputState = INPUTFIELDSTATE.FIRST_VOLUME;
				LabelsInputFieldHighlightControl();		
				break;
			case INPUTFIELDSTATE.FIRST_VOLUME:
				markObj = m_SampleFirstVolumeValueInputField.transform.GetChild(0).gameObject;
				if(m_SampleFirstVolumeValueInputField.text == "0.0")
				{
					MarkTargetBlinkControl(markObj,true);
					return;
				}
				m_InputState = INPUTFIELDSTATE.SECOND_WEIGHT;
				LabelsInputFieldHighlightControl();		
				break;	
			case INPUTFIELDSTATE.SECOND_WEIGHT:
				markObj = m_SampleSecondWeightValueInputField.transform.GetChild(0).gameObject;
				if(m_SampleSecondWeightValueInputField.text == "0.0")
				{
					MarkTargetBlinkControl(markObj,true);
					return;
				}
				m_InputState = INPUTFIELDSTATE.SECOND_VOLUME;
				LabelsInputFieldHighlightControl();		
				break;
			case INPUTFIELDSTATE.SECOND_VOLUME:
				markObj = m_SampleSecondVolumeValueInputField.transform.GetChild(0).gameObject;
				if(m_SampleSecondVolumeValueInputField.text == "0.0")
				{
					MarkTargetBlinkControl(markObj,true);
					return;
				}
				m_InputState = INPUTFIELDSTATE.THIRD_WEIGHT;
				LabelsInputFieldHighlightControl();		
				break;
			case INPUTFIELDSTATE.THIRD_WEIGHT:
				markObj = m_SampleThirdWeightValueInputField.transform.GetChild(0).gameObject;
				if(m_SampleThirdWeightValueInputField.text == "0.0")
				{
					MarkTargetBlinkControl(markObj,true);
					return;
				}
				m_InputState = INPUTFIELDSTATE.THIRD_VOLUME;
				LabelsInputFieldHighlightControl();		
				break;
			case INPUTFIELDSTATE.THIRD_VOLUME:
				markObj = m_SampleThirdVolumeValueInputField.transform.GetChild(0).gameObject;
				if(m_SampleThirdVolumeValueInputField.text == "0.0")
				{
					MarkTargetBlinkControl(markObj,true);
					return;
				}
				m_InputState = INPUTFIELDSTATE.FINISH;
				LabelsInputFieldHighlightControl();		
				break;	 						

		}
	}

	//--------------------------------------------------------------//	

	private void CalcSampleConcentration()
	{
		// The three signals are this fixed text; it is read back just below with the trailing m
		// removed.
		m_SampleFirstMeasurementValueInputField.text = "0.4366m";
		m_SampleSecondMeasurementValueInputField.text = "0.4366m";
		m_SampleThirdMeasurementValueInputField.text = "0.4366m";
		
		// Empty or non-numeric text is read as 0, and parsing follows the current culture's
		// decimal separator. The input step only rejects the exact text "0.0", so whatever else
		// the learner typed reaches these parses.
		float weightOfFirstFlask = ParseInputValue((m_SampleFirstWeightValueInputField.text).ToString());
		float weightOfSecondFlask = ParseInputValue((m_SampleSecondWeightValueInputField.text).ToString());
		float weightOfThirdFlask = ParseInputValue((m_SampleThirdWeightValueInputField.text).ToString());

		float volumeOfFirstFlask = ParseInputValue((m_SampleFirstVolumeValueInputField.text).ToString());
		float volumeOfSecondFlask = ParseInputValue((m_SampleSecondVolumeValueInputField.text).ToString());
		float volumeOfThirdFlask = ParseInputValue((m_SampleThirdVolumeValueInputField.text).ToString());

		float signalOfFirstFlask = float.Parse((m_SampleFirstMeasurementValueInputField.text).ToString().Replace("m",string.Empty));
		float signalOfSecondFlask = float.Parse((m_SampleSecondMeasurementValueInputField.text).ToString().Replace("m",string.Empty));
		float signalOfThirdFlask = float.Parse((m_SampleThirdMeasurementValueInputField.text).ToString().Replace("m",string.Empty));
		// Each result is signal × volume ÷ (weight × 10000), and the display multiplies by 10000
		// again, so the shown number is signal × volume ÷ weight. Example: weight 0.5 and volume
		// 50 give 0.4366 × 50 ÷ 5000 = 0.004366, shown as 43.66m.
		const float massUnitConversion = 10000;
		// A weight of 0, which is also what empty or unparsable text yields, divides by zero in
		// float arithmetic. The result is infinity or NaN rather than an exception.
		float firstValue = (signalOfFirstFlask * volumeOfFirstFlask) / (weightOfFirstFlask * massUnitConversion);
		float secondValue = (signalOfSecondFlask * volumeOfSecondFlask) / (weightOfSecondFlask * massUnitConversion);
		float thirdtValue = (signalOfThirdFlask * volumeOfThirdFlask) / (weightOfThirdFlask * massUnitConversion);
		Debug.Log(" ### CalcSampleConcentration firstValue = "+firstValue + ", secondValue = "+secondValue + ", thirdValue = "+thirdtValue);


		// The custom format keeps at most four decimals and drops a leading zero, so 0.5 shows as
		// .5m and 0 shows as just m.
		m_SampleFirstMeasurementValueInputField.text = string.Format("{0:#.####}m",(firstValue * massUnitConversion));
		m_SampleSecondMeasurementValueInputField.text = string.Format("{0:#.####}m",(secondValue * massUnitConversion));
		m_SampleThirdMeasurementValueInputField.text = string.Format("{0:#.####}m",(thirdtValue * massUnitConversion));
	}
	//--------------------------------------------------------------//	

	private float ParseInputValue(string text)
	{
		float value;
		// Failure returns 0, so callers cannot tell bad text from an entered zero.
		if(!float.TryParse(text, out value))
		{
			value = 0f;
		}
		return value;
	}

	private void ScheduleTimerComplete()
	{
        // Only the two waiting states complete. A timer that ends after the state has moved on is
        // ignored.
        switch(m_State)
        {
            case SAMPLEMEASUREMENTSTATE.START_MEASUREMENT:
			 	CompleteAction();
			 	break;	
			case SAMPLEMEASUREMENTSTATE.PREPARE_SAMPLE_MEASUREMENT:
			 	CompleteAction();
			 	break;				 		
        }
	}

	//--------------------------------------------------------------//	

	private void LiquidvolumeAnimationComplete()
	{
        // Runs once the flask's liquid has reached its lowered level, sending the camera back to
        // the centre.
        switch(m_State)
        {
            case SAMPLEMEASUREMENTSTATE.MOVETO_CAMERA_TO_AAS_FLASK:
                MoveCameraToSubStageCenter();
                break;

		}
	}
	//--------------------------------------------------------------//	

	private void MoniterScreenImageControl(PROGRAMSTATE state)
	{
		// Swaps between the Moniter's main and develop screens. Other states leave both as they
		// are.
		switch(state)
		{
			case PROGRAMSTATE.MAIN:
				m_MoniterScreenMainObj.SetActive(true);
				m_MoniterScreenDevelopObj.SetActive(false);
			 	break;	
			case PROGRAMSTATE.DEVELOP:
				m_MoniterScreenMainObj.SetActive(false);
				m_MoniterScreenDevelopObj.SetActive(true);
			 	break;						 		
		}
	}
	//--------------------------------------------------------------//	

	private void MarkTargetBlinkControl(GameObject obj, bool show)
	{
		if(obj == null)
		{
			return;
		}
		
		// The marker's active state and its blinking are set from the same flag, so a hidden
		// marker is never left blinking.
		MarkTargetBlink markTargetBlink = obj.GetComponent<MarkTargetBlink>();
		markTargetBlink.gameObject.SetActive(show);
		markTargetBlink.EnableBlink(show);
	}

	//--------------------------------------------------------------//	

	private void AnimationAASBottleLinePlay(string str)
	{
		// Any other string plays nothing.
		switch(str)
		{
		case "Down":
			m_AASBottleLineAnimation.Play("AASDefaultBottle_LineDown");
			break;
		case "Up":
			m_AASBottleLineAnimation.Play("AASDefaultBottle_LineUp");
			break;
		}
	}
	//--------------------------------------------------------------//	

	private IEnumerator AnimateFlaskLiquidVolume(GameObject obj, float totalTime, Action callback)
	{
		// The flask or one of its children must carry a LiquidVolume. Its level at the start is
		// the fixed origin of the lerp.
		LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
		float elapsedTime = 0.0f;
		float currentLevel = liquidVolume.level;
		while (elapsedTime <= totalTime)
		{ 
			elapsedTime = elapsedTime + Time.deltaTime;
			// Lerp clamps t, so an overshoot on the last frame cannot pass MIN_LIQUID_VOLUME, and
			// the assignment after the loop snaps to it exactly. Example: starting at 0.421, after
			// 0.5 s of 1.5 s, t = 1/3 and the level is about 0.4107.
			float value =  Mathf.Lerp(currentLevel, MIN_LIQUID_VOLUME, elapsedTime / totalTime);
			liquidVolume.level = value;
			yield return null; 
		}

		liquidVolume.level = MIN_LIQUID_VOLUME;
		if(callback != null)
		{
			callback();
		}
	}

	//--------------------------------------------------------------//	

	private IEnumerator FireAnimation()   
	{
		// The offset follows Time.time directly, so the texture scrolls one unit per second toward
		// negative V. After a restart it continues from the global clock, not from zero.
		while(m_FireAnimation)
		{
			float time = Time.time*1;
			m_AASFire.SetTextureOffset("_MainTex", new Vector2(0, -time));
			yield return null;
		}
	}

	//--------------------------------------------------------------//	

	private IEnumerator ScheduleTimer(GameObject obj, float time , Action callback)
	{
		// WaitForSeconds uses scaled time, so a time scale of zero holds the timer.
		yield return new WaitForSeconds(time);
		// A set flag means the minimized button already completed this step, so the flag is
		// cleared and the callback skipped.
		if(m_MinimizedButtonClicked)
		{
			m_MinimizedButtonClicked = false;
		}
		else if(callback != null)
		{
			callback();
		}
	}
	//--------------------------------------------------------------//	

	private enum SAMPLEMEASUREMENTSTATE
    {
        /// <summary>
        /// Values for m_State. Each callback switches on them to decide which step follows.
        /// </summary>
        PREPARE_SUBSTAGE,
        START_MEASUREMENT,
        MOVETO_DEFAULT_BOTTLE_TO_TABLE,
        OPEN_SAMPLE_FLASK_CAP,
        MOVETO_SAMPLE_FLASK_TO_AAS , 
        START_SAMPLEBLANK_MEASUREMENT , 
        MOVETO_CAMERA_TO_AAS_FLASK, 
        MOVETO_CAMERA_TO_CENTER, 
        PREPARE_SAMPLE_MEASUREMENT, 
        MOVETO_AAS_FLASK_TO_TABLE,
        CLOSE_SAMPLE_FLASK_CAP , 
        MOVETO_DEFAULT_BOTTLE_TO_AAS,
        COMPLETE_MEASUREMENT, 
        SELECT_LABELS_TAB, 
        INPUT_SAMPLE_WEIGHT_VOLUME,
        SELECT_ANALYSIS_TAB,
        CONFIRM_ANALYSIS_RESULT,
        CONFIRM_CALIBRATIONCURVE,
        COMPLETE_CALIBRATIONCURVE,
        FINALIZE_SUBSTAGE,
    }
	
	/// <summary>
	/// Cycled in declaration order by UpdateSelectFlaskState, wrapping from THIRD back to NONE.
	/// </summary>
	private enum SELECTFLASKSTATE
    {
        NONE,
        BLANK,
        FIRST,
        SECOND,
        THIRD,
    }
	
	/// <summary>
	/// The input order comes from InputSubmitCallBack's assignments, which alternate weight and
	/// volume per flask, not from the declaration order here.
	/// </summary>
	private enum INPUTFIELDSTATE
    {
        NONE,
        FIRST_WEIGHT,
		SECOND_WEIGHT,
		THIRD_WEIGHT,
		FIRST_VOLUME,
		SECOND_VOLUME,
		THIRD_VOLUME,
		FINISH,
    }

	/// <summary>
	/// Values for m_ProgramState. ProgramDisplayControl maps NONE, MAIN and the sample, labels and
	/// result values to panels, and ignores the others.
	/// </summary>
	private enum PROGRAMSTATE
    {
        NONE,
        MAIN,
        DEVELOP,
        ANALYSIS ,
        MEASUREMENT_START,
        ANALYSIS_BLANK, 
        ANALYSIS_01MG, 
        ANALYSIS_05MG, 
        ANALYSIS_1MG,
        ANALYSIS_SAMPLE ,
        ANALYSIS_SAMPLE_BLANK,
        ANALYSIS_SAMPLE_FIRST ,
        ANALYSIS_SAMPLE_SECOND ,
        ANALYSIS_SAMPLE_THIRD , 
        LABELS_INPUT , 
        ANALYSIS_RESULT
		
    }

	/// <summary>
	/// Panel commands for AASProgramControl, which acts only on the main, develop, sample, labels
	/// and result commands.
	/// </summary>
	private enum PROGRAMCOMMAND
    {
        SHOW_MAIN_PANEL,
        SHOW_DEVELOP_PANEL,
        SHOW_ANALYSIS_PANEL,
        MEASUREMENT_START,
        SHOW_ANALYSIS_BLANK_PANEL, 
        SHOW_ANALYSIS_01MG_PANEL, 
        SHOW_ANALYSIS_05MG_PANEL, 
        SHOW_ANALYSIS_1MG_PANEL,
        SHOW_ANALYSIS_SAMPLE_PANEL ,
        SHOW_ANALYSIS_SAMPLE_BLANK_PANEL,
        SHOW_ANALYSIS_SAMPLE_FIRST_PANEL ,
        SHOW_ANALYSIS_SAMPLE_SECOND_PANEL ,
        SHOW_ANALYSIS_SAMPLE_THIRD_PANEL , 
        SHOW_LABELS_PANEL , 
        SHOW_ANALYSIS_RESULT_PANEL,
        CLOSE_MAIN_PANEL, 
        CLOSE_DEVELOP_PANEL
    }
}
