/*
 * Runs a scripted weighing exercise as a state machine. Each public step method sets m_State and
 * the object in use, then does one of three things: highlights that object for a click, moves the
 * camera, or animates the object along a Pixelplacement spline. Each completion callback switches
 * on m_State to start the next step: CompleteHighLight, OnClickEvent, MoveCameraComplete,
 * MoveToCompleted, RotateCompleted and DelayedAction. The steps chain themselves until a phase
 * ends, and then the action given to SetCallback fires and is cleared. m_BeakerState counts the
 * three pour cycles and picks the copper pile and beaker. PrepareSubstage records the start
 * transforms that FinalizeSubstage later restores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Pixelplacement;
using HighlightingSystem;

public partial class SubStageAASSampleWeight : MonoBehaviour
{
    /// <summary>
    /// World position the spoon had when its table placement finished, saved by both the drag path
    /// and the click-to-move path. The spoon-return step sets its spline's EndAnchor here, so every
    /// scoop cycle brings the spoon back to the spot the user chose.
    /// </summary>
    private Vector3 m_SpoonTableOriginPosition;
    public GameObject m_FirstBeakerObj;
    public GameObject m_SecondBeakerObj;
    public GameObject m_ThirdBeakerObj;
    public GameObject m_CopperBottleObj;
    public GameObject m_CopperBottleCapObj;
    public GameObject m_SpoonObj;
    public GameObject m_WiperObj;
    public GameObject m_DishObj;
    public GameObject m_MicroScaleObj;
    public GameObject m_MicroScalePowerButtonObj;
    public GameObject m_MicroScaleZeroButtonObj;
    public GameObject m_MicroScaleDoorObj;
    /// <summary>
    /// Three copper piles, one per beaker cycle. The pile for the current cycle is shown when the
    /// spoon reaches the bottle. It is then parented to the dish and later to a beaker while its
    /// Rigidbody children fall, and frozen again afterwards. FinalizeSubstage parents all three
    /// back under the spoon and hides them.
    /// </summary>
    public GameObject m_MoveFirstCopperObj;
    public GameObject m_MoveSecondCopperObj;
    public GameObject m_MoveThirdCopperObj;
    /// <summary>
    /// Camera shoot locations. The microscale view frames the power and zero buttons. The center
    /// view is used after each button press and after the copper bottle has been placed.
    /// </summary>
    public GameObject m_MoveCameraSubStageCenter;
    public GameObject m_MoveCameraMicroScale;
    /// <summary>
    /// Each spline has StartAnchor and EndAnchor children that are moved to live positions right
    /// before a tween, so the same spline can start wherever the object now is. The spoon-to-dish
    /// spline also carries the spoon back to the table. The dish-to-beaker spline serves all three
    /// beakers and the trip back to the scale.
    /// </summary>
    public Spline m_DishToMicroScaleSpline;
    public Spline m_CopperCapOpenSpline;
    public Spline m_SpoonToCopperSpline;
    public Spline m_ScoopUpCopperSpline;
    public Spline m_CopperSpoonToDishSpline;
    public Spline m_CopperDishToBeakerSpline;
    /// <summary>
    /// Scale readout. It is written only by UpdateMicroScaleWeightText and RandomMicroScaleWeight,
    /// and emptied by FinalizeSubstage.
    /// </summary>
    public Text m_MicroScaleWeightText;
    /// <summary>
    /// Label objects that Update shows while Left Alt is held.
    /// </summary>
    public GameObject[] m_LabelObjectList;
    /// <summary>
    /// Popup shown when a dragged object is dropped anywhere but the table. m_MessageButton closes
    /// it through OnClickWarningPopupCloseButton; that listener is added in AddOriginTransformList
    /// and removed in FinalizeSubstage.
    /// </summary>
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButton;
    public AudioSource m_ZeroButton_AudioSource;
    public AudioSource m_PowerButton_AudioSource;
    /// <summary>
    /// Spline used for every click-to-move table placement in MoveObjectToTarget. Its anchors are
    /// moved to the picked object and the chosen target marker each time.
    /// </summary>
    public Spline m_defaultSpline;

    /// <summary>
    /// One value per step of the exercise, roughly in the order the steps run: table placement,
    /// then scale power-on and tare, then the cap, scoop, pour and beaker cycle. The callbacks read
    /// m_State to decide what comes next. The PRESS and RELEASE pairs let MoveCameraComplete tell
    /// the camera move before a button click from the one after it.
    /// </summary>
    private enum SAMPLEWEIGHTSTATE
    {
        PREPARE_SUBSTAGE,
        MOVETO_FIRST_BEAKER_TO_TABLE,
        MOVETO_SECOND_BEAKER_TO_TABLE,
        MOVETO_THIRD_BEAKER_TO_TABLE,
        MOVETO_COPPER_TO_TABLE,
        MOVETO_SPOON_TO_TABLE,
        MOVETO_DISH_TO_TABLE,
        MICROSCALE_POWER_ON_PRESS,
        MICROSCALE_POWER_ON_RELEASE,
        MOVETO_DISH_TO_MICROSCALE,
        MICROSCALE_ZERO_BUTTON_PRESS,
        MICROSCALE_ZERO_BUTTON_RELEASE,
        OPEN_COPPER_CAP,
        MOVETO_SPOON_TO_COPPER,
        SCOOPUP_COPPER,
        MOVETO_SPOON_TO_DISH,
        POUR_COPPER_TO_DISH,
        MOVETO_SPOON_TO_TABLEORIGINPOSITION,
        MOVETO_DISH_TO_FIRST_BEAKER,
        POUR_COPPER_TO_BEAKER,
        MOVETO_COPPERDISH_TO_MICROSCALE,
        MOVETO_DISH_TO_SECOND_BEAKER,
        MOVETO_DISH_TO_THIRD_BEAKER,
        FINALIZE_SUBSTAGE,
    };

    /// <summary>
    /// Which beaker the dish was last sent to, with NONE before the first cycle. It selects the
    /// copper pile. While the spoon works, NONE maps to the first pile, FIRST to the second and
    /// SECOND to the third. While the dish pours, FIRST, SECOND and THIRD map to the pile of the
    /// same number.
    /// </summary>
    private enum SELECTBEAKERSTATE
    {
        NONE,
        FIRST,
        SECOND,
        THIRD
    };

    /// <summary>
    /// Phase-completion action from SetCallback. DelayedAction calls it at the end of a phase and
    /// then nulls it, so it fires at most once per SetCallback and must be set again before the
    /// next phase.
    /// </summary>
    private UnityEngine.Events.UnityAction m_DoneAction;
    /// <summary>
    /// Gates CompleteHighLight. Only while this is true do highlighted objects get click components
    /// and colliders; with it false a step stops after highlighting.
    /// </summary>
    private bool m_InteractionMode = true;
    private SAMPLEWEIGHTSTATE m_State;
    private SELECTBEAKERSTATE m_BeakerState;
    /// <summary>
    /// Last door state written by MocroScaleDoorTransition: true after an open finishes, false
    /// after a close.
    /// </summary>
    private bool m_MicroScaleDoorState;
    /// <summary>
    /// Object the current step acts on. The highlight, click and collider helpers are applied to
    /// it, and MoveToMovePositionCompleted clears it after a table move.
    /// </summary>
    private GameObject m_CurrentUseObject;
    private GameObject m_CurrentHighlightObject;

    /// <summary>
    /// Start transforms recorded by AddOriginTransformList and written back in FinalizeSubstage.
    /// Every child of the copper piles is included, so scattered physics pieces return to their
    /// places.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Tool the user has picked on the table, waiting for a destination. While it is set the target
    /// markers are shown and OnMovePositionClickEvent accepts a destination. Clicking the same tool
    /// again clears it.
    /// </summary>
    private GameObject m_FirstSelectObject;
    private GameObject m_LastSelectObject;
    /// <summary>
    /// Destination of a table move in progress. A non-null value makes OnClickEvent and
    /// OnMovePositionClickEvent return at once, so no second move can start until
    /// MoveToMovePositionCompleted clears it.
    /// </summary>
    private GameObject m_CurrentTargetObj;

    private float m_CapOpenTime = 1.0f;
    /// <summary>
    /// Length in seconds of the readout jitter started after copper is poured into the dish.
    /// </summary>
    private const float m_MicroScaleRandomValueTime = 1.2f;
    /// <summary>
    /// Seconds taken by each slide of the scale door.
    /// </summary>
    private const float m_MicroScaleDoorOpenTime = 0.5f;

    /// <summary>
    /// Default durations: the wait in HighlightObjForSeconds, every spline move without an explicit
    /// duration, and the full length of RotateObj, start delay included.
    /// </summary>
    private const float MAX_HIGHLIGHT_TIME = 1.5f;
    private const float MAX_TRANSITION_TIME = 1.5f;
    private const float MAX_ROTATION_TIME = 1.5f;

    /// <summary>
    /// Fixed readouts written by UpdateMicroScaleWeightText according to m_State.
    /// COPPER_SAMPLE_WEIGHT_VALUE is also parsed with the invariant culture, so the jitter base is
    /// 0.5 in any locale.
    /// </summary>
    private const string POWERON_MICROSCALE_VALUE = "0.1234";
    private const string DISH_MICROSCALE_VALUE = "2.5144";
    private const string ZERO_MICROSCALE_VALUE = "0.0000";
    private const string COPPER_SAMPLE_WEIGHT_VALUE = "0.5000";
    private const string EMPTY_MICROSCALE_VALUE = "-2.3910";

    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Door positions in local space. Only y is animated, so the door slides between y = 0 (closed)
    /// and y = 0.15 (open) while its x and z stay where they are.
    /// </summary>
    private bool MicroScaleDoorState { get { return m_MicroScaleDoorState; } set { m_MicroScaleDoorState = value; } }
    Vector3 m_OpenPosition = new Vector3(0.0f, 0.15f, 0.0f);
    Vector3 m_ClosePosition = Vector3.zero;

    /// <summary>
    /// Shows the labels while Left Alt is held, and only when the storyteller's outline name is
    /// "SampleWeight". Key-down and key-up are checked separately, so releasing the key hides the
    /// labels again.
    /// </summary>
    private void Update()
    {
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "SampleWeight")
        {
            if (Input.GetKeyDown(KeyCode.LeftAlt))
                ShowHideLabel(true);
            if (Input.GetKeyUp(KeyCode.LeftAlt))
                ShowHideLabel(false);
        }
    }

    /// <summary>
    /// Resets step state and clears m_CurrentTargetObj so clicks are accepted, then records the
    /// starting transforms. Calling it again appends another set of entries to
    /// m_OriginTransformList.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = SAMPLEWEIGHTSTATE.PREPARE_SUBSTAGE;
        m_BeakerState = SELECTBEAKERSTATE.NONE;
        m_MicroScaleDoorState = false;
        m_CurrentTargetObj = null;

        AddOriginTransformList();
    }

    /// <summary>
    /// Returns the scene to its recorded start. The order matters: input and animations are shut
    /// down before transforms are written, so nothing moves objects after they have been restored.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_State = SAMPLEWEIGHTSTATE.FINALIZE_SUBSTAGE;
        m_BeakerState = SELECTBEAKERSTATE.NONE;
        m_MicroScaleDoorState = false;

        // Pairs with the AddListener in AddOriginTransformList, so the next PrepareSubstage can
        // add the listener again without doubling it.
        if (m_MessageButton != null)
            m_MessageButton.onClick.RemoveListener(OnClickWarningPopupCloseButton);

        m_MicroScaleWeightText.text = string.Empty;

        // Stops coroutines and finishes tweens first, so no running rotation, door slide, readout
        // jitter or spline move writes over the restored state afterwards.
        StopAllCoroutines();
        Tween.FinishAll();

        // Clears any flashing or steady highlight left on the step objects.
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        if (m_WarningMessageBoxObj != null)
            m_WarningMessageBoxObj.SetActive(false);

        // Puts the copper piles back under the spoon, undoing the parenting to the dish or a
        // beaker done by the gravity methods.
        if (m_MoveFirstCopperObj != null)
            m_MoveFirstCopperObj.transform.parent = m_SpoonObj.transform;

        if (m_MoveSecondCopperObj != null)
            m_MoveSecondCopperObj.transform.parent = m_SpoonObj.transform;

        if (m_MoveThirdCopperObj != null)
            m_MoveThirdCopperObj.transform.parent = m_SpoonObj.transform;


        // Writes back the world position and Euler angles of every recorded object. The copper
        // children are restored too, which returns pieces that physics scattered.
        foreach (ObjectOriginTransform transform in m_OriginTransformList)
        {
            transform.Object.transform.position = transform.Position;
            transform.Object.transform.eulerAngles = transform.EulerAngle;
        }

        // Shows the wiper again, since spoon moves hide it. Hides all three piles and snaps the
        // door shut without animation.
        m_WiperObj.SetActive(true);
        m_MoveFirstCopperObj.SetActive(false);
        m_MoveSecondCopperObj.SetActive(false);
        m_MoveThirdCopperObj.SetActive(false);
        m_MicroScaleDoorObj.transform.localPosition = m_ClosePosition;

        // Resets the table-slot bookkeeping that MoveToMovePositionCompleted filled in.
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
    }

    /// <summary>
    /// Opens the table phase. Like the other table steps, it sets the state, makes the object
    /// current and starts it flashing. CompleteHighLight then gives the object a click component,
    /// and DelayedAction starts the next placement once this one is done.
    /// </summary>
    public void MoveFirstBeakerToTable()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_FIRST_BEAKER_TO_TABLE;
        m_CurrentUseObject = m_FirstBeakerObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveSecondBeakerToTable()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_SECOND_BEAKER_TO_TABLE;
        m_CurrentUseObject = m_SecondBeakerObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveThirdBeakerToTable()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_THIRD_BEAKER_TO_TABLE;
        m_CurrentUseObject = m_ThirdBeakerObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveCopperToTable()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE;
        m_CurrentUseObject = m_CopperBottleObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveSpoonToTable()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLE;
        m_CurrentUseObject = m_SpoonObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveDishToTable()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_TABLE;
        m_CurrentUseObject = m_DishObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Scale steps start with a camera move instead of a highlight. MoveCameraComplete highlights
    /// the button once the microscale view is reached.
    /// </summary>
    public void MicroScalePowerOn()
    {
        m_State = SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_PRESS;
        m_CurrentUseObject = m_MicroScalePowerButtonObj;
        MoveCamera(m_MoveCameraMicroScale);
    }

    public void MoveDishToMicroScale()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_MICROSCALE;
        m_CurrentUseObject = m_DishObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MicroScaleZeroButton()
    {
        m_State = SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_PRESS;
        m_CurrentUseObject = m_MicroScaleZeroButtonObj;
        MoveCamera(m_MoveCameraMicroScale);
    }

    public void OpenCopperCap()
    {
        m_State = SAMPLEWEIGHTSTATE.OPEN_COPPER_CAP;
        m_CurrentUseObject = m_CopperBottleCapObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveSpoonToCopper()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_COPPER;
        m_CurrentUseObject = m_SpoonObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Scoop, spoon-to-dish, spoon return and dish return are not triggered by the user. They start
    /// the spline move directly and are chained from MoveToCompleted or RotateCompleted.
    /// </summary>
    public void ScoopUpCopper()
    {
        m_State = SAMPLEWEIGHTSTATE.SCOOPUP_COPPER;
        m_CurrentUseObject = m_SpoonObj;
        MoveToObject();
    }

    public void MoveSpoonToDish()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_DISH;
        m_CurrentUseObject = m_SpoonObj;
        MoveToObject();
    }

    /// <summary>
    /// Tilts the spoon over the dish toward the local angles of the dish's SpoonPosition marker,
    /// taking MAX_ROTATION_TIME. RotateCompleted then updates the readout and sends the spoon home.
    /// </summary>
    public void PourCopperToDish()
    {
        m_State = SAMPLEWEIGHTSTATE.POUR_COPPER_TO_DISH;
        m_CurrentUseObject = m_SpoonObj;

        Vector3 endRot = Vector3.zero;
        GameObject rotationPosObj = m_DishObj.transform.Find("SpoonPosition").gameObject;
        if (rotationPosObj)
            endRot = rotationPosObj.transform.localEulerAngles;

        StartCoroutine(RotateObj(m_SpoonObj.transform, endRot, RotateCompleted));
        // Runs alongside the rotation. 0.5 s into the tilt, the copper pile is handed to the dish
        // and its pieces start falling, well before the tilt ends at 1.5 s.
        StartCoroutine(ScheduleTimer(m_CurrentUseObject, 0.5f, SpoonCopperGravityControl));
    }

    public void MoveSpoonToTableOriginPosition()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLEORIGINPOSITION;
        m_CurrentUseObject = m_SpoonObj;
        MoveToObject();
    }

    /// <summary>
    /// Sets m_BeakerState before the highlight, so MoveToObject, the pour and the gravity methods
    /// work on the first beaker and first pile in this cycle. The second and third variants do the
    /// same for their beakers.
    /// </summary>
    public void MoveDishToFirstBeaker()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_FIRST_BEAKER;
        m_BeakerState = SELECTBEAKERSTATE.FIRST;
        m_CurrentUseObject = m_DishObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Tips the dish to fixed Euler angles over the beaker. 0.5 s in, DishCopperGravityControl
    /// parents the pile to the beaker and lets it fall. RotateCompleted sends the dish back to the
    /// scale when the tilt ends.
    /// </summary>
    public void PourCopperToBeaker()
    {
        m_State = SAMPLEWEIGHTSTATE.POUR_COPPER_TO_BEAKER;
        m_CurrentUseObject = m_DishObj;

        StartCoroutine(RotateObj(m_DishObj.transform, new Vector3(-165.0f, -90.0f, 45.0f), RotateCompleted));
        StartCoroutine(ScheduleTimer(m_CurrentUseObject, 0.5f, DishCopperGravityControl));
    }

    public void MoveCopperDishToMicroScale()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE;
        m_CurrentUseObject = m_DishObj;
        MoveToObject();
    }

    public void MoveDishToSecondBeaker()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_SECOND_BEAKER;
        m_BeakerState = SELECTBEAKERSTATE.SECOND;
        m_CurrentUseObject = m_DishObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveDishToThirdBeaker()
    {
        m_State = SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER;
        m_BeakerState = SELECTBEAKERSTATE.THIRD;
        m_CurrentUseObject = m_DishObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }




    /// <summary>
    /// Turns the flashing highlight on or off for every Highlighter under obj and records obj as
    /// m_CurrentHighlightObject while enabled. It then calls the callback at once, so
    /// CompleteHighLight runs before this method returns.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        Highlighter[] childHighlighters = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter hi in childHighlighters)
        {
            hi.enabled = enable ? true : false;
            hi.tween = enable ? true : false;
        }

        if (enable)
            m_CurrentHighlightObject = obj;
        else
            m_CurrentHighlightObject = null;

        if (callback != null)
            callback(obj);
    }

    /// <summary>
    /// Switches obj between the steady highlight of a picked tool (enabled, constant, not flashing)
    /// and off. When turned off, tween is set back to true but the component is disabled, so
    /// nothing shows until HighlightObj enables it again.
    /// </summary>
    private void HighlightClickObj(GameObject obj, bool enable, Action<GameObject> callback = null)
    {
        Highlighter[] childHighlighters = obj.GetComponentsInChildren<Highlighter>();
        foreach (Highlighter hi in childHighlighters)
        {
            hi.enabled = enable;
            hi.tween = !enable;
            hi.constant = enable;
        }
    }

    /// <summary>
    /// Arms the highlighted object for input, by state. Table steps use ToolObjectClickControl,
    /// which feeds the pick-and-place flow in OnClickEvent. Scale, cap, spoon and dish-transfer
    /// steps use SubStageObjectClickControl plus a MeshCollider, so one click starts the step.
    /// States without a case, such as scoop or pour, get nothing.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        if (m_InteractionMode)
        {
            switch (m_State)
            {
                case SAMPLEWEIGHTSTATE.MOVETO_FIRST_BEAKER_TO_TABLE:
                    {
                        AddObjectClickControl(m_CurrentUseObject);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_SECOND_BEAKER_TO_TABLE:
                    {
                        AddObjectClickControl(m_CurrentUseObject);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_THIRD_BEAKER_TO_TABLE:
                    {
                        AddObjectClickControl(m_CurrentUseObject);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE:
                    {
                        AddObjectClickControl(m_CurrentUseObject);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLE:
                    {
                        // The spoon and dish also need their BoxCollider enabled to be clickable.
                        // It is turned off again when the table move or drag finishes.
                        AddObjectClickControl(m_CurrentUseObject);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_TABLE:
                    {
                        AddObjectClickControl(m_CurrentUseObject);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_PRESS:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                // The dish gets both a MeshCollider and a BoxCollider enabled. OnClickEvent turns
                // the BoxCollider off before the dish moves.
                case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_MICROSCALE:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_PRESS:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.OPEN_COPPER_CAP:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_COPPER:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_FIRST_BEAKER:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_SECOND_BEAKER:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
                case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER:
                    {
                        AddSubStageObjectClickControl(m_CurrentUseObject);
                        MeshColliderControl(m_CurrentUseObject, true);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Handles a drop reported by SubStageObjectDragControl. Only a drop on an object whose name
    /// contains "AAS_Table_Dummy" counts. Any other drop shows the warning popup and returns with
    /// the drag control still attached, so the user can drag again.
    /// </summary>
    public void CompleteDragAction(GameObject obj, GameObject dragObj)
    {
        if (obj.name.Contains("AAS_Table_Dummy") == false)
        {
            m_WarningMessageBoxObj.SetActive(true);
            if (m_MessageText)
                m_MessageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
            return;
        }

        // Stops the flashing on the dragged object, then removes its drag control by state. The
        // spoon also saves its drop position for the later return trip.
        HighlightObj(dragObj, false, null);

        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_FIRST_BEAKER_TO_TABLE:
                {
                    DestroySubStageObjectDragControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SECOND_BEAKER_TO_TABLE:
                {
                    DestroySubStageObjectDragControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_THIRD_BEAKER_TO_TABLE:
                {
                    DestroySubStageObjectDragControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE:
                {
                    DestroySubStageObjectDragControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLE:
                {
                    m_SpoonTableOriginPosition = m_CurrentUseObject.transform.position;
                    DestroySubStageObjectDragControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_TABLE:
                {
                    DestroySubStageObjectDragControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                }
                break;
        }

        // Defers to DelayedAction, which starts the next table placement in the chain.
        CompleteAction();
    }

    /// <summary>
    /// Routes a click on the current tool. In table steps, a click on the expected object toggles
    /// it as the picked tool. In scale and transfer steps, the click removes the click component
    /// and starts that step's action.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // Clicks are ignored while a table move is in progress.
        if (m_CurrentTargetObj != null)
            return;

        // Any click that gets past the guard first stops the flashing on the current object.
        HighlightObj(m_CurrentUseObject, false, null);

        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_FIRST_BEAKER_TO_TABLE:
                {
                    // A first click on the named beaker picks it, shows the target markers and
                    // gives it a steady highlight. A second click on the same beaker unpicks it
                    // and returns early. Other clicks fall through and only make sure the click
                    // component is still present.
                    if (obj.name == "AAS_Beaker250ml_05mg_01")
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

                    AddObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SECOND_BEAKER_TO_TABLE:
                {
                    if (obj.name == "AAS_Beaker250ml_05mg_02")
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

                    AddObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_THIRD_BEAKER_TO_TABLE:
                {
                    if (obj.name == "AAS_Beaker250ml_05mg_03")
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

                    AddObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE:
                {
                    if (obj.name == "Copper_Bottle")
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

                    AddObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLE:
                {
                    if (obj.name == "AAS_Spoon")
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
                        // Unlike the beaker and bottle cases, the spoon and dish re-arm their
                        // click component and BoxCollider only when the click was on them.
                        AddObjectClickControl(m_CurrentUseObject);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_TABLE:
                {

                    if (obj.name == "AAS_Dish")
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
                        AddObjectClickControl(m_CurrentUseObject);
                        BoxColliderControl(m_CurrentUseObject, true);
                    }
                }
                break;

            // Plays the click sound and shows the power-on readout while still in the PRESS state.
            // It then switches to RELEASE before the camera move, so MoveCameraComplete starts the
            // dish step instead of highlighting the button again.
            case SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_PRESS:
                {
                    m_PowerButton_AudioSource.Play();
                    UpdateMicroScaleWeightText();
                    m_State = SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_RELEASE;
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    MoveCamera(m_MoveCameraSubStageCenter);
                }
                break;
            // Turns the dish's BoxCollider off before it moves so it cannot be clicked mid-flight.
            // MoveToObject opens the door and tweens the dish onto the scale.
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_MICROSCALE:
                {
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                    MoveToObject();
                }
                break;
            // Same pattern as power-on. The zero readout is shown, and RELEASE makes the returning
            // camera move call CompleteAction, which ends the scale phase.
            case SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_PRESS:
                {
                    m_ZeroButton_AudioSource.Play();
                    UpdateMicroScaleWeightText();
                    m_State = SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_RELEASE;
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    MoveCamera(m_MoveCameraSubStageCenter);
                }
                break;
            case SAMPLEWEIGHTSTATE.OPEN_COPPER_CAP:
                {
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    MoveToObject();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_COPPER:
                {
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                    MoveToObject();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_FIRST_BEAKER:
                {
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                    MoveToObject();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_SECOND_BEAKER:
                {
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                    MoveToObject();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER:
                {
                    DestroySubStageObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                    MoveToObject();
                }
                break;
        }
    }


    /// <summary>
    /// Starts the table move of the picked tool to the clicked marker. It does nothing without a
    /// picked tool or while a move is running. Storing target in m_CurrentTargetObj at once blocks
    /// further clicks until the move completes.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject == null || m_CurrentTargetObj != null)
            return;

        Debug.Log(" ### OnMovePositionClickEvent target.name = " + target.name);
        m_CurrentTargetObj = target;

        switch (m_FirstSelectObject.name)
        {
            case "AAS_Spoon":
                // The wiper is hidden while the spoon travels. MoveToMovePositionCompleted shows
                // it again at the spoon's Wiper_Position marker.
                m_WiperObj.SetActive(false);
                break;
        }
        MoveObjectToTarget(m_FirstSelectObject, target, m_defaultSpline, MoveToMovePositionCompleted);

        // Clears the markers and the steady highlight right after the tween starts.
        // m_FirstSelectObject stays set because the completion handler still needs its name.
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        HighlightClickObj(m_FirstSelectObject, false, null);
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Stores the action DelayedAction runs when the current phase ends, replacing any earlier one.
    /// </summary>
    public void SetCallback(UnityEngine.Events.UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Points the camera director at obj in look-at mode; MoveCameraComplete runs when the camera
    /// arrives. A null obj returns without a callback, so the step chain stops there.
    /// </summary>
    private void MoveCamera(GameObject obj)
    {
        if (obj == null)
            return;

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    /// <summary>
    /// Continues after a camera move, by state. After the copper bottle it starts the spoon
    /// placement. In a PRESS state it highlights the button. After the power-on release it starts
    /// the dish-to-scale step, and after the zero release it ends the phase.
    /// </summary>
    private void MoveCameraComplete()
    {
        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE:
                {
                    MoveSpoonToTable();
                }
                break;
            case SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_PRESS:
            case SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_PRESS:
                {
                    HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
                }
                break;
            case SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_RELEASE:
                {
                    MoveDishToMicroScale();
                }
                break;
            case SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_RELEASE:
                {
                    CompleteAction();
                }
                break;
        }
    }

    /// <summary>
    /// Plays either the Animation's default clip or the named one. With no Animation it treats the
    /// step as done at once through CompleteAction.
    /// </summary>
    private void AnimationControl(Animation ani, string name = null)
    {
        if (ani == null)
        {
            CompleteAction();
            return;
        }

        if (name == null)
            ani.Play();
        else
            ani.Play(name);
    }

    /// <summary>
    /// Defers DelayedAction through Invoke with zero delay. The next step then starts outside the
    /// current callback, after the tween or click handler that called this has returned.
    /// </summary>
    private void CompleteAction()
    {
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// Advances after a finished step. In the table phase it chains first beaker, second, third,
    /// copper bottle, camera to center, spoon, then dish. In the states that end a phase it runs
    /// the done action. States without a case do nothing here.
    /// </summary>
    private void DelayedAction()
    {
        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_FIRST_BEAKER_TO_TABLE:
                MoveSecondBeakerToTable();
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SECOND_BEAKER_TO_TABLE:
                MoveThirdBeakerToTable();
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_THIRD_BEAKER_TO_TABLE:
                MoveCopperToTable();
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE:
                MoveCamera(m_MoveCameraSubStageCenter);
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLE:
                MoveDishToTable();
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_TABLE:
            case SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_RELEASE:
            case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER:
                {
                    // Closes the story message box before the done action runs, and nulls the
                    // action afterwards so a second completion in the same state does not fire it
                    // again.
                    if (m_DoneAction != null)
                    {
                        MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                        m_DoneAction();
                        m_DoneAction = null;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Adds ToolObjectClickControl only when obj lacks one, so re-arming after each click does not
    /// stack components. The destroy helpers below do the reverse and accept a missing component.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        ToolObjectClickControl clickControl = obj.GetComponent<ToolObjectClickControl>();
        if (clickControl == null)
            obj.AddComponent<ToolObjectClickControl>();
    }

    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        ToolObjectClickControl clickControl = obj.GetComponent<ToolObjectClickControl>();
        if (clickControl != null)
            Destroy(clickControl);
    }

    /// <summary>
    /// Same get-or-add pattern, for PracticeCapObjectClickControl.
    /// </summary>
    private void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticeCapObjectClickControl clickControl = obj.GetComponent<PracticeCapObjectClickControl>();
        if (clickControl == null)
            obj.AddComponent<PracticeCapObjectClickControl>();
    }

    private void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        PracticeCapObjectClickControl clickControl = obj.GetComponent<PracticeCapObjectClickControl>();
        if (clickControl != null)
            Destroy(clickControl);
    }

    /// <summary>
    /// Adds a new SubStageObjectDragControl without checking for an existing one, and routes its
    /// drop report to CompleteDragAction.
    /// </summary>
    private void AddSubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
            return;

        SubStageObjectDragControl dragControl = obj.AddComponent<SubStageObjectDragControl>();
        dragControl.AASSetCallback(CompleteDragAction);
    }

    private void DestroySubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
            return;

        SubStageObjectDragControl dragControl = obj.GetComponent<SubStageObjectDragControl>();
        if (dragControl)
            Destroy(dragControl);
    }

    /// <summary>
    /// Gets or adds the collider, then sets its enabled flag, so the call works whether or not the
    /// object already has one. The box version below works the same way.
    /// </summary>
    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
            return;

        MeshCollider collider = obj.GetComponent<MeshCollider>();

        if (collider == null)
            collider = obj.AddComponent<MeshCollider>();

        collider.enabled = enabled;
    }

    private void BoxColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
            return;

        BoxCollider collider = obj.GetComponent<BoxCollider>();

        if (collider == null)
            collider = obj.AddComponent<BoxCollider>();

        collider.enabled = enabled;
    }

    /// <summary>
    /// Attaches SubStageObjectClickControl to obj itself or, when a name is given, to the first
    /// child with a Highlighter of that name. The control is pointed at this component's GameObject
    /// through ReferenceMaterialsObj. If no child matches the name, nothing is attached.
    /// </summary>
    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
            return;

        if (selectObjectName == null)
        {
            SubStageObjectClickControl clickControl = obj.GetComponent<SubStageObjectClickControl>();
            if (clickControl == null)
                clickControl = obj.AddComponent<SubStageObjectClickControl>();

            clickControl.ReferenceMaterialsObj = gameObject;
        }
        else
        {
            Highlighter[] childHighlighters = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter hi in childHighlighters)
            {
                if (hi.name == selectObjectName)
                {
                    SubStageObjectClickControl clickControl = hi.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (clickControl == null)
                        clickControl = hi.gameObject.AddComponent<SubStageObjectClickControl>();

                    clickControl.ReferenceMaterialsObj = gameObject;
                    break;
                }
            }
        }
    }

    private void DestroySubStageObjectClickControl(GameObject obj)
    {
        if (obj == null)
            return;

        SubStageObjectClickControl clickControl = obj.GetComponent<SubStageObjectClickControl>();
        if (clickControl)
            Destroy(clickControl);
    }

    /// <summary>
    /// Sets all labels in m_LabelObjectList to the same active state.
    /// </summary>
    private void ShowHideLabel(bool show)
    {
        foreach (GameObject obj in m_LabelObjectList)
            obj.SetActive(show);
    }

    /// <summary>
    /// Starts the spline move for the current automatic step. Each case moves the spline's
    /// StartAnchor to where the object is now and, where needed, its EndAnchor to a named marker
    /// child, then starts the tween. Some cases also rotate the object or slide the scale door in
    /// parallel. MoveToCompleted picks up when the tween ends.
    /// </summary>
    private void MoveToObject()
    {
        SplineAnchor[] anchors;
        Vector3 endRot = Vector3.zero;

        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_MICROSCALE:
                {
                    // Only the start anchor is moved here; the end point on the scale is wherever
                    // the spline's EndAnchor sits in the scene.
                    anchors = m_DishToMicroScaleSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_DishObj.transform.position;
                        }
                    }
                    // The door starts opening as the dish sets off. At 0.5 s it is open well
                    // before the 1.5 s move ends.
                    StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, m_MicroScaleDoorOpenTime, null));
                    TweenMoveTo(m_DishToMicroScaleSpline, m_DishObj.transform, MoveToCompleted);
                }
                break;
            case SAMPLEWEIGHTSTATE.OPEN_COPPER_CAP:
                {
                    anchors = m_CopperCapOpenSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_CopperBottleCapObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            // The cap's end point is the bottle's OpenCapPosition marker, so the
                            // cap lands beside the bottle wherever the bottle was placed on the
                            // table.
                            GameObject endPosObj = m_CopperBottleObj.transform.Find("OpenCapPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                            }
                        }
                    }
                    TweenMoveTo(m_CopperCapOpenSpline, m_CopperBottleCapObj.transform, MoveToCompleted);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_COPPER:
                {
                    anchors = m_SpoonToCopperSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_SpoonObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_CopperBottleObj.transform.Find("DownSpoonPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                                // The marker's local Euler angles become the spoon's target
                                // rotation for RotateObj.
                                endRot = endPosObj.transform.localEulerAngles;
                            }
                        }
                    }
                    TweenMoveTo(m_SpoonToCopperSpline, m_SpoonObj.transform, MoveToCompleted);
                    // The rotation starts 0.3 s after the move, so RotateObj's loop runs for the
                    // remaining 1.2 s and finishes together with the 1.5 s tween.
                    StartCoroutine(RotateObj(m_SpoonObj.transform, endRot, null, 0.3f));
                    m_WiperObj.SetActive(false);
                }
                break;
            case SAMPLEWEIGHTSTATE.SCOOPUP_COPPER:
                {
                    anchors = m_ScoopUpCopperSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_SpoonObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_CopperBottleObj.transform.Find("UpSpoonPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                                endRot = endPosObj.transform.localEulerAngles;
                            }
                        }
                    }
                    TweenMoveTo(m_ScoopUpCopperSpline, m_SpoonObj.transform, MoveToCompleted);
                    // With a 0.5 s delay, the spoon turns to the UpSpoonPosition angles during the
                    // last 1.0 s of the lift.
                    StartCoroutine(RotateObj(m_SpoonObj.transform, endRot, null, 0.5f));
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_DISH:
                {
                    anchors = m_CopperSpoonToDishSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_SpoonObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_DishObj.transform.Find("SpoonPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                            }
                        }
                    }
                    TweenMoveTo(m_CopperSpoonToDishSpline, m_SpoonObj.transform, MoveToCompleted);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLEORIGINPOSITION:
                {
                    // Reuses the spoon-to-dish spline for the way back, with its EndAnchor set to
                    // m_SpoonTableOriginPosition.
                    anchors = m_CopperSpoonToDishSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_SpoonObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            obj.gameObject.transform.position = m_SpoonTableOriginPosition;
                        }
                    }
                    TweenMoveTo(m_CopperSpoonToDishSpline, m_SpoonObj.transform, MoveToCompleted);

                    // The spoon turns back to a fixed (-90, 0, 0) while travelling, starting 0.5 s
                    // into the move.
                    endRot = new Vector3(-90.0f, 0.0f, 0.0f);
                    StartCoroutine(RotateObj(m_SpoonObj.transform, endRot, null, 0.5f));

                    // The scale door closes 0.5 s after the spoon leaves the dish. The
                    // parameterless ScheduleTimer overload runs the lambda that starts the slide.
                    StartCoroutine(ScheduleTimer(m_MicroScaleDoorObj, 0.5f, () =>
                        StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, false, m_MicroScaleDoorOpenTime, null))));

                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_FIRST_BEAKER:
                {
                    anchors = m_CopperDishToBeakerSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_DishObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_FirstBeakerObj.transform.Find("DishPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                                endRot = endPosObj.transform.localEulerAngles;
                            }
                        }
                    }
                    // Opens the door, shows the off-scale readout and sends the dish to the
                    // beaker's DishPosition marker, turning it to that marker's angles. The second
                    // and third beaker cases below differ only in the beaker used.
                    StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, m_MicroScaleDoorOpenTime, null));
                    UpdateMicroScaleWeightText();
                    TweenMoveTo(m_CopperDishToBeakerSpline, m_DishObj.transform, MoveToCompleted);
                    StartCoroutine(RotateObj(m_DishObj.transform, endRot, null, 0.5f));
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
                {
                    anchors = m_CopperDishToBeakerSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_DishObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_MicroScaleObj.transform.Find("DishPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                                endRot = endPosObj.transform.localEulerAngles;
                            }
                        }
                    }
                    // Return trip to the scale's DishPosition marker on the same spline. The
                    // readout switches to the zero value as the dish sets off. The door is not
                    // moved because it was opened on the way out.
                    UpdateMicroScaleWeightText();
                    TweenMoveTo(m_CopperDishToBeakerSpline, m_DishObj.transform, MoveToCompleted);
                    // A delay of 0 lets RotateObj use the full 1.5 s, matching the tween.
                    StartCoroutine(RotateObj(m_DishObj.transform, endRot, null, 0.0f));
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_SECOND_BEAKER:
                {
                    anchors = m_CopperDishToBeakerSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_DishObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_SecondBeakerObj.transform.Find("DishPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                                endRot = endPosObj.transform.localEulerAngles;
                            }
                        }
                    }
                    StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, m_MicroScaleDoorOpenTime, null));
                    UpdateMicroScaleWeightText();
                    TweenMoveTo(m_CopperDishToBeakerSpline, m_DishObj.transform, MoveToCompleted);
                    StartCoroutine(RotateObj(m_DishObj.transform, endRot, null, 0.5f));
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER:
                {
                    anchors = m_CopperDishToBeakerSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor obj in anchors)
                    {
                        if (obj.name == "StartAnchor")
                        {
                            obj.gameObject.transform.position = m_DishObj.transform.position;
                        }
                        if (obj.name == "EndAnchor")
                        {
                            GameObject endPosObj = m_ThirdBeakerObj.transform.Find("DishPosition").gameObject;
                            if (endPosObj)
                            {
                                obj.gameObject.transform.position = endPosObj.transform.position;
                                endRot = endPosObj.transform.localEulerAngles;
                            }
                        }
                    }
                    StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, m_MicroScaleDoorOpenTime, null));
                    UpdateMicroScaleWeightText();
                    TweenMoveTo(m_CopperDishToBeakerSpline, m_DishObj.transform, MoveToCompleted);
                    StartCoroutine(RotateObj(m_DishObj.transform, endRot, null, 0.5f));
                }
                break;
        }

    }

    /// <summary>
    /// Tweens source along the whole spline with ease-in-out, taking elapse seconds, or
    /// MAX_TRANSITION_TIME when elapse is 0. callback is passed to the tween as its completion
    /// callback. Every call in MoveToObject passes no elapse, so all of those moves take 1.5 s.
    /// </summary>
    private void TweenMoveTo(Spline spline, Transform source, Action<GameObject> callback, float elapse = 0.0f)
    {
        if (elapse == 0.0f)
            Tween.Spline(spline, source, 0.0f, 1.0f, false, MAX_TRANSITION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        else
            Tween.Spline(spline, source, 0.0f, 1.0f, false, elapse, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Continues after a spline move, by state. The switch encodes the scoop cycle: cap, spoon to
    /// copper, scoop, spoon to dish, pour, spoon home, dish to beaker, dish tilt, dish back to
    /// scale, then either the next cycle or the end. Unlisted states fall to CompleteAction.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_MICROSCALE:
                {
                    // Reopens the door, which finishes at once if it is already open, then sets
                    // the dish readout and moves on to the zero step.
                    StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, m_MicroScaleDoorOpenTime, null));
                    UpdateMicroScaleWeightText();
                    MicroScaleZeroButton();
                }
                break;
            case SAMPLEWEIGHTSTATE.OPEN_COPPER_CAP:
                {
                    MoveSpoonToCopper();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_COPPER:
                {
                    // Shows the copper pile for the coming cycle. The beaker state still names the
                    // previous beaker, so NONE shows the first pile, FIRST the second and SECOND
                    // the third.
                    switch (m_BeakerState)
                    {
                        case SELECTBEAKERSTATE.NONE:
                            ShowHideObjectControl(m_MoveFirstCopperObj, true);
                            break;
                        case SELECTBEAKERSTATE.FIRST:
                            ShowHideObjectControl(m_MoveSecondCopperObj, true);
                            break;
                        case SELECTBEAKERSTATE.SECOND:
                            ShowHideObjectControl(m_MoveThirdCopperObj, true);
                            break;
                    }
                    ScoopUpCopper();
                }
                break;
            case SAMPLEWEIGHTSTATE.SCOOPUP_COPPER:
                {
                    MoveSpoonToDish();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_DISH:
                {
                    PourCopperToDish();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLEORIGINPOSITION:
                {
                    // Freezes the pile that landed in the dish while m_BeakerState still names the
                    // previous beaker. Calling the MoveDish step first would change the beaker
                    // state and freeze the wrong pile. The dish step for the next beaker starts
                    // after that.
                    switch (m_BeakerState)
                    {
                        case SELECTBEAKERSTATE.NONE:
                            SpoonCopperGravityControl(m_CurrentUseObject);
                            MoveDishToFirstBeaker();
                            break;
                        case SELECTBEAKERSTATE.FIRST:
                            SpoonCopperGravityControl(m_CurrentUseObject);
                            MoveDishToSecondBeaker();
                            break;
                        case SELECTBEAKERSTATE.SECOND:
                            SpoonCopperGravityControl(m_CurrentUseObject);
                            MoveDishToThirdBeaker();
                            break;
                    }
                    // Puts the wiper back at the spoon's Wiper_Position marker now that the spoon
                    // is home.
                    GameObject rotationPosObj = m_SpoonObj.transform.Find("Wiper_Position").gameObject;
                    m_WiperObj.transform.position = rotationPosObj.transform.position;
                    m_WiperObj.SetActive(true);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_FIRST_BEAKER:
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_SECOND_BEAKER:
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER:
                {
                    // Starts the tilt over the beaker; RotateCompleted continues the cycle when
                    // the tilt ends.
                    PourCopperToBeaker();
                    CompleteAction();
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
                {
                    // Freezes the pile that fell into the beaker so it stays where it landed.
                    // After the first and second beakers it starts the next cycle with the spoon;
                    // after the third it ends the phase.
                    switch (m_BeakerState)
                    {
                        case SELECTBEAKERSTATE.FIRST:
                            DishCopperGravityControl(m_CurrentUseObject);
                            MoveSpoonToCopper();
                            break;
                        case SELECTBEAKERSTATE.SECOND:
                            DishCopperGravityControl(m_CurrentUseObject);
                            MoveSpoonToCopper();
                            break;
                        case SELECTBEAKERSTATE.THIRD:
                            DishCopperGravityControl(m_CurrentUseObject);
                            CompleteAction();
                            break;
                    }
                }
                break;
            default:
                {
                    CompleteAction();
                }
                break;
        }
    }

    /// <summary>
    /// Continues after a tilt that was started with a callback. After the spoon pour it updates the
    /// readout and sends the spoon home. After the dish pour it returns the dish to the scale.
    /// </summary>
    private void RotateCompleted(GameObject target)
    {
        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_DISH:
                {
                    UpdateMicroScaleWeightText();
                    MoveSpoonToTableOriginPosition();
                }
                break;
            case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_BEAKER:
                {
                    MoveCopperDishToMicroScale();
                }
                break;
        }
    }

    /// <summary>
    /// Writes the readout for the current state. Power-on and dish-on-scale each have their own
    /// value. Zero is shown on tare and when the emptied dish returns, and the off-scale value when
    /// the dish leaves for a beaker. After the spoon pour the sample value is shown and then
    /// jittered.
    /// </summary>
    private void UpdateMicroScaleWeightText()
    {
        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MICROSCALE_POWER_ON_PRESS:
                m_MicroScaleWeightText.text = POWERON_MICROSCALE_VALUE;
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
            case SAMPLEWEIGHTSTATE.MICROSCALE_ZERO_BUTTON_PRESS:
                m_MicroScaleWeightText.text = ZERO_MICROSCALE_VALUE;
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_FIRST_BEAKER:
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_SECOND_BEAKER:
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_THIRD_BEAKER:
                m_MicroScaleWeightText.text = EMPTY_MICROSCALE_VALUE;
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_MICROSCALE:
                m_MicroScaleWeightText.text = DISH_MICROSCALE_VALUE;
                break;
            case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_DISH:
                m_MicroScaleWeightText.text = COPPER_SAMPLE_WEIGHT_VALUE;
                // Parsing with the invariant culture reads the constant as 0.5 regardless of
                // locale. The jitter then shows values between 0.5000 and 0.5005 before settling.
                float originValue = float.Parse(COPPER_SAMPLE_WEIGHT_VALUE, CultureInfo.InvariantCulture);
                StartCoroutine(RandomMicroScaleWeight(originValue, m_MicroScaleRandomValueTime, null));
                break;
        }
    }

    /// <summary>
    /// Switches the current spoon pile between falling and frozen, chosen by beaker state and step.
    /// It runs twice per cycle: 0.5 s into the pour, and again once the spoon is home.
    /// </summary>
    private void SpoonCopperGravityControl(GameObject obj)
    {
        switch (m_BeakerState)
        {
            case SELECTBEAKERSTATE.NONE:
                switch (m_State)
                {
                    case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_DISH:
                        {
                            // Re-parents the pile to the dish so it travels with the dish, then
                            // makes every child Rigidbody non-kinematic so the pieces drop into
                            // it.
                            m_MoveFirstCopperObj.transform.parent = m_DishObj.transform;
                            Transform[] childTransforms = m_MoveFirstCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = false;
                            }
                        }
                        break;
                    // Makes the pieces kinematic again, fixing them where they landed in the dish
                    // before the dish is carried to a beaker.
                    case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLEORIGINPOSITION:
                        {
                            Transform[] childTransforms = m_MoveFirstCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = true;
                            }
                        }
                        break;
                }
                break;
            case SELECTBEAKERSTATE.FIRST:
                switch (m_State)
                {
                    case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_DISH:
                        {
                            m_MoveSecondCopperObj.transform.parent = m_DishObj.transform;
                            Transform[] childTransforms = m_MoveSecondCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = false;
                            }
                        }
                        break;
                    case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLEORIGINPOSITION:
                        {
                            Transform[] childTransforms = m_MoveSecondCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = true;
                            }
                        }
                        break;
                }
                break;
            case SELECTBEAKERSTATE.SECOND:
                switch (m_State)
                {
                    case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_DISH:
                        {
                            m_MoveThirdCopperObj.transform.parent = m_DishObj.transform;
                            Transform[] childTransforms = m_MoveThirdCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = false;
                            }
                        }
                        break;
                    case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLEORIGINPOSITION:
                        {
                            Transform[] childTransforms = m_MoveThirdCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = true;
                            }
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Same pattern for the dish pour. 0.5 s into the tilt, the pile is parented to its beaker and
    /// set falling. When the dish is back on the scale, the pieces are frozen inside the beaker.
    /// </summary>
    private void DishCopperGravityControl(GameObject obj)
    {
        switch (m_BeakerState)
        {
            case SELECTBEAKERSTATE.FIRST:
                switch (m_State)
                {
                    case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_BEAKER:
                        {
                            m_MoveFirstCopperObj.transform.parent = m_FirstBeakerObj.transform;
                            Transform[] childTransforms = m_MoveFirstCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = false;
                            }
                        }
                        break;
                    case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
                        {
                            Transform[] childTransforms = m_MoveFirstCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = true;
                            }
                        }
                        break;
                }
                break;
            case SELECTBEAKERSTATE.SECOND:
                switch (m_State)
                {
                    case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_BEAKER:
                        {
                            m_MoveSecondCopperObj.transform.parent = m_SecondBeakerObj.transform;
                            Transform[] childTransforms = m_MoveSecondCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = false;
                            }
                        }
                        break;
                    case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
                        {
                            Transform[] childTransforms = m_MoveSecondCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = true;
                            }
                        }
                        break;
                }
                break;
            case SELECTBEAKERSTATE.THIRD:
                switch (m_State)
                {
                    case SAMPLEWEIGHTSTATE.POUR_COPPER_TO_BEAKER:
                        {
                            m_MoveThirdCopperObj.transform.parent = m_ThirdBeakerObj.transform;
                            Transform[] childTransforms = m_MoveThirdCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = false;
                            }
                        }
                        break;
                    case SAMPLEWEIGHTSTATE.MOVETO_COPPERDISH_TO_MICROSCALE:
                        {
                            Transform[] childTransforms = m_MoveThirdCopperObj.GetComponentsInChildren<Transform>();
                            foreach (Transform trans in childTransforms)
                            {
                                Rigidbody rigidBody = trans.gameObject.GetComponent<Rigidbody>();
                                if (rigidBody)
                                    rigidBody.isKinematic = true;
                            }
                        }
                        break;
                }
                break;
        }
    }

    private void ShowHideObjectControl(GameObject obj, bool show)
    {
        if (obj == null)
            return;

        obj.SetActive(show);
    }

    /// <summary>
    /// Waits MAX_HIGHLIGHT_TIME, then calls callback with obj; callback must not be null.
    /// </summary>
    private IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Turns source toward the Euler angles endPos, optionally after a delay, then calls callback
    /// if given. The loop window is MAX_ROTATION_TIME minus the delay, so the whole call lasts
    /// about 1.5 s either way.
    /// </summary>
    private IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback, float delayTime = 0.0f)
    {
        float elapsedTime = 0;

        if (delayTime != 0.0f)
            yield return new WaitForSeconds(delayTime);

        // Example: with delayTime 0.5, the loop runs while elapsedTime <= 1.0. With delay 0 it
        // runs until elapsedTime passes 1.5, so the last factor reaches 1 and the target is hit
        // exactly.
        while (elapsedTime <= MAX_ROTATION_TIME - delayTime)
        {
            elapsedTime += Time.deltaTime;
            // Each frame interpolates from the current rotation, not the start, with factor
            // elapsed/1.5. The remaining gap therefore shrinks faster than linearly. With a 0.5 s
            // delay the final factor is about 1.0/1.5 ≈ 0.67, so the rotation ends very close to
            // endPos.
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), (elapsedTime / MAX_ROTATION_TIME));
            yield return null;
        }

        if (callback != null)
            callback(source.gameObject);
    }

    /// <summary>
    /// Waits time seconds, then calls callback with obj if one is given. The overload below does
    /// the same for a parameterless callback.
    /// </summary>
    private IEnumerator ScheduleTimer(GameObject obj, float time, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(time);

        if (callback != null)
            callback(obj);
    }

    private IEnumerator ScheduleTimer(GameObject obj, float time, Action callback)
    {
        yield return new WaitForSeconds(time);

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Slides the scale door's local y from the closed to the open position or back over t seconds,
    /// with a sine ease. It then records the new state and calls callback if given.
    /// </summary>
    private IEnumerator MocroScaleDoorTransition(GameObject obj, bool openClose, float t, Action callback)
    {
        // A negative t falls back to MAX_ROTATION_TIME. A t of 0 skips the loop and snaps straight
        // to the end position.
        t = t >= 0.0f ? t : MAX_ROTATION_TIME;

        Vector3 from = openClose ? m_ClosePosition : m_OpenPosition;
        Vector3 to = openClose ? m_OpenPosition : m_ClosePosition;
        // If the door is already at the target position the slide is skipped. This is why repeated
        // open calls within one step cost nothing.
        if (to != obj.transform.localPosition)
        {
            Vector3 pos = obj.transform.localPosition;
            float elapsedTime = 0;

            while (elapsedTime < t)
            {
                elapsedTime += Time.deltaTime;
                float normalizeTime = elapsedTime / t;
                // Maps progress 0..1 to -90..90 degrees, then (sin + 1) / 2 gives a 0..1 ease. For
                // example, progress 0.5 gives 0 degrees, sin 0 = 0, so 0.5, and the door is at y =
                // 0.075 halfway through an open.
                normalizeTime = Mathf.Lerp(-90.0f, 90.0f, normalizeTime);
                normalizeTime = (Mathf.Sin(normalizeTime * Mathf.Deg2Rad) + 1.0f) * .5f;
                pos = obj.transform.localPosition;
                Vector3 slerp = Vector3.Lerp(from, to, normalizeTime);
                pos.y = slerp.y;
                obj.transform.localPosition = pos;
                yield return null;
            }

            // Snaps y exactly to the target after the loop, since the last frame can stop short of
            // or overshoot t.
            pos = obj.transform.localPosition;
            pos.y = to.y;
            obj.transform.localPosition = pos;
        }

        // The state is set even when the slide was skipped, so it matches openClose after every
        // call.
        MicroScaleDoorState = openClose;

        if (callback != null)
            callback();
    }

    /// <summary>
    /// Flickers the readout with random values from originValue up to originValue + 0.0005, then
    /// settles on originValue. ToString("N4") formats four decimals in the current culture.
    /// </summary>
    private IEnumerator RandomMicroScaleWeight(float originValue, float duration, Action callback)
    {
        float elapsedTime = 0.0f;
        float rangeValue = originValue + 0.0005f;
        float calcValue = 0.0f;

        while (elapsedTime < duration)
        {
            // elapsedTime grows by twice the frame time per pass, while each pass also waits 0.1 s
            // and one frame. At a steady 60 fps a pass adds about 0.033, so about 36 passes run,
            // each taking at least 0.1 s.
            elapsedTime += Time.deltaTime * 2;
            yield return new WaitForSeconds(0.1f);
            calcValue = UnityEngine.Random.Range(originValue, rangeValue);
            m_MicroScaleWeightText.text = calcValue.ToString("N4");
            yield return null;
        }

        // The final readout is always the base value, for example 0.5000 for the copper sample.
        m_MicroScaleWeightText.text = originValue.ToString("N4");

        if (callback != null)
            callback();

    }

    /// <summary>
    /// Registers the popup close listener and records the world position and Euler angles of each
    /// assigned object for FinalizeSubstage. Unassigned objects are skipped.
    /// </summary>
    private void AddOriginTransformList()
    {
        // Pairs with the RemoveListener in FinalizeSubstage.
        if (m_MessageButton != null)
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);

        if (m_FirstBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstBeakerObj, m_FirstBeakerObj.transform.position, m_FirstBeakerObj.transform.eulerAngles, null));

        if (m_SecondBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondBeakerObj, m_SecondBeakerObj.transform.position, m_SecondBeakerObj.transform.eulerAngles, null));

        if (m_ThirdBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdBeakerObj, m_ThirdBeakerObj.transform.position, m_ThirdBeakerObj.transform.eulerAngles, null));

        if (m_CopperBottleObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_CopperBottleObj, m_CopperBottleObj.transform.position, m_CopperBottleObj.transform.eulerAngles, null));

        if (m_CopperBottleCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_CopperBottleCapObj, m_CopperBottleCapObj.transform.position, m_CopperBottleCapObj.transform.eulerAngles, null));

        if (m_SpoonObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SpoonObj, m_SpoonObj.transform.position, m_SpoonObj.transform.eulerAngles, null));

        if (m_DishObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DishObj, m_DishObj.transform.position, m_DishObj.transform.eulerAngles, null));

        if (m_WiperObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WiperObj, m_WiperObj.transform.position, m_WiperObj.transform.eulerAngles, null));

        // GetComponentsInChildren includes the root itself, so the root is listed twice with the
        // same values. Each piece is recorded so that physics scatter can be undone.
        if (m_MoveFirstCopperObj)
        {
            Transform[] childTransforms = m_MoveFirstCopperObj.GetComponentsInChildren<Transform>();
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MoveFirstCopperObj, m_MoveFirstCopperObj.transform.position, m_MoveFirstCopperObj.transform.eulerAngles, null));
            foreach (Transform trans in childTransforms)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(trans.gameObject, trans.transform.position, trans.transform.eulerAngles, null));
            }

        }

        if (m_MoveSecondCopperObj)
        {
            Transform[] childTransforms = m_MoveSecondCopperObj.GetComponentsInChildren<Transform>();
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MoveSecondCopperObj, m_MoveSecondCopperObj.transform.position, m_MoveSecondCopperObj.transform.eulerAngles, null));
            foreach (Transform trans in childTransforms)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(trans.gameObject, trans.transform.position, trans.transform.eulerAngles, null));
            }

        }

        if (m_MoveThirdCopperObj)
        {
            Transform[] childTransforms = m_MoveThirdCopperObj.GetComponentsInChildren<Transform>();
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MoveThirdCopperObj, m_MoveThirdCopperObj.transform.position, m_MoveThirdCopperObj.transform.eulerAngles, null));
            foreach (Transform trans in childTransforms)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(trans.gameObject, trans.transform.position, trans.transform.eulerAngles, null));
            }
        }
    }

    /// <summary>
    /// Moves the spline's StartAnchor to obj and its EndAnchor to targetObj, then tweens obj along
    /// the spline over MAX_TRANSITION_TIME with ease-in-out. The same spline object is reused for
    /// every table placement.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, GameObject targetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
                anchor.gameObject.transform.position = obj.transform.position;

            if (anchor.name == "EndAnchor")
                anchor.gameObject.transform.position = targetObj.transform.position;
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, MAX_TRANSITION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Finishes a table placement. It strips the tool's click component and records the new table
    /// slot, then clears the selection and the move guard, so clicks work again before
    /// CompleteAction starts the next placement.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        Debug.Log(" ### target.name = " + target.name);

        switch (m_State)
        {
            case SAMPLEWEIGHTSTATE.MOVETO_FIRST_BEAKER_TO_TABLE:
                {
                    DestroyObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SECOND_BEAKER_TO_TABLE:
                {
                    DestroyObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_THIRD_BEAKER_TO_TABLE:
                {
                    DestroyObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_COPPER_TO_TABLE:
                {
                    DestroyObjectClickControl(m_CurrentUseObject);
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_SPOON_TO_TABLE:
                {
                    // Saves the spoon's final table position for the return trip, then places and
                    // shows the wiper at the spoon's Wiper_Position marker.
                    m_SpoonTableOriginPosition = m_CurrentUseObject.transform.position;
                    DestroyObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);

                    GameObject rotationPosObj = m_CurrentUseObject.transform.Find("Wiper_Position").gameObject;
                    if (rotationPosObj)
                    {
                        m_WiperObj.transform.position = rotationPosObj.transform.position;
                        m_WiperObj.SetActive(true);
                    }
                }
                break;
            case SAMPLEWEIGHTSTATE.MOVETO_DISH_TO_TABLE:
                {
                    DestroyObjectClickControl(m_CurrentUseObject);
                    BoxColliderControl(m_CurrentUseObject, false);
                }
                break;
        }

        // If the name of the object passed to the callback has a slot in ObjectLocationControl,
        // that slot is blanked so the name is not listed in two slots.
        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name);
        if (index >= 0)
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;

        // The destination marker's index in TableTargetLocationControl becomes the slot that now
        // holds the picked tool's name.
        index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_FirstSelectObject.name);
        // Clearing m_CurrentTargetObj lifts the guard in OnClickEvent and
        // OnMovePositionClickEvent. Clearing m_FirstSelectObject means the next tool must be
        // picked fresh.
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;

        CompleteAction();
    }
}
