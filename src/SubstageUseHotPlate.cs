/*
 * Runs one guided lab step in which a beaker is carried by animated tongs onto a hot plate, the
 * plate is switched on, its dial is set and it heats, then it is switched off and the beaker goes
 * back. Public step methods such as SelectBeaker or HotPlatePowerOn set the current state,
 * highlight the object to use and attach click handling. Input arrives through OnClickEvent,
 * OnMovePositionClickEvent and HeatupHotPlateTemperature, each of which acts only when the state
 * allows it. A finished step runs the callback given to SetCallback once through CompleteAction.
 * Moves are spline tweens chained by completion callbacks, with m_Moving blocking clicks
 * meanwhile. PrepareSubstage must run first and FinalizeSubstage puts the scene back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using HighlightingSystem;
using Pixelplacement;
using LiquidVolumeFX;

public class SubstageUseHotPlate : MonoBehaviour
{
    /// <summary>
    /// Step states in the order the step methods normally advance them; Finish is entered only
    /// after the beaker is returned to the table, and then the beaker and power button stay usable
    /// freely.
    /// </summary>
    private enum UseHotPlate
    {
        None = 0,
        Select_Beaker,
        Move_Beaker_To_HotPlate,
        HotPlate_PowerOn,
        Setting_Temperature_Value,
        HotPlate_PowerOff,
        Move_Beaker_To_Table_Select_Beaker,
        Move_Beaker_To_Table,
        Finish
    }

    public GameObject m_BeakerObj;
    public GameObject m_HotplatePowerButtonObj;
    public GameObject m_HotPlateTemperatureDialObj;
    public Text m_HotPlateCurrentTemperatureText;
    public Text m_HotPlateSettingTemperatureText;
    public GameObject m_FumeHood1DoorObj;
    public GameObject m_TongsHandleObj;
    public GameObject m_TongsHandleLeftObj;
    public GameObject m_TongsHandleRightObj;
    public GameObject m_GlovehandsTongsObj;
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_WarningMessageOKButton;
    /// <summary>
    /// Objects hidden while this substage is active and shown again when it ends; InitUseHotPlate
    /// toggles them opposite to the beaker.
    /// </summary>
    public List<GameObject> m_HideObjectList;
    public AudioSource m_HotPlate_PowerButton_AudioSource;

    /// <summary>
    /// The default spline carries plain moves; the other two carry the tongs to the beaker and
    /// back, and the beaker with the tongs to its target.
    /// </summary>
    public Spline m_defaultSpline;
    public Spline m_TongsHandleToBeakerSpline;
    public Spline m_BeakerToHotPlateSpline;

    /// <summary>
    /// Value the dial must show before heating may start in the Setting_Temperature_Value step; the
    /// check is an exact string compare, so "130.0" would not match.
    /// </summary>
    private string m_HotPlateSetValue = "130";
    /// <summary>
    /// True while any tween chain runs; OnClickEvent ignores every click until a completion
    /// callback clears it.
    /// </summary>
    private bool m_Moving;
    /// <summary>
    /// Set by FinalizeSubstage so tongs and beaker callbacks that fire after teardown return at
    /// once instead of starting the next move.
    /// </summary>
    private bool m_Finishing;
    private bool m_HotPlatePowerOnState;
    private bool m_HotPlateHeatUpStartState;
    /// <summary>
    /// Beaker the user has picked and not yet placed; null means nothing is selected, and
    /// OnMovePositionClickEvent does nothing without it.
    /// </summary>
    private GameObject m_FirstSelectObject;
    private GameObject m_LastSelectObject;
    private GameObject m_CurrentTargetObj;
    private GameObject m_CurrentEnterObject;
    /// <summary>
    /// Beakers currently standing on the hot plate; heating stirs and smokes their liquid, and a
    /// beaker in this list is lifted off with the tongs rather than slid.
    /// </summary>
    private List<GameObject> m_ObjectOnHotPlateList = new List<GameObject>();
    /// <summary>
    /// Transforms recorded in PrepareSubstage before anything moves, restored in FinalizeSubstage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    /// <summary>
    /// Seconds the plate holds at the set temperature before the heat-up counts as done; half of it
    /// is also the delay before the liquid starts to move.
    /// </summary>
    private const float COPPER_DISSOLUTION_TIME = 1f;
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    private const string HOTPLATE_ZERO_VELUE = "0";
    private const string HOTPLATE_DEFAULT_SET_VELUE = "100";

    /// <summary>
    /// Callback for the current step; DelayedAction runs it once and clears it, so each step needs
    /// its own SetCallback.
    /// </summary>
    private UnityAction m_DoneAction;
    private UseHotPlate m_State;
    private Vector3 m_FumeHoodRotate = new Vector3(-90f, 0f, 0f);
    /// <summary>
    /// Tongs position taken at preparation; every return trip of the tongs ends here.
    /// </summary>
    private Vector3 m_TongsHandleOriginPosition;
    private Vector3 m_BeakerTableOriginRotate;
    private const float MAX_ROTATION_TIME = 1.5f;
    private const float DEFAULT_MOVE_TIME = 1.5f;

    private bool HotPlatePowerOnState
    {
        get { return m_HotPlatePowerOnState; }
        set { m_HotPlatePowerOnState = value; }
    }

    private bool HotPlateHeatUpStartState
    {
        get { return m_HotPlateHeatUpStartState; }
        set { m_HotPlateHeatUpStartState = value; }
    }

    /// <summary>
    /// Resets flags, stores the beaker and tongs transforms (the tongs with their parent) before
    /// InitUseHotPlate moves the beaker, so FinalizeSubstage returns them to their pre-substage
    /// places.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = UseHotPlate.None;

        m_Moving = false;
        m_Finishing = false;
        m_HotPlatePowerOnState = false;
        m_HotPlateHeatUpStartState = false;
        if (m_BeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BeakerObj, m_BeakerObj.transform.position, m_BeakerObj.transform.eulerAngles, null));
        }
        if (m_TongsHandleObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_TongsHandleObj, m_TongsHandleObj.transform.position, m_TongsHandleObj.transform.eulerAngles, m_TongsHandleObj.transform.parent.gameObject));
        }
        InitUseHotPlate(true);
        // Taken after InitUseHotPlate, which moves only the beaker, so this is the tongs' resting
        // point for all later return trips.
        m_TongsHandleOriginPosition = m_TongsHandleObj.transform.position;
        m_BeakerTableOriginRotate = m_BeakerObj.transform.eulerAngles;
        // The listener is removed again in FinalizeSubstage, so calling Prepare and Finalize in
        // pairs keeps one listener on the button.
        m_WarningMessageOKButton.onClick.AddListener(new UnityAction(OnClickWarningPopupCloseButton));
    }

    /// <summary>
    /// Teardown order matters: coroutines and tweens are stopped and finished first, and only then
    /// are the recorded transforms written back, so no running animation can move an object after
    /// it is restored.
    /// </summary>
    public void FinalizeSubstage()
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();
        m_Moving = false;
        m_Finishing = true;
        m_State = UseHotPlate.None;
        m_HotPlatePowerOnState = false;
        m_HotPlateHeatUpStartState = false;
        // Stops any heat-up or rotation coroutine; RotateTongs below then starts a fresh one that
        // opens the tongs after half a second.
        StopAllCoroutines();
        Tween.FinishAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();
        m_FirstSelectObject = null;
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        InitUseHotPlate(false);
        HotPlateTemperatureInit(false);
        RotateTongs(false);
        // The tongs were reparented under the beaker during moves, so their recorded parent is
        // restored together with position and rotation.
        foreach (var element in m_OriginTransformList)
        {
            element.Object.transform.position = element.Position;
            element.Object.transform.eulerAngles = element.EulerAngle;
            if (element.ParentObject != null)
            {
                element.Object.transform.parent = element.ParentObject.transform;
            }
        }
        DestroyObjectClickControl(m_BeakerObj);
        DestroyObjectClickControl(m_HotplatePowerButtonObj);
        TestUsePipetMouseOverControl(false);
        m_GlovehandsTongsObj.SetActive(false);
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
        m_WarningMessageOKButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Each step method only sets the state and prepares the object; the user's later click decides
    /// when the step completes.
    /// </summary>
    public void SelectBeaker()
    {
        m_State = UseHotPlate.Select_Beaker;
        HighlightObj(m_BeakerObj, true);
        AddObjectClickControl(m_BeakerObj);
    }

    public void MoveBeakerToHotPlate()
    {
        m_State = UseHotPlate.Move_Beaker_To_HotPlate;
    }

    public void HotPlatePowerOn()
    {
        m_State = UseHotPlate.HotPlate_PowerOn;
        HighlightObj(m_HotplatePowerButtonObj, true);
        AddObjectClickControl(m_HotplatePowerButtonObj);
    }

    /// <summary>
    /// No click control is added here; heating is started by HeatupHotPlateTemperature, which
    /// checks the dial value.
    /// </summary>
    public void SettingDialValue()
    {
        m_State = UseHotPlate.Setting_Temperature_Value;
        HighlightObj(m_HotPlateTemperatureDialObj, true);
    }

    public void HotPlatePowerOff()
    {
        m_State = UseHotPlate.HotPlate_PowerOff;
        HighlightObj(m_HotplatePowerButtonObj, true);
        AddObjectClickControl(m_HotplatePowerButtonObj);
    }

    /// <summary>
    /// Highlights only; the existing click control from SelectBeaker is still on the beaker and
    /// makes the next click select it.
    /// </summary>
    public void MoveBeakerToTable()
    {
        m_State = UseHotPlate.Move_Beaker_To_Table_Select_Beaker;
        HighlightObj(m_BeakerObj, true);
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so renaming the scene objects breaks this matching;
    /// clicks are dropped while a move is running.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        Debug.Log(" ### OnClickEvent() obj.name = " + obj.name);
        if (m_Moving)
            return;

        switch (obj.name)
        {
            case "DistilledWaterBeaker":
                // A second click on the already selected beaker cancels the selection, but only in
                // the Finish state; in other states it is ignored.
                if (m_FirstSelectObject != null)
                {
                    switch (m_State)
                    {
                        case UseHotPlate.Finish:
                            if (m_FirstSelectObject == obj)
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false, null);
                                m_FirstSelectObject = null;
                                return;
                            }
                            break;
                    }
                }
                else
                {
                    // First click selects the beaker and shows the drop targets allowed by the
                    // state, e.g. in Select_Beaker only the hot plate target appears and the state
                    // moves on to Move_Beaker_To_HotPlate.
                    m_FirstSelectObject = obj;
                    HighlightObj(m_FirstSelectObject, true, null);
                    switch (m_State)
                    {
                        case UseHotPlate.Select_Beaker:
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToHumeHoodOneHotPlatTargetFocus();
                            MoveBeakerToHotPlate();
                            break;
                        case UseHotPlate.Move_Beaker_To_Table_Select_Beaker:
                            m_State = UseHotPlate.Move_Beaker_To_Table;
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToHumeHoodOneTargetFocus();
                            break;
                        case UseHotPlate.Finish:
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToHumeHoodOneHotPlatTargetFocus();
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToHumeHoodOneTargetFocus();
                            break;
                    }
                }
                break;
            case "HotPlate_PowerButton":
                // The power button completes the step only in the PowerOn and PowerOff states,
                // works as a plain switch in Finish, and is ignored in every other state.
                switch (m_State)
                {
                    case UseHotPlate.HotPlate_PowerOn:
                        CompleteAction();
                        break;
                    case UseHotPlate.HotPlate_PowerOff:
                        CompleteAction();
                        break;
                    case UseHotPlate.Finish:
                        break;
                    default:
                        return;
                }
                // Switching on shows 0 as current and 100 as set temperature; switching off blanks
                // both, ends any heat-up flag and calms the liquid of beakers on the plate.
                if (HotPlatePowerOnState)
                {
                    HotPlateTemperatureInit(false);
                }
                else
                {
                    HotPlateTemperatureInit(true);
                }
                m_HotPlate_PowerButton_AudioSource.Play();
                HotPlatePowerOnState = !HotPlatePowerOnState;
                HighlightObj(obj, false, null);
                break;
        }
    }

    /// <summary>
    /// A target whose name contains "Hotplate" starts the tongs sequence and records the beaker as
    /// on the plate; any other target either lifts the beaker off with the tongs, if it is on the
    /// plate, or slides it straight along the default spline.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject == null)
            return;

        switch (m_FirstSelectObject.name)
        {
            case "DistilledWaterBeaker":
                if (target.name.Contains("Hotplate"))
                {
                    m_CurrentTargetObj = target;
                    m_GlovehandsTongsObj.SetActive(true);
                    MoveTongsHandleToBeaker(m_FirstSelectObject, target, m_TongsHandleToBeakerSpline, MoveTongsHandleToBeakerCompleted);
                    m_ObjectOnHotPlateList.Add(m_FirstSelectObject);
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                }
                else
                {
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                    m_CurrentTargetObj = target;
                    var isExisted = false;
                    // The loop breaks right after Remove, so the list is not enumerated again
                    // after being changed.
                    foreach (var obj in m_ObjectOnHotPlateList)
                    {
                        if (obj == m_FirstSelectObject)
                        {
                            MoveTongsHandleToBeaker(m_FirstSelectObject, target, m_TongsHandleToBeakerSpline, MoveTongsHandleToBeakerCompleted);
                            m_GlovehandsTongsObj.SetActive(true);
                            m_ObjectOnHotPlateList.Remove(obj);
                            var liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
                            liquidVolume.turbulence2 = 0f;
                            liquidVolume.smokeEnabled = false;
                            isExisted = true;
                            break;
                        }
                    }
                    if (!isExisted)
                    {
                        MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                    }
                }
                break;
            default:
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false, null);
                m_CurrentTargetObj = target;
                MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                break;
        }
    }

    /// <summary>
    /// Heating needs power on and no heat-up already running; in the temperature step the dial text
    /// must equal m_HotPlateSetValue, otherwise a warning appears, the dial stays highlighted and
    /// nothing starts.
    /// </summary>
    public void HeatupHotPlateTemperature()
    {
        if (!HotPlatePowerOnState)
        {
            return;
        }
        if (HotPlateHeatUpStartState)
            return;

        switch (m_State)
        {
            case UseHotPlate.Setting_Temperature_Value:
                if (m_HotPlateSettingTemperatureText.text != m_HotPlateSetValue)
                {
                    m_WarningMessageBoxObj.SetActive(true);
                    if (m_MessageText)
                    {
                        m_MessageText.text = "설정한 온도가" + m_HotPlateSetValue + "이 아닙니다. 다시 설정해 주세요.";
                    }
                    HighlightObj(m_HotPlateTemperatureDialObj, true);
                    return;
                }
                break;
        }
        // Set before the coroutine starts so repeated calls during heating return early;
        // CompleteHeatUp or switching off clears it.
        HotPlateHeatUpStartState = true;
        HighlightObj(m_HotPlateTemperatureDialObj, false, null);
        StartCoroutine(HeatUp(COPPER_DISSOLUTION_TIME, CompleteTemperature, CompleteHeatUp));
    }

    /// <summary>
    /// Tolerates a missing Highlighter and turns both the highlight and its tween on or off
    /// together.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        if (h != null)
        {
            h.enabled = enable ? true : false;
            h.tween = enable ? true : false;
        }
    }

    /// <summary>
    /// Enabling gives a steady, constant highlight; disabling turns the highlight off with tween
    /// set, unlike the two-argument form above.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        var h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = !enable;
        h.constant = enable;
    }

    /// <summary>
    /// Adds the click component only if absent, so repeated step calls do not stack components.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        var control = obj.GetComponent<ToolObjectClickControl>();
        if (control == null)
        {
            obj.AddComponent<ToolObjectClickControl>();
        }
    }

    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        var control = obj.GetComponent<ToolObjectClickControl>();
        if (control != null)
        {
            Destroy(control);
        }
    }

    /// <summary>
    /// Mouse-over components are attached after the beaker is returned, so the objects react to
    /// hovering in the Finish state.
    /// </summary>
    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        var manager = obj.GetComponent<ObjectMouseOverManager>();
        if (manager == null)
        {
            manager = obj.AddComponent<ObjectMouseOverManager>();
        }
    }

    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        var manager = obj.GetComponent<ObjectMouseOverManager>();
        if (manager)
        {
            Destroy(manager);
        }
    }

    /// <summary>
    /// With init true the beaker shows, the listed objects hide, the fume hood door slides to local
    /// z 0.6 and the beaker is placed at the "FumeHood1 Target Pos03" slot; with false the door
    /// goes back to zero.
    /// </summary>
    private void InitUseHotPlate(bool init)
    {
        m_BeakerObj.SetActive(init);
        foreach (var obj in m_HideObjectList)
        {
            obj.SetActive(!init);
        }
        if (init)
        {
            m_FumeHood1DoorObj.transform.localPosition = new Vector3(0, 0, 0.6f);
            UpdatePositionInformation(m_BeakerObj, "FumeHood1 Target Pos03");
        }
        else
        {
            m_FumeHood1DoorObj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Holds the rule that power on means readable numbers in both texts, which HeatUp later
    /// parses; power off leaves them empty.
    /// </summary>
    private void HotPlateTemperatureInit(bool isOn)
    {
        if (isOn)
        {
            m_HotPlateCurrentTemperatureText.text = HOTPLATE_ZERO_VELUE;
            m_HotPlateSettingTemperatureText.text = HOTPLATE_DEFAULT_SET_VELUE;
        }
        else
        {
            m_HotPlateCurrentTemperatureText.text = string.Empty;
            m_HotPlateSettingTemperatureText.text = string.Empty;
            HotPlateHeatUpStartState = false;
            foreach (var obj in m_ObjectOnHotPlateList)
            {
                LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
                liquidVolume.turbulence2 = 0f;
                liquidVolume.smokeEnabled = false;
            }
        }
    }

    /// <summary>
    /// The grip change happens half a second after the call, while the tongs are already moving;
    /// ±2.3 degrees about z closes the handles, zero opens them.
    /// </summary>
    private void RotateTongs(bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f,
            delegate ()
            {
                m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -2.3f));
                m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 2.3f));
            }));
        }
        else
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f,
            delegate ()
            {
                m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }));
        }
    }

    /// <summary>
    /// Frees the slot the object held, records it under the new named slot and snaps it to that
    /// slot's position, keeping the slot table and the scene in step.
    /// </summary>
    private void UpdatePositionInformation(GameObject obj, string positionName)
    {
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }
        var posIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(positionName);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(posIndex, obj.name);
        obj.transform.position = SingleSceneObject<TableTargetLocationControl>.G.GetTargetPosition(positionName);
    }

    private void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Invoke with zero delay runs DelayedAction on a later frame, not inside the current click or
    /// tween callback.
    /// </summary>
    private void CompleteAction()
    {
        Invoke("DelayedAction", 0f);
    }

    /// <summary>
    /// Closes the story message and fires the step callback once; a null callback makes the call do
    /// nothing, so a second CompleteAction for the same step has no effect.
    /// </summary>
    private void DelayedAction()
    {
        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// The start anchor is moved to the object and the end anchor to the slot position of
    /// m_CurrentTargetObj, which callers set to the target just before calling; the tween then runs
    /// 1.5 s with ease in and out.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        m_Moving = true;
        var linearAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in linearAnchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                var targetIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[targetIndex];
            }
        }
        Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None,
            null, callback, true);
    }

    /// <summary>
    /// Ends the tongs at the beaker's "TongsHandlePosition" child so they meet the grip point, and
    /// starts closing them while they travel.
    /// </summary>
    private void MoveTongsHandleToBeaker(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        m_Moving = true;
        Vector3 endRotation = obj.transform.eulerAngles;
        var linearAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in linearAnchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = m_TongsHandleObj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                var tongsHandlePositionObj = obj.transform.Find("TongsHandlePosition").gameObject;
                if (tongsHandlePositionObj)
                {
                    anchor.gameObject.transform.position = tongsHandlePositionObj.transform.position;
                }
            }
        }
        Tween.Spline(spline, m_TongsHandleObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None,
            null, callback, true);
        RotateTongs(true);
    }

    /// <summary>
    /// Unlike MoveObjectToTarget, the end point is the target's own transform position, not its
    /// slot position; the tongs ride along because they are parented to the beaker by then.
    /// </summary>
    private void MoveBeakerToHotplate(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        m_Moving = true;
        var linearAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in linearAnchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;
            }
        }
        Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None,
            null, callback, true);
    }

    /// <summary>
    /// Sends the tongs back to their stored origin, turns them to (-90, 90, 0) over about 1.5 s and
    /// opens them half a second in.
    /// </summary>
    private void MoveTongsHandleToOriginPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        m_Moving = true;
        var linearAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in linearAnchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = m_TongsHandleObj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = m_TongsHandleOriginPosition;
            }
        }
        Tween.Spline(spline, m_TongsHandleObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None,
            null, callback, true);
        StartCoroutine(RotateObj(m_TongsHandleObj.transform, new Vector3(-90f, 90f, 0), null));
        RotateTongs(false);
    }

    /// <summary>
    /// Clears the slot held by the passed object, records the selected beaker under the current
    /// target's slot and clears the selection; a plain move to the hot plate completes the step
    /// here.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        m_Moving = false;
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }
        int curTargetIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(curTargetIndex, m_FirstSelectObject.name);
        m_FirstSelectObject = null;
        switch (m_State)
        {
            case UseHotPlate.Move_Beaker_To_HotPlate:
                CompleteAction();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Order of the tongs chain: tongs to beaker, then beaker with tongs to target, then tongs
    /// home; parenting here is what makes the tongs follow the beaker.
    /// </summary>
    private void MoveTongsHandleToBeakerCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        m_TongsHandleObj.transform.parent = m_FirstSelectObject.transform;
        MoveBeakerToHotplate(m_FirstSelectObject, m_CurrentTargetObj, m_BeakerToHotPlateSpline, MoveBeakerToHotplateCompleted);
    }

    private void MoveBeakerToHotplateCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        MoveTongsHandleToOriginPosition(obj, m_CurrentTargetObj, m_TongsHandleToBeakerSpline, MoveTongsHandleToOriginPositionCompleted);
    }

    /// <summary>
    /// Ends the chain: the slot is recorded, the tongs leave the beaker for the beaker's parent so
    /// later beaker moves do not drag them, and the step completes by state; returning to the table
    /// also enters Finish and enables mouse-over.
    /// </summary>
    private void MoveTongsHandleToOriginPositionCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        m_Moving = false;
        MoveToMovePositionCompleted(m_FirstSelectObject);
        obj.transform.parent = m_BeakerObj.transform.parent;
        m_GlovehandsTongsObj.SetActive(false);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        switch (m_State)
        {
            case UseHotPlate.Move_Beaker_To_HotPlate:
                if (m_ObjectOnHotPlateList.Count > 0)
                {
                    CompleteAction();
                }
                break;
            case UseHotPlate.Move_Beaker_To_Table:
                m_GlovehandsTongsObj.SetActive(false);
                CompleteAction();
                m_State = UseHotPlate.Finish;
                TestUsePipetMouseOverControl(true);
                break;
        }
    }

    /// <summary>
    /// Called by HeatUp when the display reaches the set value, before the hold time; it has no
    /// effect now.
    /// </summary>
    private void CompleteTemperature()
    {

    }

    /// <summary>
    /// Frees the heat-up flag so heating can start again, and completes the step only during
    /// Setting_Temperature_Value.
    /// </summary>
    private void CompleteHeatUp()
    {
        HotPlateHeatUpStartState = false;
        switch (m_State)
        {
            case UseHotPlate.Setting_Temperature_Value:
                CompleteAction();
                break;
        }
    }

    private void TestUsePipetMouseOverControl(bool add)
    {
        if (add)
        {
            AddObjectMouseOverControl(m_BeakerObj);
            AddObjectMouseOverControl(m_HotplatePowerButtonObj);
            AddObjectMouseOverControl(m_HotPlateTemperatureDialObj);
        }
        else
        {
            DestroyObjectMouseOverControl(m_BeakerObj);
            DestroyObjectMouseOverControl(m_HotplatePowerButtonObj);
            DestroyObjectMouseOverControl(m_HotPlateTemperatureDialObj);
        }
    }

    /// <summary>
    /// Lerps from the current rotation each frame with t = elapsed/1.5, so the object eases toward
    /// the end rotation and reaches it once t passes 1.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }
        if (callback != null)
        {
            callback(obj);
        }
    }
	
	/// <summary>
	/// The loop time shrinks by the delay when the delay is shorter than 1.5 s, e.g. a 0.5 s delay
	/// leaves 1.0 s of turning, while t still divides by the full 1.5 s.
	/// </summary>
	private IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime = 0f)
	{
        float elapsedTime = 0.0f;
        float clacTotalTime = MAX_ROTATION_TIME;
        if (delayTime != 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        if(delayTime > MAX_ROTATION_TIME)
        {
            clacTotalTime = delayTime - MAX_ROTATION_TIME;
        }
        else
        {
            clacTotalTime = MAX_ROTATION_TIME - delayTime;
        }
        
        while (elapsedTime <= clacTotalTime)
        {
            elapsedTime += Time.deltaTime;
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }
        if (callback != null)
        {
            callback(source.gameObject);
        }
    }

    /// <summary>
    /// Both texts must parse as numbers, which power-on guarantees; the display climbs by a third
    /// of the set value per second, so it takes about three seconds from any start, e.g. 0 to 130
    /// rises by about 43.3 each second.
    /// </summary>
    private IEnumerator HeatUp(float totalTime, System.Action temperatureCallback, System.Action endCallback)
    {
        float elapsedTime = 0.0f;

        var currentTemperature = float.Parse(m_HotPlateCurrentTemperatureText.text);
        var settingTemperature = float.Parse(m_HotPlateSettingTemperatureText.text);
        var calcTemperature = 0f;
        bool initLiquidVolumeState = false;
        var hotplatePositionNameList = new List<string>();

        for (int i = 79; i < 83; i++)
        {
            var posName = SingleSceneObject<ObjectLocationControl>.G.objects[i];
            if (posName.Contains("Beaker"))
            {
                hotplatePositionNameList.Add(posName);
            }
        }

        // Once past half of COPPER_DISSOLUTION_TIME (0.5 s) the liquid in every beaker on the
        // plate starts swirling and smoking, once per heat-up.
        while (calcTemperature < settingTemperature)
        {
            elapsedTime += Time.deltaTime;
            calcTemperature = (currentTemperature + ((settingTemperature / 3f) * elapsedTime));
            m_HotPlateCurrentTemperatureText.text = calcTemperature.ToString("N0");
            if (!initLiquidVolumeState)
            {
                if(elapsedTime > (COPPER_DISSOLUTION_TIME * 0.5f))
                {
                    initLiquidVolumeState = true;
                    foreach(var obj in m_ObjectOnHotPlateList)
                    {
                        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
                        liquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;
                        liquidVolume.smokeEnabled = true;
                    }
                }
            }
            yield return null;
        }
        // Overwrites the last frame's rounded value, which can overshoot, with the exact set text.
        m_HotPlateCurrentTemperatureText.text = m_HotPlateSettingTemperatureText.text;

        if (temperatureCallback != null)
        {
            temperatureCallback();
        }

        // Holds for totalTime seconds after the target is reached before the end callback, e.g.
        // one more second with COPPER_DISSOLUTION_TIME.
        var durationTime = elapsedTime + totalTime;
        while (elapsedTime < durationTime)
        {
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        if (endCallback != null)
        {
            endCallback();
        }

    }

    /// <summary>
    /// Waits the given seconds in scaled time and then runs the callback; StopAllCoroutines cancels
    /// it before it fires.
    /// </summary>
    private IEnumerator ScheduleTimer(GameObject obj, float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        if (callback != null)
        {
            callback();
        }
    }
}
