/*
 * Runs an interactive laboratory safety check in Unity. The player opens chemical sample sheets,
 * inspects glassware and discards pieces, opens a safety kit and confirms its contents on a
 * checklist, moves three table items to slots, and opens the entrance door. PrepareSubstage
 * snapshots transforms and attaches click and hover components to each task's objects, and
 * OnClickEvent routes every click by the clicked object's name. Transitions run as coroutines or
 * spline tweens and end in completion methods that set GEvaluation flags. FinalizeSubstage stops
 * coroutines and tweens, tears each task down, restores the recorded transforms and reports
 * results through UpdateStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Pixelplacement;
using HighlightingSystem;

public partial class SubstageAASLaboratoryCheck : MonoBehaviour
{
    /// <summary>
    /// Pose snapshots for the object under inspection. m_CurrentObjOriginPos and
    /// m_CurrentObjOriginAngle hold a glass's world pose so it can fly back to it.
    /// m_CurrentSampleObjAngle is written by both the sample flow and the safety-equipment flow, so
    /// whichever starts later overwrites it.
    /// </summary>
    private Vector3 m_CurrentObjOriginPos, m_CurrentObjOriginAngle, m_CurrentObjPos, m_CurrentSampleObjAngle;
    /// <summary>
    /// Local rotation of the safety item at pick time; OnClickEquipementCloseButton rotates the
    /// item back to it.
    /// </summary>
    private Quaternion m_CurrentObjRotation;
    /* 
     * Animation 속도 변수 설정 
     * */
    private const float MAX_ENLARGE_ANIMATION_TIME = 0.7f;
    /// <summary>
    /// Seconds for a safety-kit door swing in the RotateDoor coroutine. The loop runs until the
    /// elapsed time passes this limit, so the last frame uses a ratio just above 1, which
    /// Quaternion.Lerp clamps to exactly the target.
    /// </summary>
    private const float MAX_ROTATION_INTERVAL = 1.5f;
    /// <summary>
    /// Seconds for a safety item's spline flight to and from the camera. It equals the 0.7 s used
    /// by RotateObject, so the flight and the turn finish together.
    /// </summary>
    private const float MAX_TRANSLATION_TIME = 0.7f;
    /// <summary>
    /// Seconds for a table-arrangement move along m_defaultSpline. ObjectMoving stays true for this
    /// long and blocks new selections.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Tags passed to CompleteAnimation(AnimationType, GameObject). Only OPEN_DOOR,
    /// ENLARGE_SAFETY_EQUIPMENT, GETBACK_SAFETY_EQUIPMENT and CLOSE_DOOR have cases there; the
    /// other values reach its default branch and change nothing.
    /// </summary>
    public enum AnimationType
    {
        NONE,
        OPEN_DOOR,
        ENLARGE_SAFETY_EQUIPMENT,
        GETBACK_SAFETY_EQUIPMENT,
        CLOSE_DOOR,
        OPEN_ENTER_DOOR,
        CLOSE_ENTER_DOOR,
    }

    /// <summary>
    /// Spline shared by every safety-item flight. Each flight re-places its StartAnchor and
    /// EndAnchor children before it tweens along it.
    /// </summary>
    public Spline m_Spline;
    /// <summary>
    /// Inspected samples, glassware and safety items are parented under this camera, so they stay
    /// in view while it moves. Their destination positions are given in the camera's local space.
    /// </summary>
    public Camera m_MainCameraObj;
    public GameObject m_PotassiumObj;
    public GameObject m_MolybdateObj;
    public GameObject m_MetaVanadateObj;
    public GameObject m_NitricAcidObj;
    public GameObject m_HydrochoricAcidObj;
    public GameObject m_AcetoneObj;
    public GameObject m_NitricAcidGroupObj;
    public GameObject m_HydrochoricGroupObj;
    /// <summary>
    /// While this panel, the abrogation box or the equipment panel is active, OnClickEvent ignores
    /// clicks on samples, safety items and glassware.
    /// </summary>
    public GameObject m_SampleDetailDescriptionObj;
    public Image m_SampleDetailDescriptionImage;
    public Text m_SampleNameTxt;
    /// <summary>
    /// Must carry a Scrollbar. A value of 1 scrolls it to the top each time a sheet opens.
    /// </summary>
    public GameObject m_ScrollViewObj;
    public Button m_ConfirmBtn;
    public Button m_CancelBtn;
    public GameObject m_GlasswareGroupObj;
    /// <summary>
    /// Shown when a glass finishes enlarging. Its OK and discard buttons end the inspection through
    /// DecideCrackedGlassware.
    /// </summary>
    public GameObject m_AbrogationConfirmMsgBoxObj;
    /// <summary>
    /// Cracked pieces. DecideCrackedGlassware matches them by reference against the focused glass,
    /// and they wear m_CrackGlassMaterial only between PrepareCrackGlass and FinalizeCrackGlass.
    /// </summary>
    public GameObject[] m_CrackGlasswares;
    public Material m_NormalGlassMaterial;
    public Material m_CrackGlassMaterial;
    public Button m_CrackGlassOKBtn;
    public Button m_CrackGlassAbrogationBtn;

    /// <summary>
    /// Children are the kit items and may include door objects. PrepareSafetyKit skips names
    /// containing UpperDoor or BottomDoor when it builds the answer list, but several other loops
    /// act on every child.
    /// </summary>
    public GameObject m_SafetyEquipmentGroup;
    public GameObject m_EquipmentDescriptionObj;
    public Text m_EquipmentDescriptionTitleTxt;
    public GameObject m_EquipmentContentObj;
    public Button m_EquipmentOKBtn;
    public Button m_EquipmentCancelBtn;
    /// <summary>
    /// Its first child must carry VideoPlayControl. SetPositionUsageParagraph reparents it into a
    /// description page, and OnClickEquipementCloseButton puts it back under the kit parent and
    /// hides it.
    /// </summary>
    public GameObject m_VideoPlayerObj;
    public Button m_VideoPlayBtn;
    public Button m_VideoStopBtn;
    public GameObject m_ScrollbarObj;
    /// <summary>
    /// Shown only while both kit doors are open and no safety item is under inspection.
    /// </summary>
    public GameObject m_CheckEquipmentBtnObj;
    public Button m_CheckEquipmentBtn;
    public GameObject m_SafetyCheckListObj;
    /// <summary>
    /// Each child must carry a Toggle and be named like the kit item it stands for, because
    /// OnClickCheckListConfirmButton compares these names with m_CorrectEquipmentList.
    /// </summary>
    public GameObject m_CheckItemsObj;
    public Button m_SafetyCheckListOKBtn;
    public Button m_SafetyCheckListCancelBtn;

    /// <summary>
    /// The sample being shown. It counts as on screen while its parent is the camera, and during
    /// that time DescribeSelectedSample refuses another sample.
    /// </summary>
    private GameObject m_SampleObj;
    private GameObject m_SampleParentObj;

    /// <summary>
    /// Shared by the glassware and safety-equipment flows. Each flow sets it when it begins. The
    /// equipment flow clears it at the end of the return rotation or on GETBACK completion.
    /// DescribeSafetyEquipment and FinalizeCrackGlass both test it.
    /// </summary>
    private GameObject m_CurrentObj;
    private GameObject m_CurrentParentObj;

    /// <summary>
    /// True from the start of a glass enlargement until GetbackSelectedGlassware. While it is set,
    /// EnlargeSelectedGlassware returns without doing anything.
    /// </summary>
    private bool m_ObjectFocused;

    public GameObject[] m_DoorList;
    public GameObject m_UpperDoorObj;
    public GameObject m_BottomDoorObj;

    /// <summary>
    /// The item's parent at pick time. The item and the video player are reparented back under it,
    /// and the Position_&lt;name&gt; return markers are looked up under it.
    /// </summary>
    private GameObject m_SafetykitParentObj;
    /// <summary>
    /// True from the start of an item's flight to the camera until CompleteCloseAnimation runs.
    /// DescribeSafetyEquipment returns early while it is set.
    /// </summary>
    private bool m_SafetykitFocused;

    /// <summary>
    /// Kit door state. OPEN_DOOR completion sets a flag and CLOSE_DOOR completion clears it. Both
    /// must be true before kit items become clickable and the check button shows.
    /// </summary>
    private bool m_UpperDoor;
    private bool m_BottomDoor;

    /// <summary>
    /// True while a table item travels along its spline. OnClickEvent ignores clicks on table items
    /// while it is set.
    /// </summary>
    private bool m_ObjectMoving;

    /// <summary>
    /// Names of the kit items the checklist must tick. PrepareSafetyKit rebuilds it and
    /// FinalizeSafetyKit clears it, so repeated sub-stage runs do not duplicate entries.
    /// </summary>
    private List<string> m_CorrectEquipmentList = new List<string>();

    //확인
    private bool crackGlasswareDetected = false;

    //작업대 물품 정리
    public GameObject[] m_ExperimentResidueObjList;
    /// <summary>
    /// Paired with m_ExperimentResidueObjList by index, so it needs at least as many entries.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;
    /// <summary>
    /// Spline for table moves. MoveObjectToTarget re-places its anchors before each move.
    /// </summary>
    public Spline m_defaultSpline;

    /// <summary>
    /// The table item waiting for a target slot, or null when none is selected. Clicking the same
    /// item again deselects it. Clicking a different listed item while one is selected does
    /// nothing.
    /// </summary>
    private GameObject m_FirstSelectObject;
    private GameObject m_LastSelectObject;
    /// <summary>
    /// The slot chosen in OnMovePositionClickEvent. MoveObjectToTarget and
    /// MoveToMovePositionCompleted both read it, so it must be set before a move starts.
    /// </summary>
    private GameObject m_CurrentTargetObj;
    /// <summary>
    /// One entry per residue object. Each entry holds the origin position that
    /// FinalizeToolsArrangement moves the object back to.
    /// </summary>
    private List<ExperimentResidueCleanupObjectInfo> m_ERCleanupObjectList = new List<ExperimentResidueCleanupObjectInfo>();

    /// <summary>
    /// First posList index used for residue objects. Residue item i is placed at posList[43 + i],
    /// so posList must hold at least 43 plus the residue count entries.
    /// </summary>
    private const int RESERVATION_POS_INDEX = 43;


    /// <summary>
    /// Set at the start of FinalizeSubstage. The RotateDoor coroutine and several completion cases
    /// check it, so animations that finish during teardown do not change door flags or buttons.
    /// </summary>
    private bool m_Finalizing;
    private bool m_DragStarted;

    //입구문 제어
    public GameObject m_DoorHandleObj;
    /// <summary>
    /// Toggled on each entrance-handle click by RotateEnterDoor.
    /// </summary>
    private bool m_EntranceDoorOpen;


    //실험실 안전 점검 Manager
    public ProctorLaboratoryCheck m_LaboratoryCheckScript;
    /// <summary>
    /// Pose snapshots taken in PrepareSubstage and replayed, then cleared, in FinalizeSubstage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    private bool UPPER_DOOR_OPEN
    {
        get { return m_UpperDoor; }
        set { m_UpperDoor = value; }
    }
    private bool BOTTOM_DOOR_OPEN
    {
        get { return m_BottomDoor; }
        set { m_BottomDoor = value; }
    }
    private bool ObjectMoving
    {
        get { return m_ObjectMoving; }
        set { m_ObjectMoving = value; }
    }

    private bool EntranceDoorOpen
    {
        get { return m_EntranceDoorOpen; }
        set { m_EntranceDoorOpen = value; }
    }


    /// <summary>
    /// Sets up every task of the sub-stage. It must be paired with FinalizeSubstage, which removes
    /// the button listeners added here; calling it twice without a finalize in between attaches
    /// each listener twice.
    /// </summary>
    public void PrepareSubstage()
    {
        m_Finalizing = false;
        m_DragStarted = false;
        m_SafetykitFocused = false;
        m_EntranceDoorOpen = false;

        // Recorded before the task preparations run, so the snapshot holds the scene's starting
        // poses rather than poses after PrepareToolsArrangement moves anything.
        AddOriginTransformList();

        PrepareMSDS();
        PrepareCrackGlass();
        PrepareSafetyKit();
        PrepareToolsArrangement();
        PrepareDoorOpen();
    }

    public void FinalizeSubstage()
    {
        // Set before anything is stopped, so completion code still reached during teardown sees
        // that the sub-stage is ending.
        m_Finalizing = true;
        m_DragStarted = false;
        m_SafetykitFocused = false;

        // Releases a camera lock that a sample or safety-item inspection may still hold because
        // its coroutine is about to be stopped.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        // Stopping coroutines leaves objects wherever their transition had reached. The Finalize
        // steps and the restore loop below put them back.
        StopAllCoroutines();
        Tween.FinishAll(); //Tween Animation 강제 마무리
        if (m_FirstSelectObject != null)
        {
            // Drops the steady highlight from a table item that is still selected.
            HighlightObj(m_FirstSelectObject, false);
        }

        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        // Each task's finalizer runs before the restore loop. FinalizeCrackGlass, for example,
        // reactivates discarded glass before its pose is written back.
        FinalizeMSDS();
        FinalizeCrackGlass();
        FinalizeSafetyKit();
        FinalizeToolsArrangement();
        FinalizeDoorOpen();

        //설정된 Object 초기화
        foreach (ObjectOriginTransform tmp in m_OriginTransformList)
        {
            // World position and angles are applied first. Assigning transform.parent afterwards
            // keeps that world pose, so glassware and kit items taken under the camera return to
            // both the recorded spot and the recorded parent. Entries recorded with a null parent
            // keep whatever parent they currently have.
            tmp.Object.transform.position = tmp.Position;
            tmp.Object.transform.eulerAngles = tmp.EulerAngle;
            if (tmp.ParentObject != null)
            {
                tmp.Object.transform.parent = tmp.ParentObject.transform;
            }
        }
        // Cleared so the next PrepareSubstage records fresh poses instead of appending to old
        // ones.
        m_OriginTransformList.Clear();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        // Runs last, after every evaluation flag for this run has been set.
        UpdateStatus();
    }

    /// <summary>
    /// Routes a click by the clicked object's exact name. Any clickable object whose name is not
    /// listed falls to the default branch and is treated as glassware to enlarge.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        switch (obj.name)
        {
            case "Potassium":
            case "Molybdate":
            case "MetaVanadate":
            case "NitricAcid":
            case "HydrochoricAcid":
            case "Acetone":
            case "Nitric_Acid_Group":
            case "Hydrochoric_Group":
                // Sample sheets open only when no description panel or abrogation box is showing,
                // so only one inspection can be on screen at a time.
                if (m_SampleDetailDescriptionObj.activeSelf == false &&
                m_AbrogationConfirmMsgBoxObj.activeSelf == false &&
                m_EquipmentDescriptionObj.activeSelf == false)
                {
                    DescribeSelectedSample(obj);
                }
                break;

            case "Handle":
                // A kit door handle opens its door. The door itself becomes clickable only when
                // the OPEN_DOOR completion runs.
                RotateDoor(obj, true);
                break;

            case "Upper_SafeKit_Door":
            case "Bottom_SafeKit_Door":
                // Clicking an opened door closes it. Its first child is passed, so the RotateDoor
                // coroutine turns that child's parent, which is the clicked door.
                RotateDoor(obj.transform.GetChild(0).gameObject, false);
                break;

            case "Breather":
            case "FireBlenket":
            case "FirstAidKit":
            case "GasMask":
            case "Suit":
            case "Goggle":
            case "Mask":
            case "Globes":
                if (m_SampleDetailDescriptionObj.activeSelf == false &&
                m_AbrogationConfirmMsgBoxObj.activeSelf == false &&
                m_EquipmentDescriptionObj.activeSelf == false)
                {
                    DescribeSafetyEquipment(obj);
                }
                break;

            case "B.T1.1000_1":
            case "F.T1.100_1":
            case "D.T1.1":
                // While a table item is still moving, its click is ignored and no new selection
                // starts.
                if (ObjectMoving)
                {
                    break;
                }

                // Clicking the selected item again cancels the selection. Clicking another listed
                // item while one is selected does nothing.
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                        HighlightObj(m_FirstSelectObject, false);
                        m_FirstSelectObject = null;
                    }
                }
                else
                {
                    // The first pick is stored and highlighted, and the target markers appear so
                    // the player can choose a slot.
                    m_FirstSelectObject = obj;
                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();

                    HighlightObj(obj, true);
                }
                break;

            case "Door_Handle":
                RotateEnterDoor(obj);
                break;

            default:
                if (m_SampleDetailDescriptionObj.activeSelf == false &&
                m_AbrogationConfirmMsgBoxObj.activeSelf == false &&
                m_EquipmentDescriptionObj.activeSelf == false)
                {
                    // Glassware is enlarged under the same panel guard as samples and safety
                    // items.
                    EnlargeSelectedGlassware(obj);
                }
                break;
        }
    }

    /// <summary>
    /// Called with the target slot the player chose. It does nothing when no table item is
    /// selected.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject == null)
        {
            return;
        }
        
        // Reset in MoveToMovePositionCompleted when the spline finishes.
        ObjectMoving = true; //이동 시작

        string objName = target.name;
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        HighlightObj(m_FirstSelectObject, false);
        // Must be set before MoveObjectToTarget runs, because that method reads the slot from this
        // field rather than from its own target argument.
        m_CurrentTargetObj = target;
        
        MoveObjectToTarget(m_FirstSelectObject, 
                            m_defaultSpline, 
                            target,
                            MoveToMovePositionCompleted);
    }

    /// <summary>
    /// A true value turns on a steady highlight; a false value disables the highlighter and sets
    /// its tween flag. The object must carry a Highlighter component.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback = null)
    {
        Highlighter objHighlighter = obj.GetComponent<Highlighter>();

        objHighlighter.enabled = enable;
        objHighlighter.tween = !enable;
        objHighlighter.constant = enable;
    }

    /// <summary>
    /// Flies a sample to a fixed spot in front of the camera, then opens its description sheet. The
    /// return trip happens in GetbackSelectedSample.
    /// </summary>
    public void DescribeSelectedSample(GameObject obj)
    {
        // A sample already parented to the camera is on screen, so a second sample is refused
        // until the first one returns.
        if (m_SampleObj != null && m_SampleObj.transform.parent == m_MainCameraObj.transform)
        {
            return;
        }

        m_SampleObj = obj;
        m_SampleParentObj = m_SampleObj.transform.parent.gameObject;
        m_CurrentSampleObjAngle = m_SampleObj.transform.eulerAngles;

        // The sample is reparented before its localPosition is read, so originPos is in camera
        // space, the same space as destPos.
        m_SampleObj.transform.parent = m_MainCameraObj.transform;
        Vector3 originPos = m_SampleObj.transform.localPosition;
        Vector3 destPos = new Vector3(-3.0f, -1.0f, 4.0f);

        switch (m_SampleObj.name)
        {
            case "Potassium":
            case "Molybdate":
            case "MetaVanadate":
            case "NitricAcid":
            case "HydrochoricAcid":
            case "Acetone":
                // Single bottles and unlisted names keep the default spot; the two group objects
                // use a farther spot.
                destPos = new Vector3(-3.0f, -1.0f, 4.0f);
                break;

            case "Nitric_Acid_Group":
            case "Hydrochoric_Group":
                destPos = new Vector3(-4.93f, -1.79f, 6.61f);
                break;
        }

        // Hover is removed from every sample so none of them glows or responds while one is on
        // display. GetbackSelectedSample adds it back.
        DestroyObjectMouseOverControl(m_PotassiumObj);
        DestroyObjectMouseOverControl(m_MolybdateObj);
        DestroyObjectMouseOverControl(m_MetaVanadateObj);
        DestroyObjectMouseOverControl(m_NitricAcidObj);
        DestroyObjectMouseOverControl(m_HydrochoricAcidObj);
        DestroyObjectMouseOverControl(m_AcetoneObj);
        DestroyObjectMouseOverControl(m_NitricAcidGroupObj);
        DestroyObjectMouseOverControl(m_HydrochoricGroupObj);

        // Scales the horizontal offset by aspect ratio relative to 16:9. At 16:9 the factor is 1
        // and x stays -3.0; at 4:3 the ratio is 1.333, the factor is 0.75 and x becomes -2.25.
        float ratio = (float)Screen.width / (float)Screen.height;
        destPos.x *= ratio * 9.0f / 16.0f;

        // The camera stays locked until the return transition calls UnLock.
        SingleSceneObject<GCameraDirector>.G.Lock();
        StartCoroutine(TransitionSampleObj(m_SampleObj, originPos, destPos, true));
    }

    /// <summary>
    /// Handles both the confirm and cancel buttons. Either one records the sample as viewed, then
    /// closes the sheet and sends the sample back.
    /// </summary>
    public void OnClickCloseButton()
    {
        UpdateEvaluation();

        m_SampleDetailDescriptionObj.SetActive(false);
        GetbackSelectedSample();
    }

    /// <summary>
    /// Called when the enlarging transition ends. It loads the sprite from Resources on each open.
    /// An unlisted name leaves the previous sprite and title in place.
    /// </summary>
    private void ShowSampleDetailedDescription()
    {
        m_SampleDetailDescriptionObj.SetActive(true);
        m_ScrollViewObj.GetComponent<Scrollbar>().value = 1.0f;

        switch (m_SampleObj.name)
        {
            case "Potassium":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Potassium");
                m_SampleNameTxt.text = "인산칼륨";
                break;

            case "Molybdate":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_molybdate_1");
                m_SampleNameTxt.text = "몰리브덴산 암모늄";
                break;

            case "MetaVanadate":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_metavanadate_1");
                m_SampleNameTxt.text = "메타바나산 암모늄";
                break;

            case "NitricAcid":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                m_SampleNameTxt.text = "질 산";
                break;

            case "HydrochoricAcid":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                m_SampleNameTxt.text = "염 산";
                break;

            case "Acetone":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Acetone_1");
                m_SampleNameTxt.text = "아세톤";
                break;

            case "Nitric_Acid_Group":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                m_SampleNameTxt.text = "질 산";
                break;

            case "Hydrochoric_Group":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                m_SampleNameTxt.text = "염 산";
                break;
        }
    }

    /// <summary>
    /// Adds ToolObjectClickControl only when it is absent, so repeated calls never stack
    /// components. A null object is ignored.
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl controller = obj.GetComponent<ToolObjectClickControl>();
        if (controller == null)
        {
            obj.AddComponent<ToolObjectClickControl>();
        }
        
        AddObjectMouseOverControl(obj);
    }

    /// <summary>
    /// DestroyImmediate removes the component within this frame, so a GetComponent call right after
    /// no longer finds it.
    /// </summary>
    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl controller = obj.GetComponent<ToolObjectClickControl>();
        if (controller != null)
        {
            DestroyImmediate(controller);
        }

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Same pattern as AddObjectClickControl, but it adds PracticeCapObjectClickControl.
    /// </summary>
    private void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl controller = obj.GetComponent<PracticeCapObjectClickControl>();
        if (controller == null)
        {
            obj.AddComponent<PracticeCapObjectClickControl>();
        }

        AddObjectMouseOverControl(obj);
    }

    private void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl controller = obj.GetComponent<PracticeCapObjectClickControl>();
        if (controller != null)
        {
            DestroyImmediate(controller);
        }

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Adds ObjectMouseOverManager only when it is missing.
    /// </summary>
    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectMouseOverManager controller = obj.GetComponent<ObjectMouseOverManager>();
        if (controller == null)
        {
            controller = obj.AddComponent<ObjectMouseOverManager>();
        }
    }

    /// <summary>
    /// Besides removing the hover component, it disables the Highlighter so an object that loses
    /// hover does not keep glowing.
    /// </summary>
    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectMouseOverManager controller = obj.GetComponent<ObjectMouseOverManager>();
        if (controller)
        {
            DestroyImmediate(controller);
        }

        Highlighter objHighlighter = obj.GetComponent<Highlighter>();
        if (objHighlighter)
        {
            objHighlighter.enabled = false;
        }
    }

    /// <summary>
    /// Restores the original parent first, so the position read next is in world space and the
    /// return runs in world space. The destination comes from ObjectLocationControl's posList for
    /// the sample's name, not from the pose snapshot.
    /// </summary>
    private void GetbackSelectedSample()
    {
        m_SampleObj.transform.parent = m_SampleParentObj.transform;

        Vector3 originPos = m_SampleObj.transform.position;

        int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SampleObj.name);
        
        // Restores hover on every sample, which was removed in DescribeSelectedSample.
        AddObjectMouseOverControl(m_PotassiumObj);
        AddObjectMouseOverControl(m_MolybdateObj);
        AddObjectMouseOverControl(m_MetaVanadateObj);
        AddObjectMouseOverControl(m_NitricAcidObj);
        AddObjectMouseOverControl(m_HydrochoricAcidObj);
        AddObjectMouseOverControl(m_AcetoneObj);
        AddObjectMouseOverControl(m_NitricAcidGroupObj);
        AddObjectMouseOverControl(m_HydrochoricGroupObj);

        // Restores the recorded angles before the flight, which undoes the -45 degree roll applied
        // on the way in.
        m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;
        StartCoroutine(TransitionSampleObj(m_SampleObj, originPos, 
                        SingleSceneObject<ObjectLocationControl>.G.posList[index], false));
    }

    /// <summary>
    /// Records which sheet was opened. Flags are only ever set to true here, and UpdateStatus needs
    /// all eight to count the MSDS task as done.
    /// </summary>
    private void UpdateEvaluation()
    {
        switch (m_SampleObj.name)
        {
            case "Potassium":
                SingleSceneObject<GEvaluation>.G.POTASSIUM_MSDS_VIEW = true;
                break;

            case "Molybdate":
                SingleSceneObject<GEvaluation>.G.MOLYBDATE_MSDS_VIEW = true;
                break;

            case "MetaVanadate":
                SingleSceneObject<GEvaluation>.G.METAVANADATE_MSDS_VIEW = true;
                break;

            case "NitricAcid":
                SingleSceneObject<GEvaluation>.G.NITRICACID_MSDS_VIEW = true;
                break;

            case "HydrochoricAcid":
                SingleSceneObject<GEvaluation>.G.HYDROCHORICACID_MSDS_VIEW = true;
                break;

            case "Acetone":
                SingleSceneObject<GEvaluation>.G.ACETONE_MSDS_VIEW = true;
                break;

            case "Nitric_Acid_Group":
                SingleSceneObject<GEvaluation>.G.NITRICACIDGROUP_ACETONE_MSDS_VIEW = true;
                break;

            case "Hydrochoric_Group":
                SingleSceneObject<GEvaluation>.G.HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW = true;
                break;
        }
    }

    /// <summary>
    /// Moves a sample between two points over 0.7 s. Enlarging moves in camera-local space;
    /// returning moves in world space. At the end it either opens the sheet or releases the camera.
    /// </summary>
    private IEnumerator TransitionSampleObj(GameObject obj, Vector3 startPos, Vector3 endPos, bool enlarging)
    {
        float elapsedTime = 0;

        if (enlarging)
        {
            // Rolls the sample -45 degrees about its local z axis once at the start of the inbound
            // trip.
            obj.transform.Rotate(0.0f, 0.0f, -45.0f);
        }

        while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
        {
            // The offset center cancels out: Lerp(a−c, b−c, t) + c equals Lerp(a, b, t), so the
            // sample moves on a straight line from startPos to endPos.
            Vector3 center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1.0f, 1.0f, 1.0f);

            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            // On the last frame elapsedTime / 0.7 can pass 1. Vector3.Lerp clamps it, so the
            // object lands exactly on endPos. At 60 fps the trip takes about 42 frames.
            elapsedTime += Time.deltaTime;

            if (enlarging)
            {
                // Inbound the sample is a child of the camera, so localPosition is used; the
                // return writes world position because the original parent has been restored.
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.position += center;
            }

            yield return null;
        }

        if (enlarging)
        {
            ShowSampleDetailedDescription();
        }
        else
        {
            SingleSceneObject<GCameraDirector>.G.UnLock();
        }
    }


    /// <summary>
    /// Makes every sample clickable and hooks both sheet buttons to OnClickCloseButton.
    /// FinalizeMSDS undoes both steps.
    /// </summary>
    private void PrepareMSDS()
    {
        AddObjectClickControl(m_PotassiumObj);
        AddObjectClickControl(m_MolybdateObj);
        AddObjectClickControl(m_MetaVanadateObj);
        AddObjectClickControl(m_NitricAcidObj);
        AddObjectClickControl(m_HydrochoricAcidObj);
        AddObjectClickControl(m_AcetoneObj);
        AddObjectClickControl(m_NitricAcidGroupObj);
        AddObjectClickControl(m_HydrochoricGroupObj);
        
        m_ConfirmBtn.onClick.AddListener(OnClickCloseButton);
        m_CancelBtn.onClick.AddListener(OnClickCloseButton);
    }

    private void FinalizeMSDS()
    {
        DestroyObjectClickControl(m_PotassiumObj);
        DestroyObjectClickControl(m_MolybdateObj);
        DestroyObjectClickControl(m_MetaVanadateObj);
        DestroyObjectClickControl(m_NitricAcidObj);
        DestroyObjectClickControl(m_HydrochoricAcidObj);
        DestroyObjectClickControl(m_AcetoneObj);
        DestroyObjectClickControl(m_NitricAcidGroupObj);
        DestroyObjectClickControl(m_HydrochoricGroupObj);

        // Used when teardown happens while a sample is still enlarged or flying in. The sample is
        // snapped straight back to its slot, because coroutines have already been stopped.
        if (m_SampleDetailDescriptionObj.activeSelf ||
            (m_SampleObj != null && m_SampleObj.transform.parent == m_MainCameraObj.transform))
        {
            m_SampleObj.transform.parent = m_SampleParentObj.transform;
            // The sample snaps to its posList slot, the same target that GetbackSelectedSample
            // would have flown it to.
            int index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SampleObj.name);
            m_SampleObj.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;
            m_SampleDetailDescriptionObj.SetActive(false);
        }

        m_ConfirmBtn.onClick.RemoveAllListeners();
        m_CancelBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Every entry must carry a MeshRenderer. True shows the cracked material and false shows the
    /// normal glass material.
    /// </summary>
    private void EnableCrackGlassware(bool enable)
    {
        foreach (GameObject crackGlassware in m_CrackGlasswares)
        {
            MeshRenderer mesh = crackGlassware.GetComponent<MeshRenderer>();
            mesh.material = (enable) ? m_CrackGlassMaterial : m_NormalGlassMaterial;
        }
    }

    /// <summary>
    /// Every child of the glassware group becomes clickable, including the cracked pieces, so the
    /// player must judge each piece from its look.
    /// </summary>
    private void AddCrackCheckGlassAllObjectClickManager()
    {
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject glassware = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            AddObjectClickControl(glassware);
        }
    }

    private void DestroyCrackCheckGlassAllObjectClickManager()
    {
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject glassware = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            DestroyObjectClickControl(glassware);
        }
    }

    /// <summary>
    /// Flies a clicked glass to a fixed camera-local spot. When it arrives,
    /// CompleteTransitionAction shows the keep-or-discard box.
    /// </summary>
    public void EnlargeSelectedGlassware(GameObject obj)
    {
        if (m_ObjectFocused)
        {
            return;
        }

        // Hover is removed from every glass while one is focused; GetbackSelectedGlassware
        // restores it.
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject glassware = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            DestroyObjectMouseOverControl(glassware);
        }

        m_CurrentObj = obj;
        // The world pose is saved for the return trip, which is flown in world space.
        m_CurrentObjOriginPos = obj.transform.position;
        m_CurrentObjOriginAngle = obj.transform.eulerAngles;
        m_CurrentParentObj = m_CurrentObj.transform.parent.gameObject;
        // Reparenting before the transition starts makes the glass's localPosition
        // camera-relative, matching destPos.
        m_CurrentObj.transform.parent = m_MainCameraObj.transform;

        Vector3 destPos = new Vector3(-1.25f, -1.6f, 3.94f);
        StartCoroutine(TransitionGlassware(obj, obj.transform.localPosition, destPos, true, false, CompleteTransitionAction));

        // Set immediately, not when the flight ends, so further clicks during the flight return
        // early.
        m_ObjectFocused = true;
    }

    public void OnClickOKButton()
    {
        DecideCrackedGlassware(false);
    }

    public void OnClickAbrogationButton()
    {
        DecideCrackedGlassware(true);
    }

    /// <summary>
    /// Handles both decisions. If a cracked piece is discarded, a flag is set when its name
    /// matches. If a cracked piece is kept, it simply returns. If a sound piece is discarded,
    /// MISSING_DISCARD_COUNT grows by one. Every path sends the glass back.
    /// </summary>
    private void DecideCrackedGlassware(bool abrogated)
    {
        m_AbrogationConfirmMsgBoxObj.SetActive(false);

        crackGlasswareDetected = false;
        foreach (GameObject crackGlassware in m_CrackGlasswares)
        {
            if (m_CurrentObj == crackGlassware)
            {
                crackGlasswareDetected = true;

                // Name tests use Contains. A cracked piece whose name matches neither string is
                // still detected, but no evaluation flag is set for it.
                if (abrogated && crackGlassware.name.Contains("F.T1.1000_4"))
                {
                    SingleSceneObject<GEvaluation>.G.CRACK_FLASK_DISCARD = true;
                }
                if (abrogated && crackGlassware.name.Contains("B.T1.500_2"))
                {
                    SingleSceneObject<GEvaluation>.G.CRACK_BEAKER_DISCARD = true;
                }
                break;
            }
        }

        // crackGlasswareDetected is reset at each decision and set only by a match. The fade in
        // TransitionGlassware also depends on it.
        if (crackGlasswareDetected == true)
        {
            this.GetbackSelectedGlassware(abrogated, false);
        }
        else if (abrogated)
        {
            // Discarding a sound piece still removes it from the table; with
            // crackGlasswareDetected false it does not fade, but it is deactivated when its trip
            // ends.
            SingleSceneObject<GEvaluation>.G.MISSING_DISCARD_COUNT = SingleSceneObject<GEvaluation>.G.MISSING_DISCARD_COUNT + 1;
            this.GetbackSelectedGlassware(abrogated, false);
        }
        else
        {
            this.GetbackSelectedGlassware(false, false);
        }
    }

    /// <summary>
    /// Restores the parent and angles, restores hover on all glassware, then flies the glass back
    /// to its saved world position. The second argument becomes TransitionGlassware's enlarging
    /// flag; every caller here passes false, so the return runs in world space.
    /// </summary>
    private void GetbackSelectedGlassware(bool abrogated, bool crackGlassware = false)
    {
        // The parent is restored before the position is read, so the start of the return is in
        // world space.
        m_CurrentObj.transform.parent = m_CurrentParentObj.transform;
        m_CurrentObj.transform.eulerAngles = m_CurrentObjOriginAngle;

        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject glassware = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            AddObjectMouseOverControl(glassware);
        }

        StartCoroutine(TransitionGlassware(m_CurrentObj, m_CurrentObj.transform.position,
                                            m_CurrentObjOriginPos, crackGlassware, abrogated, CompleteTransitionAction));
        // Cleared at the start of the return flight, not at its end.
        m_ObjectFocused = false;
    }

    private void ShowAbrogationConfirmMessageBox()
    {
        m_AbrogationConfirmMsgBoxObj.SetActive(true);
    }

    /// <summary>
    /// At the end of an enlargement it locks both camera angles, shows the decision box and adds an
    /// ObjectController to the glass. At the end of a return it unlocks the angles and removes that
    /// controller.
    /// </summary>
    private void CompleteTransitionAction(bool enlarging)
    {
        if (enlarging)
        {
            SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
            SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;

            ShowAbrogationConfirmMessageBox();

            // A new ObjectController is added at each enlargement; the return path removes it
            // again, so a glass never keeps one between inspections.
            ObjectController controller = m_CurrentObj.AddComponent<ObjectController>();
        }
        else
        {
            SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
            SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;

            ObjectController controller = m_CurrentObj.GetComponent<ObjectController>();
            if (controller != null)
            {
                DestroyImmediate(controller);
            }
        }
    }

    /// <summary>
    /// Moves a glass over 0.7 s using the same straight-line interpolation as TransitionSampleObj.
    /// It can fade and deactivate a discarded piece, then calls CompleteTransitionAction.
    /// </summary>
    private IEnumerator TransitionGlassware(GameObject obj, Vector3 startPos, Vector3 endPos,
                                            bool enlarging, bool abrogated, System.Action<bool> callback)
    {
        float elapsedTime = 0;

        // ModelFader is optional and is looked up on this component's own GameObject. Without it,
        // a discarded piece still disappears at the end of the trip, but without a fade.
        ModelFader modelFaderScript = this.gameObject.GetComponent<ModelFader>();
        if (abrogated && modelFaderScript)
        {
            modelFaderScript.SetGameObject(obj);
        }

        while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
        {
            Vector3 center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1.0f, 1.0f, 1.0f);

            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            elapsedTime += Time.deltaTime;

            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.position += center;

                // Alpha falls linearly from 1 to 0; at 0.35 s of the 0.7 s trip it is 0.5. Only a
                // cracked piece that is being discarded fades.
                if (abrogated && modelFaderScript && crackGlasswareDetected)
                {
                    modelFaderScript.SetTransparentAlpha(Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / MAX_ENLARGE_ANIMATION_TIME).x);
                }
            }

            yield return null;
        }

        // A discarded piece is deactivated at the end of the trip, whether or not it was cracked.
        // FinalizeCrackGlass re-activates it and FinalizeSubstage restores its transform.
        if (abrogated)
        {
            obj.SetActive(false);
            // Reset here so the next decision starts clean, in addition to the reset in
            // DecideCrackedGlassware.
            crackGlasswareDetected = false;
        }

        // The controller is removed before CompleteTransitionAction, which then finds none to
        // remove.
        if (!enlarging)
        {
            ObjectController controller = obj.GetComponent<ObjectController>();
            if (controller != null)
            {
                DestroyImmediate(controller);
            }
        }

        CompleteTransitionAction(enlarging);
    }

    /// <summary>
    /// Clears focus, swaps in the cracked material, makes glassware clickable and hooks the
    /// decision buttons. FinalizeCrackGlass reverses each step.
    /// </summary>
    private void PrepareCrackGlass()
    {
        m_ObjectFocused = false;

        EnableCrackGlassware(true);
        AddCrackCheckGlassAllObjectClickManager();
        m_CrackGlassOKBtn.onClick.AddListener(OnClickOKButton);
        m_CrackGlassAbrogationBtn.onClick.AddListener(OnClickAbrogationButton);
    }

    private void FinalizeCrackGlass()
    {
        // A glass left enlarged or on its way back still has its rotation controller and the
        // camera angle locks, because its transition was stopped. Its transform is restored with
        // the others at the end of FinalizeSubstage.
        if (m_CurrentObj != null)
        {
            CompleteTransitionAction(false);
        }

        m_ObjectFocused = false;

        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            // Reactivates pieces that were discarded during this run.
            m_GlasswareGroupObj.transform.GetChild(i).gameObject.SetActive(true);
        }

        DestroyCrackCheckGlassAllObjectClickManager();
        EnableCrackGlassware(false);
        m_AbrogationConfirmMsgBoxObj.SetActive(false);
        m_CrackGlassOKBtn.onClick.RemoveAllListeners();
        m_CrackGlassAbrogationBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// The passed object is a handle or the child of a door; the RotateDoor coroutine turns its
    /// parent toward one of two fixed world Euler targets and then reports OPEN_DOOR or CLOSE_DOOR.
    /// </summary>
    private void RotateDoor(GameObject obj, bool opening)
    {
        GameObject parentObj = obj.transform.parent.gameObject;

        Vector3 destAngle = Vector3.zero;

        if (opening)
        {
            destAngle = new Vector3(-90.0f, 90.0f, 360.0f);
        }
        else
        {
            destAngle = new Vector3(-90.0f, -180.0f, -270.0f);
        }

        StartCoroutine(RotateDoor(obj, destAngle, opening, CompleteAnimation));
    }

    /// <summary>
    /// Flies a kit item to a fixed spot in front of the camera along m_Spline while turning it to a
    /// per-item angle. When the flight ends, CompleteAnimation opens its description.
    /// </summary>
    private void DescribeSafetyEquipment(GameObject obj)
    {
        // Re-clicking the item already under inspection is ignored.
        if (m_CurrentObj == obj)
        {
            return;
        }

        if (m_SafetykitFocused)
        {
            return;
        }

        // The check button stays hidden during inspection; CompleteCloseAnimation shows it again
        // once both doors are open.
        m_CheckEquipmentBtnObj.SetActive(false);

        Vector3 startObjPosition = obj.transform.localPosition;
        Vector3 destObjPosition = Vector3.zero;

        Quaternion originObjRotation = obj.transform.localRotation;
        Quaternion destObjRotation = obj.transform.localRotation;

        //입력될 오브젝트 정보 세팅
        m_CurrentObj = obj;
        m_CurrentObjPos = obj.transform.position;
        m_CurrentObjRotation = obj.transform.localRotation;
        this.m_CurrentSampleObjAngle = m_CurrentObj.transform.eulerAngles;
        m_SafetykitParentObj = m_CurrentObj.transform.parent.gameObject;

        // The video player's first child receives the clip name for this item; playback starts
        // only from the play button.
        VideoPlayControl controller = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();

        // Items without a case here keep their current rotation as the destination, so they only
        // receive the roll from RotateObject.
        switch (obj.name)
        {
            case "Breather":
                controller.VideoName = "간이 산소호흡기";
                break;

            case "FireBlenket":
                destObjRotation = Quaternion.Euler(90, 0, 0);
                controller.VideoName = "소방담요";
                break;

            case "FirstAidKit":
                controller.VideoName = "구급상자";
                break;

            case "GasMask":
                destObjRotation = Quaternion.Euler(70, 0, 0);
                controller.VideoName = "방독면";
                break;

            case "Suit":
                destObjRotation = Quaternion.Euler(90, 0, 0);
                controller.VideoName = "실험복";
                break;

            case "Goggle":
                controller.VideoName = "보안경";
                break;

            case "Mask":
                controller.VideoName = "마스크";
                break;

            case "Globes":
                destObjRotation = Quaternion.Euler(30, 0, 0);
                controller.VideoName = "보호장갑";
                break;

            default:
                break;
        }

        // Hover is removed from every kit item while one is inspected.
        // OnClickEquipementCloseButton adds it back.
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            switch (equipmentObj.name)
            {
                case "Breather":
                case "FireBlenket":
                case "FirstAidKit":
                case "GasMask":
                case "Suit":
                case "Goggle":
                case "Mask":
                case "Globes":
                    DestroyObjectMouseOverControl(equipmentObj);
                    break;
            }
        }

        // Set before the flight starts, so clicks during the flight are refused.
        m_SafetykitFocused = true;

        SplineAnchor[] anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                // The end anchor goes to the camera's SafekitObjectPosition child, so the flight
                // ends at a fixed point in view wherever the camera is.
                GameObject targetObj = m_MainCameraObj.transform.Find("SafekitObjectPosition").gameObject;
                if (targetObj)
                {
                    anchor.gameObject.transform.position = targetObj.transform.position;
                }
            }
        }

        // Locked here and unlocked by RotateObject at the end of the return turn.
        SingleSceneObject<GCameraDirector>.G.Lock();
        // The tween and the rotation below both last 0.7 s and run side by side. On completion the
        // tween calls CompleteAnimation(GameObject).
        Tween.Spline(m_Spline, obj.transform, 0.0f, 1.0f, false,
                        MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                        null, CompleteAnimation);

        StartCoroutine(RotateObject(obj, originObjRotation,
                                                  destObjRotation, true));
    }

    /// <summary>
    /// Spline completion handler. It opens the description page for the item and parents the item
    /// to the camera so it follows view changes; an object named Video Panel is not reparented.
    /// </summary>
    private void CompleteAnimation(GameObject obj)
    {
        this.ShowDescription(obj, true);
        if (obj.name != "Video Panel")
        {
            obj.transform.parent = m_MainCameraObj.transform;
        }
    }

    /// <summary>
    /// Spline completion handler for the return flight. It closes the description page and releases
    /// the kit focus. The check button reappears only while both doors are open.
    /// </summary>
    private void CompleteCloseAnimation(GameObject obj)
    {
        ShowDescription(obj, false);
        m_SafetykitFocused = false;

        if (CheckDoorsOpened())
        {
            m_CheckEquipmentBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// Completion handler for door and equipment animations. A null object is ignored.
    /// </summary>
    private void CompleteAnimation(AnimationType type, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        switch (type)
        {
            case AnimationType.OPEN_DOOR:
                GameObject parentObj;
                // During teardown an opening door changes no flags or clickability.
                if (!this.m_Finalizing)
                {
                    parentObj = obj.transform.parent.gameObject;

                    if (parentObj != null)
                    {
                        // The door's side is read from its parent's name. A name containing both
                        // words would set both flags.
                        if (parentObj.name.Contains("Upper"))
                        {
                            this.UPPER_DOOR_OPEN = true;
                            AddObjectClickControl(parentObj);
                        }

                        if (parentObj.name.Contains("Bottom"))
                        {
                            this.BOTTOM_DOOR_OPEN = true;
                            AddObjectClickControl(parentObj);
                        }
                    }

                    // When the second door opens, every child of the equipment group becomes
                    // clickable and the check button appears.
                    if (CheckDoorsOpened())
                    {
                        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                        {
                            GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                            AddObjectClickControl(equipmentObj);

                        }

                        m_CheckEquipmentBtnObj.SetActive(true);
                    }
                }
                break;

            case AnimationType.ENLARGE_SAFETY_EQUIPMENT:
                if (!this.m_Finalizing)
                {
                    ShowDescription(obj, true);
                }
                break;

            case AnimationType.GETBACK_SAFETY_EQUIPMENT:
                // During teardown the return of the last item also closes both doors.
                if (this.m_Finalizing)
                {
                    CloseDoor();
                }
                else
                {
                    m_CheckEquipmentBtnObj.SetActive(true);
                }

                // Ends the shared focus so DescribeSafetyEquipment and FinalizeCrackGlass see no
                // object in use.
                m_CurrentObj = null;
                break;

            case AnimationType.CLOSE_DOOR:
                // Reached only through the RotateDoor coroutine, which skips completion during
                // teardown.
                parentObj = obj.transform.parent.gameObject;

                if (parentObj != null)
                {
                    if (parentObj.name.Contains("Upper"))
                    {
                        this.UPPER_DOOR_OPEN = false;
                        DestroyObjectClickControl(parentObj);
                    }

                    if (parentObj.name.Contains("Bottom"))
                    {
                        this.BOTTOM_DOOR_OPEN = false;
                        DestroyObjectClickControl(parentObj);
                    }
                }

                // Once both doors are shut, the checklist and button are hidden and kit items stop
                // responding to clicks.
                if (!this.UPPER_DOOR_OPEN && !this.BOTTOM_DOOR_OPEN)
                {
                    m_SafetyCheckListObj.SetActive(false);
                    m_CheckEquipmentBtnObj.SetActive(false);

                    for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                    {
                        GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                        DestroyObjectClickControl(equipmentObj);

                    }
                }

                // With only one door shut, the check button is hidden as well.
                if (CheckDoorsOpened() == false)
                {
                    m_CheckEquipmentBtnObj.SetActive(false);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// True only while both kit doors are open.
    /// </summary>
    private bool CheckDoorsOpened()
    {
        return UPPER_DOOR_OPEN && BOTTOM_DOOR_OPEN;
    }

    /// <summary>
    /// Starts the closing swing for every door in m_DoorList and removes click handling from every
    /// kit item. Each door must hold a child named Handle under its first child.
    /// </summary>
    private void CloseDoor()
    {
        foreach (GameObject door in m_DoorList)
        {
            GameObject targetObj = door.transform.GetChild(0).Find("Handle").gameObject;
            RotateDoor(targetObj, false);
        }

        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            DestroyObjectClickControl(equipmentObj);

        }
    }

    /// <summary>
    /// Shows or hides the equipment panel. When showing, it hides every content page and then
    /// activates the one named like the object. If no page matches, the panel stays open with every
    /// page hidden.
    /// </summary>
    private void ShowDescription(GameObject obj, bool enable)
    {
        m_EquipmentDescriptionObj.SetActive(enable);

        if (enable == false)
        {
            return;
        }

        GameObject destObj = null;
        for (int i = 0; i < m_EquipmentContentObj.transform.childCount; i++)
        {
            GameObject child = m_EquipmentContentObj.transform.GetChild(i).gameObject;
            if (obj.name == child.name)
            {
                destObj = child;
            }

            if (child.activeSelf)
            {
                child.SetActive(false);
            }
        }

        if (destObj != null)
        {
            destObj.SetActive(true);
            SetTitle(destObj);
            // Scrolls the new page to the top.
            m_ScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
        }
    }

    /// <summary>
    /// Writes the panel title for a content page name. An unknown name leaves the previous title.
    /// </summary>
    private void SetTitle(GameObject obj)
    {
        switch (obj.name)
        {
            case "Breather":
                m_EquipmentDescriptionTitleTxt.text = "산소호흡기";
                break;

            case "FireBlenket":
                m_EquipmentDescriptionTitleTxt.text = "소방담요";
                break;

            case "FirstAidKit":
                m_EquipmentDescriptionTitleTxt.text = "구급상자";
                break;

            case "GasMask":
                m_EquipmentDescriptionTitleTxt.text = "방독면";
                break;

            case "Suit":
                m_EquipmentDescriptionTitleTxt.text = "실험복";
                break;

            case "Goggle":
                m_EquipmentDescriptionTitleTxt.text = "보안경";
                break;

            case "Mask":
                m_EquipmentDescriptionTitleTxt.text = "마스크";
                break;

            case "Globes":
                m_EquipmentDescriptionTitleTxt.text = "보호장갑";
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// Lays out a content page. The usage title sits 40 units below the bottom of the summary text,
    /// and the video player is moved into the page just under that title.
    /// </summary>
    private void SetPositionUsageParagraph(GameObject obj)
    {
        GameObject detailDescObj = obj.transform.Find("SummaryText").gameObject;
        RectTransform detailDescRectTran = detailDescObj.GetComponent<RectTransform>();

        GameObject titleObj = obj.transform.Find("HowtouserTitle").gameObject;
        RectTransform titleRectTran = titleObj.GetComponent<RectTransform>();

        RectTransform videoRectTran = m_VideoPlayerObj.GetComponent<RectTransform>();

        Vector3 pos = titleObj.transform.localPosition;
        // Example: summary at y = -100 with height 200 puts the title at y = -100 - 200 - 40 =
        // -340.
        pos.y = detailDescObj.transform.localPosition.y - detailDescRectTran.rect.height - 40;
        titleObj.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);

        m_VideoPlayerObj.transform.SetParent(obj.transform);

        pos = m_VideoPlayerObj.transform.localPosition;
        // Continuing the example: a video 300 tall and a title 30 tall give y = -340 - 150 - 30 -
        // 5 = -525, which places the player's center half its height below the title.
        pos.y = titleObj.transform.localPosition.y - (videoRectTran.rect.height / 2) - titleRectTran.rect.height - 5;
        m_VideoPlayerObj.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
    }

    /// <summary>
    /// Ends an item inspection from either panel button. It stows the video, closes the page, flies
    /// the item back to its Position_&lt;name&gt; marker under the kit parent, and turns it back to
    /// its original rotation.
    /// </summary>
    private void OnClickEquipementCloseButton()
    {
        // The video player is moved back under the kit parent before the description page is
        // hidden, so it does not stay inside the page.
        m_VideoPlayerObj.transform.SetParent(m_SafetykitParentObj.transform);
        m_VideoPlayerObj.SetActive(false);
        ShowDescription(m_CurrentObj, false);
        OnClickStopButton();

        // Reparented before its position is read, so the StartAnchor receives the item's current
        // world position.
        m_CurrentObj.transform.parent = m_SafetykitParentObj.transform;

        // Every case repeats the same steps and differs only in the marker name, which must exist
        // under the kit parent as Position_ followed by the item's name.
        switch (m_CurrentObj.name)
        {
            case "Breather":
                SplineAnchor[] anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_Breather").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                    MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                    null, CompleteCloseAnimation);
                break;

            case "FireBlenket":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_FireBlenket").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;

            case "FirstAidKit":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_FirstAidKit").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;

            case "GasMask":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_GasMask").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;

            case "Suit":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_Suit").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;

            case "Goggle":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_Goggle").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;

            case "Mask":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_Mask").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;

            case "Globes":
                anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in anchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                    }

                    if (anchor.name == "EndAnchor")
                    {
                        GameObject obj = m_SafetykitParentObj.transform.Find("Position_Globes").gameObject;
                        if (obj)
                        {
                            anchor.gameObject.transform.position = obj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false,
                MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompleteCloseAnimation);
                break;
        }

        // Restores hover on the kit items that DescribeSafetyEquipment removed it from.
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            switch (equipmentObj.name)
            {
                case "Breather":
                case "FireBlenket":
                case "FirstAidKit":
                case "GasMask":
                case "Suit":
                case "Goggle":
                case "Mask":
                case "Globes":
                    AddObjectMouseOverControl(equipmentObj);
                    break;
            }
        }

        // Runs side by side with the spline. At its end it unlocks the camera and clears
        // m_CurrentObj.
        StartCoroutine(RotateObject(m_CurrentObj, m_CurrentObj.transform.localRotation,
                                                    m_CurrentObjRotation, false));

    }

    /// <summary>
    /// Plays the clip whose name DescribeSafetyEquipment set.
    /// </summary>
    private void OnClickPlayButton()
    {
        VideoPlayControl controller = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
        controller.Play();
    }

    /// <summary>
    /// Also called when an item closes and at teardown, so no clip keeps playing after its page is
    /// gone.
    /// </summary>
    private void OnClickStopButton()
    {
        VideoPlayControl controller = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
        controller.Stop();
    }

    /// <summary>
    /// Swaps the check button for the checklist; the checklist buttons bring the check button back.
    /// </summary>
    private void OnClickCheckEquipmentButton()
    {
        m_CheckEquipmentBtnObj.SetActive(false);
        m_SafetyCheckListObj.SetActive(true);
    }

    /// <summary>
    /// Passes only if each toggle is on exactly when its name is in m_CorrectEquipmentList. With
    /// the list {Goggle, Mask}, ticking Goggle but not Mask fails at Mask.
    /// </summary>
    private void OnClickCheckListConfirmButton()
    {
        bool wrongChecked = false;
        for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
        {
            GameObject child = m_CheckItemsObj.transform.GetChild(i).gameObject;
            Toggle toggle = child.GetComponent<Toggle>();

            if (toggle.isOn && (CheckCorrectEquipement(child.name) == false))
            {
                wrongChecked = true;
                break;
            }

            if (toggle.isOn == false && CheckCorrectEquipement(child.name))
            {
                wrongChecked = true;
                break;
            }
        }

        // On a wrong answer every toggle is cleared and the list closes, with no flag set, so the
        // player has to start over.
        if (wrongChecked)
        {
            for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
            {
                GameObject child = m_CheckItemsObj.transform.GetChild(i).gameObject;
                Toggle toggle = child.GetComponent<Toggle>();

                toggle.isOn = false;
            }

            m_SafetyCheckListObj.SetActive(false);
        }
        else
        {
            m_SafetyCheckListObj.SetActive(false);
            // Set on the first correct confirmation; nothing here sets it back to false.
            SingleSceneObject<GEvaluation>.G.SAFETY_TOOL_CONFIRM = true;
        }

        // The check button reappears whatever the outcome.
        m_CheckEquipmentBtnObj.SetActive(true);
    }

    private void OnClickCheckListCancelButton()
    {
        m_SafetyCheckListObj.SetActive(false);
        m_CheckEquipmentBtnObj.SetActive(true);
    }

    /// <summary>
    /// Linear search of m_CorrectEquipmentList for an exact name.
    /// </summary>
    private bool CheckCorrectEquipement(string objectName)
    {
        foreach (string correctEquipmentName in m_CorrectEquipmentList)
        {
            // Matching is by exact name, so "Mask" does not match "GasMask" or "Position_Mask".
            if (correctEquipmentName == objectName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves and turns an object over 0.7 s, using local space when enlarging and world space when
    /// returning, then reports ENLARGE_SAFETY_EQUIPMENT or GETBACK_SAFETY_EQUIPMENT.
    /// </summary>
    private IEnumerator TransitionObject(GameObject obj, Vector3 startPos, Vector3 destPos,
                                        Quaternion startRotation, Quaternion destRotation, bool enlarging,
                                        System.Action<AnimationType, GameObject> callback)
    {
        float elapsedTime = 0;

        while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
        {
            Vector3 center = (startPos + destPos) * 0.5f;
            center -= new Vector3(1.0f, 1.0f, 1.0f);

            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = destPos - center;

            elapsedTime += Time.deltaTime;

            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.position += center;
            }

            // Quaternion.Lerp clamps its ratio, so the final frame lands exactly on destRotation.
            obj.transform.localRotation = Quaternion.Lerp(startRotation, destRotation,
                                                            elapsedTime / MAX_ENLARGE_ANIMATION_TIME);

            yield return null;
        }

        if (enlarging)
        {
            CompleteAnimation(AnimationType.ENLARGE_SAFETY_EQUIPMENT, obj);
        }
        else
        {
            CompleteAnimation(AnimationType.GETBACK_SAFETY_EQUIPMENT, obj);
        }
    }

    /// <summary>
    /// Turns an object from startRotation to destRotation over 0.7 s. When it is not enlarging, the
    /// end of the turn unlocks the camera and clears m_CurrentObj.
    /// </summary>
    private IEnumerator RotateObject(GameObject obj, Quaternion startRotation, Quaternion destRotation, bool enlarging)
    {
        float elapsedTime = 0;

        if (enlarging)
        {
            // The -45 degree roll is applied once before the loop; the first interpolated frame
            // then writes the rotation from startRotation again.
            obj.transform.Rotate(0.0f, 0.0f, -45.0f);
        }

        while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
        {
            elapsedTime += Time.deltaTime;

            obj.transform.localRotation = Quaternion.Lerp(startRotation, destRotation,
                                                            elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
            yield return null;
        }

        if (!enlarging)
        {
            SingleSceneObject<GCameraDirector>.G.UnLock();
            m_CurrentObj = null;
        }
    }


    /// <summary>
    /// Swings the door, which is the parent of the passed object, toward destAngle. Each frame
    /// starts from the current rotation, so most of the turn happens early. When the ratio passes 1
    /// on the last frame it is clamped and the door lands exactly on the target.
    /// </summary>
    private IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<AnimationType, GameObject> callback)
    {
        float elapsedTime = 0;
        GameObject parentObj = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;

            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation,
                                                            Quaternion.Euler(destAngle),
                                                            elapsedTime / MAX_ROTATION_INTERVAL);
            yield return null;
        }

        // During teardown the door stops wherever it is and reports nothing; the restore loop in
        // FinalizeSubstage then resets its pose.
        if (!m_Finalizing)
        {
            if (opening)
            {
                CompleteAnimation(AnimationType.OPEN_DOOR, obj);
            }
            else
            {
                CompleteAnimation(AnimationType.CLOSE_DOOR, obj);
            }
        }
    }

    /// <summary>
    /// Builds the answer list, makes every door handle clickable, and hooks the panel, video and
    /// checklist buttons. FinalizeSafetyKit removes all of these.
    /// </summary>
    private void PrepareSafetyKit()
    {
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            // Door objects inside the equipment group are not part of the checklist answer.
            if (equipmentObj.name.Contains("UpperDoor") || equipmentObj.name.Contains("BottomDoor"))
            {
                continue;
            }
            // Every other child counts as correct equipment, so a right answer ticks exactly the
            // toggles named like these children.
            m_CorrectEquipmentList.Add(equipmentObj.name);
        }

        foreach (GameObject door in m_DoorList)
        {
            GameObject targetObj = door.transform.GetChild(0).Find("Handle").gameObject;
            AddObjectClickControl(targetObj);
        }

        m_EquipmentOKBtn.onClick.AddListener(OnClickEquipementCloseButton);
        m_EquipmentCancelBtn.onClick.AddListener(OnClickEquipementCloseButton);
        m_VideoPlayBtn.onClick.AddListener(OnClickPlayButton);
        m_VideoStopBtn.onClick.AddListener(OnClickStopButton);
        m_CheckEquipmentBtn.onClick.AddListener(OnClickCheckEquipmentButton);
        m_SafetyCheckListOKBtn.onClick.AddListener(OnClickCheckListConfirmButton);
        m_SafetyCheckListCancelBtn.onClick.AddListener(OnClickCheckListCancelButton);
    }

    /// <summary>
    /// Removes click handling from handles, items and both doors, clears every toggle, stops the
    /// video, hides the kit UI and drops the answer list and button listeners.
    /// </summary>
    private void FinalizeSafetyKit()
    {
        foreach (GameObject door in m_DoorList)
        {
            GameObject targetObj = door.transform.GetChild(0).Find("Handle").gameObject;
            DestroyObjectClickControl(targetObj);

        }

        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject equipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            DestroyObjectClickControl(equipmentObj);

        }

        for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
        {
            GameObject child = m_CheckItemsObj.transform.GetChild(i).gameObject;
            Toggle toggle = child.GetComponent<Toggle>();

            toggle.isOn = false;
        }

        OnClickStopButton();


        // The door objects themselves became clickable when they opened, so their click handling
        // is removed here too.
        DestroyObjectClickControl(m_UpperDoorObj);
        DestroyObjectClickControl(m_BottomDoorObj);

        m_EquipmentDescriptionObj.SetActive(false);
        m_SafetyCheckListObj.SetActive(false);
        m_CheckEquipmentBtnObj.SetActive(false);


        m_CorrectEquipmentList.Clear();

        m_EquipmentOKBtn.onClick.RemoveAllListeners();
        m_EquipmentCancelBtn.onClick.RemoveAllListeners();
        m_VideoPlayBtn.onClick.RemoveAllListeners();
        m_VideoStopBtn.onClick.RemoveAllListeners();
        m_CheckEquipmentBtn.onClick.RemoveAllListeners();
        m_SafetyCheckListOKBtn.onClick.RemoveAllListeners();
        m_SafetyCheckListCancelBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Flies an object along the given spline to a posList slot over DEFAULT_MOVE_TIME, then calls
    /// the callback. The end point comes from m_CurrentTargetObj, not from targetObj, so that field
    /// must already hold the chosen slot.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj,
                                    System.Action<GameObject> callback)
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                // The slot name is converted to a table-target index, and that index is used
                // directly as a posList index.
                int newIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[newIndex];
            }
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false,
                        DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                        null, callback);
    }

    /// <summary>
    /// Spline completion for a table move. It frees the old slot entry, records the item in its new
    /// slot, and scores the placement.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        ObjectMoving = false;

        // Clears whatever slot ObjectLocationControl has under the completed object's name, if one
        // is found (index >= 0).
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)]
                        = string.Empty;
        }

        int newIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(newIndex, m_FirstSelectObject.name);

        // Each item has one correct slot: the beaker Target Pos18, the flask Target Pos14, the
        // dish Target Pos35. Any other slot sets the flag to false, so the last move decides the
        // result.
        switch (m_FirstSelectObject.name)
        {
            case "B.T1.1000_1":
                if (m_CurrentTargetObj.name == "Target Pos18")
                {
                    SingleSceneObject<GEvaluation>.G.BEAKER_ARRANGEMENT = true;
                }
                else
                {
                    SingleSceneObject<GEvaluation>.G.BEAKER_ARRANGEMENT = false;
                }
                break;
            case "F.T1.100_1":
                if (m_CurrentTargetObj.name == "Target Pos14")
                {
                    SingleSceneObject<GEvaluation>.G.FLASK_ARRANGEMENT = true;
                }
                else
                {
                    SingleSceneObject<GEvaluation>.G.FLASK_ARRANGEMENT = false;
                }
                break;
            case "D.T1.1":
                if (m_CurrentTargetObj.name == "Target Pos35")
                {
                    SingleSceneObject<GEvaluation>.G.DISH_ARRANGEMENT = true;
                }
                else
                {
                    SingleSceneObject<GEvaluation>.G.DISH_ARRANGEMENT = false;
                }
                break;
        }

        // Clearing the selection allows the next pick.
        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Returns the first cleanup entry whose object name contains objName, or null when none does.
    /// Because the match is by substring, D.T1.1 would also match an object named D.T1.10.
    /// </summary>
    private ExperimentResidueCleanupObjectInfo GetSelectedObject(string objName)
    {
        foreach (ExperimentResidueCleanupObjectInfo obj in m_ERCleanupObjectList)
        {
            if (obj.Object.name.Contains(objName))
            {
                return obj;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds one cleanup entry per residue object, moves each residue object to its reserved slot,
    /// and registers the three table items at their starting target slots.
    /// </summary>
    private void PrepareToolsArrangement()
    {
        int count = 0;
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            ExperimentResidueCleanupObjectInfo tmp = new ExperimentResidueCleanupObjectInfo();
            AddObjectClickControl(m_ExperimentResidueObjList[i]);

            tmp.Object = m_ExperimentResidueObjList[i];
            tmp.OriginPos = m_ExperimentResidueObjList[i].transform.position;
            tmp.TargetObj = m_TargetPositionObjList[i];
            // count follows i, so item 0 takes posList[43], item 1 posList[44] and item 2
            // posList[45].
            tmp.TargetPos = SingleSceneObject<ObjectLocationControl>.G.posList[RESERVATION_POS_INDEX + (count++)];

            m_ERCleanupObjectList.Add(tmp);
        }

        // A second pass moves the objects only after every entry, including its origin position,
        // has been recorded.
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            m_ExperimentResidueObjList[i].transform.position = m_ERCleanupObjectList[i].TargetPos;
        }

        // Registers the three movable items at Target Pos44 to Pos46 so ObjectLocationControl
        // knows where each one starts.
        TableTargetLocationUpdate("B.T1.1000_1", "Target Pos44");
        TableTargetLocationUpdate("F.T1.100_1", "Target Pos45");
        TableTargetLocationUpdate("D.T1.1", "Target Pos46");
    }

    /// <summary>
    /// Registers objName at the slot named posName. It clears any existing entry under posName
    /// first, and resets the moving flag and the selection.
    /// </summary>
    private void TableTargetLocationUpdate(string objName, string posName)
    {
        ObjectMoving = false;

        int tmpIndex = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(posName);
        if (tmpIndex >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[tmpIndex] = string.Empty;
        }

        int newIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(posName);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(newIndex, objName);


        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Removes click handling from residue objects, puts them back at their origin positions, drops
    /// the entries and has ObjectLocationControl reset its records.
    /// </summary>
    private void FinalizeToolsArrangement()
    {
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            DestroyObjectClickControl(m_ExperimentResidueObjList[i]);
        }

        foreach (ExperimentResidueCleanupObjectInfo tmp in m_ERCleanupObjectList)
        {
            tmp.Object.transform.position = tmp.OriginPos;
        }

        m_ERCleanupObjectList.Clear();

        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
    }


    /// <summary>
    /// Toggles the entrance door between two fixed angles on each handle click. Opening also marks
    /// the door task as done.
    /// </summary>
    private void RotateEnterDoor(GameObject obj, bool finish = false)
    {
        bool bEnterStatus = false;
        Vector3 destAngle = Vector3.zero;
        if (EntranceDoorOpen == false)
        {
            // DOOR_OPEN is only ever set to true here; closing the door again does not clear it.
            SingleSceneObject<GEvaluation>.G.DOOR_OPEN = true;
            EntranceDoorOpen = true;
            destAngle = new Vector3(0.0f, 90.0f, 0.0f);
        }
        else
        {
            EntranceDoorOpen = false;
            destAngle = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // A true finish forces the opening argument passed to the coroutine to true.
        bEnterStatus = (finish) ? true : EntranceDoorOpen;

        StartCoroutine(RotateEntereDoor(obj, destAngle, bEnterStatus, null));
    }

    /// <summary>
    /// Swings the handle's parent toward destAngle over a fixed 1.5 s, starting each frame from the
    /// current rotation, and reports no completion.
    /// </summary>
    private IEnumerator RotateEntereDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<AnimationType, GameObject> callback)
    {
        float elapsedTime = 0;
        GameObject parentObj = obj.transform.parent.gameObject;

        while (elapsedTime <= 1.5f)
        {
            elapsedTime += Time.deltaTime;

            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation,
                                                            Quaternion.Euler(destAngle),
                                                            elapsedTime / 1.5f);
            yield return null;
        }
    }


    /// <summary>
    /// Only the handle is clickable; its parent is the door that turns.
    /// </summary>
    private void PrepareDoorOpen()
    {
        AddObjectClickControl(m_DoorHandleObj);
    }

    private void FinalizeDoorOpen()
    {
        DestroyObjectClickControl(m_DoorHandleObj);
    }

    /// <summary>
    /// Holder for one residue object: the object, its paired target object, its origin position and
    /// its reserved slot position.
    /// </summary>
    private class ExperimentResidueCleanupObjectInfo
    {
        private GameObject m_Object;
        private GameObject m_TargetObj;

        public GameObject Object { get { return m_Object; } set { m_Object = value; } }
        public Vector3 OriginPos { get; set; }
        public GameObject TargetObj { get { return m_TargetObj; } set { m_TargetObj = value; } }
        public Vector3 TargetPos { get; set; }
    }

    /// <summary>
    /// Records the world pose of each sample, the entrance door, both kit doors, every glass and
    /// every kit item. A parent is stored only for glassware and kit items, which move under the
    /// camera during inspection; FinalizeMSDS reparents samples itself.
    /// </summary>
    private void AddOriginTransformList()
    {
        if (m_PotassiumObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_PotassiumObj,
                m_PotassiumObj.transform.position, m_PotassiumObj.transform.eulerAngles, null));
        }
        if (m_MolybdateObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MolybdateObj,
                m_MolybdateObj.transform.position, m_MolybdateObj.transform.eulerAngles, null));
        }
        if (m_MetaVanadateObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MetaVanadateObj,
                m_MetaVanadateObj.transform.position, m_MetaVanadateObj.transform.eulerAngles, null));
        }
        if (m_NitricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj,
                m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null));
        }
        if (m_HydrochoricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidObj,
                m_HydrochoricAcidObj.transform.position, m_HydrochoricAcidObj.transform.eulerAngles, null));
        }
        if (m_AcetoneObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetoneObj,
                m_AcetoneObj.transform.position, m_AcetoneObj.transform.eulerAngles, null));
        }
        if (m_NitricAcidGroupObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidGroupObj,
                m_NitricAcidGroupObj.transform.position, m_NitricAcidGroupObj.transform.eulerAngles, null));
        }
        if (m_HydrochoricGroupObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricGroupObj,
                m_HydrochoricGroupObj.transform.position, m_HydrochoricGroupObj.transform.eulerAngles, null));
        }

        if (m_DoorHandleObj)
        {
            // The handle's parent is recorded, because that is the object RotateEntereDoor turns.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DoorHandleObj.transform.parent.gameObject,
                m_DoorHandleObj.transform.parent.position, m_DoorHandleObj.transform.parent.eulerAngles, null));
        }

        if (m_UpperDoorObj)
        {
            // GetChild(0).parent resolves to the door object itself. It requires the door to have
            // at least one child.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_UpperDoorObj.transform.GetChild(0).parent.gameObject,
                m_UpperDoorObj.transform.GetChild(0).parent.position, m_UpperDoorObj.transform.GetChild(0).parent.eulerAngles, null));
        }
        if (m_BottomDoorObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BottomDoorObj.transform.GetChild(0).parent.gameObject,
                m_BottomDoorObj.transform.GetChild(0).parent.position, m_BottomDoorObj.transform.GetChild(0).parent.eulerAngles, null));
        }

        // Each glass is recorded with its parent, so a piece left under the camera returns to its
        // group.
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject glassware = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            if (glassware)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(glassware,
                    glassware.transform.position, glassware.transform.eulerAngles,
                    glassware.transform.parent.gameObject));
            }
        }

        // Kit items are recorded with their parent for the same reason as glassware.
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject equipment = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            if (equipment)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(equipment,
                    equipment.transform.position, equipment.transform.eulerAngles,
                    equipment.transform.parent.gameObject));
            }
        }
    }


    /// <summary>
    /// Turns the GEvaluation flags into one UpdateStatus call per task key. A finished task is
    /// reported as false with 4, and an unfinished one as true with 0.
    /// </summary>
    private void UpdateStatus()
    {
        // Nothing is reported when no GEvaluation instance exists in the scene.
        if (SingleSceneObject<GEvaluation>.G == null)
        {
            return;
        }

        GEvaluation pEvalObject = SingleSceneObject<GEvaluation>.G;

        // The MSDS task counts only when all eight sheets have been opened at least once.
        if (pEvalObject.POTASSIUM_MSDS_VIEW && pEvalObject.MOLYBDATE_MSDS_VIEW && pEvalObject.METAVANADATE_MSDS_VIEW &&
            pEvalObject.NITRICACID_MSDS_VIEW && pEvalObject.HYDROCHORICACID_MSDS_VIEW && pEvalObject.ACETONE_MSDS_VIEW &&
            pEvalObject.NITRICACIDGROUP_ACETONE_MSDS_VIEW && pEvalObject.HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW)
        {
            m_LaboratoryCheckScript.UpdateStatus("SAMPLE.MSDS", false, 4, 0);
        }
        else
        {
            m_LaboratoryCheckScript.UpdateStatus("SAMPLE.MSDS", true, 0, 0);
        }


        // Both cracked pieces must have been discarded. If the player also discarded a sound
        // piece, the result is true with 2 instead of false with 4.
        if (pEvalObject.CRACK_BEAKER_DISCARD && pEvalObject.CRACK_FLASK_DISCARD)
        {
            // Example: discarding both cracked pieces and one sound piece leaves
            // MISSING_DISCARD_COUNT at 1, so this branch reports true with 2.
            if (pEvalObject.MISSING_DISCARD_COUNT > 0)
            {
                m_LaboratoryCheckScript.UpdateStatus("GLASSES.CHECK", true, 2, 0);
            }
            else
            {
                m_LaboratoryCheckScript.UpdateStatus("GLASSES.CHECK", false, 4, 0);
            }
        }
        else
        {
            m_LaboratoryCheckScript.UpdateStatus("GLASSES.CHECK", true, 0, 0);
        }


        // Set only by a correct checklist confirmation.
        if (pEvalObject.SAFETY_TOOL_CONFIRM)
        {
            m_LaboratoryCheckScript.UpdateStatus("SAFETY.CHECK", false, 4, 0);
        }
        else
        {
            m_LaboratoryCheckScript.UpdateStatus("SAFETY.CHECK", true, 0, 0);
        }



        // All three items must end on their own correct slot.
        if (pEvalObject.BEAKER_ARRANGEMENT && pEvalObject.FLASK_ARRANGEMENT && pEvalObject.DISH_ARRANGEMENT)
        {
            m_LaboratoryCheckScript.UpdateStatus("ARRANGEMENT.CHECK", false, 4, 0);
        }
        else
        {
            m_LaboratoryCheckScript.UpdateStatus("ARRANGEMENT.CHECK", true, 0, 0);
        }


        // Set on the first opening of the entrance door, even if it is closed again later.
        if (pEvalObject.DOOR_OPEN)
        {
            m_LaboratoryCheckScript.UpdateStatus("DOOR.CHECK", false, 4, 0);
        }
        else
        {
            m_LaboratoryCheckScript.UpdateStatus("DOOR.CHECK", true, 0, 0);
        }
    }
}
