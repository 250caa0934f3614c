/*
 * Declares the scene references, tuning constants and state flags that one MonoBehaviour uses for
 * preparing reference materials. Public fields are serialized by Unity, so their objects, audio
 * sources, splines and liquid volumes are assigned in the Inspector. Private fields start at their
 * C# defaults or the initializers given. The constants fix display strings for the balance and hot
 * plate, motion durations, liquid fill levels on a 0 to 1 scale, and liquid colors. Most boolean
 * flags are wrapped by properties that only read or write their field and have no other effect.
 */
using RootMotion.FinalIK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LiquidVolumeFX;
using Pixelplacement;
using HighlightingSystem;
using UnityEngine.Events;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
    /// <summary>
    /// Public fields of a MonoBehaviour are serialized, so every reference from here down is set in
    /// the Inspector. Any reference left unassigned stays null when the scene runs.
    /// </summary>
    public GameObject m_CameraDirector;
    public GameObject m_PelraRixToolbarPanel;

    public GameObject m_GlasswareGroup;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;

    public GameObject m_DilutionStepGroup;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;
    public GameObject m_UVVISGroup;

    public GameObject m_ProctorProctorBaseObj;
    public GameObject m_LaboratoryObj;
    public GameObject m_TableObj;
    public GameObject m_Hood1Obj;
    public GameObject m_Hood2Obj;

    public GameObject m_FTIR;
    public GameObject m_FTIRMonitor;

    /// <summary>
    /// Each control gets its own AudioSource reference. Assigning or replacing one in the Inspector
    /// leaves the others untouched.
    /// </summary>
    public AudioSource m_FumeHood1_Blower_AudioSource;
    public AudioSource m_FumeHood2_Blower_AudioSource;
    public AudioSource m_FumeHood3_Blower_AudioSource;
    public AudioSource m_HotPlate_PowerButton_AudioSource;
    public AudioSource m_ZeroButton_AudioSource;
    public AudioSource m_PowerButton_AudioSource;

    /// <summary>
    /// Hood 1 has the same set of switch, lamp, lamp-on, lamp-off and door references that hood 2
    /// and hood 3 repeat below with the same suffixes. Any change to one hood's set has to be
    /// mirrored in the other two to keep them parallel.
    /// </summary>
    public GameObject m_FumeHood1_BlowerSwitch;
    public GameObject m_FumeHood1_LampSwitch;
    public GameObject m_FumeHood1_Lamp_On;
    public GameObject m_FumeHood1_Lamp_Off;

    public GameObject m_FumeHood1_Door;
    public GameObject m_FumeHood2_BlowerSwitch;
    public GameObject m_FumeHood2_LampSwitch;
    public GameObject m_FumeHood2_Lamp_On;
    public GameObject m_FumeHood2_Lamp_Off;
    public GameObject m_FumeHood2_Door;

    public GameObject m_FumeHood3_BlowerSwitch;
    public GameObject m_FumeHood3_LampSwitch;
    public GameObject m_FumeHood3_Lamp_On;
    public GameObject m_FumeHood3_Lamp_Off;
    public GameObject m_FumeHood3_Door;

    /// <summary>
    /// A door GameObject and a FumeHoodDoorOpenCloser component are held side by side for each
    /// hood. Each hood number pairs with its matching m_FumeHoodN_Door field.
    /// </summary>
    public FumeHoodDoorOpenCloser m_Hood1DoorOpenCloser;
    public FumeHoodDoorOpenCloser m_Hood2DoorOpenCloser;
    public FumeHoodDoorOpenCloser m_Hood3DoorOpenCloser;

    public GameObject m_Pipet5000Obj;
    public GameObject m_Pipet5000PlungerObj;
    public GameObject m_Pipet5000EjectorObj;
    public GameObject m_Pipet5000LockObj;

    public GameObject m_PipetTipGreenBlueContainerObj;
    public GameObject m_PipetTipsGreenBlueObj;
    public GameObject m_PipetTipBlueContainerObj;
    public GameObject m_PipetTipsBlueObj;
    public GameObject m_PipetTipYellowContainerObj;
    public GameObject m_PipetTipsYellowObj;

    public GameObject m_WasteBasketObj;

    public GameObject m_Beaker250;
    public GameObject m_Beaker500;
    public GameObject m_Beaker1000_1;
    public GameObject m_Beaker1000_2;

    public GameObject m_Messzylinder100_1;
    public GameObject m_Messzylinder100_2;

    public GameObject m_FlaskSTD100;
    public GameObject m_FlaskSTD100_Cap;

    public GameObject m_FlaskSTD1000;
    public GameObject m_FlaskSTD1000_Cap;

    public GameObject m_DistilledWater_T1;

    public GameObject m_Potassium;
    public GameObject m_PotassiumCapObj;
    public GameObject m_MetaVanadate;
    public GameObject m_MetaVanadateCapObj;
    public GameObject m_Molybdate;
    public GameObject m_MolybdateCapObj;

    public GameObject m_FlaskSTDBlank;
    public GameObject m_FlaskSTDBlank_Cap;
    public GameObject m_FlaskSTD5ppm;
    public GameObject m_FlaskSTD5ppm_Cap;
    public GameObject m_FlaskSTD10ppm;
    public GameObject m_FlaskSTD10ppm_Cap;
    public GameObject m_FlaskSTD15ppm;
    public GameObject m_FlaskSTD15ppm_Cap;

    public GameObject m_Messzylinder100_3;
    public GameObject m_Messzylinder100_4;
    public GameObject m_DistilledWater_T3;

    public GameObject m_Hood1_Messzylinder100_1;
    public GameObject m_Hood1_Messzylinder100_2;
    public GameObject m_Hood1_Messzylinder100_3;
    public GameObject m_Hood1_Messzylinder100_4;

    public GameObject m_Hood1_DistilledWater;


    public GameObject m_FlaskColorReagent500;
    public GameObject m_FlaskColorReagent500_Cap;
    public GameObject m_Hood1_NitricAcid;
    public GameObject m_Hood1_NitricAcidCapObj;

    public GameObject m_WeightPanel;
    public InputField m_WeightValueInputField;
    public GameObject m_VolumePanel;
    public InputField m_VolumeValueInputField;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButtonBtn;

    public GameObject m_ZeroButton;
    public GameObject m_PowerButton;
    public Text m_Scale_Text;
    public GameObject m_MicroScale_Door;

    public GameObject m_HotPlate;
    public GameObject m_HotPlate_PowerButton;
    public GameObject m_TemperatureDial;
    public Text m_CurrentTemperatureText;
    public Text m_SettingTemperatureText;
    public GameObject m_Spoon;
    public GameObject m_Spoon_WiperObj;

    public GameObject m_MainCameraObj;
    public GameObject m_DistilledWaterOpenerObj;
    public GameObject m_DistilledWaterOpenerEmitterObj;
    public GameObject m_SpoidEmitterObj;
    public GameObject m_DistilledWaterTargetObj;
    public GameObject m_FlaskEmitterObj;
    public GameObject m_MesszylinderEmitterObj;
    public GameObject m_DistilledWater;
    public GameObject m_DistilledWaterEmitterObj;
    public GameObject m_TongsHandle;
    public GameObject m_TongsHandle01;
    public GameObject m_TongsHandle02;

    public GameObject m_GloveHand;

    /// <summary>
    /// These are private and have no SerializeField attribute, so Unity does not serialize them and
    /// the Inspector cannot set them. They start null.
    /// </summary>
    private GameObject m_PowderParticle;
    private GameObject m_PowderParticleMetaVanadate;
    private GameObject m_PowderParticleMolybdate;
    private GameObject m_PowderParticleMonoAmmonium;


    /// <summary>
    /// The five public LiquidVolume references come from the Inspector. m_CurrentLiquidVolume is
    /// private and starts null.
    /// </summary>
    public LiquidVolume m_Beaker500mlLiquidVolume;
    public LiquidVolume m_Beaker250mlLiquidVolume;
    public LiquidVolume m_FlaskLiquidVolume;
    public LiquidVolume m_MesszylinderLiquidVolume;
    public LiquidVolume m_BeakerLiquidVolume;
    private LiquidVolume m_CurrentLiquidVolume;

    /// <summary>
    /// Pixelplacement Spline references are assigned in the Inspector, one per movement path name.
    /// </summary>
    public Spline m_DishSpline;
    public Spline m_CapSpline;
    public Spline m_SpoonSpline;
    public Spline m_SpoidSpline;
    public Spline m_FlaskSpline;
    public Spline m_DistilledWaterSpline;
    public Spline m_ObjectToCameraSpline;
    public Spline m_TongsToBeaker500mlSpline;
    public Spline m_TongsToBeaker250mlSpline;
    public Spline m_TipMountSpline;

    /// <summary>
    /// Starts at 0 until something assigns it.
    /// </summary>
    private float m_PipetVolumeValue;

    /// <summary>
    /// Although m_DefaultTransitionTime and the two after it carry the m_ prefix, all four are
    /// compile-time constants shared by every instance, not per-object fields.
    /// </summary>
    private const float m_DefaultTransitionTime = 1f;
    private const float m_FumeHoodSwitchRotateTime = 0.5f;
    private const float DEFAULT_MOVE_TIME = 1.5f;
    private const float DEFAULT_DISH_DROP_TIME = 1.5f;

    /// <summary>
    /// Both strings start null, not empty, so string comparisons against them before assignment see
    /// null.
    /// </summary>
    private string m_HoldObjectName;
    private string m_MoveObjectPositionName;
    private bool m_ObjectMoving = false;
    private bool m_CapMoving = false;

    /// <summary>
    /// Both start null.
    /// </summary>
    private GameObject m_FirstSelectObject;
    private GameObject m_LastSelectObject;

    /// <summary>
    /// The balance readings are kept as strings with four decimal places. As written, DISH plus
    /// EMPTY gives back POWERON (2.5144 - 2.3910 = 0.1234), and changing one of the three values
    /// alone breaks that equality.
    /// </summary>
    private const string POWERON_MICROSCALE_VALUE = "0.1234";
    private const string DISH_MICROSCALE_VALUE = "2.5144";
    private const string ZERO_MICROSCALE_VALUE = "0.0000";
    private const string EMPTY_MICROSCALE_VALUE = "-2.3910";
    private const string POTASSIUM_MICROSCALE_VALUE = "1.9177";
    private const string METAVANADATE_MICROSCALE_VALUE = "0.5600";
    private const string MOLYBDATE_MICROSCALE_VALUE = "13.5000";
    private const string MONOAMMONIUM_MICROSCALE_VALUE = "0.4500";

    /// <summary>
    /// These hot plate values are text, not numbers. Any numeric comparison, for example against
    /// DISTILLEDWATER_BOILING_POINT, needs a parse first.
    /// </summary>
    private const string HOTPLATE_ZERO_VELUE = "0";
    private const string HOTPLATE_DEFAULT_SET_VELUE = "100";

    /// <summary>
    /// Being public const, these two can be read from other classes as
    /// SubstagePracticePreparationOfReferenceMaterials.STD_NITRICACID_VALUE and
    /// SubstagePracticePreparationOfReferenceMaterials.STD_10ML_VALUE.
    /// </summary>
    public const float STD_NITRICACID_VALUE = 125f;    //1ppm STD 用 NitricAcid 125ml
    public const float STD_10ML_VALUE = 10f;       //1ppm STD 每次取 10ml
    /// <summary>
    /// Unlike the two float constants above, these are strings, so "10" here and 10f in
    /// STD_10ML_VALUE are different types and cannot be compared directly.
    /// </summary>
    private const string NITRICACID_VALUE = "10";
    private const string HYDROCHORICACID_VALUE = "30";  //塩酸 30ml

    /// <summary>
    /// Both equal DEFAULT_MOVE_TIME and DEFAULT_DISH_DROP_TIME (1.5). Changing one of the four
    /// leaves the other three unchanged.
    /// </summary>
    private const float MAX_HIGHLIGHT_TIME = 1.5f;
    private const float MAX_ROTATION_TIME = 1.5f;

    /// <summary>
    /// The two flask fill durations add up to 5 (4 + 1). The common liquid animation time of 2 sits
    /// between them.
    /// </summary>
    private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4f;
    private const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1f;
    private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2f;

    /// <summary>
    /// Public, so serialized. Unless set in the Inspector it starts null, as does the private
    /// m_CurrentTargetObj below it.
    /// </summary>
    [ReadOnly(false)]
    public GameObject m_OriginObject;
    private GameObject m_CurrentTargetObj;
    [ReadOnly(false)]
    public GameObject m_CurrentDistilledWaterInObj;
    [ReadOnly(false)]
    public LiquidVolume m_DistilledWaterInObjLiquidVolume;

    /// <summary>
    /// These are instance fields, not const, despite their upper-case names, so they can be changed
    /// at runtime. FULL and MAX both start at 1, and CURRNET starts at 0.
    /// </summary>
    private float FILL_LIQUID_FULL_LEVEL = 1f;
    private float FILL_LIQUID_MAX_LEVEL = 1f;
    private float FILL_LIQUID_CURRNET_LEVEL;

    /// <summary>
    /// The cell levels run 0, 0.67, 1, and 0.67 is about two thirds of full.
    /// </summary>
    private const float FILL_CELL_ZERO_LEVEL = 0f;
    private const float FILL_CELL_TARGET_LEVEL = 0.67f;
    private const float FILL_CELL_FULL_LEVEL = 1f;

    /// <summary>
    /// The 100 flask scale starts at 0.4, not 0, and tops out at 0.8075, so a level below 0.4 would
    /// read as emptier than its ZERO value. The steps are tuned one by one rather than computed.
    /// For example, TARGET03 (0.453) and TARGET05 (0.454) differ by only 0.001, while TARGET90 to
    /// TARGET95 moves by 0.04.
    /// </summary>
    private const float FILL_FLASK100_ZERO_LEVEL = 0.4f;
    private const float FILL_FLASK100_TARGET03_LEVEL = 0.453f;
    private const float FILL_FLASK100_TARGET05_LEVEL = 0.454f;
    private const float FILL_FLASK100_TARGET10_LEVEL = 0.51f;
    private const float FILL_FLASK100_TARGET15_LEVEL = 0.52f;
    private const float FILL_FLASK100_TARGET20_LEVEL = 0.54f;
    private const float FILL_FLASK100_TARGET25_LEVEL = 0.55f;
    private const float FILL_FLASK100_TARGET30_LEVEL = 0.56f;
    private const float FILL_FLASK100_TARGET35_LEVEL = 0.57f;
    private const float FILL_FLASK100_TARGET40_LEVEL = 0.58f;
    private const float FILL_FLASK100_TARGET60_LEVEL = 0.62f;
    private const float FILL_FLASK100_TARGET70_LEVEL = 0.64f;
    private const float FILL_FLASK100_TARGET75_LEVEL = 0.63f;
    private const float FILL_FLASK100_TARGET80_LEVEL = 0.661f;
    private const float FILL_FLASK100_TARGET85_LEVEL = 0.681f;   /* > 0.68f  */
    private const float FILL_FLASK100_TARGET90_LEVEL = 0.71f;
    private const float FILL_FLASK100_TARGET95_LEVEL = 0.75f;
    private const float FILL_FLASK100_FULL_LEVEL = 0.8075f;

    /// <summary>
    /// Three fixed levels for the 250 flask, with FULL at 0.754.
    /// </summary>
    private const float FILL_FLASK250_ZERO_LEVEL = 0.4f;
    private const float FILL_FLASK250_TARGET_LEVEL = 0.39f;
    private const float FILL_FLASK250_FULL_LEVEL = 0.754f;

    /// <summary>
    /// Step sizes vary between equal-sized targets. From TARGET400 to TARGET420 the level rises
    /// 0.01 (0.635 to 0.645), but from TARGET460 to TARGET480 it rises 0.04 (0.72 to 0.76). So the
    /// fill cannot be computed by interpolating between ZERO (0.43) and FULL (0.8).
    /// </summary>
    private const float FILL_FLASK500_ZERO_LEVEL = 0.43f;
    private const float FILL_FLASK500_TARGET100_LEVEL = 0.53f;
    private const float FILL_FLASK500_TARGET225_LEVEL = 0.598f;
    private const float FILL_FLASK500_TARGET325_LEVEL = 0.62f;
    private const float FILL_FLASK500_TARGET400_LEVEL = 0.635f;
    private const float FILL_FLASK500_TARGET420_LEVEL = 0.645f;
    private const float FILL_FLASK500_TARGET440_LEVEL = 0.68f;
    private const float FILL_FLASK500_TARGET460_LEVEL = 0.72f;
    private const float FILL_FLASK500_TARGET480_LEVEL = 0.76f;
    private const float FILL_FLASK500_FULL_LEVEL = 0.8f;

    /// <summary>
    /// TARGET (0.39) and FULL (0.41) hold the same values as FILL_MASSFLASK_TARGETLEVEL and
    /// FILL_MASSFLASK_FULLLEVEL further down. Editing only one of each pair makes them disagree.
    /// </summary>
    private const float FILL_FLASK1000_ZERO_LEVEL = 0f;
    private const float FILL_FLASK1000_TARGET_LEVEL = 0.39f;
    private const float FILL_FLASK1000_TARGET10_LEVEL = 0.1f;
    private const float FILL_FLASK1000_TARGET30_LEVEL = 0.11f;
    private const float FILL_FLASK1000_TARGET40_LEVEL = 0.12f;
    private const float FILL_FLASK1000_TARGET900_LEVEL = 0.295f;
    private const float FILL_FLASK1000_TARGET920_LEVEL = 0.36f;
    private const float FILL_FLASK1000_TARGET922_LEVEL = 0.362f;
    private const float FILL_FLASK1000_FULL_LEVEL = 0.41f;

    /// <summary>
    /// FILL_BEAKER250_TARGET_LEVEL (0.225) equals FILL_BEAKER250_TARGET100_LEVEL exactly, so either
    /// name yields the same level.
    /// </summary>
    private const float FILL_BEAKER250_ZERO_LEVEL = 0f;
    private const float FILL_BEAKER250_TARGET25_LEVEL = 0.15f;
    private const float FILL_BEAKER250_TARGET100_LEVEL = 0.225f;
    private const float FILL_BEAKER250_TARGET125_LEVEL = 0.252f;
    private const float FILL_BEAKER250_TARGET200_LEVEL = 0.335f;
    private const float FILL_BEAKER250_TARGET225_LEVEL = 0.368f;
    private const float FILL_BEAKER250_TARGET_LEVEL = 0.225f;
    private const float FILL_BEAKER250_FULL_LEVEL = 0.4f;

    /// <summary>
    /// CURRENT (0.176) equals TARGET100. TARGET_LEVEL (0.238) sits 0.001 below TARGET225 (0.239).
    /// </summary>
    private const float FILL_BEAKER500_ZERO_LEVEL = 0f;
    private const float FILL_BEAKER500_CURRENT_LEVEL = 0.176f;
    private const float FILL_BEAKER500_TARGET20_LEVEL = 0.132f;
    private const float FILL_BEAKER500_TARGET25_LEVEL = 0.133f;
    private const float FILL_BEAKER500_TARGET80_LEVEL = 0.16f;
    private const float FILL_BEAKER500_TARGET97_LEVEL = 0.1751f;
    private const float FILL_BEAKER500_TARGET100_LEVEL = 0.176f;
    private const float FILL_BEAKER500_TARGET125_LEVEL = 0.189f;
    private const float FILL_BEAKER500_TARGET200_LEVEL = 0.224f;
    private const float FILL_BEAKER500_TARGET225_LEVEL = 0.239f;
    private const float FILL_BEAKER500_TARGET_LEVEL = 0.238f;
    private const float FILL_BEAKER500_FULL_LEVEL = 0.4f;

    /// <summary>
    /// Only three levels for the 1000 beaker, with TARGET900 at 0.3685 just under FULL at 0.4.
    /// </summary>
    private const float FILL_BEAKER1000_ZERO_LEVEL = 0f;
    private const float FILL_BEAKER1000_TARGET900_LEVEL = 0.3685f;
    private const float FILL_BEAKER1000_FULL_LEVEL = 0.4f;

    /// <summary>
    /// Two generic beaker levels that do not belong to any sized set above. CURRENT (0.8) is higher
    /// than TARGET (0.75).
    /// </summary>
    private const float FILL_BEAKER_CURRENTLEVEL = 0.8f;
    private const float FILL_BEAKER_TARGETLEVEL = 0.75f;

    /// <summary>
    /// The 5-step cylinder levels rise by about 0.013 each (0.112, 0.1245, 0.1378, 0.151, 0.165,
    /// 0.1792). Extending that rate from TARGET30 to 80 would give about 0.31, but TARGET80 is
    /// 0.355, so the higher levels are tuned separately.
    /// </summary>
    private const float FILL_CYLINDER_ZERO_LEVEL = 0f;
    private const float FILL_CYLINDER_TARGET05_LEVEL = 0.112f;
    private const float FILL_CYLINDER_TARGET10_LEVEL = 0.1245f;
    private const float FILL_CYLINDER_TARGET15_LEVEL = 0.1378f;
    private const float FILL_CYLINDER_TARGET20_LEVEL = 0.151f;
    private const float FILL_CYLINDER_TARGET25_LEVEL = 0.165f;
    private const float FILL_CYLINDER_TARGET30_LEVEL = 0.1792f;
    private const float FILL_CYLINDER_TARGET80_LEVEL = 0.355f;
    private const float FILL_CYLINDER_TARGET_LEVEL = 0.42f;
    private const float FILL_CYLINDER_FULL_LEVEL = 0.44f;

    private const float FILL_MASSFLASK_FULLLEVEL = 0.41f;
    private const float FILL_MASSFLASK_TARGETLEVEL = 0.39f;

    /// <summary>
    /// A turbulence range from 0.1 to 0.3.
    /// </summary>
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    /// <summary>
    /// Color cannot be const because it is a struct, so these are readonly instance fields. Each
    /// alpha is a byte value over 255: 50/255 ≈ 0.196, 15/255 ≈ 0.0588. The reagent colors share
    /// the same RGB and differ only in alpha, which matches the number in each suffix.
    /// </summary>
    private readonly Color NORMAL_LIQUID_COLOR = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);
    private readonly Color COLOR_REAGENT_ALHPA50 = new Color(1f, 1f, 0.07058824f, 0.19607843f);
    private readonly Color COLOR_REAGENT_ALHPA40 = new Color(1f, 1f, 0.07058824f, 0.15686275f);
    private readonly Color COLOR_REAGENT_ALHPA30 = new Color(1f, 1f, 0.07058824f, 0.11764706f);
    private readonly Color COLOR_REAGENT_ALHPA20 = new Color(1f, 1f, 0.07058824f, 0.078431375f);
    private readonly Color COLOR_REAGENT_ALHPA15 = new Color(1f, 1f, 0.07058824f, 0.05882353f);

    /// <summary>
    /// Several vectors are declared per line. Those with initializers start at the values shown,
    /// written as X, Y, Z components.
    /// </summary>
    private Vector3 m_PipetStandRotate = new Vector3(90f, 0f, 0f), m_PipetOriginRotate = new Vector3(65f, 0f, 0f);
    private Vector3 m_FumeHoodRotate = new Vector3(-90f, 0f, 90f), m_TableRotate = new Vector3(-90f, 0f, 0f);
    /// <summary>
    /// An uninitialized Vector3 field already starts at (0,0,0). So the explicit Vector3.zero on
    /// m_ClosePosition gives it the same value that m_OpenPosition and endPos get by default.
    /// </summary>
    private Vector3 m_OpenPosition, m_ClosePosition = Vector3.zero, endPos;
    private Vector3 m_Pipet5000OriginPos, m_SpoonOriginPosition, m_DishOriginPosition, m_Dish2OriginPosition, m_Dish3OriginPosition;

    /// <summary>
    /// 99.98 is just under the hot plate default set value of 100, but that value is the string
    /// HOTPLATE_DEFAULT_SET_VELUE. Comparing the two needs a conversion.
    /// </summary>
    private const float DISTILLEDWATER_BOILING_POINT = 99.98f;

    /// <summary>
    /// Created at declaration, so the list is never null and starts empty.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// These four floats start at 0.
    /// </summary>
    private float m_LaboratoryScaleFactor;
    private float m_CalcPressTime;
    private float m_WeightSample;
    private float m_VolumeSample;

    /// <summary>
    /// Both delegates start null. Invoking either directly while still null throws a
    /// NullReferenceException.
    /// </summary>
    private CompleteHandler m_CompletionHandler;
    private UnityEngine.Events.UnityAction m_DoneAction;

    /// <summary>
    /// The explicit false initializers on these flags match the C# default for bool.
    /// </summary>
    private bool m_HotplatePowerState = false;
    private bool m_HeatUPComplete = false;
    private bool m_Beaker250InHotPlate = false;
    private bool m_Beaker500InHotPlate = false;
    private bool m_MicroScalePowerState = false;
    private bool m_MicroScaleZeroState = false;

    private bool m_PotassiumCapOpenState = false;
    private bool m_MonoAmmoniumCapOpenState = false;
    private bool m_MolybdateCapOpenState = false;
    private bool m_MetaVanadateCapOpenState = false;
    private bool m_NitricAcidCapOpenState = false;
    private bool m_NitricAcid_H1CapOpenState = false;
    private bool m_NitricAcid_H2CapOpenState = false;
    private bool m_HydrochoricAcidCapOpenState = false;
    private bool m_HydrochoricAcid_H2CapOpenState = false;
    private bool m_NitricAcidGroupCapOpenState = false;
    private bool m_HydrochoricAcidGroupCapOpenState = false;

    private bool m_FlaskSTD100mgCapOpenState = false;
    private bool m_FlaskSample1000mgCapOpenState = false;
    private bool m_Flask1000mg2CapOpenState = false;
    private bool m_Flask1000mg3CapOpenState = false;
    private bool m_Flask1000mg4CapOpenState = false;
    private bool m_FlaskSTD1000mgCapOpenState = false;

    private bool m_Flask100STDBlankCapOpenState = false;
    private bool m_Flask100STD5ppmCapOpenState = false;
    private bool m_Flask100STD10ppmCapOpenState = false;
    private bool m_Flask100STD15ppmCapOpenState = false;
    private bool m_Flask100SampleCapOpenState = false;
    private bool m_Flask100ColorReagentCapOpenState = false;

    private bool m_Flask500ColorReagentCapOpenState = false;

    private bool m_DistilledWaterOpenerState = false;

    private bool m_LiquidState = false;
    private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;
    private const float m_PipetVolumeButtonFirstStopUpTime = 1f;
    private const float m_PipetMountTime = 0.5f;

    /// <summary>
    /// Public and serialized, so its starting value is whatever the Inspector holds, not
    /// necessarily false.
    /// </summary>
    [ReadOnly(false)]
    public bool m_lowerPosition;
    /// <summary>
    /// Enum fields without an initializer start at the enum's zero value. Only m_ToolType is given
    /// an explicit starting value, ToolType.NONE.
    /// </summary>
    private bool m_SpoonOnSample = false;
    private ReferenceMaterialStage m_State;
    private SampleType m_Sampletype;
    private DishState m_DishState;
    private Pipette_Stat m_PipetState;
    private Pipette_Ejector_Stat m_PipetEjectorState;
    private ToolType m_ToolType = ToolType.NONE;
    private bool m_Hood1DoorState = false;
    private bool m_Hood2DoorState = false;
    private bool m_Hood3DoorState = false;
    private bool m_Hood1LampState = false;
    private bool m_Hood2LampState = false;
    private bool m_Hood3LampState = false;
    private bool m_Hood1BlowerState = false;
    private bool m_Hood2BlowerState = false;
    private bool m_Hood3BlowerState = false;
    private bool m_HoodSwitchRotateState = false;
    private bool m_DistilledWaterOnTable = false;



    /// <summary>
    /// Each property from here down only reads or writes its backing field, with no checks, events
    /// or side effects. Setting ObjectMoving, for instance, changes nothing but m_ObjectMoving.
    /// </summary>
    private bool ObjectMoving
    {
        get { return m_ObjectMoving; }
        set { m_ObjectMoving = value; }
    }

    private bool CapMoving
    {
        get { return m_CapMoving; }
        set { m_CapMoving = value; }
    }

    /// <summary>
    /// One of two public properties here, together with SpoonOnSample, so other classes can read
    /// and write the hot plate power flag. Setting it stores the bool and nothing else.
    /// </summary>
    public bool HotplatePowerState
    {
        get { return m_HotplatePowerState; }
        set { m_HotplatePowerState = value; }
    }

    private bool HeatUPComplete
    {
        get { return m_HeatUPComplete; }
        set { m_HeatUPComplete = value; }
    }

    private bool Beaker250InHotPlate
    {
        get { return m_Beaker250InHotPlate; }
        set { m_Beaker250InHotPlate = value; }
    }

    private bool Beaker500InHotPlate
    {
        get { return m_Beaker500InHotPlate; }
        set { m_Beaker500InHotPlate = value; }
    }

    private bool MicroScalePowerState
    {
        get { return m_MicroScalePowerState; }
        set { m_MicroScalePowerState = value; }
    }

    private bool MicroScaleZeroState
    {
        get { return m_MicroScaleZeroState; }
        set { m_MicroScaleZeroState = value; }
    }

    private bool PotassiumCapOpenState
    {
        get { return m_PotassiumCapOpenState; }
        set { m_PotassiumCapOpenState = value; }
    }

    private bool MonoAmmoniumCapOpenState
    {
        get { return m_MonoAmmoniumCapOpenState; }
        set { m_MonoAmmoniumCapOpenState = value; }
    }

    private bool MolybdateCapOpenState
    {
        get { return m_MolybdateCapOpenState; }
        set { m_MolybdateCapOpenState = value; }
    }

    private bool MetaVanadateCapOpenState
    {
        get { return m_MetaVanadateCapOpenState; }
        set { m_MetaVanadateCapOpenState = value; }
    }

    private bool NitricAcidCapOpenState
    {
        get { return m_NitricAcidCapOpenState; }
        set { m_NitricAcidCapOpenState = value; }
    }

    private bool NitricAcid_H1CapOpenState
    {
        get { return m_NitricAcid_H1CapOpenState; }
        set { m_NitricAcid_H1CapOpenState = value; }
    }

    private bool NitricAcid_H2CapOpenState
    {
        get { return m_NitricAcid_H2CapOpenState; }
        set { m_NitricAcid_H2CapOpenState = value; }
    }

    private bool HydrochoricAcidCapOpenState
    {
        get { return m_HydrochoricAcidCapOpenState; }
        set { m_HydrochoricAcidCapOpenState = value; }
    }

    private bool HydrochoricAcid_H2CapOpenState
    {
        get { return m_HydrochoricAcid_H2CapOpenState; }
        set { m_HydrochoricAcid_H2CapOpenState = value; }
    }

    private bool NitricAcidGroupCapOpenState
    {
        get { return m_NitricAcidGroupCapOpenState; }
        set { m_NitricAcidGroupCapOpenState = value; }
    }

    private bool HydrochoricAcidGroupCapOpenState
    {
        get { return m_HydrochoricAcidGroupCapOpenState; }
        set { m_HydrochoricAcidGroupCapOpenState = value; }
    }

    private bool FlaskSTD100mgCapOpenState
    {
        get { return m_FlaskSTD100mgCapOpenState; }
        set { m_FlaskSTD100mgCapOpenState = value; }
    }

    private bool FlaskSample1000mgCapOpenState
    {
        get { return m_FlaskSample1000mgCapOpenState; }
        set { m_FlaskSample1000mgCapOpenState = value; }
    }

    private bool Flask1000mg2CapOpenState
    {
        get { return m_Flask1000mg2CapOpenState; }
        set { m_Flask1000mg2CapOpenState = value; }
    }

    private bool Flask1000mg3CapOpenState
    {
        get { return m_Flask1000mg3CapOpenState; }
        set { m_Flask1000mg3CapOpenState = value; }
    }

    private bool Flask1000mg4CapOpenState
    {
        get { return m_Flask1000mg4CapOpenState; }
        set { m_Flask1000mg4CapOpenState = value; }
    }

    private bool FlaskSTD1000mgCapOpenState
    {
        get { return m_FlaskSTD1000mgCapOpenState; }
        set { m_FlaskSTD1000mgCapOpenState = value; }
    }

    private bool Flask100STDBlankCapOpenState
    {
        get { return m_Flask100STDBlankCapOpenState; }
        set { m_Flask100STDBlankCapOpenState = value; }
    }

    private bool Flask100STD5ppmCapOpenState
    {
        get { return m_Flask100STD5ppmCapOpenState; }
        set { m_Flask100STD5ppmCapOpenState = value; }
    }

    private bool Flask100STD10ppmCapOpenState
    {
        get { return m_Flask100STD10ppmCapOpenState; }
        set { m_Flask100STD10ppmCapOpenState = value; }
    }

    private bool Flask100STD15ppmCapOpenState
    {
        get { return m_Flask100STD15ppmCapOpenState; }
        set { m_Flask100STD15ppmCapOpenState = value; }
    }

    private bool Flask100SampleCapOpenState
    {
        get { return m_Flask100SampleCapOpenState; }
        set { m_Flask100SampleCapOpenState = value; }
    }

    private bool Flask100ColorReagentCapOpenState
    {
        get { return m_Flask100ColorReagentCapOpenState; }
        set { m_Flask100ColorReagentCapOpenState = value; }
    }

    private bool Flask500ColorReagentCapOpenState
    {
        get { return m_Flask500ColorReagentCapOpenState; }
        set { m_Flask500ColorReagentCapOpenState = value; }
    }

    private bool DistilledWaterOpenerState
    {
        get { return m_DistilledWaterOpenerState; }
        set { m_DistilledWaterOpenerState = value; }
    }

    private bool LiquidState
    {
        get { return m_LiquidState; }
        set { m_LiquidState = value; }
    }

    /// <summary>
    /// Public, like HotplatePowerState, so the spoon flag can be changed from outside the class
    /// without any other state following it.
    /// </summary>
    public bool SpoonOnSample
    {
        get { return m_SpoonOnSample; }
        set { m_SpoonOnSample = value; }
    }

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

    /// <summary>
    /// The blower-state properties mirror the door and lamp ones. Writing them updates the stored
    /// flag only, not the switch objects or the blower audio sources.
    /// </summary>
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
}
