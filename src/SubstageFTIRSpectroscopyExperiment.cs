/*
 * Runs one interactive FTIR spectroscopy sub-stage in a Unity lab scene as a state machine. Each
 * public step method records a SpectroscopyExperiment value in m_State, then highlights a scene
 * object, moves the camera or lights a monitor button. Object clicks arrive in OnClickEvent and
 * monitor button presses arrive in OnClickMonitorPopupOpenButton and OnClickMonitorPopupClose;
 * these start rotations, spline tweens or timed sprite sequences, and their completion handlers
 * read m_State to pick the next step. Task-ending steps call CompleteAction, which closes the
 * story message box and fires the callback stored by SetCallback. PrepareSubstage must run first,
 * because it records the poses and registers the listeners that FinalizeSubstage restores and
 * removes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SubstageFTIRSpectroscopyExperiment : MonoBehaviour
{
    #region . Private Variables .
    /// <summary>
    /// Step identifiers in the order the exercise runs them. m_State holds one of them, and every
    /// completion handler switches on it, so a callback that arrives in a state without a matching
    /// case is ignored.
    /// </summary>
    public enum SpectroscopyExperiment
    {
        /// <summary>
        /// Sits outside the 0 to 13 step range. Nothing in this class assigns it, so m_State starts
        /// at the enum default of 0, PREPARE_SUBSTAGE.
        /// </summary>
        NONE                                = -1,
        PREPARE_SUBSTAGE                    = 0,

        MOVE_HANDLE_TO_SAMPLE_DISH          = 1,
        CLOSE_SPECTROMETER_HANDLE           = 2,
        CLICK_MONITOR                       = 3,
        CLICK_BACKGROUND_BUTTON             = 4,
        OPEN_SPECTROMETER_HANDLE            = 5,
        MOVE_SAMPLE_TO_SAMPLE_DISH          = 6,
        MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE= 7,
        CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE = 8,
        CLICK_SCAN_BUTTON_PREVIEW           = 9,
        CLICK_SCAN_BUTTON                   = 10,
        CLICK_PROCESS                       = 11,
        CLICK_BASELINE_CORRECTION           = 12,

        FINALIZE_SUBSTAGE                   = 13,
    }

    /// <summary>
    /// Tags each of the four monitor input fields so the shared ValueChangeCheck and ValueChangeEnd
    /// handlers know which field fired. Each lambda registered in PrepareSubstage captures one of
    /// these values.
    /// </summary>
    private enum InputType
    {
        START_WAVELENGTH                    = 0,
        END_WAVELENGTH                      = 1,
        ACCUMULATION                        = 2,
        SAMPLE_ID                           = 3
    }

    /// <summary>
    /// These references are assigned in the Inspector and used directly throughout the class, so
    /// each one must be set before PrepareSubstage runs.
    /// </summary>
    public GameObject                               m_CameraDirector;
    public GameObject                               m_GlasswareGroup01;
    public GameObject                               m_GlasswareGroup02;
    public GameObject                               m_GlasswareGroup03;
    public GameObject                               m_GlasswareGroup04;
    public GameObject                               m_SampleGroup;
    public GameObject                               m_DishPipetteGroup;
    public GameObject                               m_PipetteGroup;
    public GameObject                               m_FTIRGroup;
    public GameObject                               m_UVVIS;
    public GameObject                               m_UVVISMonitor;
    public GameObject                               m_FTIR;
    public GameObject                               m_FTIRMonitor;
    public GameObject                               m_AAS;
    public GameObject                               m_AASMonitor;
    public GameObject                               m_FTIR_Monitor_Canvas;
    public GameObject                               m_FTIR_Handle;
    public GameObject                               m_FTIR_Mount;
    public GameObject                               m_FTIR_Dish;
    public GameObject                               m_MonitorButtonObj;
    public GameObject                               m_SampleObj;
    public GameObject                               m_MonitorDisplayPopupObj;           //Monitor Screen Pop-up
    public GameObject                               m_ProgramStartPopupPanelObj;
    public GameObject                               m_ProgramBackgroundPopupPanelObj;
    public GameObject                               m_ProgramPreviewPopupPanelObj;
    public GameObject                               m_ProgramScanPopupPanelObj;
    public GameObject                               m_ProgramScanResultPopupPanelObj;
    public GameObject                               m_ProgramBackgroundCorrectionPopupPanelObj;
    public GameObject                               m_ProgramBackgroundCorrectionResultPopupPanelObj;
    public GameObject                               m_ProgramPopupCloseButtonObj;
    public GameObject                               m_ScanButtonObj;
    public GameObject                               m_BackgroundButtonObj;
    public GameObject                               m_ProcessButtonObj;
    public GameObject                               m_BaselineCorrectionButtonObj;
    public GameObject                               m_ProgramPopupCloseButtonHighlightObj;
    public GameObject                               m_ScanButtonHighlightObj;
    public GameObject                               m_BackgroundButtonHighlightObj;
    public GameObject                               m_ProcessButtonHighlightObj;
    public GameObject                               m_BaselineCorrectionButtonHighlightObj;
    public InputField                               m_StartWaveLengthInputField;
    public InputField                               m_EndWaveLengthInputField;
    public InputField                               m_AccumulationsInputField;
    public InputField                               m_SampleIDInputField;
    public Text                                     m_StartWaveLengthInputText;
    public Text                                     m_EndWaveLengthInputText;
    public Text                                     m_AccumulationsInputText;
    public Text                                     m_SampleIDInputText;
    public GameObject                               m_StartWaveLengthInputFieldHighlightObj;
    public GameObject                               m_EndWaveLengthInputFieldHighlightObj;
    public GameObject                               m_AccumulationsInputFieldHighlightObj;
    public GameObject                               m_SampleIDInputFieldHighlightObj;
    public GameObject                               m_MonitorObj;
    public GameObject                               m_ProgramStartPanelObj;             //Monitor Background Start Panel
    public GameObject                               m_ProgramBackgroundPanelObj;        //Monitor Background Background Scanning Panel
    public GameObject                               m_ProgramPreviewPanelObj;           //Monitor Sample Scanning Previewing Panel
    public GameObject                               m_ProgramScanPanelObj;              //Monitor Sample Scanning Scanning Panel
    public GameObject                               m_ProgramScanResultPanelObj;        //Monitor Sample Scanning Result Panel
    public GameObject                               m_ProgramBackgroundCorrectionResultPanelObj;    //Monitor Background Correction Result Panel
    public Text                                     m_StartWaveLengthText;
    public Text                                     m_EndWaveLengthText;
    public Text                                     m_AccumulationsText;
    public Text                                     m_SampleIDText;
    public Text                                     m_StateText;
    public Text                                     m_StateText2;
    public GameObject                               m_MoveCameraFTIRMonitorZoomObj;
    public GameObject                               m_MoveCameraFTIRObj;
    public GameObject                               m_MainCameraObj;
    public GameObject                               m_WarningMessageBoxObj;
    public Text                                     m_MessageText;
    public GameObject                               m_MessageButtonObj;
    /// <summary>
    /// Path the mount travels. OnClickEvent moves this spline's StartAnchor and EndAnchor children
    /// before every run, so their placement in the scene is overwritten.
    /// </summary>
    public Spline                                   m_MountSpline;
    /// <summary>
    /// Fixed path for the sample, with its anchors left where the scene puts them. It is tweened
    /// from 0 to 1 to place the sample and from 1 to 0 to return it.
    /// </summary>
    public Spline                                   m_SampleSpline;
 
    /// <summary>
    /// Current step, written only through SetStageStatus. The completion handlers, the camera
    /// callback, both monitor button handlers and the mount click all read it to decide what an
    /// event means.
    /// </summary>
    private SpectroscopyExperiment                  m_State;
    /// <summary>
    /// Sample picked by the first click of the two-click sample move. It is held until the dish
    /// click so that the sample's yellow highlight can be switched off there.
    /// </summary>
    private GameObject                              m_FirstSelectObject;
    /// <summary>
    /// When true, HighlightObj also makes the highlighted instrument piece clickable. Nothing in
    /// this class changes it from true.
    /// </summary>
    private bool                                    m_InteractionMode                   = true;
    private const float                             m_DefaultTransitionTime             = 1f;
    /// <summary>
    /// Seconds for each camera move and for each spline tween of the mount and the sample.
    /// </summary>
    private const float                             DEFAULT_MOVE_TIME                   = 1.5f;
    /// <summary>
    /// Seconds between sprite frames in ChangeImgWaitForSeconds. One initial wait plus five loop
    /// waits makes a scan or background run last 6 × 0.5 = 3 s before its callback.
    /// </summary>
    private const float                             DEFAULT_SCAN_TIME                   = 0.5f;
    /// <summary>
    /// Delay that HighlightObjForSeconds waits before it calls its callback.
    /// </summary>
    private const float                             MAX_HIGHLIGHT_TIME                  = 2f;
    /// <summary>
    /// Length of RotateObj's loop, and also the divisor of its interpolation factor.
    /// </summary>
    private const float                             MAX_ROTATION_TIME                   = 2f;
    private float                                   m_LaboratoryScaleFactor;
    /// <summary>
    /// Parsed wavelength and accumulation values. -1 means nothing has been parsed since the last
    /// PrepareSubstage or FinalizeSubstage. They are only used to refresh their display labels
    /// right after parsing.
    /// </summary>
    private int                                     m_StartWaveLength                   = -1;
    private int                                     m_EndWaveLength                     = -1;
    private int                                     m_Accumulations                     = -1;
    /// <summary>
    /// Sample name taken from the last non-empty end-edit of the sample field. It appears in the
    /// Previewing and scanning status lines.
    /// </summary>
    private string                                  m_SampleID                          = string.Empty;
    private Dictionary<GameObject, bool>            m_LayoutCompletionInfo              = new Dictionary<GameObject, bool>();
    private List<ObjectOriginTransform>             m_OriginTransformList               = new List<ObjectOriginTransform>();
    private List<string>                            m_ObjectNameList                    = new List<string>();
    /// <summary>
    /// Flipped on each mount click. True sends the mount to a close marker on the handle; false
    /// sends it to Position Open.
    /// </summary>
    private bool                                    m_HandleState;
    /// <summary>
    /// Flipped on each handle click. True rotates the handle to z = -37 degrees; false rotates it
    /// back to z = -90.
    /// </summary>
    private bool                                    m_HandleRotateState;
    /// <summary>
    /// Flipped on each dish click. True tweens the sample forward along m_SampleSpline; false
    /// tweens it back.
    /// </summary>
    private bool                                    m_MountState;
    /// <summary>
    /// Set just before CompleteAction by steps that finish a task. CompleteAction closes the
    /// message box only while this is true and then clears it, so a later call made without setting
    /// it leaves the box alone.
    /// </summary>
    private bool                                    m_MessageBoxClose;
    /// <summary>
    /// One-shot completion callback stored by SetCallback. CompleteAction invokes it and then
    /// clears it.
    /// </summary>
    private UnityAction                             m_DoneAction;
    #endregion

    #region . Public Methods .
    /// <summary>
    /// These three properties are thin wrappers over the toggle fields above and add no logic, so
    /// writing either the property or the field has the same effect.
    /// </summary>
    private bool HandleState
    {
        get{ return m_HandleState; }
        set{ m_HandleState = value; }
    }

    private bool HandleRotateState
    {
        get { return m_HandleRotateState; }
        set { m_HandleRotateState = value; }
    }

    private bool MountState
    {
        get{ return m_MountState; }
        set{ m_MountState = value; }
    }

    /// <summary>
    /// Puts the sub-stage in its starting state. It clears parsed values, fills the input fields
    /// with defaults, shows only the start screens, swaps the visible instrument to the FTIR,
    /// records poses and wires listeners. The field defaults are written before the listeners are
    /// added at the end, so writing them does not start the hint chain in ValueChangeCheck or
    /// ValueChangeEnd.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(SpectroscopyExperiment.PREPARE_SUBSTAGE);
        HandleRotateState               = false;
        HandleState                     = false;
        MountState                      = false;
        m_MessageBoxClose               = false;
        m_FirstSelectObject             = null;
        m_StartWaveLength               = -1;
        m_EndWaveLength                 = -1;
        m_Accumulations                 = -1;
        m_SampleID                      = string.Empty;
        // With these defaults, only the sample ID is blank. So when the popup first opens in
        // CLICK_MONITOR, the sample ID field is the one that gets the blinking hint and focus.
        m_StartWaveLengthInputField.text= "4000";
        m_EndWaveLengthInputField.text  = "650";
        m_AccumulationsInputField.text  = "4";
        m_SampleIDInputField.text       = string.Empty;
        m_StartWaveLengthText.text      = string.Empty;
        m_EndWaveLengthText.text        = string.Empty;
        m_AccumulationsText.text        = string.Empty;
        m_SampleIDText.text             = string.Empty;
        m_StateText.text                = string.Empty;
        m_StateText2.text               = string.Empty;
        m_FTIR_Monitor_Canvas.SetActive(true);
        // Each program screen exists as a popup object and as a panel object. Both start on the
        // same start sprite here, and later steps set each pair together.
        m_ProgramStartPopupPanelObj.SetActive(true);
        m_ProgramStartPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
        m_BackgroundButtonHighlightObj.SetActive(false);
        m_ProgramBackgroundPopupPanelObj.SetActive(false);
        m_ProgramPreviewPopupPanelObj.SetActive(false);
        m_ProgramScanPopupPanelObj.SetActive(false);
        m_ProgramScanResultPopupPanelObj.SetActive(false);
        m_ProgramBackgroundCorrectionPopupPanelObj.SetActive(false);
        m_ProgramPopupCloseButtonHighlightObj.SetActive(false);
        m_ScanButtonHighlightObj.SetActive(false);
        m_BackgroundButtonHighlightObj.SetActive(false);
        m_ProcessButtonHighlightObj.SetActive(false);
        m_BaselineCorrectionButtonHighlightObj.SetActive(false);
        m_StartWaveLengthInputFieldHighlightObj.SetActive(false);
        m_EndWaveLengthInputFieldHighlightObj.SetActive(false);
        m_AccumulationsInputFieldHighlightObj.SetActive(false);
        m_SampleIDInputFieldHighlightObj.SetActive(false);
        m_ProgramStartPanelObj.SetActive(true);
        m_ProgramStartPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
        m_ProgramBackgroundPanelObj.SetActive(false);
        m_ProgramPreviewPanelObj.SetActive(false);
        m_ProgramScanPanelObj.SetActive(false);
        m_ProgramScanResultPanelObj.SetActive(false);
        m_MonitorDisplayPopupObj.SetActive(false);
        // Hides the UV-VIS instrument and its monitor and shows the FTIR and its group, so the
        // FTIR is the instrument shown for this sub-stage.
        m_UVVIS.SetActive(false);
        m_UVVISMonitor.SetActive(false);
        m_FTIR.SetActive(true);
        m_FTIRMonitor.SetActive(true);
        m_FTIRGroup.SetActive(true);
        // Captures the world position and Euler angles of the handle, mount, dish and sample
        // before any step moves them. FinalizeSubstage writes these values back.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FTIR_Handle, m_FTIR_Handle.transform.position, m_FTIR_Handle.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FTIR_Mount, m_FTIR_Mount.transform.position, m_FTIR_Mount.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FTIR_Dish, m_FTIR_Dish.transform.position, m_FTIR_Dish.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleObj, m_SampleObj.transform.position, m_SampleObj.transform.eulerAngles, null));
        // Turns off dragging and colliders on the general lab glassware groups, so that during the
        // sub-stage only the objects this class makes clickable respond.
        EnableExperimentalInstrument(false);
        Button warningMessButton                    = m_MessageButtonObj.GetComponent<Button>();
        warningMessButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        Button monitorButton                        = m_MonitorButtonObj.GetComponent<Button>();
        monitorButton.onClick.AddListener(OnClickMonitorPopupOpenButton);
        Button scanButton                           = m_ScanButtonObj.GetComponent<Button>();
        // The scan, background, process and baseline-correction buttons all share
        // OnClickMonitorPopupClose. What a press does depends on m_State, not on which of the four
        // buttons was pressed.
        scanButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button backgroundButton                     = m_BackgroundButtonObj.GetComponent<Button>();
        backgroundButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button processButton                        = m_ProcessButtonObj.GetComponent<Button>();
        processButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button baseLineCorrectionButton             = m_BaselineCorrectionButtonObj.GetComponent<Button>();
        baseLineCorrectionButton.onClick.AddListener(OnClickMonitorPopupClose);
        Button monitorPopupCloseButton              = m_ProgramPopupCloseButtonObj.GetComponent<Button>();
        monitorPopupCloseButton.onClick.AddListener(OnClickMonitorPopupCloseButton);
        // Each field gets two listeners. Any text change clears the blinking hints; the end of
        // editing parses the value and moves the hint and focus on to the next field.
        m_StartWaveLengthInputField.onValueChange.AddListener(delegate { ValueChangeCheck(InputType.START_WAVELENGTH); });
        m_StartWaveLengthInputField.onEndEdit.AddListener(delegate { ValueChangeEnd(InputType.START_WAVELENGTH); });
        m_EndWaveLengthInputField.onValueChange.AddListener(delegate { ValueChangeCheck(InputType.END_WAVELENGTH); });
        m_EndWaveLengthInputField.onEndEdit.AddListener(delegate { ValueChangeEnd(InputType.END_WAVELENGTH); });
        m_AccumulationsInputField.onValueChange.AddListener(delegate { ValueChangeCheck(InputType.ACCUMULATION); });
        m_AccumulationsInputField.onEndEdit.AddListener(delegate { ValueChangeEnd(InputType.ACCUMULATION); });
        m_SampleIDInputField.onValueChange.AddListener(delegate { ValueChangeCheck(InputType.SAMPLE_ID); });
        m_SampleIDInputField.onEndEdit.AddListener(delegate { ValueChangeEnd(InputType.SAMPLE_ID); });
    }

    /// <summary>
    /// Tears the sub-stage down. It unlocks the camera, clears values and field text, returns the
    /// recorded objects to their starting poses, stops animations and highlights, hides the FTIR
    /// and its screens, and removes the listeners added by PrepareSubstage. It does not call
    /// CompleteAction, so a stored done callback is kept.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(SpectroscopyExperiment.FINALIZE_SUBSTAGE);
        // Unlocks the camera in case the sub-stage ends while a monitor popup still holds the
        // camera director locked.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        HandleRotateState               = false;
        HandleState                     = false;
        MountState                      = false;
        m_MessageBoxClose               = false;
        m_FirstSelectObject             = null;
        m_StartWaveLength               = -1;
        m_EndWaveLength                 = -1;
        m_Accumulations                 = -1;
        m_SampleID                      = string.Empty;
        m_StartWaveLengthInputField.text= string.Empty;
        m_EndWaveLengthInputField.text  = string.Empty;
        m_AccumulationsInputField.text  = string.Empty;
        m_SampleIDInputField.text       = string.Empty;
        m_StartWaveLengthText.text      = string.Empty;
        m_EndWaveLengthText.text        = string.Empty;
        m_AccumulationsText.text        = string.Empty;
        m_SampleIDText.text             = string.Empty;
        m_StateText2.text               = string.Empty;
        foreach (ObjectOriginTransform objOrigTrans in m_OriginTransformList)
        {
            objOrigTrans.Object.transform.position          = objOrigTrans.Position;
            objOrigTrans.Object.transform.eulerAngles        = objOrigTrans.EulerAngle;
        }
        // Stopping coroutines prevents a pending rotation or scan animation from calling a step
        // callback after the exercise has ended. The tweens are stopped where they are, so a mount
        // or sample move does not jump to its spline end over the restored pose.
        StopAllCoroutines();
        Tween.StopAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();
        m_ProgramStartPanelObj.SetActive(true);
        m_ProgramStartPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
        m_ProgramBackgroundPanelObj.SetActive(false);
        m_ProgramPreviewPanelObj.SetActive(false);
        m_ProgramScanPanelObj.SetActive(false);
        m_ProgramBackgroundCorrectionResultPopupPanelObj.SetActive(false);
        m_FTIR_Monitor_Canvas.SetActive(false);
        m_FTIRGroup.SetActive(false);
        m_MonitorDisplayPopupObj.SetActive(false);
        m_ProgramScanResultPanelObj.SetActive(false);
        m_ProgramBackgroundCorrectionResultPanelObj.SetActive(false);
        Button warningMessButton                        = m_MessageButtonObj.GetComponent<Button>();
        // RemoveAllListeners clears the runtime listeners added in PrepareSubstage. Without this,
        // the next PrepareSubstage would register a second copy, and every press or edit would run
        // its handler twice.
        warningMessButton.onClick.RemoveAllListeners();
        Button monitorButton                            = m_MonitorButtonObj.GetComponent<Button>();
        monitorButton.onClick.RemoveAllListeners();
        Button scanButton                               = m_ScanButtonObj.GetComponent<Button>();
        scanButton.onClick.RemoveAllListeners();
        Button backgroundButton                         = m_BackgroundButtonObj.GetComponent<Button>();
        backgroundButton.onClick.RemoveAllListeners();
        Button processButton                            = m_ProcessButtonObj.GetComponent<Button>();
        processButton.onClick.RemoveAllListeners();
        Button baseLineCorrectionButton                 = m_BaselineCorrectionButtonObj.GetComponent<Button>();
        baseLineCorrectionButton.onClick.RemoveAllListeners();
        Button monitorPopupCloseButton                  = m_ProgramPopupCloseButtonObj.GetComponent<Button>();
        monitorPopupCloseButton.onClick.RemoveAllListeners();
        m_StartWaveLengthInputField.onValueChange.RemoveAllListeners();
        m_StartWaveLengthInputField.onEndEdit.RemoveAllListeners();
        m_EndWaveLengthInputField.onValueChange.RemoveAllListeners();
        m_EndWaveLengthInputField.onEndEdit.RemoveAllListeners();
        m_AccumulationsInputField.onValueChange.RemoveAllListeners();
        m_AccumulationsInputField.onEndEdit.RemoveAllListeners();
        m_SampleIDInputField.onValueChange.RemoveAllListeners();
        m_SampleIDInputField.onEndEdit.RemoveAllListeners();
    }

    /// <summary>
    /// First instrument step: makes the handle the highlighted, clickable target. Clicking it
    /// rotates the handle, and CompleteRotation then moves on to CloseSpectrometerHandle because
    /// m_State is still this step.
    /// </summary>
    public void MoveHandleToSampleDish()
    {
        SetStageStatus(SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH);
        HighlightObj(m_FTIR_Handle, true, CompleteHighLight);
    }

    /// <summary>
    /// Highlights the mount. Clicking it tweens the mount to the handle's Position Close marker,
    /// and CompletedMountAction in this state closes the message box and fires the done callback.
    /// </summary>
    public void CloseSpectrometerHandle()
    {
        SetStageStatus(SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE);
        HighlightObj(m_FTIR_Mount, true, CompleteHighLight);
    }

    /// <summary>
    /// Zooms the camera to the monitor. When the move finishes, CompleteCameraMove highlights the
    /// monitor, and the monitor button then opens the input popup.
    /// </summary>
    public void ClickMonitorDisplay()
    {
        SetStageStatus(SpectroscopyExperiment.CLICK_MONITOR);
        MoveCamera(m_MoveCameraFTIRMonitorZoomObj, DEFAULT_MOVE_TIME);
    }

    /// <summary>
    /// Only records the state. OnClickMonitorPopupClose calls this before starting the background
    /// run, so the run's end is handled by CompletedMountAction's CLICK_BACKGROUND_BUTTON case.
    /// </summary>
    public void ClickBackgroundButton()
    {
        SetStageStatus(SpectroscopyExperiment.CLICK_BACKGROUND_BUTTON);
    }

    /// <summary>
    /// Highlights the mount and moves the camera back to the instrument at the same time. The mount
    /// click sends the mount to Position Open, and CompletedMountAction then highlights the handle.
    /// The handle's rotation completes under this same state and moves on to
    /// MoveSampleToSampleDish. CompleteCameraMove has no case for this state.
    /// </summary>
    public void OpenSpectrometerHandle()
    {
        SetStageStatus(SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE);
        HighlightObj(m_FTIR_Mount, true, CompleteHighLight);
        MoveCamera(m_MoveCameraFTIRObj, DEFAULT_MOVE_TIME);
    }

    /// <summary>
    /// Leaves m_State at OPEN_SPECTROMETER_HANDLE, so the handle rotation started by this
    /// highlight's click completes into MoveSampleToSampleDish.
    /// </summary>
    public void MoveHandleToOriginalPosition()
    {
        HighlightObj(m_FTIR_Handle, true, CompleteHighLight);
    }

    /// <summary>
    /// Highlights the sample. The sample click then highlights the dish, and the dish click tweens
    /// the sample along m_SampleSpline, after which CompletedSampleMountAction moves on.
    /// </summary>
    public void MoveSampleToSampleDish()
    {
        SetStageStatus(SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH);
        HighlightObj(m_SampleObj, true, CompleteHighLight);
    }

    /// <summary>
    /// Highlights the handle again, now with the sample in place. Its rotation completes into
    /// CloseSpectrometerHandleInSample.
    /// </summary>
    public void MoveHandleToSampleDishInSample()
    {
        SetStageStatus(SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE);
        HighlightObj(m_FTIR_Handle, true, CompleteHighLight);
    }

    /// <summary>
    /// Highlights the mount. Because m_State is this step when the mount is clicked, OnClickEvent
    /// aims the mount at Position Close In Sample, and the finished tween moves on to
    /// ClickScanButtonPreview.
    /// </summary>
    public void CloseSpectrometerHandleInSample()
    {
        SetStageStatus(SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE);
        HighlightObj(m_FTIR_Mount, true, CompleteHighLight);
    }

    /// <summary>
    /// Switches the in-world screen to the preview panel, resets both preview images to the start
    /// sprite and zooms to the monitor. The monitor highlight from CompleteCameraMove then leads to
    /// the preview popup, with the scan button blinking.
    /// </summary>
    public void ClickScanButtonPreview()
    {
        SetStageStatus(SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW);
        m_ProgramStartPanelObj.SetActive(false);
        m_ProgramBackgroundPanelObj.SetActive(false);
        m_ProgramPreviewPanelObj.SetActive(true);
        m_ProgramPreviewPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
        m_ProgramPreviewPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/01_FTIR_START");
        m_ProgramScanPanelObj.SetActive(false);
        MoveCamera(m_MoveCameraFTIRMonitorZoomObj, DEFAULT_MOVE_TIME);
    }

    /// <summary>
    /// Enters CLICK_SCAN_BUTTON and reopens the popup in that state, which loads the preview sprite
    /// into the scan popup. The caller then turns the screens back to the preview, and the next
    /// scan press reaches the CLICK_SCAN_BUTTON case of OnClickMonitorPopupClose, which starts the
    /// timed scan.
    /// </summary>
    public void ClickScanButton()
    {
        SetStageStatus(SpectroscopyExperiment.CLICK_SCAN_BUTTON);
        OnClickMonitorPopupOpenButton();
    }

    /// <summary>
    /// Marks the process button with a blinking highlight. Its press is handled by the
    /// CLICK_PROCESS case of OnClickMonitorPopupClose.
    /// </summary>
    public void ClickProcessButton()
    {
        SetStageStatus(SpectroscopyExperiment.CLICK_PROCESS);
        m_ProcessButtonHighlightObj.SetActive(true);
        m_ProcessButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
    }

    /// <summary>
    /// Called from the CLICK_PROCESS press. The next press of any of the four shared buttons
    /// finishes the exercise in the CLICK_BASELINE_CORRECTION case.
    /// </summary>
    public void ClickBackgroundCorrectionButton()
    {
        SetStageStatus(SpectroscopyExperiment.CLICK_BASELINE_CORRECTION);
        m_BaselineCorrectionButtonHighlightObj.SetActive(true);
        m_BaselineCorrectionButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
    }

    /// <summary>
    /// Turns the object's Highlighter fully on or off by setting enabled, tween and constant to the
    /// same flag. When enabling in interaction mode, it also attaches a click controller and a
    /// collider, but only to the four instrument pieces matched by exact name. Any other object,
    /// such as the monitor, only glows. Disabling leaves the click controller in place;
    /// OnClickEvent removes it after a click.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        HighlightingSystem.Highlighter get                  = obj.GetComponent<HighlightingSystem.Highlighter>();
        get.enabled                                         = enable;
        get.tween                                           = enable;
        get.constant                                        = enable;
        if (!enable) return;

        if (m_InteractionMode)
        {
            // These names must match the scene objects exactly. An object whose name matches none
            // of them is highlighted but not made clickable.
            switch (obj.name)
            {
                case "IR_SpectrumHandle":
                    EnableObjectsClickController(m_FTIR_Handle, true);
                    break;

                case "IR_SpectrumMount":
                    EnableObjectsClickController(m_FTIR_Mount, true);
                    break;

                case "FTIRSample01":
                    EnableObjectsClickController(m_SampleObj, true);
                    break;

                case "IR_Spectrum_dish02":
                    EnableObjectsClickController(m_FTIR_Dish, true);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Switch-off callback with the Action&lt;GameObject&gt; shape HighlightObj takes; it only
    /// disables the highlight.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// Stores the action to run when the current task finishes. A later call replaces an earlier
    /// action that has not fired yet, and CompleteAction clears the action after running it once.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Points the shared camera director at the target's transform in look-at mode over the given
    /// time, and registers CompleteCameraMove to run on arrival. A null target returns before
    /// anything changes, so no arrival callback follows.
    /// </summary>
    private void MoveCamera(GameObject obj, float translateTime)
    {
        if (obj == null) return;
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime               = translateTime;
        SingleSceneObject<GCameraDirector>.G.ShootLocation                  = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode                       = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
    }

    /// <summary>
    /// Bound to the warning message button in PrepareSubstage; it only hides the warning box.
    /// </summary>
    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Toggles interaction on the lab's general object groups. For each group it toggles the group
    /// parent's collider, plus the drag control and collider of every direct child that has both. A
    /// child missing either component is left as it is, and grandchildren are not visited. Enabling
    /// can add a MeshCollider to a group parent that has none.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> parentObjectGroup                  = new List<GameObject>
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_GlasswareGroup04,
            m_SampleGroup,
            m_DishPipetteGroup,
            m_PipetteGroup
        };

        foreach (GameObject parentObject in parentObjectGroup)
        {
            EnableObjectsMeshCollider(parentObject, enable);
            for (int i = 0; i < parentObject.transform.childCount; i++)
            {
                GameObject obj                              = parentObject.transform.GetChild(i).gameObject;
                ObjectDragControl objDragCon                = obj.GetComponent<ObjectDragControl>();
                MeshCollider meshCol                        = obj.GetComponent<MeshCollider>();
                if (objDragCon != null && meshCol != null)
                {
                    objDragCon.enabled                      = enable;
                    meshCol.enabled                         = enable;
                }
            }
        }
    }

    /// <summary>
    /// Enabling adds a MeshCollider if the object has none, and a newly added one starts enabled;
    /// otherwise it re-enables the existing one. Disabling only turns off an existing collider and
    /// never removes it, so a later enable reuses it.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<MeshCollider>() == null)
            {
                obj.AddComponent<MeshCollider>();
            }
            else
            {
                obj.GetComponent<MeshCollider>().enabled    = enable;
            }
        }
        else
        {
            if (obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled    = enable;
            }
        }
    }

    /// <summary>
    /// Adds the click controller at most once per object. On disable it uses DestroyImmediate, so
    /// GetComponent sees the removal within the same frame. The collider is toggled afterwards, so
    /// an enabled object can receive clicks.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }
        }
        EnableObjectsMeshCollider(obj, enable);
    }

    public void SetStageStatus(SpectroscopyExperiment m_Value)
    {
        m_State                                             = m_Value;
    }

    public SpectroscopyExperiment GetStageStatus()
    {
        return m_State;
    }

    /// <summary>
    /// Handles a click on one of the four instrument pieces, identified by object name. Handle and
    /// mount clicks drop their highlight, flip their toggle and animate. The sample click only
    /// selects the sample and highlights the dish; the dish click then moves the sample.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        switch (obj.name)
        {
            case "IR_SpectrumHandle":
                HighlightObj(obj, false, null);
                HandleRotateState                           = !HandleRotateState;
                RotateSpectrometerHandleObj(m_FTIR_Handle, HandleRotateState);
                break;

            case "IR_SpectrumMount":
                HighlightObj(obj, false, null);
                HandleState                                 = !HandleState;
                // The mount spline's anchors are placed again on every click. The start goes to
                // the mount's current position and the end goes to one of three marker children of
                // the handle, so the tween always begins where the mount is.
                SplineAnchor[] splineAnchors                 = m_MountSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in splineAnchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = obj.transform.position;
                    }
                    if (anchor.name == "EndAnchor")
                    {
                        // Choosing the end point: HandleState true in
                        // CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE gives Position Close In Sample, true
                        // in any other state gives Position Close, and false gives Position Open.
                        // In the step order above, the first mount click closes, the second opens
                        // and the third closes in sample.
                        if (HandleState)
                        {
                            if (m_State != SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE)
                            {
                                anchor.gameObject.transform.position = m_FTIR_Handle.transform.Find("Position Close").gameObject.transform.position;
                            }
                            else
                            {
                                anchor.gameObject.transform.position = m_FTIR_Handle.transform.Find("Position Close In Sample").gameObject.transform.position;
                            }
                        }
                        else
                        {
                            anchor.gameObject.transform.position = m_FTIR_Handle.transform.Find("Position Open").gameObject.transform.position;
                        }
                    }
                }
                // Runs the mount along the spline over 1.5 s with ease-in-out and no looping.
                // CompletedMountAction is passed as the completion handler and picks the next step
                // from m_State.
                Tween.Spline(m_MountSpline, m_FTIR_Mount.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedMountAction, true);
                break;

            case "FTIRSample01":
                // Only records and marks the sample. A constant, non-pulsing yellow highlight
                // shows that it is selected, while the dish becomes the next highlighted target.
                m_FirstSelectObject                         = obj;
                HighlightingSystem.Highlighter get          = obj.GetComponent<HighlightingSystem.Highlighter>();
                get.enabled                                 = true;
                get.tween                                   = false;
                get.constant                                = true;
                get.constantColor                           = Color.yellow;
                HighlightObj(m_FTIR_Dish, true, CompleteHighLight);
                break;

            case "IR_Spectrum_dish02":
                // Clears the selected sample's yellow highlight and the dish's highlight before
                // the sample moves.
                HighlightObj(m_FirstSelectObject, false, null);
                HighlightObj(obj, false, null);
                // MountState alternates, so the first dish click moves the sample from spline
                // position 0 to 1 and a second click would run it back from 1 to 0. Both
                // directions report to CompletedSampleMountAction.
                MountState                                  = !MountState;
                if (MountState)
                {
                    Tween.Spline(m_SampleSpline, m_SampleObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSampleMountAction, true);
                }
                else
                {
                    Tween.Spline(m_SampleSpline, m_SampleObj.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSampleMountAction, true);
                }
                break;
        }
        // Removed after every click, whichever case ran, so the object cannot be clicked again
        // until a later step highlights it and HighlightObj adds the controller back.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    /// <summary>
    /// Maps the toggle to a target rotation: true gives Euler (-90, 0, -37) and false gives (-90,
    /// 0, -90), so only the z angle differs. CompleteRotation follows when the coroutine ends.
    /// </summary>
    private void RotateSpectrometerHandleObj(GameObject obj, bool rotating)
    {
        if(rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -37f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f), true, rotating, CompleteRotation));
        }
    }

    /// <summary>
    /// Uses the same two target angles as the handle rotation for whatever object is passed, with
    /// CompleteRotation as the follow-up.
    /// </summary>
    private void OpenCloseSpectrometerMountObj(GameObject obj, bool state)
    {
        if (state)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -37f), true, state, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, -90f), true, state, CompleteRotation));
        }
    }

    /// <summary>
    /// Waits MAX_HIGHLIGHT_TIME, 2 s, then passes the object to the callback.
    /// </summary>
    private IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Interpolates from the current rotation toward the target every frame, using the factor
    /// elapsed time / 2 s. Because the start point is the rotation left by the previous frame, the
    /// object closes in faster than a linear 2 s turn; at 60 fps the first frame covers about 0.8%
    /// of the way. The loop ends on the frame where elapsed time passes 2 s, where the factor
    /// exceeds 1 and Quaternion.Lerp clamps it, so that frame lands exactly on the target.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, Action<GameObject, bool> callback)
    {
        float elapsedTime                                               = 0f;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime                                                 += Time.deltaTime;
            obj.transform.rotation                                      = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }
        // The callback runs only when state is true; both callers pass true.
        if (state)
        {
            callback(obj, rotating);
        }
    }

    /// <summary>
    /// Moves on after a handle rotation, based on the step in force when it finished.
    /// MOVE_HANDLE_TO_SAMPLE_DISH goes to CloseSpectrometerHandle, OPEN_SPECTROMETER_HANDLE goes to
    /// MoveSampleToSampleDish, and MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE goes to
    /// CloseSpectrometerHandleInSample. Any other state does nothing.
    /// </summary>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH:
                CloseSpectrometerHandle();
                break;

            case SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE:
                MoveSampleToSampleDish();
                break;

            case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE:
                CloseSpectrometerHandleInSample();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// After a sample spline tween, MOVE_SAMPLE_TO_SAMPLE_DISH moves on to the in-sample handle
    /// step. In any other state nothing follows.
    /// </summary>
    private void CompletedSampleMountAction(GameObject obj)
    {
        switch (m_State)
        {
            case SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH:
                MoveHandleToSampleDishInSample();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// End of the timed sample scan. In CLICK_SCAN_BUTTON it shows the scan result image on both
    /// the popup and the panel, hides the other popups, clears the status lines, copies the start,
    /// end and sample ID texts into the result screens, and finishes the task through
    /// CompleteAction. Any other state is ignored.
    /// </summary>
    private void CompletedScanAction(GameObject obj)
    {
        switch (m_State)
        {
            case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
                m_ProgramScanResultPopupPanelObj.GetComponent<Image>().sprite           = Resources.Load<Sprite>("FTIRSprites/05_FTIR_Sample_Scan_Result");
                m_ProgramScanPanelObj.GetComponent<Image>().sprite                      = Resources.Load<Sprite>("FTIRSprites/05_FTIR_Sample_Scan_Result");
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_StateText.text                                                        = string.Empty;
                m_StateText2.text                                                       = string.Empty;
                m_ProgramScanResultPopupPanelObj.SetActive(true);
                m_ProgramScanResultPanelObj.SetActive(true);
                m_MonitorDisplayPopupObj.SetActive(true);
                // Values come from the input fields' Text display components and are copied only
                // when non-empty. A blank input leaves the result screen's label as it was.
                if (m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if (m_ProgramScanResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                    {
                        m_ProgramScanResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text    = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramScanResultPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                    {
                        m_ProgramScanResultPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text          = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                if (m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if (m_ProgramScanResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject!=null)
                    {
                        m_ProgramScanResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text      = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramScanResultPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                    {
                        m_ProgramScanResultPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text            = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                if (m_SampleIDInputText.GetComponent<Text>().text != string.Empty)
                {
                    if (m_ProgramScanResultPopupPanelObj.transform.Find("SampleIDText").gameObject != null)
                    {
                        m_ProgramScanResultPopupPanelObj.transform.Find("SampleIDText").gameObject.GetComponent<Text>().text            = m_SampleIDInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramScanResultPanelObj.transform.Find("SampleIDText").gameObject != null)
                    {
                        m_ProgramScanResultPanelObj.transform.Find("SampleIDText").gameObject.GetComponent<Text>().text                 = m_SampleIDInputText.GetComponent<Text>().text;
                    }
                }
                m_MessageBoxClose                                                       = true;
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Shared completion handler for mount tweens and for the background run started by
    /// ProcessBackground. The CLICK_BACKGROUND_BUTTON case is therefore reached from the timed
    /// sprite sequence, not from a mount move. Task-ending states, closing the handle and finishing
    /// the background, call CompleteAction; the other cases chain to the next step.
    /// </summary>
    private void CompletedMountAction(GameObject obj)
    {
        switch (m_State)
        {
            case SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE:
                m_MessageBoxClose                                       = true;
                CompleteAction();
                break;

            case SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE:
                MoveHandleToOriginalPosition();
                break;

            case SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH:
                MoveHandleToSampleDishInSample();
                break;

            case SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE:
                CloseSpectrometerHandleInSample();
                break;

            case SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE:
                ClickScanButtonPreview();
                break;

            // Background finished. This case copies the four input texts into the display labels,
            // shows the background panel, hides the monitor popup and unlocks the camera before
            // reporting completion.
            case SpectroscopyExperiment.CLICK_BACKGROUND_BUTTON:
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(true);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_StartWaveLengthText.text                              = m_StartWaveLengthInputField.text;
                m_EndWaveLengthText.text                                = m_EndWaveLengthInputField.text;
                m_AccumulationsText.text                                = m_AccumulationsInputField.text;
                m_SampleIDText.text                                     = m_SampleIDInputField.text;
                // The panel is set straight to the 100% background image; the popup already holds
                // that image from the last animation frame.
                m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite= Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_100");
                m_ProgramBackgroundPanelObj.SetActive(true);
                m_ProgramStartPanelObj.SetActive(false);
                m_ProgramPreviewPanelObj.SetActive(false);
                m_ProgramScanPanelObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(false);
                SingleSceneObject<GCameraDirector>.G.UnLock();
                m_MessageBoxClose                                       = true;
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Reacts to the camera arriving. In CLICK_MONITOR and CLICK_SCAN_BUTTON_PREVIEW it highlights
    /// the monitor, whose name matches none of HighlightObj's click cases, so the monitor button
    /// handles the next click rather than OnClickEvent.
    /// </summary>
    private void CompleteCameraMove()
    {
        switch (m_State)
        {
            case SpectroscopyExperiment.CLICK_MONITOR:
            case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
                HighlightObj(m_MonitorObj, true, null);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs on every change to any input field's text. The switch hides the changed field's
    /// blinking hint, and the checks after it hide every other field hint and the background button
    /// hint, so each call ends with all five hints off.
    /// </summary>
    private void ValueChangeCheck(InputType type)
    {
        switch (type)
        {
            case InputType.START_WAVELENGTH:
                m_StartWaveLengthInputFieldHighlightObj.SetActive(false);
                break;

            case InputType.END_WAVELENGTH:
                m_EndWaveLengthInputFieldHighlightObj.SetActive(false);
                break;

            case InputType.ACCUMULATION:
                m_AccumulationsInputFieldHighlightObj.SetActive(false);
                break;

            case InputType.SAMPLE_ID:
                m_SampleIDInputFieldHighlightObj.SetActive(false);
                break;

            default:
                break;
        }
        if (m_StartWaveLengthInputFieldHighlightObj.activeSelf)
        {
            m_StartWaveLengthInputFieldHighlightObj.SetActive(false);
        }
        if (m_EndWaveLengthInputFieldHighlightObj.activeSelf)
        {
            m_EndWaveLengthInputFieldHighlightObj.SetActive(false);
        }
        if (m_AccumulationsInputFieldHighlightObj.activeSelf)
        {
            m_AccumulationsInputFieldHighlightObj.SetActive(false);
        }
        if (m_SampleIDInputFieldHighlightObj.activeSelf)
        {
            m_SampleIDInputFieldHighlightObj.SetActive(false);
        }
        if (m_BackgroundButtonHighlightObj.activeSelf)
        {
            m_BackgroundButtonHighlightObj.SetActive(false);
        }
    }

    /// <summary>
    /// Runs when editing of a field ends and walks a fixed chain: start wavelength, end wavelength,
    /// accumulations, sample ID, then the background button. For example, ending the start field
    /// with 4000 stores 4000, writes 4000 to its display label, and moves a blinking hint and
    /// keyboard focus to the end wavelength field. An empty numeric field keeps its old value but
    /// still advances the chain.
    /// </summary>
    private void ValueChangeEnd(InputType type)
    {
        switch (type)
        {
            case InputType.START_WAVELENGTH:
                if(m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    m_StartWaveLength                                   = int.Parse(m_StartWaveLengthInputText.GetComponent<Text>().text);
                    m_StartWaveLengthText.text                          = m_StartWaveLength.ToString();
                }
                if (m_StartWaveLengthInputFieldHighlightObj.activeSelf)
                {
                    m_StartWaveLengthInputFieldHighlightObj.SetActive(false);
                }
                m_EndWaveLengthInputFieldHighlightObj.SetActive(true);
                m_EndWaveLengthInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                m_EndWaveLengthInputField.ActivateInputField();
                break;

            case InputType.END_WAVELENGTH:
                if (m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    m_EndWaveLength                                     = int.Parse(m_EndWaveLengthInputText.GetComponent<Text>().text);
                    m_EndWaveLengthText.text                            = m_EndWaveLength.ToString();
                }
                if (m_EndWaveLengthInputFieldHighlightObj.activeSelf)
                {
                    m_EndWaveLengthInputFieldHighlightObj.SetActive(false);
                }
                m_AccumulationsInputFieldHighlightObj.SetActive(true);
                m_AccumulationsInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                m_AccumulationsInputField.ActivateInputField();
                break;

            case InputType.ACCUMULATION:
                if (m_AccumulationsInputText.GetComponent<Text>().text != string.Empty)
                {
                    m_Accumulations                                     = int.Parse(m_AccumulationsInputText.GetComponent<Text>().text);
                    m_AccumulationsText.text                            = m_Accumulations.ToString();
                }
                if (m_AccumulationsInputFieldHighlightObj.activeSelf)
                {
                    m_AccumulationsInputFieldHighlightObj.SetActive(false);
                }
                m_SampleIDInputFieldHighlightObj.SetActive(true);
                m_SampleIDInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                m_SampleIDInputField.ActivateInputField();
                break;

            case InputType.SAMPLE_ID:
                // A blank sample ID stops the chain here, so the background button hint does not
                // appear until a name is entered.
                if (m_SampleIDInputField.text == string.Empty) { return; }
                m_SampleID                                              = m_SampleIDInputField.text;
                m_SampleIDText.text                                     = m_SampleIDInputField.text;
                if (m_SampleIDInputFieldHighlightObj.activeSelf)
                {
                    m_SampleIDInputFieldHighlightObj.SetActive(false);
                }
                m_BackgroundButtonHighlightObj.SetActive(true);
                m_BackgroundButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Monitor button handler. It clears the monitor highlight first; then, in one of three steps,
    /// it locks the camera director and opens the popup on that step's screen. In any other state
    /// it only clears the highlight.
    /// </summary>
    public void OnClickMonitorPopupOpenButton()
    {
        HighlightObj(m_MonitorObj, false, null);
        switch (m_State)
        {
            case SpectroscopyExperiment.CLICK_MONITOR:
                SingleSceneObject<GCameraDirector>.G.Lock();
                m_ProgramStartPopupPanelObj.SetActive(true);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                // Points the user at the first blank field, in the order start, end,
                // accumulations, sample ID. If every field is filled, the background button blinks
                // instead.
                if (m_StartWaveLengthInputField.text == string.Empty)
                {
                    m_StartWaveLengthInputFieldHighlightObj.SetActive(true);
                    m_StartWaveLengthInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                    m_StartWaveLengthInputField.ActivateInputField();
                }
                else if (m_EndWaveLengthInputField.text == string.Empty)
                {
                    m_EndWaveLengthInputFieldHighlightObj.SetActive(true);
                    m_EndWaveLengthInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                    m_EndWaveLengthInputField.ActivateInputField();
                }
                else if (m_AccumulationsInputField.text == string.Empty)
                {
                    m_AccumulationsInputFieldHighlightObj.SetActive(true);
                    m_AccumulationsInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                    m_AccumulationsInputField.ActivateInputField();
                }
                else if (m_SampleIDInputField.text == string.Empty)
                {
                    m_SampleIDInputFieldHighlightObj.SetActive(true);
                    m_SampleIDInputFieldHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                    m_SampleIDInputField.ActivateInputField();
                }
                else
                {
                    m_BackgroundButtonHighlightObj.SetActive(true);
                    m_BackgroundButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                }
                break;

            case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
                SingleSceneObject<GCameraDirector>.G.Lock();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.SetActive(true);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                m_ScanButtonHighlightObj.SetActive(true);
                m_ScanButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                // Refreshes the wavelength labels on both preview copies from the input displays;
                // blank inputs leave those labels unchanged.
                if (m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if(m_ProgramPreviewPopupPanelObj.transform.Find("StartWavelengthText").gameObject!=null)
                    {
                        m_ProgramPreviewPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text    = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramPreviewPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                    {
                        m_ProgramPreviewPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text          = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                if (m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if(m_ProgramPreviewPopupPanelObj.transform.Find("EndWavelengthText").gameObject!=null)
                    {
                        m_ProgramPreviewPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text      = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramPreviewPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                    {
                        m_ProgramPreviewPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text            = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                break;

            // Reached through ClickScanButton. The scan popup shows the preview sprite until
            // ProcessScan replaces it frame by frame.
            case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
                SingleSceneObject<GCameraDirector>.G.Lock();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.GetComponent<Image>().sprite = Resources.Load<Sprite>("FTIRSprites/03_FTIR_Sample_Preview");
                m_ProgramScanPopupPanelObj.SetActive(true);
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                m_ScanButtonHighlightObj.SetActive(true);
                m_ScanButtonHighlightObj.GetComponent<MarkTargetBlink>().EnableBlink(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Handler shared by the scan, background, process and baseline-correction buttons. Each case
    /// moves the popups on to the next screen and unlocks the camera. Because the case is chosen by
    /// m_State, pressing any of these four buttons in a given state has the same effect.
    /// </summary>
    public void OnClickMonitorPopupClose()
    {
        switch (m_State)
        {
            // Background press. It switches to CLICK_BACKGROUND_BUTTON before starting
            // ProcessBackground, because the run's end is handled by CompletedMountAction under
            // that state.
            case SpectroscopyExperiment.CLICK_MONITOR:
                ClickBackgroundButton();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(true);
                m_ProgramBackgroundPanelObj.SetActive(true);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                ProcessBackground();
                SingleSceneObject<GCameraDirector>.G.UnLock();
                break;

            // First scan press. ClickScanButton changes the state and opens the scan popup; the
            // lines below then return the popup to the preview screen with a status line and
            // report the preview step complete. A sample ID of S01 gives "Previewing : S01
            // (Sample)".
            case SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW:
                ClickScanButton();
                SingleSceneObject<GCameraDirector>.G.UnLock();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.GetComponent<Image>().sprite  = Resources.Load<Sprite>("FTIRSprites/03_FTIR_Sample_Preview");
                m_StateText.text                                            = "Previewing : " + m_SampleID + " (Sample)";
                m_ProgramPreviewPanelObj.GetComponent<Image>().sprite       = Resources.Load<Sprite>("FTIRSprites/03_FTIR_Sample_Preview");
                m_StateText2.text                                           = "Previewing : " + m_SampleID + " (Sample)";
                m_ProgramPreviewPopupPanelObj.SetActive(true);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_ScanButtonHighlightObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                m_MessageBoxClose                                           = true;
                CompleteAction();
                break;

            // Second scan press. It starts the 3 s scan animation, whose end lands in
            // CompletedScanAction, and shows the scanning screen with refreshed wavelength labels.
            case SpectroscopyExperiment.CLICK_SCAN_BUTTON:
                SingleSceneObject<GCameraDirector>.G.UnLock();
                ProcessScan();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.SetActive(true);
                m_ProgramScanPanelObj.SetActive(true);
                m_StateText.text                                            = "Scanining : " + m_SampleID;
                m_StateText2.text                                           = "Scanining : " + m_SampleID;
                m_ProgramScanResultPopupPanelObj.SetActive(false);
                m_ScanButtonHighlightObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                if (m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if(m_ProgramScanPopupPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                    {
                        m_ProgramScanPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text       = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramScanPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                    {
                        m_ProgramScanPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text             = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                if (m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if (m_ProgramScanPopupPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                    {
                        m_ProgramScanPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text         = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramScanPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                    {
                        m_ProgramScanPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text               = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                break;

            // Process press. It shows the scan result together with the baseline-correction popup
            // and switches to CLICK_BASELINE_CORRECTION. CompleteAction is not called here, so a
            // done callback set for this step stays pending until the baseline-correction press
            // fires it.
            case SpectroscopyExperiment.CLICK_PROCESS:
                SingleSceneObject<GCameraDirector>.G.UnLock();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
                m_ProgramBackgroundPopupPanelObj.SetActive(false);
                m_ProgramPreviewPopupPanelObj.SetActive(false);
                m_ProgramScanPopupPanelObj.SetActive(false);
                m_ProgramScanResultPopupPanelObj.SetActive(true);
                m_ProgramBackgroundCorrectionPopupPanelObj.SetActive(true);
                m_ProcessButtonHighlightObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                ClickBackgroundCorrectionButton();
                break;

            // Baseline-correction press. It shows the correction result on both copies, fills the
            // labels from the inputs, sets the scan panel to the correction image and completes
            // the exercise.
            case SpectroscopyExperiment.CLICK_BASELINE_CORRECTION:
                SingleSceneObject<GCameraDirector>.G.UnLock();
                m_ProgramStartPopupPanelObj.SetActive(false);
                m_BackgroundButtonHighlightObj.SetActive(false);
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
                        m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text      = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text           = m_StartWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                if(m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                {
                    if(m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text    = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text         = m_EndWaveLengthInputText.GetComponent<Text>().text;
                    }
                }
                // The second sample label gets a "_1" suffix, so a sample ID of S01 shows as S01
                // and S01_1.
                if (m_SampleIDInputText.GetComponent<Text>().text != string.Empty)
                {
                    if (m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID1Text").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID1Text").gameObject.GetComponent<Text>().text        = m_SampleIDInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID2Text").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPopupPanelObj.transform.Find("SampleID2Text").gameObject.GetComponent<Text>().text        = m_SampleIDInputText.GetComponent<Text>().text + "_1";
                    }
                    if (m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID1Text").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID1Text").gameObject.GetComponent<Text>().text           = m_SampleIDInputText.GetComponent<Text>().text;
                    }
                    if (m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID2Text").gameObject != null)
                    {
                        m_ProgramBackgroundCorrectionResultPanelObj.transform.Find("SampleID2Text").gameObject.GetComponent<Text>().text           = m_SampleIDInputText.GetComponent<Text>().text + "_1";
                    }
                }
                m_ProgramScanPanelObj.GetComponent<Image>().sprite                                  = Resources.Load<Sprite>("FTIRSprites/07_FTIR_Sample_BaselineCorrection_Result");
                m_ProgramBackgroundCorrectionPopupPanelObj.SetActive(false);
                m_BaselineCorrectionButtonHighlightObj.SetActive(false);
                m_MonitorDisplayPopupObj.SetActive(true);
                m_MessageBoxClose                                                                   = true;
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Close button of the popup. It unlocks the camera and hides the popup without changing
    /// m_State, so opening the monitor again shows the same step's screen.
    /// </summary>
    public void OnClickMonitorPopupCloseButton()
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();
        m_MonitorDisplayPopupObj.SetActive(false);
    }

    /// <summary>
    /// Runs the timed background image sequence on the background popup and reports to
    /// CompletedMountAction, which finishes the background step.
    /// </summary>
    public void ProcessBackground()
    {
        StartCoroutine(ChangeImgWaitForSeconds(m_ProgramBackgroundPopupPanelObj, CompletedMountAction));
    }

    /// <summary>
    /// Runs the timed scan image sequence on the scan popup and reports to CompletedScanAction.
    /// </summary>
    public void ProcessScan()
    {
        StartCoroutine(ChangeImgWaitForSeconds(m_ProgramScanPopupPanelObj, CompletedScanAction));
    }

    /// <summary>
    /// Plays a four-frame progress animation. After a 0.5 s wait, loop passes 1 to 4 load the 25%,
    /// 50%, 75% and 100% sprites onto the given popup and its matching panel, pass 5 changes
    /// nothing, and a 0.5 s wait follows each pass. The callback therefore fires 3 s after the
    /// start. The sprite set depends on whether the object's name contains Background or Scan; a
    /// name with neither only waits.
    /// </summary>
    private IEnumerator ChangeImgWaitForSeconds(GameObject obj, Action<GameObject> callback)
    {
        int count                                               = 0;
        yield return new WaitForSeconds(DEFAULT_SCAN_TIME);
        while (count < 5)
        {
            count++;
            switch (count)
            {
                case 1:
                    // Only the first background frame copies the wavelength labels onto both
                    // screens; the later frames only swap sprites.
                    if (obj.name.Contains("Background"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_025");
                        m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite            = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_025");
                        if (m_StartWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                        {
                            if (obj.transform.Find("StartWavelengthText").gameObject != null)
                            {
                                obj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text                  = m_StartWaveLengthInputText.GetComponent<Text>().text;
                            }
                            if (m_ProgramBackgroundPanelObj.transform.Find("StartWavelengthText").gameObject != null)
                            {
                                m_ProgramBackgroundPanelObj.transform.Find("StartWavelengthText").gameObject.GetComponent<Text>().text = m_StartWaveLengthInputText.GetComponent<Text>().text;
                            }
                        }
                        if (m_EndWaveLengthInputText.GetComponent<Text>().text != string.Empty)
                        {
                            if (obj.transform.Find("EndWavelengthText").gameObject != null)
                            {
                                obj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text                    = m_EndWaveLengthInputText.GetComponent<Text>().text;
                            }
                            if (m_ProgramBackgroundPanelObj.transform.Find("EndWavelengthText").gameObject != null)
                            {
                                m_ProgramBackgroundPanelObj.transform.Find("EndWavelengthText").gameObject.GetComponent<Text>().text   = m_EndWaveLengthInputText.GetComponent<Text>().text;
                            }
                        }
                    }
                    else if (obj.name.Contains("Scan"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_025");
                        m_ProgramScanPanelObj.GetComponent<Image>().sprite                  = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_025");
                    }
                    break;

                case 2:
                    if (obj.name.Contains("Background"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_050");
                        m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite            = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_050");
                    }
                    else if (obj.name.Contains("Scan"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_050");
                        m_ProgramScanPanelObj.GetComponent<Image>().sprite                  = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_050");
                    }
                    break;

                case 3:
                    if (obj.name.Contains("Background"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_075");
                        m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite            = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_075");
                    }
                    else if (obj.name.Contains("Scan"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_075");
                        m_ProgramScanPanelObj.GetComponent<Image>().sprite                  = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_075");
                    }
                    break;

                case 4:
                    if (obj.name.Contains("Background"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_100");
                        m_ProgramBackgroundPanelObj.GetComponent<Image>().sprite            = Resources.Load<Sprite>("FTIRSprites/02_FTIR_Background_100");
                    }
                    else if (obj.name.Contains("Scan"))
                    {
                        obj.GetComponent<Image>().sprite                                    = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_100");
                        m_ProgramScanPanelObj.GetComponent<Image>().sprite                  = Resources.Load<Sprite>("FTIRSprites/04_FTIR_Sample_Scan_100");
                    }
                    break;

                default:
                    break;
            }
            yield return new WaitForSeconds(DEFAULT_SCAN_TIME);
        }
        if(callback!=null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// Finishes a task. It closes the story message box only when the caller set m_MessageBoxClose,
    /// then runs the done callback once and clears it. A second call without a new SetCallback does
    /// nothing beyond that optional box close.
    /// </summary>
    private void CompleteAction()
    {
        if (m_MessageBoxClose)
        {
            // The flag is reset before closing, so a later completion that did not set it will not
            // close the box again.
            m_MessageBoxClose = false;
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        }
        if(m_DoneAction!=null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
    #endregion
}
