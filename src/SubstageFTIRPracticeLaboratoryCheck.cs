/*
 * Runs the laboratory-check stage of an FTIR practice as five interactive checks: reading the
 * safety sheets of chemical samples, inspecting glassware and discarding cracked pieces, opening a
 * safety-kit cabinet to study equipment and fill a checklist, moving residue tools to free table
 * slots, and opening the entry door. PrepareSubstage must run first; it records original poses,
 * attaches click and mouse-over components and wires button listeners. Clicks come in through
 * OnClickEvent and OnMovePositionClickEvent, which dispatch by object name. Each check then
 * animates objects with coroutines or spline tweens and writes result flags into the scene-wide
 * GEvaluationFTIR. FinalizeSubstage reports those flags to ProctorLaboratoryCheck, stops
 * animations, removes what was attached and puts objects back. Fields such as m_CurrentObj and
 * m_CurrentSampleObjAngle are shared between sections, and panel checks and focus flags keep
 * interactions from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;
using Pixelplacement;
using UnityEngine;
using UnityEngine.UI;

public partial class SubstageFTIRPracticeLaboratoryCheck : MonoBehaviour
{
    /// <summary>
    /// The first two hold the inspected glass's pose before its close-up. m_CurrentObjPos is the
    /// viewed equipment's world position. m_CurrentSampleObjAngle holds the euler angles restored
    /// on return and is written by both the sample path and the safety-equipment path.
    /// </summary>
    private Vector3 m_CurrentObjOriginPos, m_CurrentObjOriginAngle, m_CurrentObjPos, m_CurrentSampleObjAngle;
    /// <summary>
    /// Local rotation of the safety equipment before it is lifted; RotateObject turns the item back
    /// to this value when its panel closes.
    /// </summary>
    private Quaternion m_CurrentObjRotation;
    /// <summary>
    /// Outcomes passed to CompleteAnimation(AnimationType, GameObject). Door coroutines pass
    /// OPEN_DOOR or CLOSE_DOOR, and TransitionObject passes the two equipment values.
    /// </summary>
    public enum AnimationType
    {
        NONE,
        OPEN_DOOR,
        ENLARGE_SAFETY_EQUIPMENT,
        GETBACK_SAFETY_EQUIPMENT,
        CLOSE_DOOR,
        OPEN_ENTER_DOOR,
        CLOSE_ENTER_DOOR
    }

    /// <summary>
    /// Names the five checks of this stage plus NONE, in line with the five status keys reported by
    /// UpdateStatus.
    /// </summary>
    public enum CheckType
    {
        NONE,
        MSDS,
        GLASSES,
        SAFETY,
        ARRANGEMENT,
        DOOR
    }

    /// <summary>
    /// Scene objects that PrepareSubstage switches on or off so that only the FTIR setup used here
    /// is visible.
    /// </summary>
    public GameObject m_PelraRixToolbarPanel;
    public GameObject m_FTIR;
    public GameObject m_FTIRMonitor;
    public GameObject m_FTIRGroup;
    public GameObject m_Hood1Obj;
    public GameObject m_Hood2Obj;
    /// <summary>
    /// Spline reused for every safety-equipment flight; its StartAnchor and EndAnchor children are
    /// moved before each tween.
    /// </summary>
    public Spline     m_Spline;
    /// <summary>
    /// Carries the ProctorLaboratoryCheck component that receives the status entries in
    /// UpdateStatus.
    /// </summary>
    public GameObject m_ProctorProctorBaseObj;
    /// <summary>
    /// Samples, glassware and equipment are reparented under this camera while shown up close, so
    /// their end positions are given in camera-local space.
    /// </summary>
    public Camera     m_MainCameraObj;

    /// <summary>
    /// Sample objects clicked to show their safety sheets. PrepareMSDS gives each a click manager
    /// and mouse-over control, and FinalizeMSDS removes them.
    /// </summary>
    public GameObject m_PotassiumObj;
    public GameObject m_MolybdateObj;
    public GameObject m_MetaVanadateObj;
    public GameObject m_NitricAcidObj;
    public GameObject m_HydrochoricAcidObj;
    public GameObject m_AcetoneObj;
    public GameObject m_AmmoniumPhosphateMonobasicObj;
    public GameObject m_NitricAcidGroupObj;
    public GameObject m_HydrochoricGroupObj;
    /// <summary>
    /// Sheet panel with image and name. While it is active, OnClickEvent ignores further sample,
    /// equipment and glassware clicks.
    /// </summary>
    public GameObject m_SampleDetailDescriptionObj;
    public Image      m_SampleDetailDescriptionImage;
    public Text       m_SampleNameText;
    /// <summary>
    /// Its Scrollbar is set back to value 1 every time a sheet opens.
    /// </summary>
    public GameObject m_ScrollViewObj;
    public Button     m_ConfirmBtn;
    public Button     m_CancelBtn;

    /// <summary>
    /// Every child of this group is an inspectable glass; PrepareCrackGlass makes each of them
    /// clickable.
    /// </summary>
    public GameObject   m_GlasswareGroupObj;
    public GameObject   m_AbrogationConfirmMsgBoxObj;
    /// <summary>
    /// Glasses that count as cracked. They wear m_CrackGlassMaterial while the stage runs, and
    /// discarding one of them is not counted as a missed discard.
    /// </summary>
    public GameObject[] m_CrackGlasswares;
    public Material     m_NormalGlassMaterial;
    public Material     m_CrackGlassMaterial;
    public Button       m_CrackGlassOKBtn;
    public Button       m_CrackGlassAbrogationBtn;

    /// <summary>
    /// Children are the equipment items and the cabinet door parts. Every child whose name lacks
    /// UpperDoor or BottomDoor is treated as required equipment in the checklist.
    /// </summary>
    public  GameObject   m_SafetyEquipmentGroup;
    public  GameObject   m_EquipmentDescriptionObj;
    public  Text         m_EquipmentDescriptionTitleTxt;
    /// <summary>
    /// Each child is a description page named after its equipment; ShowDescription activates the
    /// page whose name matches.
    /// </summary>
    public  GameObject   m_EquipmentContentObj;
    public  Button       m_EquipmentOKBtn;
    public  Button       m_EquipmentCancelBtn;
    /// <summary>
    /// Its first child carries the VideoPlayControl whose VideoName is set for each equipment item.
    /// </summary>
    public  GameObject   m_VideoPlayerObj;
    public  Button       m_VideoPlayBtn;
    public  Button       m_VideoStopBtn;
    public  GameObject   m_ScrollbarObj;
    public  GameObject   m_CheckEquipmentBtnObj;
    public  Button       m_CheckEquipmentBtn;
    public  GameObject   m_SafetyCheckListObj;
    /// <summary>
    /// Each child is a Toggle named after a piece of equipment. The checklist passes only when the
    /// ticked set equals the required list exactly.
    /// </summary>
    public  GameObject   m_CheckItemsObj;
    public  Button       m_SafetyCheckListOKBtn;
    public  Button       m_SafetyCheckListCancelBtn;
    /// <summary>
    /// The first child of each entry holds a child named "Handle" that opens that cabinet door.
    /// </summary>
    public  GameObject[] m_DoorList;
    public  GameObject   m_UpperDoorObj;
    public  GameObject   m_BottomDoorObj;
    /// <summary>
    /// Residue tools to be moved. Index i pairs with m_TargetPositionObjList[i], so the target
    /// array must be at least as long as this one.
    /// </summary>
    public  GameObject[] m_ExperimentResidueObjList;
    /// <summary>
    /// Table location objects whose names TableTargetLocationControl maps to position indices; the
    /// first three are offered as move destinations.
    /// </summary>
    public  GameObject[] m_TargetPositionObjList;
    /// <summary>
    /// Spline used for residue tool moves; MoveObjectToTarget rewrites its anchors before each
    /// move.
    /// </summary>
    public  Spline       m_DefaultSpline;
    public  GameObject   m_DoorHandleObj;
    /// <summary>
    /// Sample last shown at the camera and its original parent. The reference stays set after the
    /// sample returns, so the code checks its parent against the camera to tell whether it is still
    /// out.
    /// </summary>
    private GameObject   m_SampleObj;
    private GameObject   m_SampleParentObj;
    /// <summary>
    /// Object under inspection, shared by the glassware path and the safety-equipment path.
    /// DescribeSafetyEquipment ignores a click on the object already held here.
    /// </summary>
    private GameObject   m_CurrentObj;
    private GameObject   m_CurrentParentObj;
    /// <summary>
    /// True from the start of a glassware close-up until its return begins, which blocks a second
    /// close-up.
    /// </summary>
    private bool         m_ObjectFocused;
    /// <summary>
    /// Parent of the shown equipment item. It is used to reparent the item on return and to find
    /// its "Position_" return marker.
    /// </summary>
    private GameObject   m_SafetykitParentObj;
    /// <summary>
    /// True while an equipment item is lifted or described; cleared when its return spline ends.
    /// </summary>
    private bool         m_SafetykitFocused;
    /// <summary>
    /// Cabinet door states. The check button and the equipment clicks need both doors open.
    /// </summary>
    private bool         m_UpperDoor;
    private bool         m_BottomDoor;
    /// <summary>
    /// Set while a residue tool flies along its spline; OnMovePositionClickEvent ignores slot
    /// clicks until MoveToCompleted clears it.
    /// </summary>
    private bool         m_ObjectMoving;
    /// <summary>
    /// True during FinalizeSubstage, so door and equipment completions skip re-enabling clicks and
    /// UI.
    /// </summary>
    private bool         m_Finalizing;
    private bool         m_DragStarted;
    /// <summary>
    /// Residue tool picked first. Clicking it again deselects it; clicking a highlighted table slot
    /// moves it there.
    /// </summary>
    private GameObject   m_FirstSelectObject;
    private GameObject   m_LastSelectObject;
    /// <summary>
    /// Table slot picked as the destination; MoveToCompleted reads it to record where the tool
    /// ended up.
    /// </summary>
    private GameObject   m_CurrentTargetObj;

    /// <summary>
    /// Required equipment names. PrepareSafetyKit fills the list and FinalizeSafetyKit clears it,
    /// so each prepare must be paired with a finalize or names repeat.
    /// </summary>
    private List<string> m_CorrectEquipmentList = new List<string>();

    /// <summary>
    /// One entry per residue tool with its origin, reserved position and target object;
    /// FinalizeToolsArrangement restores origins from it.
    /// </summary>
    private List<ExperimentResidueCleanupObjectInfo> m_ERCleanupObjectList =
        new List<ExperimentResidueCleanupObjectInfo>();

    /// <summary>
    /// World poses of samples, glassware and cabinet children captured at preparation and written
    /// back during finalization.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Plain wrappers over the door and movement flags.
    /// </summary>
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

    // Animation Const
    private const float MAX_ENLARGE_ANIMATION_TIME = 0.7f;
    /// <summary>
    /// Durations in seconds: 0.7 for a sample flying to the camera, 1.5 for a door swing, 0.5 for
    /// glassware and equipment moves, and 1.5 for residue tool splines. RESERVATION_POS_INDEX is
    /// the first of the consecutive ObjectLocationControl slots given to the residue tools.
    /// </summary>
    private const float MAX_ROTATION_INTERVAL     = 1.5f;
    private const float MAX_TRANSLATION_TIME      = 0.5f;
    private const int   RESERVATION_POS_INDEX     = 43;

    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Must run before any click handling. It resets guard flags, sets scene visibility, records
    /// origins before anything moves, and then prepares each check in turn.
    /// </summary>
    public void PrepareSubstage()
    {
        m_Finalizing        = false;
        m_DragStarted       = false;
        m_SafetykitFocused  = false;

        // Each SetActive call is skipped when the object is already in the wanted state.
        if (m_PelraRixToolbarPanel.activeSelf)
        {
            m_PelraRixToolbarPanel.SetActive(false);
        }

        if (!m_FTIR.activeSelf)
        {
            m_FTIR.SetActive(true);
        }

        if (!m_FTIRMonitor.activeSelf)
        {
            m_FTIRMonitor.SetActive(true);
        }

        if (m_FTIRGroup.activeSelf)
        {
            m_FTIRGroup.SetActive(false);
        }

        if (m_Hood1Obj.activeSelf)
        {
            m_Hood1Obj.SetActive(false);
        }

        if (m_Hood2Obj.activeSelf)
        {
            m_Hood2Obj.SetActive(false);
        }
        
        // Runs before the section preparers so the captured poses are the untouched ones;
        // FinalizeSubstage writes them back.
        AddOriginTransformList();

        // MSDS
        PrepareMSDS();

        // Check Crack Glassware
        PrepareCrackGlass();

        PrepareSafetyKit();

        PrepareToolsArrangement();

        // Makes the entry door handle clickable.
        PrepareDoorOpen();
    }

    /// <summary>
    /// Ends the stage. Reporting comes first so the flags are read before teardown. Then animations
    /// stop, each section is undone, and the original poses are restored.
    /// </summary>
    public void FinalizeSubstage()
    {
        // Set before anything else so any completion handler that still runs knows the stage is
        // closing.
        m_Finalizing        = true;
        m_DragStarted       = false;
        m_SafetykitFocused  = false;
        
        // update status
        UpdateStatus();

        // Ends running coroutines and tweens so no animation keeps moving objects after they are
        // restored. Door-closing coroutines that FinalizeSafetyKit starts afterwards still run.
        StopAllCoroutines();
        Tween.FinishAll();

        FinalizeMSDS();

        FinalizeCrackGlass();

        FinalizeSafetyKit();

        FinalizeToolsArrangement();

        FinalizeDoorOpen();

        // Strips tool click, mouse-over, collider and drag components from residue tools, and move
        // controls and colliders from the table slots.
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            EnableObjectsClickController(m_ExperimentResidueObjList[i], false);
        }

        for (int i = 0; i < m_TargetPositionObjList.Length; i++)
        {
            EnableMovePositionClickController(m_TargetPositionObjList[i], false);
        }
        
        // Runs after the section finalizers, so objects they reparented or reactivated end up at
        // their recorded world position and angles.
        foreach (ObjectOriginTransform origin in m_OriginTransformList)
        {
            origin.Object.transform.position = origin.Position;
            origin.Object.transform.eulerAngles = origin.EulerAngle;
        }

        // Lets ObjectLocationControl rebuild its slot assignment now that the residue tools are
        // back.
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
        // Cleared so the next PrepareSubstage records fresh poses without appending to these.
        m_OriginTransformList.Clear();

        // Releases any camera lock left by a close-up.
        SingleSceneObject<GCameraDirector>.G.UnLock();
    }

    /// <summary>
    /// obj must carry a Highlighter. Enabling gives a constant yellow outline with tweening off;
    /// disabling turns the component off and sets tween back on.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter target = obj.GetComponent<Highlighter>();
        target.enabled     = enable;
        target.tween       = !enable;
        target.constant    = enable;
        target.constantColor = Color.yellow;
    }

    /// <summary>
    /// Single entry point for object clicks. It dispatches on the object's name, so a renamed scene
    /// object stops responding.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // A second click on the selected residue tool cancels the selection and hides every slot
        // highlight.
        if (m_FirstSelectObject != null && m_FirstSelectObject == obj)
        {
            HighlightObj(m_FirstSelectObject, false);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_FirstSelectObject = null;
            return;
        }
        
        // Names outside the listed cases fall through to the glassware branch.
        switch (obj.name)
        {
            // MSDS
            case "Potassium":
            case "Molybdate":
            case "MetaVanadate":
            case "NitricAcid":
            case "HydrochoricAcid":
            case "Acetone":
            case "MonoAmmonium Phosphate":
            case "Nitric_Acid_Group":
            case "Hydrochoric_Group":

                // A new sample opens only when no other panel or message box is showing and no
                // sample is held in front of the camera, so at most one object is in focus at a
                // time.
                if ((m_SampleObj == null || m_SampleObj.transform.parent != m_MainCameraObj.transform) &&
                    !m_SampleDetailDescriptionObj.activeSelf &&
                    !m_AbrogationConfirmMsgBoxObj.activeSelf &&
                    !m_EquipmentDescriptionObj.activeSelf)
                {
                    DescribeSelectedSample(obj);
                }

                break;

            // Doors
            case "Handle":
                // A handle click opens its door. RotateDoor turns the handle's parent.
                RotateDoor(obj, true);
                break;

            // An opened door carries a click manager, so clicking it closes it; its first child is
            // passed so that RotateDoor turns the door object itself.
            case "Upper_SafeKit_Door":
            case "Bottom_SafeKit_Door":
                RotateDoor(obj.transform.GetChild(0).gameObject, false);
                break;

            // Safety Equipments
            case "Breather":
            case "FireBlenket":
            case "FirstAidKit":
            case "GasMask":
            case "Suit":
            case "Goggle":
            case "Mask":
            case "Globes":
                // Equipment opens only when no sheet, glass prompt or equipment panel is showing.
                if (!m_SampleDetailDescriptionObj.activeSelf &&
                    !m_AbrogationConfirmMsgBoxObj.activeSelf &&
                    !m_EquipmentDescriptionObj.activeSelf)
                {
                    DescribeSafetyEquipment(obj);
                }
                break;

            // Enter Door
            case "Door_Handle":
                // Each click toggles the entry door.
                RotateEnterDoor(obj);
                break;

            // Experiment Residue Cleanup
            case "D.T1.1":
            case "B.T1.1000_1":
            case "F.T1.100_1":

                // Selects the tool, then offers each of the first three table slots that
                // ObjectLocationControl reports as empty (name string.Empty) by highlighting it
                // and attaching a move-position click control.
                m_FirstSelectObject = obj;

                // TableTargetLocationControl turns the slot's name into an index, and that index
                // serves both the emptiness check and the m_LocationList lookup.
                if (SingleSceneObject<ObjectLocationControl>.G
                    .GetPositionName(
                        SingleSceneObject<TableTargetLocationControl>.G
                           .GetTargetListPositionIndex(m_TargetPositionObjList[0].name)
                    ) == string.Empty)
                {
                    SingleSceneObject<TableTargetLocationControl>.G
                        .m_LocationList[
                            SingleSceneObject<TableTargetLocationControl>.G
                               .GetTargetListPositionIndex(m_TargetPositionObjList[0].name)
                        ]
                        .GetComponent<Highlighter>().enabled = true;
                    EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G
                        .m_LocationList[
                            SingleSceneObject<TableTargetLocationControl>.G
                               .GetTargetListPositionIndex(m_TargetPositionObjList[0].name)
                        ], true);
                }

                if (SingleSceneObject<ObjectLocationControl>.G
                    .GetPositionName(
                        SingleSceneObject<TableTargetLocationControl>.G
                           .GetTargetListPositionIndex(m_TargetPositionObjList[1].name)
                    ) == string.Empty)
                {
                    SingleSceneObject<TableTargetLocationControl>.G
                        .m_LocationList[
                            SingleSceneObject<TableTargetLocationControl>.G
                               .GetTargetListPositionIndex(m_TargetPositionObjList[1].name)
                        ]
                        .GetComponent<Highlighter>().enabled = true;
                    EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G
                        .m_LocationList[
                            SingleSceneObject<TableTargetLocationControl>.G
                               .GetTargetListPositionIndex(m_TargetPositionObjList[1].name)
                        ], true);
                }

                if (SingleSceneObject<ObjectLocationControl>.G
                    .GetPositionName(
                        SingleSceneObject<TableTargetLocationControl>.G
                           .GetTargetListPositionIndex(m_TargetPositionObjList[2].name)
                    ) == string.Empty)
                {
                    SingleSceneObject<TableTargetLocationControl>.G
                        .m_LocationList[
                            SingleSceneObject<TableTargetLocationControl>.G
                               .GetTargetListPositionIndex(m_TargetPositionObjList[2].name)
                        ]
                        .GetComponent<Highlighter>().enabled = true;
                    EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G
                        .m_LocationList[
                            SingleSceneObject<TableTargetLocationControl>.G
                               .GetTargetListPositionIndex(m_TargetPositionObjList[2].name)
                        ], true);
                }

                // Outlines the selected tool in constant yellow.
                HighlightObj(obj, true);

                break;

            default:
                // Observation of glassware
                if (!m_SampleDetailDescriptionObj.activeSelf &&
                    !m_AbrogationConfirmMsgBoxObj.activeSelf &&
                    !m_EquipmentDescriptionObj.activeSelf)
                {
                    // Glassware close-ups use the same panel checks as equipment.
                    EnlargeSelectedGlassware(obj);
                }

                break;
        }
    }

    /// <summary>
    /// Called when a highlighted slot is clicked. It acts only for a selected residue tool and only
    /// while no move is running.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject == null || ObjectMoving)
        {
            return;
        }

        // Only the three residue tool names start a move; any other selection is ignored.
        switch (m_FirstSelectObject.name)
        {
            case "D.T1.1":
            case "B.T1.1000_1":
            case "F.T1.100_1":
                // Clears highlights, stores the target and marks a move in progress before the
                // spline starts, so further slot clicks are ignored until MoveToCompleted.
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;
                ObjectMoving       = true;
                MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                break;
        }
    }

    #region MSDS

    /// <summary>
    /// Lifts a sample to the camera. It stores the parent and angles, then reparents the sample
    /// under the camera; world position is kept, so riseObjPos is its camera-local start. It picks
    /// a camera-local end, removes mouse-over from the samples, locks the camera and starts
    /// TransitionSampleObj, which opens the sheet when it ends.
    /// </summary>
    public void DescribeSelectedSample(GameObject obj)
    {
        m_SampleObj  = obj;
        m_SampleParentObj = m_SampleObj.transform.parent.gameObject;
        m_CurrentSampleObjAngle  = m_SampleObj.transform.eulerAngles;
        m_SampleObj.transform.parent = m_MainCameraObj.transform;
        Vector3 riseObjPos = m_SampleObj.transform.localPosition;
   
        // Default end point; the switch only changes it for Acetone and the two group objects.
        Vector3 endObjPos = new Vector3(-3f, -1f, 4f);

        switch (m_SampleObj.name)
        {
            case "Potassium":
            case "Molybdate":
            case "MetaVanadate":
            case "NitricAcid":
            case "HydrochoricAcid":
            case "MonoAmmonium Phosphate":
                endObjPos = new Vector3(-3f, -1f, 4f);
                break;
            case "Acetone":
                endObjPos = new Vector3(-4f, -1.4f, 5f);
                break;
            case "Nitric_Acid_Group":
            case "Hydrochoric_Group":
                endObjPos = new Vector3(-4.93f, -1.79f, 6.61f);
                break;
        }

        // Removing mouse-over turns off the highlights on the listed samples while one is shown.
        DestroyObjectMouseOverControl(m_PotassiumObj);
        DestroyObjectMouseOverControl(m_MolybdateObj);
        DestroyObjectMouseOverControl(m_MetaVanadateObj);
        DestroyObjectMouseOverControl(m_NitricAcidObj);
        DestroyObjectMouseOverControl(m_HydrochoricAcidObj);
        DestroyObjectMouseOverControl(m_AcetoneObj);
        DestroyObjectMouseOverControl(m_NitricAcidGroupObj);
        DestroyObjectMouseOverControl(m_HydrochoricGroupObj);

        // Scales x by the aspect ratio over 16:9 so the sample stays in view on other screens. At
        // 16:9 x stays -3; at 4:3 (ratio 1.333) it becomes -3 × 0.75 = -2.25.
        var ratio = (float) Screen.width / (float) Screen.height;
        endObjPos.x *= ratio * 9f / 16f;

        // The camera stays locked until the return flight ends in TransitionSampleObj.
        SingleSceneObject<GCameraDirector>.G.Lock();
        StartCoroutine(TransitionSampleObj(m_SampleObj, riseObjPos, endObjPos, true));
    }

    /// <summary>
    /// Confirm and cancel both land here. The sheet counts as viewed either way, then the panel
    /// hides and the sample flies back.
    /// </summary>
    public void OnClickCloseButton()
    {
        UpdateEvaluation();

        m_SampleDetailDescriptionObj.SetActive(false);
        GetbackSelectedSample();
    }

    /// <summary>
    /// Loads the sheet sprite from Resources by the sample's name and sets the displayed name to
    /// match. Resources.Load yields null when the path holds no sprite.
    /// </summary>
    private void ShowSampleDetailedDescription()
    {
        m_SampleDetailDescriptionObj.SetActive(true);

        // Value 1 resets the scroll position for each new sheet.
        m_ScrollViewObj.GetComponent<Scrollbar>().value = 1;

        switch (m_SampleObj.name)
        {
            case "Potassium":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Potassium");
                m_SampleNameText.text                 = "인산칼륨";
                break;
            case "Molybdate":
                m_SampleDetailDescriptionImage.sprite =
                    Resources.Load<Sprite>("UIDetailSprites/Ammonium_molybdate_1");
                m_SampleNameText.text = "몰리브덴산 암모늄";
                break;
            case "MetaVanadate":
                m_SampleDetailDescriptionImage.sprite =
                    Resources.Load<Sprite>("UIDetailSprites/Ammonium_metavanadate_1");
                m_SampleNameText.text = "메타바나산 암모늄";
                break;
            case "NitricAcid":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                m_SampleNameText.text                 = "질 산";
                break;
            case "HydrochoricAcid":
                m_SampleDetailDescriptionImage.sprite =
                    Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                m_SampleNameText.text = "염 산";
                break;
            case "Acetone":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Acetone_1");
                m_SampleNameText.text                 = "아세톤";
                break;
            case "MonoAmmonium Phosphate":
                m_SampleDetailDescriptionImage.sprite =
                    Resources.Load<Sprite>("UIDetailSprites/AmmoniumPhosphateMonobasic");
                m_SampleNameText.text = "인산암모늄";
                break;
            case "Nitric_Acid_Group":
                m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
                m_SampleNameText.text                 = "질 산";
                break;
            case "Hydrochoric_Group":
                m_SampleDetailDescriptionImage.sprite =
                    Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
                m_SampleNameText.text = "염 산";
                break;
        }
    }

    /// <summary>
    /// Adds an ObjectMouseOverManager only if one is missing. The GetOrAddComponent call then finds
    /// that component, so no duplicate is made.
    /// </summary>
    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var target = obj.GetComponent<ObjectMouseOverManager>();
        if (target == null)
        {
            target = obj.AddComponent<ObjectMouseOverManager>();
        }

        obj.transform.GetOrAddComponent<ObjectMouseOverManager>();
    }

    /// <summary>
    /// DestroyImmediate removes the component at once, so a lookup later in the same frame finds
    /// none. The Highlighter is also disabled so no outline stays on.
    /// </summary>
    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var target = obj.GetComponent<ObjectMouseOverManager>();
        if (target)
        {
            DestroyImmediate(target);
        }

        var highlighter = obj.GetComponent<Highlighter>();
        if (highlighter)
        {
            highlighter.enabled = false;
        }
    }

    /// <summary>
    /// Adds a click manager only when missing, then mouse-over control.
    /// </summary>
    private void AddObjectClickManager(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var target = obj.GetComponent<ObjectClickManager>();
        if (target == null)
        {
            obj.AddComponent<ObjectClickManager>();
        }

        AddObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, while the mouse-over removal that follows is
    /// immediate.
    /// </summary>
    private void DestroyObjectClickManager(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var target = obj.GetComponent<ObjectClickManager>();
        if (target != null)
        {
            Destroy(target);
        }

        DestroyObjectMouseOverControl(obj);
    }

    /// <summary>
    /// Reverses DescribeSelectedSample. It reparents the sample (world position kept), looks up its
    /// slot in ObjectLocationControl by name, re-enables mouse-over and flies the sample from where
    /// it is to that slot's world position. The camera unlocks when the flight ends.
    /// </summary>
    private void GetbackSelectedSample()
    {
        m_SampleObj.transform.parent = m_SampleParentObj.transform;
        Vector3 riseObjPos = m_SampleObj.transform.position;
        int     index      = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SampleObj.name);

        AddObjectMouseOverControl(m_PotassiumObj);
        AddObjectMouseOverControl(m_MolybdateObj);
        AddObjectMouseOverControl(m_MetaVanadateObj);
        AddObjectMouseOverControl(m_NitricAcidObj);
        AddObjectMouseOverControl(m_HydrochoricAcidObj);
        AddObjectMouseOverControl(m_AcetoneObj);
        AddObjectMouseOverControl(m_NitricAcidGroupObj);
        AddObjectMouseOverControl(m_HydrochoricGroupObj);

        // Undoes the 45-degree tilt and any camera-relative angle before the flight starts.
        m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;
        StartCoroutine(TransitionSampleObj(m_SampleObj, riseObjPos,
            SingleSceneObject<ObjectLocationControl>.G.posList[index], false));
    }

    /// <summary>
    /// Records which sheet was read. Each case sets one of the eight flags that UpdateStatus
    /// requires for the MSDS entry.
    /// </summary>
    private void UpdateEvaluation()
    {
        Debug.Log(" ### UpdateEvaluation m_SampleObj.name = " + m_SampleObj.name);
        switch (m_SampleObj.name)
        {
            case "Potassium":
                SingleSceneObject<GEvaluationFTIR>.G.POTASSIUM_MSDS_VIEW = true;
                break;
            case "Molybdate":
                SingleSceneObject<GEvaluationFTIR>.G.MOLYBDATE_MSDS_VIEW = true;
                break;
            case "MetaVanadate":
                SingleSceneObject<GEvaluationFTIR>.G.METAVANADATE_MSDS_VIEW = true;
                break;
            case "NitricAcid":
                SingleSceneObject<GEvaluationFTIR>.G.NITRICACID_MSDS_VIEW = true;
                break;
            case "HydrochoricAcid":
                SingleSceneObject<GEvaluationFTIR>.G.HYDROCHORICACID_MSDS_VIEW = true;
                break;
            case "Acetone":
                SingleSceneObject<GEvaluationFTIR>.G.ACETONE_MSDS_VIEW = true;
                break;
            case "Nitric_Acid_Group":
                SingleSceneObject<GEvaluationFTIR>.G.NITRICACIDGROUP_ACETONE_MSDS_VIEW = true;
                break;
            case "Hydrochoric_Group":
                SingleSceneObject<GEvaluationFTIR>.G.HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW = true;
                break;
        }
    }

    /// <summary>
    /// Moves obj over MAX_ENLARGE_ANIMATION_TIME, in camera-local space when enlarging (endPos is
    /// camera-local) and in world space on return. Vector3.Lerp is linear, so lerping the offsets
    /// from center and adding center back gives the same point as lerping startPos to endPos. For
    /// start (0,0,0) and end (2,0,0), center is (0,-1,-1), and t = 0.5 gives (1,1,1) + center =
    /// (1,0,0).
    /// </summary>
    private IEnumerator TransitionSampleObj(GameObject obj, Vector3 startPos, Vector3 endPos, bool enlarging)
    {
        float elapsedTime = 0;

        if (enlarging)
        {
            // Tilts the sample 45 degrees about its z axis for the close-up; GetbackSelectedSample
            // restores the angles.
            obj.transform.Rotate(0, 0, -45);
        }

        // On the last frame elapsed/0.7 exceeds 1 and Vector3.Lerp clamps it, so the object ends
        // exactly on endPos.
        while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
        {
            Vector3 center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1f, 1f, 1f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter  = endPos - center;

            elapsedTime += Time.deltaTime;
            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter,
                    elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                // World space is used here because the sample is already reparented and endPos
                // comes from the world position list.
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter,
                    elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
                obj.transform.position += center;
            }

            yield return null;
        }

        // An enlarging flight ends by opening the sheet. A return flight ends by releasing the
        // camera.
        if (enlarging)
        {
            ShowSampleDetailedDescription();
        }
        else
        {
            SingleSceneObject<GCameraDirector>.G.UnLock();
        }
    }

    #endregion

    #region Crack Glass

    /// <summary>
    /// Swaps the material on every listed cracked glass: crack material on prepare, normal material
    /// on finalize. Each entry needs a MeshRenderer.
    /// </summary>
    private void EnableCrackGlassware(bool enable)
    {
        foreach (var crackGlass in m_CrackGlasswares)
        {
            MeshRenderer meshRenderer = crackGlass.GetComponent<MeshRenderer>();
            meshRenderer.material = enable ? m_CrackGlassMaterial : m_NormalGlassMaterial;
        }
    }

    /// <summary>
    /// Gives every glass a click manager and mouse-over, so any glass can be inspected, not only
    /// cracked ones.
    /// </summary>
    private void AddCrackCheckGlassAllObjectClickManager()
    {
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject targetObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            ObjectClickManager clickEvent = targetObj.GetComponent<ObjectClickManager>();
            if (clickEvent == null)
            {
                clickEvent = targetObj.AddComponent<ObjectClickManager>();
            }
            AddObjectMouseOverControl(targetObj);
        }
    }

    /// <summary>
    /// Reverse of the method above for all glasses.
    /// </summary>
    private void DestroyCrackCheckGlassAllObjectClickManager()
    {
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject targetObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            ObjectClickManager clickEvent = targetObj.GetComponent<ObjectClickManager>();
            if (clickEvent != null)
            {
                Destroy(clickEvent);
            }

            DestroyObjectMouseOverControl(targetObj);
        }
    }

    /// <summary>
    /// Brings a glass to the camera for a keep-or-discard decision; the call is ignored while
    /// another glass is focused. It saves pose and parent, reparents the glass to the camera and
    /// moves it to a fixed camera-local point in 0.5 s. CompleteTransitionAction(true) then locks
    /// the camera angles and shows the decision box.
    /// </summary>
    public void EnlargeSelectedGlassware(GameObject obj)
    {
        if (m_ObjectFocused)
        {
            return;
        }

        // Mouse-over is removed from every glass so no other glass highlights during the close-up.
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject targetObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            DestroyObjectMouseOverControl(targetObj);
        }

        m_CurrentObj               = obj;
        m_CurrentObjOriginPos      = obj.transform.position;
        m_CurrentObjOriginAngle    = obj.transform.eulerAngles;
        m_CurrentParentObj         = m_CurrentObj.transform.parent.gameObject;
        // Setting parent keeps the world pose, so the localPosition read afterwards is the
        // camera-local start.
        m_CurrentObj.transform.parent = m_MainCameraObj.transform;

        Vector3 endObjPos = new Vector3(-1.25f, -1.6f, 3.94f);
        StartCoroutine(TransitionGlassware(obj, obj.transform.localPosition,
            endObjPos, true, false, CompleteTransitionAction));
        // Set right after the transition starts, so clicks during the flight are already blocked.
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
    /// Decides the inspection outcome and returns the glass. Discarding a cracked glass sets a flag
    /// only for the two names checked. Discarding an intact glass raises MISSING_DISCARD_COUNT.
    /// Keeping any glass changes no flag.
    /// </summary>
    private void DecideCrackedGlassware(bool abrogated)
    {
        var hasCracked = false;

        m_AbrogationConfirmMsgBoxObj.SetActive(false);

        // Only the glasses in m_CrackGlasswares count as cracked. The discard flags are set only
        // when the glass is discarded and the matched name contains one of these two names, and
        // the first match ends the loop.
        foreach (var crackGlass in m_CrackGlasswares)
        {
            if (m_CurrentObj == crackGlass)
            {
                hasCracked = true;
                if (abrogated && crackGlass.name.Contains("F.T1.1000_4"))
                {
                    SingleSceneObject<GEvaluationFTIR>.G.CRACK_FLASK_DISCARD = true;
                }

                if (abrogated && crackGlass.name.Contains("B.T1.500_2"))
                {
                    SingleSceneObject<GEvaluationFTIR>.G.CRACK_BEAKER_DISCARD = true;
                }

                break;
            }
        }

        // Every branch returns the glass; the abrogated argument decides whether it fades out and
        // is deactivated.
        if (hasCracked)
        {
            GetbackSelectedGlassware(abrogated);
        }
        else
        {
            // Example: discarding two intact glasses leaves MISSING_DISCARD_COUNT at 2, which
            // UpdateStatus subtracts from 4.
            if (abrogated)
            {
                SingleSceneObject<GEvaluationFTIR>.G.MISSING_DISCARD_COUNT++;
                GetbackSelectedGlassware(abrogated);
            }
            else
            {
                GetbackSelectedGlassware(false);
            }
        }
    }

    /// <summary>
    /// Reparents the glass (world pose kept), restores its angles, re-enables mouse-over on all
    /// glasses and flies it back to its recorded world position in 0.5 s. m_ObjectFocused is
    /// cleared when the return starts, not when it ends.
    /// </summary>
    private void GetbackSelectedGlassware(bool abrogated)
    {
        m_CurrentObj.transform.parent = m_CurrentParentObj.transform;
        m_CurrentObj.transform.eulerAngles = m_CurrentObjOriginAngle;
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject targetObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            AddObjectMouseOverControl(targetObj);
        }

        // The start is the world position held at the camera, and the end is the pose saved in
        // EnlargeSelectedGlassware.
        StartCoroutine(TransitionGlassware(m_CurrentObj, m_CurrentObj.transform.position,
            m_CurrentObjOriginPos, false, abrogated, CompleteTransitionAction));
        m_ObjectFocused = false;
    }

    private void ShowAbrogationConfirmMessageBox()
    {
        m_AbrogationConfirmMsgBoxObj.SetActive(true);
    }

    /// <summary>
    /// Completion for glass transitions. On enlarging it locks the camera's X and Y angles, shows
    /// the decision box and attaches ObjectController to m_CurrentObj. On returning it unlocks the
    /// angles and removes that ObjectController immediately.
    /// </summary>
    private void CompleteTransitionAction(bool enlarging)
    {
        if (enlarging)
        {
            SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
            SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;
            ShowAbrogationConfirmMessageBox();

            // attaching manually
            ObjectController script = m_CurrentObj.AddComponent<ObjectController>();
        }
        else
        {
            SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
            SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;
            // Only the returning branch removes ObjectController, so a glass keeps it for the
            // whole close-up.
            ObjectController script = m_CurrentObj.GetComponent<ObjectController>();
            if (script != null)
            {
                DestroyImmediate(script);
            }
        }
    }

    /// <summary>
    /// Same straight-line move as TransitionSampleObj, but over MAX_TRANSLATION_TIME. A discarded
    /// glass is handed to the ModelFader on this component's own GameObject; if none is found, the
    /// glass is deactivated without fading.
    /// </summary>
    private IEnumerator TransitionGlassware(GameObject obj, Vector3 startPos, Vector3 endPos,
        bool enlarging, bool abrogated, System.Action<bool> callback)
    {
        float elapsedTime = 0;

        // The fader sits on this GameObject, not on the glass, and is pointed at the glass through
        // SetGameObject.
        ModelFader modelFaderScript = gameObject.GetComponent<ModelFader>();
        if (abrogated && modelFaderScript)
        {
            modelFaderScript.SetGameObject(obj);
        }

        while (elapsedTime <= MAX_TRANSLATION_TIME)
        {
            Vector3 center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1f, 1f, 1f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter  = endPos - center;

            elapsedTime += Time.deltaTime;
            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter,
                    elapsedTime / MAX_TRANSLATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter,
                    elapsedTime / MAX_TRANSLATION_TIME);
                obj.transform.position += center;

                // The alpha is the x of a lerp from one to zero, which equals 1 - t. At t = 0.25
                // the glass is at 0.75, and on the last frame it reaches 0.
                if (abrogated && modelFaderScript)
                {
                    modelFaderScript.SetTransparentAlpha(
                        Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / MAX_TRANSLATION_TIME).x);
                }
            }

            yield return null;
        }

        // A discarded glass is deactivated after its trip, so it can no longer be clicked.
        // FinalizeCrackGlass reactivates it and FinalizeSubstage restores its position.
        if (abrogated)
        {
            obj.SetActive(false);
        }
        
        // Runs after any deactivation, so a discarded glass loses its ObjectController while
        // inactive.
        CompleteTransitionAction(enlarging);
    }

    /// <summary>
    /// Resets focus, marks the cracked glasses, makes every glass clickable and wires the decision
    /// buttons; FinalizeCrackGlass removes these listeners.
    /// </summary>
    private void PrepareCrackGlass()
    {
        m_ObjectFocused = false;
        EnableCrackGlassware(true);
        AddCrackCheckGlassAllObjectClickManager();

        m_CrackGlassOKBtn.onClick.AddListener(OnClickOKButton);
        m_CrackGlassAbrogationBtn.onClick.AddListener(OnClickAbrogationButton);
    }

    /// <summary>
    /// Undoes the glass check even mid-animation. A focused glass is reparented back and its angles
    /// restored. A glass sitting under its original parent has its camera lock and ObjectController
    /// cleared. Every glass is then reactivated, discarded ones included, and material, message box
    /// and listeners are reset.
    /// </summary>
    private void FinalizeCrackGlass()
    {
        // Covers a glass that was still at the camera when the stage ended.
        if (m_ObjectFocused && m_CurrentObj != null && m_CurrentParentObj != null)
        {
            m_CurrentObj.transform.parent = m_CurrentParentObj.transform;
            m_CurrentObj.transform.eulerAngles = m_CurrentObjOriginAngle;
        }

        // Also covers a glass whose return flight was cut short by StopAllCoroutines, since its
        // parent was already restored when the return began.
        if (m_CurrentObj != null && m_CurrentParentObj != null &&
            m_CurrentObj.transform.parent == m_CurrentParentObj.transform)
        {
            CompleteTransitionAction(false);
            m_CurrentObj = null;
        }

        m_ObjectFocused = false;
        // Positions are not touched here; the origin list in FinalizeSubstage moves the glasses
        // back.
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            m_GlasswareGroupObj.transform.GetChild(i).gameObject.SetActive(true);
        }
        // Click managers go after reactivation, so even a discarded glass loses them.
        DestroyCrackCheckGlassAllObjectClickManager();
        EnableCrackGlassware(false);
        m_AbrogationConfirmMsgBoxObj.SetActive(false);

        m_CrackGlassOKBtn.onClick.RemoveAllListeners();
        m_CrackGlassAbrogationBtn.onClick.RemoveAllListeners();
    }

    #endregion

    #region ETC

    /// <summary>
    /// Makes all nine sample objects clickable with mouse-over and routes both sheet buttons to
    /// OnClickCloseButton.
    /// </summary>
    private void PrepareMSDS()
    {
        AddObjectClickManager(m_PotassiumObj);
        AddObjectClickManager(m_MolybdateObj);
        AddObjectClickManager(m_MetaVanadateObj);
        AddObjectClickManager(m_NitricAcidObj);
        AddObjectClickManager(m_HydrochoricAcidObj);
        AddObjectClickManager(m_AcetoneObj);
        AddObjectClickManager(m_AmmoniumPhosphateMonobasicObj);
        AddObjectClickManager(m_NitricAcidGroupObj);
        AddObjectClickManager(m_HydrochoricGroupObj);

        m_ConfirmBtn.onClick.AddListener(OnClickCloseButton);
        m_CancelBtn.onClick.AddListener(OnClickCloseButton);
    }

    /// <summary>
    /// Removes the sample click and mouse-over components first, so no new sheet can open during
    /// teardown.
    /// </summary>
    private void FinalizeMSDS()
    {
        DestroyObjectClickManager(m_PotassiumObj);
        DestroyObjectClickManager(m_MolybdateObj);
        DestroyObjectClickManager(m_MetaVanadateObj);
        DestroyObjectClickManager(m_NitricAcidObj);
        DestroyObjectClickManager(m_HydrochoricAcidObj);
        DestroyObjectClickManager(m_AcetoneObj);
        DestroyObjectClickManager(m_AmmoniumPhosphateMonobasicObj);
        DestroyObjectClickManager(m_NitricAcidGroupObj);
        DestroyObjectClickManager(m_HydrochoricGroupObj);

        // If the subject ends while a sheet is open or the sample is still flying in, the sample is
        // snapped straight back to its slot with no animation, because StopAllCoroutines has
        // already run in FinalizeSubstage.
        if (m_SampleDetailDescriptionObj.activeSelf ||
            (m_SampleObj != null && m_SampleObj.transform.parent == m_MainCameraObj.transform))
        {
            m_SampleObj.transform.parent = m_SampleParentObj.transform;
            var index = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_SampleObj.name);
            m_SampleObj.transform.position   = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;
            m_SampleDetailDescriptionObj.SetActive(false);
        }

        // Pairs with the AddListener calls in PrepareMSDS.
        m_ConfirmBtn.onClick.RemoveAllListeners();
        m_CancelBtn.onClick.RemoveAllListeners();
    }

    #endregion

    #region SafetyKit

    /// <summary>
    /// Picks a fixed target euler angle, (-90, 90, 360) to open or (-90, -180, -270) to close, and
    /// starts the coroutine that turns obj's parent toward it. CompleteAnimation here resolves to
    /// the (AnimationType, GameObject) overload because of the parameter's delegate type.
    /// </summary>
    private void RotateDoor(GameObject obj, bool opening)
    {
        var      parentObj     = obj.transform.parent.gameObject;
        Vector3 destAngle      = Vector3.zero;
        if (opening)
        {
            destAngle      = new Vector3(-90, 90, 360);
        }
        else
        {
            destAngle      = new Vector3(-90, -180, -270);
        }

        StartCoroutine(RotateDoor(obj, destAngle, opening, CompleteAnimation));
    }

    /// <summary>
    /// Lifts an equipment item to the camera. It hides the check button, saves pose and parent,
    /// picks a video name and end rotation, removes mouse-over from the eight items, aims the
    /// spline from the item to the camera's "SafekitObjectPosition", locks the camera, and starts
    /// the spline and the rotation together.
    /// </summary>
    private void DescribeSafetyEquipment(GameObject obj)
    {
        // A repeat click on the item already out does nothing.
        if (m_CurrentObj == obj)
        {
            return;
        }

        // Another item is being lifted, described or returned.
        if (m_SafetykitFocused)
        {
            return;
        }
        
        // The check button is hidden while an item is out; CompleteCloseAnimation brings it back.
        m_CheckEquipmentBtnObj.SetActive(false);

        Vector3 startPos       = obj.transform.localPosition;
        Vector3 endPos         = Vector3.zero;
        Quaternion startRotation = obj.transform.localRotation;
        // Defaults to the current rotation, so items without a case keep their orientation. The
        // switch tilts four items, for example GasMask to 70 degrees about x.
        Quaternion endRotation   = obj.transform.localRotation;
        m_CurrentObj              = obj;
        m_CurrentObjPos           = obj.transform.position;
        m_CurrentObjRotation      = obj.transform.localRotation;
        m_CurrentSampleObjAngle   = m_CurrentObj.transform.eulerAngles;
        // The parent is recorded before CompleteAnimation reparents the item under the camera.
        m_SafetykitParentObj           = m_CurrentObj.transform.parent.gameObject;

        // VideoName is set here so the player matches the item; the video plays only when the play
        // button is pressed.
        VideoPlayControl videoPlayControl =
            m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();

        switch (obj.name)
        {
            case "Breather":
                videoPlayControl.VideoName = "간이 산소호흡기";
                break;
            case "FireBlenket":
                endRotation = Quaternion.Euler(90, 0, 0);
                videoPlayControl.VideoName = "소방담요";
                break;
            case "FirstAidKit":
                videoPlayControl.VideoName = "구급상자";
                break;
            case "GasMask":
                endRotation = Quaternion.Euler(70, 0, 0);
                videoPlayControl.VideoName = "방독면";
                break;
            case "Suit":
                endRotation = Quaternion.Euler(90, 0, 0);
                videoPlayControl.VideoName = "실험복";
                break;
            case "Goggle":
                videoPlayControl.VideoName = "보안경";
                break;
            case "Mask":
                videoPlayControl.VideoName = "마스크";
                break;
            case "Globes":
                endRotation = Quaternion.Euler(30, 0, 0);
                videoPlayControl.VideoName = "보호장갑";
                break;
            default:
                break;
        }

        // Only children with these eight names lose mouse-over; door parts keep theirs.
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            switch (child.name)
            {
                case "Breather":
                case "FireBlenket":
                case "FirstAidKit":
                case "GasMask":
                case "Suit":
                case "Goggle":
                case "Mask":
                case "Globes":
                    DestroyObjectMouseOverControl(child);
                    break;
            }
        }

        // Set before the tween so further equipment clicks are rejected during the flight.
        m_SafetykitFocused = true;

        // The start anchor is moved to the item and the end anchor to the camera child named
        // SafekitObjectPosition.
        var anchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in anchorList)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                GameObject safekitObjectPosiotion = m_MainCameraObj.transform.Find("SafekitObjectPosition").gameObject;
                if (safekitObjectPosiotion)
                {
                    anchor.gameObject.transform.position = safekitObjectPosiotion.transform.position;
                }
            }
        }
        // Locked until RotateObject finishes the return rotation.
        SingleSceneObject<GCameraDirector>.G.Lock();
        // Moves the item along the spline from 0 to 1 in 0.5 s with ease-in-out, no delay and no
        // facing along the path. The one-argument CompleteAnimation runs at the end.
        Tween.Spline(m_Spline, obj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None,
                     null, CompleteAnimation);

        // Runs alongside the spline and lerps the local rotation to endRotation over the same 0.5
        // s.
        StartCoroutine(RotateObject(obj, startRotation, endRotation,true));
    }

    /// <summary>
    /// End of the lift. It shows the matching description page and parents the item under the
    /// camera so it stays in view; an object named "Video Panel" is not reparented.
    /// </summary>
    private void CompleteAnimation(GameObject obj)
    {
        ShowDescription(obj, true);

        // Reparenting keeps the world position reached at the end of the spline.
        if (obj.name != "Video Panel")
        {
            obj.transform.parent = m_MainCameraObj.transform;
        }
    }

    /// <summary>
    /// End of the return. It hides the panel and clears m_SafetykitFocused.
    /// </summary>
    private void CompleteCloseAnimation(GameObject obj)
    {
        ShowDescription(obj, false);
        m_SafetykitFocused = false;

        // The check button reappears only when both doors are open.
        if (CheckDoorsOpened())
        {
            m_CheckEquipmentBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// Reacts to the end of door and equipment animations; a null obj is ignored.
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
                // While finalizing, open-door results are ignored so no clicks are added back.
                if (!m_Finalizing)
                {
                    GameObject animationTargetParentObj = obj.transform.parent.gameObject;
                    ObjectClickManager clickEvent       = null;
                    if (animationTargetParentObj != null)
                    {
                        // The parent's name decides which flag flips. The parent gets a click
                        // manager, so clicking the opened door closes it.
                        if (animationTargetParentObj.name.Contains("Upper"))
                        {
                            UPPER_DOOR_OPEN = true;
                            clickEvent      = animationTargetParentObj.GetComponent<ObjectClickManager>();
                            if (clickEvent == null)
                            {
                                animationTargetParentObj.AddComponent<ObjectClickManager>();
                            }
                        }

                        if (animationTargetParentObj.name.Contains("Bottom"))
                        {
                            BOTTOM_DOOR_OPEN = true;
                            clickEvent       = animationTargetParentObj.GetComponent<ObjectClickManager>();
                            if (clickEvent == null)
                            {
                                animationTargetParentObj.AddComponent<ObjectClickManager>();
                            }
                        }
                    }

                    // With both doors open, every cabinet child lacking a click manager gets one
                    // plus mouse-over, and the check button shows.
                    if (CheckDoorsOpened())
                    {
                        // Children that already have a click manager keep it and get no new
                        // mouse-over.
                        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                        {
                            GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                            clickEvent = child.GetComponent<ObjectClickManager>();
                            if (clickEvent == null)
                            {
                                child.AddComponent<ObjectClickManager>();
                                AddObjectMouseOverControl(child);
                            }
                        }

                        m_CheckEquipmentBtnObj.SetActive(true);
                    }
                }
                break;
            case AnimationType.ENLARGE_SAFETY_EQUIPMENT:
                if (!m_Finalizing)
                {
                    ShowDescription(obj, true);
                }
                break;
            // While finalizing, the equipment return also closes both doors; otherwise the check
            // button comes back.
            case AnimationType.GETBACK_SAFETY_EQUIPMENT:
                if (m_Finalizing)
                {
                    CloseDoor();
                }
                else
                {
                    m_CheckEquipmentBtnObj.SetActive(true);
                }

                // The equipment slot is free again once the item is back.
                m_CurrentObj = null;
                break;
            // Mirrors OPEN_DOOR: it clears the flag and removes the parent's click manager. This
            // case does not check m_Finalizing, so doors closed during teardown still update their
            // state.
            case AnimationType.CLOSE_DOOR:
                GameObject closeDoorParentObj = obj.transform.parent.gameObject;
                if (closeDoorParentObj != null)
                {
                    ObjectClickManager clickEvent = null;
                    if (closeDoorParentObj.name.Contains("Upper"))
                    {
                        UPPER_DOOR_OPEN = false;
                        clickEvent      = closeDoorParentObj.GetComponent<ObjectClickManager>();
                        if (clickEvent != null)
                        {
                            Destroy(clickEvent);
                        }
                    }

                    if (closeDoorParentObj.name.Contains("Bottom"))
                    {
                        BOTTOM_DOOR_OPEN = false;
                        clickEvent       = closeDoorParentObj.GetComponent<ObjectClickManager>();
                        if (clickEvent != null)
                        {
                            Destroy(clickEvent);
                        }
                    }
                }

                // With both doors shut, the checklist and button hide and the cabinet children
                // lose their click managers immediately.
                if (!UPPER_DOOR_OPEN && !BOTTOM_DOOR_OPEN)
                {
                    m_SafetyCheckListObj.SetActive(false);
                    m_CheckEquipmentBtnObj.SetActive(false);
                    for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                    {
                        GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                        DestroyImmediate(child.GetComponent<ObjectClickManager>());
                    }
                }

                // A single shut door is enough to hide the button.
                if (!CheckDoorsOpened())
                {
                    m_CheckEquipmentBtnObj.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Both doors must be open; one open door is not enough.
    /// </summary>
    private bool CheckDoorsOpened()
    {
        return UPPER_DOOR_OPEN && BOTTOM_DOOR_OPEN;
    }

    /// <summary>
    /// Starts closing animations for every door handle and strips the cabinet children's click
    /// managers at once.
    /// </summary>
    private void CloseDoor()
    {
        foreach (var door in m_DoorList)
        {
            var target = door.transform.GetChild(0).Find("Handle").gameObject;
            RotateDoor(target, false);
        }

        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            DestroyImmediate(child.GetComponent<ObjectClickManager>());
        }
    }

    /// <summary>
    /// Shows or hides the equipment panel. When showing, it hides every page and shows the one
    /// named like obj. If no page matches, the panel shows with all pages hidden and the title
    /// unchanged.
    /// </summary>
    private void ShowDescription(GameObject obj, bool enable)
    {
        m_EquipmentDescriptionObj.SetActive(enable);
        if (!enable)
        {
            return;
        }

        GameObject targetContent = null;
        // The loop finishes even after a match so every other page gets hidden.
        for (int i = 0; i < m_EquipmentContentObj.transform.childCount; i++)
        {
            GameObject child = m_EquipmentContentObj.transform.GetChild(i).gameObject;
            if (obj.name == child.name)
            {
                targetContent = child;
            }

            if (child.activeSelf)
            {
                child.SetActive(false);
            }
        }

        // The title and scroll reset apply only when a page was found.
        if (targetContent != null)
        {
            targetContent.SetActive(true);
            SetTitle(targetContent);
            m_ScrollbarObj.GetComponent<Scrollbar>().value = 1;
        }
    }

    /// <summary>
    /// Sets the title text by item name; unknown names keep the previous title.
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
    /// Stacks the usage title and the video player under a page's summary text and reparents the
    /// player to that page.
    /// </summary>
    private void SetPositionUsageParagraph(GameObject obj)
    {
        var summaryText = obj.transform.Find("SummaryText").gameObject;
        RectTransform summarytTextRect   = summaryText.GetComponent<RectTransform>();
        var title       = obj.transform.Find("HowtouserTitle").gameObject;
        RectTransform titleRect  = title.GetComponent<RectTransform>();
        RectTransform videoPlayerObjRect = m_VideoPlayerObj.GetComponent<RectTransform>();

        Vector3 titlePos = title.transform.localPosition;
        // Title y = summary y - summary height - 40. Example: summary at y 0 with height 200 puts
        // the title at y -240.
        titlePos.y                  = summaryText.transform.localPosition.y - summarytTextRect.rect.height - 40f;
        title.transform.localPosition = new Vector3(titlePos.x, titlePos.y, titlePos.z);

        // SetParent keeps the world position, so the localPosition read next is relative to the
        // page.
        m_VideoPlayerObj.transform.SetParent(obj.transform);
        Vector3 videoPlayerPos = m_VideoPlayerObj.transform.localPosition;
        // Player y = title y - player height/2 - title height - 5. Continuing the example with
        // player height 300 and title height 50: -240 - 150 - 50 - 5 = -445.
        videoPlayerPos.y                  = title.transform.localPosition.y - videoPlayerObjRect.rect.height/2 - titleRect.rect.height-5f;
        m_VideoPlayerObj.transform.localPosition = new Vector3(videoPlayerPos.x, videoPlayerPos.y, videoPlayerPos.z);
    }

    /// <summary>
    /// Handles OK and close on the equipment panel; FinalizeSafetyKit also calls it. It returns the
    /// video player to the cabinet, then, if an item is out, hides the panel, stops video,
    /// reparents the item to the cabinet, flies it to that cabinet's "Position_&lt;name&gt;"
    /// marker, re-enables mouse-over and rotates it back to its saved rotation.
    /// </summary>
    private void OnClickEquipementCloseButton()
    {
        // The player goes back under the cabinet so it does not stay attached to a page.
        if (m_VideoPlayerObj.activeSelf)
        {
            if (m_SafetykitParentObj != null)
            {
                m_VideoPlayerObj.transform.SetParent(m_SafetykitParentObj.transform);
            }

            m_VideoPlayerObj.SetActive(false);
        }

        if (m_CurrentObj != null)
        {
            ShowDescription(m_CurrentObj, false);

            OnClickStopButton();

            // Reparenting keeps the item's world position, so the return spline starts where the
            // item is.
            if (m_SafetykitParentObj != null)
            {
                m_CurrentObj.transform.parent = m_SafetykitParentObj.transform;
            }

            // The cases differ only in the marker name. An item name not listed here is rotated
            // back but not moved.
            switch (m_CurrentObj.name)
            {
                case "Breather":
                    var anchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_Breather").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    // The return spline takes 0.5 s and ends in CompleteCloseAnimation.
                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "FireBlenket":
                    var anchorList1 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList1)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            var position = m_SafetykitParentObj.transform.Find("Position_FireBlenket").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "FirstAidKit":
                    var anchorList2 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList2)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_FirstAidKit").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "GasMask":
                    var anchorList3 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList3)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_GasMask").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "Suit":
                    var anchorList4 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList4)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_Suit").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "Goggle":
                    var anchorList5 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList5)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_Goggle").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "Mask":
                    var anchorList6 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList6)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_Mask").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
                case "Globes":
                    var anchorList7 = m_Spline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var anchor in anchorList7)
                    {
                        if (anchor.name == "StartAnchor")
                        {
                            anchor.gameObject.transform.position = m_CurrentObj.transform.position;
                        }

                        if (anchor.name == "EndAnchor")
                        {
                            GameObject position = m_SafetykitParentObj.transform.Find("Position_Globes").gameObject;
                            if (position)
                            {
                                anchor.gameObject.transform.position = position.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut,
                                 Tween.LoopType.None, null, CompleteCloseAnimation);

                    break;
            }

            // Restores mouse-over on the eight items right away, before the return spline
            // finishes.
            for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
            {
                GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                switch (child.name)
                {
                    case "Breather":
                    case "FireBlenket":
                    case "FirstAidKit":
                    case "GasMask":
                    case "Suit":
                    case "Goggle":
                    case "Mask":
                    case "Globes":
                        AddObjectMouseOverControl(child);
                        break;
                }
            }

            // The return rotation ends by unlocking the camera and clearing m_CurrentObj.
            StartCoroutine(RotateObject(m_CurrentObj, m_CurrentObj.transform.localRotation, m_CurrentObjRotation, false));
        }
    }

    /// <summary>
    /// Play and stop act on the VideoPlayControl on the player's first child.
    /// </summary>
    private void OnClickPlayButton()
    {
        VideoPlayControl videoPlayControl =
            m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
 
        videoPlayControl.Play();
    }

    private void OnClickStopButton()
    {
        VideoPlayControl videoPlayControl =
            m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();

        videoPlayControl.Stop();
    }

    /// <summary>
    /// Swaps the button for the checklist.
    /// </summary>
    private void OnClickCheckEquipmentButton()
    {
        m_CheckEquipmentBtnObj.SetActive(false);
        m_SafetyCheckListObj.SetActive(true);
    }

    /// <summary>
    /// The checklist passes only when every toggle's state equals whether its name is required.
    /// Example: with required {Goggle, Mask}, ticking Goggle but not Mask fails at Mask.
    /// </summary>
    private void OnClickCheckListConfirmButton()
    {
        var wrong = false;
        for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
        {
            GameObject  child  = m_CheckItemsObj.transform.GetChild(i).gameObject;
            Toggle toggle = child.GetComponent<Toggle>();
            // A wrong tick and a missing tick both fail, and the first mismatch stops the scan.
            if ((toggle.isOn && !CheckCorrectEquipement(child.name)) || (!toggle.isOn && CheckCorrectEquipement(child.name)))
            {
                wrong = true;
                break;
            }
        }

        // A failure clears every toggle so the list has to be filled in again.
        if (wrong)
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
            // A pass sets SAFETY_TOOL_CONFIRM, and a later failure does not clear it.
            m_SafetyCheckListObj.SetActive(false);
            SingleSceneObject<GEvaluationFTIR>.G.SAFETY_TOOL_CONFIRM = true;
        }

        // The button returns in both cases, so the list can be opened again.
        m_CheckEquipmentBtnObj.SetActive(true);
    }

    /// <summary>
    /// Closes the list without checking anything.
    /// </summary>
    private void OnClickCheckListCancelButton()
    {
        m_SafetyCheckListObj.SetActive(false);
        m_CheckEquipmentBtnObj.SetActive(true);
    }

    /// <summary>
    /// Linear search of the required names.
    /// </summary>
    private bool CheckCorrectEquipement(string objectName)
    {
        foreach (var name in m_CorrectEquipmentList)
        {
            // Matching is by exact name, so "Mask" does not match "GasMask" or "Position_Mask".
            if (name == objectName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Moves and rotates obj together over 0.5 s, with position as in TransitionSampleObj and
    /// rotation by Quaternion.Lerp from startRotation. It then reports ENLARGE or GETBACK to
    /// CompleteAnimation.
    /// </summary>
    private IEnumerator TransitionObject(GameObject obj, Vector3 startPos, Vector3 destPos, Quaternion startRotation,
        Quaternion destRotation,
        bool enlarging,
        System.Action<AnimationType, GameObject> callback)
    {
        float elapsedTime = 0;

        while (elapsedTime <= MAX_TRANSLATION_TIME)
        {
            Vector3 center = (startPos + destPos) * 0.5f;
            center -= new Vector3(1, 1, 1);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter  = destPos - center;

            elapsedTime += Time.deltaTime;
            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter,
                    elapsedTime / MAX_TRANSLATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
                obj.transform.position += center;
            }

            // Quaternion.Lerp clamps t, so the last frame lands on destRotation.
            obj.transform.localRotation = Quaternion.Lerp(startRotation,
                destRotation, elapsedTime / MAX_TRANSLATION_TIME);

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
    /// Turns obj's local rotation from startRotation to destRotation over 0.5 s.
    /// </summary>
    private IEnumerator RotateObject(GameObject obj, Quaternion startRotation, Quaternion destRotation, bool enlarging)
    {
        float elapsedTime = 0;

        if (enlarging)
        {
            obj.transform.Rotate(0, 0, -45);
        }
        // Each frame sets the rotation from the fixed start, so the turn is even over time.
        while (elapsedTime <= MAX_TRANSLATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.localRotation = Quaternion.Lerp(startRotation,
                destRotation, elapsedTime / MAX_TRANSLATION_TIME);

            yield return null;
        }
        
        // Only the return direction unlocks the camera and clears m_CurrentObj when it ends.
        if(!enlarging)
        {
            SingleSceneObject<GCameraDirector>.G.UnLock();
            m_CurrentObj = null;
        }
    }

    /// <summary>
    /// Swings obj's parent over 1.5 s and then reports OPEN_DOOR or CLOSE_DOOR through
    /// CompleteAnimation.
    /// </summary>
    private IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<AnimationType, GameObject> callback)
    {
        float      elapsedTime = 0;
        // The parent is what rotates; the given object only identifies it.
        GameObject parentObj   = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;
            // Each frame lerps from the current rotation, not the start, so most of the turn
            // happens early. On the last frame t passes 1 and is clamped, so the door reaches
            // destAngle exactly.
            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation,
                Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);

            yield return null;
        }

        if (opening)
        {
            CompleteAnimation(AnimationType.OPEN_DOOR, obj);
        }
        else
        {
            CompleteAnimation(AnimationType.CLOSE_DOOR, obj);
        }
    }

    /// <summary>
    /// Builds the required list from the cabinet children (door parts excluded), makes each door
    /// handle clickable with mouse-over, and wires the panel, video and checklist buttons.
    /// </summary>
    private void PrepareSafetyKit()
    {
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            if (child.name.Contains("UpperDoor") || child.name.Contains("BottomDoor"))
            {
                continue;
            }

            m_CorrectEquipmentList.Add(child.name);
        }

        // Handles are found through the first child and then the child named "Handle".
        foreach (var door in m_DoorList)
        {
            var target     = door.transform.GetChild(0).Find("Handle").gameObject;
            var clickEvent = target.GetComponent<ObjectClickManager>();
            if (clickEvent == null)
            {
                target.AddComponent<ObjectClickManager>();
            }

            AddObjectMouseOverControl(target);
        }

        // Each listener is added once per prepare; FinalizeSafetyKit removes all of them.
        m_EquipmentOKBtn.onClick.AddListener(OnClickEquipementCloseButton);
        m_EquipmentCancelBtn.onClick.AddListener(OnClickEquipementCloseButton);
        m_VideoPlayBtn.onClick.AddListener(OnClickPlayButton);
        m_VideoStopBtn.onClick.AddListener(OnClickStopButton);
        m_CheckEquipmentBtn.onClick.AddListener(OnClickCheckEquipmentButton);
        m_SafetyCheckListOKBtn.onClick.AddListener(OnClickCheckListConfirmButton);
        m_SafetyCheckListCancelBtn.onClick.AddListener(OnClickCheckListCancelButton);
    }

    /// <summary>
    /// Undoes the safety kit. It strips handle and cabinet click and mouse-over components, clears
    /// the toggles, stops the video, returns any held item, starts closing both doors, and clears
    /// the list and listeners.
    /// </summary>
    private void FinalizeSafetyKit()
    {
        foreach (var door in m_DoorList)
        {
            var target     = door.transform.GetChild(0).Find("Handle").gameObject;
            var clickEvent = target.GetComponent<ObjectClickManager>();
            if (clickEvent != null)
            {
                DestroyObjectClickManager(target);
            }

            DestroyObjectMouseOverControl(target);
        }

        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject child      = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            var        clickEvent = child.GetComponent<ObjectClickManager>();
            if (clickEvent != null)
            {
                DestroyObjectClickManager(child);
            }

            DestroyObjectMouseOverControl(child);
        }

        // Toggles are cleared so the next run starts with an empty checklist.
        for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
        {
            GameObject child = m_CheckItemsObj.transform.GetChild(i).gameObject;
            Toggle toggle = child.GetComponent<Toggle>();
            toggle.isOn = false;
        }

        // OnClickEquipementCloseButton starts a return spline and rotation after StopAllCoroutines
        // and Tween.FinishAll have already run in FinalizeSubstage.
        OnClickStopButton();
        OnClickEquipementCloseButton();

        // These door coroutines run past finalization. Their CLOSE_DOOR completion is still
        // handled because that case does not depend on m_Finalizing.
        RotateDoor(m_UpperDoorObj.transform.GetChild(0).gameObject, false);
        RotateDoor(m_BottomDoorObj.transform.GetChild(0).gameObject, false);

        // Removes the click managers that the opened doors received in OPEN_DOOR.
        DestroyObjectClickManager(m_UpperDoorObj);
        DestroyObjectClickManager(m_BottomDoorObj);
        m_SafetyCheckListObj.SetActive(false);
        m_CheckEquipmentBtnObj.SetActive(false);

        // Cleared so the next PrepareSafetyKit starts from an empty list.
        m_CorrectEquipmentList.Clear();
        m_EquipmentOKBtn.onClick.RemoveAllListeners();
        m_EquipmentCancelBtn.onClick.RemoveAllListeners();
        m_VideoPlayBtn.onClick.RemoveAllListeners();
        m_VideoStopBtn.onClick.RemoveAllListeners();
        m_CheckEquipmentBtn.onClick.RemoveAllListeners();
        m_SafetyCheckListOKBtn.onClick.RemoveAllListeners();
        m_SafetyCheckListCancelBtn.onClick.RemoveAllListeners();
    }

    #endregion

    #region Experiment Residue Cleanup

    /// <summary>
    /// Drag callback. A call with completedDrag false only marks a drag as started. On completion
    /// the tool counts as arranged if it is within 0.1 units of its target object's position;
    /// otherwise its flag is set false.
    /// </summary>
    private void CompleteDragAction(GameObject obj, bool completedDrag)
    {
        if (!completedDrag)
        {
            if (!m_DragStarted)
            {
                m_DragStarted = true;
            }

            return;
        }

        // The drag is over, so the next drag will mark itself started again.
        m_DragStarted = false;

        float dist;

        // Entries are looked up by a word in the tool's object name, and the dragged tool's own
        // name decides which check applies.
        ExperimentResidueCleanupObjectInfo beaker = GetSelectedObject("Beaker");
        ExperimentResidueCleanupObjectInfo flask  = GetSelectedObject("Flask");
        ExperimentResidueCleanupObjectInfo dish   = GetSelectedObject("Dish");

        if (obj.name.Contains("Beaker"))
        {
            dist = Vector3.Distance(beaker.TargetObj.transform.position, obj.transform.position);

            // Example: a tool 0.05 units from its target sets the flag; one 0.2 units away clears
            // it.
            if (dist < 0.1f)
            {
                SingleSceneObject<GEvaluationFTIR>.G.BEAKER_ARRANGEMENT = true;
            }
            else
            {
                SingleSceneObject<GEvaluationFTIR>.G.BEAKER_ARRANGEMENT = false;
            }
        }

        if (obj.name.Contains("Flask"))
        {
            dist = Vector3.Distance(flask.TargetObj.transform.position, obj.transform.position);

            if (dist < 0.1f)
            {
                SingleSceneObject<GEvaluationFTIR>.G.FLASK_ARRANGEMENT = true;
            }
            else
            {
                SingleSceneObject<GEvaluationFTIR>.G.FLASK_ARRANGEMENT = false;
            }
        }

        if (obj.name.Contains("Dish"))
        {
            dist = Vector3.Distance(dish.TargetObj.transform.position, obj.transform.position);

            if (dist < 0.1f)
            {
                SingleSceneObject<GEvaluationFTIR>.G.DISH_ARRANGEMENT = true;
            }
            else
            {
                SingleSceneObject<GEvaluationFTIR>.G.DISH_ARRANGEMENT = false;
            }
        }
    }

    /// <summary>
    /// Returns the first entry whose object name contains objName, or null when none does.
    /// </summary>
    private ExperimentResidueCleanupObjectInfo GetSelectedObject(string objName)
    {
        foreach (var obj in m_ERCleanupObjectList)
        {
            if (obj.Object.name.Contains(objName))
            {
                return obj;
            }
        }

        return null;
    }

    /// <summary>
    /// Records each tool's origin, target object and reserved slot, then moves the tools into
    /// consecutive slots from RESERVATION_POS_INDEX. With three tools they go to 43, 44 and 45.
    /// </summary>
    private void PrepareToolsArrangement()
    {
        var count = 0;
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            ExperimentResidueCleanupObjectInfo info = new ExperimentResidueCleanupObjectInfo();

            EnableObjectsClickController(m_ExperimentResidueObjList[i], true);

            info.Object    = m_ExperimentResidueObjList[i];
            info.OriginPos = m_ExperimentResidueObjList[i].transform.position;
            info.TargetObj = m_TargetPositionObjList[i];
            // count and i advance together, so entry i holds reserved slot 43 + i.
            info.TargetPos = SingleSceneObject<ObjectLocationControl>.G.posList[RESERVATION_POS_INDEX + count++];
            m_ERCleanupObjectList.Add(info);
        }

        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            m_ExperimentResidueObjList[i].transform.position = m_ERCleanupObjectList[i].TargetPos;
            // The tool's previous slot name is cleared first so the tool is not listed in two
            // slots.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_ExperimentResidueObjList[i].name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G
                   .objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_ExperimentResidueObjList[i].name)
                    ] = string.Empty;
            }

            // Registers the tool's name at its reserved slot so that slot reads as occupied.
            SingleSceneObject<ObjectLocationControl>.G
               .SetPositionIndex(RESERVATION_POS_INDEX + i, m_ExperimentResidueObjList[i].name);
        }
    }

    /// <summary>
    /// Sets the spline's StartAnchor to obj's position and its EndAnchor to the
    /// ObjectLocationControl position that TableTargetLocationControl gives for targetObj's name.
    /// It then tweens obj over DEFAULT_MOVE_TIME (1.5 s) and calls callback when done.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        var anchorList = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchorList)
        {
            // The start anchor follows the tool wherever it currently is.
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            // The end anchor uses the same index mapping as the slot highlights in OnClickEvent.
            if (anchor.name == "EndAnchor")
            {
                int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut,
                     Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// End of a tool move. It clears the moving flag, empties the tool's old slot, records the tool
    /// at the chosen slot, and sets the arrangement flag for that tool name. A name outside the
    /// three cases gets no flag.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        m_ObjectMoving = false;
        // A negative index means the tool was not registered in any slot, so there is nothing to
        // clear.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)]
                = string.Empty;
        }

        // The slot index is resolved from the stored target's name.
        int selectTargetPos =
            SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        // The moved tool is recorded by its own name, so a selection changed during the move does
        // not matter here.
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(selectTargetPos, target.name);
        
        switch (target.name)
        {
            case "B.T1.1000_1":
                SingleSceneObject<GEvaluationFTIR>.G.BEAKER_ARRANGEMENT = true;
                break;
            case "D.T1.1":
                SingleSceneObject<GEvaluationFTIR>.G.DISH_ARRANGEMENT = true;
                break;
            case "F.T1.100_1":
                SingleSceneObject<GEvaluationFTIR>.G.FLASK_ARRANGEMENT = true;
                break;
        }

        // Clearing the selection lets the next click pick a tool again.
        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Removes drag callbacks and click managers from the tools, puts each tool back at the origin
    /// captured in PrepareToolsArrangement, and empties the list.
    /// </summary>
    private void FinalizeToolsArrangement()
    {
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            var dragEvent = m_ExperimentResidueObjList[i].GetComponent<ObjectDragControl>();
            if (dragEvent != null)
            {
                dragEvent.SetCallback(null);
                DestroyObjectClickManager(m_ExperimentResidueObjList[i]);
            }
        }

        // Origins come from the list, so tools moved by drag or by spline all return.
        foreach (var target in m_ERCleanupObjectList)
        {
            target.Object.transform.position = target.OriginPos;
        }

        m_ERCleanupObjectList.Clear();
    }

    #endregion

    /// <summary>
    /// Toggles DOOR_OPEN on the evaluation and swings the door's parent to 90 or 0 degrees about y.
    /// </summary>
    private void RotateEnterDoor(GameObject obj, bool finish = false)
    {
        var      opening     = false;
        Vector3 destAngle = Vector3.zero;
        // The flag flips at click time, so it reports the new state while the door is still
        // moving.
        if (!SingleSceneObject<GEvaluationFTIR>.G.DOOR_OPEN)
        {
            SingleSceneObject<GEvaluationFTIR>.G.DOOR_OPEN = true;
            destAngle  = new Vector3(0, 90, 0);
        }
        else
        {
            SingleSceneObject<GEvaluationFTIR>.G.DOOR_OPEN = false;
            destAngle  = new Vector3(0, 0, 0);
        }

        // finish forces opening to true.
        opening = finish ? true : SingleSceneObject<GEvaluationFTIR>.G.DOOR_OPEN;

        StartCoroutine(RotateEntereDoor(obj, destAngle, opening, null));
    }

    /// <summary>
    /// Same parent rotation and ease-out shape as RotateDoor over 1.5 s, but it reports no
    /// completion.
    /// </summary>
    private IEnumerator RotateEntereDoor(GameObject obj, Vector3 destAngle, bool opening,
        System.Action<AnimationType, GameObject> callback)
    {
        float      elapsedTime = 0;
        GameObject parentObj   = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;
            // The current rotation is the lerp source each frame, so a click mid-swing turns the
            // door from where it is.
            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation,
                Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);

            yield return null;
        }
    }

    /// <summary>
    /// Adds a click manager and mouse-over to the entry door handle; FinalizeDoorOpen removes both.
    /// </summary>
    private void PrepareDoorOpen()
    {
        AddObjectClickManager(m_DoorHandleObj);
    }

    private void FinalizeDoorOpen()
    {
        DestroyObjectClickManager(m_DoorHandleObj);
    }

    /// <summary>
    /// Saves world position and euler angles for each of the eight sample fields that is set (unset
    /// ones are skipped), every glassware child and every cabinet child, door parts included.
    /// </summary>
    private void AddOriginTransformList()
    {
        if (m_PotassiumObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_PotassiumObj, m_PotassiumObj.transform.position, m_PotassiumObj.transform.eulerAngles, null));
        }
        if (m_MolybdateObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_MolybdateObj, m_MolybdateObj.transform.position, m_MolybdateObj.transform.eulerAngles, null));
        }
        if (m_MetaVanadateObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_MetaVanadateObj, m_MetaVanadateObj.transform.position, m_MetaVanadateObj.transform.eulerAngles, null));
        }
        if (m_NitricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null));
        }
        if (m_HydrochoricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_HydrochoricAcidObj, m_HydrochoricAcidObj.transform.position, m_HydrochoricAcidObj.transform.eulerAngles, null));
        }
        if (m_AcetoneObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_AcetoneObj, m_AcetoneObj.transform.position, m_AcetoneObj.transform.eulerAngles, null));
        }
        if (m_NitricAcidGroupObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_NitricAcidGroupObj, m_NitricAcidGroupObj.transform.position, m_NitricAcidGroupObj.transform.eulerAngles, null));
        }
        if (m_HydrochoricGroupObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(
                m_HydrochoricGroupObj, m_HydrochoricGroupObj.transform.position, m_HydrochoricGroupObj.transform.eulerAngles, null));
        }
        
        // Every glass is recorded, so discarded and moved glasses all come back in
        // FinalizeSubstage.
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject targetObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
            if (targetObj)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(
                        targetObj, targetObj.transform.position, targetObj.transform.eulerAngles, null));
            }
        }
        
        // Cabinet children include the equipment items, whose spline flights and reparenting are
        // undone from these poses.
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject child = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            if (child)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(
                    child, child.transform.position, child.transform.eulerAngles, null));
            }
        }
    }

    #region Object Mesh Collider / ClickController / MouseOverController

    /// <summary>
    /// Enabling adds a MeshCollider when none exists (a new one starts enabled) or turns on the
    /// existing one. Disabling never adds one.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<MeshCollider>() == null)
            {
                obj.AddComponent<MeshCollider>();
            }
            else
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
        else
        {
            if (obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }
    
    /// <summary>
    /// Adds an ObjectMouseOverManager, or removes it immediately.
    /// </summary>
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
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }
    
    /// <summary>
    /// Toggles ToolObjectClickControl, mouse-over and mesh collider together, so a tool is either
    /// fully clickable or not at all.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        // ObjectDragControl is removed in both directions before anything else.
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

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
        
        EnableObjectMouseOverController(obj, enable);
        EnableObjectsMeshCollider(obj, enable);
    }

    /// <summary>
    /// Same as EnableObjectsClickController but for table slots, using MovePositionClickControl and
    /// no mouse-over.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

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
        
        EnableObjectsMeshCollider(obj, enable);
    }

    /// <summary>
    /// Turns evaluation flags into ProctorLaboratoryCheck entries for five keys. When a key's
    /// conditions hold it sends false with 4; otherwise it sends true with 0, except for the
    /// glasses key.
    /// </summary>
    private void UpdateStatus()
    {
        var gEvaluation = SingleSceneObject<GEvaluationFTIR>.G;

        // All eight sheet flags are needed; reading seven leaves the MSDS entry at true with 0.
        if (gEvaluation.POTASSIUM_MSDS_VIEW && gEvaluation.MOLYBDATE_MSDS_VIEW && gEvaluation.METAVANADATE_MSDS_VIEW &&
            gEvaluation.NITRICACID_MSDS_VIEW && gEvaluation.HYDROCHORICACID_MSDS_VIEW &&
            gEvaluation.ACETONE_MSDS_VIEW && gEvaluation.NITRICACIDGROUP_ACETONE_MSDS_VIEW &&
            gEvaluation.HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAMPLE.MSDS", false, 4, 0);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAMPLE.MSDS", true, 0, 0);
        }

        // Both cracked-glass discard flags are required before missed discards matter.
        if (gEvaluation.CRACK_BEAKER_DISCARD && gEvaluation.CRACK_FLASK_DISCARD)
        {
            // The value is 4 - MISSING_DISCARD_COUNT: one intact glass discarded gives 3. Four or
            // more missed discards send true with 0.
            if (gEvaluation.MISSING_DISCARD_COUNT < 4)
            {
                m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>()
                    .UpdateStatus("GLASSES.CHECK", false, 4 - gEvaluation.MISSING_DISCARD_COUNT, 0);
            }
            else
            {
                m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("GLASSES.CHECK", true, 0, 0);
            }
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("GLASSES.CHECK", true, 0, 0);
        }

        // Set only by a passing checklist confirmation.
        if (gEvaluation.SAFETY_TOOL_CONFIRM)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAFETY.CHECK", false, 4, 0);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAFETY.CHECK", true, 0, 0);
        }

        // All three tools must be arranged.
        if (gEvaluation.BEAKER_ARRANGEMENT && gEvaluation.FLASK_ARRANGEMENT &&
            gEvaluation.DISH_ARRANGEMENT)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>()
                .UpdateStatus("ARRANGEMENT.CHECK", false, 4, 0);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("ARRANGEMENT.CHECK", true, 0, 0);
        }

        // DOOR_OPEN is the entry door's state when this runs, so a door opened and closed again is
        // reported the other way.
        if (gEvaluation.DOOR_OPEN)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("DOOR.CHECK", false, 4, 0);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("DOOR.CHECK", true, 0, 0);
        }
    }

    #endregion
    
    private partial class ExperimentResidueCleanupObjectInfo
    {
        /// <summary>
        /// Record for one residue tool: the tool itself, its pose at preparation, the object it
        /// should reach, and the reserved slot position where it is placed.
        /// </summary>
        private Vector3 m_OriginPos, m_TargetPos;
        private GameObject m_Object;
        private GameObject m_TargetObj;

        public GameObject Object
        {
            get { return m_Object; }
            set { m_Object = value; }
        }

        public Vector3 OriginPos
        {
            get { return m_OriginPos; }
            set { m_OriginPos = value; }
        }

        public GameObject TargetObj
        {
            get { return m_TargetObj; }
            set { m_TargetObj = value; }
        }

        public Vector3 TargetPos
        {
            get { return m_TargetPos; }
            set { m_TargetPos = value; }
        }
    }
}
