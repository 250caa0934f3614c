/*
 * Runs a step-by-step calibration-curve sequence in an AAS instrument scene. An outside caller
 * invokes the public step methods. Each step highlights an object, waits for a click, tweens
 * objects along splines, plays clips or moves the camera, then chains to the next step through
 * callbacks that switch on m_State. Four flasks are handled in turn: m_SelectFlaskState advances
 * each time a cap is opened and chooses the flask, cap, program panel and prompt. Paired program
 * and monitor panels are switched together through m_ProgramState. A step ends in CompleteAction,
 * which fires the one-shot callback set by SetCallback; PrepareSubstage must run before the steps,
 * and FinalizeSubstage undoes their scene changes.
 */
using HighlightingSystem;
using LiquidVolumeFX;
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubStageAASCalibrationCurve : MonoBehaviour
{
    /// <summary>
    /// Position of the selected flask, captured in MoveFlaskToAASInstrument before the flask moves.
    /// MoveToObject uses it as the end anchor when the flask goes back to the table.
    /// </summary>
    private Vector3 m_FlaskOriginPosition;
    //////////////////// SCENE OBJECT ////////////////////
    //Gas
    public GameObject m_AcetyleneGasValveObj;
    public GameObject m_AirGasValveObj;
    public GameObject m_AcetyleneGasGageObj;
    public GameObject m_AirGasGageObj;

    //AAS Device
    public GameObject m_LampDoorObj;
    public GameObject[] m_ZincLampObjs;
    public GameObject m_AASFireObj;
    /// <summary>
    /// AASFireLampControl sets the emission colour of m_AASGlow and m_GlowGlass to white or black.
    /// FireAnimation scrolls the main texture offset of m_AASFire.
    /// </summary>
    public Material m_AASGlow;
    public Material m_GlowGlass;
    public Material m_AASFire;

    //Moniter
    public GameObject m_MoniterHighlightObj;
    /// <summary>
    /// The monitor panels are added to m_MoniterProgramObjectList in the same order as the program
    /// panels below, so each program panel has a monitor counterpart that is switched at the same
    /// time.
    /// </summary>
    public GameObject m_MoniterScreenMainObj;
    public GameObject m_MoniterScreenDevelopObj;
    public GameObject m_MoniterAnalysisObj;
    public GameObject m_MoniterAnalysisBlankObj;
    public GameObject m_MoniterAnalysis01mgObj;
    public GameObject m_MoniterAnalysis05mgObj;
    public GameObject m_MoniterAnalysis1mgObj;
    public GameObject m_MoniterAnalysisCalibrationCurveObj;
    public GameObject m_MoniterConfirmObj;
    public Text m_MoniterConfirmMessageTxt;
    public Button m_MoniterScreenBtn;

    //AASProgram
    public GameObject m_AASProgramLayerObj;
    /// <summary>
    /// PrepareSubstage collects these seven program panels into m_ProgramObjectList. The
    /// calibration-curve objects and the confirm dialog are toggled separately.
    /// </summary>
    public GameObject m_ProgramMainObj;
    public GameObject m_ProgramDevelopObj;
    public GameObject m_ProgramAnalysisDefaultObj;
    public Button m_ProgramAnalysisStartBtn;
    public GameObject m_ProgramAnalysisBlankObj;
    public GameObject m_ProgramAnalysis01mgObj;
    public GameObject m_ProgramAnalysis05mgObj;
    public GameObject m_ProgramAnalysis1mgObj;
    public GameObject m_ProgramAnalysisCalibrationCurveObj;
    public GameObject m_ProgramMinimizedObj;
    public Button m_ProgramMinimizedBtn;
    public GameObject m_ProgramConfirmObj;
    public Text m_ProgramConfirmMessageTxt;
    public Button m_ProgramConfirmOKBtn;
    public Button m_ProgramConfirmCancelBtn;

    //AAS Bottle
    public GameObject m_AASDefaultBottleObj;

    //AASFlask
    public GameObject m_STDBlankFlaskObj;
    /// <summary>
    /// m_SelectFlaskState chooses among the flask and cap fields: BLANK, FIRST, SECOND and THIRD
    /// map, in that order, to the blank, 01mg, 05mg and 1mg objects.
    /// </summary>
    public GameObject m_STD01mgFlaskObj;
    public GameObject m_STD05mgFlaskObj;
    public GameObject m_STD1mgFlaskObj;
    public GameObject m_STDBlankFlaskCapObj;
    public GameObject m_STD01mgFlaskCapObj;
    public GameObject m_STD05mgFlaskCapObj;
    public GameObject m_STD1mgFlaskCapObj;
    /// <summary>
    /// ConfirmCalibrationCurve and CompleteCalibrationCurve add listeners to these two buttons, and
    /// the click handlers remove them.
    /// </summary>
    public Button m_CalibrationCurveGraphBtn;
    public Button m_CalibrationCurveOKBtn;

    //AAS Machine
    public GameObject m_AASMachinePowerButtonObj;
    public GameObject m_AASMachinePowerLampObj;
    public Animation m_AASBottleLineAnimation;

    //Spline
    [SerializeField]
    public Spline m_AASDefaultBottleToTableSpline;
    /// <summary>
    /// The bottle spline runs forward to carry the bottle to the table and in reverse to return it.
    /// MoveToObject repositions the StartAnchor and EndAnchor children of the cap and flask splines
    /// before each tween.
    /// </summary>
    [SerializeField]
    public Spline m_OpenFlaskCapSpline;
    [SerializeField]
    public Spline m_FlaskToAASInstrumentSpline;
    [SerializeField]
    public Spline m_FlaskToTableSpline;
    [SerializeField]
    public Spline m_CloseFlaskCapSpline;

    //Move Camera
    public GameObject m_MoveCameraSunStageCenter;
    /// <summary>
    /// Shoot locations handed to MoveCamera: one looks at the flask in the instrument, the other
    /// frames the centre of the sub-stage.
    /// </summary>
    public GameObject m_MoveCameraAASFlask;

    //////////////////// Callback ////////////////////
    private UnityAction m_DoneAction;

    //////////////////// Values ////////////////////
    private bool m_InteractionMode = true;
    /// <summary>
    /// Loop flag for FireAnimation. Clearing it lets the coroutine end on its next frame.
    /// </summary>
    private bool m_FireAnimation;
    /// <summary>
    /// Set when the minimized button is clicked. A pending ScheduleTimer that finishes later then
    /// skips its callback, so the step completes only once.
    /// </summary>
    private bool m_MinimizedButtonClicked;
    /// <summary>
    /// The object the current step acts on. OnClickEvent removes the highlight from this object,
    /// not from the object passed to it.
    /// </summary>
    private GameObject m_CurrentUseObject;
    /// <summary>
    /// The last object highlighted with enable true. It is set back to null when the highlight is
    /// turned off.
    /// </summary>
    private GameObject m_CurrentHighlightObject;

    //Vector3
    private Vector3 m_PowerButtonOnRotate = new Vector3(-15.0f, -90.0f, 0.0f);
    /// <summary>
    /// World Euler angles for the power button. On and off differ only in X tilt: -15 for on, 15
    /// for off.
    /// </summary>
    private Vector3 m_PowerButtonOffRotate = new Vector3(15.0f, -90.0f, 0.0f);

    //List
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    /// <summary>
    /// PrepareSubstage fills both lists in matching order and FinalizeSubstage clears them. The
    /// list control methods show one entry of a list and hide the rest.
    /// </summary>
    private List<GameObject> m_ProgramObjectList = new List<GameObject>();
    private List<GameObject> m_MoniterProgramObjectList = new List<GameObject>();

    /// <summary>
    /// Duration in seconds of every spline tween and of the flask liquid animation.
    /// </summary>
    private const float MAX_TRANSITION_TIME = 1.5f;
    private const float MAX_LIQUID_VOLUME = 0.421f;
    /// <summary>
    /// The liquid level a flask is animated to, from whatever level it holds, while the camera
    /// looks at it.
    /// </summary>
    private const float MIN_LIQUID_VOLUME = 0.39f;

    /// <summary>
    /// The current step of the sequence. Every tween, click, animation, camera and timer callback
    /// switches on it to pick the next step, so it must be set before starting the action whose
    /// callback reads it.
    /// </summary>
    private CALIBRATIONCURVESTATE m_State;
    private enum CALIBRATIONCURVESTATE
    {
        PREPARE_SUBSTAGE,
        START_MEASUREMENT,
        MOVETO_DEFAULT_BOTTLE_TO_TABLE,
        OPEN_STD_FLASK_CAP,
        MOVETO_STD_FLASK_TO_AAS,
        START_STDBLANK_MEASUREMENT,
        MOVETO_CAMERA_TO_AAS_FLASK,
        MOVETO_CAMERA_TO_CENTER,
        PREPARE_STD_MEASUREMENT,
        MOVETO_AAS_FLASK_TO_TABLE,
        CLOSE_STD_FLASK_CAP,
        MOVETO_DEFAULT_BOTTLE_TO_AAS,
        COMPLETE_MEASUREMENT,
        CONFIRM_CALIBRATIONCURVE,
        COMPLETE_CALIBRATIONCURVE,
        FINALIZE_SUBSTAGE,
    }

    /// <summary>
    /// Selects which program panel ProgramDisplayControl shows. AASProgramControl rewrites it to
    /// match the command it runs.
    /// </summary>
    private PROGRAMSTATE m_ProgramState;
    private enum PROGRAMSTATE
    {
        NONE,
        MAIN,
        DEVELOP,
        ANALYSIS,
        MEASUREMENT_START,
        ANALYSIS_BLANK,
        ANALYSIS_01MG,
        ANALYSIS_05MG,
        ANALYSIS_1MG,
    }

    /// <summary>
    /// Commands for AASProgramControl. Commands that have no case there change nothing.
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
        CLOSE_MAIN_PANEL,
        CLOSE_DEVELOP_PANEL,
    }

    /// <summary>
    /// Which of the four flasks is in use. UpdateSelectFlaskState steps it through NONE, BLANK,
    /// FIRST, SECOND, THIRD and back to NONE.
    /// </summary>
    private SELECTFLASKSTATE m_SelectFlaskState;
    private enum SELECTFLASKSTATE
    {
        NONE,
        BLANK,
        FIRST,
        SECOND,
        THIRD
    }

    private void Update()
    {

    }

    /// <summary>
    /// Switches the lamp off, which clears FireAnimation's loop flag and sets the glow materials'
    /// emission to black.
    /// </summary>
    private void OnDisable()
    {
        AASFireLampControl(false);
    }

    /// <summary>
    /// Resets the state fields and records start transforms before GasControl changes them. It then
    /// gives the instrument its running look (fire, gas, power) and builds the panel lists.
    /// ProgramDisplayControl runs with program state NONE: this sets the state to MAIN but hides
    /// the program layer, while the monitor shows its main screen. The lists are appended to, so
    /// FinalizeSubstage must clear them before this runs again.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = CALIBRATIONCURVESTATE.PREPARE_SUBSTAGE;
        m_ProgramState = PROGRAMSTATE.NONE;
        m_SelectFlaskState = SELECTFLASKSTATE.NONE;
        m_MinimizedButtonClicked = false;

        //Add StateObjectOriginTransformList.cs
        AddOriginTransformList();

        AASFireLampControl(true);
        GasControl(true);
        AASPowerButtonControl(true);

        m_ProgramObjectList.Add(m_ProgramMainObj);
        m_ProgramObjectList.Add(m_ProgramDevelopObj);
        m_ProgramObjectList.Add(m_ProgramAnalysisDefaultObj);
        m_ProgramObjectList.Add(m_ProgramAnalysisBlankObj);
        m_ProgramObjectList.Add(m_ProgramAnalysis01mgObj);
        m_ProgramObjectList.Add(m_ProgramAnalysis05mgObj);
        m_ProgramObjectList.Add(m_ProgramAnalysis1mgObj);

        m_MoniterProgramObjectList.Add(m_MoniterScreenMainObj);
        m_MoniterProgramObjectList.Add(m_MoniterScreenDevelopObj);
        m_MoniterProgramObjectList.Add(m_MoniterAnalysisObj);
        m_MoniterProgramObjectList.Add(m_MoniterAnalysisBlankObj);
        m_MoniterProgramObjectList.Add(m_MoniterAnalysis01mgObj);
        m_MoniterProgramObjectList.Add(m_MoniterAnalysis05mgObj);
        m_MoniterProgramObjectList.Add(m_MoniterAnalysis1mgObj);

        // FinalizeSubstage removes this listener with RemoveAllListeners.
        if (m_ProgramMinimizedBtn)
        {
            m_ProgramMinimizedBtn.onClick.AddListener(OnClickMinimizedButton);
        }

        ProgramListInitialize();
        ProgramDisplayControl();
    }

    public void FinalizeSubstage()
    {
        // The state goes to FINALIZE_SUBSTAGE first. Any state-keyed callback reached during
        // shutdown, such as the event at the end of the line-down clip, then matches no case.
        m_State = CALIBRATIONCURVESTATE.FINALIZE_SUBSTAGE;
        m_ProgramState = PROGRAMSTATE.NONE;
        m_SelectFlaskState = SELECTFLASKSTATE.NONE;
        m_MinimizedButtonClicked = false;

        AnimationAASBottleLinePlay("Down");

        // Initial Monitor State
        m_MoniterScreenMainObj.SetActive(true);
        m_MoniterScreenDevelopObj.SetActive(false);

        //Coroutine Stop
        StopAllCoroutines();

        //Animation Stop
        Tween.FinishAll();

        HighlighterInteraction.TriggerAllOff();

        // Flask Cap Parent Initialize
        m_STDBlankFlaskCapObj.transform.parent = m_STDBlankFlaskObj.transform;
        m_STD01mgFlaskCapObj.transform.parent = m_STD01mgFlaskObj.transform;
        m_STD05mgFlaskCapObj.transform.parent = m_STD05mgFlaskObj.transform;
        m_STD1mgFlaskCapObj.transform.parent = m_STD1mgFlaskObj.transform;

        AASFireLampControl(false);
        AASPowerButtonControl(false);
        ProgramConfirmControl(string.Empty, false);
        CalibrationCurveControl(false);

        // Hides every panel while the lists still hold them. The lists are cleared afterwards so
        // the next PrepareSubstage does not add duplicates.
        ProgramListInitialize();

        m_ProgramObjectList.Clear();
        m_MoniterProgramObjectList.Clear();

        if (m_ProgramMinimizedBtn)
        {
            m_ProgramMinimizedBtn.onClick.RemoveAllListeners();
        }

        //SubStage Initital Transform
        foreach (ObjectOriginTransform data in m_OriginTransformList)
        {
            // Restoring world position and rotation also undoes GasControl's rotation of the
            // valves and gauges, so GasControl(false) is not called here.
            data.Object.transform.position = data.Position;
            data.Object.transform.eulerAngles = data.EulerAngle;
        }
    }

    /// <summary>
    /// Opens the analysis panel and waits for the start button. MeasurementStartClickControl
    /// removes this listener on click, so each call adds one listener that is used once.
    /// </summary>
    public void StartMeasurement()
    {
        m_State = CALIBRATIONCURVESTATE.START_MEASUREMENT;
        m_ProgramState = PROGRAMSTATE.ANALYSIS;

        if (m_ProgramAnalysisStartBtn)
        {
            m_ProgramAnalysisStartBtn.onClick.AddListener(() =>
            {
                MeasurementStartClickControl();
            });
        }

        ProgramDisplayControl(true);
        // The button's first child carries the MarkTargetBlink marker. Every blinking button in
        // this class uses the same pattern.
        GameObject targetObj = m_ProgramAnalysisStartBtn.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObj, true);
        m_ProgramAnalysisStartBtn.Select();
    }

    /// <summary>
    /// Hides the program layer, then highlights the bottle. The click leads through OnClickEvent,
    /// the line-up clip, the spline tween and MoveToCompleted into OpenSTDFlaskCap.
    /// </summary>
    public void MoveDefaultBottleToTable()
    {
        ProgramDisplayControl(false);

        m_State = CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE;
        m_CurrentUseObject = m_AASDefaultBottleObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Advances to the next flask before choosing its cap, so the first call selects BLANK and the
    /// fourth selects THIRD.
    /// </summary>
    public void OpenSTDFlaskCap()
    {
        m_State = CALIBRATIONCURVESTATE.OPEN_STD_FLASK_CAP;
        UpdateSelectFlaskState();

        m_CurrentUseObject = GetSelectFlaskCap();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveFlaskToAASInstrument()
    {
        m_State = CALIBRATIONCURVESTATE.MOVETO_STD_FLASK_TO_AAS;
        m_CurrentUseObject = GetSelectFlask();

        // The flask's position is saved before it moves, so MoveToObject can later return it to
        // the same spot.
        m_FlaskOriginPosition = m_CurrentUseObject.transform.position;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Shows the panel of the flask measured before this one. When the blank flask arrives, the
    /// default analysis panel is shown; when the 01mg flask (FIRST) arrives, the blank panel is
    /// shown. The method then hides the minimized window and waits for the confirm OK button. Its
    /// listener was added by the last ProgramConfirmControl call that showed the prompt, and
    /// ConfirmOKButtonClickControl handles the click.
    /// </summary>
    public void StartSTDBlankMeasurement()
    {
        m_State = CALIBRATIONCURVESTATE.START_STDBLANK_MEASUREMENT;
        // _progromState Reinitialization
        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.BLANK:
                m_ProgramState = PROGRAMSTATE.ANALYSIS;
                break;
            case SELECTFLASKSTATE.FIRST:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_BLANK;
                break;
            case SELECTFLASKSTATE.SECOND:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_01MG;
                break;
            case SELECTFLASKSTATE.THIRD:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_05MG;
                break;
        }

        ProgramDisplayControl(true);
        GameObject targetObj = m_ProgramConfirmOKBtn.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObj, true);
        m_ProgramMinimizedObj.SetActive(false);
        m_ProgramConfirmOKBtn.Select();
    }

    public void MoveCameraToAASFlask()
    {
        m_State = CALIBRATIONCURVESTATE.MOVETO_CAMERA_TO_AAS_FLASK;
        // MoveCameraComplete sees this state and starts the liquid-level animation on the selected
        // flask.
        MoveCamera(m_MoveCameraAASFlask);
    }

    public void MoveCameraToSubStageCenter()
    {
        m_State = CALIBRATIONCURVESTATE.MOVETO_CAMERA_TO_CENTER;
        // MoveCameraComplete sees this state and picks the next step from the current flask.
        MoveCamera(m_MoveCameraSunStageCenter);
    }

    /// <summary>
    /// Reached when the camera returns to the centre for BLANK, FIRST or SECOND. It shows the panel
    /// of the flask just measured, makes the minimized button blink and shows the prompt for the
    /// next standard. The step ends through CompleteAction on the minimized click or after 2
    /// seconds, whichever comes first. THIRD does nothing here because MoveCameraComplete sends it
    /// straight to MoveAASFlaskToTable.
    /// </summary>
    public void PrepareSTDMeasurement()
    {
        GameObject targetObj = null;
        m_State = CALIBRATIONCURVESTATE.PREPARE_STD_MEASUREMENT;

        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.BLANK:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_BLANK;
                ProgramDisplayControl(true);
                m_ProgramMinimizedObj.SetActive(true);
                targetObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, true);
                ProgramConfirmControl("Prepare for Instrument Standard-1", true);
                StartCoroutine(ScheduleTimer(null, 2.0f, ScheduleTimerComplete));
                break;

            case SELECTFLASKSTATE.FIRST:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_01MG;
                ProgramDisplayControl(true);
                m_ProgramMinimizedObj.SetActive(true);
                targetObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, true);
                ProgramConfirmControl("Prepare for Instrument Standard-2", true);
                StartCoroutine(ScheduleTimer(null, 2.0f, ScheduleTimerComplete));
                break;

            case SELECTFLASKSTATE.SECOND:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_05MG;
                ProgramDisplayControl(true);
                m_ProgramMinimizedObj.SetActive(true);
                targetObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, true);
                ProgramConfirmControl("Prepare for Instrument Standard-3", true);
                StartCoroutine(ScheduleTimer(null, 2.0f, ScheduleTimerComplete));
                break;

            case SELECTFLASKSTATE.THIRD:
                break;
        }
    }

    /// <summary>
    /// Hides the program layer and highlights the current flask. For THIRD it is called from
    /// MoveCameraComplete. The click leads through the line-up clip and the return tween into
    /// CloseSTDFlaskCap.
    /// </summary>
    public void MoveAASFlaskToTable()
    {
        ProgramDisplayControl();

        m_State = CALIBRATIONCURVESTATE.MOVETO_AAS_FLASK_TO_TABLE;
        m_CurrentUseObject = GetSelectFlask();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void CloseSTDFlaskCap()
    {
        m_State = CALIBRATIONCURVESTATE.CLOSE_STD_FLASK_CAP;
        // Needs no highlight or click: the cap tween starts as soon as the flask reaches the
        // table.
        MoveToObject();
    }

    /// <summary>
    /// Reached after the last cap closes. MoveToObject plays the bottle spline in reverse, and the
    /// line-down clip that follows ends in CompleteMeasurement.
    /// </summary>
    public void MoveDefaultBottleToAAS()
    {
        m_State = CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS;
        m_CurrentUseObject = m_AASDefaultBottleObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Shows the 1mg panel, hides the confirm prompt and removes its OK listeners, then finishes
    /// the step.
    /// </summary>
    public void CompleteMeasurement()
    {
        m_State = CALIBRATIONCURVESTATE.COMPLETE_MEASUREMENT;
        m_ProgramState = PROGRAMSTATE.ANALYSIS_1MG;

        ProgramDisplayControl(true);
        ProgramConfirmControl("Prepare for Instrument Standard-3", false);
        CompleteAction();
    }

    public void ConfirmCalibrationCurve()
    {
        m_State = CALIBRATIONCURVESTATE.CONFIRM_CALIBRATIONCURVE;
        m_ProgramState = PROGRAMSTATE.ANALYSIS_1MG;

        ProgramDisplayControl(true);
        // OnClickCalibrationCurveGraph removes this listener and moves on to
        // CompleteCalibrationCurve.
        m_CalibrationCurveGraphBtn.onClick.AddListener(() => { OnClickCalibrationCurveGraph(); });

        GameObject targetObj = m_CalibrationCurveGraphBtn.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObj, true);
    }

    /// <summary>
    /// Shows the calibration curve on both the program and the monitor, then waits for OK, which
    /// ends the step through CompleteAction.
    /// </summary>
    public void CompleteCalibrationCurve()
    {
        m_State = CALIBRATIONCURVESTATE.COMPLETE_CALIBRATIONCURVE;
        if (m_CalibrationCurveOKBtn)
        {
            m_CalibrationCurveOKBtn.onClick.AddListener(() =>
            {
                OnClickCalibrationCurveOKButtonControl();
            });
        }

        CalibrationCurveControl(true);
        GameObject targetObj = m_CalibrationCurveOKBtn.transform.GetChild(0).gameObject;
        MarkTargetBlinkControl(targetObj, true);
    }

    /// <summary>
    /// HighLight Control
    /// object, enable, callback
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // Switches every Highlighter on obj and its children, with its tween, on or off together.
        // It records the object and then calls the callback at once with obj. OnClickEvent passes
        // a null callback when it switches the highlight off.
        Highlighter[] highlighters = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter highlighter in highlighters)
        {
            highlighter.enabled = enable ? true : false;
            highlighter.tween = enable ? true : false;
        }

        if (enable)
        {
            m_CurrentHighlightObject = obj;
        }
        else
        {
            m_CurrentHighlightObject = null;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// Highlight Process End Callback
    /// Click Control 기능 추가
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        // m_InteractionMode starts true and is not changed here. For each object-picking state, a
        // SubStageObjectClickControl is attached (an existing one is reused) and a MeshCollider is
        // enabled (added if missing), so the object has a collider to receive the click. Other
        // states add nothing.
        if (m_InteractionMode)
        {
            switch (m_State)
            {
                case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case CALIBRATIONCURVESTATE.OPEN_STD_FLASK_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case CALIBRATIONCURVESTATE.MOVETO_STD_FLASK_TO_AAS:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case CALIBRATIONCURVESTATE.MOVETO_AAS_FLASK_TO_TABLE:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Entry point for a click. The obj argument is not used; only m_CurrentUseObject and m_State
    /// are. The bottle-to-table and flask-to-table steps first play the line-up clip and tween
    /// later from CompletedAni. The other picking steps start their tween straight away.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        HighlightObj(m_CurrentUseObject, false, null);

        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
                AnimationAASBottleLinePlay("Up");
                break;

            case CALIBRATIONCURVESTATE.OPEN_STD_FLASK_CAP:
                MoveToObject();
                break;

            case CALIBRATIONCURVESTATE.MOVETO_STD_FLASK_TO_AAS:
                MoveToObject();
                break;

            case CALIBRATIONCURVESTATE.MOVETO_AAS_FLASK_TO_TABLE:
                AnimationAASBottleLinePlay("Up");
                break;

            case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
                MoveToObject();
                break;
        }
    }


    /// <summary>
    /// Handler for animation events. Line-down completes either the flask's arrival (blank
    /// measurement prompt) or the bottle's return (CompleteMeasurement). Line-up starts the tween
    /// for the two moves to the table. Other strings and states are ignored.
    /// </summary>
    public void CompletedAni(string eventString)
    {
        switch (eventString)
        {
            case "AASBottleLineDownComplete":
                switch (m_State)
                {
                    case CALIBRATIONCURVESTATE.MOVETO_STD_FLASK_TO_AAS:
                        StartSTDBlankMeasurement();
                        break;

                    case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
                        CompleteMeasurement();
                        break;
                }
                break;

            case "AASBottleLineUpComplete":
                switch (m_State)
                {
                    case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
                    case CALIBRATIONCURVESTATE.MOVETO_AAS_FLASK_TO_TABLE:
                        MoveToObject();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The callback is one-shot: DelayedAction clears it after calling it, so it must be set again
    /// before each step that should report completion.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    private void AddOriginTransformList()
    {
        // Each entry pairs an object with its current world position and Euler angles. Unassigned
        // fields are left out.
        if (m_AcetyleneGasValveObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AcetyleneGasValveObj,
                m_AcetyleneGasValveObj.transform.position,
                m_AcetyleneGasValveObj.transform.eulerAngles));
        }

        if (m_AirGasValveObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AirGasValveObj,
                m_AirGasValveObj.transform.position,
                m_AirGasValveObj.transform.eulerAngles));
        }

        if (m_AcetyleneGasGageObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AcetyleneGasGageObj,
                m_AcetyleneGasGageObj.transform.position,
                m_AcetyleneGasGageObj.transform.eulerAngles));
        }

        if (m_AirGasGageObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AirGasGageObj,
                m_AirGasGageObj.transform.position,
                m_AirGasGageObj.transform.eulerAngles));
        }

        // AAS
        if (m_AASDefaultBottleObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AASDefaultBottleObj,
                m_AASDefaultBottleObj.transform.position,
                m_AASDefaultBottleObj.transform.eulerAngles));
        }

        if (m_STDBlankFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STDBlankFlaskObj,
                m_STDBlankFlaskObj.transform.position,
                m_STDBlankFlaskObj.transform.eulerAngles));
        }

        if (m_STD01mgFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STD01mgFlaskObj,
                m_STD01mgFlaskObj.transform.position,
                m_STD01mgFlaskObj.transform.eulerAngles));
        }

        if (m_STD05mgFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STD05mgFlaskObj,
                m_STD05mgFlaskObj.transform.position,
                m_STD05mgFlaskObj.transform.eulerAngles));
        }

        if (m_STD1mgFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STD1mgFlaskObj,
                m_STD1mgFlaskObj.transform.position,
                m_STD1mgFlaskObj.transform.eulerAngles));
        }

        if (m_STDBlankFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STDBlankFlaskCapObj,
                m_STDBlankFlaskCapObj.transform.position,
                m_STDBlankFlaskCapObj.transform.eulerAngles));
        }

        if (m_STD01mgFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STD01mgFlaskCapObj,
                m_STD01mgFlaskCapObj.transform.position,
                m_STD01mgFlaskCapObj.transform.eulerAngles));
        }

        if (m_STD05mgFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STD05mgFlaskCapObj,
                m_STD05mgFlaskCapObj.transform.position,
                m_STD05mgFlaskCapObj.transform.eulerAngles));
        }

        if (m_STD1mgFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_STD1mgFlaskCapObj,
                m_STD1mgFlaskCapObj.transform.position,
                m_STD1mgFlaskCapObj.transform.eulerAngles));
        }
    }

    /// <summary>
    /// Points the camera director singleton at the target in LOOK_AT mode; MoveCameraComplete runs
    /// when the camera arrives. A null target returns without moving the camera or calling back, so
    /// the sequence does not advance.
    /// </summary>
    private void MoveCamera(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    private void MoveCameraComplete()
    {
        // At the flask, the liquid-level animation runs and then sends the camera back to the
        // centre. At the centre, THIRD goes on to the table move, while earlier flasks go to
        // PrepareSTDMeasurement.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.MOVETO_CAMERA_TO_AAS_FLASK:
                StartCoroutine(AnimateFlaskLiquidVolume(GetSelectFlask(), MAX_TRANSITION_TIME, LiquidvolumeAnimationComplete));
                break;

            case CALIBRATIONCURVESTATE.MOVETO_CAMERA_TO_CENTER:
                if (m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
                {
                    MoveAASFlaskToTable();
                }
                else
                {
                    PrepareSTDMeasurement();
                }
                break;
        }
    }

    private void CompleteAction()
    {
        // Invoke with zero delay defers DelayedAction instead of calling it inline, so the
        // completion callback runs outside the current click, timer or animation handler.
        Invoke("DelayedAction", 0.0f);
    }

    private void DelayedAction()
    {
        // Closes the story message box and fires the registered callback once, then forgets it. If
        // no callback is set, nothing happens, not even closing the message.
        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    private void UpdateSelectFlaskState()
    {
        // Called only from OpenSTDFlaskCap. After THIRD it wraps to NONE, for which GetSelectFlask
        // and GetSelectFlaskCap return null.
        switch (m_SelectFlaskState)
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

    private GameObject GetSelectFlask()
    {
        // Maps the flask state to its flask object and returns null for NONE. Callers use the
        // result directly, so a flask must already be selected when they run.
        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.BLANK:
                return m_STDBlankFlaskObj;

            case SELECTFLASKSTATE.FIRST:
                return m_STD01mgFlaskObj;

            case SELECTFLASKSTATE.SECOND:
                return m_STD05mgFlaskObj;

            case SELECTFLASKSTATE.THIRD:
                return m_STD1mgFlaskObj;

            default:
                return null;
        }
    }

    private GameObject GetSelectFlaskCap()
    {
        // The same mapping as GetSelectFlask, for the caps.
        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.BLANK:
                return m_STDBlankFlaskCapObj;

            case SELECTFLASKSTATE.FIRST:
                return m_STD01mgFlaskCapObj;

            case SELECTFLASKSTATE.SECOND:
                return m_STD05mgFlaskCapObj;

            case SELECTFLASKSTATE.THIRD:
                return m_STD1mgFlaskCapObj;

            default:
                return null;
        }
    }

    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        // Returns for a null object. Otherwise it makes sure a MeshCollider exists and sets its
        // enabled flag.
        if (obj == null)
        {
            return;
        }

        MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
        if (meshCollider == null)
        {
            meshCollider = obj.AddComponent<MeshCollider>();
        }

        meshCollider.enabled = enabled;
    }

    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        // With no name, the component goes on obj itself. With a name, it goes on the first child
        // Highlighter whose object has that name, and nothing is added if none matches. An
        // existing component is reused, so repeating a step on the same object adds only one.
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl click;
        if (selectObjectName == null)
        {
            click = obj.GetComponent<SubStageObjectClickControl>();
            if (click == null)
            {
                click = obj.AddComponent<SubStageObjectClickControl>();
            }
        }
        else
        {
            Highlighter[] highlighters = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter highlighter in highlighters)
            {
                if (highlighter.name == selectObjectName)
                {
                    click = highlighter.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (click == null)
                    {
                        click = highlighter.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    break;
                }
            }
        }
    }

    private void DestroySubStageObjectClickControl(GameObject obj)
    {
        // Removes the click component from obj itself (not its children) if it has one.
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl click = obj.GetComponent<SubStageObjectClickControl>();
        if (click)
        {
            Destroy(click);
        }
    }

    private void MoveToObject()
    {
        // Starts the spline tween for the current state. Anchors are first moved to live
        // positions. A cap travels from where it sits to its flask's OpenCapPosition or
        // CloseCapPosition child. A flask travels from where it sits either to the instrument
        // spline's unchanged end or back to m_FlaskOriginPosition. Every tween started here ends
        // in MoveToCompleted.
        SplineAnchor[] anchors;

        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
                anchors = m_AASDefaultBottleToTableSpline.GetComponentsInChildren<SplineAnchor>();
                TweenMoveTo(m_AASDefaultBottleToTableSpline, m_AASDefaultBottleObj.transform, MoveToCompleted);
                break;

            case CALIBRATIONCURVESTATE.OPEN_STD_FLASK_CAP:
                anchors = m_OpenFlaskCapSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = GetSelectFlaskCap().transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        // Transform.Find with a plain name searches only the flask's direct
                        // children.
                        GameObject openCapPositionObj = GetSelectFlask().transform.Find("OpenCapPosition").gameObject;
                        if (openCapPositionObj)
                        {
                            anchor.gameObject.transform.position = openCapPositionObj.transform.position;
                        }
                    }
                }

                TweenMoveTo(m_OpenFlaskCapSpline, GetSelectFlaskCap().transform, MoveToCompleted);
                break;

            case CALIBRATIONCURVESTATE.MOVETO_STD_FLASK_TO_AAS:
                anchors = m_FlaskToAASInstrumentSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = GetSelectFlask().transform.position;
                    }
                }

                TweenMoveTo(m_FlaskToAASInstrumentSpline, GetSelectFlask().transform, MoveToCompleted);
                break;

            case CALIBRATIONCURVESTATE.MOVETO_AAS_FLASK_TO_TABLE:
                anchors = m_FlaskToTableSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = GetSelectFlask().transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        anchor.gameObject.transform.position = m_FlaskOriginPosition;
                    }
                }

                TweenMoveTo(m_FlaskToTableSpline, GetSelectFlask().transform, MoveToCompleted);
                break;

            case CALIBRATIONCURVESTATE.CLOSE_STD_FLASK_CAP:
                anchors = m_CloseFlaskCapSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = GetSelectFlaskCap().transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject openCapPositionObj = GetSelectFlask().transform.Find("CloseCapPosition").gameObject;
                        if (openCapPositionObj)
                        {
                            anchor.gameObject.transform.position = openCapPositionObj.transform.position;
                        }
                    }
                }

                TweenMoveTo(m_CloseFlaskCapSpline, GetSelectFlaskCap().transform, MoveToCompleted);
                break;

            case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
                anchors = m_AASDefaultBottleToTableSpline.GetComponentsInChildren<SplineAnchor>();
                // Reverse runs the same spline from 1 to 0, so the bottle returns along the path
                // it took to the table.
                TweenMoveTo(m_AASDefaultBottleToTableSpline, m_AASDefaultBottleObj.transform, MoveToCompleted, true);
                break;
        }
    }

    private void TweenMoveTo(Spline spline, Transform source, System.Action<GameObject> callback, bool reverse = false)
    {
        // Moves source along the spline from 0 to 1 (or from 1 to 0 when reverse) over 1.5
        // seconds, with ease in-out, no delay and no looping, then calls callback.
        if (reverse)
        {
            Tween.Spline(spline, source, 1.0f, 0.0f, false, MAX_TRANSITION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
        else
        {
            Tween.Spline(spline, source, 0.0f, 1.0f, false, MAX_TRANSITION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
    }

    private void MoveToCompleted(GameObject target)
    {
        // Chains each tween to its next step. After a cap opens, it is reparented to the flask's
        // parent so it stays behind when the flask moves. After a cap closes, THIRD leads to the
        // bottle's return and earlier flasks loop to OpenSTDFlaskCap, which advances the flask;
        // for example, closing BLANK's cap leads to opening FIRST's.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_TABLE:
                OpenSTDFlaskCap();
                break;

            case CALIBRATIONCURVESTATE.OPEN_STD_FLASK_CAP:
                GetSelectFlaskCap().transform.parent = GetSelectFlask().transform.parent;
                MoveFlaskToAASInstrument();
                break;

            case CALIBRATIONCURVESTATE.MOVETO_STD_FLASK_TO_AAS:
                AnimationAASBottleLinePlay("Down");
                break;

            case CALIBRATIONCURVESTATE.MOVETO_AAS_FLASK_TO_TABLE:
                CloseSTDFlaskCap();
                break;

            case CALIBRATIONCURVESTATE.CLOSE_STD_FLASK_CAP:
                if (m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
                {
                    MoveDefaultBottleToAAS();
                }
                else
                {
                    OpenSTDFlaskCap();
                }
                break;

            case CALIBRATIONCURVESTATE.MOVETO_DEFAULT_BOTTLE_TO_AAS:
                AnimationAASBottleLinePlay("Down");
                break;
        }
    }

    /// AAS
    private void AASFireLampControl(bool on)
    {
        // Turning the lamp on starts a new FireAnimation coroutine. Turning it off only clears the
        // coroutine's flag, so the coroutine exits on its next frame.
        if (on)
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

            if (m_AASFireObj)
            {
                m_AASFireObj.SetActive(false);
            }
        }
    }

    /// Gas Control
    private void GasControl(bool on)
    {
        // Both valves take the acetylene valve's X angle plus 180, with Y set to -90 and Z to 90.
        // Both gauges take the air gauge's X angle minus 145. Off applies the opposite offsets.
        // For example, a valve X of 0 becomes 180 when on. The acetylene gauge's own angle is
        // never read, so both gauges end at the same angle.
        Vector3 target;

        if (on)
        {
            target = m_AcetyleneGasValveObj.transform.localEulerAngles;
            target = new Vector3(target.x + 180.0f, -90.0f, 90.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = target;
            m_AirGasValveObj.transform.localEulerAngles = target;

            target = m_AirGasGageObj.transform.localEulerAngles;
            target = new Vector3(target.x - 145.0f, target.y, target.z);
            m_AcetyleneGasGageObj.transform.localEulerAngles = target;
            m_AirGasGageObj.transform.localEulerAngles = target;
        }
        else
        {
            target = m_AcetyleneGasValveObj.transform.localEulerAngles;
            target = new Vector3(target.x - 180.0f, -90.0f, 90.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = target;
            m_AirGasValveObj.transform.localEulerAngles = target;

            target = m_AirGasGageObj.transform.localEulerAngles;
            target = new Vector3(target.x + 145.0f, target.y, target.z);
            m_AcetyleneGasGageObj.transform.localEulerAngles = target;
            m_AirGasGageObj.transform.localEulerAngles = target;
        }
    }

    private void AASPowerButtonControl(bool on)
    {
        // Sets the button's world rotation and swaps in a lamp material loaded from Resources:
        // Green_Light_LED when on, Green_LED when off.
        MeshRenderer meshRenderer = null;

        if (on)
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

    private void ProgramListInitialize()
    {
        // Activates the program layer but hides every panel in both lists, then shows the
        // monitor's main screen. Panels that are not in the lists are left alone.
        m_AASProgramLayerObj.SetActive(true);
        foreach (GameObject obj in m_ProgramObjectList)
        {
            obj.gameObject.SetActive(false);
        }

        foreach (GameObject obj in m_MoniterProgramObjectList)
        {
            obj.gameObject.SetActive(false);
        }

        MoniterProgramListControl(m_MoniterScreenMainObj);
    }

    private void ProgramDisplayControl(bool show = false)
    {
        // Turns m_ProgramState into a panel command. NONE and MAIN ignore show: NONE asks for the
        // main panel hidden, MAIN asks for it shown, and both end in state MAIN. States with no
        // case, such as DEVELOP, change nothing. Analysis states pass show through, so a call with
        // no argument hides the program layer while the monitor still switches.
        switch (m_ProgramState)
        {
            case PROGRAMSTATE.NONE:
                AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL, false);
                break;

            case PROGRAMSTATE.MAIN:
                AASProgramControl(PROGRAMCOMMAND.SHOW_MAIN_PANEL, true);
                break;

            case PROGRAMSTATE.ANALYSIS:
                AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_PANEL, show);
                break;

            case PROGRAMSTATE.ANALYSIS_BLANK:
                AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_BLANK_PANEL, show);
                break;

            case PROGRAMSTATE.ANALYSIS_01MG:
                AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_01MG_PANEL, show);
                break;

            case PROGRAMSTATE.ANALYSIS_05MG:
                AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_05MG_PANEL, show);
                break;

            case PROGRAMSTATE.ANALYSIS_1MG:
                AASProgramControl(PROGRAMCOMMAND.SHOW_ANALYSIS_1MG_PANEL, show);
                break;
        }
    }

    private void AASProgramControl(PROGRAMCOMMAND cmd, bool showUI = false)
    {
        // Sets the program state for the command, then shows the matching program panel (or hides
        // the layer when showUI is false) together with its monitor counterpart.
        switch (cmd)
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

            case PROGRAMCOMMAND.SHOW_ANALYSIS_PANEL:
                m_ProgramState = PROGRAMSTATE.ANALYSIS;
                ProgramListControl(m_ProgramAnalysisDefaultObj, showUI);
                MoniterProgramListControl(m_MoniterAnalysisObj);
                break;

            case PROGRAMCOMMAND.SHOW_ANALYSIS_BLANK_PANEL:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_BLANK;
                ProgramListControl(m_ProgramAnalysisBlankObj, showUI);
                MoniterProgramListControl(m_MoniterAnalysisBlankObj);
                break;

            case PROGRAMCOMMAND.SHOW_ANALYSIS_01MG_PANEL:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_01MG;
                ProgramListControl(m_ProgramAnalysis01mgObj, showUI);
                MoniterProgramListControl(m_MoniterAnalysis01mgObj);
                break;

            case PROGRAMCOMMAND.SHOW_ANALYSIS_05MG_PANEL:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_05MG;
                ProgramListControl(m_ProgramAnalysis05mgObj, showUI);
                MoniterProgramListControl(m_MoniterAnalysis05mgObj);
                break;

            case PROGRAMCOMMAND.SHOW_ANALYSIS_1MG_PANEL:
                m_ProgramState = PROGRAMSTATE.ANALYSIS_1MG;
                ProgramListControl(m_ProgramAnalysis1mgObj, showUI);
                MoniterProgramListControl(m_MoniterAnalysis1mgObj);
                break;
        }
    }

    private void ProgramListControl(GameObject showObj, bool show = true)
    {
        // With show false, the whole layer is hidden and the panels keep their active flags. With
        // show true, the layer is shown with only showObj active among the listed panels.
        if (!show)
        {
            m_AASProgramLayerObj.SetActive(show);
            return;
        }

        m_AASProgramLayerObj.SetActive(show);
        foreach (GameObject obj in m_ProgramObjectList)
        {
            if (obj.gameObject == showObj)
            {
                obj.gameObject.SetActive(show);
            }
            else
            {
                obj.gameObject.SetActive(false);
            }
        }
    }

    private void MoniterProgramListControl(GameObject showObj)
    {
        // Shows the listed object equal to showObj, if any, and hides all the others, whether or
        // not the program layer is visible.
        foreach (GameObject obj in m_MoniterProgramObjectList)
        {
            if (obj.gameObject == showObj)
            {
                obj.gameObject.SetActive(true);
            }
            else
            {
                obj.gameObject.SetActive(false);
            }
        }
    }

    private void MeasurementStartClickControl()
    {
        // Removes all listeners first, so the start button works once. In START_MEASUREMENT it
        // moves the blink to the minimized button, shows the zero prompt and starts a 2-second
        // timer. The step ends on the timer or on the minimized click, whichever comes first.
        m_ProgramAnalysisStartBtn.onClick.RemoveAllListeners();

        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.START_MEASUREMENT:
                GameObject targetObj = m_ProgramAnalysisStartBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, false);

                m_ProgramMinimizedObj.SetActive(true);
                targetObj = m_ProgramMinimizedBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, true);
                ProgramConfirmControl("Prepare for Instrument Zero", true);
                StartCoroutine(ScheduleTimer(null, 2.0f, ScheduleTimerComplete));
                break;
        }
    }

    private void OnClickMinimizedButton()
    {
        // The flag is set before the state is checked, so a pending ScheduleTimer sees it and does
        // not complete the step a second time. Only the two timed prompt steps complete here.
        m_MinimizedButtonClicked = true;
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.START_MEASUREMENT:
                CompleteAction();
                break;

            case CALIBRATIONCURVESTATE.PREPARE_STD_MEASUREMENT:
                CompleteAction();
                break;
        }
    }

    private void ProgramConfirmControl(string msg, bool show = false)
    {
        // Shows or hides the prompt on both the program and the monitor with the same message.
        // Showing adds an OK listener; hiding removes them all, so a listener is cleared only by a
        // hide or by ConfirmOKButtonClickControl.
        m_ProgramConfirmObj.SetActive(show);
        m_ProgramConfirmMessageTxt.text = msg;

        m_MoniterConfirmObj.SetActive(show);
        m_MoniterConfirmMessageTxt.text = msg;

        if (show)
        {
            if (m_ProgramConfirmOKBtn)
            {
                m_ProgramConfirmOKBtn.onClick.AddListener(() =>
                {
                    ConfirmOKButtonClickControl();
                });
            }
        }
        else
        {
            if (m_ProgramConfirmOKBtn)
            {
                m_ProgramConfirmOKBtn.onClick.RemoveAllListeners();
            }
        }
    }

    private void ConfirmOKButtonClickControl()
    {
        // Acts only in START_STDBLANK_MEASUREMENT. It clears the OK listeners, sets the blank
        // panel state and hides the program layer (ProgramDisplayControl with no argument) while
        // the monitor switches. It then moves the camera to the flask.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.START_STDBLANK_MEASUREMENT:
                if (m_ProgramConfirmOKBtn)
                {
                    m_ProgramConfirmOKBtn.onClick.RemoveAllListeners();
                }
                m_ProgramState = PROGRAMSTATE.ANALYSIS_BLANK;
                GameObject targetObj = m_ProgramConfirmOKBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, false);
                ProgramDisplayControl();

                MoveCameraToAASFlask();
                break;
        }
    }

    private void CalibrationCurveControl(bool show = false)
    {
        // Toggles the curve on the program and the monitor together.
        m_ProgramAnalysisCalibrationCurveObj.SetActive(show);
        m_MoniterAnalysisCalibrationCurveObj.SetActive(show);
    }

    private void OnClickCalibrationCurveGraph()
    {
        // Acts only in CONFIRM_CALIBRATIONCURVE. Removing the listener first keeps a second click
        // from repeating the step.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.CONFIRM_CALIBRATIONCURVE:
                m_CalibrationCurveGraphBtn.onClick.RemoveAllListeners();
                GameObject targetObj = m_CalibrationCurveGraphBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, false);

                CompleteCalibrationCurve();
                break;
        }
    }


    private void OnClickCalibrationCurveOKButtonControl()
    {
        // Acts only in COMPLETE_CALIBRATIONCURVE. It removes the OK listener, stops the blink
        // marker under the graph button, hides the curve and finishes the step.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.COMPLETE_CALIBRATIONCURVE:
                m_CalibrationCurveOKBtn.onClick.RemoveAllListeners();
                GameObject targetObj = m_CalibrationCurveGraphBtn.transform.GetChild(0).gameObject;
                MarkTargetBlinkControl(targetObj, false);

                CalibrationCurveControl();

                CompleteAction();
                break;
        }
    }

    private void ScheduleTimerComplete()
    {
        // Timer callback for the two prompt steps; other states ignore it.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.START_MEASUREMENT:
                CompleteAction();
                break;

            case CALIBRATIONCURVESTATE.PREPARE_STD_MEASUREMENT:
                CompleteAction();
                break;
        }
    }

    private void LiquidvolumeAnimationComplete()
    {
        // Runs after the liquid level reaches its target and sends the camera back to the centre.
        switch (m_State)
        {
            case CALIBRATIONCURVESTATE.MOVETO_CAMERA_TO_AAS_FLASK:
                MoveCameraToSubStageCenter();
                break;
        }
    }
    private void MoniterScreenImageControl(PROGRAMSTATE state)
    {
        // Switches the monitor between its main and develop screens. Other states leave both as
        // they are.
        switch (state)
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

    private void MarkTargetBlinkControl(GameObject obj, bool show)
    {
        if (obj == null)
        {
            return;
        }

        // Takes MarkTargetBlink from obj itself and sets both the object's active flag and its
        // blinking from show.
        MarkTargetBlink white = obj.GetComponent<MarkTargetBlink>();
        white.gameObject.SetActive(show);
        white.EnableBlink(show);
    }

    private void AnimationAASBottleLinePlay(string str)
    {
        // Only "Down" and "Up" play a clip; any other string is ignored. The sequence continues in
        // CompletedAni, which handles the AASBottleLineDownComplete and AASBottleLineUpComplete
        // events.
        switch (str)
        {
            case "Down":
                m_AASBottleLineAnimation.Play("AASDefaultBottle_LineDown");
                break;

            case "Up":
                m_AASBottleLineAnimation.Play("AASDefaultBottle_LineUp");
                break;
        }
    }

    private IEnumerator AnimateFlaskLiquidVolume(GameObject obj, float totalTime, System.Action callback)
    {
        // Lerps the first LiquidVolume under obj from its starting level to MIN_LIQUID_VOLUME over
        // totalTime. Example: starting at 0.42 with totalTime 1.5, after 0.75 s t is 0.5 and the
        // level is 0.405. Lerp clamps t at 1, and after the loop the level is set exactly to the
        // target before the callback runs.
        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
        float elapsedTime = 0.0f;
        float currentLevel = liquidVolume.level;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            float currentVolume = Mathf.Lerp(currentLevel, MIN_LIQUID_VOLUME, elapsedTime / totalTime);
            liquidVolume.level = currentVolume;
            yield return null;
        }

        liquidVolume.level = MIN_LIQUID_VOLUME;

        if (callback != null)
        {
            callback();
        }
    }

    private IEnumerator FireAnimation()
    {
        while (m_FireAnimation)
        {
            // Each frame, sets the fire texture's vertical offset to minus Time.time, so the
            // texture scrolls one full repeat per second for as long as m_FireAnimation holds.
            float offset = Time.time * 1;
            m_AASFire.SetTextureOffset("_MainTex", new Vector2(0, -offset));

            yield return null;
        }
    }

    private IEnumerator ScheduleTimer(GameObject obj, float time, System.Action callback)
    {
        // Waits time seconds. If the minimized button was clicked meanwhile, the flag is cleared
        // and the callback skipped, because that click already completed the step.
        yield return new WaitForSeconds(time);
        if (m_MinimizedButtonClicked)
        {
            m_MinimizedButtonClicked = false;
        }
        else if (callback != null)
        {
            callback();
        }
    }
}
