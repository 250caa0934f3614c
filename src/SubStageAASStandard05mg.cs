/*
 * Runs one guided lab-practice substage: moving bottles and a flask onto a table, opening caps,
 * setting and using two pipettes, discarding their tips, and filling the flask with distilled
 * water. Each step method stores a step in m_State and the object the user must act on in
 * m_CurrentUseObject, then highlights that object. CompleteHighLight then attaches the input
 * component that step needs. Input handlers such as OnClickEvent, CompleteDragAction,
 * CompletedPipetVolume, the plunger and ejector handlers and PressTimeEvent start animations,
 * spline tweens, camera moves or liquid changes. Their completion callbacks lead to
 * CompleteAction, which either starts the next step or calls the done callback supplied through
 * SetCallback once. PrepareSubstage must run before the first step, because it records the home
 * positions and the origin transforms that FinalizeSubstage restores when it removes the attached
 * components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;
using UnityEngine.Events;
using HighlightingSystem;
using LiquidVolumeFX;

public partial class SubStageAASStandard05mg : MonoBehaviour
{
    /// <summary>
    /// World positions recorded in PrepareSubstage. MovePipetToPipetStand uses them as the spline
    /// end anchor when it returns a pipette home. m_PipetOriginRotate is set to (65, 0, 0) in the
    /// constructor and is the rotation a pipette turns to on that trip.
    /// </summary>
    private Vector3 m_Pipet1000OriginPos, m_Pipet5000OriginPos, m_PipetOriginRotate;
    /// <summary>
    /// Recorded when MoveDistilledWaterToBlankFlask starts, before the bottle moves. MoveToObject
    /// uses them as the end anchor and target rotation when it returns the bottle in
    /// MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION.
    /// </summary>
    private Vector3 m_DistilledWaterOriginPosition, m_DistilledWaterOriginRotate;
    /// <summary>
    /// Step of the substage. No code compares these values by order. The next step is chosen case
    /// by case in DelayedAction, MoveToCompleted and the camera and animation callbacks. Several
    /// steps instead end by calling m_DoneAction, which leaves the next step to whoever supplied
    /// that callback.
    /// </summary>
    private enum STDBLABKSTATE
    {
        PREPARE_SUBSTAGE,
        MOVETO_NITRICACID_TO_TABLE,
        MOVETO_ZINC_TO_TABLE,
        MOVETO_FLASK_TO_TABLE,
        MOVETO_DISTILLEDWATER_TO_TABLE,
        OPEN_NITRICACID_CAP,
        OPEN_FLASK_CAP,
        SELECT_PIPET_5000,
        SETTING_PIPET_5000_VOLUME,
        MOUNT_PIPET_5000_TIP,
        MOVETO_PIPET_5000_TO_NITRICACID,
        PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP,
        MOVETO_PIPET_5000_TO_FLASK,
        PIPET_5000_PLUNGER_BUTTON_SECONDSTOP,
        MOVE_PIPET_5000_TO_WASTEBASKET,
        EJECT_PIPET_5000_TIP,
        OPEN_ZINC_CAP,
        SELECT_PIPET_1000,
        SETTING_PIPET_1000_VOLUME,
        MOUNT_PIPET_1000_TIP,
        MOVETO_PIPET_1000_TO_ZINC,
        PIPET_1000_PLUNGER_BUTTON_FIRSTSTOP,
        MOVETO_PIPET_1000_TO_FLASK,
        PIPET_1000_PLUNGER_BUTTON_SECONDSTOP,
        MOVE_PIPET_1000_TO_WASTEBASKET,
        EJECT_PIPET_1000_TIP,
        MOVETO_DISTILLEDWATER_TO_FLASK,
        FILL_DISTILLEDWATER_TO_FLASK,
        MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION,
        FINALIZE_SUBSTAGE,
    }
   
    /// <summary>
    /// Used only by LiquidVolumeControl. It must see FILLING before it accepts a level at or above
    /// full as finished, and then switches to FULL.
    /// </summary>
    private enum DISTILLEDWATERSTATE
    {
        NONE,
        FILLING,
        FULL,
    }

    public GameObject m_NitricAcidObj;
    public GameObject m_NitricAcidCapObj;
    public GameObject m_FlaskObj;
    public GameObject m_FlaskCapObj;
    public GameObject m_ZincObj;
    public GameObject m_ZincCapObj;
    public GameObject m_DistilledWaterObj;
    /// <summary>
    /// Code matches the names "Pipette5000" and "Pipette1000" on these pipette objects and treats
    /// child 0 of each as its plunger button.
    /// </summary>
    public GameObject m_Pipet5000Obj;
    /// <summary>
    /// The volume control is attached to the parent of each lock object, not to the lock object
    /// itself.
    /// </summary>
    public GameObject m_Pipet5000LockObj;
    /// <summary>
    /// GetSelectPipette(GameObject) finds the pipette for an eject button from the name of the
    /// button's parent. Each button must therefore sit directly under an object named Pipette5000
    /// or Pipette1000.
    /// </summary>
    public GameObject m_Pipet5000EjectButtonObj;
    public GameObject m_Pipet1000Obj;
    public GameObject m_Pipet1000LockObj;
    public GameObject m_Pipet1000EjectButtonObj;
    /// <summary>
    /// Tip boxes. GetPipetTip takes child 0 of child 0 of the selected box as the tip to mount. The
    /// click control goes on the Highlighter child named "Pipette GreenBlue Tips Box" or "Pipette
    /// Blue Tips Box".
    /// </summary>
    public GameObject m_PipetTipGreenBlueContainerObj;
    public GameObject m_PipetTipBlueContainerObj;
    /// <summary>
    /// The direct children of these tip holders are recorded with their parents in the origin list,
    /// so FinalizeSubstage can put moved tips back under them.
    /// </summary>
    public GameObject m_PipetTipsGreenBlueObj;
    public GameObject m_PipetTipsBlueObj;
    public GameObject m_WasteBasketObj;

    /// <summary>
    /// Before each tween, the anchors named StartAnchor and EndAnchor on these splines are moved.
    /// The 5000 splines for the reagent and flask trips also serve the 1000 pipette. m_PipetSpline
    /// carries pipettes to the waste basket and home.
    /// </summary>
    public Spline m_Pipet5000ToNitricAcidSpline;
    public Spline m_Pipet5000ToFlaskSpline;
    public Spline m_Pipet5000ToHomeSpline;
    public Spline m_Pipet1000ToHomeSpline;
    public Spline m_DistilledWaterToFlaskSpline;
    public Spline m_PipetSpline;

    /// <summary>
    /// Shown while Left Shift is held. A label stays hidden if the name of its parent matches an
    /// object already placed on the table.
    /// </summary>
    public GameObject[] m_LabelObjectList;

    /// <summary>
    /// Played by AnimationControl when a cap is clicked. Completion returns through CompletedAni as
    /// an animation event string.
    /// </summary>
    public Animation m_NitricAcidCappAni;
    public Animation m_FlaskCapAni;
    public Animation m_ZincCapAni;

    /// <summary>
    /// Camera targets that MoveCamera points the camera director at. The order of steps depends on
    /// MoveCameraComplete firing after each move.
    /// </summary>
    public GameObject m_MoveCameraSubStageCenter;
    public GameObject m_MoveCameraDistilledWaterBottle;
    public GameObject m_MoveCameraGreenBluePipetTip;
    public GameObject m_MoveCameraBluePipetTip;

    /// <summary>
    /// Warning popup used for a wrong drop spot and a wrong pipette volume. It is closed by
    /// OnClickWarningPopupCloseButton.
    /// </summary>
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButton;

    /// <summary>
    /// Stream effect that PressTimeEvent turns on while the flask fills and ObiCompleted turns off.
    /// </summary>
    public GameObject m_DistilledWaterEmitterObj;

    /// <summary>
    /// Spline used by OnMovePositionClickEvent to carry a selected object to a table target.
    /// </summary>
    public Spline m_defaultSpline;

    /// <summary>
    /// Supplied by SetCallback. DelayedAction calls it once, when a step that hands control back
    /// finishes, and then clears it. A later hand-off does nothing until a new callback is
    /// supplied.
    /// </summary>
    private UnityAction m_DoneAction;
    private STDBLABKSTATE m_State;
    /// <summary>
    /// Plunger state, read and written by the plunger stops here and through GetPipetStatus and
    /// SetPipetStatus. It is reset to None when the 1000 pipette is selected and after a tip is
    /// ejected.
    /// </summary>
    private Pipette_Stat m_PipetState;
    private DISTILLEDWATERSTATE m_DistilledWaterState;
    private Pipette_Ejector_Stat m_PipetEjectorState;

    /// <summary>
    /// Set to true in the constructor and not changed in this file. While it is false,
    /// CompleteHighLight attaches no input, so no step can advance by user action.
    /// </summary>
    private bool m_InteractionMode;

    /// <summary>
    /// The object the current step waits on. Most handlers act on this field instead of on the
    /// object they are passed, so it must match m_State.
    /// </summary>
    private GameObject m_CurrentUseObject;
    /// <summary>
    /// Set only by SelectPipet5000 and SelectPipet1000. GetSelectPipette and GetPlungerButton read
    /// it, so the plunger steps and move steps need a pipette to have been selected first.
    /// </summary>
    private GameObject m_SelectPipetObj;
    /// <summary>
    /// Tip box of the current pipette. GetPipetTip reads it when the mount animation reports
    /// completion.
    /// </summary>
    private GameObject m_SelectPipetTipContainerObj;

    /// <summary>
    /// Objects placed on the table by OnMovePositionClickEvent. ShowHideLabel hides their labels,
    /// and both lifecycle methods clear the list.
    /// </summary>
    private List<GameObject> m_TableObjectList;

    /// <summary>
    /// Origin transforms filled by AddOriginTransformList and restored in FinalizeSubstage. Each
    /// entry holds world position, Euler angles and, for caps and tips, the original parent.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList;

    /// <summary>
    /// Object chosen for a table move. OnClickEvent sets it on the first click and clears it on a
    /// second click of the same object. OnMovePositionClickEvent needs it to be non-null.
    /// </summary>
    private GameObject m_FirstSelectObject;
    private GameObject m_LastSelectObject;

    /// <summary>
    /// Table target of a move that is running. While it is non-null, OnClickEvent and
    /// OnMovePositionClickEvent ignore input. MoveToMovePositionCompleted reads it and then clears
    /// it.
    /// </summary>
    private GameObject m_CurrentTargetObj;

    /// <summary>
    /// Volume the user must dial. It stays at -1 from the constructor until CompleteHighLight sets
    /// 5000 for the 5000 pipette or 500 for the 1000 pipette. CompletedPipetVolume compares the
    /// reported value with it.
    /// </summary>
    private int m_PipetVolumeValue;
    /// <summary>
    /// Press time from the most recent PressTimeEvent, passed to LiquidVolumeControl to scale how
    /// much the level rises.
    /// </summary>
    private float m_CalcPressTime;

    /// <summary>
    /// The first-stop release moves over m_DefaultTransitionTime, which is 1.5 s. Pressing to
    /// either stop and releasing the second stop use m_PipetVolumeButtonPressTime, which is 0.5 s.
    /// </summary>
    private float m_DefaultTransitionTime;
    private float m_PipetVolumeButtonPressTime;

    /// <summary>
    /// Duration in seconds of the flask level rise that follows a second-stop dispense.
    /// </summary>
    private const float m_FlaskLiquidVolumeTime = 0.5f;
    /// <summary>
    /// Values passed to LiquidFlow.Init when the distilled-water stream starts, together with
    /// OK_LIQUIDVOLUME_TIME.
    /// </summary>
    private const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
    private const float m_DistilledWaterObiEndLifeSpan = 0.15f;

    private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;

    /// <summary>
    /// MAX_ROTATION_TIME sets the duration of both RotateObj coroutines. MAX_TRANSITION_TIME seeds
    /// m_DefaultTransitionTime. MAX_HIGHLIGHT_TIME is the wait in HighlightObjForSeconds.
    /// </summary>
    private const float MAX_HIGHLIGHT_TIME = 1.5f;
    private const float MAX_TRANSITION_TIME = 1.5f;
    private const float MAX_ROTATION_TIME = 1.5f;
    private const float OK_LIQUIDVOLUME_TIME = 4.0f;

    // about LiquidVolumeFX values
    // MassFlask(sizeScale:0.17857 100ml) level min:0.0f ~ max:0.421f, capacity:44ml
    private const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
    // turbulence min:0.1f ~ max:0.3f
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    /// <summary>
    /// Turbulence applied while water is added. LiquidVolumeTurbulenceControl fades it from this
    /// value down to 0.
    /// </summary>
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    /// <summary>
    /// Every Tween.Spline call in this class runs for this 1.5 s, with EaseInOut, no delay and no
    /// loop.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Sets defaults that hold before PrepareSubstage runs: the pipette home rotation, empty lists,
    /// a volume of -1 meaning none required yet, and the press and release durations.
    /// </summary>
    public SubStageAASStandard05mg()
    {
        m_InteractionMode = true;

        m_PipetOriginRotate = new Vector3(65.0f, 0.0f, 0.0f);

        m_TableObjectList = new List<GameObject>();

        m_OriginTransformList = new List<ObjectOriginTransform>();

        m_PipetVolumeValue = -1;

        m_DefaultTransitionTime = MAX_TRANSITION_TIME;
        m_PipetVolumeButtonPressTime = m_PipetVolumeButtonFirstStopDownTime;
    }

    // Update is called once per frame
    void Update()
    {
        // The labels respond only while the storyteller's current outline is "Standard05mg".
        // Holding Left Shift shows them and releasing it hides them.
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "Standard05mg")
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                ShowHideLabel(true);
            }
            if (Input.GetKeyUp(KeyCode.LeftShift))
            {
                ShowHideLabel(false);
            }
        }
    }

    /// <summary>
    /// Must run before the first step. It takes the pipette home positions and the origin
    /// transforms from the scene as they are at this moment, so every object must be in its
    /// starting place. It also resets the step state and the selection fields.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = STDBLABKSTATE.PREPARE_SUBSTAGE;

        m_PipetState = Pipette_Stat.None;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
        m_Pipet1000OriginPos = m_Pipet1000Obj.transform.position;

        // Besides recording origins, this call registers the warning-box close listener that
        // FinalizeSubstage later removes.
        AddOriginTransformList();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;

        m_TableObjectList.Clear();
    }

    /// <summary>
    /// Returns the substage to its starting state and removes the input components that the steps
    /// attach. m_State changes first, so the state switches in any callback that runs later match
    /// no step.
    /// </summary>
    public void FinalizeSubstage()
    {
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_State = STDBLABKSTATE.FINALIZE_SUBSTAGE;

        m_PipetState = Pipette_Stat.None;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        m_Pipet5000OriginPos = Vector3.zero;
        m_Pipet1000OriginPos = Vector3.zero;

        if (m_MessageButton)
        {
            m_MessageButton.onClick.RemoveAllListeners();
        }

        // Coroutines and tweens are stopped or finished before transforms are restored, so nothing
        // keeps moving an object after it has been put back.
        StopAllCoroutines();
        Tween.FinishAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        if (m_WarningMessageBoxObj != null)
        {
            m_WarningMessageBoxObj.SetActive(false);
        }

        // flask 초기화
        if (m_FlaskObj != null)
        {
            LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolume>();
            // Empties the flask liquid and stops its motion, undoing both the pipette dispenses
            // and the distilled-water fill.
            liquidVolume.level = 0.0f;
            liquidVolume.turbulence2 = 0.0f;
        }

        // Set Origin Transform
        foreach (var transform in m_OriginTransformList)
        {
            transform.Object.transform.position = transform.Position;
            transform.Object.transform.eulerAngles = transform.EulerAngle;
            if (transform.ParentObject != null)
            {
                transform.Object.transform.parent = transform.ParentObject.transform;
            }
        }

        // reset pipet values
        PipetVolumeInit();

        // Clears the table target markers and the location bookkeeping that
        // MoveToMovePositionCompleted writes.
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_TableObjectList.Clear();

        // Removes the components the steps add. The plunger button is child 0 of each pipette, and
        // the tip-box controls are found by the same child names used when they were added.
        DestroyObjectClickControl(m_NitricAcidObj);
        DestroyObjectClickControl(m_ZincObj);
        DestroyObjectClickControl(m_FlaskObj);
        DestroyObjectClickControl(m_DistilledWaterObj);

        DestroySubStageObjectClickControl(m_NitricAcidCapObj);
        DestroySubStageObjectClickControl(m_ZincCapObj);
        DestroySubStageObjectClickControl(m_FlaskCapObj);

        DestroyPipetObjectClickControl(m_Pipet5000Obj);
        DestroyPipetVolumeControl(m_Pipet5000LockObj);
        DestroySubStageObjectClickControl(m_PipetTipGreenBlueContainerObj, "Pipette GreenBlue Tips Box");
        DestroySubStageObjectClickControl(m_NitricAcidObj);
        DestroyPipetPlungerButtonControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);
        DestroySubStageObjectClickControl(m_FlaskObj);

        DestroyPipetObjectClickControl(m_Pipet1000Obj);
        DestroyPipetVolumeControl(m_Pipet1000LockObj);
        DestroySubStageObjectClickControl(m_PipetTipBlueContainerObj, "Pipette Blue Tips Box");
        DestroySubStageObjectClickControl(m_ZincObj);
        DestroyPipetPlungerButtonControl(m_Pipet1000Obj.transform.GetChild(0).gameObject);

        DestroySubStageObjectClickControl(m_DistilledWaterObj);
        DestroyButtonPressTimeChecker(m_DistilledWaterObj);

        DestroySubStageObjectClickControl(m_WasteBasketObj);
        DestroySubStageObjectClickControl(m_Pipet5000EjectButtonObj);
        DestroySubStageObjectClickControl(m_Pipet1000EjectButtonObj);

        DestroyPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
        DestroyPipetTipEjectorButtonControl(m_Pipet1000EjectButtonObj);
    }

    /// <summary>
    /// Every step method follows the same pattern: set m_State, set m_CurrentUseObject, then
    /// highlight it with CompleteHighLight as the callback. HighlightObj calls CompleteHighLight at
    /// once, so the input is attached before this method returns. The four table moves chain nitric
    /// acid, zinc, flask and distilled water in that order.
    /// </summary>
    public void MoveNitricacidToTable()
    {
        m_State = STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE;

        m_CurrentUseObject = m_NitricAcidObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveZincToTable()
    {
        m_State = STDBLABKSTATE.MOVETO_ZINC_TO_TABLE;

        m_CurrentUseObject = m_ZincObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveFlaskToTable()
    {
        m_State = STDBLABKSTATE.MOVETO_FLASK_TO_TABLE;

        m_CurrentUseObject = m_FlaskObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToTable()
    {
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE;

        m_CurrentUseObject = m_DistilledWaterObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Clicking the cap plays its animation. The animation event "OpenNitrcAcidCapComplete" leads
    /// to CompleteAction, which opens the flask cap next.
    /// </summary>
    public void OpenNitricacidCap()
    {
        m_State = STDBLABKSTATE.OPEN_NITRICACID_CAP;
        m_CurrentUseObject = m_NitricAcidCapObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Ends in a hand-off: after the cap animation event, DelayedAction calls the done callback
    /// instead of starting another step.
    /// </summary>
    public void OpenFlaskCap()
    {
        m_State = STDBLABKSTATE.OPEN_FLASK_CAP;
        m_CurrentUseObject = m_FlaskCapObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Also stores the pipette in m_SelectPipetObj, which every later plunger, tip and move step
    /// reads through GetSelectPipette.
    /// </summary>
    public void SelectPipet5000()
    {
        m_State = STDBLABKSTATE.SELECT_PIPET_5000;
        m_SelectPipetObj = m_CurrentUseObject = m_Pipet5000Obj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// CompleteHighLight sets the required volume to 5000 for this step. When CompletedPipetVolume
    /// accepts it, DelayedAction moves on to MountPipet5000Tip.
    /// </summary>
    public void SettingPipetVolume5000()
    {
        m_State = STDBLABKSTATE.SETTING_PIPET_5000_VOLUME;
        m_CurrentUseObject = m_Pipet5000LockObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// The box is stored so that GetPipetTip can find the tip when the mount animation reports
    /// completion.
    /// </summary>
    public void MountPipet5000Tip()
    {
        m_State = STDBLABKSTATE.MOUNT_PIPET_5000_TIP;
        m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipGreenBlueContainerObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Moves the cap under the bottle's parent. Assigning transform.parent keeps the cap's world
    /// position, and FinalizeSubstage re-parents it from the recorded origin.
    /// </summary>
    public void MovePipet5000ToNitricacid()
    {
        m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID;
        m_CurrentUseObject = m_NitricAcidObj;
        m_NitricAcidCapObj.transform.parent = m_NitricAcidObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Reached from MoveToCompleted once the pipette has arrived at the reagent. It targets the
    /// plunger button of the selected pipette.
    /// </summary>
    private void Pipet5000PlungerButtonFirstStop()
    {
        m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP;
        m_CurrentUseObject = GetPlungerButton();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Releasing the first stop leads here through DelayedAction. Arrival at the flask's
    /// PipetPosition then leads to the second-stop step.
    /// </summary>
    public void MovePipet5000ToFlask()
    {
        m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK;
        m_CurrentUseObject = m_FlaskObj;
        m_FlaskCapObj.transform.parent = m_FlaskObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// The dispense itself happens in SetSecondStopSelectedPipette, and the release in
    /// SetSecondReleasePositionSetPipette ends the step through the done callback.
    /// </summary>
    private void Pipet5000PlungerButtonSecondStop()
    {
        m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP;
        m_CurrentUseObject = GetPlungerButton();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Clicking the basket tweens the pipette to it and enables the eject button in the same click,
    /// in OnClickEvent.
    /// </summary>
    public void MovePipet5000ToWasteBasket()
    {
        m_State = STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET;
        m_CurrentUseObject = m_WasteBasketObj;

        HighlightObj(m_CurrentUseObject, true , CompleteHighLight);
    }

    /// <summary>
    /// The step finishes when the eject button is released. The pipette then returns home, and
    /// MovePipetToPipetStandCompleted calls CompleteAction, which reaches the done callback.
    /// </summary>
    public void EjectPipet5000Tip()
    {
        m_State = STDBLABKSTATE.EJECT_PIPET_5000_TIP;
        m_CurrentUseObject = m_Pipet5000EjectButtonObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// After the zinc cap animation event, DelayedAction moves straight on to SelectPipet1000.
    /// </summary>
    public void OpenZincCap()
    {
        m_State = STDBLABKSTATE.OPEN_ZINC_CAP;

        m_CurrentUseObject = m_ZincCapObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Resets m_PipetState so that plunger state left over from the 5000 pipette does not carry
    /// into this pipette.
    /// </summary>
    public void SelectPipet1000()
    {
        m_State = STDBLABKSTATE.SELECT_PIPET_1000;

        m_SelectPipetObj = m_CurrentUseObject = m_Pipet1000Obj;
        m_PipetState = Pipette_Stat.None;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// CompleteHighLight sets the required volume to 500 for this pipette, not 1000.
    /// </summary>
    public void SettingPipetVolume1000()
    {
        m_State = STDBLABKSTATE.SETTING_PIPET_1000_VOLUME;
        m_CurrentUseObject = m_Pipet1000LockObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MountPipet1000Tip()
    {
        m_State = STDBLABKSTATE.MOUNT_PIPET_1000_TIP;
        m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipBlueContainerObj; ;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Detaches the zinc cap in the same way the nitric acid cap was detached for the 5000 pipette.
    /// </summary>
    public void MovePipet1000ToZinc()
    {
        m_State = STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC;
        m_CurrentUseObject = m_ZincObj;
        m_ZincCapObj.transform.parent = m_ZincObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    private void Pipet1000PlungerButtonFirstStop()
    {
        m_State = STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_FIRSTSTOP;
        m_CurrentUseObject = GetPlungerButton();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Leaves the flask cap where it is, because MovePipet5000ToFlask has already moved it under
    /// the flask's parent.
    /// </summary>
    public void MovePipet1000ToFlask()
    {
        m_State = STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK;
        m_CurrentUseObject = m_FlaskObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    private void Pipet1000PlungerButtonSecondStop()
    {
        m_State = STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP;
        m_CurrentUseObject = GetPlungerButton();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MovePipet1000ToWasteBasket()
    {
        m_State = STDBLABKSTATE.MOVE_PIPET_1000_TO_WASTEBASKET;
        m_CurrentUseObject = m_WasteBasketObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void EjectPipet1000Tip()
    {
        m_State = STDBLABKSTATE.EJECT_PIPET_1000_TIP;
        m_CurrentUseObject = m_Pipet1000EjectButtonObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// The origin is recorded here, just before the bottle travels, so the return trip goes to
    /// wherever the bottle was placed on the table.
    /// </summary>
    public void MoveDistilledWaterToBlankFlask()
    {
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;
        m_DistilledWaterOriginPosition = m_CurrentUseObject.transform.position;
        m_DistilledWaterOriginRotate = m_CurrentUseObject.transform.localEulerAngles;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Uses a press-and-hold input instead of a click. The fill amount depends on how long the
    /// bottle is held.
    /// </summary>
    public void FillDistilledWaterToBlankFlask()
    {
        m_State = STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Skips the highlight and input. It starts the return tween at once, and that tween's
    /// completion reaches the done callback.
    /// </summary>
    public void MoveDistIlledWaterOriginPosition()
    {
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION;
        m_CurrentUseObject = m_DistilledWaterObj;

        MoveToObject();
    }

    /// <summary>
    /// Turns the pulsing highlight on or off for every Highlighter under the object that
    /// GetComponentsInChildren returns. The callback runs immediately, whatever the value of
    /// enable, so passing CompleteHighLight attaches input in the same call.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        Highlighter[] renderers = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter renderer in renderers)
        {
            renderer.enabled = enable ? true : false;
            renderer.tween = enable ? true : false;
        }
        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// Selection highlight. Enabling gives a steady, non-pulsing glow, and disabling turns the
    /// highlighter off entirely. The callback parameter is not invoked.
    /// </summary>
    private void HighlightClickObj(GameObject obj, bool enable, Action<GameObject> callback = null)
    {
        Highlighter[] renderers = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter renderer in renderers)
        {
            renderer.enabled = enable;
            renderer.tween = false == enable;
            renderer.constant = enable;
        }
    }

    /// <summary>
    /// Maps the current step to its input component and enables colliders so the object can receive
    /// it. Steps without a case get no input. Among those, MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION
    /// advances by tween alone.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        if (m_InteractionMode)
        {
            switch (m_State)
            {
                case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                    AddObjectClickControl(m_CurrentUseObject);
                    break;

                case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
                    AddObjectClickControl(m_CurrentUseObject);
                    break;

                case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                    AddObjectClickControl(m_CurrentUseObject);
                    break;

                case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                    AddObjectClickControl(m_CurrentUseObject);
                    break;

                case STDBLABKSTATE.OPEN_NITRICACID_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.OPEN_ZINC_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.OPEN_FLASK_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.SELECT_PIPET_5000:
                    AddPipetObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    // GetPlungerButton already resolves to the new pipette here, because the
                    // select method stored m_SelectPipetObj before highlighting.
                    MeshColliderControl(GetPlungerButton(), true);
                    break;

                case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
                    // CompletedPipetVolume compares the dialed value against this number.
                    m_PipetVolumeValue = 5000;
                    AddPipetVolumeControl(m_CurrentUseObject);
                    break;

                case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                    m_SelectPipetTipContainerObj = m_CurrentUseObject;

                    // The click control goes on the named child box, not on the container itself.
                    AddSubStageObjectClickControl(m_CurrentUseObject, "Pipette GreenBlue Tips Box");
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP:
                    AddPipetPlungerButtonControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
                    AddPipetPlungerButtonControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.EJECT_PIPET_5000_TIP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.SELECT_PIPET_1000:
                    AddPipetObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    MeshColliderControl(GetPlungerButton(), true);
                    break;

                case STDBLABKSTATE.SETTING_PIPET_1000_VOLUME:
                    m_PipetVolumeValue = 500;
                    AddPipetVolumeControl(m_CurrentUseObject);
                    break;

                case STDBLABKSTATE.MOUNT_PIPET_1000_TIP:
                    m_SelectPipetTipContainerObj = m_CurrentUseObject;

                    AddSubStageObjectClickControl(m_CurrentUseObject, "Pipette Blue Tips Box");
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_FIRSTSTOP:
                    AddPipetPlungerButtonControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP:
                    AddPipetPlungerButtonControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVE_PIPET_1000_TO_WASTEBASKET:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.EJECT_PIPET_1000_TIP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                    // Attaches a press-time checker in place of a click control. PressTimeEvent
                    // acts only while this step is current.
                    AddButtonPressTimeChecker(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Drop callback for dragged objects. A drop on anything whose name lacks "AAS_Table_Dummy"
    /// shows the warning and leaves the step and its drag input active, so the user can try again.
    /// </summary>
    public void CompleteDragAction(GameObject obj, GameObject dragObj)
    {
        // Table_Dummy가 아니면 잘못 놓은 것이므로 경고 메시지 띄움
        if (!obj.name.Contains("AAS_Table_Dummy"))
        {
            m_WarningMessageBoxObj.SetActive(true);
            if (m_MessageText)
            {
                m_MessageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
            }

            return;
        }

        // Once the drop is accepted, the highlight on the dragged object turns off.
        HighlightObj(dragObj, false, null);

        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraSubStageCenter);
                break;

            case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                break;

            // This case moves the camera and returns before CompleteAction, unlike the other table
            // drops.
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                return;
        }

        CompleteAction();
    }

    public void OnClickEvent(GameObject obj)
    {
        // Clicks are ignored while a table move is in progress.
        if (m_CurrentTargetObj != null)
        {
            return;
        }

        // The four table-move cases work as a toggle. The first click on the expected object
        // selects it, shows the table targets and gives it a steady highlight. A second click on
        // that same object cancels the selection. Clicks on any other name do nothing. The later
        // cases remove their own click control, so repeat clicks are ignored.
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                if (obj.name == "NitricAcid")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true);
                    }
                }
                break;

            case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
                if (obj.name == "AAS_ZN_bottle")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true);
                    }
                }
                break;

            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                if (obj.name == "AAS_Flask_100ml_05mg")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true);
                    }
                }
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                if (obj.name == "DistilledWater")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true);
                    }
                }
                break;

            case STDBLABKSTATE.OPEN_NITRICACID_CAP:
                HighlightObj(m_CurrentUseObject, false, null);
                // If the Animation reference is null, AnimationControl calls CompleteAction
                // directly, so the step still advances without the animation event.
                AnimationControl(m_NitricAcidCappAni);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.OPEN_FLASK_CAP:
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(m_FlaskCapAni);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.SELECT_PIPET_5000:
                HighlightObj(m_CurrentUseObject, false, null);
                // The clip moves the pipette to its tip box. Its event, "Pipette5000MoveToTipBox",
                // moves the camera, and MoveCameraComplete then ends the step.
                AnimationControl(GetSelectPipette().GetComponent<Animation>(), "Pipette5000_MoveToTipBox");
                DestroyPipetObjectClickControl(m_CurrentUseObject);
                // The plunger collider, enabled when the pipette was highlighted, is turned off
                // while the pipette travels.
                MeshColliderControl(GetPlungerButton(), false);
                break;

            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(GetSelectPipette().GetComponent<Animation>(), "Pipette5000TipMount");
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;

            // The destination is the PipetPosition child of the bottle. Arrival leads to the
            // first-stop step.
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case STDBLABKSTATE.OPEN_ZINC_CAP:
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(m_ZincCapAni);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case STDBLABKSTATE.SELECT_PIPET_1000:
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(GetSelectPipette().GetComponent<Animation>(), "Pipette1000_MoveToTipBox");
                DestroyPipetObjectClickControl(m_CurrentUseObject);
                MeshColliderControl(GetPlungerButton(), false);
                break;

            case STDBLABKSTATE.MOUNT_PIPET_1000_TIP:
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(GetSelectPipette().GetComponent<Animation>(), "Pipette1000TipMount");
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                // Tweens the pipette to the basket's PipetReadyPosition. It also attaches the
                // ejector control now, so ejecting can begin while the pipette moves or after it
                // arrives.
                MovePipetToWasteBasket(GetSelectPipette(), obj, m_PipetSpline, MoveToCompleted);
                AddPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
                break;

            case STDBLABKSTATE.MOVE_PIPET_1000_TO_WASTEBASKET:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MovePipetToWasteBasket(GetSelectPipette(), obj, m_PipetSpline, MoveToCompleted);
                AddPipetTipEjectorButtonControl(m_Pipet1000EjectButtonObj);
                break;
        }
    }

    // SettingMoveToTargetFocusControl 의 ClickEvent가 calling한다.
    public void OnMovePositionClickEvent(GameObject target)
    {
        // A target click without a selected object, or during a table move, is ignored.
        if (m_FirstSelectObject == null || m_CurrentTargetObj != null)
        {
            return;
        }

        // Stored before anything else, so clicks are locked out until MoveToMovePositionCompleted
        // clears it.
        m_CurrentTargetObj = target;

        // Only these names are recorded for label hiding. Any other selected object is still moved
        // but keeps its label.
        switch (m_FirstSelectObject.name)
        {
            case "NitricAcid":
            case "AAS_ZN_bottle":
            case "AAS_Flask_100ml_blank":
            case "AAS_Flask_100ml_01mg":
            case "AAS_Flask_100ml_05mg":
            case "AAS_Flask_100ml_1mg":
            case "DistilledWater":
                m_TableObjectList.Add(m_FirstSelectObject);
                break;

            default:
                break;
        }

        // The markers and the selection glow are removed as soon as the move starts. The
        // completion callback does the bookkeeping and advances the step.
        MoveObjectToTarget(m_FirstSelectObject, target, m_defaultSpline, MoveToMovePositionCompleted);
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        HighlightClickObj(m_FirstSelectObject, false);
    }

    /// <summary>
    /// Receives animation event strings. The tip-box arrival events point the camera at the tips.
    /// The cap events end their step through CompleteAction. Strings without a case are ignored.
    /// </summary>
    public void CompletedAni(string eventString)
    {
        switch (eventString)
        {
            case "Pipette5000MoveToTipBox":
                MoveCamera(m_MoveCameraGreenBluePipetTip);
                break;

            case "Pipette5000TipMount":
            case "Pipette1000TipMounted":
                // The mounted tip is moved under the selected pipette and placed at local (0, 0,
                // 0.167). After that, the camera moves to the distilled-water bottle, and
                // MoveCameraComplete ends the mount step.
                GameObject pipetTip = GetPipetTip();
                if (pipetTip)
                {
                    GameObject selectPipette = GetSelectPipette();
                    if (selectPipette)
                    {
                        pipetTip.transform.parent = GetSelectPipette().transform;
                        pipetTip.transform.localPosition = new Vector3(0.0f, 0.0f, 0.167f);
                    }
                }

                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;

            case "Pipette1000MoveToTipBox":
                MoveCamera(m_MoveCameraBluePipetTip);
                break;

            case "OpenNitrcAcidCapComplete":
            case "OpenFlask01mgCapComplete":
            case "OpenFlask05mgCapComplete":
            case "OpenFlask1mgCapComplete":
            case "OpenZincCapComplete":
                CompleteAction();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Handles the value reported by the volume control. For example, with 500 required, a report
    /// of 1000 shows the 0.5 ml message and keeps the highlight and the control, so the user can
    /// dial again. A matching value removes the control and advances the step through
    /// CompleteAction.
    /// </summary>
    public void CompletedPipetVolume(int value)
    {
        if (value != m_PipetVolumeValue)
        {
            m_WarningMessageBoxObj.SetActive(true);
            if (m_MessageText)
            {
                switch (m_PipetVolumeValue)
                {
                    case 5000:
                        m_MessageText.text = "설정한 값이 5ml(5000μl)가 아닙니다. 다시 설정해 주세요.";
                        break;

                    case 500:
                        m_MessageText.text = "설정한 값이 0.5ml(500μl)가 아닙니다. 다시 설정해 주세요.";
                        break;

                    // When the required value is still -1, the warning box opens without new text.
                    default:
                        break;
                }
            }

            HighlightObj(m_CurrentUseObject, true, null);
            return;
        }

        HighlightObj(m_CurrentUseObject, false, null);

        switch (m_State)
        {
            case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
            case STDBLABKSTATE.SETTING_PIPET_1000_VOLUME:
                DestroyPipetVolumeControl(m_CurrentUseObject);
                break;
        }

        CompleteAction();
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Must be supplied before a step that ends in a hand-off. DelayedAction consumes it once and
    /// then sets it to null.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    public void SetPipetStatus(Pipette_Stat state)
    {
        m_PipetState = state;
    }

    /// <summary>
    /// Presses the selected pipette's plunger, child 0, by +0.021 on local z over 0.5 s, then
    /// records FirstStop.
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        GameObject plungerButton = GetSelectPipette().transform.GetChild(0).gameObject;

        Vector3 startPos = plungerButton.transform.localPosition;
        Vector3 endPos = new Vector3(plungerButton.transform.localPosition.x, plungerButton.transform.localPosition.y, (plungerButton.transform.localPosition.z + 0.021f));

        StartCoroutine(PlungerButtonMove(plungerButton, true, startPos, endPos, m_PipetVolumeButtonPressTime,
            () => 
            {
                SetPipetStatus(Pipette_Stat.FirstStop);
            }));
    }

    /// <summary>
    /// Presses a further +0.025 on local z over 0.5 s, then records SecondStop.
    /// FlaskLiquidVolumeControl is queued by its name through Invoke, which raises the flask level
    /// for the dispensed amount.
    /// </summary>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        GameObject plungerButton = GetPlungerButton();

        Vector3 startPos = plungerButton.transform.localPosition;
        Vector3 endPos = new Vector3(plungerButton.transform.localPosition.x, plungerButton.transform.localPosition.y, (plungerButton.transform.localPosition.z + 0.025f));

        StartCoroutine(PlungerButtonMove(plungerButton, true, startPos, endPos, m_PipetVolumeButtonPressTime, 
            () => 
            {
                SetPipetStatus(Pipette_Stat.SecondStop);
                Invoke("FlaskLiquidVolumeControl", 0.0f);
            }));
    }

    /// <summary>
    /// Moves the plunger back by 0.021 on local z over 1.5 s, from wherever it is now. It returns
    /// to its start only if the first-stop press finished, for example going from z to z + 0.021
    /// and back to z. It then records ReleasePosition and advances, through DelayedAction, to the
    /// move-to-flask step.
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        GameObject plungerButton = GetPlungerButton();

        Vector3 startPos = plungerButton.transform.localPosition;
        Vector3 endPos = new Vector3(plungerButton.transform.localPosition.x, plungerButton.transform.localPosition.y, (plungerButton.transform.localPosition.z - 0.021f));

        HighlightObj(obj, false, null);
        // The plunger control is removed before the release animation, so the button cannot be
        // pressed again during it.
        DestroyPipetPlungerButtonControl(m_CurrentUseObject);
        StartCoroutine(PlungerButtonMove(plungerButton, true, startPos, endPos, m_DefaultTransitionTime, 
            () => 
            {
                SetPipetStatus(Pipette_Stat.ReleasePosition);
                CompleteAction();
            }));
    }

    /// <summary>
    /// Moves the plunger back by 0.025 over 0.5 s and resets the status to None. CompleteAction
    /// then reaches DelayedAction's second-stop case, which calls the done callback.
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        GameObject plungerButton = GetPlungerButton();

        Vector3 startPos = plungerButton.transform.localPosition;
        Vector3 endPos = new Vector3(plungerButton.transform.localPosition.x, plungerButton.transform.localPosition.y, (plungerButton.transform.localPosition.z - 0.025f));

        HighlightObj(obj, false, null);
        DestroyPipetPlungerButtonControl(m_CurrentUseObject);
        StartCoroutine(PlungerButtonMove(plungerButton, true, startPos, endPos, m_PipetVolumeButtonPressTime, 
            () => 
            {
                SetPipetStatus(Pipette_Stat.None);
                CompleteAction();
            }));
    }

    /// <summary>
    /// Each report while filling turns the stream on again, re-initialises it and adds to the flask
    /// level through LiquidVolumeControl. The press flag tells whether the button is still held.
    /// </summary>
    public void PressTimeEvent(GameObject target, float pressTime, bool press)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                m_CalcPressTime = pressTime;

                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow orginWaterLiquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                orginWaterLiquidFlow.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                orginWaterLiquidFlow.Show();

                LiquidVolumeControl(m_FlaskObj, m_CalcPressTime, press, LiquidVolumeComplete, ObiCompleted);
                break;
        }
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }

    /// <summary>
    /// The pipette is resolved from the eject button's parent name, and unknown parents are
    /// ignored. Press makes the "Pipette_Tips" body non-kinematic, so physics drops the tip. None
    /// moves the tip under the basket, freezes it as kinematic where it lies, sends the pipette
    /// home and clears the plunger state.
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        GameObject selectpipette = GetSelectPipette(EjectorBtnObj);
        if (selectpipette == null)
        {
            return;
        }

        m_PipetEjectorState = state;

        switch (m_PipetEjectorState)
        {
            case Pipette_Ejector_Stat.Press:
                {
                    Transform pipetTipRoot = selectpipette.transform.Find("Pipette_Tips");
                    Rigidbody rigidbody = pipetTipRoot.gameObject.GetComponent<Rigidbody>();
                    if (rigidbody)
                    {
                        rigidbody.isKinematic = false;
                    }
                }
                break;

            case Pipette_Ejector_Stat.None:
                {
                    Transform pipetTipRoot = selectpipette.transform.Find("Pipette_Tips");
                    pipetTipRoot.parent = m_WasteBasketObj.transform;
                    Rigidbody rigidbody = pipetTipRoot.gameObject.GetComponent<Rigidbody>();
                    if (rigidbody)
                    {
                        rigidbody.isKinematic = true;
                    }

                    // Both the spline return and the rotation to m_PipetOriginRotate last 1.5 s.
                    // The step completes in MovePipetToPipetStandCompleted.
                    MovePipetToPipetStand(selectpipette, m_PipetSpline, MovePipetToPipetStandCompleted);

                    HighlightClickObj(EjectorBtnObj, false);
                    
                    m_PipetState = Pipette_Stat.None;
                }
                break;
        }
    }

    /// <summary>
    /// Pushes the eject button +0.01 on local z over 0.5 s, then reports Press, which releases the
    /// tip to physics.
    /// </summary>
    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        GameObject pipette = GetSelectPipette(obj);
        if (pipette == null)
        {
            return;
        }

        GameObject plungerButton = pipette.transform.GetChild(0).gameObject;
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z + 0.01f));
        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, 
            () => 
            {
                SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
            }));
    }

    /// <summary>
    /// Moves the button back by 0.01 over 0.5 s, then reports None, which parks the tip and returns
    /// the pipette.
    /// </summary>
    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z - 0.01f));
        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, 
            () => 
            {
                SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
            }));
    }

    /// <summary>
    /// A null target returns without moving, so MoveCameraComplete is not called and a step waiting
    /// on it does not advance. Otherwise the camera looks at the target, and the completion goes to
    /// MoveCameraComplete.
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

    /// <summary>
    /// Steps that end with a camera move. The select, mount and water-to-flask steps advance
    /// through CompleteAction. After a fill, the camera's return starts the bottle's trip back to
    /// its origin.
    /// </summary>
    private void MoveCameraComplete()
    {
        switch (m_State)
        {
            case STDBLABKSTATE.SELECT_PIPET_5000:
            case STDBLABKSTATE.SELECT_PIPET_1000:
                CompleteAction();
                break;

            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
            case STDBLABKSTATE.MOUNT_PIPET_1000_TIP:
                CompleteAction();
                break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                CompleteAction();
                break;

            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                MoveDistIlledWaterOriginPosition();
                break;
        }
    }

    /// <summary>
    /// With no clip name, the Animation's default clip is played.
    /// </summary>
    private void AnimationControl(Animation ani, string name = null)
    {
        if (ani == null)
        {
            CompleteAction();
            return;
        }

        if (name == null)
        {
            ani.Play();
        }
        else
        {
            ani.Play(name);
        }
    }

    /// <summary>
    /// The amount of the level rise depends on the pipette's name, and an unmatched name adds 0.
    /// AnimationFlaskLiquidVolume applies the rise over 0.5 s.
    /// </summary>
    private void FlaskLiquidVolumeControl()
    {
        LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolume>();
        float volume = 0.0f;

        switch (GetSelectPipette().name)
        {
            case "Pipette5000":
                volume = 0.11f; // 5ml(5000μl)
                break;
            case "Pipette1000":
                volume = 0.1f; // 1ml(1000μl)
                break;
            case "Pipette100":
                // 0.09 is the rise used for a pipette named "Pipette100".
                volume = 0.09f;
                break;
        }
        StartCoroutine(AnimationFlaskLiquidVolume(liquidVolume, volume, m_FlaskLiquidVolumeTime, null));
    }

    /// <summary>
    /// Defers DelayedAction through Invoke, so the next step starts outside the current callback
    /// stack. The method is looked up by its name string, so renaming DelayedAction breaks this
    /// without a compile error.
    /// </summary>
    private void CompleteAction()
    {
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// Chooses what follows each finished step. Steps with a successor call the next step method
    /// directly. The listed hand-off steps close the story message box, call the done callback once
    /// and clear it. When no callback is set, nothing happens and the substage waits.
    /// </summary>
    private void DelayedAction()
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                MoveZincToTable();
                break;

            case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
                MoveFlaskToTable();
                break;

            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                MoveDistilledWaterToTable();
                break;

            case STDBLABKSTATE.OPEN_NITRICACID_CAP:
                OpenFlaskCap();
                break;

            case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
                MountPipet5000Tip();
                break;

            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP:
                MovePipet5000ToFlask();
                break;

            case STDBLABKSTATE.OPEN_ZINC_CAP:
                SelectPipet1000();
                break;

            case STDBLABKSTATE.SETTING_PIPET_1000_VOLUME:
                MountPipet1000Tip();
                break;

            case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_FIRSTSTOP:
                MovePipet1000ToFlask();
                break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                FillDistilledWaterToBlankFlask();
                break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
            case STDBLABKSTATE.OPEN_FLASK_CAP:
            case STDBLABKSTATE.SELECT_PIPET_5000:
            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
            case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
            case STDBLABKSTATE.EJECT_PIPET_5000_TIP:
            case STDBLABKSTATE.SELECT_PIPET_1000:
            case STDBLABKSTATE.MOUNT_PIPET_1000_TIP:
            case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP:
            case STDBLABKSTATE.MOVE_PIPET_1000_TO_WASTEBASKET:
            case STDBLABKSTATE.EJECT_PIPET_1000_TIP:
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
                if (m_DoneAction != null)
                {
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                    m_DoneAction();
                    m_DoneAction = null;
                }
                break;
        }
    }

    /// <summary>
    /// Adds the click component only when absent, so calling it twice leaves one component.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl toolObjectClickControl = obj.GetComponent<ToolObjectClickControl>();
        if (toolObjectClickControl == null)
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

        ToolObjectClickControl toolObjectClickControl = obj.GetComponent<ToolObjectClickControl>();
        if (toolObjectClickControl != null)
        {
            Destroy(toolObjectClickControl);
        }
    }

    private void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl capClickControl = obj.GetComponent<PracticeCapObjectClickControl>();
        if (capClickControl == null)
        {
            obj.AddComponent<PracticeCapObjectClickControl>();
        }
    }

    private void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl capClickControl = obj.GetComponent<PracticeCapObjectClickControl>();
        if (capClickControl != null)
        {
            Destroy(capClickControl);
        }
    }

    /// <summary>
    /// Adds a drag component and registers CompleteDragAction as its drop callback.
    /// </summary>
    private void AddSubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectDragControl dragControl = obj.AddComponent<SubStageObjectDragControl>();
        dragControl.AASSetCallback(CompleteDragAction);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so GetComponent may still find the component
    /// for the rest of the current frame.
    /// </summary>
    private void DestroySubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectDragControl dragControl = obj.GetComponent<SubStageObjectDragControl>();
        if (dragControl)
        {
            Destroy(dragControl);
        }
    }

    /// <summary>
    /// Adds a MeshCollider when the object has none, so the enable flag always has a collider to
    /// act on. Disabling an object without one leaves a new, disabled collider on it.
    /// </summary>
    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        MeshCollider meshcollider = obj.GetComponent<MeshCollider>();
        if (meshcollider == null)
        {
            meshcollider = obj.AddComponent<MeshCollider>();
        }
        meshcollider.enabled = enabled;
    }

    /// <summary>
    /// Without a name, the control goes on the object itself. With a name, it goes on the first
    /// Highlighter child of that name, and nothing is attached if none matches. Either way,
    /// ReferenceMaterialsObj is pointed at this GameObject.
    /// </summary>
    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl objClickControl;
        if (selectObjectName == null)
        {
            objClickControl = obj.GetComponent<SubStageObjectClickControl>();
            if (objClickControl == null)
            {
                objClickControl = obj.AddComponent<SubStageObjectClickControl>();
            }

            objClickControl.ReferenceMaterialsObj = this.gameObject;
        }
        else
        {
            Highlighter[] transforms = obj.GetComponentsInChildren<Highlighter>(); // Active되어 있는 객체만 찾아옴.
            foreach (var child in transforms)
            {
                if (child.name == selectObjectName)
                {
                    objClickControl = child.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (objClickControl == null)
                    {
                        objClickControl = child.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    objClickControl.ReferenceMaterialsObj = this.gameObject;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors AddSubStageObjectClickControl, so a control added under a child name must be removed
    /// with the same name.
    /// </summary>
    private void DestroySubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl objClickControl;
        if (selectObjectName == null)
        {
            objClickControl = obj.GetComponent<SubStageObjectClickControl>();
            if (objClickControl)
            {
                Destroy(objClickControl);
            }
        }
        else
        {
            Highlighter[] transforms = obj.GetComponentsInChildren<Highlighter>();
            foreach (var child in transforms)
            {
                if (child.name == selectObjectName)
                {
                    objClickControl = child.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (objClickControl)
                    {
                        Destroy(objClickControl);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Gives click controls to both the first descendant whose name contains "Digital_Pipet_Button"
    /// and the pipette root, each pointed at this GameObject.
    /// </summary>
    private void AddPipetObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl objClickControl;
        Transform[] transforms = obj.GetComponentsInChildren<Transform>(); // Active되어 있는 객체만 찾아옴.
        foreach (var child in transforms)
        {
            if (child.name.Contains("Digital_Pipet_Button"))
            {
                objClickControl = child.gameObject.GetComponent<SubStageObjectClickControl>();
                if (objClickControl == null)
                {
                    objClickControl = child.gameObject.AddComponent<SubStageObjectClickControl>();
                }
                objClickControl.ReferenceMaterialsObj = this.gameObject;
                objClickControl = null;
                break;
            }
        }

        objClickControl = obj.GetComponent<SubStageObjectClickControl>();
        if (objClickControl == null)
        {
            objClickControl = obj.AddComponent<SubStageObjectClickControl>();
        }

        objClickControl.ReferenceMaterialsObj = this.gameObject;
    }

    /// <summary>
    /// Removes both controls that AddPipetObjectClickControl adds: the one on the digital button
    /// and the one on the root.
    /// </summary>
    private void DestroyPipetObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl objClickControl;
        Transform[] transforms = obj.GetComponentsInChildren<Transform>();
        foreach (var child in transforms)
        {
            if (child.name.Contains("Digital_Pipet_Button"))
            {
                objClickControl = child.gameObject.GetComponent<SubStageObjectClickControl>();
                if (objClickControl)
                {
                    Destroy(objClickControl);
                }
                objClickControl = null;
                break;
            }
        }

        objClickControl = obj.GetComponent<SubStageObjectClickControl>();
        if (objClickControl)
        {
            Destroy(objClickControl);
        }
    }

    /// <summary>
    /// The control lives on the lock object's parent. Its callback is set on every call, so a
    /// control that already exists also reports to CompletedPipetVolume.
    /// </summary>
    private void AddPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetVolumeControl pipetVolumeControl = obj.transform.parent.GetComponent<PipetVolumeControl>();
        if (pipetVolumeControl == null)
        {
            pipetVolumeControl = obj.transform.parent.gameObject.AddComponent<PipetVolumeControl>();
        }
        pipetVolumeControl.SetCallback(CompletedPipetVolume);
    }

    private void DestroyPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetVolumeControl pipetVolumeControl = obj.transform.parent.GetComponent<PipetVolumeControl>();
        if (pipetVolumeControl)
        {
            Destroy(pipetVolumeControl);
        }
    }

    /// <summary>
    /// Disables any PipetteWheelControl on the plunger button, and nothing in this file enables it
    /// again. It then ensures there is a plunger control that refers to this GameObject's
    /// SubStageAASStandardMaterial component.
    /// </summary>
    private void AddPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetteWheelControl pipetteWheelControl = obj.transform.GetComponent<PipetteWheelControl>();
        if (pipetteWheelControl != null)
        {
            pipetteWheelControl.enabled = false;
        }

        PipetPlungerButtonControl plungerButtonControl = obj.transform.GetComponent<PipetPlungerButtonControl>();
        if (plungerButtonControl == null)
        {
            plungerButtonControl = obj.transform.gameObject.AddComponent<PipetPlungerButtonControl>();
        }

        plungerButtonControl.SubStageAASStandardMaterial = this.gameObject.GetComponent<SubStageAASStandardMaterial>();
    }

    private void DestroyPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetPlungerButtonControl plungerButtonControl = obj.GetComponent<PipetPlungerButtonControl>();
        if (plungerButtonControl)
        {
            Destroy(plungerButtonControl);
        }
    }

    /// <summary>
    /// The checker refers to this GameObject's SubStageAASStandardMaterial component, in the same
    /// way as the plunger control.
    /// </summary>
    private void AddButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker buttonPressTimeChecker = obj.transform.GetComponent<ButtonPressTimeChecker>();
        if (buttonPressTimeChecker == null)
        {
            buttonPressTimeChecker = obj.transform.gameObject.AddComponent<ButtonPressTimeChecker>();
        }

        buttonPressTimeChecker.SubStageAASStandardMaterial = this.gameObject.GetComponent<SubStageAASStandardMaterial>(); ;
    }

    private void DestroyButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker buttonPressTimeChecker = obj.GetComponent<ButtonPressTimeChecker>();
        if (buttonPressTimeChecker)
        {
            Destroy(buttonPressTimeChecker);
        }
    }

    /// <summary>
    /// Attached when the pipette is sent to the basket. MovePipetToPipetStandCompleted and
    /// FinalizeSubstage remove it.
    /// </summary>
    private void AddPipetTipEjectorButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticePipetTipEjectorButtonControl pipetTipEjectorButtonControl = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (pipetTipEjectorButtonControl == null)
        {
            pipetTipEjectorButtonControl = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
        }
    }

    private void DestroyPipetTipEjectorButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticePipetTipEjectorButtonControl pipetTipEjectorButtonControl = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (pipetTipEjectorButtonControl)
        {
            Destroy(pipetTipEjectorButtonControl);
        }
    }

    /// <summary>
    /// On show, every label is switched on and then off again if its parent's name matches a table
    /// object. For example, once NitricAcid is placed, a label under an object named NitricAcid
    /// stays hidden. On hide, every label is switched off.
    /// </summary>
    private void ShowHideLabel(bool show)
    {
        foreach (var label in m_LabelObjectList)
        {
            if (show)
            {
                label.SetActive(show);
                foreach (var obj in m_TableObjectList)
                {
                    if (label.transform.parent.name == obj.name)
                    {
                        label.SetActive(!show);
                        break;
                    }
                }
            }
            else
            {
                label.SetActive(show);
            }
        }
    }

    /// <summary>
    /// Tweens the object for the current step along a spline whose StartAnchor is moved to the
    /// object's current position. Both pipettes use the 5000 reagent and flask splines. The
    /// destinations are the PipetPosition child of the current reagent or of the flask, and the
    /// DistilledWaterPosition child of the flask.
    /// </summary>
    private void MoveToObject()
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC:
                {
                    SplineAnchor[] tfs = m_Pipet5000ToNitricAcidSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var child in tfs)
                    {
                        if (child.name == "StartAnchor")
                        {
                            child.gameObject.transform.position = GetSelectPipette().transform.position;
                        }

                        if (child.name == "EndAnchor")
                        {
                            GameObject target = m_CurrentUseObject.transform.Find("PipetPosition").gameObject;
                            if (target)
                            {
                                child.gameObject.transform.position = target.transform.position;
                            }
                        }
                    }
                    TweenMoveTo(m_Pipet5000ToNitricAcidSpline, GetSelectPipette().transform, MoveToCompleted);

                    break;
                }

            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK:
                {
                    SplineAnchor[] tfs = m_Pipet5000ToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var child in tfs)
                    {
                        if (child.name == "StartAnchor")
                        {
                            child.gameObject.transform.position = GetSelectPipette().transform.position;
                        }

                        if (child.name == "EndAnchor")
                        {
                            GameObject target = m_FlaskObj.transform.Find("PipetPosition").gameObject;
                            if (target)
                            {
                                child.gameObject.transform.position = target.transform.position;
                            }
                        }
                    }
                    TweenMoveTo(m_Pipet5000ToFlaskSpline, GetSelectPipette().transform, MoveToCompleted);
                    break;
                }

            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
                {
                    SplineAnchor[] tfs = m_Pipet5000ToHomeSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var child in tfs)
                    {
                        if (child.name == "StartAnchor")
                        {
                            child.gameObject.transform.position = GetSelectPipette().transform.position;
                        }
                    }
                    // The homeward tween also rotates the pipette back to (65, 0, 0) over the same
                    // 1.5 s.
                    TweenRotateMoveTo(m_Pipet5000ToHomeSpline, GetSelectPipette().transform, new Vector3(65.0f, 0.0f, 0.0f), MoveToCompleted);
                    break;
                }

            case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP:
                {
                    SplineAnchor[] tfs = m_Pipet1000ToHomeSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var child in tfs)
                    {
                        if (child.name == "StartAnchor")
                        {
                            child.gameObject.transform.position = GetSelectPipette().transform.position;
                        }
                    }
                    TweenRotateMoveTo(m_Pipet1000ToHomeSpline, GetSelectPipette().transform, new Vector3(65.0f, 0.0f, 0.0f), MoveToCompleted);
                    break;
                }

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                {
                    SplineAnchor[] tfs = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var child in tfs)
                    {
                        if (child.name == "StartAnchor")
                        {
                            child.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                        }

                        if (child.name == "EndAnchor")
                        {
                            GameObject target = m_FlaskObj.transform.Find("DistilledWaterPosition").gameObject;
                            if (target)
                            {
                                child.gameObject.transform.position = target.transform.position;
                            }
                        }
                    }
                    TweenMoveTo(m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, MoveToCompleted);
                    break;
                }

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
                {
                    SplineAnchor[] tfs = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var child in tfs)
                    {
                        if (child.name == "StartAnchor")
                        {
                            child.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                        }
                        if (child.name == "EndAnchor")
                        {
                            // The return trip reuses the water-to-flask spline, ending at the
                            // origin recorded when the bottle first moved.
                            child.gameObject.transform.position = m_DistilledWaterOriginPosition;
                        }
                    }
                    TweenRotateMoveTo(m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, m_DistilledWaterOriginRotate, MoveToCompleted);
                    break;
                }
        }
    }

    // Pipet을 버릴때 TipPoint에서 Basket으로 보내준다.
    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        // Only the anchors are repositioned; any other control points of the spline keep their
        // shape.
        SplineAnchor[] tfs = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var child in tfs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = pipetObj.transform.position;
            }
            if (child.name == "EndAnchor")
            {
                GameObject pipetTipPoint = target.transform.Find("PipetReadyPosition").gameObject;
                if (pipetTipPoint)
                {
                    child.gameObject.transform.position = pipetTipPoint.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    // Home으로 이동
    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] tfs = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var child in tfs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = pipetObj.transform.position;
            }
            if (child.name == "EndAnchor")
            {
                // The end anchor is chosen by pipette name. Any other name leaves the end anchor
                // wherever it last was.
                switch (pipetObj.name)
                {
                    case "Pipette5000":
                        child.gameObject.transform.position = m_Pipet5000OriginPos;
                        break;

                    case "Pipette1000":
                        child.gameObject.transform.position = m_Pipet1000OriginPos;
                        break;
                }
            }
        }
        Tween.Spline(spline, pipetObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, null));
    }

    /// <summary>
    /// Runs the spline from 0 to 1 without facing the direction of travel, and calls the callback
    /// when the tween completes.
    /// </summary>
    private void TweenMoveTo(Spline spline, Transform source, Action<GameObject> callback)
    {
        Tween.Spline(spline, source, 0, 1, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// The spline move and the rotation run side by side. The callback follows the spline only, but
    /// both last 1.5 s.
    /// </summary>
    private void TweenRotateMoveTo(Spline spline, Transform source, Vector3 rotate, Action<GameObject> callback)
    {
        Tween.Spline(spline, source, 0, 1, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine(RotateObj(source, rotate, null));
    }

    /// <summary>
    /// Decides what follows each arrival. Reaching the reagent leads to the first stop. Reaching
    /// the flask leads to the second stop. A finished water move tilts the bottle to (-172, -90,
    /// 90) before the camera zooms. Other arrivals, such as the basket or the bottle's return,
    /// advance through CompleteAction.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                Pipet5000PlungerButtonFirstStop();
                break;

            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
                Pipet5000PlungerButtonSecondStop();
                break;

            case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP:
            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
                // pipet tip remove
                {
                    // In the second-stop states, m_CurrentUseObject is the plunger button, so its
                    // parent is the selected pipette. The first "Pipette_Tips" under it is
                    // destroyed.
                    Transform[] transforms = m_CurrentUseObject.transform.parent.GetComponentsInChildren<Transform>();
                    foreach (var transform in transforms)
                    {
                        if (transform.name == "Pipette_Tips")
                        {
                            Destroy(transform.gameObject);
                            break;
                        }
                    }
                }
                CompleteAction();
                break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                StartCoroutine(RotateObj(target.transform, new Vector3(-172.0f, -90.0f, 90.0f), RotateCompleted));
                break;

            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC:
                Pipet1000PlungerButtonFirstStop();
                break;

            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK:
                Pipet1000PlungerButtonSecondStop();
                break;

            default:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// After the bottle tilts, the camera moves to the flask's ZoomInPosition. The camera callback
    /// then advances to the fill step.
    /// </summary>
    private void RotateCompleted(GameObject target)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                GameObject objTarget = m_FlaskObj.transform.Find("ZoomInPosition").gameObject;
                MoveCamera(objTarget);
                break;
        }
    }

    /// <summary>
    /// Both eject buttons lose their control before the step advances, so a later press cannot drop
    /// another tip.
    /// </summary>
    private void MovePipetToPipetStandCompleted(GameObject target)
    {
        DestroyPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
        DestroyPipetTipEjectorButtonControl(m_Pipet1000EjectButtonObj);
        CompleteAction();
    }

    /// <summary>
    /// Adds calcTime multiplied by 0.10525 (0.421 / 4) to the level for each report. For example,
    /// from 0.3 with a press time of 1.5, the level becomes 0.457875. A later report then finds it
    /// at or above full while FILLING, clamps it to 0.421, marks it FULL, fades the turbulence and
    /// calls the completion. A level exactly at full, or a missing LiquidVolume, fires both
    /// callbacks at once.
    /// </summary>
    private void LiquidVolumeControl(GameObject obj, float calcTime, bool press, Action<GameObject> callback, Action<GameObject> obiCallback = null)
    {
        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
        if (liquidVolume == null || (liquidVolume.level == FILL_MASSFLASK_FULLLEVEL))
        {
            if (callback != null)
            {
                callback(obj);
            }
            if (obiCallback != null)
            {
                obiCallback(obj);
            }
            return;
        }

        const float INC_TIME_LEVEL = FILL_MASSFLASK_FULLLEVEL / 4.0f;

        float calcLevel = calcTime * INC_TIME_LEVEL;

        if(liquidVolume.level < FILL_MASSFLASK_FULLLEVEL)
        {
            m_DistilledWaterState = DISTILLEDWATERSTATE.FILLING;
            liquidVolume.level = liquidVolume.level + calcLevel;
            liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;

            // On release, the turbulence fades over 0.5 s and the stream is hidden, but the step
            // stays open for another press.
            if (!press)
            {
                StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, 0.5f, null));
                if (obiCallback != null)
                {
                    obiCallback(obj);
                }
            }
        }
        else if (liquidVolume.level >= FILL_MASSFLASK_FULLLEVEL && m_DistilledWaterState == DISTILLEDWATERSTATE.FILLING)
        {
            m_DistilledWaterState = DISTILLEDWATERSTATE.FULL;
            liquidVolume.level = FILL_MASSFLASK_FULLLEVEL;
            StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, 0.5f, callback));
            if (obiCallback != null)
            {
                obiCallback(obj);
            }
        }
    }

    /// <summary>
    /// Ends filling. It removes the press checker so further presses are ignored, then moves the
    /// camera back to the bottle, and MoveCameraComplete starts the return trip.
    /// </summary>
    private void LiquidVolumeComplete(GameObject target)
    {
        HighlightObj(m_CurrentUseObject, false, null);
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                DestroyButtonPressTimeChecker(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;
        }
    }

    private void ObiCompleted(GameObject obj)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                m_DistilledWaterEmitterObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Resets the dial readouts to "5000.0" and "1000.0" in the first Text whose name contains
    /// "Volume Text", and turns off the pipette root colliders.
    /// </summary>
    private void PipetVolumeInit()
    {
        if (m_Pipet5000Obj != null)
        {
            Text[] texts = m_Pipet5000Obj.GetComponentsInChildren<Text>();
            foreach (var text in texts)
            {
                MeshColliderControl(m_Pipet5000Obj, false);
                if (text.name.Contains("Volume Text"))
                {
                    text.text = "5000.0";
                    break;
                }
            }
        }

        if (m_Pipet1000Obj != null)
        {
            MeshColliderControl(m_Pipet1000Obj, false);
            Text[] texts = m_Pipet1000Obj.GetComponentsInChildren<Text>();
            foreach (var text in texts)
            {
                if (text.name.Contains("Volume Text"))
                {
                    text.text = "1000.0";
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Child 0 of the selected pipette is treated as the plunger. This returns null before any
    /// pipette has been selected.
    /// </summary>
    private GameObject GetPlungerButton()
    {
        if (GetSelectPipette() == null)
        {
            return null;
        }
        return GetSelectPipette().transform.GetChild(0).gameObject;
    }

    private GameObject GetSelectPipette()
    {
        if (m_SelectPipetObj == null)
        {
            return null;
        }
        return m_SelectPipetObj;
    }

    /// <summary>
    /// Resolves a pipette from a child, such as an eject button, by the name of the child's parent.
    /// Any other parent name gives null.
    /// </summary>
    private GameObject GetSelectPipette(GameObject obj)
    {
        if (obj == null)
        {
            return null;
        }

        switch (obj.transform.parent.gameObject.name)
        {
            case "Pipette5000":
                return m_Pipet5000Obj;
            case "Pipette1000":
                return m_Pipet1000Obj;
        }
        return null;
    }

    /// <summary>
    /// Takes the first tip in the selected box. Mounting moves that tip under the pipette, so the
    /// next call returns the following tip, if any remain.
    /// </summary>
    private GameObject GetPipetTip()
    {
        if (m_SelectPipetTipContainerObj == null)
        {
            return null;
        }

        return m_SelectPipetTipContainerObj.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// Waits 1.5 s before calling the callback.
    /// </summary>
    IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Each frame moves the rotation part of the way from where it is now toward the target, with t
    /// = elapsed / 1.5, so the motion slows as it closes. The last pass has t of at least 1, which
    /// Quaternion.Lerp clamps, so the rotation ends exactly on the target.
    /// </summary>
    IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= MAX_ROTATION_TIME)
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
    /// Same as the Transform overload, but the callback receives this object.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback)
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
    /// Moves linearly between two fixed points. On the last frame t passes 1 and Vector3.Lerp
    /// clamps it, so the button ends exactly at endPos before done runs.
    /// </summary>
    IEnumerator PlungerButtonMove(GameObject obj, bool isCallback, Vector3 startPos, Vector3 endPos, float elapse, UnityAction done)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            Vector3 riseRelCenter = startPos;
            Vector3 setRelCenter = endPos;

            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, fracComplete);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Same motion as the other overload, used for the eject buttons.
    /// </summary>
    IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            float fracComplete = elapsedTime / durationTime;
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, fracComplete);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Shrinks the object's scale from one to zero over the duration, then calls done.
    /// </summary>
    IEnumerator DeletePipetTip(GameObject obj, float elapse, UnityAction done)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;
            obj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, fracComplete);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Fades turbulence2 from 0.1 to 0 over the duration, then passes the liquid's GameObject to
    /// the callback. LiquidVolumeComplete relies on this to finish filling.
    /// </summary>
    IEnumerator LiquidVolumeTurbulenceControl(LiquidVolume liquidVolume, float elapse, Action<GameObject> callback)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;
            liquidVolume.turbulence2 = Mathf.Lerp(MIN_LIQUIDVOLUME_TURBULENCE, 0f, fracComplete);
            yield return null;
        }

        if (callback != null)
        {
            callback(liquidVolume.gameObject);
        }
    }

    IEnumerator AnimationFlaskLiquidVolume(LiquidVolume liquidVolume, float volume, float durationTime, Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;
        float orgLevel = liquidVolume.level;

        // Only the first dispense into a flask whose level is at most 0.08 gets the full rise. For
        // example, the 5000 pipette lifts an empty flask to 0.11, after which the 1000 pipette
        // adds only 0.001, up to 0.111. The callback parameter is not called here.
        if (orgLevel > 0.08f)
        {
            volume = 0.001f;
        }

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            liquidVolume.level = Mathf.Lerp(orgLevel, orgLevel + volume, elapsedTime / durationTime);
            yield return null;
        }
    }

    /// <summary>
    /// Records the starting state that FinalizeSubstage restores. Each call appends to the list and
    /// adds the listener again.
    /// </summary>
    private void AddOriginTransformList()
    {
        if (m_MessageButton)
        {	
			m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        }
        if (m_NitricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null));
        }
        if (m_NitricAcidCapObj)
        {
            // The cap's parent is recorded because the pipetting steps move caps to their bottle's
            // parent.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidCapObj, m_NitricAcidCapObj.transform.position, m_NitricAcidCapObj.transform.eulerAngles, m_NitricAcidCapObj.transform.parent.gameObject));
        }
        if (m_FlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskObj, m_FlaskObj.transform.position, m_FlaskObj.transform.eulerAngles, null));
        }
        if (m_FlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskCapObj, m_FlaskCapObj.transform.position, m_FlaskCapObj.transform.eulerAngles, m_FlaskCapObj.transform.parent.gameObject));
        }
        if (m_ZincObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ZincObj, m_ZincObj.transform.position, m_ZincObj.transform.eulerAngles, null));
        }
        if (m_ZincCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ZincCapObj, m_ZincCapObj.transform.position, m_ZincCapObj.transform.eulerAngles, m_ZincCapObj.transform.parent.gameObject));
        }
        if (m_DistilledWaterObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterObj, m_DistilledWaterObj.transform.position, m_DistilledWaterObj.transform.eulerAngles, null));
        }
        if (m_Pipet5000Obj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, null));
        }
        if (m_Pipet1000Obj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet1000Obj, m_Pipet1000Obj.transform.position, m_Pipet1000Obj.transform.eulerAngles, null));
        }
        if (m_PipetTipsGreenBlueObj)
        {
            GameObject obj = null;
            // Each tip under a holder is recorded with that holder as its parent.
            for (int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i++)
            {
                obj = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
                m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
            }
        }
        if (m_PipetTipsBlueObj)
        {
            GameObject obj = null;
            for (int i = 0; i < m_PipetTipsBlueObj.transform.childCount; i++)
            {
                obj = m_PipetTipsBlueObj.transform.GetChild(i).gameObject;
                m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
            }
        }
    }

    /// <summary>
    /// Moves the object along the spline from its current position to the target's position in 1.5
    /// s, then calls the callback.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, GameObject targetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] tfs = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var child in tfs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = obj.transform.position;
            }

            if (child.name == "EndAnchor")
            {
                child.gameObject.transform.position = targetObj.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// Finishes a table move. It removes the click control and moves the camera for the first and
    /// last bottles. It then updates the location bookkeeping and clears the selection and target
    /// fields, which unlocks click input.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        Debug.Log(" ### target.name = " + target.name);
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                DestroyObjectClickControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraSubStageCenter);
                break;

            case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
                DestroyObjectClickControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                DestroyObjectClickControl(m_CurrentUseObject);
                break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                DestroyObjectClickControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;
        }

        // An index below zero means there is no recorded slot for this name, so the clearing step
        // is skipped.
        int logicObjNameIndex = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name);
        if (logicObjNameIndex >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        // 다른 객체가 있을 수 있으므로 1:1로 mapping한다.
        logicObjNameIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        // Uses m_CurrentTargetObj and m_FirstSelectObject, so this must come before both are set
        // to null below.
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(logicObjNameIndex, m_FirstSelectObject.name);

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;

        // 설정 완료 후 반드시 이 함수를 호출하여 DoneAction을 호출해준다.
        CompleteAction();
    }
}
