/*
 * Runs one step-by-step lab procedure as a state machine keyed on ColorReagentStage. Each public
 * step method records a stage and highlights the object the user must act on, and HighlightObj
 * attaches a click, long-press or dial component to that object by its name. OnClickEvent and
 * OnLongPressEvent branch on the object name and the current stage to start spline tweens,
 * rotation coroutines and liquid-level animations. Their completion callbacks either chain into
 * the next step method or call CompleteAction, which fires the one-shot callback given to
 * SetCallback. PrepareSubstage must run before any step, and FinalizeSubStage undoes what it
 * recorded and added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using Pixelplacement;

public partial class SubstageColorReagent : MonoBehaviour
{
	/// <summary>
	/// DoorTransition takes only the y component of these local positions, so opening slides the
	/// scale door up to y = 0.15 and closing returns it to y = 0; the door's x and z are left as
	/// they are.
	/// </summary>
	private Vector3 m_OpenPosition = new Vector3(0f, 0.15f, 0f), m_ClosePosition = Vector3.zero;
	/// <summary>
	/// Spoon origins are captured in PrepareSubstage and reused later: CompleteRotation aims each
	/// spoon's return trip at them, and FinalizeSubStage moves the spoon spline anchors back onto
	/// them.
	/// </summary>
	private Vector3 m_SpoonOriginPosition, m_Spoon2OriginPosition, m_TongsHandleOriginPosition;
	/// <summary>
	/// Values are in procedure order, and that order is relied on: HeatUp compares the stage as an
	/// int against POWER_ON_HOTPLATE, so inserting or reordering values before that member changes
	/// when boiling smoke can turn on. NONE is the value before PrepareSubstage runs.
	/// </summary>
	public enum ColorReagentStage
	{
		NONE = -1,
		PREPARE_SUBSTAGE = 0,
		POWER_ON_MICROSCALE,        // 1 -> Default Stage
        MOVE_DISH_TO_MICROSCALE,    // 2
        SET_ZERO_MICROSCALE_BY_DISH, // 3
        OPEN_METAVANADATE_CAP,      // 4
        MOVE_SPOON_TO_METAVANADATE, // 5
		MOVE_METAVANADATE_TO_DISH,	// 6
        MOVE_DISH_TO_FUMEHOOD1,     // 7
        MOVE_DISH2_TO_MICROSCALE,   // 8
        SET_ZERO_MICROSCALE_BY_DISH2, // 9
        OPEN_MOLYBDATE_CAP,         // 10
        MOVE_SPOON_TO_MOLYBDATE,    // 11
		MOVE_MOLYBDATE_TO_DISH2,	// 12
        MOVE_DISH2_TO_FUMEHOOD1,    // 13
        MOVE_DISH_TO_BEAKER500,     // 14
        MOVE_DISH2_TO_BEAKER250,    // 15
        MOVE_BEAKER500_TO_HOTPLATE, // 16
        MOVE_BEAKER250_TO_HOTPLATE, // 17
        POWER_ON_HOTPLATE,          // 18
        SET_TEMPERATURE_HOTPLATE,   // 19
        POWER_OFF_HOTPLATE,         // 20
        MOVE_BEAKER500_TO_FUMEHOOD1,// 21
        MOVE_BEAKER250_TO_FUMEHOOD1,// 22
        OPEN_NITRICACID_CAP,        // 23
        MOVE_NITRICACID_TO_MESSZYLINDER100, // 24
        MOVE_NITRICACID_TO_MESSZYLINDER25,  // 25
        MOVE_MESSZYLINDER100_TO_BEAKER500,  // 26
        MOVE_MESSZYLINDER25_TO_BEAKER500,   // 27
        MOVE_BEAKER500_TO_FLASK500,         // 28
        MOVE_BEAKER250_TO_FLASK500,         // 29
        MOVE_FLASK500_TO_DISTILLEDWATER,    // 30
        MOVE_DISTILLEDWATER_TO_FLASK,       // 31
        FILL_DISTILLEDWATER_TO_FLASK,       // 32
        CLOSE_FLASK500_CAP,                 // 33
        FINALIZE_SUBSTAGE,                  // 34
    }

	public GameObject m_CameraDirector;

    /// <summary>
    /// The six groups are scanned by EnableExperimentalInstrument, which toggles direct children
    /// that carry both an ObjectDragControl and a MeshCollider.
    /// </summary>
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;

    public GameObject m_FumeHood1Group;
    public GameObject m_FumeHood1_LampSwitch;
    public GameObject m_FumeHood1_Lamp_On;
    public GameObject m_FumeHood1_Lamp_Off;
    public GameObject m_FumeHood1_BlowerSwitch;
    public GameObject m_FumeHood1_Door;

    /// <summary>
    /// The scale and its reagent bottles and spoons are hidden once Dish2 has been returned to the
    /// fume hood, and shown again by FinalizeSubStage.
    /// </summary>
    public GameObject  m_MicroSacle;
    public GameObject  m_MicroSacle_PowerButton;
    public GameObject  m_ZeroButton;
    /// <summary>
    /// Written by SetMicroScaleText and by the RandomMicroScaleWeight flicker coroutine; it is
    /// blanked whenever MicroScalePowerState is false.
    /// </summary>
    public Text        m_Scale_Text;
    public GameObject  m_MicroScale_Door;

    public GameObject  m_HotPlate;
    public GameObject m_HotPlate_PowerButton;
    public GameObject m_TemperatureDial;
    /// <summary>
    /// Both temperature texts hold data as well as display: HeatUp reads them with float.Parse, so
    /// they must hold numeric text while heating runs. OnOffHotPlate(true) sets them to "0" and
    /// "100", and OnOffHotPlate(false) empties them.
    /// </summary>
    public GameObject m_CurrentTemperatureText;
    public GameObject m_SettingTemperatureText;

    public AudioSource m_FumeHood1_Blower_AudioSource;
    /// <summary>
    /// The three button sources are null-checked before Play in OnClickEvent, so they may be left
    /// unassigned in the scene.
    /// </summary>
    public AudioSource m_HotPlate_PowerButton_AudioSource;
    public AudioSource m_ZeroButton_AudioSource;
    public AudioSource m_PowerButton_AudioSource;

    public GameObject m_Dish;
    public GameObject m_Dish2;

    public GameObject m_Spoon;
    public GameObject m_WiperObj;        // wiper in Spoon for metavanadate powder
    public GameObject m_Spoon2;
    public GameObject m_Spoon2_WiperObj; // wiper in Spoon2 for molybdate powder

    /// <summary>
    /// The spoon-carried powders are created from Resources prefabs when a transfer starts; the two
    /// in-dish powders are created when Dish2 returns to the fume hood. FinalizeSubStage destroys
    /// whichever of the four still exist.
    /// </summary>
    public GameObject  m_PowderParticle_MetaVanadate;
    public GameObject m_PowderParticle_Molybdate;
    public GameObject m_PowderParticle_MetaVanadate_InDish;
    public GameObject m_PowderParticle_Molybdate_InDish2;

    public GameObject m_Flask500;                 // 500ml 눈금 플라스크 FILL_LEVEL -> 0.445(0), 0.61(25ml), 0.66(32.5ml), 0.809(50ml)
    public GameObject m_Flask500_Cap;

    public GameObject m_Messzylinder_NitricAcid_100ml;    // 100ml 메스실린더 FILL_LEVEL -> 0(0), 0.44(100ml), 0.165(25ml)
    public GameObject m_Messzylinder_NitricAcid_25ml;     // 100ml 메스실린더

    public GameObject m_Beaker250;                 // 250ml 비커 FILL_LEVEL -> 0(0), 0.225(225ml/나이트릭애시드)
    public GameObject m_Beaker500;                 // 500ml 비커 FILL_LEVEL -> 0(0), 0.176(현재 비치된 증류수 10ml), 0.238(200ml)
    public GameObject m_Beaker250_Label;
    public GameObject m_Beaker500_Label;

    /// <summary>
    /// TongsHandle01 and TongsHandle02 are the two arms that RotateTongs closes or opens; the
    /// handle itself is reparented onto a beaker while carrying it.
    /// </summary>
    public GameObject m_TongsHandle;
    public GameObject m_TongsHandle01;
    public GameObject m_TongsHandle02;
    /// <summary>
    /// Shown while the tongs move a beaker and hidden when the tongs have returned, in
    /// CompletedGloveHandAction.
    /// </summary>
    public GameObject m_GloveHand;

    public GameObject m_MetaVanadate;
    public GameObject m_MetaVanadate_Cap;

    public GameObject m_Molybdate;
    public GameObject m_Molybdate_Cap;

    public GameObject m_NitricAcid;
    public GameObject m_NitricAcid_Cap;

    public GameObject m_DistilledWater;

    /// <summary>
    /// Camera targets handed to MoveCamera as the shoot location.
    /// </summary>
    public GameObject m_MoveCameraDistilledWaterObj;
    public GameObject m_MoveCameraMicroScaleObj;
    public GameObject m_MoveCameraHotPlateObj;
    public GameObject m_MoveCameraSampleObj;
    public GameObject m_MainCameraObj;

    /// <summary>
    /// Shown by OnOffHotPlate when power-on is requested with no beaker routed to the hot plate;
    /// the button hides it again through OnClickWarningPopupCloseButton.
    /// </summary>
    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;

	/// <summary>
	/// Each spline is run 0→1 for the outbound move and 1→0 to return along the same path. Several
	/// of them have child anchors named SpoonAnchor, TongsAnchor, StartAnchor, EndAnchor or
	/// TargetAnchor that are moved at runtime just before a tween, so those child names must match
	/// the strings compared in the code.
	/// </summary>
	public Spline m_DishToWeighingPlateSpline;
    public Spline m_Dish2ToWeighingPlateSpline;
    public Spline m_OpenMetaVanadateCapSpline;
    public Spline m_SpoonToDishSpline;
    public Spline m_OpenMolybdateCapSpline;
    public Spline m_SpoonToDish2Spline;
    public Spline m_OpenNitricAcidCapSpline;
    public Spline m_DishToBeaker500mlSpline;
    public Spline m_Dish2ToBeaker250mlSpline;
    public Spline m_NitricAcidToMesszylinderSpline;
    public Spline m_MesszylinderToBeaker500mlSpline;
    public Spline m_Beaker500mlToHotPlateSpline;
    public Spline m_Beaker250mlToHotPlateSpline;
    public Spline m_Beaker500mlToFlask500mlSpline;
    public Spline m_Beaker250mlToFlask500mlSpline;
    public Spline m_Flask500mlToDistilledWaterSpline;
    public Spline m_Flask500mlCapSpline;
    public Spline m_TongsToBeaker500mlSpline;
    public Spline m_TongsToBeaker250mlSpline;
    public Spline m_DistilledWaterToFlaskSpline;

    /// <summary>
    /// Pour emitters: each is activated and its LiquidFlow started when its vessel begins pouring.
    /// </summary>
    public GameObject m_FlaskEmitterObj;
    public GameObject m_Beaker500mlEmitterObj;
    public GameObject m_Beaker250mlEmitterObj;
    public GameObject m_NitricAcidEmitterObj;
    public GameObject m_Messzylinder100mlEmitterObj;
    public GameObject m_Messzylinder25mlEmitterObj;

    /// <summary>
    /// AnimateLiquidVolume drives the level or turbulence2 of these components; pours set
    /// turbulence2 to the minimum first.
    /// </summary>
    public LiquidVolumeFX.LiquidVolume m_FlaskLiquidVolume;
    public LiquidVolumeFX.LiquidVolume m_Beaker500mlLiquidVolume;
    public LiquidVolumeFX.LiquidVolume m_Beaker250mlLiquidVolume;
    public LiquidVolumeFX.LiquidVolume m_Messzylinder100mlLiquidVolume;
    public LiquidVolumeFX.LiquidVolume m_Messzylinder25mlLiquidVolume;

    /// <summary>
    /// Each label is shown when its dish's beaker step starts and hidden on the first click of that
    /// step.
    /// </summary>
    public GameObject m_DishLabel;
    public GameObject m_Dish2Label;

	/// <summary>
	/// Used by DoorTransition only when it is given a negative duration.
	/// </summary>
	const float m_DefaultTransitionTime = 1.0f;
	/// <summary>
	/// Duration of every spline tween and camera move in this class. It is also the duration given
	/// to RandomMicroScaleWeight, whose loop counts time differently (see there).
	/// </summary>
	const float DEFAULT_MOVE_TIME = 1.5f;
	const float MAX_HIGHLIGHT_TIME = 2.0f;	
	/// <summary>
	/// Upper bound of the RotateObj loop, so every rotation lasts about two seconds.
	/// </summary>
	const float MAX_ROTATION_TIME = 2.0f;
    const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 2.0f;
    const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;
    const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;
    /// <summary>
    /// Flask levels follow the scale in the comment on m_Flask500: the 500 ml beaker pour takes it
    /// from 0.445 to 0.61, the 250 ml beaker pour from 0.61 to 0.66, and the distilled-water long
    /// press from 0.66 to 0.809.
    /// </summary>
    const float FILL_FLASK500_ZERO_LEVEL = 0.445f;
    const float FILL_FLASK500_TARGET225_LEVEL = 0.61f;
    const float FILL_FLASK500_TARGET325_LEVEL = 0.66f;
    const float FILL_FLASK500_FULL_LEVEL = 0.809f;
    /// <summary>
    /// Beaker500 starts at CURRENT (0.176) when it appears; the 100 ml cylinder pour raises it to
    /// TARGET200 (0.224), the 25 ml pour to TARGET225 (0.239), and the flask pour animates it from
    /// TARGET_LEVEL down to zero.
    /// </summary>
    const float FILL_BEAKER500_ZERO_LEVEL = 0.0f;
    const float FILL_BEAKER500_CURRENT_LEVEL = 0.176f;
    const float FILL_BEAKER500_TARGET100_LEVEL = 0.176f;
    const float FILL_BEAKER500_TARGET125_LEVEL = 0.189f;
    const float FILL_BEAKER500_TARGET200_LEVEL = 0.224f;
    const float FILL_BEAKER500_TARGET225_LEVEL = 0.239f;
    const float FILL_BEAKER500_TARGET_LEVEL = 0.238f;
    /// <summary>
    /// Beaker250 is set to 0.225 when it appears and is drained to zero into the flask.
    /// </summary>
    const float FILL_BEAKER250_ZERO_LEVEL = 0.0f;
    const float FILL_BEAKER250_TARGET_LEVEL = 0.225f;
    /// <summary>
    /// The 100 ml cylinder fills from 0 to 0.44 and the 25 ml cylinder from 0 to 0.165; each drains
    /// back to zero into Beaker500.
    /// </summary>
    const float FILL_CYLINDER_ZERO_LEVEL = 0.0f;
    const float FILL_CYLINDER_TARGET25_LEVEL = 0.165f;
    const float FILL_CYLINDER_FULL_LEVEL = 0.440f;
    const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    /// <summary>
    /// Besides turbulence, this value doubles as the wait in seconds between scale flicker updates
    /// in RandomMicroScaleWeight.
    /// </summary>
    const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    /// <summary>
    /// Strings written to the scale display at each weighing point. The two reagent values are also
    /// passed to float.Parse by RandomWeightControl, so they must stay valid numbers for the
    /// current culture.
    /// </summary>
    const string POWERON_MICROSCALE_VALUE = "0.1234";
    const string DISH_MICROSCALE_VALUE = "2.5144";
    const string ZERO_MICROSCALE_VALUE = "0.0000";
    const string EMPTY_MICROSCALE_VALUE = "-2.3910";
    const string DISH2_MICROSCALE_VALUE = "0.0123";
    const string METAVANADATE_MICROSCALE_VALUE = "0.5600";
    const string MOLYBDATE_MICROSCALE_VALUE = "13.5000";
    const string POTASSIUM_MICROSCALE_VALUE = "1.9177";
    /// <summary>
    /// HeatUp switches on smoke in both beaker liquids once the rising temperature reaches this
    /// value; with the default setting of 100, the last frame or two before the loop ends crosses
    /// it.
    /// </summary>
    const float DISTILLEDWATER_BOILING_POINT = 99.98f;
    /// <summary>
    /// Written into the temperature texts on power-on and later parsed by HeatUp, so both must stay
    /// numeric.
    /// </summary>
    const string HOTPLATE_ZERO_VELUE = "0";
    const string HOTPLATE_DEFAULT_SET_VELUE = "100";

    private float m_LaboratoryScaleFactor;

    /// <summary>
    /// When true, HighlightObj also attaches the input component for the highlighted object; when
    /// false, highlighting is visual only and the user cannot act on the object.
    /// </summary>
    private bool m_InteractionMode = true;
    /// <summary>
    /// Lets HeatUp complete its step only once, even if heating is started again; reset by
    /// PrepareSubstage and FinalizeSubStage.
    /// </summary>
    private bool m_HeatUPComplete;

    /// <summary>
    /// One-shot: CompleteAction invokes it and then sets it to null, so the driver must call
    /// SetCallback again for every step whose completion it wants to hear about.
    /// </summary>
    private UnityEngine.Events.UnityAction m_DoneAction = null;
	private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Filled by PrepareSubstage and replayed by FinalizeSubStage to put every moved object back.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

	/// <summary>
	/// Set whenever a highlight is switched on and by SelectObject; read back through
	/// GetSelectObject.
	/// </summary>
	private GameObject m_CurrentObj;
    /// <summary>
    /// Flipped by each power-button click; while false, SetMicroScaleText shows an empty display
    /// whatever value it is given.
    /// </summary>
    private bool MicroScalePowerState
    {
        get { return m_MicroScalePowerState; }
        set { m_MicroScalePowerState = value; }
    }
    
    private bool m_MicroScalePowerState;
    private bool m_HotPlate_Power_State;

    /// <summary>
    /// Every completion callback switches on this value, so changing it while an animation is still
    /// running redirects what that animation does when it ends.
    /// </summary>
    private ColorReagentStage m_State = ColorReagentStage.NONE;

    /// <summary>
    /// OnOffHotPlate accepts power-on only while at least one beaker state is MOVE_TO_HOTPLATE.
    /// </summary>
    public enum Beaker250mlState
    {
        NONE = -1,
        MOVE_TO_HOTPLATE = 0,
        MOVE_TO_TABLE
    }

    public enum Beaker500mlState
    {
        NONE = -1,
        MOVE_TO_HOTPLATE = 0,
        MOVE_TO_TABLE
    }

    /// <summary>
    /// Set by the beaker move step methods and kept after the move finishes, so power-on stays
    /// allowed until a fume-hood step sets MOVE_TO_TABLE.
    /// </summary>
    private Beaker250mlState m_beaker250State;
    private Beaker500mlState m_beaker500State;

    private List<string> m_ObjectNameList = new List<string>();

    /// <summary>
    /// Puts the scene in its starting layout and records the transforms FinalizeSubStage will
    /// restore; it must run before any step method.
    /// </summary>
    public void PrepareSubstage()
	{
        SetStageStatus(ColorReagentStage.PREPARE_SUBSTAGE);

        // Caps are recorded with their parent because CompletedCapAction and
        // CompletedGloveHandAction reparent caps, and FinalizeSubStage must put them back under
        // it; each cap must have a parent when this runs.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_MetaVanadate_Cap, m_MetaVanadate_Cap.transform.position, m_MetaVanadate_Cap.transform.eulerAngles, m_MetaVanadate_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Molybdate_Cap, m_Molybdate_Cap.transform.position, m_Molybdate_Cap.transform.eulerAngles, m_Molybdate_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcid_Cap, m_NitricAcid_Cap.transform.position, m_NitricAcid_Cap.transform.eulerAngles, m_NitricAcid_Cap.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoon, m_Spoon.transform.position, m_Spoon.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoon2, m_Spoon2.transform.position, m_Spoon2.transform.eulerAngles));
        // Kept separately from the list because CompleteRotation aims each spoon's return spline
        // at these positions.
        m_SpoonOriginPosition = m_Spoon.transform.position;
        m_Spoon2OriginPosition = m_Spoon2.transform.position;

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Dish, m_Dish.transform.position, m_Dish.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Dish2, m_Dish2.transform.position, m_Dish2.transform.eulerAngles));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_MetaVanadate, m_MetaVanadate.transform.position, m_MetaVanadate.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Molybdate, m_Molybdate.transform.position, m_Molybdate.transform.eulerAngles));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcid, m_NitricAcid.transform.position, m_NitricAcid.transform.eulerAngles));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker250, m_Beaker250.transform.position, m_Beaker250.transform.eulerAngles));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder_NitricAcid_100ml, m_Messzylinder_NitricAcid_100ml.transform.position, m_Messzylinder_NitricAcid_100ml.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder_NitricAcid_25ml, m_Messzylinder_NitricAcid_25ml.transform.position, m_Messzylinder_NitricAcid_25ml.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker500, m_Beaker500.transform.position, m_Beaker500.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask500, m_Flask500.transform.position, m_Flask500.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask500_Cap, m_Flask500_Cap.transform.position, m_Flask500_Cap.transform.eulerAngles, m_Flask500_Cap.transform.parent.gameObject));

        m_TongsHandleOriginPosition = m_TongsHandle.transform.position;
        m_OriginTransformList.Add(new ObjectOriginTransform(m_TongsHandle, m_TongsHandle.transform.position, m_TongsHandle.transform.eulerAngles));

        // Sets both fume-hood switches to their on angle, lights the lamp and raises the door.
        InitializeFumeHood(true);

        MicroScalePowerState = false;
        m_HotPlate_Power_State = false;
		m_beaker500State = Beaker500mlState.NONE;
		m_beaker250State = Beaker250mlState.NONE;

        // Only the weighing set starts visible; the hot-plate, flask and nitric-acid objects stay
        // hidden until CompletedDishAction and CompletedGloveHandAction reveal them.
        m_FumeHood1Group.SetActive(true);
        m_MicroSacle.SetActive(true);
        m_Spoon.SetActive(true);
        m_Spoon2.SetActive(true);
        m_Dish.SetActive(true);
        m_Dish2.SetActive(true);
        m_MetaVanadate.SetActive(true);
        m_Molybdate.SetActive(true);

		m_HotPlate.SetActive(false);
		m_Flask500.SetActive(false);
		m_Beaker250.SetActive(false);
		m_Beaker500.SetActive(false);
		m_TongsHandle.SetActive(false);
        m_NitricAcid.SetActive(false);
		m_Messzylinder_NitricAcid_100ml.SetActive(false);
		m_Messzylinder_NitricAcid_25ml.SetActive(false);
        m_DistilledWater.SetActive(false);
        m_FlaskEmitterObj.SetActive(false);
        m_Beaker500mlEmitterObj.SetActive(false);
        m_Beaker250mlEmitterObj.SetActive(false);
        m_NitricAcidEmitterObj.SetActive(false);

        // Turns off dragging on the general instruments so that only highlighted objects respond
        // during this procedure.
        EnableExperimentalInstrument(false);
        // Employed 2020-06-02
        Button btn = m_MessageButtonObj.GetComponent<Button>();
        // Paired with the RemoveListener in FinalizeSubStage.
        btn.onClick.AddListener(OnClickWarningPopupCloseButton);
        m_HeatUPComplete = false;
    }

    /// <summary>
    /// Returns the scene to its starting layout so the procedure can run again.
    /// </summary>
    public void FinalizeSubStage()
    {
        // OnOffMicroScale also runs CompleteAction, so a pending done callback fires at this point
        // and the story message box is closed; SetMicroScaleText inside it also stops every
        // coroutine of this component.
        OnOffMicroScale(false);
        OnOffHotPlate(false);

        // Unity's overloaded null test treats already destroyed objects as null, so particles
        // destroyed earlier in the run are skipped.
        if (m_PowderParticle_MetaVanadate != null) Destroy(m_PowderParticle_MetaVanadate);
        if (m_PowderParticle_Molybdate != null) Destroy(m_PowderParticle_Molybdate);
        if (m_PowderParticle_MetaVanadate_InDish != null) Destroy(m_PowderParticle_MetaVanadate_InDish);
        if (m_PowderParticle_Molybdate_InDish2 != null) Destroy(m_PowderParticle_Molybdate_InDish2);

        // The tongs spend moves parented to a beaker; they are moved back beside the hot plate
        // unless they already sit under an object named Tool_Group. Their origin entry records no
        // parent, so the restore loop below does not reparent them.
        if (m_TongsHandle.transform.parent.gameObject.name != "Tool_Group") m_TongsHandle.transform.parent = m_HotPlate.transform.parent;

        // Only each spoon spline's SpoonAnchor is reset here; TargetAnchor keeps its last position
        // and is re-aimed by OnClickEvent before every spoon move.
        SplineAnchor[] spoonToDishAnchors = m_SpoonToDishSpline.GetComponentsInChildren<SplineAnchor>();
        SplineAnchor[] spoonToDish2Anchors = m_SpoonToDish2Spline.GetComponentsInChildren<SplineAnchor>();
        // Prepare reset spoon and spoon2
        foreach (SplineAnchor anchor in spoonToDishAnchors)
        {
            if (anchor.name == "SpoonAnchor")
            {
                UnityEngine.GameObject parentObj = anchor.gameObject;
                parentObj.transform.position = m_SpoonOriginPosition;
            }
        }
        foreach (SplineAnchor anchor in spoonToDish2Anchors)
        {
            if (anchor.name == "SpoonAnchor")
            {
                UnityEngine.GameObject parentObj = anchor.gameObject;
                parentObj.transform.position = m_Spoon2OriginPosition;
            }
        }
        // Restores every recorded object, not only caps: position and Euler angles always, the
        // parent when one was recorded, and the local scale only when the entry holds a non-zero
        // scale.
        foreach (ObjectOriginTransform cap in m_OriginTransformList)
        {
            cap.Object.transform.position = cap.Position;
            cap.Object.transform.eulerAngles = cap.EulerAngle;
            if (cap.ParentObject != null)
            {
                cap.Object.transform.parent = cap.ParentObject.transform;
            }
            if (cap.LocalScale != Vector3.zero)
            {
                cap.Object.transform.localScale = cap.LocalScale;
            }
        }
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        InitializeFumeHood(false);

        MicroScalePowerState = false;
        m_HotPlate_Power_State = false;
        m_beaker500State = Beaker500mlState.NONE;
		m_beaker250State = Beaker250mlState.NONE;

        // Coroutines and tweens are stopped after the transforms are restored. Tween.StopAll
        // halts running tweens without moving objects further or firing their callbacks.
        StopAllCoroutines();
		Tween.StopAll();
        // Clears any highlight left from an unfinished step.
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        // Same visibility as PrepareSubstage sets.
        m_MicroSacle.SetActive(true);
        m_Spoon.SetActive(true);
        m_Spoon2.SetActive(true);
        m_Dish.SetActive(true);
        m_Dish2.SetActive(true);
        m_MetaVanadate.SetActive(true);
        m_Molybdate.SetActive(true);

        m_HotPlate.SetActive(false);
		m_Flask500.SetActive(false);
		m_Beaker250.SetActive(false);
		m_Beaker500.SetActive(false);
		m_TongsHandle.SetActive(false);
        // The glove hand shown for a tongs move is hidden by that move's completion, which the
        // stop above skips.
        m_GloveHand.SetActive(false);
        m_NitricAcid.SetActive(false);
		m_Messzylinder_NitricAcid_100ml.SetActive(false);
		m_Messzylinder_NitricAcid_25ml.SetActive(false);
        m_DistilledWater.SetActive(false);
        m_FlaskEmitterObj.SetActive(false);
        m_Beaker500mlEmitterObj.SetActive(false);
        m_Beaker250mlEmitterObj.SetActive(false);
        m_NitricAcidEmitterObj.SetActive(false);

        m_HeatUPComplete = false;

        // Employed 2020-06-02
        Button btn = m_MessageButtonObj.GetComponent<Button>();
        btn.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Only opens the power step; whether the scale turns on or off is decided in OnClickEvent by
    /// toggling MicroScalePowerState. HighlightObj also moves the camera to the scale for this
    /// button.
    /// </summary>
    public void PowerOnOffMicroScale(bool state)
	{
		SetStageStatus(ColorReagentStage.POWER_ON_MICROSCALE);
        HighlightObj(m_MicroSacle_PowerButton, true, CompleteHighLight);
	}

	/// <summary>
	/// Clicking the dish opens the scale door; once it is open, CompletedTransition tweens the dish
	/// onto the weighing plate and CompletedDishAction shows its weight and moves on to the zero
	/// step.
	/// </summary>
	public void MoveDishToMicroScale()
	{
        SetStageStatus(ColorReagentStage.MOVE_DISH_TO_MICROSCALE);
        HighlightObj(m_Dish, true, CompleteHighLight);
	}

	/// <summary>
	/// Reached from CompletedDishAction after either dish lands on the scale. The zero-button click
	/// shows the zero string and moves the camera back, and CompleteCameraMove then completes the
	/// step.
	/// </summary>
	public void SetZeroButton()
	{
		SetStageStatus(ColorReagentStage.SET_ZERO_MICROSCALE_BY_DISH);
		HighlightObj(m_ZeroButton, true, CompleteHighLight);
	}

    /// <summary>
    /// The cap click tweens the cap along its spline, and CompletedCapAction chains straight into
    /// the spoon step.
    /// </summary>
    public void OpenMetaVanadateCap()
    {
		SetStageStatus(ColorReagentStage.OPEN_METAVANADATE_CAP);
		HighlightObj(m_MetaVanadate_Cap, true, CompleteHighLight);
    }

	/// <summary>
	/// The first spoon click scoops at the bottle; CompletedSpoonAction then calls
	/// MoveMetaVanadateToDish, so the second click on the same spoon carries the powder to the
	/// dish.
	/// </summary>
	public void MoveSpoonToMetaVanadate()
	{
		SetStageStatus(ColorReagentStage.MOVE_SPOON_TO_METAVANADATE);
		HighlightObj(m_Spoon, true, CompleteHighLight);
	}

	public void MoveMetaVanadateToDish()
	{
		SetStageStatus(ColorReagentStage.MOVE_METAVANADATE_TO_DISH);
		HighlightObj(m_Spoon, true, CompleteHighLight);
	}

    /// <summary>
    /// Reverses the weighing move: the click opens the door, and CompletedTransition runs the
    /// weighing spline backwards and shows the empty-scale string.
    /// </summary>
    public void MoveDishToFumeHood1()
    {
        SetStageStatus(ColorReagentStage.MOVE_DISH_TO_FUMEHOOD1);
        HighlightObj(m_Dish, true, CompleteHighLight);
    }

    /// <summary>
    /// Same flow as MoveDishToMicroScale, using the Dish2 spline and the Dish2 weight string.
    /// </summary>
    public void MoveDish2ToMicroScale()
    {
        SetStageStatus(ColorReagentStage.MOVE_DISH2_TO_MICROSCALE);
        HighlightObj(m_Dish2, true, CompleteHighLight);
    }

    public void OpenMolybdateCap()
    {
        SetStageStatus(ColorReagentStage.OPEN_MOLYBDATE_CAP);
        HighlightObj(m_Molybdate_Cap, true, CompleteHighLight);
    }

    /// <summary>
    /// Mirrors the metavanadate spoon pair with Spoon2 and the Molybdate bottle.
    /// </summary>
    public void MoveSpoonToMolybdate()
    {
        SetStageStatus(ColorReagentStage.MOVE_SPOON_TO_MOLYBDATE);
        HighlightObj(m_Spoon2, true, CompleteHighLight);
    }

    public void MoveMolybdateToDish2()
    {
        SetStageStatus(ColorReagentStage.MOVE_MOLYBDATE_TO_DISH2);
        HighlightObj(m_Spoon2, true, CompleteHighLight);
    }

    /// <summary>
    /// When Dish2 is back, CompletedDishAction hides the weighing set, puts fresh powder into both
    /// dishes and reveals the hot plate, both beakers and the tongs.
    /// </summary>
    public void MoveDish2ToFumeHood1()
    {
        SetStageStatus(ColorReagentStage.MOVE_DISH2_TO_FUMEHOOD1);
        HighlightObj(m_Dish2, true, CompleteHighLight);
    }

    /// <summary>
    /// After dish 1 has been emptied into Beaker500 and returned, CompletedAnimation starts the
    /// Dish2 step without further input.
    /// </summary>
    public void MoveDishToBeaker500ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_DISH_TO_BEAKER500);
        m_DishLabel.SetActive(true);
        HighlightObj(m_Dish, true, CompleteHighLight);
    }

    public void MoveDish2ToBeaker250ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_DISH2_TO_BEAKER250);
        m_Dish2Label.SetActive(true);
        HighlightObj(m_Dish2, true, CompleteHighLight);
    }

    /// <summary>
    /// Recording MOVE_TO_HOTPLATE lets OnOffHotPlate accept power-on; once this beaker's tongs have
    /// returned, CompletedGloveHandAction starts the Beaker250 step automatically.
    /// </summary>
    public void MoveBeaker500mlToHotPlate()
    {
        SetStageStatus(ColorReagentStage.MOVE_BEAKER500_TO_HOTPLATE);
        m_beaker500State = Beaker500mlState.MOVE_TO_HOTPLATE;
        HighlightObj(m_Beaker500, true, CompleteHighLight);
    }

    public void MoveBeaker250mlToHotPlate()
    {
        SetStageStatus(ColorReagentStage.MOVE_BEAKER250_TO_HOTPLATE);
        m_beaker250State = Beaker250mlState.MOVE_TO_HOTPLATE;
        HighlightObj(m_Beaker250, true, CompleteHighLight);
    }

    /// <summary>
    /// Both directions highlight the same button; OnClickEvent toggles the power flag and
    /// OnOffHotPlate acts on the new value.
    /// </summary>
    public void PowerOnOffHotPlate(bool state)
    {
        if (state) SetStageStatus(ColorReagentStage.POWER_ON_HOTPLATE);
		else SetStageStatus(ColorReagentStage.POWER_OFF_HOTPLATE);
        HighlightObj(m_HotPlate_PowerButton, true, CompleteHighLight);
	}

	/// <summary>
	/// Reached from OnOffHotPlate on a successful power-on; for the dial, HighlightObj attaches a
	/// HotPlateTemperatureControl instead of a click component.
	/// </summary>
	public void SettingHotPlateTemperature()
	{
		SetStageStatus(ColorReagentStage.SET_TEMPERATURE_HOTPLATE);
		HighlightObj(m_TemperatureDial, true, CompleteHighLight);
	}

	/// <summary>
	/// Sets MOVE_TO_TABLE so the tongs carry the beaker back along its hot-plate spline in reverse;
	/// Beaker250 follows automatically.
	/// </summary>
	public void MoveBeaker500mlToFumeHood1()
    {
        SetStageStatus(ColorReagentStage.MOVE_BEAKER500_TO_FUMEHOOD1);
        m_beaker500State = Beaker500mlState.MOVE_TO_TABLE;
        HighlightObj(m_Beaker500, true, CompleteHighLight);
    }

    public void MoveBeaker250mlToFumeHood1()
    {
        SetStageStatus(ColorReagentStage.MOVE_BEAKER250_TO_FUMEHOOD1);
        m_beaker250State = Beaker250mlState.MOVE_TO_TABLE;
        HighlightObj(m_Beaker250, true, CompleteHighLight);
    }

	/// <summary>
	/// CompletedCapAction lifts the opened cap one level up the hierarchy and then starts the first
	/// nitric-acid pour.
	/// </summary>
	public void OpenNitricAcidCap()
	{
		SetStageStatus(ColorReagentStage.OPEN_NITRICACID_CAP);
		HighlightObj(m_NitricAcid_Cap, true, CompleteHighLight);
	}

    /// <summary>
    /// The nitric acid is poured twice, first into the 100 ml cylinder and then into the 25 ml one;
    /// OnClickEvent picks the spline end from the stage, so this stage value decides which cylinder
    /// is targeted.
    /// </summary>
    public void MoveNitricAcidToMesszylinder100ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100);
        HighlightObj(m_NitricAcid, true, CompleteHighLight);
    }

    public void MoveNitricAcidToMesszylinder25ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER25);
        HighlightObj(m_NitricAcid, true, CompleteHighLight);
    }

    /// <summary>
    /// The two cylinders are emptied into Beaker500 in order; CompletedAnimation chains from the
    /// 100 ml pour into the 25 ml pour.
    /// </summary>
    public void MoveMesszylinder100mlToBeaker500ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_MESSZYLINDER100_TO_BEAKER500);
        HighlightObj(m_Messzylinder_NitricAcid_100ml, true, CompleteHighLight);
    }

    public void MoveMesszylinder25mlToBeaker500ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_MESSZYLINDER25_TO_BEAKER500);
        HighlightObj(m_Messzylinder_NitricAcid_25ml, true, CompleteHighLight);
    }

    /// <summary>
    /// Pours Beaker500 into the flask first; CompletedAnimation then chains to the Beaker250 pour.
    /// </summary>
    public void MoveBeaker500mlToFlask500ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_BEAKER500_TO_FLASK500);
        HighlightObj(m_Beaker500, true, CompleteHighLight);
    }

    public void MoveBeaker250mlToFlask500ml()
    {
        SetStageStatus(ColorReagentStage.MOVE_BEAKER250_TO_FLASK500);
        HighlightObj(m_Beaker250, true, CompleteHighLight);
    }

    /// <summary>
    /// The click moves the camera to the distilled water and tweens the flask there; the step
    /// completes when the tween ends.
    /// </summary>
    public void MoveFlask500mlToDistilledWater()
    {
        SetStageStatus(ColorReagentStage.MOVE_FLASK500_TO_DISTILLEDWATER);
        HighlightObj(m_Flask500, true, CompleteHighLight);
    }

    /// <summary>
    /// In this stage HighlightObj gives the bottle a click component; in the fill stage it gets a
    /// long-press component instead.
    /// </summary>
    public void MoveDistilledWaterToFlask()
    {
        SetStageStatus(ColorReagentStage.MOVE_DISTILLEDWATER_TO_FLASK);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void FillDistilledWaterToFlask()
    {
        SetStageStatus(ColorReagentStage.FILL_DISTILLEDWATER_TO_FLASK);
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    /// <summary>
    /// The cap click tweens the cap along m_Flask500mlCapSpline, and CompletedCapAction completes
    /// the step.
    /// </summary>
    public void OpenCloseFlaskCap(bool state)
    {
        SetStageStatus(ColorReagentStage.CLOSE_FLASK500_CAP);
        HighlightObj(m_Flask500_Cap, true, CompleteHighLight);
    }

    /// <summary>
    /// Requires a Highlighter component on the object. The input-attaching switch runs whether the
    /// highlight is being turned on or off, so turning a highlight off re-attaches the object's
    /// input component; OnClickEvent and CompleteAnimateLiquidVolume remove it again afterwards.
    /// Objects whose name matches no case get a highlight but no input.
    /// </summary>
    private void HighlightObj(UnityEngine.GameObject obj, bool enable, System.Action<UnityEngine.GameObject> callback)
	{
        HighlightingSystem.Highlighter highlighter = obj.GetComponent<HighlightingSystem.Highlighter>();
        highlighter.enabled = enable == true ? true : false;

        if (enable == true)
		{
			m_CurrentObj = obj;
		}

        // Enable Button Script Here
        if (m_InteractionMode)
        {
            // Case labels are scene GameObject names, so renaming an object in the scene silently
            // drops its input.
            switch (obj.name)
            {
                case "MicroScalePowerButton":
                    MoveCamera(m_MoveCameraMicroScaleObj, DEFAULT_MOVE_TIME);
                    EnableObjectsClickController(m_MicroSacle_PowerButton, true);
                    break;
                case "ZeroButton":
                    EnableObjectsClickController(m_ZeroButton, true);
                    break;
                case "HotPlate_PowerButton":
                    EnableObjectsClickController(m_HotPlate_PowerButton, true);
                    break;
                // The dial component is added only once and linked back to this object when it is
                // created; HeatUp destroys it when heating ends.
                case "HotPlate_TemperatureDial":
                    if (m_TemperatureDial.GetComponent<HotPlateTemperatureControl>() == null)
                    {
                        HotPlateTemperatureControl comp = m_TemperatureDial.AddComponent<HotPlateTemperatureControl>();
                        comp.ColorReagentObj = this.gameObject;
                    }
                    break;
                case "Dish":
                    EnableObjectsClickController(m_Dish, true);
                    break;
                case "Dish2":
                    EnableObjectsClickController(m_Dish2, true);
                    break;
                case "Spoon":
                    EnableObjectsClickController(m_Spoon, true);
                    break;
                case "Spoon2":
                    EnableObjectsClickController(m_Spoon2, true);
                    break;
                case "Flask_500ml":
                    EnableObjectsClickController(m_Flask500, true);
                    break;
                case "Flask_Cap":
                    EnableObjectsClickController(m_Flask500_Cap, true);
                    break;
                case "Beaker250ml":
                    EnableObjectsClickController(m_Beaker250, true);
                    break;
                case "Beaker500ml":
                    EnableObjectsClickController(m_Beaker500, true);
                    break;
                case "MetaVanadate_Cap":
                    EnableObjectsClickController(m_MetaVanadate_Cap, true);
                    break;
                case "Molybdate_Cap":
                    EnableObjectsClickController(m_Molybdate_Cap, true);
                    break;
                case "NitricAcid":
                    EnableObjectsClickController(m_NitricAcid, true);
                    break;
                case "NitricAcid_Cap":
                    EnableObjectsClickController(m_NitricAcid_Cap, true);
                    break;
                case "Messzylinder NitricAcid 100ml":
                    EnableObjectsClickController(m_Messzylinder_NitricAcid_100ml, true);
                    break;
                case "Messzylinder NitricAcid 25ml":
                    EnableObjectsClickController(m_Messzylinder_NitricAcid_25ml, true);
                    break;
                // Distilled water gets input only in its two stages: a click to move it and a long
                // press to pour; in any other stage it gets none.
                case "DistilledWater":
                    switch (GetStageStatus())
                    {
                        case ColorReagentStage.MOVE_DISTILLEDWATER_TO_FLASK:
                            EnableObjectsClickController(m_DistilledWater, true);
                            break;
                        case ColorReagentStage.FILL_DISTILLEDWATER_TO_FLASK:
                            EnableObjectsLongClickController(m_DistilledWater, true);
                            break;
                    }
                    break;
            }
        }
	}

    /// <summary>
    /// True puts both switches at 45 degrees about z, the lamp on and the door at z = 0.6; false
    /// puts the switches at 135 degrees, the lamp off and the door at zero.
    /// </summary>
    private void InitializeFumeHood(bool state)
    {
        if (state)
        {
            m_FumeHood1_BlowerSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 45));
            m_FumeHood1_LampSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 45));
            m_FumeHood1_Lamp_On.SetActive(true);
            m_FumeHood1_Lamp_Off.SetActive(false);
            m_FumeHood1_Door.transform.localPosition = new Vector3(0f, 0f, 0.6f);
        }
        else
        {
            m_FumeHood1_BlowerSwitch.transform.rotation = Quaternion.Euler(new Vector3 (0, 90, 135));
            m_FumeHood1_LampSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 135));
            m_FumeHood1_Lamp_On.SetActive(false);
            m_FumeHood1_Lamp_Off.SetActive(true);
            m_FumeHood1_Door.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    public void HeatupHotPlateTemperature()
    {
        StartCoroutine(HeatUp(5f));
        
    }

    /// <summary>
    /// Raises the displayed temperature by 25 degrees per second until it reaches the setting: from
    /// 0 toward the default 100 that takes about four seconds. If the current value already meets
    /// the setting, the loop never runs, processed stays false and the step is not completed.
    /// </summary>
    IEnumerator HeatUp(float elapse)
    {
        bool processed = false;
        float currentTemperature = float.Parse(m_CurrentTemperatureText.GetComponent<Text>().text);
        float settingTemperature = float.Parse(m_SettingTemperatureText.GetComponent<Text>().text);
     
        while (currentTemperature < settingTemperature)
        {
            // The setting is read again every frame, so a new value written through
            // SetTemperatureText takes effect mid-heat.
            settingTemperature = float.Parse(m_SettingTemperatureText.GetComponent<Text>().text);
            currentTemperature += Time.deltaTime * 25;
            // The loop tests the float, not the text, so "N0" rounding on screen does not end the
            // loop early: at 99.6 the display already reads 100 while heating continues.
            m_CurrentTemperatureText.GetComponent<Text>().text = currentTemperature.ToString("N0");
            if (currentTemperature >= DISTILLEDWATER_BOILING_POINT && (int)GetStageStatus() >= (int)ColorReagentStage.POWER_ON_HOTPLATE)
            {
                m_Beaker500mlLiquidVolume.smokeEnabled = true;
                m_Beaker250mlLiquidVolume.smokeEnabled = true;
            }
            processed = true;
            yield return null;
        }

        // Once heating ends with the dial still shown, the camera zoom is unlocked if locked and
        // both in-dish powders are hidden. The highlight is cleared before the control is
        // destroyed: HighlightObj re-adds a HotPlateTemperatureControl when none exists, so
        // destroying it first would bring it back.
        if (m_TemperatureDial.activeSelf)
        {
            if (SingleSceneObject<GCameraDirector>.G.m_LockZoom)
                SingleSceneObject<GCameraDirector>.G.UnLock();

            if (m_PowderParticle_MetaVanadate_InDish.activeSelf)
                m_PowderParticle_MetaVanadate_InDish.SetActive(false);
            
            if (m_PowderParticle_Molybdate_InDish2.activeSelf)
                m_PowderParticle_Molybdate_InDish2.SetActive(false);

            HighlightObj(m_TemperatureDial, false, null);
            DestroyImmediate(m_TemperatureDial.GetComponent<HotPlateTemperatureControl>());
        }
        
        // Completes the step only for a heat-up that ran at least one frame and only the first
        // time.
        if (processed && !m_HeatUPComplete)
        {
            m_HeatUPComplete = true;
            CompleteAction();
        }
    }

    /// <summary>
    /// HeatUp reads this text each frame, so changing it while heating redirects the target.
    /// </summary>
    public void SetTemperatureText(string m_Value)
    {
        m_SettingTemperatureText.GetComponent<Text>().text = m_Value;
    }

    private void CompleteHighLight(UnityEngine.GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// Replaces any callback still pending; see CompleteAction for when it is cleared.
    /// </summary>
    public void SetCallback(UnityEngine.Events.UnityAction doneAction)
	{
		m_DoneAction = doneAction;
	}

	/// <summary>
	/// Drives the shared GCameraDirector: sets the transition time and target, uses look-at mode
	/// and reports to CompleteCameraMove, which completes only the zero-button and hot-plate
	/// power-off stages.
	/// </summary>
	private void MoveCamera(UnityEngine.GameObject obj, float translateTime)
	{
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;
		SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
		SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
    }

    // Employed 2020-06-02
    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Only direct children are examined (GetChild is not recursive), and a child needs both
    /// components for either to be toggled.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> grps = new List<GameObject> { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup };
        foreach (GameObject grp in grps)
        {
            for (int i = 0; i < grp.transform.childCount; i++)
            {
                GameObject obj = grp.transform.GetChild(i).gameObject;
                ObjectDragControl comp = obj.GetComponent<ObjectDragControl>();
                MeshCollider col = obj.GetComponent<MeshCollider>();

                if (comp != null && col != null)
                {
                    comp.enabled = enable;
                    col.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Adds the click component at most once and points it back at this object; DestroyImmediate
    /// removes it within the same frame, so a later GetComponent call in that frame finds nothing.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }
            obj.GetComponent<SubStageObjectClickControl>().ColorReagentObj = this.gameObject;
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
    /// Same pattern as EnableObjectsClickController, for the long-press component used by the
    /// distilled-water fill.
    /// </summary>
    public void EnableObjectsLongClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<ObjectLongPressManager>() == null)
            {
                obj.AddComponent<ObjectLongPressManager>();
            }
            obj.GetComponent<ObjectLongPressManager>().ColorReagentObj = this.gameObject;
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
    /// Public so the driving code can set a stage directly; completion callbacks read it only when
    /// they fire.
    /// </summary>
    public void SetStageStatus(ColorReagentStage m_Value)
	{
		m_State = m_Value;
	}

	public ColorReagentStage GetStageStatus()
	{
		return m_State;
	}

	public void SelectObject(UnityEngine.GameObject obj)
    {
		m_CurrentObj = obj;
	}

	public UnityEngine.GameObject GetSelectObject()
    {
		return m_CurrentObj;
	}

    /// <summary>
    /// Entry point for the click components. It branches first on the clicked object's name and
    /// then, for shared objects, on the stage, and ends by removing the click component so each
    /// highlight accepts a single click.
    /// </summary>
    public void OnClickEvent(UnityEngine.GameObject obj)
    {
        // Clearing the highlight runs HighlightObj's switch, which re-adds the click component;
        // the DestroyImmediate at the end removes it again.
        HighlightObj(obj, false, null);

        switch (obj.name)
        {
            case "MicroScalePowerButton":
                // Toggled, so a second click on the power button turns the scale off;
                // OnOffMicroScale completes the step in both cases.
                MicroScalePowerState = !MicroScalePowerState;
                if (m_PowerButton_AudioSource != null) m_PowerButton_AudioSource.Play();
                OnOffMicroScale(MicroScalePowerState);
                break;
            case "ZeroButton":
                if (m_ZeroButton_AudioSource != null) m_ZeroButton_AudioSource.Play();
                // The zero string appears only if the scale is on; the camera then moves back to
                // this object's position, and CompleteCameraMove finishes the zero step.
                SetMicroScaleText(ZERO_MICROSCALE_VALUE, false);
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                break;
            case "HotPlate_PowerButton":
                if (m_HotPlate_PowerButton_AudioSource != null) m_HotPlate_PowerButton_AudioSource.Play();
                m_HotPlate_Power_State = !m_HotPlate_Power_State;
                OnOffHotPlate(m_HotPlate_Power_State);
                break;
            case "Dish":
                // For the scale stages the click only opens the door; the dish tween starts in
                // CompletedTransition after the door animation finishes.
                switch (GetStageStatus())
                {
                    case ColorReagentStage.MOVE_DISH_TO_MICROSCALE:
                        OpenCloseMicroScaleDoor(true);
                        break;
                    case ColorReagentStage.MOVE_DISH_TO_FUMEHOOD1:
                        OpenCloseMicroScaleDoor(true);
                        break;
                    case ColorReagentStage.MOVE_DISH_TO_BEAKER500:
                        if (m_DishLabel.activeSelf) m_DishLabel.SetActive(false);
                        // CompletedDishAction then tilts the dish over the beaker to pour.
                        Tween.Spline(m_DishToBeaker500mlSpline, m_Dish.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                        break;
                }
                break;
            case "Dish2":
                switch (GetStageStatus())
                {
                    case ColorReagentStage.MOVE_DISH2_TO_MICROSCALE:
                        OpenCloseMicroScaleDoor(true);
                        break;
                    case ColorReagentStage.MOVE_DISH2_TO_FUMEHOOD1:
                        OpenCloseMicroScaleDoor(true);
                        break;
                    case ColorReagentStage.MOVE_DISH2_TO_BEAKER250:
                        if (m_Dish2Label.activeSelf) m_Dish2Label.SetActive(false);
                        Tween.Spline(m_Dish2ToBeaker250mlSpline, m_Dish2.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                        break;
                }
                break;
            case "Spoon":
                // The spline is shared by both spoon steps, so its anchors are re-aimed on every
                // click: SpoonAnchor to where the spoon is now, TargetAnchor to a named child of
                // the destination.
                SplineAnchor[] spoonAnchors = m_SpoonToDishSpline.GetComponentsInChildren<SplineAnchor>();
                switch (GetStageStatus())
                {
                    case ColorReagentStage.MOVE_SPOON_TO_METAVANADATE:
                        foreach (SplineAnchor anchor in spoonAnchors)
                        {
                            if (anchor.name == "SpoonAnchor")
                            {
                                anchor.gameObject.transform.position = m_Spoon.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                // The bottle must have a child named Position_SpoonOnSample.
                                GameObject targetObj = m_MetaVanadate.transform.Find("Position_SpoonOnSample").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        // The wiper is hidden while scooping and shown again in CompletedAnimation
                        // once the powder is in the dish.
                        if (m_WiperObj) m_WiperObj.SetActive(false);
                        Tween.Spline(m_SpoonToDishSpline, m_Spoon.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
                        // The rotation runs alongside the tween with its callback disabled; the
                        // next step comes from the tween's CompletedSpoonAction.
                        StartCoroutine(RotateObj(m_Spoon, new Vector3(-115, -180, 0), false, true, CompletedAnimation));
                        break;
                    case ColorReagentStage.MOVE_METAVANADATE_TO_DISH:
                        foreach (SplineAnchor anchor in spoonAnchors)
                        {
                            if (anchor.name == "SpoonAnchor")
                            {
                                anchor.gameObject.transform.position = m_Spoon.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Dish.transform.Find("Position_Spoon").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        // The powder is instantiated from Resources under the spoon at a fixed
                        // local offset, so it rides with the spoon. The dish collider is off for
                        // the trip and turned back on in CompletedAnimation.
                        GameObject prefab = Resources.Load("Prefabs/Powder_Metavanadate") as GameObject;
                        m_PowderParticle_MetaVanadate = Instantiate(prefab);
                        m_PowderParticle_MetaVanadate.transform.parent = m_Spoon.transform;
                        m_PowderParticle_MetaVanadate.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        m_PowderParticle_MetaVanadate.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                        m_Dish.GetComponent<BoxCollider>().enabled = false;
                        Tween.Spline(m_SpoonToDishSpline, m_Spoon.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
                        StartCoroutine(RotateObj(m_Spoon, new Vector3(-90, -180, 0), false, true, CompletedAnimation));
                        break;
                }
                break;
            case "Spoon2":
                SplineAnchor[] spoon2Anchors = m_SpoonToDish2Spline.GetComponentsInChildren<SplineAnchor>();
                switch (GetStageStatus())
                {
                    case ColorReagentStage.MOVE_SPOON_TO_MOLYBDATE:
                        foreach (SplineAnchor anchor in spoon2Anchors)
                        {
                            if (anchor.name == "SpoonAnchor")
                            {
                                anchor.gameObject.transform.position = m_Spoon2.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Molybdate.transform.Find("Position_SpoonOnSample").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        if (m_Spoon2_WiperObj) m_Spoon2_WiperObj.SetActive(false);
                        Tween.Spline(m_SpoonToDish2Spline, m_Spoon2.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
                        StartCoroutine(RotateObj(m_Spoon2, new Vector3(-115, -180, 0), false, true, CompletedAnimation));
                        break;
                    case ColorReagentStage.MOVE_MOLYBDATE_TO_DISH2:
                        foreach (SplineAnchor anchor in spoon2Anchors)
                        {
                            if (anchor.name == "SpoonAnchor")
                            {
                                anchor.gameObject.transform.position = m_Spoon2.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Dish2.transform.Find("Position_Spoon").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        // Same transfer setup as metavanadate, at full prefab scale and with
                        // Dish2's collider disabled.
                        GameObject prefab2 = Resources.Load("Prefabs/Powder_Molybdate") as GameObject;
                        m_PowderParticle_Molybdate = Instantiate(prefab2);
                        m_PowderParticle_Molybdate.transform.parent = m_Spoon2.transform;
                        m_PowderParticle_Molybdate.transform.localScale = new Vector3(1f, 1f, 1f);
                        m_PowderParticle_Molybdate.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                        m_Dish2.GetComponent<BoxCollider>().enabled = false;
                        Tween.Spline(m_SpoonToDish2Spline, m_Spoon2.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
                        StartCoroutine(RotateObj(m_Spoon2, new Vector3(-90, -180, 0), false, true, CompletedAnimation));
                        break;
                }
                break;
            // The camera and the flask move at the same time; CompletedFlaskAction completes the
            // step.
            case "Flask_500ml":
                MoveCamera(m_MoveCameraDistilledWaterObj, DEFAULT_MOVE_TIME);
                Tween.Spline(m_Flask500mlToDistilledWaterSpline, m_Flask500.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedFlaskAction, true);
                break;
            case "Flask_Cap":
                Tween.Spline(m_Flask500mlCapSpline, m_Flask500_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                break;
            case "Beaker250ml":
                switch(GetStageStatus())
                {
                    case ColorReagentStage.MOVE_BEAKER250_TO_HOTPLATE:
                        m_GloveHand.SetActive(true);
                        // Tongs first travel to the beaker's Position_TongsHandle child;
                        // CompletedTongsAction then parents the tongs to the beaker and carries
                        // both. RotateTongs closes the arms at once, without animation.
                        SplineAnchor[] beaker250Anchors1 = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
                        foreach (SplineAnchor anchor in beaker250Anchors1)
                        {
                            if (anchor.name == "TongsAnchor")
                            {
                                anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Beaker250.transform.Find("Position_TongsHandle").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        m_GloveHand.SetActive(true);
                        Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedTongsAction, true);

                        RotateTongs(m_Beaker250, true);
                        break;
                    case ColorReagentStage.MOVE_BEAKER250_TO_FUMEHOOD1:
                        m_GloveHand.SetActive(true);
                        SplineAnchor[] beaker250Anchors2 = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
                        foreach (SplineAnchor anchor in beaker250Anchors2)
                        {
                            if (anchor.name == "TongsAnchor")
                            {
                                anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Beaker250.transform.Find("Position_TongsHandle").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        m_GloveHand.SetActive(true);
                        Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedTongsAction, true);

                        RotateTongs(m_Beaker250, true);
                        break;
                    case ColorReagentStage.MOVE_BEAKER250_TO_FLASK500:
                        // CompletedBeakerAction rotates the beaker, and CompleteRotation then
                        // pours it into the flask.
                        Tween.Spline(m_Beaker250mlToFlask500mlSpline, m_Beaker250.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedBeakerAction, true);
                        break;
                }
                break;
            case "Beaker500ml":
                switch (GetStageStatus())
                {
                    // Same tongs approach as Beaker250; the arm angle RotateTongs picks follows
                    // from this beaker's name.
                    case ColorReagentStage.MOVE_BEAKER500_TO_HOTPLATE:
                        m_GloveHand.SetActive(true);
                        SplineAnchor[] beaker500Anchors1 = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                        foreach (SplineAnchor anchor in beaker500Anchors1)
                        {
                            if (anchor.name == "TongsAnchor")
                            {
                                anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Beaker500.transform.Find("Position_TongsHandle").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedTongsAction, true);

                        RotateTongs(m_Beaker500, true);
                        break;
                    case ColorReagentStage.MOVE_BEAKER500_TO_FUMEHOOD1:
                        m_GloveHand.SetActive(true);
                        SplineAnchor[] beaker500Anchors2 = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                        foreach (SplineAnchor anchor in beaker500Anchors2)
                        {
                            if (anchor.name == "TongsAnchor")
                            {
                                anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                            }
                            if (anchor.name == "TargetAnchor")
                            {
                                GameObject targetObj = m_Beaker500.transform.Find("Position_TongsHandle").gameObject;
                                if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                        Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedTongsAction, true);

                        RotateTongs(m_Beaker500, true);
                        break;
                    case ColorReagentStage.MOVE_BEAKER500_TO_FLASK500:
                        Tween.Spline(m_Beaker500mlToFlask500mlSpline, m_Beaker500.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedBeakerAction, true);
                        break;
                }
                break;
            case "MetaVanadate_Cap":
                Tween.Spline(m_OpenMetaVanadateCapSpline, m_MetaVanadate_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                break;
            case "Molybdate_Cap":
                Tween.Spline(m_OpenMolybdateCapSpline, m_Molybdate_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                break;
            case "NitricAcid":
                // StartAnchor goes to the bottle's current spot; EndAnchor goes to the 100 ml
                // cylinder in the 100 ml stage and to the 25 ml cylinder in any other stage.
                SplineAnchor[] nitricacidAnchors = m_NitricAcidToMesszylinderSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in nitricacidAnchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = obj.transform.position;
                    }
                    if (anchor.name == "EndAnchor")
                    {
                        GameObject targetObj = obj;
                        if (m_State == ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100)
                            targetObj = m_Messzylinder_NitricAcid_100ml.transform.Find("Position_NitricAcid").gameObject;
                        else
                            targetObj = m_Messzylinder_NitricAcid_25ml.transform.Find("Position_NitricAcid").gameObject;
                        if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                    }
                }
                Tween.Spline(m_NitricAcidToMesszylinderSpline, m_NitricAcid.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedNitricAcidAction, true);
                break;
            case "NitricAcid_Cap":
                Tween.Spline(m_OpenNitricAcidCapSpline, m_NitricAcid_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                break;
            case "Messzylinder NitricAcid 100ml":
                // Both cylinders share one spline; its anchors are re-aimed at the clicked
                // cylinder and Beaker500's Position_Messzylinder child. The completion goes
                // through CompletedFlaskAction, which handles the cylinder stages.
                SplineAnchor[] messzylinder100mlAnchors = m_MesszylinderToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in messzylinder100mlAnchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = obj.transform.position;
                    }
                    if (anchor.name == "EndAnchor")
                    {
                        GameObject targetObj = obj;
                        targetObj = m_Beaker500.transform.Find("Position_Messzylinder").gameObject;
                        if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                    }
                }
                Tween.Spline(m_MesszylinderToBeaker500mlSpline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedFlaskAction, true);
                break;
            case "Messzylinder NitricAcid 25ml":
                SplineAnchor[] messzylinder25mlAnchors = m_MesszylinderToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in messzylinder25mlAnchors)
                {
                    if (anchor.name == "StartAnchor")
                    {
                        anchor.gameObject.transform.position = obj.transform.position;
                    }
                    if (anchor.name == "EndAnchor")
                    {
                        GameObject targetObj = obj;
                        targetObj = m_Beaker500.transform.Find("Position_Messzylinder").gameObject;
                        if (targetObj) anchor.gameObject.transform.position = targetObj.transform.position;
                    }
                }
                Tween.Spline(m_MesszylinderToBeaker500mlSpline, obj.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedFlaskAction, true);
                break;
            // The click only carries the bottle to the flask; pouring happens later on a long
            // press.
            case "DistilledWater":
                Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction, true);
                break;
        }
        // Removes the click component re-added by the highlight clear above, so nothing can click
        // again until the next step highlights it.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    public void OnLongPressEvent(UnityEngine.GameObject obj, bool longPressed)
    {
        switch (m_State)
        {
            // The long press starts the emitter and raises the flask from the 0.66 to the 0.809
            // level over two seconds; CompleteAnimateLiquidVolume then puts the bottle back. The
            // long-press component is removed right away, so one press starts one fill.
            case ColorReagentStage.FILL_DISTILLEDWATER_TO_FLASK:
                // distilled water emitter 활성화
                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.GetComponent<LiquidFlow>();
                liquidFlow.Init(0.4f, 0.15f, 2);
                liquidFlow.Show();

                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK500_TARGET325_LEVEL, FILL_FLASK500_FULL_LEVEL, 2, true, CompleteAnimateLiquidVolume));
                break;
        }
        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }

    /// <summary>
    /// Chooses the arm angle by the beaker's name: ±5 degrees for the 500 ml beaker and ±2.3
    /// degrees for the 250 ml one, with zero for open; any other name is ignored.
    /// </summary>
    private void RotateTongs(UnityEngine.GameObject obj, bool rotating)
    {
        switch (obj.name)
        {
            case "Beaker500ml":
                if (rotating)
                {
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -5));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 5));
                }
                else
                {
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
                break;
            case "Beaker250ml":
                if (rotating)
                {
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -2.3f));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 2.3f));
                }
                else
                {
                    m_TongsHandle01.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_TongsHandle02.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
                break;
        }
    }

    /// <summary>
    /// Uses a half-second animation; DoorTransition invokes CompletedTransition only for openings,
    /// so a close produces no follow-up.
    /// </summary>
    public void OpenCloseMicroScaleDoor(bool state)
    {
        StartCoroutine(DoorTransition(m_MicroScale_Door, state, 0.5f, CompletedTransition));
    }

    /// <summary>
    /// Runs after the door has opened. The scale stages send the dish forward along the weighing
    /// spline; the fume-hood stages run it backwards and show the empty-scale string at once, while
    /// the dish is still moving.
    /// </summary>
    private void CompletedTransition()
    {
        switch (m_State)
        {
            case ColorReagentStage.MOVE_DISH_TO_MICROSCALE:
                Tween.Spline(m_DishToWeighingPlateSpline, m_Dish.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                break;
            case ColorReagentStage.MOVE_DISH_TO_FUMEHOOD1:
                Tween.Spline(m_DishToWeighingPlateSpline, m_Dish.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                SetMicroScaleText(EMPTY_MICROSCALE_VALUE, false);
                break;
            case ColorReagentStage.MOVE_DISH2_TO_MICROSCALE:
                Tween.Spline(m_Dish2ToWeighingPlateSpline, m_Dish2.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                break;
            case ColorReagentStage.MOVE_DISH2_TO_FUMEHOOD1:
                Tween.Spline(m_Dish2ToWeighingPlateSpline, m_Dish2.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                SetMicroScaleText(EMPTY_MICROSCALE_VALUE, false);
                break;
        }
    }

    /// <summary>
    /// Completes the step on both power-on and power-off.
    /// </summary>
    public void OnOffMicroScale(bool state)
    {
        if (state == true)
        {
            SetMicroScaleText(POWERON_MICROSCALE_VALUE, false);
        }
        else
        {
            SetMicroScaleText(string.Empty, false);
        }
        CompleteAction();
    }

    /// <summary>
    /// StopAllCoroutines halts every coroutine on this component, not only the weight flicker, so
    /// callers start rotations and other coroutines after this call. When the scale is off the
    /// display is blanked and the random flag is ignored.
    /// </summary>
    public void SetMicroScaleText(string value, bool random)
    {
        StopAllCoroutines(); // Random이 있을 수 있으므로 미리준비해둔다.
        if (MicroScalePowerState == true)
        {
            m_Scale_Text.text = value;
            if (random == true)
            {
                RandomWeightControl(value);
            }
        }
        else
        {
            m_Scale_Text.text = string.Empty;
        }
    }

    /// <summary>
    /// Parses the display string as the base weight using the current culture.
    /// </summary>
    private void RandomWeightControl(string text)
    {
        float waitTime = float.Parse(text);
        StartCoroutine(RandomMicroScaleWeight(waitTime, DEFAULT_MOVE_TIME, CompletedScaleWeight));
    }

    /// <summary>
    /// The eased fraction maps elapsed/t onto -90..90 degrees and takes (sin + 1) / 2: a quarter of
    /// the way in gives about 0.146, halfway gives 0.5. Only y is changed, and the door snaps to
    /// the exact end height at the finish. A door already at the end position is not animated but
    /// still triggers the callback when opening.
    /// </summary>
    IEnumerator DoorTransition(GameObject obj, bool openClose, float t, System.Action callback)
    {
        t = (t >= 0) ? t : m_DefaultTransitionTime;
        Vector3 minPosition = (!openClose) ? m_OpenPosition : m_ClosePosition;
        Vector3 maxPosition = (openClose) ? m_OpenPosition : m_ClosePosition;

        if (obj.transform.localPosition != maxPosition)
        {
            Vector3 cachePosition;

            // Waits one frame before the first step of the animation.
            yield return null;
            float elapsedTime = 0;
            float currentTime;

            while (elapsedTime < t)
            {
                currentTime = elapsedTime / t;
                currentTime = Mathf.Lerp(-90, 90, currentTime);
                currentTime = (Mathf.Sin(currentTime * Mathf.Deg2Rad) + 1) / 2;
                cachePosition = obj.transform.localPosition;
                Vector3 newPosition = Vector3.Lerp(minPosition, maxPosition, currentTime);
                cachePosition.y = newPosition.y;
                obj.transform.localPosition = cachePosition;
                yield return null;
                elapsedTime += Time.deltaTime;
            }

            cachePosition = obj.transform.localPosition;
            cachePosition.y = maxPosition.y;
            obj.transform.localPosition = cachePosition;
        }

        if (callback != null && openClose == true) callback();
    }

    /// <summary>
    /// Each pass waits 0.1 s plus one frame but adds only twice a single frame's deltaTime to the
    /// clock. At 60 fps the 1.5 s duration therefore takes about 45 passes, roughly five seconds.
    /// Each shown value is random in [origin, origin + 0.0005], e.g. 0.5600 to 0.5605, and the
    /// final text is the origin value.
    /// </summary>
    IEnumerator RandomMicroScaleWeight(float originValue, float duration, System.Action callback)
    {
        float elapsedTime = 0f;
        float rangeValue = originValue + 0.0005f;
        float calcValue = 0f;
        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime * 2;
            yield return new WaitForSeconds(MIN_LIQUIDVOLUME_TURBULENCE);
            calcValue = UnityEngine.Random.Range(originValue, rangeValue);
            m_Scale_Text.text = calcValue.ToString("N4");
            yield return null;
        }
        m_Scale_Text.text = originValue.ToString("N4");
        if (callback != null) callback();
    }

    private void CompletedScaleWeight()
    {
    }

    /// <summary>
    /// Power-on is accepted only with a beaker routed to the hot plate; otherwise the warning box
    /// shows an instruction to put a beaker on the hot plate before powering it. Power-off clears
    /// both temperature texts and, in the power-off stage, moves the camera back so that
    /// CompleteCameraMove completes the step.
    /// </summary>
    public void OnOffHotPlate(bool state)
    {
        if (state)
        {
            if (m_beaker250State != Beaker250mlState.MOVE_TO_HOTPLATE && m_beaker500State != Beaker500mlState.MOVE_TO_HOTPLATE)
            {
                m_WarningMessageBoxObj.SetActive(true);
                Text meassageObj = m_MessageTextObj.GetComponent<Text>();
                meassageObj.text = "비커를 핫플레이트에 올린 후 핫플레이트 전원을 켭니다.";
            } else 
            {               
                m_CurrentTemperatureText.GetComponent<Text>().text = HOTPLATE_ZERO_VELUE;
                m_SettingTemperatureText.GetComponent<Text>().text = HOTPLATE_DEFAULT_SET_VELUE;
                // Moves on to the dial step; heating itself is started separately through
                // HeatupHotPlateTemperature.
                SettingHotPlateTemperature();
            }
        }
        else
        {
            m_CurrentTemperatureText.GetComponent<Text>().text = string.Empty;
            m_SettingTemperatureText.GetComponent<Text>().text = string.Empty;
            if (GetStageStatus() == ColorReagentStage.POWER_OFF_HOTPLATE) MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
        }
    }

    private void SetPowderSimulationSpeed(UnityEngine.GameObject obj, float speed)
	{
		PowderParticleControll powder = obj.GetComponent<PowderParticleControll>();
		powder.SetSpeed(obj, speed);
        if (speed < 1.0f)
		{
			powder.SetGravity(obj, 0.001f);
		}
		else
		{
			powder.SetGravity(obj, 0.0009f);
		}
	}

	private void SetPowderLifeTime(UnityEngine.GameObject obj, float lifeTime)
	{
		PowderParticleControll powder = obj.GetComponent<PowderParticleControll>();
		powder.SetLifeTime(obj, lifeTime);
	}

	private void RotateSpoidObj(UnityEngine.GameObject obj, bool rotating)
	{
		if (rotating)
		{
			StartCoroutine(RotateObj(obj, new Vector3(-180, -90, 180), true, rotating, CompleteRotation));
		}
		else
		{
			StartCoroutine(RotateObj(obj, new Vector3(0f, 90, -90f), true, rotating, CompleteRotation));
		}
	}

	IEnumerator HighlightObjForSeconds(UnityEngine.GameObject obj, System.Action<UnityEngine.GameObject> callback)
	{
		yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
		callback(obj);
	}

    /// <summary>
    /// Each frame lerps from the current rotation toward the target with t = elapsed / 2, so the
    /// approach slows as the gap shrinks and lands on the target once t reaches 1, after about two
    /// seconds. The callback runs only when state is true and receives the rotating flag unchanged.
    /// </summary>
    IEnumerator RotateObj(UnityEngine.GameObject obj, Vector3 endPos, bool state, bool rotating, System.Action<UnityEngine.GameObject, bool> callback)
    {
        float elapsedTime = 0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / 2.0f);
            yield return null;
        }

        if (state == true) callback(obj, rotating);
    }

    /// <summary>
    /// Linear lerp of one scalar over totalTime; Lerp clamps t, so the last frame writes exactly
    /// endValue. Example: 0.176 to 0.224 over two seconds gives 0.2 at one second. The stage picks
    /// the liquid tint every frame, and islevel chooses between level and turbulence2.
    /// </summary>
    IEnumerator AnimateLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, System.Action callback)
    {
        float elapsedTime = 0f;
        float temp;
        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            temp = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), elapsedTime / totalTime).x;
            switch (GetStageStatus())
            {
                case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100:
                case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER25:
                    liquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 15f / 255f);
                    break;
                case ColorReagentStage.MOVE_BEAKER500_TO_FLASK500:
                    liquidVolume.liquidColor1 = new Color(1f, 1f, 0f, 15f / 255f);
                    break;
                case ColorReagentStage.MOVE_BEAKER250_TO_FLASK500:
                    liquidVolume.liquidColor1 = new Color(1f, 1f, 18f / 255f, 25f / 255f);
                    break;
            }
            if (islevel) liquidVolume.level = temp;
            else liquidVolume.turbulence2 = temp;
            yield return null;
        }
        if (callback != null) callback();
    }

    /// <summary>
    /// Follows each dish tween: the weighing stages show the dish weight and open the zero step,
    /// and the beaker stages tilt the dish so CompleteRotation can pour.
    /// </summary>
    private void CompletedDishAction(UnityEngine.GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_DISH_TO_MICROSCALE:
                SetMicroScaleText(DISH_MICROSCALE_VALUE, false);
                SetZeroButton();
                break;
            case ColorReagentStage.MOVE_DISH_TO_FUMEHOOD1:
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_DISH2_TO_MICROSCALE:
                SetMicroScaleText(DISH2_MICROSCALE_VALUE, false);
                SetZeroButton();
                break;
            case ColorReagentStage.MOVE_DISH2_TO_FUMEHOOD1:
                // With both dishes back, the weighing set is hidden, new powder instances are
                // placed in each dish, the spoon-carried ones are destroyed, and the beakers
                // appear at their starting levels beside the tongs.
                if (m_MicroSacle.activeSelf) m_MicroSacle.SetActive(false);
                if (m_MetaVanadate.activeSelf) m_MetaVanadate.SetActive(false);
                if (m_Molybdate.activeSelf) m_Molybdate.SetActive(false);
                if (m_Spoon.activeSelf) m_Spoon.SetActive(false);
                if (m_Spoon2.activeSelf) m_Spoon2.SetActive(false);

                GameObject prefab1 = Resources.Load("Prefabs/Powder_Metavanadate") as GameObject;
                m_PowderParticle_MetaVanadate_InDish = Instantiate(prefab1);
                m_PowderParticle_MetaVanadate_InDish.transform.parent = m_Dish.transform;
                m_PowderParticle_MetaVanadate_InDish.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                m_PowderParticle_MetaVanadate_InDish.transform.localPosition = new Vector3(0.0f, 0.0f, 0.002f);
                if (m_PowderParticle_MetaVanadate != null) Destroy(m_PowderParticle_MetaVanadate);

                GameObject prefab2 = Resources.Load("Prefabs/Powder_Molybdate") as GameObject;
                m_PowderParticle_Molybdate_InDish2 = Instantiate(prefab2);
                m_PowderParticle_Molybdate_InDish2.transform.parent = m_Dish2.transform;
                m_PowderParticle_Molybdate_InDish2.transform.localScale = new Vector3(1f, 1f, 1f);
                m_PowderParticle_Molybdate_InDish2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.002f);
                if (m_PowderParticle_Molybdate != null) Destroy(m_PowderParticle_Molybdate);

                m_HotPlate.SetActive(true);
                m_Beaker500mlLiquidVolume.level = FILL_BEAKER500_CURRENT_LEVEL;
                m_Beaker250mlLiquidVolume.level = FILL_BEAKER250_TARGET_LEVEL;
                m_Beaker250.SetActive(true);
                m_Beaker500.SetActive(true);
                m_TongsHandle.SetActive(true);
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_DISH_TO_BEAKER500:
                StartCoroutine(RotateObj(m_Dish, new Vector3(-180, -90, 135), true, true, CompleteRotation));
                break;
            case ColorReagentStage.MOVE_DISH2_TO_BEAKER250:
                StartCoroutine(RotateObj(m_Dish2, new Vector3(-180, -90, 135), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Caps open along their splines; the bottle caps chain into the spoon or pour steps, and
    /// closing the flask cap ends its step.
    /// </summary>
    private void CompletedCapAction(UnityEngine.GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.OPEN_METAVANADATE_CAP:
                MoveSpoonToMetaVanadate();
                break;
            case ColorReagentStage.OPEN_MOLYBDATE_CAP:
                MoveSpoonToMolybdate();
                break;
            case ColorReagentStage.OPEN_NITRICACID_CAP:
                // Lifts the cap one level up the hierarchy so it no longer follows its former
                // parent; FinalizeSubStage restores the recorded parent.
                m_NitricAcid_Cap.transform.parent = m_NitricAcid_Cap.transform.parent.transform.parent.transform;
                MoveNitricAcidToMesszylinder100ml();
                break;
            case ColorReagentStage.CLOSE_FLASK500_CAP:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Tilts the bottle over the flask; CompleteRotation then switches to the fill stage, which
    /// waits for a long press.
    /// </summary>
    private void CompletedDistilledWaterAction(UnityEngine.GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_DISTILLEDWATER_TO_FLASK:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 180, -90), true, true, CompleteRotation));
                MoveCamera(m_MoveCameraDistilledWaterObj, DEFAULT_MOVE_TIME);
                break;
        }
    }

    /// <summary>
    /// The scoop tween opens the transfer step and waits for the next click; the transfer tween
    /// tips the spoon so CompleteRotation drops the powder.
    /// </summary>
    private void CompletedSpoonAction(UnityEngine.GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_SPOON_TO_METAVANADATE:
                MoveMetaVanadateToDish();
                break;
            case ColorReagentStage.MOVE_METAVANADATE_TO_DISH:
                StartCoroutine(RotateObj(m_Spoon, new Vector3(0, 90, 110), true, true, CompleteRotation));
                break;
            case ColorReagentStage.MOVE_SPOON_TO_MOLYBDATE:
                MoveMolybdateToDish2();
                break;
            case ColorReagentStage.MOVE_MOLYBDATE_TO_DISH2:
                StartCoroutine(RotateObj(m_Spoon2, new Vector3(0, 90, 110), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Runs when a beaker arrives. The tongs are unparented first so they stop following the
    /// beaker, then TargetAnchor is moved to their current spot and the tongs spline is run
    /// backwards to the point recorded at the click. The flask stages instead rotate the beaker to
    /// Euler (0,0,0) before pouring.
    /// </summary>
    private void CompletedBeakerAction(UnityEngine.GameObject obj)
    {
        m_TongsHandle.transform.parent = m_HotPlate.transform.parent;
        switch(GetStageStatus())
        {
            case ColorReagentStage.MOVE_BEAKER500_TO_HOTPLATE:
                SplineAnchor[] beaker500Anchors1 = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in beaker500Anchors1)
                {
                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                    }
                }
                Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_HOTPLATE:
                SplineAnchor[] beaker250Anchors1 = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in beaker250Anchors1)
                {
                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                    }
                }
                Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FUMEHOOD1:
                SplineAnchor[] beaker500Anchors2 = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in beaker500Anchors2)
                {
                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                    }
                }
                Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FUMEHOOD1:
                SplineAnchor[] beaker250Anchors2 = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in beaker250Anchors2)
                {
                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                    }
                }
                Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedGloveHandAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FLASK500:
                StartCoroutine(RotateObj(m_Beaker500, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FLASK500:
                StartCoroutine(RotateObj(m_Beaker250, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// The tongs have reached the beaker and are parented to it, so the beaker spline carries both:
    /// forwards to the hot plate or backwards to the fume hood.
    /// </summary>
    private void CompletedTongsAction(UnityEngine.GameObject obj)
    {
        switch(GetStageStatus())
        {
            case ColorReagentStage.MOVE_BEAKER500_TO_HOTPLATE:
                m_TongsHandle.transform.parent = m_Beaker500.transform;
                Tween.Spline(m_Beaker500mlToHotPlateSpline, m_Beaker500.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedBeakerAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FUMEHOOD1:
                m_TongsHandle.transform.parent = m_Beaker500.transform;
                Tween.Spline(m_Beaker500mlToHotPlateSpline, m_Beaker500.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedBeakerAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_HOTPLATE:
                m_TongsHandle.transform.parent = m_Beaker250.transform;
                Tween.Spline(m_Beaker250mlToHotPlateSpline, m_Beaker250.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedBeakerAction, true);
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FUMEHOOD1:
                m_TongsHandle.transform.parent = m_Beaker250.transform;
                Tween.Spline(m_Beaker250mlToHotPlateSpline, m_Beaker250.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedBeakerAction, true);
                break;
        }
    }

    /// <summary>
    /// Runs when the tongs are back: each 500 ml move chains into the matching 250 ml move. The
    /// hot-plate pair ends with a camera move and completion, and the fume-hood pair opens the arms
    /// and swaps the hot-plate set for the nitric-acid and flask set.
    /// </summary>
    private void CompletedGloveHandAction(UnityEngine.GameObject obj)
    {
        m_TongsHandle.transform.parent = m_HotPlate.transform.parent;
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_BEAKER500_TO_HOTPLATE: 
                m_GloveHand.SetActive(false);
                MoveBeaker250mlToHotPlate();                
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_HOTPLATE:                
                m_GloveHand.SetActive(false);
                MoveCamera(m_MoveCameraHotPlateObj, DEFAULT_MOVE_TIME);
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FUMEHOOD1:
                m_GloveHand.SetActive(false);
                MoveBeaker250mlToFumeHood1();
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FUMEHOOD1:
                RotateTongs(m_Beaker250, false);
                if (m_HotPlate.activeSelf) m_HotPlate.SetActive(false);
                if (m_Dish.activeSelf) m_Dish.SetActive(false);
                if (m_Dish2.activeSelf) m_Dish2.SetActive(false);
                if (m_TongsHandle.activeSelf) m_TongsHandle.SetActive(false);
                m_NitricAcid.SetActive(true);
                if (!m_Messzylinder_NitricAcid_100ml.activeSelf) m_Messzylinder_NitricAcid_100ml.SetActive(true);
                if (!m_Messzylinder_NitricAcid_25ml.activeSelf) m_Messzylinder_NitricAcid_25ml.SetActive(true);
                // Setting the parent through transform.parent keeps the world position, so this
                // local offset is applied in the cap's original parent space before it is lifted
                // one level.
                m_Flask500_Cap.transform.localPosition = new Vector3(0.1f, 0.0f, 0.0220f);
                m_Flask500_Cap.transform.parent = m_Flask500_Cap.transform.parent.transform.parent.transform;
                m_Flask500_Cap.SetActive(true);
                m_Flask500.SetActive(true);
                m_FlaskLiquidVolume.level = FILL_FLASK500_ZERO_LEVEL;
                m_DistilledWater.SetActive(true);
                m_GloveHand.SetActive(false);
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Both nitric-acid stages tilt the bottle the same way; CompleteRotation then fills the
    /// cylinder chosen by the stage.
    /// </summary>
    private void CompletedNitricAcidAction(UnityEngine.GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100:
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER25:
                StartCoroutine(RotateObj(m_NitricAcid, new Vector3(0, 0, 90), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Shared by the flask move and both cylinder moves; the cylinder stages rotate the cylinder so
    /// CompleteRotation can pour it.
    /// </summary>
    private void CompletedFlaskAction(UnityEngine.GameObject obj)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_FLASK500_TO_DISTILLEDWATER:
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER100_TO_BEAKER500:
                StartCoroutine(RotateObj(m_Messzylinder_NitricAcid_100ml, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER25_TO_BEAKER500:
                StartCoroutine(RotateObj(m_Messzylinder_NitricAcid_25ml, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Rotation end-point for each step. The scoop stages do nothing because their tweens drive
    /// progress; the transfer and dish stages refreeze the powder and restore colliders; the pour
    /// stages chain 100 ml to 25 ml, cylinder 100 to cylinder 25, and Beaker500 to Beaker250 before
    /// completing.
    /// </summary>
    private void CompletedAnimation(UnityEngine.GameObject obj, bool rotating)
    {
        switch (GetStageStatus())
        {
            case ColorReagentStage.MOVE_SPOON_TO_METAVANADATE:
                break;
            case ColorReagentStage.MOVE_METAVANADATE_TO_DISH:
                m_Dish.GetComponent<BoxCollider>().enabled = true;
                PowderSetKinematic(m_PowderParticle_MetaVanadate, true);
                // A close runs no follow-up, since DoorTransition calls back only for openings.
                OpenCloseMicroScaleDoor(false);
                if (m_WiperObj) m_WiperObj.SetActive(true);
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_SPOON_TO_MOLYBDATE:
                break;
            case ColorReagentStage.MOVE_MOLYBDATE_TO_DISH2:
                m_Dish2.GetComponent<BoxCollider>().enabled = true;
                PowderSetKinematic(m_PowderParticle_Molybdate, true);
                OpenCloseMicroScaleDoor(false);
                if (m_Spoon2_WiperObj) m_Spoon2_WiperObj.SetActive(true);
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_DISH_TO_BEAKER500:
                PowderSetKinematic(m_PowderParticle_MetaVanadate_InDish, true);
                m_Dish.GetComponent<BoxCollider>().enabled = true;
                MoveDish2ToBeaker250ml();
                break;
            case ColorReagentStage.MOVE_DISH2_TO_BEAKER250:
                PowderSetKinematic(m_PowderParticle_Molybdate_InDish2, true);
                m_Dish2.GetComponent<BoxCollider>().enabled = true;
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100:
                MoveNitricAcidToMesszylinder25ml();
                break;
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER25:
                MoveMesszylinder100mlToBeaker500ml();
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER100_TO_BEAKER500:
                MoveMesszylinder25mlToBeaker500ml();
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER25_TO_BEAKER500:
                CompleteAction();
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FLASK500:
                MoveBeaker250mlToFlask500ml();
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FLASK500:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Pour phase of each step, reached once a vessel or spoon has finished tilting.
    /// </summary>
    private void CompleteRotation(UnityEngine.GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case ColorReagentStage.MOVE_METAVANADATE_TO_DISH:
                // The scale text goes first because SetMicroScaleText stops all coroutines; the
                // return rotation started afterwards survives. The powder is moved under the dish
                // and unfrozen so it falls, then the spoon goes back to its origin while its
                // completion lands in CompletedAnimation.
                SetMicroScaleText(METAVANADATE_MICROSCALE_VALUE, true);
                m_PowderParticle_MetaVanadate.transform.parent = m_Dish.transform;
                PowderSetKinematic(m_PowderParticle_MetaVanadate, false);
                
                SplineAnchor[] spoonToDishAnchors = m_SpoonToDishSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in spoonToDishAnchors)
                {
                    if (anchor.name == "SpoonAnchor")
                    {
                        anchor.gameObject.transform.position = m_Spoon.transform.position;
                    }
                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = m_SpoonOriginPosition;
                    }
                }
                Tween.Spline(m_SpoonToDishSpline, m_Spoon.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-90, 0, 90), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_MOLYBDATE_TO_DISH2:
                SetMicroScaleText(MOLYBDATE_MICROSCALE_VALUE, true);
                m_PowderParticle_Molybdate.transform.parent = m_Dish2.transform;
                PowderSetKinematic(m_PowderParticle_Molybdate, false);

                SplineAnchor[] spoonToDish2Anchors = m_SpoonToDish2Spline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor anchor in spoonToDish2Anchors)
                {
                    if (anchor.name == "SpoonAnchor")
                    {
                        anchor.gameObject.transform.position = m_Spoon2.transform.position;
                    }
                    if (anchor.name == "TargetAnchor")
                    {
                        anchor.gameObject.transform.position = m_Spoon2OriginPosition;
                    }
                }
                Tween.Spline(m_SpoonToDish2Spline, m_Spoon2.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Spoon2, new Vector3(-90, 0, 90), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_DISH_TO_BEAKER500:
                // Moves the powder into the beaker and unfreezes it, turns the dish collider off,
                // and lets DelayDishMove bring the dish back after one second.
                m_PowderParticle_MetaVanadate_InDish.transform.parent = m_Beaker500.transform;
                PowderSetKinematic(m_PowderParticle_MetaVanadate_InDish, false);
                m_Dish.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(DelayDishMove(1.0f));
                break;
            case ColorReagentStage.MOVE_DISH2_TO_BEAKER250:
                m_PowderParticle_Molybdate_InDish2.transform.parent = m_Beaker250.transform;
                PowderSetKinematic(m_PowderParticle_Molybdate_InDish2, false);
                m_Dish2.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(DelayDishMove(1.0f));
                break;
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100:
                m_Messzylinder100mlLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                // Fills the cylinder from empty to full over two seconds while the bottle's
                // emitter runs; the completion callback returns the bottle.
                StartCoroutine(AnimateLiquidVolume(m_Messzylinder100mlLiquidVolume, FILL_CYLINDER_ZERO_LEVEL, FILL_CYLINDER_FULL_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                m_NitricAcidEmitterObj.SetActive(true);
                LiquidFlow liquidFlow1 = m_NitricAcidEmitterObj.GetComponent<LiquidFlow>();
                liquidFlow1.Init(0.4f, 0.15f, 2);
                liquidFlow1.Show();
                break;
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER25:
                m_Messzylinder25mlLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                StartCoroutine(AnimateLiquidVolume(m_Messzylinder25mlLiquidVolume, FILL_CYLINDER_ZERO_LEVEL, FILL_CYLINDER_TARGET25_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                m_NitricAcidEmitterObj.SetActive(true);
                LiquidFlow liquidFlow2 = m_NitricAcidEmitterObj.GetComponent<LiquidFlow>();
                liquidFlow2.Init(0.4f, 0.15f, 1);
                liquidFlow2.Show();
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER100_TO_BEAKER500:
                m_Beaker500mlLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                // Two coroutines run together, but only the beaker animation carries the
                // completion callback that returns the cylinder.
                StartCoroutine(AnimateLiquidVolume(m_Messzylinder100mlLiquidVolume, FILL_CYLINDER_FULL_LEVEL, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, null));
                StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, FILL_BEAKER500_CURRENT_LEVEL, FILL_BEAKER500_TARGET200_LEVEL , COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                m_Messzylinder100mlEmitterObj.SetActive(true);
                LiquidFlow liquidFlow3 = m_Messzylinder100mlEmitterObj.GetComponent<LiquidFlow>();
                liquidFlow3.Init(0.4f, 0.15f, 2);
                liquidFlow3.Show();
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER25_TO_BEAKER500:
                m_Beaker500mlLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                StartCoroutine(AnimateLiquidVolume(m_Messzylinder25mlLiquidVolume, FILL_CYLINDER_TARGET25_LEVEL, 0, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, null));
                // The beaker rise here lasts one second while the cylinder drain lasts two, so the
                // next step starts when the beaker finishes.
                StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, FILL_BEAKER500_TARGET200_LEVEL, FILL_BEAKER500_TARGET225_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                m_Messzylinder25mlEmitterObj.SetActive(true);
                LiquidFlow liquidFlow4 = m_Messzylinder25mlEmitterObj.GetComponent<LiquidFlow>();
                liquidFlow4.Init(0.4f, 0.15f, 1);
                liquidFlow4.Show();
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FLASK500:
                m_Beaker500mlLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, FILL_BEAKER500_TARGET_LEVEL, FILL_BEAKER500_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, null));
                // The flask rises from its zero level to the 0.61 level while Beaker500 drains;
                // the flask animation's completion returns the beaker.
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK500_ZERO_LEVEL, FILL_FLASK500_TARGET225_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));
                m_Beaker500mlEmitterObj.SetActive(true);
                LiquidFlow liquidFlow5 = m_Beaker500mlEmitterObj.GetComponent<LiquidFlow>();
                liquidFlow5.Init(0.4f, 0.15f, 2);
                liquidFlow5.Show();
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FLASK500:
                m_Beaker250mlLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                m_FlaskLiquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
                StartCoroutine(AnimateLiquidVolume(m_Beaker250mlLiquidVolume, FILL_BEAKER250_TARGET_LEVEL, FILL_BEAKER250_ZERO_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, null));
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK500_TARGET225_LEVEL, FILL_FLASK500_TARGET325_LEVEL, COMMON_LIQUIDVOLUME_ANIMATION_TIME, true, CompleteAnimateLiquidVolume));                
                m_Beaker250mlEmitterObj.SetActive(true);
                LiquidFlow liquidFlow6 = m_Beaker250mlEmitterObj.GetComponent<LiquidFlow>();
                liquidFlow6.Init(0.4f, 0.15f, 2);
                liquidFlow6.Show();
                break;
            // The tilted bottle now waits for a long press; FillDistilledWaterToFlask gives it the
            // long-press component.
            case ColorReagentStage.MOVE_DISTILLEDWATER_TO_FLASK:
                FillDistilledWaterToFlask();
                break;
            case ColorReagentStage.FILL_DISTILLEDWATER_TO_FLASK:
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits the given seconds for the powder to settle, then runs the dish spline backwards and
    /// rotates the dish to Euler (-90,0,0); the rotation's completion ends the dish step.
    /// </summary>
    IEnumerator DelayDishMove(float elapse)
    {
        yield return new WaitForSeconds(elapse);
        switch(m_State)
        {
            case ColorReagentStage.MOVE_DISH_TO_BEAKER500:
                Tween.Spline(m_DishToBeaker500mlSpline, m_Dish.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null);
                StartCoroutine(RotateObj(m_Dish, new Vector3(-90, 0, 0), true, true, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_DISH2_TO_BEAKER250:
                Tween.Spline(m_Dish2ToBeaker250mlSpline, m_Dish2.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null);
                StartCoroutine(RotateObj(m_Dish2, new Vector3(-90, 0, 0), true, true, CompletedAnimation));
                break;
        }
    }

    /// <summary>
    /// Runs when a pour animation finishes: the pouring vessel is tweened back along its spline and
    /// rotated to its resting angle, and CompletedAnimation or CompletedDistilledWaterRotate
    /// decides what follows.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER100:
            case ColorReagentStage.MOVE_NITRICACID_TO_MESSZYLINDER25:
                Tween.Spline(m_NitricAcidToMesszylinderSpline, m_NitricAcid.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_NitricAcid, new Vector3(-90, 0, 90), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER100_TO_BEAKER500:
                Tween.Spline(m_MesszylinderToBeaker500mlSpline, m_Messzylinder_NitricAcid_100ml.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Messzylinder_NitricAcid_100ml, new Vector3(-90, 0, 0), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_MESSZYLINDER25_TO_BEAKER500:
                Tween.Spline(m_MesszylinderToBeaker500mlSpline, m_Messzylinder_NitricAcid_25ml.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Messzylinder_NitricAcid_25ml, new Vector3(-90, 0, 0), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_BEAKER500_TO_FLASK500:
                Tween.Spline(m_Beaker500mlToFlask500mlSpline, m_Beaker500.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Beaker500, new Vector3(-90, 0, 0), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.MOVE_BEAKER250_TO_FLASK500:
                Tween.Spline(m_Beaker250mlToFlask500mlSpline, m_Beaker250.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Beaker250, new Vector3(-90, 0, 0), true, false, CompletedAnimation));
                break;
            case ColorReagentStage.FILL_DISTILLEDWATER_TO_FLASK:
                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(false);
                HighlightObj(m_DistilledWater, false, null);
                // The highlight clear above re-adds a long-press component because the stage is
                // still the fill stage, so it is removed here.
                if (m_DistilledWater.GetComponent<ObjectLongPressManager>())
                {
                    EnableObjectsLongClickController(m_DistilledWater, false);
                }
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                Tween.Spline(m_DistilledWaterToFlaskSpline, m_DistilledWater.transform, 1, 0, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(-90, 90, 0), true, false, CompletedDistilledWaterRotate));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Settles the flask liquid and completes the fill step once the bottle has returned upright.
    /// </summary>
    private void CompletedDistilledWaterRotate(UnityEngine.GameObject obj, bool state)
    {
        switch (m_State)
        {
            case ColorReagentStage.FILL_DISTILLEDWATER_TO_FLASK:
                m_FlaskLiquidVolume.turbulence2 = 0f;
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Only the zero-button stages and hot-plate power-off finish on a camera move; other camera
    /// moves finish nothing.
    /// </summary>
    private void CompleteCameraMove()
    {
        switch (m_State)
        {
            case ColorReagentStage.SET_ZERO_MICROSCALE_BY_DISH:
            case ColorReagentStage.SET_ZERO_MICROSCALE_BY_DISH2:
                CompleteAction();
                break;
            case ColorReagentStage.POWER_OFF_HOTPLATE:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Closes the story message box first. The callback is cleared after it runs, so a callback
    /// that calls SetCallback from inside itself has its new callback cleared at once.
    /// </summary>
    private void CompleteAction()
    {
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Sets isKinematic on every Rigidbody found on the object and its active descendants; true
    /// freezes the powder grains in place and false lets them fall.
    /// </summary>
    private void PowderSetKinematic(UnityEngine.GameObject obj, bool kinematic)
    {
        Transform[] all = obj.GetComponentsInChildren<Transform>();
        Rigidbody childRB;
        foreach (Transform child in all)
        {
            childRB = child.gameObject.GetComponent<Rigidbody>();
            if(childRB)
                childRB.isKinematic = kinematic;
        }        
    }
}
