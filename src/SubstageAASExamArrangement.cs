/*
 * Runs an interactive arrangement stage in a laboratory scene. In it a pipet is tweened back along
 * a spline, the STD blank flask is picked up to the camera, laid on table targets or poured into
 * one of four waste hoppers, its cap is opened and closed, and two gas valves are turned with the
 * mouse wheel. PrepareSubstage must run first: it resets the flags, records starting transforms,
 * parks the pipet at its spline end and attaches the click and mouse-over components. Each move is
 * a spline tween plus rotation or scale coroutines whose completion callbacks start the next step
 * and write results into GEvaluation. FinalizeSubstage sets m_Finishing so late callbacks return,
 * halts motion, restores transforms and reports scores through UpdateStatus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;

public partial class SubstageAASExamArrangement : MonoBehaviour {
    /// <summary>
    /// Both values are read in PrepareSubstage before the pipet is placed on the spline end, so
    /// they hold its scene pose. The local angles are the rotation target when a pipet click starts
    /// the move back.
    /// </summary>
    private Vector3 m_Pipet1000OriginPosition, m_Pipet1000OriginRotate;

    /// <summary>
    /// MoveObjectToMainCamera writes the world Euler angles of the object it sends to the camera
    /// here, just before reparenting it under the camera.
    /// </summary>
    public Vector3      m_MoveObjectRotation = Vector3.zero;  

    // Gas Valve Object
    public GameObject m_AcetyleneGasValveObj;
    public GameObject m_AirGasValveObj;
    /// <summary>
    /// AnimationGasGageComplete matches the gage objects by their scene names "AcetyleneGage" and
    /// "AirGage". A gage with any other name still clears the busy flags, but its open state and
    /// evaluation flag are not toggled.
    /// </summary>
    public GameObject m_AcetyleneGasGageObj;
    public GameObject m_AirGasGageObj;

    // Pipet
    public GameObject m_Pipet1000Obj;
    /// <summary>
    /// The volume and ejection objects get the same click component as the pipet body. Their names
    /// share one case in OnClickEvent, so clicking any of the three starts the same pipet move.
    /// </summary>
    public GameObject m_Pipet1000VolumeObj;
    public GameObject m_Pipet1000EjectionObj;

    // STD Flask
    public GameObject m_STDFlaskGroupObj;
    /// <summary>
    /// Only the blank flask is shown and made clickable during the stage. The other three flasks
    /// are hidden by PrepareSubstage and shown again by FinalizeSubstage.
    /// </summary>
    public GameObject m_STDFlaskBlankObj;
    public GameObject m_STDFlask01mgObj;
    public GameObject m_STDFlask05mgObj;
    public GameObject m_STDFlask1mgObj;

    // STD Flask Cap
    public GameObject m_STDFlaskBlankCapObj;
    public GameObject m_STDFlask01mgCapObj;
    public GameObject m_STDFlask05mgCapObj;
    public GameObject m_STDFlask1mgCapObj;

    // Waste Hopper
    public GameObject m_WasteACIDHopperObj;
    /// <summary>
    /// The cap and door of each hopper are clickable like the body. Their names fall into the same
    /// case in OnClickEvent, so any of the three parts starts the pour into that hopper.
    /// </summary>
    public GameObject m_WasteACIDHopperCapObj;
    public GameObject m_WasteACIDHopperDoorObj;

    public GameObject m_WasteALKALIHopperObj;
    public GameObject m_WasteALKALIHopperCapObj;
    public GameObject m_WasteALKALIHopperDoorObj;

    public GameObject m_WasteORGANICHopperObj;
    public GameObject m_WasteORGANICHopperCapObj;
    public GameObject m_WasteORGANICHopperDoorObj;

    public GameObject m_WasteHALOGENHopperObj;
    public GameObject m_WasteHALOGENHopperCapObj;
    public GameObject m_WasteHALOGENHopperDoorObj;

    public GameObject m_LaboratoryObj;
    /// <summary>
    /// UpdateStatus sends the pipet, gas valve and acid arrangement results to this script.
    /// </summary>
    public ProctorLaboratoryArrangement m_LaboratoryArrangementScript;

    // Moving splines
    public Spline m_TablePipetToHomeSpline;
    /// <summary>
    /// This one spline is shared by the camera pick-up, the lay-down, both hopper moves and the
    /// return to the camera. Each move rewrites its StartAnchor and EndAnchor first, so the anchors
    /// hold whatever the latest call set.
    /// </summary>
    public Spline m_ObjectToCameraSpline;
    /// <summary>
    /// Cap moves use m_defaultCapSpline. Table moves of a selected flask use m_defaultSpline.
    /// </summary>
    public Spline m_defaultCapSpline;
    public Spline m_defaultSpline;
   
    // Action
    private UnityEngine.Events.UnityAction m_DoneAction;

    // Variable
    private bool                    m_InteractionMode       = true;
    /// <summary>
    /// Set once the pipet tween reaches its end; the same event sets PIPET_ARRANGEMENT in
    /// GEvaluation.
    /// </summary>
    private bool                    m_PipetArrangementComplete;
    private bool                    m_AcetyleneGasValveArrangementComplete;
    private bool                    m_AirGasValveArrangementComplete;
    /// <summary>
    /// Set while a gage animation runs so that extra wheel events are dropped.
    /// AnimationGasGageComplete clears it, so each crossing of a limit starts at most one gage
    /// animation.
    /// </summary>
    private bool                    m_IgnoreWheelEvent;
    /// <summary>
    /// Holds the flask picked by a first click, which waits for a target click; null means nothing
    /// is selected. MoveToMovePositionCompleted clears it once the table move ends.
    /// </summary>
    private GameObject              m_FirstSelectObject;
    private GameObject              m_LastSelectObject;
    /// <summary>
    /// The target chosen in OnMovePositionClickEvent. MoveObjectToTarget and
    /// MoveToMovePositionCompleted both look up its name to get the table slot index.
    /// </summary>
    private GameObject              m_CurrentTargetObj;
    /// <summary>
    /// These three fields are set by a hopper click in lay mode and read by every step of the pour
    /// chain, up to closing the cap in MoveWasteObjectToMainCameraCompleted.
    /// </summary>
    private GameObject              m_SelectWasteHopperObject;
    private GameObject              m_SelectWasteHopperCapObject;
    private GameObject              m_SelectWasteObject;

    /// <summary>
    /// Name of the object held at the camera. The held object is found under the camera's first
    /// child by this name, and its cap by the name plus "_Cap".
    /// </summary>
    private string                  m_HoldObjectName;
    /// <summary>
    /// Target name kept from a lay-down click until MoveObjectToCameraCompleted records the slot,
    /// then cleared.
    /// </summary>
    private string                  m_MoveObjectPositionName;
    /// <summary>
    /// World angles of the acid hopper cap, read in PrepareSubstage. After a pour, whichever hopper
    /// cap was opened is rotated back to these angles.
    /// </summary>
    private Vector3                 m_WasteCapOriginRotate               = Vector3.zero;
    /// <summary>
    /// World Euler angles that any hopper cap is rotated to when it opens for a pour.
    /// </summary>
    private Vector3                 m_WasteCapOpenRotate                 = new Vector3(0.0f, -3.843f, 181.259f);
    /// <summary>
    /// World angles of the held object when the pour starts. They are restored as it flies back to
    /// the camera.
    /// </summary>
    private Vector3                 m_SelectWasteObjectOriginRotate      = Vector3.zero;
    /// <summary>
    /// Filled by AddOriginTransformList and replayed by FinalizeSubstage to put objects back in
    /// place.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// CapMoving blocks cap clicks until the cap tween ends. Moving blocks flask clicks and plain
    /// target clicks during a table move.
    /// </summary>
    private bool        m_ObjectMoving;
    private bool        m_CapMoving;
    private bool        m_Moving;

    /// <summary>
    /// Each open state decides which wheel direction its valve accepts. Both start true in
    /// PrepareSubstage and are toggled by AnimationGasGageComplete.
    /// </summary>
    private bool        m_AcetyleneGasOpenState;    
    private bool        m_AirGasOpenState;
    private bool        m_AnimationGasGageMoving;
    private bool        m_STDFlaskBlankCapOpenState;

    /// <summary>
    /// FinalizeSubstage sets this first. Most completion callbacks test it on entry and do nothing
    /// once it is set.
    /// </summary>
    private bool        m_Finishing;

    /// <summary>
    /// Accumulated valve turn in degrees, 50 per wheel unit. Both start at 180 (open); dropping
    /// below 0 closes the valve, and rising above 180 while closed opens it again.
    /// </summary>
    private float       m_AcetyleneTotalWheelValue;
    private float       m_AirTotalWheelValue;

    /// <summary>
    /// Durations in seconds: one for the gage animation, and 1.5 for the default tween and the
    /// GameObject rotation coroutine.
    /// </summary>
    const float         GAS_VALUE_ANIMATION_TIME    = 1.0f;
    const float         DEFAULT_MOVE_TIME           = 1.5f;
    const float         MAX_ROTATION_TIME           = 1.5f;
    const float         CAMERA_OBJECT_MOVE_TIME     = 1.0f;

    private static Dictionary<string, int> s_StatusTable;
    
    /// <summary>
    /// World Euler angles given to an object placed at a target. The target's name picks the set:
    /// it contains FumeHood1 or FumeHood2, it contains AAS_Table, or anything else.
    /// </summary>
    private Vector3     m_FumeHoodRotate            = new Vector3(-90.0f, 0.0f, 0.0f);
    private Vector3     m_AASTableRotate            = new Vector3(-90.0f, 0.0f, 180.0f);
    private Vector3     m_TableRotate               = new Vector3(-90.0f, 0.0f, -90.0f);

 #region  Publib Functions

    /// <summary>
    /// These private properties only wrap their fields with no extra logic, so the field and
    /// property forms are used interchangeably.
    /// </summary>
    private bool ObjectMoving {
        get {
            return m_ObjectMoving;
        }
        set {
            m_ObjectMoving = value;
        }
    }

    private bool CapMoving {
        get {
            return m_CapMoving;
        }
        set {
            m_CapMoving = value;
        }
    }

    private bool Moving {
        get {
            return m_Moving;
        }
        set {
            m_Moving = value;
        }
    }

    private bool AcetyleneGasOpenState {
        get {
            return m_AcetyleneGasOpenState;
        }
        set {
            m_AcetyleneGasOpenState = value;
        }
    }

    private bool AirGasOpenState {
        get {
            return m_AirGasOpenState;
        }
        set {
            m_AirGasOpenState = value;
        }
    }

    private bool AnimationGasGageMoving {
        get {
            return m_AnimationGasGageMoving;
        }
        set {
            m_AnimationGasGageMoving = value;
        }
    }

    private bool STDFlaskBlankCapOpenState {
        get {
            return m_STDFlaskBlankCapOpenState;
        }
        set {
            m_STDFlaskBlankCapOpenState = value;
        }
    }

    public void PrepareSubstage() {

        // Open states start true and both wheel totals at 180. This matches the valves being
        // turned open by GasControl(true) at the end of this method.
        m_Finishing             = false;
        m_ObjectMoving          = false;
        m_CapMoving             = false;
        m_Moving                = false;
        m_IgnoreWheelEvent      = false;
        m_AcetyleneGasOpenState = true;
        m_AirGasOpenState       = true;
        m_AnimationGasGageMoving = false;
        m_STDFlaskBlankCapOpenState = false;
        m_HoldObjectName        = string.Empty;
        m_MoveObjectPositionName = string.Empty;

        m_AcetyleneTotalWheelValue  = 180.0f;
        m_AirTotalWheelValue    = 180.0f;

        // The flask group is shown with only the blank flask active.
        m_STDFlaskGroupObj.SetActive(true);
        m_STDFlaskBlankObj.SetActive(true);
        m_STDFlask01mgObj.SetActive(false);
        m_STDFlask05mgObj.SetActive(false);
        m_STDFlask1mgObj.SetActive(false);

        // Must run before the pipet is moved below, so the recorded origin is its scene place and
        // not the spline end.
        AddOriginTransformList();
    
        m_Pipet1000OriginPosition = m_Pipet1000Obj.transform.position;
        m_Pipet1000OriginRotate   = m_Pipet1000Obj.transform.localEulerAngles;
        m_WasteCapOriginRotate    = m_WasteACIDHopperCapObj.transform.eulerAngles;

        // Snaps the pipet to the world position and local angles of the anchor named EndAnchor. If
        // no such anchor exists, the pipet stays where it is.
        SplineAnchor[] m_SplineAnchors = m_TablePipetToHomeSpline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in m_SplineAnchors) {
            if (item.name == "EndAnchor") {
                Vector3 pos = item.gameObject.transform.position;
                Vector3 rotate = item.gameObject.transform.localEulerAngles;
                m_Pipet1000Obj.transform.position = pos;
                m_Pipet1000Obj.transform.localEulerAngles = rotate;
            }
        }

        // Adds the click components (each also adds a mouse-over component). The flask cap gets
        // the cap click component instead of the general one.
        AddObjectClickControl (m_Pipet1000Obj);
        AddObjectClickControl (m_Pipet1000EjectionObj);
        AddObjectClickControl (m_Pipet1000VolumeObj);

        AddObjectClickControl (m_STDFlaskBlankObj);
        AddCapClickControl(m_STDFlaskBlankCapObj);

        AddObjectClickControl(m_WasteACIDHopperObj);
        AddObjectClickControl(m_WasteACIDHopperCapObj);
        AddObjectClickControl(m_WasteACIDHopperDoorObj);

        AddObjectClickControl(m_WasteALKALIHopperObj);
        AddObjectClickControl(m_WasteALKALIHopperCapObj);
        AddObjectClickControl(m_WasteALKALIHopperDoorObj);

        AddObjectClickControl(m_WasteORGANICHopperObj);
        AddObjectClickControl(m_WasteORGANICHopperCapObj);
        AddObjectClickControl(m_WasteORGANICHopperDoorObj);

        AddObjectClickControl(m_WasteHALOGENHopperObj);
        AddObjectClickControl(m_WasteHALOGENHopperCapObj);
        AddObjectClickControl(m_WasteHALOGENHopperDoorObj);

        // The valves get only mouse-over components; their turning goes through
        // OnWheelScrollEvent.
        AddObjectMouseOverControl(m_AcetyleneGasValveObj);
        AddObjectMouseOverControl(m_AirGasValveObj);

        // Turns both valves by 180 degrees and sets both gages to the fixed open pose, matching
        // the open states set above.
        GasControl(true);
    }

    public void FinalizeSubstage() {

        // Set before anything else, so callbacks reached while motion is stopped below return
        // without starting further steps.
        m_Finishing             = true;

        m_ObjectMoving          = false;
        m_CapMoving             = false;
        m_Moving                = false;
        m_IgnoreWheelEvent      = false;
        m_AcetyleneGasOpenState = false;
        m_AirGasOpenState       = false;
        m_AnimationGasGageMoving = false;
        m_STDFlaskBlankCapOpenState = false;
        m_HoldObjectName        = string.Empty;
        m_MoveObjectPositionName = string.Empty;

        // Zero totals and false open states describe a closed valve pose for the next run.
        m_AcetyleneTotalWheelValue  = 0.0f;
        m_AirTotalWheelValue    = 0.0f;

        // Releases a camera lock that a pick-up or pour may still hold, since its unlocking
        // callback will no longer run.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // Ends rotation, scale, gage and liquid coroutines midway; their callbacks never run.
        StopAllCoroutines();

        // Jumps all running tweens to their end. If that fires their completion callbacks, the
        // ones guarded by m_Finishing return at once; MoveToCapCompleted only clears CapMoving.
        Tween.FinishAll();

        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        // Removes the click and mouse-over components so the objects stop reacting after the
        // stage.
        DestroyObjectClickControl(m_Pipet1000Obj);
        DestroyObjectClickControl(m_Pipet1000EjectionObj);
        DestroyObjectClickControl(m_Pipet1000VolumeObj);

        DestroyObjectClickControl(m_STDFlaskBlankObj);
        DestroyCapClickControl(m_STDFlaskBlankCapObj);

        DestroyObjectClickControl(m_WasteACIDHopperObj);
        DestroyObjectClickControl(m_WasteACIDHopperCapObj);
        DestroyObjectClickControl(m_WasteACIDHopperDoorObj);

        DestroyObjectClickControl(m_WasteALKALIHopperObj);
        DestroyObjectClickControl(m_WasteALKALIHopperCapObj);
        DestroyObjectClickControl(m_WasteALKALIHopperDoorObj);

        DestroyObjectClickControl(m_WasteORGANICHopperObj);
        DestroyObjectClickControl(m_WasteORGANICHopperCapObj);
        DestroyObjectClickControl(m_WasteORGANICHopperDoorObj);

        DestroyObjectClickControl(m_WasteHALOGENHopperObj);
        DestroyObjectClickControl(m_WasteHALOGENHopperCapObj);
        DestroyObjectClickControl(m_WasteHALOGENHopperDoorObj);

        DestroyObjectMouseOverControl(m_AcetyleneGasValveObj);
        DestroyObjectMouseOverControl(m_AirGasValveObj);

        // Resets the toolbar's move-object button and the shared object location table.
        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        // Runs after the tweens are finished, so no tween moves these objects afterwards. A parent
        // is restored only when one was recorded (the valves and gages have none). A zero
        // LocalScale counts as none recorded and leaves the scale as is.
        foreach(ObjectOriginTransform item in m_OriginTransformList) {
            item.Object.transform.position = item.Position;
            item.Object.transform.eulerAngles = item.EulerAngle;
            if (item.ParentObject != null) {
                item.Object.transform.parent = item.ParentObject.transform;
            }
            if (item.LocalScale != Vector3.zero) {
                item.Object.transform.localScale = item.LocalScale;
            }
        }

        // Hides the group again and reactivates all four flasks inside it.
        m_STDFlaskGroupObj.SetActive(false);
        m_STDFlaskBlankObj.SetActive(true);
        m_STDFlask01mgObj.SetActive(true);
        m_STDFlask05mgObj.SetActive(true);
        m_STDFlask1mgObj.SetActive(true);

        // Reports scores from the GEvaluation flags set during the stage.
        UpdateStatus();
    }

    public void OnClickEvent(GameObject obj) {

        // click-based mode
        
        ToolbarButtonState actionBtnState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        // HOLD_READY picks the clicked object up. HOLD_OBJECT ignores clicks on the held object.
        // Every other state falls through to the per-object handling below.
        switch (actionBtnState) {
            case ToolbarButtonState.HOLD_READY:
                switch (obj.name) {
                    case "F.AT.100.STD.blank":
                        // The camera stays locked while the object flies;
                        // MoveObjectToCameraCompleted unlocks it.
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        m_HoldObjectName = obj.name;
                        MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                        break;
                    default:
                        break;
                }
                // In HOLD_READY every click ends here, so a click on the pipet or a hopper does
                // nothing in that state.
                return;
            case ToolbarButtonState.HOLD_OBJECT:
                if (m_HoldObjectName == obj.name) return;
                break;
        }

        switch (obj.name) {
            case "Pipette1000":
            case "Digital_Pipet_Button4":
            case "Ejection Button4":
                ObjectMoving = true;
                // Tweens the pipet from spline position 1 to 0 over 1.5 s, i.e. from the EndAnchor
                // back to the start anchor. MovePipetToCompleted then records the pipet
                // arrangement.
                Tween.Spline (m_TablePipetToHomeSpline, m_Pipet1000Obj.transform, 1, 0, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, MovePipetToCompleted, true);
                // After 0.2 s, lerps the clicked object's local angles toward
                // m_Pipet1000OriginRotate over 1.5 s.
                StartCoroutine (RotateObj (obj.transform, m_Pipet1000OriginRotate, null, 0.2f));
                break;
            case "F.AT.100.STD.blank":
                // The flask takes no click while its table move is in progress.
                if (Moving) break;

                // Acts as a toggle. A click on the already selected flask clears the selection and
                // the target markers; a click with nothing selected selects the flask, highlights
                // it and shows the targets.
                if (m_FirstSelectObject != null) {

                    if (m_FirstSelectObject == obj) {
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                    }

                } else {

                    m_FirstSelectObject = obj;
                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);
                    
                }
                break;
            case "AcidHopper":
            case "AcidHopper_Cap":
            case "AcidHopper_Door":
                // A hopper click only acts in LAY_READY, and only if the held object is found
                // under the camera.
                if (actionBtnState == ToolbarButtonState.LAY_READY) {
                    // The held object is the child named m_HoldObjectName under the camera's first
                    // child. When nothing by that name is there, the click is ignored and the
                    // camera stays unlocked.
                    Transform childTransform = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (childTransform != null) {
                    SingleSceneObject<GCameraDirector>.G.Lock();
                    m_SelectWasteObject = childTransform.gameObject;
                    m_SelectWasteObjectOriginRotate = m_SelectWasteObject.transform.eulerAngles;
                    m_SelectWasteHopperObject = m_WasteACIDHopperObj;
                    m_SelectWasteHopperCapObject = m_WasteACIDHopperCapObj;

                    // Rotate Waste Hopper Cap
                    StartCoroutine(RotateObj(m_SelectWasteHopperCapObject, m_WasteCapOpenRotate, OpenWasteCapCompleted));
                }
                }
                break;
            // Same pour sequence as the acid case, with the alkali hopper and cap. Only a pour
            // into the acid hopper passes the acid score later.
            case "AlkaliHopper":
            case "AlkaliHopper_Cap":
            case "AlkaliHopper_Door":
                if (actionBtnState == ToolbarButtonState.LAY_READY) {
                    Transform childTransform = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (childTransform != null) {
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        m_SelectWasteObject = childTransform.gameObject;
                        m_SelectWasteObjectOriginRotate = m_SelectWasteObject.transform.eulerAngles;
                        m_SelectWasteHopperObject = m_WasteALKALIHopperObj;
                        m_SelectWasteHopperCapObject = m_WasteALKALIHopperCapObj;

                        // Rotate Waste Hopper Cap
                        StartCoroutine(RotateObj(m_SelectWasteHopperCapObject, m_WasteCapOpenRotate, OpenWasteCapCompleted));
                    }
                }
                break;
            
            // Same pour sequence with the organic hopper and cap.
            case "OrganicHopper":
            case "OrganicHopper_Cap":
            case "OrganicHopper_Door":
                if (actionBtnState == ToolbarButtonState.LAY_READY)
                {
                    Transform childTransform = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (childTransform != null)
                    {
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        m_SelectWasteObject = childTransform.gameObject;
                        m_SelectWasteObjectOriginRotate = m_SelectWasteObject.transform.eulerAngles;
                        m_SelectWasteHopperObject = m_WasteORGANICHopperObj;
                        m_SelectWasteHopperCapObject = m_WasteORGANICHopperCapObj;

                        // Rotate Waste Hopper Cap
                        StartCoroutine(RotateObj(m_SelectWasteHopperCapObject, m_WasteCapOpenRotate, OpenWasteCapCompleted));
                    }
                }
                break;
            // Same pour sequence with the halogen hopper and cap.
            case "HalogenHopper":
            case "HalogenHopper_Cap":
            case "HalogenHopper_Door":
                if (actionBtnState == ToolbarButtonState.LAY_READY)
                {
                    Transform childTransform = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (childTransform != null)
                    {
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        m_SelectWasteObject = childTransform.gameObject;
                        m_SelectWasteObjectOriginRotate = m_SelectWasteObject.transform.eulerAngles;
                        m_SelectWasteHopperObject = m_WasteHALOGENHopperObj;
                        m_SelectWasteHopperCapObject = m_WasteHALOGENHopperCapObj;

                        // Rotate Waste Hopper Cap
                        StartCoroutine(RotateObj(m_SelectWasteHopperCapObject, m_WasteCapOpenRotate, OpenWasteCapCompleted));
                    }
                }
                break;
        }
    }

    public void OnCapClickEvent(GameObject obj) {

        Debug.Log(" ### OnCapClickEvent obj.name = " + obj.name + ", CapMoving = " + CapMoving);

        // Clicks are dropped while a cap is moving. MoveToCapCompleted clears CapMoving when the
        // tween ends.
        if (CapMoving) return;
        
        CapMoving = true;

        switch (obj.name) {
            case "F.AT.100.STD.blank_Cap":
                // The state is toggled before the move, so the value passed is the new state: true
                // opens the cap, false closes it.
                STDFlaskBlankCapOpenState = !STDFlaskBlankCapOpenState;
                MoveCapObjectToTable(obj, m_defaultCapSpline, STDFlaskBlankCapOpenState, MoveToCapCompleted);
                break;
        }
    }

    public void OnMovePositionClickEvent(GameObject target) {

        ToolbarButtonState actionBtnState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        Debug.Log (" ### OnMovePositionClickEvent toolbarBtnState = " + actionBtnState);

        // In lay mode the held object flies to the clicked target. Its completion,
        // MoveObjectToCameraCompleted, takes the LAY_READY branch and records the slot.
        if (actionBtnState == ToolbarButtonState.LAY_READY) {

            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            // Kept until the completion callback looks up the slot index by this name.
            m_MoveObjectPositionName = target.name;
            Transform childTransform = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);

            if (childTransform != null) {
                SingleSceneObject<GCameraDirector>.G.Lock();
                MoveObjectToSelectPosition(childTransform.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }

            return;
        }

        // A move target only acts after a flask has been selected by a first click, and not
        // during its table move.
        if (m_FirstSelectObject == null || Moving) return;

        // Otherwise the selected flask is moved on the table.
        ObjectMoving = true;
            
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        HighlightObj(m_FirstSelectObject, false);
        
        // Must be set before MoveObjectToTarget, which reads m_CurrentTargetObj to place the end
        // anchor.
        m_CurrentTargetObj = target;
        Moving = true;
        MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);    
    }

    public void OnWheelScrollEvent(GameObject obj, float value, bool wheelUp) {

        // Wheel input is dropped while a gage animation is in progress.
        if (m_IgnoreWheelEvent) return;

        switch (obj.name) {
            case "AcetyleneValve":
                // An open valve accepts only negative values (closing) and a closed valve only
                // positive ones, so each valve turns one way per state.
                if(AcetyleneGasOpenState) {
                    if (value > 0) return;
                } else {
                    if (value < 0) return;
                }
                Vector3 gasValveEuter = m_AcetyleneGasValveObj.transform.localEulerAngles;
                // Each wheel unit turns the valve 50 degrees about local x. Y and z are pinned to
                // -90 and 90 so that only x changes.
                gasValveEuter.x += value * 50.0f;
                gasValveEuter.y = -90.0f;
                gasValveEuter.z = 90.0f; 

                // Example with value -1 per event on an open valve: the total goes 180, 130, 80,
                // 30, -20, and the fourth event crosses below 0.
                m_AcetyleneTotalWheelValue += value * 50.0f;

                m_AcetyleneGasValveObj.transform.localEulerAngles = gasValveEuter;

                // Example of reopening: a closed valve at -20 with +1 per event goes 30, 80, 130,
                // 180, 230. Exactly 180 is not enough, so the fifth event starts the gage
                // animation.
                if (AcetyleneGasOpenState == false && m_AcetyleneTotalWheelValue > 180.0f) {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, true, AnimationGasGageComplete));
                }
                // When the open valve's total falls below 0, the gage animates to its off pose.
                // Its callback flips the state to closed.
                if (AcetyleneGasOpenState && m_AcetyleneTotalWheelValue < 0.0f) {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, false, AnimationGasGageComplete));
                }
                
                break;
            case "AirValve":
                if (AirGasOpenState) {
                    if (value > 0) return;
                } else {
                    if (value < 0) return;
                }
                gasValveEuter = m_AirGasValveObj.transform.localEulerAngles;
                gasValveEuter.x += value * 50.0f;
                gasValveEuter.y = -90.0f;
                gasValveEuter.z = 90.0f;

                m_AirTotalWheelValue += value * 50.0f;

                m_AirGasValveObj.transform.localEulerAngles = gasValveEuter;

                if (AirGasOpenState == false && m_AirTotalWheelValue > 180.0f) {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent= true;
                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, true, AnimationGasGageComplete));
                }
                if (AirGasOpenState && m_AirTotalWheelValue < 0.0f) {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, false, AnimationGasGageComplete));
                }
                break;
        }
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// The object needs a Highlighter component. When enabled, the highlight is constant rather
    /// than tweened; when disabled, the tween flag is set instead.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback = null) {
        HighlightingSystem.Highlighter highlighter = obj.GetComponent<HighlightingSystem.Highlighter>();

        highlighter.enabled = enable;
        highlighter.tween = !enable;
        highlighter.constant = enable;
    }

    private void PrepareWearing(bool preparing) {
    }

    /// <summary>
    /// Null objects are skipped. The click component is added only if none is present, so repeated
    /// calls do not stack components.
    /// </summary>
    private void AddObjectClickControl(GameObject obj) {

        if (obj == null) return;

        // click-based mode

        ToolObjectClickControl scripts = obj.GetComponent<ToolObjectClickControl>();
        if (scripts == null) {
            obj.AddComponent<ToolObjectClickControl>();
        }

        // use cursor mouse over script
        AddObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Removes the click component if present, then the mouse-over component.
    /// </summary>
    private void DestroyObjectClickControl(GameObject obj) {
        
        if (obj == null) return;
        // click-based mode

        ToolObjectClickControl scripts = obj.GetComponent<ToolObjectClickControl>();
        if (scripts != null) {
            Destroy(scripts);
        }

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Same as AddObjectClickControl, but with the cap click component.
    /// </summary>
    private void AddCapClickControl(GameObject obj)
    {

        if (obj == null) return;
        // click-based mode

        PracticeCapObjectClickControl scripts = obj.GetComponent<PracticeCapObjectClickControl>();
        if (scripts == null)
        {
            obj.AddComponent<PracticeCapObjectClickControl>();
        }

        // use cursor mouse over script
        AddObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Removes the cap click component and the mouse-over component.
    /// </summary>
    private void DestroyCapClickControl(GameObject obj)
    {

        if (obj == null) return;
        // click-based mode

        PracticeCapObjectClickControl scripts = obj.GetComponent<PracticeCapObjectClickControl>();
        if (scripts != null)
        {
            Destroy(scripts);
        }

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Adds the cursor mouse-over component once; objects that already have one keep it.
    /// </summary>
    private void AddObjectMouseOverControl(GameObject obj) {

        if (obj == null) return;

        // set mouse cursor
        ObjectMouseOverManager scripts = obj.GetComponent<ObjectMouseOverManager>();
        if (scripts == null) {
            scripts = obj.AddComponent<ObjectMouseOverManager>();
        }
    }

    /// <summary>
    /// The component check relies on Unity's object-to-bool conversion, which is false for a
    /// missing component.
    /// </summary>
    private void DestroyObjectMouseOverControl(GameObject obj) {

        if (obj == null) return;

        ObjectMouseOverManager scripts = obj.GetComponent<ObjectMouseOverManager>();
        if (scripts) {
            Destroy(scripts);
        }
    }

    /// <summary>
    /// Records each assigned object's world position and Euler angles. The pipet, flask and cap
    /// also keep their current parent so FinalizeSubstage can reparent them; those three need a
    /// parent at this point.
    /// </summary>
    private void AddOriginTransformList() {

        if(m_AcetyleneGasValveObj) m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasValveObj, m_AcetyleneGasValveObj.transform.position, m_AcetyleneGasValveObj.transform.eulerAngles, null));
        if(m_AirGasValveObj) m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasValveObj, m_AirGasValveObj.transform.position, m_AirGasValveObj.transform.eulerAngles, null));
        if(m_AcetyleneGasGageObj) m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasGageObj, m_AcetyleneGasGageObj.transform.position, m_AcetyleneGasGageObj.transform.eulerAngles, null));
        if(m_AirGasGageObj) m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasGageObj, m_AirGasGageObj.transform.position, m_AirGasGageObj.transform.eulerAngles, null));
        
        if(m_Pipet1000Obj) m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet1000Obj, m_Pipet1000Obj.transform.position, m_Pipet1000Obj.transform.eulerAngles, m_Pipet1000Obj.transform.parent.gameObject));
        if(m_STDFlaskBlankObj) m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlaskBlankObj, m_STDFlaskBlankObj.transform.position, m_STDFlaskBlankObj.transform.eulerAngles, m_STDFlaskBlankObj.transform.parent.gameObject));
        if(m_STDFlaskBlankCapObj) m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlaskBlankCapObj, m_STDFlaskBlankCapObj.transform.position, m_STDFlaskBlankCapObj.transform.eulerAngles, m_STDFlaskBlankCapObj.transform.parent.gameObject)); 
    
    }

    /// <summary>
    /// On: both valves get the acetylene valve's local x plus 180, with y and z fixed, and both
    /// gages get the fixed angles (-90, -90, 90). Off: x minus 180 for both valves, and both gages
    /// get the air gage's angles with x plus 145.
    /// </summary>
    private void GasControl(bool on) {

        Vector3 gasValveEuler;
        if (on) {
            gasValveEuler = m_AcetyleneGasValveObj.transform.localEulerAngles;
            gasValveEuler = new Vector3(gasValveEuler.x + 180.0f, -90.0f, 90.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = gasValveEuler;
            m_AirGasValveObj.transform.localEulerAngles = gasValveEuler;
            gasValveEuler = m_AirGasGageObj.transform.localEulerAngles;
            gasValveEuler = new Vector3(-90.0f, -90.0f, 90.0f);
            m_AcetyleneGasGageObj.transform.localEulerAngles = gasValveEuler;
            m_AirGasGageObj.transform.localEulerAngles = gasValveEuler;
        } else {
            gasValveEuler = m_AcetyleneGasValveObj.transform.localEulerAngles;
            gasValveEuler = new Vector3(gasValveEuler.x - 180.0f, -90.0f, 90.0f);
            m_AcetyleneGasValveObj.transform.localEulerAngles = gasValveEuler;
            m_AirGasValveObj.transform.localEulerAngles = gasValveEuler;
            gasValveEuler = m_AirGasGageObj.transform.localEulerAngles;
            gasValveEuler = new Vector3( gasValveEuler.x + 145.0f, gasValveEuler.y, gasValveEuler.z);
            m_AcetyleneGasGageObj.transform.localEulerAngles = gasValveEuler;
            m_AirGasGageObj.transform.localEulerAngles = gasValveEuler;
        }
    }

    /// <summary>
    /// Sets the spline to run from the object to the camera's first child. The object is reparented
    /// under that child before tweening, so it ends up following the camera. It flies for 1 s while
    /// shrinking to one tenth of its scale.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback) {
        
        SplineAnchor[] m_SplineAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in m_SplineAnchors) {
            if (item.name == "StartAnchor") {
                item.gameObject.transform.position = obj.transform.position;
            }
            if (item.name == "EndAnchor") {
                item.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        m_MoveObjectRotation = obj.transform.eulerAngles;
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline (spline, obj.transform, 0.0f, 1.0f, false, 1.0f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine (AnimationScale (obj, 1.0f, true));
    }

    /// <summary>
    /// Flies the held object from the camera to the clicked target over 1 s, rotating it for that
    /// target and scaling it up tenfold.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback) {
      
        SplineAnchor[] m_SplineAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in m_SplineAnchors) {
            if (item.name == "StartAnchor") {
                item.gameObject.transform.position = obj.transform.position;
            }
            if (item.name == "EndAnchor") {
                item.gameObject.transform.position = target.transform.position;
            }
        }

        // The object returns to the parent recorded for it in the origin list. Objects not in the
        // list, or recorded with no parent, go under the laboratory object; a recorded null parent
        // leaves the camera child as parent.
        bool foundMatch = false;

        foreach (ObjectOriginTransform item in m_OriginTransformList) {

            if (item.Object == obj) {
                foundMatch = true;
                if (item.ParentObject != null) {
                    obj.transform.parent = item.ParentObject.transform;
                }

            }
        }

        if(!foundMatch) {
            obj.transform.parent = m_LaboratoryObj.transform;
        }
        
         Tween.Spline (spline, obj.transform, 0.0f, 1.0f, false, 1.0f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        
        // The first name match wins, in this order: FumeHood1 or FumeHood2, then AAS_Table, then
        // every other target.
        if (target.name.Contains ("FumeHood1") || target.name.Contains ("FumeHood2")) {
            
            StartCoroutine (RotateObj (obj, m_FumeHoodRotate, 1f, null));
        
        } else
        if (target.name.Contains ("AAS_Table")) {

            StartCoroutine (RotateObj (obj, m_AASTableRotate, 1f, null));
        
        } else {
        
            StartCoroutine (RotateObj (obj, m_TableRotate, 1f, null));
        
        }

        // Scaling up tenfold undoes the tenth applied at pick-up. For example, a scale of 1
        // becomes 0.1 at the camera and 1 again at the target.
        StartCoroutine(AnimationScale(obj, 1.0f, false));
    }

    private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, System.Action<GameObject> callback) {

        const bool checkState = true;
        GameObject targetObject = null;

        // Removes "_Cap" from the name, so "F.AT.100.STD.blank_Cap" becomes "F.AT.100.STD.blank",
        // the object holding the closed-cap point.
        string objName = ((object)obj.name).ToString().Replace("_Cap", string.Empty);
        SplineAnchor[] m_SplineAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in m_SplineAnchors) {
            if (item.name == "StartAnchor") {
                // When opening, the cap's current parent holds CloseCapPosition and
                // OpenCapPosition. When closing, the cap sits one level up, so the object named
                // objName is looked up first.
                if (state) {
                    targetObject = obj.transform.parent.Find("CloseCapPosition").gameObject;
                } else {
                    Transform tempTransform = obj.transform.parent.Find(objName);
                    if(tempTransform != null) {
                        targetObject = tempTransform.Find("CloseCapPosition").gameObject;
                    }
                }
                if (targetObject) {
                    item.gameObject.transform.position = targetObject.transform.position;
                }
            }
            // Opening ends at OpenCapPosition. Closing uses the cap's current position as the end
            // anchor, because the closing tween runs from 1 back to 0.
            if (item.name == "EndAnchor") {
                if (state) {
                    targetObject = obj.transform.parent.Find("OpenCapPosition").gameObject;
                } else {
                    targetObject = obj;
                }
                
                if (targetObject) {
                    item.gameObject.transform.position = targetObject.transform.position;
                }
            }
        }
        // Closing: the cap goes back under the object named objName and runs from its current spot
        // to CloseCapPosition.
        if (!state) {
            obj.transform.parent = obj.transform.parent.Find(objName);
            Tween.Spline (spline, obj.transform, 1.0f, 0.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        } else {
            // Opening: the cap moves up to its grandparent, so it no longer follows its former
            // parent, and runs from CloseCapPosition to OpenCapPosition.
            if (state == checkState) {
                obj.transform.parent = obj.transform.parent.parent;
                Tween.Spline (spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
            }
        }
    }

    /// <summary>
    /// Flies the selected flask to the slot position of m_CurrentTargetObj over 1.5 s. The slot
    /// index is looked up by target name, and the position is read from the location list.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback) {
        Moving = true;

        SplineAnchor[] m_SplineAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in m_SplineAnchors) {
            if (item.name == "StartAnchor") {
                item.gameObject.transform.position = obj.transform.position;
            }
            if (item.name == "EndAnchor") {
                int posIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                item.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[posIndex];
            }
        }
        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);

        // The rotation is picked by target name. The last case uses the Transform overload, which
        // lerps local angles.
        if (targetObj.name.Contains ("FumeHood1") || targetObj.name.Contains ("FumeHood2")) {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        } else
        if (targetObj.name.Contains ("AAS_Table")) {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, null));
        } else {
            StartCoroutine(RotateObj(obj.transform, m_TableRotate, null));
        }
    }

    /// <summary>
    /// The flask flies from the camera to the hopper's FlaskPosition child and is reparented under
    /// the laboratory object. Over 1.5 s it grows tenfold, undoing the camera shrink.
    /// </summary>
    private void MoveObjectToWasteHopper(GameObject obj, GameObject targetObj, Spline spline, System.Action<GameObject> callback) {

        SplineAnchor[] m_SplineAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach(SplineAnchor item in m_SplineAnchors) {
            if(item.name == "StartAnchor") {
                item.gameObject.transform.position = obj.transform.position;
            }
            if(item.name == "EndAnchor") {
                
                Vector3 position = targetObj.transform.Find("FlaskPosition").position;
                item.gameObject.transform.position = position;
            }
        }
        
        obj.transform.parent = m_LaboratoryObj.transform;
        
        Tween.Spline (spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);

        StartCoroutine(AnimationScale(obj, MAX_ROTATION_TIME, false));
    }

    /// <summary>
    /// After draining, the flask returns under the camera's first child. It rotates back to its
    /// angles from before the pour and shrinks to a tenth over 1.5 s.
    /// </summary>
    private void MoveWasteObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback) {
       
        SplineAnchor[] m_SplineAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in m_SplineAnchors) {
            if (item.name == "StartAnchor") {
                item.gameObject.transform.position = obj.transform.position;
            }
            if (item.name == "EndAnchor") {
                item.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }
       
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline (spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine (RotateObj (obj, m_SelectWasteObjectOriginRotate, null));
        StartCoroutine (AnimationScale (obj, 1.5f, true));
    }

    /// <summary>
    /// Flips the open state of the gage's valve. The arrangement flag is true when the valve ends
    /// closed. Clearing both flags afterwards lets wheel input resume.
    /// </summary>
    private void AnimationGasGageComplete(GameObject target) {

        switch (target.name) {
            case "AcetyleneGage":
                AcetyleneGasOpenState = !AcetyleneGasOpenState;
                SingleSceneObject<GEvaluation>.G.ACETYLENEGASVALVE_ARRANGEMENT = AcetyleneGasOpenState ? false : true;
                break;
            case "AirGage":
                AirGasOpenState = !AirGasOpenState;             
                SingleSceneObject<GEvaluation>.G.AIRGASVALVE_ARRANGEMENT = AirGasOpenState ? false : true;
                break;
        }
        AnimationGasGageMoving = false;
        m_IgnoreWheelEvent = false;
    }

    /// <summary>
    /// Used for both pick-up and lay-down. The toolbar state is read once, so only one branch runs
    /// even if OnMoveObjectCompleted changes the state.
    /// </summary>
    private void MoveObjectToCameraCompleted(GameObject target) {

        if (m_Finishing) return;

        SingleSceneObject<GCameraDirector>.G.UnLock();

        ToolbarButtonState actionBtnState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
        
        if (actionBtnState == ToolbarButtonState.HOLD_READY) {
            
            // Centres the held object on the camera's first child.
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
            
            // Clears the slot the object left in the shared location table. A negative index means
            // the object held no slot.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0) {

                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }
            
            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
        }
        
        if (actionBtnState == ToolbarButtonState.LAY_READY) {
            
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
            // Records the held object in the slot of the target chosen in
            // OnMovePositionClickEvent.
            int positionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(positionIndex, m_HoldObjectName);
            m_MoveObjectPositionName = string.Empty;
        }
    }

    private void MovePipetToCompleted(GameObject obj) {
        
        if (m_Finishing) return;

        // Reached only after a finished pipet tween; the pipet arrangement flag is set only when
        // the tweened object is the pipet body.
        ObjectMoving = true;

        if (obj == m_Pipet1000Obj) {
            m_PipetArrangementComplete = true;
            SingleSceneObject<GEvaluation>.G.PIPET_ARRANGEMENT = true;
        }
    }

    /// <summary>
    /// Has no m_Finishing check; it only clears CapMoving so the next cap click is accepted.
    /// </summary>
    private void MoveToCapCompleted(GameObject target) {
        CapMoving = false;
    }

    /// <summary>
    /// Ends a table move. It releases the busy flags, clears the flask's old slot, writes its name
    /// into the new one and clears the selection.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target) {
        if (m_Finishing) return;

        Moving = false;
        ObjectMoving = false;

        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0) {

            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int positionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(positionIndex, m_FirstSelectObject.name);
        m_FirstSelectObject = null;
    }

    private void OpenWasteCapCompleted(GameObject obj) {
        if (m_Finishing) return;

        // Hides the held object's cap child during the pour; MoveWasteObjectToMainCameraCompleted
        // shows it again.
        Transform childTransform = m_SelectWasteObject.transform.Find((string)(m_HoldObjectName + "_Cap"));
        if (childTransform != null) {
            childTransform.gameObject.SetActive(false);
        }
        
        MoveObjectToWasteHopper(m_SelectWasteObject, m_SelectWasteHopperObject, m_ObjectToCameraSpline, MoveObjectToWasteHopperCompleted);
    }

    private void MoveObjectToWasteHopperCompleted(GameObject obj) {
        if (m_Finishing) return;

        // Tilts the flask to the world angles of the hopper's FlaskPosition child over 1.5 s
        // before draining.
        Transform targetTransform = m_SelectWasteHopperObject.transform.Find("FlaskPosition");
        Vector3 angleVector = targetTransform.eulerAngles;
        StartCoroutine(RotateObj(m_SelectWasteObject, angleVector, WasteObjectRotateCompleted));
    }

    private void WasteObjectRotateCompleted(GameObject obj) {
        if (m_Finishing) return;

        // Drains the flask's liquid to zero over 0.5 s.
        StartCoroutine(AnimateFlaskLiquidVolume(obj, 0.5f, AnimateFlaskLiquidVolumeCompleted));
    }

    private void AnimateFlaskLiquidVolumeCompleted(GameObject obj) {

        if (m_Finishing) return;

        // finish liquid animation
        // move to camera
        MoveWasteObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveWasteObjectToMainCameraCompleted);
    }

    /// <summary>
    /// Ends the pour. It unlocks the camera, centres the flask on the camera child, sets the acid
    /// score, restores the flask cap and closes the hopper cap over 1.5 s.
    /// </summary>
    private void MoveWasteObjectToMainCameraCompleted(GameObject obj) {

        if (m_Finishing) return;

        SingleSceneObject<GCameraDirector>.G.UnLock();
        obj.transform.localPosition = Vector3.zero;
        // The acid-arrangement score passes only when the acid hopper was chosen.
        SingleSceneObject<GEvaluation>.G.HYDROCHRICACID_ARRANGEMENT = (m_SelectWasteHopperObject == m_WasteACIDHopperObj);
        Transform childTransform = m_SelectWasteObject.transform.Find(m_HoldObjectName + "_Cap");
        if ( childTransform != null ) {
            childTransform.gameObject.SetActive(true);
        }
        StartCoroutine(RotateObj(m_SelectWasteHopperCapObject, m_WasteCapOriginRotate, null));
    }

    /// <summary>
    /// Rotates a gage to a fixed pose: (270, 270, 0) for on, (55, 0, 270) for off. Each frame lerps
    /// from the current rotation with t = elapsed / duration, so the motion eases out. Lerp clamps
    /// t to 1 on the last frame, which lands exactly on the end pose.
    /// </summary>
    IEnumerator AnimationGasGage(GameObject obj, bool on, System.Action<GameObject> callback) {
        
        float elapsedTime = 0.0f;
        Vector3 start = obj.transform.localEulerAngles;
        Vector3 end;
        if (on) {
            end = new Vector3( 270.0f, 270.0f, 0.0f );
        }
        else {
            end = new Vector3( 55.0f, 0, 270.0f );
        }

        while (elapsedTime <= GAS_VALUE_ANIMATION_TIME) {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(end), elapsedTime / GAS_VALUE_ANIMATION_TIME);
            yield return null;
        }

        if(callback != null) callback(obj);
        yield break;
    }

    /// <summary>
    /// Rotates the object to the given world angles over 1.5 s with the same easing scheme. For
    /// example, at 60 frames per second the first frame uses t of about 0.011, and t reaches 1
    /// after about 90 frames.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= MAX_ROTATION_TIME) {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);

            yield return null;
        }
        
        if(callback != null ) callback(obj);

        yield break;
    }

    /// <summary>
    /// Waits only when a delay is given, then lerps the local Euler angles as plain numbers over a
    /// fixed 1.5 s. Lerp clamps t at 1, so the last frame lands on endPos.
    /// </summary>
    private IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime=0.0f)
    {
        float elapsedTime = 0.0f;
        if(delayTime != 0.0f)  yield return new WaitForSeconds(delayTime);
        while (elapsedTime <= 1.5f) {
            elapsedTime += Time.deltaTime;
            source.localEulerAngles = Vector3.Lerp(source.localEulerAngles, endPos, elapsedTime/1.5f);
            
            yield return null;
        }
        if(callback != null)
            callback(source.gameObject);
         
        yield break;
    }

    /// <summary>
    /// Same world-rotation scheme, with the duration passed in; lay-down moves use 1 s.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, float durationTime, System.Action<GameObject> callback) {
        float elapsedTime = 0.0f;
        while (elapsedTime <= durationTime) {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / durationTime);

            yield return null;
        }

        if(callback != null) callback(obj);

        yield break;
    }

    /// <summary>
    /// The start and end scales are fixed when the coroutine starts: one tenth toward the camera,
    /// tenfold away from it. The exact end scale is set after the loop, so frame timing cannot
    /// leave a fraction. For example, 1.0 becomes 0.1 at the camera.
    /// </summary>
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback=null) {

        float elapsedTime = 0.0f;
        Vector3 from = target.transform.localScale;
        Vector3 to = isCamera ? target.transform.localScale * 0.1f : target.transform.localScale * 10.0f;

        while (elapsedTime <= totalTime) {
            elapsedTime += Time.deltaTime;
            target.transform.localScale = Vector3.Lerp(from, to, elapsedTime / totalTime);
            yield return null;
        }
        target.transform.localScale = to;
        if (callback != null) callback();

        yield break;
    }

    /// <summary>
    /// Uses the first LiquidVolume found on the object or its children. Its level goes linearly
    /// from the current value to 0; for example, 0.6 over 0.5 s is 0.3 after 0.25 s.
    /// </summary>
    IEnumerator AnimateFlaskLiquidVolume(GameObject obj, float totalTime, System.Action<GameObject> callback) {

        LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        float elapsedTime = 0.0f;
        float currentLevel = liquidVolume.level;

        while (elapsedTime <= totalTime) {
            elapsedTime += Time.deltaTime;
            float valueLevel = Mathf.Lerp(currentLevel, 0.0f, elapsedTime / totalTime);
            liquidVolume.level = valueLevel;
            yield return null;
        }
        liquidVolume.level = 0.0f;
        if (callback != null) callback(obj);

        yield break;
    }

    /// <summary>
    /// Does nothing without a GEvaluation in the scene. Each result is sent as false with a score
    /// (pipet 2, gas valves 4, acid 4) when its flag is set, and as true with 0 otherwise.
    /// </summary>
    private void UpdateStatus() {

        if (SingleSceneObject<GEvaluation>.G == null) return;

        GEvaluation evaluationScript = SingleSceneObject<GEvaluation>.G;
        if (evaluationScript.PIPET_ARRANGEMENT) {

            m_LaboratoryArrangementScript.UpdateStatus("LABORATORY.PIPETARRANGEMENT", false, 2, 0);

        } else {

            m_LaboratoryArrangementScript.UpdateStatus("LABORATORY.PIPETARRANGEMENT", true, 0, 0);
        }

        // The gas valve score needs both valves closed; one closed valve alone counts as not
        // arranged.
        if (evaluationScript.ACETYLENEGASVALVE_ARRANGEMENT && evaluationScript.AIRGASVALVE_ARRANGEMENT) {

            m_LaboratoryArrangementScript.UpdateStatus("LABORATORY.GASVALVEARRANGEMENT", false, 4, 0);

        } else {
            
            m_LaboratoryArrangementScript.UpdateStatus("LABORATORY.GASVALVEARRANGEMENT", true, 0, 0);

        }
        
        if (evaluationScript.HYDROCHRICACID_ARRANGEMENT) {

            m_LaboratoryArrangementScript.UpdateStatus("LABORATORY.HYDROCHORICACIDARRANGEMENT", false, 4, 0);

        } else {

            m_LaboratoryArrangementScript.UpdateStatus("LABORATORY.HYDROCHORICACIDARRANGEMENT", true, 0, 0);

        }
    }

    #endregion
}
