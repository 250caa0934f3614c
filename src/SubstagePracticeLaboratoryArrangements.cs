/*
 * Drives a laboratory-arrangement step in a Unity scene. Tools are moved onto table target slots,
 * and Erlenmeyer flasks are picked up to the camera, then either set down on a slot or emptied
 * into a waste bottle. PrepareSubstage shows and registers the objects, attaches click, hover and
 * collider components, and snapshots transforms that FinalizeSubstage later restores. Clicks are
 * handled by OnClickEvent, OnMovePositionClickEvent and OnCapClickEvent, which branch on the
 * toolbar's move-object state and start spline tweens and coroutines whose completion callbacks
 * chain the next step. Slot occupancy lives in the shared ObjectLocationControl and results live
 * in GEvaluationUVVIS flags, which UpdateStatus reports to the proctor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HighlightingSystem;
using UnityEngine.Events;
using Pixelplacement;
using LiquidVolumeFX;

/// <summary>
/// Holds scene references as inspector fields plus per-step selection state. The waste-pouring
/// chain keeps its progress in fields (m_HoldObject, m_LastSelectObject, m_SelectedCoverObject)
/// because each of its steps starts from a separate completion callback rather than from one
/// method.
/// </summary>
public class SubstagePracticeLaboratoryArrangements : MonoBehaviour
{
    const float m_DefaultTransitionTime = 1f;

    /// <summary>
    /// Duration in seconds of the cap moves, tool-to-slot flights, the flight to a waste bottle and
    /// the return flight, and of the matching scale animations.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;

    private const float MAX_HIGHLIGHT_TIME = 2.0f;

    /// <summary>
    /// Every rotation coroutine runs for this many seconds. On its last frame the Lerp factor
    /// exceeds 1 and Quaternion.Lerp clamps it, so the target rotation is reached exactly.
    /// </summary>
    private const float MAX_ROTATION_TIME = 2.0f;

    private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4.0f;

    private const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;

    /// <summary>
    /// Seconds taken to drain a flask's liquid level to zero while it is tilted over a waste
    /// bottle.
    /// </summary>
    private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;

    /// <summary>
    /// Level a flask is drained to when its contents are poured into a waste bottle.
    /// </summary>
    private const float FILL_FLASK250_ZERO_LEVEL = 0.0f;
    /// <summary>
    /// Level given to the four standard flasks in PrepareSubstage and restored in FinalizeSubstage.
    /// The sample flask's level is never set here, so it keeps the value from the scene.
    /// </summary>
    private const float FILL_FLASK250_TARGET_LEVEL = 0.6352f;
    private const float FILL_FLASK250_TARGET100_LEVEL = 0.6332f;
    private const float FILL_FLASK250_FULL_LEVEL = 0.7565f;

    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    /// <summary>
    /// AnimationScale uses this 0.1 as the shrink factor for objects flown to the camera. It is the
    /// inverse of the 10x growth applied when they are set down, so 1 becomes 0.1 and then 1 again.
    /// </summary>
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    public GameObject m_CameraDirector;
    public GameObject m_PelraRixToolbarPanel;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_GlasswareGroup04;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;
    public GameObject m_UVVISGroup;
    public GameObject m_ProctorProctorBaseObj;
    public GameObject m_LaboratoryObj;
    public GameObject m_TableObj;
    public GameObject m_Hood1Obj;
    public GameObject m_Hood2Obj;
    /// <summary>
    /// Needs at least three entries. PrepareSubstage places each entry on a reserved slot and
    /// enables clicks on indexes 0, 1 and 2 directly.
    /// </summary>
    public GameObject[] m_ExperimentResidueObjList;
    /// <summary>
    /// Indexes 0 to 2 name the three table target slots offered whenever a tool is selected.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;

    public GameObject m_FlaskGroupObj;
    public GameObject m_WasteBottleGroupObj;
    public GameObject m_WasteBottleAcidCover;
    public GameObject m_WasteBoxObj;
    public GameObject m_WasteBoxCover;

    public GameObject m_Spoon_WiperObj;

    public GameObject m_UVVIS;
    public GameObject m_UVVISMonitor;

    public GameObject m_FTIR;
    public GameObject m_FTIRMonitor;

    public GameObject m_AAS;
    public GameObject m_AASMonitor;
    public GameObject m_UVVIS_Monitor_Canvas;

    public GameObject m_Spoid;
    public GameObject m_Spoid_5ppm;
    public GameObject m_Spoid_10ppm;
    public GameObject m_Spoid_15ppm;
    public GameObject m_Spoid_sample;

    public GameObject m_ErlenmeyerFlaskBlank;
    public GameObject m_ErlenmeyerFlask5ppm;
    public GameObject m_ErlenmeyerFlask10ppm;
    public GameObject m_ErlenmeyerFlask15ppm;
    public GameObject m_ErlenmeyerFlaskSample;

    public GameObject m_ErlenmeyerFlaskBlank_Cap;
    public GameObject m_ErlenmeyerFlask5ppm_Cap;
    public GameObject m_ErlenmeyerFlask10ppm_Cap;
    public GameObject m_ErlenmeyerFlask15ppm_Cap;
    public GameObject m_ErlenmeyerFlaskSample_Cap;

    public GameObject m_CuvetteBlank;
    public GameObject m_Cuvette5ppm;
    public GameObject m_Cuvette10ppm;
    public GameObject m_Cuvette15ppm;
    public GameObject m_CuvetteSample;

    public LiquidVolume m_ErlenmeyerFlaskBlankLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlask5ppmLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlask10ppmLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlask15ppmLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlaskSampleLiquidVolume;

    public GameObject m_MoveCameraUVVISObj;
    public GameObject m_MoveCameraWasteBottleObj;
    public GameObject m_MoveCameraErlenmeyerFlaskBlankObj;
    public GameObject m_MoveCameraErlenmeyerFlask5ppmObj;
    public GameObject m_MoveCameraErlenmeyerFlask10ppmObj;
    public GameObject m_MoveCameraErlenmeyerFlask15ppmObj;
    public GameObject m_MoveCameraErlenmeyerFlaskSampleObj;

    public GameObject m_MainCameraObj;
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;

    /// <summary>
    /// Per-flask cap paths. MoveCapObjectToTable tweens 0 to 1 to open and 1 to 0 to close, so
    /// percentage 0 is the closed pose on the flask and 1 is the open pose.
    /// </summary>
    public Spline m_OpenErlenmeyerFlaskBlankCapSpline;
    public Spline m_OpenErlenmeyerFlask5ppmCapSpline;
    public Spline m_OpenErlenmeyerFlask10ppmCapSpline;
    public Spline m_OpenErlenmeyerFlask15ppmCapSpline;
    public Spline m_OpenErlenmeyerFlaskSampleCapSpline;

    public Spline m_SpoidSpline;
    public Spline m_FlaskSpline;
    /// <summary>
    /// Reused for every tool-to-slot move. MoveObjectToTarget moves its StartAnchor and EndAnchor
    /// before each tween, reshaping this shared spline.
    /// </summary>
    public Spline m_DefaultSpline;
    /// <summary>
    /// Shared by the pick-up, set-down, waste and return flights. Each caller moves the anchors
    /// first, so two of these flights running together would reshape each other's path.
    /// </summary>
    public Spline m_ObjectToCameraSpline;

    public enum ToolType
    {
        NONE = -1,
        DISH = 0,
        SPOON,
        SPOID,
        FLASK,
        BEAKER,
        CYLINDER,
        DISTILLEDWATER,
        PIPETTE,
        SAMPLE
    };

    float m_LaboratoryScaleFactor;

    bool m_InteractionMode = true;
    bool m_CoverSate;

    /// <summary>
    /// Runs once, from CompleteAction after a waste bottle cover has closed, and is cleared right
    /// after. Set through SetCallback.
    /// </summary>
    UnityAction m_DoneAction;

    Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();

    /// <summary>
    /// Transforms snapshotted in PrepareSubstage (flasks, caps, droppers and the two waste covers).
    /// FinalizeSubstage writes them back in the same order.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    /// <summary>
    /// Residue object i is placed on ObjectLocationControl slot 43 + i, so three residues occupy
    /// slots 43, 44 and 45.
    /// </summary>
    private const int RESERVATION_POS_INDEX = 43;

    //Highlight
    bool m_ObjectHighlighted;

    //Mouse drag
    bool m_DragStarted, m_MessageBoxClose;
    /// <summary>
    /// The flask currently held at the camera. The waste chain pours from this object and later
    /// returns it.
    /// </summary>
    GameObject m_HoldObject;
    /// <summary>
    /// The held flask's name is kept separately. OnMovePositionClickEvent finds the flask by this
    /// name under the camera holder, and clicks on an object with this name are ignored while
    /// holding.
    /// </summary>
    string m_HoldObjectName, m_MoveObjectPositionName;
    /// <summary>
    /// m_FirstSelectObject is the tool or flask picked for a move. m_LastSelectObject is the waste
    /// bottle root whose FlaskPosition child sets the pouring pose. m_SelectedCoverObject is the
    /// cover opened before a pour and closed after it.
    /// </summary>
    GameObject m_FirstSelectObject, m_LastSelectObject, m_SelectedCoverObject;

    /// <summary>
    /// Slot chosen for the current tool move. MoveToCompleted reads it to register where the tool
    /// ended up.
    /// </summary>
    GameObject m_CurrentTargetObj;
    List<string> m_ObjectNameList = new List<string>();

    /// <summary>
    /// Each flag is true while that flask's cap is off. OnCapClickEvent toggles it, GetCapState
    /// reads it and FinalizeSubstage clears it.
    /// </summary>
    bool m_ErlenmeyerFlaskBlankCapOpenState, m_ErlenmeyerFlask5ppmCapOpenState, m_ErlenmeyerFlask10ppmCapOpenState, m_ErlenmeyerFlask15ppmCapOpenState, m_ErlenmeyerFlaskSampleCapOpenState;

    bool ErlenmeyerFlaskBlankCapOpenState
    {
        get { return m_ErlenmeyerFlaskBlankCapOpenState; }
        set { m_ErlenmeyerFlaskBlankCapOpenState = value; }
    }

    bool ErlenmeyerFlask5ppmCapOpenState
    {
        get { return m_ErlenmeyerFlask5ppmCapOpenState; }
        set { m_ErlenmeyerFlask5ppmCapOpenState = value; }
    }

    bool ErlenmeyerFlask10ppmCapOpenState
    {
        get { return m_ErlenmeyerFlask10ppmCapOpenState; }
        set { m_ErlenmeyerFlask10ppmCapOpenState = value; }
    }

    bool ErlenmeyerFlask15ppmCapOpenState
    {
        get { return m_ErlenmeyerFlask15ppmCapOpenState; }
        set { m_ErlenmeyerFlask15ppmCapOpenState = value; }
    }

    bool ErlenmeyerFlaskSampleCapOpenState
    {
        get { return m_ErlenmeyerFlaskSampleCapOpenState; }
        set { m_ErlenmeyerFlaskSampleCapOpenState = value; }
    }

    bool m_ObjectMoving, m_CapMoving;
    ToolType m_ToolType = ToolType.NONE;

    bool ObjectMoving
    {
        get { return m_ObjectMoving; }
        set { m_ObjectMoving = value; }
    }

    bool CapMoving
    {
        get { return m_CapMoving; }
        set { m_CapMoving = value; }
    }

    /// <summary>
    /// Euler targets for a flask being set down: the fume hood pose, the UV-VIS bench pose and the
    /// default zero pose. MoveObjectToSelectPosition picks one by the target's name.
    /// </summary>
    Vector3 m_FumeHoodRotate = new Vector3(-90f, 0.0f, 90f);
    Vector3 m_TableRotate = new Vector3(-90f, 0f, 0f);
    Vector3 m_UVVISTableRotate = new Vector3(-90f, 0f, -90f);
    Vector3 m_MoveObjectRotation = Vector3.zero;
    /// <summary>
    /// Flask rotation saved when a waste bottle is clicked. It is restored while the emptied flask
    /// flies back to the camera.
    /// </summary>
    Vector3 m_SelectWasteObjectOriginRotate = Vector3.zero;

    void Start()
    {

    }

    /// <summary>
    /// Sets up the step: toggles instrument and glassware visibility, snapshots transforms, seeds
    /// the standard flasks' liquid and attaches interaction components. Each call appends to
    /// m_OriginTransformList and adds a button listener, so it is meant to be paired with
    /// FinalizeSubstage, which removes that listener.
    /// </summary>
    public void PrepareSubstage()
    {
        m_CoverSate = false;
        m_MessageBoxClose = false;
        m_ToolType = ToolType.NONE;
        m_PelraRixToolbarPanel.SetActive(true);

        m_FTIR.SetActive(false);
        m_FTIRMonitor.SetActive(false);

        m_UVVIS.SetActive(true);
        m_FlaskGroupObj.SetActive(true);
        m_UVVISMonitor.SetActive(true);
        m_UVVISGroup.SetActive(true);
        m_UVVIS_Monitor_Canvas.SetActive(false);

        m_Hood1Obj.SetActive(false);
        m_Hood2Obj.SetActive(false);

        // The glove-hand child of every flask is hidden so none shows when a flask appears. Of the
        // flasks and caps, only the sample flask and its cap start visible.
        m_ErlenmeyerFlaskBlank.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlaskBlank.SetActive(false);
        m_ErlenmeyerFlask5ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask5ppm.SetActive(false);
        m_ErlenmeyerFlask10ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask10ppm.SetActive(false);
        m_ErlenmeyerFlask15ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask15ppm.SetActive(false);
        m_ErlenmeyerFlaskSample.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlaskSample.SetActive(true);

        m_ErlenmeyerFlaskBlank_Cap.SetActive(false);
        m_ErlenmeyerFlask5ppm_Cap.SetActive(false);
        m_ErlenmeyerFlask10ppm_Cap.SetActive(false);
        m_ErlenmeyerFlask15ppm_Cap.SetActive(false);
        m_ErlenmeyerFlaskSample_Cap.SetActive(true);

        m_CuvetteBlank.SetActive(false);
        m_Cuvette5ppm.SetActive(false);
        m_Cuvette10ppm.SetActive(false);
        m_Cuvette15ppm.SetActive(false);
        m_CuvetteSample.SetActive(false);

        m_Spoid.SetActive(false);
        m_Spoid_5ppm.SetActive(false);
        m_Spoid_10ppm.SetActive(false);
        m_Spoid_15ppm.SetActive(false);
        m_Spoid_sample.SetActive(false);


        // Each snapshot stores world position, Euler angles and parent. This lets FinalizeSubstage
        // undo reparenting to the camera holder, table, hoods, UV-VIS group or laboratory.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskBlank, m_ErlenmeyerFlaskBlank.transform.position, m_ErlenmeyerFlaskBlank.transform.eulerAngles, m_ErlenmeyerFlaskBlank.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask5ppm, m_ErlenmeyerFlask5ppm.transform.position, m_ErlenmeyerFlask5ppm.transform.eulerAngles, m_ErlenmeyerFlask5ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask10ppm, m_ErlenmeyerFlask10ppm.transform.position, m_ErlenmeyerFlask10ppm.transform.eulerAngles, m_ErlenmeyerFlask10ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask15ppm, m_ErlenmeyerFlask15ppm.transform.position, m_ErlenmeyerFlask15ppm.transform.eulerAngles, m_ErlenmeyerFlask15ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskSample, m_ErlenmeyerFlaskSample.transform.position, m_ErlenmeyerFlaskSample.transform.eulerAngles, m_ErlenmeyerFlaskSample.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskBlank_Cap, m_ErlenmeyerFlaskBlank_Cap.transform.position, m_ErlenmeyerFlaskBlank_Cap.transform.eulerAngles, m_ErlenmeyerFlaskBlank_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask5ppm_Cap, m_ErlenmeyerFlask5ppm_Cap.transform.position, m_ErlenmeyerFlask5ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask5ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask10ppm_Cap, m_ErlenmeyerFlask10ppm_Cap.transform.position, m_ErlenmeyerFlask10ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask10ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask15ppm_Cap, m_ErlenmeyerFlask15ppm_Cap.transform.position, m_ErlenmeyerFlask15ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask15ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskSample_Cap, m_ErlenmeyerFlaskSample_Cap.transform.position, m_ErlenmeyerFlaskSample_Cap.transform.eulerAngles, m_ErlenmeyerFlaskSample_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid, m_Spoid.transform.position, m_Spoid.transform.eulerAngles, m_Spoid.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_5ppm, m_Spoid_5ppm.transform.position, m_Spoid_5ppm.transform.eulerAngles, m_Spoid_5ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_10ppm, m_Spoid_10ppm.transform.position, m_Spoid_10ppm.transform.eulerAngles, m_Spoid_10ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_15ppm, m_Spoid_15ppm.transform.position, m_Spoid_15ppm.transform.eulerAngles, m_Spoid_15ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_sample, m_Spoid_sample.transform.position, m_Spoid_sample.transform.eulerAngles, m_Spoid_sample.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBottleAcidCover, m_WasteBottleAcidCover.transform.position, m_WasteBottleAcidCover.transform.eulerAngles, m_WasteBottleAcidCover.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBoxCover, m_WasteBoxCover.transform.position, m_WasteBoxCover.transform.eulerAngles, m_WasteBoxCover.transform.parent.gameObject));

        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        // The blank is grey (64/255 per channel) with alpha 15/255. The 5, 10 and 15 ppm standards
        // are yellow with alpha 30/255, 40/255 and 50/255, so colour depth rises with
        // concentration.
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 0.05882353f);

        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = new Color(255f / 255f, 255 / 255f, 0f, 30f / 255f);

        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = new Color(255f / 255f, 255 / 255f, 0f, 40f / 255f);

        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = new Color(255f / 255f, 255 / 255f, 0f, 50f / 255f);

        // FinalizeSubstage removes this listener. Without that pairing, a second PrepareSubstage
        // would register the close handler twice.
        Button buttonObj = m_MessageButtonObj.GetComponent<Button>();
        buttonObj.onClick.AddListener(OnClickWarningPopupCloseButton);

        // Each residue goes to reserved slot 43 + i. Any slot already holding its name is blanked
        // first so the name is registered only once. For example, a residue recorded at slot 12
        // has slot 12 cleared and then slot 43 set.
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            m_ExperimentResidueObjList[i].transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[RESERVATION_POS_INDEX + i];
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_ExperimentResidueObjList[i].name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_ExperimentResidueObjList[i].name)] = string.Empty;
            }
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(RESERVATION_POS_INDEX + i, m_ExperimentResidueObjList[i].name);
        }

        // The flasks, the waste box and the first three residues each get a click controller, a
        // hover manager and a mesh collider. Every child of the waste bottle group gets the same,
        // which is why OnClickEvent matches caps, funnels and rings by name alongside each bottle.
        foreach (GameObject obj in new List<GameObject>() { m_ExperimentResidueObjList[0], m_ExperimentResidueObjList[1], m_ExperimentResidueObjList[2],
        m_ErlenmeyerFlaskBlank, m_ErlenmeyerFlask5ppm, m_ErlenmeyerFlask10ppm, m_ErlenmeyerFlask15ppm, m_ErlenmeyerFlaskSample, m_WasteBoxObj })
        {
            EnableObjectsClickController(obj, true);
        }

        for (int i = 0; i < m_WasteBottleGroupObj.transform.childCount; i++)
        {
            GameObject obj = m_WasteBottleGroupObj.transform.GetChild(i).gameObject;
            EnableObjectsClickController(obj, true);
        }

        // Caps get the separate cap click controller instead of the tool controller used above,
        // plus hover and collider.
        foreach (GameObject obj in new List<GameObject>() { m_ErlenmeyerFlaskBlank_Cap, m_ErlenmeyerFlask5ppm_Cap, m_ErlenmeyerFlask10ppm_Cap,
            m_ErlenmeyerFlask15ppm_Cap, m_ErlenmeyerFlaskSample_Cap  })
        {
            EnableCapObjectClickController(obj, true);
        }
    }

    /// <summary>
    /// Returns the step to its starting state: clears cap flags, resets the toolbar move item,
    /// reports results, restores every snapshotted transform and the standards' liquid, and hides
    /// the UV-VIS group. The evaluation flags are not reset here, so UpdateStatus reports what was
    /// achieved during this run.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_CoverSate = false;
        m_MessageBoxClose = false;

        ErlenmeyerFlaskBlankCapOpenState = false;
        ErlenmeyerFlask5ppmCapOpenState = false;
        ErlenmeyerFlask10ppmCapOpenState = false;
        ErlenmeyerFlask15ppmCapOpenState = false;
        ErlenmeyerFlaskSampleCapOpenState = false;
        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
        m_PelraRixToolbarPanel.SetActive(false);
        UpdateStatus();

        // Parent is assigned after position and rotation. Assigning transform.parent keeps world
        // values, so the object stays at the snapshot pose. Scale is written only when the record
        // holds a nonzero scale.
        foreach (var temp in m_OriginTransformList)
        {
            temp.Object.transform.position = temp.Position;
            temp.Object.transform.eulerAngles = temp.EulerAngle;

            if (temp.ParentObject != null)
            {
                temp.Object.transform.parent = temp.ParentObject.transform;
            }

            if (temp.LocalScale != Vector3.zero)
            {
                temp.Object.transform.localScale = temp.LocalScale;
            }
        }

        // Slot bookkeeping is rebuilt only after the objects are back in place.
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        m_ErlenmeyerFlaskBlank.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask5ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask10ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask15ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlaskSample.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);

        // Running pour and rotate coroutines and tweens are stopped, so no callback moves objects
        // after the reset.
        StopAllCoroutines();
        Tween.StopAll();

        // A move stopped above never reaches its completion, so what that would release is
        // released here: the camera lock, the wiper hidden for the spoon and the selection.
        m_CameraDirector.GetComponent<GCameraDirector>().UnLock();
        if (m_FirstSelectObject != null && m_FirstSelectObject.name == "Spoon")
        {
            m_Spoon_WiperObj.SetActive(true);
        }
        m_FirstSelectObject = null;

        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        // Standard flasks drained during the run get their original level and colour back. The
        // sample flask's level is not touched here.
        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = new Color(64f / 255f, 64f / 255f, 64f / 255f, 0.05882353f);

        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = new Color(255f / 255f, 255 / 255f, 0f, 30f / 255f);

        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = new Color(255f / 255f, 255 / 255f, 0f, 40f / 255f);

        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = new Color(255f / 255f, 255 / 255f, 0f, 50f / 255f);

        m_UVVISGroup.SetActive(false);
        m_UVVIS_Monitor_Canvas.SetActive(false);

        Button buttonObj = m_MessageButtonObj.GetComponent<Button>();
        buttonObj.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Enabling gives a constant yellow outline with tweening turned off. Disabling switches the
    /// Highlighter component itself off and clears the constant flag.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter temp = obj.GetComponent<Highlighter>();
        temp.enabled = enable;
        temp.tween = !enable;
        temp.constant = enable;
        temp.constantColor = Color.yellow;
    }

    /// <summary>
    /// When enabling, adds a MeshCollider if none exists (a new component starts enabled);
    /// otherwise it only re-enables the existing one. Disabling never removes the collider, so
    /// raycasts simply stop hitting it.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            if ((obj.GetComponent<MeshCollider>() == null))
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
            if ((obj.GetComponent<MeshCollider>() != null))
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }

    /// <summary>
    /// Attaches or removes the cap click controller, then does the same for the hover manager and
    /// the collider. DestroyImmediate removes the component within this call, so a GetComponent
    /// later in the same frame already finds nothing.
    /// </summary>
    public void EnableCapObjectClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if ((obj.GetComponent<PracticeCapObjectClickControl>() == null))
            {
                obj.AddComponent<PracticeCapObjectClickControl>();
            }
        }
        else
        {
            if ((obj.GetComponent<PracticeCapObjectClickControl>() != null))
            {
                DestroyImmediate(obj.GetComponent<PracticeCapObjectClickControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
        EnableObjectsMeshCollider(obj, enable);
    }

    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if ((obj.GetComponent<ObjectMouseOverManager>() == null))
            {
                obj.AddComponent<ObjectMouseOverManager>();
            }
        }
        else
        {
            if ((obj.GetComponent<ObjectMouseOverManager>() != null))
            {
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    /// <summary>
    /// Any ObjectDragControl is removed first, whether enabling or disabling, so a drag controller
    /// never coexists with the click controller. The click controller, hover manager and collider
    /// then follow the enable flag.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if ((obj.GetComponent<ObjectDragControl>() != null))
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            if ((obj.GetComponent<ToolObjectClickControl>() == null))
            {
                obj.AddComponent<ToolObjectClickControl>();
            }
        }
        else
        {
            if ((obj.GetComponent<ToolObjectClickControl>() != null))
            {
                DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
        EnableObjectsMeshCollider(obj, enable);
    }

    /// <summary>
    /// Same pattern as EnableObjectsClickController but with the move-position controller. It is
    /// applied to table target slots so they become clickable destinations.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        if ((obj.GetComponent<ObjectDragControl>() != null))
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            if ((obj.GetComponent<MovePositionClickControl>() == null))
            {
                obj.AddComponent<MovePositionClickControl>();
            }
        }
        else
        {
            if ((obj.GetComponent<MovePositionClickControl>() != null))
            {
                DestroyImmediate(obj.GetComponent<MovePositionClickControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
        EnableObjectsMeshCollider(obj, enable);
    }

    /// <summary>
    /// Holds a single action; calling again replaces any action still pending.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Handles a click on a scene object, starting from the toolbar's move state. In HOLD_READY
    /// only a flask with its cap off can be picked up. In HOLD_OBJECT a click on the held flask is
    /// ignored. Otherwise the click selects a tool or flask, or, in LAY_READY, starts pouring the
    /// held flask into a waste bottle.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        //Hold 상태
        switch (state)
        {
            // GetCapState returns false for a closed cap and for any name it does not list, and
            // either case shows a warning. The camera is locked before the flight to the holder
            // and unlocked in MoveObjectToCameraCompleted.
            case ToolbarButtonState.HOLD_READY:
                if (obj.name.Contains("Erlenmeyer Flask"))
                {
                    if (!GetCapState(obj) && obj.name.Contains("Erlenmeyer Flask"))
                    {
                        ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                        return;
                    }

                    m_HoldObject = obj;
                    m_HoldObjectName = obj.name;
                    GCameraDirector cameraCS = m_CameraDirector.GetComponent<GCameraDirector>();
                    cameraCS.Lock();
                    MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                }
                else
                {
                    ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                    return;
                }

                return;
            // 수행 모드
            case ToolbarButtonState.HOLD_OBJECT:
                //하나의 오브젝트를 들고 있을 때는 2번째 오브젝트는 클릭 할 수 없게 한다.
                if (m_HoldObjectName == obj.name)
                    return;

                break;
        }

        //중복 선택을 허용하지 않는다. 동일한 오브젝트의 hold 상태도 방지한다.
        if (m_FirstSelectObject == obj)
        {
            // Clicking the current selection again cancels it: its outline goes off and every
            // target focus is hidden.
            HighlightObj(m_FirstSelectObject, false);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_FirstSelectObject = null;
            return;
        }
        else
        {
            bool isTool = true;
            switch (obj.name)
            {
                case "D.T1.1":
                case "Potassium":
                case "Spoon":
                    // Only one selection is allowed at a time. Picking a second object shows a
                    // warning and leaves the first one selected.
                    if (m_FirstSelectObject != null)
                    {
                        ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        return;
                    }

                    m_FirstSelectObject = obj;

                    // Each of the three target slots is offered only if it is free, meaning its
                    // slot name is empty. A free slot is outlined and given a move-position
                    // controller so it can be clicked as the destination.
                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[0].name)) == string.Empty)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[0].name)].GetComponent<Highlighter>().enabled = true;
                        EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[0].name)], true);
                    }

                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[1].name)) == string.Empty)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[1].name)].GetComponent<Highlighter>().enabled = true;
                        EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[1].name)], true);
                    }

                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[2].name)) == string.Empty)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[2].name)].GetComponent<Highlighter>().enabled = true;
                        EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[2].name)], true);
                    }

                    HighlightObj(obj, true);
                    break;
                case "Erlenmeyer Flask Blank":
                case "Erlenmeyer Flask 5ppm":
                case "Erlenmeyer Flask 10ppm":
                case "Erlenmeyer Flask 15ppm":
                case "Erlenmeyer Flask Sample":
                    // Flasks are only selected and outlined here. Picking a flask up happens only
                    // in the HOLD_READY branch above, and OnMovePositionClickEvent moves only the
                    // three tools.
                    if (m_FirstSelectObject != null)
                    {
                        ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        return;
                    }

                    m_FirstSelectObject = obj;
                    HighlightObj(obj, true);
                    break;
                case "WasteBox":

                    // With no held flask name nothing happens. In LAY_READY the waste box only
                    // shows a warning and is never used as a pour target.
                    if (m_HoldObjectName == string.Empty)
                        return;

                    if (state == ToolbarButtonState.LAY_READY)
                    {
                        ShowWarningMessageBox("사용한 용액은 폐액통에 폐기해야 합니다. 다시 이동시키세요.");
                        return;
                    }

                    break;

                case "WastLiquidBottle":
                case "WasteLiquidBottle_Cap":
                    {
                        if (m_HoldObjectName == string.Empty)
                            return;

                        // Pouring starts only in LAY_READY and only if the held flask's level is
                        // above 0. The flask's rotation is saved for the return flight, and
                        // opening the cover continues the chain through CompleteCoverRotation.
                        if (state == ToolbarButtonState.LAY_READY)
                        {
                            GameObject waste = m_HoldObject;
                            LiquidVolumeFX.LiquidVolume liquidVolumeObj = waste.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                            if (liquidVolumeObj.level <= 0.0f)
                            {
                                ShowWarningMessageBox("플라스크에 폐기할 용액이 없습니다. 다시 이동시키세요.");
                                return;
                            }

                            m_SelectWasteObjectOriginRotate = m_HoldObject.transform.eulerAngles;

                            //뚜껑을 사이드 회전해준다.
                            string strCover = obj.name + "_Cover";

                            // A clicked part whose name contains WasteLiquidBottle_ is treated as
                            // a child of the bottle root, so its parent is used. The bare bottle
                            // object is the root itself.
                            if (obj.name.Contains("WasteLiquidBottle_"))
                            {
                                m_LastSelectObject = obj.transform.parent.gameObject;
                            }
                            else
                            {
                                m_LastSelectObject = obj;
                            }

                            // The cover is looked up as a child of the bottle root, named after
                            // the root plus "_Cover".
                            strCover = m_LastSelectObject.name + "_Cover";
                            m_SelectedCoverObject = m_LastSelectObject.transform.Find(strCover).gameObject;
                            RotateWasteBottleCoverObj(m_SelectedCoverObject, true);
                            // This bottle leaves LIQUID_ARRANGEMENT false. Among the waste
                            // bottles, only the acid bottle case sets it true.
                            SingleSceneObject<GEvaluationUVVIS>.G.LIQUID_ARRANGEMENT = false;
                        }
                    }
                    break;
                //산성용액 컵
                case "WasteLiquidBottle_Acid":
                case "WasteLiquidBottle_Acid_Cap":
                case "WasteLiquidBottle_Acid_Cap_Holder":
                case "WasteLiquidBottle_Acid_Funnel":
                case "WasteLiquidBottle_Acid_Funnel_Ring1":
                case "WasteLiquidBottle_Acid_Funnel_Ring2":
                case "WasteLiquidBottle_Acid_Cover":
                    {
                        if (m_HoldObjectName == string.Empty)
                            return;

                        if (state == ToolbarButtonState.LAY_READY)
                        {
                            GameObject waste = m_HoldObject;
                            LiquidVolumeFX.LiquidVolume liquidVolumeObj = waste.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                            if (liquidVolumeObj.level <= 0.0f)
                            {
                                ShowWarningMessageBox("플라스크에 폐기할 용액이 없습니다. 다시 이동시키세요.");
                                return;
                            }

                            m_SelectWasteObjectOriginRotate = m_HoldObject.transform.eulerAngles;

                            if (obj.name.Contains("WasteLiquidBottle_Acid_"))
                            {
                                m_LastSelectObject = obj.transform.parent.gameObject;
                            }
                            else
                            {
                                m_LastSelectObject = obj;
                            }

                            // The acid bottle uses the fixed cover field rather than a name
                            // lookup. CompleteCoverRotation then takes that cover's parent as the
                            // object holding FlaskPosition.
                            m_SelectedCoverObject = m_WasteBottleAcidCover;

                            //뚜껑을 사이드 회전해준다.
                            RotateWasteBottleCoverObj(m_WasteBottleAcidCover, true);
                            // Sets the flag that UpdateStatus reports as the LIQUID.ARRANGEMENT
                            // result.
                            SingleSceneObject<GEvaluationUVVIS>.G.LIQUID_ARRANGEMENT = true;
                        }
                    }
                    break;


                //염기용액 폐기병
                case "WasteLiquidBottle_Alkali":
                case "WasteLiquidBottle_Alkali_Cover":
                case "WasteLiquidBottle_Alkali_Cap":
                case "WasteLiquidBottle_Alkali_Cap_Holder":
                case "WasteLiquidBottle_Alkali_Funnel":
                case "WasteLiquidBottle_Alkali_Funnel_Ring1":
                case "WasteLiquidBottle_Alkali_Funnel_Ring2":
                //유기용매 폐기병
                case "WasteLiquidBottle_WasteOrganicSolvent":
                case "WasteLiquidBottle_WasteOrganicSolvent_Cover":
                case "WasteLiquidBottle_WasteOrganicSolvent_Funnel":
                case "WasteLiquidBottle_WasteOrganicSolvent_Cap":
                case "WasteLiquidBottle_WasteOrganicSolvent_Cap_Holder":
                case "WasteLiquidBottle_WasteOrganicSolvent_Funnel_Ring1":
                case "WasteLiquidBottle_WasteOrganicSolvent_Funnel_Ring2":
                //할로겐족 폐기병
                case "WasteLiquidBottle_Halogenatied":
                case "WasteLiquidBottle_Halogenatied_Cap":
                case "WasteLiquidBottle_Halogenatied_Cap_Holder":
                case "WasteLiquidBottle_Halogenatied_Funnel":
                case "WasteLiquidBottle_Halogenatied_Funnel_Ring1":
                case "WasteLiquidBottle_Halogenatied_Funnel_Ring2":
                case "WasteLiquidBottle_Halogenatied_Cover":
                    {
                        if (m_HoldObjectName == string.Empty)
                            return;

                        if (state == ToolbarButtonState.LAY_READY)
                        {
                            GameObject waste = m_HoldObject;
                            LiquidVolumeFX.LiquidVolume liquidVolumeObj = waste.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                            if (liquidVolumeObj.level <= 0.0f)
                            {
                                ShowWarningMessageBox("플라스크에 폐기할 용액이 없습니다. 다시 이동시키세요.");
                                return;
                            }

                            m_SelectWasteObjectOriginRotate = m_HoldObject.transform.eulerAngles;

                            //뚜껑을 사이드 회전해준다.
                            string strCover = obj.name + "_Cover";

                            // Any part of the alkali, organic-solvent or halogenated bottle
                            // resolves to its root. The cover is then looked up as that root's
                            // child named after the root plus _Cover.
                            if (obj.name.Contains("WasteLiquidBottle_Alkali_") || obj.name.Contains("WasteLiquidBottle_WasteOrganicSolvent_") || obj.name.Contains("WasteLiquidBottle_Halogenatied_"))
                            {
                                m_LastSelectObject = obj.transform.parent.gameObject;
                            }
                            else
                            {
                                m_LastSelectObject = obj;
                            }

                            strCover = m_LastSelectObject.name + "_Cover";
                            m_SelectedCoverObject = m_LastSelectObject.transform.Find(strCover).gameObject;
                            RotateWasteBottleCoverObj(m_SelectedCoverObject, true);
                            SingleSceneObject<GEvaluationUVVIS>.G.LIQUID_ARRANGEMENT = false;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Handles a click on a target slot. In LAY_READY it sets the held flask down at the slot;
    /// otherwise it flies the selected tool there.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        //1. Hold 상태
        if (state == ToolbarButtonState.LAY_READY)
        {
            // UV-VIS slot Pos11 is outlined and made clickable again if it is still free, so it
            // stays on offer as a set-down spot.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")) == string.Empty)
            {
                SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")].GetComponent<Highlighter>().enabled = true;
                EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")], true);
            }

            // The slot name is stored for MoveObjectToCameraCompleted, which registers the flask
            // there. If no child with the held name exists under the camera holder, nothing moves
            // and the camera is not locked.
            m_MoveObjectPositionName = target.name;
            Transform childholdObj = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);

            if (childholdObj != null)
            {
                GCameraDirector cameraCS = m_CameraDirector.GetComponent<GCameraDirector>();
                cameraCS.Lock();
                MoveObjectToSelectPosition(childholdObj.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }

            return;
        }
        else
        {
            // Only the three tools move here; a selected flask falls through with no effect. Each
            // move hides the slot outlines, clears the tool's outline and raises ObjectMoving
            // before the tween starts.
            if (m_FirstSelectObject != null)
            {
                switch (m_FirstSelectObject.name)
                {
                    case "D.T1.1":
                    case "Potassium":
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        ObjectMoving = true;
                        MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                        break;

                    case "Spoon":
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        ObjectMoving = true;
                        // The wiper is hidden during the flight. MoveToCompleted shows it again at
                        // the spoon's Wiper_Position.
                        ShowHideWiperControl(m_FirstSelectObject, false);
                        MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Flips the matching flag and tweens the cap along its own spline. Because the flag flips
    /// before the tween, GetCapState already reports the new state while the cap is still moving.
    /// Names without _Cap, and caps not listed, are ignored.
    /// </summary>
    public void OnCapClickEvent(GameObject obj)
    {
        if (!obj.name.Contains("_Cap"))
        {
            return;
        }
        switch (obj.name)
        {
            case "Erlenmeyer Flask Blank_Cap":
                ErlenmeyerFlaskBlankCapOpenState = !ErlenmeyerFlaskBlankCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlaskBlankCapSpline, ErlenmeyerFlaskBlankCapOpenState, CompletedCapAction);
                break;
            case "Erlenmeyer Flask 5ppm_Cap":
                ErlenmeyerFlask5ppmCapOpenState = !ErlenmeyerFlask5ppmCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlask5ppmCapSpline, ErlenmeyerFlask5ppmCapOpenState, CompletedCapAction);
                break;
            case "Erlenmeyer Flask 10ppm_Cap":
                ErlenmeyerFlask10ppmCapOpenState = !ErlenmeyerFlask10ppmCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlask10ppmCapSpline, ErlenmeyerFlask10ppmCapOpenState, CompletedCapAction);
                break;
            case "Erlenmeyer Flask 15ppm_Cap":
                ErlenmeyerFlask15ppmCapOpenState = !ErlenmeyerFlask15ppmCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlask15ppmCapSpline, ErlenmeyerFlask15ppmCapOpenState, CompletedCapAction);
                break;
            case "Erlenmeyer Flask Sample_Cap":
                ErlenmeyerFlaskSampleCapOpenState = !ErlenmeyerFlaskSampleCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlaskSampleCapSpline, ErlenmeyerFlaskSampleCapOpenState, CompletedCapAction);
                break;
        }
    }

    /// <summary>
    /// Derives the flask name by removing _Cap, so Erlenmeyer Flask 5ppm_Cap gives Erlenmeyer Flask
    /// 5ppm. Opening moves the cap up to its grandparent and runs the spline 0 to 1. Closing finds
    /// the flask among the cap's siblings, makes it the parent again and runs 1 to 0.
    /// </summary>
    private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, Action<GameObject> callback)
    {
        bool trueState = true;
        string parentName = obj.name.ToString().Replace("_Cap", string.Empty);

        if (state == false)
        {
            obj.transform.parent = obj.transform.parent.Find(parentName);
            Tween.Spline(spline, obj.transform, 1.0f, 0.0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
        else if (state == trueState)
        {
            obj.transform.parent = obj.transform.parent.parent;
            Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
    }

    /// <summary>
    /// Points StartAnchor at the object and EndAnchor at the slot's stored position. The
    /// TableTargetLocationControl index is used directly into ObjectLocationControl.posList, so
    /// both lists must share the same indexing.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        SplineAnchor[] childs = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor child in childs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = obj.transform.position;
            }

            if (child.name == "EndAnchor")
            {
                int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                child.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Finishes a tool move: lowers ObjectMoving, blanks the tool's previous slot, registers the
    /// tool at the target slot and sets that tool's evaluation flag. The argument is read as the
    /// moved tool by its name.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        ObjectMoving = false;

        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int targetListIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        // The slot is stored under the moved tool's own name, so a selection changed while the
        // tween runs does not matter here.
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(targetListIndex, target.name);

        switch (target.name)
        {
            case "Potassium":
                SingleSceneObject<GEvaluationUVVIS>.G.TABLE_SAMPLE_ARRANGEMENT = true;
                break;
            case "D.T1.1":
                SingleSceneObject<GEvaluationUVVIS>.G.TABLE_DISH_ARRANGEMENT = true;
                break;
            case "Spoon":
                ShowHideWiperControl(target, true);
                SingleSceneObject<GEvaluationUVVIS>.G.TABLE_SPOON_ARRANGEMENT = true;
                break;
        }

        // The selection is cleared here rather than at the click, so it stays set for the whole
        // flight.
        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Reparents the flask to the camera holder before the 1 s flight so it travels with the
    /// camera. Over the same second it shrinks to 0.1 of its scale, so a local scale of 1 ends at
    /// 0.1.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] childs = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor child in childs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = obj.transform.position;
            }

            if (child.name == "EndAnchor")
            {
                child.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(AnimationScale(obj, 1f, true, null));
    }

    /// <summary>
    /// Return flight after pouring. It works like MoveObjectToMainCamera but takes 1.5 s, and it
    /// also turns the flask back to the rotation saved when the bottle was clicked, over 2 s.
    /// </summary>
    private void MoveWasteObjectToMainCamera(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] childs = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor child in childs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = obj.transform.position;
            }

            if (child.name == "EndAnchor")
            {
                child.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        StartCoroutine(RotateObj(obj, m_SelectWasteObjectOriginRotate, null));
        StartCoroutine(AnimationScale(obj, DEFAULT_MOVE_TIME, true));
    }

    /// <summary>
    /// Sets a held flask down at a clicked slot. The parent is chosen by the target's name, the
    /// flight takes 1 s, the scale grows 10x to undo the pick-up shrink (0.1 back to 1), and the
    /// rotation goes to that place's pose.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] childs = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor child in childs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = obj.transform.position;
            }

            if (child.name == "EndAnchor")
            {
                child.gameObject.transform.position = target.transform.position;
            }
        }

        // Parent matching uses names with a leading space (" Hood1", " Hood2"), while the rotation
        // choice below matches Hood1 and Hood2 without the space.
        if (target.name.Contains(" Hood1"))
        {
            obj.transform.parent = m_Hood1Obj.transform;
        }
        else if (target.name.Contains(" Hood2"))
        {
            obj.transform.parent = m_Hood2Obj.transform;
        }
        else if (target.name.Contains("UVVIS "))
        {
            obj.transform.parent = m_UVVISGroup.transform;
        }
        else
        {
            obj.transform.parent = m_TableObj.transform;
        }

        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, 1.0f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(AnimationScale(obj, 1f));

        if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        }
        else if (target.name.Contains("UVVIS "))
        {
            StartCoroutine(RotateObj(obj, m_UVVISTableRotate, null));
        }
        else
        {
            StartCoroutine(RotateObj(obj, m_MoveObjectRotation, null));
        }
    }

    /// <summary>
    /// Flies the held flask to the bottle's FlaskPosition child, reparented to the laboratory. Over
    /// 1.5 s it grows 10x back to table size, for example from 0.1 to 1.
    /// </summary>
    private void MoveObjectToWasteHopper(GameObject obj, GameObject targetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] childs = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor child in childs)
        {
            if (child.name == "StartAnchor")
            {
                child.gameObject.transform.position = obj.transform.position;
            }

            if (child.name == "EndAnchor")
            {
                Vector3 targetPos = targetObj.transform.Find("FlaskPosition").position;
                child.gameObject.transform.position = targetPos;
            }
        }

        obj.transform.parent = m_LaboratoryObj.transform;
        Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(AnimationScale(obj, DEFAULT_MOVE_TIME, false));
    }

    private void RotateWasteBoxCoverObj(GameObject obj, bool rotating)
    {
        //뚜껑 열기
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, -180.0f, 0.0f), false, rotating, CompleteCoverRotation));
        }
        //뚜껑 닫기
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(0.0f, -180.0f, 0.0f), false, rotating, null));
        }
    }

    /// <summary>
    /// Opening turns the cover to (0, 0, -180) and then calls CompleteCoverRotation to continue the
    /// pour. Closing turns it to (-90, 0, -180) and then calls CompleteAction, which ends the
    /// chain. Both pass state as true, so both callbacks run.
    /// </summary>
    private void RotateWasteBottleCoverObj(GameObject obj, bool rotating)
    {
        //뚜껑 열기
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(0.0f, 0.0f, -180.0f), true, rotating, CompleteCoverRotation));
        }
        //뚜껑 닫기
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, 0.0f, -180.0f), true, rotating, CompleteAction));
        }
    }

    /// <summary>
    /// Eases toward endPos by lerping from the current rotation each frame, so motion slows near
    /// the end. For example, with 0.02 s frames the first factor is 0.01. Once elapsed time passes
    /// 2 s the factor exceeds 1, Lerp clamps it, and the last frame lands exactly on the target.
    /// The callback runs only when state is true.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, Action<GameObject, bool> callback)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (state && callback != null)
        {
            callback(obj, rotating);
        }
    }

    /// <summary>
    /// Same easing as the overload above, without the state gate. The callback receives the rotated
    /// object.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback)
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
    /// Lerps either level or turbulence2 from startValue to endValue. Only the x of Vector3.Lerp is
    /// used, and Lerp clamps the factor, so the last frame sets endValue exactly. For example,
    /// draining 0.6352 to 0 over 2 s gives about 0.3176 after 1 s. The callback receives the
    /// LiquidVolume's parent, which the waste chain treats as the flask.
    /// </summary>
    private IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;
        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            var value = Vector3.Lerp(new Vector3(startValue, 0f, 0f), new Vector3(endValue, 0f, 0f), elapsedTime / totalTime).x;

            if (islevel)
            {
                liquidVolume.level = value;
            }
            else
            {
                liquidVolume.turbulence2 = value;
            }

            yield return null;
        }

        if (callback != null)
        {
            callback(liquidVolume.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Scales from the current local scale to 0.1x (isCamera) or 10x over totalTime. The final
    /// scale is written after the loop, so frame timing cannot leave it short of the target.
    /// </summary>
    private IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera = false, Action callback = null)
    {
        float elapsedTime = 0.0f;
        Vector3 originScale = target.transform.localScale;
        Vector3 moveScale = isCamera ? target.transform.localScale * MIN_LIQUIDVOLUME_TURBULENCE : target.transform.localScale * 10f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            target.transform.localScale = Vector3.Lerp(originScale, moveScale, elapsedTime / totalTime);
            yield return null;
        }

        target.transform.localScale = moveScale;

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Completion handler for both pick-up and set-down. The state is read once, so only one branch
    /// runs even though the first branch calls OnMoveObjectCompleted. Pick-up centres the flask on
    /// the holder, frees its old slot and offers UV-VIS Pos11. Set-down registers the flask at the
    /// stored slot, clears m_HoldObject and sets LIQUID_ARRANGEMENT. The camera is unlocked in
    /// every case.
    /// </summary>
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (state == ToolbarButtonState.HOLD_READY)
        {
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }

            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")) == string.Empty)
            {
                SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")].GetComponent<Highlighter>().enabled = true;
                EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")], true);
            }
        }

        if (state == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_HoldObjectName);

            m_MoveObjectPositionName = string.Empty;
            m_HoldObject = null;
            SingleSceneObject<GEvaluationUVVIS>.G.LIQUID_ARRANGEMENT = true;
        }

        GCameraDirector cameraCS = m_CameraDirector.GetComponent<GCameraDirector>();
        cameraCS.UnLock();
    }

    private void CompletedCapAction(GameObject obj)
    {

    }

    /// <summary>
    /// Continues the pour once the cover is open. The cover's parent is taken as the object whose
    /// FlaskPosition the flask flies to.
    /// </summary>
    private void CompleteCoverRotation(GameObject obj, bool rotating)
    {
        MoveObjectToWasteHopper(m_HoldObject, obj.transform.parent.transform.gameObject, m_ObjectToCameraSpline, MoveObjectToWasteHopperCompleted);
    }

    /// <summary>
    /// Last step of a pour. It runs the stored done action once and clears it, so a later pour runs
    /// nothing unless SetCallback is called again.
    /// </summary>
    private void CompleteAction(GameObject obj, bool rotating)
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Tilts the held flask to the bottle's FlaskPosition rotation over 2 s, then starts the drain
    /// in WasteObjectRotateCompleted.
    /// </summary>
    private void MoveObjectToWasteHopperCompleted(GameObject obj)
    {
        //Experiment objs position adjust
        Transform rotationTarget = m_LastSelectObject.transform.Find("FlaskPosition");
        StartCoroutine(RotateObj(m_HoldObject, rotationTarget.eulerAngles, WasteObjectRotateCompleted));
    }

    /// <summary>
    /// Lowers turbulence2 to 0.01, then drains the matching flask from its current level to 0 over
    /// 2 s. An unlisted name starts no drain, so the chain stops with the cover still open and the
    /// flask tilted.
    /// </summary>
    private void WasteObjectRotateCompleted(GameObject obj)
    {
        switch (obj.name)
        {
            case "Erlenmeyer Flask Blank":
                m_ErlenmeyerFlaskBlankLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskBlankLiquidVolume, m_ErlenmeyerFlaskBlankLiquidVolume.level, FILL_FLASK250_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask 5ppm":
                m_ErlenmeyerFlask5ppmLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask5ppmLiquidVolume, m_ErlenmeyerFlask5ppmLiquidVolume.level, FILL_FLASK250_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask 10ppm":
                m_ErlenmeyerFlask10ppmLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask10ppmLiquidVolume, m_ErlenmeyerFlask10ppmLiquidVolume.level, FILL_FLASK250_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask 15ppm":
                m_ErlenmeyerFlask15ppmLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask15ppmLiquidVolume, m_ErlenmeyerFlask15ppmLiquidVolume.level, FILL_FLASK250_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask Sample":
                m_ErlenmeyerFlaskSampleLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskSampleLiquidVolume, m_ErlenmeyerFlaskSampleLiquidVolume.level, FILL_FLASK250_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
        }
    }

    /// <summary>
    /// Sends the emptied flask back to the camera holder.
    /// </summary>
    private void AnimateFlaskLiquidVolumeCompleted(GameObject obj)
    {
        MoveWasteObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveWasteObjectToMainCameraCompleted);
    }

    /// <summary>
    /// Centres the flask on the holder and closes the bottle cover. The cover's rotation callback
    /// then finishes the pour.
    /// </summary>
    private void MoveWasteObjectToMainCameraCompleted(GameObject obj)
    {
        obj.transform.localPosition = Vector3.zero;
        RotateWasteBottleCoverObj(m_SelectedCoverObject, false);
    }

    /// <summary>
    /// True only when the named flask's cap is off; unknown names return false.
    /// </summary>
    private bool GetCapState(GameObject obj)
    {
        bool returnValue = false;
        switch (obj.name)
        {
            case "Erlenmeyer Flask Blank":
                returnValue = ErlenmeyerFlaskBlankCapOpenState;
                break;
            case "Erlenmeyer Flask 5ppm":
                returnValue = ErlenmeyerFlask5ppmCapOpenState;
                break;
            case "Erlenmeyer Flask 10ppm":
                returnValue = ErlenmeyerFlask10ppmCapOpenState;
                break;
            case "Erlenmeyer Flask 15ppm":
                returnValue = ErlenmeyerFlask15ppmCapOpenState;
                break;
            case "Erlenmeyer Flask Sample":
                returnValue = ErlenmeyerFlaskSampleCapOpenState;
                break;
        }

        return returnValue;
    }

    private ToolType GetToolType(GameObject obj)
    {
        if (obj == null)
        {
            return ToolType.NONE;
        }

        if (obj.name.Contains("D."))
            m_ToolType = ToolType.DISH;
        else if (obj.name.Contains("P."))
            m_ToolType = ToolType.SPOID;
        else if (obj.name.Contains("Spoon"))
            m_ToolType = ToolType.SPOON;
        else if (obj.name.Contains("F."))
            m_ToolType = ToolType.FLASK;
        else if (obj.name.Contains("B."))
            m_ToolType = ToolType.BEAKER;
        else if (obj.name.Contains("C."))
            m_ToolType = ToolType.CYLINDER;
        else if (obj.name.Contains("DistilledWater"))
            m_ToolType = ToolType.DISTILLEDWATER;
        else if (obj.name.Contains("Pipette"))
            m_ToolType = ToolType.PIPETTE;
        else if (obj.name.Contains("NitricAcid") || obj.name.Contains("HydrochoricAcid"))
            m_ToolType = ToolType.SAMPLE;
        else
            m_ToolType = ToolType.NONE;

        return m_ToolType;
    }

    /// <summary>
    /// Shows the popup with the given text. OnClickWarningPopupCloseButton hides it again.
    /// </summary>
    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }

    /// <summary>
    /// Reports results to the proctor. TOOL.ARRANGEMENT gets (false, 5, 0) only when the dish,
    /// sample and spoon flags are all set, and (true, 0, 0) otherwise. LIQUID.ARRANGEMENT follows
    /// LIQUID_ARRANGEMENT in the same way.
    /// </summary>
    private void UpdateStatus()
    {
        GEvaluationUVVIS g_eval = SingleSceneObject<GEvaluationUVVIS>.G;

        if (g_eval.TABLE_DISH_ARRANGEMENT && g_eval.TABLE_SAMPLE_ARRANGEMENT && g_eval.TABLE_SPOON_ARRANGEMENT)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("TOOL.ARRANGEMENT", false, 5, 0);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("TOOL.ARRANGEMENT", true, 0, 0);
        }

        if (g_eval.LIQUID_ARRANGEMENT)
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("LIQUID.ARRANGEMENT", false, 5, 0);
        }
        else
        {
            m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryArrangement>().UpdateStatus("LIQUID.ARRANGEMENT", true, 0, 0);
        }
    }

    /// <summary>
    /// Only the spoon has a wiper. The wiper is moved to the spoon's Wiper_Position child before
    /// being shown or hidden; any other name does nothing.
    /// </summary>
    private void ShowHideWiperControl(GameObject obj, bool show)
    {
        GameObject objWiperPos = null;

        switch (obj.name)
        {
            case "Spoon":
                objWiperPos = obj.transform.Find("Wiper_Position").gameObject;
                m_Spoon_WiperObj.transform.position = objWiperPos.transform.position;
                m_Spoon_WiperObj.SetActive(show);
                break;
        }
    }
}
