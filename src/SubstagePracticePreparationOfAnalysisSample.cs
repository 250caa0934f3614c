/*
 * Holds the inspector-assigned scene objects, audio sources, liquid renderers, splines, runtime
 * state flags and tuning constants for a Unity laboratory exercise on preparing an analysis
 * sample, with fume hoods, a micro scale, a hot plate, a pipette, flasks and beakers. Public
 * fields are filled in the Unity inspector, and private fields carry runtime state such as which
 * object is held or moving, which caps are open and which devices are switched on. Most properties
 * are plain get/set wrappers over their m_ backing fields and add no checks or side effects. The
 * constructor fixes rotation vectors, liquid colors, the tool type and an empty origin-transform
 * list. Start then derives m_OpenPosition from a beaker fill constant.
 */
using LiquidVolumeFX;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
	public GameObject m_CameraDirector;

	public GameObject m_PelraRixToolbarPanel;

	/// <summary>
	/// Public GameObject references are serialized and set in the Unity inspector; any left
	/// unassigned is null at runtime, so code that reads these fields depends on the scene setup.
	/// </summary>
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
	/// One blower audio source per hood, numbered 1 to 3 to match the FumeHoodN switch, lamp and
	/// door fields and the HoodN state flags below.
	/// </summary>
	public AudioSource m_FumeHood1_Blower_AudioSource;

	public AudioSource m_FumeHood2_Blower_AudioSource;

	public AudioSource m_FumeHood3_Blower_AudioSource;

	public AudioSource m_HotPlate_PowerButton_AudioSource;

	public AudioSource m_ZeroButton_AudioSource;

	public AudioSource m_PowerButton_AudioSource;

	/// <summary>
	/// Each hood has a blower switch, a lamp switch, a door and two separate lamp objects, one for
	/// on and one for off, rather than one object that changes look.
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
	/// One door controller per hood, matched by its number to m_FumeHoodN_Door and the
	/// HoodNDoorState flag.
	/// </summary>
	public FumeHoodDoorOpenCloser m_Hood1DoorOpenCloser;

	public FumeHoodDoorOpenCloser m_Hood2DoorOpenCloser;

	public FumeHoodDoorOpenCloser m_Hood3DoorOpenCloser;

	public GameObject m_Pipet5000Obj;

	public GameObject m_Pipet5000PlungerObj;

	public GameObject m_Pipet5000EjectorObj;

	public GameObject m_Pipet5000LockObj;

	/// <summary>
	/// The pipette tips come in three colors, and each color has a container object and a tips
	/// object.
	/// </summary>
	public GameObject m_PipetTipGreenBlueContainerObj;

	public GameObject m_PipetTipsGreenBlueObj;

	public GameObject m_PipetTipBlueContainerObj;

	public GameObject m_PipetTipsBlueObj;

	public GameObject m_PipetTipYellowContainerObj;

	public GameObject m_PipetTipsYellowObj;

	public GameObject m_WasteBasketObj;

	/// <summary>
	/// Each reagent flask or bottle field is followed directly by the field for its cap, so the cap
	/// can be moved separately from its vessel.
	/// </summary>
	public GameObject m_FlaskSample1000;

	public GameObject m_FlaskSample1000_Cap;

	public GameObject m_FlaskSTD100;

	public GameObject m_FlaskSTD100_Cap;

	public GameObject m_FlaskSTD1000;

	public GameObject m_FlaskSTD1000_Cap;

	public GameObject m_MonoAmmonium;

	public GameObject m_MonoAmmoniumCapObj;

	public GameObject m_FlaskSTDBlank;

	public GameObject m_FlaskSTDBlank_Cap;

	public GameObject m_FlaskSTD5ppm;

	public GameObject m_FlaskSTD5ppm_Cap;

	public GameObject m_FlaskSTD10ppm;

	public GameObject m_FlaskSTD10ppm_Cap;

	public GameObject m_FlaskSTD15ppm;

	public GameObject m_FlaskSTD15ppm_Cap;

	public GameObject m_FlaskColorReagent500;

	public GameObject m_FlaskColorReagent500_Cap;

	public GameObject m_Hood2_NitricAcid;

	public GameObject m_Hood2_NitricAcidCapObj;

	public GameObject m_Hood2_HydrochoricAcid;

	public GameObject m_Hood2_HydrochoricAcidCapObj;

	public GameObject m_Hood2_Messzylinder100_1;

	public GameObject m_Hood2_Messzylinder100_2;

	public GameObject m_Hood2_Messzylinder100_3;

	public GameObject m_Hood2_Messzylinder100_4;

	public GameObject m_Hood2_DistilledWater;

	public GameObject m_Hood2_Flask100;

	public GameObject m_Hood2_Flask100_Cap;

	public GameObject m_Hood2_Beaker500;

	/// <summary>
	/// The weight and volume prompts each pair a panel object with the InputField the user types
	/// the value into.
	/// </summary>
	public GameObject m_WeightPanel;

	public InputField m_WeightValueInputField;

	public GameObject m_VolumePanel;

	public InputField m_VolumeValueInputField;

	public GameObject m_WarningMessageBoxObj;

	public Text m_MessageText;

	public Button m_MessageButtonBtn;

	/// <summary>
	/// Micro scale controls: the zero and power buttons, the Text that shows the reading, and the
	/// scale's door.
	/// </summary>
	public GameObject m_ZeroButton;

	public GameObject m_PowerButton;

	public Text m_Scale_Text;

	public GameObject m_MicroScale_Door;

	/// <summary>
	/// The hot plate keeps two temperature Texts, one for the current reading and one for the set
	/// point, plus a dial object for adjusting it.
	/// </summary>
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
	/// LiquidVolumeFX renderers. The FILL_* constants below are level fractions in the 0 to 1 range
	/// that a LiquidVolume level uses.
	/// </summary>
	public LiquidVolume m_Beaker500mlLiquidVolume;

	public LiquidVolume m_Beaker250mlLiquidVolume;

	public LiquidVolume m_FlaskLiquidVolume;

	public LiquidVolume m_MesszylinderLiquidVolume;

	public LiquidVolume m_BeakerLiquidVolume;

	/// <summary>
	/// Pixelplacement spline paths. Each one names a route that an object, such as the dish, a cap,
	/// the spoon or the tongs, can follow.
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
	/// These private powder and liquid references have no initializer and start as null.
	/// </summary>
	private GameObject m_PowderParticle;

	private GameObject m_PowderParticleMetaVanadate;

	private GameObject m_PowderParticleMolybdate;

	private GameObject m_PowderParticleMonoAmmonium;

	private LiquidVolume m_CurrentLiquidVolume;

	private float m_PipetVolumeValue;

	/// <summary>
	/// Names of the held object and of its destination. Both are null until assigned.
	/// </summary>
	private string m_HoldObjectName;

	private string m_MoveObjectPositionName;

	private bool m_ObjectMoving;

	private bool m_CapMoving;

	private GameObject m_FirstSelectObject;

	private GameObject m_LastSelectObject;

	/// <summary>
	/// Public fields carrying the [ReadOnly(false)] attribute, so they are serialized and visible
	/// in the inspector while holding runtime values.
	/// </summary>
	[ReadOnly(false)]
	public GameObject m_OriginObject;

	private GameObject m_CurrentTargetObj;

	[ReadOnly(false)]
	public GameObject m_CurrentDistilledWaterInObj;

	[ReadOnly(false)]
	public LiquidVolume m_DistilledWaterInObjLiquidVolume;

	[ReadOnly(false)]
	public bool m_lowerPosition;

	private const float m_DefaultTransitionTime = 1f;

	private const float m_FumeHoodSwitchRotateTime = 0.5f;

	private const float DEFAULT_MOVE_TIME = 1.5f;

	private const float DEFAULT_DISH_DROP_TIME = 1.5f;

	/// <summary>
	/// Micro scale readings are kept as display strings with four decimals, so they can be written
	/// to a Text without formatting. EMPTY equals POWERON minus DISH: 0.1234 − 2.5144 = −2.3910.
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
	/// The hot plate values and acid amounts are strings, which suits UI text. The HOTPLATE names
	/// keep the spelling VELUE.
	/// </summary>
	private const string HOTPLATE_ZERO_VELUE = "0";

	private const string HOTPLATE_DEFAULT_SET_VELUE = "100";

	private const string NITRICACID_VALUE = "10";

	private const string HYDROCHORICACID_VALUE = "30";

	private const float MAX_HIGHLIGHT_TIME = 1.5f;

	private const float MAX_ROTATION_TIME = 1.5f;

	private const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4f;

	private const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1f;

	private const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2f;

	/// <summary>
	/// Unlike the surrounding constants, these three are mutable floats. FILL_LIQUID_CURRNET_LEVEL
	/// has no initializer and starts at 0.
	/// </summary>
	private float FILL_LIQUID_FULL_LEVEL = 1f;

	private float FILL_LIQUID_MAX_LEVEL = 1f;

	private float FILL_LIQUID_CURRNET_LEVEL;

	private const float FILL_CELL_ZERO_LEVEL = 0f;

	/// <summary>
	/// The cell target is 0.67 of a level range running from 0 to 1.
	/// </summary>
	private const float FILL_CELL_TARGET_LEVEL = 0.67f;

	private const float FILL_CELL_FULL_LEVEL = 1f;

	/// <summary>
	/// For the 100 flask every target lies between ZERO 0.4 and FULL 0.8075, so a target is a point
	/// within that band and not a fraction of the whole glass. For example, TARGET10 is 0.51.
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

	private const float FILL_FLASK100_TARGET85_LEVEL = 0.681f;

	private const float FILL_FLASK100_TARGET90_LEVEL = 0.71f;

	private const float FILL_FLASK100_TARGET95_LEVEL = 0.75f;

	private const float FILL_FLASK100_FULL_LEVEL = 0.8075f;

	/// <summary>
	/// The 250 flask spans ZERO 0.4 to FULL 0.754.
	/// </summary>
	private const float FILL_FLASK250_ZERO_LEVEL = 0.4f;

	private const float FILL_FLASK250_TARGET_LEVEL = 0.39f;

	private const float FILL_FLASK250_FULL_LEVEL = 0.754f;

	/// <summary>
	/// The 500 flask spans ZERO 0.43 to FULL 0.8. TARGET350 and TARGET500 are declared further
	/// down, and TARGET500 equals FULL at 0.8.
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
	/// The 1000 flask starts at 0 and tops out at FULL 0.41. For example, TARGET900 is 0.295 and
	/// TARGET922 is 0.362.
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
	/// For the 250 beaker, the generic TARGET_LEVEL equals TARGET100 at 0.225.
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
	/// For the 500 beaker, CURRENT_LEVEL equals TARGET100 at 0.176.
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

	private const float FILL_BEAKER1000_ZERO_LEVEL = 0f;

	private const float FILL_BEAKER1000_TARGET900_LEVEL = 0.3685f;

	private const float FILL_BEAKER1000_FULL_LEVEL = 0.4f;

	private const float FILL_BEAKER_CURRENTLEVEL = 0.8f;

	private const float FILL_BEAKER_TARGETLEVEL = 0.75f;

	/// <summary>
	/// Cylinder levels climb by about 0.013 per 5 units: 0.112, 0.1245, 0.1378, 0.151, 0.165 and
	/// 0.1792 for 5 through 30.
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

	/// <summary>
	/// The mass flask values match the 1000 flask's FULL of 0.41 and TARGET of 0.39.
	/// </summary>
	private const float FILL_MASSFLASK_FULLLEVEL = 0.41f;

	private const float FILL_MASSFLASK_TARGETLEVEL = 0.39f;

	/// <summary>
	/// Turbulence bounds for the LiquidVolume, with 0.1 as the lower and 0.3 as the upper bound.
	/// </summary>
	private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;

	private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

	private const float TURBULENCE2_VALUE = 0.1f;

	/// <summary>
	/// MIDDLE_FAST and MIDDLE share the value 2, so they give the same duration.
	/// </summary>
	private const float DURATION_TIME_FAST = 1f, DURATION_TIME_MIDDLE_FAST = 2f, DURATION_TIME_MIDDLE = 2f, DURATION_TIME_SLOW = 4f;

	/// <summary>
	/// Every empty-discolor level is 0 except the 1000 beaker's, which is 0.4 and equals
	/// FILL_BEAKER1000_FULL_LEVEL.
	/// </summary>
	private const float FILL_FLASK100_EMPTY_DISCOLOR_LEVEL = 0f, FILL_FLASK1000_EMPTY_DISCOLOR_LEVEL = 0f, FILL_BEAKER250_EMPTY_DISCOLOR_LEVEL = 0f, FILL_BEAKER500_EMPTY_DISCOLOR_LEVEL = 0f, FILL_BEAKER1000_EMPTY_DISCOLOR_LEVEL = 0.4f;

	private const float FILL_FLASK500_TARGET350_LEVEL = 0.62f, FILL_FLASK500_TARGET500_LEVEL = 0.8f;

	/// <summary>
	/// These colors are readonly, so they can be set only in a field initializer or the
	/// constructor, which is where they get their values.
	/// </summary>
	private readonly Color NORMAL_LIQUID_COLOR, COLOR_REAGENT_ALHPA50, COLOR_REAGENT_ALHPA40, COLOR_REAGENT_ALHPA30, COLOR_REAGENT_ALHPA25, COLOR_REAGENT_ALHPA20, COLOR_REAGENT_ALHPA15;

	private Vector3 m_PipetStandRotate, m_PipetOriginRotate, m_FumeHoodRotate, m_TableRotate, m_UVVISTableRotate, m_MoveObjectRotation;

	/// <summary>
	/// Only m_ClosePosition has an initializer here. m_OpenPosition keeps its default of zero until
	/// Start assigns it.
	/// </summary>
	private Vector3 m_OpenPosition, m_ClosePosition = Vector3.zero;

	private Vector3 m_Pipet5000OriginPos, m_SpoonOriginPosition, m_DishOriginPosition, m_Dish2OriginPosition, m_Dish3OriginPosition;

	private const float DISTILLEDWATER_BOILING_POINT = 99.98f;

	/// <summary>
	/// The constructor creates this list, so it is non-null from construction onward and starts
	/// empty.
	/// </summary>
	private System.Collections.Generic.List<ObjectOriginTransform> m_OriginTransformList;

	private float m_LaboratoryScaleFactor;

	private float m_CalcPressTime;

	private float m_WeightSample;

	private float m_VolumeSample;

	/// <summary>
	/// Pipette timings for pressing the volume button to its first stop, releasing it, and mounting
	/// a tip.
	/// </summary>
	private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;

	private const float m_PipetVolumeButtonFirstStopUpTime = 1f;

	private const float m_PipetMountTime = 0.5f;

	/// <summary>
	/// Callbacks held between steps. Both are null until assigned, so any invocation needs a prior
	/// assignment.
	/// </summary>
	private CompleteHandler m_CompletionHandler;

	private UnityAction m_DoneAction;

	/// <summary>
	/// Device flags all default to false, so the hot plate and scale start off, the heat-up is
	/// incomplete and no beaker is on the plate.
	/// </summary>
	private bool m_HotplatePowerState;

	private bool m_HeatUPComplete;

	private bool m_Beaker250InHotPlate;

	private bool m_Beaker500InHotPlate;

	private bool m_MicroScalePowerState;

	private bool m_MicroScaleZeroState;

	/// <summary>
	/// Cap and opener flags default to false, so every container starts closed.
	/// </summary>
	private bool m_PotassiumCapOpenState;

	private bool m_MonoAmmoniumCapOpenState;

	private bool m_MolybdateCapOpenState;

	private bool m_MetaVanadateCapOpenState;

	private bool m_NitricAcidCapOpenState;

	private bool m_NitricAcid_H1CapOpenState;

	private bool m_NitricAcid_H2CapOpenState;

	private bool m_HydrochoricAcidCapOpenState;

	private bool m_HydrochoricAcid_H2CapOpenState;

	private bool m_NitricAcidGroupCapOpenState;

	private bool m_HydrochoricAcidGroupCapOpenState;

	private bool m_FlaskSTD100mgCapOpenState;

	private bool m_FlaskSample1000mgCapOpenState;

	private bool m_Flask1000mg2CapOpenState;

	private bool m_Flask1000mg3CapOpenState;

	private bool m_Flask1000mg4CapOpenState;

	private bool m_FlaskSTD1000mgCapOpenState;

	private bool m_Flask100STDBlankCapOpenState;

	private bool m_Flask100STD5ppmCapOpenState;

	private bool m_Flask100STD10ppmCapOpenState;

	private bool m_Flask100STD15ppmCapOpenState;

	private bool m_Flask100SampleCapOpenState;

	private bool m_Flask100ColorReagentCapOpenState;

	private bool m_Flask500ColorReagentCapOpenState;

	private bool m_DistilledWaterOpenerState;

	private bool m_LiquidState;

	private bool m_SpoonOnSample;

	/// <summary>
	/// Enum fields default to the member with value 0. Only m_ToolType is set explicitly, to
	/// ToolType.NONE, in the constructor.
	/// </summary>
	private PreparationOfAnalysisSample m_State;

	private SampleType m_Sampletype;

	private DishState m_DishState;

	private Pipette_Stat m_PipetState;

	private Pipette_Ejector_Stat m_PipetEjectorState;

	private ToolType m_ToolType;

	/// <summary>
	/// Per-hood door, lamp and blower flags all start false. HoodSwitchRotateState is a single flag
	/// shared by all three hoods.
	/// </summary>
	private bool m_Hood1DoorState;

	private bool m_Hood2DoorState;

	private bool m_Hood3DoorState;

	private bool m_Hood1LampState;

	private bool m_Hood2LampState;

	private bool m_Hood3LampState;

	private bool m_Hood1BlowerState;

	private bool m_Hood2BlowerState;

	private bool m_Hood3BlowerState;

	private bool m_HoodSwitchRotateState;

	private bool m_DistilledWaterOnTable;

	/// <summary>
	/// Private wrappers with no side effects. Reading or writing the property is the same as using
	/// its backing field.
	/// </summary>
	private bool ObjectMoving
	{
		get
		{
			return m_ObjectMoving;
		}
		set
		{
			m_ObjectMoving = value;
		}
	}

	private bool CapMoving
	{
		get
		{
			return m_CapMoving;
		}
		set
		{
			m_CapMoving = value;
		}
	}

	/// <summary>
	/// Public, unlike most of these wrappers, so other components can read and set the hot plate
	/// power flag.
	/// </summary>
	public bool HotplatePowerState
	{
		get
		{
			return m_HotplatePowerState;
		}
		set
		{
			m_HotplatePowerState = value;
		}
	}

	private bool HeatUPComplete
	{
		get
		{
			return m_HeatUPComplete;
		}
		set
		{
			m_HeatUPComplete = value;
		}
	}

	private bool Beaker250InHotPlate
	{
		get
		{
			return m_Beaker250InHotPlate;
		}
		set
		{
			m_Beaker250InHotPlate = value;
		}
	}

	private bool Beaker500InHotPlate
	{
		get
		{
			return m_Beaker500InHotPlate;
		}
		set
		{
			m_Beaker500InHotPlate = value;
		}
	}

	private bool MicroScalePowerState
	{
		get
		{
			return m_MicroScalePowerState;
		}
		set
		{
			m_MicroScalePowerState = value;
		}
	}

	private bool MicroScaleZeroState
	{
		get
		{
			return m_MicroScaleZeroState;
		}
		set
		{
			m_MicroScaleZeroState = value;
		}
	}

	private bool PotassiumCapOpenState
	{
		get
		{
			return m_PotassiumCapOpenState;
		}
		set
		{
			m_PotassiumCapOpenState = value;
		}
	}

	private bool MonoAmmoniumCapOpenState
	{
		get
		{
			return m_MonoAmmoniumCapOpenState;
		}
		set
		{
			m_MonoAmmoniumCapOpenState = value;
		}
	}

	private bool MolybdateCapOpenState
	{
		get
		{
			return m_MolybdateCapOpenState;
		}
		set
		{
			m_MolybdateCapOpenState = value;
		}
	}

	private bool MetaVanadateCapOpenState
	{
		get
		{
			return m_MetaVanadateCapOpenState;
		}
		set
		{
			m_MetaVanadateCapOpenState = value;
		}
	}

	private bool NitricAcidCapOpenState
	{
		get
		{
			return m_NitricAcidCapOpenState;
		}
		set
		{
			m_NitricAcidCapOpenState = value;
		}
	}

	private bool NitricAcid_H1CapOpenState
	{
		get
		{
			return m_NitricAcid_H1CapOpenState;
		}
		set
		{
			m_NitricAcid_H1CapOpenState = value;
		}
	}

	private bool NitricAcid_H2CapOpenState
	{
		get
		{
			return m_NitricAcid_H2CapOpenState;
		}
		set
		{
			m_NitricAcid_H2CapOpenState = value;
		}
	}

	private bool HydrochoricAcidCapOpenState
	{
		get
		{
			return m_HydrochoricAcidCapOpenState;
		}
		set
		{
			m_HydrochoricAcidCapOpenState = value;
		}
	}

	private bool HydrochoricAcid_H2CapOpenState
	{
		get
		{
			return m_HydrochoricAcid_H2CapOpenState;
		}
		set
		{
			m_HydrochoricAcid_H2CapOpenState = value;
		}
	}

	private bool NitricAcidGroupCapOpenState
	{
		get
		{
			return m_NitricAcidGroupCapOpenState;
		}
		set
		{
			m_NitricAcidGroupCapOpenState = value;
		}
	}

	private bool HydrochoricAcidGroupCapOpenState
	{
		get
		{
			return m_HydrochoricAcidGroupCapOpenState;
		}
		set
		{
			m_HydrochoricAcidGroupCapOpenState = value;
		}
	}

	private bool FlaskSTD100mgCapOpenState
	{
		get
		{
			return m_FlaskSTD100mgCapOpenState;
		}
		set
		{
			m_FlaskSTD100mgCapOpenState = value;
		}
	}

	private bool FlaskSample1000mgCapOpenState
	{
		get
		{
			return m_FlaskSample1000mgCapOpenState;
		}
		set
		{
			m_FlaskSample1000mgCapOpenState = value;
		}
	}

	private bool Flask1000mg2CapOpenState
	{
		get
		{
			return m_Flask1000mg2CapOpenState;
		}
		set
		{
			m_Flask1000mg2CapOpenState = value;
		}
	}

	private bool Flask1000mg3CapOpenState
	{
		get
		{
			return m_Flask1000mg3CapOpenState;
		}
		set
		{
			m_Flask1000mg3CapOpenState = value;
		}
	}

	private bool Flask1000mg4CapOpenState
	{
		get
		{
			return m_Flask1000mg4CapOpenState;
		}
		set
		{
			m_Flask1000mg4CapOpenState = value;
		}
	}

	private bool FlaskSTD1000mgCapOpenState
	{
		get
		{
			return m_FlaskSTD1000mgCapOpenState;
		}
		set
		{
			m_FlaskSTD1000mgCapOpenState = value;
		}
	}

	private bool Flask100STDBlankCapOpenState
	{
		get
		{
			return m_Flask100STDBlankCapOpenState;
		}
		set
		{
			m_Flask100STDBlankCapOpenState = value;
		}
	}

	private bool Flask100STD5ppmCapOpenState
	{
		get
		{
			return m_Flask100STD5ppmCapOpenState;
		}
		set
		{
			m_Flask100STD5ppmCapOpenState = value;
		}
	}

	private bool Flask100STD10ppmCapOpenState
	{
		get
		{
			return m_Flask100STD10ppmCapOpenState;
		}
		set
		{
			m_Flask100STD10ppmCapOpenState = value;
		}
	}

	private bool Flask100STD15ppmCapOpenState
	{
		get
		{
			return m_Flask100STD15ppmCapOpenState;
		}
		set
		{
			m_Flask100STD15ppmCapOpenState = value;
		}
	}

	private bool Flask100SampleCapOpenState
	{
		get
		{
			return m_Flask100SampleCapOpenState;
		}
		set
		{
			m_Flask100SampleCapOpenState = value;
		}
	}

	private bool Flask100ColorReagentCapOpenState
	{
		get
		{
			return m_Flask100ColorReagentCapOpenState;
		}
		set
		{
			m_Flask100ColorReagentCapOpenState = value;
		}
	}

	private bool Flask500ColorReagentCapOpenState
	{
		get
		{
			return m_Flask500ColorReagentCapOpenState;
		}
		set
		{
			m_Flask500ColorReagentCapOpenState = value;
		}
	}

	private bool DistilledWaterOpenerState
	{
		get
		{
			return m_DistilledWaterOpenerState;
		}
		set
		{
			m_DistilledWaterOpenerState = value;
		}
	}

	private bool LiquidState
	{
		get
		{
			return m_LiquidState;
		}
		set
		{
			m_LiquidState = value;
		}
	}

	/// <summary>
	/// Public, so other components can set whether the spoon is on the sample.
	/// </summary>
	public bool SpoonOnSample
	{
		get
		{
			return m_SpoonOnSample;
		}
		set
		{
			m_SpoonOnSample = value;
		}
	}

	private bool Hood1DoorState
	{
		get
		{
			return m_Hood1DoorState;
		}
		set
		{
			m_Hood1DoorState = value;
		}
	}

	private bool Hood2DoorState
	{
		get
		{
			return m_Hood2DoorState;
		}
		set
		{
			m_Hood2DoorState = value;
		}
	}

	private bool Hood3DoorState
	{
		get
		{
			return m_Hood3DoorState;
		}
		set
		{
			m_Hood3DoorState = value;
		}
	}

	private bool Hood1LampState
	{
		get
		{
			return m_Hood1LampState;
		}
		set
		{
			m_Hood1LampState = value;
		}
	}

	private bool Hood2LampState
	{
		get
		{
			return m_Hood2LampState;
		}
		set
		{
			m_Hood2LampState = value;
		}
	}

	private bool Hood3LampState
	{
		get
		{
			return m_Hood3LampState;
		}
		set
		{
			m_Hood3LampState = value;
		}
	}

	private bool Hood1BlowerState
	{
		get
		{
			return m_Hood1BlowerState;
		}
		set
		{
			m_Hood1BlowerState = value;
		}
	}

	private bool Hood2BlowerState
	{
		get
		{
			return m_Hood2BlowerState;
		}
		set
		{
			m_Hood2BlowerState = value;
		}
	}

	private bool Hood3BlowerState
	{
		get
		{
			return m_Hood3BlowerState;
		}
		set
		{
			m_Hood3BlowerState = value;
		}
	}

	private bool HoodSwitchRotateState
	{
		get
		{
			return m_HoodSwitchRotateState;
		}
		set
		{
			m_HoodSwitchRotateState = value;
		}
	}

	/// <summary>
	/// Runs when the component instance is created, before Unity calls Start. The readonly colors
	/// have to be set here because they have no initializers.
	/// </summary>
	public SubstagePracticePreparationOfAnalysisSample()
	{
		// These vectors hold fixed component triples. For example, the pipette stand uses 90 on x
		// and its origin uses 65 on x.
		m_PipetStandRotate = new Vector3(90f, 0f, 0f);
		m_PipetOriginRotate = new Vector3(65f, 0f, 0f);
		m_FumeHoodRotate = new Vector3(-90f, 0f, 90f);
		m_TableRotate = new Vector3(-90f, 0f, 0f);
		m_UVVISTableRotate = new Vector3(-90f, 0f, 180f);
		m_MoveObjectRotation = Vector3.zero;
		FILL_LIQUID_FULL_LEVEL = 1f;
		FILL_LIQUID_MAX_LEVEL = 1f;
		// Each color component is a multiple of 1/255. The grey is 64/255 with an alpha of 15/255.
		NORMAL_LIQUID_COLOR = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);
		// The reagent yellow is (1, 1, 18/255). The number in each name is its alpha over 255:
		// 50/255 ≈ 0.196 and 40/255 ≈ 0.157, down to 15/255 ≈ 0.059, which is the same alpha as
		// NORMAL_LIQUID_COLOR.
		COLOR_REAGENT_ALHPA50 = new Color(1f, 1f, 0.07058824f, 0.19607843f);
		COLOR_REAGENT_ALHPA40 = new Color(1f, 1f, 0.07058824f, 0.15686275f);
		COLOR_REAGENT_ALHPA30 = new Color(1f, 1f, 0.07058824f, 0.11764706f);
		COLOR_REAGENT_ALHPA25 = new Color(1f, 1f, 0.07058824f, 0.09803922f);
		COLOR_REAGENT_ALHPA20 = new Color(1f, 1f, 0.07058824f, 0.078431375f);
		COLOR_REAGENT_ALHPA15 = new Color(1f, 1f, 0.07058824f, 0.05882353f);
		// Created empty so the field is never null once the component exists.
		m_OriginTransformList = new System.Collections.Generic.List<ObjectOriginTransform>();
		// Starts with no tool selected.
		m_ToolType = ToolType.NONE;
	}

	/// <summary>
	/// Unity calls Start once, before the component's first Update, and only if the component is
	/// enabled.
	/// </summary>
	private void Start()
	{
		// Uses the 250 beaker's TARGET25 level, 0.15, as the y offset, giving an open position of
		// (0, 0.15, 0).
		m_OpenPosition = new Vector3(0f, FILL_BEAKER250_TARGET25_LEVEL, 0f);
	}
}
