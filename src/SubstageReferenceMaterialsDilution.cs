/*
 * Animates a guided dilution exercise: a reference-material flask, a colour-reagent flask, two
 * measuring cylinders, a distilled-water bottle and a 5000 pipette are used to fill a blank, a 5
 * ppm, a 10 ppm and a 15 ppm flask. An outside caller runs the public step methods in order. Each
 * step stores a ReferenceMaterialsDilutionStage in m_State and highlights the object to act on,
 * and HighlightObj attaches the click, long-press or button component that fits that object and
 * stage. Input reaches the public handlers, which start Pixelplacement spline tweens, rotation
 * coroutines and LiquidVolume animations whose completion callbacks branch on m_State again. Steps
 * end in CompleteAction, which can close the story message box and fires the single-use action
 * from SetCallback. PrepareSubstage must run first, because it records the transforms and sets the
 * liquid levels that FinalizeSubStage restores.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Pixelplacement;
using HighlightingSystem;

using System.Collections.Generic;
using System.Collections;
using System;

using LiquidVolumeFX;
using UnityEngine.UI;

public partial class SubstageReferenceMaterialsDilution : MonoBehaviour
{
    /// <summary>
    /// m_Pipet5000OriginPos is captured in PrepareSubstage and is the end point
    /// MovePipetToPipetStand sends the pipette back to after a tip is ejected.
    /// m_OriginDistilledWaterPosition is written in MoveToCompleted when the water bottle reaches
    /// its table slot.
    /// </summary>
    private Vector3 m_OriginDistilledWaterPosition, m_Pipet5000OriginPos;
    /// <summary>
    /// Step identifiers kept in m_State. Handlers and completion callbacks switch on the current
    /// value rather than on the click alone, so the same object (the pipette, the water bottle, the
    /// colour-reagent cylinder) does different work depending on which step set the stage. Only the
    /// names are compared. No code here depends on the numeric values. NONE is the value before
    /// PrepareSubstage runs.
    /// </summary>
    public enum ReferenceMaterialsDilutionStage
    {
        NONE = -1,
        PREPARE_SUBSTAGE,
        FLASK1_DEPLOY,
        OPEN_FLASK1_CAP,

        FLASK2_DEPLOY,
        OPEN_FLASK2_CAP,

        FLASK3_DEPLOY,
        OPEN_FLASK3_CAP,

        FLASK4_DEPLOY,
        OPEN_FLASK4_CAP,

        MESSZYLINDER_REFERENCEMATERIALS_DEPLOAY,
        MESSZYLINDER_COLORREAGENT_DEPLOAY,
        DISTILLEDWATER_DEPLOY,

        OPEN_FLASK_REFERENCEMATERIALS_CAP,

        MOVE_PIPETTE_TO_PIPETTETIPS,
        MOVE_PIPETTE_TO_FLASKSTD,
        MOVE_PIPETTE_TO_FLASKSTD2ND,
        MOVE_PIPETTE_TO_FLASKSTD3RD,

        FILL_PIPETTE_BY_FLASKSTD5ML,
        MOVE_PIPETTE_TO_FLASK5PPM,

        FILL_FLASK_BY_FLASKSTD5ML,

        FILL_PIPETTE_BY_FLASKSTD10ML,
        MOVE_PIPETTE_TO_FLASK10PPM,

        FILL_FLASK_BY_FLASKSTD10ML,
        MOVE_PIPETTE_TO_WASTEBASKET,

        MOVE_PIPETTE_TO_FLASK15PPM,

        MOVE_15ML_TO_MESSZYLINDER,
        MOVE_15ML_MESSZYLINDER_TO_FLASK4,

        OPEN_FLASK_COLORREAGENT_CAP,
        
        MOVE_20ML_TO_MESSZYLINDER_BLANK,
        MOVE_20ML_MESSZYLINDER_TO_FLASK1,
        MOVE_DISTILLEDWATER_TO_FLASK1,
        FILL_DISTILLEDWATER_TO_FLASK1,

        MOVE_20ML_TO_MESSZYLINDER_5PPM,
        MOVE_20ML_MESSZYLINDER_TO_FLASK2,
        MOVE_DISTILLEDWATER_TO_FLASK2,
        FILL_DISTILLEDWATER_TO_FLASK2,

        MOVE_20ML_TO_MESSZYLINDER_10PPM,
        MOVE_20ML_MESSZYLINDER_TO_FLASK3,
        MOVE_DISTILLEDWATER_TO_FLASK3,
        FILL_DISTILLEDWATER_TO_FLASK3,

        MOVE_20ML_TO_MESSZYLINDER_15PPM,
        MOVE_20ML_MESSZYLINDER_TO_FLASK4,
        MOVE_DISTILLEDWATER_TO_FLASK4,
        FILL_DISTILLEDWATER_TO_FLASK4,

        FINALIZE_SUBSTAGE
    }

    public GameObject m_CameraDirector;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_GlasswareGroup04;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;

    public GameObject m_FumeHood1Group;

    /// <summary>
    /// Table slot markers offered when a placeable object is selected in OnClick. Each entry's name
    /// is turned into an index by TableTargetLocationControl. That same index is used both in its
    /// m_LocationList and in ObjectLocationControl.posList, so the two lists must stay aligned
    /// index for index.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;
    
    public GameObject m_Spoid;
    public GameObject m_SpoidEmitter;

    public GameObject m_WiperObj;

    public GameObject m_Pipet5000Obj;
    public GameObject m_Pipet5000PlungerObj;
    public GameObject m_Pipet5000EjectorObj;
    public GameObject m_Pipet5000LockObj;

    public GameObject m_PipetTipGreenBlueContainerObj;
    public GameObject m_PipetTipsGreenBlueObj;

    public GameObject m_WasteBasketObj;

    // Target Location Obj List
    public GameObject m_Flask_blank;
    public GameObject m_Flask_5ppm;
    public GameObject m_Flask_10ppm;
    public GameObject m_Flask_15ppm;

    public GameObject m_Flask_blank_Cap;
    public GameObject m_Flask_5ppm_Cap;
    public GameObject m_Flask_10ppm_Cap;
    public GameObject m_Flask_15ppm_Cap;

    public GameObject m_Flask_ReferenceMaterials;
    public GameObject m_Flask_ReferenceMaterials_Cap;
    public GameObject m_Flask_ColorReagent;
    public GameObject m_Flask_ColorReagent_Cap;

    public GameObject m_Messzylinder_ReferenceMaterials;
    public GameObject m_Messzylinder_ReferenceMaterialsEmitter;

    public GameObject m_Messzylinder_ColorReagent;
    public GameObject m_Messzylinder_ColorReagentEmitter;
    
    public GameObject m_DistilledWater;

    public GameObject m_MoveCameraFlaskblankObj;
    public GameObject m_MoveCameraFlask5ppmObj;
    public GameObject m_MoveCameraFlask10ppmObj;
    public GameObject m_MoveCameraFlask15ppmObj;

    public GameObject m_MoveCameraMesszylinder5mlZoomObj;
    public GameObject m_MoveCameraMesszylinder10mlZoomObj;
    public GameObject m_MoveCameraMesszylinder15mlZoomObj;
    public GameObject m_MoveCameraMesszylinder20mlZoomObj;

    public GameObject m_MainCameraObj;

    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;

    // Spline
    public Spline m_DefaultSpline;

    /// <summary>
    /// The spline assets are shared and reshaped before every use. The movement helpers overwrite
    /// the positions of named child anchors (StartAnchor/EndAnchor, FlaskCapAnchor/TargetAnchor,
    /// DistilledWaterAnchor/TargetAnchor) and then tween along the spline. Two moves running at the
    /// same time on one spline would share those anchors. Return trips replay the same spline from
    /// 1 to 0, so the anchors must still hold the outbound positions when the return starts.
    /// </summary>
    public Spline m_OpenFlaskReferenceMaterialsCapSpline;
    public Spline m_OpenFlaskColorReagentCapSpline;

    public Spline m_OpenFlaskBlankCapSpline;
    public Spline m_OpenFlask5ppmCapSpline;
    public Spline m_OpenFlask10ppmCapSpline;
    public Spline m_OpenFlask15ppmCapSpline;

    public Spline m_ReferenceMaterialsFlaskToMesszylinderSpline;
    public Spline m_ColorReagentFlaskToMesszylinderSpline;

    public Spline m_MesszylinderToFlaskSpline;
    public Spline m_SpoidToMesszylinderSpline;

    public Spline m_DistilledWaterToFlaskSpline;

    // LiquidVolume
    public LiquidVolume m_FlaskBlankLiquidVolume;
    public LiquidVolume m_Flask5ppmLiquidVolume;
    public LiquidVolume m_Flask10ppmLiquidVolume;
    public LiquidVolume m_Flask15ppmLiquidVolume;

    /// <summary>
    /// These LiquidVolume components have their level and turbulence2 animated here. Several
    /// branches compare level with == against the constants below. A level that does not sit
    /// exactly on one of those constants matches none of the branches and starts no animation.
    /// </summary>
    public LiquidVolume m_FlaskReferenceMaterialsLiquidVolume;
    public LiquidVolume m_FlaskColorReagentLiquidVolume;

    public LiquidVolume m_MesszylinderReferenceMaterialsLiquidVolume;
    public LiquidVolume m_MesszylinderColorReagentLiquidVolume;


    // Title Obj List
    public GameObject m_FlaskBlank_Label;
    public GameObject m_Flask5ppm_Label;
    public GameObject m_Flask10ppm_Label;
    public GameObject m_Flask15ppm_Label;
    public GameObject m_FlaskReferenceMaterials_Label;
    public GameObject m_FlaskColorReagent_Label;

    /// <summary>
    /// m_SpoidSpline carries the pipette on its trips to the flasks, the tip box, the waste basket
    /// and back to the stand. m_TipMountSpline is used only for the short down-and-up move in
    /// MountPipetTip that picks up a tip.
    /// </summary>
    public Spline m_SpoidSpline;
    public Spline m_TipMountSpline;

    private const float m_DefaultTransitionTime = 1f;

    /// <summary>
    /// Plunger and ejector timings in seconds. A press to a stop takes 0.5 s, a release from the
    /// first stop takes 1 s, and each half of the tip pickup takes 0.5 s.
    /// </summary>
    private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;
    private const float m_PipetVolumeButtonFirstStopUpTime = 1f;
    private const float m_PipetMountTime = 0.5f;

    /// <summary>
    /// Last volume read by GetPipetVolume. It is returned unchanged when the pipette has no
    /// PracticePipetVolumeControl, so it starts at 0 and otherwise holds the most recent reading.
    /// </summary>
    private float m_PipetVolumeValue = 0f;

    #region FlaskLevel Setting Value
    /// <summary>
    /// DEFAULT_MOVE_TIME is the duration of every spline move except the tip pickup in
    /// MountPipetTip. MAX_ROTATION_TIME is the length of each RotateObj coroutine.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;
    private const float MAX_HIGHLIGHT_TIME = 2.0f;
    private const float MAX_ROTATION_TIME = 2.0f;

    private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4.0f;
    private const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;
    private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;

    /// <summary>
    /// LiquidVolume levels for a 100 ml flask, running from empty (0.400) to full (0.8075). The
    /// TARGETnn names match the step amounts used by the pour and pipette sequences. For example,
    /// the 5 ppm flask goes 0.400 → 0.4540 (TARGET05) after one pipetting, → 0.5500 (TARGET25)
    /// after the 20 ml of reagent, and → 0.8075 after topping up with water.
    /// </summary>
    private const float FILL_FLASK100_ZERO_LEVEL = 0.400f;

    private const float FILL_FLASK100_TARGET03_LEVEL = 0.4530f;
    private const float FILL_FLASK100_TARGET05_LEVEL = 0.4540f;

    private const float FILL_FLASK100_TARGET10_LEVEL = 0.5100f;
    private const float FILL_FLASK100_TARGET15_LEVEL = 0.5200f;
    private const float FILL_FLASK100_TARGET20_LEVEL = 0.5400f;
    private const float FILL_FLASK100_TARGET25_LEVEL = 0.5500f;
    private const float FILL_FLASK100_TARGET30_LEVEL = 0.5600f;
    private const float FILL_FLASK100_TARGET35_LEVEL = 0.5700f;
    private const float FILL_FLASK100_TARGET40_LEVEL = 0.5800f;


    private const float FILL_FLASK100_TARGET60_LEVEL = 0.6200f;
    private const float FILL_FLASK100_TARGET70_LEVEL = 0.6400f;
    private const float FILL_FLASK100_TARGET75_LEVEL = 0.6300f;
    private const float FILL_FLASK100_TARGET80_LEVEL = 0.6610f;
    private const float FILL_FLASK100_TARGET85_LEVEL = 0.6810f;
    private const float FILL_FLASK100_TARGET90_LEVEL = 0.7100f;
    private const float FILL_FLASK100_TARGET95_LEVEL = 0.7500f;
    private const float FILL_FLASK100_FULL_LEVEL = 0.8075f;


    /// <summary>
    /// Levels for the 500 ml colour-reagent flask. CompleteRotation picks the next lower pair in
    /// the chain FULL → 480 → 460 → 440 → 420, based on the flask's current level.
    /// </summary>
    private const float FILL_FLASK500_ZERO_LEVEL = 0.430f;

    private const float FILL_FLASK500_TARGET100_LEVEL = 0.530f;
    private const float FILL_FLASK500_TARGET225_LEVEL = 0.598f;
    private const float FILL_FLASK500_TARGET325_LEVEL = 0.620f;
    private const float FILL_FLASK500_TARGET400_LEVEL = 0.635f;

    private const float FILL_FLASK500_TARGET420_LEVEL = 0.645f;
    private const float FILL_FLASK500_TARGET440_LEVEL = 0.680f;
    private const float FILL_FLASK500_TARGET460_LEVEL = 0.720f;
    private const float FILL_FLASK500_TARGET480_LEVEL = 0.760f;

    private const float FILL_FLASK500_FULL_LEVEL = 0.800f;


    /// <summary>
    /// This pair is checked only in SetFirstReleasePositionSetPipette, which steps a level of 0.176
    /// down to 0.1751.
    /// </summary>
    private const float FILL_BEAKER500_TARGET97_LEVEL = 0.1751f;
    private const float FILL_BEAKER500_TARGET100_LEVEL = 0.176f;


    /// <summary>
    /// Measuring-cylinder levels, with 0.460 as empty. A pour from the reference flask raises the
    /// reference cylinder to TARGET15 and a pour from the colour-reagent flask raises its cylinder
    /// to TARGET20. Emptying a cylinder into a flask animates it back to ZERO.
    /// </summary>
    private const float FILL_CYLINDER_ZERO_LEVEL = 0.460f;
    private const float FILL_CYLINDER_TARGET05_LEVEL = 0.5096f;
    private const float FILL_CYLINDER_TARGET10_LEVEL = 0.5130f;
    private const float FILL_CYLINDER_TARGET15_LEVEL = 0.516370f;
    private const float FILL_CYLINDER_TARGET20_LEVEL = 0.51940f;
    private const float FILL_CYLINDER_FULL_LEVEL = 0.5719f;

    #endregion

    /// <summary>
    /// MAX_LIQUIDVOLUME_TURBULENCE is passed to the water stream's LiquidFlow.Init.
    /// MIN_LIQUIDVOLUME_TURBULENCE is set on a source flask's turbulence2 once it has tipped over
    /// to pour.
    /// </summary>
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    private float m_LaboratoryScaleFactor = 0.0f;

    /// <summary>
    /// HighlightObj attaches input controllers only while this is true. When it is false, objects
    /// are highlighted but receive no input component.
    /// </summary>
    private bool m_InteractionMode = true;
    /// <summary>
    /// Set just before CompleteAction by the steps that should also close the story message box.
    /// CompleteAction clears it after closing, so each set closes one message.
    /// </summary>
    private bool m_MessageBoxClose = false;

    /// <summary>
    /// Single-use completion callback from SetCallback. CompleteAction invokes it and then nulls
    /// it, so a caller must register again for each step. A second completion within the same step
    /// calls nothing.
    /// </summary>
    private UnityAction m_DoneAction = null;

    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();

    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// m_FirstSelectObject is the object the user has picked up and is waiting to place or use (a
    /// table item or the pipette). m_LastSelectObject is the second object of a two-click action:
    /// the tip box, or the flask receiving pipetted liquid. m_CurrentTargetObj is the table marker
    /// chosen in OnMovePositionClickEvent and read back in MoveToCompleted. m_CurrentObj is only
    /// stored and returned by SelectObject and GetSelectObject.
    /// </summary>
    private GameObject m_CurrentObj = null;
    private GameObject m_FirstSelectObject = null;
    private GameObject m_LastSelectObject = null;
    private GameObject m_CurrentTargetObj = null;

    /// <summary>
    /// Euler angles fed to RotateObj. The pipette turns to 90° on x while it travels to the tip
    /// box, and back to 65° when it returns to its stand.
    /// </summary>
    private Vector3 m_PipetStandRotate = new Vector3(90f, 0, 0);
    private Vector3 m_PipetOriginRotate = new Vector3(65f, 0, 0);

    private ReferenceMaterialsDilutionStage m_State = ReferenceMaterialsDilutionStage.NONE;

    /// <summary>
    /// Plunger and ejector states set by the button handlers below and exposed through
    /// GetPipetStatus and GetPipetEjectorStatus.
    /// </summary>
    private Pipette_Stat m_PipetState = Pipette_Stat.None;
    private Pipette_Ejector_Stat m_PipetEjectorState = Pipette_Ejector_Stat.None;

    /// <summary>
    /// Records the transform and parent of every object this stage may move, so FinalizeSubStage
    /// can put them back, then sets up the scene. The two reagent flasks are recorded before they
    /// are moved to table positions 52 and 60. The restore therefore returns them to where they
    /// stood before this stage, not to those slots. m_OriginTransformList is appended to here and
    /// read in FinalizeSubStage.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.PREPARE_SUBSTAGE);

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid, m_Spoid.transform.position, m_Spoid.transform.eulerAngles, m_Spoid.transform.parent.gameObject));
        
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_blank, m_Flask_blank.transform.position, m_Flask_blank.transform.eulerAngles, m_Flask_blank.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_5ppm, m_Flask_5ppm.transform.position, m_Flask_5ppm.transform.eulerAngles, m_Flask_5ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_10ppm, m_Flask_10ppm.transform.position, m_Flask_10ppm.transform.eulerAngles, m_Flask_10ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_15ppm, m_Flask_15ppm.transform.position, m_Flask_15ppm.transform.eulerAngles, m_Flask_15ppm.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_blank_Cap, m_Flask_blank_Cap.transform.position, m_Flask_blank_Cap.transform.eulerAngles, m_Flask_blank_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_5ppm_Cap, m_Flask_5ppm_Cap.transform.position, m_Flask_5ppm_Cap.transform.eulerAngles, m_Flask_5ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_10ppm_Cap, m_Flask_10ppm_Cap.transform.position, m_Flask_10ppm_Cap.transform.eulerAngles, m_Flask_10ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_15ppm_Cap, m_Flask_15ppm_Cap.transform.position, m_Flask_15ppm_Cap.transform.eulerAngles, m_Flask_15ppm_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_ReferenceMaterials, m_Flask_ReferenceMaterials.transform.position, m_Flask_ReferenceMaterials.transform.eulerAngles, m_Flask_ReferenceMaterials.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_ColorReagent, m_Flask_ColorReagent.transform.position, m_Flask_ColorReagent.transform.eulerAngles, m_Flask_ColorReagent.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_ReferenceMaterials_Cap, m_Flask_ReferenceMaterials_Cap.transform.position, m_Flask_ReferenceMaterials_Cap.transform.eulerAngles, m_Flask_ReferenceMaterials_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_ColorReagent_Cap, m_Flask_ColorReagent_Cap.transform.position, m_Flask_ColorReagent_Cap.transform.eulerAngles, m_Flask_ColorReagent_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder_ReferenceMaterials, m_Messzylinder_ReferenceMaterials.transform.position, m_Messzylinder_ReferenceMaterials.transform.eulerAngles, m_Messzylinder_ReferenceMaterials.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder_ColorReagent, m_Messzylinder_ColorReagent.transform.position, m_Messzylinder_ColorReagent.transform.eulerAngles, m_Messzylinder_ColorReagent.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWater, m_DistilledWater.transform.position, m_DistilledWater.transform.eulerAngles, m_DistilledWater.transform.parent.gameObject));

        // Puts the reference flask at slot 52 and registers its name there in
        // ObjectLocationControl. OnClick therefore treats that slot as occupied and offers it to
        // no other object. Slot 60 is handled the same way for the colour reagent.
        m_Flask_ReferenceMaterials.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[52];
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(52, m_Flask_ReferenceMaterials.name);

        m_Flask_ColorReagent.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[60];
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(60, m_Flask_ColorReagent.name);
     
        // Starting liquids: both source flasks are full, and the four target flasks and both
        // cylinders are at their empty levels. Colours are RGBA with each byte divided by 255. For
        // example, 64/255 ≈ 0.251 gives the grey used for the standard and target flasks at alpha
        // 15/255 ≈ 0.059, and (255, 255, 18) gives the yellow used for the colour reagent at alpha
        // 25/255 ≈ 0.098.
        m_FlaskReferenceMaterialsLiquidVolume.level = FILL_FLASK100_FULL_LEVEL;
        m_FlaskReferenceMaterialsLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_FlaskBlankLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_FlaskBlankLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_Flask5ppmLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask5ppmLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_Flask10ppmLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask10ppmLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_Flask15ppmLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask15ppmLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255);

        m_FlaskColorReagentLiquidVolume.level = FILL_FLASK100_FULL_LEVEL;
        m_FlaskColorReagentLiquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);

        m_MesszylinderReferenceMaterialsLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderReferenceMaterialsLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_MesszylinderColorReagentLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderColorReagentLiquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);

        m_FumeHood1Group.SetActive(true);

        // The pipette body, plunger and ejector are recorded so the restore undoes button travel
        // and tip handling. The pipette's world position is also kept separately as the point
        // MovePipetToPipetStand returns to.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, m_Pipet5000Obj.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000PlungerObj, m_Pipet5000PlungerObj.transform.position, m_Pipet5000PlungerObj.transform.eulerAngles, m_Pipet5000PlungerObj.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000EjectorObj, m_Pipet5000EjectorObj.transform.position, m_Pipet5000EjectorObj.transform.eulerAngles, m_Pipet5000EjectorObj.transform.parent.gameObject));

        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;

        // Each tip under the tips container is recorded with its parent. StartTipMountCompleted
        // reparents a tip onto the pipette and SetPipetEjectorStatus later moves it under the
        // waste basket, so the restore is what puts it back in the container.
        for (int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i++)
        {
            GameObject PipetTip = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(PipetTip, PipetTip.transform.position, PipetTip.transform.eulerAngles, PipetTip.transform.parent.gameObject));
        }

        // Drag controls and colliders of the general instrument groups are switched off, leaving
        // as interactive objects the ones HighlightObj arms for each step.
        m_MessageBoxClose = false;
        EnableExperimentalInstrument(false);

        // The warning box's button closes it. The listener is added on every PrepareSubstage and
        // removed with RemoveAllListeners in FinalizeSubStage, so the two calls must be paired to
        // keep one listener; two prepares in a row add it twice.
        Button MessageButton = m_MessageButtonObj.GetComponent<Button>();
        MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Undoes the stage. It restores the recorded transforms and parents, resets the location
    /// registry, halts animations and highlights, and empties every liquid.
    /// </summary>
    public void FinalizeSubStage()
    {
        foreach (ObjectOriginTransform ObjectOriginTrans in m_OriginTransformList)
        {
            ObjectOriginTrans.Object.transform.position = ObjectOriginTrans.Position;
            ObjectOriginTrans.Object.transform.eulerAngles = ObjectOriginTrans.EulerAngle;

            if (ObjectOriginTrans.ParentObject != null)
            {
                ObjectOriginTrans.Object.transform.parent = ObjectOriginTrans.ParentObject.transform;
            }

            // Scale is restored only for entries that carry a nonzero LocalScale. Entries without
            // one keep their current scale.
            if (ObjectOriginTrans.LocalScale != Vector3.zero)
            {
                ObjectOriginTrans.Object.transform.localScale = ObjectOriginTrans.LocalScale;
            }
        }

        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        m_MessageBoxClose = false;

        // Coroutines and tweens are stopped before the liquid levels are reset below. Otherwise a
        // running AnimateLiquidVolume or spline move could overwrite the reset values on a later
        // frame. Tween.StopAll halts every Pixelplacement tween in the scene, not only the ones
        // started here.
        StopAllCoroutines();
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();

        // A move stopped above never reaches its completion, which is what clears the selection.
        m_FirstSelectObject = null;

        // Every flask and cylinder ends at its empty constant, including the reference flask that
        // PrepareSubstage filled. The next PrepareSubstage fills the source flasks again.
        m_FlaskReferenceMaterialsLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_FlaskReferenceMaterialsLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_FlaskBlankLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_FlaskBlankLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_Flask5ppmLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask5ppmLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_Flask10ppmLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask10ppmLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_Flask15ppmLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask15ppmLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_FlaskColorReagentLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_FlaskColorReagentLiquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);

        m_MesszylinderReferenceMaterialsLiquidVolume.level =FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderReferenceMaterialsLiquidVolume.liquidColor1 = new Color(64 / 255f, 64 / 255f, 64 / 255f, 15f / 255f);

        m_MesszylinderColorReagentLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderColorReagentLiquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);

        // RemoveAllListeners clears the runtime listener added in PrepareSubstage, along with any
        // other runtime listener on this button.
        Button MessageButton = m_MessageButtonObj.GetComponent<Button>();
        MessageButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Each public step method below follows the same pattern: set m_State first, then highlight
    /// the object the user must act on. The order matters because HighlightObj and every later
    /// handler branch on m_State; highlighting first would arm the controller for the previous
    /// stage. No step method checks which step came before it.
    /// </summary>
    public void MoveFlask1ToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FLASK1_DEPLOY);
        HighlightObj(m_Flask_blank, true, CompleteHighLight);
    }

    public void MoveFlask2ToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FLASK2_DEPLOY);
        HighlightObj(m_Flask_5ppm, true, CompleteHighLight);
    }

    public void MoveFlask3ToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FLASK3_DEPLOY);
        HighlightObj(m_Flask_10ppm, true, CompleteHighLight);

    }
    public void MoveFlask4ToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FLASK4_DEPLOY);
        HighlightObj(m_Flask_15ppm, true, CompleteHighLight);

    }

    /// <summary>
    /// Cap steps arm the cap with SubStageObjectClickControl. The click lands in OnClickEvent,
    /// which tweens the cap along its flask's open-cap spline and finishes in CompletedCapAction.
    /// </summary>
    public void OpenFlask1Cap()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.OPEN_FLASK1_CAP);
        HighlightObj(m_Flask_blank_Cap, true, CompleteHighLight);
    }

    public void OpenFlask2Cap()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.OPEN_FLASK2_CAP);
        HighlightObj(m_Flask_5ppm_Cap, true, CompleteHighLight);
    }

    public void OpenFlask3Cap()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.OPEN_FLASK3_CAP);
        HighlightObj(m_Flask_10ppm_Cap, true, CompleteHighLight);
    }

    public void OpenFlask4Cap()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.OPEN_FLASK4_CAP);
        HighlightObj(m_Flask_15ppm_Cap, true, CompleteHighLight);
    }

    /// <summary>
    /// Cylinder deployment uses the same table-placement path as the flasks:
    /// ToolObjectClickControl, then OnClick, then OnMovePositionClickEvent. MoveToCompleted also
    /// closes the message box for cylinders and the water bottle, but not for flasks.
    /// </summary>
    public void Move100ppmStandardMesszylinderToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MESSZYLINDER_REFERENCEMATERIALS_DEPLOAY);
        HighlightObj(m_Messzylinder_ReferenceMaterials, true, CompleteHighLight);
    }

    public void MovecolorReagentMesszylinderToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MESSZYLINDER_COLORREAGENT_DEPLOAY);
        HighlightObj(m_Messzylinder_ColorReagent, true, CompleteHighLight);
    }

    public void OpenFlaskReferenceMaterialsCap()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.OPEN_FLASK_REFERENCEMATERIALS_CAP);
        HighlightObj(m_Flask_ReferenceMaterials_Cap, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToTable()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.DISTILLEDWATER_DEPLOY);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    /// <summary>
    /// The pipette steps all highlight m_Pipet5000Obj. What a click on it does is chosen in
    /// OnClickEvent from the stage set here. In this stage the click only selects the pipette and
    /// highlights the tip box.
    /// </summary>
    public void MovePipetteToPipetteTips()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_PIPETTETIPS);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
    }

    /// <summary>
    /// Entered from EndTipMountCompleted once a tip is mounted. The next pipette click carries it
    /// to the reference flask's Position_Pipet child, and MoveToCompleted then moves on to
    /// FillPipetteByStandardFlask5ml.
    /// </summary>
    public void MovePipetteToStandardFlask100ml()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASKSTD);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
    }

    /// <summary>
    /// Plunger steps arm the plunger with PracticePipetPlungerButtonControl plus a mouse-over
    /// manager. The plunger handlers further down change the liquids. CompleteAnimateLiquidVolume
    /// then moves from FILL_PIPETTE_BY_FLASKSTD5ML on to MovePipetteToStandardFlask5ppm.
    /// </summary>
    public void FillPipetteByStandardFlask5ml()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_PIPETTE_BY_FLASKSTD5ML);
        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);

    }

    public void MovePipetteToStandardFlask5ppm()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK5PPM);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
    }

    public void FillFlaskByStandardFlask5ml()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_FLASK_BY_FLASKSTD5ML);
        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);
    }

    public void MovePipetteToStandardFlask15ppm()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK15PPM);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
    }

    /// <summary>
    /// Re-entered from CompleteAnimateLiquidVolume after the first pipetting lands in the 10 ppm
    /// flask. That flask needs two pipettings, so the draw, move and dispense cycle repeats until
    /// its level reaches TARGET10.
    /// </summary>
    public void MovePipetteToStandardFlask100ml2nd()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASKSTD2ND);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
    }

    public void FillPipetteByStandardFlask10ml()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_PIPETTE_BY_FLASKSTD10ML);
        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);
    }

    public void MovePipetteToStandardFlask10ppm()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK10PPM);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
    }

    public void FillFlaskByStandardFlask10ml()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_FLASK_BY_FLASKSTD10ML);
        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);
    }

    /// <summary>
    /// In this stage a pipette click highlights the waste basket. Clicking the basket while the
    /// pipette is selected moves it there, and MoveToCompleted then arms the ejector button.
    /// </summary>
    public void MovePipetteToWasteBasket()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_WASTEBASKET);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);

    }

    /// <summary>
    /// Reference flask pour: the click reaches OnClickEvent, which carries the flask to the
    /// reference cylinder's Position_Flask100 child. CompletedFlaskAction then tilts it and
    /// CompleteRotation starts the pour.
    /// </summary>
    public void Move15mlStandardFlaskToMesszylinder()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_15ML_TO_MESSZYLINDER);
        HighlightObj(m_Flask_ReferenceMaterials, true, CompleteHighLight);
    }

    /// <summary>
    /// The 15 ml in the reference cylinder goes into the 15 ppm flask, whose level goes from empty
    /// to TARGET15 in CompleteRotation.
    /// </summary>
    public void Move15mlMesszylinderToFlask4()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4);
        HighlightObj(m_Messzylinder_ReferenceMaterials, true, CompleteHighLight);
    }

    public void OpenFlaskColorReagentCap()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.OPEN_FLASK_COLORREAGENT_CAP);
        HighlightObj(m_Flask_ColorReagent_Cap, true, CompleteHighLight);
    }

    /// <summary>
    /// The four colour-reagent rounds (blank, 5, 10 and 15 ppm) each run the same sequence: reagent
    /// flask to cylinder, cylinder to the matching flask, water bottle to that flask, then a long
    /// press to fill. The same objects are clicked in every round, so the stage value alone decides
    /// which flask is the destination.
    /// </summary>
    public void MoveColorReagent20mlToMesszylinderBlank()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_BLANK);
        HighlightObj(m_Flask_ColorReagent, true, CompleteHighLight);
    }

    public void Move20mlMesszylinderToFlask1()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1);
        HighlightObj(m_Messzylinder_ColorReagent, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToFlask1()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK1);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    /// <summary>
    /// Filling uses a long press rather than a click. HighlightObj adds ObjectLongPressManager for
    /// the FILL_DISTILLEDWATER stages and moves the camera to that flask's view.
    /// </summary>
    public void FillDistilledWaterToFlask1()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK1);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }
    public void MoveColorReagent20mlToMesszylinder5ppm()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_5PPM);
        HighlightObj(m_Flask_ColorReagent, true, CompleteHighLight);
    }

    public void Move20mlMesszylinderToFlask2()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2);
        HighlightObj(m_Messzylinder_ColorReagent, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToFlask2()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK2);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void FillDistilledWaterToFlask2()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK2);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void MoveColorReagent20mlToMesszylinder10ppm()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_10PPM);
        HighlightObj(m_Flask_ColorReagent, true, CompleteHighLight);
    }

    public void Move20mlMesszylinderToFlask3()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3);
        HighlightObj(m_Messzylinder_ColorReagent, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToFlask3()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK3);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void FillDistilledWaterToFlask3()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK3);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }


    public void MoveColorReagent20mlToMesszylinder15ppm()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_15PPM);
        HighlightObj(m_Flask_ColorReagent, true, CompleteHighLight);
    }

    public void Move20mlMesszylinderToFlask4()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4);
        HighlightObj(m_Messzylinder_ColorReagent, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToFlask4()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK4);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void FillDistilledWaterToFlask4()
    {
        SetStageStatus(ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK4);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }
    #region Highlight Obj Code
    /// <summary>
    /// Turns the pulsing highlight on or off. When turning it on, it also attaches the input
    /// component the current step expects. Turning it off only changes the Highlighter, so
    /// controllers already attached stay until their handler removes them.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = enable;

        if (enable == false)
        {
            return;
        }

        if (m_InteractionMode)
        {
            // Objects placed on the table by choosing a slot get ToolObjectClickControl; these
            // names match the cases in OnClick. Objects that act in place get
            // SubStageObjectClickControl; these names match the cases in OnClickEvent. A name not
            // listed is highlighted but gets no controller.
            switch (obj.name)
            {
                // Reference Materials Dilution Sub Stage
                case "Flask_100ml_ReferenceMaterials":
                    EnableObjectsClickController(m_Flask_ReferenceMaterials, true);
                    break;

                case "Flask_100ml_ReferenceMaterials_Cap":
                    EnableObjectsClickController(m_Flask_ReferenceMaterials_Cap, true);
                    break;

                case "Flask_100ml_blank":
                    EnableObjectClickController(m_Flask_blank, true);
                    break;

                case "Flask_100ml_blank_Cap":
                    EnableObjectsClickController(m_Flask_blank_Cap, true);
                    break;

                case "Flask_100ml_5ppm":
                    EnableObjectClickController(m_Flask_5ppm, true);
                    break;

                case "Flask_100ml_5ppm_Cap":
                    EnableObjectsClickController(m_Flask_5ppm_Cap, true);
                    break;

                case "Flask_100ml_10ppm":
                    EnableObjectClickController(m_Flask_10ppm, true);
                    break;

                case "Flask_100ml_10ppm_Cap":
                    EnableObjectsClickController(m_Flask_10ppm_Cap, true);
                    break;

                case "Flask_100ml_15ppm":
                    EnableObjectClickController(m_Flask_15ppm, true);
                    break;

                case "Flask_100ml_15ppm_Cap":
                    EnableObjectsClickController(m_Flask_15ppm_Cap, true);
                    break;


                case "Flask_500ml_colorReagent":
                    EnableObjectsClickController(m_Flask_ColorReagent, true);
                    break;

                case "Flask_500ml_colorReagent_Cap":
                    EnableObjectsClickController(m_Flask_ColorReagent_Cap, true);
                    break;

                // The water bottle gets a different controller per stage: a placement click while
                // deploying, an action click when moving to a flask, and a long press while
                // filling. In any other stage it is highlighted with no controller.
                case "DistilledWater":
                    {
                        switch (GetStageStatus())
                        {
                            case ReferenceMaterialsDilutionStage.DISTILLEDWATER_DEPLOY:
                                EnableObjectClickController(m_DistilledWater, true);
                                break;

                            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK1:
                            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK2:
                            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK3:
                            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK4:
                                EnableObjectsClickController(m_DistilledWater, true);
                                break;

                            // In the fill stages the camera also moves to the flask's view.
                            // CompleteAnimateLiquidVolume moves it back to this component's object
                            // when filling ends.
                            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK1:
                                {
                                    EnableObjectsLongClickController(m_DistilledWater, true);
                                    MoveCamera(m_MoveCameraFlaskblankObj, DEFAULT_MOVE_TIME);
                                    break;
                                }
                            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK2:
                                {
                                    EnableObjectsLongClickController(m_DistilledWater, true);
                                    MoveCamera(m_MoveCameraFlask5ppmObj, DEFAULT_MOVE_TIME);
                                    break;
                                }
                            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK3:
                                {
                                    EnableObjectsLongClickController(m_DistilledWater, true);
                                    MoveCamera(m_MoveCameraFlask10ppmObj, DEFAULT_MOVE_TIME);
                                    break;
                                }
                            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK4:
                                {
                                    EnableObjectsLongClickController(m_DistilledWater, true);
                                    MoveCamera(m_MoveCameraFlask15ppmObj, DEFAULT_MOVE_TIME);
                                    break;
                                }
                        }
                    }
                    break;
                // The cylinders are placed by slot while deploying and act in place while pouring
                // into a flask. In any other stage they are highlighted with no controller.
                case "Messzylinder_100ppmStandard":
                    {
                        switch (GetStageStatus())
                        {
                            case ReferenceMaterialsDilutionStage.MESSZYLINDER_REFERENCEMATERIALS_DEPLOAY:
                                EnableObjectClickController(m_Messzylinder_ReferenceMaterials, true);
                                break;

                            case ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4:
                                EnableObjectsClickController(m_Messzylinder_ReferenceMaterials, true);
                                break;
                        }
                    }
                    break;

                case "Messzylinder_colorReagent":
                    {
                        switch (GetStageStatus())
                        {
                            case ReferenceMaterialsDilutionStage.MESSZYLINDER_COLORREAGENT_DEPLOAY:
                                EnableObjectClickController(m_Messzylinder_ColorReagent, true);
                                break;

                            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
                            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
                            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
                            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:
                                EnableObjectsClickController(m_Messzylinder_ColorReagent, true);
                                break;
                        }
                    }
                    break;

                // For this name EnableObjectsClickController also adds PracticePipetVolumeControl
                // to the pipette. GetPipetVolume reads that component when dispensing.
                case "Pipette5000":
                    {
                        EnableObjectsClickController(m_Pipet5000Obj, true); 
                    }
                    break;

                case "Pipette GreenBlue Tips Box":
                    {
                        EnableObjectsClickController(m_PipetTipGreenBlueContainerObj, true);
                    }
                    break;

                // The plunger and ejector buttons get dedicated button controllers together with
                // ObjectMouseOverManager.
                case "Digital_Pipet_Button5":
                    EnablePipetPlungerButtonController(m_Pipet5000PlungerObj, true);
                    break;

                case "Ejection Button5":
                    EnablePipetTipEjectorButtonController(m_Pipet5000EjectorObj, true);
                    break;

                case "WasteBasket":
                    EnableObjectsClickController(m_WasteBasketObj, true);
                    break;


            }
        }
    }

    /// <summary>
    /// Selection highlight: a steady yellow glow with the pulse turned off, marking the object the
    /// user is holding. Passing false disables the Highlighter, turns constant off and turns the
    /// pulse flag on.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable;
        h.tween = !enable;

        h.constant = enable;
        h.constantColor = Color.yellow;

    }

    /// <summary>
    /// Turns the pulsing highlight off through the three-argument HighlightObj.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }
    #endregion

    /// <summary>
    /// Registers the action CompleteAction fires when the current step finishes, replacing any
    /// action still pending.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    #region Camera Move Code
    /// <summary>
    /// Points the GCameraDirector at obj with a look-at move over translateTime seconds.
    /// CompleteCameraMove is the completion callback and is empty. The transition time is written
    /// on the shared director, so it stays in effect for later moves until someone changes it.
    /// </summary>
    private void MoveCamera(GameObject obj, float translateTime)
    {
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);

    }
    #endregion

    /// <summary>
    /// Listener for the warning box button, registered in PrepareSubstage.
    /// </summary>
    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    #region Enable or Desable Obj Code
    /// <summary>
    /// Only direct children of the seven groups are visited. A child changes only if it has both an
    /// ObjectDragControl and a MeshCollider; a child missing either keeps its current state.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> InstrumentList = new List<GameObject>()
        {
            m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup
        };

        foreach (GameObject Instrument in InstrumentList)
        {
            for (int i = 0; i < Instrument.transform.childCount; i++)
            {
                GameObject ObjectInstrument = Instrument.transform.GetChild(i).gameObject;

                ObjectDragControl Control = ObjectInstrument.GetComponent<ObjectDragControl>();
                MeshCollider Collider = ObjectInstrument.GetComponent<MeshCollider>();

                if ((Control != null) && (Collider != null))
                {
                    Control.enabled = enable;
                    Collider.enabled = enable;
                }
            }
        }

    }

    /// <summary>
    /// Removal uses DestroyImmediate, so the component is gone within this call rather than at the
    /// end of the frame.
    /// </summary>
    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<ObjectMouseOverManager>();
        }
        else
        {
            if (obj.GetComponent<ObjectMouseOverManager>() != null)
            {
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    // Flask, Beaker Click Controller에서 사용
    public void EnableObjectClickController(GameObject obj, bool enable)
    {
        // Any drag control is removed whether enabling or disabling, and disabling does not add it
        // back. An object passed through here stops being draggable.
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            obj.transform.GetOrAddComponent<ToolObjectClickControl>();
        }
        else
        {
            if (obj.GetComponent<ToolObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
            }
        }
    }

    /// <summary>
    /// Same pattern for table slot markers. OnClick arms free slots with MovePositionClickControl,
    /// and OnMovePositionClickEvent removes it from the slot that was chosen.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
        {
            obj.transform.GetOrAddComponent<MovePositionClickControl>();
        }
        else
        {
            if (obj.GetComponent<MovePositionClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<MovePositionClickControl>());
            }
        }
    }

    /// <summary>
    /// The back-reference ReferenceMaterialDilutionObj is set on every enable, so an existing
    /// controller is also pointed at this object again. Disabling removes only
    /// SubStageObjectClickControl and leaves PracticePipetVolumeControl on the pipette.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<SubStageObjectClickControl>();
            if (obj.name.Contains("Pipette5000"))
            {
                m_Pipet5000Obj.transform.GetOrAddComponent<PracticePipetVolumeControl>();
            }
            obj.GetComponent<SubStageObjectClickControl>().ReferenceMaterialDilutionObj = gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }

        }

    }

    /// <summary>
    /// Long-press controller for the water bottle. OnLongPressEvent removes it after a press, and
    /// CompleteAnimateLiquidVolume removes it too if it is still present.
    /// </summary>
    public void EnableObjectsLongClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<ObjectLongPressManager>();
            obj.GetComponent<ObjectLongPressManager>().ReferenceMaterialsDilutionObj = gameObject;
        }
        else
        {
            if (obj.GetComponent<ObjectLongPressManager>() != null)
            {
                DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
            }
        }
    }

    /// <summary>
    /// Adds or removes the plunger controller, then applies the same flag to the mouse-over
    /// manager. The ejector method below does the same for its button.
    /// </summary>
    public void EnablePipetPlungerButtonController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<PracticePipetPlungerButtonControl>();
        }
        else
        {
            if (obj.GetComponent<PracticePipetPlungerButtonControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<PracticePipetPlungerButtonControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    public void EnablePipetTipEjectorButtonController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<PracticePipetTipEjectorButtonControl>();
        }
        else
        {
            if (obj.GetComponent<PracticePipetTipEjectorButtonControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<PracticePipetTipEjectorButtonControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }
    #endregion

    #region Set, Get Stage Status
    /// <summary>
    /// m_State is the single key the handlers switch on. If it changes while a tween or coroutine
    /// from the previous step is still running, that step's completion callback takes the new
    /// stage's branch.
    /// </summary>
    public void SetStageStatus(ReferenceMaterialsDilutionStage m_Value)
    {
        m_State = m_Value;
    }

    public ReferenceMaterialsDilutionStage GetStageStatus()
    {
        return m_State;
    }

    #endregion

    /// <summary>
    /// m_CurrentObj is separate from the selection fields used by the handlers; it is only stored
    /// here and returned below.
    /// </summary>
    public void SelectObject(GameObject obj)
    {
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }

    #region On Click, On LongPress Event Code
    /// <summary>
    /// Handles clicks on objects placed by choosing a table slot. A second click on the selected
    /// object cancels the selection. While another object is selected, a click on a different
    /// placeable object is ignored, so only one object is carried at a time.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        if (m_FirstSelectObject == obj)
        {
            HighlightObj(m_FirstSelectObject, false, null);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_FirstSelectObject = null;
        }
        else
        {
            switch (obj.name)
            {
                case "Flask_100ml_blank":
                case "Flask_100ml_5ppm":
                case "Flask_100ml_10ppm":
                case "Flask_100ml_15ppm":
                case "DistilledWater":
                case "Messzylinder_100ppmStandard":
                case "Messzylinder_colorReagent":
                    {
                        if (m_FirstSelectObject != null)
                        {
                            return;
                        }

                        m_FirstSelectObject = obj;
                        HighlightObj(obj, true);

                        // For each marker, the marker name maps to a table index, and that index
                        // maps to the name of the object standing there. Only slots whose stored
                        // name is empty, as MoveToCompleted writes when an object leaves, are
                        // highlighted and armed with MovePositionClickControl. Occupied slots
                        // cannot be chosen.
                        for (int i = 0; i < m_TargetPositionObjList.Length; i++)
                        {
                            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)) == string.Empty)
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)].GetComponent<Highlighter>().enabled = true;
                                EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)], true);
                            }
                        }
                    }
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Second half of placement: a click on an armed slot starts the move of the selected object.
    /// Without a selection the click is ignored. The chosen slot is disarmed here, and
    /// HideAllMoveToTargetFocus hides the other offered slots.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject != null)
        {
            switch (m_FirstSelectObject.name)
            {
                case "Flask_100ml_blank":
                case "Flask_100ml_5ppm":
                case "Flask_100ml_10ppm":
                case "Flask_100ml_15ppm":
                case "DistilledWater":
                case "Messzylinder_100ppmStandard":
                case "Messzylinder_colorReagent":
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false, null);
                        m_CurrentTargetObj = target;

                        MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                        EnableMovePositionClickController(target, false);
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// Reshapes the shared spline from the object's current position to the world position of the
    /// target slot, looked up by marker name in ObjectLocationControl.posList. The object then
    /// tweens along it over DEFAULT_MOVE_TIME with ease-in-out, and callback runs when the tween
    /// completes.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = obj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                int PositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                Anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[PositionIndex];
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// Completion handler for both table placements and pipette moves. It updates the location
    /// registry, continues according to the moved object's name (and, for the pipette, the stage),
    /// then disarms the object and clears the selection.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        // 이전 객체가 놓여져 있으면  null 값으로 채운다.   
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        // The new slot comes from m_CurrentTargetObj, recorded in OnMovePositionClickEvent, and is
        // registered under the selected object's name.
        int PositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(PositionIndex, m_FirstSelectObject.name);

        switch (target.name)
        {
            // Flask placements finish the step without closing the message box. The bottle and
            // cylinder cases below set m_MessageBoxClose first, so CompleteAction also closes it.
            case "Flask_100ml_blank":
                CompleteAction();
                break;

            case "Flask_100ml_5ppm":
                CompleteAction();
                break;

            case "Flask_100ml_10ppm":
                CompleteAction();
                break;

            case "Flask_100ml_15ppm":
                CompleteAction();
                break;

            case "DistilledWater":
                m_OriginDistilledWaterPosition = m_DistilledWater.transform.position;
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            case "Messzylinder_100ppmStandard":
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            case "Messzylinder_colorReagent":
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            // Arriving at a destination moves the pipette straight to the next step. At the
            // reference flask the plunger is armed to draw, at the 5 or 10 ppm flask it is armed
            // to dispense, and at the waste basket the ejector is armed. The draw and dispense
            // steps go through their public methods, so m_State changes before the plunger is
            // highlighted.
            case "Pipette5000":
                HighlightObj(m_Pipet5000Obj, false, null);

                switch (m_State)
                {
                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASKSTD:
                        FillPipetteByStandardFlask5ml();
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK5PPM:
                        FillFlaskByStandardFlask5ml();
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASKSTD2ND:
                        FillPipetteByStandardFlask10ml();
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK10PPM:
                        FillFlaskByStandardFlask10ml();
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_WASTEBASKET:
                        HighlightObj(m_Pipet5000EjectorObj, true, CompleteHighLight);
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK15PPM:
                        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);
                        break;
                }

                break;
        }

        // Removes the drag control and ToolObjectClickControl from the object that just moved, so
        // a placed item cannot be picked up again through OnClick.
        EnableObjectClickController(target, false);
        m_FirstSelectObject = null;
    }

    #region On Click, On LongPress Event Code

    /// <summary>
    /// Handles clicks on objects that act in place. Reagent flasks pour into cylinders, caps open,
    /// the water bottle and cylinders travel to the flask chosen by m_State, and the pipette, tip
    /// box and waste basket drive the pipetting sequence. Paths that return early keep the object's
    /// SubStageObjectClickControl so it can be clicked again; the rest remove it at the end.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        HighlightObj(obj, false, null);
        // Anchors is preloaded with the cylinder-to-flask spline's anchors for the cylinder cases.
        // The water case replaces it with the water spline's anchors.
        SplineAnchor[] Anchors = m_MesszylinderToFlaskSpline.GetComponentsInChildren<SplineAnchor>();

        switch (obj.name)
        {
            // The reagent flask travels to a holder child of its cylinder, which MoveObjectToFlask
            // chooses from the flask's name. CompletedFlaskAction then tilts it to pour.
            case "Flask_100ml_ReferenceMaterials":
                MoveObjectToFlask(obj, m_ReferenceMaterialsFlaskToMesszylinderSpline, m_Messzylinder_ReferenceMaterials, CompletedFlaskAction);
                break;

            case "Flask_500ml_colorReagent":
                MoveObjectToFlask(obj, m_ColorReagentFlaskToMesszylinderSpline, m_Messzylinder_ColorReagent, CompletedFlaskAction);
                break;

            // OPEN FLASK CAP 작업
            case "Flask_100ml_blank":
                // A click on a flask body reaches no action here; only the controller removal at
                // the end runs.
                break;

            // Opening a cap moves the spline's FlaskCapAnchor to the flask's Position_Cap_Close
            // child and its TargetAnchor to Position_Cap_Open. The cap therefore follows that
            // flask to wherever it now stands on the table. The other cap cases repeat this with
            // their own flask and spline.
            case "Flask_100ml_blank_Cap":
                {
                    SplineAnchor[] CapAnchors = m_OpenFlaskBlankCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor CapAnchor in CapAnchors)
                    {
                        if (CapAnchor.name == "FlaskCapAnchor")
                        {
                            GameObject obj_Cap_Close = m_Flask_blank.transform.Find("Position_Cap_Close").gameObject;

                            if (obj_Cap_Close)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Close.transform.position;
                            }
                        }

                        if (CapAnchor.name == "TargetAnchor")
                        {
                            GameObject obj_Cap_Open = m_Flask_blank.transform.Find("Position_Cap_Open").gameObject;

                            if (obj_Cap_Open)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Open.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_OpenFlaskBlankCapSpline, m_Flask_blank_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Flask_100ml_5ppm":
                break;

            case "Flask_100ml_5ppm_Cap":
                {
                    SplineAnchor[] CapAnchors = m_OpenFlask5ppmCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor CapAnchor in CapAnchors)
                    {
                        if (CapAnchor.name == "FlaskCapAnchor")
                        {
                            GameObject obj_Cap_Close = m_Flask_5ppm.transform.Find("Position_Cap_Close").gameObject;

                            if (obj_Cap_Close)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Close.transform.position;
                            }
                        }

                        if (CapAnchor.name == "TargetAnchor")
                        {
                            GameObject obj_Cap_Open = m_Flask_5ppm.transform.Find("Position_Cap_Open").gameObject;

                            if (obj_Cap_Open)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Open.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_OpenFlask5ppmCapSpline, m_Flask_5ppm_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Flask_100ml_10ppm":
                break;

            case "Flask_100ml_10ppm_Cap":
                {
                    SplineAnchor[] CapAnchors = m_OpenFlask10ppmCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor CapAnchor in CapAnchors)
                    {
                        if (CapAnchor.name == "FlaskCapAnchor")
                        {
                            GameObject obj_Cap_Close = m_Flask_10ppm.transform.Find("Position_Cap_Close").gameObject;

                            if (obj_Cap_Close)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Close.transform.position;
                            }
                        }

                        if (CapAnchor.name == "TargetAnchor")
                        {
                            GameObject obj_Cap_Open = m_Flask_10ppm.transform.Find("Position_Cap_Open").gameObject;

                            if (obj_Cap_Open)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Open.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_OpenFlask10ppmCapSpline, m_Flask_10ppm_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Flask_100ml_15ppm":
                break;

            case "Flask_100ml_15ppm_Cap":
                {
                    SplineAnchor[] CapAnchors = m_OpenFlask15ppmCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor CapAnchor in CapAnchors)
                    {
                        if (CapAnchor.name == "FlaskCapAnchor")
                        {
                            GameObject obj_Cap_Close = m_Flask_15ppm.transform.Find("Position_Cap_Close").gameObject;

                            if (obj_Cap_Close)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Close.transform.position;
                            }
                        }

                        if (CapAnchor.name == "TargetAnchor")
                        {
                            GameObject obj_Cap_Open = m_Flask_15ppm.transform.Find("Position_Cap_Open").gameObject;

                            if (obj_Cap_Open)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Open.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_OpenFlask15ppmCapSpline, m_Flask_15ppm_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            // The water bottle goes from where it stands to the Position_DistilledWater child of
            // the flask for the current round. In stages other than MOVE_DISTILLEDWATER_TO_FLASK1
            // to FLASK4 nothing moves, but the controller is still removed.
            case "DistilledWater":
                {
                    Anchors = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor>();

                    switch (GetStageStatus())
                    {
                        case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK1:

                            foreach (SplineAnchor Anchor in Anchors)
                            {
                                if (Anchor.name == "DistilledWaterAnchor")
                                {
                                    Anchor.gameObject.transform.position = m_DistilledWater.transform.position;
                                }
                                if (Anchor.name == "TargetAnchor")
                                {
                                    GameObject obj_position = m_Flask_blank.transform.Find("Position_DistilledWater").gameObject;

                                    if (obj_position)
                                    {
                                        Anchor.gameObject.transform.position = obj_position.transform.position;
                                    }
                                }
                            }

                            // CompletedDistilledWaterAction tilts the bottle on arrival. The pour
                            // itself waits for the long press in the FILL step.
                            Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction);
                            break;

                        case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK2:

                            foreach (SplineAnchor Anchor in Anchors)
                            {
                                if (Anchor.name == "DistilledWaterAnchor")
                                {
                                    Anchor.gameObject.transform.position = m_DistilledWater.transform.position;
                                }
                                if (Anchor.name == "TargetAnchor")
                                {
                                    GameObject obj_position = m_Flask_5ppm.transform.Find("Position_DistilledWater").gameObject;

                                    if (obj_position)
                                    {
                                        Anchor.gameObject.transform.position = obj_position.transform.position;
                                    }
                                }
                            }

                            Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction);
                            break;

                        case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK3:

                            foreach (SplineAnchor Anchor in Anchors)
                            {
                                if (Anchor.name == "DistilledWaterAnchor")
                                {
                                    Anchor.gameObject.transform.position = m_DistilledWater.transform.position;
                                }
                                if (Anchor.name == "TargetAnchor")
                                {
                                    GameObject obj_position = m_Flask_10ppm.transform.Find("Position_DistilledWater").gameObject;

                                    if (obj_position)
                                    {
                                        Anchor.gameObject.transform.position = obj_position.transform.position;
                                    }
                                }
                            }

                            Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction);
                            break;

                        case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK4:

                            foreach (SplineAnchor Anchor in Anchors)
                            {
                                if (Anchor.name == "DistilledWaterAnchor")
                                {
                                    Anchor.gameObject.transform.position = m_DistilledWater.transform.position;
                                }
                                if (Anchor.name == "TargetAnchor")
                                {
                                    GameObject obj_position = m_Flask_15ppm.transform.Find("Position_DistilledWater").gameObject;

                                    if (obj_position)
                                    {
                                        Anchor.gameObject.transform.position = obj_position.transform.position;
                                    }
                                }
                            }

                            Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction);
                            break;

                    }

                }
                break;

            case "Flask_100ml_ReferenceMaterials_Cap":
                {

                    SplineAnchor[] CapAnchors = m_OpenFlaskReferenceMaterialsCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor CapAnchor in CapAnchors)
                    {
                        if (CapAnchor.name == "FlaskCapAnchor")
                        {
                            GameObject obj_Cap_Close = m_Flask_ReferenceMaterials.transform.Find("Position_Cap_Close").gameObject;

                            if (obj_Cap_Close)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Close.transform.position;
                            }
                        }

                        if (CapAnchor.name == "TargetAnchor")
                        {
                            GameObject obj_Cap_Open = m_Flask_ReferenceMaterials.transform.Find("Position_Cap_Open").gameObject;

                            if (obj_Cap_Open)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Open.transform.position;
                            }
                        }
                    }

                    // The cap is given the flask's parent before the tween, so later moves and
                    // tilts of the flask do not carry the opened cap along. FinalizeSubStage
                    // restores the recorded parent.
                    m_Flask_ReferenceMaterials_Cap.transform.parent = m_Flask_ReferenceMaterials.transform.parent;


                    Tween.Spline(m_OpenFlaskReferenceMaterialsCapSpline, m_Flask_ReferenceMaterials_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Flask_500ml_colorReagent_Cap":
                {
                    SplineAnchor[] CapAnchors = m_OpenFlaskColorReagentCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (SplineAnchor CapAnchor in CapAnchors)
                    {
                        if (CapAnchor.name == "FlaskCapAnchor")
                        {
                            GameObject obj_Cap_Close = m_Flask_ColorReagent.transform.Find("Position_Cap_Close").gameObject;

                            if (obj_Cap_Close)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Close.transform.position;
                            }
                        }

                        if (CapAnchor.name == "TargetAnchor")
                        {
                            GameObject obj_Cap_Open = m_Flask_ColorReagent.transform.Find("Position_Cap_Open").gameObject;

                            if (obj_Cap_Open)
                            {
                                CapAnchor.gameObject.transform.position = obj_Cap_Open.transform.position;
                            }
                        }
                    }

                    m_Flask_ColorReagent_Cap.transform.parent = m_Flask_ColorReagent.transform.parent;


                    Tween.Spline(m_OpenFlaskColorReagentCapSpline, m_Flask_ColorReagent_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            // MESSZYLINDER REFERENCE
            case "Messzylinder_100ppmStandard":
                {
                    // Only MOVE_15ML_MESSZYLINDER_TO_FLASK4 moves the reference cylinder here, to
                    // the 15 ppm flask's Position_Messzylinder child. CompletedCylinderAction then
                    // tilts it.
                    switch (GetStageStatus())
                    {
                        case ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4:
                            {
                                foreach (SplineAnchor Anchor in Anchors)
                                {
                                    if (Anchor.name == "StartAnchor")
                                    {
                                        Anchor.gameObject.transform.position = m_Messzylinder_ReferenceMaterials.transform.position;
                                    }

                                    if (Anchor.name == "EndAnchor")
                                    {
                                        GameObject obj_flask = m_Flask_15ppm.transform.Find("Position_Messzylinder").gameObject;

                                        if (obj_flask)
                                        {
                                            Anchor.gameObject.transform.position = obj_flask.transform.position;
                                        }
                                    }
                                }

                                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ReferenceMaterials.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction);
                            }
                            break;
                    }
                }
                break;

            // MESSZYLINDER COLORREAGENT 
            case "Messzylinder_colorReagent":
                {
                    // For MOVE_20ML_MESSZYLINDER_TO_FLASK1 to FLASK4, the colour-reagent cylinder
                    // goes to the Position_Messzylinder child of the blank, 5, 10 or 15 ppm flask
                    // respectively.
                    switch (GetStageStatus())
                    {
                        case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
                            {
                                foreach (SplineAnchor Anchor in Anchors)
                                {
                                    if (Anchor.name == "StartAnchor")
                                    {
                                        Anchor.gameObject.transform.position = m_Messzylinder_ColorReagent.transform.position;
                                    }

                                    if (Anchor.name == "EndAnchor")
                                    {
                                        GameObject obj_flask = m_Flask_blank.transform.Find("Position_Messzylinder").gameObject;

                                        if (obj_flask)
                                        {
                                            Anchor.gameObject.transform.position = obj_flask.transform.position;
                                        }
                                    }
                                }

                                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ColorReagent.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction);
                            }
                            break;

                        case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
                            {
                                foreach (SplineAnchor Anchor in Anchors)
                                {
                                    if (Anchor.name == "StartAnchor")
                                    {
                                        Anchor.gameObject.transform.position = m_Messzylinder_ColorReagent.transform.position;
                                    }

                                    if (Anchor.name == "EndAnchor")
                                    {
                                        GameObject obj_flask = m_Flask_5ppm.transform.Find("Position_Messzylinder").gameObject;

                                        if (obj_flask)
                                        {
                                            Anchor.gameObject.transform.position = obj_flask.transform.position;
                                        }
                                    }
                                }

                                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ColorReagent.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction);
                            }
                            break;

                        case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
                            {
                                foreach (SplineAnchor Anchor in Anchors)
                                {
                                    if (Anchor.name == "StartAnchor")
                                    {
                                        Anchor.gameObject.transform.position = m_Messzylinder_ColorReagent.transform.position;
                                    }

                                    if (Anchor.name == "EndAnchor")
                                    {
                                        GameObject obj_flask = m_Flask_10ppm.transform.Find("Position_Messzylinder").gameObject;

                                        if (obj_flask)
                                        {
                                            Anchor.gameObject.transform.position = obj_flask.transform.position;
                                        }
                                    }
                                }

                                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ColorReagent.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction);
                            }
                            break;

                        case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:
                            {
                                foreach (SplineAnchor Anchor in Anchors)
                                {
                                    if (Anchor.name == "StartAnchor")
                                    {
                                        Anchor.gameObject.transform.position = m_Messzylinder_ColorReagent.transform.position;
                                    }

                                    if (Anchor.name == "EndAnchor")
                                    {
                                        GameObject obj_flask = m_Flask_15ppm.transform.Find("Position_Messzylinder").gameObject;

                                        if (obj_flask)
                                        {
                                            Anchor.gameObject.transform.position = obj_flask.transform.position;
                                        }
                                    }
                                }

                                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ColorReagent.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction);
                            }
                            break;
                    }
                }
                break;

            // The first click selects the pipette with the yellow glow. A click while it is
            // already selected deselects it, and a click while another object is selected shows a
            // warning. Both of these branches return before the controller is removed.
            case "Pipette5000":
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                        HighlightObj(m_FirstSelectObject, false);

                        m_FirstSelectObject = null;
                    }
                    else
                    {
                        ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    }

                    return;
                }
                else
                {
                    m_FirstSelectObject = obj;
                    HighlightObj(obj, true);
                }

                // Once the pipette is selected, the stage decides the next move. Tip pickup and
                // disposal need a second click, so they only highlight the tip box or the basket.
                // The listed flask stages move the pipette at once to the target's Position_Pipet
                // child, ending in MoveToCompleted.
                switch (m_State)
                {
                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_PIPETTETIPS:
                        HighlightObj(m_PipetTipGreenBlueContainerObj, true, CompleteHighLight);
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASKSTD:
                        MovePipetToTargetObject(obj, m_Flask_ReferenceMaterials, m_SpoidSpline, MoveToCompleted);
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASKSTD2ND:
                        MovePipetToTargetObject(obj, m_Flask_ReferenceMaterials, m_SpoidSpline, MoveToCompleted);
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK5PPM:
                        MovePipetToTargetObject(obj, m_Flask_5ppm, m_SpoidSpline, MoveToCompleted);
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_FLASK10PPM:
                        MovePipetToTargetObject(obj, m_Flask_10ppm, m_SpoidSpline, MoveToCompleted);
                        break;

                    case ReferenceMaterialsDilutionStage.MOVE_PIPETTE_TO_WASTEBASKET:
                        HighlightObj(m_WasteBasketObj, true, CompleteHighLight);
                        break;
                }
                break;

            // A tip box click counts only while a pipette is selected. A pipette that already has
            // a tip is refused, and the other pipette names get a warning; those returns keep the
            // box clickable. On success the box is kept in m_LastSelectObject for the mount chain,
            // and the pipette turns upright while it travels.
            case "Pipette GreenBlue Tips Box":
                if (m_FirstSelectObject != null)
                {
                    switch (m_FirstSelectObject.name)
                    {
                        case "Pipette5000":
                            if (IsMountPipetTip(m_FirstSelectObject))
                            {
                                ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                return;
                            }

                            m_LastSelectObject = obj;
                            MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipGreenBlueContainerObj, m_SpoidSpline, MovePipetToBoxCompleted);
                            StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, false, null));
                            break;

                        case "Pipette1000":
                        case "Pipette100":
                            {
                                ShowWarningMessageBox("장착 할수없는 팁입니다.");
                            }
                            return;

                        default:
                            {
                                ShowWarningMessageBox("마이크로 피펫 팁 박스로 이동할 수 없습니다.");
                            }
                            return;
                    }
                }
                else
                {
                    return;
                }
                break;

            // The basket accepts a selected pipette only if it carries a tip. Anything else gets a
            // warning, and the return keeps the basket armed.
            case "WasteBasket":
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject.name.Contains("Pipette"))
                    {
                        if (IsMountPipetTip(m_FirstSelectObject) == false)
                        {
                            ShowWarningMessageBox("팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.");
                            return;
                        }

                        m_LastSelectObject = obj;
                        MovePipetToWasteBasket(m_FirstSelectObject, obj, m_SpoidSpline, MoveToCompleted);
                        HighlightObj(m_FirstSelectObject, false);
                    }
                    else
                    {
                        ShowWarningMessageBox("폐기물 바구니로 이동할 수 없습니다.");
                        return;
                    }
                }
                else
                {
                    return;
                }
                break;
        }

        // Reached by every path that did not return early, including stages that no case handles,
        // so the clicked object is disarmed even when nothing moved.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());

    }

    /// <summary>
    /// A long press on the water bottle pours into the current round's flask: the bottle's emitter
    /// is shown and the flask level rises to FULL over 1 s. Each flask starts from the level its
    /// earlier transfers left: blank 20 (0.5400), 5 ppm 25 (0.5500), 10 ppm 30 (0.5600) and 15 ppm
    /// 35 (0.5700). The start value is the constant, not the flask's live level.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {

        // The emitter is looked up by child name on each press, so the bottle needs a
        // DistilledWater_Emitter child carrying a LiquidFlow.
        GameObject DistilledWater_Emitter = m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject;
        LiquidFlow DistilledWater_LiquidFlow = DistilledWater_Emitter.GetComponent<LiquidFlow>();

        switch (m_State)
        {
            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK1:

                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(true);

                DistilledWater_LiquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, 0.15f, 1.0f);
                DistilledWater_LiquidFlow.Show();

                StartCoroutine(AnimateLiquidVolume(m_FlaskBlankLiquidVolume, FILL_FLASK100_TARGET20_LEVEL, FILL_FLASK100_FULL_LEVEL, 1f, true, CompleteAnimateLiquidVolume));

                break;

            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK2:

                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(true);
                
                DistilledWater_LiquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, 0.15f, 1.0f);
                DistilledWater_LiquidFlow.Show();

                StartCoroutine(AnimateLiquidVolume(m_Flask5ppmLiquidVolume, FILL_FLASK100_TARGET25_LEVEL, FILL_FLASK100_FULL_LEVEL, 1f, true, CompleteAnimateLiquidVolume));

                break;

            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK3:

                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(true);
                DistilledWater_LiquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, 0.15f, 1.0f);
                DistilledWater_LiquidFlow.Show();

                StartCoroutine(AnimateLiquidVolume(m_Flask10ppmLiquidVolume, FILL_FLASK100_TARGET30_LEVEL, FILL_FLASK100_FULL_LEVEL, 1f, true, CompleteAnimateLiquidVolume));
                break;

            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK4:

                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(true);
                DistilledWater_LiquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, 0.15f, 1.0f);
                DistilledWater_LiquidFlow.Show();

                StartCoroutine(AnimateLiquidVolume(m_Flask15ppmLiquidVolume, FILL_FLASK100_TARGET35_LEVEL, FILL_FLASK100_FULL_LEVEL, 1f, true, CompleteAnimateLiquidVolume));
                break;

            default:
                break;
        }

        // The long-press controller is removed in every stage, including the default, so each
        // arming accepts one press.
        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }
    #endregion

    #region MoveToFlaskSpline
    /// <summary>
    /// Builds a path from the moved object to a holder child of targetObj, chosen by the moved
    /// object's name: Flask_100ml_ → Position_Flask100, Flask_500ml_ → Position_Flask500,
    /// DistilledWater → Position_DistilledWater, Messzylinder_ → Position_Messzylinder.
    /// </summary>
    private void MoveObjectToFlask(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = obj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                GameObject obj_position = obj;

                if (obj.name.Contains("Flask_100ml_"))
                {
                    obj_position = targetObj.transform.Find("Position_Flask100").gameObject;
                }

                // The else-if chain hangs off this 500 ml test. A 100 ml name fails it and every
                // later test, so it keeps Position_Flask100. When no name matches, obj_position
                // stays the object itself and the end anchor lands on the object's own position.
                if (obj.name.Contains("Flask_500ml_"))
                {
                    obj_position = targetObj.transform.Find("Position_Flask500").gameObject;
                }

                else if (obj.name == "DistilledWater")
                {
                    obj_position = targetObj.transform.Find("Position_DistilledWater").gameObject;
                }

                else if (obj.name.Contains("Messzylinder_"))
                {
                    obj_position = targetObj.transform.Find("Position_Messzylinder").gameObject;
                }

                if (obj_position)
                {
                    Anchor.gameObject.transform.position = obj_position.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }
    #endregion

    private void RotateSpoidObj(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(- 180f, - 90f, 180f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(- 90f, 0f, 0f), true, rotating, CompleteRotation));
        }
    }

    private void RotateFlask(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(- 180f, 90f, -90f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(- 90f, 0f, 0f), true, rotating, CompleteRotation));
        }
    }

    #region Coroutine
    IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Turns obj toward endPos over MAX_ROTATION_TIME. Each frame lerps from the current rotation
    /// rather than the start, with t = elapsed / 2, so the motion eases out: at elapsed 1 s one
    /// frame closes half the remaining angle, and once t reaches 1 the rotation lands on the
    /// target. callback runs only when state is true and may be null otherwise.
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, Action<GameObject> callback)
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
            callback(obj);
        }
    }

    /// <summary>
    /// Same rotation, but it forwards rotating to the callback. CompleteRotation uses that flag to
    /// tell a tilt into pouring (true) from a tilt back (false).
    /// </summary>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, Action<GameObject, bool>callback)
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
    /// Interpolates from startValue to endValue over totalTime and writes the result to level
    /// (islevel true) or to turbulence2 (false). Vector3.Lerp clamps t, so the last frame, where
    /// elapsed has passed totalTime, writes endValue. Example: 0.400 → 0.540 over 4 s gives 0.470
    /// at 2 s. callback runs once at the end.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, Action callback)
    {

        float elapsedTime = 0;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;


            float newValue = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), elapsedTime / totalTime).x;
            // During the four cylinder-to-flask rounds, every animated volume is recoloured to the
            // reagent yellow each frame. The draining cylinder and the receiving flask both end up
            // with that colour.
            switch (GetStageStatus())
            {
                case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
                    liquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);
                    break;

                case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
                    liquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);
                    break;

                case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
                    liquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);
                    break;

                case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:
                    liquidVolume.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);
                    break;
            }
            if (islevel)
            {
                liquidVolume.level = newValue;
            }
            else
            {
                liquidVolume.turbulence2 = newValue;
            }
            
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }
    #endregion

    /// <summary>
    /// A cap's arrival finishes the open-cap steps and closes the message box. In any other stage
    /// it does nothing.
    /// </summary>
    private void CompletedCapAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ReferenceMaterialsDilutionStage.OPEN_FLASK1_CAP:
            case ReferenceMaterialsDilutionStage.OPEN_FLASK2_CAP:
            case ReferenceMaterialsDilutionStage.OPEN_FLASK3_CAP:
            case ReferenceMaterialsDilutionStage.OPEN_FLASK4_CAP:
            case ReferenceMaterialsDilutionStage.OPEN_FLASK_REFERENCEMATERIALS_CAP:
            case ReferenceMaterialsDilutionStage.OPEN_FLASK_COLORREAGENT_CAP:
                m_MessageBoxClose = true;
                CompleteAction();
                break;
        }
    }

    #region Completed Code
    /// <summary>
    /// On arrival at the flask the bottle tips to (0, 90, -90) with rotating true. CompleteRotation
    /// then ends the move step.
    /// </summary>
    private void CompletedDistilledWaterAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK1:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 90,-90), true, true, CompleteRotation));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK2:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 90, -90), true, true, CompleteRotation));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK3:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 90, -90), true, true, CompleteRotation));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK4:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 90, -90), true, true, CompleteRotation));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A cylinder that has reached its flask tips to (0, -90, 0), and CompleteRotation starts the
    /// pour for the same stage.
    /// </summary>
    private void CompletedCylinderAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4:
                StartCoroutine(RotateObj(m_Messzylinder_ReferenceMaterials, new Vector3(0, -90, 0), true, true, CompleteRotation));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:
                StartCoroutine(RotateObj(m_Messzylinder_ColorReagent, new Vector3(0, -90, 0), true, true, CompleteRotation));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// A reagent flask that has reached its cylinder tips to pour. The reference flask and the
    /// colour-reagent flask use different end angles.
    /// </summary>
    private void CompletedFlaskAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ReferenceMaterialsDilutionStage.MOVE_15ML_TO_MESSZYLINDER:
                StartCoroutine(RotateObj(m_Flask_ReferenceMaterials, new Vector3(-180, 90, -90), true, true, CompleteRotation));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_BLANK:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_5PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_10PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_15PPM:
                StartCoroutine(RotateObj(m_Flask_ColorReagent, new Vector3(-180, 90, -180), true, true, CompleteRotation));
                break;

            default:
                break;
        }
    }
    #endregion

    #region Complete Tween Anim Rotation Obj
    /// <summary>
    /// Runs after tilts over (rotating true) and tilts back (false). The pour branches act only on
    /// true, so a tilt back that reaches them changes nothing. The water-move stages complete on
    /// either flag.
    /// </summary>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {

            // REFERENCE MATERIALS DILUTION SUB STAGE
            case ReferenceMaterialsDilutionStage.MOVE_15ML_TO_MESSZYLINDER:
                {
                    // Pour from the reference flask: the source flask's turbulence2 is animated
                    // (islevel false) between values chosen by its current level, the cylinder
                    // level rises to TARGET15, and the flask's stream is shown. A source flask at
                    // a level not listed gets no source animation.
                    if (rotating)
                    {
                        m_FlaskReferenceMaterialsLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                        if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_FULL_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET85_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }
                        else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET95_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET80_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }
                        else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET90_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET75_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }
                        else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET85_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET70_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }

                        // Each animation started here calls CompleteAnimateLiquidVolume when it
                        // ends. That method carries the flask back and tilts it upright.
                        if (m_MesszylinderReferenceMaterialsLiquidVolume != null)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_MesszylinderReferenceMaterialsLiquidVolume, m_MesszylinderReferenceMaterialsLiquidVolume.level, FILL_CYLINDER_TARGET15_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
                        }

                        // The source's stream is a child named Emitter. It is activated and
                        // started after the level animations are queued.
                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject obj_emitter = obj.transform.Find("Emitter").gameObject;
                            obj_emitter.SetActive(true);
                            LiquidFlow LiquidFlow = obj_emitter.GetComponent<LiquidFlow>();
                            LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 1.0f);
                            LiquidFlow.Show();
                        }
                    }
                }
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_BLANK:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_5PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_10PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_15PPM:
                {
                    if (rotating)
                    {
                        m_FlaskColorReagentLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                        if (m_FlaskColorReagentLiquidVolume.level == FILL_FLASK500_FULL_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskColorReagentLiquidVolume, m_FlaskColorReagentLiquidVolume.level, FILL_FLASK500_TARGET480_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }
                        else if (m_FlaskColorReagentLiquidVolume.level == FILL_FLASK500_TARGET480_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskColorReagentLiquidVolume, m_FlaskColorReagentLiquidVolume.level, FILL_FLASK500_TARGET460_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }
                        else if (m_FlaskColorReagentLiquidVolume.level == FILL_FLASK500_TARGET460_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskColorReagentLiquidVolume, m_FlaskColorReagentLiquidVolume.level, FILL_FLASK500_TARGET440_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }
                        else if (m_FlaskColorReagentLiquidVolume.level == FILL_FLASK500_TARGET440_LEVEL)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_FlaskColorReagentLiquidVolume, m_FlaskColorReagentLiquidVolume.level, FILL_FLASK500_TARGET420_LEVEL, 1.0f, false, CompleteAnimateLiquidVolume));
                        }

                        if(m_MesszylinderColorReagentLiquidVolume != null)
                        {
                            StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, m_MesszylinderColorReagentLiquidVolume.level, FILL_CYLINDER_TARGET20_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
                        }

                        if (obj.transform.Find("Emitter").gameObject != null)
                        {
                            GameObject obj_emitter = obj.transform.Find("Emitter").gameObject;
                            obj_emitter.SetActive(true);
                            LiquidFlow LiquidFlow = obj_emitter.GetComponent<LiquidFlow>();
                            LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 1.0f);
                            LiquidFlow.Show();
                        }
                    }
                }
                break;

            // The cylinder empties into the 15 ppm flask over 4 s: the cylinder drains TARGET15 →
            // ZERO (0.51637 → 0.460) while the flask fills ZERO → TARGET15 (0.400 → 0.520). The
            // emitter runs for the same 4 s.
            case ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4:
                {
                    if (rotating)
                    {

                        m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0.01f;

                        StartCoroutine(AnimateLiquidVolume(m_MesszylinderReferenceMaterialsLiquidVolume, FILL_CYLINDER_TARGET15_LEVEL, FILL_CYLINDER_ZERO_LEVEL, 4f, true, CompleteAnimateLiquidVolume));
                        StartCoroutine(AnimateLiquidVolume(m_Flask15ppmLiquidVolume, FILL_FLASK100_ZERO_LEVEL, FILL_FLASK100_TARGET15_LEVEL, 4f, true, CompleteAnimateLiquidVolume));

                        m_Messzylinder_ReferenceMaterialsEmitter.SetActive(true);
                        LiquidFlow LiquidFlow = m_Messzylinder_ReferenceMaterialsEmitter.GetComponent<LiquidFlow>();
                        LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 4.0f);
                        LiquidFlow.Show();
                    }
                }
                break;

            // The colour-reagent rounds add 20 on top of what each flask already holds: blank 0 →
            // 20, 5 ppm 5 → 25, 10 ppm 10 → 30 and 15 ppm 15 → 35, while the cylinder drains
            // TARGET20 → ZERO. These end levels are the start values OnLongPressEvent fills from.
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
                {
                    if (rotating)
                    {
                        m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0.01f;

                        StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, FILL_CYLINDER_TARGET20_LEVEL, FILL_CYLINDER_ZERO_LEVEL, 4f, true, CompleteAnimateLiquidVolume));
                        StartCoroutine(AnimateLiquidVolume(m_FlaskBlankLiquidVolume, FILL_FLASK100_ZERO_LEVEL, FILL_FLASK100_TARGET20_LEVEL, 4f, true, CompleteAnimateLiquidVolume));

                        m_Messzylinder_ColorReagentEmitter.SetActive(true);
                        LiquidFlow LiquidFlow = m_Messzylinder_ColorReagentEmitter.GetComponent<LiquidFlow>();
                        LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 4.0f);
                        LiquidFlow.Show();
                    }
                }
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
                {
                    if (rotating)
                    {
                        m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0.01f;

                        StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, FILL_CYLINDER_TARGET20_LEVEL, FILL_CYLINDER_ZERO_LEVEL, 4f, true, CompleteAnimateLiquidVolume));
                        StartCoroutine(AnimateLiquidVolume(m_Flask5ppmLiquidVolume, FILL_FLASK100_TARGET05_LEVEL, FILL_FLASK100_TARGET25_LEVEL, 4f, true, CompleteAnimateLiquidVolume));

                        m_Messzylinder_ColorReagentEmitter.SetActive(true);
                        LiquidFlow LiquidFlow = m_Messzylinder_ColorReagentEmitter.GetComponent<LiquidFlow>();
                        LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 4.0f);
                        LiquidFlow.Show();

                    }
                }
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
                {
                    if (rotating)
                    {
                        m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0.01f;

                        StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, FILL_CYLINDER_TARGET20_LEVEL, FILL_CYLINDER_ZERO_LEVEL, 4f, true, CompleteAnimateLiquidVolume));
                        StartCoroutine(AnimateLiquidVolume(m_Flask10ppmLiquidVolume, FILL_FLASK100_TARGET10_LEVEL, FILL_FLASK100_TARGET30_LEVEL, 4f, true, CompleteAnimateLiquidVolume));

                        m_Messzylinder_ColorReagentEmitter.SetActive(true);
                        LiquidFlow LiquidFlow = m_Messzylinder_ColorReagentEmitter.GetComponent<LiquidFlow>();
                        LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 4.0f);
                        LiquidFlow.Show();

                    }
                }
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:
                {
                    if (rotating)
                    {
                        m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0.01f;

                        StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, FILL_CYLINDER_TARGET20_LEVEL, FILL_CYLINDER_ZERO_LEVEL, 4f, true, CompleteAnimateLiquidVolume));
                        StartCoroutine(AnimateLiquidVolume(m_Flask15ppmLiquidVolume, FILL_FLASK100_TARGET15_LEVEL, FILL_FLASK100_TARGET35_LEVEL, 4f, true, CompleteAnimateLiquidVolume));

                        m_Messzylinder_ColorReagentEmitter.SetActive(true);
                        LiquidFlow LiquidFlow = m_Messzylinder_ColorReagentEmitter.GetComponent<LiquidFlow>();
                        LiquidFlow.Init(FILL_FLASK100_ZERO_LEVEL, 0.15f, 4.0f);
                        LiquidFlow.Show();

                    }
                }
                break;

            // The water-move step ends once the bottle is tipped over its flask.
            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK1:
            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK2:
            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK3:
            case ReferenceMaterialsDilutionStage.MOVE_DISTILLEDWATER_TO_FLASK4:
                CompleteAction();
                break;

            default:
                break;
        }
    }

    // LiquidVolume Animation Completed
    private void CompleteAnimateLiquidVolume()
    {
        SplineAnchor[] Anchors = m_SpoidToMesszylinderSpline.GetComponentsInChildren<SplineAnchor>();

        // Moves each step forward when a liquid animation finishes. Some branches above start
        // several animations at once, and each calls back here as it ends, so this runs once per
        // finished animation.
        switch (m_State)
        {
            // Reagent flasks return by replaying their spline from 1 to 0 while tilting upright
            // without a callback. MoveOriginPositionCompleted ends the step when the flask is
            // back.
            case ReferenceMaterialsDilutionStage.MOVE_15ML_TO_MESSZYLINDER:
                Tween.Spline(m_ReferenceMaterialsFlaskToMesszylinderSpline, m_Flask_ReferenceMaterials.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, MoveOriginPositionCompleted);
                StartCoroutine(RotateObj(m_Flask_ReferenceMaterials, new Vector3(- 90, - 90, 90), false, false, CompleteRotation));
                break;

            // Cylinders return with the emitter off and the spline replayed backwards. The spline
            // tween has no completion callback; the upright rotation's callback,
            // CompletedCylinderRotate, ends the step.
            case ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4:
                m_Messzylinder_ReferenceMaterialsEmitter.SetActive(false);
                m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0f;

                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ReferenceMaterials.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null);
                StartCoroutine(RotateObj(m_Messzylinder_ReferenceMaterials, new Vector3(- 90, - 90, 0), true, false, CompletedCylinderRotate));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_BLANK:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_5PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_10PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_15PPM:
                Tween.Spline(m_ColorReagentFlaskToMesszylinderSpline, m_Flask_ColorReagent.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, MoveOriginPositionCompleted);
                StartCoroutine(RotateObj(m_Flask_ColorReagent, new Vector3(-90, 0, -90), false, false, CompleteRotation));
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:

                m_Messzylinder_ColorReagentEmitter.SetActive(false);
                m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0f;

                Tween.Spline(m_MesszylinderToFlaskSpline, m_Messzylinder_ColorReagent.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null);
                StartCoroutine(RotateObj(m_Messzylinder_ColorReagent, new Vector3(-90, -90, 0), true, false, CompletedCylinderRotate));
                break;

            // End of a water fill: the stream, the highlight and the long-press controller are
            // removed, and the camera goes back to this component's object. The bottle then
            // returns and rights itself before CompletedDistilledWaterRotate ends the step.
            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK1:
            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK2:
            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK3:
            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK4:

                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(false);
                HighlightObj(m_DistilledWater, false, null);

                if(m_DistilledWater.GetComponent<ObjectLongPressManager>())
                {
                    EnableObjectsLongClickController(m_DistilledWater, false);
                }

                MoveCamera(gameObject, DEFAULT_MOVE_TIME);

                Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null);
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(-90, 90, -90), true, false, CompletedDistilledWaterRotate));
                break;

            // The pipette steps chain without a call from outside. Drawing in the first round
            // leads straight to carrying the pipette to the 5 ppm flask, and drawing in the second
            // round leads to the 10 ppm flask.
            case ReferenceMaterialsDilutionStage.FILL_PIPETTE_BY_FLASKSTD5ML:
                MovePipetteToStandardFlask5ppm();
                break;

            case ReferenceMaterialsDilutionStage.FILL_FLASK_BY_FLASKSTD5ML:
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            // The 10 ppm flask takes two dispenses. With a pipette volume other than 3000, the
            // first dispense moves its level 0.400 → 0.4540 (TARGET05), which is not TARGET10, so
            // the pipette goes back to the standard flask. The second moves 0.4540 → 0.5100
            // (TARGET10), and the pipette goes to the waste basket.
            case ReferenceMaterialsDilutionStage.FILL_FLASK_BY_FLASKSTD10ML:
                if (m_Flask10ppmLiquidVolume.level == FILL_FLASK100_TARGET10_LEVEL)
                {
                    MovePipetteToWasteBasket();
                }
                else
                {
                    MovePipetteToStandardFlask100ml2nd();
                }
                break;

            case ReferenceMaterialsDilutionStage.FILL_PIPETTE_BY_FLASKSTD10ML:
                MovePipetteToStandardFlask10ppm();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Ends the reagent-flask pours once the flask is back at its spline start. Other stages ignore
    /// the return.
    /// </summary>
    private void MoveOriginPositionCompleted(GameObject target)
    {
        switch (m_State)
        {

            case ReferenceMaterialsDilutionStage.MOVE_15ML_TO_MESSZYLINDER:
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_BLANK:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_5PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_10PPM:
            case ReferenceMaterialsDilutionStage.MOVE_20ML_TO_MESSZYLINDER_15PPM:
                CompleteAction();
                break;

        }
    }

    // messzylinder rotation complete callback point
    private void CompletedCylinderRotate(GameObject obj, bool state)
    {
        // Ends a cylinder-to-flask step once the cylinder is upright, setting the turbulence of
        // the liquids involved to 0. Only the reference-cylinder step closes the message box.
        switch (m_State)
        {
            case ReferenceMaterialsDilutionStage.MOVE_15ML_MESSZYLINDER_TO_FLASK4:
                m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0f;
                m_Flask15ppmLiquidVolume.turbulence2 = 0f;
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK1:
                m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0f;
                m_FlaskBlankLiquidVolume.turbulence2 = 0f;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK2:
                m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0f;
                m_Flask5ppmLiquidVolume.turbulence2 = 0f;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK3:
                m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0f;
                m_Flask10ppmLiquidVolume.turbulence2 = 0f;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.MOVE_20ML_MESSZYLINDER_TO_FLASK4:
                m_MesszylinderReferenceMaterialsLiquidVolume.turbulence2 = 0f;
                m_Flask15ppmLiquidVolume.turbulence2 = 0f;
                CompleteAction();
                break;


        }
    }

    /// <summary>
    /// Ends a fill step after the bottle is upright: the filled flask is calmed and the message box
    /// is closed.
    /// </summary>
    private void CompletedDistilledWaterRotate(GameObject obj, bool state)
    {
        switch (m_State)
        {
            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK1:
                m_FlaskBlankLiquidVolume.turbulence2 = 0f;

                m_MessageBoxClose = true;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK2:
                m_Flask5ppmLiquidVolume.turbulence2 = 0f;
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK3:
                m_Flask10ppmLiquidVolume.turbulence2 = 0f;
                m_MessageBoxClose = true;
                CompleteAction();
                break;

            case ReferenceMaterialsDilutionStage.FILL_DISTILLEDWATER_TO_FLASK4:
                m_Flask15ppmLiquidVolume.turbulence2 = 0f;
                m_MessageBoxClose = true;
                CompleteAction();
                break;
        }
    }

    private void CompleteCameraMove()
    {
    }

    /// <summary>
    /// Common end point of the steps. It closes the story message box only if a step set
    /// m_MessageBoxClose, then fires and clears m_DoneAction. With no action registered, it does
    /// nothing beyond the message box.
    /// </summary>
    private void CompleteAction()
    {
        if (m_MessageBoxClose)
        {
            m_MessageBoxClose = false;
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        }

        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
    #endregion

    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    /// <summary>
    /// Records the plunger state. The switch branches perform no work.
    /// </summary>
    public void SetPipetStatus(GameObject volumeBtnObj, Pipette_Stat state)
    {
        m_PipetState = state;

        switch (m_PipetState)
        {
            case Pipette_Stat.ReleasePosition:
                break;

            case Pipette_Stat.None:
                break;
        }
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }

    /// <summary>
    /// Press lets physics take the tip by making its Rigidbody non-kinematic. Release (None) puts
    /// the tip under the waste basket, makes it kinematic again, sends the pipette back to its
    /// stand and resets the plunger state. After the reparent, IsMountPipetTip no longer finds that
    /// tip on the pipette.
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        GameObject Pipet5000 = m_Pipet5000Obj;

        if (Pipet5000 == null)
        {
            return;
        }

        m_PipetEjectorState = state;

        switch (m_PipetEjectorState)
        {
            case Pipette_Ejector_Stat.Press:
                {
                    Transform PipetTip = Pipet5000.transform.Find("Pipette_Tips");

                    Rigidbody PipetTipRigidBody = PipetTip.gameObject.GetComponent<Rigidbody>();
                    if (PipetTipRigidBody)
                    {
                        PipetTipRigidBody.isKinematic = false;
                    }
                }
                break;

            case Pipette_Ejector_Stat.None:
                {
                    Transform PipetTip = Pipet5000.transform.Find("Pipette_Tips");
                    PipetTip.parent = m_WasteBasketObj.transform;

                    Rigidbody PipetTipRigidBody = PipetTip.gameObject.GetComponent<Rigidbody>();
                    if (PipetTipRigidBody)
                    {
                        PipetTipRigidBody.isKinematic = true;
                    }
                }

                MovePipetToPipetStand(Pipet5000, m_SpoidSpline, MovePipetToPipetStandCompleted);
                m_PipetState = Pipette_Stat.None;
                break;
        }
    }

    /// <summary>
    /// Pressing to the first stop moves the button 0.021 in local z over 0.5 s, then records
    /// FirstStop. The offset is added to the current position, so presses and releases must
    /// alternate for the button to return to rest.
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        Vector3 StartPos = obj.transform.localPosition;
        Vector3 EndPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.021f);

        StartCoroutine(PlungerButtonMove(obj, StartPos, EndPos, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.FirstStop);
        }));
    }

    /// <summary>
    /// Releasing from the first stop moves the button back 0.021 over 1 s. At the same time the
    /// reference flask level steps down one notch, e.g. the first draw goes FULL 0.8075 → TARGET95
    /// 0.75 and the next goes 0.75 → 0.71. The reference flask is changed in every stage, and its
    /// animation's completion drives CompleteAnimateLiquidVolume.
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        Vector3 StartPos = obj.transform.localPosition;
        Vector3 EndPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.021f);

        StartCoroutine(PlungerButtonMove(obj, StartPos, EndPos, m_PipetVolumeButtonFirstStopUpTime, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
        }));

        if (m_FlaskReferenceMaterialsLiquidVolume != null)
        {
            if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_FULL_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET95_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET95_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET90_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET90_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET85_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET85_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET80_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET80_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET75_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_FLASK100_TARGET75_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_FLASK100_TARGET70_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_FlaskReferenceMaterialsLiquidVolume.level == FILL_BEAKER500_TARGET100_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_FlaskReferenceMaterialsLiquidVolume, m_FlaskReferenceMaterialsLiquidVolume.level, FILL_BEAKER500_TARGET97_LEVEL, 1.0f, true, CompleteAnimateLiquidVolume));
            }
        }
    }

    /// <summary>
    /// Pressing to the second stop moves the button 0.025 and dispenses into the flask for the
    /// stage (5 ppm or 10 ppm). In any other stage m_LastSelectObject keeps whatever it held; when
    /// that is null, the method logs a warning and stops.
    /// </summary>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        Vector3 StartPos = obj.transform.localPosition;
        Vector3 EndPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.025f);

        StartCoroutine(PlungerButtonMove(obj, StartPos, EndPos, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.SecondStop);
        }));

        switch (m_State)
        {
            case ReferenceMaterialsDilutionStage.FILL_FLASK_BY_FLASKSTD5ML:
                m_LastSelectObject = m_Flask_5ppm;
                break;

            case ReferenceMaterialsDilutionStage.FILL_FLASK_BY_FLASKSTD10ML:
                m_LastSelectObject = m_Flask_10ppm;
                break;
        }

        if (m_LastSelectObject == null)
        {
            Debug.LogWarning("m_LastSelectObject is null!!! ");
            return;
        }

        LiquidVolume m_LiquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();

        if (m_LiquidVolume != null)
        {
            // 수평으로 놓을 때 0.4까지 떨어진다.
            if (m_LiquidVolume.level < FILL_FLASK100_ZERO_LEVEL)
            {
                m_LiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
            }

            // Dispensing raises the receiving flask one step. An empty flask goes to TARGET03 when
            // the pipette reads 3000 and to TARGET05 otherwise; a missing volume control leaves
            // the cached value, initially 0, so TARGET05. After that the steps are 05 → 10, 10 →
            // 15 and so on up to 25 → 30, each over 0.5 s.
            if (m_LiquidVolume.level == FILL_FLASK100_ZERO_LEVEL)
            {
                if (GetPipetVolume(m_Pipet5000PlungerObj) == 3000)
                {
                    StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET03_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
                }
                else
                {
                    StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET05_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
                }
            }
            else if (m_LiquidVolume.level == FILL_FLASK100_TARGET05_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET10_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_LiquidVolume.level == FILL_FLASK100_TARGET10_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET15_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_LiquidVolume.level == FILL_FLASK100_TARGET15_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET20_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_LiquidVolume.level == FILL_FLASK100_TARGET20_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET25_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
            }
            else if (m_LiquidVolume.level == FILL_FLASK100_TARGET25_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_LiquidVolume, m_LiquidVolume.level, FILL_FLASK100_TARGET30_LEVEL, .5f, true, CompleteAnimateLiquidVolume));
            }
        }
    }

    /// <summary>
    /// Moves the button back 0.025 over 0.5 s and resets the plunger state to None.
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        Vector3 StartPos = obj.transform.localPosition;
        Vector3 EndPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.025f);

        StartCoroutine(PlungerButtonMove(obj, StartPos, EndPos, m_PipetVolumeButtonFirstStopDownTime, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.None);
        }));

    }

    /// <summary>
    /// The ejector needs a mounted tip. Without one, a warning is shown directly. With one, the
    /// button moves 0.01 over 0.5 s and then releases the tip's physics through
    /// SetPipetEjectorStatus.
    /// </summary>
    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        GameObject Pipet5000 = m_Pipet5000Obj;

        if (Pipet5000 == null)
        {
            return;
        }


        if (IsMountPipetTip(Pipet5000) == false)
        {
            m_WarningMessageBoxObj.SetActive(true);
            m_MessageText.text = "팁이 장착되어 있지 않습니다.";
            return;
        }

        GameObject Pipet5000Tip = Pipet5000.transform.GetChild(0).gameObject;

        Vector3 StartPos = obj.transform.localPosition;
        Vector3 EndPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);

        StartCoroutine(PlungerButtonMove(obj, StartPos, EndPos, 0.5f, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));
    }

    /// <summary>
    /// The ejector button returns 0.01 over 0.5 s. SetPipetEjectorStatus then parks the tip in the
    /// basket and sends the pipette home, and the step ends in MovePipetToPipetStandCompleted.
    /// </summary>
    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        Vector3 StartPos = obj.transform.localPosition;
        Vector3 EndPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);

        StartCoroutine(PlungerButtonMove(obj, StartPos, EndPos, 0.5f, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));
    }

    #region Rotation code
    /// <summary>
    /// First leg of the tip pickup: a path to the box's PositionUnMountPipette child.
    /// MovePipetToBoxCompleted continues from there.
    /// </summary>
    private void MoveToPipetTipBox(GameObject obj, GameObject tipBoxObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = obj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                GameObject TargetPosition = tipBoxObj.transform.Find("PositionUnMountPipette").gameObject;

                if (TargetPosition)
                {
                    Anchor.gameObject.transform.position = TargetPosition.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// Short move on the given spline over m_PipetMountTime (0.5 s). With state true it goes down
    /// to the tip box's PositionMountPipette child; with false it goes back up to
    /// PositionUnMountPipette.
    /// </summary>
    private void MountPipetTip(GameObject pipetObj, GameObject tipObj, Spline spline, Action<GameObject> callback, bool state)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                GameObject TargetPosition = null; 
                
                if (state)
                {
                    TargetPosition = tipObj.transform.Find("PositionMountPipette").gameObject;
                }
                else
                {
                    TargetPosition = tipObj.transform.Find("PositionUnMountPipette").gameObject;
                }

                if (TargetPosition)
                {
                    Anchor.gameObject.transform.position = TargetPosition.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, m_PipetMountTime, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }



    /// <summary>
    /// Carries the pipette to a container, ending at the container's Position_Pipet child.
    /// </summary>
    private void MovePipetToTargetObject(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                GameObject TargetPosition = target.transform.Find("Position_Pipet").gameObject;

                if (TargetPosition)
                {
                    Anchor.gameObject.transform.position = TargetPosition.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// Carries the pipette to the basket's PositionUnMountPipette child. The callback is
    /// MoveToCompleted, which arms the ejector.
    /// </summary>
    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                GameObject TargetPosition = target.transform.Find("PositionUnMountPipette").gameObject;
                
                if (TargetPosition)
                {
                    Anchor.gameObject.transform.position = TargetPosition.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
    }

    /// <summary>
    /// Returns the pipette to its stand. For Pipette5000 the end anchor is the position recorded in
    /// PrepareSubstage; for any other name the end anchor keeps its previous position. The tilt
    /// back to 65° runs alongside the move with no callback.
    /// </summary>
    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
    {
        SplineAnchor[] Anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (SplineAnchor Anchor in Anchors)
        {
            if (Anchor.name == "StartAnchor")
            {
                Anchor.gameObject.transform.position = pipetObj.transform.position;
            }

            if (Anchor.name == "EndAnchor")
            {
                switch (pipetObj.name)
                {
                    case "Pipette5000":
                        Anchor.gameObject.transform.position = m_Pipet5000OriginPos;
                        break;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, false, null));
    }


    /// <summary>
    /// Ends the disposal step and closes the message box.
    /// </summary>
    private void MovePipetToPipetStandCompleted(GameObject target)
    {
        m_MessageBoxClose = true;
        CompleteAction();
    }

    /// <summary>
    /// Moves obj in local space from startPos to endPos over durationTime, then calls done.
    /// Example: 0.5 s and +0.021 in z gives +0.0105 at 0.25 s. Vector3.Lerp clamps t, so the last
    /// frame lands on endPos.
    /// </summary>
    IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
    {
        float elapsedTime = 0f;

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;

            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Maps a button back to its pipette by the button's parent name. The plunger passed in from
    /// SetSecondStopSelectedPipette must be a direct child of an object named Pipette5000.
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

            default:
                return null;
        }

    }

    /// <summary>
    /// The tip to mount is the first child of the tips container. Once StartTipMountCompleted
    /// reparents it, the next mount takes the next child.
    /// </summary>
    private GameObject GetPipetTip(GameObject obj)
    {
        switch (obj.name)
        {
            case "Pipette5000":
                return m_PipetTipsGreenBlueObj.transform.GetChild(0).gameObject;

            default:
                return null;
        }
 
    }

    /// <summary>
    /// Reads the volume from the pipette's PracticePipetVolumeControl and caches it. Without the
    /// control, the cached value is returned.
    /// </summary>
    private float GetPipetVolume(GameObject obj)
    {
        PracticePipetVolumeControl PipetVolumeCtrl = GetSelectPipette(obj).GetComponent<PracticePipetVolumeControl>();

        if (PipetVolumeCtrl != null)
        {
            m_PipetVolumeValue = PipetVolumeCtrl.GetCurrentVolume();
        }

        return m_PipetVolumeValue;
    }

    /// <summary>
    /// A pipette counts as tipped when it has a direct child named Pipette_Tips. The tip attached
    /// in StartTipMountCompleted must carry that name for this check and the ejector to find it.
    /// </summary>
    private bool IsMountPipetTip(GameObject obj)
    {
        bool Value = false;
        Transform PipetTip = obj.transform.Find("Pipette_Tips");

        if (PipetTip != null)
        {
            Value = true;
        }

        return Value;
    }

    /// <summary>
    /// Second leg of the pickup: descend onto the tip. m_LastSelectObject must still hold the tip
    /// box, as set in OnClickEvent.
    /// </summary>
    private void MovePipetToBoxCompleted(GameObject target)
    {
        MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, StartTipMountCompleted, true);
    }

    /// <summary>
    /// At the bottom, the tip is parented to the pipette at local z 0.167. The pipette then rises
    /// back with the tip attached.
    /// </summary>
    private void StartTipMountCompleted(GameObject target)
    {
        GameObject PipetTip = GetPipetTip(target);

        PipetTip.transform.parent = target.transform;
        PipetTip.transform.localPosition = new Vector3(0f, 0f, 0.167f);
        MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, EndTipMountCompleted, false);
    }

    /// <summary>
    /// Pickup done. The selection is cleared and the next step starts without waiting for the
    /// outside caller.
    /// </summary>
    private void EndTipMountCompleted(GameObject target)
    {
        HighlightObj(target, false);

        m_FirstSelectObject = null;
        m_LastSelectObject = null;

        MovePipetteToStandardFlask100ml();
    }

    /// <summary>
    /// Warning popup. Its button hides it through OnClickWarningPopupCloseButton.
    /// </summary>
    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }

    #endregion
}
