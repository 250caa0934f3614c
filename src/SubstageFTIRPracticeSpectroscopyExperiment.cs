/*
 * Runs a step-by-step FTIR practice substage as a state machine held in m_State. PrepareSubstage
 * resets the inputs and records the original poses of the handle, mount, dish and samples. It also
 * makes those parts clickable and wires the monitor buttons and input fields; FinalizeSubstage
 * reports results to the proctor, restores the poses and detaches the same listeners. Scene clicks
 * arrive through OnClickEvent and program buttons through OnClickMonitorPopupClose; handlers read
 * m_State to decide what a click means and call UpdateState, which advances one step only when the
 * object's name matches what that step waits for. Many advances happen in completion callbacks of
 * spline tweens, rotation coroutines and a timed sprite sequence, so the step order depends on
 * those finishing, and progress flags are recorded on GEvaluationFTIR.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour, so the rotation and sprite-sequence coroutines run on this component and
/// StopAllCoroutines in FinalizeSubstage ends them all.
/// </summary>
public class SubstageFTIRPracticeSpectroscopyExperiment : MonoBehaviour 
{
	public GameObject						m_CameraDirector;
			   
	/// <summary>
	/// Glassware groups whose colliders and dragging EnableExperimentalInstrument switches off for
	/// this substage; together with m_SampleGroup and the two pipette groups they make up the list
	/// it walks.
	/// </summary>
	public GameObject						m_GlasswareGroup01;
	public GameObject						m_GlasswareGroup02;
	public GameObject						m_GlasswareGroup03;
	public GameObject						m_GlasswareGroup04;
	public GameObject						m_SampleGroup;
	public GameObject						m_DishPipetteGroup;
	public GameObject						m_PipetteGroup;
	public GameObject						m_FTIRGroup;
	
	/// <summary>
	/// Must carry a ProctorSpectroscopyExperiment component, since UpdateStatus sends each FTIR
	/// result to it when the substage finishes.
	/// </summary>
	public GameObject						m_ProctorProctorBaseObj;
			   
	public GameObject						m_UVVIS;
	public GameObject						m_UVVISMonitor;

	public GameObject						m_FTIR;
	public GameObject						m_FTIRMonitor;

	public GameObject						m_AAS;
	public GameObject						m_AASMonitor;

	public GameObject						m_FTIR_Monitor_Canvas;
	/// <summary>
	/// Rotated by its own click, and must have the children "Position Close", "Position Close In
	/// Sample" and "Position Open", which the mount spline's end anchor is moved onto.
	/// </summary>
	public GameObject						m_FTIR_Handle;
	/// <summary>
	/// Moved along m_MountSpline when clicked; OnClickEvent and UpdateState recognise it only under
	/// the name "IR_SpectrumMount".
	/// </summary>
	public GameObject						m_FTIR_Mount;
	public GameObject						m_FTIR_Dish;

	public GameObject						m_MonitorButtonObj;
	/// <summary>
	/// Samples whose poses are saved and which are made clickable; element 0 is handed to
	/// UpdateState after the handle returns, so its name must contain "FTIRSample", and
	/// OnClickEvent reacts only to FTIRSample01 to FTIRSample04.
	/// </summary>
	public GameObject[]						m_SampleObj;
	public GameObject						m_MonitorDisplayPopupObj;
	/// <summary>
	/// Popup screens for each program step; ChangeImgWaitForSeconds tells them apart by name, so
	/// the background panel's name must contain "Background" and the scan panel's "Scan", and
	/// CompletedScanAction shows the result only if it contains "Program Scan".
	/// </summary>
	public GameObject						m_ProgramStartPopupPanelObj;
	public GameObject						m_ProgramBackgroundPopupPanelObj;
	public GameObject						m_ProgramPreviewPopupPanelObj;
	public GameObject						m_ProgramScanPopupPanelObj;
	public GameObject						m_ProgramScanResultPopupPanelObj;
	public GameObject						m_ProgramBackgroundCorrectionPopupPanelObj;
	public GameObject						m_ProgramBackgroundCorrectionResultPopupPanelObj;
	public GameObject 						m_ProgramPopupCloseButtonObj;
	/// <summary>
	/// Button names are matched by OnClickMonitorPopupClose and UpdateState; the background button
	/// must be named exactly "Background Button", the others must contain "Scan Button", "Process
	/// Button" or "Baseline Correction Button", or their step never advances.
	/// </summary>
	public GameObject 						m_ScanButtonObj;
	public GameObject 						m_BackgroundButtonObj;
	public GameObject 						m_ProcessButtonObj;
	public GameObject 						m_BaselineCorrectionButtonObj;

	/// <summary>
	/// Confirmed values reach ValueChangeEnd through onEndEdit; PrepareSubstage seeds the first
	/// three with 4000, 650 and 4.
	/// </summary>
	public InputField						m_StartWaveLengthInputField;
	public InputField						m_EndWaveLengthInputField;
	public InputField						m_AccumulationsInputField;
	public InputField						m_SampleIDInputField;

	/// <summary>
	/// Text children that display what is typed; ValueChangeEnd and the preview, scan and result
	/// panels read these rather than InputField.text.
	/// </summary>
	public Text								m_StartWaveLengthInputText;
	public Text								m_EndWaveLengthInputText;
	public Text								m_AccumulationsInputText;
	public Text								m_SampleIDInputText;

	/// <summary>
	/// Passed to UpdateState to leave the close steps for the monitor steps, so its name must be
	/// "Monitor Screen" (exact match in the first pass, Contains in the sample pass).
	/// </summary>
	public GameObject						m_MonitorObj;
	/// <summary>
	/// Screens on the instrument itself that receive the same sprites and texts as the matching
	/// popups, so the device display follows the step even with the popup closed.
	/// </summary>
	public GameObject						m_ProgramStartPanelObj;
	public GameObject						m_ProgramBackgroundPanelObj;
	public GameObject						m_ProgramPreviewPanelObj;
	public GameObject						m_ProgramScanPanelObj;
	public GameObject						m_ProgramScanResultPanelObj;
	public GameObject						m_ProgramBackgroundCorrectionResultPanelObj;
	
	/// <summary>
	/// Labels for the confirmed start, end, accumulation and sample ID values; the two state texts
	/// carry the "Previewing" and "Scanining" messages.
	/// </summary>
	public Text								m_StartWaveLengthText;
	public Text								m_EndWaveLengthText;
	public Text								m_AccumulationsText;
	public Text								m_SampleIDText;
	public Text								m_StateText;
	public Text								m_StateText2;

	public GameObject 						m_MoveCameraFTIRMonitorZoomObj;
	public GameObject 						m_MoveCameraFTIRObj;
	public GameObject						m_MainCameraObj;

	/// <summary>
	/// Shown by ShowWarningMessageBox when a click comes out of order; m_MessageButtonObj hides it
	/// again.
	/// </summary>
	public GameObject						m_WarningMessageBoxObj;
	public Text								m_MessageText;
	public GameObject						m_MessageButtonObj;

	/// <summary>
	/// m_MountSpline has its StartAnchor and EndAnchor repositioned before every mount move;
	/// m_SampleSpline is run forward to put a sample on the dish and backward to take it off.
	/// </summary>
	public Spline							m_MountSpline;
	public Spline							m_SampleSpline;

	private bool							m_InteractionMode = true;
	/// <summary>
	/// Parsed input values; -1 or empty means no edit has been confirmed through onEndEdit since
	/// PrepareSubstage.
	/// </summary>
	private int								m_StartWaveLength = -1;
	private int								m_EndWaveLength = -1;
	private int								m_Accumulations = -1;
	private string							m_SampleID = string.Empty;

	/// <summary>
	/// Sample picked by a first click and waiting for a click on the dish; cleared when the sample
	/// move finishes or when the same sample is clicked again.
	/// </summary>
	private GameObject						m_FirstSelectObject = null;
	private GameObject						m_MountSampleObj = null;

	private const float						m_DefaultTransitionTime = 1f;
	/// <summary>
	/// Seconds for each spline move of the mount or a sample.
	/// </summary>
	private const float						DEFAULT_MOVE_TIME = 1.5f;
	/// <summary>
	/// Seconds before and between the frames of the background or scan sprite sequence.
	/// </summary>
	private const float						DEFAULT_SCAN_TIME = 0.5f;
	private const float						MAX_HIGHLIGHT_TIME = 2f;
	/// <summary>
	/// Seconds over which RotateObj turns the handle.
	/// </summary>
	private const float						MAX_ROTATION_TIME = 2f;

	private float							m_LaboratoryScaleFactor;
	/// <summary>
	/// True from the start of a mount spline move until CompletedMountAction; handle clicks are
	/// ignored meanwhile.
	/// </summary>
	private bool							m_MoveState = false;
	/// <summary>
	/// True while the mount is closed against the dish; each mount click flips it.
	/// </summary>
	private bool							m_HandleState = false;
	/// <summary>
	/// True while the handle is turned over the dish; the mount can only move while this is true.
	/// </summary>
	private bool							m_HandleRotateState = false;
	/// <summary>
	/// True while a sample sits on the dish; samples can be picked only while it is false.
	/// </summary>
	private bool							m_MountState = false;
	/// <summary>
	/// Set just before CompleteAction in the baseline correction step so that it also closes the
	/// story message box.
	/// </summary>
	private bool							m_MessageBoxClose = false;
	
	private Dictionary<GameObject, bool>	m_LayoutCompletionInfo = new Dictionary<GameObject, bool> ();
	/// <summary>
	/// Poses captured in PrepareSubstage and written back in FinalizeSubstage.
	/// </summary>
	private List<ObjectOriginTransform>		m_OriginTransformList = new List<ObjectOriginTransform>();
	private List<string>					m_ObjectNameList = new List<string>();

	/// <summary>
	/// Set through SetCallback and invoked once by CompleteAction, which then clears it.
	/// </summary>
	private UnityAction						m_DoneAction;

	/// <summary>
	/// Kept in fields so FinalizeSubstage passes RemoveListener the same delegate instances that
	/// PrepareSubstage passed to AddListener.
	/// </summary>
	private UnityAction						m_ScanClickAction;
	private UnityAction						m_BackgroundClickAction;
	private UnityAction						m_ProcessClickAction;
	private UnityAction						m_BaselineClickAction;
	private UnityAction<string>				m_StartWaveLengthEndEditAction;
	private UnityAction<string>				m_EndWaveLengthEndEditAction;
	private UnityAction<string>				m_AccumulationsEndEditAction;
	private UnityAction<string>				m_SampleIDEndEditAction;

	/// <summary>
	/// Current step; changed by UpdateState, by the fallbacks in CompletedMountAction and by
	/// PrepareSubstage and FinalizeSubstage.
	/// </summary>
	private SpectroscopyExperiment			m_State;

	/// <summary>
	/// Steps in the order UpdateState advances through them; NONE is -1, so the rest run from 0 to
	/// 15.
	/// </summary>
	public enum SpectroscopyExperiment
	{
		NONE = -1,
		PREPARE_SUBSTAGE,						// [0]  준비물을 배치하고 기기를 서브스테이지에 배치
		MOVE_HANDLE_TO_SAMPLE_DISH,				// [1]  시료접시에 핸들을 배치
		CLOSE_SPECTROMETER_HANDLE, 				// [2]  시료접시에 핸들 팁(크리스탈)을 맞붙이기(CLOSE)
		CLICK_MONITOR, 							// [3]  분광광도계 조작
		CLICK_BACKGROUND_BUTTON, 				// [4]  기본신호(BACKGROUND) 측정 조작
		OPEN_SPECTROMETER_HANDLE, 				// [5]  시료접시에 핸들 팁(크리스탈)을 떼어놓기(OPEN)
		MOVE_HANDLE_TO_ORIGIN_POSITION, 		// [6]  핸들을 원위치로 배치 (With 미리 조작해 놓은 분광광도계 시료)
		MOVE_SAMPLE_TO_SAMPLE_DISH,				// [7]  시료(SAMPLE)를 시료접시에 배치
		MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE, 	// [8]  시료접시에 핸들을 배치 (With SAMPLE)
		CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE, 	// [9]  시료접시에 핸들 팁(크리스탈)을 맞붙이기(CLOSE)
		CLICK_MONITOR_IN_SAMPLE, 				// [10] 분광광도계 조작 (With SAMPLE)
		CLICK_SCAN_BUTTON_PREVIEW, 				// [11] 예시측정(PREVIEW) 조작
		CLICK_SCAN_BUTTON, 						// [12] 시료측정(SCAN) 조작
		CLICK_PROCESS, 							// [13] 시료측정(SCAN) 그래프 확인 조작
		CLICK_BASELINE_CORRECTION, 				// [14] 기준선 보정(Baseline Correction) 조작
		FINALIZE_SUBSTAGE 						// [15] 서브스테이지 종료
	}

	/// <summary>
	/// Selects which input ValueChangeEnd handles.
	/// </summary>
	private enum InputType
	{
		START_WAVELENGTH,
		END_WAVELENGTH,
		ACCUMULATION,
		SAMPLE_ID
	}

	/// <summary>
	/// Snapshot of one GameObject's world position and Euler angles, used to put it back at
	/// finalize.
	/// </summary>
	public class ObjectOriginTransform
	{
		private GameObject 			m_Object;
		private Vector3				m_Position;
		private Vector3				m_EulerAngle;

		public ObjectOriginTransform(GameObject obj, Vector3 position, Vector3 eulerAngle)
		{
			m_Object = obj;
			m_Position = position;
			m_EulerAngle = eulerAngle;
		}

		public GameObject Object
		{
			set{m_Object = value;}
			get{return m_Object;}
		}

		public Vector3 Position
		{
			set{m_Position = value;}
			get{return m_Position;}
		}

		public Vector3 EulerAngle
		{
			set{m_EulerAngle = value;}
			get{return m_EulerAngle;}
		}
	}
	
	private bool MoveState
	{
		get{return m_MoveState;}
		set{m_MoveState = value;}
	}

	private bool HandleState
	{
		get{return m_HandleState;}
		set{m_HandleState = value;}
	}

	private bool HandleRotateState
	{
		get{return m_HandleRotateState;}
		set{m_HandleRotateState = value;}
	}

	private bool MountState
	{
		get{return m_MountState;}
		set{m_MountState = value;}
	}

	/// <summary>
	/// Must run before any clicks: it sets the first step, clears the flags and parsed values,
	/// seeds the input fields, shows the FTIR objects and start screens, saves poses, makes the
	/// instrument parts clickable, blocks the glassware and attaches the button and field listeners
	/// that FinalizeSubstage later detaches.
	/// </summary>
	public void PrepareSubstage()
	{
		SetStageStatus(SpectroscopyExperiment.PREPARE_SUBSTAGE);

		HandleRotateState = false;
		HandleState = false;
		MountState = false;
		m_MessageBoxClose = false;
		m_FirstSelectObject = null;

		m_StartWaveLength = -1;
		m_EndWaveLength = -1;
		m_Accumulations = -1;
		m_SampleID = string.Empty;
		// The defaults appear in the fields, but m_StartWaveLength and the others stay -1 until
		// the user ends an edit, because setting text does not raise onEndEdit; with these three
		// filled in, opening the monitor focuses the Sample ID field first.
		m_StartWaveLengthInputField.text = "4000";
		m_EndWaveLengthInputField.text = "650";
		m_AccumulationsInputField.text = "4";
		m_SampleIDInputField.text = string.Empty;

		m_StartWaveLengthText.text = string.Empty;
		m_EndWaveLengthText.text = string.Empty;
		m_AccumulationsText.text = string.Empty;
		m_SampleIDText.text = string.Empty;

		m_StateText.text = string.Empty;
		m_StateText2.text = string.Empty;

		m_FirstSelectObject = null;
		m_MountSampleObj = null;

		if(!m_FTIR_Monitor_Canvas.activeSelf)
		{
			m_FTIR_Monitor_Canvas.SetActive(true);
		}

		if(!m_ProgramStartPopupPanelObj.activeSelf)
		{
			m_ProgramStartPopupPanelObj.SetActive(true);
		}

		// Resources.Load expects these sprites under a Resources folder at FTIRSprites/; the start
		// sprite is put back on both start screens so the monitor opens on the first screen.
		m_ProgramStartPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
		m_ProgramBackgroundPopupPanelObj.SetActive(false);
		m_ProgramPreviewPopupPanelObj.SetActive(false);
		m_ProgramScanPopupPanelObj.SetActive(false);
		m_ProgramScanResultPopupPanelObj.SetActive(false);
		m_ProgramBackgroundCorrectionPopupPanelObj.SetActive(false);
				
		if(!m_ProgramStartPanelObj.activeSelf)
		{
			m_ProgramStartPanelObj.SetActive(true);
		}

		m_ProgramStartPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
		m_ProgramBackgroundPanelObj.SetActive(false);
		m_ProgramPreviewPanelObj.SetActive(false);
		m_ProgramScanPanelObj.SetActive(false);

		if(!m_FTIR_Monitor_Canvas.activeSelf)
		{
			m_FTIR_Monitor_Canvas.SetActive(true);
		}

		if(m_MonitorDisplayPopupObj.activeSelf)
		{
			m_MonitorDisplayPopupObj.SetActive(false);
		}

		// Makes sure the instrument, its monitor and the FTIR group are visible; FinalizeSubstage
		// hides the group and the monitor canvas.
		if(!m_FTIR.activeSelf)
		{
			m_FTIR.SetActive(true);
		}

		if(!m_FTIRMonitor.activeSelf)
		{
			m_FTIRMonitor.SetActive(true);
		}

		if(!m_FTIRGroup.activeSelf)
		{
			m_FTIRGroup.SetActive(true);
		}

		// Poses are captured before anything moves so FinalizeSubstage can put the handle, mount,
		// dish and samples back where they began.
		m_OriginTransformList.Add(new ObjectOriginTransform(m_FTIR_Handle, m_FTIR_Handle.transform.position, m_FTIR_Handle.transform.eulerAngles));
		m_OriginTransformList.Add(new ObjectOriginTransform(m_FTIR_Mount, m_FTIR_Mount.transform.position, m_FTIR_Mount.transform.eulerAngles));
		m_OriginTransformList.Add(new ObjectOriginTransform(m_FTIR_Dish, m_FTIR_Dish.transform.position, m_FTIR_Dish.transform.eulerAngles));

		// Turns these parts into click targets (click control, mouse-over manager, collider)
		// rather than draggable objects.
		EnableObjectsClickController(m_FTIR_Handle, true);
		EnableObjectsClickController(m_FTIR_Mount, true);
		EnableObjectsClickController(m_FTIR_Dish, true);

		// Each sample becomes clickable and has its pose saved; an empty array simply skips this.
		for(int i = 0; i < m_SampleObj.Length; i++)
		{
			EnableObjectsClickController(m_SampleObj[i], true);
			m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleObj[i], m_SampleObj[i].transform.position, m_SampleObj[i].transform.eulerAngles));
		}

		// Switches off dragging and colliders on the lab glassware so only the FTIR parts respond
		// during this substage.
		EnableExperimentalInstrument(false);
		
		Button closeButtonComponent = m_MessageButtonObj.GetComponent<Button>();
		closeButtonComponent.onClick.AddListener(OnClickWarningPopupCloseButton);

		Button monitorButtonComponent = m_MonitorButtonObj.GetComponent<Button>();
		monitorButtonComponent.onClick.AddListener(OnClickMonitorPopupOpenButton);

		Button scanButtonComponent = m_ScanButtonObj.GetComponent<Button>();
		// Every program button goes to OnClickMonitorPopupClose with its own object, and that
		// method decides from m_State and the object's name what the click means.
		m_ScanClickAction = () => OnClickMonitorPopupClose(m_ScanButtonObj);
		scanButtonComponent.onClick.AddListener(m_ScanClickAction);

		Button backgroundButtonComponent = m_BackgroundButtonObj.GetComponent<Button>();
		m_BackgroundClickAction = () => OnClickMonitorPopupClose(m_BackgroundButtonObj);
		backgroundButtonComponent.onClick.AddListener(m_BackgroundClickAction);
	
		Button processButtonComponent = m_ProcessButtonObj.GetComponent<Button>();
		m_ProcessClickAction = () => OnClickMonitorPopupClose(m_ProcessButtonObj);
		processButtonComponent.onClick.AddListener(m_ProcessClickAction);

		Button baseLineButtonComponent = m_BaselineCorrectionButtonObj.GetComponent<Button>();
		m_BaselineClickAction = () => OnClickMonitorPopupClose(m_BaselineCorrectionButtonObj);
		baseLineButtonComponent.onClick.AddListener(m_BaselineClickAction);

		Button closePopupButtonComponent = m_ProgramPopupCloseButtonObj.GetComponent<Button>();
		closePopupButtonComponent.onClick.AddListener(OnClickMonitorPopupCloseButton);

		// onEndEdit hands over the edited text, which these delegates ignore; ValueChangeEnd reads
		// the display Text instead.
		m_StartWaveLengthEndEditAction = delegate {ValueChangeEnd(InputType.START_WAVELENGTH); };
		m_EndWaveLengthEndEditAction = delegate {ValueChangeEnd(InputType.END_WAVELENGTH); };
		m_AccumulationsEndEditAction = delegate {ValueChangeEnd(InputType.ACCUMULATION); };
		m_SampleIDEndEditAction = delegate {ValueChangeEnd(InputType.SAMPLE_ID); };
		m_StartWaveLengthInputField.onEndEdit.AddListener (m_StartWaveLengthEndEditAction);
		m_EndWaveLengthInputField.onEndEdit.AddListener (m_EndWaveLengthEndEditAction);
		m_AccumulationsInputField.onEndEdit.AddListener (m_AccumulationsEndEditAction);
		m_SampleIDInputField.onEndEdit.AddListener (m_SampleIDEndEditAction);
	}

	/// <summary>
	/// Reports results, unlocks the camera, resets flags and inputs, restores saved poses, removes
	/// click controllers, stops motion and highlights, hides the FTIR objects and detaches the
	/// listeners PrepareSubstage attached.
	/// </summary>
	public void FinalizeSubstage()
	{
		SetStageStatus(SpectroscopyExperiment.FINALIZE_SUBSTAGE);
		// Runs first so the proctor receives the GEvaluationFTIR flags gathered during the steps;
		// this method does not reset them.
		UpdateStatus();
		
		SingleSceneObject<GCameraDirector>.G.UnLock();

		HandleRotateState = false;
		HandleState = false;
		MountState = false;
		m_MessageBoxClose = false;
		m_FirstSelectObject = null;

		m_StartWaveLength = -1;
		m_EndWaveLength = -1;
		m_Accumulations = -1;
		m_SampleID = string.Empty;
		m_StartWaveLengthInputField.text = string.Empty;
		m_EndWaveLengthInputField.text = string.Empty;
		m_AccumulationsInputField.text = string.Empty;
		m_SampleIDInputField.text = string.Empty;

		m_StartWaveLengthText.text = string.Empty;
		m_EndWaveLengthText.text = string.Empty;
		m_AccumulationsText.text = string.Empty;
		m_SampleIDText.text = string.Empty;

		m_FirstSelectObject = null;
		m_MountSampleObj = null;

		// Writes back the world position and angles captured for every part in PrepareSubstage.
		foreach(ObjectOriginTransform objectTransform in m_OriginTransformList)
		{
			objectTransform.Object.transform.position = objectTransform.Position;
			objectTransform.Object.transform.eulerAngles = objectTransform.EulerAngle;
		}

		EnableObjectsClickController(m_FTIR_Handle, false);
		EnableObjectsClickController(m_FTIR_Mount, false);
		EnableObjectsClickController(m_FTIR_Dish, false);

		// 모든 코루틴을 중지 시킨다.
		StopAllCoroutines();

		// Tween이 남아있다면 모든 Tween을 그 자리에서 멈춘다. Finishing them would move the mount
		// or the sample to its spline end over the pose restored above.
		Pixelplacement.Tween.StopAll ();

		// A mount move stopped above never reaches its completion, which is what clears MoveState.
		MoveState = false;

		// 남아 있는 Highlighting이 있다면, 모든 Highligt를 종료한다.
		HighlightingSystem.HighlighterInteraction.TriggerAllOff ();

		// The monitor canvas is returned to the start screen and hidden together with the FTIR
		// group.
		if(m_FTIRGroup.activeSelf)
		{
			if(m_FTIR_Monitor_Canvas.activeSelf)
			{
				m_ProgramStartPanelObj.SetActive(true);
				m_ProgramStartPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
				m_ProgramBackgroundPanelObj.SetActive(false);
				m_ProgramPreviewPanelObj.SetActive(false);
				m_ProgramScanPanelObj.SetActive(false);
				m_FTIR_Monitor_Canvas.SetActive(false);
			}

			m_FTIRGroup.SetActive(false);
		}

		if(m_MonitorDisplayPopupObj.activeSelf)
		{
			m_MonitorDisplayPopupObj.SetActive(false);
		}

		// RemoveListener receives the same method groups and stored delegates that PrepareSubstage
		// added.
		Button closeButtonComponent = m_MessageButtonObj.GetComponent<Button>();
		closeButtonComponent.onClick.RemoveListener(OnClickWarningPopupCloseButton);

		Button monitorButtonComponent = m_MonitorButtonObj.GetComponent<Button>();
		monitorButtonComponent.onClick.RemoveListener(OnClickMonitorPopupOpenButton);

		Button scanButtonComponent = m_ScanButtonObj.GetComponent<Button>();
		scanButtonComponent.onClick.RemoveListener(m_ScanClickAction);

		Button backgroundButtonComponent = m_BackgroundButtonObj.GetComponent<Button>();
		backgroundButtonComponent.onClick.RemoveListener(m_BackgroundClickAction);
	
		Button processButtonComponent = m_ProcessButtonObj.GetComponent<Button>();
		processButtonComponent.onClick.RemoveListener(m_ProcessClickAction);

		Button baseLineButtonComponent = m_BaselineCorrectionButtonObj.GetComponent<Button>();
		baseLineButtonComponent.onClick.RemoveListener(m_BaselineClickAction);

		Button closePopupButtonComponent = m_ProgramPopupCloseButtonObj.GetComponent<Button>();
		closePopupButtonComponent.onClick.RemoveListener(OnClickMonitorPopupCloseButton);

		m_StartWaveLengthInputField.onEndEdit.RemoveListener (m_StartWaveLengthEndEditAction);
		m_EndWaveLengthInputField.onEndEdit.RemoveListener (m_EndWaveLengthEndEditAction);
		m_AccumulationsInputField.onEndEdit.RemoveListener (m_AccumulationsEndEditAction);
		m_SampleIDInputField.onEndEdit.RemoveListener (m_SampleIDEndEditAction);
	}

	/// <summary>
	/// Does nothing when obj has no Highlighter; enabling gives a steady yellow highlight with
	/// tweening off, and disabling switches the component off.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
	{
		if (obj.GetComponent<HighlightingSystem.Highlighter> () == null) {
			return;
		}

		HighlightingSystem.Highlighter	highlightComponent = obj.GetComponent<HighlightingSystem.Highlighter> ();
		highlightComponent.enabled = enable;
		highlightComponent.tween = !enable;
		highlightComponent.constant = enable;
		highlightComponent.constantColor = Color.yellow;
	}

	private void CompleteHighLight(GameObject obj)
	{
		HighlightObj(obj, false, null);
	}

	/// <summary>
	/// Stores the action CompleteAction runs at the end of the baseline correction step; a later
	/// call replaces an earlier action.
	/// </summary>
	public void SetCallback(UnityAction doneAction)
	{
		m_DoneAction = doneAction;
	}

	/// <summary>
	/// Points the camera director at obj's transform in look-at mode over translateTime seconds and
	/// calls CompleteCameraMove on arrival; a null obj leaves the camera alone.
	/// </summary>
	private void MoveCamera(GameObject obj, float translateTime)
	{
		if (obj == null) {
			return;
		}

		SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
		SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
		SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
		SingleSceneObject<GCameraDirector>.G.MoveToShootLocation (CompleteCameraMove);
	}
	
	public void OnClickWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive(false);
	}

	/// <summary>
	/// Walks the glassware groups: each group's own collider goes through
	/// EnableObjectsMeshCollider, and each direct child that has both ObjectDragControl and
	/// MeshCollider gets both toggled; children missing either component are left as they are, and
	/// grandchildren are not visited.
	/// </summary>
	public void EnableExperimentalInstrument(bool enable)
	{
		List<GameObject> glasswareObjectList = new List<GameObject>{ m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup};

		foreach(GameObject glasswareObj in glasswareObjectList)
		{
			EnableObjectsMeshCollider(glasswareObj, enable);

			for(int i = 0; i < glasswareObj.transform.childCount; i++)
			{
				GameObject obj = glasswareObj.transform.GetChild(i).gameObject;

				ObjectDragControl objectDrag = obj.GetComponent<ObjectDragControl>();
				MeshCollider meshCollider = obj.GetComponent<MeshCollider>();

				if(objectDrag != null && meshCollider != null)
				{
					objectDrag.enabled = enable;
					meshCollider.enabled = enable;
				}	
			}
		}
	}

	/// <summary>
	/// Enabling adds a MeshCollider when there is none (a new one starts enabled) or enables the
	/// existing one; disabling only switches an existing one off and never removes it.
	/// </summary>
	public void EnableObjectsMeshCollider(GameObject obj, bool enable)
	{
		if(enable)
		{
			if(obj.GetComponent<MeshCollider>() == null)
			{
				obj.AddComponent<MeshCollider>();
			}

			else if(obj.GetComponent<MeshCollider>() != null)
			{
				obj.GetComponent<MeshCollider>().enabled = enable;
			}
		}

		else
		{
			if(obj.GetComponent<MeshCollider>() != null)
			{
				obj.GetComponent<MeshCollider>().enabled = enable;
			}
		}
	}

	/// <summary>
	/// Adds the mouse-over manager when enabling and destroys it when disabling; DestroyImmediate
	/// removes it at once, so a later GetComponent in the same frame no longer finds it.
	/// </summary>
	public void EnableObjectMouseOverController(GameObject obj, bool enable)
	{
		if(enable)
		{
			if(obj.GetComponent<ObjectMouseOverManager>() == null)
			{
				obj.AddComponent<ObjectMouseOverManager>();
			}
		}

		else
		{
			if(obj.GetComponent<ObjectMouseOverManager>() != null)
			{
				DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
			}
		}
	}

	/// <summary>
	/// Always strips ObjectDragControl first so the object can be clicked but not dragged, then
	/// adds or removes the click control, mouse-over manager and collider together.
	/// DestroyImmediate is used because Destroy only takes effect at the end of the frame, and the
	/// GetComponent checks that follow would otherwise still see the old component.
	/// </summary>
	public void EnableObjectsClickController(GameObject obj, bool enable)
	{
		if(obj.GetComponent<ObjectDragControl>() != null)
		{
			DestroyImmediate(obj.GetComponent<ObjectDragControl>());
		}

		if(enable)
		{
			if(obj.GetComponent<ToolObjectClickControl>() == null)
			{
				obj.AddComponent<ToolObjectClickControl>();
			}
		}

		else
		{
			if(obj.GetComponent<ToolObjectClickControl>() != null)
			{
				DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
			}
		}

		EnableObjectMouseOverController(obj, enable);
		EnableObjectsMeshCollider(obj, enable);
	}

	/// <summary>
	/// Sets the step directly, without the name checks UpdateState applies.
	/// </summary>
	public void SetStageStatus (SpectroscopyExperiment m_Value)
    {
		m_State = m_Value;
    }

    public SpectroscopyExperiment GetStageStatus ()
    {
		return m_State;
    }
	
	/// <summary>
	/// Entry point for clicks on the FTIR parts, dispatched by object name; other names fall
	/// through the switch and do nothing. Clicking the sample that is already picked cancels the
	/// pick and clears its highlight and the dish's.
	/// </summary>
	public void OnClickEvent(GameObject obj)
	{
		if(m_FirstSelectObject == obj){
			HighlightObj(m_FirstSelectObject, false, null);
			HighlightObj(m_FTIR_Dish, false, null);
			m_FirstSelectObject = null;
			return;
		}
		
		switch(obj.name)
		{	
			// The handle cannot turn while the mount is moving, or while the mount is closed (a
			// warning asks the user to open it first). Each allowed click flips HandleRotateState
			// and rotates toward Euler (-90, 0, -37) when true or (-90, 0, -90) when false.
			case "IR_SpectrumHandle":
				if(MoveState)
				{
					return;
				}

				if(HandleState){
					ShowWarningMessageBox("핸들을 이동하기전에 시료접시와 팁이 닿아있지 않게 이동시켜야 합니다.");
					return;
				}

				HighlightObj(obj, false, null);
				HandleRotateState = !HandleRotateState;
				// Advances only in PREPARE_SUBSTAGE or OPEN_SPECTROMETER_HANDLE; it runs before
				// the rotation starts, so CompleteRotation later reads the new step.
				UpdateState(obj);
                
				RotateSpectrometerHandleObj(m_FTIR_Handle, HandleRotateState);

				break;

			// The mount moves only after the handle is turned over the dish; each click flips
			// HandleState, true closing the mount onto the dish and false opening it.
			case "IR_SpectrumMount":
				if(!HandleRotateState)
				{
					ShowWarningMessageBox("팁을 시료접시에 닿게 하기전에 핸들을 시료접시 위쪽으로 이동시켜야 합니다.");
					return;
				}

				HighlightObj(obj, false, null);
				HandleState = !HandleState;
				// UpdateState runs before the anchors are placed, so the end-anchor choice below
				// already sees the advanced step.
				UpdateState(obj);

				// Set here and cleared in CompletedMountAction, so the handle stays locked for the
				// whole 1.5-second move.
				MoveState = true;				
				
				// StartAnchor goes to the mount's current position and EndAnchor to one of the
				// handle's marker children, so the tween always runs from where the mount is to
				// the chosen pose: closing in CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE uses "Position
				// Close In Sample", any other close uses "Position Close", and opening uses
				// "Position Open".
				SplineAnchor[] anchors = m_MountSpline.GetComponentsInChildren<SplineAnchor>();

				foreach(SplineAnchor anc in anchors)
				{
					if(anc.name == "StartAnchor")
					{
						anc.gameObject.transform.position = obj.transform.position;
					}

					if(anc.name == "EndAnchor")
					{
						if(HandleState)
						{
							if(m_State != SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE)
							{
								anc.gameObject.transform.position = m_FTIR_Handle.transform.Find("Position Close").gameObject.transform.position;
							}
							
							else
							{
								anc.gameObject.transform.position = m_FTIR_Handle.transform.Find("Position Close In Sample").gameObject.transform.position;
							}
						}

						else
						{
							anc.gameObject.transform.position = m_FTIR_Handle.transform.Find("Position Open").gameObject.transform.position;
						}
					}
				}

				// Moves the mount from 0 to 1 along the spline in DEFAULT_MOVE_TIME seconds with
				// ease-in-out, then calls CompletedMountAction, which clears MoveState and may
				// advance the step.
				Pixelplacement.Tween.Spline(m_MountSpline, m_FTIR_Mount.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, CompletedMountAction);
				
				break;

			case "FTIRSample01":
			case "FTIRSample02":
			case "FTIRSample03":
			case "FTIRSample04":
				// Samples cannot be picked while the handle is turned or the mount is closed. A
				// pick happens only with no sample mounted; it stores the sample and gives it a
				// steady yellow highlight while it waits for a dish click.
				if(HandleState || HandleRotateState)
				{
					ShowWarningMessageBox("분석시료를 이동할 수 없습니다.");
                    return;
				}

				if(!MountState)
				{
					m_FirstSelectObject = obj;

					HighlightingSystem.Highlighter highlightComponent = obj.GetComponent<HighlightingSystem.Highlighter> ();
					highlightComponent.enabled = true;
					highlightComponent.tween = false;
					highlightComponent.constant = true;
					highlightComponent.constantColor = Color.yellow;
				}

				break;

			// The dish acts only when a sample is picked: it clears both highlights and flips
			// MountState; true runs the sample along m_SampleSpline from 0 to 1 onto the dish,
			// false runs it back from 1 to 0, and CompletedSampleMountAction follows either way.
			case "IR_Spectrum_dish02":
				if(HandleState || HandleRotateState)
				{
					ShowWarningMessageBox("분석시료를 이동할 수 없습니다.");
                    return;
				}

				if(m_FirstSelectObject != null)
				{
					HighlightObj(m_FirstSelectObject, false, null);
					HighlightObj(obj, false, null);
					
					MountState = !MountState;

					if(MountState)
					{
						Pixelplacement.Tween.Spline(m_SampleSpline, m_FirstSelectObject.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, CompletedSampleMountAction);	
					}

					else
					{
						Pixelplacement.Tween.Spline(m_SampleSpline, m_FirstSelectObject.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, CompletedSampleMountAction);	
					}
				}
				
				break;
		}
	}

	/// <summary>
	/// Starts a rotation of obj to Euler (-90, 0, -37) when rotating is true or (-90, 0, -90) when
	/// false; CompleteRotation receives the flag at the end.
	/// </summary>
	private void RotateSpectrometerHandleObj(GameObject obj, bool rotating)
	{
		if(rotating)
		{
			StartCoroutine (RotateObj (obj, new Vector3 (-90, 0, -37), true, rotating, CompleteRotation));
		}

		else
		{
			StartCoroutine (RotateObj (obj, new Vector3 (-90, 0, -90), true, rotating, CompleteRotation));
		}
	}

	private void OpenCloseSpectrometerMountObj(GameObject obj, bool state)
	{
		if(state)
		{
			StartCoroutine (RotateObj (obj, new Vector3 (-90, 0, -37), true, state, CompleteRotation));
		}

		else
		{
			StartCoroutine (RotateObj (obj, new Vector3 (-90, 0, -90), true, state, CompleteRotation));
		}
	}

	/// <summary>
	/// Waits MAX_HIGHLIGHT_TIME seconds, then hands obj to callback.
	/// </summary>
	private IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
	{
		yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
       	callback(obj);
	}

	/// <summary>
	/// Each frame lerps from the object's current rotation toward the target by
	/// elapsed/MAX_ROTATION_TIME, so the turn eases out; 0.5 s in, for example, a frame covers a
	/// quarter of the remaining angle. Quaternion.Lerp clamps the fraction at 1, which the last
	/// pass exceeds, leaving the object exactly on target, and the callback runs only when state is
	/// true.
	/// </summary>
	private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, Action<GameObject, bool> callback)
	{
		float elapsedTime = 0;

		while(elapsedTime <= MAX_ROTATION_TIME)
		{
			elapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
			yield return null;
		}

		if(state)
		{
			callback(obj, rotating);
		}
	}

	/// <summary>
	/// Advances the step when a rotation finishes: returning the handle in
	/// MOVE_HANDLE_TO_ORIGIN_POSITION leads to the sample step through m_SampleObj[0], and turning
	/// it over the dish in MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE leads to the close step through the
	/// mount; other steps keep their state.
	/// </summary>
	private void CompleteRotation(GameObject obj, bool rotating)
	{
		switch (m_State) {
			case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH:
				break;

			case SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE:
				break;

			case SpectroscopyExperiment.MOVE_HANDLE_TO_ORIGIN_POSITION:
				UpdateState (m_SampleObj[0]);
				break;

			case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE:
				UpdateState (m_FTIR_Mount);
				break;
		}
	}

	/// <summary>
	/// Runs after a sample finishes moving in either direction; it clears the pick, and in
	/// MOVE_SAMPLE_TO_SAMPLE_DISH moves on to placing the handle over the dish.
	/// </summary>
	private void CompletedSampleMountAction(GameObject obj)
	{
		m_FirstSelectObject = null;

		switch(m_State)
		{
			case SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH:
				UpdateState (m_FTIR_Handle);
				break;
		}
	}

	/// <summary>
	/// Called when the scan sprite sequence ends. In CLICK_SCAN_BUTTON, when the finished panel's
	/// name contains "Program Scan", it switches to the result screen, clears the status texts,
	/// advances to CLICK_PROCESS and copies the start, end and sample ID texts onto both result
	/// panels; a field left empty keeps whatever text the panel already had.
	/// </summary>
	private void CompletedScanAction(GameObject obj)
	{
		switch (m_State) {
			case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
				if (obj.name.Contains ("Program Scan")) {
					
					m_ProgramScanResultPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/05_FTIR_Sample_Scan_Result");
					
					m_ProgramStartPopupPanelObj.SetActive(false);
					m_ProgramBackgroundPopupPanelObj.SetActive(false);
					m_ProgramPreviewPopupPanelObj.SetActive(false);
					m_ProgramScanPopupPanelObj.SetActive(false);

					m_StateText.text = string.Empty;
					m_StateText2.text = string.Empty;

					m_ProgramScanResultPopupPanelObj.SetActive(true);
					m_ProgramScanResultPanelObj.SetActive(true);
					m_MonitorDisplayPopupObj.SetActive(true);

					UpdateState(m_ProcessButtonObj);

					if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramScanResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject != null)
						{
							m_ProgramScanResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
						}

						if(m_ProgramScanResultPanelObj.transform.Find("StartWavelengthText").gameObject != null)
						{
							m_ProgramScanResultPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
						}
					}

					if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramScanResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject != null)
						{
							m_ProgramScanResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
						}

						if(m_ProgramScanResultPanelObj.transform.Find("EndWavelengthText").gameObject != null)
						{
							m_ProgramScanResultPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
						}
					}

					if(m_SampleIDInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramScanResultPopupPanelObj.transform.Find("SampleIDText").gameObject != null)
						{
							m_ProgramScanResultPopupPanelObj.transform.Find("SampleIDText").gameObject.GetComponent<Text>().text = m_SampleIDInputText.GetComponent<Text>().text;
						}

						if(m_ProgramScanResultPanelObj.transform.Find("SampleIDText").gameObject != null)
						{
							m_ProgramScanResultPanelObj.transform.Find("SampleIDText").gameObject.GetComponent<Text>().text = m_SampleIDInputText.GetComponent<Text>().text;
						}
					}
				}

				break;
		}
	}

	/// <summary>
	/// Runs at the end of every mount spline move and also after the background sprite sequence
	/// started by ProcessBackground; it clears MoveState, then acts on the current step.
	/// </summary>
	private void CompletedMountAction(GameObject obj)
	{
		MoveState = false;
		
		switch(m_State)
		{
			// Closing the mount with the handle turned leads on to the monitor step.
			case SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE:
				if(HandleRotateState && HandleState)
				{
					UpdateState(m_MonitorObj);
				}
				break;
			
			// Opening the mount while the monitor step waits sends the user back to closing it;
			// closing again returns to CLICK_MONITOR through the case above.
			case SpectroscopyExperiment.CLICK_MONITOR:
				if(!HandleRotateState || !HandleState)
				{
					m_State = SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE;
				}
				break;

			// The mount is not this step's trigger (the handle is), so UpdateState leaves the step
			// here until the handle is clicked.
			case SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE:
				UpdateState (m_FTIR_Mount);
				break;

			case SpectroscopyExperiment.MOVE_HANDLE_TO_ORIGIN_POSITION:
				break;

			case SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH:
				break;

			case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE:
				UpdateState (m_FTIR_Mount);
				break;

			// With the sample under the closed mount, this moves to the monitor step, puts the
			// preview screen with the start sprite on the instrument and records SAMPLE_MOUNT for
			// the evaluation.
			case SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE:
				UpdateState (m_MonitorObj);
				
				m_ProgramStartPanelObj.SetActive(false);
				m_ProgramBackgroundPanelObj.SetActive(false);
				m_ProgramPreviewPanelObj.SetActive(true);
				
				m_ProgramPreviewPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
				m_ProgramPreviewPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");

				m_ProgramScanPanelObj.SetActive(false);

				SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_MOUNT = true;
				break;

			// Opening the mount here drops back to the close step and withdraws SAMPLE_MOUNT;
			// closing again sets it once more.
			case SpectroscopyExperiment.CLICK_MONITOR_IN_SAMPLE:
				if(!HandleRotateState || !HandleState)
				{
					m_State = SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE;
					SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_MOUNT = false;
				}
				break;

			// Reached from ProcessBackground's callback rather than a mount move. It shows the
			// finished background screen and copies InputField.text into the confirmed-value
			// labels, so the 4000, 650 and 4 defaults show even if never edited. It then closes
			// the popup, unlocks the camera and advances to OPEN_SPECTROMETER_HANDLE.
			case SpectroscopyExperiment.CLICK_BACKGROUND_BUTTON:
				m_ProgramStartPopupPanelObj.SetActive(false);
				m_ProgramBackgroundPopupPanelObj.SetActive(true);
				m_ProgramPreviewPopupPanelObj.SetActive(false);
				m_ProgramScanPopupPanelObj.SetActive(false);
				m_ProgramScanResultPopupPanelObj.SetActive(false);

				m_StartWaveLengthText.text = m_StartWaveLengthInputField.text;
				m_EndWaveLengthText.text = m_EndWaveLengthInputField.text;
				m_AccumulationsText.text = m_AccumulationsInputField.text;
				m_SampleIDText.text = m_SampleIDInputField.text;

				m_ProgramBackgroundPanelObj.SetActive(true);
				m_ProgramStartPanelObj.SetActive(false);
				m_ProgramPreviewPanelObj.SetActive(false);
				m_ProgramScanPanelObj.SetActive(false);
				
				m_MonitorDisplayPopupObj.SetActive(false);

				SingleSceneObject<GCameraDirector>.G.UnLock();

				UpdateState (m_FTIR_Mount);

				break;
		}
	}

	private void CompleteCameraMove()
	{
		switch(m_State)
		{
			case SpectroscopyExperiment.CLICK_MONITOR:
				break;

			case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
				
				break;
		}
	}
	
	private void ValueChangeCheck(InputType type)
	{
	}

	/// <summary>
	/// Handles the end of an edit. For the numeric fields the display text must be an integer,
	/// since int.Parse throws otherwise; the value is echoed to its label and focus moves on from
	/// start to end to accumulations to sample ID. The evaluation flag is set even when the field
	/// was left empty, in which case the stored value stays as it was (-1 after PrepareSubstage).
	/// </summary>
	private void ValueChangeEnd(InputType type)
	{
		switch(type)
		{
			case InputType.START_WAVELENGTH:
				if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
				{
					m_StartWaveLength = int.Parse(m_StartWaveLengthInputText.GetComponent<Text>().text);
					m_StartWaveLengthText.text = m_StartWaveLength.ToString ();
				}

				m_EndWaveLengthInputField.ActivateInputField();
				SingleSceneObject<GEvaluationFTIR>.G.STRAT_WAVELENGTH = true;
				break;

			case InputType.END_WAVELENGTH:
				if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
				{
					m_EndWaveLength = int.Parse(m_EndWaveLengthInputText.GetComponent<Text>().text);
					m_EndWaveLengthText.text = m_EndWaveLength.ToString ();
				}

				m_AccumulationsInputField.ActivateInputField();
				SingleSceneObject<GEvaluationFTIR>.G.END_WAVELENGTH = true;
				break;

			case InputType.ACCUMULATION:
				if(m_AccumulationsInputText.GetComponent<Text>().text != string.Empty)
				{
					m_Accumulations = int.Parse(m_AccumulationsInputText.GetComponent<Text>().text);
					m_AccumulationsText.text = m_Accumulations.ToString ();
				}

				m_SampleIDInputField.ActivateInputField();
				SingleSceneObject<GEvaluationFTIR>.G.ACCUMULATIONS = true;
				break;

			// The sample ID is stored as typed, empty included, and ends the focus chain.
			case InputType.SAMPLE_ID:
				m_SampleID = m_SampleIDInputText.GetComponent<Text>().text;
				m_SampleIDText.text = m_SampleID;
				SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_ID = true;
				break;
		}
	}

	/// <summary>
	/// Opens the monitor popup for the current step and locks the camera; steps not listed only
	/// show the popup.
	/// </summary>
	public void OnClickMonitorPopupOpenButton()
	{
		switch(m_State)
		{
			// Shows the start screen and focuses the first empty field in the order start, end,
			// accumulations, sample ID; with PrepareSubstage's defaults that is the sample ID
			// field, and when all four are filled no field gets focus.
			case SpectroscopyExperiment.CLICK_MONITOR:
				SingleSceneObject<GCameraDirector>.G.Lock();

				// 입력하는 곳 추가 기능
				m_ProgramStartPopupPanelObj.SetActive(true);
				m_ProgramBackgroundPopupPanelObj.SetActive(false);
				m_ProgramPreviewPopupPanelObj.SetActive(false);
				m_ProgramScanPopupPanelObj.SetActive(false);
				m_ProgramScanResultPopupPanelObj.SetActive(false);

				m_MonitorDisplayPopupObj.SetActive(true);

				if(m_StartWaveLengthInputField.text == string.Empty)
				{
					m_StartWaveLengthInputField.ActivateInputField();
				}

				else if(m_EndWaveLengthInputField.text == string.Empty)
				{
					m_EndWaveLengthInputField.ActivateInputField();
				}

				else if(m_AccumulationsInputField.text == string.Empty)
				{
					m_AccumulationsInputField.ActivateInputField();
				}

				else if(m_SampleIDInputField.text == string.Empty)
				{
					m_SampleIDInputField.ActivateInputField();
				}

				break;

			// Shows the preview screen; the inputs are not offered again.
			case SpectroscopyExperiment.CLICK_MONITOR_IN_SAMPLE:
				SingleSceneObject<GCameraDirector>.G.Lock();

				// 입력을 무시한다.
				m_ProgramStartPopupPanelObj.SetActive(false);
				m_ProgramBackgroundPopupPanelObj.SetActive(false);
				m_ProgramPreviewPopupPanelObj.SetActive(true);
				m_ProgramScanPopupPanelObj.SetActive(false);
				m_ProgramScanResultPopupPanelObj.SetActive(false);

				m_MonitorDisplayPopupObj.SetActive(true);
				break;
			
			// Reached when the first Scan press re-opens the popup: it puts the preview sprite on
			// both screens, writes "Previewing : <id> (Sample)" into both status texts and copies
			// the start and end wavelengths where given.
			case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
				SingleSceneObject<GCameraDirector>.G.Lock();
				
				m_ProgramStartPopupPanelObj.SetActive(false);
				m_ProgramBackgroundPopupPanelObj.SetActive(false);
				m_ProgramPreviewPopupPanelObj.SetActive(true);

				m_ProgramPreviewPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/03_FTIR_Sample_Preview");
				m_ProgramPreviewPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/03_FTIR_Sample_Preview");

				m_StateText.text = "Previewing : " + m_SampleID + " (Sample)";
				m_StateText2.text = "Previewing : " + m_SampleID + " (Sample)";

				m_ProgramScanPopupPanelObj.SetActive(false);
				m_ProgramScanResultPopupPanelObj.SetActive(false);

				m_MonitorDisplayPopupObj.SetActive(true);

				if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
				{
					if(m_ProgramPreviewPopupPanelObj.transform.Find("StartWavelengthText").gameObject != null)
					{
						m_ProgramPreviewPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
					}

					if(m_ProgramPreviewPanelObj.transform.Find("StartWavelengthText").gameObject != null)
					{
						m_ProgramPreviewPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
					}
				}

				if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
				{
					if(m_ProgramPreviewPopupPanelObj.transform.Find("EndWavelengthText").gameObject != null)
					{
						m_ProgramPreviewPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
					}

					if(m_ProgramPreviewPanelObj.transform.Find("EndWavelengthText").gameObject != null)
					{
						m_ProgramPreviewPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
					}
				}

				break;

			// While the scan runs, re-opening leaves the scan popup as it is and hides the other
			// screens, the result included.
			case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
				SingleSceneObject<GCameraDirector>.G.Lock();

				m_ProgramStartPopupPanelObj.SetActive(false);
				m_ProgramBackgroundPopupPanelObj.SetActive(false);
				m_ProgramPreviewPopupPanelObj.SetActive(false);
				m_ProgramScanResultPopupPanelObj.SetActive(false);

				m_MonitorDisplayPopupObj.SetActive(true);
				break;

			default:
				m_MonitorDisplayPopupObj.SetActive(true);
				break;
		}
	}
	
	/// <summary>
	/// Handles every program button; each step accepts only its own button by name and ignores the
	/// rest.
	/// </summary>
	public void OnClickMonitorPopupClose(GameObject obj)
	{
		switch(m_State)
		{
			case SpectroscopyExperiment.CLICK_MONITOR:
				// UpdateState goes before ProcessBackground so that when the sequence ends about 3
				// seconds later, CompletedMountAction finds CLICK_BACKGROUND_BUTTON; the camera is
				// unlocked right away while the popup stays up.
				if(obj.name.Contains("Background Button"))
				{
					SingleSceneObject<GEvaluationFTIR>.G.BACKGROUND_MEASUREMENT = true;

					UpdateState(m_BackgroundButtonObj);
					
					// Change popup panel
					m_ProgramStartPopupPanelObj.SetActive(false);
					m_ProgramBackgroundPopupPanelObj.SetActive(true);
					
					m_ProgramBackgroundPanelObj.SetActive(true);
					
					m_ProgramPreviewPopupPanelObj.SetActive(false);
					m_ProgramScanPopupPanelObj.SetActive(false);
					m_ProgramScanResultPopupPanelObj.SetActive(false);
					m_MonitorDisplayPopupObj.SetActive(true);

					ProcessBackground();

					SingleSceneObject<GCameraDirector>.G.UnLock();
				}

				break;

			case SpectroscopyExperiment.CLICK_MONITOR_IN_SAMPLE:
				// The first Scan press only moves to the preview step, then re-opens the popup,
				// which now takes the CLICK_SCAN_BUTTON_PREVIEW branch; swapping these two calls
				// would show the wrong screen.
				if(obj.name.Contains("Scan Button"))
				{
					UpdateState(m_ScanButtonObj);
					OnClickMonitorPopupOpenButton();
				}

				break;

			case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
				// The second Scan press records SCAN and moves to CLICK_SCAN_BUTTON before the
				// sprite sequence starts, so CompletedScanAction finds that step; the scan screens
				// then show "Scanining : <id>".
				if(obj.name.Contains("Scan Button"))
				{
					SingleSceneObject<GEvaluationFTIR>.G.SCAN = true;

					UpdateState(m_ScanButtonObj);
					SingleSceneObject<GCameraDirector>.G.UnLock();
				
					ProcessScan();

					m_ProgramStartPopupPanelObj.SetActive(false);
					m_ProgramBackgroundPopupPanelObj.SetActive(false);
					m_ProgramPreviewPopupPanelObj.SetActive(false);
					m_ProgramScanPopupPanelObj.SetActive(true);
				
					m_ProgramScanPanelObj.SetActive(true);
				
					m_StateText.text = "Scanining : " + m_SampleID;
					m_StateText2.text = "Scanining : " + m_SampleID;

					m_ProgramScanResultPopupPanelObj.SetActive(false);

					m_MonitorDisplayPopupObj.SetActive(true);

					if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramScanPopupPanelObj.transform.Find("StartWavelengthText").gameObject != null)
						{
							m_ProgramScanPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
						}

						if(m_ProgramScanPanelObj.transform.Find("StartWavelengthText").gameObject != null)
						{
							m_ProgramScanPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
						}
					}

					if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramScanPopupPanelObj.transform.Find("EndWavelengthText").gameObject != null)
						{
							m_ProgramScanPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
						}

						if(m_ProgramScanPanelObj.transform.Find("EndWavelengthText").gameObject != null)
						{
							m_ProgramScanPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
						}
					}
				}

				break;

			case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
				break;

			// Shows the scan result with the baseline correction popup over it and advances to the
			// correction step.
			case SpectroscopyExperiment.CLICK_PROCESS:
				if(obj.name.Contains("Process Button"))
				{
					SingleSceneObject<GCameraDirector>.G.UnLock();
					
					m_ProgramStartPopupPanelObj.SetActive(false);
					m_ProgramBackgroundPopupPanelObj.SetActive(false);
					m_ProgramPreviewPopupPanelObj.SetActive(false);
					m_ProgramScanPopupPanelObj.SetActive(false);
					m_ProgramScanResultPopupPanelObj.SetActive(true);
					m_ProgramBackgroundCorrectionPopupPanelObj.SetActive(true);
					
					m_MonitorDisplayPopupObj.SetActive(true);

					UpdateState(m_BaselineCorrectionButtonObj);
				}

				break;
			
			case SpectroscopyExperiment.CLICK_BASELINE_CORRECTION:
				// Records BASELINE_CORRECTION and shows the corrected result; the second sample ID
				// label gets "_1" appended, so an ID "S1" appears as "S1" and "S1_1".
				// m_MessageBoxClose is set right before CompleteAction so the story box closes and
				// the done callback runs.
				if(obj.name.Contains("Baseline Correction Button"))
				{
					SingleSceneObject<GEvaluationFTIR>.G.BASELINE_CORRECTION = true;

					SingleSceneObject<GCameraDirector>.G.UnLock();

					m_ProgramStartPopupPanelObj.SetActive(false);
					m_ProgramBackgroundPopupPanelObj.SetActive(false);
					m_ProgramPreviewPopupPanelObj.SetActive(false);
					m_ProgramScanPopupPanelObj.SetActive(false);
					m_ProgramScanResultPopupPanelObj.SetActive(false);
					m_ProgramBackgroundCorrectionResultPopupPanelObj.SetActive(true);
					
					m_ProgramBackgroundCorrectionResultPanelObj.SetActive(true);
					
					if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
						}
						
						if(m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("StartWavelengthText").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
						}
					}
					
					if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
						}
						
						if(m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("EndWavelengthText").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
						}
					}
					
					if(m_SampleIDInputText.GetComponent<Text>().text != string.Empty)
					{
						if(m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID1Text").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID1Text").gameObject.GetComponent<Text>().text = m_SampleIDInputText.GetComponent<Text>().text;
						}
						
						if(m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID2Text").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID2Text").gameObject.GetComponent<Text>().text = m_SampleIDInputText.GetComponent<Text>().text + "_1";
						}

						if(m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID1Text").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID1Text").gameObject.GetComponent<Text>().text = m_SampleIDInputText.GetComponent<Text>().text;
						}
						
						if(m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID2Text").gameObject != null)
						{
							m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID2Text").gameObject.GetComponent<Text>().text = m_SampleIDInputText.GetComponent<Text>().text + "_1";
						}
					}
					
					m_ProgramBackgroundCorrectionPopupPanelObj.SetActive(false);
					m_MonitorDisplayPopupObj.SetActive(true);
					
					m_MessageBoxClose = true;
					CompleteAction();
				}
				
				break;
		}
	}

	/// <summary>
	/// Closes the popup and unlocks the camera without changing the step, so reopening continues
	/// where it left off.
	/// </summary>
	public void OnClickMonitorPopupCloseButton()
	{
		SingleSceneObject<GCameraDirector>.G.UnLock();
		m_MonitorDisplayPopupObj.SetActive(false);
	}

	/// <summary>
	/// Runs the background sprite sequence on the background popup and calls CompletedMountAction
	/// when it ends.
	/// </summary>
	public void ProcessBackground()
	{
		StartCoroutine(ChangeImgWaitForSeconds (m_ProgramBackgroundPopupPanelObj, CompletedMountAction));    
	}

	/// <summary>
	/// Runs the scan sprite sequence on the scan popup and calls CompletedScanAction when it ends.
	/// </summary>
	public void ProcessScan()
	{
		StartCoroutine(ChangeImgWaitForSeconds (m_ProgramScanPopupPanelObj, CompletedScanAction));    
	}

	/// <summary>
	/// Plays a four-frame progress sequence on obj and the matching instrument panel, chosen by
	/// whether obj's name contains "Background" (checked first) or "Scan". Frames 025, 050, 075 and
	/// 100 appear at 0.5, 1.0, 1.5 and 2.0 seconds; the fifth pass changes nothing but adds one
	/// more wait, so callback runs at 3.0 seconds. An obj matching neither name only waits.
	/// </summary>
	private IEnumerator ChangeImgWaitForSeconds(GameObject obj, Action<GameObject> callback)
	{
        int count = 0;

		yield return new WaitForSeconds(DEFAULT_SCAN_TIME);
		
        while (count < 5)
        {
			count++;

			switch(count)
			{
				case 1:
					// Only the first background frame copies the start and end wavelengths, where
					// given, onto both background screens; later frames change only the sprite.
					if(obj.name.Contains("Background"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_025");
						m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_025");

						if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
						{
							if(obj.transform.Find("StartWavelengthText").gameObject != null)
							{
								obj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
							}

							if(m_ProgramBackgroundPanelObj.transform.Find("StartWavelengthText").gameObject != null)
							{
								m_ProgramBackgroundPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
							}
						}

						if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
						{
							if(obj.transform.Find("EndWavelengthText").gameObject != null)
							{
								obj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
							}

							if(m_ProgramBackgroundPanelObj.transform.Find("EndWavelengthText").gameObject != null)
							{
								m_ProgramBackgroundPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text = m_EndWaveLengthInputText.GetComponent<Text>().text;
							}
						}
					}

					else if(obj.name.Contains("Scan"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_025");
						m_ProgramScanPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_025");
					}
					
					break;

				case 2:
					if(obj.name.Contains("Background"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_050");
						m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_050");
					}

					else if(obj.name.Contains("Scan"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_050");
						m_ProgramScanPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_050");
					}
					break;

				case 3:
					if(obj.name.Contains("Background"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_075");
						m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_075");
					}

					else if(obj.name.Contains("Scan"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_075");
						m_ProgramScanPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_075");
					}
					break;

				case 4:
					if(obj.name.Contains("Background"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_100");
						m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_100");
					}

					else if(obj.name.Contains("Scan"))
					{
						obj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_100");
						m_ProgramScanPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_100");
					}
					break;

				default:
					break;
			}

			yield return new WaitForSeconds(DEFAULT_SCAN_TIME);
		}

		if(callback != null)
		{
			callback(obj);
		}
    }

	/// <summary>
	/// Closes the story message box only when m_MessageBoxClose was set, then runs the done action
	/// once and clears it, so a repeated call does nothing more.
	/// </summary>
	private void CompleteAction()
	{
		if(m_MessageBoxClose)
		{
			m_MessageBoxClose = false;
			
			MessageBoxController<GMessageBoxStory>.G.CloseMessage();
		}

		if(m_DoneAction != null)
		{
			m_DoneAction();
			m_DoneAction = null;
		}
	}

	/// <summary>
	/// Moves one step forward only when obj is the trigger the current step waits for; any other
	/// object, or a step past CLICK_BASELINE_CORRECTION, leaves m_State unchanged. The first six
	/// steps compare names exactly and the later ones use Contains, so "FTIRSample03" passes the
	/// sample step.
	/// </summary>
	private void UpdateState(GameObject obj)
	{
		switch (m_State) {

			// 준비물을 배치하고 기기를 서브스테이지에 배치
			case SpectroscopyExperiment.PREPARE_SUBSTAGE:
				if(obj.name == "IR_SpectrumHandle")
				{
					m_State = SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH;
				}
				break;

			// 시료접시에 핸들을 배치
			case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH:
				if(obj.name == "IR_SpectrumMount")
				{
					m_State = SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE;
				}
				break;
			
			// 시료접시에 핸들 팁(크리스탈)을 맞붙이기(CLOSE)
			case SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE:
				if(obj.name == "Monitor Screen")
				{
					m_State = SpectroscopyExperiment.CLICK_MONITOR;
				}
				break;
			
			// 분광광도계 조작
			case SpectroscopyExperiment.CLICK_MONITOR:
				if(obj.name == "Background Button")
				{
					m_State = SpectroscopyExperiment.CLICK_BACKGROUND_BUTTON;
				}
				break;
			
			// 기본신호(BACKGROUND) 측정 조작
			case SpectroscopyExperiment.CLICK_BACKGROUND_BUTTON:
				if(obj.name == "IR_SpectrumMount")
				{
					m_State = SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE;
				}
				break;
			
			// 시료접시에 핸들 팁(크리스탈)을 떼어놓기(OPEN)
			case SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE:
				if(obj.name == "IR_SpectrumHandle")
				{
					m_State = SpectroscopyExperiment.MOVE_HANDLE_TO_ORIGIN_POSITION;
				}
				break;
			
			// 핸들을 원위치로 배치 (With 미리 조작해 놓은 분광광도계 시료)
			case SpectroscopyExperiment.MOVE_HANDLE_TO_ORIGIN_POSITION:
				if(obj.name.Contains("FTIRSample"))
				{
					m_State = SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH;
				}
				break;
			
			// 시료(SAMPLE)를 시료접시에 배치
			case SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH:
				if(obj.name.Contains("IR_SpectrumHandle"))
				{
					m_State = SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE;
				}
				break;
			
			// 시료접시에 핸들을 배치 (With SAMPLE)
			case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE:
				if(obj.name.Contains("IR_SpectrumMount"))
				{
					m_State = SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE;
				}
				break;
			
			// 시료접시에 핸들 팁(크리스탈)을 맞붙이기(CLOSE)
			case SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE:
				if(obj.name.Contains("Monitor Screen"))
				{
					m_State = SpectroscopyExperiment.CLICK_MONITOR_IN_SAMPLE;
				}
				break;
			
			// 분광광도계 조작 (With SAMPLE)
			case SpectroscopyExperiment.CLICK_MONITOR_IN_SAMPLE:
				if(obj.name.Contains("Scan Button"))
				{
					m_State = SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW;
				}
				break;
			
			// 예시측정(PREVIEW) 조작
			case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
				if(obj.name.Contains("Scan Button"))
				{
					m_State = SpectroscopyExperiment.CLICK_SCAN_BUTTON;
				}
				break;
			
			// 시료측정(SCAN) 조작
			case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
				if(obj.name.Contains("Process Button"))
				{
					m_State = SpectroscopyExperiment.CLICK_PROCESS;
				}
				break;
			
			// 시료측정(SCAN) 그래프 확인 조작
			case SpectroscopyExperiment.CLICK_PROCESS:
				if(obj.name.Contains("Baseline Correction Button"))
				{
					m_State = SpectroscopyExperiment.CLICK_BASELINE_CORRECTION;
				}
				break;
		}
	}

	/// <summary>
	/// Shows msg in the warning box; the step does not change.
	/// </summary>
	private void ShowWarningMessageBox(string msg)
	{
		m_WarningMessageBoxObj.SetActive(true);
		m_MessageText.text = msg;
	}

	/// <summary>
	/// Sends one entry per FTIR check to the proctor: background, mount, the four inputs taken
	/// together, scan and baseline. A set flag is sent as (false, 8, 0) and an unset one as (true,
	/// 0, 0).
	/// </summary>
	private void UpdateStatus()
	{
		GEvaluationFTIR instance = SingleSceneObject<GEvaluationFTIR>.G;
		
		if(instance.BACKGROUND_MEASUREMENT == true)
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.BACKGROUND", false, 8, 0);
		}
		
		else
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.BACKGROUND", true, 0, 0);
		}
		
		if(instance.SAMPLE_MOUNT == true)
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.MOUNT", false, 8, 0);
		}
		
		else
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.MOUNT", true, 0, 0);
		}
		
		// The input check counts only when all four input flags are set; any one missing sends the
		// unset form.
		if(instance.STRAT_WAVELENGTH == true && instance.END_WAVELENGTH == true && instance.ACCUMULATIONS == true && instance.SAMPLE_ID == true)
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.INPUT", false, 8, 0);
		}
		
		else
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.INPUT", true, 0, 0);
		}
		
		
		if(instance.SCAN == true)
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.SCAN", false, 8, 0);
		}
		
		else
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.SCAN", true, 0, 0);
		}
		
		if(instance.BASELINE_CORRECTION == true)
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.BASELINE", false, 8, 0);
		}
		
		else
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorSpectroscopyExperiment>().UpdateStatus("FTIR.BASELINE", true, 0, 0);
		}
	}
}
