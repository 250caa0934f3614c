using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Pixelplacement;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    #region Members the pieces use

    public GameObject MoveButtonObj;

    public Animation m_FilterPaperAnimation_1, m_FilterPaperAnimation_2;

    private Vector3 m_TongsHandleOriginPosition, m_BeakerTableOriginRotate, m_DistilledWaterBottleOriginPosition;

    private Vector3 m_DishTableOriginPosition, m_SpoonTableOriginPosition, m_OriginEmptyBeakerPosition, m_OriginEmptyBeakerRotate;

    private Vector3 m_OriginFullFilterPaperPosition, m_OriginHalfFilterPaperPosition, m_OriginFoldFilterPaperPosition;

    private Vector3 endPos, target;

    private bool m_IsPlay = default;

    private bool SlowDoorMotion = default;

    private static class Constant
    {
        public enum ScoreType { SCORE_NONE = 0, SCORE_2 = 2, SCORE_3 = 3, SCORE_5 = 5 }
    }

    private void TongsOpen()
    {
        TiltTongsHandle();
    }

    private void TongsClose()
    {
        ResetTongsHandle();
    }

    // The balance's button sounds are silenced while its door moves.
    private void MicroScaleSound(bool on)
    {
        m_PowerButton_AudioSource.mute = !on;
        m_ZeroButton_AudioSource.mute = !on;
    }

    // Once the beaker holds a full dropper's share, that dropper's stream stops.
    private void CheckBeaerLiquidVolume(string spoidName, float level)
    {
        if (level < FILL_BEAKER_FULLLEVEL)
            return;

        switch (spoidName) {
            case "HydrochoricAcid_Spoid" :
                m_HydrochoricAcidSpoidEmitterObj.SetActive(false);
                break;
            case "NitricAcid_Spoid" :
                m_NitricAcidSpoidEmitterObj.SetActive(false);
                break;
            case "DistilledWater_Spoid" :
                m_DistilledWaterSpoidEmitterObj.SetActive(false);
                break;
        }
    }

    private void UpdateEvaluationState()
    {
        UpdateStatus();
    }

    // Resets the given object's entered-name marker; the current holder is cleared only if it is that object.
    private void SetEnterObjectDefault(GameObject obj)
    {
        Transform enter_observe = obj.transform.Find("EnterObject");
        if (enter_observe == null)
            return;

        enter_observe.GetChild(0).gameObject.name = "None";
        if (m_CurrentEnterObject == obj)
            m_CurrentEnterObject = null;
    }

    #endregion

    #region Public Object

    /// <summary>
    /// The Header attribute only groups these fields in the Inspector. Each field must be assigned
    /// in the scene, because nothing here gives them a value.
    /// </summary>
    [Header("Balance Group")] public GameObject m_BlankBeakerObj;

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

    public GameObject m_MoveFirstCopperObj;

    public GameObject m_MoveSecondCopperObj;

    public GameObject m_MoveThirdCopperObj;

    /// <summary>
    /// The splines are Pixelplacement Surge paths. The names say where each one runs from and to;
    /// they are referenced here and not built in code.
    /// </summary>
    [Header("Balance Group Spline")] public Spline m_defaultSpline;

    public Spline m_ObjectToCameraSpline;

    public Spline m_DishToMicroScaleSpline;

    public Spline m_CopperCapOpenSpline;

    public Spline m_SpoonToCopperSpline;

    public Spline m_ScoopUpCopperSpline;

    public Spline m_CopperSpoonToDishSpline;

    public Spline m_CopperDishToBeakerSpline;


    [Header("Balance Group Text")] public Text m_MicroScaleWeightText;

    public GameObject m_WarningMessageBoxObj;

    public Text m_MessageText;

    public Button m_MessageButton;

    public GameObject m_WeightSetPanelObj;

    public InputField m_WeightValueInputField;

    public GameObject m_VolumeSetPanelObj;

    public InputField m_VolumeValueInputField;

    public GameObject m_LaboratoryObj;


    [Header("Fume Hood Group")] public FumeHoodDoorOpenCloser m_Hood1DoorOpenCloser;

    public FumeHoodDoorOpenCloser m_Hood2DoorOpenCloser;

    public FumeHoodDoorOpenCloser m_Hood3DoorOpenCloser;

    public GameObject m_FumeHood1DoorObj;

    public GameObject m_FumeHood2DoorObj;

    public GameObject m_FumeHood3DoorObj;

    public GameObject m_FumeHood1LampObj;

    public GameObject m_FumeHood2LampObj;

    public GameObject m_FumeHood3LampObj;

    public GameObject m_FumeHood1_Lamp_On;

    public GameObject m_FumeHood1_Lamp_Off;

    public GameObject m_FumeHood2_Lamp_On;

    public GameObject m_FumeHood2_Lamp_Off;

    public GameObject m_FumeHood3_Lamp_On;

    public GameObject m_FumeHood3_Lamp_Off;

    public GameObject m_FumeHood1BlowerObj;

    public GameObject m_FumeHood2BlowerObj;

    public GameObject m_FumeHood3BlowerObj;

    public GameObject m_HydrochoricAcidObj;

    public GameObject m_HydrochoricAcidCapObj;

    public GameObject m_HydrochoricAcidSpoidObj;

    public GameObject m_NitricAcidSpoidObj;

    public GameObject m_DistilledWaterSpoidObj;

    public GameObject m_FirstWiperObj;

    public GameObject m_SecondWiperObj;

    public GameObject m_ThirdWiperObj;

    public GameObject m_NitricAcidObj;

    public GameObject m_NitricAcidCapObj;

    public GameObject m_DistilledWaterBeakerObj;

    public GameObject m_TongsHandleObj;

    public GameObject m_TongsHandleLeftObj;

    public GameObject m_TongsHandleRightObj;

    public GameObject m_WatchGlassParentObj;

    public GameObject m_GlovehandsTongsObj;

    public GameObject m_WatchGlass1Obj;

    public GameObject m_WatchGlass2Obj;

    public GameObject m_WatchGlass3Obj;

    public GameObject m_WatchGlass4Obj;

    public GameObject m_HotplatePowerButtonObj;

    public GameObject m_HotPlateTemperatureDialObj;

    public Text m_HotPlateCurrentTemperatureText;

    public Text m_HotPlateSettingTemperatureText;


    [Header("Fume Hood Spline")] public Spline m_defaultCapSpline;

    public Spline m_SpoidSpline;

    public Spline m_SpoidToBeakerSpline;

    public Spline m_WatchGlassToBeakerSpline;

    public Spline m_TongsHandleToBeakerSpline;

    public Spline m_BeakerToHotPlateSpline;


    [Header("FunnelsGlass Group")] public GameObject m_FunnelsGlass1Obj;

    public GameObject m_FunnelsGlass2Obj;

    public GameObject m_FunnelsGlass3Obj;

    public GameObject m_FunnelsGlass4Obj;

    public GameObject m_FilterPaper1Obj;

    public GameObject m_FilterPaper2Obj;

    public GameObject m_FilterPaper3Obj;

    public GameObject m_FilterPaper4Obj;

    public GameObject m_FlaskBlankObj;

    public GameObject m_Flask1Obj;

    public GameObject m_Flask2Obj;

    public GameObject m_Flask3Obj;

    public GameObject m_FlaskBlankCapObj;

    public GameObject m_Flask1CapObj;

    public GameObject m_Flask2CapObj;

    public GameObject m_Flask3CapObj;

    public GameObject m_ClickFilterPaperObj;

    public GameObject m_FullFilterPaperObj;

    public GameObject m_HalfFilterPaperObj;

    public GameObject m_FoldFilterPaperObj;

    public GameObject m_DistilledWaterBottleObj;

    public GameObject m_DistilledWaterEmitterObj;

    public GameObject m_HydrochoricAcidSpoidEmitterObj;

    public GameObject m_NitricAcidSpoidEmitterObj;

    public GameObject m_DistilledWaterSpoidEmitterObj;

    public GameObject m_FunnelsGlass1EmitterObj;

    public GameObject m_FunnelsGlass2EmitterObj;

    public GameObject m_FunnelsGlass3EmitterObj;

    public GameObject m_FunnelsGlass4EmitterObj;

    public AudioSource m_FumeHood1_Blower_AudioSource;

    public AudioSource m_FumeHood2_Blower_AudioSource;

    public AudioSource m_FumeHood3_Blower_AudioSource;

    public AudioSource m_HotPlate_PowerButton_AudioSource;

    public AudioSource m_ZeroButton_AudioSource;

    public AudioSource m_PowerButton_AudioSource;


    [Header("FunnelsGlass Group Spline")] public Spline m_FilterPaperToFunnelGlassSpline;

    public Spline m_BeakertoFunnelGlassSpline;

    public Spline m_DistilledWaterToFunnelGlassSpline;

    public Spline m_FunnelGlassToBackPositionSpline;

    public Spline m_FlaskToFrontPositionSpline;

    public Spline m_ShakeSampleFlaskSpline;


    /// <summary>
    /// This is kept apart under its own Inspector header so the proctor script can be assigned
    /// separately from the scene objects above.
    /// </summary>
    [Header("Analysis Samples")] public ProctorAnalysisSamples m_AnalysisSamplesScript;


    private GameObject m_FirstSelectObject;

    private GameObject m_LastSelectObject;

    private GameObject m_CurrentTargetObj;

    private GameObject m_CurrentEnterObject;

    private GameObject m_GravityControlObject;

    private bool m_ObjectMoving = default;

    private bool m_CapMoving = default;

    private bool m_CopperBottleCapOpenState = default;

    private bool m_MicroScalePowerButtonState = default;

    private bool m_ObjectOnMicroScale = default;

    private bool m_SpoonCopperGravityState = default;

    private bool m_DishCopperGravityState = default;

    private bool m_WeightSetPanelOpenState = default;

    private bool m_MoveCooperDishState = default;

    private bool m_MicroScaleDoorState = default;

    private bool m_Funnels_Galss1_FilterPaper = default;

    private bool m_Funnels_Galss2_FilterPaper = default;

    private bool m_Funnels_Galss3_FilterPaper = default;

    private bool m_Funnels_Galss4_FilterPaper = default;

    private string m_HoldObjectName = default;

    private string m_MoveObjectPositionName = default;

    private string m_SpooneTablePositionName = default;

    private string m_MicroscalePositionName = default;

    #if false // repeats ZeroButton_State of SubstageAASExamAnalysisSamples.EnumsAndFlaskAnim.cs, whose values the callers use
    /// <summary>
    /// The zero button has three steps. An unset field of this enum starts at First, because that
    /// is the enum's zero value.
    /// </summary>
    private enum ZeroButton_State
    {
        First,
        Second,
        Third
    }
    #endif


    /// <summary>
    /// No initializer is given, so this starts at ZeroButton_State.First.
    /// </summary>
    private ZeroButton_State m_ZeroButtonState;

    /// <summary>
    /// Unlike most of the plain wrappers below, the setter also writes every change to the Unity
    /// console.
    /// </summary>
    private bool ObjectMoving
    {
        get { return m_ObjectMoving; }
        set
        {
            m_ObjectMoving = value;
            Debug.Log(" ### ObjectMoving = " + value);
        }
    }

    private bool CapMoving
    {
        get { return m_CapMoving; }
        set { m_CapMoving = value; }
    }

    private bool CopperBottleCapOpenState
    {
        get { return m_CopperBottleCapOpenState; }
        set { m_CopperBottleCapOpenState = value; }
    }

    private bool MicroScalePowerButtonState
    {
        get { return m_MicroScalePowerButtonState; }
        set { m_MicroScalePowerButtonState = value; }
    }

    private bool ObjectOnMicroScale
    {
        get { return m_ObjectOnMicroScale; }
        set { m_ObjectOnMicroScale = value; }
    }

    private bool SpoonCopperGravityState
    {
        get { return m_SpoonCopperGravityState; }
        set { m_SpoonCopperGravityState = value; }
    }

    private bool DishCopperGravityState
    {
        get { return m_DishCopperGravityState; }
        set { m_DishCopperGravityState = value; }
    }

    private bool WeightSetPanelOpenState
    {
        get { return m_WeightSetPanelOpenState; }
        set { m_WeightSetPanelOpenState = value; }
    }

    private bool MoveCooperDishState
    {
        get { return m_MoveCooperDishState; }
        set { m_MoveCooperDishState = value; }
    }

    private bool MicroScaleDoorState
    {
        get { return m_MicroScaleDoorState; }
        set { m_MicroScaleDoorState = value; }
    }

    #endregion


    #region FumeHood Object

    /// <summary>
    /// The backing fields for this region are declared after the properties. C# allows members in
    /// any order, so moving them does not change behaviour.
    /// </summary>
    private bool Hood1DoorState
    {
        get { return m_Hood1DoorState; }
        set { m_Hood1DoorState = value; }
    }

    private bool Hood2DoorState
    {
        get { return m_Hood2DoorState; }
        set { m_Hood2DoorState = value; }
    }

    private bool Hood3DoorState
    {
        get { return m_Hood3DoorState; }
        set { m_Hood3DoorState = value; }
    }

    private bool Hood1LampState
    {
        get { return m_Hood1LampState; }
        set { m_Hood1LampState = value; }
    }

    private bool Hood2LampState
    {
        get { return m_Hood2LampState; }
        set { m_Hood2LampState = value; }
    }

    private bool Hood3LampState
    {
        get { return m_Hood3LampState; }
        set { m_Hood3LampState = value; }
    }

    private bool Hood1BlowerState
    {
        get { return m_Hood1BlowerState; }
        set { m_Hood1BlowerState = value; }
    }

    private bool Hood2BlowerState
    {
        get { return m_Hood2BlowerState; }
        set { m_Hood2BlowerState = value; }
    }

    private bool Hood3BlowerState
    {
        get { return m_Hood3BlowerState; }
        set { m_Hood3BlowerState = value; }
    }

    private bool HoodSwitchRotateState
    {
        get { return m_HoodSwitchRotateState; }
        set { m_HoodSwitchRotateState = value; }
    }

    private bool BlankBeakerWatchGlassOpenState
    {
        get { return m_BlankBeakerWatchGlassOpenState; }
        set { m_BlankBeakerWatchGlassOpenState = value; }
    }

    private bool FirstBeakerWatchGlassOpenState
    {
        get { return m_FirstBeakerWatchGlassOpenState; }
        set { m_FirstBeakerWatchGlassOpenState = value; }
    }

    private bool SecondBeakerWatchGlassOpenState
    {
        get { return m_SecondBeakerWatchGlassOpenState; }
        set { m_SecondBeakerWatchGlassOpenState = value; }
    }

    private bool ThirdBeakerWatchGlassOpenState
    {
        get { return m_ThirdBeakerWatchGlassOpenState; }
        set { m_ThirdBeakerWatchGlassOpenState = value; }
    }

    private bool HydrochoricAcidCapOpenState
    {
        get { return m_HydrochoricAcidCapOpenState; }
        set { m_HydrochoricAcidCapOpenState = value; }
    }

    private bool NitricAcidCapOpenState
    {
        get { return m_NitricAcidCapOpenState; }
        set { m_NitricAcidCapOpenState = value; }
    }

    private bool HotPlatePowerOnState
    {
        get { return m_HotPlatePowerOnState; }
        set { m_HotPlatePowerOnState = value; }
    }

    private bool HotPlateHeatUpStartState
    {
        get { return m_HotPlateHeatUpStartState; }
        set { m_HotPlateHeatUpStartState = value; }
    }

    /// <summary>
    /// This wraps a string that starts as string.Empty, not null. Tests against it should compare
    /// with the empty string.
    /// </summary>
    private string UseSpoidName
    {
        get { return m_UseSpoidName; }
        set { m_UseSpoidName = value; }
    }

    private GameObject SpoidCurrentStayObject
    {
        get { return m_SpoidCurrentStayObject; }
        set { m_SpoidCurrentStayObject = value; }
    }


    private bool m_Hood1DoorState = default;

    private bool m_Hood2DoorState = default;

    private bool m_Hood3DoorState = default;

    private bool m_Hood1LampState = default;

    private bool m_Hood2LampState = default;

    private bool m_Hood3LampState = default;

    private bool m_Hood1BlowerState = default;

    private bool m_Hood2BlowerState = default;

    private bool m_Hood3BlowerState = default;

    private bool m_HoodSwitchRotateState = default;

    /// <summary>
    /// The four watch-glass flags start true, not false like the other state flags. Flipping the
    /// default reverses the state every beaker starts in.
    /// </summary>
    private bool m_BlankBeakerWatchGlassOpenState = true;

    private bool m_FirstBeakerWatchGlassOpenState = true;

    private bool m_SecondBeakerWatchGlassOpenState = true;

    private bool m_ThirdBeakerWatchGlassOpenState = true;

    private bool m_HydrochoricAcidCapOpenState = default;

    private bool m_NitricAcidCapOpenState = default;


    private bool m_HotPlatePowerOnState = default;

    private bool m_HotPlateHeatUpStartState = default;

    /// <summary>
    /// This starts empty rather than null, so string calls on it do not throw before a dropper has
    /// been chosen.
    /// </summary>
    private string m_UseSpoidName = string.Empty;

    private GameObject m_SpoidCurrentStayObject = default;


    private bool m_HumeHood1BlowerOn = default;

    private bool m_HumeHood2BlowerOn = default;

    private bool m_HumeHood1LampOn = default;

    private bool m_HumeHood2LampOn = default;

    /// <summary>
    /// The list is created inline, so it is never null even before anything is put on the hot
    /// plate.
    /// </summary>
    private List<GameObject> m_ObjectOnHotPlateList = new List<GameObject>();

    #endregion


    #region FunnelsGlass Object

    private enum FunnelsGlass
    {
        FUNNELS_GLASS1,
        FUNNELS_GLASS2,
        FUNNELS_GLASS3,
        FUNNELS_GLASS4,
    }

    /// <summary>
    /// Like ObjectMoving, this setter logs each change as it is made.
    /// </summary>
    private bool FummelsGlassMoving
    {
        get { return m_FummelsGlassMoving; }
        set
        {
            m_FummelsGlassMoving = value;
            Debug.Log(" ### m_FummelsGlassMoving = " + value);
        }
    }

    private bool FilterPaperMoving
    {
        get { return m_FilterPaperMoving; }
        set
        {
            m_FilterPaperMoving = value;
            Debug.Log(" ### m_FummelsGlassMoving = " + value);
        }
    }

    private bool FlaskBlankCapOpenState
    {
        get { return m_FlaskBlankCapOpenState; }
        set { m_FlaskBlankCapOpenState = value; }
    }

    private bool Flask1CapOpenState
    {
        get { return m_Flask1CapOpenState; }
        set { m_Flask1CapOpenState = value; }
    }

    private bool Flask2CapOpenState
    {
        get { return m_Flask2CapOpenState; }
        set { m_Flask2CapOpenState = value; }
    }

    private bool Flask3CapOpenState
    {
        get { return m_Flask3CapOpenState; }
        set { m_Flask3CapOpenState = value; }
    }

    private bool FunnelsGlass1OpenState
    {
        get { return m_FunnelsGlass1OpenState; }
        set { m_FunnelsGlass1OpenState = value; }
    }

    private bool FunnelsGlass2OpenState
    {
        get { return m_FunnelsGlass2OpenState; }
        set { m_FunnelsGlass2OpenState = value; }
    }

    private bool FunnelsGlass3OpenState
    {
        get { return m_FunnelsGlass3OpenState; }
        set { m_FunnelsGlass3OpenState = value; }
    }

    private bool FunnelsGlass4OpenState
    {
        get { return m_FunnelsGlass4OpenState; }
        set { m_FunnelsGlass4OpenState = value; }
    }

    private bool FunnelsGlassInFlaskBlankState
    {
        get { return m_FunnelsGlassInFlaskBlankState; }
        set { m_FunnelsGlassInFlaskBlankState = value; }
    }

    private bool FunnelsGlassInFlask1State
    {
        get { return m_FunnelsGlassInFlask1State; }
        set { m_FunnelsGlassInFlask1State = value; }
    }

    private bool FunnelsGlassInFlask2State
    {
        get { return m_FunnelsGlassInFlask2State; }
        set { m_FunnelsGlassInFlask2State = value; }
    }

    private bool FunnelsGlassInFlask3State
    {
        get { return m_FunnelsGlassInFlask3State; }
        set { m_FunnelsGlassInFlask3State = value; }
    }

    private bool FallingSamplesState
    {
        get { return m_FallingSamplesState; }
        set { m_FallingSamplesState = value; }
    }

    private bool UseSpoon
    {
        get { return m_UseSpoon; }
        set { m_UseSpoon = value; }
    }


    private bool m_FummelsGlassMoving = default;

    private bool m_FilterPaperMoving = default;

    /// <summary>
    /// The four flask-cap flags start true. Code that closes a cap first must expect them to begin
    /// in the open state.
    /// </summary>
    private bool m_FlaskBlankCapOpenState = true;

    private bool m_Flask1CapOpenState = true;

    private bool m_Flask2CapOpenState = true;

    private bool m_Flask3CapOpenState = true;

    private bool m_FunnelsGlass1OpenState = default;

    private bool m_FunnelsGlass2OpenState = default;

    private bool m_FunnelsGlass3OpenState = default;

    private bool m_FunnelsGlass4OpenState = default;

    /// <summary>
    /// The four funnel-in-flask flags also start true, while the four FunnelsGlassOpenState flags
    /// start false.
    /// </summary>
    private bool m_FunnelsGlassInFlaskBlankState = true;

    private bool m_FunnelsGlassInFlask1State = true;

    private bool m_FunnelsGlassInFlask2State = true;

    private bool m_FunnelsGlassInFlask3State = true;

    private bool m_FallingSamplesState = default;

    private bool m_UseSpoon = default;

    private bool m_Finishing = default;

    private GameObject m_SelectFilterPaperObj = default;

    private GameObject m_SelectFunnelsGlassBelowFlaskObj = default;

    private GameObject m_UseFunnglesGlassObj = default;

    private GameObject m_UseFlaskObj = default;

    /// <summary>
    /// These are per-flask counters that start at zero. They are int, so they only grow by whole
    /// steps.
    /// </summary>
    private int m_FlaskBlankSampleFallingCount = default;

    private int m_Flask1SampleFallingCount = default;

    private int m_Flask2SampleFallingCount = default;

    private int m_Flask3SampleFallingCount = default;

    /// <summary>
    /// This list and the origin-transform list are created inline, so they are never null.
    /// </summary>
    private List<GameObject> m_FlaskOnTableList = new List<GameObject>();

    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    private UnityAction m_DoneAction;

    #endregion


    #region Rotation Vector3

    /// <summary>
    /// These rotation vectors are Euler angles in degrees, the convention Unity uses for Vector3
    /// rotations.
    /// </summary>
    private Vector3 m_SpoonTableOriginRote = new Vector3(-90, 0, 0);

    /// <summary>
    /// The cap moves between this offset and m_ClosePosition. 0.15 on Y against zero means opening
    /// is a straight lift of 0.15 units, and closing returns it to zero.
    /// </summary>
    private Vector3 m_OpenPosition = new Vector3(0, 0.15f, 0);

    private Vector3 m_ClosePosition = Vector3.zero;

    private Vector3 m_DishCopperPourRotate = new Vector3(-165, -90, 45);

    private Vector3 m_SpoidTableRotate = new Vector3(-90, 0, 90);

    private Vector3 m_FumeHoodRotate = new Vector3(-90, 0, 0);

    private Vector3 m_TableRotate = new Vector3(-90, 0, 0);

    private Vector3 m_BeakerTableRotate = new Vector3(-90, 0, -90);

    private Vector3 m_DistilledWaterBottlePourRotate = new Vector3(0, 180, -90);

    private Vector3 m_AASTableRotate = new Vector3(-90, 0, 180);

    private Vector3 m_MoveObjectRotation = Vector3.zero;

    /// <summary>
    /// The constants named Time are durations used when timing moves and delays. The LifeSpan pairs
    /// further down come as start and end values for each liquid stream.
    /// </summary>
    private const float m_CapOpenTime = 1.0f;

    private const float m_MicroScaleDoorOpenTime = 0.5f;

    private const float m_DishRotateDelayTime = 0.5f;

    private const float m_SpoonRotateDelayTime = 0.3f;

    private const float m_CopperSpoonUpDelayTime = 0.5f;

    private const float m_FumeHoodSwitchRotateTime = 0.5f;

    private const float m_SpoidRotateDelayTime = 0.5f;

    private const float m_SpoidLiquidVolumeTime = 1f;

    /// <summary>
    /// This is how long the scale keeps showing changing values before it settles.
    /// </summary>
    private const float m_MicroScaleRandomValueTime = 1.2f;

    private const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;

    private const float m_DistilledWaterObiEndLifeSpan = 0.15f;

    private const float m_SpoidObiStartLifeSpanTime = 0.2f;

    private const float m_SpoidObiEndLifeSpan = 0.05f;

    private const float m_BeakerObiStartLifeSpanTime = 0.08f;

    private const float m_BeakerObiEndLifeSpan = 0.05f;

    private const float m_FunnelsGlassObiStartLifeSpanTime = 0.3f;

    private const float m_FunnelsGlassObiEndLifeSpan = 0.17f;

    /// <summary>
    /// These three 1.5 durations are separate constants, so highlight, move and rotation timing can
    /// be tuned one at a time.
    /// </summary>
    private const float MAX_HIGHLIGHT_TIME = 1.5f;

    private const float DEFAULT_MOVE_TIME = 1.5f;

    private const float MAX_ROTATION_TIME = 1.5f;

    #endregion


    #region MicroScale Text

    /// <summary>
    /// Scale readings are kept as preformatted strings, so the display shows exactly these digits,
    /// with four decimal places, and does no number formatting.
    /// </summary>
    private const string POWERON_MICROSCALE_VALUE = "0.1234";

    /// <summary>
    /// An empty string clears the weight text when the scale is off.
    /// </summary>
    private const string POWEROFF_MICROSCALE_VALUE = "";

    private const string DISH_MICROSCALE_VALUE = "2.5144";

    private const string ZERO_MICROSCALE_VALUE = "0.0000";

    /// <summary>
    /// The reading is negative, so the display must have room for the minus sign.
    /// </summary>
    private const string EMPTY_MICROSCALE_VALUE = "-2.3910";

    /// <summary>
    /// This is not const, unlike its neighbours, so it can be changed at run time. It starts as the
    /// zero reading, "0.0000".
    /// </summary>
    private string COPPERDISH_MICROSCALE_VALUE = ZERO_MICROSCALE_VALUE;

    #endregion


    #region SpoidSample GameObject

    #if false // repeats Spoid_State of SubstageAASExamAnalysisSamples.EnumsAndFlaskAnim.cs, whose values the callers use
    /// <summary>
    /// An unset Spoid_State field starts at HYDROCHORICACIDSPOID, because that is the first member.
    /// </summary>
    private enum Spoid_State
    {
        HYDROCHORICACIDSPOID,
        NITRICACIDSPOID,
        DISTILLEDWATERSPOID
    }
    #endif

    /// <summary>
    /// This defaults to HYDROCHORICACIDSPOID.
    /// </summary>
    private Spoid_State m_SpoidState = default;

    /// <summary>
    /// These fill levels are fractions used as liquid levels for the dropper and the beaker. The
    /// first beaker fill, 0.11, is about nine times each later step of 0.012.
    /// </summary>
    private const float FILL_SPOID_FULLLEVEL = 0.3f;

    private const float FIRST_FILL_BEAKER_LEVEL = 0.11f;

    private const float OTHER_FILL_BEAKER_LEVEL = 0.012f;

    private const float FILL_BEAKER_FULLLEVEL = 0.05f;


    /// <summary>
    /// The hot plate values are strings because they are written straight into the Text fields for
    /// current and set temperature.
    /// </summary>
    private const string HOTPLATE_ZERO_VELUE = "0";

    private const string HOTPLATE_DEFAULT_SET_VELUE = "200";

    /// <summary>
    /// This is how long the copper takes to dissolve in the beaker.
    /// </summary>
    private const float COPPER_DISSOLUTION_TIME = 10f;

    /// <summary>
    /// This upper turbulence bound pairs with MIN_LIQUIDVOLUME_TURBULENCE, which is 0.1. Keep the
    /// maximum above the minimum.
    /// </summary>
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;

    private const float MAX_SAMPLE_FALLING_TIME = 3f;

    #if false // repeats DISTILLEDWATER_STATE of SubstageAASExamAnalysisSamples.EnumsAndFlaskAnim.cs, whose values the callers use
    /// <summary>
    /// The distilled water pour has two phases. An unset field starts at PREPARE.
    /// </summary>
    private enum DISTILLEDWATER_STATE
    {
        PREPARE,
        POUR,
    }
    #endif

    private DISTILLEDWATER_STATE m_DistilledWaterState = default;

    /// <summary>
    /// This is the fill level treated as full for a volumetric flask.
    /// </summary>
    private const float FILL_MASSFLASK_FULLLEVEL = 0.421f;

    /// <summary>
    /// The value has no f suffix because the int literal 4 converts to float at compile time.
    /// </summary>
    private const float OK_LIQUIDVOLUME_TIME = 4;

    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    #endregion


    #region Camera Gameobject

    /// <summary>
    /// This sets the travel time when an object is brought to the camera, kept apart from
    /// DEFAULT_MOVE_TIME.
    /// </summary>
    private const float CAMERA_OBJECT_MOVE_TIME = 1.0f;


    #endregion
}
