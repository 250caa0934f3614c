/*
 * Runs a lab-simulation sub-stage in which residue tools (Potassium, Dish, Spoon) are returned to
 * their home table targets, and the Sample flask is opened, carried to the acid waste bottle,
 * emptied and then laid on a table target. PrepareSubstage records origin transforms, parks the
 * residue objects in reserved slots of the shared ObjectLocationControl table and attaches click
 * components, and FinalizeSubstage puts all of that back. Public step methods set m_State and
 * light up what the user should click. Clicks arrive through OnClick, OnClickEvent,
 * OnCapClickEvent and OnMovePositionClickEvent, where the toolbar's HOLD_READY or LAY_READY state
 * decides between picking up and laying down. Each move is a Pixelplacement spline tween or a
 * coroutine whose completion callback starts the next move, and chains end in CompleteAction or
 * MoveObjectToCameraCompleted, which run the one-shot callback set by SetCallback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Pixelplacement;

using HighlightingSystem;
using LiquidVolumeFX;
public class SubstageLaboratoryArrangements : MonoBehaviour
{
    /// <summary>
    /// Step of the sub-stage, stored in m_State. CompleteCameraMove, CompleteAction and
    /// CompleteAnimateLiquidVolume branch on it, so a step method must set it before it starts a
    /// move whose completion it steers. NONE is -1 and the remaining members count up from 0, so
    /// PREPARE_SUBSTAGE is 0.
    /// </summary>
    public enum LaboratoryArrangements
    {
        NONE = -1,
        PREPARE_SUBSTAGE,
        MOVE_POTASSIUM_TO_ORIGINPOSITION,
        MOVE_DISH_TO_ORIGINPOSITION,
        MOVE_SPOON_TO_ORIGINPOSITION,
        MOVE_SPOID_TO_WASTEBASKET,
        MOVE_CAMERA_WASTEBASKET_TO_UVVIS,
        MOVE_CAMERA_TO_WASTEBOTTLE,
        MOVE_CAMERA_TO_FLASK,
        MOVE_FLASK_TO_WASTEBOTTLE,
        MOVE_CAMERA_WASTEBOTTLE_TO_UVVIS,
        FINALIZE_SUBSTAGE
    }

    /// <summary>
    /// Pairs one residue object with the position it held before the sub-stage (OriginPos), the
    /// matching entry of m_TargetPositionObjList (TargetObj) and the reserved location-table
    /// position it is parked at meanwhile (TargetPos). PrepareSubstage builds one record per
    /// residue object, and FinalizeSubstage moves each object back to OriginPos.
    /// </summary>
    public class ExperimentResidueCleanupObjectInfo
    {
        private GameObject m_Object = null;
        private Vector3 m_OriginPos;

        private GameObject m_TargetObj = null;
        private Vector3 m_TargetPos;

        public GameObject Object { get { return m_Object; } set { m_Object = value; } }
        public Vector3 OriginPos { get { return m_OriginPos; } set { m_OriginPos = value; } }

        public GameObject TargetObj { get { return m_TargetObj; } set { m_TargetObj = value; } }
        public Vector3 TargetPos { get { return m_TargetPos; } set { m_TargetPos = value; } }        
    }

    // 메인 카메라 이동 소요 시간.
    private const float m_DefaultTransitionTime = 1f;
    /// <summary>
    /// Seconds taken by most spline tweens, by camera moves and by the scale animations that run
    /// beside them. The flask-to-camera and flask-to-table carries use a fixed 1 second instead.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;

    private const float MAX_HIGHLIGHT_TIME = 2f;
    /// <summary>
    /// Length of every RotateObj run, so cover opening and flask tilting take 2 seconds whatever
    /// the angle.
    /// </summary>
    private const float MAX_ROTATION_TIME = 2f;

    private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4f;
    private const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1f;
    private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2f;

    private const float FILL_FLASK250_ZERO_LEVEL = 0.000f;
    /// <summary>
    /// Level given to the Blank, 5ppm, 10ppm and 15ppm flask volumes in both PrepareSubstage and
    /// FinalizeSubstage.
    /// </summary>
    private const float FILL_FLASK250_TARGET_LEVEL = 0.6352f;
    private const float FILL_FLASK250_TARGET100_LEVEL = 0.6332f;
    private const float FILL_FLASK250_FULL_LEVEL = 0.7565f;

    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    /// <summary>
    /// AnimationScale also uses this 0.1 as its shrink factor for objects sent to the camera. It is
    /// the inverse of the tenfold growth applied when they are set down, so 0.1 x 10 gives back the
    /// original scale.
    /// </summary>
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;
    
    /// <summary>
    /// First slot of the ObjectLocationControl position list used to park residue objects. Residue
    /// i takes slot 43 + i, so three residue objects occupy 43, 44 and 45, and the list must reach
    /// that far.
    /// </summary>
    private const int RESERVATION_POS_INDEX = 43;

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

    public GameObject m_LaboratoryObj;

    /// <summary>
    /// Parallel to m_TargetPositionObjList: residue i is paired with target i. The target array
    /// must be at least as long as this one, because PrepareSubstage indexes both with the same i.
    /// </summary>
    public GameObject[] m_ExperimentResidueObjList;
    /// <summary>
    /// OnMovePositionClickEvent treats entry 0 as Potassium's home, entry 1 as the Dish's and entry
    /// 2 as the Spoon's, so the order of this array matters.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;

    public GameObject m_FlaskGroupObj;

    public GameObject m_SpoidGroupObj;
    public GameObject m_WasteBottleGroupObj;

    public GameObject m_WasteBottleAcidCover;

    public GameObject m_WasteBoxObj;

    public GameObject m_WasteBoxCover;

    public GameObject m_WiperObj;

    private float m_LaboratoryScaleFactor = 0f;  // 실험실 기구들 확대.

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
    public GameObject m_MoveCameraErlenmeyerFlaskSampleObj ;

    public GameObject m_MainCameraObj;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;

    public Spline m_OpenErlenmeyerFlaskBlankCapSpline;
    public Spline m_OpenErlenmeyerFlask5ppmCapSpline;
    public Spline m_OpenErlenmeyerFlask10ppmCapSpline;
    public Spline m_OpenErlenmeyerFlask15ppmCapSpline;
    public Spline m_OpenErlenmeyerFlaskSampleCapSpline;

    public Spline m_SpoidSpline;
    public Spline m_FlaskSpline;
    public Spline m_DefaultSpline;

    public Spline m_ObjectToCameraSpline;

    private bool m_InteractionMode = true;    
    private bool m_CoverSate = false;

    private UnityAction m_DoneAction;
    
    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Transforms captured in PrepareSubstage for the flasks, the caps (with their parent), the
    /// spoids and the two covers. FinalizeSubstage writes them back.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// Filled in PrepareSubstage in residue-array order and emptied in FinalizeSubstage.
    /// GetSelectedObject searches it.
    /// </summary>
    private List<ExperimentResidueCleanupObjectInfo> m_ERCleanupObjectList = new List<ExperimentResidueCleanupObjectInfo>();

    /// <summary>
    /// Open flag for each flask cap. OnCapClickEvent flips it before the cap tween starts, and
    /// GetCapState reads it. The Sample flask can be picked up only while its flag is true.
    /// </summary>
    private bool m_ErlenmeyerFlaskBlankCapOpenState = false;
    private bool m_ErlenmeyerFlask5ppmCapOpenState = false;
    private bool m_ErlenmeyerFlask10ppmCapOpenState = false;
    private bool m_ErlenmeyerFlask15ppmCapOpenState = false;
    private bool m_ErlenmeyerFlaskSampleCapOpenState = false;

    private bool m_ObjectHighlighted = false;
    private bool m_DragStarted = false;

    private bool m_ObjectMoving = false;
    private bool m_CapMoving = false;

    /// <summary>
    /// When true, the next CompleteAction or MoveObjectToCameraCompleted closes the story message
    /// box and resets the flag; in MoveObjectToCameraCompleted it also gates the done callback. It
    /// is set by MoveSpoonToOriginPosition and by the closing of the acid cover.
    /// </summary>
    private bool m_MessageBoxClose = false;

    /// <summary>
    /// Residue record last passed to HighlightGameObj.
    /// </summary>
    private ExperimentResidueCleanupObjectInfo m_CurrentItem;
    private GameObject m_CurrentObj = null;  // 비커, 스푼에 대한 하이라이팅 처리.
    
    /// <summary>
    /// Last spoid clicked in OnClickEvent. The MOVE_CAMERA_TO_FLASK branch of CompleteCameraMove
    /// compares its name with the flask names to choose which cap to open.
    /// </summary>
    private GameObject m_PrevSelectedObj;

    private bool ErlenmeyerFlaskBlankCapOpenState { get { return m_ErlenmeyerFlaskBlankCapOpenState; } set { m_ErlenmeyerFlaskBlankCapOpenState = value; } }
    private bool ErlenmeyerFlask5ppmCapOpenState { get { return m_ErlenmeyerFlask5ppmCapOpenState; } set { m_ErlenmeyerFlask5ppmCapOpenState = value; } }
    private bool ErlenmeyerFlask10ppmCapOpenState { get { return m_ErlenmeyerFlask10ppmCapOpenState; } set { m_ErlenmeyerFlask10ppmCapOpenState = value; } }
    private bool ErlenmeyerFlask15ppmCapOpenState { get { return m_ErlenmeyerFlask15ppmCapOpenState; } set { m_ErlenmeyerFlask15ppmCapOpenState = value; } }
    private bool ErlenmeyerFlaskSampleCapOpenState { get { return m_ErlenmeyerFlaskSampleCapOpenState; } set { m_ErlenmeyerFlaskSampleCapOpenState = value; } }

    private bool ObjectMoving { get { return m_ObjectMoving; } set { m_ObjectMoving = value; } }
    private bool CapMoving { get { return m_CapMoving; } set { m_CapMoving = value; } }

    /// <summary>
    /// Flask carried at the camera after a HOLD_READY click. Its name is also kept on its own,
    /// because OnMovePositionClickEvent finds the carried object by name under the camera holder
    /// and string.Empty marks that nothing has been held.
    /// </summary>
    private GameObject m_HoldObject;
    private string m_HoldObjectName;
    /// <summary>
    /// Name of the target clicked during LAY_READY. MoveObjectToCameraCompleted reads it to
    /// register the held flask at that slot, then empties it.
    /// </summary>
    private string m_MoveObjectPositionName;

    /// <summary>
    /// Tool or flask currently selected for a table move. Clicking it again deselects it, and while
    /// it is set, clicks on other tools are ignored. MoveToCompleted and FinalizeSubstage clear it.
    /// </summary>
    private GameObject m_FirstSelectObject = null;
    /// <summary>
    /// Acid waste bottle chosen as the pour target. Its FlaskPosition child gives the tilt angle in
    /// MoveObjectToWasteHopperCompleted.
    /// </summary>
    private GameObject m_LastSelectObject = null;

    private LaboratoryArrangements m_State;

    /// <summary>
    /// Table target picked for the selected tool. MoveToCompleted reads it to register the tool's
    /// new slot.
    /// </summary>
    private GameObject m_CurrentTargetObj;
    
    private List<string> m_ObjectNameList = new List<string>();
    
    
    /// <summary>
    /// World rotation of the held flask at the moment the acid bottle is clicked.
    /// MoveWasteObjectToMainCamera turns the flask back to it after pouring.
    /// </summary>
    private Vector3 m_SelectWasteObjectOriginRotate = Vector3.zero;
    /// <summary>
    /// Rotation given to a flask laid on a target whose name contains "UVVIS ".
    /// </summary>
    private Vector3 m_UVVISTableRotate = new Vector3(-90f, 0f, -90f);

    private void Start( )
    {
    }
    
    /// <summary>
    /// Sets up the sub-stage. It shows the toolbar, the UV-VIS group and the flask group, hides
    /// FTIR, leaves the Sample flask as the only active flask, records origin transforms and tints
    /// the reference flasks. It then stops dragging on the bench instruments, parks each residue
    /// object at its reserved slot and gives every flask cap a cap click control.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(LaboratoryArrangements.PREPARE_SUBSTAGE);

        int nextPositionIndex = 0;

        m_CoverSate = false;
        m_MessageBoxClose = false;
        m_HoldObjectName = string.Empty;

        m_PelraRixToolbarPanel.SetActive(true);

        m_FTIR.SetActive(false);
        m_FTIRMonitor.SetActive(false);

        m_UVVIS.SetActive(true);
        m_FlaskGroupObj.SetActive(true);
        m_UVVISMonitor.SetActive(true);

        // Each flask's glove-hands child is hidden and the flask is activated. The four reference
        // flasks are deactivated again below, so only the Sample flask stays visible.
        m_ErlenmeyerFlaskBlank.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlaskBlank.SetActive(true);

        m_ErlenmeyerFlask5ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask5ppm.SetActive(true);

        m_ErlenmeyerFlask10ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask10ppm.SetActive(true);

        m_ErlenmeyerFlask15ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask15ppm.SetActive(true);

        m_ErlenmeyerFlaskSample.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlaskSample.SetActive(true);

        m_ErlenmeyerFlaskBlank.SetActive(false);
        m_ErlenmeyerFlask5ppm.SetActive(false);
        m_ErlenmeyerFlask10ppm.SetActive(false);
        m_ErlenmeyerFlask15ppm.SetActive(false);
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

        m_UVVISGroup.SetActive(true);
        m_UVVIS_Monitor_Canvas.SetActive(false);
        
        // Origins are captured after the activation changes. Caps also record their parent,
        // because opening a cap reparents it and FinalizeSubstage must restore the hierarchy as
        // well as the pose.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskBlank, m_ErlenmeyerFlaskBlank.transform.position, m_ErlenmeyerFlaskBlank.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask5ppm, m_ErlenmeyerFlask5ppm.transform.position, m_ErlenmeyerFlask5ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask10ppm, m_ErlenmeyerFlask10ppm.transform.position, m_ErlenmeyerFlask10ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask15ppm, m_ErlenmeyerFlask15ppm.transform.position, m_ErlenmeyerFlask15ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskSample, m_ErlenmeyerFlaskSample.transform.position, m_ErlenmeyerFlaskSample.transform.eulerAngles, null));
        
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskBlank_Cap, m_ErlenmeyerFlaskBlank_Cap.transform.position, m_ErlenmeyerFlaskBlank_Cap.transform.eulerAngles, m_ErlenmeyerFlaskBlank_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask5ppm_Cap, m_ErlenmeyerFlask5ppm_Cap.transform.position, m_ErlenmeyerFlask5ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask5ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask10ppm_Cap, m_ErlenmeyerFlask10ppm_Cap.transform.position, m_ErlenmeyerFlask10ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask10ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask15ppm_Cap, m_ErlenmeyerFlask15ppm_Cap.transform.position, m_ErlenmeyerFlask15ppm_Cap.transform.eulerAngles, m_ErlenmeyerFlask15ppm_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskSample_Cap, m_ErlenmeyerFlaskSample_Cap.transform.position, m_ErlenmeyerFlaskSample_Cap.transform.eulerAngles, m_ErlenmeyerFlaskSample_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid, m_Spoid.transform.position, m_Spoid.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_5ppm, m_Spoid_5ppm.transform.position, m_Spoid_5ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_10ppm, m_Spoid_10ppm.transform.position, m_Spoid_10ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_15ppm, m_Spoid_15ppm.transform.position, m_Spoid_15ppm.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_sample, m_Spoid_sample.transform.position, m_Spoid_sample.transform.eulerAngles, null));
        
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBottleAcidCover, m_WasteBottleAcidCover.transform.position, m_WasteBottleAcidCover.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBoxCover, m_WasteBoxCover.transform.position, m_WasteBoxCover.transform.eulerAngles, null));

        // All four reference flasks get the same level. Blank is tinted grey, and 5ppm, 10ppm and
        // 15ppm are tinted yellow with an alpha that rises with the concentration. The Sample
        // flask's volume keeps its scene settings.
        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 0.1176471f);

        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 0.1568627f);

        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 0.1960784f);
        
        // Turns off ObjectDragControl and MeshCollider on the bench instruments, so they stop
        // taking drags and raycasts while this sub-stage runs.
        EnableExperimentalInstrument(false);
        
        Button button = m_MessageButtonObj.GetComponent<Button>();
        // The warning box button hides the box. FinalizeSubstage removes every listener from this
        // button.
        button.onClick.AddListener(OnClickWarningPopupCloseButton);

        // Record i pairs residue i with target i and with reserved slot 43 + i. TargetPos is read
        // from the shared position list before any object is moved.
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            ExperimentResidueCleanupObjectInfo eroItem = new ExperimentResidueCleanupObjectInfo();
            eroItem.Object = m_ExperimentResidueObjList[i];
            eroItem.OriginPos = m_ExperimentResidueObjList[i].transform.position;
            
            eroItem.TargetObj = m_TargetPositionObjList[i];
            
            eroItem.TargetPos = SingleSceneObject<ObjectLocationControl>.G.posList[RESERVATION_POS_INDEX + nextPositionIndex++];

            m_ERCleanupObjectList.Add(eroItem);
        }

        // 새로운 스탭에서 기존 객체들이 가지는 위치값 재배치.
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
            // Second pass: each object is placed at its reserved slot. Any slot that still holds
            // the object's name is emptied first, and then the name is written at 43 + i, so the
            // object is not listed at both its old and its new slot.
            m_ExperimentResidueObjList[i].transform.position = m_ERCleanupObjectList[i].TargetPos;

            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_ExperimentResidueObjList[i].name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_ExperimentResidueObjList[i].name)] = string.Empty;
            }
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(RESERVATION_POS_INDEX + i, m_ExperimentResidueObjList[i].name);
        }

        List<GameObject> capObjList = new List<GameObject>()
        {
            m_ErlenmeyerFlaskBlank_Cap,
            m_ErlenmeyerFlask5ppm_Cap,
            m_ErlenmeyerFlask10ppm_Cap,
            m_ErlenmeyerFlask15ppm_Cap,
            m_ErlenmeyerFlaskSample_Cap
        };
        
        // All five caps get a cap click control, so any cap can be toggled, not only the Sample
        // one.
        foreach (GameObject item in capObjList)
        {
            EnableCapObjectClickController(item, true);
        }
    }
    /// <summary>
    /// Tears the sub-stage down. It resets the state and the cap flags and resets the toolbar's
    /// move button. It puts recorded objects back at their origins and returns residue objects to
    /// their pre-stage positions, stops running motion and turns highlights off. Finally it removes
    /// the cap click controls and the warning-button listener.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(LaboratoryArrangements.FINALIZE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;

        ErlenmeyerFlaskBlankCapOpenState = false;
        ErlenmeyerFlask5ppmCapOpenState = false;
        ErlenmeyerFlask10ppmCapOpenState = false;
        ErlenmeyerFlask15ppmCapOpenState = false;
        ErlenmeyerFlaskSampleCapOpenState = false;

        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
        m_PelraRixToolbarPanel.SetActive(false);
        
        // Restores position and rotation, and for caps the parent as well. A LocalScale equal to
        // Vector3.zero leaves the current scale untouched.
        foreach (ObjectOriginTransform item in m_OriginTransformList)
        {
            item.Object.transform.position = item.Position;
            item.Object.transform.eulerAngles = item.EulerAngle;

            if (item.ParentObject != null)
            {
                item.Object.transform.parent = item.ParentObject.transform;
            }
            
            if (item.LocalScale != Vector3.zero)
            {
                item.Object.transform.localScale = item.LocalScale;
            }
        }

        m_ErlenmeyerFlaskBlank.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask5ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask10ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlask15ppm.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);
        m_ErlenmeyerFlaskSample.transform.Find("Glove_hands_ErlenmeyerFlask").gameObject.SetActive(false);

        foreach (ExperimentResidueCleanupObjectInfo eroItem in m_ERCleanupObjectList)
        {
            eroItem.Object.transform.position = eroItem.OriginPos;
        }
        // Emptying the list lets the next PrepareSubstage rebuild it without duplicate records.
        m_ERCleanupObjectList.Clear();

        // Coroutines and tweens are stopped after the poses are restored. Both advance only on
        // later frames, so none of them moves an object again after this call.
        StopAllCoroutines();

        Tween.StopAll();

        // A move stopped above never reaches its completion, so what that would release is
        // released here: the camera lock, the wiper hidden for the spoon and the selection.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        if( m_WiperObj && m_FirstSelectObject != null && m_FirstSelectObject.name == "Spoon" )
        {
            m_WiperObj.SetActive( true );
        }
        m_FirstSelectObject = null;

        HighlighterInteraction.TriggerAllOff();

        // Resets the reference flasks to the same level and tints that PrepareSubstage gave them,
        // because pouring into the waste bottle drains a flask's level to 0.
        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 0.1176471f);

        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 0.1568627f);

        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 0.1960784f);
        
        m_UVVISGroup.SetActive(false);
        m_UVVIS_Monitor_Canvas.SetActive(false);

        List<GameObject> capObjList = new List<GameObject>()
        {
            m_ErlenmeyerFlaskBlank_Cap,
            m_ErlenmeyerFlask5ppm_Cap,
            m_ErlenmeyerFlask10ppm_Cap,
            m_ErlenmeyerFlask15ppm_Cap,
            m_ErlenmeyerFlaskSample_Cap
        };
        
        foreach (GameObject item in capObjList)
        {
            EnableCapObjectClickController(item, false);
        }

        Button button = m_MessageButtonObj.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// Step entry: flashes the residue record whose name contains "Potassium" and makes it
    /// clickable. The user then selects it and a target through OnClickEvent and
    /// OnMovePositionClickEvent.
    /// </summary>
    public void MovePotassiumToOriginPosition()
    {
       SetStageStatus( LaboratoryArrangements.MOVE_POTASSIUM_TO_ORIGINPOSITION );

       HighlightGameObj( GetSelectedObject( "Potassium" ),  true );
    }
    /// <summary>
    /// Same step as for Potassium, for the record whose name contains "Dish".
    /// </summary>
    public void MoveDishToOriginPosition()
    {
        SetStageStatus( LaboratoryArrangements.MOVE_DISH_TO_ORIGINPOSITION );

        HighlightGameObj( GetSelectedObject( "Dish" ),  true );
    }
    /// <summary>
    /// Same as the Potassium step for the Spoon. It also sets m_MessageBoxClose, so the
    /// CompleteAction that follows the spoon's move closes the story message.
    /// </summary>
    public void MoveSpoonToOriginPosition()
    {
        m_MessageBoxClose = true;

        SetStageStatus( LaboratoryArrangements.MOVE_SPOON_TO_ORIGINPOSITION );

        HighlightGameObj( GetSelectedObject( "Spoon" ),  true );

    }
    /// <summary>
    /// Adds mouse-over highlighting and click controls under the spoid group, chosen by the group
    /// object's name in EnableHighlighter and AddAllObjectClickManager. A spoid click then turns
    /// the camera, and in this state CompleteCameraMove hands highlighting and click handling over
    /// to the waste box.
    /// </summary>
    public void MoveSpoidToWastebasket()
    {
        SetStageStatus( LaboratoryArrangements.MOVE_SPOID_TO_WASTEBASKET );

        EnableHighlighter(m_SpoidGroupObj, true);
        
        AddAllObjectClickManager(m_SpoidGroupObj);
    }
    /// <summary>
    /// Points the camera at this component's own object over 1.5 seconds. CompleteCameraMove then
    /// ends the step through CompleteAction, which in this state always closes the story message.
    /// </summary>
    public void MoveCameraWastebasketToUVVIS()
    {
        SetStageStatus( LaboratoryArrangements.MOVE_CAMERA_WASTEBASKET_TO_UVVIS );

        MoveCamera(gameObject, DEFAULT_MOVE_TIME);
    }

    /// <summary>
    /// Sets MOVE_CAMERA_TO_WASTEBOTTLE without moving the camera here, and makes the Sample flask's
    /// cap flash and respond to clicks. The cap tween ends in CompletedCapAction, which in turn
    /// makes the flask itself clickable.
    /// </summary>
    public void MoveErlenmeyerFlaskToWasteBottle()
    {
        SetStageStatus( LaboratoryArrangements.MOVE_CAMERA_TO_WASTEBOTTLE );

        HighlightObj( m_ErlenmeyerFlaskSample_Cap, true, null );

    }
    /// <summary>
    /// Also reached from CompleteAnimateLiquidVolume. Like the wastebasket variant, it ends in
    /// CompleteAction closing the story message.
    /// </summary>
    public void MoveCameraWasteBottleToUVVIS()
    {
        SetStageStatus( LaboratoryArrangements.MOVE_CAMERA_WASTEBOTTLE_TO_UVVIS );

        MoveCamera( gameObject, DEFAULT_MOVE_TIME );
    }

    /// <summary>
    /// Turns the flashing highlight of a residue record on or off and remembers the record as
    /// m_CurrentItem. Only enabling attaches a ToolObjectClickControl; disabling leaves an existing
    /// one in place. item must not be null, so the name given to GetSelectedObject has to match a
    /// residue object.
    /// </summary>
    public void HighlightGameObj(ExperimentResidueCleanupObjectInfo item, bool enable)
    {
        Highlighter highlighter = item.Object.GetComponent<Highlighter>();
        highlighter.enabled = enable;
        highlighter.tween = enable;

        m_CurrentItem = item;

        m_ObjectHighlighted = enable ? true : false;

        if (enable)
        {
            EnableObjectsClickController(m_CurrentItem.Object, true);
        }
    }

    /// <summary>
    /// Flashing highlight for any object. When enabling, an object whose name contains "_Cap" gets
    /// a cap click control and any other object gets a tool click control. Disabling only switches
    /// the highlighter off.
    /// </summary>
    private void HighlightObj( GameObject obj, bool enable, System.Action<GameObject> callback )
    {
        Highlighter highlighter = obj.GetComponent<Highlighter>();
        highlighter.enabled = enable;
        highlighter.tween = enable;

        if (enable == false)
        {
            return;
        }

        if (obj.name.Contains("_Cap"))
        {            
            EnableCapObjectClickController(obj, true);
        }
        else
        {
            EnableObjectsClickController(obj, true);
        }
    }

    /// <summary>
    /// Returns the first record, in residue-array order, whose object name contains objName as a
    /// substring, or null. Because the match is on a substring, a longer name that contains objName
    /// can match first.
    /// </summary>
    public ExperimentResidueCleanupObjectInfo GetSelectedObject(string objName)
    {
        foreach (ExperimentResidueCleanupObjectInfo item in m_ERCleanupObjectList)
        {
            if (item.Object.name.Contains(objName))
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Selection highlight: a constant yellow glow while enabled, without flashing. Disabling
    /// switches the component off, so the tween flag set here stays without visible effect until
    /// something enables it again.
    /// </summary>
    private void HighlightObj( GameObject obj, bool enable )
    {
        Highlighter highlighter = obj.GetComponent<Highlighter>();
        highlighter.enabled = enable;
        highlighter.tween = enable == true ? false : true;

        highlighter.constant = enable;
        highlighter.constantColor = Color.yellow;
    }
    
    /// <summary>
    /// Selection handler for the residue tools. Clicking the selected object again unhighlights it,
    /// hides every target focus and clears the selection. Otherwise, if nothing is selected,
    /// Potassium, Dish or Spoon becomes the selection. Every target whose slot is empty is then lit
    /// and given a move-position click control. Unlike OnClickEvent, this does not highlight the
    /// tool itself.
    /// </summary>
    public void OnClick( GameObject obj )
    {
        if( m_FirstSelectObject == obj )
        {
            HighlightObj( m_FirstSelectObject, false );

            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

            m_FirstSelectObject = null;

            return;
        }

        switch( obj.name )
        {
            case "Potassium":
            case "Dish":            
            case "Spoon":
                if( m_FirstSelectObject != null)
                {
                    return;
                }

                m_FirstSelectObject = obj;
                
                for( int i = 0; i < m_TargetPositionObjList.Length; i++ )
                {
                    // A target counts as free when the location table holds string.Empty at the
                    // slot that TableTargetLocationControl maps the target's name to.
                    if( SingleSceneObject<ObjectLocationControl>.G.GetPositionName( SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_TargetPositionObjList[ i ].name ) ) == string.Empty )
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[ SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_TargetPositionObjList[ i ].name ) ].GetComponent<Highlighter>().enabled = true;

                        // Position is Empty, Display Light. 
                        EnableMovePositionClickController( SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[ SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_TargetPositionObjList[ i ].name ) ], true );
                    }
                }

                break;
            default:            
                break;
        }
    }

    /// <summary>
    /// Handles a click on a lit table target. In LAY_READY, the held flask, found by name under the
    /// camera's first child, is carried to the clicked target with the camera locked, and the rest
    /// of the method is skipped. Otherwise the selected tool is checked against its own home
    /// target. A wrong target shows a warning and keeps the selection for another try. The right
    /// one hides all target focus, unhighlights the tool, tweens it there and removes the target's
    /// click control.
    /// </summary>
    public void OnMovePositionClickEvent( GameObject target )
    {
        ToolbarButtonState toolbarButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
        if( toolbarButtonState == ToolbarButtonState.LAY_READY )
        {
            m_MoveObjectPositionName = target.name;

            // If no child by that name exists, the click does nothing and the camera is not
            // locked.
            Transform objTransform = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find( m_HoldObjectName );
            if (objTransform != null)
            {
                GCameraDirector cameraDirector = m_CameraDirector.GetComponent<GCameraDirector>();
                cameraDirector.Lock();
                
                MoveObjectToSelectPosition(objTransform.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }
            
            return;
        }        

        if (m_FirstSelectObject == null)
        {
            return;
        }

        switch (m_FirstSelectObject.name)
        {
            case "Potassium":
                // Home targets go by position: Potassium's is entry 0 of m_TargetPositionObjList,
                // the Dish's entry 1 and the Spoon's entry 2.
                if( target.name != m_TargetPositionObjList[ 0 ].name )
                {
                    ShowWarningMessageBox( "제1인산칼륨의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요." );
                    return;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                HighlightObj( m_FirstSelectObject, false );

                m_CurrentTargetObj = target;

                MoveObjectToTarget( m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted );

                // default
                EnableMovePositionClickController(target, false);
                break;
            case "Dish":
                if( target.name != m_TargetPositionObjList[ 1 ].name )
                {
                    ShowWarningMessageBox( "평량접시의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요." );
                    return;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                HighlightObj( m_FirstSelectObject, false );

                m_CurrentTargetObj = target;

                MoveObjectToTarget( m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted );

                // default
                EnableMovePositionClickController(target, false);

                break;
            case "Spoon":
                if( target.name != m_TargetPositionObjList[ 2 ].name )
                {
                    ShowWarningMessageBox( "스푼의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요." );
                    return;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                HighlightObj( m_FirstSelectObject, false );

                m_CurrentTargetObj = target;

                // The wiper is hidden while the spoon moves. MoveToCompleted shows it again, or
                // FinalizeSubstage does if the move is cut off.
                if( m_WiperObj )
                {
                    m_WiperObj.SetActive( false );
                }

                MoveObjectToTarget( m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted );
                
                // default
                EnableMovePositionClickController(target, false);

                break;
            default:
                
                break;
        }
    }
        
    /// <summary>
    /// Puts the spline's StartAnchor at the object and its EndAnchor at the location-table position
    /// of the target's slot. It then tweens the object along the spline from 0 to 1 over 1.5
    /// seconds with ease in-out. Anchors are found by name, so the spline needs children called
    /// StartAnchor and EndAnchor, and the shared spline is re-aimed on every call.
    /// </summary>
    private void MoveObjectToTarget( GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback )
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach( SplineAnchor item in anchors )
        {
            if( item.name == "StartAnchor" )
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if( item.name == "EndAnchor" )
            {
                int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( targetObj.name );
                item.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }

        Pixelplacement.Tween.Spline( spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback );
    }

    /// <summary>
    /// Finishes a tool move. It empties any slot that still holds the tool's name and writes the
    /// selected tool's name at the chosen target's slot. For the three tools it runs
    /// CompleteAction, and the spoon also gets the wiper back. Finally the tool's click control is
    /// removed and the selection is cleared.
    /// </summary>
    private void MoveToCompleted( GameObject target )
    {
        if( SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }
        
        int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_CurrentTargetObj.name );
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex( index, m_FirstSelectObject.name );

        switch( target.name )
        {
            case "Potassium":
                CompleteAction();
                break;
            case "Dish":
                CompleteAction();
                break;
            case "Spoon":
                if( m_WiperObj )
                {
                    m_WiperObj.SetActive( true );
                }

                CompleteAction();
                break;
            default:
                break;
        }

        EnableObjectsClickController( target, false );

        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Attaches click components according to the group's name. "WasteBox" gets one
    /// SubStageObjectClickControl on itself, "WastLiquidBottle_Group" gets one on every child and
    /// grandchild, and each of these controls is pointed back at this object. Any other name gives
    /// each direct child a ToolObjectClickControl instead. Existing controls are reused, so
    /// repeated calls add no second copy.
    /// </summary>
    private void AddAllObjectClickManager(GameObject parentObj)
    {
        switch (parentObj.name)
        {
            case "WasteBox":
                if (parentObj.GetComponent<SubStageObjectClickControl>() == null)
                {
                    SubStageObjectClickControl subStageObjectClickControl = parentObj.AddComponent<SubStageObjectClickControl>();
                }
                parentObj.GetComponent<SubStageObjectClickControl>().LaboratoryArrangementsObj = this.gameObject;
                break;
            case "WastLiquidBottle_Group":
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject childObj = parentObj.transform.GetChild(i).gameObject;
                    for (int j = 0; j < childObj.transform.childCount; j++)
                    {
                        GameObject subChildObj = childObj.transform.GetChild(j).gameObject;
                        if (subChildObj.GetComponent<SubStageObjectClickControl>() == null)
                        {
                            SubStageObjectClickControl subStageObjectClickControl = subChildObj.AddComponent<SubStageObjectClickControl>();
                        }
                        subChildObj.GetComponent<SubStageObjectClickControl>().LaboratoryArrangementsObj = this.gameObject;
                    }

                    if (childObj.GetComponent<SubStageObjectClickControl>() == null)
                    {
                        SubStageObjectClickControl subStageObjectClickControl = childObj.AddComponent<SubStageObjectClickControl>();
                    }

                    childObj.GetComponent<SubStageObjectClickControl>().LaboratoryArrangementsObj = this.gameObject;
                }
                break;
            default:
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject obj = parentObj.transform.GetChild(i).gameObject;
                    EnableObjectsClickController(obj, true);
                }
                break;
        }
    }
    
    /// <summary>
    /// Undoes the named cases by destroying SubStageObjectClickControl on the same objects. For any
    /// other name, it destroys SubStageObjectClickControl on each direct child. DestroyImmediate
    /// removes a component at once, so later checks in the same frame already find it gone.
    /// </summary>
    private void RemoveAllObjectClickManager(GameObject parentObj)
    {
        switch (parentObj.name)
        {
            case "WasteBox":
                DestroyImmediate(parentObj.GetComponent<SubStageObjectClickControl>());
                break;
            case "WastLiquidBottle_Group":
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject childObj = parentObj.transform.GetChild(i).gameObject;
                    for (int j = 0; j < childObj.transform.childCount; j++)
                    {
                        GameObject subChildObj = childObj.transform.GetChild(j).gameObject;
                        if (subChildObj.GetComponent<SubStageObjectClickControl>() != null)
                        {
                            DestroyImmediate(subChildObj.GetComponent<SubStageObjectClickControl>());
                        }
                    }

                    if (childObj.GetComponent<SubStageObjectClickControl>() != null)
                    {
                        DestroyImmediate(childObj.GetComponent<SubStageObjectClickControl>());
                    }
                }
                break;
            default:
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject obj = parentObj.transform.GetChild(i).gameObject;
                    DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
                }
                break;
        }
    }

    /// <summary>
    /// Adds or removes a PracticeCapObjectClickControl. Both directions check first, so a repeated
    /// call has no further effect.
    /// </summary>
    public void EnableCapObjectClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<PracticeCapObjectClickControl>() == null)
            {
                PracticeCapObjectClickControl subStageMoveObjectClickControl = obj.AddComponent<PracticeCapObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<PracticeCapObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<PracticeCapObjectClickControl>());
            }
        }
    }

    /// <summary>
    /// Same guarded add or remove pattern, for ObjectMouseOverManager.
    /// </summary>
    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<ObjectMouseOverManager>() == null)
            {
                ObjectMouseOverManager objectMouseOverManager = obj.AddComponent<ObjectMouseOverManager>();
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
    /// Any ObjectDragControl is destroyed first in both directions, so an object handled here is
    /// left with click control only. Then a ToolObjectClickControl is added or removed, each step
    /// guarded against duplicates.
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
                ToolObjectClickControl subStageMoveObjectClickControl = obj.AddComponent<ToolObjectClickControl>();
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

    /// <summary>
    /// Same pattern as EnableObjectsClickController, with MovePositionClickControl, the component
    /// attached to lit table targets.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        if( obj.GetComponent<ObjectDragControl>() != null )
        {
            DestroyImmediate( obj.GetComponent<ObjectDragControl>() );
        }

        if (enable)
        {
            if (obj.GetComponent<MovePositionClickControl>() == null)
            {
                MovePositionClickControl movePositionClickControl = obj.AddComponent<MovePositionClickControl>();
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

    /// <summary>
    /// Mouse-over highlighting by group name, mirroring AddAllObjectClickManager. When disabling,
    /// each manager's highlight is switched off before the manager is destroyed. For the bottle
    /// group, enabling also gives each grandchild a MeshCollider, and disabling removes it again.
    /// </summary>
    private void EnableHighlighter(GameObject parentObj, bool enable)
    {
        switch (parentObj.name)
        {
            case "WasteBox":
                if (enable)
                {
                    if (parentObj.GetComponent<ObjectMouseOverManager>() == null)
                    {
                        ObjectMouseOverManager objectMouseOverManager = parentObj.AddComponent<ObjectMouseOverManager>();
                    }
                }
                else
                {
                    ObjectMouseOverManager objectMouseOverManager = parentObj.GetComponent<ObjectMouseOverManager>();
                    if (objectMouseOverManager != null)
                    {
                        objectMouseOverManager.EnableHighlighter(false);
                        DestroyImmediate(objectMouseOverManager);
                    }
                }
                break;
            case "WastLiquidBottle_Group":
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject childObj = parentObj.transform.GetChild(i).gameObject;
                    if (enable)
                    {
                        for (int j = 0; j < childObj.transform.childCount; j++)
                        {
                            GameObject subChildObj = childObj.transform.GetChild(j).gameObject;
                            if (subChildObj.GetComponent<ObjectMouseOverManager>() == null)
                            {
                                ObjectMouseOverManager objectMouseOverManager = subChildObj.AddComponent<ObjectMouseOverManager>();
                            }

                            // 병뚜껑부분에도 색이 나타나므로 강제로 콜라더 추가.
                            if (subChildObj.GetComponent<MeshCollider>() == null)
                            {
                                MeshCollider meshCollider = subChildObj.AddComponent<MeshCollider>();
                            }
                        }
                        if (childObj.GetComponent<ObjectMouseOverManager>() == null)
                        {
                            ObjectMouseOverManager objectMouseOverManager = childObj.AddComponent<ObjectMouseOverManager>();
                        }
                    }
                    else
                    {
                        for (int j = 0; j < childObj.transform.childCount; j++)
                        {
                            GameObject subChildObj = childObj.transform.GetChild(j).gameObject;
                            ObjectMouseOverManager objectMouseOverManager = subChildObj.GetComponent<ObjectMouseOverManager>();
                            if (objectMouseOverManager != null)
                            {
                                objectMouseOverManager.EnableHighlighter(false);
                                DestroyImmediate(objectMouseOverManager);
                            }

                            if (subChildObj.GetComponent<MeshCollider>() != null)
                            {
                                MeshCollider meshCollider = subChildObj.GetComponent<MeshCollider>();
                                DestroyImmediate(meshCollider);
                            }
                        }
                        ObjectMouseOverManager objectMouseOverManager2 = childObj.GetComponent<ObjectMouseOverManager>();
                        if (objectMouseOverManager2 != null)
                        {
                            objectMouseOverManager2.EnableHighlighter(false);
                            DestroyImmediate(objectMouseOverManager2);
                        }
                    }
                }
                break;
            default:
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject obj = parentObj.transform.GetChild(i).gameObject;
                    if (enable)
                    {
                        obj.AddComponent<ObjectMouseOverManager>();
                    }
                    else
                    {
                        ObjectMouseOverManager objectMouseOverManager = obj.GetComponent<ObjectMouseOverManager>();
                        if (objectMouseOverManager != null)
                        {
                            objectMouseOverManager.EnableHighlighter(false);
                            DestroyImmediate(objectMouseOverManager);
                        }
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Stores the one-shot callback that CompleteAction or MoveObjectToCameraCompleted runs and
    /// then clears. It has to be set again before each step that should report completion.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// 메인 카메라 이동 처리.
    /// </summary>
    /// <param name="obj">메인 카메라 시선위치.</param>
    /// <param name="translateTime">메인 카메라 이동.</param>
    private void MoveCamera(GameObject obj, float translateTime)
    {
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        // Every camera move in this class completes in CompleteCameraMove, which branches on
        // m_State, so the state must be set before this call.
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);        
    }
    
    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Toggles dragging on the direct children of the glassware, sample and pipette groups. Only a
    /// child that has both an ObjectDragControl and a MeshCollider is changed, and its collider is
    /// toggled along with the drag control.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> groupObjList = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_GlasswareGroup04,

            m_SampleGroup,

            m_DishPipetteGroup, m_PipetteGroup
        };

        foreach (GameObject groupObj in groupObjList)
        {
            for (int i = 0; i < groupObj.transform.childCount; i++)
            {
                GameObject obj = groupObj.transform.GetChild(i).gameObject;
                ObjectDragControl objDragCtrl = obj.GetComponent<ObjectDragControl>();
                MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
                
                if ((objDragCtrl != null) && (meshCollider != null))
                {
                    objDragCtrl.enabled = enable;
                    meshCollider.enabled = enable;
                }
            }
        }
    }

    public void SetStageStatus( LaboratoryArrangements m_Value )
    {
        m_State = m_Value;
    }

    public LaboratoryArrangements GetStageStatus()
    {
        return m_State;
    }

    public void SelectObject(GameObject obj)
    {
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }

    /// <summary>
    /// Central click handler for tools, flasks, spoids and waste containers. The toolbar state is
    /// checked first: in HOLD_READY only the Sample flask can be picked up, and in HOLD_OBJECT a
    /// click on the held object is ignored. Then, as in OnClick, the selection toggles off or a new
    /// one is made, and waste containers react only in LAY_READY. At the end the clicked object's
    /// SubStageObjectClickControl is destroyed, unless the wrong-bottle branch cleared the flag.
    /// </summary>
    public void OnClickEvent( GameObject obj )
    {
        bool bCheckMessageBoxOpen = true;
        ToolbarButtonState toolbarButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        switch (toolbarButtonState)
        {
            case ToolbarButtonState.HOLD_READY:
                {
                    // This is a substring test, so a name such as "Erlenmeyer Flask Sample_Cap"
                    // also passes it. For that name GetCapState finds no match and returns false,
                    // so the closed-cap warning shows.
                    if (obj.name.Contains("Erlenmeyer Flask Sample"))
                    {
                        // GetCapState returns the open flag, so a closed cap (false) shows a
                        // warning and nothing is picked up.
                        if (GetCapState(obj) == false && obj.name.Contains("Erlenmeyer Flask"))
                        {
                            ShowWarningMessageBox("플라스크 마개가 닫혀있습니다. 다시 이동시키세요.");
                            return;
                        }

                        HighlightObj(obj, false);

                        m_HoldObject = obj;
                        m_HoldObjectName = obj.name;                        

                        // The camera is locked for the carry, and MoveObjectToCameraCompleted
                        // unlocks it.
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                    }
                    else
                    {
                        ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                    }
                    return;
                }
            case ToolbarButtonState.HOLD_OBJECT:
                {
                    // 조작 스텝 때 동일한 기구를 배치시키지 못하게 막음.
                    if (m_HoldObjectName == obj.name)
                    {
                        return;
                    }
                }
                break;
            default:
                break;
        }	
		
        if( m_FirstSelectObject == obj )
        {
            HighlightObj( m_FirstSelectObject, false );

            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_FirstSelectObject = null;

            return;
        }
                        
        switch( obj.name )
        {
            case "Potassium":
            case "Dish":            
            case "Spoon":

                if( m_FirstSelectObject != null )
                {
                    return;
                }

                // Here the tool also gets the constant yellow selection highlight. Free home
                // targets are then lit as in OnClick.
                m_FirstSelectObject = obj;
                HighlightObj( obj, true );                
                
                for( int i = 0; i < m_TargetPositionObjList.Length; i++ )
                {
                    if( SingleSceneObject<ObjectLocationControl>.G.GetPositionName( SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_TargetPositionObjList[ i ].name ) ) == string.Empty )
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[ SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_TargetPositionObjList[ i ].name ) ].GetComponent<Highlighter>().enabled = true;

                        EnableMovePositionClickController( SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[ SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_TargetPositionObjList[ i ].name ) ], true );
                    }
                }

                break;
            case "Erlenmeyer Flask Blank":
            case "Erlenmeyer Flask 5ppm":
            case "Erlenmeyer Flask 10ppm":
            case "Erlenmeyer Flask 15ppm":
            case "Erlenmeyer Flask Sample":
                // Clicking a flask while something else is selected shows a warning instead of
                // switching the selection.
                if( m_FirstSelectObject != null )
                {
                    ShowWarningMessageBox( "이동 가능한 위치가 아닙니다. 다시 이동시키세요." );
                    return;
                }

                m_FirstSelectObject = obj;
                HighlightObj( obj, true );
                break;
            case "Spoid":
            case "Spoid 5ppm":
            case "Spoid 10ppm":
            case "Spoid 15ppm":
            case "Spoid Sample":

                // The spoid is only remembered. The camera turns to the waste bottle, and
                // CompleteCameraMove decides from m_State what follows.
                m_PrevSelectedObj = obj;
                MoveCamera(m_MoveCameraWasteBottleObj, DEFAULT_MOVE_TIME);
                break;
            case "WasteBox":
            case "WastLiquidBottle":
            case "WasteLiquidBottle_Cap":
                // In LAY_READY, with a flask held, the general waste containers refuse it with a
                // warning.
                if (toolbarButtonState == ToolbarButtonState.LAY_READY)
                {
                    if (m_HoldObjectName != string.Empty)
                    {
                        ShowWarningMessageBox("사용한 용액은 폐액통에 폐기해야 합니다. 다시 이동시키세요.");
                        return;
                    }
                }
                break;
            case "WasteLiquidBottle_Acid":
            case "WasteLiquidBottle_Acid_Cap":
            case "WasteLiquidBottle_Acid_Cap_Holder":
            case "WasteLiquidBottle_Acid_Funnel":
            case "WasteLiquidBottle_Acid_Funnel_Ring1":
            case "WasteLiquidBottle_Acid_Funnel_Ring2":
            case "WasteLiquidBottle_Acid_Cover":
                if (toolbarButtonState == ToolbarButtonState.LAY_READY )
                {
                    // m_HoldObject must be set here. The level of the held flask's LiquidVolume
                    // decides whether there is anything to pour, and a level of 0 or below shows a
                    // warning.
                    if( m_HoldObject.GetComponentInChildren<LiquidVolume>().level <= 0 )
                    {
                        ShowWarningMessageBox( "플라스크에 폐기할 용액이 없습니다. 다시 이동시키세요." );                           
                        return;
                    }

                    if(m_HoldObjectName != string.Empty)
                    {
                        m_SelectWasteObjectOriginRotate = m_HoldObject.transform.eulerAngles;
                        // A click on a bottle part (a name containing "WasteLiquidBottle_Acid_")
                        // is lifted to the parent bottle, whose FlaskPosition child later gives
                        // the pour pose. A click on the bottle body "WasteLiquidBottle_Acid" lacks
                        // the trailing underscore and is kept as is.
                        if (obj.name.Contains("WasteLiquidBottle_Acid_"))
                        {
                            m_LastSelectObject = obj.transform.parent.gameObject;
                        }
                        else
                        {
                            m_LastSelectObject = obj;
                        }
                        // Opening the acid cover starts the pour chain: cover rotation, then
                        // CompleteCoverRotation, the carry to FlaskPosition, the tilt, the drain,
                        // the return to the camera and the cover closing.
                        RotateWasteBottleCoverObj(m_WasteBottleAcidCover, true);                        
                    }
                }
                break;
            case "WasteLiquidBottle_Alkali":
            case "WasteLiquidBottle_Alkali_Cover":
            case "WasteLiquidBottle_Alkali_Cap":
            case "WasteLiquidBottle_Alkali_Cap_Holder":
            case "WasteLiquidBottle_Alkali_Funnel":
            case "WasteLiquidBottle_Alkali_Funnel_Ring1":
            case "WasteLiquidBottle_Alkali_Funnel_Ring2":
            case "WasteLiquidBottle_WasteOrganicSolvent":
            case "WasteLiquidBottle_WasteOrganicSolvent_Cover":
            case "WasteLiquidBottle_WasteOrganicSolvent_Funnel":
            case "WasteLiquidBottle_WasteOrganicSolvent_Cap":
            case "WasteLiquidBottle_WasteOrganicSolvent_Cap_Holder":
            case "WasteLiquidBottle_WasteOrganicSolvent_Funnel_Ring1":
            case "WasteLiquidBottle_WasteOrganicSolvent_Funnel_Ring2":
            case "WasteLiquidBottle_Halogenatied":
            case "WasteLiquidBottle_Halogenatied_Cap":
            case "WasteLiquidBottle_Halogenatied_Cap_Holder":
            case "WasteLiquidBottle_Halogenatied_Funnel":
            case "WasteLiquidBottle_Halogenatied_Funnel_Ring1":
            case "WasteLiquidBottle_Halogenatied_Funnel_Ring2":
            case "WasteLiquidBottle_Halogenatied_Cover":
                if (toolbarButtonState == ToolbarButtonState.LAY_READY)
                {
                    ShowWarningMessageBox("<color=cyan>염산과 질산이 함유된 용액을 폐기할 수 있는 폐액통이 아닙니다.</color> 다시 확인하세요.");
                    // Only this branch clears the flag. A click on a wrong bottle therefore keeps
                    // that object's click control for another try, while every other path that
                    // reaches the end loses it.
                    bCheckMessageBoxOpen = false;
                }
                break;
            default:
                break;
        }

        // Destroying the clicked object's SubStageObjectClickControl removes that control from it,
        // so the object no longer reports clicks through it.
        if (bCheckMessageBoxOpen == true)
        {
            DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            return;
        }
    }

    /// <summary>
    /// Flips the clicked cap's open flag first and passes the new value to MoveCapObjectToTable, so
    /// true opens the cap and false closes it. Only the five flask caps are handled, and the Sample
    /// cap also loses its flashing highlight first.
    /// </summary>
    public void OnCapClickEvent(GameObject obj)
	{
        if (obj.name.Contains("_Cap") == false)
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
                HighlightObj(obj, false);
                
                ErlenmeyerFlaskSampleCapOpenState = !ErlenmeyerFlaskSampleCapOpenState;
                MoveCapObjectToTable(obj, m_OpenErlenmeyerFlaskSampleCapSpline, ErlenmeyerFlaskSampleCapOpenState, CompletedCapAction);
                break;
            default:
			    break;
		}
    }

    /// <summary>
    /// Opening (state true) lifts the cap out of its flask by reparenting it to the flask's parent,
    /// then tweens it from 0 to 1 along the spline. Closing finds the flask as the child named like
    /// the cap without "_Cap" and tweens the cap from 1 back to 0. Example: "Erlenmeyer Flask
    /// 5ppm_Cap" looks for "Erlenmeyer Flask 5ppm" under its current parent, so a cap must be open
    /// before it is closed.
    /// </summary>
    private void MoveCapObjectToTable( GameObject obj, Spline spline, bool state, System.Action<GameObject> callback )
    {
        bool option = true;

        string capName = obj.name.ToString( ).Replace( "_Cap", string.Empty );

        if( state == false )
        {
            obj.transform.parent = obj.transform.parent.Find( capName );

            Pixelplacement.Tween.Spline( spline, obj.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback );
        }
        else if( state == option )
        {
            obj.transform.parent = obj.transform.parent.parent;

            Pixelplacement.Tween.Spline( spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback );
        }
    }

    // 용액 들고있는 플라스크 카메라에 위치.
    private void MoveObjectToMainCamera( GameObject obj, Spline spline, System.Action<GameObject> callback )
    {
        // Carries a flask to the camera holder, the first child of the target camera. The spline
        // is aimed from the flask's current world position to the holder's world position.
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach( SplineAnchor item in anchors )
        {            
            if( item.name == "StartAnchor" )
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if( item.name == "EndAnchor" )
            {
                item.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        // The flask is reparented after the anchors are placed, so it keeps its world position but
        // becomes a child of the camera holder. Once MoveObjectToCameraCompleted zeroes its local
        // position, it travels with the camera.
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);

        Pixelplacement.Tween.Spline( spline, obj.transform, 0f, 1f, false, 1f, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback );

        // Shrinks the flask to a tenth of its scale over the same 1 second as the tween.
        // MoveObjectToSelectPosition or MoveObjectToWasteHopper later grows it tenfold again, and
        // 0.1 x 10 = 1.
        StartCoroutine( AnimationScale( obj, 1f, true ) );

    }
        
    /// <summary>
    /// Return leg after pouring: the same camera carry as MoveObjectToMainCamera but over 1.5
    /// seconds, turning the flask back to the rotation saved when the acid bottle was clicked. The
    /// rotation takes 2 seconds, so it is still settling when the tween callback fires.
    /// </summary>
    private void MoveWasteObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback)
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor item in anchors)
        {
            if (item.name == "StartAnchor")
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if (item.name == "EndAnchor")
            {
                item.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);

        Pixelplacement.Tween.Spline(spline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback);

        StartCoroutine(RotateObj(obj, m_SelectWasteObjectOriginRotate, null));

        StartCoroutine(AnimationScale(obj, DEFAULT_MOVE_TIME, true));
    }

    /// <summary>
    /// Lays the held flask on a clicked target. It aims the anchors at the flask and the target,
    /// switches the target's highlight off, tweens for 1 second and grows the flask tenfold back to
    /// table scale. A target whose name contains "UVVIS " also takes the flask into the UV-VIS
    /// group and rotates it to (-90, 0, -90) over 2 seconds.
    /// </summary>
    private void MoveObjectToSelectPosition( GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback )
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach( SplineAnchor item in anchors )
        {            
            if( item.name == "StartAnchor" )
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if( item.name == "EndAnchor" )
            {
                item.gameObject.transform.position = target.transform.position;
            }
        }

        if( target.name.Contains( "UVVIS " ) )
        {
            obj.transform.parent = m_UVVISGroup.transform;
        }

        if( target != null )
        {
            HighlightObj( target, false );
        }

        Pixelplacement.Tween.Spline( spline, obj.transform, 0f, 1f, false, 1f, 0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback );

        StartCoroutine( AnimationScale( obj, 1f, false ) );

        if( target.name.Contains( "UVVIS " ) )
        {
            StartCoroutine( RotateObj( obj, m_UVVISTableRotate, null ) );
        }
    }

    /// <summary>
    /// Carries the held flask from the camera to the bottle's FlaskPosition child. The flask is
    /// reparented to the laboratory root so it leaves the camera, then tweened over 1.5 seconds and
    /// grown tenfold over the same time.
    /// </summary>
    private void MoveObjectToWasteHopper( GameObject obj, GameObject targetObj, Spline spline, System.Action<GameObject> callback )
    {
        SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach( SplineAnchor item in anchors )
        {
            if( item.name == "StartAnchor" )
            {
                item.gameObject.transform.position = obj.transform.position;
            }

            if( item.name == "EndAnchor" )
            {
                Vector3 targetPos = targetObj.transform.Find("FlaskPosition").position;
                item.gameObject.transform.position = targetPos;
            }
        }

        obj.transform.parent = m_LaboratoryObj.transform;

        Tween.Spline( spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback );

        StartCoroutine( AnimationScale( obj, DEFAULT_MOVE_TIME, false ) );
    }

    /// <summary>
    /// Rotates the waste box cover to (-90, -180, 0) when opening or to (0, -180, 0) when closing.
    /// state is passed as false, so no callback runs in either case.
    /// </summary>
    private void RotateWasteBoxCoverObj(GameObject obj, bool rotating)
    {
        if(rotating == true)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90, -180, 0), false, rotating, null));
        }
        else
        {
            // 한 번만 호출.
            StartCoroutine(RotateObj(obj, new Vector3(0, -180, 0), false, rotating, null));
        }
        
    }

    /// <summary>
    /// Opening rotates the acid cover to (0, 0, -180) and goes on with the pour in
    /// CompleteCoverRotation. Closing rotates it to (-90, 0, -180) and ends in the two-argument
    /// CompleteAction, which sets m_MessageBoxClose.
    /// </summary>
    private void RotateWasteBottleCoverObj(GameObject obj, bool rotating)
    {
        if (rotating == true)
        {
            StartCoroutine(RotateObj(obj, new Vector3(0, 0, -180), true, rotating, CompleteCoverRotation));
        }
        else
        {
            // 유리병 마개뚜껑 다시 닫힐 때 한 번만 호출.
            StartCoroutine(RotateObj(obj, new Vector3(-90, 0, -180), true, rotating, CompleteAction));
        }
    }

    /// <summary>
    /// Each frame lerps from the current rotation toward the target with t = elapsed / 2, so each
    /// step covers more of the remaining distance than the last. Once elapsed passes 2 seconds, t
    /// clamps to 1 and the last frame lands exactly on the target, about 120 frames at 60 fps. The
    /// callback runs only when state is true.
    /// </summary>
    private IEnumerator RotateObj( GameObject obj, Vector3 endPos, bool state, bool rotating, System.Action<GameObject, bool> callback )
    {
        float elapsedTime = 0;        

        while( elapsedTime <= MAX_ROTATION_TIME )
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp( obj.transform.rotation, Quaternion.Euler( endPos ), ( elapsedTime / MAX_ROTATION_TIME ) );
            
            yield return null;
        }

        if (state == true)
        {
            if (callback != null)
                callback(obj, rotating);
        }
    }
    
    /// <summary>
    /// Same rotation loop, with a one-argument callback that runs whenever one is given.
    /// </summary>
    private IEnumerator RotateObj( GameObject obj, Vector3 endPos, System.Action<GameObject> callback )
    {
        float elapsedTime = 0;        

        while( elapsedTime <= MAX_ROTATION_TIME )
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp( obj.transform.rotation, Quaternion.Euler( endPos ), ( elapsedTime / MAX_ROTATION_TIME ) );
            
            yield return null;
        }

        if( callback != null )
            callback( obj );
    }
    
    /// <summary>
    /// Lerps localScale from its starting value to 0.1 times that value (isCamera) or to 10 times
    /// it (otherwise) over totalTime, then sets the end scale exactly. Example: a scale of 1
    /// becomes 0.1 at the camera and 1 again when the object is set down.
    /// </summary>
    private IEnumerator AnimationScale( GameObject target, float totalTime, bool isCamera, System.Action callback = null )
    {
        float elapsedTime = 0;

        Vector3 startScale = target.transform.localScale;
        Vector3 endScale = isCamera == true ? target.transform.localScale * MIN_LIQUIDVOLUME_TURBULENCE : target.transform.localScale * 10;  // default
        
        while( elapsedTime <= totalTime )
        {
            elapsedTime += Time.deltaTime;
            target.transform.localScale = Vector3.Lerp( startScale, endScale, ( elapsedTime / totalTime ) );
            
            yield return null;
        }

        target.transform.localScale = endScale;

        if( callback != null )
            callback( );
    }

    /// <summary>
    /// Lerps one float from startValue to endValue over totalTime and writes it to level, or to
    /// turbulence2 when islevel is false. Vector3.Lerp on the x component acts as a clamped float
    /// lerp, so the last frame writes endValue exactly. The callback receives the LiquidVolume's
    /// parent object, which the drain path treats as the flask.
    /// </summary>
    private IEnumerator AnimateLiquidVolume( LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, System.Action<GameObject> callback )
    {
        float elapsedTime = 0;

        while( elapsedTime <= totalTime )
        {
            elapsedTime += Time.deltaTime;
            
            float value = Vector3.Lerp( new Vector3( startValue, 0f, 0f ), new Vector3( endValue, 0f, 0f ), ( elapsedTime / totalTime ) ).x;

            if( islevel == true )
            {
                liquidVolume.level = value;
            }
            else
            {
                liquidVolume.turbulence2 = value;
            }

            yield return null;
        }

        if( callback != null )
            callback( liquidVolume.transform.parent.gameObject );
    }
    
    /// <summary>
    /// Runs after a cap tween. Only the Sample cap has a follow-up: its flask starts flashing and
    /// gets a tool click control, whether the cap has just opened or closed.
    /// </summary>
    private void CompletedCapAction(GameObject obj)
    {
        if (obj.name.Contains("_Cap") == false)
        {
            return;
        }

        switch (obj.name)
        {
            case "Erlenmeyer Flask Sample_Cap":
                HighlightObj(m_ErlenmeyerFlaskSample, true, null);
                break;
            default:
                break;
        }
    }
    
    private void CompletedMoveAction( GameObject obj )
	{
        
    }

    /// <summary>
    /// In MOVE_FLASK_TO_WASTEBOTTLE it hides the flask group, closes the acid cover and turns the
    /// camera back to the UV-VIS. In any other state it does nothing.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case LaboratoryArrangements.MOVE_FLASK_TO_WASTEBOTTLE:
                m_FlaskGroupObj.SetActive(false);

                RotateWasteBottleCoverObj(m_WasteBottleAcidCover, false);

                MoveCameraWasteBottleToUVVIS();
                break;
        }
    }
    
    /// <summary>
    /// Completion for every MoveCamera call. What happens depends on m_State when the camera
    /// arrives.
    /// </summary>
    private void CompleteCameraMove()
    {
        switch( m_State )
        {
            case LaboratoryArrangements.MOVE_SPOID_TO_WASTEBASKET:

                // Spoid step: highlighting and click handling pass from the spoid group to the
                // waste box.
                EnableHighlighter(m_SpoidGroupObj, false);

                RemoveAllObjectClickManager(m_SpoidGroupObj);

                AddAllObjectClickManager(m_WasteBoxObj);

                EnableHighlighter(m_WasteBoxObj, true);

                break;
            case LaboratoryArrangements.MOVE_CAMERA_WASTEBASKET_TO_UVVIS:
                CompleteAction();
                break;
            case LaboratoryArrangements.MOVE_CAMERA_WASTEBOTTLE_TO_UVVIS:
                CompleteAction();
                break;
            case LaboratoryArrangements.MOVE_CAMERA_TO_WASTEBOTTLE:
                // Flask step: the same hand-over, from the flask group to the waste bottle group.
                EnableHighlighter(m_FlaskGroupObj, false);

                RemoveAllObjectClickManager(m_FlaskGroupObj);

                AddAllObjectClickManager(m_WasteBottleGroupObj);
                EnableHighlighter(m_WasteBottleGroupObj, true);

                break;
            case LaboratoryArrangements.MOVE_CAMERA_TO_FLASK:
                // The state advances first, so a later completion sees MOVE_FLASK_TO_WASTEBOTTLE.
                // Then the cap of the flask named by m_PrevSelectedObj is tweened open and moved
                // under the flask group. m_PrevSelectedObj must not be null here.
                SetStageStatus(LaboratoryArrangements.MOVE_FLASK_TO_WASTEBOTTLE);

                switch (m_PrevSelectedObj.name)
                {
                    case "Erlenmeyer Flask Blank":
                        Tween.Spline(m_OpenErlenmeyerFlaskBlankCapSpline, m_ErlenmeyerFlaskBlank_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                        m_ErlenmeyerFlaskBlank_Cap.transform.parent = m_FlaskGroupObj.transform;
                        break;
                    case "Erlenmeyer Flask 5ppm":
                        Tween.Spline(m_OpenErlenmeyerFlask5ppmCapSpline, m_ErlenmeyerFlask5ppm_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                        m_ErlenmeyerFlask5ppm_Cap.transform.parent = m_FlaskGroupObj.transform;
                        break;
                    case "Erlenmeyer Flask 10ppm":
                        Tween.Spline(m_OpenErlenmeyerFlask10ppmCapSpline, m_ErlenmeyerFlask10ppm_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                        m_ErlenmeyerFlask10ppm_Cap.transform.parent = m_FlaskGroupObj.transform;
                        break;
                    case "Erlenmeyer Flask 15ppm":
                        Tween.Spline(m_OpenErlenmeyerFlask15ppmCapSpline, m_ErlenmeyerFlask15ppm_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                        m_ErlenmeyerFlask15ppm_Cap.transform.parent = m_FlaskGroupObj.transform;
                        break;
                    case "Erlenmeyer Flask Sample":
                        Tween.Spline(m_OpenErlenmeyerFlaskSampleCapSpline, m_ErlenmeyerFlaskSample_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                        m_ErlenmeyerFlaskSample_Cap.transform.parent = m_FlaskGroupObj.transform;
                        break;
                    default:
                        break;
                }
                break;
            case LaboratoryArrangements.MOVE_FLASK_TO_WASTEBOTTLE:
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Common end of a step. In the two camera-to-UV-VIS states the story message always closes. In
    /// any other state it closes only if m_MessageBoxClose was set, and the flag is then cleared.
    /// The done callback runs at most once, because it is cleared after the call.
    /// </summary>
    private void CompleteAction()
	{        
        switch (m_State)
        {
            case LaboratoryArrangements.MOVE_CAMERA_WASTEBASKET_TO_UVVIS:
            case LaboratoryArrangements.MOVE_CAMERA_WASTEBOTTLE_TO_UVVIS:
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                break;
            default:
                if (m_MessageBoxClose == true)
                {
                    m_MessageBoxClose = false;
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                }
                break;
        }

        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Shared completion for both directions of the flask carry, told apart by the toolbar state.
    /// The state is read once, so the LAY_READY check below still sees the value from entry after
    /// OnMoveObjectCompleted, and at most one of the two branches runs.
    /// </summary>
    private void MoveObjectToCameraCompleted( GameObject target )
	{
        ToolbarButtonState toolbarButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        // HOLD_READY: the flask has reached the camera. It is snapped to the holder, the toolbar
        // is told the move is done and its old slot is emptied. "UVVIS Target Pos11" is lit if it
        // is free, and every waste bottle and the waste box get click and mouse-over controls so a
        // pour target can be chosen.
        if( toolbarButtonState == ToolbarButtonState.HOLD_READY)
        {
            target.transform.localPosition = Vector3.zero;

            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            if ( SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0 )
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[ SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name ) ] = string.Empty;
            }

            // Position is Empty, Display Light.            
            if ( SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")) == string.Empty)
            {
                SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")].GetComponent<Highlighter>().enabled = true;
                EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("UVVIS Target Pos11")], true);
            }

            for (int i = 0; i < m_WasteBottleGroupObj.transform.childCount; i++)
            {
                GameObject obj = m_WasteBottleGroupObj.transform.GetChild(i).gameObject;
                EnableObjectsClickController(obj, true);
                EnableObjectMouseOverController(obj, true);
            }

            EnableObjectsClickController(m_WasteBoxObj, true);
            EnableObjectMouseOverController(m_WasteBoxObj, true);
        }

        // LAY_READY: the flask has been set down. Its name is registered at the clicked slot, and
        // the target name and held-object fields are cleared.
        if (toolbarButtonState == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
            
            int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex( m_MoveObjectPositionName );
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex( index, m_HoldObjectName );

            m_MoveObjectPositionName = string.Empty;
            m_HoldObject = null;
            m_LastSelectObject = null;
        }

        // Releases the camera lock taken before either carry.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // Closing the acid cover sets m_MessageBoxClose, so after a pour the message closes and
        // the done callback fires only once the emptied flask has been laid down.
        if (m_MessageBoxClose == true)
        {
            m_MessageBoxClose = false;
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();

            if (m_DoneAction != null)
            {
                m_DoneAction();
                m_DoneAction = null;
            }
        }
    }    

    /// <summary>
    /// Continues after the acid cover opens. The cover's parent is the bottle the flask is carried
    /// to.
    /// </summary>
    private void CompleteCoverRotation(GameObject obj, bool rotating)
    {
        MoveObjectToWasteHopper(m_HoldObject, obj.transform.parent.transform.gameObject, m_ObjectToCameraSpline, MoveObjectToWasteHopperCompleted);
    }

    /// <summary>
    /// Callback for the close rotation. It sets m_MessageBoxClose only for the acid cover closing
    /// (rotating false).
    /// </summary>
    private void CompleteAction(GameObject obj, bool rotating)
    {
        if (obj.name.Contains("WasteLiquidBottle_Acid_Cover") == true && rotating == false)
        {
            m_MessageBoxClose = true;
        }
    }

    /// <summary>
    /// Tilts the held flask to the world rotation of m_LastSelectObject's FlaskPosition over 2
    /// seconds, then drains it in WasteObjectRotateCompleted.
    /// </summary>
    private void MoveObjectToWasteHopperCompleted(GameObject obj)
    {
        Transform flaskTransform = m_LastSelectObject.transform.Find("FlaskPosition");
        StartCoroutine(RotateObj(m_HoldObject, flaskTransform.eulerAngles, WasteObjectRotateCompleted));        
    }

    /// <summary>
    /// Drain step: a light turbulence is set, then the level animates from its current value to 0
    /// over 2 seconds, and the flask is then sent back to the camera. A name other than the five
    /// flasks does nothing and ends the chain.
    /// </summary>
    private void WasteObjectRotateCompleted(GameObject obj)
    {
        switch (obj.name)
        {
            case "Erlenmeyer Flask Blank":
                m_ErlenmeyerFlaskBlankLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskBlankLiquidVolume, m_ErlenmeyerFlaskBlankLiquidVolume.level, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask 5ppm":
                m_ErlenmeyerFlask5ppmLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask5ppmLiquidVolume, m_ErlenmeyerFlask5ppmLiquidVolume.level, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask 10ppm":
                m_ErlenmeyerFlask10ppmLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask10ppmLiquidVolume, m_ErlenmeyerFlask10ppmLiquidVolume.level, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask 15ppm":
                m_ErlenmeyerFlask15ppmLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask15ppmLiquidVolume, m_ErlenmeyerFlask15ppmLiquidVolume.level, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
            case "Erlenmeyer Flask Sample":
                m_ErlenmeyerFlaskSampleLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskSampleLiquidVolume, m_ErlenmeyerFlaskSampleLiquidVolume.level, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, AnimateFlaskLiquidVolumeCompleted));
                break;
        }
    }

    private void AnimateFlaskLiquidVolumeCompleted(GameObject obj)
    {
        MoveWasteObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveWasteObjectToMainCameraCompleted);
    }

    /// <summary>
    /// Snaps the returned flask to the camera holder and closes the acid cover. The flask stays
    /// held until it is laid down through OnMovePositionClickEvent.
    /// </summary>
    private void MoveWasteObjectToMainCameraCompleted(GameObject obj)
    {
        obj.transform.localPosition = Vector3.zero;
        
        RotateWasteBottleCoverObj(m_WasteBottleAcidCover, false);
    }

    /// <summary>
    /// Open flag of a flask, looked up by exact name. Any other name, including a cap's, gives
    /// false.
    /// </summary>
    private bool GetCapState( GameObject obj )
    {
        bool ret = false;
        
        switch( obj.name )
		{
			case "Erlenmeyer Flask Blank":
                ret = ErlenmeyerFlaskBlankCapOpenState;
                break;
			case "Erlenmeyer Flask 5ppm":
                ret = ErlenmeyerFlask5ppmCapOpenState;
                break;
			case "Erlenmeyer Flask 10ppm":
                ret = ErlenmeyerFlask10ppmCapOpenState;
                break;
			case "Erlenmeyer Flask 15ppm":
                ret = ErlenmeyerFlask15ppmCapOpenState;
                break;
			case "Erlenmeyer Flask Sample":
                ret = ErlenmeyerFlaskSampleCapOpenState;
                break;
            default:
			    break;
		}

        return ret;
    }

    /// <summary>
    /// Shows the warning box with msg. It stays up until its button calls
    /// OnClickWarningPopupCloseButton, the listener added in PrepareSubstage.
    /// </summary>
    private void ShowWarningMessageBox( string msg )
    {
        m_WarningMessageBoxObj.SetActive( true );
        m_MessageText.text = msg;
    }
}
