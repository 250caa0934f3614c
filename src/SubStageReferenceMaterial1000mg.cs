/*
 * Runs a step-by-step lab sub-stage in which a flask and a pipette are placed on the table, powder
 * is tipped from a dish into the flask, the flask is filled from a distilled-water opener, and the
 * pipette draws from a beaker and tops up the flask. Public entry methods set m_State and
 * highlight an object, arming it with a click or long-press component; user input is handled by
 * OnClick, OnMovePositionClickEvent, OnClickEvent and OnLongPressEvent. Each action then runs as a
 * chain of spline tweens, rotation and liquid coroutines and camera moves whose completion
 * callbacks switch on m_State, or on dishState for the dish, to pick the next step. A finished
 * step ends in CompleteAction, which fires the one-shot callback given to SetCallback.
 * PrepareSubstage must run before the steps and FinalizeSubStage after them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using UnityEngine.Events;
using LiquidVolumeFX;
using HighlightingSystem;

public class SubStageReferenceMaterial1000mg : MonoBehaviour
{
    /// <summary>
    /// Steps in the order the flow runs them; m_State holds the current one and the completion
    /// callbacks dispatch on it, so a step's value must be set before the animation whose callback
    /// reads it starts.
    /// </summary>
    public enum ReferenceMaterial1000mgStage
    {
        NONE = -1,
        PREPARE_SUBSTAGE = 0,
        FLASK_TABLE_DEPLOY,
        MOVE_POWDER_TO_FLASK,
        EMPTY_DISH_ON_TABLE,
        MOVETO_DISTILLEDWATER,
        OPEN_DISTILLEDWATEROPENER,
        SPOID_TABLE_DEPLOY,
        MOVE_SPOID_TO_BEAKER,
        RAISE_WATER_TO_SPOID,
        LOWER_WATER_TO_FLASK,
        MOVE_SPOID_TO_TABLE,
        FINALIZE_SUBSTAGE,
    }

    /// <summary>
    /// Sub-states of the dish sequence alone, held in dishState and read by CompletedDishAction and
    /// CompletedDishRotate; the run MoveDishToFlask starts goes DISH_TABLE_DEPLOY, then DISH_DROP
    /// when the dish tilts, then EMPTY_DISH_ON_TABLE on the way back.
    /// </summary>
    public enum DishStatus
    {
        NONE = -1,
        DISH_TABLE_DEPLOY = 0,
        DISH_CLICK,
        DISH_DROP,
        EMPTY_DISH_ON_TABLE,
    }

    public GameObject m_CameraDirector;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;

    /// <summary>
    /// Table slot markers; OnClick turns each marker's name into a slot index through
    /// TableTargetLocationControl and offers only slots with no object registered in
    /// ObjectLocationControl.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;

    public GameObject m_Dish;

    public GameObject m_Flask1000;
    public GameObject m_GloveHand;

    public GameObject m_Beaker1000;

    public GameObject m_PowderParticle;

    public GameObject m_MoveCameraFlaskZoomInObj;
    public GameObject m_MoveCameraDistilledWaterObj;
    public GameObject m_FlaskCalibrationMarkObj;

    public GameObject m_MainCameraObj;
    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;

    public Spline m_DefaultSpline;

    /// <summary>
    /// dishSpline carries dishTransform; its anchors are rewritten before each run, with
    /// dishAnchorObj at the dish and dishTargetAnchorObj at the flask on the way out or at table
    /// slot 44 on the way back.
    /// </summary>
    public Spline dishSpline;
    public Transform dishTransform;
    public Transform dishTargetOnFlaskTransform;

    public GameObject dishAnchorObj;
    public GameObject dishTargetAnchorObj;

    public Spline m_SpoidToBeakerSpline;
    public Transform spoidTargetOnBeakerTransform;

    public GameObject spoidAnchorObj;
    public GameObject spoidTargetAnchorObj;

    /// <summary>
    /// flaskAnchorObj is put on the flask before the outbound run; the return run plays the same
    /// spline from 1 to 0, so the flask ends where it started.
    /// </summary>
    public Spline m_FlaskToDistilledWaterSpline;
    public GameObject flaskAnchorObj;

    /// <summary>
    /// Used for two trips: lifting the filled pipette to spoidTargetOnFlaskTransform and, with its
    /// anchors reset, bringing it back to its registered table slot.
    /// </summary>
    public Spline m_SpoidToFlaskSpline;
    public Transform spoidTargetOnFlaskTransform;
    public GameObject spoidSourceOnFlaskAnchorObj;
    public GameObject spoidTargetOnFlaskAnchorObj;

    public GameObject m_SpoidObj;
    public GameObject m_WiperObj;

    public GameObject m_DistilledWaterOpenerObj;
    public GameObject m_DistilledWaterEmitterObj;

    public GameObject m_SpoidEmitterObj;

    /// <summary>
    /// AnimateLiquidVolume animates the level and turbulence2 of these two volumes; PrepareSubstage
    /// resets both levels.
    /// </summary>
    public LiquidVolume m_FlaskLiquidVolume;
    public LiquidVolume m_BeakerLiquidVolume;

    private GameObject m_CurrentUseObject;
    /// <summary>
    /// Flask or pipette picked by OnClick and waiting for a table slot; while it is set, further
    /// OnClick calls are ignored, and MoveToCompleted or FinalizeSubStage clears it.
    /// </summary>
    private GameObject m_FirstSelectObject;
    private GameObject m_LastSelectObject;
    /// <summary>
    /// Slot chosen in OnMovePositionClickEvent, read back by MoveToCompleted to register the moved
    /// object under that slot's index.
    /// </summary>
    private GameObject m_CurrentTargetObj;

    /// <summary>
    /// Duration of every spline move except the pipette's lift to the flask, which uses
    /// COMMON_LIQUIDVOLUME_ANIMATION_TIME.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;
    private const float m_DefaultTransitionTime = 1.0f;
    private const float MAX_HIGHLIGHT_TIME = 2.0f;
    /// <summary>
    /// RotateObj always takes about this long, whatever the angle.
    /// </summary>
    private const float MAX_ROTATION_TIME = 2.0f;
    private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4.0f;
    private const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;
    private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;
    /// <summary>
    /// Flask level goes 0 to 0.39 from the distilled water over FILL_FIRSTLEVEL_MASSFLASK_TIME (4
    /// s), then 0.39 to 0.41 from the pipette over 2 s; the beaker starts at 0.80 and drops to 0.75
    /// as the pipette draws.
    /// </summary>
    private const float FILL_MASSFLASK_FULLLEVEL = 0.41f;
    private const float FILL_MASSFLASK_ZERO_LEVEL = 0.0f;
    private const float FILL_MASSFLASK_TARGETLEVEL = 0.39f;
    private const float FILL_BEAKER_CURRENTLEVEL = 0.80f;
    private const float FILL_BEAKER_TARGETLEVEL = 0.75f;
    /// <summary>
    /// turbulence2 is set to 0.10 while liquid pours and to 0.30 once the opener closes, and each
    /// later fades to 0 over 4 s.
    /// </summary>
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.30f;
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.10f;

    private float m_LaboratoryScaleFactor;
    /// <summary>
    /// One-shot step callback; CompleteAction invokes it and then nulls it.
    /// </summary>
    private UnityAction m_DoneAction = null;
    private GameObject m_CurrentObj;

    Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Transforms recorded by PrepareSubstage and written back by FinalizeSubStage.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    private ReferenceMaterial1000mgStage m_State;
    private DishStatus dishState;

    private bool m_InteractionMode = true;
    private bool m_MicroScalePowerState = false;
    /// <summary>
    /// Gate for spline moves: moves that check it are skipped while it is false. Dish and flask
    /// moves close it when they start and their completions reopen it; MovePipetteToBeaker and the
    /// pipette's return check it without closing it.
    /// </summary>
    private bool m_SplineMoveState = true;

    List<string> m_ObjectNameList = new List<string>();

    void Start()
    {
    }

    public void PrepareSubstage()
    {
        // The state is set first, before any object is touched.
        SetStageStatus(ReferenceMaterial1000mgStage.PREPARE_SUBSTAGE);

        // Recorded before the dish and beaker are moved below, so FinalizeSubStage returns them to
        // their scene positions; the parent is passed as null, so the restore leaves parents as
        // they are.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Dish, m_Dish.transform.position, m_Dish.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker1000, m_Beaker1000.transform.position, m_Beaker1000.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask1000, m_Flask1000.transform.position, m_Flask1000.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_SpoidObj, m_SpoidObj.transform.position, m_SpoidObj.transform.eulerAngles, null));

        // The dish is placed at table slot 44 and registered there; the dish sequence later
        // returns it to posList[44].
        m_Dish.transform.position = ObjectLocationControl.G.posList[44];
        ObjectLocationControl.G.SetPositionIndex(44, m_Dish.name);

        // A leftover click component is removed so the dish only becomes clickable once
        // HighlightObj arms it; DestroyImmediate makes the removal visible to any check later in
        // the same frame.
        if (m_Dish.GetComponent<SubStageObjectClickControl>() != null)
        {
            DestroyImmediate(m_Dish.GetComponent<SubStageObjectClickControl>());
        }

        m_Beaker1000.transform.position = ObjectLocationControl.G.posList[43];
        ObjectLocationControl.G.SetPositionIndex(43, m_Beaker1000.name);

        if (m_CurrentUseObject)
        {
            HighlightObj(m_CurrentUseObject, false, null);
        }

        // Flask emptied and beaker set to its 0.80 starting level, so the step can be replayed.
        if (m_FlaskLiquidVolume.level > 0)
        {
            m_FlaskLiquidVolume.level = 0;
        }

        m_BeakerLiquidVolume.level = FILL_BEAKER_CURRENTLEVEL;

        // Made only when no powder exists; Unity's null check treats a destroyed object as null,
        // so after FinalizeSubStage destroys it a new one is made here.
        if (m_PowderParticle == null)
        {
            GameObject obj = Resources.Load("Prefabs/Powder_Potassium") as GameObject;
            m_PowderParticle = Instantiate(obj);
            m_PowderParticle.transform.parent = m_Dish.transform;
            // Uniform scale of 0.8 on each axis, the value of FILL_BEAKER_CURRENTLEVEL.
            m_PowderParticle.transform.localScale = new Vector3(FILL_BEAKER_CURRENTLEVEL, FILL_BEAKER_CURRENTLEVEL, FILL_BEAKER_CURRENTLEVEL);
            m_PowderParticle.transform.localPosition = new Vector3(0, 0, 0.002f);
            m_PowderParticle.SetActive(true);

            // Kinematic so the powder rides with the dish until CompletedDishRotate moves it to
            // the flask and turns physics on.
            PowderSetKinematic(m_PowderParticle, true);
        }

        // Added on each call and removed in FinalizeSubStage, so each PrepareSubstage needs a
        // matching FinalizeSubStage or the handler is registered once more.
        Button m_MessageButton = m_MessageButtonObj.GetComponent<Button>();
        m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Stops coroutines and tweens before restoring transforms, so no running animation
    /// can overwrite the restored positions.
    /// </summary>
    public void FinalizeSubStage()
    {
        SetStageStatus(ReferenceMaterial1000mgStage.FINALIZE_SUBSTAGE);
        // Drag controls and mesh colliders of the instrument groups are turned back on.
        EnableExperimentalInstrument(true);
        StopAllCoroutines();
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();

        // A move stopped above never reaches its completion, so what that would release is
        // released here: the move gate, the selection with its click control and the wiper
        // hidden for the pipette.
        m_SplineMoveState = true;
        if (m_FirstSelectObject != null)
        {
            EnableObjectClickController(m_FirstSelectObject, false);
            m_FirstSelectObject = null;
        }
        if (m_WiperObj)
        {
            m_WiperObj.SetActive(true);
        }

        if (m_PowderParticle != null)
        {
            // Destroy takes effect at the end of the frame.
            Destroy(m_PowderParticle);
        }

        // Position and rotation are written first; parent and scale only when a parent or a
        // non-zero scale was recorded.
        foreach (ObjectOriginTransform originTransform in m_OriginTransformList)
        {
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;

            if (originTransform.ParentObject != null)
            {
                originTransform.Object.transform.parent = originTransform.ParentObject.transform;
            }

            if (originTransform.LocalScale != Vector3.zero)
            {
                originTransform.Object.transform.localScale = originTransform.LocalScale;
            }
        }

        ObjectLocationControl.G.ReinitializeObjets();

        Button m_MessageButton = m_MessageButtonObj.GetComponent<Button>();
        m_MessageButton.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    public void MoveFlaskToTable(GameObject obj, bool state)
    {
        // FLASK_TABLE_DEPLOY must be set before HighlightObj, because that state makes it attach
        // ToolObjectClickControl for the select-then-slot placement instead of
        // SubStageObjectClickControl.
        SetStageStatus(ReferenceMaterial1000mgStage.FLASK_TABLE_DEPLOY);
        HighlightObj(obj, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void MoveDishToFlask(GameObject obj, bool state)
    {
        // Arms the dish with SubStageObjectClickControl through HighlightObj; m_State is left as
        // is, and the one-argument MoveDishToFlask sets it when the dish is clicked.
        HighlightObj(obj, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void MoveFlaskToDistilledWater(GameObject obj, bool state)
    {
        // m_State must not be FLASK_TABLE_DEPLOY here, or HighlightObj gives the flask the
        // table-placement component instead of SubStageObjectClickControl.
        HighlightObj(obj, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void OpenDistilledWater(GameObject obj, bool state)
    {
        // Set first so the opener rotation and fill callbacks dispatch as
        // OPEN_DISTILLEDWATEROPENER.
        m_State = ReferenceMaterial1000mgStage.OPEN_DISTILLEDWATEROPENER;
        HighlightObj(obj, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void MoveSpoideToTable(GameObject obj, bool state)
    {
        // In this state HighlightObj gives the pipette ToolObjectClickControl for table placement.
        m_State = ReferenceMaterial1000mgStage.SPOID_TABLE_DEPLOY;
        HighlightObj(obj, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void MoveSpoideToBeaker(GameObject obj, bool state)
    {
        // In this state HighlightObj gives the pipette SubStageObjectClickControl, and
        // CompleteRotation ends the step when the pipette's tilt finishes.
        m_State = ReferenceMaterial1000mgStage.MOVE_SPOID_TO_BEAKER;
        HighlightObj(obj, true, new System.Action<GameObject>(CompleteHighLight));
    }

    public void RaiseWaterToSpoid()
    {
        // Switches the pipette from click to long press: its click component is removed, and
        // HighlightObj attaches nothing for the pipette in this state.
        m_State = ReferenceMaterial1000mgStage.RAISE_WATER_TO_SPOID;
        EnableObjectsClickController(m_SpoidObj, false);
        HighlightObj(m_SpoidObj, true, new System.Action<GameObject>(CompleteHighLight));

        // The long-press manager is added only when missing, and both branches point it back at
        // this object.
        if (m_SpoidObj.GetComponent<ObjectLongPressManager>() == null)
        {
            ObjectLongPressManager objectLongPressManager = m_SpoidObj.AddComponent<ObjectLongPressManager>();
            objectLongPressManager.ReferenceMaterial1000mgObj = this.gameObject;
        }
        else
        {
            ObjectLongPressManager objectLongPressManager = m_SpoidObj.GetComponent<ObjectLongPressManager>();
            objectLongPressManager.ReferenceMaterial1000mgObj = this.gameObject;
        }

        // Highlight forced on with tweening after the HighlightObj call above.
        Highlighter h = m_SpoidObj.GetComponent<Highlighter>();
        h.enabled = true;
        h.tween = true;
    }

    public void LowerWaterToSpoid()
    {
        // Same long-press arming for the second press, without removing the click component or
        // calling HighlightObj.
        m_State = ReferenceMaterial1000mgStage.LOWER_WATER_TO_FLASK;

        if (m_SpoidObj.GetComponent<ObjectLongPressManager>() == null)
        {
            ObjectLongPressManager objectLongPressManager = m_SpoidObj.AddComponent<ObjectLongPressManager>();
            objectLongPressManager.ReferenceMaterial1000mgObj = this.gameObject;
        }
        else
        {
            ObjectLongPressManager objectLongPressManager = m_SpoidObj.GetComponent<ObjectLongPressManager>();
            objectLongPressManager.ReferenceMaterial1000mgObj = this.gameObject;
        }

        Highlighter h = m_SpoidObj.GetComponent<Highlighter>();
        h.enabled = true;
        h.tween = true;
    }

    /// <summary>
    /// Sets the highlighter on or off, then, while interaction mode is on, attaches a click
    /// component chosen by object name and m_State. The switch runs whether enable is true or
    /// false, so turning a highlight off can re-attach the component; OnClickEvent and
    /// MoveToCompleted remove it afterwards. The pipette gets nothing outside SPOID_TABLE_DEPLOY
    /// and MOVE_SPOID_TO_BEAKER.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable ? true : false;
        h.tween = enable ? true : false;

        if (m_InteractionMode)
        {
            switch (obj.name)
            {
                case "Flask_1000ml":
                    if (m_State == ReferenceMaterial1000mgStage.FLASK_TABLE_DEPLOY)
                    {
                        EnableObjectClickController(m_Flask1000, true);
                    }
                    else
                    {
                        EnableObjectsClickController(m_Flask1000, true);
                    }
                    break;

                case "Pipette":
                    if (m_State == ReferenceMaterial1000mgStage.SPOID_TABLE_DEPLOY)
                    {
                        EnableObjectClickController(m_SpoidObj, true);
                    }
                    else if (m_State == ReferenceMaterial1000mgStage.MOVE_SPOID_TO_BEAKER)
                    {
                        EnableObjectsClickController(m_SpoidObj, true);
                    }
                    break;

                case "Dish":
                    EnableObjectsClickController(m_Dish, true);
                    break;

                case "Distilled_Water_Opener":
                    EnableObjectsClickController(m_DistilledWaterOpenerObj, true);
                    break;

                case "Beaker1000ml":
                    EnableObjectsClickController(m_Beaker1000, true);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Steady yellow highlight marking the current selection; tweening is off while it is on and
    /// back on when it is cleared.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = enable ? false : true;
        h.constant = enable;
        h.constantColor = Color.yellow;
    }

    /// <summary>
    /// Turns the highlight off through the three-argument overload, which may re-attach the
    /// object's click component.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// First half of table placement: selects the flask or pipette and lights up the free slots.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Flask_1000ml":
            case "Pipette":
                // Only one selection at a time; a second click before the move finishes is
                // dropped.
                if (m_FirstSelectObject != null)
                {
                    return;
                }

                HighlightObj(obj, true);
                m_FirstSelectObject = obj;

                // Example: with three markers and the second slot occupied, the first and third
                // are lit and made clickable.
                for (int ii = 0; ii < m_TargetPositionObjList.Length; ii++)
                {
                    // An empty name from ObjectLocationControl means nothing is registered in that
                    // slot.
                    if (ObjectLocationControl.G.GetPositionName(TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[ii].name)) == string.Empty)
                    {
                        TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[ii].name)].GetComponent<Highlighter>().enabled = true;
                        EnableMovePositionClickController(TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[ii].name)], true);
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Second half of table placement; does nothing when no object is selected.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject != null)
        {
            switch (m_FirstSelectObject.name)
            {
                case "Flask_1000ml":
                    TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                    // Unhighlighting before the move; in FLASK_TABLE_DEPLOY this re-attaches
                    // ToolObjectClickControl, which MoveToCompleted removes.
                    HighlightObj(m_FirstSelectObject, false, null);
                    m_CurrentTargetObj = target;
                    MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, new System.Action<GameObject>(MoveToCompleted));
                    // The slot's click component is removed so it cannot be picked again during
                    // the move.
                    EnableMovePositionClickController(target, false);
                    break;

                case "Pipette":
                    TableTargetLocationControl.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                    m_CurrentTargetObj = target;

                    // Wiper hidden for the pipette's move; MoveToCompleted shows it again.
                    if (m_WiperObj)
                    {
                        m_WiperObj.SetActive(false);
                    }
                    MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, new System.Action<GameObject>(MoveToCompleted));
                    EnableMovePositionClickController(target, false);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Reuses one spline by moving only the anchors named StartAnchor and EndAnchor, so other
    /// anchors still shape the middle of the path. The slot index from TableTargetLocationControl
    /// indexes ObjectLocationControl.posList, so both must use the same slot numbering.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        SplineAnchor[] anchorArray = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor anchor in anchorArray)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                int targetIndex = TableTargetLocationControl.G.GetTargetListPositionIndex(targetObj.name);
                anchor.gameObject.transform.position = ObjectLocationControl.G.posList[targetIndex];
            }
        }

        // Tween runs t from 0 to 1 over 1.5 s with ease in-out and calls callback at the end.
        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// The switch compares the argument with object names, so it is expected to be the moved
    /// object, not the slot.
    /// </summary>
    void MoveToCompleted(GameObject target)
    {
        // The old slot is cleared before the new one is registered; a negative index means the
        // object was not registered.
        if (ObjectLocationControl.G.GetPositionIndex(target.name) >= 0)
        {
            ObjectLocationControl.G.objects[ObjectLocationControl.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int targetIndex = TableTargetLocationControl.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);

        // Registered under the selected object's name, which is the object just moved.
        ObjectLocationControl.G.SetPositionIndex(targetIndex, m_FirstSelectObject.name);

        switch (target.name)
        {
            case "Flask_1000ml":
                CompleteAction();
                break;

            case "Pipette":
                if (m_WiperObj)
                {
                    m_WiperObj.SetActive(true);
                }
                CompleteAction();
                break;

            default:
                break;
        }

        // Removing ToolObjectClickControl and the drag control stops the object being selected
        // again; clearing the selection reopens OnClick.
        EnableObjectClickController(target, false);

        m_FirstSelectObject = null;
    }

    public void SetCallback(UnityAction doneAction)
    {
        // Must be called again for each step, since CompleteAction clears it after one use.
        m_DoneAction = doneAction;
    }

    void MoveCamera(GameObject obj)
    {
        // CompleteCameraMove dispatches on m_State when the camera arrives, not when the move
        // begins.
        GCameraDirector.G.ShootLocation = obj.transform;
        GCameraDirector.G.SetMoveMode(MoveControlMode.LOOK_AT);
        GCameraDirector.G.MoveToShootLocation(() => CompleteCameraMove());
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    public void EnableExperimentalInstrument(bool enable)
    {
        // Only direct children are visited; children lacking either component are skipped,
        // including those whose ObjectDragControl EnableObjectClickController destroyed.
        List<GameObject> objectGroup = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup };

        foreach (GameObject group in objectGroup)
        {
            for (int ii = 0; ii < group.transform.childCount; ii++)
            {
                GameObject child = group.transform.GetChild(ii).gameObject;
                ObjectDragControl objectDragControl = child.GetComponent<ObjectDragControl>();
                MeshCollider collider = child.GetComponent<MeshCollider>();

                if (objectDragControl != null && collider != null)
                {
                    objectDragControl.enabled = enable;
                    collider.enabled = enable;
                }
            }
        }
    }

    public void EnableObjectsBoxCollider(GameObject obj, bool enable)
    {
        // No-op when the object has no BoxCollider.
        if (obj.GetComponent<BoxCollider>() != null)
        {
            obj.GetComponent<BoxCollider>().enabled = enable;
        }
    }

    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<ObjectMouseOverManager>() == null)
            {
                obj.AddComponent<ObjectMouseOverManager>();
            }
        }
        else
        {
            if (obj.GetComponent<ObjectMouseOverManager>() != null)
            {
                // DestroyImmediate so a check later in the same frame sees the removal; Destroy
                // would only remove it at the end of the frame.
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    public void EnableObjectClickController(GameObject obj, bool enable)
    {
        // ObjectDragControl is destroyed whether enabling or disabling, so the object stays
        // undraggable afterwards and EnableExperimentalInstrument no longer finds it.
        if (obj.GetComponent<ObjectDragControl>() != null)
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());

        if (enable)
        {
            if (obj.GetComponent<ToolObjectClickControl>() == null)
            {
                obj.AddComponent<ToolObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<ToolObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
            }
        }
    }

    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        // Same pattern for slot markers: the drag control goes first, then the slot's click
        // component is added or removed.
        if (obj.GetComponent<ObjectDragControl>() != null)
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());

        if (enable)
        {
            if (obj.GetComponent<MovePositionClickControl>() == null)
            {
                obj.AddComponent<MovePositionClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<MovePositionClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<MovePositionClickControl>());
            }
        }
    }

    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }
            // The back-reference is set even when the component already existed.
            obj.GetComponent<SubStageObjectClickControl>().ReferenceMaterial1000mgObj = this.gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }
        }
    }

    public void SetStageStatus(ReferenceMaterial1000mgStage m_Value)
    {
        m_State = m_Value;
    }

    public ReferenceMaterial1000mgStage GetStageStatus()
    {
        return m_State;
    }

    public void SetDishStatus(DishStatus m_Value)
    {
        dishState = m_Value;
    }

    public DishStatus GetDishStatus()
    {
        return dishState;
    }

    public void SelectObject(GameObject obj)
    {
        // Held apart from m_FirstSelectObject; only GetSelectObject reads it here.
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }

    public void OnClickEvent(GameObject obj)
    {
        // Unhighlighting may re-attach the click component; the removal at the end of the method
        // takes it off again.
        HighlightObj(obj, false, null);

        switch (obj.name)
        {
            case "Flask_1000ml":
                // The glove stays visible during the flask's trip; CompleteCameraMove hides it on
                // arrival in MOVETO_DISTILLEDWATER.
                m_GloveHand.SetActive(true);
                MoveFlaskToDistilledWater(obj);
                break;

            case "Distilled_Water_Opener":
                OpenDistilledWaterOpener(obj, true);
                break;

            case "Pipette":
                MovePipetteToBeaker(obj);
                break;

            case "Dish":
                // The dish's box collider is turned off before the move starts.
                EnableObjectsBoxCollider(m_Dish, false);
                MoveDishToFlask(obj);
                break;

            default:
                break;
        }

        // Removed after the switch, so each arming allows one click and the component HighlightObj
        // may have re-attached goes too.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        HighlightObj(obj, false, null);

        switch (m_State)
        {
            case ReferenceMaterial1000mgStage.RAISE_WATER_TO_SPOID:
                // Beaker drops 0.80 to 0.75 over 2 s as the pipette draws; the completion lifts
                // the pipette to the flask.
                StartCoroutine(AnimateLiquidVolume(m_BeakerLiquidVolume, FILL_BEAKER_CURRENTLEVEL, FILL_BEAKER_TARGETLEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                break;

            case ReferenceMaterial1000mgStage.LOWER_WATER_TO_FLASK:
                // Emitter on and turbulence 0.10 while the flask rises 0.39 to 0.41 over 2 s; at 1
                // s the level is 0.40.
                m_SpoidEmitterObj.SetActive(true);
                m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_MASSFLASK_TARGETLEVEL, FILL_MASSFLASK_FULLLEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                break;

            default:
                break;
        }

        // One press per arming; the next step's method adds a new manager.
        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }

    public void MoveDishToFlask(GameObject obj)
    {
        // Both states are set even when the gate is closed, though the move is then skipped.
        SetStageStatus(ReferenceMaterial1000mgStage.MOVE_POWDER_TO_FLASK);
        SetDishStatus(DishStatus.DISH_TABLE_DEPLOY);

        if (m_SplineMoveState)
        {
            m_SplineMoveState = false;
            // Start anchor on the dish's current position, target anchor on the flask mark.
            dishAnchorObj.transform.position = dishTransform.transform.position;
            dishTargetAnchorObj.transform.position = dishTargetOnFlaskTransform.position;
            // After 1.5 s CompletedDishAction sees DISH_TABLE_DEPLOY.
            Tween.Spline(dishSpline, dishTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
        }
    }

    public void MoveFlaskToDistilledWater(GameObject obj)
    {
        SetStageStatus(ReferenceMaterial1000mgStage.MOVETO_DISTILLEDWATER);

        if (m_SplineMoveState)
        {
            m_SplineMoveState = false;
            flaskAnchorObj.transform.position = m_Flask1000.transform.position;
            // This tween has no callback; the step ends when the camera reaches
            // m_MoveCameraDistilledWaterObj, whose arrival reopens the gate.
            Tween.Spline(m_FlaskToDistilledWaterSpline, m_Flask1000.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
            MoveCamera(m_MoveCameraDistilledWaterObj);
        }
    }

    void OpenDistilledWaterOpener(GameObject obj, bool opening)
    {
        if (opening)
        {
            // Opener turns to 270 degrees on y; its completion, with opening true, does nothing in
            // this state, and the chain continues from the fill instead.
            StartCoroutine(RotateObj(obj, new Vector3(0f, 270f, 0f), true, opening, CompleteRotation));

            // 링크된 호스에 파티클 발생
            m_DistilledWaterEmitterObj.SetActive(true);

            m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
            // Fill starts from 0 whatever the current level; over 4 s it reaches 0.0975 after 1 s.
            // The completion closes the opener.
            StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_MASSFLASK_ZERO_LEVEL, FILL_MASSFLASK_TARGETLEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
        }
        else
        {
            // Closing rotation; its completion, with rotating false, sends the flask back.
            StartCoroutine(RotateObj(obj, new Vector3(0f, 0f, 0f), true, opening, CompleteRotation));
        }
    }

    public void MovePipetteToBeaker(GameObject obj)
    {
        // The gate is checked here but not closed.
        if (m_SplineMoveState)
        {
            spoidAnchorObj.transform.position = m_SpoidObj.transform.position;
            spoidTargetAnchorObj.transform.position = spoidTargetOnBeakerTransform.position;
            if (m_WiperObj)
            {
                m_WiperObj.SetActive(false);
            }
            Tween.Spline(m_SpoidToBeakerSpline, m_SpoidObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
            // The step ends from this 2 s rotation through CompleteRotation, not from the 1.5 s
            // spline, which has no callback.
            RotateSpoidObj(m_SpoidObj, true);
        }
    }

    private void RotateSpoidObj(GameObject obj, bool rotating)
    {

        if (rotating)
        {
            // Tilt angles for the trip to the beaker; the other branch returns the pipette to
            // (-90, 0, 0) for the table.
            StartCoroutine(RotateObj(obj, new Vector3(-180.0f, -90.0f, 180.0f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, 0.0f, 0.0f), true, rotating, CompleteRotation));
        }
    }

    IEnumerator HighlightObjForSeconds(GameObject obj, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Lerps from the current rotation each frame, so it moves fastest at the start;
    /// Quaternion.Lerp clamps t, so the last frame, with elapsed time past 2 s, lands exactly on
    /// the target. state false suppresses the callback, as for the dish's return, whose spline
    /// drives the next step.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool opening, System.Action<GameObject, bool> callback)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (state)
        {
            callback(obj, opening);
        }
    }

    /// <summary>
    /// Uses the x of a Vector3.Lerp as a clamped scalar lerp, so the last frame lands exactly on
    /// endValue; islevel picks level or turbulence2, and callback runs after the final frame.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, System.Action callback)
    {
        float elapsedTime = 0.0f;
        float resultValue = 0.0f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            resultValue = Vector3.Lerp(new Vector3(startValue, 0f, 0f), new Vector3(endValue, 0f, 0f), elapsedTime / totalTime).x;

            if (islevel)
            {
                liquidVolume.level = resultValue;
            }
            else
            {
                liquidVolume.turbulence2 = resultValue;
            }

            yield return null;
        }

        callback();
    }

    void PowderSetKinematic(GameObject obj, bool kinematic)
    {
        // Includes the root itself and, by default, skips inactive children.
        Transform[] objects = obj.GetComponentsInChildren<Transform>();

        foreach (Transform child in objects)
        {
            Rigidbody body = child.gameObject.GetComponent<Rigidbody>();

            if (body)
            {
                body.isKinematic = kinematic;
            }
        }
    }

    /// <summary>
    /// Spline completion for the dish; the next move depends on dishState.
    /// </summary>
    private void CompletedDishAction(GameObject obj)
    {
        switch (GetDishStatus())
        {
            case DishStatus.DISH_TABLE_DEPLOY:
                {
                    // Outbound move done: the gate reopens, and DISH_DROP is set before the tilt
                    // so CompletedDishRotate takes its DISH_DROP branch.
                    m_SplineMoveState = true;
                    SetDishStatus(DishStatus.DISH_DROP);
                    StartCoroutine(RotateObj(m_Dish, new Vector3(0f, 0f, -45f), true, false, CompletedDishRotate));
                    break;
                }
            case DishStatus.DISH_CLICK:
                {
                    // 초기 세팅 후 Dish에 마우스 클릭한 경우 Dish 떨어뜨리는 역할
                    SetDishStatus(DishStatus.DISH_DROP);
                    // Powder moves under the flask here without turning physics on.
                    m_PowderParticle.transform.parent = m_Flask1000.transform;
                    break;
                }
            case DishStatus.DISH_DROP:
                {
                    // Sends the dish back to slot 44 when the gate is open, like the DISH_DROP
                    // branch of CompletedDishRotate.
                    if (m_SplineMoveState)
                    {
                        SetDishStatus(DishStatus.EMPTY_DISH_ON_TABLE);
                        m_SplineMoveState = false;

                        dishAnchorObj.transform.position = dishTransform.transform.position;
                        dishTargetAnchorObj.transform.position = ObjectLocationControl.G.posList[44];
                        Tween.Spline(dishSpline, dishTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                        StartCoroutine(RotateObj(m_Dish, new Vector3(-90f, 0f, 0f), false, false, CompletedDishRotate));
                    }
                    break;
                }
            case DishStatus.EMPTY_DISH_ON_TABLE:
                {
                    // Dish back on the table: the gate reopens and the step ends.
                    m_SplineMoveState = true;
                    CompleteAction();
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Rotation completion for the dish; only rotations started with state true reach it.
    /// </summary>
    private void CompletedDishRotate(GameObject obj, bool state)
    {
        switch (GetDishStatus())
        {
            case DishStatus.DISH_TABLE_DEPLOY:
                {
                    m_SplineMoveState = true;
                    SetDishStatus(DishStatus.DISH_CLICK);

                    // Tilts further to (-20, 0, -45) and moves the status to DISH_CLICK.
                    StartCoroutine(RotateObj(m_Dish, new Vector3(-20f, 0f, -45f), true, false, CompletedDishRotate));
                    break;
                }
            case DishStatus.DISH_CLICK:
                {
                    // 초기 세팅 후 Dish에 마우스 클릭한 경우 Dish 떨어뜨리는 역할
                    SetDishStatus(DishStatus.DISH_DROP);

                    break;
                }
            case DishStatus.DISH_DROP:
                {
                    // Tilt finished: the powder moves under the flask and physics makes it fall.
                    // The dish then returns to posList[44] while turning back to (-90, 0, 0); that
                    // rotation passes state false, so only the spline completion in
                    // EMPTY_DISH_ON_TABLE ends the step. Timing: 1.5 s out, 2 s tilt, 1.5 s back.
                    m_PowderParticle.transform.parent = m_Flask1000.transform;
                    PowderSetKinematic(m_PowderParticle, false);

                    if (m_SplineMoveState)
                    {
                        SetDishStatus(DishStatus.EMPTY_DISH_ON_TABLE);
                        m_SplineMoveState = false;

                        dishAnchorObj.transform.position = dishTransform.transform.position;
                        dishTargetAnchorObj.transform.position = ObjectLocationControl.G.posList[44];
                        Tween.Spline(dishSpline, dishTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                        StartCoroutine(RotateObj(m_Dish, new Vector3(-90f, 0f, 0f), false, false, CompletedDishRotate));
                    }
                    break;
                }
            case DishStatus.EMPTY_DISH_ON_TABLE:
                {
                    m_SplineMoveState = true;
                    CompleteAction();
                    break;
                }
            default:
                break;
        }
    }

    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case ReferenceMaterial1000mgStage.OPEN_DISTILLEDWATEROPENER:
                {
                    // Only the closing rotation acts; the opening one passes rotating true.
                    if (rotating == false)
                    {
                        // Turbulence set to 0.30, the flask retraced from 1 to 0 to its start, and
                        // the camera turned back; the camera's arrival continues the step.
                        m_FlaskLiquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;

                        if (m_SplineMoveState)
                        {
                            Tween.Spline(m_FlaskToDistilledWaterSpline, m_Flask1000.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                            MoveCamera(this.gameObject);
                        }
                    }
                    break;
                }
            case ReferenceMaterial1000mgStage.MOVE_SPOID_TO_BEAKER:
                {
                    // Only the tilt from MovePipetteToBeaker, which passes rotating true, ends
                    // this step.
                    if (rotating == true)
                    {
                        m_SplineMoveState = true;
                        CompleteAction();
                    }
                    break;
                }
            case ReferenceMaterial1000mgStage.MOVE_SPOID_TO_TABLE:
                {
                    // Return tilt finished: the camera turns back, and its arrival ends the step.
                    MoveCamera(this.gameObject);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Called at the end of every liquid animation, including the turbulence fades it starts
    /// itself, and dispatches on m_State as it is at that moment.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case ReferenceMaterial1000mgStage.OPEN_DISTILLEDWATEROPENER:
                {
                    // Fill done: the opener closes, the water stops and the powder is hidden.
                    OpenDistilledWaterOpener(m_DistilledWaterOpenerObj, false);
                    m_DistilledWaterEmitterObj.SetActive(false);

                    m_PowderParticle.SetActive(false);
                    break;
                }
            case ReferenceMaterial1000mgStage.RAISE_WATER_TO_SPOID:
                {
                    if (m_SplineMoveState)
                    {
                        // Beaker draw done: the pipette lifts to the flask over 2 s, and
                        // CompleteTranslation then ends the step.
                        spoidSourceOnFlaskAnchorObj.transform.position = m_SpoidObj.transform.position;
                        spoidTargetOnFlaskAnchorObj.transform.position = spoidTargetOnFlaskTransform.position;
                        Tween.Spline(m_SpoidToFlaskSpline, m_SpoidObj.transform, 0f, 1f, false, COMMON_LIQUIDVOLUME_ANIMATION_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteTranslation, true);
                    }
                    break;
                }
            case ReferenceMaterial1000mgStage.LOWER_WATER_TO_FLASK:
                {
                    // Pipette emptied: the emitter stops, turbulence fades 0.10 to 0 over 4 s and
                    // the camera zooms in; its arrival in LOWER_WATER_TO_FLASK sends the pipette
                    // back.
                    m_SpoidEmitterObj.SetActive(false);

                    StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, MIN_LIQUIDVOLUME_TURBULENCE, FILL_MASSFLASK_ZERO_LEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, false, CompleteAnimateLiquidVolume));
                    MoveCamera(m_MoveCameraFlaskZoomInObj);
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Spline completion for the pipette, dispatched on m_State.
    /// </summary>
    private void CompleteTranslation(GameObject obj)
    {
        switch (m_State)
        {
            case ReferenceMaterial1000mgStage.RAISE_WATER_TO_SPOID:
                {
                    CompleteAction();
                    break;
                }
            case ReferenceMaterial1000mgStage.MOVE_SPOID_TO_TABLE:
                {
                    if (m_WiperObj)
                    {
                        // The wiper hidden since MovePipetteToBeaker is shown again.
                        m_WiperObj.SetActive(true);
                    }
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Camera arrival, dispatched on m_State as it is at arrival.
    /// </summary>
    private void CompleteCameraMove()
    {
        switch (m_State)
        {
            case ReferenceMaterial1000mgStage.MOVETO_DISTILLEDWATER:
                {
                    // Flask reached the water: the glove is hidden, the gate reopens and the step
                    // ends.
                    m_GloveHand.SetActive(false);
                    m_SplineMoveState = true;
                    CompleteAction();
                    break;
                }
            case ReferenceMaterial1000mgStage.OPEN_DISTILLEDWATEROPENER:
                {
                    m_SplineMoveState = true;
                    // The turbulence fade, 0.30 to 0 over 4 s, runs on after the step has already
                    // completed.
                    StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, MAX_LIQUIDVOLUME_TURBULENCE, FILL_MASSFLASK_ZERO_LEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, false, CompleteAnimateLiquidVolume));
                    CompleteAction();
                    break;
                }
            case ReferenceMaterial1000mgStage.LOWER_WATER_TO_FLASK:
                {
                    if (m_SplineMoveState)
                    {
                        // State changes first so the tween and rotation callbacks act as
                        // MOVE_SPOID_TO_TABLE: the tween re-shows the wiper, the rotation turns
                        // the camera, and that arrival ends the step. The pipette must be
                        // registered in ObjectLocationControl, which MoveToCompleted does on
                        // placement.
                        m_State = ReferenceMaterial1000mgStage.MOVE_SPOID_TO_TABLE;
                        int index = ObjectLocationControl.G.GetPositionIndex(m_SpoidObj.name);
                        spoidSourceOnFlaskAnchorObj.transform.position = m_SpoidObj.transform.position;
                        spoidTargetOnFlaskAnchorObj.transform.position = ObjectLocationControl.G.posList[index];
                        Tween.Spline(m_SpoidToFlaskSpline, m_SpoidObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteTranslation, true);
                        RotateSpoidObj(m_SpoidObj, false);
                    }
                    break;
                }
            case ReferenceMaterial1000mgStage.MOVE_SPOID_TO_TABLE:
                {
                    CompleteAction();
                    break;
                }
            default:
                break;
        }
    }

    private void CompleteAction()
    {
        // The story message closes on each call, even when no callback is set.
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        if (m_DoneAction != null)
        {
            m_DoneAction();
            // Cleared after the call, so a callback registered from inside m_DoneAction is wiped;
            // the next step's callback must be set after this returns.
            m_DoneAction = null;
        }
    }
}
