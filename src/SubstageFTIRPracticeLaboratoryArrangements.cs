/*
 * Runs the FTIR practice clean-up substage. With the toolbar's move tool, the learner lifts an
 * object whose name contains "FTIRSample" or "Acetone_2" to the camera, then either drops the
 * sample into a waste container or sets the object on a table position. PrepareSubstage records
 * original transforms, places the acetone and attaches click components. Clicks arrive through
 * OnClickEvent and OnMovePositionClickEvent, which branch on the toolbar's move-button state. Each
 * move is a spline tween plus scale or rotation coroutines whose completion callbacks start the
 * next step: lift to camera, open cover, slide sample in, close cover. Results are set as flags on
 * the FTIR evaluation singleton, and FinalizeSubstage reports them to the proctor before stopping
 * animations and restoring the recorded transforms.
 */
using Pixelplacement;
using HighlightingSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubstageFTIRPracticeLaboratoryArrangements : MonoBehaviour
{
    /// <summary>
    /// Substage steps stored in m_State; NONE (-1) is the value before PrepareSubstage runs, and
    /// the later members count up from PREPARE_SUBSTAGE at 0.
    /// </summary>
    public enum LaboratoryArrangements
    {
        NONE = -1,
        PREPARE_SUBSTAGE = 0,
        MOVE_SAMPLE_TO_WASTEBASKET,
        FINALIZE_SUBSTAGE
    }

    public GameObject m_CameraDirector;
    public GameObject m_PelraRixToolbarPanel;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_GlasswareGroup04;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;

    public GameObject m_TableObj;

    public GameObject m_FTIRGroup;
    public GameObject m_SampleBoxObj;
    public GameObject m_FTIRSolidSampleObj;
    public GameObject m_AcetoneObj;

    public GameObject m_ProctorProctorBaseObj;
    public GameObject m_SampleParentObj;
    public GameObject m_SampleObj;

    public GameObject m_WasteBottleGroupObj;
    public GameObject m_WasteBottleAcidObj;
    public GameObject m_WasteBottleAcidCover;
    public GameObject m_WasteBottleAlkaliObj;
    public GameObject m_WasteBottleAlkaliCover;
    public GameObject m_WasteBottleWasteOrganicSolventObj;
    public GameObject m_WasteBottleWasteOrganicSolventCover;
    public GameObject m_WasteBottleHalogenatiedObj;
    public GameObject m_WasteBottleHalogenatiedCover;

    public GameObject m_WasteBoxObj;
    public GameObject m_WasteBoxCover;

    public GameObject m_UVVIS;
    public GameObject m_UVVISMonitor;
    public GameObject m_FTIR;
    public GameObject m_FTIRMonitor;
    public GameObject m_AAS;
    public GameObject m_AASMonitor;
    public GameObject m_FTIR_Monitor_Canvas;

    public GameObject m_MainCameraObj;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;

    /// <summary>
    /// Spline reused for every sample move from the camera into a waste container; its
    /// "StartAnchor" and "EndAnchor" children are repositioned before each tween.
    /// </summary>
    public Spline m_DefaultSpline;
    /// <summary>
    /// Spline reused both for lifting an object to the camera and for carrying it from the camera
    /// to a table target; its anchors are rewritten on each use.
    /// </summary>
    public Spline m_ObjectToCameraSpline;

    private Vector3 m_TableRotate = new Vector3(-90f, 0f, 0f);
    /// <summary>
    /// World rotation the object named "Acetone_2" is turned to when it is set down at a target.
    /// </summary>
    private Vector3 m_FTIRTableRotate = new Vector3(-90f, 0f, -90f);
    private Vector3 m_MoveObjectRotation = Vector3.zero;

    private const float m_DefaultTransitionTime = 1.0f;
    /// <summary>
    /// Duration in seconds of the sample's slide into a waste container; the matching scale
    /// coroutine uses the same time so size and position finish together.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;
    /// <summary>
    /// Duration in seconds of every cover or object rotation coroutine.
    /// </summary>
    private const float MAX_ROTATION_TIME = 2.0f;
    private float m_LaboratoryScaleFactor;

    private UnityEngine.Events.UnityAction m_DoneAction;

    private bool m_InteractionMode = true;

    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Original world position, rotation and, for some entries, parent, captured in PrepareSubstage
    /// and replayed by FinalizeSubstage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    private bool m_CoverSate = false;
    private bool m_MessageBoxClose = false;

    /// <summary>
    /// Object currently carried at the camera; the waste-container branch of OnClickEvent only acts
    /// while this is m_SampleObj.
    /// </summary>
    private GameObject m_HoldObject;
    /// <summary>
    /// Name of the carried object, used to find it again under the camera and to ignore clicks on
    /// the object already held.
    /// </summary>
    private string m_HoldObjectName = null;
    /// <summary>
    /// Name of the table target clicked while laying down; MoveObjectToCameraCompleted turns it
    /// into a location index, then clears it.
    /// </summary>
    private string m_MoveObjectPositionName;

    /// <summary>
    /// Cover of the waste container the sample is going into; CompletedMoveAction reads its name to
    /// know which cover to close.
    /// </summary>
    GameObject m_SelectTargetObj;

    LaboratoryArrangements m_State = LaboratoryArrangements.NONE;

    List<string> m_ObjectNameList = new List<string>();

    /// <summary>
    /// Must run before any click handling: it resets hold state, snapshots transforms for
    /// FinalizeSubstage, and attaches click components to the sample, every waste bottle, the waste
    /// box and the acetone.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(LaboratoryArrangements.PREPARE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;
        m_HoldObjectName = string.Empty;
        m_SelectTargetObj = null;

        // Covers are recorded with a null parent, so FinalizeSubstage restores only their position
        // and rotation; the sample and acetone also record their parent because the moves below
        // reparent them.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBoxCover, m_WasteBoxCover.transform.position, m_WasteBoxCover.transform.eulerAngles, null));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBottleAcidCover, m_WasteBottleAcidCover.transform.position, m_WasteBottleAcidCover.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBottleAlkaliCover, m_WasteBottleAlkaliCover.transform.position, m_WasteBottleAlkaliCover.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBottleWasteOrganicSolventCover, m_WasteBottleWasteOrganicSolventCover.transform.position, m_WasteBottleWasteOrganicSolventCover.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBottleHalogenatiedCover, m_WasteBottleHalogenatiedCover.transform.position, m_WasteBottleHalogenatiedCover.transform.eulerAngles, null));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleObj, m_SampleObj.transform.position, m_SampleObj.transform.eulerAngles, m_SampleObj.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetoneObj, m_AcetoneObj.transform.position, m_AcetoneObj.transform.eulerAngles, m_AcetoneObj.transform.parent.gameObject));

        m_PelraRixToolbarPanel.SetActive(true);

        m_FTIR.SetActive(true);
        m_FTIRMonitor.SetActive(true);

        m_SampleObj.SetActive(true);
        m_SampleBoxObj.SetActive(false);
        m_FTIRSolidSampleObj.SetActive(false);
        m_AcetoneObj.SetActive(true);

        m_FTIR_Monitor_Canvas.SetActive(false);

        // Puts the acetone on location slot 65, with the same base tilt used for table objects.
        m_AcetoneObj.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[65];
        m_AcetoneObj.transform.localEulerAngles = new Vector3(-90.0f, 0f, 0f);

        // Moves whatever name slot 64 held into slot 65 and clears 64, so the location table
        // agrees with the acetone now sitting at position 65.
        SingleSceneObject<ObjectLocationControl>.G.objects[65] = SingleSceneObject<ObjectLocationControl>.G.objects[64];
        SingleSceneObject<ObjectLocationControl>.G.objects[64] = string.Empty;

        // Turns off the glassware, sample and pipette groups so only this substage's objects
        // respond to clicks.
        EnableExperimentalInstrument(false);

        EnableObjectsClickController(m_SampleObj, true);

        // Each direct child of the waste bottle group gets a click controller, which also removes
        // any drag control and adds a mouse-over manager and collider.
        for (int i = 0; i < m_WasteBottleGroupObj.transform.childCount; i++)
        {
            GameObject m_WasteBottleObj = m_WasteBottleGroupObj.transform.GetChild(i).gameObject;
            EnableObjectsClickController(m_WasteBottleObj, true);
        }
        EnableObjectsClickController(m_WasteBoxObj, true);
        EnableObjectsClickController(m_AcetoneObj, true);

        // The close-button listener is added here and removed in FinalizeSubstage; calling
        // PrepareSubstage twice without finalizing would register it twice.
        Button m_MessageBoxButton = m_MessageButtonObj.GetComponent<Button>();
        m_MessageBoxButton.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Closes the substage: it reports the evaluation flags first, then detaches click components,
    /// stops every animation, hides the substage objects and puts recorded objects back.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(LaboratoryArrangements.FINALIZE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;
        m_SelectTargetObj = null;

        // Runs before anything is reset, so the proctor sees the flags as the learner left them.
        UpdateStatus();

        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);

        EnableObjectsClickController(m_SampleObj, false);

        for (int i = 0; i < m_WasteBottleGroupObj.transform.childCount; i++)
        {
            GameObject m_WasteBottleObj = m_WasteBottleGroupObj.transform.GetChild(i).gameObject;
            EnableObjectsClickController(m_WasteBottleObj, false);
        }
        EnableObjectsClickController(m_WasteBoxObj, false);

        // Coroutines and tweens are stopped before the transform restore below; a still-running
        // rotation or spline would otherwise overwrite the restored values on later frames.
        StopAllCoroutines();
        Tween.FinishAll();

        HighlighterInteraction.TriggerAllOff();

        m_PelraRixToolbarPanel.SetActive(false);

        m_FTIRGroup.SetActive(false);
        m_AcetoneObj.SetActive(false);
        m_FTIR_Monitor_Canvas.SetActive(false);
        m_SampleObj.SetActive(false);

        // Position is set before the parent is changed; assigning transform.parent keeps the world
        // position, so the restored position survives the reparenting.
        foreach (ObjectOriginTransform m_OriginTransform in m_OriginTransformList)
        {
            m_OriginTransform.Object.transform.position = m_OriginTransform.Position;
            m_OriginTransform.Object.transform.eulerAngles = m_OriginTransform.EulerAngle;
            if (m_OriginTransform.ParentObject != null)
            {
                m_OriginTransform.Object.transform.parent = m_OriginTransform.ParentObject.transform;
            }
            // Scale is written back only when the record holds a nonzero LocalScale.
            if(m_OriginTransform.LocalScale != Vector3.zero)
            {
                m_OriginTransform.Object.transform.localScale = m_OriginTransform.LocalScale;
            }
        }
        Button m_MessageBoxButton = m_MessageButtonObj.GetComponent<Button>();
        m_MessageBoxButton.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Starts the disposal step by giving the sample a constant yellow highlight so the learner
    /// knows what to pick up.
    /// </summary>
    public void MoveSampleToWastebasket()
    {
        SetStageStatus(LaboratoryArrangements.MOVE_SAMPLE_TO_WASTEBASKET);

        HighlightObj(m_SampleObj, true, null);
    }

    /// <summary>
    /// Does nothing when the object has no Highlighter. Enabling switches the highlighter to
    /// constant yellow with tweening off, and disabling does the reverse. The callback argument is
    /// not invoked here.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        if(obj.GetComponent<Highlighter>() == null)
        {
            return;
        }

        Highlighter m_ToolObjHighlighter = obj.GetComponent<Highlighter>();
        m_ToolObjHighlighter.enabled = enable;
        m_ToolObjHighlighter.tween = !enable;
        m_ToolObjHighlighter.constant = enable;
        m_ToolObjHighlighter.constantColor = Color.yellow;
    }

    /// <summary>
    /// For each listed group, the group's own collider is switched, and a child's drag control and
    /// mesh collider are switched together only when the child has both; children missing either
    /// component are left untouched.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> m_GroupNameList = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02,m_GlasswareGroup03,m_GlasswareGroup04,m_SampleGroup,m_DishPipetteGroup,m_PipetteGroup};
        foreach (GameObject obj in m_GroupNameList)
        {
            EnableObjectsMeshCollider(obj, enable);
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                GameObject m_Obj = obj.transform.GetChild(i).gameObject;
                ObjectDragControl m_ObjDrag = m_Obj.GetComponent<ObjectDragControl>();
                MeshCollider m_ObjMeshCollider = m_Obj.GetComponent<MeshCollider>();
                if (m_ObjDrag != null && m_ObjMeshCollider != null)
                {
                    m_ObjDrag.enabled = enable;
                    m_ObjMeshCollider.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Enabling adds a MeshCollider when none exists, and a new component starts enabled. Disabling
    /// never removes the collider; it only turns it off, so a later enable reuses it.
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
    /// Unlike the collider helper, this adds or destroys the component outright. DestroyImmediate
    /// makes the removal visible to GetComponent in the same frame.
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
    /// Any ObjectDragControl is stripped whatever the enable flag is, so an object handled here can
    /// be clicked but never dragged afterwards. The click control, mouse-over manager and collider
    /// are then added or removed together.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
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
    /// Makes a table target respond to clicks (routed to OnMovePositionClickEvent) and gives it a
    /// collider, or removes the click control and disables the collider.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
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

    public void SetCallback(UnityEngine.Events.UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    public void SetStageStatus(LaboratoryArrangements m_Value)
    {
        m_State = m_Value;
    }

    public LaboratoryArrangements GetStageStatus()
    {
        return m_State;
    }

    /// <summary>
    /// Entry point for clicks on tool objects. It reads the toolbar state once: HOLD_READY picks an
    /// object up, and LAY_READY with the sample held chooses a waste container.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        ToolbarButtonState m_ToolbarButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        switch (m_ToolbarButtonState)
        {
            case ToolbarButtonState.HOLD_READY:
                // Only names containing "FTIRSample" or "Acetone_2" can be picked up; anything
                // else shows a warning that the item cannot be moved.
                if (obj.name.Contains("FTIRSample") || obj.name.Contains("Acetone_2"))
                {
                    m_HoldObject = obj;
                    m_HoldObjectName = obj.name;

                    // The camera stays locked until MoveObjectToCameraCompleted unlocks it at the
                    // end of the lift tween.
                    SingleSceneObject<GCameraDirector>.G.Lock();
                    MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                }
                else
                {
                    ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                    return;
                }
                return;
            // A click on the object already being held is ignored; other objects fall through to
            // the container check, as do clicks in any state without a case here.
            case ToolbarButtonState.HOLD_OBJECT:
                if (m_HoldObjectName == obj.name)
                {
                    return;
                }
                break;
        }

        // Unless the sample is held, clicks on waste containers do nothing.
        if (m_HoldObjectName == string.Empty || m_HoldObject != m_SampleObj)
        {
            return;
        }

        switch (obj.name)
        {
            // Choosing the waste box opens its cover; CompleteRotation then slides the sample in.
            // Only this container sets SAMPLE_ARRANGEMENT true.
            case "WasteBox":
                {
                    if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
                    {
                        HighlightObj(m_WasteBoxObj, false, null);

                        m_SelectTargetObj = m_WasteBoxCover;
                        RotateWasteBoxCoverObj(m_WasteBoxCover, true);
                        SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_ARRANGEMENT = true;
                    }
                    return;
                }
            // Each waste bottle follows the same open-cover path as the box but sets
            // SAMPLE_ARRANGEMENT false. The flag therefore reflects the last container picked.
            case "WasteLiquidBottle_Acid":
                {
                    if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
                    {
                        HighlightObj(obj, false, null);

                        m_SelectTargetObj = m_WasteBottleAcidCover;
                        RotateWasteBottleCoverObj(m_WasteBottleAcidCover, true);
                        SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_ARRANGEMENT = false;
                    }
                    return;
                }
            case "WasteLiquidBottle_Alkali":
                {
                    if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
                    {
                        HighlightObj(obj, false, null);

                        m_SelectTargetObj = m_WasteBottleAlkaliCover;
                        RotateWasteBottleCoverObj(m_WasteBottleAlkaliCover, true);
                        SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_ARRANGEMENT = false;
                    }
                    return;
                }
            case "WasteLiquidBottle_WasteOrganicSolvent":
                {
                    if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
                    {
                        HighlightObj(obj, false, null);

                        m_SelectTargetObj = m_WasteBottleWasteOrganicSolventCover;
                        RotateWasteBottleCoverObj(m_WasteBottleWasteOrganicSolventCover, true);
                        SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_ARRANGEMENT = false;
                    }
                    return;
                }
            case "WasteLiquidBottle_Halogenatied":
                {
                    if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
                    {
                        HighlightObj(obj, false, null);

                        m_SelectTargetObj = m_WasteBottleHalogenatiedCover;
                        RotateWasteBottleCoverObj(m_WasteBottleHalogenatiedCover, true);
                        SingleSceneObject<GEvaluationFTIR>.G.SAMPLE_ARRANGEMENT = false;
                    }
                    return;
                }
            // The generic bottle and cap names always show a "not a waste container for the
            // sample" warning once the sample is held, whatever the toolbar state.
            case "WastLiquidBottle":
            case "WasteLiquidBottle_Cap":
                {
                    ShowWarningMessageBox("<color=cyan>샘플을 폐기할 수 있는 폐기통이 아닙니다.</color> 다시 확인하세요.");
                    return;
                }
        }
    }

    /// <summary>
    /// Handles a click on a table target while laying an object down. The held object is looked up
    /// by name under the camera's first child, where MoveObjectToMainCamera parented it; if it is
    /// not found, nothing happens.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        ToolbarButtonState m_ToolbarButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
        {
            m_MoveObjectPositionName = target.name;

            Transform m_CameraChild = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
            if (m_CameraChild != null)
            {
                GCameraDirector m_CameraControl = m_CameraDirector.GetComponent<GCameraDirector>();
                m_CameraControl.Lock();

                // Reuses MoveObjectToCameraCompleted as the finish callback; that method tells
                // lifting from laying by the toolbar state at completion time.
                MoveObjectToSelectPosition(m_CameraChild.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }
        }
    }

    /// <summary>
    /// Pins the spline's start to the object and its end to the camera's first child, parents the
    /// object to that child so it follows the camera, and tweens it along the spline for one
    /// second.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback = null)
    {
        SplineAnchor[] m_AnchorArray = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor m_Anchor in m_AnchorArray)
        {
            if (m_Anchor.name == "StartAnchor")
            {
                m_Anchor.gameObject.transform.position = obj.transform.position;
            }
            if (m_Anchor.name == "EndAnchor")
            {
                m_Anchor.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, 1.0f, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // With isCamera true the object shrinks to a tenth of its scale over the same second; for
        // example 1.0 becomes 0.1.
        StartCoroutine(AnimationScale(obj, 1.0f, true, null));
    }

    /// <summary>
    /// Mirror of the camera move: the spline runs from the carried object to the clicked target.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback = null)
    {
        SplineAnchor[] m_AnchorArray = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor m_Anchor in m_AnchorArray)
        {
            if (m_Anchor.name == "StartAnchor")
            {
                m_Anchor.gameObject.transform.position = obj.transform.position;
            }
            if (m_Anchor.name == "EndAnchor")
            {
                m_Anchor.gameObject.transform.position = target.transform.position;
            }
        }

        // Targets whose name contains "FTIR " put the object under the FTIR group; every other
        // target puts it under the table.
        if (target.name.Contains("FTIR "))
        {
            obj.transform.parent = m_FTIRGroup.transform;
        }
        else
        {
            obj.transform.parent = m_TableObj.transform;
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, 1.0f, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The scale grows tenfold, undoing the shrink applied on the way to the camera: 0.1
        // becomes 1.0.
        StartCoroutine(AnimationScale(obj, 1.0f, false, null));

        if (obj.name.Contains("Acetone_2"))
        {
            StartCoroutine(RotateObj(obj, m_FTIRTableRotate));
        }
    }

    /// <summary>
    /// Rotation targets are absolute world Euler angles: (-90,-180,0) opens the box cover and
    /// (0,-180,0) closes it. CompleteRotation receives the rotating flag to tell opening from
    /// closing.
    /// </summary>
    private void RotateWasteBoxCoverObj(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, -180.0f, 0), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(0, -180.0f, 0), true, rotating, CompleteRotation));
        }
    }

    /// <summary>
    /// Bottle caps use (0,0,-180) to open and (-90,0,-180) to close, and report back to
    /// CompleteRotation like the box cover.
    /// </summary>
    private void RotateWasteBottleCoverObj(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(0, 0, -180.0f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, 0, -180.0f), true, rotating, CompleteRotation));
        }
    }

    /// <summary>
    /// Lerps local scale from the current value to ten times or one tenth of it over totalTime
    /// seconds. The final assignment makes the exact end scale stick even if the last frame's
    /// fraction is below 1.
    /// </summary>
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback)
    {
        float elapsedTime = 0.0f;

        Vector3 startScaleSize = target.transform.localScale;
        Vector3 endScaleSize = isCamera ? target.transform.localScale * 0.1f : target.transform.localScale * 10.0f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            target.transform.localScale = Vector3.Lerp(startScaleSize, endScaleSize, elapsedTime / totalTime);
            yield return null;
        }

        target.transform.localScale = endScaleSize;

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Each frame lerps from the current rotation, not the start, toward the target with fraction
    /// elapsed/2, so the motion eases out. Once elapsed passes MAX_ROTATION_TIME the fraction
    /// exceeds 1, Quaternion.Lerp clamps it, and the object lands exactly on the target. The
    /// callback runs only when state is true.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, System.Action<GameObject, bool> callback)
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
            callback(obj, rotating);
        }
    }

    /// <summary>
    /// Same easing as the overload above; the optional callback gets only the object.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback = null)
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
    /// Shared finish callback for both spline moves. The toolbar state is captured before
    /// OnMoveObjectCompleted runs, so exactly one of the two branches below matches how the move
    /// started, even if that call changes the toolbar state.
    /// </summary>
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        ToolbarButtonState m_ToolbarButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (m_ToolbarButtonState == ToolbarButtonState.HOLD_READY)
        {
            // Snaps the carried object onto the camera child's origin, removing any drift left by
            // the tween.
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            // A nonnegative index means the object was recorded on a table slot; that slot is
            // cleared because the object is now in hand.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }
            if (target.name.Contains("Acetone_2"))
            {
                // For the acetone, target "Target Pos65" becomes highlighted and clickable only
                // while its slot is unoccupied.
                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")) == string.Empty)
                {
                    SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")].GetComponent<Highlighter>().enabled = true;
                    EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")], true);
                }
            }
            else
            {
                // For the sample, the waste containers get click controllers again so the next
                // click can choose where to dispose of it.
                for (int i = 0; i < m_WasteBottleGroupObj.transform.childCount; i++)
                {
                    GameObject m_WasteBottleObj = m_WasteBottleGroupObj.transform.GetChild(i).gameObject;
                    this.EnableObjectsClickController(m_WasteBottleObj, true);
                }
                EnableObjectsClickController(m_WasteBoxObj, true);
            }
        }

        if (m_ToolbarButtonState == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            // Records the held object's name on the slot matching the clicked target, so later
            // lookups by GetPositionIndex find it there.
            int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_HoldObjectName);
            
            m_MoveObjectPositionName = string.Empty;

            m_HoldObject = null;

            Highlighter m_ClickHighlight = SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")].GetComponent<Highlighter>();
            m_ClickHighlight.enabled = false;

            SingleSceneObject<GEvaluationFTIR>.G.TABLE_ACETONE_ARRANGEMENT = true;

            m_MessageBoxClose = true;
            CompleteAction();
        }
        // Always releases the camera lock taken before either move started.
        SingleSceneObject<GCameraDirector>.G.UnLock();
    }

    /// <summary>
    /// Runs when the sample's slide into a container ends, and closes the cover chosen in
    /// OnClickEvent. That rotation's callback reaches the closing branch of CompleteRotation.
    /// </summary>
    private void CompletedMoveAction(GameObject obj)
    {
        switch(m_SelectTargetObj.name)
        {
            case "WasteBox Cover" :
                {
                    RotateWasteBoxCoverObj(m_WasteBoxCover, false);

                    break;
                }
            case "WasteLiquidBottle_Acid_Cover" :
                {
                    RotateWasteBottleCoverObj(m_WasteBottleAcidCover, false);

                    break;
                }
            case "WasteLiquidBottle_Alkali_Cover" :
                {
                    RotateWasteBottleCoverObj(m_WasteBottleAlkaliCover, false);

                    break;
                }
            case "WasteLiquidBottle_WasteOrganicSolvent_Cover" :
                {
                    RotateWasteBottleCoverObj(m_WasteBottleWasteOrganicSolventCover, false);

                    break;
                }
            case "WasteLiquidBottle_Halogenatied_Cover" :
                {
                    RotateWasteBottleCoverObj(m_WasteBottleHalogenatiedCover, false);

                    break;
                }
        }
    }

    /// <summary>
    /// Called when a cover finishes rotating. After opening, it slides the sample into the
    /// container's "Position Sample" child; after closing, it finishes the step.
    /// </summary>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            Vector3 m_EndPosition = Vector3.zero;
            SplineAnchor[] m_AnchorArray = m_DefaultSpline.GetComponentsInChildren<SplineAnchor>();

            switch (obj.name)
            {
                case "WasteBox Cover":
                    {

                        foreach (SplineAnchor m_Anchor in m_AnchorArray)
                        {
                            if (m_Anchor.name == "StartAnchor")
                            {
                                m_Anchor.gameObject.transform.position = m_SampleObj.transform.position;
                            }
                            if (m_Anchor.name == "EndAnchor")
                            {
                                Vector3 m_EndPositionTemp = m_WasteBoxObj.transform.Find("Position Sample").position;
                                m_Anchor.gameObject.transform.position = m_EndPositionTemp;
                            }
                        }
                        // Parenting the sample to the chosen container means the container carries
                        // it, and FinalizeSubstage later puts it back under its recorded parent.
                        m_SampleObj.transform.parent = m_WasteBoxObj.transform;
                        break;
                    }
                case "WasteLiquidBottle_Acid_Cover":
                    {

                        foreach (SplineAnchor m_Anchor in m_AnchorArray)
                        {
                            if (m_Anchor.name == "StartAnchor")
                            {
                                m_Anchor.gameObject.transform.position = m_SampleObj.transform.position;
                            }
                            if (m_Anchor.name == "EndAnchor")
                            {
                                Vector3 m_EndPositionTemp = m_WasteBottleAcidObj.transform.Find("Position Sample").position;
                                m_Anchor.gameObject.transform.position = m_EndPositionTemp;
                            }
                        }
                        m_SampleObj.transform.parent = m_WasteBottleAcidObj.transform;
                        break;
                    }
                case "WasteLiquidBottle_Alkali_Cover":
                    {

                        foreach (SplineAnchor m_Anchor in m_AnchorArray)
                        {
                            if (m_Anchor.name == "StartAnchor")
                            {
                                m_Anchor.gameObject.transform.position = m_SampleObj.transform.position;
                            }
                            if (m_Anchor.name == "EndAnchor")
                            {
                                Vector3 m_EndPositionTemp = m_WasteBottleAlkaliObj.transform.Find("Position Sample").position;
                                m_Anchor.gameObject.transform.position = m_EndPositionTemp;
                            }
                        }
                        m_SampleObj.transform.parent = m_WasteBottleAlkaliObj.transform;
                        break;
                    }
                case "WasteLiquidBottle_WasteOrganicSolvent_Cover":
                    {

                        foreach (SplineAnchor m_Anchor in m_AnchorArray)
                        {
                            if (m_Anchor.name == "StartAnchor")
                            {
                                m_Anchor.gameObject.transform.position = m_SampleObj.transform.position;
                            }
                            if (m_Anchor.name == "EndAnchor")
                            {
                                Vector3 m_EndPositionTemp = m_WasteBottleWasteOrganicSolventObj.transform.Find("Position Sample").position;
                                m_Anchor.gameObject.transform.position = m_EndPositionTemp;
                            }
                        }
                        m_SampleObj.transform.parent = m_WasteBottleWasteOrganicSolventObj.transform;
                        break;
                    }
                case "WasteLiquidBottle_Halogenatied_Cover":
                    {

                        foreach (SplineAnchor m_Anchor in m_AnchorArray)
                        {
                            if (m_Anchor.name == "StartAnchor")
                            {
                                m_Anchor.gameObject.transform.position = m_SampleObj.transform.position;
                            }
                            if (m_Anchor.name == "EndAnchor")
                            {
                                Vector3 m_EndPositionTemp = m_WasteBottleHalogenatiedObj.transform.Find("Position Sample").position;
                                m_Anchor.gameObject.transform.position = m_EndPositionTemp;
                            }
                        }
                        m_SampleObj.transform.parent = m_WasteBottleHalogenatiedObj.transform;
                        break;
                    }
            }
            // The sample takes DEFAULT_MOVE_TIME (1.5 s) to travel and to grow tenfold back from
            // its camera scale; CompletedMoveAction then closes the cover.
            Tween.Spline(m_DefaultSpline, m_SampleObj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedMoveAction, true);
            StartCoroutine(AnimationScale(m_SampleObj, DEFAULT_MOVE_TIME, false, null));

            // Resets the move-object toolbar item as soon as the sample leaves the hand, and the
            // hold reference is dropped.
            SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);

            m_HoldObject = null;
        }
        else
        {
            m_MessageBoxClose = true;
            CompleteAction();
        }
    }

    private void CompleteAction()
    {
    }

    /// <summary>
    /// Shows the shared warning popup; the close button wired in PrepareSubstage hides it again.
    /// </summary>
    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }

    /// <summary>
    /// Reports each evaluation flag to the proctor under its key, passing false with 10 when the
    /// flag is set and true with 0 otherwise. SAMPLE_ARRANGEMENT is set by the container choice and
    /// TABLE_ACETONE_ARRANGEMENT by setting the acetone down.
    /// </summary>
    private void UpdateStatus()
    {
        GEvaluationFTIR m_EvaluationFTIR = SingleSceneObject<GEvaluationFTIR>.G;

        if(m_EvaluationFTIR.SAMPLE_ARRANGEMENT)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("SAMPLE.ARRANGEMENT", false, 10);

        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("SAMPLE.ARRANGEMENT", true, 0);
        }

        if(m_EvaluationFTIR.TABLE_ACETONE_ARRANGEMENT)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("ACETONE.ARRANGEMENT", false, 10);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("ACETONE.ARRANGEMENT", true, 0);
        }

    }
}
