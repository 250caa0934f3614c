/*
 * Drives a click-through animation in which filter paper goes into four funnels, covered sample
 * beakers are opened and poured through them, the funnels are rinsed with distilled water, and
 * four flasks are topped up, capped and shaken. An outside caller runs PrepareSubstage, registers
 * an action with SetCallback and calls one public step method. Each step stores a SAMPLEMAKESTATE,
 * advances a cyclic blank/first/second/third selection and highlights the object the user must
 * click, press or long-press. Input returns through OnClickEvent, PressTimeEvent or
 * OnLongPressEvent, which start spline tweens and coroutines; their completion handlers switch on
 * m_State to chain into the next step or repeat it for the next item, and finally fire the
 * registered action once. FinalizeSubstage stops all motion and restores recorded transforms,
 * liquids, filter papers and the fume hood.
 */
using Pixelplacement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubStageAASSampleMake : MonoBehaviour
{
    /// <summary>
    /// Poses saved so objects can be brought back. Beaker and flask poses are captured when their
    /// step starts, and the flask pair is zeroed in FinalizeSubstage. The bottle's pose is captured
    /// in PrepareSubstage and is used by the return tweens in MoveToObject.
    /// </summary>
    private Vector3 m_OriginBeakerPosition, m_OriginBeakerRotate, m_OriginFlaskPosition, m_OriginFlaskRotate, m_OriginDistilledWaterPosition, m_OriginDistilledWaterRotate;
    /// <summary>
    /// Starting world positions of the three filter-paper stages.
    /// InitializeAimationFilterPaper(true) records them, and each insertion resets the stages to
    /// them, because the spline tween carries the stages into a funnel.
    /// </summary>
    private Vector3 m_OriginFullFilterPaperPosition, m_OriginHalfFilterPaperPosition, m_OriginFoldFilterPaperPosition;
    /// <summary>
    /// Set in InitializeLiquidVolume(true). m_defaultLiquidVolumeColor is also what a funnel gets
    /// when distilled water enters it, and what every funnel and flask gets on reset.
    /// </summary>
    private Color m_defaultLiquidVolumeColor, m_BlankBeakerLiquidVolumeColor, m_OtherBeakerLiquidVolumeColor, m_FlaskLiquidVolumeColor;
    /// <summary>
    /// Fume-hood parts posed by InitializeFumeHood: the switches are rotated, the lamp on/off
    /// objects are toggled and the door is slid.
    /// </summary>
    public GameObject m_FumeHood2BlowerSwitchObj;
    public GameObject m_FumeHood2LampSwitchObj;
    public GameObject m_FumeHood2LampOnObj;
    public GameObject m_FumeHood2LampOffObj;
    public GameObject m_FumeHood2DoorObj;

    /// <summary>
    /// The parallel sets below (beakers, watch glasses, funnels, filter papers, flasks, caps) are
    /// picked by the selection enums through switch statements and the GetSelect helpers. Those
    /// paths dereference the objects without null checks, so every slot needs an assigned object.
    /// </summary>
    public GameObject m_BlankBeakerObj;
    public GameObject m_FirstBeakerObj;
    public GameObject m_SecondBeakerObj;
    public GameObject m_ThirdBeakerObj;

    public GameObject m_BlankWatchglassObj;
    public GameObject m_FirstWatchglassObj;
    public GameObject m_SecondWatchglassObj;
    public GameObject m_ThirdWatchglassObj;

    public GameObject m_BlankFunnelsGlassObj;
    public GameObject m_FirstFunnelsGlassObj;
    public GameObject m_SecondFunnelsGlassObj;
    public GameObject m_ThirdFunnelsGlassObj;

    public GameObject m_BlankFilterPaperObj;
    public GameObject m_FirstFilterPaperObj;
    public GameObject m_SecondFilterPaperObj;
    public GameObject m_ThirdFilterPaperObj;

    public GameObject m_BlankFlaskObj;
    public GameObject m_FirstFlaskObj;
    public GameObject m_SecondFlaskObj;
    public GameObject m_ThirdFlaskObj;

    public GameObject m_BlankFlaskCapObj;
    public GameObject m_FirstFlaskCapObj;
    public GameObject m_SecondFlaskCapObj;
    public GameObject m_ThirdFlaskCapObj;

    /// <summary>
    /// Receives the highlight and the click for the filter-paper step. The three objects below are
    /// the ones that actually travel and change scale.
    /// </summary>
    public GameObject m_ClickFilterPaperObj;

    public GameObject m_FullFilterPaperObj;
    public GameObject m_HalfFilterPaperObj;
    public GameObject m_FoldFilterPaperObj;

    public GameObject m_DistilledWaterObj;

    /// <summary>
    /// Camera targets for MoveCamera. The per-flask object is used before that flask is filled; the
    /// centre object is used after each fill.
    /// </summary>
    public GameObject m_MoveCameraSubStageCenter;
    public GameObject m_MoveCameraBlankFlaskObj;
    public GameObject m_MoveCameraFirstFlaskObj;
    public GameObject m_MoveCameraSecondFlaskObj;
    public GameObject m_MoveCameraThirdFlaskObj;

    /// <summary>
    /// MoveToObject moves each spline's children named "StartAnchor" and "EndAnchor" right before
    /// tweening. That lets one spline serve every item and both directions.
    /// </summary>
    public Spline m_FilterPaperToFunnelGlassSpline;
    public Spline m_OpenBeakerWatchGlassSpline;
    public Spline m_BeakertoFunnelGlassSpline;
    public Spline m_DistilledWaterToFunnelGlassSpline;
    public Spline m_FunnelGlassToBackPositionSpline;
    public Spline m_FlaskToFrontPositionSpline;
    public Spline m_CloseFlaskCapSpline;
    public Spline m_ShakeSampleFlaskSpline;

    /// <summary>
    /// All of these are shown or hidden together while Left Alt is held.
    /// </summary>
    public GameObject[] m_LabelObjectList;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButton;

    /// <summary>
    /// Pour streams. Emitters 1 to 4 belong to the blank, first, second and third funnel, and the
    /// last one belongs to the bottle. The pour handlers and the ObiInit helpers turn them on;
    /// FunnelsGlassObiCompleted and CompleteAnimateLiquidVolume turn them off.
    /// </summary>
    public GameObject m_FunnelsGlass1EmitterObj;
    public GameObject m_FunnelsGlass2EmitterObj;
    public GameObject m_FunnelsGlass3EmitterObj;
    public GameObject m_FunnelsGlass4EmitterObj;
    public GameObject m_DistilledWaterEmitterObj;

    /// <summary>
    /// CompleteHighLight attaches input components only while this is true. It starts true.
    /// </summary>
    private bool m_InteractionMode = true;
    /// <summary>
    /// Fired once per sequence. DelayedAction calls it and then clears it, so the caller must
    /// register again before the next sequence.
    /// </summary>
    private UnityAction m_DoneAction;
    /// <summary>
    /// Poses of the beakers, watch glasses, flasks, caps and funnels, filled in PrepareSubstage and
    /// written back in FinalizeSubstage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    private bool m_BeakerAnimationLiquidVolumeComplete = false;
    /// <summary>
    /// The object the current step is waiting on. OnClickEvent and CompleteHighLight act on this
    /// field rather than on any object passed to them.
    /// </summary>
    private GameObject m_CurrentUseObject;
    private GameObject m_CurrentHighlightObject;

    private float m_CapOpenTime = 1.0f;
    /// <summary>
    /// Seconds AnimateFlaskLiquidVolume takes to bring a flask to FILL_MASSFLASK_FULLLEVEL after a
    /// long press.
    /// </summary>
    private float m_PourFillFlaskTime = 1.0f;
    // Liquid volume
    private LiquidVolumeFX.LiquidVolume m_BlankBeakerLiquidVolume;
    /// <summary>
    /// Cached in InitializeLiquidVolume(true). The reset branch and every level animation use these
    /// references, so PrepareSubstage must run before any of them.
    /// </summary>
    private LiquidVolumeFX.LiquidVolume m_FirstBeakerLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_SecondBeakerLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_ThirdBeakerLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_BlankFunnelLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_FirstFunneLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_SecondFunnelLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_ThirdFunnelLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_BlankFlaskLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_FirstFlaskLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_SecondFlaskLiquidVolume;
    private LiquidVolumeFX.LiquidVolume m_ThirdFlaskLiquidVolume;

    /// <summary>
    /// Number of finished rounds over the four funnels. It rises after the sample pour on the third
    /// funnel and after each rinse round. AnimationFallingSample picks the flask levels from it and
    /// wraps it from 3 back to 0.
    /// </summary>
    private int m_SampleFallingCount = 0;
    /// <summary>
    /// Press time summed over successive PressTimeEvent calls while one funnel is rinsed.
    /// CompleteAnimateLiquidVolume sets it back to 0 once that funnel is full.
    /// </summary>
    private float m_CalcPressTime = 0.0f;

    private float m_defaultLiquidVolumeLevel;

    /// <summary>
    /// The current step. Every completion callback switches on it, so it must be set before the
    /// highlight or tween whose callback reads it. The values follow the order in which the steps
    /// chain.
    /// </summary>
    private enum SAMPLEMAKESTATE
    {
        PREPARE_SUBSTAGE = 0,
        INSERT_FILTER_PAPER = 1,
        OPEN_BEAKER_WATCHGLASS = 2,
        MOVETO_BEAKER_TO_FUNNEL = 3,
        POUR_SAMPLE_TO_FUNNELSGLASS = 4,
        MOVETO_DISTILLEDWATER_TO_FUNNEL = 5,
        POUR_DISTILLEDWATER_TO_FUNNEL = 6,
        MOVETO_DISTILLEDWATER_TO_ORIGINPOSITION = 7,
        MOVETO_FUNNELGLASS_TO_BACKPOSITION = 8,
        MOVETO_FLASK_TO_FRONTPOSITION = 9,
        FULL_DISTILLEDWATER_TO_FLASK = 10,
        POUR_DISTILLEDWATER_TO_FLASK = 11,
        FLASK_DISTILLEDWATER_TO_ORIGINPOSITION = 12,
        CLOSE_FLASK_CAP = 13,
        SHAKE_SAMPLE_FLASK = 14,
        SHAKE_SAMPLE_FLASK_TO_ORIGINPOSITION = 15,
        FINALIZE_SUBSTAGE = 16
    };

    /// <summary>
    /// Which of the four items is in use. Each UpdateSelect helper cycles NONE, BLANK, FIRST,
    /// SECOND, THIRD and back to NONE, and the matching getter returns null for NONE.
    /// </summary>
    private enum SELECTBEAKERSTATE
    {
        NONE = 0,
        BLANK = 1,
        FIRST = 2,
        SECOND = 3,
        THIRD = 4
    };

    private enum SELECTFUNNELSTATE
    {
        NONE = 0,
        BLANK = 1,
        FIRST = 2,
        SECOND = 3,
        THIRD = 4
    };

    private enum SELECTFLASKSTATE
    {
        NONE = 0,
        BLANK = 1,
        FIRST = 2,
        SECOND = 3,
        THIRD = 4
    };

    /// <summary>
    /// Tracks one funnel rinse. It is FILLING while the pressed level is below full and becomes
    /// FULL once the level is clamped, which stops the completion from firing a second time.
    /// </summary>
    private enum DISTILLEDWATERSTATE
    {
        NONE = 0,
        FILLING = 1,
        FULL = 2
    };

    private SAMPLEMAKESTATE m_State;
    private SELECTBEAKERSTATE m_SelectBeakerState;
    private SELECTFUNNELSTATE m_SelectFunnelState;
    private SELECTFLASKSTATE m_SelectFlaskState;
    private DISTILLEDWATERSTATE m_DistilledWaterState;

    // Time
    private const float m_ShakeSampleTime = 3.0f;

    // Emitter times
    private const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
    /// <summary>
    /// Passed to LiquidFlow.Init for the bottle stream and the funnel streams, together with
    /// OK_LIQUIDVOLUME_TIME.
    /// </summary>
    private const float m_DistilledWaterObiEndLifeSpan = 0.15f;
    private const float m_FunnelsGlassObiStartLifeSpanTime = 0.3f;
    private const float m_FunnelsGlassObiEndLifeSpan = 0.17f;

    //time
    private const float COPPER_DISSOLUTION_TIME = 10.0f;
    private const float MAX_HIGHLIGHT_TIME = 1.5f;
    /// <summary>
    /// Default duration of each spline tween, and also the length of the pour loop in
    /// AnimationBeakerPourLiquidVolume.
    /// </summary>
    private const float MAX_TRANSITION_TIME = 1.5f;
    /// <summary>
    /// Total duration of RotateObj and RotateLiquidVolumeObj, including any delay they wait first.
    /// </summary>
    private const float MAX_ROTATION_TIME = 1.5f;
    /// <summary>
    /// Duration of each funnel-to-flask drain and of the flask shake.
    /// </summary>
    private const float MAX_SAMPLE_FALLING_TIME = 3.0f;
    /// <summary>
    /// Matches the rinse timing in AnimationFunnelLiquidVolume: the full level 0.52 divided by the
    /// rate of 0.26 per second gives 2.0 seconds of pressing to fill a funnel.
    /// </summary>
    private const float MAX_FUMMELGLASS_FULLTIME = 2.0f;
    private const float FILL_FUNNELGLASS_FULLLEVEL = 0.52f;
    /// <summary>
    /// Level AnimateFlaskLiquidVolume reaches and then holds.
    /// </summary>
    private const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
    private const float FILL_SPOID_FULLLEVEL = 0.30f;
    private const float FILL_BEAKER_FULLLEVEL = 0.05f;

    // Liquidvolume turbulence (wave)
    private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.0f;
    /// <summary>
    /// Passed to LiquidFlow.Init. One eighth of it, 0.5 s, is the settle time used by the
    /// turbulence coroutine and the flask fill.
    /// </summary>
    private const float OK_LIQUIDVOLUME_TIME = 4.0f;

    /// <summary>
    /// Active only while the story outline name is "SampleDissolution". Pressing Left Alt shows
    /// every label and releasing it hides them, using key-down and key-up edges.
    /// </summary>
    void Update()
    {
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
    /// Puts every selection at NONE, poses the fume hood, subscribes the popup close button, and
    /// records starting poses, liquids and filter-paper positions. It must run before any step
    /// method, because the caches and origins used by later steps are filled here from the scene as
    /// it stands.
    /// </summary>
    public void PrepareSubstage()
    {
        m_State = SAMPLEMAKESTATE.PREPARE_SUBSTAGE;
        m_SelectBeakerState = SELECTBEAKERSTATE.NONE;
        m_SelectFunnelState = SELECTFUNNELSTATE.NONE;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_SelectFlaskState = SELECTFLASKSTATE.NONE;
        InitializeFumeHood(true);
        if (m_MessageButton)
        {
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
        }
        // Origins are read before InitializeLiquidVolume changes any levels.
        AddOriginTransformList();
        InitializeLiquidVolume(true);
        InitializeAimationFilterPaper(true);
        m_SampleFallingCount = 0;
        if (m_BlankBeakerObj)
        {
            m_BlankBeakerLiquidVolume = m_BlankBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        }
        if (m_FirstBeakerObj)
        {
            m_FirstBeakerLiquidVolume = m_FirstBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        }
        if (m_SecondBeakerObj)
        {
            m_SecondBeakerLiquidVolume = m_SecondBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        }
        if (m_ThirdBeakerObj)
        {
            m_ThirdBeakerLiquidVolume = m_ThirdBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        }
    }
	
    /// <summary>
    /// Returns the scene to the state PrepareSubstage found, even mid-sequence. m_State is set
    /// first, so any handler that still runs matches no step case. Then coroutines stop, tweens
    /// finish, every highlight goes off and the warning box closes before liquids and papers are
    /// reset.
    /// </summary>
    public void FinalizeSubstage()
    {
        m_State = SAMPLEMAKESTATE.FINALIZE_SUBSTAGE;

        m_SelectBeakerState = SELECTBEAKERSTATE.NONE;
        m_SelectFunnelState = SELECTFUNNELSTATE.NONE;
        m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
        m_SelectFlaskState = SELECTFLASKSTATE.NONE;
        if (m_MessageButton)
        {
            m_MessageButton.onClick.RemoveListener(OnClickWarningPopupCloseButton);
        }
        // Ends any pour, drain, shake or rotation still running on this component.
        StopAllCoroutines();
        Tween.FinishAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        if (m_WarningMessageBoxObj != null)
        {
            m_WarningMessageBoxObj.SetActive(false);
        }

        // liquid volume reset
        InitializeLiquidVolume(false);

        // filterpaper reset
        InitializeAimationFilterPaper(false, true);

        // reset count
        m_SampleFallingCount = 0;

        // Reset the position of the object to its original position.
        foreach (ObjectOriginTransform originTransform in m_OriginTransformList)
        {
            // Writes back the world position and euler angles from AddOriginTransformList. The
            // bottle is not in this list.
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;
        }

        // Caps are parented to their flask before the shake; here they move back under the flask's
        // grandparent. Assigning transform.parent keeps the world pose that was just restored.
        m_BlankFlaskCapObj.transform.parent = m_BlankFlaskObj.transform.parent.transform.parent;
        m_FirstFlaskCapObj.transform.parent = m_FirstFlaskObj.transform.parent.transform.parent;
        m_SecondFlaskCapObj.transform.parent = m_SecondFlaskObj.transform.parent.transform.parent;
        m_ThirdFlaskCapObj.transform.parent = m_ThirdFlaskObj.transform.parent.transform.parent;

        m_OriginFlaskPosition = Vector3.zero;
        m_OriginFlaskRotate = Vector3.zero;
        
        // Reinitialize all the objects in this substage to accept clicks.
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
        InitializeFumeHood(false);
    }

    /***** 여과지 거름 *****/
    public void InsertFilterPaper()
    {
        // Starts a round: the funnel selection advances (NONE becomes BLANK the first time) and
        // the step waits for a click on the filter paper. The chain then runs through MoveToObject
        // and CompleteAnimation into OpenBeakerWatchGlass.
        m_State = SAMPLEMAKESTATE.INSERT_FILTER_PAPER;
        UpdateSelectFunnelState();
        m_CurrentUseObject = m_ClickFilterPaperObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /***** 비커 or 시계 접시 열기 *****/
    public void OpenBeakerWatchGlass()
    {
        m_State = SAMPLEMAKESTATE.OPEN_BEAKER_WATCHGLASS;
        // The beaker selection advances, so the next beaker's watch glass is highlighted. Its
        // click slides the glass to the beaker's "OpenWatchGlassPosition", and MoveToCompleted
        // then calls MoveBeakerToFunnel.
        UpdateSelectBeakerState();
        m_CurrentUseObject = GetSelectWatchGlass();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    /***** 비커 클릭 *****/
    public void MoveBeakerToFunnel()
    {
        m_State = SAMPLEMAKESTATE.MOVETO_BEAKER_TO_FUNNEL;
        m_CurrentUseObject = GetSelectBeaker();
        // The beaker's pose is stored before it moves, so the return tween and RotateObj in the
        // pour state can bring it back.
        m_OriginBeakerPosition = m_CurrentUseObject.transform.position;
        m_OriginBeakerRotate = m_CurrentUseObject.transform.localEulerAngles;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void PourSampleToFunnelsGlass()
    {
        // Reached from RotateCompleted once the beaker has tilted over the funnel. It transfers
        // the levels and then hands over to CompleteAnimation.
        m_State = SAMPLEMAKESTATE.POUR_SAMPLE_TO_FUNNELSGLASS;
        StartCoroutine(AnimationBeakerPourLiquidVolume(CompleteAnimation));
    }

    public void MoveDistilledWaterToFunnel()
    {
        m_State = SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_FUNNEL;
        UpdateSelectFunnelState();
        m_CurrentUseObject = m_DistilledWaterObj;

        // Only the first funnel of a rinse round waits for a click. The later funnels are reached
        // from CompleteAnimateLiquidVolume and send the bottle on straight away.
        if (m_SelectFunnelState == SELECTFUNNELSTATE.BLANK)
        {
            HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
        }
        else
        {
            MoveToObject();
        }
    }

    public void PourDistilledWaterToFunnel()
    {
        // CompleteHighLight attaches a ButtonPressTimeChecker to the bottle, so holding it drives
        // PressTimeEvent.
        m_State = SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FUNNEL;
        m_CurrentUseObject = m_DistilledWaterObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToOriginPosition()
    {
        // Sends the bottle home after the third funnel. MoveToCompleted then raises
        // m_SampleFallingCount, wraps the funnel selection to NONE and fires the done action.
        m_State = SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_ORIGINPOSITION;
        m_CurrentUseObject = m_DistilledWaterObj;
        MoveToObject();
    }

    public void MoveFunnelGlassToBackPosition()
    {
        // Advances the funnel and waits for a click. MoveToCompleted repeats this for each funnel
        // up to THIRD and then moves on to the flasks.
        m_State = SAMPLEMAKESTATE.MOVETO_FUNNELGLASS_TO_BACKPOSITION;
        UpdateSelectFunnelState();
        m_CurrentUseObject = GetSelectFunnel();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void MoveFlaskToFrontPosition()
    {
        // Each click moves one flask to its "ThisFrontPosition". After THIRD, MoveToCompleted
        // wraps the flask selection to NONE, so FullDistilledWaterToFlask starts again at BLANK.
        m_State = SAMPLEMAKESTATE.MOVETO_FLASK_TO_FRONTPOSITION;
        UpdateSelectFlaskState();
        m_CurrentUseObject = GetSelectFlask();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void FullDistilledWaterToFlask()
    {
        // Advances the flask and waits for a click on the bottle. The bottle then travels to that
        // flask, the camera follows, and MoveCameraComplete calls PourDistilledWaterToFlask.
        m_State = SAMPLEMAKESTATE.FULL_DISTILLEDWATER_TO_FLASK;
        UpdateSelectFlaskState();
        m_CurrentUseObject = m_DistilledWaterObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void PourDistilledWaterToFlask()
    {
        // CompleteHighLight attaches a long-press handler to the bottle, and OnLongPressEvent
        // starts the fill.
        m_State = SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FLASK;
        m_CurrentUseObject = m_DistilledWaterObj;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void FlaskDistilledWaterToOriginPosition()
    {
        // Returns the bottle after the third flask. MoveToCompleted wraps the flask selection to
        // NONE and fires the done action.
        m_State = SAMPLEMAKESTATE.FLASK_DISTILLEDWATER_TO_ORIGINPOSITION;
        m_CurrentUseObject = m_DistilledWaterObj;
        MoveToObject();
    }

    public void CloseFlaskCap()
    {
        // Advances the flask and highlights its cap. After the click the cap tweens to
        // "CloseCapPosition", is parented to the flask, and ShakeSampleFlask follows.
        m_State = SAMPLEMAKESTATE.CLOSE_FLASK_CAP;
        UpdateSelectFlaskState();
        m_CurrentUseObject = GetSelectFlaskCap();
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void ShakeSampleFlask()
    {
        m_State = SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK;
        m_CurrentUseObject = GetSelectFlask();
        // Saved so ShakeFlaskToOriginPosition can tween and rotate the flask back to this pose.
        m_OriginFlaskPosition = m_CurrentUseObject.transform.position;
        m_OriginFlaskRotate = m_CurrentUseObject.transform.localEulerAngles;
        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

    public void ShakeFlaskToOriginPosition()
    {
        // Reached from CompleteAnimateLiquidVolume after the shake. MoveToCompleted loops back to
        // CloseFlaskCap for the next flask until THIRD, then fires the done action.
        m_State = SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK_TO_ORIGINPOSITION;
        MoveToObject();
    }

    /// <summary>
    /// Switches every Highlighter under obj, together with its tween flag, and remembers obj while
    /// it is highlighted. It then calls callback at once with obj, whether enabling or disabling.
    /// obj must not be null.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        HighlightingSystem.Highlighter[] highlighterObjs = obj.GetComponentsInChildren<HighlightingSystem.Highlighter>();
        foreach (HighlightingSystem.Highlighter highlighterObj in highlighterObjs)
        {
            highlighterObj.enabled = enable ? true : false;
            highlighterObj.tween = enable ? true : false;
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
    /// Gives the current object the input component its step expects, and enables or adds a
    /// MeshCollider so it can receive input. States that never highlight anything, such as the pour
    /// and return steps, have no case because animation callbacks advance them.
    /// </summary>
    private void CompleteHighLight(GameObject obj)
    {
        if (m_InteractionMode)
        {
            switch (m_State)
            {
                case SAMPLEMAKESTATE.INSERT_FILTER_PAPER:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.OPEN_BEAKER_WATCHGLASS:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.MOVETO_BEAKER_TO_FUNNEL:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_FUNNEL:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                // Rinsing uses the summed press duration instead of a click.
                case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FUNNEL:
                    AddButtonPressTimeChecker(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.MOVETO_FUNNELGLASS_TO_BACKPOSITION:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.MOVETO_FLASK_TO_FRONTPOSITION:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.FULL_DISTILLEDWATER_TO_FLASK:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                // Filling a flask needs a long press instead of a click.
                case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FLASK:
                    AddSubStageObjectLongPressControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.CLOSE_FLASK_CAP:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
                case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK:
                    AddSubStageObjectClickControl(m_CurrentUseObject);
                    MeshColliderControl(m_CurrentUseObject, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Clears the highlight, removes the click control so the step cannot be started twice, and
    /// lets MoveToObject start the tween for the state. The obj argument is not consulted; m_State
    /// and m_CurrentUseObject decide what moves. In states without a case, only the highlight is
    /// cleared.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        HighlightObj(m_CurrentUseObject, false, null);

        switch (m_State)
        {
            case SAMPLEMAKESTATE.INSERT_FILTER_PAPER:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.OPEN_BEAKER_WATCHGLASS:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.MOVETO_BEAKER_TO_FUNNEL:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_FUNNEL:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.MOVETO_FUNNELGLASS_TO_BACKPOSITION:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.MOVETO_FLASK_TO_FRONTPOSITION:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.FULL_DISTILLEDWATER_TO_FLASK:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.CLOSE_FLASK_CAP:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
            case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK:
                DestroySubStageObjectClickControl(m_CurrentUseObject);
                MoveToObject();
                break;
        }
    }

    /// <summary>
    /// Acts only on a completed long press during the flask fill. It removes the handler, starts
    /// the bottle stream and animates the selected flask over m_PourFillFlaskTime, and
    /// CompleteAnimateLiquidVolume runs when the level arrives. Releases and other states are
    /// ignored.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FLASK:
                if (longPressed)
                {
                    HighlightObj(m_CurrentUseObject, false, null);
                    DestroySubStageObjectLongPressControl(m_CurrentUseObject);
                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    liquidFlow.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                    liquidFlow.Show();

                    switch (m_SelectFlaskState)
                    {
                        case SELECTFLASKSTATE.BLANK:
                            StartCoroutine(AnimateFlaskLiquidVolume(m_BlankFlaskLiquidVolume, m_PourFillFlaskTime, CompleteAnimateLiquidVolume));
                            break;
                        case SELECTFLASKSTATE.FIRST:
                            StartCoroutine(AnimateFlaskLiquidVolume(m_FirstFlaskLiquidVolume, m_PourFillFlaskTime, CompleteAnimateLiquidVolume));
                            break;
                        case SELECTFLASKSTATE.SECOND:
                            StartCoroutine(AnimateFlaskLiquidVolume(m_SecondFlaskLiquidVolume, m_PourFillFlaskTime, CompleteAnimateLiquidVolume));
                            break;
                        case SELECTFLASKSTATE.THIRD:
                            StartCoroutine(AnimateFlaskLiquidVolume(m_ThirdFlaskLiquidVolume, m_PourFillFlaskTime, CompleteAnimateLiquidVolume));
                            break;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Subscribed in PrepareSubstage and removed in FinalizeSubstage.
    /// </summary>
    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Replaces the pending action, which fires once when the current chain of steps reaches
    /// CompleteAction.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// true sets both switches to 45 degrees about z, turns the lamp on and puts the door at local
    /// z 0.6. false sets 135 degrees, turns the lamp off and puts the door at 0.
    /// </summary>
    private void InitializeFumeHood(bool state)
    {
        if (state)
        {
            m_FumeHood2BlowerSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90.0f, 45));
            m_FumeHood2LampSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90.0f, 45));
            m_FumeHood2LampOnObj.SetActive(true);
            m_FumeHood2LampOffObj.SetActive(false);
            m_FumeHood2DoorObj.transform.localPosition = new Vector3(0, 0, 0.6f);
        }
        else
        {
            m_FumeHood2BlowerSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90.0f, 135));
            m_FumeHood2LampSwitchObj.transform.rotation = Quaternion.Euler(new Vector3(0, 90.0f, 135));
            m_FumeHood2LampOnObj.SetActive(false);
            m_FumeHood2LampOffObj.SetActive(true);
            m_FumeHood2DoorObj.transform.localPosition = new Vector3(0, 0, 0.0f);
        }
    }

    /// <summary>
    /// true fetches and caches every LiquidVolume, sets the beakers to 0.15 and empties the funnels
    /// and flasks with their starting colours. false reuses the cached components, so it works only
    /// after a true call, and gives funnels and flasks the default colour instead.
    /// </summary>
    private void InitializeLiquidVolume(bool state)
    {
        if (state)
        {
            // Initialize start
            m_defaultLiquidVolumeColor = new Color(1.0f, 1.0f, 1.0f, 0.05882353f);
            m_BlankBeakerLiquidVolumeColor = new Color(0.78039217f, 0.7607843f, 0.11764706f, 0.19607843f);
            m_OtherBeakerLiquidVolumeColor = new Color(0.40f, 0.6156863f, 0.17254902f, 0.3137255f);
            m_FlaskLiquidVolumeColor = new Color(0.0f, 0.63529414f, 0.85882354f, 0.11764706f);

            m_BlankBeakerLiquidVolume = m_BlankBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_BlankBeakerLiquidVolume.level = 0.15f;
            m_BlankBeakerLiquidVolume.liquidColor1 = m_BlankBeakerLiquidVolumeColor;

            m_FirstBeakerLiquidVolume = m_FirstBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_FirstBeakerLiquidVolume.level = 0.15f;
            m_FirstBeakerLiquidVolume.liquidColor1 = m_OtherBeakerLiquidVolumeColor;

            m_SecondBeakerLiquidVolume = m_SecondBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_SecondBeakerLiquidVolume.level = 0.15f;
            m_SecondBeakerLiquidVolume.liquidColor1 = m_OtherBeakerLiquidVolumeColor;

            m_ThirdBeakerLiquidVolume = m_ThirdBeakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_ThirdBeakerLiquidVolume.level = 0.15f;
            m_ThirdBeakerLiquidVolume.liquidColor1 = m_OtherBeakerLiquidVolumeColor;

            // The blank funnel and the blank flask get a grey tint; the other three of each share
            // m_FlaskLiquidVolumeColor.
            m_BlankFunnelLiquidVolume = m_BlankFunnelsGlassObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_BlankFunnelLiquidVolume.level = 0.0f;
            m_BlankFunnelLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

            m_FirstFunneLiquidVolume = m_FirstFunnelsGlassObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_FirstFunneLiquidVolume.level = 0.0f;
            m_FirstFunneLiquidVolume.liquidColor1 = m_FlaskLiquidVolumeColor;

            m_SecondFunnelLiquidVolume = m_SecondFunnelsGlassObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_SecondFunnelLiquidVolume.level = 0.0f;
            m_SecondFunnelLiquidVolume.liquidColor1 = m_FlaskLiquidVolumeColor;

            m_ThirdFunnelLiquidVolume = m_ThirdFunnelsGlassObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_ThirdFunnelLiquidVolume.level = 0.0f;
            m_ThirdFunnelLiquidVolume.liquidColor1 = m_FlaskLiquidVolumeColor;

            m_BlankFlaskLiquidVolume = m_BlankFlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_BlankFlaskLiquidVolume.level = 0.0f;
            m_BlankFlaskLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

            m_FirstFlaskLiquidVolume = m_FirstFlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_FirstFlaskLiquidVolume.level = 0.0f;
            m_FirstFlaskLiquidVolume.liquidColor1 = m_FlaskLiquidVolumeColor;

            m_SecondFlaskLiquidVolume = m_SecondFlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_SecondFlaskLiquidVolume.level = 0.0f;
            m_SecondFlaskLiquidVolume.liquidColor1 = m_FlaskLiquidVolumeColor;

            m_ThirdFlaskLiquidVolume = m_ThirdFlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
            m_ThirdFlaskLiquidVolume.level = 0.0f;
            m_ThirdFlaskLiquidVolume.liquidColor1 = m_FlaskLiquidVolumeColor;
        }
        else
        {
            // Levels here match the true branch, so a finished run looks like a freshly prepared
            // one apart from colours.
            m_BlankBeakerLiquidVolume.level = 0.15f;
            m_BlankBeakerLiquidVolume.liquidColor1 = m_BlankBeakerLiquidVolumeColor;

            m_FirstBeakerLiquidVolume.level = 0.15f;
            m_FirstBeakerLiquidVolume.liquidColor1 = m_OtherBeakerLiquidVolumeColor;

            m_SecondBeakerLiquidVolume.level = 0.15f;
            m_SecondBeakerLiquidVolume.liquidColor1 = m_OtherBeakerLiquidVolumeColor;

            m_ThirdBeakerLiquidVolume.level = 0.15f;
            m_ThirdBeakerLiquidVolume.liquidColor1 = m_OtherBeakerLiquidVolumeColor;

            m_BlankFunnelLiquidVolume.level = 0.0f;
            m_BlankFunnelLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_FirstFunneLiquidVolume.level = 0.0f;
            m_FirstFunneLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_SecondFunnelLiquidVolume.level = 0.0f;
            m_SecondFunnelLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_ThirdFunnelLiquidVolume.level = 0.0f;
            m_ThirdFunnelLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_BlankFlaskLiquidVolume.level = 0.0f;
            m_BlankFlaskLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_FirstFlaskLiquidVolume.level = 0.0f;
            m_FirstFlaskLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_SecondFlaskLiquidVolume.level = 0.0f;
            m_SecondFlaskLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;

            m_ThirdFlaskLiquidVolume.level = 0.0f;
            m_ThirdFlaskLiquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
        }
    }

    /// <summary>
    /// true records where the three paper stages start. false restores them to full scale at those
    /// positions and hides them. final additionally hides the paper fitted in each funnel; the
    /// reset after each insertion runs without final so that paper stays visible.
    /// </summary>
    private void InitializeAimationFilterPaper(bool state, bool final = false)
    {
        if (state)
        {
            // Initialize start
            m_OriginFullFilterPaperPosition = m_FullFilterPaperObj.transform.position;
            m_OriginHalfFilterPaperPosition = m_HalfFilterPaperObj.transform.position;
            m_OriginFoldFilterPaperPosition = m_FoldFilterPaperObj.transform.position;
        }
        else
        {
            m_FullFilterPaperObj.transform.localScale = Vector3.one;
            m_FullFilterPaperObj.transform.position = m_OriginFullFilterPaperPosition;
            m_HalfFilterPaperObj.transform.localScale = Vector3.one;
            m_HalfFilterPaperObj.transform.position = m_OriginHalfFilterPaperPosition;
            m_FoldFilterPaperObj.transform.localScale = Vector3.one;
            m_FoldFilterPaperObj.transform.position = m_OriginFoldFilterPaperPosition;
            m_FullFilterPaperObj.SetActive(state);
            m_HalfFilterPaperObj.SetActive(state);
            m_FoldFilterPaperObj.SetActive(state);

            if (final)
            {
                m_BlankFilterPaperObj.SetActive(state);
                m_FirstFilterPaperObj.SetActive(state);
                m_SecondFilterPaperObj.SetActive(state);
                m_ThirdFilterPaperObj.SetActive(state);
            }
        }
    }

    /// <summary>
    /// Starts the stream of the funnel that pairs with the selected beaker, with emitters 1 to 4
    /// standing for BLANK to THIRD. NONE starts nothing.
    /// </summary>
    private void SetBeakerToFunnelGlassObiInit()
    {
        switch (m_SelectBeakerState)
        {
            case SELECTBEAKERSTATE.BLANK:
                m_FunnelsGlass1EmitterObj.SetActive(true);
                LiquidFlow liquidFlow1 = m_FunnelsGlass1EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow1.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow1.Show();
                break;
            case SELECTBEAKERSTATE.FIRST:
                m_FunnelsGlass2EmitterObj.SetActive(true);
                LiquidFlow liquidFlow2 = m_FunnelsGlass2EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow2.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow2.Show();
                break;
            case SELECTBEAKERSTATE.SECOND:
                m_FunnelsGlass3EmitterObj.SetActive(true);
                LiquidFlow liquidFlow3 = m_FunnelsGlass3EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow3.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow3.Show();
                break;
            case SELECTBEAKERSTATE.THIRD:
                m_FunnelsGlass4EmitterObj.SetActive(true);
                LiquidFlow liquidFlow4 = m_FunnelsGlass4EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow4.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow4.Show();
                break;
        }
    }

    /// <summary>
    /// Same as above, but keyed on the funnel selection. It runs whenever sample or rinse water
    /// drains from a funnel into its flask.
    /// </summary>
    private void SetDistilledWaterToFunnelGlassObiInit()
    {
        switch (m_SelectFunnelState)
        {
            case SELECTFUNNELSTATE.BLANK:
                m_FunnelsGlass1EmitterObj.SetActive(true);
                LiquidFlow liquidFlow1 = m_FunnelsGlass1EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow1.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow1.Show();
                break;
            case SELECTFUNNELSTATE.FIRST:
                m_FunnelsGlass2EmitterObj.SetActive(true);
                LiquidFlow liquidFlow2 = m_FunnelsGlass2EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow2.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow2.Show();
                break;
            case SELECTFUNNELSTATE.SECOND:
                m_FunnelsGlass3EmitterObj.SetActive(true);
                LiquidFlow liquidFlow3 = m_FunnelsGlass3EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow3.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow3.Show();
                break;
            case SELECTFUNNELSTATE.THIRD:
                m_FunnelsGlass4EmitterObj.SetActive(true);
                LiquidFlow liquidFlow4 = m_FunnelsGlass4EmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow4.Init(m_FunnelsGlassObiStartLifeSpanTime, m_FunnelsGlassObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow4.Show();
                break;
        }
    }

    /// <summary>
    /// Records world position and euler angles for each assigned object and skips unassigned
    /// references. The bottle's pose goes to its own fields, which the return tweens in
    /// MoveToObject use.
    /// </summary>
    private void AddOriginTransformList()
    {
        if (m_BlankBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankBeakerObj, m_BlankBeakerObj.transform.position, m_BlankBeakerObj.transform.eulerAngles, null));
        }
        if (m_FirstBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstBeakerObj, m_FirstBeakerObj.transform.position, m_FirstBeakerObj.transform.eulerAngles, null));
        }
        if (m_SecondBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondBeakerObj, m_SecondBeakerObj.transform.position, m_SecondBeakerObj.transform.eulerAngles, null));
        }
        if (m_ThirdBeakerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdBeakerObj, m_ThirdBeakerObj.transform.position, m_ThirdBeakerObj.transform.eulerAngles, null));
        }
        if (m_BlankWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankWatchglassObj, m_BlankWatchglassObj.transform.position, m_BlankWatchglassObj.transform.eulerAngles, null));
        }
        if (m_FirstWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstWatchglassObj, m_FirstWatchglassObj.transform.position, m_FirstWatchglassObj.transform.eulerAngles, null));
        }
        if (m_SecondWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondWatchglassObj, m_SecondWatchglassObj.transform.position, m_SecondWatchglassObj.transform.eulerAngles, null));
        }
        if (m_ThirdWatchglassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdWatchglassObj, m_ThirdWatchglassObj.transform.position, m_ThirdWatchglassObj.transform.eulerAngles, null));
        }
        if (m_BlankFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankFlaskObj, m_BlankFlaskObj.transform.position, m_BlankFlaskObj.transform.eulerAngles, null));
        }
        if (m_FirstFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstFlaskObj, m_FirstFlaskObj.transform.position, m_FirstFlaskObj.transform.eulerAngles, null));
        }
        if (m_SecondFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondFlaskObj, m_SecondFlaskObj.transform.position, m_SecondFlaskObj.transform.eulerAngles, null));
        }
        if (m_ThirdFlaskObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdFlaskObj, m_ThirdFlaskObj.transform.position, m_ThirdFlaskObj.transform.eulerAngles, null));
        }
        if (m_BlankFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankFlaskCapObj, m_BlankFlaskCapObj.transform.position, m_BlankFlaskCapObj.transform.eulerAngles, null));
        }
        if (m_FirstFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstFlaskCapObj, m_FirstFlaskCapObj.transform.position, m_FirstFlaskCapObj.transform.eulerAngles, null));
        }
        if (m_SecondFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondFlaskCapObj, m_SecondFlaskCapObj.transform.position, m_SecondFlaskCapObj.transform.eulerAngles, null));
        }
        if (m_ThirdFlaskCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdFlaskCapObj, m_ThirdFlaskCapObj.transform.position, m_ThirdFlaskCapObj.transform.eulerAngles, null));
        }
        if (m_BlankFunnelsGlassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankFunnelsGlassObj, m_BlankFunnelsGlassObj.transform.position, m_BlankFunnelsGlassObj.transform.eulerAngles, null));
        }
        if (m_FirstFunnelsGlassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstFunnelsGlassObj, m_FirstFunnelsGlassObj.transform.position, m_FirstFunnelsGlassObj.transform.eulerAngles, null));
        }
        if (m_SecondFunnelsGlassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondFunnelsGlassObj, m_SecondFunnelsGlassObj.transform.position, m_SecondFunnelsGlassObj.transform.eulerAngles, null));
        }
        if (m_ThirdFunnelsGlassObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdFunnelsGlassObj, m_ThirdFunnelsGlassObj.transform.position, m_ThirdFunnelsGlassObj.transform.eulerAngles, null));
        }
        if (m_DistilledWaterObj)
        {
            m_OriginDistilledWaterPosition = m_DistilledWaterObj.transform.position;
            m_OriginDistilledWaterRotate = m_DistilledWaterObj.transform.localEulerAngles;
        }
    }

    /// <summary>
    /// Only the funnel-rinse state reacts. pressTime is added to a running total, the bottle stream
    /// is restarted, and the selected funnel's level is recomputed from that total, with press
    /// passed through.
    /// </summary>
    public void PressTimeEvent(GameObject target, float pressTime, bool press)
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FUNNEL:
                // Example: three calls of 0.5 give 1.5 s, which AnimationFunnelLiquidVolume turns
                // into a level of 0.39.
                m_CalcPressTime = m_CalcPressTime + pressTime;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                liquidFlow.Show();

                switch (m_SelectFunnelState)
                {
                    case SELECTFUNNELSTATE.BLANK:
                        AnimationFunnelLiquidVolume(m_BlankFunnelLiquidVolume, m_CalcPressTime, press, CompleteAnimateLiquidVolume);
                        break;
                    case SELECTFUNNELSTATE.FIRST:
                        AnimationFunnelLiquidVolume(m_FirstFunneLiquidVolume, m_CalcPressTime, press, CompleteAnimateLiquidVolume);
                        break;
                    case SELECTFUNNELSTATE.SECOND:
                        AnimationFunnelLiquidVolume(m_SecondFunnelLiquidVolume, m_CalcPressTime, press, CompleteAnimateLiquidVolume);
                        break;
                    case SELECTFUNNELSTATE.THIRD:
                        AnimationFunnelLiquidVolume(m_ThirdFunnelLiquidVolume, m_CalcPressTime, press, CompleteAnimateLiquidVolume);
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Points the camera director at obj in look-at mode; MoveCameraComplete runs when the camera
    /// arrives. A null target returns without any callback, so a chain waiting on the camera stops
    /// there.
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
    /// Arriving at a flask starts the pour step. Returning to the centre after a fill moves on to
    /// the next flask, or sends the bottle home after THIRD.
    /// </summary>
    private void MoveCameraComplete()
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.FULL_DISTILLEDWATER_TO_FLASK:
                PourDistilledWaterToFlask();
                break;
            case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FLASK:
                if (m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
                {
                    FlaskDistilledWaterToOriginPosition();
                }
                else
                {
                    FullDistilledWaterToFlask();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shared completion for fills and the shake. After a funnel is full it resets the press total,
    /// removes the press checker, swaps the bottle stream for the funnel stream, drains the funnel
    /// into its flask and moves on. After a flask fill it returns the camera to the centre; after a
    /// shake it sends the flask back.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FUNNEL:
                m_CalcPressTime = 0.0f;
                HighlightObj(m_DistilledWaterObj, false, null);
                DestroyButtonPressTimeChecker(m_DistilledWaterObj);
                m_DistilledWaterEmitterObj.SetActive(false);
                // The emitter is picked by funnel selection, so the funnel being rinsed drips.
                SetDistilledWaterToFunnelGlassObiInit();
                // For the first to third funnels the funnel's filter paper is set active; the
                // blank one is left as it is. Each drain lasts MAX_SAMPLE_FALLING_TIME and turns
                // its stream off partway through.
                switch (m_SelectFunnelState)
                {
                    case SELECTFUNNELSTATE.BLANK:
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_BlankFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                    case SELECTFUNNELSTATE.FIRST:
                        m_FirstFilterPaperObj.SetActive(true);
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_FirstFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                    case SELECTFUNNELSTATE.SECOND:
                        m_SecondFilterPaperObj.SetActive(true);
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_SecondFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                    case SELECTFUNNELSTATE.THIRD:
                        m_ThirdFilterPaperObj.SetActive(true);
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_ThirdFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                }

                // The drain coroutine keeps running while the bottle is already heading to the
                // next funnel or home.
                if (m_SelectFunnelState == SELECTFUNNELSTATE.THIRD)
                {
                    MoveDistilledWaterToOriginPosition();
                }
                else
                {
                    MoveDistilledWaterToFunnel();
                }
                break;
            // The flask keeps rising for the fill's 0.5 s settle while the camera pulls back.
            case SAMPLEMAKESTATE.POUR_DISTILLEDWATER_TO_FLASK:
                m_DistilledWaterEmitterObj.SetActive(false);
                MoveCamera(m_MoveCameraSubStageCenter);
                break;
            case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK:
                ShakeFlaskToOriginPosition();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Defers the done action through Invoke instead of running it inside the tween or coroutine
    /// callback that reached this point.
    /// </summary>
    private void CompleteAction()
    {
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// Closes the story message box and fires the action once. With no action registered it does
    /// nothing, so extra CompleteAction calls have no effect.
    /// </summary>
    private void DelayedAction()
    {
        if (m_DoneAction != null)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Adds a MeshCollider when obj has none, then sets its enabled flag. A null obj is ignored.
    /// </summary>
    private void MeshColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        MeshCollider meshCollider = obj.GetComponent<MeshCollider>();

        if (meshCollider == null)
        {
            meshCollider = obj.AddComponent<MeshCollider>();
        }

        meshCollider.enabled = enabled;
    }

    /// <summary>
    /// Same as MeshColliderControl, but for a BoxCollider.
    /// </summary>
    private void BoxColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null)
        {
            return;
        }

        BoxCollider boxCollider = obj.GetComponent<BoxCollider>();

        if (boxCollider == null)
        {
            boxCollider = obj.AddComponent<BoxCollider>();
        }

        boxCollider.enabled = enabled;
    }

    /// <summary>
    /// Makes obj clickable by making sure it has a SubStageObjectClickControl. With
    /// selectObjectName set, the component goes on the first child Highlighter with that exact name
    /// instead; if none matches, nothing is added.
    /// </summary>
    private void AddSubStageObjectClickControl(GameObject obj, string selectObjectName = null)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControl;
        if (selectObjectName == null)
        {
            subStageObjectClickControl = obj.GetComponent<SubStageObjectClickControl>();
            if (subStageObjectClickControl == null)
            {
                subStageObjectClickControl = obj.AddComponent<SubStageObjectClickControl>();
            }
        }
        else
        {
            HighlightingSystem.Highlighter[] highlighterObjs = obj.GetComponentsInChildren<HighlightingSystem.Highlighter>();
            foreach (HighlightingSystem.Highlighter highlighterObj in highlighterObjs)
            {
                if (highlighterObj.name == selectObjectName)
                {
                    subStageObjectClickControl = highlighterObj.gameObject.GetComponent<SubStageObjectClickControl>();
                    if (subStageObjectClickControl == null)
                    {
                        subStageObjectClickControl = highlighterObj.gameObject.AddComponent<SubStageObjectClickControl>();
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the component added by AddSubStageObjectClickControl. A null obj or a missing
    /// component is ignored.
    /// </summary>
    private void DestroySubStageObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        SubStageObjectClickControl subStageObjectClickControl = obj.GetComponent<SubStageObjectClickControl>();
        if (subStageObjectClickControl)
        {
            Destroy(subStageObjectClickControl);
        }
    }

    /// <summary>
    /// Makes sure obj has an ObjectLongPressManager and points it back at this GameObject.
    /// </summary>
    private void AddSubStageObjectLongPressControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectLongPressManager objectLongPressManager = obj.GetComponent<ObjectLongPressManager>();
        if (objectLongPressManager == null)
        {
            objectLongPressManager = obj.AddComponent<ObjectLongPressManager>();
        }
        objectLongPressManager.AASSampleMakeObj = gameObject;
    }

    /// <summary>
    /// Removes the long-press manager. A null obj or a missing component is ignored.
    /// </summary>
    private void DestroySubStageObjectLongPressControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectLongPressManager objectLongPressManager = obj.GetComponent<ObjectLongPressManager>();
        if (objectLongPressManager)
        {
            Destroy(objectLongPressManager);
        }
    }

    /// <summary>
    /// Makes sure obj has a ButtonPressTimeChecker and hands it the SubStageAASStandardMaterial
    /// component found on this same GameObject.
    /// </summary>
    private void AddButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker buttonPressTimeChecker = obj.transform.GetComponent<ButtonPressTimeChecker>();
        if (buttonPressTimeChecker == null)
        {
            buttonPressTimeChecker = obj.transform.gameObject.AddComponent<ButtonPressTimeChecker>();
        }

        buttonPressTimeChecker.SubStageAASStandardMaterial = gameObject.GetComponent<SubStageAASStandardMaterial>();
    }

    /// <summary>
    /// Removes the press checker once a funnel is full. A null obj or a missing component is
    /// ignored.
    /// </summary>
    private void DestroyButtonPressTimeChecker(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ButtonPressTimeChecker buttonPressTimeChecker = obj.GetComponent<ButtonPressTimeChecker>();
        if (buttonPressTimeChecker)
        {
            Destroy(buttonPressTimeChecker);
        }
    }

    /// <summary>
    /// Sets the active state of each label. The array must be assigned.
    /// </summary>
    private void ShowHideLabel(bool show)
    {
        foreach (GameObject labelObject in m_LabelObjectList)
        {
            labelObject.SetActive(show);
        }
    }

    /// <summary>
    /// Starts the movement for the current state. Each case puts the spline's "StartAnchor" where
    /// the moving object is, or was, and its "EndAnchor" on a named child of the target found with
    /// Find. It then tweens along the spline, usually with MoveToCompleted as the callback, and
    /// some cases also rotate. Every target needs children named exactly as looked up.
    /// </summary>
    private void MoveToObject()
    {
        SplineAnchor[] splineAnchors;
        Vector3 rotate = Vector3.zero;
        switch (m_State)
        {
            case SAMPLEMAKESTATE.INSERT_FILTER_PAPER:
                splineAnchors = m_FilterPaperToFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_FullFilterPaperObj.transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject filterPaperPositionObj = GetSelectFunnel().transform.Find("FilterPaperPosition").gameObject;
                        if (filterPaperPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = filterPaperPositionObj.transform.position;
                        }
                    }
                }
                // All three paper stages ride the spline at once while AnimationFilterPaper
                // cross-scales them. The coroutine, not the tweens, continues the chain.
                TweenMoveTo(m_FilterPaperToFunnelGlassSpline, m_FullFilterPaperObj.transform, null);
                TweenMoveTo(m_FilterPaperToFunnelGlassSpline, m_HalfFilterPaperObj.transform, null);
                TweenMoveTo(m_FilterPaperToFunnelGlassSpline, m_FoldFilterPaperObj.transform, null);
                StartCoroutine(AnimationFilterPaper(CompleteAnimation));
                break;
            case SAMPLEMAKESTATE.OPEN_BEAKER_WATCHGLASS:
                splineAnchors = m_OpenBeakerWatchGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectWatchGlass().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject openWatchGlassPositionObj = GetSelectBeaker().transform.Find("OpenWatchGlassPosition").gameObject;
                        if (openWatchGlassPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = openWatchGlassPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_OpenBeakerWatchGlassSpline, GetSelectWatchGlass().transform, MoveToCompleted);
                break;
            case SAMPLEMAKESTATE.MOVETO_BEAKER_TO_FUNNEL:
                splineAnchors = m_BeakertoFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectBeaker().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject beakerPositionObj = GetSelectFunnel().transform.Find("BeakerPosition").gameObject;
                        if (beakerPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = beakerPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_BeakertoFunnelGlassSpline, GetSelectBeaker().transform, MoveToCompleted);
                break;
            // The spline runs backward here: StartAnchor is the saved origin and EndAnchor the
            // beaker's spot at the funnel. TweenReverseMoveTo therefore carries the beaker home
            // while RotateObj levels it out.
            case SAMPLEMAKESTATE.POUR_SAMPLE_TO_FUNNELSGLASS:
                splineAnchors = m_BeakertoFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_OriginBeakerPosition;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectBeaker().transform.position;
                    }
                }
                TweenReverseMoveTo(m_BeakertoFunnelGlassSpline, GetSelectBeaker().transform, MoveToCompleted);
                StartCoroutine(RotateObj(GetSelectBeaker().transform, m_OriginBeakerRotate, null));
                break;
            // The tilt to (0, 180, -90) waits 1 s, so with MAX_ROTATION_TIME at 1.5 only the last
            // 0.5 s of the trip is spent turning.
            case SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_FUNNEL:
                splineAnchors = m_DistilledWaterToFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject distilledWaterPositionObj = GetSelectFunnel().transform.Find("DistilledWaterPosition").gameObject;
                        if (distilledWaterPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = distilledWaterPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_DistilledWaterToFunnelGlassSpline, m_DistilledWaterObj.transform, MoveToCompleted);
                StartCoroutine(RotateObj(m_DistilledWaterObj.transform, new Vector3(0.0f, 180.0f, -90.0f), null, 1.0f));
                break;
            // Both return states share this path. The start anchor is the bottle's current spot,
            // which is the third funnel or the third flask.
            case SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_ORIGINPOSITION:
            case SAMPLEMAKESTATE.FLASK_DISTILLEDWATER_TO_ORIGINPOSITION:
                splineAnchors = m_DistilledWaterToFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_OriginDistilledWaterPosition;
                    }
                }
                
                TweenMoveTo(m_DistilledWaterToFunnelGlassSpline, m_DistilledWaterObj.transform, MoveToCompleted);
                StartCoroutine(RotateObj(m_DistilledWaterObj.transform, m_OriginDistilledWaterRotate, null));
                break;
            case SAMPLEMAKESTATE.MOVETO_FUNNELGLASS_TO_BACKPOSITION:
                splineAnchors = m_FunnelGlassToBackPositionSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectFunnel().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject thisBackPositionObj = GetSelectFunnel().transform.Find("ThisBackPosition").gameObject;
                        if (thisBackPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = thisBackPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_FunnelGlassToBackPositionSpline, GetSelectFunnel().transform, MoveToCompleted);
                break;
            case SAMPLEMAKESTATE.MOVETO_FLASK_TO_FRONTPOSITION:
                splineAnchors = m_FlaskToFrontPositionSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectFlask().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject thisFrontPositionObj = GetSelectFlask().transform.Find("ThisFrontPosition").gameObject;
                        if (thisFrontPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = thisFrontPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_FlaskToFrontPositionSpline, GetSelectFlask().transform, MoveToCompleted);
                break;
            // Uses the same spline as the funnel trip. Because the start anchor follows the
            // bottle, from the second flask on the bottle moves from flask to flask.
            case SAMPLEMAKESTATE.FULL_DISTILLEDWATER_TO_FLASK:
                splineAnchors = m_DistilledWaterToFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject distilledWaterPositionObj = GetSelectFlask().transform.Find("DistilledWaterPosition").gameObject;
                        if (distilledWaterPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = distilledWaterPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_DistilledWaterToFunnelGlassSpline, m_DistilledWaterObj.transform, MoveToCompleted);
                StartCoroutine(RotateObj(m_DistilledWaterObj.transform, new Vector3(0.0f, 180.0f, -90.0f), null, 1.0f));
                break;
            case SAMPLEMAKESTATE.CLOSE_FLASK_CAP:
                splineAnchors = m_CloseFlaskCapSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectFlaskCap().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject closeCapPositionObj = GetSelectFlask().transform.Find("CloseCapPosition").gameObject;
                        if (closeCapPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = closeCapPositionObj.transform.position;
                        }
                    }
                }
                TweenMoveTo(m_CloseFlaskCapSpline, GetSelectFlaskCap().transform, MoveToCompleted);
                break;
            // The end point and tilt come from the flask's "ShakePosition" child, and the turn
            // waits 0.5 s.
            case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK:
                splineAnchors = m_ShakeSampleFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectFlask().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject shakePositionObj = GetSelectFlask().transform.Find("ShakePosition").gameObject;
                        if (shakePositionObj)
                        {
                            splineAnchor.gameObject.transform.position = shakePositionObj.transform.position;
                            rotate = shakePositionObj.transform.localEulerAngles;
                        }
                    }
                }
                TweenMoveTo(m_ShakeSampleFlaskSpline, GetSelectFlask().transform, MoveToCompleted);
                StartCoroutine(RotateObj(GetSelectFlask().transform, rotate, null, 0.5f));
                break;
            // Goes back to the pose saved in ShakeSampleFlask. The cap, now a child of the flask,
            // moves with it.
            case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK_TO_ORIGINPOSITION:
                splineAnchors = m_ShakeSampleFlaskSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (SplineAnchor splineAnchor in splineAnchors)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = GetSelectFlask().transform.position;
                    }

                    if (splineAnchor.name == "EndAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_OriginFlaskPosition;
                        rotate = m_OriginFlaskRotate;
                    }
                }
                TweenMoveTo(m_ShakeSampleFlaskSpline, GetSelectFlask().transform, MoveToCompleted);
                StartCoroutine(RotateObj(GetSelectFlask().transform, rotate, null));
                break;
        }
    }

    /// <summary>
    /// Tweens from 0 to 1 along the spline, so the object moves from StartAnchor to EndAnchor with
    /// ease-in-out, no delay and no loop. An elapse of 0 means MAX_TRANSITION_TIME; any other value
    /// is the duration in seconds.
    /// </summary>
    private void TweenMoveTo(Spline spline, Transform source, Action<GameObject> callback, float elapse = 0.0f)
    {
        if (elapse == 0.0f)
        {
            Tween.Spline(spline,
                         source,
                         0.0f,
                         1.0f,
                         false,
                         MAX_TRANSITION_TIME,
                         0.0f,
                         Tween.EaseInOut,
                         Tween.LoopType.None,
                         null,
                         callback,
                         true);
        }
        else
        {
            Tween.Spline(spline,
                         source,
                         0.0f,
                         1.0f,
                         false,
                         elapse,
                         0.0f,
                         Tween.EaseInOut,
                         Tween.LoopType.None,
                         null,
                         callback,
                         true);
        }
    }

    /// <summary>
    /// Same tween run from 1 to 0, so the object moves from EndAnchor to StartAnchor.
    /// </summary>
    private void TweenReverseMoveTo(Spline spline, Transform source, Action<GameObject> callback, float elapse = 0.0f)
    {
        if (elapse == 0.0f)
        {
            Tween.Spline(spline,
                         source,
                         1.0f,
                         0.0f,
                         false,
                         MAX_TRANSITION_TIME,
                         0.0f,
                         Tween.EaseInOut,
                         Tween.LoopType.None,
                         null,
                         callback,
                         true);
        }
        else
        {
            Tween.Spline(spline,
                         source,
                         1.0f,
                         0.0f,
                         false,
                         elapse,
                         0.0f,
                         Tween.EaseInOut,
                         Tween.LoopType.None,
                         null,
                         callback,
                         true);
        }
    }

    /// <summary>
    /// Tween completion, switching on m_State to chain into the next step. Steps that repeat over
    /// four items compare the selection with THIRD to decide whether to repeat or move on. States
    /// without a case fall through to CompleteAction.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.OPEN_BEAKER_WATCHGLASS:
                MoveBeakerToFunnel();
                break;
            case SAMPLEMAKESTATE.MOVETO_BEAKER_TO_FUNNEL:
                // The beaker tilts to the local angles of the funnel's "BeakerPosition" child
                // while its level rises, and RotateCompleted then starts the pour.
                Vector3 rotate = GetSelectFunnel().transform.Find("BeakerPosition").gameObject.transform.localEulerAngles;
                StartCoroutine(RotateLiquidVolumeObj(GetSelectBeaker().transform, rotate, RotateCompleted));
                break;
            // After the third beaker comes back, the round count rises and the funnel selection
            // wraps to NONE, ready for the rinse round to start at BLANK.
            case SAMPLEMAKESTATE.POUR_SAMPLE_TO_FUNNELSGLASS:
                if (m_SelectFunnelState == SELECTFUNNELSTATE.THIRD)
                {
                    m_SampleFallingCount = m_SampleFallingCount + 1;
                    UpdateSelectFunnelState();
                }
                CompleteAction();
                break;
            case SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_FUNNEL:
                PourDistilledWaterToFunnel();
                break;
            // Ends a rinse round by moving the count on, for example from 1 to 2, so the next
            // drains use the next pair of flask levels.
            case SAMPLEMAKESTATE.MOVETO_DISTILLEDWATER_TO_ORIGINPOSITION:
                m_SampleFallingCount = m_SampleFallingCount + 1;
                UpdateSelectFunnelState();
                CompleteAction();
                break;
            case SAMPLEMAKESTATE.MOVETO_FUNNELGLASS_TO_BACKPOSITION:
                if (m_SelectFunnelState == SELECTFUNNELSTATE.THIRD)
                {
                    MoveFlaskToFrontPosition();
                }
                else
                {
                    MoveFunnelGlassToBackPosition();
                }
                break;
            // Stepping from THIRD to NONE here lets FullDistilledWaterToFlask's own advance land
            // on BLANK.
            case SAMPLEMAKESTATE.MOVETO_FLASK_TO_FRONTPOSITION:
                if (m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
                {
                    UpdateSelectFlaskState();
                    FullDistilledWaterToFlask();
                }
                else
                {
                    MoveFlaskToFrontPosition();
                }
                break;
            case SAMPLEMAKESTATE.FULL_DISTILLEDWATER_TO_FLASK:
                switch (m_SelectFlaskState)
                {
                    case SELECTFLASKSTATE.BLANK:
                        MoveCamera(m_MoveCameraBlankFlaskObj);
                        break;
                    case SELECTFLASKSTATE.FIRST:
                        MoveCamera(m_MoveCameraFirstFlaskObj);
                        break;
                    case SELECTFLASKSTATE.SECOND:
                        MoveCamera(m_MoveCameraSecondFlaskObj);
                        break;
                    case SELECTFLASKSTATE.THIRD:
                        MoveCamera(m_MoveCameraThirdFlaskObj);
                        break;
                }
                break;
            case SAMPLEMAKESTATE.FLASK_DISTILLEDWATER_TO_ORIGINPOSITION:
                UpdateSelectFlaskState();
                CompleteAction();
                break;
            // Parenting keeps the cap on the flask through the shake and the trip back;
            // FinalizeSubstage undoes it.
            case SAMPLEMAKESTATE.CLOSE_FLASK_CAP:
                GetSelectFlaskCap().transform.parent = GetSelectFlask().transform;
                ShakeSampleFlask();
                break;
            case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK:
                StartCoroutine(AnimationShakeFlask(GetSelectFlask(), MAX_SAMPLE_FALLING_TIME, CompleteAnimateLiquidVolume));
                break;
            // After the third flask the chain ends; otherwise the next cap is highlighted.
            case SAMPLEMAKESTATE.SHAKE_SAMPLE_FLASK_TO_ORIGINPOSITION:
                if (m_SelectFlaskState == SELECTFLASKSTATE.THIRD)
                {
                    CompleteAction();
                }
                else
                {
                    CloseFlaskCap();
                }
                break;
            // Any state without its own case ends the chain here.
            default:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Completion for the coroutine-driven steps. After the insertion, the selected funnel shows
    /// its fitted paper, the travelling stages are reset and hidden, and the beaker step begins.
    /// After the pour, the drain into the flask starts and the beaker is sent back.
    /// </summary>
    private void CompleteAnimation()
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.INSERT_FILTER_PAPER:
                switch (m_SelectFunnelState)
                {
                    case SELECTFUNNELSTATE.BLANK:
                        m_BlankFilterPaperObj.SetActive(true);
                        break;
                    case SELECTFUNNELSTATE.FIRST:
                        m_FirstFilterPaperObj.SetActive(true);
                        break;
                    case SELECTFUNNELSTATE.SECOND:
                        m_SecondFilterPaperObj.SetActive(true);
                        break;
                    case SELECTFUNNELSTATE.THIRD:
                        m_ThirdFilterPaperObj.SetActive(true);
                        break;
                }
                // Called without final, so the funnel paper just activated stays visible.
                InitializeAimationFilterPaper(false);
                OpenBeakerWatchGlass();
                break;
            case SAMPLEMAKESTATE.POUR_SAMPLE_TO_FUNNELSGLASS:
                SetDistilledWaterToFunnelGlassObiInit();

                switch (m_SelectFunnelState)
                {
                    case SELECTFUNNELSTATE.BLANK:
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_BlankFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                    case SELECTFUNNELSTATE.FIRST:
                        m_FirstFilterPaperObj.SetActive(true);
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_FirstFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                    case SELECTFUNNELSTATE.SECOND:
                        m_SecondFilterPaperObj.SetActive(true);
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_SecondFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                    case SELECTFUNNELSTATE.THIRD:
                        m_ThirdFilterPaperObj.SetActive(true);
                        StartCoroutine(AnimationFallingSample(GetSelectFunnel(), m_ThirdFlaskObj, MAX_SAMPLE_FALLING_TIME, null, FunnelsGlassObiCompleted));
                        break;
                }
                MoveToObject();
                break;
        }
    }

    /// <summary>
    /// Only the beaker tilt reports here, and it starts the pour.
    /// </summary>
    private void RotateCompleted(GameObject target)
    {
        switch (m_State)
        {
            case SAMPLEMAKESTATE.MOVETO_BEAKER_TO_FUNNEL:
                PourSampleToFunnelsGlass();
                break;
        }
    }

    /// <summary>
    /// Cycles the beaker selection; five calls bring it back to where it began.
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
    /// Maps the beaker selection to its object, or null for NONE.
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
    /// Mirror mapping: BLANK gives the third beaker and THIRD gives the blank one, with null for
    /// NONE.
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
    /// The watch glass paired with the selected beaker, or null for NONE.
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
    /// Cycles the funnel selection in the same order as the beaker selection.
    /// </summary>
    private void UpdateSelectFunnelState()
    {
        switch (m_SelectFunnelState)
        {
            case SELECTFUNNELSTATE.NONE:
                m_SelectFunnelState = SELECTFUNNELSTATE.BLANK;
                break;
            case SELECTFUNNELSTATE.BLANK:
                m_SelectFunnelState = SELECTFUNNELSTATE.FIRST;
                break;
            case SELECTFUNNELSTATE.FIRST:
                m_SelectFunnelState = SELECTFUNNELSTATE.SECOND;
                break;
            case SELECTFUNNELSTATE.SECOND:
                m_SelectFunnelState = SELECTFUNNELSTATE.THIRD;
                break;
            case SELECTFUNNELSTATE.THIRD:
                m_SelectFunnelState = SELECTFUNNELSTATE.NONE;
                break;
        }
    }

    /// <summary>
    /// Maps the funnel selection to its object, or null for NONE.
    /// </summary>
    private GameObject GetSelectFunnel()
    {
        switch (m_SelectFunnelState)
        {
            case SELECTFUNNELSTATE.BLANK:
                return m_BlankFunnelsGlassObj;
            case SELECTFUNNELSTATE.FIRST:
                return m_FirstFunnelsGlassObj;
            case SELECTFUNNELSTATE.SECOND:
                return m_SecondFunnelsGlassObj;
            case SELECTFUNNELSTATE.THIRD:
                return m_ThirdFunnelsGlassObj;
        }
        return null;
    }

    /// <summary>
    /// Cycles the flask selection in the same order as the others.
    /// </summary>
    private void UpdateSelectFlaskState()
    {
        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.NONE:
                m_SelectFlaskState = SELECTFLASKSTATE.BLANK;
                break;
            case SELECTFLASKSTATE.BLANK:
                m_SelectFlaskState = SELECTFLASKSTATE.FIRST;
                break;
            case SELECTFLASKSTATE.FIRST:
                m_SelectFlaskState = SELECTFLASKSTATE.SECOND;
                break;
            case SELECTFLASKSTATE.SECOND:
                m_SelectFlaskState = SELECTFLASKSTATE.THIRD;
                break;
            case SELECTFLASKSTATE.THIRD:
                m_SelectFlaskState = SELECTFLASKSTATE.NONE;
                break;
        }
    }

    /// <summary>
    /// Maps the flask selection to its object, or null for NONE.
    /// </summary>
    private GameObject GetSelectFlask()
    {
        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.BLANK:
                return m_BlankFlaskObj;
            case SELECTFLASKSTATE.FIRST:
                return m_FirstFlaskObj;
            case SELECTFLASKSTATE.SECOND:
                return m_SecondFlaskObj;
            case SELECTFLASKSTATE.THIRD:
                return m_ThirdFlaskObj;
        }
        return null;
    }

    /// <summary>
    /// The cap paired with the selected flask, or null for NONE.
    /// </summary>
    private GameObject GetSelectFlaskCap()
    {
        switch (m_SelectFlaskState)
        {
            case SELECTFLASKSTATE.BLANK:
                return m_BlankFlaskCapObj;
            case SELECTFLASKSTATE.FIRST:
                return m_FirstFlaskCapObj;
            case SELECTFLASKSTATE.SECOND:
                return m_SecondFlaskCapObj;
            case SELECTFLASKSTATE.THIRD:
                return m_ThirdFlaskCapObj;
        }
        return null;
    }

    /// <summary>
    /// The level grows linearly with the summed press time. Below the full level the funnel is
    /// FILLING and follows the press. The first call at or above full while FILLING clamps the
    /// level to 0.52, sets FULL and fires callback through the turbulence coroutine. Later calls
    /// above full do nothing while the state stays FULL.
    /// </summary>
    private void AnimationFunnelLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float calcTime, bool press, Action callback)
    {
        // Level : 0.0~0.5 = 0~2.0 second
        // Level : v(0.26) - multiplier
        // Level : t - calculated time

        float v = 0.26f;
        // Example: 0.8 s gives 0.208 and stays in the filling branch; 2.1 s gives 0.546 and takes
        // the full branch.
        float curLevel = calcTime * v;
        if (curLevel < FILL_FUNNELGLASS_FULLLEVEL)
        {
            // Filling funnels glass liquid volume
            m_DistilledWaterState = DISTILLEDWATERSTATE.FILLING;
            liquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
            liquidVolume.level = curLevel;
            liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
            // When press is false, a 0.5 s turbulence coroutine runs with no callback.
            if (!press)
            {
                StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, OK_LIQUIDVOLUME_TIME / 8, null));
            }
        }
        else if ((curLevel >= FILL_FUNNELGLASS_FULLLEVEL) && (m_DistilledWaterState == DISTILLEDWATERSTATE.FILLING))
        {
            // Reached at most once per fill, because after this the state is FULL, not FILLING.
            liquidVolume.liquidColor1 = m_defaultLiquidVolumeColor;
            m_DistilledWaterState = DISTILLEDWATERSTATE.FULL;
            liquidVolume.level = FILL_FUNNELGLASS_FULLLEVEL;
            StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolume, OK_LIQUIDVOLUME_TIME / 8, callback));
        }
    }

    /// <summary>
    /// Sets the active state of obj; null is ignored.
    /// </summary>
    private void ShowHideObjectControl(GameObject obj, bool show)
    {
        if (obj == null)
        {
            return;
        }

        obj.SetActive(show);
    }

    /// <summary>
    /// Turns off the stream that belongs to obj, matched by exact GameObject name. Other names do
    /// nothing, so a funnel with a different name keeps its stream running.
    /// </summary>
    private void FunnelsGlassObiCompleted(GameObject obj)
    {
        switch (obj.name)
        {
            case "Funnels_Glass_Blank":
                m_FunnelsGlass1EmitterObj.SetActive(false);
                break;
            case "Funnels_Glass_First":
                m_FunnelsGlass2EmitterObj.SetActive(false);
                break;
            case "Funnels_Glass_Second":
                m_FunnelsGlass3EmitterObj.SetActive(false);
                break;
            case "Funnels_Glass_Third":
                m_FunnelsGlass4EmitterObj.SetActive(false);
                break;
            case "DistilledWater":
                m_DistilledWaterEmitterObj.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Waits MAX_HIGHLIGHT_TIME, 1.5 s, then calls callback with obj. callback must not be null.
    /// </summary>
    private IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
        yield break;
    }

    /// <summary>
    /// Optionally waits delayTime. Then, each frame, it lerps the world rotation from its current
    /// value toward endPos with t = elapsed / 1.5, and at the end snaps exactly to endPos. Because
    /// the starting rotation changes every frame, the turn eases out.
    /// </summary>
    private IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback, float delayTime = 0.0f)
    {
        float elapsedTime = 0.0f;

        if (delayTime != 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        // The loop stops at 1.5 minus delayTime, so the total stays 1.5 s. With a delay of 1.0 the
        // turn runs 0.5 s and t reaches about 0.33; the final assignment covers the rest.
        while (elapsedTime <= MAX_ROTATION_TIME - delayTime)
        {
            //Increment the timer
            elapsedTime += Time.deltaTime;
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }
        source.rotation = Quaternion.Euler(endPos);

        if (callback != null)
        {
            callback(source.gameObject);
        }

        yield break;
    }

    /// <summary>
    /// Turns like RotateObj, called here without a delay. After 20 % of the time (0.3 s) it also
    /// raises the selected beaker's level as Lerp(0, 0.845, t): 0.169 at 0.3 s, 0.845 at the end.
    /// The loop exits only after an iteration whose t has passed 1, which both lerps clamp, so the
    /// final rotation and level land on their targets.
    /// </summary>
    private IEnumerator RotateLiquidVolumeObj(Transform source, Vector3 endPos, Action<GameObject> callback, float delayTime = 0.0f)
    {
        float elapsedTime = 0.0f;
        if (delayTime != 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
        }

        while (elapsedTime <= MAX_ROTATION_TIME - delayTime)
        {
            //Increment the timer
            elapsedTime += Time.deltaTime;
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);

            // Liquid volume control - Beaker
            if (elapsedTime > MAX_ROTATION_TIME * 0.2)
            {
                switch (m_SelectBeakerState)
                {
                    case SELECTBEAKERSTATE.BLANK:
                        m_BlankBeakerLiquidVolume.level = Mathf.Lerp(0.0f, 0.845f, elapsedTime / MAX_ROTATION_TIME);
                        break;
                    case SELECTBEAKERSTATE.FIRST:
                        m_FirstBeakerLiquidVolume.level = Mathf.Lerp(0.0f, 0.845f, elapsedTime / MAX_ROTATION_TIME);
                        break;
                    case SELECTBEAKERSTATE.SECOND:
                        m_SecondBeakerLiquidVolume.level = Mathf.Lerp(0.0f, 0.845f, elapsedTime / MAX_ROTATION_TIME);
                        break;
                    case SELECTBEAKERSTATE.THIRD:
                        m_ThirdBeakerLiquidVolume.level = Mathf.Lerp(0.0f, 0.845f, elapsedTime / MAX_ROTATION_TIME);
                        break;
                }
            }
            yield return null;
        }

        if (callback != null)
        {
            callback(source.gameObject);
        }

        yield break;
    }

    /// <summary>
    /// Raises the level from its current value to 0.421 over totalTime, calls callback as soon as
    /// the level gets there, then after another 0.5 s sets the full level and minimum turbulence
    /// again.
    /// </summary>
    private IEnumerator AnimateFlaskLiquidVolume(LiquidVolumeFX.LiquidVolume liquidVolume, float totalTime, Action callback)
    {
        float elapsedTime = 0.0f;
        float currentLevel = liquidVolume.level;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            float fracComplete = elapsedTime / totalTime;
            float level = Mathf.Lerp(currentLevel, FILL_MASSFLASK_FULLLEVEL, fracComplete);
            liquidVolume.level = level;
            liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }

        // This tail runs after the callback has already moved the sequence on.
        yield return new WaitForSeconds(OK_LIQUIDVOLUME_TIME / 8);
        liquidVolume.level = FILL_MASSFLASK_FULLLEVEL;
        liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
    }

    /// <summary>
    /// Waits one frame and then calls endCallback if one is given. totalTime and
    /// temperatureCallback are not read.
    /// </summary>
    private IEnumerator HeatUp(float totalTime, Action temperatureCallback, Action endCallback)
    {
        yield return null;

        if (endCallback != null)
        {
            endCallback();
        }

        yield break;
    }

    /// <summary>
    /// Two 0.75 s cross-fades by scale: the full paper shrinks while the half paper grows, then the
    /// half shrinks while the folded one grows. Each finished stage is deactivated, so all three
    /// are hidden when callback runs about 1.5 s in, in step with the spline tween.
    /// </summary>
    private IEnumerator AnimationFilterPaper(Action callback)
    {
        float elapsedTime = 0.0f;
        float smallTime = 0.75f;
        m_FullFilterPaperObj.SetActive(true);
        m_HalfFilterPaperObj.SetActive(true);

        while (elapsedTime <= smallTime)
        {
            elapsedTime += Time.deltaTime;
            m_FullFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / smallTime);
            m_HalfFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, elapsedTime / smallTime);
            yield return null;
        }

        // The folded stage is switched on only now, so it is invisible during the first phase.
        m_FullFilterPaperObj.SetActive(false);
        m_FoldFilterPaperObj.SetActive(true);
        elapsedTime = 0.0f;

        while (elapsedTime <= smallTime)
        {
            elapsedTime += Time.deltaTime;
            m_HalfFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / smallTime);
            m_FoldFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, elapsedTime / smallTime);
            yield return null;
        }
        m_HalfFilterPaperObj.SetActive(false);
        m_FoldFilterPaperObj.SetActive(false);

        if (callback != null)
        {
            callback();
        }

        yield break;
    }

    /// <summary>
    /// Over 1.5 s the selected beaker goes from 0.845 to 0.5 and its funnel from 0 to 0.4. The
    /// beaker is then emptied outright before the callback. The funnel is chosen by the beaker
    /// selection, so both selections must point at the same item.
    /// </summary>
    private IEnumerator AnimationBeakerPourLiquidVolume(Action callback)
    {
        float elapsedTime = 0.0f;
        float totalTime = MAX_TRANSITION_TIME;

        while (elapsedTime <= totalTime)
        {
            elapsedTime = elapsedTime + Time.deltaTime;
            switch (m_SelectBeakerState) {
                case SELECTBEAKERSTATE.BLANK:
                    m_BlankBeakerLiquidVolume.level = Mathf.Lerp(0.845f, 0.50f, elapsedTime / totalTime);
                    m_BlankFunnelLiquidVolume.level = Mathf.Lerp(0.0f, 0.40f, elapsedTime / totalTime);
                    break;
                case SELECTBEAKERSTATE.FIRST:
                    m_FirstBeakerLiquidVolume.level = Mathf.Lerp(0.845f, 0.50f, elapsedTime / totalTime);
                    m_FirstFunneLiquidVolume.level = Mathf.Lerp(0.0f, 0.40f, elapsedTime / totalTime);
                    break;
                case SELECTBEAKERSTATE.SECOND:
                    m_SecondBeakerLiquidVolume.level = Mathf.Lerp(0.845f, 0.50f, elapsedTime / totalTime);
                    m_SecondFunnelLiquidVolume.level = Mathf.Lerp(0.0f, 0.40f, elapsedTime / totalTime);
                    break;
                case SELECTBEAKERSTATE.THIRD:
                    m_ThirdBeakerLiquidVolume.level = Mathf.Lerp(0.845f, 0.50f, elapsedTime / totalTime);
                    m_ThirdFunnelLiquidVolume.level = Mathf.Lerp(0.0f, 0.40f, elapsedTime / totalTime);
                    break;
            }
            yield return null;
        }

        // The beaker ends empty rather than at 0.5.
        switch (m_SelectBeakerState)
        {
            case SELECTBEAKERSTATE.BLANK:
                m_BlankBeakerLiquidVolume.level = 0.0f;
                break;
            case SELECTBEAKERSTATE.FIRST:
                m_FirstBeakerLiquidVolume.level = 0.0f;
                break;
            case SELECTBEAKERSTATE.SECOND:
                m_SecondBeakerLiquidVolume.level = 0.0f;
                break;
            case SELECTBEAKERSTATE.THIRD:
                m_ThirdBeakerLiquidVolume.level = 0.0f;
                break;
        }

        if (callback != null)
        {
            callback();
        }

        yield break;
    }

    /// <summary>
    /// Calls callback straight away, before the timed loop, so the caller carries on without
    /// waiting elapse seconds. The loop then writes turbulence2 each frame until elapse has passed.
    /// </summary>
    private IEnumerator LiquidVolumeTurbulenceControl(LiquidVolumeFX.LiquidVolume liquidVolume, float elapse, Action callback)
    {
        float ElapsedTime = 0.0f;

        if (callback != null)
        {
            callback();
        }

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;
            liquidVolume.turbulence2 = Mathf.Lerp(MIN_LIQUIDVOLUME_TURBULENCE, MIN_LIQUIDVOLUME_TURBULENCE, fracComplete);
            yield return null;
        }
    }

    /// <summary>
    /// Rocks the flask's parent about z by 3 degrees per frame between −30 and 30 for totalTime,
    /// holding the flask level at 0.11 meanwhile. At the end the parent's local angles are zeroed,
    /// the previous level is restored and callback fires. Because the step is per frame, the number
    /// of swings depends on the frame rate.
    /// </summary>
    private IEnumerator AnimationShakeFlask(GameObject obj, float totalTime, Action callback)
    {
        LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        float elapsedTime = 0.0f;
        GameObject parentObj = obj.transform.parent.gameObject;
        Vector3 rotation = parentObj.transform.localEulerAngles;
        rotation.x = 0.0f;
        rotation.y = 0.0f;
        float zMin = -30.0f;
        float zMax = 30.0f;
        bool rightRotate = true;
        float prevLevel = 0.0f;
        prevLevel = liquidVolume.level;
        liquidVolume.level = 0.11f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            // Starting from z = 0 it takes 10 frames to reach −30. On the next frame the direction
            // flips and the same frame steps back to −27, so a full swing across to 30 takes 20
            // frames.
            if (rightRotate && (rotation.z > zMin))
            {
                rotation.z -= 3.0f;
            }
            else if (rightRotate && (rotation.z <= zMin))
            {
                rightRotate = false;
            }

            if (!rightRotate && (rotation.z < zMax))
            {
                rotation.z += 3.0f;
            }
            else if (!rightRotate && (rotation.z >= zMax))
            {
                rightRotate = true;
            }

            parentObj.transform.localEulerAngles = rotation;
            yield return null;
        }

        // The parent ends at zero rotation, not at the angles it had before the shake.
        parentObj.transform.localEulerAngles = Vector3.zero;
        liquidVolume.level = prevLevel;

        if (callback != null)
        {
            callback();
        }

        yield break;
    }

    /// <summary>
    /// Drains funnelGlass into flask over totalTime by lerping both levels. It calls obiCallback
    /// once, with the funnel, when the funnel level falls below 0.06. The flask's start and target
    /// come from m_SampleFallingCount, read when the coroutine starts, so all four funnels of one
    /// round use the same values.
    /// </summary>
    private IEnumerator AnimationFallingSample(GameObject funnelGlass, GameObject flask, float totalTime, Action callback, Action<GameObject> obiCallback)
    {
        LiquidVolumeFX.LiquidVolume funnelLiquidVolume = funnelGlass.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        LiquidVolumeFX.LiquidVolume flaskLiquidVolume = flask.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        float elapsedTime = 0.0f;
        float funnelCurrentLevel = funnelLiquidVolume.level;
        float funnelMinLevel = 0.0f;
        float flaskCurrentLevel = 0.0f;
        float flaskMaxLevel = 0.0f;
        
        bool obiStop = false;

        switch (m_SampleFallingCount)
        {
            // 솜 한겹
            case 0:
                // Count 0 starts the flask at 0.09 and fills it to 0.15. Count 1 continues from
                // its current level to 0.22, and count 2 continues to 0.37.
                flaskCurrentLevel = 0.09f;
                flaskMaxLevel = 0.15f;
                break;
            // 솜 한겹 + 여과지 1겹
            case 1:
                flaskCurrentLevel = flaskLiquidVolume.level;
                flaskMaxLevel = 0.22f;
                break;
            // 솜 한겹 + 여과지 2겹
            case 2:
                flaskCurrentLevel = flaskLiquidVolume.level;
                flaskMaxLevel = 0.37f;
                break;
        }
        
        // II(iii) case
        if (m_SampleFallingCount == 3)
        {
            // A count of 3 is set back to 0 here, so the next round starts over.
            m_SampleFallingCount = 0;
        }

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            funnelLiquidVolume.level = Mathf.Lerp(funnelCurrentLevel, funnelMinLevel, elapsedTime / totalTime);
            flaskLiquidVolume.level = Mathf.Lerp(flaskCurrentLevel, flaskMaxLevel, elapsedTime / totalTime);

            // Example: a funnel draining from 0.40 to 0 over 3 s crosses 0.06 at 85 % of the time,
            // about 2.55 s.
            if ((funnelLiquidVolume.level < 0.06) && !obiStop)
            {
                obiStop = true;
                if (obiCallback != null)
                {
                    obiCallback(funnelGlass);
                }
            }
            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
        yield break;
    }

    /// <summary>
    /// Waits time seconds, then calls callback if one is given.
    /// </summary>
    private IEnumerator ScheduleTimer(GameObject obj, float time, Action callback)
    {
        yield return new WaitForSeconds(time);

        if (callback != null)
        {
            callback();
        }
        yield break;
    }
}
