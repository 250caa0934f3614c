/*
 * Runs an interactive, step-by-step sample dissolution sequence in a Unity scene. An outside
 * caller registers a done callback with SetCallback and then calls the public step methods; each
 * step stores itself in m_State, picks the object to use and highlights it. Highlighting attaches
 * a click, long-press or hot plate temperature component to that object, and the input callbacks
 * that follow tween objects along splines, animate LiquidVolume levels or heat the hot plate.
 * Completion callbacks switch on m_State to start the next step, and the spoid and beaker
 * selection states advance through the four beakers so one step can repeat per beaker.
 * PrepareSubstage must run first: it caches the beaker LiquidVolumes and records the origin
 * transforms that FinalizeSubstage restores.
 */
using HighlightingSystem;
using LiquidVolumeFX;
using Pixelplacement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubStageAASSampleDissolution : MonoBehaviour
{
    /// <summary>
    /// m_SpoidTableOriginPosition is the selected spoid's world position, captured just before it
    /// leaves the table; the return-to-origin step uses it as the spline end, so the spoid lands
    /// where it started. m_TongsHandleOriginPosition is captured once in AddOriginTransformList and
    /// is where the tongs go back to after each beaker.
    /// </summary>
    private Vector3 m_SpoidTableOriginPosition, m_TongsHandleOriginPosition;
    /// <summary>
    /// Read from the blank beaker in PrepareSubstage. FinalizeSubstage writes it back to all four
    /// beakers, undoing the fixed colors that AnimateBeakerLiquidVolume and HeatUp apply.
    /// </summary>
    private Color m_defaultLiquidVolumeColor;
    /// <summary>
    /// Scene references assigned in the Inspector. Many are used without a null check in
    /// FinalizeSubstage and in the step methods, so an unassigned one raises an exception at the
    /// step that first touches it.
    /// </summary>
    [SerializeField] public GameObject      m_FumeHood1BlowerSwitchObj = null;
    [SerializeField] public GameObject      m_FumeHood1LampSwitchObj = null;
    [SerializeField] public GameObject      m_FumeHood1LampOnObj = null;
    [SerializeField] public GameObject      m_FumeHood1LampOffObj = null;
    [SerializeField] public GameObject      m_FumeHood1DoorObj = null;
    [SerializeField] public GameObject      m_BlankBeakerObj = null;
    [SerializeField] public GameObject      m_FirstBeakerObj = null;
    [SerializeField] public GameObject      m_SecondBeakerObj = null;
    [SerializeField] public GameObject      m_ThirdBeakerObj = null;
    [SerializeField] public GameObject      m_FirstCopperObj = null;
    [SerializeField] public GameObject      m_SecondCopperObj = null;
    [SerializeField] public GameObject      m_ThirdCopperObj = null;
    [SerializeField] public GameObject      m_WatchglassGroupObj = null;
    [SerializeField] public GameObject      m_BlankWatchglassObj = null;
    [SerializeField] public GameObject      m_FirstWatchglassObj = null;
    [SerializeField] public GameObject      m_SecondWatchglassObj = null;
    [SerializeField] public GameObject      m_ThirdWatchglassObj = null;
    /// <summary>
    /// Bottles are searched by child name in MoveToObject: the two acid bottles need
    /// "OpenCapPosition", "CloseCapPosition" and "SpoidPosition" children, and the distilled water
    /// bottle needs "SpoidPosition".
    /// </summary>
    [SerializeField] public GameObject      m_HydrochoricAcidObj = null;
    [SerializeField] public GameObject      m_HydrochoricAcidCapObj = null;
    [SerializeField] public GameObject      m_NitricAcidObj = null;
    [SerializeField] public GameObject      m_NitricAcidCapObj = null;
    [SerializeField] public GameObject      m_DistilledWaterObj = null;
    /// <summary>
    /// Spoid object names are compared against "HydrochoricAcid_Spoid", "NitricAcid_Spoid" and
    /// "DistilledWater_Spoid" in OnLongPressEvent, SpoidObiComplete and ShowHideWiperControl. Each
    /// spoid also needs a "Wiper_Position" child.
    /// </summary>
    [SerializeField] public GameObject      m_FirstSpoidObj = null;
    [SerializeField] public GameObject      m_SecondSpoidObj = null;
    [SerializeField] public GameObject      m_ThirdSpoidObj = null;
    /// <summary>
    /// While a spoid is away from the table, ShowHideWiperControl hides the matching wiper and
    /// moves it to that spoid's Wiper_Position. The first wiper pairs with the hydrochloric acid
    /// spoid, the second with nitric acid and the third with distilled water.
    /// </summary>
    [SerializeField] public GameObject      m_FirstWiperObj = null;
    [SerializeField] public GameObject      m_SecondWiperObj = null;
    [SerializeField] public GameObject      m_ThirdWiperObj = null;
    /// <summary>
    /// OpenTongs and CloseTongs rotate the left and right handle parts. The handle itself is
    /// reparented to each beaker while it carries that beaker.
    /// </summary>
    [SerializeField] public GameObject      m_TongsHandleObj = null;
    [SerializeField] public GameObject      m_TongsHandleLeftObj = null;
    [SerializeField] public GameObject      m_TongsHandleRightObj = null;
    /// <summary>
    /// The hot plate needs children named "BlankBeakerPosition", "FirstBeakerPosition",
    /// "SecondBeakerPosition" and "ThirdBeakerPosition", which MoveToObject picks by the current
    /// beaker selection.
    /// </summary>
    [SerializeField] public GameObject      m_HotPlateObj = null;
    [SerializeField] public GameObject      m_HotPlatePowerButtonObj = null;
    [SerializeField] public GameObject      m_HotPlateTemperatureDialObj = null;
    /// <summary>
    /// HeatUp reads both texts with float.Parse, so both must hold numbers when heating starts.
    /// HotPlateTemperatureInit(true) writes "0" and "200" into them during the power-on click.
    /// </summary>
    [SerializeField] public Text            m_HotPlateCurrentTemperatureText = null;
    [SerializeField] public Text            m_HotPlateSettingTemperatureText = null;
    [SerializeField] public AudioSource     m_FumeHood1_Blower_AudioSource = null;
    [SerializeField] public AudioSource     m_HotPlate_PowerButton_AudioSource = null;
    /// <summary>
    /// At runtime MoveToObject rewrites the children named "StartAnchor" and "EndAnchor" before
    /// every tween. Several steps share one spline: the cap spline serves both bottles for opening
    /// and closing, and the spoid-to-beaker spline also carries spoids back to the bottles.
    /// </summary>
    [SerializeField] public Spline          m_HydrochoricAcidCapOpenSpline = null;
    [SerializeField] public Spline          m_SpoidToHydrochoricAcidSpline = null;
    [SerializeField] public Spline          m_SpoidToBeakerSpline = null;
    [SerializeField] public Spline          m_SpoidToOriginPositionSpline = null;
    [SerializeField] public Spline          m_WatchGlassToBeakerSpline = null;
    [SerializeField] public Spline          m_TongsHandleToBeakerSpline = null;
    [SerializeField] public Spline          m_BeakerToHotPlateSpline = null;
    /// <summary>
    /// ShowHideLabel shows these while LeftAlt is held.
    /// </summary>
    [SerializeField] public GameObject[]    m_LabelObjectList = null;
    /// <summary>
    /// One message box serves two cases: the warning for a bad drop position and the notice when
    /// dissolution finishes. Its button is wired to OnClickWarningPopupCloseButton in
    /// PrepareSubstage.
    /// </summary>
    [SerializeField] public GameObject      m_WarningMessageBoxObj = null;
    [SerializeField] public Text            m_MessageText = null;
    [SerializeField] public Button          m_MessageButton = null;
    /// <summary>
    /// An emitter is switched on when a spoid is squeezed over a beaker, and SpoidObiComplete
    /// switches it off when the spoid drain animation ends.
    /// </summary>
    [SerializeField] public GameObject      m_HydrochoricAcidSpoidEmitterObj = null;
    [SerializeField] public GameObject      m_NitricAcidSpoidEmitterObj = null;
    [SerializeField] public GameObject      m_DistilledWaterSpoidEmitterObj = null;
    /// <summary>
    /// Shown from the click on a beaker in the tongs step until the tongs are back at their origin.
    /// </summary>
    [SerializeField] public GameObject      m_GlovehandsTongsObj = null;

    /// <summary>
    /// Step currently in progress. CompleteHighLight, OnClickEvent, OnLongPressEvent, MoveToObject,
    /// MoveToCompleted and CompleteAnimateLiquidVolume all switch on it, so a new step needs a case
    /// in each of them that it passes through.
    /// </summary>
    enum SAMPLEDISSOLUTIONSTATE
    {
        PREPARE_SUBSTAGE,
        OPEN_HYDROCHORICACID_CAP,
        MOVETO_SPOID_TO_HYDROCHORICACID,
        SPOID_HYDROCHORICACID_PRESS,
        SPOID_HYDROCHORICACID_RELEASE,
        MOVETO_SPOID_TO_BEAKER,
        SPOID_BEAKER_PRESS,
        SPOID_BEAKER_RELEASE,
        MOVETO_BEAKER_SPOID_TO_HYDROCHORICACID,
        MOVETO_SPOID_TO_ORIGIN_POSITION,
        OPEN_NITRICACID_CAP,
        MOVETO_SPOID_TO_NITRICACID,
        MOVETO_BEAKER_SPOID_TO_NITRICACID,
        MOVETO_SPOID_TO_DISTILLEDWATER,
        MOVETO_BEAKER_SPOID_TO_DISTILLEDWATER,
        CLOSE_WATCHGLASS,
        CLOSE_HYDROCHORICACID_CAP,
        CLOSE_NITRICACID_CAP,
        MOVETO_TONGSHANDLE_TO_BEAKER,
        MOVETO_BEAKER_TO_HOTPLATE,
        MOVETO_TONGSHANDLE_TO_ORIGIN_POSITION,
        HOTPLATE_POWER_ON,
        SET_HOTPLATE_TEMPERATURE,
        HOTPLATE_POWER_OFF,
        FINALIZE_SUBSTAGE,
    }

    /// <summary>
    /// Advanced by UpdateSelectBeakerState as NONE → BLANK → FIRST → SECOND → THIRD → NONE. The
    /// same value chooses the beaker, its watch glass and its hot plate slot.
    /// </summary>
    enum SELECTBEAKERSTATE
    {
        NONE,
        BLANK,
        FIRST,
        SECOND,
        THIRD,
    }    

    /// <summary>
    /// Advanced by UpdateSelectSpoidState as NONE → FIRST → SECOND → THIRD → NONE. When a spoid has
    /// to refill, UpdateBeakerLiquidVolumeState sends FIRST back to the hydrochloric acid bottle,
    /// SECOND to the nitric acid bottle and THIRD to distilled water.
    /// </summary>
    enum SELECTSPOIDSTATE
    {
        NONE,
        FIRST,
        SECOND,
        THIRD,
    }

    /// <summary>
    /// Press cycle NONE → PRESS → RELEASE → NONE. A long press moves it to PRESS, letting go moves
    /// it to RELEASE, and finishing the spoid or beaker fill returns it to NONE.
    /// </summary>
    enum SPOIDSTATE
    {
        NONE,
        PRESS,
        RELEASE,
    }
    
    /// <summary>
    /// Set by SetCallback. DelayedAction calls it once and clears it, so each chain the caller
    /// starts needs a fresh SetCallback before its CompleteAction runs.
    /// </summary>
    private UnityAction                             m_DoneAction = null;
    /// <summary>
    /// CompleteHighLight attaches click, press or temperature components only while this is true.
    /// When it is false, highlighted objects get no input handler.
    /// </summary>
    private bool                                    m_InteractionMode = true;

    /// <summary>
    /// Filled by AddOriginTransformList and replayed by FinalizeSubstage to put objects back where
    /// they began.
    /// </summary>
    private List<ObjectOriginTransform>             m_OriginTransformList = new List<ObjectOriginTransform>();

    private SAMPLEDISSOLUTIONSTATE                  m_State = SAMPLEDISSOLUTIONSTATE.PREPARE_SUBSTAGE;
    private SELECTBEAKERSTATE                       m_SelectBeakerState = SELECTBEAKERSTATE.NONE;
    private SELECTSPOIDSTATE                        m_SelectSpoidState = SELECTSPOIDSTATE.NONE;
    private SPOIDSTATE                              m_SpoidState = SPOIDSTATE.NONE;

    /// <summary>
    /// Set when a beaker's fill animation ends. UpdateBeakerLiquidVolumeState needs this flag and
    /// SPOIDSTATE.RELEASE together, so whichever comes last moves the sequence on: the end of the
    /// animation or the user letting go.
    /// </summary>
    private bool                                    m_BeakerAnimationLiquidVolumeComplete = false;
    /// <summary>
    /// Object the current step works on. Callbacks act on this field rather than on the object
    /// passed to them; OnClickEvent, for instance, unhighlights this one whatever was clicked.
    /// </summary>
    private GameObject                              m_CurrentUseObject = null;
    /// <summary>
    /// Remembered so FinalizeSubstage can switch off a highlight left on by an interrupted step.
    /// </summary>
    private GameObject                              m_CurrentHighlightObject = null;
    private LiquidVolume                            m_BlankBeakerLiquidVolume = null;
    private LiquidVolume                            m_FirstBeakerLiquidVolume = null;
    private LiquidVolume                            m_SecondBeakerLiquidVolume = null;
    private LiquidVolume                            m_ThirdBeakerLiquidVolume = null;
    /// <summary>
    /// One second. It is used as the duration of the spoid fill, the spoid drain and the beaker
    /// fill animations.
    /// </summary>
    private float                                   m_CapOpenTime = 1.0f;
    /// <summary>
    /// Level that FinalizeSubstage writes back into every beaker and spoid LiquidVolume.
    /// </summary>
    private float                                   m_defaultLiquidVolumeLevel = 0f;
    /// <summary>
    /// Passed to LiquidFlow.Init together with OK_LIQUIDVOLUME_TIME whenever a spoid emitter
    /// starts.
    /// </summary>
    private const float                             m_SpoidObiStartLifeSpanTime = 0.2f;
    private const float                             m_SpoidObiEndLifeSpan = 0.05f;
    /// <summary>
    /// Total HeatUp time in seconds, counted from the start of heating, so the temperature ramp is
    /// included in it.
    /// </summary>
    private const float                             COPPER_DISSOLUTION_TIME = 10f;
    /// <summary>
    /// Wait used by HighlightObjForSeconds.
    /// </summary>
    private const float                             MAX_HIGHLIGHT_TIME = 1.5f;
    /// <summary>
    /// Tween duration that TweenMoveTo and TweenReverseMoveTo use when elapse is 0.
    /// </summary>
    private const float                             MAX_TRANSITION_TIME = 1.5f;
    /// <summary>
    /// Duration used by RotateObj. HeatUp also uses it as the ramp time, climbing at target/1.5
    /// degrees per second, which is about 133 per second for 200.
    /// </summary>
    private const float                             MAX_ROTATION_TIME = 1.5f;
    private const float                             FILL_MASSFLASK_FULLLEVEL = 0.421f;
    /// <summary>
    /// Spoid level after drawing liquid. Each squeeze into a beaker raises the beaker's level by
    /// FILL_BEAKER_FULLLEVEL, 0.05, above whatever it held before.
    /// </summary>
    private const float                             FILL_SPOID_FULLLEVEL = 0.3f;
    private const float                             FILL_BEAKER_FULLLEVEL = 0.05f;
    /// <summary>
    /// Turbulence applied to all beakers while heating. The minimum, 0, also serves as the end
    /// level when a spoid is drained.
    /// </summary>
    private const float                             MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    private const float                             MIN_LIQUIDVOLUME_TURBULENCE = 0f;
    /// <summary>
    /// Display strings written by HotPlateTemperatureInit. HeatUp parses them back as the start and
    /// target temperatures.
    /// </summary>
    private const string                            HOTPLATE_ZERO_VELUE = "0";
    private const string                            HOTPLATE_DEFAULT_SET_VELUE = "200";
    private const float                             OK_LIQUIDVOLUME_TIME = 4;

    private void Update()
    {
        // Label toggling works only while the story outline is the one named here. Holding LeftAlt
        // shows the labels and releasing it hides them again.
        if (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName == "SampleDissolution")
        {
            if (Input.GetKeyDown(KeyCode.LeftAlt))
            {                
                ShowHideLabel(true);
            }

            if (Input.GetKeyUp(KeyCode.LeftAlt))
            {
                ShowHideLabel(false);
            }
        }
    }

    /// <summary>
    /// Resets every selection and press state to NONE, so the first UpdateSelectSpoidState gives
    /// FIRST and the first UpdateSelectBeakerState gives BLANK. It also sets up the fume hood, the
    /// popup listener, the origin snapshot and the beaker LiquidVolume cache, in that order.
    /// </summary>
    public void PrepareSubstage()
    {        
        m_State = SAMPLEDISSOLUTIONSTATE.PREPARE_SUBSTAGE;
        m_SelectBeakerState = SELECTBEAKERSTATE.NONE;
        m_SelectSpoidState = SELECTSPOIDSTATE.NONE;
        m_SpoidState = SPOIDSTATE.NONE;
        InitializeFumeHood(true);
        if (m_MessageButton)
        {
            // Added here and removed in FinalizeSubstage. Pair each PrepareSubstage with a
            // FinalizeSubstage so the button holds a single listener.
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        }
        // Must run while objects still sit at their start positions, because the transforms read
        // now are what FinalizeSubstage restores.
        AddOriginTransformList();

        if (m_BlankBeakerObj)
        {
            m_BlankBeakerLiquidVolume = m_BlankBeakerObj.GetComponentInChildren<LiquidVolume>();
            // The default color is read only when the blank beaker is assigned; otherwise it stays
            // at Color's default value.
            m_defaultLiquidVolumeColor = m_BlankBeakerLiquidVolume.liquidColor1;

        }

        if (m_FirstBeakerObj)
        {
            m_FirstBeakerLiquidVolume = m_FirstBeakerObj.GetComponentInChildren<LiquidVolume>();
        }

        if (m_SecondBeakerObj)
        {
            m_SecondBeakerLiquidVolume = m_SecondBeakerObj.GetComponentInChildren<LiquidVolume>();
        }

        if (m_ThirdBeakerObj)
        {
            m_ThirdBeakerLiquidVolume = m_ThirdBeakerObj.GetComponentInChildren<LiquidVolume>();
        }
    }

    /// <summary>
    /// Abandons whatever step is running and puts the scene back to its start: it stops coroutines
    /// and tweens, clears highlights and texts, resets liquids, copper scale and transforms, and
    /// closes the fume hood.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.FINALIZE_SUBSTAGE;
        m_SelectBeakerState = SELECTBEAKERSTATE.NONE;
        m_SelectSpoidState = SELECTSPOIDSTATE.NONE;
        m_SpoidState = SPOIDSTATE.NONE;

        if (m_MessageButton)
        {
            m_MessageButton.onClick.RemoveListener(OnClickWarningPopupCloseButton);
        }        

        // Only an object that is still highlighted is switched off, because HighlightObj
        // dereferences its argument.
        if (m_CurrentHighlightObject != null)
        {
            HighlightObj(m_CurrentHighlightObject, false, null);
        }

        m_HotPlateCurrentTemperatureText.text = string.Empty;
        m_HotPlateSettingTemperatureText.text = string.Empty;

        // Stopping coroutines and tweens before the resets below keeps a running animation from
        // writing over the restored levels and positions on a later frame.
        StopAllCoroutines();
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();
        m_FumeHood1_Blower_AudioSource.Stop();

        if (m_WarningMessageBoxObj != null)
        {
            m_WarningMessageBoxObj.SetActive(false);
        }

        // Closing a watch glass makes it a child of its beaker. Putting it back under the group
        // first lets the position restore below act on it on its own.
        m_BlankWatchglassObj.transform.parent = m_WatchglassGroupObj.transform;
        m_FirstWatchglassObj.transform.parent = m_WatchglassGroupObj.transform;
        m_SecondWatchglassObj.transform.parent = m_WatchglassGroupObj.transform;
        m_ThirdWatchglassObj.transform.parent = m_WatchglassGroupObj.transform;

        // Undoes the beaker fills, the turbulence and smoke started by HeatUp, and the colors set
        // during filling and heating, for each of the four beakers.
        m_BlankBeakerLiquidVolume.level = m_defaultLiquidVolumeLevel;
        m_BlankBeakerLiquidVolume.turbulence2 = 0.0f;
        m_BlankBeakerLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
        m_BlankBeakerLiquidVolume.smokeEnabled = false;

        m_FirstBeakerLiquidVolume.level = m_defaultLiquidVolumeLevel;
        m_FirstBeakerLiquidVolume.turbulence2 = 0.0f;
        m_FirstBeakerLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
        m_FirstBeakerLiquidVolume.smokeEnabled = false;

        m_SecondBeakerLiquidVolume.level = m_defaultLiquidVolumeLevel;
        m_SecondBeakerLiquidVolume.turbulence2 = 0.0f;
        m_SecondBeakerLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
        m_SecondBeakerLiquidVolume.smokeEnabled = false;

        m_ThirdBeakerLiquidVolume.level = m_defaultLiquidVolumeLevel;
        m_ThirdBeakerLiquidVolume.turbulence2 = 0.0f;
        m_ThirdBeakerLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
        m_ThirdBeakerLiquidVolume.smokeEnabled = false;

        // HeatUp shrinks the copper pieces to zero scale; here they get their unit scale back.
        m_FirstCopperObj.transform.localScale = Vector3.one;
        m_SecondCopperObj.transform.localScale = Vector3.one;
        m_ThirdCopperObj.transform.localScale = Vector3.one;

        // Spoids can be left partly filled if a step was interrupted, so their levels go back to
        // the default.
        m_FirstSpoidObj.GetComponentInChildren<LiquidVolume>().level = m_defaultLiquidVolumeLevel;
        m_SecondSpoidObj.GetComponentInChildren<LiquidVolume>().level = m_defaultLiquidVolumeLevel;
        m_ThirdSpoidObj.GetComponentInChildren<LiquidVolume>().level = m_defaultLiquidVolumeLevel;

        // Restores the world position and Euler angles recorded by AddOriginTransformList.
        foreach (ObjectOriginTransform objectOriginTransform in m_OriginTransformList)
        {
            objectOriginTransform.Object.transform.position = objectOriginTransform.Position;
            objectOriginTransform.Object.transform.eulerAngles = objectOriginTransform.EulerAngle;
        }

        // Wipers are hidden while a spoid is away from the table, so they are shown again in case
        // finalizing interrupted that.
        m_FirstWiperObj.SetActive(true);
        m_SecondWiperObj.SetActive(true);
        m_ThirdWiperObj.SetActive(true);

        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        // The fume hood is closed last, after every object has been reset.
        InitializeFumeHood(false);
    }

    /// <summary>
    /// Entry point of the hydrochloric acid chain. A click on the cap moves it to the bottle's
    /// OpenCapPosition, and MoveToCompleted then calls MoveFirstSpoidToHydrochoricacid.
    /// </summary>
    public void OpenHydrochoricacidCap()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.OPEN_HYDROCHORICACID_CAP;
        m_CurrentUseObject = m_HydrochoricAcidCapObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// The only entry step that advances the spoid selection, NONE → FIRST on a fresh substage. The
    /// nitric acid and distilled water steps do not advance it; they rely on the return-to-origin
    /// step having done so.
    /// </summary>
    public void MoveFirstSpoidToHydrochoricacid()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_HYDROCHORICACID;
        UpdateSelectSpoidState();
        m_CurrentUseObject = GetSelectSpoid();
        // Captured before the spoid moves, so the return spline ends at this exact table spot.
        m_SpoidTableOriginPosition = m_CurrentUseObject.transform.position;
        // The opened cap is taken off the bottle and made its sibling; CloseHydrochoriAcidCap
        // makes it a child of the bottle again before tweening it shut.
        m_HydrochoricAcidCapObj.transform.parent = m_HydrochoricAcidObj.transform.parent;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Shared press step for every spoid at every bottle: MoveToCompleted calls it after any spoid
    /// reaches any bottle, including refills. CompleteHighLight gives the spoid a long-press
    /// component.
    /// </summary>
    public void FirstSpoidHydrochoricacidPress()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.SPOID_HYDROCHORICACID_PRESS;
        m_CurrentUseObject = GetSelectSpoid();        
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Fills the spoid from level 0 to 0.3 over 1 s. CompleteAnimateLiquidVolume then resets the
    /// press state and moves on to the next beaker.
    /// </summary>
    public void FirstSpoidHydrochoricacidRelease()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.SPOID_HYDROCHORICACID_RELEASE;
        m_CurrentUseObject = GetSelectSpoid();
        StartCoroutine(AnimateSpoidLiquidVolume(m_CurrentUseObject, 0f, FILL_SPOID_FULLLEVEL, m_CapOpenTime, true, CompleteAnimateLiquidVolume));
    }

    /// <summary>
    /// Advances the beaker selection each time the spoid has been filled: BLANK on the first pass,
    /// then FIRST, SECOND and THIRD. A click on the highlighted beaker then moves the spoid to that
    /// beaker's SpoidPosition.
    /// </summary>
    public void MoveFirstSpoidToBeaker()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_BEAKER;
        UpdateSelectBeakerState();
        m_CurrentUseObject = GetSelectBeaker();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void FirstSpoidBeakerPress()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.SPOID_BEAKER_PRESS;
        m_CurrentUseObject = GetSelectSpoid();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Called when the user lets go over a beaker. If the beaker fill has already finished,
    /// UpdateBeakerLiquidVolumeState advances at once; otherwise CompleteAnimateLiquidVolume
    /// advances when the fill ends.
    /// </summary>
    public void FirstSpoidBeakerRelease()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.SPOID_BEAKER_RELEASE;
        m_CurrentUseObject = GetSelectSpoid();
        UpdateBeakerLiquidVolumeState();        
    }
    
    /// <summary>
    /// Refill step: the bottle is highlighted, a click moves the spoid back to the bottle's
    /// SpoidPosition, and MoveToCompleted returns to the press step.
    /// </summary>
    public void MoveBeakerSpoideToHydrochoricacid()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_HYDROCHORICACID;
        m_CurrentUseObject = m_HydrochoricAcidObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Reached from UpdateBeakerLiquidVolumeState only after the THIRD beaker. It moves straight
    /// along the origin spline with no highlight or click.
    /// </summary>
    public void MoveFirstSpoidToOriginPosition()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_ORIGIN_POSITION;
        m_CurrentUseObject = GetSelectSpoid();
        MoveToObject();
    }

    /// <summary>
    /// Entry point of the nitric acid chain. It runs on the same click, spline and callback path as
    /// the hydrochloric acid cap.
    /// </summary>
    public void OpenNitricAcidCap()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.OPEN_NITRICACID_CAP;
        m_CurrentUseObject = m_NitricAcidCapObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Works on whatever spoid is selected, which is SECOND after the hydrochloric acid chain has
    /// returned its spoid to the table.
    /// </summary>
    public void MoveSecondSpoidToNitricacid()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_NITRICACID;
        m_CurrentUseObject = GetSelectSpoid();
        m_SpoidTableOriginPosition = m_CurrentUseObject.transform.position;
        m_NitricAcidCapObj.transform.parent = m_NitricAcidObj.transform.parent;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveBeakerSpoideToNitricacid()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_NITRICACID;
        m_CurrentUseObject = m_NitricAcidObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Expects the spoid selection to be THIRD, which it becomes after the nitric acid chain
    /// returns its spoid.
    /// </summary>
    public void MoveThirdSpoidToDistilledWater()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_DISTILLEDWATER;
        m_CurrentUseObject = GetSelectSpoid();
        m_SpoidTableOriginPosition = m_CurrentUseObject.transform.position;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveBeakerSpoideToDistilledWater()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_DISTILLEDWATER;
        m_CurrentUseObject = m_DistilledWaterObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Advances the beaker selection and moves that beaker's watch glass onto it. MoveToCompleted
    /// calls this again until THIRD is done, so starting from NONE it runs four times, then the
    /// cap-closing steps follow.
    /// </summary>
    public void CloseWatchglass()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.CLOSE_WATCHGLASS;
        UpdateSelectBeakerState();
       
        m_CurrentUseObject = GetSelectWatchGlass();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void CloseHydrochoriAcidCap()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.CLOSE_HYDROCHORICACID_CAP;
        m_CurrentUseObject = m_HydrochoricAcidCapObj;
        // Reparented before the reverse tween, so the closed cap ends up as the bottle's child,
        // matching its recorded origin parent.
        m_HydrochoricAcidCapObj.transform.parent = m_HydrochoricAcidObj.transform;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void CloseNitricAcidCap()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.CLOSE_NITRICACID_CAP;
        m_CurrentUseObject = m_NitricAcidCapObj;
        m_NitricAcidCapObj.transform.parent = m_NitricAcidObj.transform;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Advances the beaker selection. Each loop carries one beaker to the hot plate and brings the
    /// tongs back; MoveToCompleted repeats the loop until THIRD and then completes, leaving the
    /// selection at THIRD.
    /// </summary>
    public void MoveTongsHandleToBeaker()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_BEAKER;
        UpdateSelectBeakerState();

        m_CurrentUseObject = GetSelectBeaker();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// No highlight or click: the beaker, now the tongs' parent, is tweened straight to its hot
    /// plate slot.
    /// </summary>
    public void MoveBeakerToHotPlate()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_TO_HOTPLATE;
        m_CurrentUseObject = GetSelectBeaker();
        MoveToObject();
    }

    /// <summary>
    /// Still works on the selected beaker, but MoveToObject moves only the tongs back toward their
    /// origin.
    /// </summary>
    public void MoveTongsHandleToOriginPosition()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_ORIGIN_POSITION;
        m_CurrentUseObject = GetSelectBeaker();
        MoveToObject();
    }

    /// <summary>
    /// The power button click plays the sound, sets the display to 0 and 200, and goes straight to
    /// SetHotPlateTemperature without calling the done action.
    /// </summary>
    public void HotPlatePowerOn()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.HOTPLATE_POWER_ON;
        m_CurrentUseObject = m_HotPlatePowerButtonObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }
    
    /// <summary>
    /// CompleteHighLight attaches a HotPlateTemperatureControl to the dial.
    /// HeatupHotPlateTemperature acts only while this state is current.
    /// </summary>
    public void SetHotPlateTemperature()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.SET_HOTPLATE_TEMPERATURE;
        m_CurrentUseObject = m_HotPlateTemperatureDialObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Clicking the button again clears the display, stops the bubbling and smoke, and completes
    /// the chain.
    /// </summary>
    public void HotPlatePowerOff()
    {
        m_State = SAMPLEDISSOLUTIONSTATE.HOTPLATE_POWER_OFF;
        m_CurrentUseObject = m_HotPlatePowerButtonObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /// <summary>
    /// Sets enabled and tween on every Highlighter under obj, and records or clears
    /// m_CurrentHighlightObject. It then calls the callback at once with obj; in the step methods
    /// that callback is CompleteHighLight, so input components are attached during this same call.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        Highlighter[] highlighterList = obj.GetComponentsInChildren<Highlighter>();

        foreach (Highlighter highlighter in highlighterList)
        {
            highlighter.enabled = enable ? true : false;
            highlighter.tween = enable ? true : false;
        }

        if (enable)
        {
            m_CurrentHighlightObject = obj;
        }
        else
        {
            m_CurrentHighlightObject = null;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// Attaches the input each step waits for: a long-press component for the two press states, the
    /// temperature control for the dial, and a click component for the other listed states. It also
    /// enables the object's MeshCollider, adding one if missing. Unlisted states, such as the
    /// release and return steps, advance by animation and get nothing.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        if (m_InteractionMode)
        {
            switch (m_State)
            {
                case SAMPLEDISSOLUTIONSTATE.OPEN_HYDROCHORICACID_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_HYDROCHORICACID:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.SPOID_HYDROCHORICACID_PRESS:
                    AddSubStageObjectLongPressControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                
                case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_BEAKER:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.SPOID_BEAKER_PRESS:
                    AddSubStageObjectLongPressControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_HYDROCHORICACID:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.OPEN_NITRICACID_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_NITRICACID:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_NITRICACID:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_DISTILLEDWATER:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_DISTILLEDWATER:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.CLOSE_WATCHGLASS:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.CLOSE_HYDROCHORICACID_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.CLOSE_NITRICACID_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_BEAKER:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.HOTPLATE_POWER_ON:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.SET_HOTPLATE_TEMPERATURE:
                    ADDHotPlateTemperatureControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;

                case SAMPLEDISSOLUTIONSTATE.HOTPLATE_POWER_OFF:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
            }
        }
    }
     
    /// <summary>
    /// Drag-drop callback registered through AddSubStageObjectDragControl, where obj is the drop
    /// target. A target whose name does not contain "AAS_Table_Dummy" shows the warning and
    /// returns, leaving the dragged object highlighted; an accepted drop unhighlights it and
    /// completes the step.
    /// </summary>
    public void CompleteDragAction(GameObject obj, GameObject dragObj)
    {
        if (obj.name.Contains("AAS_Table_Dummy") == false)
        {
            m_WarningMessageBoxObj.SetActive(true);
            if (m_MessageText)
            {
                m_MessageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
            }
            return;
        }

        HighlightObj(dragObj, false, null);
        CompleteAction();
    }

    public void OnClickEvent(GameObject obj)
    {
        // The highlight is removed from m_CurrentUseObject before the switch, so even states with
        // no case below lose it.
        HighlightObj(m_CurrentUseObject, false, null);        

        // For each movement state the object's click component is removed before MoveToObject
        // starts the tween, leaving the object without a click handler while it moves.
        switch(m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.OPEN_HYDROCHORICACID_CAP:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_HYDROCHORICACID:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_BEAKER:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_HYDROCHORICACID:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.OPEN_NITRICACID_CAP:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_NITRICACID:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_NITRICACID:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_DISTILLEDWATER:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_DISTILLEDWATER:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_WATCHGLASS:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_HYDROCHORICACID_CAP:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_NITRICACID_CAP:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_BEAKER:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                // The glove tongs appear before the tongs handle starts moving toward the beaker.
                m_GlovehandsTongsObj.SetActive(true);
                MoveToObject();
                break;

            case SAMPLEDISSOLUTIONSTATE.HOTPLATE_POWER_ON:                
                m_HotPlate_PowerButton_AudioSource.Play();
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                // Writes "0" and "200" to the display; HeatUp later needs them to parse as
                // numbers.
                HotPlateTemperatureInit(true);
                SetHotPlateTemperature();
                break;

            case SAMPLEDISSOLUTIONSTATE.HOTPLATE_POWER_OFF:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                // Power off clears the display and calms the liquids. Copper scale, beaker levels
                // and colors stay as heating left them until FinalizeSubstage runs.
                HotPlateTemperatureInit(false);
                SampleCoolDown();
                CompleteAction();
                break;
        }
    }
    
    /// <summary>
    /// longPressed true starts a squeeze and false ends it. The release branch acts only from
    /// PRESS, so a release without a preceding long press changes nothing and keeps the long-press
    /// component in place.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        switch (m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.SPOID_HYDROCHORICACID_PRESS:
                if (longPressed)
                {
                    UpdateSpoidState();
                    HighlightObj(obj, false, null);
                }
                else
                {
                    if (m_SpoidState == SPOIDSTATE.PRESS)
                    {                    
                        UpdateSpoidState();
                        // Removing the long-press component on release means the object no longer
                        // reacts to presses until a later press step adds a component again.
                        Destroy(obj.GetComponent<ObjectLongPressManager>());
                        FirstSpoidHydrochoricacidRelease();
                    }
                }
                break;

            case SAMPLEDISSOLUTIONSTATE.SPOID_BEAKER_PRESS:
                // Squeezing over a beaker: the spoid drains from 0.3 to 0 while the beaker level
                // rises by 0.05, both over 1 s and side by side. Only the beaker animation reports
                // back through CompleteAnimateLiquidVolume.
                if (longPressed)
                {
                    UpdateSpoidState();
                    HighlightObj(obj, false, null);
                    LiquidFlow obiScript = null;

                    // The emitter is picked by spoid name. With any other name obiScript stays
                    // null and the Init call below throws.
                    switch (obj.name)
                    {
                        case "HydrochoricAcid_Spoid":
                            m_HydrochoricAcidSpoidEmitterObj.SetActive(true);
                            obiScript = m_HydrochoricAcidSpoidEmitterObj.GetComponentInChildren<LiquidFlow>();
                            break;

                        case "NitricAcid_Spoid":
                            m_NitricAcidSpoidEmitterObj.SetActive(true);
                            obiScript = m_NitricAcidSpoidEmitterObj.GetComponentInChildren<LiquidFlow>();
                            break;

                        case "DistilledWater_Spoid":
                            m_DistilledWaterSpoidEmitterObj.SetActive(true);
                            obiScript = m_DistilledWaterSpoidEmitterObj.GetComponentInChildren<LiquidFlow>();
                            break;
                    }

                    obiScript.Init(m_SpoidObiStartLifeSpanTime, m_SpoidObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                    obiScript.Show();                    
                    // This call passes null as the completion callback and SpoidObiComplete as the
                    // object callback, so its end only hides the emitter; moving on is left to the
                    // beaker animation.
                    StartCoroutine(AnimateSpoidLiquidVolume(m_CurrentUseObject, FILL_SPOID_FULLLEVEL, MIN_LIQUIDVOLUME_TURBULENCE, m_CapOpenTime, true, null, SpoidObiComplete));
                    StartCoroutine(AnimateBeakerLiquidVolume(GetSelectBeaker(), MIN_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER_FULLLEVEL, m_CapOpenTime, true, CompleteAnimateLiquidVolume));
                }
                else
                {
                    if (m_SpoidState == SPOIDSTATE.PRESS)
                    {
                        UpdateSpoidState();
                        Destroy(obj.GetComponent<ObjectLongPressManager>());
                        FirstSpoidBeakerRelease();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Acts only in SET_HOTPLATE_TEMPERATURE, and each call in that state starts another HeatUp
    /// coroutine.
    /// </summary>
    public void HeatupHotPlateTemperature()
    {
        switch (m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.SET_HOTPLATE_TEMPERATURE:
                StartCoroutine(HeatUp(COPPER_DISSOLUTION_TIME, CompleteTemperature, CompleteHeatUp));
                break;
        }
    }

    public void OnClickWarningPopupCloseButton()
    {
        // Dismissing completes the step only after heating, when the state is
        // SET_HOTPLATE_TEMPERATURE. A dismissed drop warning leaves the step waiting for a valid
        // drop.
        m_WarningMessageBoxObj.SetActive(false);

        switch (m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.SET_HOTPLATE_TEMPERATURE:
                CompleteAction();
                break;
        }
    }

    public void SetCallback(UnityAction doneAction)
    {
        // Replaces any callback still pending, so only the most recent one runs.
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// true sets both switches to z 45°, shows the lamp-on object and slides the door to local z
    /// 0.6; false sets z 135°, shows the lamp-off object and closes the door to z 0.
    /// </summary>
    private void InitializeFumeHood(bool state)
    {
        if (state)
        {
            m_FumeHood1BlowerSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 45));
            m_FumeHood1LampSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 45));
            m_FumeHood1LampOnObj.SetActive(true);
            m_FumeHood1LampOffObj.SetActive(false);            
            m_FumeHood1DoorObj.transform.localPosition = new Vector3(0, 0, 0.6f);
        }
        else
        {
            m_FumeHood1BlowerSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 135));
            m_FumeHood1LampSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 135));
            m_FumeHood1LampOnObj.SetActive(false);
            m_FumeHood1LampOffObj.SetActive(true);
            m_FumeHood1DoorObj.transform.localPosition = new Vector3(0, 0, 0f);
        }
    }

    /// <summary>
    /// Records the current world position and Euler angles of every assigned object. For the two
    /// caps it also passes their current parent, the bottle. Entries are appended; the list is not
    /// cleared here.
    /// </summary>
    private void AddOriginTransformList()
    {
        if (m_BlankBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankBeakerObj, m_BlankBeakerObj.transform.position, m_BlankBeakerObj.transform.eulerAngles));
        }

        if (m_FirstBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstBeakerObj, m_FirstBeakerObj.transform.position, m_FirstBeakerObj.transform.eulerAngles));
        }

        if (m_SecondBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondBeakerObj, m_SecondBeakerObj.transform.position, m_SecondBeakerObj.transform.eulerAngles));
        }

        if (m_ThirdBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdBeakerObj, m_ThirdBeakerObj.transform.position, m_ThirdBeakerObj.transform.eulerAngles));
        }

        if (m_BlankWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankWatchglassObj, m_BlankWatchglassObj.transform.position, m_BlankWatchglassObj.transform.eulerAngles));
        }

        if (m_FirstWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstWatchglassObj, m_FirstWatchglassObj.transform.position, m_FirstWatchglassObj.transform.eulerAngles));
        }

        if (m_SecondWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondWatchglassObj, m_SecondWatchglassObj.transform.position, m_SecondWatchglassObj.transform.eulerAngles));
        }

        if (m_ThirdWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdWatchglassObj, m_ThirdWatchglassObj.transform.position, m_ThirdWatchglassObj.transform.eulerAngles));
        }

        if (m_HydrochoricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidObj, m_HydrochoricAcidObj.transform.position, m_HydrochoricAcidObj.transform.eulerAngles));
        }

        if (m_HydrochoricAcidCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidCapObj, m_HydrochoricAcidCapObj.transform.position, m_HydrochoricAcidCapObj.transform.eulerAngles, m_HydrochoricAcidCapObj.transform.parent.gameObject));
        }

        if (m_NitricAcidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles));
        }

        if (m_NitricAcidCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidCapObj, m_NitricAcidCapObj.transform.position, m_NitricAcidCapObj.transform.eulerAngles, m_NitricAcidCapObj.transform.parent.gameObject));
        }

        if (m_DistilledWaterObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterObj, m_DistilledWaterObj.transform.position, m_DistilledWaterObj.transform.eulerAngles));
        }

        if (m_FirstSpoidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstSpoidObj, m_FirstSpoidObj.transform.position, m_FirstSpoidObj.transform.eulerAngles));
        }

        if (m_SecondSpoidObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondSpoidObj, m_SecondSpoidObj.transform.position, m_SecondSpoidObj.transform.eulerAngles));
        }

        if (m_TongsHandleObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_TongsHandleObj, m_TongsHandleObj.transform.position, m_TongsHandleObj.transform.eulerAngles));
        }

        if (m_FirstWiperObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstWiperObj, m_FirstWiperObj.transform.position, m_FirstWiperObj.transform.eulerAngles));
        }

        if (m_SecondWiperObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondWiperObj, m_SecondWiperObj.transform.position, m_SecondWiperObj.transform.eulerAngles));
        }

        if (m_ThirdWiperObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdWiperObj, m_ThirdWiperObj.transform.position, m_ThirdWiperObj.transform.eulerAngles));
        }
        
        if (m_TongsHandleObj)
        {
            // The tongs' start position is also kept on its own as the end point of the return
            // spline.
            m_TongsHandleOriginPosition = m_TongsHandleObj.transform.position;
            m_OriginTransformList.Add(new ObjectOriginTransform(m_TongsHandleObj, m_TongsHandleObj.transform.position, m_TongsHandleObj.transform.eulerAngles));
        }
    }

    /// <summary>
    /// Points the camera director at obj in LOOK_AT mode and starts the move. A null obj is
    /// ignored.
    /// </summary>
    private void MoveCamera(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.MoveMode = MoveControlMode.LOOK_AT;
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(MoveCameraComplete);
    }

    /// <summary>
    /// Completion callback for MoveCamera; it does nothing.
    /// </summary>
    private void MoveCameraComplete()
    {

    }
    
    /// <summary>
    /// Spoid fill finished: the press state goes from RELEASE to NONE and the next beaker is
    /// selected. Beaker fill finished, whether the user is still pressing or has let go: the flag
    /// is set and UpdateBeakerLiquidVolumeState checks whether both conditions now hold.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.SPOID_HYDROCHORICACID_RELEASE:
                UpdateSpoidState();
                MoveFirstSpoidToBeaker();
                break;

            case SAMPLEDISSOLUTIONSTATE.SPOID_BEAKER_PRESS:
            case SAMPLEDISSOLUTIONSTATE.SPOID_BEAKER_RELEASE:
                m_BeakerAnimationLiquidVolumeComplete = true;
                UpdateBeakerLiquidVolumeState();
                break;
        }
    }

    /// <summary>
    /// Hides the emitter that matches the drained spoid's name; other names change nothing.
    /// </summary>
    private void SpoidObiComplete(GameObject target)
    {
        switch (target.name)
        {
            case "HydrochoricAcid_Spoid":
                m_HydrochoricAcidSpoidEmitterObj.SetActive(false);
                break;

            case "NitricAcid_Spoid":
                m_NitricAcidSpoidEmitterObj.SetActive(false);
                break;

            case "DistilledWater_Spoid":
                m_DistilledWaterSpoidEmitterObj.SetActive(false);
                break;
        }
    }

    private void CompleteAction()
    {
        // Invoke with a zero delay postpones DelayedAction, so the current callback finishes
        // before the done action runs. The string has to match the method name.
        Invoke("DelayedAction", 0.0f);
    }

    private void DelayedAction()
    {
        // The story message box is closed only when a callback is pending. Clearing the field
        // afterwards makes a second CompleteAction a no-op until SetCallback is called again.
        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Adds a drag component that reports drops to CompleteDragAction. A null object is ignored.
    /// </summary>
    private void AddSubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.AddComponent<SubStageObjectDragControl>();
        script.AASSetCallback(CompleteDragAction);
    }

    private void DestroySubStageObjectDragControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<SubStageObjectDragControl>();
        if (script)
        {
            Destroy(script);
        }
    }

    /// <summary>
    /// Finds or adds a MeshCollider and sets whether it is enabled. The collider is never removed
    /// here.
    /// </summary>
    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<MeshCollider>();
        if (script == null)
        {
            script = obj.AddComponent<MeshCollider>();
        }

        script.enabled = enabled;
    }

    /// <summary>
    /// Works the same way as MeshColliderControl, but with a BoxCollider.
    /// </summary>
    private void BoxColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<BoxCollider>();
        if (script == null)
        {
            script = obj.AddComponent<BoxCollider>();
        }

        script.enabled = enabled;
    }

    /// <summary>
    /// With no name given, the click component goes on obj itself and is reused if already present.
    /// ReferenceMaterialsObj points it back at this object.
    /// </summary>
    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }        

        if (selectObjectName == null)
        {
            var script = obj.GetComponent<SubStageObjectClickControl>();
            if (script == null)
            {
                script = obj.AddComponent<SubStageObjectClickControl>();
            }
            script.ReferenceMaterialsObj = this.gameObject;
        }
        else
        {
            // With a name, only the first child Highlighter whose object has that name gets the
            // component; if no child matches, nothing is added.
            Highlighter[] childrenHighlighter = obj.GetComponentsInChildren<Highlighter>();
            foreach (Highlighter materialObj in childrenHighlighter)
            {
                if (materialObj.name == selectObjectName)
                {
                    var script = materialObj.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (script == null)
                    {
                        script = materialObj.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    script.ReferenceMaterialsObj = this.gameObject;
                    break;
                }
            }
        }        
    }

    private void DestroySubStageObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<SubStageObjectClickControl>();
        if (script)
        {
            Destroy(script);
        }
    }

    /// <summary>
    /// Finds or adds the long-press component and points AASSampleDissolutionObj at this object.
    /// </summary>
    private void AddSubStageObjectLongPressControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<ObjectLongPressManager>();
        if (script == null)
        {
            script = obj.AddComponent<ObjectLongPressManager>();
        }

        script.AASSampleDissolutionObj = this.gameObject;
    }

    private void DestroySubStageObjectLongPressControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<ObjectLongPressManager>();
        if (script)
        {
            Destroy(script);
        }
    }

    /// <summary>
    /// Finds or adds the dial control and points SampleDissolution at this object.
    /// </summary>
    private void ADDHotPlateTemperatureControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<HotPlateTemperatureControl>();
        if (script == null)
        {
            script = obj.AddComponent<HotPlateTemperatureControl>();
        }

        script.SampleDissolution = this.gameObject;
    }

    private void DestroyHotPlateTemperatureControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var script = obj.GetComponent<HotPlateTemperatureControl>();
        if (script)
        {
            Destroy(script);
        }
    }

    /// <summary>
    /// Shows or hides every label object in the serialized list.
    /// </summary>
    private void ShowHideLabel(bool show)
    {        
        foreach (GameObject obj in m_LabelObjectList)
        {
            obj.SetActive(show);            
        }
    }

    /// <summary>
    /// For the current state, moves the spline's StartAnchor to the moving object's current
    /// position and its EndAnchor to a named target child, then tweens the object along the spline;
    /// MoveToCompleted picks the next step. Some cases also rotate the spoid toward the target's
    /// local angles or open and close the tongs.
    /// </summary>
    private void MoveToObject()
    {
        SplineAnchor[] spLineAnchors;
        Vector3 rotateAngle = Vector3.zero;
        GameObject obj = null;

        switch (m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.OPEN_HYDROCHORICACID_CAP:
                spLineAnchors = m_HydrochoricAcidCapOpenSpline.GetComponentsInChildren<SplineAnchor>();
                
                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {                    
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = m_HydrochoricAcidCapObj.transform.position;                        
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        // Example: opening the hydrochloric acid cap runs from the cap's current
                        // position to the bottle's OpenCapPosition child.
                        GameObject targetGameObject = m_HydrochoricAcidObj.transform.Find("OpenCapPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_HydrochoricAcidCapOpenSpline, m_HydrochoricAcidCapObj.transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_HYDROCHORICACID:
                spLineAnchors = m_SpoidToHydrochoricAcidSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_HydrochoricAcidObj.transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                            // The spoid will turn toward this child's local Euler angles, which
                            // RotateObj applies as its rotation.
                            rotateAngle = targetGameObject.transform.localEulerAngles;
                        }
                    }
                }
                // The wiper is hidden while GetSelectSpoid still returns the spoid that is leaving
                // the table.
                ShowHideWiperControl(false);
                TweenMoveTo(m_SpoidToHydrochoricAcidSpline, GetSelectSpoid().transform, MoveToCompleted);
                // The rotation starts 0.5 s after the tween begins and runs alongside it.
                StartCoroutine(RotateObj(GetSelectSpoid().transform, rotateAngle, null, 0.5f));
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_BEAKER:
                spLineAnchors = m_SpoidToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        // The target is the selected beaker's SpoidPosition child, so the beaker
                        // must have one.
                        GameObject targetGameObject = GetSelectBeaker().transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_SpoidToBeakerSpline, GetSelectSpoid().transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_HYDROCHORICACID:
                // The spoid-to-beaker spline is reused for the way back to the bottle, with its
                // anchors rewritten first.
                spLineAnchors = m_SpoidToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_HydrochoricAcidObj.transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_SpoidToBeakerSpline, GetSelectSpoid().transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_ORIGIN_POSITION:
                spLineAnchors = m_SpoidToOriginPositionSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = m_SpoidTableOriginPosition;
                        // The EndAnchor's own local Euler angles give the rotation the spoid turns
                        // to as it returns.
                        rotateAngle = spLineAnchor.transform.localEulerAngles;
                    }
                }
                TweenMoveTo(m_SpoidToOriginPositionSpline, GetSelectSpoid().transform, MoveToCompleted);
                StartCoroutine(RotateObj(GetSelectSpoid().transform, rotateAngle, null, 0.5f));
                break;

            case SAMPLEDISSOLUTIONSTATE.OPEN_NITRICACID_CAP:
                // The nitric acid cap uses the hydrochloric acid cap spline, with its anchors
                // rewritten first.
                spLineAnchors = m_HydrochoricAcidCapOpenSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = m_NitricAcidCapObj.transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_NitricAcidObj.transform.Find("OpenCapPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_HydrochoricAcidCapOpenSpline, m_NitricAcidCapObj.transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_NITRICACID:
                spLineAnchors = m_SpoidToHydrochoricAcidSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_NitricAcidObj.transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                            rotateAngle = targetGameObject.transform.localEulerAngles;
                        }
                    }
                }
                ShowHideWiperControl(false);
                TweenMoveTo(m_SpoidToHydrochoricAcidSpline, GetSelectSpoid().transform, MoveToCompleted);
                StartCoroutine(RotateObj(GetSelectSpoid().transform, rotateAngle, null, 0.5f));
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_NITRICACID:
                spLineAnchors = m_SpoidToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_NitricAcidObj.transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_SpoidToBeakerSpline, GetSelectSpoid().transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_DISTILLEDWATER:
                spLineAnchors = m_SpoidToHydrochoricAcidSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_DistilledWaterObj.transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                            rotateAngle = targetGameObject.transform.localEulerAngles;
                        }
                    }
                }
                ShowHideWiperControl(false);
                TweenMoveTo(m_SpoidToHydrochoricAcidSpline, GetSelectSpoid().transform, MoveToCompleted);
                StartCoroutine(RotateObj(GetSelectSpoid().transform, rotateAngle, null, 0.5f));
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_DISTILLEDWATER:
                spLineAnchors = m_SpoidToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectSpoid().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_DistilledWaterObj.transform.Find("SpoidPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_SpoidToBeakerSpline, GetSelectSpoid().transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_WATCHGLASS:
                spLineAnchors = m_WatchGlassToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectWatchGlass().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = GetSelectBeaker().transform.Find("WatchGlassPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_WatchGlassToBeakerSpline, GetSelectWatchGlass().transform, MoveToCompleted);
                break;

            // StartAnchor goes to CloseCapPosition and EndAnchor to OpenCapPosition, and the
            // reverse tween runs from 1 to 0, so the cap travels from open to closed.
            case SAMPLEDISSOLUTIONSTATE.CLOSE_HYDROCHORICACID_CAP:
                spLineAnchors = m_HydrochoricAcidCapOpenSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        GameObject targetGameObject = m_HydrochoricAcidObj.transform.Find("CloseCapPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_HydrochoricAcidObj.transform.Find("OpenCapPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenReverseMoveTo(m_HydrochoricAcidCapOpenSpline, m_HydrochoricAcidCapObj.transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_NITRICACID_CAP:
                spLineAnchors = m_HydrochoricAcidCapOpenSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        GameObject targetGameObject = m_NitricAcidObj.transform.Find("CloseCapPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = m_NitricAcidObj.transform.Find("OpenCapPosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenReverseMoveTo(m_HydrochoricAcidCapOpenSpline, m_NitricAcidCapObj.transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_BEAKER:                
                spLineAnchors = m_TongsHandleToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = m_TongsHandleObj.transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = GetSelectBeaker().transform.Find("TongsHandlePosition").gameObject;
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_TongsHandleToBeakerSpline, m_TongsHandleObj.transform, MoveToCompleted);
                // The tongs open 0.5 s after the handle starts moving toward the beaker.
                RotateTongs(true);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_TO_HOTPLATE:
                spLineAnchors = m_BeakerToHotPlateSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = GetSelectBeaker().transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        GameObject targetGameObject = null;

                        // The hot plate slot matches the selected beaker. With NONE,
                        // targetGameObject stays null and EndAnchor keeps its previous position.
                        switch (m_SelectBeakerState)
                        {
                            case SELECTBEAKERSTATE.BLANK:
                                targetGameObject = m_HotPlateObj.transform.Find("BlankBeakerPosition").gameObject;
                                break;

                            case SELECTBEAKERSTATE.FIRST:
                                targetGameObject = m_HotPlateObj.transform.Find("FirstBeakerPosition").gameObject;
                                break;

                            case SELECTBEAKERSTATE.SECOND:
                                targetGameObject = m_HotPlateObj.transform.Find("SecondBeakerPosition").gameObject;
                                break;

                            case SELECTBEAKERSTATE.THIRD:
                                targetGameObject = m_HotPlateObj.transform.Find("ThirdBeakerPosition").gameObject;
                                break;
                        }
                        if (targetGameObject)
                        {
                            spLineAnchor.gameObject.transform.position = targetGameObject.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_BeakerToHotPlateSpline, GetSelectBeaker().transform, MoveToCompleted);
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_ORIGIN_POSITION:
                // The tongs spline is reused for the way back, ending at the position recorded in
                // AddOriginTransformList.
                spLineAnchors = m_TongsHandleToBeakerSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spLineAnchor in spLineAnchors)
                {
                    if (spLineAnchor.name == "StartAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = m_TongsHandleObj.transform.position;
                    }

                    if (spLineAnchor.name == "EndAnchor")
                    {
                        spLineAnchor.gameObject.transform.position = m_TongsHandleOriginPosition;
                    }
                }
                TweenMoveTo(m_TongsHandleToBeakerSpline, m_TongsHandleObj.transform, MoveToCompleted);
                // The tongs close 0.5 s after the return move starts.
                RotateTongs(false);
                break;
        }
    }

    /// <summary>
    /// An elapse of 0 means the default 1.5 s. The tween runs the spline from 0 to 1 with
    /// ease-in-out, once, and then calls callback.
    /// </summary>
    private void TweenMoveTo(Spline spline, Transform source, System.Action<GameObject> callback, float elapse = 0f)
    {
        if (elapse == 0f)
        {
            Tween.Spline(spline, source, 0f, 1.0f, false, MAX_TRANSITION_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
        else
        {
            Tween.Spline(spline, source, 0f, 1.0f, false, elapse, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }        
    }

    /// <summary>
    /// Same as TweenMoveTo but runs the spline from 1 back to 0, so the object travels from
    /// EndAnchor to StartAnchor.
    /// </summary>
    private void TweenReverseMoveTo(Spline spline, Transform source, System.Action<GameObject> callback, float elapse=0f)
    {
        if (elapse == 0f)
        {
            Tween.Spline(spline, source, 1.0f, 0f, false, MAX_TRANSITION_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
        else
        {            
            Tween.Spline(spline, source, 1.0f, 0f, false, elapse, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
    }

    /// <summary>
    /// Advances the chain once a tween finishes: cap open → spoid to bottle → press, spoid to
    /// beaker → press, refill → press, origin → done, watch glasses in a loop → caps → done, and
    /// tongs → beaker to hot plate → tongs back, in a loop. States without a case complete at once.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {          
        switch (m_State)
        {
            case SAMPLEDISSOLUTIONSTATE.OPEN_HYDROCHORICACID_CAP:
                MoveFirstSpoidToHydrochoricacid();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_HYDROCHORICACID:
                FirstSpoidHydrochoricacidPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_BEAKER:
                FirstSpoidBeakerPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_HYDROCHORICACID:
                FirstSpoidHydrochoricacidPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_ORIGIN_POSITION:
                // The wiper is shown before the selection advances, while GetSelectSpoid still
                // returns the returning spoid. The beaker selection goes from THIRD to NONE so the
                // next chain starts again at BLANK.
                ShowHideWiperControl(true);
                UpdateSelectSpoidState();
                UpdateSelectBeakerState();
                CompleteAction();
                break;

            case SAMPLEDISSOLUTIONSTATE.OPEN_NITRICACID_CAP:
                MoveSecondSpoidToNitricacid();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_NITRICACID:
                FirstSpoidHydrochoricacidPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_NITRICACID:
                FirstSpoidHydrochoricacidPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_SPOID_TO_DISTILLEDWATER:
                FirstSpoidHydrochoricacidPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_SPOID_TO_DISTILLEDWATER:
                FirstSpoidHydrochoricacidPress();
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_WATCHGLASS:                
                // Parenting the watch glass to the beaker means it moves with the beaker when the
                // tongs later carry it to the hot plate.
                GetSelectWatchGlass().transform.parent = GetSelectBeaker().transform;
                switch (m_SelectBeakerState)
                {
                    case SELECTBEAKERSTATE.THIRD:
                        // After THIRD the beaker selection is reset to NONE, so the tongs chain
                        // starts again at BLANK.
                        UpdateSelectBeakerState();
                        CloseHydrochoriAcidCap();
                        break;

                    default:
                        CloseWatchglass();
                        break;
                }
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_HYDROCHORICACID_CAP:
                CloseNitricAcidCap();
                break;

            case SAMPLEDISSOLUTIONSTATE.CLOSE_NITRICACID_CAP:
                CompleteAction();
                break;
                                
            case SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_BEAKER:
                // The tongs become the beaker's child, so the beaker tween to the hot plate takes
                // them along.
                m_TongsHandleObj.transform.parent = GetSelectBeaker().transform;
                MoveBeakerToHotPlate();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_BEAKER_TO_HOTPLATE:                
                MoveTongsHandleToOriginPosition();
                break;

            case SAMPLEDISSOLUTIONSTATE.MOVETO_TONGSHANDLE_TO_ORIGIN_POSITION:
                // The tongs are detached from the beaker they just placed, so they stay behind
                // when the next beaker moves.
                m_TongsHandleObj.transform.parent = m_HotPlateObj.transform;
                m_GlovehandsTongsObj.SetActive(false);
                switch (m_SelectBeakerState)
                {
                    case SELECTBEAKERSTATE.THIRD:
                        CompleteAction();
                        break;

                    default:
                        MoveTongsHandleToBeaker();
                        break;
                }
                break;

            default:
                CompleteAction();
                break;
        }
    }

    private void RotateCompleted(GameObject target)
    {
     
    }

    /// <summary>
    /// Cycles the spoid selection forward one place, wrapping from THIRD back to NONE.
    /// </summary>
    private void UpdateSelectSpoidState()
    {
        switch (m_SelectSpoidState)
        {
            case SELECTSPOIDSTATE.NONE:
                m_SelectSpoidState = SELECTSPOIDSTATE.FIRST;
                break;

            case SELECTSPOIDSTATE.FIRST:
                m_SelectSpoidState = SELECTSPOIDSTATE.SECOND;
                break;

            case SELECTSPOIDSTATE.SECOND:
                m_SelectSpoidState = SELECTSPOIDSTATE.THIRD;
                break;

            case SELECTSPOIDSTATE.THIRD:                
                m_SelectSpoidState = SELECTSPOIDSTATE.NONE;
                break;
        }
    }

    /// <summary>
    /// Returns null for NONE. ShowHideWiperControl and MoveToObject use the result without a check,
    /// so they need a spoid to be selected.
    /// </summary>
    private GameObject GetSelectSpoid()
    {
        switch (m_SelectSpoidState)
        {
            case SELECTSPOIDSTATE.FIRST:
                return m_FirstSpoidObj;

            case SELECTSPOIDSTATE.SECOND:
                return m_SecondSpoidObj;

            case SELECTSPOIDSTATE.THIRD:
                return m_ThirdSpoidObj;
        }

        return null;
    }
       
    /// <summary>
    /// Cycles the beaker selection forward one place, wrapping from THIRD back to NONE.
    /// </summary>
    private void UpdateSelectBeakerState()
    {
        switch (m_SelectBeakerState)
        {
            case SELECTBEAKERSTATE.NONE:
                m_SelectBeakerState = SELECTBEAKERSTATE.BLANK;
                break;

            case SELECTBEAKERSTATE.BLANK:
                m_SelectBeakerState = SELECTBEAKERSTATE.FIRST;
                break;

            case SELECTBEAKERSTATE.FIRST:
                m_SelectBeakerState = SELECTBEAKERSTATE.SECOND;
                break;

            case SELECTBEAKERSTATE.SECOND:
                m_SelectBeakerState = SELECTBEAKERSTATE.THIRD;
                break;

            case SELECTBEAKERSTATE.THIRD:
                m_SelectBeakerState = SELECTBEAKERSTATE.NONE;
                break;
        }
    }

    /// <summary>
    /// Returns null for NONE, and callers use the result without a check.
    /// </summary>
    private GameObject GetSelectBeaker()
    {
        switch (m_SelectBeakerState)
        {
            case SELECTBEAKERSTATE.BLANK:
                return m_BlankBeakerObj;

            case SELECTBEAKERSTATE.FIRST:
                return m_FirstBeakerObj;

            case SELECTBEAKERSTATE.SECOND:
                return m_SecondBeakerObj;

            case SELECTBEAKERSTATE.THIRD:
                return m_ThirdBeakerObj;
        }

        return null;
    }

    /// <summary>
    /// Mirrors the beaker order: BLANK gives the third beaker, FIRST the second, SECOND the first
    /// and THIRD the blank. NONE gives null.
    /// </summary>
    private GameObject GetReverseSelectBeaker()
    {
        switch (m_SelectBeakerState)
        {
            case SELECTBEAKERSTATE.BLANK:
                return m_ThirdBeakerObj;

            case SELECTBEAKERSTATE.FIRST:
                return m_SecondBeakerObj;

            case SELECTBEAKERSTATE.SECOND:
                return m_FirstBeakerObj;

            case SELECTBEAKERSTATE.THIRD:
                return m_BlankBeakerObj;
        }

        return null;
    }

    /// <summary>
    /// Watch glasses follow the beaker selection one for one. NONE gives null.
    /// </summary>
    private GameObject GetSelectWatchGlass()
    {
        switch (m_SelectBeakerState)
        {
            case SELECTBEAKERSTATE.BLANK:
                return m_BlankWatchglassObj;

            case SELECTBEAKERSTATE.FIRST:
                return m_FirstWatchglassObj;

            case SELECTBEAKERSTATE.SECOND:
                return m_SecondWatchglassObj;

            case SELECTBEAKERSTATE.THIRD:
                return m_ThirdWatchglassObj;
        }

        return null;
    }

    /// <summary>
    /// Steps the press cycle forward one place, wrapping from RELEASE back to NONE.
    /// </summary>
    private void UpdateSpoidState()
    {
        switch (m_SpoidState)
        {
            case SPOIDSTATE.NONE:
                m_SpoidState = SPOIDSTATE.PRESS;
                break;

            case SPOIDSTATE.PRESS:
                m_SpoidState = SPOIDSTATE.RELEASE;
                break;

            case SPOIDSTATE.RELEASE:
                m_SpoidState = SPOIDSTATE.NONE;
                break;
        }
    }

    /// <summary>
    /// Moves on only when the beaker fill has finished and the user has let go. Example: the
    /// release happens at 0.4 s, so the state is RELEASE but the flag is still false; at about 1.0
    /// s the fill ends, sets the flag and calls this again. It then clears the flag, sets NONE, and
    /// either sends the spoid to its bottle or, after THIRD, back to the table.
    /// </summary>
    private void UpdateBeakerLiquidVolumeState()
    {
        if (m_BeakerAnimationLiquidVolumeComplete)
        {
            if (m_SpoidState == SPOIDSTATE.RELEASE)
            {
                m_BeakerAnimationLiquidVolumeComplete = false;
                UpdateSpoidState();

                if (m_SelectBeakerState == SELECTBEAKERSTATE.THIRD)
                {               
                    MoveFirstSpoidToOriginPosition();
                }
                else
                {
                    switch (m_SelectSpoidState)
                    {
                        case SELECTSPOIDSTATE.FIRST:
                            MoveBeakerSpoideToHydrochoricacid();
                            break;

                        case SELECTSPOIDSTATE.SECOND:
                            MoveBeakerSpoideToNitricacid();
                            break;

                        case SELECTSPOIDSTATE.THIRD:
                            MoveBeakerSpoideToDistilledWater();
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a 0.5 s timer and then opens the tongs (true) or closes them (false).
    /// </summary>
    private void RotateTongs(bool rotating)
    {
        if (rotating)
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f, OpenTongs));            
        }
        else
        {
            StartCoroutine(ScheduleTimer(m_TongsHandleObj, 0.5f, CloseTongs));
        }
    }

    /// <summary>
    /// true shows current "0" and setting "200"; false blanks both.
    /// </summary>
    private void HotPlateTemperatureInit(bool isOn)
    {
        if (isOn)
        {
            m_HotPlateCurrentTemperatureText.text = HOTPLATE_ZERO_VELUE;
            m_HotPlateSettingTemperatureText.text = HOTPLATE_DEFAULT_SET_VELUE;
        }
        else
        {
            m_HotPlateCurrentTemperatureText.text = string.Empty;
            m_HotPlateSettingTemperatureText.text = string.Empty;
        }
    }

    /// <summary>
    /// Runs when the ramp reaches the target. It unhighlights the dial and removes its control, so
    /// nothing more can be done to the dial during dissolution.
    /// </summary>
    private void CompleteTemperature()
    {
        HighlightObj(m_CurrentUseObject, false, null);
        DestroyHotPlateTemperatureControl(m_CurrentUseObject);
    }

    /// <summary>
    /// Shows the message box when the copper is gone. Dismissing it calls
    /// OnClickWarningPopupCloseButton, which completes the step.
    /// </summary>
    private void CompleteHeatUp()
    {
        m_WarningMessageBoxObj.SetActive(true);
        if (m_MessageText)
        {
            m_MessageText.text = "구리합금(Cu)의 용해가 완료되었습니다.";
        }
    }

    /// <summary>
    /// Stops turbulence and smoke in all four beakers. It leaves levels, colors and copper scale as
    /// they are.
    /// </summary>
    private void SampleCoolDown()
    {        
        m_BlankBeakerLiquidVolume.turbulence2 = 0f;        
        m_BlankBeakerLiquidVolume.smokeEnabled = false;

        m_FirstBeakerLiquidVolume.turbulence2 = 0f;        
        m_FirstBeakerLiquidVolume.smokeEnabled = false;

        m_SecondBeakerLiquidVolume.turbulence2 = 0f;        
        m_SecondBeakerLiquidVolume.smokeEnabled = false;

        m_ThirdBeakerLiquidVolume.turbulence2 = 0f;
        m_ThirdBeakerLiquidVolume.smokeEnabled = false;
    }
    
    private void ShowHideObjectControl(GameObject obj, bool show)
    {
        if (obj == null)
        {
            return;
        }

        obj.SetActive(show);
    }

    /// <summary>
    /// Moves the wiper that matches the selected spoid's name to that spoid's Wiper_Position child
    /// and shows or hides it. With no spoid selected, selectSpoid is null and reading its name
    /// throws.
    /// </summary>
    private void ShowHideWiperControl(bool show)
    {        
        GameObject selectSpoid = GetSelectSpoid();
        GameObject targetGameObject = null;

        switch(selectSpoid.name)
        {
            case "HydrochoricAcid_Spoid":
                targetGameObject = selectSpoid.transform.Find("Wiper_Position").gameObject;
                m_FirstWiperObj.transform.position = targetGameObject.transform.position;
                m_FirstWiperObj.SetActive(show);
                break;

            case "NitricAcid_Spoid":
                targetGameObject = selectSpoid.transform.Find("Wiper_Position").gameObject;
                m_SecondWiperObj.transform.position = targetGameObject.transform.position;
                m_SecondWiperObj.SetActive(show);
                break;

            case "DistilledWater_Spoid":
                targetGameObject = selectSpoid.transform.Find("Wiper_Position").gameObject;
                m_ThirdWiperObj.transform.position = targetGameObject.transform.position;
                m_ThirdWiperObj.SetActive(show);
                break;
        }        
    }
       

    /// <summary>
    /// Waits 1.5 s and then calls callback, which must not be null.
    /// </summary>
    IEnumerator HighlightObjForSeconds(GameObject obj, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Waits delayTime, then on each frame turns the source from its current rotation toward endPos
    /// by elapsed/1.5. Because the start of each lerp moves every frame, the turn eases in. With
    /// delayTime 0.5 the loop runs while elapsed ≤ 1.0, so the last step uses t ≈ 0.67.
    /// </summary>
    IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime=0f)
    {
        float elapsedTime = 0f;
        if (delayTime != 0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        while (elapsedTime <= MAX_ROTATION_TIME - delayTime)
        {
            elapsedTime += Time.deltaTime;
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (callback != null)
        {
            callback(source.gameObject);
        }
    }

    /// <summary>
    /// Animates level (islevel true) or turbulence2 of the first LiquidVolume under obj from
    /// startValue to endValue over totalTime. Mathf.Lerp clamps t, so the frame that pushes elapsed
    /// past totalTime writes exactly endValue. Example: 0.992 + 0.016 = 1.008, clamped to 1.
    /// Afterwards callback runs first, then obiCallback.
    /// </summary>
    IEnumerator AnimateSpoidLiquidVolume(GameObject obj, float startValue, float endValue, float totalTime, bool islevel, System.Action callback, System.Action<GameObject> obiCallback = null)
    {
        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
        float elapsedTime = 0f;
            
        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            float value = Mathf.Lerp(startValue, endValue, elapsedTime / totalTime);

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
            callback();
        }

        if (obiCallback != null)
        {
            obiCallback(obj);
        }
    }

    /// <summary>
    /// Adds the animated value on top of the level the beaker already had. Example: a beaker at
    /// level 0.2 animated from 0 to 0.05 ends at 0.25, so every squeeze adds 0.05.
    /// </summary>
    IEnumerator AnimateBeakerLiquidVolume(GameObject obj, float startValue, float endValue, float totalTime, bool islevel, System.Action callback)
    {
        LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
        float elapsedTime = 0f;
        float defaultLevel = liquidVolume.level;
        Color selectColor = new Color(102f/255f, 157f / 255f, 44f / 255f, 80f / 255f);
        while (elapsedTime <= totalTime)
        {            
            elapsedTime += Time.deltaTime;
            float value = Mathf.Lerp(startValue, endValue, elapsedTime / totalTime);

            if (islevel)
            {
                liquidVolume.level = defaultLevel + value;                

                // The blank beaker keeps its color. For the other beakers, only a FIRST-spoid fill
                // sets the fixed color, and it does so on every frame of the fill.
                switch (m_SelectBeakerState)
                {
                    case SELECTBEAKERSTATE.BLANK:
                        break;

                    default:
                        switch (m_SelectSpoidState)
                        {
                            case SELECTSPOIDSTATE.FIRST:
                                liquidVolume.liquidColor1 = selectColor;
                                break;

                            case SELECTSPOIDSTATE.SECOND:
                                break;

                            default:
                                break;
                        }
                        break;
                }
            }
            else
            {                         
                liquidVolume.turbulence2 = value;                
            }
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Parses the current and target texts, then ramps the display. Example with 0 → 200: the
    /// temperature is 200/1.5 × elapsed, so "100" shows at 0.75 s and the target is reached at
    /// about 1.5 s. From 0.5 s on, every beaker bubbles and smokes and the blank beaker takes a
    /// fixed color.
    /// </summary>
    IEnumerator HeatUp(float totalTime, System.Action temperatureCallback, System.Action endCallback)
    {
        float elapsedTime = 0f;
        float currentTemperature = float.Parse(m_HotPlateCurrentTemperatureText.text);
        float targetTemperature = float.Parse(m_HotPlateSettingTemperatureText.text);
        Color selectColor = new Color(199f / 255f, 194f / 255f, 30f / 255f, 50f / 255f);
        while (currentTemperature < targetTemperature)
        {
            elapsedTime += Time.deltaTime;            
            currentTemperature = (targetTemperature / MAX_ROTATION_TIME) * elapsedTime;            
            m_HotPlateCurrentTemperatureText.text = currentTemperature.ToString("N0");
            
            if (elapsedTime > 0.5f)
            {                
                m_BlankBeakerLiquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;
                m_BlankBeakerLiquidVolume.liquidColor1 = selectColor;
                m_BlankBeakerLiquidVolume.smokeEnabled = true;

                m_FirstBeakerLiquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;
                m_FirstBeakerLiquidVolume.smokeEnabled = true;

                m_SecondBeakerLiquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;
                m_SecondBeakerLiquidVolume.smokeEnabled = true;

                m_ThirdBeakerLiquidVolume.turbulence2 = MAX_LIQUIDVOLUME_TURBULENCE;
                m_ThirdBeakerLiquidVolume.smokeEnabled = true;
            }
            yield return null;
        }

        // The last ramp frame can overshoot, for example 201, so the display is set to the exact
        // setting text.
        m_HotPlateCurrentTemperatureText.text = m_HotPlateSettingTemperatureText.text;

        if (temperatureCallback != null)
        {
            temperatureCallback();
        }        

        // elapsedTime carries over from the ramp, so copper scale goes from Lerp(1, 0,
        // elapsed/10): about 0.85 when shrinking begins at 1.5 s, 0.5 at 5 s, and 0 at 10 s.
        while (elapsedTime < totalTime)
        {
            elapsedTime += Time.deltaTime;
            
            m_FirstCopperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / totalTime);
            m_SecondCopperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / totalTime);
            m_ThirdCopperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / totalTime);
            yield return null;
        }
        
        // Set to exactly zero, because the last loop frame can end at a scale just above zero.
        m_FirstCopperObj.transform.localScale = Vector3.zero;
        m_SecondCopperObj.transform.localScale = Vector3.zero;
        m_ThirdCopperObj.transform.localScale = Vector3.zero;

        if (endCallback != null)
        {
            endCallback();
        }
    }

    /// <summary>
    /// Waits time seconds and then calls callback if it is not null. obj is not used.
    /// </summary>
    IEnumerator ScheduleTimer(GameObject obj, float time, System.Action callback)
    {        
        yield return new WaitForSeconds(time);        
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Tilts the right and left handle parts −2.3° and +2.3° about local z; CloseTongs sets both
    /// back to 0°.
    /// </summary>
    void OpenTongs()
    {        
        m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -2.3f));
        m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 2.3f));
    }

    void CloseTongs()
    {
        m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
        m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0f));
    }
}
