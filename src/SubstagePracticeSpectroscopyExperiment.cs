/*
 * Holds the scene wiring and running state for a UV-VIS spectroscopy practice stage:
 * Inspector-assigned flasks, caps, cuvettes, droppers, instrument objects and monitor panels, plus
 * constants for liquid fill levels, liquid colors and motion. Per-sample members are declared in
 * parallel groups of five, ordered blank, 5, 10, 15 ppm and sample, so one sample's flask, cap,
 * cuvette, dropper, LiquidVolume and spline share the same position in each declaration. Every
 * bool flag starts false, the program and dropper states start at their NONE/None values, and
 * every list starts empty. The Check and mount-state properties pass straight through to their
 * backing fields, and Start does nothing.
 */
using System.Collections.Generic;
using LiquidVolumeFX;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour {

	/// <summary>
	/// Shared tuning constants; in this code they are only declared, so any change takes effect
	/// wherever they are read.
	/// </summary>
	private const float						DEFAULT_MOVE_TIME = 1.5f;
	/// <summary>
	/// Flask levels come as a pair, an empty-looking baseline of 0.45 and a filled target; the two
	/// targets differ by only 0.002 (0.6352 vs 0.6332).
	/// </summary>
	private const float						FILL_FLASK250_ZERO_LEVEL = 0.45f;
	private const float						FILL_FLASK250_TARGET_LEVEL = 0.6352f;
	private const float						FILL_FLASK250_TARGET100_LEVEL = 0.6332f;
	private const float						FILL_CELL_TARGET_LEVEL = 0.67f;
	/// <summary>
	/// Dropper fill level is far below the flask targets (0.3 vs about 0.63).
	/// </summary>
	private const float						FILL_SPOID_FULL_LEVEL = 0.3f;
	private const float						MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
	private const float						DEFAULT_VOLUME_LEVEL = 3f;
	/// <summary>
	/// Fixed wavelength constant; compare with m_Wavelength, which starts at -1 and so never
	/// matches 400 until assigned.
	/// </summary>
	private const int						WAVE_LENGTH = 400;

	/// <summary>
	/// Color components are byte values over 255: 0.2509804 is 64/255 and the alpha 0.05882353 is
	/// 15/255.
	/// </summary>
	private readonly Color					NORMAL_LIQUID_COLOR = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);
	/// <summary>
	/// Reagent colors share RGB (1, 1, 18/255) and differ only in alpha, whose byte value matches
	/// the suffix: 50/255 = 0.19607843, down to 20/255 = 0.078431375 for ALHPA20.
	/// </summary>
	private readonly Color					COLOR_REAGENT_ALHPA50 = new Color(1f, 1f, 0.07058824f, 0.19607843f);
	private readonly Color					COLOR_REAGENT_ALHPA40 = new Color(1f, 1f, 0.07058824f, 0.15686275f);
	private readonly Color					COLOR_REAGENT_ALHPA30 = new Color(1f, 1f, 0.07058824f, 0.11764706f);
	private readonly Color					COLOR_REAGENT_ALHPA20 = new Color(1f, 1f, 0.07058824f, 0.078431375f);

	/// <summary>
	/// Public fields are serialized by Unity and must be assigned in the Inspector; none are
	/// initialized here, so each stays null until wired in the scene.
	/// </summary>
	public GameObject						m_PelraRixToolbarPanel, m_ProctorProctorBaseObj, m_Hood1Obj, m_Hood2Obj;
	public GameObject						m_UVVIS, m_UVVISMonitor, m_UVVISGroup, m_UVVIS_Monitor_Canvas, m_UVVISContainer, m_UVVIS_Cover, m_CommunicationButton;
	public GameObject						m_FTIR, m_FTIRMonitor;

	public GameObject						m_ErlenmeyerFlaskBlank, m_ErlenmeyerFlask5ppm, m_ErlenmeyerFlask10ppm, m_ErlenmeyerFlask15ppm, m_ErlenmeyerFlaskSample;
	public GameObject						m_ErlenmeyerFlaskBlank_Cap, m_ErlenmeyerFlask5ppm_Cap, m_ErlenmeyerFlask10ppm_Cap, m_ErlenmeyerFlask15ppm_Cap, m_ErlenmeyerFlaskSample_Cap;
	public GameObject						m_CuvetteBlank, m_Cuvette5ppm, m_Cuvette10ppm, m_Cuvette15ppm, m_CuvetteSample, m_CuvetteWarningMessageBoxObj;
	public GameObject						m_GloveHandCuvetteBlank, m_GloveHandCuvette5ppm, m_GloveHandCuvette10ppm, m_GloveHandCuvette15ppm, m_GloveHandCuvetteSample;
	public GameObject						m_Spoid, m_Spoid_5ppm, m_Spoid_10ppm, m_Spoid_15ppm, m_Spoid_sample;
	public GameObject						m_Spoid_0ppm_WiperObj, m_Spoid_5ppm_WiperObj, m_Spoid_10ppm_WiperObj, m_Spoid_15ppm_WiperObj, m_Spoid_Sample_WiperObj;

	/// <summary>
	/// Liquid renderers for each container, one per sample in the same blank-to-sample order as the
	/// GameObjects above.
	/// </summary>
	public LiquidVolume						m_ErlenmeyerFlaskBlankLiquidVolume, m_ErlenmeyerFlask5ppmLiquidVolume, m_ErlenmeyerFlask10ppmLiquidVolume, m_ErlenmeyerFlask15ppmLiquidVolume, m_ErlenmeyerFlaskSampleLiquidVolume;
	public LiquidVolume						m_CuvetteBlankLiquidVolume, m_Cuvette5ppmLiquidVolume, m_Cuvette10ppmLiquidVolume, m_Cuvette15ppmLiquidVolume, m_CuvetteSampleLiquidVolume;
	public LiquidVolume						m_SpoidBlankLiquidVolume, m_Spoid5ppmLiquidVolume, m_Spoid10ppmLiquidVolume, m_Spoid15ppmLiquidVolume, m_SpoidSampleLiquidVolume;

	/// <summary>
	/// Pixelplacement splines, one path per flask cap plus a dropper path and one per cuvette.
	/// </summary>
	public Spline							m_OpenErlenmeyerFlaskBlankCapSpline, m_OpenErlenmeyerFlask5ppmCapSpline, m_OpenErlenmeyerFlask10ppmCapSpline, m_OpenErlenmeyerFlask15ppmCapSpline, m_OpenErlenmeyerFlaskSampleCapSpline;
	public Spline							m_SpoidSpline, m_CuvetteBlankSpline, m_Cuvette5ppmSpline, m_Cuvette10ppmSpline, m_Cuvette15ppmSpline, m_CuvetteSampleSpline;

	public GameObject						m_MoveCameraUVVISObj, m_MoveCameraUVVISZoomObj;
	public GameObject						m_WarningMessageBoxObj, m_MessageButtonObj;
	public Text								m_MessageText;

	public GameObject						m_MonitorButtonObj, m_MonitorDisplayObj, m_WavelengthObj, m_ClosePopupObj;
	public GameObject						m_WaveLengthPanelObj, m_AutoZeroPanelObj, m_MeasurePanelObj, m_NewSTCPanelObj, m_STCPanelObj, m_STCResultPanelObj;
	public GameObject						m_AutoZeroButtonObj, m_MeasureButtonObj, m_STCManagerButtonObj, m_NewSTCButtonObj, m_STCButtonObj;
	public GameObject						m_MeasurePopupObj, m_MeasureResultPopupObj, m_STCManagerPopupObj, m_STCPopupObj, m_STCResultPopupObj;
	public GameObject						m_Indicator5ppmObj, m_Indicator10ppmObj, m_Indicator15ppmObj, m_IndicatorSampleObj;
	public GameObject						m_PanelIndicator5ppmObj, m_PanelIndicator10ppmObj, m_PanelIndicator15ppmObj, m_PanelIndicatorSampleObj;

	public InputField						m_WavelengthInputField;
	/// <summary>
	/// Five concentration and five absorbance fields, one per expected entry in m_Concentration1..5
	/// and m_Absorbance1..5.
	/// </summary>
	public InputField						m_ConcentrationInputField1, m_ConcentrationInputField2, m_ConcentrationInputField3, m_ConcentrationInputField4, m_ConcentrationInputField5;
	public InputField						m_AbsorbanceorbanceInputField1, m_AbsorbanceorbanceInputField2, m_AbsorbanceorbanceInputField3, m_AbsorbanceorbanceInputField4, m_AbsorbanceorbanceInputField5;
	public Text								m_WavelengthText, m_WavelengthInputText;
	public Text								m_ConcentrationInputText1, m_ConcentrationInputText2, m_ConcentrationInputText3, m_ConcentrationInputText4, m_ConcentrationInputText5;
	public Text								m_AbsorbanceorbanceInputText1, m_AbsorbanceorbanceInputText2, m_AbsorbanceorbanceInputText3, m_AbsorbanceorbanceInputText4, m_AbsorbanceorbanceInputText5;
	/// <summary>
	/// Nine toggles: B, 1 through 7, and All, matching the m_CheckB..m_Check7 and CheckAll flags.
	/// </summary>
	public Toggle							m_ToggleB, m_Toggle1, m_Toggle2, m_Toggle3, m_Toggle4, m_Toggle5, m_Toggle6, m_Toggle7, m_ToggleAll;

	/// <summary>
	/// Each checkbox row has eight objects, the same count as the B plus 1..7 toggles.
	/// </summary>
	public GameObject						m_STCCheckboxObj1, m_STCCheckboxObj2, m_STCCheckboxObj3, m_STCCheckboxObj4, m_STCCheckboxObj5, m_STCCheckboxObj6, m_STCCheckboxObj7, m_STCCheckboxObj8;
	public GameObject						m_STCPanelCheckboxObj1, m_STCPanelCheckboxObj2, m_STCPanelCheckboxObj3, m_STCPanelCheckboxObj4, m_STCPanelCheckboxObj5, m_STCPanelCheckboxObj6, m_STCPanelCheckboxObj7, m_STCPanelCheckboxObj8;
	public GameObject						m_STCResultCheckboxObj1, m_STCResultCheckboxObj2, m_STCResultCheckboxObj3, m_STCResultCheckboxObj4, m_STCResultCheckboxObj5, m_STCResultCheckboxObj6, m_STCResultCheckboxObj7, m_STCResultCheckboxObj8;
	public GameObject						m_STCResultPanelCheckboxObj1, m_STCResultPanelCheckboxObj2, m_STCResultPanelCheckboxObj3, m_STCResultPanelCheckboxObj4, m_STCResultPanelCheckboxObj5, m_STCResultPanelCheckboxObj6, m_STCResultPanelCheckboxObj7, m_STCResultPanelCheckboxObj8;
	public GameObject						m_AutoZeroPanelCheckboxObj1, m_AutoZeroPanelCheckboxObj2, m_AutoZeroPanelCheckboxObj3, m_AutoZeroPanelCheckboxObj4, m_AutoZeroPanelCheckboxObj5, m_AutoZeroPanelCheckboxObj6, m_AutoZeroPanelCheckboxObj7, m_AutoZeroPanelCheckboxObj8;
	public GameObject						m_MeasurePanelCheckboxObj1, m_MeasurePanelCheckboxObj2, m_MeasurePanelCheckboxObj3, m_MeasurePanelCheckboxObj4, m_MeasurePanelCheckboxObj5, m_MeasurePanelCheckboxObj6, m_MeasurePanelCheckboxObj7, m_MeasurePanelCheckboxObj8;

	private SampleMounting					m_State;
	/// <summary>
	/// Both state fields start at their empty values; ProgramState.PrepareExperiment aliases the
	/// same NONE value.
	/// </summary>
	private Program_State					m_ProgramState = Program_State.NONE;
	private Spoid_State						m_SpoidState = Spoid_State.None;
	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	private UnityAction						m_DoneAction;
	private GameObject						m_CurrentObj, m_FirstSelectObject, m_LastSelectObject, m_CurrentTargetObj;
	/// <summary>
	/// Starts empty.
	/// </summary>
	private List<ObjectOriginTransform>		m_OriginTransformList = new List<ObjectOriginTransform>();
	/// <summary>
	/// Vector3 fields default to (0, 0, 0), so they hold no real dropper position until one is
	/// stored.
	/// </summary>
	private Vector3							m_OriginSpoidPosition, m_Origin5ppmSpoidPosition, m_Origin10ppmSpoidPosition, m_Origin15ppmSpoidPosition, m_OriginSampleSpoidPosition;

	/// <summary>
	/// All flags here default to false: covers closed, nothing mounted, no dropper over any flask
	/// or cuvette, every cap shut.
	/// </summary>
	private bool							m_CoverSate, m_MessageBoxClose, m_ShowIndicate, ObjectMoving, UVVISCoverState;
	private bool							m_CheckB, m_Check1, m_Check2, m_Check3, m_Check4, m_Check5, m_Check6, m_Check7, CheckAll;
	private bool							m_STDBlankCuvetteMountState, m_STD5ppmCuvetteMountState, m_STD10ppmCuvetteMountState, m_STD15ppmCuvetteMountState, m_SampleCuvetteMountState;
	private bool							SpoidOnFlaskBlank, SpoidOnFlask5ppm, SpoidOnFlask10ppm, SpoidOnFlask15ppm, SpoidOnFlaskSample;
	private bool							SpoidOnCuvetteBlank, SpoidOnCuvette5ppm, SpoidOnCuvette10ppm, SpoidOnCuvette15ppm, SpoidOnCuvetteSample;
	private bool							ErlenmeyerFlaskBlankCapOpenState, ErlenmeyerFlask5ppmCapOpenState, ErlenmeyerFlask10ppmCapOpenState, ErlenmeyerFlask15ppmCapOpenState, ErlenmeyerFlaskSampleCapOpenState;

	/// <summary>
	/// -1 marks that no wavelength has been set yet.
	/// </summary>
	private int								m_Wavelength = -1;
	/// <summary>
	/// Starts at 0.
	/// </summary>
	private int								m_SelectCount;
	// Expected entries, in input order blank, 5, 10, 15 mg/L, sample: PrepareSubstage copies them into the lists.
	private float							m_Concentration1 = 0f, m_Concentration2 = 5f, m_Concentration3 = 10f, m_Concentration4 = 15f, m_Concentration5 = 8f;
	/// <summary>
	/// These readings are close to linear in concentration: (0.339 - 0.017) / 15 is about 0.0215
	/// per mg/L, and the sample's (0.187 - 0.017) / 0.0215 gives about 7.9, in line with its
	/// expected 8.
	/// </summary>
	private float							m_Absorbance1 = 0.017f, m_Absorbance2 = 0.122f, m_Absorbance3 = 0.231f, m_Absorbance4 = 0.339f, m_Absorbance5 = 0.187f;
	/// <summary>
	/// Both start empty; index i of one list pairs with index i of the other.
	/// </summary>
	private List<float>						m_ConcentrationList = new List<float>(), m_AbsorbanceList = new List<float>();

	/// <summary>
	/// UI element lists start empty; the popup and panel lists of the same kind are kept
	/// separately, so one view can be updated without touching the other.
	/// </summary>
	private List<Toggle>					togglelist = new List<Toggle>();
	private List<Text>						wavelengthlist = new List<Text>(), wavelengthdecimalpointlist = new List<Text>();
	private List<Text>						measurePopupWavelengthlist = new List<Text>(), measurePopupConcentrationlist = new List<Text>(), measurePopupTransmittancelist = new List<Text>(), measurePopupAbsorbancelist = new List<Text>(), measurePopupCellIndexlist = new List<Text>();
	private List<Text>						measurePanelWavelengthlist = new List<Text>(), measurePanelConcentrationlist = new List<Text>(), measurePanelTransmittancelist = new List<Text>(), measurePanelAbsorbancelist = new List<Text>(), measurePanelCellIndexlist = new List<Text>();
	private List<Text>						stcResultPopupConcentrationlist = new List<Text>(), stcResultPopupAbsorbancelist = new List<Text>(), stcResultPanelConcentrationlist = new List<Text>(), stcResultPanelAbsorbancelist = new List<Text>();
	private List<Text>						stcPanelConcentrationlist = new List<Text>(), stcPanelAbsorbancelist = new List<Text>();
	/// <summary>
	/// Checkbox lists mirror the eight-object rows declared above.
	/// </summary>
	private List<GameObject>				stcCheckboxlist = new List<GameObject>(), stcPanelCheckboxlist = new List<GameObject>(), stcResultPopupCheckboxlist = new List<GameObject>(), stcResultPanelCheckboxlist = new List<GameObject>();
	private List<GameObject>				autoZeroPanelCheckboxlist = new List<GameObject>(), measurePanelCheckboxlist = new List<GameObject>();

	// Button_6 advances the program only from the state PrepareSubstage leaves it in.
	private static class ProgramState
	{
		/// <summary>
		/// Same value as the initial m_ProgramState, so a freshly created component is already in
		/// the preparation state.
		/// </summary>
		public const Program_State			PrepareExperiment = Program_State.NONE;
	}

	#region Private Properties
	/// <summary>
	/// Plain pass-through properties with no checks or side effects, so writing the property or its
	/// m_ field has the same effect.
	/// </summary>
	private bool CheckB
	{
		get{
			return m_CheckB;
		}
		set{
			m_CheckB = value;
		}
	}
	private bool Check1
	{
		get{
			return m_Check1;
		}
		set{
			m_Check1 = value;
		}
	}
	private bool Check2
	{
		get{
			return m_Check2;
		}
		set{
			m_Check2 = value;
		}
	}
	private bool Check3
	{
		get{
			return m_Check3;
		}
		set{
			m_Check3 = value;
		}
	}
	private bool Check4
	{
		get{
			return m_Check4;
		}
		set{
			m_Check4 = value;
		}
	}
	private bool Check5
	{
		get{
			return m_Check5;
		}
		set{
			m_Check5 = value;
		}
	}
	private bool Check6
	{
		get{
			return m_Check6;
		}
		set{
			m_Check6 = value;
		}
	}
	private bool Check7
	{
		get{
			return m_Check7;
		}
		set{
			m_Check7 = value;
		}
	}
	/// <summary>
	/// Wraps m_ShowIndicate, which starts false.
	/// </summary>
	private bool ShowIndicate
	{
		get{
			return m_ShowIndicate;
		}
		set{
			m_ShowIndicate = value;
		}
	}
	/// <summary>
	/// One mount flag per cuvette, in the same blank, 5, 10, 15 ppm, sample order; each starts
	/// false.
	/// </summary>
	private bool STDBlankCuvetteMountState
	{
		get{
			return m_STDBlankCuvetteMountState;
		}
		set{
			m_STDBlankCuvetteMountState = value;
		}
	}
	private bool STD5ppmCuvetteMountState
	{
		get{
			return m_STD5ppmCuvetteMountState;
		}
		set{
			m_STD5ppmCuvetteMountState = value;
		}
	}
	private bool STD10ppmCuvetteMountState
	{
		get{
			return m_STD10ppmCuvetteMountState;
		}
		set{
			m_STD10ppmCuvetteMountState = value;
		}
	}
	private bool STD15ppmCuvetteMountState
	{
		get{
			return m_STD15ppmCuvetteMountState;
		}
		set{
			m_STD15ppmCuvetteMountState = value;
		}
	}
	private bool SampleCuvetteMountState
	{
		get{
			return m_SampleCuvetteMountState;
		}
		set{
			m_SampleCuvetteMountState = value;
		}
	}
	#endregion

	#region Unity Methods
	// Use this for initialization
	void Start () {
	
	}
	#endregion


}
