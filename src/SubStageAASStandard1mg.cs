/*
 * Runs one sub-stage of the lab exercise as a state machine: placing bottles on the table, opening
 * caps, pipetting the nitric-acid and zinc solutions into a flask, and topping it up with
 * distilled water. Each step method stores the step in m_State and the object to act on,
 * highlights that object, and through CompleteHighLight attaches the interaction component the
 * step needs. Input, animation events, tweens and camera moves come back through the public
 * handlers, and their completion handlers call CompleteAction. CompleteAction defers
 * DelayedAction, which either starts the next step or ends the segment by firing the SetCallback
 * callback once. PrepareSubstage must run first because it snapshots the starting layout, and
 * FinalizeSubstage restores that layout and removes the controls this class attaches.
 */
using HighlightingSystem;
using Pixelplacement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubStageAASStandard1mg : MonoBehaviour
{
    /// <summary>
    /// World positions of both pipettes, captured in PrepareSubstage and used as end anchors when
    /// MovePipetToPipetStand sends a pipette home. m_PipetOriginRotate is the Euler rotation the
    /// pipette turns back to during that move.
    /// </summary>
    private Vector3 m_Pipet1000OriginPos, m_Pipet5000OriginPos, m_PipetOriginRotate;
    /// <summary>
    /// Distilled-water bottle position and local Euler angles, captured by
    /// MoveDistilledWaterToBlankFlask before the bottle leaves, so the return step can tween the
    /// bottle back and turn it to these angles.
    /// </summary>
    private Vector3 m_DistilledWaterOriginPosition, m_DistilledWaterOriginRotate;
    /// <summary>
    /// Steps of the sub-stage. Transitions are hard-coded in DelayedAction, MoveToCompleted and
    /// MoveCameraComplete, not taken from declaration order. A new member needs cases in those
    /// methods and in CompleteHighLight, or the flow stops at it.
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
        PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP,        //피펫 플런저 버튼 첫번째 단계로 누름 왼쪽 버튼
        MOVETO_PIPET_5000_TO_FLASK,
        PIPET_5000_PLUNGER_BUTTON_SECONDSTOP,
        MOVE_PIPET_5000_TO_WASTEBASKET,
        EJECT_PIPET_5000_TIP,

        OPEN_ZINC_CAP,

        SELECT_PIPET_1000,
        SETTING_PIPET_1000_VOLUME,
        MOUNT_PIPET_1000_TIP,
        MOVETO_PIPET_1000_TO_ZINC,
        PIPET_1000_PLUNGER_BUTTON_FIRSTSTOP,        //피펫 플런저 버튼 첫번째 단계로 누름 왼쪽 버튼
        MOVETO_PIPET_1000_TO_FLASK,
        PIPET_1000_PLUNGER_BUTTON_SECONDSTOP,
        MOVE_PIPET_1000_TO_WASTEBASKET,
        EJECT_PIPET_1000_TIP,

        MOVETO_DISTILLEDWATER_TO_FLASK,
        FILL_DISTILLEDWATER_TO_FLASK,

        MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION,

        FINALIZE_SUBSTAGE
    }

    /// <summary>
    /// Fill progress kept by LiquidVolumeControl. It is NONE until the first addition and FILLING
    /// while water is added below the full mark. It becomes FULL once the level has been clamped,
    /// and that switch is made only from FILLING.
    /// </summary>
    private enum DISTILLEDWATERSTATE
    {
        NONE,
        FILLING,
        FULL
    }

    /// <summary>
    /// Scene objects assigned in the Inspector. Each cap needs a parent when PrepareSubstage runs,
    /// because AddOriginTransformList reads the parent's GameObject to restore it later.
    /// </summary>
    public GameObject m_NitricAcidObj = null;
    public GameObject m_NitricAcidCapObj = null;
    public GameObject m_FlaskObj = null;
    public GameObject m_FlaskCapObj = null;
    public GameObject m_ZincObj = null;
    public GameObject m_ZincCapObj = null;
    public GameObject m_DistilledWaterObj = null;
    /// <summary>
    /// A pipette's first child is taken as its plunger button by GetPlungerButton. The GameObject
    /// name must be Pipette5000 or Pipette1000 for GetSelectPipette(GameObject),
    /// FlaskLiquidVolumeControl and MovePipetToPipetStand to match it.
    /// </summary>
    public GameObject m_Pipet5000Obj = null;
    /// <summary>
    /// The PipetVolumeControl is placed on this lock object's parent, not on the lock itself.
    /// </summary>
    public GameObject m_Pipet5000LockObj = null;
    /// <summary>
    /// Eject buttons must be direct children of their pipette: GetSelectPipette(GameObject) finds
    /// the pipette from the button's parent name.
    /// </summary>
    public GameObject m_Pipet5000EjectButtonObj = null;
    public GameObject m_Pipet1000Obj = null;
    public GameObject m_Pipet1000LockObj = null;
    public GameObject m_Pipet1000EjectButtonObj = null;
    /// <summary>
    /// Tip boxes. The click target is the descendant whose Highlighter GameObject is named Pipette
    /// GreenBlue Tips Box or Pipette Blue Tips Box. GetPipetTip takes the first child of the box's
    /// first child as the tip to mount.
    /// </summary>
    public GameObject m_PipetTipGreenBlueContainerObj = null;
    public GameObject m_PipetTipBlueContainerObj = null;
    /// <summary>
    /// Parents of the individual tips. Every direct child is snapshotted with its parent, so
    /// FinalizeSubstage can move a mounted tip back.
    /// </summary>
    public GameObject m_PipetTipsGreenBlueObj = null;
    public GameObject m_PipetTipsBlueObj = null;
    public GameObject m_WasteBasketObj = null;

    /// <summary>
    /// Each use rewrites the spline's child anchors named StartAnchor and EndAnchor before
    /// tweening, so any anchor placement in the scene is overwritten. The nitric-acid spline also
    /// carries the 1000 pipette to the zinc bottle, and the flask spline serves both pipettes.
    /// </summary>
    public Spline m_Pipet5000ToNitricAcidSpline = null;
    public Spline m_Pipet5000ToFlaskSpline = null;
    public Spline m_Pipet5000ToHomeSpline = null;
    public Spline m_Pipet1000ToHomeSpline = null;
    public Spline m_DistilledWaterToFlaskSpline = null;

    /// <summary>
    /// Shared by the waste-basket move and the return to the pipette stand.
    /// </summary>
    public Spline m_PipetSpline = null;

    /// <summary>
    /// Name labels shown while Left Alt is held. A label is matched to a table object by the name
    /// of the label's parent.
    /// </summary>
    public GameObject[] m_LabelObjectList = null;

    /// <summary>
    /// Cap-opening clips. Their animation events must send the Open…Complete strings handled in
    /// CompletedAni, or the cap step never finishes. If a clip is missing, AnimationControl
    /// completes the step at once.
    /// </summary>
    public Animation m_NitricAcidCappAni = null;
    public Animation m_FlaskCapAni = null;
    public Animation m_ZincCapAni = null;

    /// <summary>
    /// Shoot locations for MoveCamera. If one is null, the camera move is skipped and
    /// MoveCameraComplete is never called, so steps that wait on it stop there.
    /// </summary>
    public GameObject m_MoveCameraSubStageCenter = null;
    public GameObject m_MoveCameraDistilledWaterBottle = null;
    public GameObject m_MoveCameraGreenBluePipetTip = null;
    public GameObject m_MoveCameraBluePipetTip = null;

    /// <summary>
    /// Warning popup. AddOriginTransformList registers the close listener on the button and
    /// FinalizeSubstage removes it.
    /// </summary>
    public GameObject m_WarningMessageBoxObj = null;
    public Text m_MessageText = null;
    public Button m_MessageButton = null;

    /// <summary>
    /// Water-stream effect. PressTimeEvent turns it on for every report, and ObiCompleted turns it
    /// off.
    /// </summary>
    public GameObject m_DistilledWaterEmitterObj = null;

    /// <summary>
    /// Path that OnMovePositionClickEvent uses to carry the selected object to the chosen table
    /// slot.
    /// </summary>
    public Spline m_defaultSpline = null;

    /// <summary>
    /// Segment-end callback. DelayedAction calls it once and then sets it to null, so SetCallback
    /// must be called again before each segment.
    /// </summary>
    private UnityEngine.Events.UnityAction m_DoneAction = null;
    /// <summary>
    /// Checked by CompleteHighLight. When false, steps still highlight their object but no
    /// interaction component is attached.
    /// </summary>
    bool m_InteractionMode = true;
    /// <summary>
    /// Object the current step acts on. Handlers remove components from it, and
    /// MoveToMovePositionCompleted sets it to null after a table move.
    /// </summary>
    private GameObject m_CurrentUseObject = null;

    private STDBLABKSTATE m_State;
    /// <summary>
    /// Plunger status read and written through GetPipetStatus and SetPipetStatus. The plunger
    /// coroutines set it to FirstStop, ReleasePosition, SecondStop and back to None.
    /// </summary>
    private Pipette_Stat m_PipetState;
    /// <summary>
    /// Pipette chosen by SelectPipet5000 or SelectPipet1000. GetSelectPipette, GetPlungerButton and
    /// every later pipette step read it, so a select step must run before them.
    /// </summary>
    private GameObject m_SelectPipetObj = null;
    /// <summary>
    /// Tip box chosen by the mount step. GetPipetTip takes the tip from this box.
    /// </summary>
    private GameObject m_SelectPipetTipContainerObj = null;

    private DISTILLEDWATERSTATE m_DistilledWaterState;
    /// <summary>
    /// Changed only when SetPipetEjectorStatus can map the button to a known pipette.
    /// </summary>
    private Pipette_Ejector_Stat m_PipetEjectorState;
    /// <summary>
    /// Objects placed on the table through OnMovePositionClickEvent. ShowHideLabel keeps their
    /// labels hidden.
    /// </summary>
    private List<GameObject> m_TableObjectList = new List<GameObject>();

    /// <summary>
    /// Snapshots that FinalizeSubstage restores in list order. PrepareSubstage appends to the list
    /// without clearing it, so after repeated runs the newest snapshot of an object is applied
    /// last.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Object picked for a table move. Clicking it again cancels the pick, and
    /// OnMovePositionClickEvent does nothing unless it is set.
    /// </summary>
    private GameObject m_FirstSelectObject = null;
    private GameObject m_LastSelectObject = null;
    /// <summary>
    /// Table slot chosen in OnMovePositionClickEvent. It stays non-null while the move tween runs,
    /// which blocks further clicks and slot choices.
    /// </summary>
    private GameObject m_CurrentTargetObj = null;

    /// <summary>
    /// Volume the current setting step expects, 5000 or 1000, compared in CompletedPipetVolume. It
    /// is -1 until the first setting step.
    /// </summary>
    private int m_PipetVolumeValue = -1;
    /// <summary>
    /// Last press time reported to PressTimeEvent.
    /// </summary>
    private float m_CalcPressTime = 0f;

    /// <summary>
    /// Seconds for plunger moves: the release after the first stop takes 1.5, the other plunger
    /// moves take 0.5.
    /// </summary>
    private float m_DefaultTransitionTime = 1.5f;
    private float m_PipetVolumeButtonPressTime = 0.5f;

    /// <summary>
    /// Seconds for the flask level to rise after a dispense.
    /// </summary>
    private const float m_FlaskLiquidVolumeTime = 0.5f;
    /// <summary>
    /// Start and end lifespans passed to LiquidFlow.Init on each fill report.
    /// </summary>
    private const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
    private const float m_DistilledWaterObiEndLifeSpan = 0.15f;
    /// <summary>
    /// Seconds for each press and each release of an eject button.
    /// </summary>
    private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;

    private const float MAX_HIGHLIGHT_TIME = 1.5f;
    private const float MAX_TRANSITION_TIME = 1.5f;
    private const float MAX_ROTATION_TIME = 1.5f;
    private const float OK_LIQUIDVOLUME_TIME = 4.0f;
    /// <summary>
    /// Level LiquidVolumeControl treats as a full flask. At 0.10525 per unit of press time, 4 units
    /// reach it exactly on paper (4 × 0.10525 = 0.421).
    /// </summary>
    private const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
    /// <summary>
    /// MIN is the turbulence set while water is added; LiquidVolumeTurbulenceControl fades it from
    /// this value to zero.
    /// </summary>
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;
    /// <summary>
    /// Seconds for every spline tween in this class.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// The same (65, 0, 0) home rotation is also written literally in MoveToObject's return-home
    /// cases, so both places must change together.
    /// </summary>
    public SubStageAASStandard1mg()
    {
        m_PipetOriginRotate = new Vector3(65, 0, 0);
    }

    /// <summary>
    /// Polls Left Alt every frame, but only while the storyteller outline is Standard1mg. Key down
    /// shows the labels and key up hides them.
    /// </summary>
    private void Update()
    {
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "Standard1mg")
        {
            if (Input.GetKeyDown(KeyCode.LeftAlt))
            {
                ShowHideLabel(true);
            }

            if (Input.GetKeyUp(KeyCode.LeftAlt))
            {
                ShowHideLabel(false);
            }
        }
    }

    /// <summary>
    /// 현재 서브 스테이지 실행 전 기본 환경 세팅에 필요한 부분이 있는 경우 호출.<br/>
    /// 
    /// </summary>
    public void PrepareSubstage()
    {
        // Resets the step and device states. Must run before anything moves, because
        // AddOriginTransformList snapshots the layout as it is at this moment.
        m_State = STDBLABKSTATE.PREPARE_SUBSTAGE;
        m_PipetState = Pipette_Stat.None;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        // Home positions for MovePipetToPipetStand. FinalizeSubstage sets them to zero, so a
        // pipette sent home before the next PrepareSubstage would tween to the world origin.
        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
        m_Pipet1000OriginPos = m_Pipet1000Obj.transform.position;

        // Also registers the popup close listener. Calling PrepareSubstage twice without
        // FinalizeSubstage in between adds a second listener and a second set of snapshots.
        AddOriginTransformList();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;
        m_TableObjectList.Clear();
    }

    /// <summary>
    /// 현재 서브 스테이지가 종료 되었음을 알림.<br/>
    /// >>>>>>>>>>> 다음 서브 스테이지에서 사용과 관련된 모든 컴포넌트를 제거.
    /// </summary>
    public void FinalizeSubstage()
    {
        // Releases the camera lock, then stops listeners, coroutines, tweens and highlights before
        // any transform is restored.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // A DelayedAction already queued by Invoke is not cancelled by StopAllCoroutines. It will
        // find FINALIZE_SUBSTAGE, which it has no case for, and do nothing.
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

        StopAllCoroutines();
        Tween.FinishAll();
        HighlighterInteraction.TriggerAllOff();

        if (m_WarningMessageBoxObj != null)
        {
            m_WarningMessageBoxObj.SetActive(false);
        }

        if (m_FlaskObj != null)
        {
            // Empties the flask and stills its surface, so the next run's dispense and fill start
            // from level 0.
            LiquidVolumeFX.LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            liquidVolume.level = 0f;
            liquidVolume.turbulence2 = 0f;
        }

        // Restores world position and Euler angles, then the recorded parent. Assigning
        // Transform.parent keeps the world pose, so detached caps and mounted tips go back under
        // their holders in place.
        foreach (var item in m_OriginTransformList)
        {
            item.Object.transform.position = item.Position;
            item.Object.transform.eulerAngles = item.EulerAngle;
            if (item.ParentObject != null)
            {
                item.Object.transform.parent = item.ParentObject.transform;
            }
        }

        // Puts both pipette volume displays back to their default readings.
        PipetVolumeInit();

        // Hides the table-slot markers and resets the slot bookkeeping of the location controller.
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_TableObjectList.Clear();

        // Removes the interaction components from every object a step may have used. Each helper
        // returns early on a null object and skips a missing component, so steps that never ran
        // need no special case.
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
        // The plunger control sits on the pipette's first child, the same object GetPlungerButton
        // returns.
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
    /// 질산용액 스테이지 이동의 초기화 환경 구성<br/>
    /// 
    /// </summary>
    public void MoveNitricacidToTable()
    {
        // Starts the table segment. DelayedAction chains nitric acid, zinc, flask and distilled
        // water, and the segment ends once the water bottle is placed.
        m_State = STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE;
        m_CurrentUseObject = m_NitricAcidObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 아연용액 스테이지 이동의 초기화 환경 구성
    /// </summary>
    public void MoveZincToTable()
    {
        // Reached from DelayedAction after the nitric acid is placed, and leads on to the flask.
        m_State = STDBLABKSTATE.MOVETO_ZINC_TO_TABLE;
        m_CurrentUseObject = m_ZincObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 플라스크 스테이지 이동의 초기화 환경 구성<br/>
    /// 
    /// </summary>
    public void MoveFlaskToTable()
    {
        // Leads on to the distilled-water placement.
        m_State = STDBLABKSTATE.MOVETO_FLASK_TO_TABLE;
        m_CurrentUseObject = m_FlaskObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 증류수 스테이지 이동의 초기화 환경 구성<br/>
    /// 
    /// </summary>
    public void MoveDistilledWaterToTable()
    {
        // Last table move. Its completion falls into DelayedAction's segment-end group.
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE;
        m_CurrentUseObject = m_DistilledWaterObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 질산용액 뚜껑 열기
    /// </summary>
    public void OpenNitricacidCap()
    {
        // Cap segment: the nitric-acid cap's animation event advances to OpenFlaskCap, and the
        // flask cap's event ends the segment.
        m_State = STDBLABKSTATE.OPEN_NITRICACID_CAP;
        m_CurrentUseObject = m_NitricAcidCapObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void OpenFlaskCap()
    {
        // Reached from DelayedAction after the nitric-acid cap opens, or called directly. The
        // flask-cap animation event ends the segment.
        m_State = STDBLABKSTATE.OPEN_FLASK_CAP;

        m_CurrentUseObject = m_FlaskCapObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void SelectPipet5000()
    {
        // Stores the pipette for every later pipette step. The segment ends when the camera
        // reaches the tip box. Unlike SelectPipet1000, it leaves m_PipetState unchanged.
        m_State = STDBLABKSTATE.SELECT_PIPET_5000;
        m_SelectPipetObj = m_CurrentUseObject = m_Pipet5000Obj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void SettingPipetVolume5000()
    {
        // Finishes in CompletedPipetVolume. A matching value advances to MountPipet5000Tip.
        m_State = STDBLABKSTATE.SETTING_PIPET_5000_VOLUME;
        m_CurrentUseObject = m_Pipet5000LockObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 피펫 영상에서 팁을 연결 하도록 안내
    /// </summary>
    public void MountPipet5000Tip()
    {
        // Sets which box GetPipetTip takes the tip from. The segment ends once the tip is attached
        // and the camera has moved.
        m_State = STDBLABKSTATE.MOUNT_PIPET_5000_TIP;
        m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipGreenBlueContainerObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }


    /// <summary>
    /// 그린블루 피펫을 질산용액 위치로 이동 
    /// </summary>
    public void MovePipet5000ToNitricacid()
    {
        // Gives the cap the bottle's parent, keeping its world pose. The cap then leaves the
        // bottle's hierarchy, so HighlightObj's child search on the bottle no longer includes the
        // cap's Highlighter.
        m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID;
        m_CurrentUseObject = m_NitricAcidObj;

        m_NitricAcidCapObj.transform.parent = m_NitricAcidObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 그린블루 피펫 플런저버튼 첫번째 누른 상태로
    /// </summary>
    private void Pipet5000PlungerButtonFirstStop()
    {
        // Reached from MoveToCompleted when the pipette arrives at the bottle. When
        // SetFirstReleasePositionSetPipette completes, DelayedAction moves on to
        // MovePipet5000ToFlask.
        m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP;
        m_CurrentUseObject = GetPlungerButton();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 그린블루 피펫을 플라스크 위치로 이동
    /// </summary>
    public void MovePipet5000ToFlask()
    {
        // Detaches the flask cap in the same way as the bottle cap. MovePipet1000ToFlask does not
        // repeat this.
        m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK;
        m_CurrentUseObject = m_FlaskObj;

        m_FlaskCapObj.transform.parent = m_FlaskObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 그린블루 피펫으로 질산용액 플라스크에 주입
    /// </summary>
    private void Pipet5000PlungerButtonSecondStop()
    {
        // Reached when the pipette arrives at the flask. SetSecondStopSelectedPipette raises the
        // flask level, and SetSecondReleasePositionSetPipette ends the segment.
        m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP;
        m_CurrentUseObject = GetPlungerButton();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 그린블루 피펫을 폐기통 위치로 이동
    /// </summary>
    public void MovePipet5000ToWasteBasket()
    {
        // Clicking the basket starts the tween and attaches the eject-button control. The segment
        // ends when the tween completes.
        m_State = STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET;

        m_CurrentUseObject = m_WasteBasketObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 피펫 팁 방출 버튼으로 버튼 Tips 버리기
    /// </summary>
    public void EjectPipet5000Tip()
    {
        // OnClickEvent has no case for this state. The eject press and release handlers drive it,
        // and the release sends the pipette home, which ends the segment.
        m_State = STDBLABKSTATE.EJECT_PIPET_5000_TIP;

        m_CurrentUseObject = m_Pipet5000EjectButtonObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 아연용액병 뚜껑 열기
    /// </summary>
    public void OpenZincCap()
    {
        // The zinc cap's animation event advances straight to SelectPipet1000, so this segment
        // continues through selecting the pipette.
        m_State = STDBLABKSTATE.OPEN_ZINC_CAP;

        m_CurrentUseObject = m_ZincCapObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫으로 피펫 설정 
    /// </summary>
    public void SelectPipet1000()
    {
        m_State = STDBLABKSTATE.SELECT_PIPET_1000;
        m_SelectPipetObj = m_CurrentUseObject = m_Pipet1000Obj;
        // Clears the plunger status before the second pipette is used.
        m_PipetState = Pipette_Stat.None;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫의 설정 
    /// </summary>
    public void SettingPipetVolume1000()
    {
        // Same flow as the 5000 setting, but CompleteHighLight sets the expected value to 1000.
        m_State = STDBLABKSTATE.SETTING_PIPET_1000_VOLUME;
        m_CurrentUseObject = m_Pipet1000LockObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫에 팁을 부착 
    /// </summary>
    public void MountPipet1000Tip()
    {
        m_State = STDBLABKSTATE.MOUNT_PIPET_1000_TIP;
        // For the blue box, the mount animation must send Pipette1000TipMounted, or CompletedAni
        // does not attach the tip.
        m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipBlueContainerObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫을 아연용액 이동
    /// </summary>
    public void MovePipet1000ToZinc()
    {
        // The zinc cap leaves the bottle's hierarchy as in the nitric-acid step. MoveToObject
        // reuses the nitric-acid spline with its end at the zinc bottle's PipetPosition.
        m_State = STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC;
        m_CurrentUseObject = m_ZincObj;

        m_ZincCapObj.transform.parent = m_ZincObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫 플런저버튼 첫번째 누를 상태로
    /// </summary>
    private void Pipet1000PlungerButtonFirstStop()
    {
        m_State = STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_FIRSTSTOP;
        m_CurrentUseObject = GetPlungerButton();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫을 플라스크로 이동
    /// </summary>
    public void MovePipet1000ToFlask()
    {
        // The flask cap keeps the parent set by MovePipet5000ToFlask.
        m_State = STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK;
        m_CurrentUseObject = m_FlaskObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫으로 아연용액 주입
    /// </summary>
    private void Pipet1000PlungerButtonSecondStop()
    {
        m_State = STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP;
        m_CurrentUseObject = GetPlungerButton();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 블루 피펫을 폐기통 위치로 이동
    /// </summary>
    public void MovePipet1000ToWasteBasket()
    {
        m_State = STDBLABKSTATE.MOVE_PIPET_1000_TO_WASTEBASKET;

        m_CurrentUseObject = m_WasteBasketObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 피펫 팁 방출 버튼으로 버튼 Tips 버리기
    /// </summary>
    public void EjectPipet1000Tip()
    {
        m_State = STDBLABKSTATE.EJECT_PIPET_1000_TIP;

        m_CurrentUseObject = m_Pipet1000EjectButtonObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// 증류수를 블랭크 플라스크 이동
    /// </summary>
    public void MoveDistilledWaterToBlankFlask()
    {
        // Takes the bottle's pose before it moves, for the later return. Calling this again after
        // the bottle has moved would store the moved pose instead.
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;

        m_DistilledWaterOriginPosition = m_CurrentUseObject.transform.position;
        m_DistilledWaterOriginRotate = m_CurrentUseObject.transform.localEulerAngles;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void FillDistilledWaterToBlankFlask()
    {
        // Reached once the camera has zoomed onto the flask. The fill is then driven by
        // PressTimeEvent.
        m_State = STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveDistIlledWaterOriginPosition()
    {
        // Starts the return tween without waiting for a click. Its completion ends the segment
        // through DelayedAction.
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION;

        m_CurrentUseObject = m_DistilledWaterObj;

        MoveToObject();
    }

    /// <summary>
    /// 대상 오브젝트의 하이라이팅 처리
    /// </summary>
    /// <param name="obj">하이라이팅 처리 대상 게임 오브젝트</param>
    /// <param name="enable">하이라이팅 처리의 활성화 유무 설정</param>
    /// <param name="callback">하이라이팅 처리 후 호출할 콜백 메서드 설정</param>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        // 대상 오브젝트에서 Highlighter를 찾는다.
        Highlighter[] Highlighters = obj.GetComponentsInChildren<Highlighter>();

        // Both flags follow enable: true turns on the highlight and its tween, false turns both
        // off.
        foreach (Highlighter Highlighter in Highlighters)
        {
            Highlighter.enabled = (enable == true) ? true : false;
            Highlighter.tween = (enable == true) ? true : false;
        }

        // The callback runs synchronously, so CompleteHighLight attaches the step's controls
        // before the step method returns.
        if (callback != null)
        {
            callback.Invoke(obj);
        }
    }

    /// <summary>
    /// 클릭시 대상 오브젝트의 하이라이팅 처리
    /// </summary>
    /// <param name="obj">하이라이팅 처리 대상 게임 오브젝트</param>
    /// <param name="enable">하이라이팅 처리의 활성화 유무 설정</param>
    /// <param name="callback">하이라이팅 처리 후 호출할 콜백 메서드 설정</param>
    private void HighlightClickObj(GameObject obj, bool enable, Action<GameObject> callback = null)
    {
        // 대상 오브젝트에서 Highlighter를 찾는다.
        Highlighter[] Highlighters = obj.GetComponentsInChildren<Highlighter>();

        // Selection look. Enabling gives a steady highlight, constant and not tweened. Disabling
        // turns it off and resets tween and constant to their idle values. No callback is run.
        foreach (Highlighter Highlighter in Highlighters)
        {
            Highlighter.enabled = enable;
            Highlighter.tween = !enable;
            Highlighter.constant = enable;
        }
    }

    /// <summary>
    /// 하이라이팅 종료<br/>
    /// >>>>>>>> 하이라이팅된 오브젝트에 대한 조작 개체 생성
    /// </summary>
    /// <param name="obj"> 하이라이트된 게임 오브젝트에 대한 참조</param>
    private void CompleteHighLight(GameObject obj)
    {
        // When interaction is off, the step keeps its highlight but gets no control.
        if (m_InteractionMode == true)
        {
            // Table moves get a ToolObjectClickControl and other click steps a
            // SubStageObjectClickControl. Clickable objects also get an enabled MeshCollider,
            // created if absent.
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
                    // Turns on the plunger's collider with the pipette's. OnClickEvent turns it
                    // off again once the pipette is picked.
                    MeshColliderControl(GetPlungerButton(), true);
                    break;
                case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
                    // The expected value is set before the control exists, so CompletedPipetVolume
                    // always has something to compare against.
                    m_PipetVolumeValue = 5000;
                    AddPipetVolumeControl(m_CurrentUseObject);
                    break;
                case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                    // Stores the same box again; MountPipet5000Tip already chose it.
                    m_SelectPipetTipContainerObj = m_CurrentUseObject;
                    // Only the descendant whose Highlighter GameObject has this name gets the
                    // click control.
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
                    m_PipetVolumeValue = 1000;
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
                    // Filling uses a press-time checker instead of a click control, and it reports
                    // through PressTimeEvent.
                    AddButtonPressTimeChecker(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
            }
        }
    }

    /// <summary>
    /// 이동 허용 범위에 대해 질산용액, 플라스크, 증류수 오브젝트에 대한 콜백 수행
    /// </summary>
    /// <param name="dragObj">Practice Object Drag Control 스크립트가 적용된 게임 오브젝트</param>
    public void CompleteDragAction(GameObject obj, GameObject dragObj)
    {
        // A drop on anything whose name lacks AAS_Table_Dummy shows the warning and returns. The
        // drag control and the state stay as they were, so the user can try again.
        if (obj.name.Contains("AAS_Table_Dummy") == false)
        {
            m_WarningMessageBoxObj.SetActive(true);

            if(m_MessageText)
            {
                m_MessageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
            }

            return;
        }

        HighlightObj(dragObj, false, null);

        // Zinc and flask drops advance at once. A nitric-acid drop starts a camera move and also
        // advances. A distilled-water drop only moves the camera and returns, and
        // MoveCameraComplete has no case for that state, so this path does not reach
        // DelayedAction.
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
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                return;
        }

        CompleteAction();
    }

    /// <summary>
    /// 클릭시 타겟 정보 처리
    /// </summary>
    /// <param name="obj"> 클릭 처리 대상 게임 오브젝트</param>
    public void OnClickEvent(GameObject obj)
    {
        // Clicks are ignored while a table move is in progress.
        if (m_CurrentTargetObj != null)
        {
            return;
        }

        // Each table case accepts only its named object. The first click selects it and shows the
        // slot markers, and a second click on the same object cancels. Other objects are ignored.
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
                            return;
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
                            HighlightClickObj(m_FirstSelectObject, false, null);
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true, null);
                    }
                }
                break;
            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                if (obj.name == "AAS_Flask_100ml_1mg")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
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
                            return;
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
            // Action steps switch the highlight off and start the animation or tween whose
            // completion advances the step. They then remove the click control, so a second click
            // cannot start the action again.
            case STDBLABKSTATE.OPEN_NITRICACID_CAP:
                HighlightObj(m_CurrentUseObject, false, null);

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

                // The clip plays on the selected pipette. Its Pipette5000MoveToTipBox event makes
                // CompletedAni move the camera, and the camera's arrival ends the segment.
                AnimationControl(GetSelectPipette().GetComponent<Animation>(), "Pipette5000_MoveToTipBox");

                DestroyPipetObjectClickControl(m_CurrentUseObject);
                // The plunger collider stays off until a plunger step turns it back on.
                MeshColliderControl(GetPlungerButton(), false);
                break;
            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                HighlightObj(m_CurrentUseObject, false, null);

                AnimationControl(GetSelectPipette().GetComponent<Animation>(), "Pipette5000TipMount");

                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;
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

                // The clicked basket is the target and must have a PipetReadyPosition child. The
                // ejector control is attached at once, while the pipette is still moving.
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

    public void OnMovePositionClickEvent(GameObject target)
    {
        // Needs a selected object and no table move already in progress.
        if (m_FirstSelectObject == null || m_CurrentTargetObj != null)
        {
            return;
        }

        // Set before the tween starts, so clicks and slot choices are ignored until
        // MoveToMovePositionCompleted clears it.
        m_CurrentTargetObj = target;

        // Known lab objects are recorded as placed for label hiding. The list also accepts flask
        // names other than AAS_Flask_100ml_1mg.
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
        }
        // The tween's completion goes to MoveToMovePositionCompleted. The markers and the
        // selection highlight are cleared right away, without waiting for it.
        MoveObjectToTarget(m_FirstSelectObject, target, m_defaultSpline, MoveToMovePositionCompleted);

        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        HighlightClickObj(m_FirstSelectObject, false, null);
    }

    /// <summary>
    /// 애니메이션 제어 이벤트 처리, Practice Animation Event Listener 클래스에 의해 호출.
    /// </summary>
    /// <param name="eventString">애니메이션에서 지정한 이벤트 이름</param>
    public void CompletedAni(string eventString)
    {
        // Event strings must match the animation events exactly. An unknown string is ignored, and
        // the step keeps waiting.
        switch (eventString)
        {
            case "Pipette5000MoveToTipBox":
                MoveCamera(m_MoveCameraGreenBluePipetTip);
                break;
            case "Pipette5000TipMount":
            case "Pipette1000TipMounted":
                {
                    // Moves the first tip of the chosen box under the selected pipette, at local
                    // offset (0, 0, 0.167). If the tip or the pipette is missing, only the camera
                    // move happens.
                    GameObject TipObj = GetPipetTip();
                    if (TipObj)
                    {
                        GameObject SelectPipetObj = GetSelectPipette();
                        if (SelectPipetObj)
                        {
                            TipObj.transform.parent = GetSelectPipette().transform;
                            TipObj.transform.localPosition = new Vector3(0, 0, 0.167f);
                        }
                    }
                }
                // MoveCameraComplete handles this camera move's arrival for the mount states, and
                // that ends the tip-mount segment.
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;
            case "Pipette1000MoveToTipBox":
                MoveCamera(m_MoveCameraBluePipetTip);
                break;
            // The 01mg and 05mg flask-cap events are accepted too. Every cap event advances
            // through CompleteAction.
            case "OpenNitrcAcidCapComplete":
            case "OpenFlask01mgCapComplete":
            case "OpenFlask05mgCapComplete":
            case "OpenFlask1mgCapComplete":
            case "OpenZincCapComplete":
                CompleteAction();
                break;
        }
    }

    public void CompletedPipetVolume(int value)
    {
        // Example: in the 5000 step, a reported 4000 shows the 5 ml warning and re-highlights the
        // lock, and the control stays attached for another try. If the expected value is neither
        // 5000 nor 1000, the box opens with the text it already had.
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
                    case 1000:
                        m_MessageText.text = "설정한 값이 1ml(1000μl)가 아닙니다. 다시 설정해 주세요.";
                        break;
                }
            }

            HighlightObj(m_CurrentUseObject, true, null);

            return;
        }
        else
        {
            // On a match, the volume control is removed in the two setting states, and the step
            // advances to mounting a tip.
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
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Must be set before each segment, because DelayedAction clears it after one call.
    /// </summary>
    public void SetCallback(UnityEngine.Events.UnityAction doneAction)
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
    /// 피펫으로 질산용액을 흡입할때 상태에 대한 설정처리
    /// </summary>
    /// <param name="obj"></param>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        // The plunger is the pipette's first child. It moves 0.021 along local z over 0.5 s, so
        // for example from z 0.100 it ends at 0.121.
        GameObject SelectPipetObj = GetSelectPipette().transform.GetChild(0).gameObject;
        Vector3 SelectPipetRiseRelCenter = SelectPipetObj.transform.localPosition;
        Vector3 SelectPipetSetRelCenter = new Vector3(SelectPipetObj.transform.localPosition.x, SelectPipetObj.transform.localPosition.y, SelectPipetObj.transform.localPosition.z + 0.021f);

        StartCoroutine(PlungerButtonMove(SelectPipetObj, true, SelectPipetRiseRelCenter, SelectPipetSetRelCenter, m_PipetVolumeButtonPressTime, () =>
        {
            // Only records the status; the step advances when SetFirstReleasePositionSetPipette
            // completes.
            SetPipetStatus(Pipette_Stat.FirstStop);
        }));
    }

    /// <summary>
    /// 질산용액을 잔류 액을 포함한 용적 플라스크에 주입할때 상태 설정 처리
    /// </summary>
    /// <param name="obj"></param>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        GameObject SelectPipetPlungerButtonObj = GetPlungerButton();
        Vector3 PlungerButtonRiseRelCenter = SelectPipetPlungerButtonObj.transform.localPosition;
        // Moves 0.025 down, deeper than the first stop's 0.021.
        Vector3 PlungerButtonSetRelCenter = new Vector3(SelectPipetPlungerButtonObj.transform.localPosition.x, SelectPipetPlungerButtonObj.transform.localPosition.y, SelectPipetPlungerButtonObj.transform.localPosition.z + 0.025f);

        StartCoroutine(PlungerButtonMove(SelectPipetPlungerButtonObj, true, PlungerButtonRiseRelCenter, PlungerButtonSetRelCenter, m_PipetVolumeButtonPressTime, () =>
        {
            SetPipetStatus(Pipette_Stat.SecondStop);
            // Invoke with a zero delay runs FlaskLiquidVolumeControl after this callback returns.
            // The string must match the method name, or the flask level never rises.
            Invoke("FlaskLiquidVolumeControl", 0f);
        }));
    }

    /// <summary>
    /// 피펫으로 질산용액을 흡입 후 초기 위치 동작
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        GameObject SelectPipetPlungerButtonObj = GetPlungerButton();
        Vector3 PlungerButtonRiseRelCenter = SelectPipetPlungerButtonObj.transform.localPosition;
        // Moves back up 0.021 from wherever the plunger is now. It returns to rest only if
        // SetFirstStopSelectedPipette pressed it first.
        Vector3 PlungerButtonSetRelCenter = new Vector3(SelectPipetPlungerButtonObj.transform.localPosition.x, SelectPipetPlungerButtonObj.transform.localPosition.y, SelectPipetPlungerButtonObj.transform.localPosition.z - 0.021f);

        HighlightObj(obj, false, null);

        // m_CurrentUseObject is the plunger the FIRSTSTOP step highlighted, so its control is
        // removed before the release.
        DestroyPipetPlungerButtonControl(m_CurrentUseObject);
        // Uses the slower 1.5 s duration. When it completes, DelayedAction moves the pipette on to
        // the flask.
        StartCoroutine(PlungerButtonMove(SelectPipetPlungerButtonObj, true, PlungerButtonRiseRelCenter, PlungerButtonSetRelCenter, m_DefaultTransitionTime, () =>
        {
            SetPipetStatus(Pipette_Stat.ReleasePosition);
            CompleteAction();
        }));
    }

    /// <summary>
    /// 아연용액을 흡입 후 초기위치 동작
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        GameObject SelectPipetPlungerButtonObj = GetPlungerButton();
        Vector3 PlungerButtonRiseRelCenter = SelectPipetPlungerButtonObj.transform.localPosition;
        // Undoes the 0.025 second stop. Completion sets the status to None and ends the segment.
        Vector3 PlungerButtonSetRelCenter = new Vector3(SelectPipetPlungerButtonObj.transform.localPosition.x, SelectPipetPlungerButtonObj.transform.localPosition.y, SelectPipetPlungerButtonObj.transform.localPosition.z - 0.025f);

        HighlightObj(obj, false, null);

        DestroyPipetPlungerButtonControl(m_CurrentUseObject);
        StartCoroutine(PlungerButtonMove(SelectPipetPlungerButtonObj, true, PlungerButtonRiseRelCenter, PlungerButtonSetRelCenter, m_PipetVolumeButtonPressTime, () =>
        {
            SetPipetStatus(Pipette_Stat.None);
            CompleteAction();
        }));
    }

    public void PressTimeEvent(GameObject target, float pressTime, bool press)
    {
        // Only the fill step reacts. The stream is turned on for every report, including a
        // release, and LiquidVolumeControl's obi callback turns it off on release or once the
        // flask is full.
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                m_CalcPressTime = pressTime;

                {
                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow LiquidFlowObj = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    // Re-initialises the flow on each report with the 0.3 s and 0.15 s lifespans.
                    LiquidFlowObj.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, 4);
                    LiquidFlowObj.Show();
                }
                // LiquidVolumeComplete runs once the level has been clamped at full, and
                // ObiCompleted stops the stream.
                LiquidVolumeControl(m_FlaskObj, m_CalcPressTime, press, LiquidVolumeComplete, ObiCompleted);
                break;
        }
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }

    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        // Maps the button to its pipette by the button's parent name. An unknown parent makes the
        // call return without changing the ejector state.
        GameObject SelectPipetObj = GetSelectPipette(EjectorBtnObj);
        if (SelectPipetObj == null)
        {
            return;
        }

        m_PipetEjectorState = state;

        switch (m_PipetEjectorState)
        {
            // Press makes the tip's Rigidbody dynamic, so physics lets the tip fall from the
            // pipette.
            case Pipette_Ejector_Stat.Press:
                {
                    Transform SelectTipTransform = SelectPipetObj.transform.Find("Pipette_Tips");
                    Rigidbody SelectTipRigidbody = SelectTipTransform.gameObject.GetComponent<Rigidbody>();
                    if (SelectTipRigidbody)
                    {
                        SelectTipRigidbody.isKinematic = false;
                    }
                }
                break;
            // Release hands the tip to the waste basket, makes its body kinematic again and sends
            // the pipette home. The home tween's completion removes the ejector controls and ends
            // the segment.
            case Pipette_Ejector_Stat.None:
                {
                    Transform SelectTipTransform = SelectPipetObj.transform.Find("Pipette_Tips");
                    SelectTipTransform.parent = m_WasteBasketObj.transform;

                    Rigidbody SelectTipRigidbody = SelectTipTransform.gameObject.GetComponent<Rigidbody>();
                    if (SelectTipRigidbody)
                    {
                        SelectTipRigidbody.isKinematic = true;
                    }

                    MovePipetToPipetStand(SelectPipetObj, m_PipetSpline, MovePipetToPipetStandCompleted);
                    HighlightClickObj(EjectorBtnObj, false, null);
                    // Clears the plunger status once the tip is gone.
                    m_PipetState = Pipette_Stat.None;
                }
                break;
        }
    }

    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        GameObject SelectPipetObj = GetSelectPipette(obj);

        if (SelectPipetObj == null)
        {
            return;
        }

        GameObject SelectPipetPlungerButtonObj = SelectPipetObj.transform.GetChild(0).gameObject;

        Vector3 SelectPipetRiseLocalPosition = obj.transform.localPosition;
        // The button moves 0.01 along local z over 0.5 s before the Press state is applied.
        Vector3 SelectPipetSetLocalPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);

        StartCoroutine(PlungerButtonMove(obj, SelectPipetRiseLocalPosition, SelectPipetSetLocalPosition, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));
    }

    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        Vector3 SelectPipetRiseLocalPosition = obj.transform.localPosition;
        // Moves the button back 0.01 from its current position, then applies None, which disposes
        // of the tip.
        Vector3 SelectPipetSetLocalPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);

        StartCoroutine(PlungerButtonMove(obj, SelectPipetRiseLocalPosition, SelectPipetSetLocalPosition, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));
    }

    private void MoveCamera(GameObject obj)
    {
        // Returning on null also means MoveCameraComplete never runs, so a step waiting on the
        // camera does not advance.
        if (obj == null)
        {
            return;
        }

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        // 카메라는 해당 위치를 향하도록 설정한다.
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        // 카메라를 해당 위치로 이동시킨다. 이동 완료후 시점에 MoveCameraComplete 메서드가 호출되도록 설정한다.
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    private void MoveCameraComplete()
    {
        // Camera arrival finishes the select and tip-mount segments and the bottle-to-flask step.
        // After the fill, it starts the bottle's return. Other states, such as the table moves, do
        // nothing here.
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

    private void AnimationControl(Animation ani, string name = null)
    {
        // Without an Animation the step completes at once. Otherwise the default or named clip
        // plays, and its animation event advances the step.
        if (ani == null)
        {
            CompleteAction();
        }
        else
        {
            if (name == null)
            {
                ani.Play();
            }
            else
            {
                ani.Play(name);
            }
        }
    }

    private void FlaskLiquidVolumeControl()
    {
        LiquidVolumeFX.LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        float value = 0f;
        // Increment per dispense, chosen by pipette name: 0.11 for Pipette5000, 0.1 for
        // Pipette1000, 0.09 for Pipette100. Any other name adds 0.
        switch (GetSelectPipette().name)
        {
            case "Pipette5000":
                {
                    value = 0.11f;
                }
                break;
            case "Pipette1000":
                {
                    value = 0.1f;
                }
                break;
            case "Pipette100":
                {
                    value = 0.09f;
                }
                break;
        }
        // AnimationFlaskLiquidVolume can shrink the increment. Example: the first 5000 dispense
        // lifts 0 to 0.11; the later 1000 dispense finds 0.11 above 0.08 and adds only 0.001,
        // ending at 0.111.
        StartCoroutine(AnimationFlaskLiquidVolume(liquidVolume, value, m_FlaskLiquidVolumeTime, null));
    }

    private void CompleteAction()
    {
        // Invoke with zero delay defers DelayedAction until the current handler has returned. That
        // handler may be an animation event, a coroutine or a tween callback. The string must
        // match the method name.
        Invoke("DelayedAction", 0.0f);
    }

    private void DelayedAction()
    {
        // States whose segment continues go straight to the next step method. All other listed
        // states end the segment.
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
                // With no callback set, a segment end does nothing at all, and the story message
                // stays open.
                if (m_DoneAction != null)
                {
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                    m_DoneAction();
                    m_DoneAction = null;
                }
                break;
        }
    }

    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Adds the component only when it is missing, so repeated calls do not stack click
        // controls; the other Add helpers follow the same rule.
        ToolObjectClickControl ToolObjectClickControlObj = obj.GetComponent<ToolObjectClickControl>();
        if (ToolObjectClickControlObj == null)
        {
            ToolObjectClickControlObj = obj.AddComponent<ToolObjectClickControl>();
        }
    }

    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Destroy takes effect at the end of the frame, so the component still exists for the rest
        // of this frame.
        ToolObjectClickControl ToolObjectClickControlObj = obj.GetComponent<ToolObjectClickControl>();
        if (ToolObjectClickControlObj != null)
        {
            Destroy(ToolObjectClickControlObj);
        }
    }

    private void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl practiceCapObjectClickControlObj = obj.GetComponent<PracticeCapObjectClickControl>();
        if (practiceCapObjectClickControlObj == null)
        {
            practiceCapObjectClickControlObj = obj.AddComponent<PracticeCapObjectClickControl>();
        }
    }

    private void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl practiceCapObjectClickControlObj = obj.GetComponent<PracticeCapObjectClickControl>();
        if (practiceCapObjectClickControlObj != null)
        {
            Destroy(practiceCapObjectClickControlObj);
        }
    }

    private void AddSubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Unlike the other helpers, this adds a component on every call. Drops are routed to
        // CompleteDragAction.
        SubStageObjectDragControl practiceObjectDragControlObj = obj.AddComponent<SubStageObjectDragControl>();
        practiceObjectDragControlObj.AASSetCallback(CompleteDragAction);
    }

    private void DestroySubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectDragControl practiceObjectDragControlObj = obj.GetComponent<SubStageObjectDragControl>();
        if (practiceObjectDragControlObj)
        {
            Destroy(practiceObjectDragControlObj);
        }
    }

    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        // Creates a MeshCollider when there is none, even when disabling, so every object passed
        // here ends up with one.
        MeshCollider MeshColliderObj = obj.GetComponent<MeshCollider>();
        if (MeshColliderObj == null)
        {
            MeshColliderObj = obj.AddComponent<MeshCollider>();
        }

        MeshColliderObj.enabled = enabled;
    }

    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControlObj = null;
        // Without a name the control goes on obj itself. With a name it goes on the first
        // Highlighter GameObject, obj included, that has that name. If nothing matches, nothing is
        // attached and the step cannot be clicked.
        if (selectObjectName == null)
        {
            subStageObjectClickControlObj = obj.GetComponent<SubStageObjectClickControl>();
            if (subStageObjectClickControlObj == null)
            {
                subStageObjectClickControlObj = obj.AddComponent<SubStageObjectClickControl>();
            }
            // Points the control back at this GameObject.
            subStageObjectClickControlObj.ReferenceMaterialsObj = gameObject;
        }
        else
        {
            Highlighter[] HighlighterList = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter HighlighterObj in HighlighterList)
            {
                if (HighlighterObj.name == selectObjectName)
                {
                    subStageObjectClickControlObj = HighlighterObj.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (subStageObjectClickControlObj == null)
                    {
                        subStageObjectClickControlObj = HighlighterObj.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    subStageObjectClickControlObj.ReferenceMaterialsObj = gameObject;
                    break;
                }
            }
        }
    }

    private void DestroySubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControlObj = null;
        if (selectObjectName == null)
        {
            subStageObjectClickControlObj = obj.GetComponent<SubStageObjectClickControl>();
            if (subStageObjectClickControlObj)
            {
                Destroy(subStageObjectClickControlObj);
            }
        }
        else
        {
            Highlighter[] HighlighterList = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter HighlighterObj in HighlighterList)
            {
                if (HighlighterObj.name == selectObjectName)
                {
                    subStageObjectClickControlObj = HighlighterObj.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (subStageObjectClickControlObj)
                    {
                        Destroy(subStageObjectClickControlObj);
                    }
                    break;
                }
            }
        }
    }

    private void AddPipetObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControlObj = null;
        // GetComponentsInChildren also returns obj's own transform. The first transform whose name
        // contains Digital_Pipet_Button gets a control.
        Transform[] ChildTransformList = obj.GetComponentsInChildren<Transform>();

        foreach (Transform ChildTransform in ChildTransformList)
        {
            if (ChildTransform.name.Contains("Digital_Pipet_Button"))
            {
                subStageObjectClickControlObj = ChildTransform.gameObject.GetComponent<SubStageObjectClickControl>();
                if (subStageObjectClickControlObj == null)
                {
                    subStageObjectClickControlObj = ChildTransform.gameObject.AddComponent<SubStageObjectClickControl>();
                }
                subStageObjectClickControlObj.ReferenceMaterialsObj = gameObject;
                subStageObjectClickControlObj = null;
                break;
            }
        }
        // The pipette root gets a control as well, so the button and the pipette body both point
        // back at this GameObject.
        subStageObjectClickControlObj = obj.GetComponent<SubStageObjectClickControl>();
        if (subStageObjectClickControlObj == null)
        {
            subStageObjectClickControlObj = obj.AddComponent<SubStageObjectClickControl>();
        }
        subStageObjectClickControlObj.ReferenceMaterialsObj = gameObject;
    }

    private void DestroyPipetObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControlObj = null;
        Transform[] ChildTransformList = obj.GetComponentsInChildren<Transform>();

        foreach (Transform ChildTransform in ChildTransformList)
        {
            if (ChildTransform.name.Contains("Digital_Pipet_Button"))
            {
                subStageObjectClickControlObj = ChildTransform.gameObject.GetComponent<SubStageObjectClickControl>();
                if (subStageObjectClickControlObj)
                {
                    Destroy(subStageObjectClickControlObj);
                }
                subStageObjectClickControlObj = null;
                break;
            }
        }
        subStageObjectClickControlObj = obj.GetComponent<SubStageObjectClickControl>();
        if (subStageObjectClickControlObj)
        {
            Destroy(subStageObjectClickControlObj);
        }
    }

    private void AddPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Attached to the lock's parent. The callback is set again on every call, so the control
        // always reports to CompletedPipetVolume.
        PipetVolumeControl pipetVolumeControlObj = obj.transform.parent.GetComponent<PipetVolumeControl>();
        if (pipetVolumeControlObj == null)
        {
            pipetVolumeControlObj = obj.transform.parent.gameObject.AddComponent<PipetVolumeControl>();
        }
        pipetVolumeControlObj.SetCallback(CompletedPipetVolume);
    }

    private void DestroyPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetVolumeControl pipetVolumeControlObj = obj.transform.parent.GetComponent<PipetVolumeControl>();
        if (pipetVolumeControlObj)
        {
            Destroy(pipetVolumeControlObj);
        }
    }

    private void AddPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        //Pipette Wheel Control 비활성
        PipetteWheelControl PipetteWheelControlObj = obj.transform.GetComponent<PipetteWheelControl>();
        if (PipetteWheelControlObj != null)
        {
            PipetteWheelControlObj.enabled = false;
        }

        //Pipet Plunger Button Control 활성
        PipetPlungerButtonControl PipetPlungerButtonControlObj = obj.transform.GetComponent<PipetPlungerButtonControl>();
        if (PipetPlungerButtonControlObj == null)
        {
            PipetPlungerButtonControlObj = obj.transform.gameObject.AddComponent<PipetPlungerButtonControl>();
        }
        // Gets the SubStageAASStandardMaterial component on this GameObject, not this class. If
        // that component is absent, GetComponent returns null.
        PipetPlungerButtonControlObj.SubStageAASStandardMaterial = gameObject.GetComponent<SubStageAASStandardMaterial>();
    }

    private void DestroyPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetPlungerButtonControl PipetPlungerButtonControlObj = obj.GetComponent<PipetPlungerButtonControl>();
        if (PipetPlungerButtonControlObj)
        {
            Destroy(PipetPlungerButtonControlObj);
        }
    }

    private void AddButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Attached to the water bottle during the fill. LiquidVolumeComplete removes it so later
        // presses stop reporting.
        ButtonPressTimeChecker ButtonPressTimeCheckerObj = obj.transform.GetComponent<ButtonPressTimeChecker>();
        if (ButtonPressTimeCheckerObj == null)
        {
            ButtonPressTimeCheckerObj = obj.transform.gameObject.AddComponent<ButtonPressTimeChecker>();
        }

        ButtonPressTimeCheckerObj.SubStageAASStandardMaterial = gameObject.GetComponent<SubStageAASStandardMaterial>();
    }

    private void DestroyButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker ButtonPressTimeCheckerObj = obj.GetComponent<ButtonPressTimeChecker>();
        if (ButtonPressTimeCheckerObj)
        {
            Destroy(ButtonPressTimeCheckerObj);
        }
    }

    private void AddPipetTipEjectorButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Attached when the basket is clicked. MovePipetToPipetStandCompleted and FinalizeSubstage
        // remove it.
        PracticePipetTipEjectorButtonControl PracticePipetTipEjectorButtonControlObj = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (PracticePipetTipEjectorButtonControlObj == null)
        {
            PracticePipetTipEjectorButtonControlObj = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
        }
    }

    private void DestroyPipetTipEjectorButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticePipetTipEjectorButtonControl PracticePipetTipEjectorButtonControlObj = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (PracticePipetTipEjectorButtonControlObj)
        {
            Destroy(PracticePipetTipEjectorButtonControlObj);
        }
    }

    private void ShowHideLabel(bool show)
    {
        // Showing activates every label, then deactivates any label whose parent name matches a
        // placed object. Hiding deactivates all of them. Example: once NitricAcid is placed,
        // holding Alt shows every label except the one under NitricAcid.
        foreach (GameObject labelObj in m_LabelObjectList)
        {
            if (show)
            {
                labelObj.SetActive(show);
                foreach (var tableObj in m_TableObjectList)
                {
                    if (labelObj.transform.parent.name == tableObj.name)
                    {
                        labelObj.SetActive(!show);
                        break;
                    }
                }
            }
            else
            {
                labelObj.SetActive(show);
            }
        }
    }

    private void MoveToObject()
    {
        // Each case puts the spline's StartAnchor at the moving object and, where set, its
        // EndAnchor at a named child of the destination, then tweens. MoveToCompleted receives the
        // arrival.
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:         //피펫 5000 -> 질산용액 병
            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC:               //피펫 1000 -> 아연용액 병
                {
                    SplineAnchor[] SplineAnchorList;
                    SplineAnchorList = m_Pipet5000ToNitricAcidSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
                    {
                        if (SplineAnchorObj.name == "StartAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = GetSelectPipette().transform.position;
                        }

                        if (SplineAnchorObj.name == "EndAnchor")
                        {
                            // Uses m_CurrentUseObject as the destination, so this one branch
                            // serves both the nitric-acid and the zinc bottle. The bottle must
                            // have a PipetPosition child.
                            GameObject EndAnchorObj = m_CurrentUseObject.transform.Find("PipetPosition").gameObject;
                            if (EndAnchorObj)
                            {
                                SplineAnchorObj.gameObject.transform.position = EndAnchorObj.transform.position;
                            }
                        }
                    }

                    TweenMoveTo(m_Pipet5000ToNitricAcidSpline, GetSelectPipette().transform, MoveToCompleted);
                }
                break;
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:              //피펫 5000 -> 플라스크
            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK:              //피펫 1000 -> 플라스크
                {
                    SplineAnchor[] SplineAnchorList;
                    SplineAnchorList = m_Pipet5000ToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
                    {
                        if (SplineAnchorObj.name == "StartAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = GetSelectPipette().transform.position;
                        }

                        if (SplineAnchorObj.name == "EndAnchor")
                        {
                            GameObject EndAnchorObj = m_FlaskObj.transform.Find("PipetPosition").gameObject;
                            if (EndAnchorObj)
                            {
                                SplineAnchorObj.gameObject.transform.position = EndAnchorObj.transform.position;
                            }
                        }
                    }

                    TweenMoveTo(m_Pipet5000ToFlaskSpline, GetSelectPipette().transform, MoveToCompleted);
                }
                break;
            // Return-home cases set only the start anchor, so the end anchor stays where the scene
            // placed it. The pipette turns to (65, 0, 0) while it moves.
            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:    //피펫 5000 -> 위치 초기화
                {
                    SplineAnchor[] SplineAnchorList;
                    SplineAnchorList = m_Pipet5000ToHomeSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
                    {
                        if (SplineAnchorObj.name == "StartAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = GetSelectPipette().transform.position;
                        }
                    }
                    TweenRotateMoveTo(m_Pipet5000ToHomeSpline, GetSelectPipette().transform, new Vector3(65, 0, 0), MoveToCompleted);
                }
                break;
            case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP:    //피펫 1000 -> 위치 초기화
                {
                    SplineAnchor[] SplineAnchorList;
                    SplineAnchorList = m_Pipet1000ToHomeSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
                    {
                        if (SplineAnchorObj.name == "StartAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = GetSelectPipette().transform.position;
                        }
                    }
                    TweenRotateMoveTo(m_Pipet1000ToHomeSpline, GetSelectPipette().transform, new Vector3(65, 0, 0), MoveToCompleted);
                }
                break;
            // The bottle must end at the flask's DistilledWaterPosition child. MoveToCompleted
            // then tilts it over the flask.
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:                  //증류수 -> 플라스크
                {
                    SplineAnchor[] SplineAnchorList;
                    SplineAnchorList = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
                    {
                        if (SplineAnchorObj.name == "StartAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                        }

                        if (SplineAnchorObj.name == "EndAnchor")
                        {
                            GameObject EndAnchorObj = m_FlaskObj.transform.Find("DistilledWaterPosition").gameObject;
                            if (EndAnchorObj)
                            {
                                SplineAnchorObj.gameObject.transform.position = EndAnchorObj.transform.position;
                            }
                        }
                    }

                    TweenMoveTo(m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, MoveToCompleted);
                }
                break;
            // Reuses the flask spline with the start at the bottle's current place and the end at
            // the captured origin, turning back to the captured angles.
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:        //증류수 -> 원래 위치로
                {
                    SplineAnchor[] SplineAnchorList;
                    SplineAnchorList = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
                    {
                        if (SplineAnchorObj.name == "StartAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                        }

                        if (SplineAnchorObj.name == "EndAnchor")
                        {
                            SplineAnchorObj.gameObject.transform.position = m_DistilledWaterOriginPosition;
                        }
                    }

                    TweenRotateMoveTo(m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, m_DistilledWaterOriginRotate, MoveToCompleted);
                }
                break;
        }
    }

    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] SplineAnchorList = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
        {
            if (SplineAnchorObj.name == "StartAnchor")
            {
                SplineAnchorObj.gameObject.transform.position = pipetObj.transform.position;
            }

            if (SplineAnchorObj.name == "EndAnchor")
            {
                // The target needs a PipetReadyPosition child.
                GameObject EndAnchorObj = target.transform.Find("PipetReadyPosition").gameObject;
                if (EndAnchorObj)
                {
                    SplineAnchorObj.gameObject.transform.position = EndAnchorObj.transform.position;
                }
            }
        }
        Tween.Spline(spline, pipetObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] SplineAnchorList = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
        {
            if (SplineAnchorObj.name == "StartAnchor")
            {
                SplineAnchorObj.gameObject.transform.position = pipetObj.transform.position;
            }

            if (SplineAnchorObj.name == "EndAnchor")
            {
                // The end anchor is the home position captured in PrepareSubstage. For any other
                // pipette name the anchor keeps its previous position.
                switch (pipetObj.name)
                {
                    case "Pipette5000":
                        SplineAnchorObj.gameObject.transform.position = m_Pipet5000OriginPos;
                        break;
                    case "Pipette1000":
                        SplineAnchorObj.gameObject.transform.position = m_Pipet1000OriginPos;
                        break;
                }
            }
        }
        Tween.Spline(spline, pipetObj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // Rotation runs as a separate coroutine of the same 1.5 s. Only the tween's completion
        // calls back.
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, null));
    }

    private void TweenMoveTo(Spline spline, Transform source, Action<GameObject> callback)
    {
        Tween.Spline(spline, source, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    private void TweenRotateMoveTo(Spline spline, Transform source, Vector3 rotate, Action<GameObject> callback)
    {
        // The move and the rotation both take 1.5 s. Only the spline tween reports completion.
        Tween.Spline(spline, source, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(source, rotate, null));
    }

    private void MoveToCompleted(GameObject target)
    {
        // At a bottle the first-stop step starts, and at the flask the second-stop step starts.
        // The water bottle is tilted before the camera zooms in. Any other state completes the
        // step, including the waste-basket and return moves.
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                Pipet5000PlungerButtonFirstStop();
                break;
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
                Pipet5000PlungerButtonSecondStop();
                break;
            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
            case STDBLABKSTATE.PIPET_1000_PLUNGER_BUTTON_SECONDSTOP:
                {
                    // m_CurrentUseObject is the plunger, so its parent is the pipette. The first
                    // Pipette_Tips found under it is destroyed before completing.
                    Transform[] ChildTransfromList = m_CurrentUseObject.transform.parent.GetComponentsInChildren<Transform>();
                    foreach (Transform ChildTransform in ChildTransfromList)
                    {
                        if (ChildTransform.name == "Pipette_Tips")
                        {
                            Destroy(ChildTransform.gameObject);
                            break;
                        }
                    }
                }
                CompleteAction();
                break;
            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_ZINC:
                Pipet1000PlungerButtonFirstStop();
                break;
            case STDBLABKSTATE.MOVETO_PIPET_1000_TO_FLASK:
                Pipet1000PlungerButtonSecondStop();
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                // Tilts the bottle to (-172, -90, 90) over 1.5 s after arrival. RotateCompleted
                // then zooms the camera in.
                StartCoroutine(RotateObj(target.transform, new Vector3(-172f, -90, 90), RotateCompleted));
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
            default:
                CompleteAction();
                break;
        }
    }

    private void RotateCompleted(GameObject target)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                {
                    // Zooms to the flask's ZoomInPosition child. The camera's arrival advances to
                    // the fill step.
                    Transform FlaskZoomInTransform = m_FlaskObj.transform.Find("ZoomInPosition");
                    GameObject FlaskZoomInObj = FlaskZoomInTransform.gameObject;

                    MoveCamera(FlaskZoomInObj);
                }
                break;
        }

    }

    private void MovePipetToPipetStandCompleted(GameObject target)
    {
        // Removes both pipettes' ejector controls, whichever pipette was used, then ends the eject
        // segment.
        DestroyPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
        DestroyPipetTipEjectorButtonControl(m_Pipet1000EjectButtonObj);
        CompleteAction();
    }

    private void LiquidVolumeControl(GameObject obj, float calcTime, bool press, Action<GameObject> callback, Action<GameObject> obiCallback = null)
    {
        LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        // With no LiquidVolume the fill counts as done, and both callbacks run at once.
        if (liquidVolume == null)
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

        // Exact float comparison, so only a level already clamped to the constant matches here.
        // Later reports then end the fill at once.
        if (liquidVolume.level == FILL_MASSFLASK_FULLLEVEL)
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

        float StandPipetVolume = 0.10525f;        //1초 동안 흡입되는 스탠다드 피펫 100㎕ 의 분량
        // The increment scales with the reported time. Example: a report of 1.5 adds 0.157875.
        float calPipetVolume = calcTime * StandPipetVolume;

        // The test uses the level before adding, so one report can push it past full. The next
        // report then takes the else branch. Example: 0.35 plus 0.157875 gives 0.507875, and the
        // following report clamps it to 0.421 and completes.
        if (liquidVolume.level < FILL_MASSFLASK_FULLLEVEL)
        {
            m_DistilledWaterState = DISTILLEDWATERSTATE.FILLING;
            liquidVolume.level += calPipetVolume;
            liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;

            // A release below full settles the surface over 0.5 s and stops the stream. The step
            // stays in the fill state, waiting for more presses.
            if (press == false)
            {
                StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, 0.5f, null));

                if (obiCallback != null)
                {
                    obiCallback(obj);
                }
            }
        }
        else
        {
            if (liquidVolume.level >= FILL_MASSFLASK_FULLLEVEL)
            {
                // Only a fill in progress is finalised, and this switch to FULL happens once.
                if (m_DistilledWaterState == DISTILLEDWATERSTATE.FILLING)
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
        }
    }

    private void LiquidVolumeComplete(GameObject target)
    {
        // Removes the press-time checker so further presses no longer report, then moves the
        // camera back to the bottle. That arrival starts the return move.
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
                // Stops the stream, whether the press was released or the flask is full.
                m_DistilledWaterEmitterObj.SetActive(false);
                break;
        }
    }

    private void PipetVolumeInit()
    {
        // Resets the first Text whose name contains Volume Text to the pipette's default reading
        // and disables the pipette's collider. For the 5000 pipette the collider call only happens
        // if the pipette has at least one Text.
        if (m_Pipet5000Obj != null)
        {
            Text[] TextList = m_Pipet5000Obj.GetComponentsInChildren<Text>();
            foreach (Text TextObj in TextList)
            {
                MeshColliderControl(m_Pipet5000Obj, false);
                if (TextObj.name.Contains("Volume Text"))
                {
                    TextObj.text = "5000.0";
                    break;
                }
            }
        }

        if (m_Pipet1000Obj != null)
        {
            MeshColliderControl(m_Pipet1000Obj, false);
            Text[] TextList = m_Pipet1000Obj.GetComponentsInChildren<Text>();
            foreach (Text TextObj in TextList)
            {
                if (TextObj.name.Contains("Volume Text"))
                {
                    TextObj.text = "1000.0";
                    break;
                }
            }
        }
    }

    private GameObject GetPlungerButton()
    {
        // The plunger is taken as the selected pipette's first child. The result is null when no
        // pipette has been selected.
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

    private GameObject GetSelectPipette(GameObject obj)
    {
        if (obj == null)
        {
            return null;
        }

        // Only objects directly under a pipette named Pipette5000 or Pipette1000 map to one. obj
        // must have a parent.
        switch (obj.transform.parent.gameObject.name)
        {
            case "Pipette5000":
                return m_Pipet5000Obj;
            case "Pipette1000":
                return m_Pipet1000Obj;
        }
        return null;
    }

    private GameObject GetPipetTip()
    {
        if (m_SelectPipetTipContainerObj == null)
        {
            return null;
        }
        // The box needs a first child that itself has a child.
        return m_SelectPipetTipContainerObj.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
    }

    IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback)
    {
        float ElapsedTime = 0;

        // Each frame lerps from the current rotation, not the starting one, by elapsed / 1.5, so
        // the turn closes in faster than linear. Example: in the frame at 0.75 s, half of the
        // remaining angle is covered. The last frame's fraction exceeds 1 and Lerp clamps it, so
        // the turn lands exactly on the target.
        while (ElapsedTime <= MAX_ROTATION_TIME)
        {
            ElapsedTime += Time.deltaTime;

            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), ElapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (callback != null)
        {
            callback(source.gameObject);
        }
    }

    IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback)
    {
        float ElapsedTime = 0;

        while (ElapsedTime <= MAX_ROTATION_TIME)
        {
            ElapsedTime += Time.deltaTime;

            // Same behaviour as the Transform overload.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), ElapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }

    IEnumerator PlungerButtonMove(GameObject obj, bool isCallback, Vector3 startPos, Vector3 endPos, float elapse, UnityAction done)
    {
        float ElapsedTime = 0.0f;

        // Lerps between fixed endpoints, so the motion is linear. The last fraction exceeds 1 and
        // Vector3.Lerp clamps it, so the object ends exactly at endPos.
        while (ElapsedTime <= elapse)
        {
            Vector3 RiseRelCenter = startPos;
            Vector3 SetRelCenter = endPos;

            ElapsedTime += Time.deltaTime;
            float FracComplete = ElapsedTime / elapse;
            obj.transform.localPosition = Vector3.Lerp(RiseRelCenter, SetRelCenter, FracComplete);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            // Linear from startPos to endPos, ending exactly at endPos for the same clamping
            // reason.
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    IEnumerator DeletePipetTip(GameObject obj, float elapse, UnityAction done)
    {
        float ElapsedTime = 0.0f;

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float FracComplete = ElapsedTime / elapse;

            obj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, FracComplete);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    IEnumerator LiquidVolumeTurbulenceControl(LiquidVolumeFX.LiquidVolume liquidVolume, float elapse, Action<GameObject> callback)
    {
        float ElapsedTime = 0.0f;

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float FracComplete = ElapsedTime / elapse;

            // Fades from MIN (0.1) to 0 over elapse seconds, whatever the current value.
            // LiquidVolumeControl's completion waits for this 0.5 s fade.
            liquidVolume.turbulence2 = Mathf.Lerp(MIN_LIQUIDVOLUME_TURBULENCE, 0f, FracComplete);
            yield return null;
        }

        if (callback != null)
        {
            callback(liquidVolume.gameObject);
        }
    }

    IEnumerator AnimationFlaskLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float volume, float durationTime, Action<GameObject> callback)
    {
        float elapsedTime = 0f;

        float orgLevel = liquidVolume.level;

        // Above level 0.08 the increment is forced to 0.001, so only a dispense into a nearly
        // empty flask raises it visibly.
        if (orgLevel > 0.08f)
        {
            volume = 0.001f;
        }

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            // The level rises linearly from where it started, over durationTime.
            liquidVolume.level = Mathf.Lerp(orgLevel, orgLevel + volume, elapsedTime / durationTime);
            yield return null;
        }
    }

    private void AddOriginTransformList()
    {
        // Besides taking snapshots, this registers the popup close listener. FinalizeSubstage
        // removes it with RemoveAllListeners.
        if (m_MessageButton)
        {
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        }

        if (m_NitricAcidObj)
        {
            // Bottles, flask, water and pipettes are stored without a parent, so FinalizeSubstage
            // leaves their parent as it is. Caps and tips store theirs, so detached caps and
            // mounted tips go back under it.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null));
        }

        if (m_NitricAcidCapObj)
        {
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
            GameObject TempObj = null;
            // Every direct child of each tip holder is stored with its parent.
            for (int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i++)
            {
                TempObj = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
                m_OriginTransformList.Add(new ObjectOriginTransform(TempObj, TempObj.transform.position, TempObj.transform.eulerAngles, TempObj.transform.parent.gameObject));
            }
        }

        if (m_PipetTipsBlueObj)
        {
            GameObject TempObj = null;
            for (int i = 0; i < m_PipetTipsBlueObj.transform.childCount; i++)
            {
                TempObj = m_PipetTipsBlueObj.transform.GetChild(i).gameObject;
                m_OriginTransformList.Add(new ObjectOriginTransform(TempObj, TempObj.transform.position, TempObj.transform.eulerAngles, TempObj.transform.parent.gameObject));
            }
        }
    }

    private void MoveObjectToTarget(GameObject obj, GameObject targetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] SplineAnchorList;

        SplineAnchorList = spline.GetComponentsInChildren<SplineAnchor>();
        // Unlike MoveToObject, the end anchor goes to the slot's own position, not to a named
        // child.
        foreach (SplineAnchor SplineAnchorObj in SplineAnchorList)
        {
            if (SplineAnchorObj.name == "StartAnchor")
            {
                SplineAnchorObj.gameObject.transform.position = obj.transform.position;
            }

            if (SplineAnchorObj.name == "EndAnchor")
            {
                SplineAnchorObj.gameObject.transform.position = targetObj.transform.position;
            }
        }
        Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    private void MoveToMovePositionCompleted(GameObject target)
    {
        Debug.Log(" ### target.name = " + target.name);

        // The nitric-acid and distilled-water placements also move the camera. MoveCameraComplete
        // has no case for these states, so the CompleteAction below advances the step.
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

        // The slot registered under target's name, if there is one, is emptied. The slot index
        // found from m_CurrentTargetObj's name is then assigned m_FirstSelectObject's name.
        int Index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name);
        if (Index >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        Index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(Index, m_FirstSelectObject.name);

        // Clearing m_CurrentTargetObj lets clicks and slot choices through again. It must come
        // after the bookkeeping above, which reads it.
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;

        CompleteAction();
    }
};
