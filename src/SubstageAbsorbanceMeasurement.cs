/*
 * Drives a UV-VIS absorbance-measurement step as a small state machine: each public step method
 * stores an AbsorbanceMeasurement value in m_State, and the UI and camera callbacks branch on that
 * value. PrepareSubstage shows the instrument and its monitor UI, hides the cuvettes and other
 * instruments, and wires the button and input listeners; FinalizeSubstage stops coroutines and
 * tweens and removes those listeners. The usual path is MoveCameraPanel, a click on Button_6, then
 * ExecuteAnalysisProgram, entering a wavelength, auto zero, and finally SelectMeasure and the
 * measure button. Steps report completion through CompleteAction, which closes the story message
 * box and runs the one-shot callback from SetCallback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Pixelplacement;
using Pixelplacement.TweenSystem;

using HighlightingSystem;
using UnityEngine.Events;

public class SubstageAbsorbanceMeasurement : MonoBehaviour
{
	#region Component Settings

	#region OutGame Object Settings

	/// <summary>
	/// Public scene references; PrepareSubstage reads nearly all of them, so they must be assigned
	/// before it runs.
	/// </summary>
	public GameObject m_CameraDirector;
	public GameObject m_GlasswareGroup01;
	public GameObject m_GlasswareGroup02;
	public GameObject m_GlasswareGroup03;
	public GameObject m_GlasswareGroup04;
	public GameObject m_SampleGroup;
	public GameObject m_DishPipetteGroup;
	public GameObject m_PipetteGroup;

	public GameObject m_UVVISGroup;
	public GameObject m_CommunicationButton;
	public GameObject m_MonitorObj;

	public GameObject m_UVVIS_Monitor_Canvas;
	public GameObject m_MonitorButtonObj;
	public GameObject m_WaveLengthPanelObj;

	public GameObject m_WavelengthTextObj;
	public GameObject m_AutoZeroPanelObj;
	public GameObject m_MeasurePanelObj;
	public GameObject m_NewSTCPanelObj;
	public GameObject m_STCPanelObj;
	public GameObject m_STCResultPanelObj;
	public InputField m_WavelengthInputField;
	public GameObject m_WavelengthInputTextObj;

	public GameObject m_MonitorDisplayObj;
	public GameObject m_WavelengthObj;
	public GameObject m_AutoZeroButtonObj;
	public GameObject m_MeasureButtonObj;

	public GameObject m_MeasurePopupObj;
	public GameObject m_MeasureResultPopupObj;
	public GameObject m_STCManagerPopupObj;
	public GameObject m_STCPopupObj;
	public GameObject m_STCResultPopupObj;
	public GameObject m_ClosePopupObj;

	public GameObject m_InputFieldHighlightObj;
	public GameObject m_AutoZeroButtonHighlightObj;
	public GameObject m_MeasureButtonHighlightObj;

	/// <summary>
	/// Cuvette models that PrepareSubstage hides; nothing in this class shows them again.
	/// </summary>
	public GameObject m_CuvetteBlank;
	public GameObject m_Cuvette5ppm;
	public GameObject m_Cuvette10ppm;
	public GameObject m_Cuvette15ppm;
	public GameObject m_CuvetteSample;

	public GameObject m_UVVIS;
	public GameObject m_UVVIS_Cover;
	public GameObject m_UVVISMonitor;
	public GameObject m_FTIR;
	public GameObject m_FTIRMonitor;
	public GameObject m_AAS;
	public GameObject m_AASMonitor;

	public GameObject m_MoveCameraUVVISControlPanelObj;
	public GameObject m_MoveCameraUVVISMonitorObj;
	public GameObject m_MainCameraObj;

	#endregion

	#region MessageBox Setting

	/// <summary>
	/// Warning dialog shown by ShowWarningMessageBox and hidden by OnClickWarningPopupCloseButton
	/// through the close button listener.
	/// </summary>
	public GameObject m_WarningMessageBoxObj;
	public Text m_MessageText;
	public GameObject m_MessageButtonObj;

	#endregion

	#endregion

	/// <summary>
	/// NONE is -1, so PREPARE_SUBSTAGE is 0. The handlers below switch on the current value and do
	/// nothing for any value they don't list.
	/// </summary>
	public enum AbsorbanceMeasurement
	{
		NONE = -1,
		PREPARE_SUBSTAGE,
		MOVE_CAMERA_PANEL,
		SELECT_COMMUNICATION_MODE,
		EXECUTE_ANALYSIS_PROGRAM,
		AUTO_ZERO,
		START_MEASURE,
		FINALIZE_SUBSTAGE
	};

	#region Delegate & Refelct Variables Setting

	private float m_LaboratoryScaleFactor = 0;
	private const float m_DefaultTransitionTime = 1.0f;
	private const float DEFAULT_MOVE_TIME = 1.5f;

	private const float MAX_HIGHLIGHT_TIME = 2.0f;
	private const float MAX_ROTATION_TIME = 2.0f;

	/// <summary>
	/// Starts true and nothing here changes it, so HighlightObj always reaches its name switch.
	/// </summary>
	private bool m_InteractionMode = true;
	/// <summary>
	/// -1 means no wavelength has been entered; PrepareSubstage and FinalizeSubstage reset it, and
	/// ValueChangeEnd or the close handler set it from the input field.
	/// </summary>
	private int m_Wavelength = -1;

	private bool m_CoverSate = false;
	/// <summary>
	/// Tells CompleteAction to close the story message once; it is cleared as soon as it is used.
	/// </summary>
	private bool m_MessageBoxClose = false;
	/// <summary>
	/// One-shot completion callback; CompleteAction invokes it and then sets it to null, so
	/// SetCallback must be called again before each step that should report back.
	/// </summary>
	private UnityAction m_DoneAction = null;
	private GameObject m_CurrentObj = null;

	/// <summary>
	/// Check states for the blank, three standards and sample cells; only OnToggle changes them,
	/// and all five must be true before auto zero or measure can go on.
	/// </summary>
	private bool m_BlankToggleState = false;
	private bool BlankToggleState
	{
		get { return m_BlankToggleState; }
		set { m_BlankToggleState = value; }
	}
	private bool m_STD_5mgToggleState = false;
	private bool STD_5mgToggleState
	{
		get { return m_STD_5mgToggleState; }
		set { m_STD_5mgToggleState = value; }
	}
	private bool m_STD_10mgToggleState = false;
	private bool STD_10mgToggleState
	{
		get { return m_STD_10mgToggleState; }
		set { m_STD_10mgToggleState = value; }
	}
	private bool m_STD_15mgToggleState = false;
	private bool STD_15mgToggleState
	{
		get { return m_STD_15mgToggleState; }
		set { m_STD_15mgToggleState = value; }
	}	
	private bool m_SampleToggleState = false;
	private bool SampleToggleState
	{
		get { return m_SampleToggleState; }
		set { m_SampleToggleState = value; }
	}
	#endregion

	#region Unity Events & Base Functions

	/// <summary>
	/// Left unassigned, this holds the enum's zero value, PREPARE_SUBSTAGE, not NONE.
	/// </summary>
	private AbsorbanceMeasurement m_State;

	void Start()
	{

	}

	void Update()
	{

	}

	#endregion

	#region Delegate & Event Functions

	/// <summary>
	/// Resets the step: clears the wavelength, shows the UV-VIS instrument and the wavelength
	/// panel, hides the FTIR, popups, other panels and cuvettes, and turns off the lab equipment
	/// colliders. Each call adds another set of listeners, so a second call without
	/// FinalizeSubstage between them makes each click run its handler twice.
	/// </summary>
	public void PrepareSubstage()
	{
		SetStageStatus(AbsorbanceMeasurement.PREPARE_SUBSTAGE);
		m_CoverSate = false;
		m_MessageBoxClose = false;

		m_WavelengthInputTextObj.GetComponent<Text>().text = string.Empty;
		m_Wavelength = -1;

		if (m_FTIR.activeSelf) m_FTIR.SetActive(false);
		if (m_FTIRMonitor.activeSelf) m_FTIRMonitor.SetActive(false);
		if (!m_UVVIS.activeSelf) m_UVVIS.SetActive(true);
		if (!m_UVVISMonitor.activeSelf) m_UVVISMonitor.SetActive(true);
		if (!m_UVVIS_Monitor_Canvas.activeSelf) m_UVVIS_Monitor_Canvas.SetActive(true);

		if (!m_UVVISGroup.activeSelf) m_UVVISGroup.SetActive(true);
		if (!m_WavelengthObj.activeSelf) m_WavelengthObj.SetActive(true);

		if (m_MeasurePopupObj.activeSelf) m_MeasurePopupObj.SetActive(false);
		if (m_STCManagerPopupObj.activeSelf) m_STCManagerPopupObj.SetActive(false);
		if (m_STCPopupObj.activeSelf) m_STCPopupObj.SetActive(false);
		if (m_STCResultPopupObj.activeSelf) m_STCResultPopupObj.SetActive(false);

		if (m_MonitorDisplayObj.activeSelf) m_MonitorDisplayObj.SetActive(false);

		if (!m_WaveLengthPanelObj.activeSelf) m_WaveLengthPanelObj.SetActive(true);
		if (m_AutoZeroPanelObj.activeSelf) m_AutoZeroPanelObj.SetActive(false);
		if (m_MeasurePanelObj.activeSelf) m_MeasurePanelObj.SetActive(false);
		if (m_NewSTCPanelObj.activeSelf) m_NewSTCPanelObj.SetActive(false);
		if (m_STCPanelObj.activeSelf) m_STCPanelObj.SetActive(false);
		if (m_STCResultPanelObj.activeSelf) m_STCResultPanelObj.SetActive(false);


		if (m_CuvetteBlank.activeSelf) m_CuvetteBlank.SetActive(false);
		if (m_Cuvette5ppm.activeSelf) m_Cuvette5ppm.SetActive(false);
		if (m_Cuvette10ppm.activeSelf) m_Cuvette10ppm.SetActive(false);
		if (m_Cuvette15ppm.activeSelf) m_Cuvette15ppm.SetActive(false);
		if (m_CuvetteSample.activeSelf) m_CuvetteSample.SetActive(false);

		#region InGame Experiment Group Setting

		EnableExperimentalInstrument(false);

		#endregion

		#region Add EventListener to Objects
		Button closeMsgButton = m_MessageButtonObj.GetComponent<Button>();
		closeMsgButton.onClick.AddListener(OnClickWarningPopupCloseButton);

		Button monitorPopupOpen = m_MonitorButtonObj.GetComponent<Button>();
		monitorPopupOpen.onClick.AddListener(OnClickMonitorPopupOpenButton);
		// The lambdas ignore the passed text; both handlers read the input field again themselves.
		m_WavelengthInputField.onValueChange.AddListener(value => { ValueChangeCheck(); });
		m_WavelengthInputField.onEndEdit.AddListener(value => { ValueChangeEnd(); });

		Button autoZeroButton = m_AutoZeroButtonObj.GetComponent<Button>();
		// The auto-zero and measure buttons share this handler, which picks its behaviour from
		// m_State.
		autoZeroButton.onClick.AddListener(OnClickMonitorPopupCloseButton);

		Button measureButton = m_MeasureButtonObj.GetComponent<Button>();
		measureButton.onClick.AddListener(OnClickMonitorPopupCloseButton);

		Button monitorPopupClose = m_ClosePopupObj.GetComponent<Button>();
		monitorPopupClose.onClick.AddListener(OnClickMonitorPopupCloseButton);
		#endregion
	}


	/// <summary>
	/// Tears the step down: stops this component's coroutines, forces Pixelplacement tweens to
	/// finish, hides the UV-VIS group and canvas, and leaves the measure panel active.
	/// RemoveAllListeners only drops listeners added from code, not persistent ones set on the
	/// UnityEvent in the editor.
	/// </summary>
	public void FinalizeSubstage()
	{
		SetStageStatus(AbsorbanceMeasurement.FINALIZE_SUBSTAGE);
		m_CoverSate = false;
		m_MessageBoxClose = false;

		StopAllCoroutines();
		Tween.FinishAll();

		HighlighterInteraction.TriggerAllOff();

		if (m_UVVISGroup.activeSelf) m_UVVISGroup.SetActive(false);
		if (!m_WavelengthObj.activeSelf) m_WavelengthObj.SetActive(true);

		if (m_MeasurePopupObj.activeSelf) m_MeasurePopupObj.SetActive(false);

		if (m_MonitorDisplayObj.activeSelf) m_MonitorDisplayObj.SetActive(false);

		if (m_UVVIS_Monitor_Canvas.activeSelf) m_UVVIS_Monitor_Canvas.SetActive(false);

		if (m_WaveLengthPanelObj.activeSelf) m_WaveLengthPanelObj.SetActive(false);
		if (m_AutoZeroPanelObj.activeSelf) m_AutoZeroPanelObj.SetActive(false);
		if (!m_MeasurePanelObj.activeSelf) m_MeasurePanelObj.SetActive(true);

		#region Remove EventListener to Objects

		m_WavelengthInputField.text = string.Empty;
		m_WavelengthInputTextObj.GetComponent<Text>().text = string.Empty;
		m_Wavelength = -1;

		m_WavelengthInputField.onValueChange.RemoveAllListeners();
		m_WavelengthInputField.onEndEdit.RemoveAllListeners();

		Button closeMsgButton = m_MessageButtonObj.GetComponent<Button>();
		closeMsgButton.onClick.RemoveAllListeners();

		Button monitorPopupOpen = m_MonitorButtonObj.GetComponent<Button>();
		monitorPopupOpen.onClick.RemoveAllListeners();

		Button autoZeroButton = m_AutoZeroButtonObj.GetComponent<Button>();
		autoZeroButton.onClick.RemoveAllListeners();

		Button measureButton = m_MeasureButtonObj.GetComponent<Button>();
		measureButton.onClick.RemoveAllListeners();

		Button monitorPopupClose = m_ClosePopupObj.GetComponent<Button>();
		monitorPopupClose.onClick.RemoveAllListeners();

		#endregion
	}

	/// <summary>
	/// Starts the chain: when the camera arrives, CompleteCameraMove sees MOVE_CAMERA_PANEL and
	/// calls SelectCommunicationMode.
	/// </summary>
	public void MoveCameraPanel()
	{
		SetStageStatus(AbsorbanceMeasurement.MOVE_CAMERA_PANEL);
		MoveCamera(m_MoveCameraUVVISControlPanelObj, DEFAULT_MOVE_TIME);
	}

	/// <summary>
	/// The highlighted Button_6 gets a click controller and collider in HighlightObj, so the next
	/// step waits for OnClickEvent.
	/// </summary>
	public void SelectCommunicationMode()
	{
		SetStageStatus(AbsorbanceMeasurement.SELECT_COMMUNICATION_MODE);
		HighlightObj(m_CommunicationButton, true, CompleteHighLight);
	}

	/// <summary>
	/// The monitor is not named Button_6, so it only gets the highlight here;
	/// OnClickMonitorPopupOpenButton turns that off.
	/// </summary>
	public void ExecuteAnalysisProgram()
	{
		SetStageStatus(AbsorbanceMeasurement.EXECUTE_ANALYSIS_PROGRAM);
		HighlightObj(m_MonitorObj, true, null);
	}

	/// <summary>
	/// Sets only the state; the effect comes when the handlers next read m_State.
	/// </summary>
	public void SelectAutoZero()
	{
		SetStageStatus(AbsorbanceMeasurement.AUTO_ZERO);
	}

	public void SelectMeasure()
	{
		SetStageStatus(AbsorbanceMeasurement.START_MEASURE);
	}

	/// <summary>
	/// Sets the Highlighter's enabled, tween and constant flags together; on disable it returns
	/// right after. On enable, an object named Button_6 also gets a mesh collider and a click
	/// controller so it can be clicked.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
	{
		Highlighter h = obj.GetComponent<Highlighter>();
		h.enabled = enable;
		h.tween = enable;
		h.constant = enable;

		if (!enable) return;

		if (m_InteractionMode)
		{
			switch (obj.name)
			{
				case "Button_6":
					EnableObjectsClickController(m_CommunicationButton, true);
					EnableObjectsMeshCollider(m_CommunicationButton, true);
					break;
			}
		}
	}

	private void CompleteHighLight(GameObject obj)
	{
		HighlightObj(obj, false, null);
	}

	/// <summary>
	/// Replaces any action still waiting; only the latest one runs.
	/// </summary>
	public void SetCallback(UnityAction doneAction)
	{
		m_DoneAction = doneAction;
	}

	#endregion

	#region Action & Callback Event Functions

	/// <summary>
	/// Sets the scene camera director's transition time, target and look-at mode before
	/// MoveToShootLocation starts the move; CompleteCameraMove runs when it ends.
	/// </summary>
	private void MoveCamera(GameObject obj, float translateTime)
	{
		SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
		SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
		SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
		SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
	}

	public void OnClickWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive(false);
	}

	/// <summary>
	/// Opens the monitor view for the current step. In EXECUTE_ANALYSIS_PROGRAM it shows the
	/// wavelength entry: with m_Wavelength at -1 the input field blinks, with 540 both texts read
	/// "540" and the auto-zero button blinks. In AUTO_ZERO it shows the measure popup and blinks
	/// the measure button.
	/// </summary>
	public void OnClickMonitorPopupOpenButton()
	{
		HighlightObj(m_MonitorObj, false, null);

		switch (m_State)
		{
			case AbsorbanceMeasurement.EXECUTE_ANALYSIS_PROGRAM:

				m_WavelengthObj.SetActive(true);

				m_MeasurePopupObj.SetActive(false);
				m_MeasureResultPopupObj.SetActive(false);
				m_STCManagerPopupObj.SetActive(false);
				m_STCPopupObj.SetActive(false);

				m_MonitorDisplayObj.SetActive(true);

				if (m_Wavelength >= 0)
				{
					m_WavelengthTextObj.GetComponent<Text>().text = "" + m_Wavelength;
					m_WavelengthInputTextObj.GetComponent<Text>().text = "" + m_Wavelength;

					if (!m_AutoZeroButtonHighlightObj.activeSelf) m_AutoZeroButtonHighlightObj.SetActive(true);
					m_AutoZeroButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
				}
				else
				{
					if (!m_InputFieldHighlightObj.activeSelf) m_InputFieldHighlightObj.SetActive(true);
					m_InputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
				}
				break;
			case AbsorbanceMeasurement.AUTO_ZERO:

				if (m_Wavelength >= 0)
				{
					// Find looks up a direct child by name; if none is found it returns null and
					// reading gameObject throws.
					GameObject measurePopupWavelengthTextObj = m_MeasurePopupObj.transform.Find("Wavelength Text").gameObject;
					measurePopupWavelengthTextObj.GetComponent<Text>().text = "" + m_Wavelength;
				}

				m_WavelengthObj.SetActive(false);

				m_MeasurePopupObj.SetActive(true);
				m_MeasureResultPopupObj.SetActive(false);
				m_STCManagerPopupObj.SetActive(false);
				m_STCPopupObj.SetActive(false);

				m_MonitorDisplayObj.SetActive(true);

				if (!m_MeasureButtonHighlightObj.activeSelf) m_MeasureButtonHighlightObj.SetActive(true);
				m_MeasureButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);

				break;
		}
	}

	/// <summary>
	/// The first edit during EXECUTE_ANALYSIS_PROGRAM hides the input field's blinking highlight.
	/// </summary>
	public void ValueChangeCheck()
	{
		switch (m_State)
		{
			case AbsorbanceMeasurement.EXECUTE_ANALYSIS_PROGRAM:
				m_InputFieldHighlightObj.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// On end of edit with text present, the text is parsed and sent to FindManager, e.g. "540"
	/// stores 540 and blinks the auto-zero button. int.Parse throws a FormatException on text that
	/// is not an integer, and empty text leaves m_Wavelength unchanged.
	/// </summary>
	public void ValueChangeEnd()
	{
		switch (m_State)
		{
			case AbsorbanceMeasurement.EXECUTE_ANALYSIS_PROGRAM:

				if (m_WavelengthInputField.GetComponent<InputField>().text != string.Empty)
				{
					SingleSceneObject<FindManager>.G.SetWaveLength(int.Parse(m_WavelengthInputField.GetComponent<InputField>().text));
					m_Wavelength = int.Parse(m_WavelengthInputField.GetComponent<InputField>().text);
					m_AutoZeroButtonHighlightObj.SetActive(true);
					m_AutoZeroButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
				}
				break;
		}
	}

	/// <summary>
	/// The state argument is not read; with flag true it completes the step and then reopens the
	/// monitor view for the current state.
	/// </summary>
	public void PopupActiveCheck(AbsorbanceMeasurement state, bool flag)
	{
		if (flag)
		{
			m_MessageBoxClose = true;
			CompleteAction();

			OnClickMonitorPopupOpenButton();
		}
	}

	/// <summary>
	/// Runs for the auto-zero and measure buttons. In EXECUTE_ANALYSIS_PROGRAM it moves to the
	/// auto-zero panel; in START_MEASURE it fills the measure panel. Either one first needs all
	/// five cell toggles on and a wavelength typed in, else it shows a warning and m_State does not
	/// change.
	/// </summary>
	public void OnClickMonitorPopupCloseButton()
	{
		switch (m_State)
		{
			case AbsorbanceMeasurement.EXECUTE_ANALYSIS_PROGRAM:

				// For example, with four cells checked and Toggle4 off, the warning is shown and
				// the step stays at EXECUTE_ANALYSIS_PROGRAM.
				if (BlankToggleState && STD_5mgToggleState && STD_10mgToggleState && STD_15mgToggleState && SampleToggleState)
				{
					if (m_WavelengthInputField.GetComponent<InputField>().text == string.Empty)
					{
						ShowWarningMessageBox("파장을 입력하세요.");
						return;
					}

					m_Wavelength = int.Parse(m_WavelengthInputField.GetComponent<InputField>().text);
					GameObject autoZeroPopupWavelengthTextObj = m_AutoZeroPanelObj.transform.Find("Wavelength Text").gameObject;
					autoZeroPopupWavelengthTextObj.GetComponent<Text>().text = "" + m_Wavelength;

					m_WaveLengthPanelObj.SetActive(false);
					m_AutoZeroPanelObj.SetActive(true);
					m_MeasurePanelObj.SetActive(false);
					m_NewSTCPanelObj.SetActive(false);
					m_STCPanelObj.SetActive(false);
					m_STCResultPanelObj.SetActive(false);

					// The state must change to AUTO_ZERO before PopupActiveCheck, so its call to
					// OnClickMonitorPopupOpenButton takes the AUTO_ZERO branch and shows the
					// measure popup.
					SelectAutoZero();
					PopupActiveCheck(m_State, true);

				}
				else
				{
					ShowWarningMessageBox("UV-VIS 분석기기에 장착된 Cell 번호를 체크해 주세요.");
					return;
				}


				break;
			case AbsorbanceMeasurement.START_MEASURE:

				if (BlankToggleState && STD_5mgToggleState && STD_10mgToggleState && STD_15mgToggleState && SampleToggleState)
				{
					if (m_WavelengthInputField.GetComponent<InputField>().text == string.Empty)
					{
						ShowWarningMessageBox("파장을 입력하세요.");
						return;
					}

					m_Wavelength = int.Parse(m_WavelengthInputField.GetComponent<InputField>().text);
					// With 540, "Wavelength Text" gets "540" and the five per-cell texts get
					// ToString("N1"), "540.0"; a negative entry skips all the labels.
					if (m_Wavelength >= 0)
					{
						GameObject measurePopupWavelengthTextObj = m_MeasurePanelObj.transform.Find("Wavelength Text").gameObject;
						GameObject measurePopupWavelengthTextObj1 = m_MeasurePanelObj.transform.Find("Wavelength1 Text").gameObject;
						GameObject measurePopupWavelengthTextObj2 = m_MeasurePanelObj.transform.Find("Wavelength2 Text").gameObject;
						GameObject measurePopupWavelengthTextObj3 = m_MeasurePanelObj.transform.Find("Wavelength3 Text").gameObject;
						GameObject measurePopupWavelengthTextObj4 = m_MeasurePanelObj.transform.Find("Wavelength4 Text").gameObject;
						GameObject measurePopupWavelengthTextObjB = m_MeasurePanelObj.transform.Find("WavelengthB Text").gameObject;

						measurePopupWavelengthTextObj.GetComponent<Text>().text = "" + m_Wavelength;
						measurePopupWavelengthTextObj1.GetComponent<Text>().text = "" + m_Wavelength.ToString("N1");
						measurePopupWavelengthTextObj2.GetComponent<Text>().text = "" + m_Wavelength.ToString("N1");
						measurePopupWavelengthTextObj3.GetComponent<Text>().text = "" + m_Wavelength.ToString("N1");
						measurePopupWavelengthTextObj4.GetComponent<Text>().text = "" + m_Wavelength.ToString("N1");
						measurePopupWavelengthTextObjB.GetComponent<Text>().text = "" + m_Wavelength.ToString("N1");
					}

					m_WaveLengthPanelObj.SetActive(false);
					m_AutoZeroPanelObj.SetActive(false);
					m_MeasurePanelObj.SetActive(true);
					m_NewSTCPanelObj.SetActive(false);
					m_STCPanelObj.SetActive(false);
					m_STCResultPanelObj.SetActive(false);

					m_MonitorDisplayObj.SetActive(false);

					// Here, unlike the auto-zero branch, the monitor display is hidden and the
					// step completes without reopening a popup.
					m_MessageBoxClose = true;
					CompleteAction();
				}
				else
				{
					ShowWarningMessageBox("장착된 시료를 선택하세요.");
					return;
				}

				break;
		}
	}

	#endregion

	#region Coroutines

	/// <summary>
	/// For each of the seven equipment groups it sets the root's mesh collider through
	/// EnableObjectsMeshCollider. Only direct children with both an ObjectDragControl and a
	/// MeshCollider are switched; deeper descendants are untouched.
	/// </summary>
	public void EnableExperimentalInstrument(bool enable)
	{
		List<GameObject> objs = new List<GameObject>()
		{
			m_GlasswareGroup01,
			m_GlasswareGroup02,
			m_GlasswareGroup03,
			m_GlasswareGroup04,
			m_SampleGroup,
			m_DishPipetteGroup,
			m_PipetteGroup
		};

		foreach (GameObject go in objs)
		{
			EnableObjectsMeshCollider(go, enable);

            for(int i=0;i<go.transform.childCount; i++) 
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                ObjectDragControl dragComponent = child.GetComponent<ObjectDragControl>();
                MeshCollider meshcolliderComponent = child.GetComponent<MeshCollider>();
                if (dragComponent != null && meshcolliderComponent != null)
                {
                    dragComponent.enabled = enable;
                    meshcolliderComponent.enabled = enable;
                }
            }
        }
	}

	/// <summary>
	/// Enabling adds a MeshCollider if there is none, and a new one starts enabled, or enables the
	/// existing one. Disabling never removes or adds one; it just disables an existing collider.
	/// </summary>
	public void EnableObjectsMeshCollider(GameObject obj, bool enable)
	{
		if (enable)
		{
			if (obj.GetComponent<MeshCollider>() == null)
				obj.AddComponent<MeshCollider>();
			else
				obj.GetComponent<MeshCollider>().enabled = enable;
		}
		else
		{
			if (obj.GetComponent<MeshCollider>() != null)
				obj.GetComponent<MeshCollider>().enabled = enable;
		}
	}

	/// <summary>
	/// Enabling makes sure a SubStageObjectClickControl exists and points it back at this
	/// GameObject; disabling destroys it at once with DestroyImmediate.
	/// </summary>
	public void EnableObjectsClickController(GameObject obj, bool enable)
	{
		if (enable)
		{
			if (obj.GetComponent<SubStageObjectClickControl>() == null)
				obj.AddComponent<SubStageObjectClickControl>();

			obj.GetComponent<SubStageObjectClickControl>().AbsorbanceMeasurementObj = this.gameObject;
		}
		else
		{
			if (obj.GetComponent<SubStageObjectClickControl>() != null)
				DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
		}
	}

	public void SetStageStatus(AbsorbanceMeasurement m_Value) { m_State = m_Value; }
	public AbsorbanceMeasurement GetStageStatus() { return m_State; }

	/// <summary>
	/// Stores a selection for other callers; nothing in this class reads m_CurrentObj.
	/// </summary>
	public void SelectObject(GameObject obj) { m_CurrentObj = obj; }
	public GameObject GetSelectObject() { return m_CurrentObj; }

	/// <summary>
	/// Clears the object's highlight; for Button_6 it sends the camera to the monitor, and when the
	/// move ends CompleteCameraMove completes SELECT_COMMUNICATION_MODE. The click controller is
	/// then removed, so the object reacts only once.
	/// </summary>
	public void OnClickEvent(GameObject obj)
	{
		HighlightObj(obj, false, null);

		switch (obj.name)
		{
			case "Button_6":
				MoveCamera(m_MoveCameraUVVISMonitorObj, DEFAULT_MOVE_TIME);
				break;
		}

		DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
	}

	/// <summary>
	/// Each call flips one flag, so two clicks on the same toggle put it back to false; names not
	/// listed are ignored.
	/// </summary>
	public void OnToggle(string Name)
	{
		switch (Name)
		{
			case "ToggleB":
				BlankToggleState = !BlankToggleState;
				break;
			case "Toggle1":
				STD_5mgToggleState = !STD_5mgToggleState;
				break;
			case "Toggle2":
				STD_10mgToggleState = !STD_10mgToggleState;
				break;
			case "Toggle3":
				STD_15mgToggleState = !STD_15mgToggleState;
				break;
			case "Toggle4":
				SampleToggleState = !SampleToggleState;
				break;
		}
	}

	#endregion

	#region Callback Functions

	/// <summary>
	/// Also runs after the move in OnClickEvent, when the state is still SELECT_COMMUNICATION_MODE,
	/// and that finishes the step. Other states do nothing on arrival.
	/// </summary>
	void CompleteCameraMove()
	{
		switch (m_State)
		{
			case AbsorbanceMeasurement.MOVE_CAMERA_PANEL:
				SelectCommunicationMode();
				break;
			case AbsorbanceMeasurement.SELECT_COMMUNICATION_MODE:
				m_MessageBoxClose = true;
				CompleteAction();
				break;
		}
	}

	#endregion

	#region Method

	/// <summary>
	/// Shows the dialog with the given text; the callers then return without changing m_State.
	/// </summary>
	void ShowWarningMessageBox(string msg)
	{
		m_WarningMessageBoxObj.SetActive(true);
		m_MessageText.text = msg;
	}

	/// <summary>
	/// Closes the story message box first, only when the flag was set, then runs the done action.
	/// It clears the field after the call, so an action set from inside that callback is dropped.
	/// </summary>
	void CompleteAction()
	{
		if (m_MessageBoxClose)
		{
			m_MessageBoxClose = false;
			MessageBoxController<GMessageBoxStory>.G.CloseMessage();
		}

		if (m_DoneAction != null)
		{
			m_DoneAction();
			m_DoneAction = null;
		}
	}
	#endregion
}
