/*
 * Runs one sub-stage as a chain of steps: the nitric acid bottle, blank flask and distilled-water
 * bottle are moved to the table, the caps are opened, the 5000 pipette is set up and takes a tip,
 * it transfers liquid into the flask, the tip is ejected, and the flask is filled with distilled
 * water. Most step methods set m_State and m_CurrentUseObject and highlight that object, and
 * CompleteHighLight then attaches the input component the step needs. Those components call back
 * into the public handlers, which start animations, spline tweens, coroutines or camera moves.
 * Their completion callbacks end in CompleteAction, which either starts the next step or fires the
 * callback stored by SetCallback. PrepareSubstage must run first so the start poses are captured,
 * and FinalizeSubstage restores those poses and removes the added components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;
using HighlightingSystem;
using LiquidVolumeFX;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubStageAASStandardMaterial : MonoBehaviour {
    /// <summary>
    /// m_Pipet5000OriginPos is captured in PrepareSubstage and used as the end anchor when the
    /// pipette goes back to its stand. Only m_PipetOriginRotate has an initializer, the Euler angle
    /// (65, 0, 0), which is the rotation the pipette turns to when it returns.
    /// </summary>
    private Vector3 m_Pipet5000OriginPos, m_PipetOriginRotate = new Vector3(65.0f, 0.0f, 0.0f);
    /// <summary>
    /// Captured in MoveDistilledWaterToBlankFlask just before the bottle moves, and read again in
    /// the MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION case of MoveToObject to send it back.
    /// </summary>
    private Vector3 m_DistilledWaterOriginPosition, m_DistilledWaterOriginRotate;
    //-- State
    enum STDBLABKSTATE
    {
        /// <summary>
        /// Steps of the sub-stage. The value names what the handlers do next: each callback
        /// switches on m_State, and DelayedAction maps a finished step to the next one or to
        /// m_DoneAction.
        /// </summary>
        PREPARE_SUBSTAGE = 0,                                   ///<<----[00.씬 초기화]----
        MOVETO_NITRICACID_TO_TABLE,                             ///<<----[01.질산병을 작업대 중앙으로]
        MOVETO_FLASK_TO_TABLE,                                  ///<<----[02.플라스크를 작업대 중앙으로]
        MOVETO_DISTILLEDWATER_TO_TABLE,                         ///<<----[03.증류(정제)수병을 작업대 중앙으로]
        OPEN_NITRICACID_CAP,                                    ///<<----[04.질산병 뚜껑 열기]
        OPEN_FLASK_CAP,                                         ///<<----[05.플라스크 뚜껑 열기]
        SELECT_PIPET_5000,                                      ///<<----[06.5000μl 피펫선택]
        SETTING_PIPET_5000_VOLUME,                              ///<<----[07.5000μl 피펫 용량 설정 ]
        MOUNT_PIPET_5000_TIP,                                   ///<<----[08.5000μl 피펫 팁 프레스 ]

        MOVETO_PIPET_5000_TO_NITRICACID,                        ///<<----[09.5000μl 질산병에 이동]
        PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP,                    ///<<----[10.5000μl  Plunger Button 1STOP]

        MOVETO_PIPET_5000_TO_FLASK,                             ///<<----[11.5000μl 플라스크에 이동]
        PIPET_5000_PLUNGER_BUTTON_SECONDSTOP,                   ///<<----[12.5000μl  Plunger Button 2STOP]


        MOVE_PIPET_5000_TO_WASTEBASKET,                         ///<<----[13.폐기용에 Tip 버리기 위해 이동]
        EJECT_PIPET_5000_TIP,                                   ///<<----[14.팁 버리기 버튼을 프레스 하여 팁 버리기]

        MOVETO_DISTILLEDWATER_TO_FLASK,                         ///<<----[15.증류수병을 플라스크로 이동]
        FILL_DISTILLEDWATER_TO_FLASK,                           ///<<----[16.정제수를 플라스크 라인까지 버튼을 누르고 reset 으로 부터 arrow위치까지 따른다.]
        MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION,               ///<<----[17.증류수병을 이동 위치로]

        FINALIZE_SUBSTAGE,                                      ///<<----[18.서브스테이지 마무리]
    };

    //-- Distilled water State
    enum DISTILLEDWATERSTATE
    {
        /// <summary>
        /// NONE until the first fill press. FILLING once LiquidVolumeControl raises the level. FULL
        /// once the level reaches the full mark. Requiring FILLING before FULL makes the full
        /// branch run only once.
        /// </summary>
        NONE = 0,
        FILLING,
        FULL,
    };

    //-- Asset
    public GameObject m_NitricAcidObj;
    /// <summary>
    /// The parent each cap has at PrepareSubstage time is recorded, because later steps move the
    /// caps to another parent and FinalizeSubstage has to undo that.
    /// </summary>
    public GameObject m_NitricAcidCapObj;
    public GameObject m_BlankFlaskObj;
    public GameObject m_DistilledWaterObj;
    public GameObject m_FlaskCapObj;

    //-- many pipet prefabs
    public GameObject m_Pipet5000Obj;                 //5000μl pipet prefab
    /// <summary>
    /// AddPipetVolumeControl and DestroyPipetVolumeControl work on this object's parent, so it must
    /// have one.
    /// </summary>
    public GameObject m_Pipet5000LockObj;             //5000μl 고정 LCD 표시 
    /// <summary>
    /// GetSelectPipette(obj) finds the pipette from this button's parent name, so the button must
    /// sit directly under an object named "Pipette5000".
    /// </summary>
    public GameObject m_Pipet5000EjectButtonObj;      //5000μl pipet 버튼 
    /// <summary>
    /// GetPipetTip reads the first child of this container's first child as the tip to mount.
    /// </summary>
    public GameObject m_PipetTipBlueContainerObj;     //5000μl pipet tips container
    /// <summary>
    /// Each direct child is recorded with its parent in AddOriginTransformList, so FinalizeSubstage
    /// can put the tips back into the box.
    /// </summary>
    public GameObject m_PipetTipsBlueObj;             //5000μl pipet tips 20개 팁
    /// <summary>
    /// Needs a child named "PipetReadyPosition" as the pipette's destination. An ejected tip is
    /// reparented under this object.
    /// </summary>
    public GameObject m_WasteBasketObj;

    //-- path move Curve
    public Spline m_Pipet1000ToNitricAcidSpline;
    /// <summary>
    /// Each spline here is expected to have SplineAnchor children named "StartAnchor" and
    /// "EndAnchor". These are moved to the current and target positions right before each tween, so
    /// the authored positions of the anchors only matter where a case leaves one untouched.
    /// </summary>
    public Spline m_Pipet1000ToFlaskSpline;
    /// <summary>
    /// Only its StartAnchor is rewritten, so the pipette ends wherever the EndAnchor sits in the
    /// scene.
    /// </summary>
    public Spline m_Pipet5000ToHomeSpline;
    /// <summary>
    /// Used both ways: from the bottle's spot to the flask, and back to the recorded origin
    /// position.
    /// </summary>
    public Spline m_DistilledWaterToFlaskSpline;
    /// <summary>
    /// Shared by the move to the waste basket and the return to the pipette stand, with its anchors
    /// rewritten each time.
    /// </summary>
    public Spline m_PipetSpline;  //RealCorrectPosition

    //-- label prefab
    public GameObject[] m_LabelObjectList;

    //-- Animation
    public Animation m_NitricAcidCappAni;
    /// <summary>
    /// Played by AnimationControl. A step waiting on one of these clips completes through an
    /// animation event reaching CompletedAni's default branch.
    /// </summary>
    public Animation m_BlankFlaskCappAni;

    //-- Camera
    public GameObject m_MoveCameraSubStageCenter;
    /// <summary>
    /// Look-at targets for MoveCamera. What follows the camera move depends on MoveCameraComplete's
    /// case for the current m_State.
    /// </summary>
    public GameObject m_MoveCameraDistilledWaterBottle;
    public GameObject m_MoveCameraBluePipetTip;
    public GameObject m_MoveCameraGreenBluePipetTip;

    //-- UI
    public GameObject m_WarningMessageBoxObj;
    /// <summary>
    /// The text and close button of the warning box. The button's close listener is added in
    /// AddOriginTransformList and removed in FinalizeSubstage.
    /// </summary>
    public Text m_MessageText;
    public Button m_MessageButton;

    /// <summary>
    /// Activated on each fill press in PressTimeEvent and deactivated by ObiCompleted.
    /// </summary>
    public GameObject m_DistilledWaterEmitterObj;
    /// <summary>
    /// The spline every table placement move runs on, used by MoveObjectToTarget.
    /// </summary>
    public Spline m_defaultSpline;
    //-- Callback
    UnityAction m_DoneAction;

    /// <summary>
    /// The current step. Every callback branches on it, so it must already hold the new step before
    /// HighlightObj triggers CompleteHighLight.
    /// </summary>
    STDBLABKSTATE m_State;
    /// <summary>
    /// Plunger position, set only when a plunger coroutine finishes and exposed through
    /// GetPipetStatus.
    /// </summary>
    Pipette_Stat m_PipetState;
    DISTILLEDWATERSTATE m_DistilledWaterState;
    /// <summary>
    /// The last ejector press state passed to SetPipetEjectorStatus.
    /// </summary>
    Pipette_Ejector_Stat m_PipetEjectorState;

    /// <summary>
    /// When false, CompleteHighLight attaches no input component, so no step can advance from user
    /// input.
    /// </summary>
    bool m_InteractionMode = true;
    /// <summary>
    /// The object the current step acts on. Many handlers act on this field rather than on their
    /// argument, and MoveToMovePositionCompleted clears it.
    /// </summary>
    GameObject m_CurrentUseObject;
    /// <summary>
    /// Set by SelectPipet5000. The plunger, tip-mount and flask-volume code dereference
    /// GetSelectPipette() directly, so that step must run before them.
    /// </summary>
    GameObject m_SelectPipetObj;
    GameObject m_SelectPipetTipContainerObj;
    /// <summary>
    /// Objects already placed on the table, appended in OnMovePositionClickEvent. ShowHideLabel
    /// keeps their labels hidden while Alt is held.
    /// </summary>
    List<GameObject> m_TableObjectList = new List<GameObject>();

    /// <summary>
    /// Start poses captured by AddOriginTransformList and replayed in FinalizeSubstage.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// The object picked for a table move. The first click sets it, a repeated click clears it, and
    /// a target click moves it.
    /// </summary>
    GameObject m_FirstSelectObject;
    GameObject m_LastSelectObject;

    /// <summary>
    /// Non-null from the target click until the move tween finishes. Both click handlers return
    /// early while it is set.
    /// </summary>
    GameObject m_CurrentTargetObj;

    /// <summary>
    /// The volume the dial must report. It is -1 until CompleteHighLight sets 5000 for the volume
    /// step, so earlier reports never match.
    /// </summary>
    int m_PipetVolumeValue = -1;
    /// <summary>
    /// The last press duration passed in by PressTimeEvent.
    /// </summary>
    float m_CalcPressTime;

    /// <summary>
    /// Duration used by every spline tween, by both RotateObj overloads and by the release from the
    /// first stop.
    /// </summary>
    float m_DefaultTransitionTime = 1.5f;        ///< default transition time
    /// <summary>
    /// Travel time of the plunger press and of the release from the second stop.
    /// </summary>
    float m_PipetVolumeButtonPressTime = 0.5f;          //pipet plunger press time
    /// <summary>
    /// Duration of the flask level animation after the second-stop dispense.
    /// </summary>
    const float m_FlaskLiquidVolumeTime = 0.5f;
    /// <summary>
    /// The start and end life-span arguments passed to LiquidFlow.Init on each fill press.
    /// </summary>
    const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
    const float m_DistilledWaterObiEndLifeSpan = 0.15f;

    /// <summary>
    /// Travel time of the tip ejector button in both directions.
    /// </summary>
    const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;

    const float MAX_HIGHLIGHT_TIME = 1.5f;
    const float MAX_TRANSITION_TIME = 1.5f;
    const float MAX_ROTATION_TIME = 1.5f;
    const float OK_LIQUIDVOLUME_TIME = 4f;
    /// <summary>
    /// Same value as the 0.421 full level written literally in LiquidVolumeControl.
    /// </summary>
    const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
    const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;
    const float DEFAULT_MOVE_TIME = 1.5f;

    //=============================================================

    #region Callback event method

    void Update()
    {
        // Only while the story outline named "StandardBlank" is active: holding LeftAlt shows the
        // labels and releasing it hides them.
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "StandardBlank")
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

    //-- [00. Stage 시작]
    public void PrepareSubstage()
    {
        // Resets all state machines to their idle values before the first step starts.
        m_State = STDBLABKSTATE.PREPARE_SUBSTAGE;
        m_PipetState = Pipette_Stat.None;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        // Taken before any step moves the pipette. MovePipetToPipetStand returns it to this point.
        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;

        // Must run while every object is still at its start pose, because FinalizeSubstage
        // restores exactly what is captured here.
        AddOriginTransformList();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;

        // Clears the table list so no label stays hidden from an earlier run.
        m_TableObjectList.Clear();
    }

    //-- [18. Stage 마무리]
    public void FinalizeSubstage()
    {
        // Releases the camera first. The rest tears the stage down to its start state in a fixed
        // order.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_State = STDBLABKSTATE.FINALIZE_SUBSTAGE;
        m_PipetState = Pipette_Stat.None;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;

        m_Pipet5000OriginPos = Vector3.zero;

        // The bool cast uses Unity's object check, so a destroyed button is skipped as well.
        if ((bool)m_MessageButton)
        {
            m_MessageButton.onClick.RemoveAllListeners();
        }

        //-- StopCoroutine
        StopAllCoroutines();

        //-- stop all Tweening
        Tween.FinishAll();

        //-- stop all highlight
        HighlighterInteraction.TriggerAllOff();

        //-- Warning MessageBox hide
        if (m_WarningMessageBoxObj != null)
        {
            // Hides the warning box in case the stage ends while a warning is still open.
            m_WarningMessageBoxObj.SetActive(false);
        }

        //-- LiquidVolume init
        if (m_BlankFlaskObj != null)
        {
            // Empties the flask and removes its turbulence, which is the state
            // LiquidVolumeControl's filling branch starts from.
            LiquidVolume liquidVolume = m_BlankFlaskObj.GetComponentInChildren<LiquidVolume>();
            liquidVolume.level = 0f;
            liquidVolume.turbulence2 = 0.0f;
        }

        //-- works object init position and rotation
        foreach (var item in m_OriginTransformList)
        {
            // Runs after StopAllCoroutines and Tween.FinishAll, so no running move or rotation can
            // write over the restored pose afterwards.
            item.Object.transform.position = item.Position;
            item.Object.transform.eulerAngles = item.EulerAngle;
            // Only the caps and the tips were recorded with a parent. Assigning the parent after
            // the pose keeps the restored world position, which undoes the cap moves and the tip
            // reparenting to the pipette or waste basket.
            if (item.ParentObject != null)
            {
                item.Object.transform.parent = item.ParentObject.transform;
            }
        }

        //-- pipette init
        PipetVolumeInit();

        //-- Location focus hide
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        //-- Object location index clear
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;

        m_TableObjectList.Clear();

        //-- remove object click control
        DestroyObjectClickControl(m_NitricAcidObj);
        // Each Destroy helper does nothing when the component is absent, so every possible
        // component is removed whether or not its step was reached.
        DestroyObjectClickControl(m_BlankFlaskObj);
        DestroyObjectClickControl(m_DistilledWaterObj);

        //-- remove cap click control
        DestroySubStageObjectClickControl(m_NitricAcidCapObj);
        DestroySubStageObjectClickControl(m_FlaskCapObj);

        //-- remove pipet click control
        DestroyPipetObjectClickControl(m_Pipet5000Obj);

        //-- remove pipet volume control
        DestroyPipetVolumeControl(m_Pipet5000LockObj);

        //-- remove pipet tip container click control
        DestroySubStageObjectClickControl(m_PipetTipBlueContainerObj, "Pipette GreenBlue Tips Box");

        DestroySubStageObjectClickControl(m_NitricAcidObj);
        // Child 0 of the pipette is the plunger button, the same object GetPlungerButton returns.
        DestroyPipetPlungerButtonControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);

        DestroySubStageObjectClickControl(m_BlankFlaskObj);
        DestroyPipetPlungerButtonControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);

        DestroySubStageObjectClickControl(m_WasteBasketObj);

        DestroySubStageObjectClickControl(m_Pipet5000EjectButtonObj);

        //-- Destroy distilled water object control
        DestroySubStageObjectClickControl(m_DistilledWaterObj);

        //-- Destroy distilled water object control
        DestroyButtonPressTimeChecker(m_DistilledWaterObj);

        //-- destroy pipet tip ejector button control
        DestroyPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
    }

    //-- [01. 질산병을 작업대로 이동]
    public void MoveNitricacidToTable()
    {
        // The step pattern: set the state and the object, then HighlightObj calls
        // CompleteHighLight at once, which attaches a ToolObjectClickControl for the
        // click-then-target move handled in OnClickEvent.
        m_State = STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE;
        m_CurrentUseObject = m_NitricAcidObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [02. 플라스크를 작업대로 이동]
    public void MoveFlaskToTable()
    {
        m_State = STDBLABKSTATE.MOVETO_FLASK_TO_TABLE;
        m_CurrentUseObject = m_BlankFlaskObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- 03. 정제수를 작업대로 이동
    public void MoveDistilledWaterToTable()
    {
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE;
        m_CurrentUseObject = m_DistilledWaterObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [04. 질산병 뚜껑 열기]
    public void OpenNitricacidCap()
    {
        m_State = STDBLABKSTATE.OPEN_NITRICACID_CAP;
        m_CurrentUseObject = m_NitricAcidCapObj;

        // CompleteHighLight then adds a click control and enables a MeshCollider on the cap. The
        // click in OnClickEvent plays the cap animation.
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);

    }

    public void OpenFlaskCap()
    {
        m_State = STDBLABKSTATE.OPEN_FLASK_CAP;
        m_CurrentUseObject = m_FlaskCapObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [06. 5000μl 피펫 선택]
    public void SelectPipet5000()
    {
        m_State = STDBLABKSTATE.SELECT_PIPET_5000;

        // The selected pipette is fixed from here on. Later plunger, tip and ejector code reads it
        // through GetSelectPipette().
        m_SelectPipetObj = m_CurrentUseObject = m_Pipet5000Obj;

        m_PipetState = Pipette_Stat.None;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [07. 5000μl 피펫 용량 설정]
    public void SettingPipetVolume5000()
    {
        m_State = STDBLABKSTATE.SETTING_PIPET_5000_VOLUME;
        // The lock display is the highlighted object, but the volume control is attached to its
        // parent in AddPipetVolumeControl.
        m_CurrentUseObject = m_Pipet5000LockObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [08. 5000μl 피펫의 Tip을 장착]
    public void MountPipet5000Tip()
    {
        m_State = STDBLABKSTATE.MOUNT_PIPET_5000_TIP;
        // Remembers which box the tip comes from, so GetPipetTip can find it when the mount
        // animation ends.
        m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipBlueContainerObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [09. 5000μl 피펫을 질산병에 이동]
    public void MovePipet5000ToNitricacid()
    {
        m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID;
        m_CurrentUseObject = m_NitricAcidObj;

        // Moves the cap up to the bottle's parent, keeping its world pose, so it no longer sits
        // under the parent recorded at start. FinalizeSubstage restores that parent.
        m_NitricAcidCapObj.transform.parent = m_NitricAcidObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Called from MoveToCompleted once the pipette reaches the acid bottle. The plunger button is
    /// highlighted and gets a PipetPlungerButtonControl.
    /// </summary>
    void Pipet5000PlungerButtonFirstStop()
    {
        m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP;
        m_CurrentUseObject = GetPlungerButton();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [11. 5000μl 피펫 팁을 이용해 blank-flask에 이동]
    public void MovePipet5000ToFlask()
    {
        m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK;
        m_CurrentUseObject = m_BlankFlaskObj;

        // Same reparenting as for the nitric acid cap, applied to the flask cap before the pipette
        // goes to the flask.
        m_FlaskCapObj.transform.parent = m_BlankFlaskObj.transform.parent;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Called from MoveToCompleted once the pipette reaches the flask. It reuses the plunger button
    /// with a new state, so the plunger handlers know a second stop is expected.
    /// </summary>
    void Pipet5000PlungerButtonSecondStop()
    {
        m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP;
        m_CurrentUseObject = GetPlungerButton();

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [13. 피펫을 폐기물 통으로 이동 ]
    public void MovePipet5000ToWasteBasket()
    {
        m_State = STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET;
        // The basket click in OnClickEvent moves the pipette there and arms the ejector button.
        m_CurrentUseObject = m_WasteBasketObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [14. 폐기물 통에 팁 버리기]
    public void EjectPipet5000Tip()
    {
        m_State = STDBLABKSTATE.EJECT_PIPET_5000_TIP;
        m_CurrentUseObject = m_Pipet5000EjectButtonObj;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [15. 증류수를 blank-flask에 이동]
    public void MoveDistilledWaterToBlankFlask()
    {
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;

        // Both are read before the bottle moves, so the return step can bring it back to this
        // pose.
        m_DistilledWaterOriginPosition = m_CurrentUseObject.transform.position;
        m_DistilledWaterOriginRotate = m_CurrentUseObject.transform.localEulerAngles;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [16. 증류수를 플라스크에 채우기]
    //-- LiquidVolume 버튼을 누르는 동안 증류수를 플라스크로 공급
    public void FillDistilledWaterToBlankFlask()
    {
        m_State = STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;

        // CompleteHighLight attaches a ButtonPressTimeChecker to the bottle. Presses then arrive
        // through PressTimeEvent.
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    //-- [17. 증류수병을 처음 위치로 이동]
    public void MoveDistIlledWaterOriginPosition()
    {
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION;
        m_CurrentUseObject = m_DistilledWaterObj;

        // Skips the highlight and starts the return move at once. MoveToCompleted's default branch
        // then completes the step.
        MoveToObject();
    }

    #endregion


    #region Private method

    //-- Highlight obj control
    void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // Toggles every Highlighter in obj and its children, then calls callback synchronously.
        // When CompleteHighLight is the callback, the input component is attached before the step
        // method returns.
        Highlighter[] childHighlighter = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter subHiglighter in childHighlighter)
        {
            subHiglighter.enabled = enable ? true : false;
            subHiglighter.tween = enable ? true : false;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }

    //-- highlight click 대상 머스 constant 
    void HighlightClickObj(GameObject obj, bool enable, System.Action<GameObject> callback = null)
    {
        // Marks a picked object: an enabled highlighter shows a constant glow instead of a
        // flashing tween, and turning it off sets tween back on while disabling it.
        Highlighter[] childHighlighter = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter subHiglighter in childHighlighter)
        {
            subHiglighter.enabled = enable;
            subHiglighter.tween = !enable;       //enable 에 대한 반대
            subHiglighter.constant = enable;
        }
    }

    /// <summary>
    /// Attaches the input for the step just highlighted. Table moves use ToolObjectClickControl,
    /// the volume step uses PipetVolumeControl, the plunger steps use PipetPlungerButtonControl,
    /// the fill uses ButtonPressTimeChecker, and the remaining steps use SubStageObjectClickControl
    /// with a MeshCollider so they can be clicked.
    /// </summary>
    void CompleteHighLight(GameObject obj)
    {
        //-- interactionMode 따른 Obj 조작 제어
        if (m_InteractionMode)
        {
            switch (m_State)
            {
                case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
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
                case STDBLABKSTATE.OPEN_FLASK_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case STDBLABKSTATE.SELECT_PIPET_5000:
                    AddPipetObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    //-- Plunger Button MeshCollider Control
                    MeshColliderControl(GetPlungerButton(), true);
                    break;
                case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
                    // Sets the value CompletedPipetVolume will compare the dial against.
                    m_PipetVolumeValue = 5000;
                    AddPipetVolumeControl(m_CurrentUseObject);
                    break;
                case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                    m_SelectPipetTipContainerObj = m_CurrentUseObject;
                    // The click control goes on the child named "Pipette GreenBlue Tips Box", not
                    // on the container root.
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
                case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                    AddButtonPressTimeChecker(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                default:
                    break;
            }
        }
    }

    public void CompleteDragAction(GameObject obj, GameObject dragObj)
    {
        // Accepts a drop only on an object whose name contains "AAS_Table_Dummy". Any other drop
        // shows the warning and leaves the step and its drag control as they are, so the user can
        // retry.
        if (obj.name.Contains("AAS_Table_Dummy") == false)
        {
            m_WarningMessageBoxObj.SetActive(true);

            if (m_MessageText)
            {
                m_MessageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
            }
            return;
        }

        // Stops the dragged object's highlight before the drag control is removed.
        HighlightObj(dragObj, false, null);

        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraSubStageCenter);
                break;
            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                DestroySubStageObjectDragControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                // Returns without calling CompleteAction, so this drop path does not advance the
                // distilled-water step.
                return;
            default:
                break;
        }

        // Both the nitric acid and flask drops go through here, and DelayedAction starts the next
        // table move.
        CompleteAction();
    }

    // Click event 
    public void OnClickEvent(GameObject obj)
    {
        // Clicks are ignored while a table move is in progress.
        if (m_CurrentTargetObj != null)
        {
            return;
        }

        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                // Only the object named for this step reacts. The first click remembers it and
                // shows the target markers. A second click on it hides the markers and clears the
                // choice. The next target click goes to OnMovePositionClickEvent.
                if (obj.name == "NitricAcid")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            // 두번 선택한 오브젝트를 포커스 취소함.
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        // 첫번째 선택 오브젝트 기억.
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true);
                    }
                }
                break;
            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                if (obj.name == "AAS_Flask_100ml_blank")
                {
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            // 두번 선택한 오브젝트를 포커스 취소함.
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        // 첫번째 선택 오브젝트 기억.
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
                            // 두번 선택한 오브젝트를 포커스 취소함.
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightClickObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        // 첫번째 선택 오브젝트 기억.
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightClickObj(obj, true);
                    }
                }
                break;
            case STDBLABKSTATE.OPEN_NITRICACID_CAP:
                // The highlight and the click control are removed before the animation plays, so
                // the cap cannot be clicked twice. The step completes from the animation event in
                // CompletedAni.
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(m_NitricAcidCappAni);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;
            case STDBLABKSTATE.OPEN_FLASK_CAP:
                HighlightObj(m_CurrentUseObject, false, null);
                AnimationControl(m_BlankFlaskCappAni);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;
            case STDBLABKSTATE.SELECT_PIPET_5000:
                HighlightObj(m_CurrentUseObject, false, null);
                // The clip is played by name. Its completion arrives through CompletedAni's
                // "Pipette5000MoveToTipBox" case, which moves the camera, and MoveCameraComplete
                // then completes the step.
                AnimationControl(m_Pipet5000Obj.GetComponent<Animation>(), "Pipette5000_MoveToTipBox");
                DestroyPipetObjectClickControl(m_CurrentUseObject);
                //-- Plunger Button MeshCollider Control
                MeshColliderControl(GetPlungerButton(), false);
                break;
            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                HighlightObj(m_CurrentUseObject, false, null);
                // The tip is parented to the pipette only when the animation reports
                // "Pipette5000TipMount".
                AnimationControl(m_Pipet5000Obj.GetComponent<Animation>(), "Pipette5000TipMount");
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                break;
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                HighlightObj(m_CurrentUseObject, false, null);
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                // MoveToObject picks the path and destination from m_State, and MoveToCompleted
                // then starts the plunger step.
                MoveToObject();
                break;
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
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
                // Moves the pipette to the basket's "PipetReadyPosition". At the same time the
                // ejector button gets its control, so ejecting does not wait for the move to
                // finish.
                MovePipetToWasteBasket(GetSelectPipette(), obj, m_PipetSpline, MoveToCompleted);
                AddPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
                break;
            default:
                break;
        }
    }

    //-- object를 이동한 callback  -> Game manager 에 통보 move event call
    public void OnMovePositionClickEvent(GameObject target)
    {
        // A target click without a selected object, or during a table move, is ignored.
        if (m_FirstSelectObject == null || m_CurrentTargetObj != null)
        {
            return;
        }

        // Set before the tween starts, so further clicks are ignored until
        // MoveToMovePositionCompleted clears it.
        m_CurrentTargetObj = target;

        // Only these names are added to m_TableObjectList, so only their labels stay hidden while
        // Alt is held.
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

        //-- 이동할 object의 위치와  목표 object 의 포지션으로 이동
        MoveObjectToTarget(m_FirstSelectObject, target, m_defaultSpline, MoveToMovePositionCompleted);


        // Hides the target markers and the picked object's glow right away, while the move tween
        // runs.
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        HighlightClickObj(m_FirstSelectObject, false);
    }

    //-- Animation completed Event
    public void CompletedAni(string eventString)
    {
        // Handles animation events by their string. Any event not named here completes the current
        // step.
        switch (eventString)
        {
            case "Pipette5000MoveToTipBox":
                MoveCamera(m_MoveCameraGreenBluePipetTip);
                break;
            case "Pipette5000TipMount":
                //-- 팁을 선택한 피펫의 자식으로 변경
                GameObject pipetTip = GetPipetTip();
                if (pipetTip)
                {
                    GameObject selectPipet = GetSelectPipette();
                    if (selectPipet)
                    {
                        pipetTip.transform.parent = GetSelectPipette().transform;
                        // With the tip now under the pipette, this puts it at local (0, 0, 0.167)
                        // relative to the pipette.
                        pipetTip.transform.localPosition = new Vector3(0f, 0f, 0.167f);  //-> 변경 후 Offset값 Local Pipette Position 0.0f, y,z 원상태
                    }
                }
                // The camera move ends in MoveCameraComplete's MOUNT_PIPET_5000_TIP case, which
                // completes the step.
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;
            default:
                CompleteAction();
                break;
        }
    }

    public void CompletedPipetVolume(int value)
    {
        // A dial report that does not match shows the warning and keeps the highlight and the
        // control, so the user can set it again. For example, 1000 compared with 5000 takes this
        // path and the step stays put.
        if (value != m_PipetVolumeValue)
        {
            m_WarningMessageBoxObj.SetActive(true);
            if (m_MessageText)
            {
                m_MessageText.text = "설정한 값이 5ml(5000μl)가 아닙니다. 다시 설정해 주세요.";
            }
            HighlightObj(m_CurrentUseObject, true, null);
        }
        else
        {
            HighlightObj(m_CurrentUseObject, false, null);

            switch (m_State)
            {
                case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
                    // The control is removed only when the value matches, which stops further
                    // reports.
                    DestroyPipetVolumeControl(m_CurrentUseObject);
                    break;
                default:
                    break;
            }

            CompleteAction();
        }
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }
    #endregion

    //-- Object add & destroy control
    #region ObjectClickControl
    void AddObjectClickControl(GameObject obj)
    {
        // Adds the component only when it is missing, so a repeated call leaves a single control.
        if (obj == null)
        {
            return;
        }
        /// 셋팅할 오브젝트에 이미 클릭컨트롤이 있는 지 검사한다
        var control = obj.GetComponent<ToolObjectClickControl>();
        if (control == null)
        {
            obj.AddComponent<ToolObjectClickControl>();
        }
    }

    void DestroyObjectClickControl(GameObject obj)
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
    /// The same add-if-missing pattern, for PracticeCapObjectClickControl.
    /// </summary>
    void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        /// 셋팅할 오브젝트에 이미 클릭컨트롤이 있는 지 검사한다
        var control = obj.GetComponent<PracticeCapObjectClickControl>();
        if (control == null)
        {
            obj.AddComponent<PracticeCapObjectClickControl>();
        }
    }

    void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var control = obj.GetComponent<PracticeCapObjectClickControl>();
        if (control != null)
        {
            Destroy(control);
        }
    }

    void AddSubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Adds a drag component and registers CompleteDragAction as its drop callback.
        SubStageObjectDragControl instance = obj.AddComponent<SubStageObjectDragControl>();
        instance.AASSetCallback(CompleteDragAction);
    }

    void DestroySubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectDragControl control = obj.GetComponent<SubStageObjectDragControl>();
        if (control)
        {
            Destroy(control);
        }
    }

    /// <summary>
    /// Adds a MeshCollider when the object has none, so enabling always leaves a collider in place,
    /// then sets its enabled flag.
    /// </summary>
    void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        var colider = obj.GetComponent<MeshCollider>();
        if (colider == null)
        {
            colider = obj.AddComponent<MeshCollider>();
        }
        colider.enabled = enabled;
    }

    /// <summary>
    /// With no name, the click control goes on obj itself. With a name, it goes on the first
    /// Highlighter descendant whose name matches exactly, and if none matches nothing is added.
    /// ReferenceMaterialsObj points the control back at this stage's GameObject.
    /// </summary>
    void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl control;

        if (selectObjectName == null)
        {
            control = obj.GetComponent<SubStageObjectClickControl>();
            if (control == null)
            {
                control = obj.AddComponent<SubStageObjectClickControl>();
            }
            control.ReferenceMaterialsObj = this.gameObject;
        }
        else
        {
            Highlighter[] childHighlighter = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter subHiglighter in childHighlighter)
            {
                if (subHiglighter.name == selectObjectName)
                {
                    control = subHiglighter.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (control == null)
                    {
                        control = subHiglighter.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    control.ReferenceMaterialsObj = this.gameObject;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors AddSubStageObjectClickControl, removing the control from obj itself or from the
    /// first Highlighter descendant with the given name.
    /// </summary>
    void DestroySubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl control;

        if (selectObjectName == null)
        {
            control = obj.GetComponent<SubStageObjectClickControl>();
            if (control)
            {
                Destroy(control);
            }
        }
        else
        {
            Highlighter[] childHighlighter = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter subHiglighter in childHighlighter)
            {
                if (subHiglighter.name == selectObjectName)
                {
                    control = subHiglighter.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (control)
                    {
                        Destroy(control);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Adds a click control to the first object in obj's hierarchy whose name contains
    /// "Digital_Pipet_Button" and another to the pipette root, both pointing back at this stage's
    /// GameObject.
    /// </summary>
    void AddPipetObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl control;
        Transform[] childTransform = obj.GetComponentsInChildren<Transform>();
        foreach (var subTransform in childTransform)
        {
            if (subTransform.name.Contains("Digital_Pipet_Button"))
            {
                control = subTransform.gameObject.GetComponent<SubStageObjectClickControl>();
                if (control == null)
                {
                    control = subTransform.gameObject.AddComponent<SubStageObjectClickControl>();
                }
                control.ReferenceMaterialsObj = this.gameObject;
                control = null;
                break;
            }
        }

        control = obj.GetComponent<SubStageObjectClickControl>();
        if (control == null)
        {
            control = obj.AddComponent<SubStageObjectClickControl>();
        }
        control.ReferenceMaterialsObj = this.gameObject;
    }

    /// <summary>
    /// Removes both controls added by AddPipetObjectClickControl: the one on the first matching
    /// button and the one on the root.
    /// </summary>
    void DestroyPipetObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl control;
        Transform[] childTransform = obj.GetComponentsInChildren<Transform>();
        foreach (var subTransform in childTransform)
        {
            if (subTransform.name.Contains("Digital_Pipet_Button"))
            {
                control = subTransform.gameObject.GetComponent<SubStageObjectClickControl>();
                if (control)
                {
                    Destroy(control);
                }
                control = null;
                break;
            }
        }

        control = obj.GetComponent<SubStageObjectClickControl>();
        if (control)
        {
            Destroy(control);
        }
    }

    //-- 5000μl pipet volume control add & destroy
    void AddPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetVolumeControl control;
        // The control lives on the lock object's parent, and CompletedPipetVolume receives the
        // value the dial reports.
        control = obj.transform.parent.GetComponent<PipetVolumeControl>();
        if (control == null)
        {
            control = obj.transform.parent.gameObject.AddComponent<PipetVolumeControl>();
        }
        control.SetCallback(CompletedPipetVolume);
    }

    void DestroyPipetVolumeControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetVolumeControl control;
        control = obj.transform.parent.GetComponent<PipetVolumeControl>();
        if (control)
        {
            Destroy(control);
        }
    }
    //-- Pipet Plunger Button Click Control (FirtStop,SecondStop,ReleasePosition, ReleasePosition)
    void AddPipetPlungerButtonControl(GameObject obj)
    {

        if (obj == null)
        {
            return;
        }

        //-- disable wheel control while the plunger button is used
        PipetteWheelControl WheelControl = obj.transform.GetComponent<PipetteWheelControl>();
        if (WheelControl != null)
        {
            WheelControl.enabled = false;
        }


        // Adds the plunger control if it is missing and hands it this component, so its presses
        // reach the SetFirstStop, SetSecondStop and release methods.
        PipetPlungerButtonControl control;
        control = obj.transform.GetComponent<PipetPlungerButtonControl>();
        if (control == null)
        {
            control = obj.transform.gameObject.AddComponent<PipetPlungerButtonControl>();
        }
        control.SubStageAASStandardMaterial = this.gameObject.GetComponent<SubStageAASStandardMaterial>();
    }

    void DestroyPipetPlungerButtonControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PipetPlungerButtonControl control;
        control = obj.GetComponent<PipetPlungerButtonControl>();
        if (control)
        {
            Destroy(control);
        }
    }

    //-- Button Press Time Checker Control add & destroy
    void AddButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker control;
        control = obj.transform.GetComponent<ButtonPressTimeChecker>();
        if (control == null)
        {
            control = obj.transform.gameObject.AddComponent<ButtonPressTimeChecker>();
        }
        // The checker gets this component so its press times reach PressTimeEvent.
        control.SubStageAASStandardMaterial = this.gameObject.GetComponent<SubStageAASStandardMaterial>();
    }

    void DestroyButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker control;
        control = obj.GetComponent<ButtonPressTimeChecker>();
        if (control)
        {
            Destroy(control);
        }
    }

    //-- tip ejector button enable control
    void AddPipetTipEjectorButtonControl(GameObject obj)
    {

        if (obj == null)
        {
            return;
        }

        // Adds the ejector control if it is missing. It is removed again in
        // MovePipetToPipetStandCompleted and in FinalizeSubstage.
        PracticePipetTipEjectorButtonControl control;
        control = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
        if (control == null)
        {
            control = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
        }
    }

    void DestroyPipetTipEjectorButtonControl(GameObject obj)
    {

        if (obj == null)
        {
            return;
        }

        PracticePipetTipEjectorButtonControl control;
        control = obj.GetComponent<PracticePipetTipEjectorButtonControl>();

        if (control)
        {
            Destroy(control);
        }
    }

    //---------------Alt key action range----------------
    void ShowHideLabel(bool show)
    {
        //-- Origin Label active true 처리
        for (int i = 0; i < m_LabelObjectList.Length; i++)
        {
            // Each label must have a parent, because its parent's name is matched against the
            // names of objects already placed on the table.
            var item = m_LabelObjectList[i];

            // On show, a label is switched on and then switched off again if its parent matches a
            // placed object. For example, after the nitric acid bottle is placed, a label whose
            // parent is named "NitricAcid" stays hidden while Alt is held.
            if (show)
            { 
                //-- 라벨 기본 - 활성화
                item.SetActive(show);

                //-- active label object remove
                for (int j = 0; j < m_TableObjectList.Count; j++)
                {
                    var tableObj = m_TableObjectList[j];
                    if ((item.transform.parent).name == tableObj.name)
                    {
                        item.SetActive(!show);
                        break;
                    }
                }
            }
            else
            {
                //-- Label 은 Alt key 누름에 따라 setactive 상태를 적용
                item.SetActive(show);
            }
        }
    }

    /// <summary>
    /// For the current step this moves the path's StartAnchor to where the moving object is now,
    /// and its EndAnchor to a named child of the target or to a recorded origin. It then tweens
    /// along the path, with MoveToCompleted deciding what follows.
    /// </summary>
    void MoveToObject()
    {  
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                //-- 이동 경로 위치를 변경
                SplineAnchor[] childAnchors = m_Pipet1000ToNitricAcidSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var subAchor in childAnchors)
                {
                    //-- 초기위치 변경
                    if (subAchor.name == "StartAnchor")
                    {
                        subAchor.gameObject.transform.position = m_Pipet5000Obj.transform.position;
                    }

                    //-- 최종 위치 변경
                    if (subAchor.name == "EndAnchor")
                    {
                        // The pipette's destination is the bottle's "PipetPosition" child, so each
                        // target prefab needs one.
                        GameObject pipetPosition = m_NitricAcidObj.transform.Find("PipetPosition").gameObject;
                        if (pipetPosition)
                        {
                            subAchor.gameObject.transform.position = pipetPosition.transform.position;
                        }
                    }
                }

                TweenMoveTo(m_Pipet1000ToNitricAcidSpline, m_Pipet5000Obj.transform, MoveToCompleted);
                break;
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
                //-- 이동 경로 위치를 변경
                childAnchors = m_Pipet1000ToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var subAchor in childAnchors)
                {
                    //-- 초기위치 변경
                    if (subAchor.name == "StartAnchor")
                    {
                        subAchor.gameObject.transform.position = m_Pipet5000Obj.transform.position;
                    }

                    //-- 최종 위치 변경
                    if (subAchor.name == "EndAnchor")
                    {
                        GameObject pipetPosition = m_BlankFlaskObj.transform.Find("PipetPosition").gameObject;
                        if (pipetPosition)
                        {
                            subAchor.gameObject.transform.position = pipetPosition.transform.position;
                        }
                    }
                }

                TweenMoveTo(m_Pipet1000ToFlaskSpline, m_Pipet5000Obj.transform, MoveToCompleted);
                break;
            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
                //-- 이동 경로 위치를 변경
                childAnchors = m_Pipet5000ToHomeSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var subAchor in childAnchors)
                {
                    //-- 초기위치 변경
                    if (subAchor.name == "StartAnchor")
                    {
                        subAchor.gameObject.transform.position = m_Pipet5000Obj.transform.position;
                    }
                }

                // Rotates the pipette back to m_PipetOriginRotate while it travels home, with both
                // running for m_DefaultTransitionTime.
                TweenRotateMoveTo(m_Pipet5000ToHomeSpline, m_Pipet5000Obj.transform, m_PipetOriginRotate, MoveToCompleted);
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                //-- 이동 경로 위치를 변경
                childAnchors = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var subAchor in childAnchors)
                {
                    //-- 초기위치 변경
                    if (subAchor.name == "StartAnchor")
                    {
                        subAchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }

                    //-- 최종 위치 변경
                    if (subAchor.name == "EndAnchor")
                    {
                        // The bottle's destination is the flask's "DistilledWaterPosition" child.
                        GameObject pipetPosition = m_BlankFlaskObj.transform.Find("DistilledWaterPosition").gameObject;
                        if (pipetPosition)
                        {
                            subAchor.gameObject.transform.position = pipetPosition.transform.position;
                        }
                    }
                }

                TweenMoveTo(m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, MoveToCompleted);
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
                //-- 이동 경로 위치를 변경
                childAnchors = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var subAchor in childAnchors)
                {
                    //-- 초기위치 변경
                    if (subAchor.name == "StartAnchor")
                    {
                        subAchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }

                    //-- 최종 위치 변경
                    if (subAchor.name == "EndAnchor")
                    {
                        // Sends the bottle back along the same spline to the pose recorded in
                        // MoveDistilledWaterToBlankFlask, turning it to the recorded angles on the
                        // way.
                        subAchor.gameObject.transform.position = m_DistilledWaterOriginPosition;
                    }
                }

                TweenRotateMoveTo(m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, m_DistilledWaterOriginRotate, MoveToCompleted);
                break;
            default:
                break;
        }
    }

    void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {

        //-- 이동 경로 위치를 변경
        SplineAnchor[] childAnchors = spline.GetComponentsInChildren<SplineAnchor>();


        foreach (var subAchor in childAnchors)
        {
            //-- 초기위치 변경
            if (subAchor.name == "StartAnchor")
            {
                subAchor.gameObject.transform.position = pipetObj.transform.position;
            }

            //-- 최종 위치 변경
            if (subAchor.name == "EndAnchor")
            {
                //PipetReadyPosition 
                GameObject pipetPosition = target.transform.Find("PipetReadyPosition").gameObject;
                if (pipetPosition)
                {
                    subAchor.gameObject.transform.position = pipetPosition.transform.position;
                }
            }
        }

        // Runs the tween from the spline's start (0) to its end (1) over m_DefaultTransitionTime
        // with ease-in-out and no loop, then calls callback.
        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, m_DefaultTransitionTime, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);
    }

    void MovePipetToPipetStand(GameObject pipetObj, Spline spline, System.Action<GameObject> callback)
    {
        //-- 이동 경로 위치를 변경
        SplineAnchor[] childAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var subAchor in childAnchors)
        {
            //-- 초기위치 변경
            if (subAchor.name == "StartAnchor")
            {
                subAchor.gameObject.transform.position = pipetObj.transform.position;
            }

            //-- 최종 위치 변경
            if (subAchor.name == "EndAnchor")
            {
                // Only "Pipette5000" has a recorded stand position. Any other pipette keeps the
                // authored EndAnchor.
                switch (pipetObj.name)
                {
                    case "Pipette5000":
                        subAchor.gameObject.transform.position = m_Pipet5000OriginPos;
                        break;
                    default:
                        break;
                }
                
            }
        }
        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, m_DefaultTransitionTime, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);

        // The rotation coroutine runs alongside the spline tween, and both last
        // m_DefaultTransitionTime.
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, null));
    }

    void TweenMoveTo(Spline spline, Transform source, System.Action<GameObject> callback)
    {
        Tween.Spline(spline, source, 0f, 1f, false, m_DefaultTransitionTime, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);
    }

    void TweenRotateMoveTo(Spline spline, Transform source, Vector3 rotate, System.Action<GameObject> callback)
    {
        Tween.Spline(spline, source, 0f, 1f, false, m_DefaultTransitionTime, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);

        // Rotates alongside the spline tween. The callback is tied to the tween, not to the
        // rotation.
        StartCoroutine(RotateObj(source, rotate, null));
    }

    public void SetCallback(UnityAction doneAction)
    {
        // Stored until DelayedAction reaches a terminal step, where it is called once and then
        // cleared.
        m_DoneAction = doneAction;
    }

    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    /// <summary>
    /// 피펫 상태 값 설정(First,Second,Reles)
    /// </summary>
    public void SetPipetStatus(Pipette_Stat state)
    {
        m_PipetState = state;
    }


    /// <summary>
    /// Plunger Button을 first stop 까지 누름
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        // Presses the plunger 0.021 deeper in local z over 0.5 s. The state becomes FirstStop only
        // after the travel ends. For example, z = 0 moves to z = 0.021.
        GameObject pipetPlungerButton = GetSelectPipette().transform.GetChild(0).gameObject;
        Vector3 originPosition = pipetPlungerButton.transform.localPosition;
        Vector3 firstPosition = new Vector3(pipetPlungerButton.transform.localPosition.x, pipetPlungerButton.transform.localPosition.y, pipetPlungerButton.transform.localPosition.z + 0.021f);

        StartCoroutine(PlungerButtonMove(pipetPlungerButton, true, originPosition, firstPosition, m_PipetVolumeButtonPressTime, () =>
        {
            SetPipetStatus(Pipette_Stat.FirstStop);
        }));
    }

    /// <summary>
    /// Plunger Button을 second stop 까지 누르고 플라스크 용액량을 올림
    /// </summary>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        GameObject pipetPlungerButton = GetPlungerButton();
        Vector3 originPosition = pipetPlungerButton.transform.localPosition;
        // Presses 0.025 from the current position, deeper than the first stop.
        Vector3 firstPosition = new Vector3(pipetPlungerButton.transform.localPosition.x, pipetPlungerButton.transform.localPosition.y, pipetPlungerButton.transform.localPosition.z + 0.025f);

        StartCoroutine(PlungerButtonMove(pipetPlungerButton, true, originPosition, firstPosition, m_PipetVolumeButtonPressTime, () =>
        {
            SetPipetStatus(Pipette_Stat.SecondStop);
            // With a 0 delay, Invoke runs the flask level rise on a later update, after this
            // callback has returned.
            Invoke("FlaskLiquidVolumeControl", 0f);
        }));
    }

    /// <summary>
    /// first stop 에서 Plunger Button을 release position 까지 이동
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        GameObject pipetPlungerButton = GetPlungerButton();
        Vector3 originPosition = pipetPlungerButton.transform.localPosition;   //Vector3 startPos
        Vector3 firstReleasePosition = new Vector3(pipetPlungerButton.transform.localPosition.x, pipetPlungerButton.transform.localPosition.y, pipetPlungerButton.transform.localPosition.z - 0.021f); //Vector3 endPos

        // The highlight and the plunger control are removed before the button moves back, so no
        // further press is taken during the release.
        HighlightObj(obj, false, null);
        DestroyPipetPlungerButtonControl(m_CurrentUseObject);

        // Moves back 0.021 over 1.5 s. CompleteAction then lets DelayedAction start
        // MovePipet5000ToFlask. The full cycle traced: z 0 → 0.021 → 0 → 0.025 → 0.
        StartCoroutine(PlungerButtonMove(pipetPlungerButton, true, originPosition, firstReleasePosition, m_DefaultTransitionTime, () =>
        {
            SetPipetStatus(Pipette_Stat.ReleasePosition);
            CompleteAction();
        }));
    }

    /// <summary>
    /// Plunger Button release state
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        GameObject pipetPlungerButton = GetPlungerButton();
        Vector3 originPosition = pipetPlungerButton.transform.localPosition;   //Vector3 startPos
        Vector3 firstPosition = new Vector3(pipetPlungerButton.transform.localPosition.x, pipetPlungerButton.transform.localPosition.y, pipetPlungerButton.transform.localPosition.z - 0.025f); //Vector3 endPos

        HighlightObj(obj, false, null);
        DestroyPipetPlungerButtonControl(m_CurrentUseObject);

        // Moves back 0.025 over 0.5 s and sets the state to None. In the second-stop step
        // DelayedAction then fires m_DoneAction.
        StartCoroutine(PlungerButtonMove(pipetPlungerButton, true, originPosition, firstPosition, m_PipetVolumeButtonPressTime, () =>
        {
            SetPipetStatus(Pipette_Stat.None);
            CompleteAction();
        }));
    }

    /// <summary>
    /// Acts only while the flask is being filled. Each press event turns on the stream emitter,
    /// restarts the flow, and raises the flask level by the press time through LiquidVolumeControl.
    /// </summary>
    public void PressTimeEvent(GameObject target, float pressTime, bool press)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                m_CalcPressTime = pressTime;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                // The 4 passed here is a literal third argument to LiquidFlow.Init.
                liquidFlow.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, 4f);
                liquidFlow.Show();
                LiquidVolumeControl(m_BlankFlaskObj, m_CalcPressTime, press, LiquidVolumeComplete, ObiCompleted);
                break;
            default:
                break;
        }
    }
    #endregion

    #region Pipette Tip Ejector control
    /// <summary>
    /// 피펫 팁 배출 버튼 상태 값(Press,Releases)
    /// </summary>
    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }

    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        // The pipette is resolved from the button's parent name. A button under any other parent
        // is ignored and the state is not recorded.
        GameObject selectObj = GetSelectPipette(EjectorBtnObj);
        if (selectObj == null)
        {
            return;
        }

        //-- 상태 기억
        m_PipetEjectorState = state;


        switch (m_PipetEjectorState)
        {
            //-- 배출 버튼을 눌렀을 때 
            case Pipette_Ejector_Stat.Press:
                {
                    //-- 팁 분리를 위해 kinematic 해제
                    Rigidbody bodyRigidbody;
                    // The mounted tip must be a direct child of the pipette named "Pipette_Tips".
                    // Making its rigidbody non-kinematic hands it to physics when the button is
                    // pressed.
                    Transform pipettips = selectObj.transform.Find("Pipette_Tips");
                    bodyRigidbody = pipettips.gameObject.GetComponent<Rigidbody>();
                    if (bodyRigidbody)
                    {
                        bodyRigidbody.isKinematic = false;
                    }
                }
                break;

            //-- 배출 버튼을 눌러 팁을 분리하였을 때 
            case Pipette_Ejector_Stat.None:
                {
                    //-- 팁 분리될 경우 kineimatic 참 처리 밑 폐기
                    Rigidbody bodyRigidbody;
                    Transform pipettips = selectObj.transform.Find("Pipette_Tips");
                    // On release the tip moves under the basket and turns kinematic again, so it
                    // stays there, while the pipette is tweened back to its stand.
                    pipettips.parent = m_WasteBasketObj.transform;
                    bodyRigidbody = pipettips.gameObject.GetComponent<Rigidbody>();
                    if (bodyRigidbody)
                    {
                        bodyRigidbody.isKinematic = true;
                    }

                    //-- pipette stand 위치로 이동
                    MovePipetToPipetStand(selectObj, m_PipetSpline, MovePipetToPipetStandCompleted);

                    //-- 배출 버튼 하이라이트 끄기
                    HighlightClickObj(EjectorBtnObj, false, null);
                }

                // The ejector release also resets the plunger state to None.
                m_PipetState = Pipette_Stat.None;
                break;
            default:
                break;
        }
    }

    //-- pipette eject button 눌림 setting here
    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        GameObject selectedPipet = GetSelectPipette(obj);

        if (selectedPipet == null)
        {
            return;
        }

        GameObject pipetPlungerButton = selectedPipet.transform.GetChild(0).gameObject;
        Vector3 orgPosition = obj.transform.localPosition;
        // Moves the ejector button 0.01 along local z over 0.5 s. The ejector state becomes Press
        // only after the travel ends.
        Vector3 eleapsePos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);

        StartCoroutine(PlungerButtonMove(obj, orgPosition, eleapsePos, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));
    }

    //-- pipette eject button 눌림 해제 setting here
    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        Vector3 orgPosition = obj.transform.localPosition;
        // Moves the button back by 0.01, then runs the release branch of SetPipetEjectorStatus.
        Vector3 eleapsePos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);

        StartCoroutine(PlungerButtonMove(obj, orgPosition, eleapsePos, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));
    }
    #endregion 

    //-- Camera Control Added
    void MoveCamera(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Points the camera at obj's transform in look-at mode. MoveCameraComplete runs when it
        // arrives.
        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    void MoveCameraComplete()
    {
        // Only the states listed here continue after the camera arrives. For other states, such as
        // the table moves, the camera move has no follow-up.
        switch (m_State)
        {
            case STDBLABKSTATE.SELECT_PIPET_5000:
                CompleteAction();
                break;
            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
                CompleteAction();
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                CompleteAction();
                break;
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                //-- 증류수병을 처음 위치로 이동
                MoveDistIlledWaterOriginPosition();
                break;
            default:
                break;
        }
    }

    void AnimationControl(Animation ani, string name = null)
    {
        // With no Animation component the step completes at once instead of waiting for an
        // animation event.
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

    void FlaskLiquidVolumeControl()
    {
        // The level increase depends on the pipette's name, and a name not listed adds nothing.
        LiquidVolume liquidVolume = m_BlankFlaskObj.GetComponentInChildren<LiquidVolume>();
        float addFlaskLiquidVolume = 0f;

        string pipetName = GetSelectPipette().name;

        switch (pipetName)
        {
            case "Pipette5000":
                addFlaskLiquidVolume = 0.11f;
                break;
            case "Pipette1000":
                addFlaskLiquidVolume = 0.1f;
                break;
            case "Pipette100":
                addFlaskLiquidVolume = 0.09f;
                break;
        }

        // The coroutine limits the rise to 0.001 once the level is above 0.08. For example, level
        // 0 rises to 0.11, while 0.2 rises only to 0.201.
        StartCoroutine(AnimationFlaskLiquidVolume(liquidVolume, addFlaskLiquidVolume, m_FlaskLiquidVolumeTime, null));
    }

    void CompleteAction()
    {
        // Invoke with 0 delay runs DelayedAction on a later update, so the callback that finished
        // the step returns before the next step changes m_State.
        Invoke("DelayedAction", 0f);
    }

    void DelayedAction()
    {
        // Finished steps listed here start the next step directly. The terminal ones further down
        // close the story message and fire m_DoneAction once, so the step after them comes from
        // whoever called SetCallback.
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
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
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                FillDistilledWaterToBlankFlask();
                break;
            case STDBLABKSTATE.OPEN_FLASK_CAP:
            case STDBLABKSTATE.SELECT_PIPET_5000:
            case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
            case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
            case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
            case STDBLABKSTATE.EJECT_PIPET_5000_TIP:
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
                if (m_DoneAction != null)
                {
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                    m_DoneAction();
                    m_DoneAction = null;
                }
                break;
            default:
                break;
        }
    }


    GameObject GetPlungerButton()
    {
        if (m_Pipet5000Obj == null)
        {
            return null;
        }
        // The plunger button is always child 0 of the 5000 pipette.
        return m_Pipet5000Obj.transform.GetChild(0).gameObject;
    }

    GameObject GetSelectPipette()
    {
        if (m_SelectPipetObj == null)
        {
            return null;
        }
        return m_SelectPipetObj;
    }

    GameObject GetSelectPipette(GameObject obj)
    {
        if (obj == null)
        {
            return null;
        }

        // obj must have a parent. Only a parent named "Pipette5000" resolves to a pipette.
        string name = obj.transform.parent.gameObject.name;

        switch (name)
        {
            case "Pipette5000":
                return m_Pipet5000Obj;
            default:
                return null;
        }
    }

    GameObject GetPipetTip()
    {
        if (m_SelectPipetTipContainerObj == null)
        {
            return null;
        }

        // The tip taken is the first child of the container's first child.
        return m_SelectPipetTipContainerObj.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
    }

    #region IEnumerator method

    IEnumerator HighlightObjForSeconds(GameObject obj, System.Action<GameObject> callback)
    {
        // Waits m_DefaultTransitionTime, then passes obj to callback.
        yield return new WaitForSeconds(m_DefaultTransitionTime);
        callback(obj);
    }

    IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback)
    {
        float elapsedTime = 0;
        while (elapsedTime <= m_DefaultTransitionTime)
        {
            elapsedTime += Time.deltaTime;
            // Each frame lerps from the current rotation toward the target with t = elapsed / 1.5,
            // so it eases in faster than a linear turn. Quaternion.Lerp clamps t, so the last
            // frame, where t is at least 1, lands exactly on the target.
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / m_DefaultTransitionTime);
            yield return null;
        };
        if (callback != null)
        {
            callback(source.gameObject);
        }
    }

    IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
    {
        float elapsedTime = 0;
        while (elapsedTime <= m_DefaultTransitionTime)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / m_DefaultTransitionTime);
            yield return null;
        };
        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// isCallback does not change the motion. The button moves from startPos to endPos and
    /// Vector3.Lerp clamps the final fraction to 1, so it stops exactly at endPos before done runs.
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
            done.Invoke();
        }
    }

    /// <summary>
    /// Same motion with a plain duration, and it always ends at endPos.
    /// </summary>
    IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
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
            done.Invoke();
        }
    }

    IEnumerator DeletePipetTip(GameObject obj, float elapse, UnityAction done)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;

            // Shrinks obj from scale 1 to 0 over elapse, then runs done.
            obj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, fracComplete);
            yield return null;
        }

        if (done != null)
        {
            done.Invoke();
        }
    }

    IEnumerator LiquidVolumeTurbulenceControl(LiquidVolume liquidVolume, float elapse, System.Action<GameObject> callback)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;
            // Calms the surface from 0.1 to 0 turbulence over elapse, then passes the liquid's own
            // GameObject to callback.
            liquidVolume.turbulence2 = Mathf.Lerp(0.1f, 0f, fracComplete);
            yield return null;
        }

        if (callback != null)
        {
            callback(liquidVolume.gameObject);
        }
    }

    IEnumerator AnimationFlaskLiquidVolume(LiquidVolume liquidVolume, float volume, float durationTime, System.Action<GameObject> callback)
    {
        float elapsedTime = 0;
        // The rise starts from the level at call time, so repeated dispenses add on top of each
        // other.
        float orgLevel = liquidVolume.level;

        if (orgLevel > 0.08f)
        {
            volume = 0.001f;
        }

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            liquidVolume.level = Mathf.Lerp(orgLevel, orgLevel + volume, elapsedTime / durationTime);
            yield return null;
        };
    }

    void AddOriginTransformList()
    {
        //-- messsagebox button 등록
        if ((bool)m_MessageButton)
        {
            // Also registers the warning box's close handler, which FinalizeSubstage removes
            // again.
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        }


        //-- NitricAcid
        if ((bool)m_NitricAcidObj)
        {
            // Records the world position and Euler angles. A null parent means FinalizeSubstage
            // leaves the object's parent as it is.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null));
        }

        //-- NitricAcidCap
        if ((bool)m_NitricAcidCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidCapObj, m_NitricAcidCapObj.transform.position, m_NitricAcidCapObj.transform.eulerAngles, m_NitricAcidCapObj.transform.parent.gameObject));
        }

        //-- BlankFlask
        if ((bool)m_BlankFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankFlaskObj, m_BlankFlaskObj.transform.position, m_BlankFlaskObj.transform.eulerAngles, null));
        }

        //-- FlaskCap
        if ((bool)m_FlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskCapObj, m_FlaskCapObj.transform.position, m_FlaskCapObj.transform.eulerAngles, m_FlaskCapObj.transform.parent.gameObject));
        }

        //-- DistilledWater
        if ((bool)m_DistilledWaterObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterObj, m_DistilledWaterObj.transform.position, m_DistilledWaterObj.transform.eulerAngles, null));
        }

        //-- Pipet5000
        if ((bool)m_Pipet5000Obj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, null));
        }

        //-- PipetTip5000
        if ((bool)m_PipetTipsBlueObj)
        {
            GameObject tempObj = null;
            // Every tip in the box gets its own entry, so tips taken or thrown away are restored
            // with their original parent.
            for (int i = 0; i < m_PipetTipsBlueObj.transform.childCount; i++)
            {
                tempObj = m_PipetTipsBlueObj.transform.GetChild(i).gameObject;
                m_OriginTransformList.Add(new ObjectOriginTransform(tempObj, tempObj.transform.position, tempObj.transform.eulerAngles, tempObj.transform.parent.gameObject));
            }
        }
    }

    void MoveObjectToTarget(GameObject obj, GameObject targetObj, Spline spline, System.Action<GameObject> callback)
    {
        //-- 이동 경로 위치를 변경
        SplineAnchor[] childAnchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var subAchor in childAnchors)
        {

            //-- 초기위치 변경
            if (subAchor.name == "StartAnchor")
            {
                // The object moves straight from its current position to the target's position
                // along the default spline.
                subAchor.gameObject.transform.position = obj.transform.position;
            }

            //-- 최종 위치 변경
            if (subAchor.name == "EndAnchor")
            {
                subAchor.gameObject.transform.position = targetObj.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, m_DefaultTransitionTime, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);
    }

    void MoveToMovePositionCompleted(GameObject target)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
                // The camera move for the nitric acid step runs at the same time as
                // CompleteAction, which starts the flask step straight away.
                DestroyObjectClickControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraSubStageCenter);
                break;
            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
                DestroyObjectClickControl(m_CurrentUseObject);
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
                DestroyObjectClickControl(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;
            default:
                break;
        }

        // 이전 object 를 찾아 없어지기 전 oldIndex 를 초기화 하고, 다른 object source 좌표를 변경.
        int oldIndex = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name);
        if (oldIndex >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }
        // 이동한 object 변수를 배열로 기억 후, 이동된 위치의 인덱스 기억.
        int index = 0;
        // The slot index comes from the target list, and the placed object's name is stored in
        // that slot.
        index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);          //-- 타겟 객체가 누적된 객체 위치 검사 
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_FirstSelectObject.name);

        // The selection and the target are cleared only after the move tween finishes; clicks
        // during the move are ignored.
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;
        CompleteAction();
    }

    void MoveToCompleted(GameObject target)
    {
        switch (m_State)
        {
            // Reaching the acid bottle starts the first-stop plunger step, and reaching the flask
            // starts the second-stop step.
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
                Pipet5000PlungerButtonFirstStop();
                break;
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
                Pipet5000PlungerButtonSecondStop();
                break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                //-- rotate to move camera
                StartCoroutine(RotateObj(target.transform, new Vector3(-172f, -90f, 90f), RotateCompleted));
                break;
            default:
                // Any other move, such as the bottle's return or the trip to the basket, simply
                // completes the step.
                CompleteAction();
                break;
        }
    }

    void RotateCompleted(GameObject target)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
                // The flask needs a "ZoomInPosition" child. MoveCameraComplete then completes the
                // step, which starts the fill.
                GameObject zoomInPosition = m_BlankFlaskObj.transform.Find("ZoomInPosition").gameObject;
                MoveCamera(zoomInPosition);
                break;
            default:
                break;
        }
    }

    void MovePipetToPipetStandCompleted(GameObject target)
    {
        // The ejector control is removed once the pipette is back at its stand, so the button
        // cannot eject again, and then the current step completes.
        DestroyPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
        CompleteAction();
    }

    void LiquidVolumeControl(GameObject obj, float calcTime, bool press, System.Action<GameObject> callback, System.Action<GameObject> obiCallback = null)
    {
        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();

        // With no LiquidVolume, or a level of exactly the full mark 0.421, both callbacks run
        // immediately and nothing changes.
        if (liquidVolume == null || liquidVolume.level == 0.421f)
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

        float level = 0.10525f;
        // 0.10525 is 0.421 / 4, so 4 s of pressing fills an empty flask. For example, a 2 s press
        // adds 0.2105.
        float addLiquidVolume = calcTime * level;

        //-- filling
        if (liquidVolume.level < 0.421f)
        {
            m_DistilledWaterState = DISTILLEDWATERSTATE.FILLING;
            liquidVolume.level += addLiquidVolume;
            liquidVolume.turbulence2 = 0.1f;

            if (!press)
            {
                StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, 0.5f, null));
                if (obiCallback != null)
                {
                    obiCallback(obj);
                }
            }
        }

        //-- filled
        else if (liquidVolume.level >= 0.421f && m_DistilledWaterState == DISTILLEDWATERSTATE.FILLING)
        {
            m_DistilledWaterState = DISTILLEDWATERSTATE.FULL;
            liquidVolume.level = 0.421f;
            StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, 0.5f, callback));
            if (obiCallback != null)
            {
                obiCallback(obj);
            }
        }
    }

    void LiquidVolumeComplete(GameObject target)
    {
        // Stops the bottle's highlight and removes its press checker so no more water is added.
        // The camera return in MoveCameraComplete then sends the bottle back.
        HighlightObj(m_CurrentUseObject, false, null);
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                DestroyButtonPressTimeChecker(m_CurrentUseObject);
                MoveCamera(m_MoveCameraDistilledWaterBottle);
                break;
            default:
                break;
        }
    }

    void ObiCompleted(GameObject obj)
    {
        switch (m_State)
        {
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
                //-- 둥근 용액 오브 젝트 파티글 off
                m_DistilledWaterEmitterObj.SetActive(false);
                break;
            default:
                break;
        }
    }



    void PipetVolumeInit()
    {
        if (m_Pipet5000Obj != null)
        {
            Text[] childTexts = m_Pipet5000Obj.GetComponentsInChildren<Text>();
            foreach (var subText in childTexts)
            {
                // Only the first Text under the pipette whose name contains "Volume Text" is
                // reset.
                if (subText.name.Contains("Volume Text"))
                {
                    subText.text = "5000.0";
                    break;
                }
            }
        }
    }
    #endregion
}
