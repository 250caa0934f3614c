/*
 * Runs a guided pipette exercise as a chain of steps: each public step method sets m_State,
 * highlights the object to act on and adds the interaction component it needs. The public handlers
 * (OnClickEvent, OnMouseOver, PushLKeyEvent, CompletedPipetVolumeEvent and the plunger and ejector
 * setters) take the object the user acted on and check it against m_State. When a step is
 * satisfied, CompleteAction defers DelayedAction, which calls the one-shot callback from
 * SetCallback. Moves run as Pixelplacement spline tweens whose anchors are re-placed for each
 * move, while m_Moving blocks clicks. A child named "None" under a container's "EnterObject" means
 * the container is free; otherwise it holds the name of the object inside.
 */
using HighlightingSystem;
using LiquidVolumeFX;
using LiquidVolumeFX.Demo;
using Pixelplacement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubstageUsePipet : MonoBehaviour
{
    /// <summary>
    /// World position recorded in PrepareSubstage. MovePipetToPipetStand uses it as the spline end
    /// point, which sends the pipette back here after its tip is ejected.
    /// </summary>
    private Vector3 m_Pipet1000OriginPos;
    public GameObject m_Pipet1000Obj;
    public GameObject m_Pipet1000VolumeButtonObj;
    public GameObject m_Pipet1000EjectButtonObj;
    public Text m_Pipet1000VolumeText;

    public GameObject m_PipetTipBlueContainerObj;
    public GameObject m_PipetTipsBlueObj;

    public GameObject m_WasteBasketObj;
    public GameObject m_DistilledWaterBeakerObj;
    public GameObject m_BlankBeakerObj;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_WarningMessageOKButton;

    public Spline m_defaultSpline;
    public Spline m_ObjectToCameraSpline;
    public Spline m_TipMountSpline;
    public Spline m_PipetSpline;

    /// <summary>
    /// Set true when any spline move starts and false in that move's completion callback.
    /// OnClickEvent ignores every click while it is true, so a click cannot re-anchor a spline that
    /// is still in use.
    /// </summary>
    private bool m_Moving = false;
    /// <summary>
    /// Only FinalizeSubstage sets this true and only PrepareSubstage resets it. The tip-mount and
    /// container-move callbacks return at once while it is true, so a callback that arrives after
    /// finalization changes nothing.
    /// </summary>
    private bool m_Finishing = false;

    /// <summary>
    /// Lets the mouse-over step complete only once. Destroy removes the mouse-over component at the
    /// end of the frame, so OnMouseOver can run again before it is gone.
    /// </summary>
    private bool m_PipetMouseOverCompleted;
    /// <summary>
    /// Set when a confirmed volume differs from m_PipetVolumeValue. PushLKeyEvent reads it during
    /// Setting_Volume_Value to move the highlight back from the pipette to the volume button.
    /// </summary>
    private bool m_PipetVolumeSettingFail;

    /// <summary>
    /// Target volume that CompletedPipetVolumeEvent compares against. Its message switch has text
    /// only for 500.
    /// </summary>
    private int m_PipetVolumeValue = 500;

    private string m_MoveObjectPositionName;

    /// <summary>
    /// The object picked by the first click of a select-then-target pair (here the pipette). It
    /// stays set from the Select_Pipet step into Mount_Pipet_Tip, which is what lets the tip-box
    /// click work.
    /// </summary>
    private GameObject m_FirstSelectObject;
    /// <summary>
    /// Target of the current pipette move (tip box, beaker or basket). The completion callbacks
    /// read it and clear it.
    /// </summary>
    private GameObject m_LastSelectObject;
    /// <summary>
    /// Table target picked in OnMovePositionClickEvent. It must be set before MoveObjectToTarget
    /// runs, because that method and MoveToMovePositionCompleted both look up its index by name.
    /// </summary>
    private GameObject m_CurrentTargetObj;
    /// <summary>
    /// Container whose EnterObject marker currently holds the pipette's name. The plunger and
    /// eject-press handlers return at once while this is null, so they only act once the pipette is
    /// inside a container.
    /// </summary>
    private GameObject m_CurrentEnterObject;

    /// <summary>
    /// Start transforms that FinalizeSubstage writes back. Each PrepareSubstage call adds one entry
    /// for the pipette.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Duration of each half of tip mounting, down to TipMountPosition and back up to
    /// PipetReadyPosition.
    /// </summary>
    private const float m_PipetMountTime = 0.5f;
    /// <summary>
    /// Used for the first-stop press, the second-stop press and the second-stop release.
    /// </summary>
    private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;
    /// <summary>
    /// The release from the first stop takes a full second, twice as long as the press.
    /// </summary>
    private const float m_PipetVolumeButtonFirstStopUpTime = 1.0f;

    private const float m_BeakerLiquidVolumeTime = 0.5f;

    /// <summary>
    /// Upright rotation the pipette turns to while it travels to the tip box.
    /// </summary>
    private readonly Vector3 m_PipetStandRotate = new Vector3(90.0f, 0.0f, 0.0f);
    /// <summary>
    /// Resting rotation restored when the pipette returns to its stand after ejection.
    /// </summary>
    private readonly Vector3 m_PipetOriginRotate = new Vector3(65.0f, 0.0f, 0.0f);

    private const float CAMERA_OBJECT_MOVE_TIME = 1.0f;
    /// <summary>
    /// Total run time of RotateObj, whether or not the spline move has already ended.
    /// </summary>
    private const float MAX_ROTATION_TIME = 1.5f;
    private const float DEFAULT_MOVE_TIME = 1.5f;


    /// <summary>
    /// One-shot step callback. DelayedAction clears it after calling it, so SetCallback must be
    /// called again for each step that should report completion.
    /// </summary>
    private UnityAction m_DoneAction = null;
    /// <summary>
    /// Each *_SelectPipet state waits for a click on the pipette; OnClickEvent then moves to the
    /// matching Move_To_* state and highlights and enables the target container.
    /// </summary>
    private enum UsePipet
    {
        None = 0,

        Select_Pipet,
        Mount_Pipet_Tip,
        Mouse_Over_To_Pipet,
        Push_L_Key,
        Setting_Volume_Value,
        Move_To_DistilledWater_Beaker_SelectPipet,
        Move_To_DistilledWater_Beaker,
        VolumeButton_To_First_Stop,
        Move_To_Blank_Beaker_SelectPipet,
        Move_To_Blank_Beaker,
        VolumeButton_To_Second_Stop,
        Move_To_WasteBasket_SelectPipet,
        Move_To_WasteBasket,
        Eject_Button_Click,
        Finish
    }

    UsePipet m_State;
    /// <summary>
    /// Last plunger position passed to SetPipetStatus. It is reset to None when the ejected tip is
    /// released into the basket.
    /// </summary>
    Pipette_Stat m_PipetState;
    Pipette_Ejector_Stat m_PipetEjectorState;

    /// <summary>
    /// Must run before the steps. The OK-button listener added here is removed by
    /// RemoveAllListeners in FinalizeSubstage.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = UsePipet.None;

        m_PipetState = Pipette_Stat.None;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        m_Moving = false;
        m_Finishing = false;

        m_PipetMouseOverCompleted = false;
        m_PipetVolumeSettingFail = false;

        m_FirstSelectObject = null;

        if (m_Pipet1000Obj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet1000Obj, m_Pipet1000Obj.transform.position, m_Pipet1000Obj.transform.eulerAngles, null));
        }

        m_Pipet1000OriginPos = m_Pipet1000Obj.transform.position;

        m_WarningMessageOKButton.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Sets m_Finishing before stopping coroutines and tweens, so any move callback that still runs
    /// returns early. It then tears down every added interaction component, removes a mounted tip,
    /// hides and empties the beakers and restores the recorded transforms.
    /// </summary>
    public void FinalizeSubstage()
    {
        GCameraDirector.G.UnLock();

        m_State = UsePipet.None;

        m_PipetState = Pipette_Stat.None;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        m_Moving = false;
        m_Finishing = true;

        m_PipetMouseOverCompleted = false;
        m_PipetVolumeSettingFail = false;


        // StopAllCoroutines halts the rotation, plunger and liquid animations, and Tween.FinishAll
        // ends spline moves. Transforms are restored only after this, so no running tween can move
        // the pipette afterwards.
        StopAllCoroutines();
        Tween.FinishAll();

        HighlighterInteraction.TriggerAllOff();
        TableTargetLocationControl.G.HideAllMoveToTargetFocus();

        DestroyObjectClickControl(m_Pipet1000Obj);
        DestroyObjectClickControl(m_PipetTipBlueContainerObj);
        DestroyPipetVolumeControl(m_Pipet1000Obj);
        DestroyPipetPlungerButtonControl(m_Pipet1000VolumeButtonObj);
        DestroyObjectClickControl(m_BlankBeakerObj);

        DestroyObjectClickControl(m_DistilledWaterBeakerObj);
        DestroyObjectClickControl(m_WasteBasketObj);
        DestroyPipetTipEjectorButtonControl(m_Pipet1000EjectButtonObj);

        // A mounted tip is the pipette child named Pipette_Tips. Destroying it lets
        // IsMountPipetTip report no tip on the next run.
        Transform pipetTip = m_Pipet1000Obj.transform.Find("Pipette_Tips");
        if (pipetTip)
        {
            Destroy(pipetTip.gameObject);
        }

        // Resets the occupied container's marker to "None" so the next run starts with every
        // container free.
        SetEnterObjectDefault();

        m_Pipet1000VolumeText.text = "1000.0";
        m_DistilledWaterBeakerObj.SetActive(false);
        m_BlankBeakerObj.SetActive(false);

        TestUsePipetMouseOverControl(false);

        // Empties the blank beaker that the second-stop steps filled (hidden just above).
        LiquidVolume liquidVolume = m_BlankBeakerObj.GetComponentInChildren<LiquidVolume>(true);
        liquidVolume.level = 0.0f;

        foreach (ObjectOriginTransform originTransform in m_OriginTransformList)
        {
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;
        }

        m_WarningMessageOKButton.onClick.RemoveAllListeners();

        ObjectLocationControl.G.ReinitializeObjets();
    }

    /// <summary>
    /// Select_Pipet completes as soon as the pipette is clicked. The selection is left set, and the
    /// next step's tip-box click depends on it.
    /// </summary>
    public void SelectPipet()
    {
        m_State = UsePipet.Select_Pipet;
        HighlightObj(m_Pipet1000Obj, true);
        AddObjectClickControl(m_Pipet1000Obj);
    }

    public void MountPipetTip()
    {
        m_State = UsePipet.Mount_Pipet_Tip;
        HighlightObj(m_PipetTipBlueContainerObj, true);
        AddObjectClickControl(m_PipetTipBlueContainerObj);
    }

    public void MouseOverToPipet()
    {
        m_State = UsePipet.Mouse_Over_To_Pipet;
        AddObjectMouseOverControl(m_Pipet1000Obj);
        HighlightObj(m_Pipet1000Obj, true);
    }

    /// <summary>
    /// Clears any selection so the pipette click in this step cannot carry over. The volume control
    /// added here stays until the volume is confirmed.
    /// </summary>
    public void PushLKey()
    {
        m_State = UsePipet.Push_L_Key;
        m_FirstSelectObject = null;
        AddPipetVolumeControl(m_Pipet1000Obj);
    }

    /// <summary>
    /// Completion arrives through CompletedPipetVolumeEvent, which removes the volume control once
    /// the value matches.
    /// </summary>
    public void SettingVolumeValue()
    {
        m_State = UsePipet.Setting_Volume_Value;
        m_FirstSelectObject = null;
        HighlightObj(m_Pipet1000VolumeButtonObj, true);
    }

    /// <summary>
    /// Both beakers first become visible here. FinalizeSubstage hides them again.
    /// </summary>
    public void MoveToDistilledWaterBeaker()
    {
        m_State = UsePipet.Move_To_DistilledWater_Beaker_SelectPipet;
        m_FirstSelectObject = null;
        m_DistilledWaterBeakerObj.SetActive(true);
        m_BlankBeakerObj.SetActive(true);
        HighlightObj(m_Pipet1000Obj, true);
    }

    /// <summary>
    /// The plunger control added here is also used by the second-stop step. Only FinalizeSubstage
    /// removes it.
    /// </summary>
    public void VolumeButtonToFirstStop()
    {
        m_State = UsePipet.VolumeButton_To_First_Stop;
        HighlightObj(m_Pipet1000VolumeButtonObj, true);
        AddPipetPlungerButtonControl(m_Pipet1000VolumeButtonObj);
    }

    public void MoveToBlankBeaker()
    {
        m_State = UsePipet.Move_To_Blank_Beaker_SelectPipet;
        HighlightObj(m_Pipet1000Obj, true);
    }

    public void VolumeButtontoSecondStop()
    {
        m_State = UsePipet.VolumeButton_To_Second_Stop;
        HighlightObj(m_Pipet1000VolumeButtonObj, true);
    }

    public void MoveToWasteBasket()
    {
        m_State = UsePipet.Move_To_WasteBasket_SelectPipet;
        HighlightObj(m_Pipet1000Obj, true);
    }

    public void EjectButtonClick()
    {
        m_State = UsePipet.Eject_Button_Click;
        HighlightObj(m_Pipet1000EjectButtonObj, true);
        AddPipetTipEjectorButtonControl(m_Pipet1000EjectButtonObj);
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Dispatches on the exact scene name of the clicked object, so renaming these objects breaks
    /// the matching cases. The pipette is clicked first; a later click on a target starts the move,
    /// and a target click with nothing selected is ignored.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        Debug.Log(" ### OnClickEvent() obj.name = " + obj.name);

        if (m_Moving)
            return;

        switch (obj.name)
        {
            case "Pipette1000":
                // With a selection already made, clicking the pipette again only deselects it, and
                // only in the Finish state. Otherwise the click does nothing.
                if (m_FirstSelectObject != null)
                {
                    if (m_State == UsePipet.Finish && m_FirstSelectObject == obj)
                    {
                        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false, null);
                        m_FirstSelectObject = null;
                    }
                }
                else
                {
                    // With no selection, a pipette click is accepted only in the states listed
                    // below. Each accepted click records the pipette; the Move_To_* cases also
                    // advance the state and enable the matching target for the second click.
                    switch (m_State)
                    {
                        case UsePipet.Select_Pipet:
                            m_FirstSelectObject = obj;
                            HighlightObj(obj, true, null);
                            CompleteAction();
                            break;

                        case UsePipet.Move_To_DistilledWater_Beaker_SelectPipet:
                            m_FirstSelectObject = obj;
                            HighlightObj(obj, true, null);
                            m_State = UsePipet.Move_To_DistilledWater_Beaker;
                            HighlightObj(m_DistilledWaterBeakerObj, true);
                            AddObjectClickControl(m_DistilledWaterBeakerObj);
                            break;

                        case UsePipet.Move_To_Blank_Beaker_SelectPipet:
                            m_FirstSelectObject = obj;
                            HighlightObj(obj, true, null);
                            m_State = UsePipet.Move_To_Blank_Beaker;
                            HighlightObj(m_BlankBeakerObj, true);
                            AddObjectClickControl(m_BlankBeakerObj);
                            break;

                        case UsePipet.Move_To_WasteBasket_SelectPipet:
                            m_FirstSelectObject = obj;
                            HighlightObj(obj, true, null);
                            m_State = UsePipet.Move_To_WasteBasket;
                            HighlightObj(m_WasteBasketObj, true);
                            AddObjectClickControl(m_WasteBasketObj);
                            break;

                        // After the last step the pipette can be picked freely, then sent to a
                        // table spot through OnMovePositionClickEvent.
                        case UsePipet.Finish:
                            m_FirstSelectObject = obj;
                            HighlightObj(obj, true, null);
                            break;
                    }
                }

                break;

            // The tip box needs the pipette selected and no tip already mounted. The pipette turns
            // upright while it travels to the box's PipetReadyPosition, then
            // MovePipetToBoxCompleted continues the mount chain.
            case "Pipette Blue Tips Box":
                if (m_FirstSelectObject == null)
                    break;

                switch (m_FirstSelectObject.name)
                {
                    case "Pipette1000":
                        if (IsMountPipetTip(m_FirstSelectObject))
                        {
                            m_WarningMessageBoxObj.SetActive(true);
                            m_MessageText.text = "팁이 장착되어 있습니다.";
                            break;
                        }

                        m_LastSelectObject = obj;
                        m_Moving = true;
                        MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipBlueContainerObj, m_defaultSpline, MovePipetToBoxCompleted);
                        StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate));
                        HighlightObj(m_FirstSelectObject, false, null);
                        HighlightObj(obj, false, null);

                        break;

                    default:
                        break;
                }
                break;

            // The basket is refused while its marker is not "None". GetEnterObjectName returns an
            // empty string when there is no EnterObject child, so such a basket is always refused.
            // After that the pipette must carry a tip.
            case "WasteBasket":
                if (m_FirstSelectObject == null)
                    break;

                if (GetEnterObjectName(obj).Equals("None") == false)
                {
                    m_WarningMessageBoxObj.SetActive(true);
                    m_MessageText.text = "폐기물 바구니가 사용중입니다.";
                    break;
                }

                if (m_FirstSelectObject.name.Contains("Pipette"))
                {
                    if (IsMountPipetTip(m_FirstSelectObject) == false)
                    {
                        m_WarningMessageBoxObj.SetActive(true);
                        m_MessageText.text = "팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.";
                        break;
                    }

                    m_LastSelectObject = obj;
                    MovePipetToWasteBasket(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
                    HighlightObj(m_FirstSelectObject, false, null);
                    HighlightObj(obj, false, null);
                }
                else
                {
                    m_WarningMessageBoxObj.SetActive(true);
                    m_MessageText.text = "폐기물 바구니로 이동할 수 없습니다.";
                    break;
                }

                break;

            // Unlike the basket, the beakers are not checked for occupancy. Selecting anything
            // that is not a pipette and then clicking a beaker does nothing.
            case "DistilledWaterBeaker":
                if (m_FirstSelectObject == null)
                    break;

                if (m_FirstSelectObject.name.Contains("Pipette"))
                {
                    if (IsMountPipetTip(m_FirstSelectObject) == false)
                    {
                        m_WarningMessageBoxObj.SetActive(true);
                        m_MessageText.text = "팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.";
                        break;
                    }

                    m_LastSelectObject = obj;
                    MovePipetToBeaker(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
                    HighlightObj(m_FirstSelectObject, false, null);
                    HighlightObj(obj, false, null);
                }
                break;

            case "BlankBeaker":
                if (m_FirstSelectObject == null)
                    break;

                if (m_FirstSelectObject.name.Contains("Pipette"))
                {
                    if (IsMountPipetTip(m_FirstSelectObject) == false)
                    {
                        m_WarningMessageBoxObj.SetActive(true);
                        m_MessageText.text = "팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.";
                        break;
                    }

                    m_LastSelectObject = obj;
                    MovePipetToBeaker(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
                    HighlightObj(m_FirstSelectObject, false, null);
                    HighlightObj(obj, false, null);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Reacts only during Mouse_Over_To_Pipet and only to the pipette. It removes the pipette's
    /// mouse-over component and completes the step once.
    /// </summary>
    public void OnMouseOver(GameObject obj)
    {
        switch (m_State)
        {
            case UsePipet.Mouse_Over_To_Pipet:
                switch (obj.name)
                {
                    case "Pipette1000":
                        DestroyObjectMouseOverControl(m_Pipet1000Obj);
                        if (!m_PipetMouseOverCompleted)
                        {
                            m_PipetMouseOverCompleted = true;
                            CompleteAction();
                        }
                        break;

                    default:
                        break;
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// During Push_L_Key the pipette event ends the step and removes its highlight. During
    /// Setting_Volume_Value it only moves the highlight back after a failed volume setting.
    /// </summary>
    public void PushLKeyEvent(GameObject obj)
    {
        switch (m_State)
        {
            case UsePipet.Push_L_Key:
                switch (obj.name)
                {
                    case "Pipette1000":
                        HighlightObj(m_Pipet1000Obj, false);
                        CompleteAction();
                        break;

                    default:
                        break;
                }
                break;

            case UsePipet.Setting_Volume_Value:
                if (m_PipetVolumeSettingFail)
                {
                    HighlightObj(m_Pipet1000Obj, false, null);
                    HighlightObj(m_Pipet1000VolumeButtonObj, true);
                }
                break;
        }
    }

    /// <summary>
    /// Any value is accepted in the Finish state. Example: in Setting_Volume_Value a value of 300
    /// raises the warning, highlights the pipette and leaves the step open, while 500 removes the
    /// volume control and completes the step. In other states a matching value only clears the
    /// highlights.
    /// </summary>
    public void CompletedPipetVolumeEvent(int value)
    {
        if (m_State != UsePipet.Finish && value != m_PipetVolumeValue)
        {
            m_PipetVolumeSettingFail = true;
            m_WarningMessageBoxObj.SetActive(true);
            if (m_MessageText)
            {
                // For target values other than 500 the warning box still opens, with whatever text
                // it held before.
                switch (m_PipetVolumeValue)
                {
                    case 500: m_MessageText.text = "설정한 값이 0.5ml(500μl)가 아닙니다. 다시 설정해 주세요."; break;
                    default:
                        break;
                }
            }

            HighlightObj(m_Pipet1000Obj, true);
            HighlightObj(m_Pipet1000VolumeButtonObj, false, null);
            return;
        }

        m_PipetVolumeSettingFail = false;

        HighlightObj(m_Pipet1000Obj, false, null);
        HighlightObj(m_Pipet1000VolumeButtonObj, false, null);

        switch (m_State)
        {
            case UsePipet.Setting_Volume_Value:
                DestroyPipetVolumeControl(m_Pipet1000Obj);
                CompleteAction();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Works only with a selection. m_CurrentTargetObj is assigned before the move because
    /// MoveObjectToTarget reads it to place the spline's end point.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject == null)
            return;

        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
        HighlightObj(m_FirstSelectObject, false, null);
        m_CurrentTargetObj = target;
        MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
    }

    /// <summary>
    /// Plunger offsets are taken from the button's current local position. Each press and its
    /// release must therefore both run to the end for the button to return to rest: the first stop
    /// goes 0.021 forward in 0.5 s and back in 1.0 s.
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        if (m_CurrentEnterObject == null)
            return;

        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.021f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, m_PipetVolumeButtonFirstStopDownTime, delegate ()
        {
            SetPipetStatus(obj, Pipette_Stat.FirstStop);
        }));

        HighlightObj(obj, false, null);
    }

    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        if (m_CurrentEnterObject == null)
            return;

        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.021f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, m_PipetVolumeButtonFirstStopUpTime, delegate ()
        {
            SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
        }));
    }

    /// <summary>
    /// The second stop goes 0.025, deeper than the first stop's 0.021. On arrival it fills the
    /// blank beaker, whichever container the pipette is in. The filling method is invoked by its
    /// string name, so renaming it breaks the call without a compile error.
    /// </summary>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        if (m_CurrentEnterObject == null)
            return;

        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.025f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, m_PipetVolumeButtonFirstStopDownTime, delegate ()
        {
            SetPipetStatus(obj, Pipette_Stat.SecondStop);
            Invoke("BeakerLiquidVolumeControl", 0.0f);
        }));

        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// The release reports None, and SetPipetStatus treats that as the end of the second-stop step.
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        if (m_CurrentEnterObject == null)
            return;

        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.025f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, m_PipetVolumeButtonFirstStopDownTime, delegate ()
        {
            SetPipetStatus(obj, Pipette_Stat.None);
        }));
    }

    /// <summary>
    /// Pressing eject needs three things: the pipette inside a container, a mounted tip, and the
    /// pipette name in the basket's marker. When the press finishes, the ejector state becomes
    /// Press, which frees the tip's physics.
    /// </summary>
    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        if (m_CurrentEnterObject == null)
            return;

        if (IsMountPipetTip(m_Pipet1000Obj) == false)
        {
            m_WarningMessageBoxObj.SetActive(true);
            m_MessageText.text = "팁이 장착되어 있지 않습니다.";
            return;
        }

        if (GetEnterObjectName(m_WasteBasketObj).Equals("None"))
        {
            m_WarningMessageBoxObj.SetActive(true);
            m_MessageText.text = "팁을 해제할 수 없습니다.";
            return;
        }

        GameObject target = m_Pipet1000Obj.transform.GetChild(0).gameObject;

        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, delegate ()
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));

        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// Unlike the press, the release has no guards. Finishing it runs SetPipetEjectorStatus(None),
    /// which drops the tip into the basket and sends the pipette home.
    /// </summary>
    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, delegate ()
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));
    }

    /// <summary>
    /// Press makes the tip's Rigidbody non-kinematic so physics can drop it. None moves the tip
    /// under the basket, freezes it, clears the basket marker, resets the plunger state and tweens
    /// and turns the pipette back to its origin. Both cases expect a Pipette_Tips child to exist.
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        m_PipetEjectorState = state;

        switch (m_PipetEjectorState)
        {
            case Pipette_Ejector_Stat.Press:
                Transform pipetTip = m_Pipet1000Obj.transform.Find("Pipette_Tips");
                Rigidbody rigidBody = pipetTip.gameObject.GetComponent<Rigidbody>();
                if (rigidBody)
                {
                    rigidBody.isKinematic = false;
                }

                break;

            case Pipette_Ejector_Stat.None:
                Transform pipetTipEjected = m_Pipet1000Obj.transform.Find("Pipette_Tips");
                pipetTipEjected.parent = m_WasteBasketObj.transform;

                Rigidbody rigidBodyEjected = pipetTipEjected.gameObject.GetComponent<Rigidbody>();
                if (rigidBodyEjected)
                {
                    rigidBodyEjected.isKinematic = true;
                }

                MovePipetToPipetStand(m_Pipet1000Obj, m_PipetSpline, MovePipetToPipetStandCompleted);

                SetEnterObjectDefault();
                m_PipetState = Pipette_Stat.None;

                break;
        }
    }

    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    /// <summary>
    /// The first-stop step completes on ReleasePosition and the second-stop step on None, so each
    /// needs a full press and release. Reaching FirstStop or SecondStop only records the state.
    /// </summary>
    public void SetPipetStatus(GameObject volumeBtnObj, Pipette_Stat state)
    {
        m_PipetState = state;

        switch (m_State)
        {
            case UsePipet.VolumeButton_To_First_Stop:
                switch (state)
                {
                    case Pipette_Stat.FirstStop:

                        break;

                    case Pipette_Stat.ReleasePosition:
                        CompleteAction();
                        break;
                }
                break;

            case UsePipet.VolumeButton_To_Second_Stop:
                switch (state)
                {
                    case Pipette_Stat.SecondStop:

                        break;

                    case Pipette_Stat.None:
                        CompleteAction();
                        break;
                }
                break;
        }
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }


    /// <summary>
    /// Does nothing when the object has no Highlighter. Enabling sets both the pulsing tween and
    /// the constant flags.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        if (h != null)
        {
            h.enabled = enable;
            h.tween = enable;
            h.constant = enable;
        }
    }

    /// <summary>
    /// Expects a Highlighter on the object. Enabling gives a steady highlight with the tween flag
    /// off.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = !enable;
        h.constant = enable;
    }

    /// <summary>
    /// The Add*Control helpers add a component only when it is missing, so calling them again is
    /// harmless.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        ToolObjectClickControl control = obj.GetComponent<ToolObjectClickControl>();
        if (control == null)
        {
            obj.AddComponent<ToolObjectClickControl>();
        }
    }

    /// <summary>
    /// The Destroy*Control helpers remove the component if present. Unity's Destroy takes effect at
    /// the end of the frame.
    /// </summary>
    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        ToolObjectClickControl control = obj.GetComponent<ToolObjectClickControl>();
        if (control != null)
        {
            Destroy(control);
        }
    }

    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
            return;

        ObjectMouseOverManager control = obj.GetComponent<ObjectMouseOverManager>();
        if (control == null)
        {
            control = obj.AddComponent<ObjectMouseOverManager>();
        }
    }

    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
            return;

        ObjectMouseOverManager control = obj.GetComponent<ObjectMouseOverManager>();
        if (control)
            Destroy(control);
    }

    private void AddPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticePipetVolumeControl control = obj.GetComponent<PracticePipetVolumeControl>();
        if (control == null)
        {
            control = obj.AddComponent<PracticePipetVolumeControl>();
        }
    }

    private void DestroyPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticePipetVolumeControl control = obj.GetComponent<PracticePipetVolumeControl>();
        if (control)
            Destroy(control);
    }

    private void AddPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticePipetPlungerButtonControl control = obj.GetComponent<PracticePipetPlungerButtonControl>();
        if (control == null)
        {
            control = obj.AddComponent<PracticePipetPlungerButtonControl>();
        }
    }

    private void DestroyPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticePipetPlungerButtonControl control = obj.GetComponent<PracticePipetPlungerButtonControl>();
        if (control)
            Destroy(control);
    }

    private void AddPipetTipEjectorButtonControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticePipetTipEjectorButtonControl control = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (control == null)
        {
            control = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
        }
    }

    private void DestroyPipetTipEjectorButtonControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticePipetTipEjectorButtonControl control = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (control)
            Destroy(control);
    }

    void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Returns an empty string when there is no EnterObject child, and "None" when the container is
    /// free. EnterObject must have at least one child.
    /// </summary>
    string GetEnterObjectName(GameObject obj)
    {
        Transform trans = obj.transform.Find("EnterObject");
        if (trans == null)
            return string.Empty;

        GameObject enterObjChile = trans.gameObject.transform.GetChild(0).gameObject;
        return enterObjChile.name;
    }

    /// <summary>
    /// Only one container is marked at a time. Example: when the pipette moves from the distilled
    /// water beaker to the blank beaker, the water beaker's marker becomes "None", the blank
    /// beaker's marker becomes "Pipette1000", and m_CurrentEnterObject becomes the blank beaker.
    /// </summary>
    void SetEnterObjectName(GameObject obj, GameObject enterObj)
    {
        Transform trans = obj.transform.Find("EnterObject");
        if (trans == null)
            return;

        if (m_CurrentEnterObject != null)
        {
            GameObject currentEnterObj = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
            currentEnterObj.transform.GetChild(0).gameObject.name = "None";
            m_CurrentEnterObject = null;
        }

        GameObject enterObjChile = trans.gameObject.transform.GetChild(0).gameObject;
        enterObjChile.name = enterObj.name;

        m_CurrentEnterObject = obj;
    }

    void SetEnterObjectDefault()
    {
        if (m_CurrentEnterObject == null)
            return;

        GameObject currentEnterObj = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
        currentEnterObj.transform.GetChild(0).gameObject.name = "None";

        m_CurrentEnterObject = null;
    }

    /// <summary>
    /// A tip counts as mounted only if it is a child named Pipette_Tips. The tip moved in
    /// StartTipMountCompleted must therefore carry exactly that name.
    /// </summary>
    private bool IsMountPipetTip(GameObject obj)
    {
        bool flag = false;

        Transform tips = obj.transform.Find("Pipette_Tips");
        if (tips != null)
        {
            flag = true;
        }

        return flag;
    }
    
    /// <summary>
    /// Invoke with zero delay runs DelayedAction outside the current handler. It is called by
    /// string name, so renaming DelayedAction breaks it silently.
    /// </summary>
    private void CompleteAction()
    {
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// Finishing the eject step enters Finish, which turns on free selection in OnClickEvent and
    /// accepts any volume. Without a stored callback, a completion only updates the state.
    /// </summary>
    private void DelayedAction()
    {
        switch (m_State)
        {
            case UsePipet.Eject_Button_Click:
                m_State = UsePipet.Finish;
                break;
        }

        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// The shared spline is re-anchored from the object's current position to the table position
    /// stored at the target's index, then the object travels the whole spline in 1.5 s with
    /// ease-in-out. The moved object is passed to the callback.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        m_Moving = true;

        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                int TargetIndex = TableTargetLocationControl.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                anchor.gameObject.transform.position = ObjectLocationControl.G.posList[TargetIndex];
            }
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Ends at the box's PipetReadyPosition. Tip mounting then starts from there.
    /// </summary>
    private void MoveToPipetTipBox(GameObject obj, GameObject tipBoxObj, Spline spline, Action<GameObject> callback)
    {
        m_Moving = true;

        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {

                GameObject PipetReadyPosObj = tipBoxObj.transform.Find("PipetReadyPosition").gameObject;
                if (PipetReadyPosObj)
                {
                    anchor.gameObject.transform.position = PipetReadyPosObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// With state true the pipette descends to TipMountPosition, and with false it rises back to
    /// PipetReadyPosition. Each leg takes m_PipetMountTime.
    /// </summary>
    private void MountPipetTip(GameObject pipetObj, GameObject tipObj, Spline spline, Action<GameObject> callback, bool state)
    {
        m_Moving = true;

        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                GameObject MountPosObj;
                if (state)
                {
                    MountPosObj = tipObj.transform.Find("TipMountPosition").gameObject;
                }
                else
                {
                    MountPosObj = tipObj.transform.Find("PipetReadyPosition").gameObject;
                }

                if (MountPosObj)
                {
                    anchor.gameObject.transform.position = MountPosObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0.0f, 1.0f, false, m_PipetMountTime, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// The basket move ends at the basket's PipetReadyPosition. Beaker moves end at PipetPosition
    /// instead.
    /// </summary>
    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        m_Moving = true;

        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                GameObject pipetReadyPosObj = target.transform.Find("PipetReadyPosition").gameObject;
                if (pipetReadyPosObj)
                {
                    anchor.gameObject.transform.position = pipetReadyPosObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    private void MovePipetToBeaker(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        m_Moving = true;

        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                GameObject pipetPositionObj = target.transform.Find("PipetPosition").gameObject;
                if (pipetPositionObj)
                {
                    anchor.gameObject.transform.position = pipetPositionObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// The rotation coroutine runs alongside the tween and lasts 1.5 s, the same as the move.
    /// </summary>
    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
    {
        m_Moving = true;

        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = m_Pipet1000OriginPos;
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate));
    }
    /// <summary>
    /// Frees the slot that GetPositionIndex finds for the moved object's name, if any, then writes
    /// the name at the chosen target's index. Example: a pipette found at index 3 and sent to
    /// target index 5 empties entry 3 and stores "Pipette1000" at 5.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        m_Moving = false;

        if (ObjectLocationControl.G.GetPositionIndex(target.name) >= 0)
            ObjectLocationControl.G.objects[ObjectLocationControl.G.GetPositionIndex(target.name)] = string.Empty;

        int TargetIndex = TableTargetLocationControl.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        ObjectLocationControl.G.SetPositionIndex(TargetIndex, this.m_FirstSelectObject.name);

        m_FirstSelectObject = null;
    }

    /// <summary>
    /// The tween passes the pipette in as target, which becomes the pipette for the descent to
    /// TipMountPosition.
    /// </summary>
    private void MovePipetToBoxCompleted(GameObject target)
    {
        if (m_Finishing)
            return;

        MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, StartTipMountCompleted, true);
    }

    /// <summary>
    /// Takes the first child of the tips holder, so tips are used from the front and at least one
    /// must remain. The tip is placed 0.167 along the pipette's local z before the pipette rises
    /// again.
    /// </summary>
    private void StartTipMountCompleted(GameObject target)
    {
        if (m_Finishing)
            return;

        GameObject pipetTip = m_PipetTipsBlueObj.transform.GetChild(0).gameObject;
        pipetTip.transform.parent = target.transform;
        pipetTip.transform.localPosition = new Vector3(0.0f, 0.0f, 0.167f);
        MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, EndTipMountCompleted, false);
    }

    /// <summary>
    /// Ends the mount chain and frees both selections, which completes the step only in
    /// Mount_Pipet_Tip.
    /// </summary>
    void EndTipMountCompleted(GameObject target)
    {
        if (m_Finishing)
            return;

        m_Moving = false;
        HighlightObj(target, false, null);
        m_FirstSelectObject = null;
        m_LastSelectObject = null;

        switch (m_State)
        {
            case UsePipet.Mount_Pipet_Tip:
                CompleteAction();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Marks the destination with the pipette's name; the plunger and eject handlers need that
    /// marker. The three container-move steps complete here.
    /// </summary>
    private void MoveToCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        m_Moving = false;

        if (m_LastSelectObject == null)
            return;

        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);

        m_FirstSelectObject = null;
        m_LastSelectObject = null;

        switch (m_State)
        {
            case UsePipet.Move_To_DistilledWater_Beaker:
                CompleteAction();
                break;

            case UsePipet.Move_To_Blank_Beaker:
                CompleteAction();
                break;

            case UsePipet.Move_To_WasteBasket:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Has no m_Finishing guard. After the eject step completes, it adds mouse-over components to
    /// every tool and container and restores the volume control.
    /// </summary>
    private void MovePipetToPipetStandCompleted(GameObject target)
    {
        m_Moving = false;

        switch (m_State)
        {
            case UsePipet.Eject_Button_Click:
                CompleteAction();
                TestUsePipetMouseOverControl(true);
                AddPipetVolumeControl(m_Pipet1000Obj);
                break;
        }
    }

    /// <summary>
    /// Adds or removes the mouse-over component on the same seven objects. FinalizeSubstage uses
    /// the removing form.
    /// </summary>
    private void TestUsePipetMouseOverControl(bool add)
    {
        if (add)
        {
            AddObjectMouseOverControl(m_Pipet1000Obj);
            AddObjectMouseOverControl(m_Pipet1000EjectButtonObj);
            AddObjectMouseOverControl(m_Pipet1000VolumeButtonObj);
            AddObjectMouseOverControl(m_PipetTipBlueContainerObj);

            AddObjectMouseOverControl(m_WasteBasketObj);
            AddObjectMouseOverControl(m_DistilledWaterBeakerObj);
            AddObjectMouseOverControl(m_BlankBeakerObj);
        }
        else
        {
            DestroyObjectMouseOverControl(m_Pipet1000Obj);
            DestroyObjectMouseOverControl(m_Pipet1000EjectButtonObj);
            DestroyObjectMouseOverControl(m_Pipet1000VolumeButtonObj);
            DestroyObjectMouseOverControl(m_PipetTipBlueContainerObj);

            DestroyObjectMouseOverControl(m_WasteBasketObj);
            DestroyObjectMouseOverControl(m_DistilledWaterBeakerObj);
            DestroyObjectMouseOverControl(m_BlankBeakerObj);
        }
    }

    /// <summary>
    /// Each frame lerps from the current rotation with a growing fraction, so the turn eases out.
    /// Quaternion.Lerp clamps the fraction at 1, and the last frame lands exactly on the target
    /// rotation.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback = null)
    {
        float elapsedTime = 0;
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
    /// Lerps from fixed start and end points. Example: with a 0.5 s duration and a 0.1 s frame, t
    /// is 0.2, which is 0.0042 of a 0.021 stroke. The clamped last frame ends exactly at endPos
    /// before done runs.
    /// </summary>
    private IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
    {
        float elapsedTime = 0;
        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Without includeInactive the beaker must be active; it has been active since
    /// MoveToDistilledWaterBeaker.
    /// </summary>
    private void BeakerLiquidVolumeControl()
    {
        LiquidVolume liquidVolume = m_BlankBeakerObj.GetComponentInChildren<LiquidVolume>();
        
        float liquidVolumeValue = 0.05f;
        StartCoroutine(AnimationBeakerLiquidVolume(liquidVolume, liquidVolumeValue, m_BeakerLiquidVolumeTime));
    }

    /// <summary>
    /// Adds 0.05 to the level, or only 0.005 once the level is above 0.2. Example: 0 rises to 0.05,
    /// while 0.25 rises to 0.255. The clamped lerp ends exactly on the new level.
    /// </summary>
    private IEnumerator AnimationBeakerLiquidVolume(LiquidVolume liquidVolume, float volume, float durationTime, Action<GameObject> callback = null)
    {
        float elapsedTime = 0;
        float orgLevel = liquidVolume.level;

        if (orgLevel > 0.2f)
            volume = 0.005f;

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;

            liquidVolume.level = Mathf.Lerp(orgLevel, orgLevel + volume, elapsedTime / durationTime);
            yield return null;
        }
    }
}
