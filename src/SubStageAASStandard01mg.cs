/*
 * Runs one guided sub-stage of an atomic absorption practice scene as a step machine. The user
 * places nitric acid, zinc, a flask and distilled water on a table and opens the caps. A 5000
 * pipette and then a 100 pipette each set a volume, take a tip, press at a bottle, dispense into
 * the flask and drop the tip in the waste basket, and finally distilled water is poured into the
 * flask by holding a press. Each step method sets m_State and m_CurrentUseObject and highlights
 * the object, and CompleteHighLight then attaches the input component that step needs. Those
 * components, animation events, tweens and camera moves call back into this class, and their
 * completions feed CompleteAction, whose deferred DelayedAction either starts the next step or
 * hands control back through the SetCallback continuation. PrepareSubstage must run before any
 * step, and FinalizeSubstage restores objects, liquid and components from any state.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Events;
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using HighlightingSystem;
using RenderHeads.Media.AVProVideo;
using LiquidVolumeFX;

public partial class SubStageAASStandard01mg : MonoBehaviour 
{
	/// <summary>
	/// Only m_PipetOriginRotate receives the (65, 0, 0) initializer; the two origin positions start
	/// at zero, are captured in PrepareSubstage, and are where MovePipetToPipetStand sends a
	/// pipette while rotating it to m_PipetOriginRotate.
	/// </summary>
	private Vector3 m_Pipet100OriginPos, m_Pipet5000OriginPos, m_PipetOriginRotate = new Vector3(65.0f, 0.0f, 0.0f);
	/// <summary>
	/// Captured by MoveDistilledWaterToBlankFlask before the bottle leaves its table spot, then
	/// used as the end anchor and target rotation when MoveToObject returns the bottle in
	/// MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION.
	/// </summary>
	private Vector3 m_DistilledWaterOriginPosition, m_DistilledWaterOriginRotate;
	/*------------------------------------*  
	 * 실험단계 세부학습 STD-01mg
	 * 
	 * ############
	 *  AAS 실습 
	 * ############ 
	 *  
	 * 2019.06.25   
	 *------------------------------------*/

	private enum STDBLABKSTATE
	{
		/// <summary>
		/// Steps in run order; DelayedAction decides which finished step starts the next one
		/// directly and which hand control back to the caller, so a new step needs a matching
		/// DelayedAction and CompleteHighLight case.
		/// </summary>
		PREPARE_SUBSTAGE,

		/// <summary>
		/// Table placement: select an object by click, then click a table target; each finished
		/// placement chains to the next until the distilled water bottle.
		/// </summary>
		MOVETO_NITRICACID_TO_TABLE,
		MOVETO_ZINC_TO_TABLE,
		MOVETO_FLASK_TO_TABLE,
		MOVETO_DISTILLEDWATER_TO_TABLE,

		OPEN_NITRICACID_CAP,
		OPEN_FLASK_CAP,

		/// <summary>
		/// 5000 pipette cycle: pick up, set the dial to 5000, mount a green-blue tip, press the
		/// first stop at the nitric acid bottle, press the second stop at the flask, move over the
		/// waste basket and eject the tip.
		/// </summary>
		SELECT_PIPET_5000,
		SETTING_PIPET_5000_VOLUME,
		MOUNT_PIPET_5000_TIP,

		MOVETO_PIPET_5000_TO_NITRICACID,
		PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP,
		MOVETO_PIPET_5000_TO_FLASK,
		PIPET_5000_PLUNGER_BUTTON_SECONDSTOP,
		MOVE_PIPET_5000_TO_WASTEBASKET,
		EJECT_PIPET_5000_TIP,
		OPEN_ZINC_CAP,

		/// <summary>
		/// 100 pipette cycle, same shape as the 5000 one, with a yellow tip and the zinc bottle as
		/// source.
		/// </summary>
		SELECT_PIPET_100,
		SETTING_PIPET_100_VOLUME,
		MOUNT_PIPET_100_TIP,

		MOVETO_PIPET_100_TO_ZINC,
		PIPET_100_PLUNGER_BUTTON_FIRSTSTOP,
		MOVETO_PIPET_100_TO_FLASK,
		PIPET_100_PLUNGER_BUTTON_SECONDSTOP,
		MOVE_PIPET_100_TO_WASTEBASKET,
		EJECT_PIPET_100_TIP,

		/// <summary>
		/// Distilled water: carry and tilt the bottle over the flask, fill by holding a press, then
		/// return the bottle to its recorded origin.
		/// </summary>
		MOVETO_DISTILLEDWATER_TO_FLASK,
		FILL_DISTILLEDWATER_TO_FLASK,
		MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION,

		FINALIZE_SUBSTAGE,
	}

	/// <summary>
	/// Fill progress used by LiquidVolumeControl: FILLING after an increment below the full level,
	/// FULL once the level is clamped; the clamp branch requires FILLING, so it runs once per fill.
	/// </summary>
	private enum DISTILLEDWATERSTATE
	{
		NONE,
		FILLING,
		FULL,
	}

	/// <summary>
	/// Seconds over which AnimationFlaskLiquidVolume raises the flask level after a second stop.
	/// </summary>
	const float m_FlaskLiquidVolumeTime = 0.5f;
    /// <summary>
    /// Passed with the next constant to LiquidFlow.Init each time the distilled water stream is
    /// shown.
    /// </summary>
    const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
    const float m_DistilledWaterObiEndLifeSpan = 0.15f;
    /// <summary>
    /// Duration of the plunger press moves and the second release; it seeds
    /// m_PipetVolumeButtonPressTime.
    /// </summary>
    const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;

    //------------------------------ public ------------------------------//
    // Object
    public GameObject m_NitricAcidObj;
	public GameObject m_NitricAcidCapObj;
	public GameObject m_FlaskObj;
	public GameObject m_FlaskCapObj;
	public GameObject m_ZincObj;
	public GameObject m_ZincCapObj;
	public GameObject m_DistilledWaterObj;
	public GameObject m_Pipet5000Obj;
	public GameObject m_Pipet5000LockObj;
	public GameObject m_Pipet5000EjectButtonObj;
	public GameObject m_Pipet100Obj;
	public GameObject m_Pipet100LockObj;
	public GameObject m_Pipet100EjectButtonObj;
	/// <summary>
	/// Tip boxes clicked in the mount steps; GetPipetTip takes the first child of the chosen box's
	/// first child as the tip to attach.
	/// </summary>
	public GameObject m_PipetTipGreenBlueContainerObj;
	public GameObject m_PipetTipYellowContainerObj;
    /// <summary>
    /// Each child of these two tip collections is snapshotted with its parent in
    /// AddOriginTransformList, so FinalizeSubstage can return mounted or ejected tips.
    /// </summary>
    public GameObject m_PipetTipsGreenBlueObj;
    public GameObject m_PipetTipsYellowObj;
    public GameObject m_WasteBasketObj;
    // Spline
    public Spline m_Pipet5000ToNitricAcidSpline;
    public Spline m_Pipet5000ToFlaskSpline;
    public Spline m_Pipet5000ToHomeSpline;
    public Spline m_Pipet100ToHomeSpline;
    public Spline m_DistilledWaterToFlaskSpline;
	/// <summary>
	/// Shared by the waste basket move and the return to the pipette stand, each of which resets
	/// the anchors first.
	/// </summary>
	public Spline m_PipetSpline;
	/// <summary>
	/// Labels toggled by Left Alt; ShowHideLabel matches a label to a placed object through the
	/// label's parent name.
	/// </summary>
	public GameObject[] m_LabelObjectList;
    // Animation
    public Animation m_NitricAcidCappAni;
	public Animation m_FlaskCapAni;
	public Animation m_ZincCapAni;
	// Camera
	public GameObject m_MoveCameraSubStageCenter;
	public GameObject m_MoveCameraDistilledWaterBottle;
	public GameObject m_MoveCameraGreenBluePipetTip;
	public GameObject m_MoveCameraYellowPipetTip;
    // Warning MessageBox
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButton;
    // Distilled Water Effect
    public GameObject m_DistilledWaterEmitterObj;
    /// <summary>
    /// Spline for carrying a selected object onto a table target in OnMovePositionClickEvent.
    /// </summary>
    public Spline m_defaultSpline;

    //----------------------------- private ------------------------------//
    UnityAction m_DoneAction;
	STDBLABKSTATE	m_State;
	/// <summary>
	/// Only while true does CompleteHighLight attach input components; otherwise steps highlight
	/// but nothing lets the user finish them.
	/// </summary>
	bool			m_InteractionMode = true;

	/// <summary>
	/// Object the current step acts on; click, volume, fill and move handlers read it, and
	/// MoveToMovePositionCompleted clears it.
	/// </summary>
	GameObject m_CurrentUseObject = null;
	/// <summary>
	/// Pipette chosen in a select step; GetSelectPipette and GetPlungerButton read it for all later
	/// steps of that cycle.
	/// </summary>
	GameObject m_SelectPipetObj = null;
	/// <summary>
	/// Tip box chosen in a mount step; GetPipetTip takes the tip from it.
	/// </summary>
	GameObject m_SelectPipetTipContainerObj = null;
	/// <summary>
	/// Objects already placed on the table, kept so their labels stay hidden.
	/// </summary>
	List<GameObject> m_TableObjectList = new List<GameObject>();
	/// <summary>
	/// Snapshots restored by FinalizeSubstage; AddOriginTransformList appends to it on every
	/// PrepareSubstage.
	/// </summary>
	List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

	/// <summary>
	/// Object selected for a table move; a second click on it cancels, and OnMovePositionClickEvent
	/// does nothing while it is null.
	/// </summary>
	GameObject m_FirstSelectObject;
	GameObject m_LastSelectObject;

	/// <summary>
	/// Table target of a move in flight; while set, OnClickEvent and OnMovePositionClickEvent
	/// return early.
	/// </summary>
	GameObject m_CurrentTargetObj;

    /// <summary>
    /// Dial value the user must set, assigned 5000 or 100 by CompleteHighLight and compared in
    /// CompletedPipetVolume; -1 before any setting step.
    /// </summary>
    int m_PipetVolumeValue = -1;
	/// <summary>
	/// Last press time from PressTimeEvent, used as the factor for the level increment.
	/// </summary>
	float m_CalcPressTime = 0;

    const float MAX_HIGHLIGHT_TIME = 1.5f;
	const float MAX_TRANSITION_TIME = 1.5f;
	const float MAX_ROTATION_TIME = 1.5f;
	/// <summary>
	/// Seconds of total pressing to fill from empty: each call adds pressTime × 0.421 / 4 to the
	/// level; also passed to LiquidFlow.Init.
	/// </summary>
	const float OK_LIQUIDVOLUME_TIME = 4.0f;
	/// <summary>
	/// Level at which the flask counts as full; LiquidVolumeControl clamps to exactly this value.
	/// </summary>
	const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
	const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
	/// <summary>
	/// Turbulence set while filling and faded to zero afterwards; also the level rise used for a
	/// pipette named Pipette1000.
	/// </summary>
	const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    // Pipette States
    Pipette_Stat			m_PipetState = Pipette_Stat.None;
	/// <summary>
	/// Reset to NONE in PrepareSubstage and FinalizeSubstage so each fill starts fresh.
	/// </summary>
	DISTILLEDWATERSTATE		m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
	/// <summary>
	/// Last ejector state set through SetPipetEjectorStatus and exposed by GetPipetEjectorStatus.
	/// </summary>
	Pipette_Ejector_Stat	m_PipetEjectorState = Pipette_Ejector_Stat.None;

	/// <summary>
	/// Duration of the first-release plunger move.
	/// </summary>
	float m_DefaultTransitionTime = MAX_TRANSITION_TIME;
    /// <summary>
    /// Duration of both press moves and of the second release.
    /// </summary>
    float m_PipetVolumeButtonPressTime = m_PipetVolumeButtonFirstStopDownTime;

    // Distilled Water Emitter
    const float DEFAULT_MOVE_TIME = 1.5f;

	// Update is called once per frame
	void Update () 
	{
		// Label toggling applies only while the story outline is this sub-stage; pressing Left Alt
		// shows labels and releasing it hides them.
		if (GStoryteller.G.m_StoryOutlineName == "Standard01mg")
		{
			if (Input.GetKeyDown ( KeyCode.LeftAlt ) == true) 
			{
				ShowHideLabel ( true );
			}

			if (Input.GetKeyUp ( KeyCode.LeftAlt ) == true) 
			{
				ShowHideLabel ( false );
			}
		}
	}

	/// <summary>
	/// Resets the step machine and captures both pipette origins and the object snapshot; must run
	/// before any step, because the return to the stand and FinalizeSubstage rely on these
	/// captures.
	/// </summary>
	public void PrepareSubstage()
	{
		m_State = STDBLABKSTATE.PREPARE_SUBSTAGE;
		m_PipetState = Pipette_Stat.None;
		m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
		m_PipetEjectorState = Pipette_Ejector_Stat.None;

		m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
		m_Pipet100OriginPos = m_Pipet100Obj.transform.position;

		// Also adds the warning close listener, which FinalizeSubstage removes again.
		AddOriginTransformList();

		m_FirstSelectObject = null;
		m_LastSelectObject = null;
		m_CurrentUseObject = null;
		m_CurrentTargetObj = null;

		m_TableObjectList.Clear ();
    }

	/// <summary>
	/// Tears the sub-stage down from any state: halts motion first, then empties the flask,
	/// restores snapshotted transforms and parents, resets dial texts and location tables, and
	/// strips every input component a step may have attached.
	/// </summary>
	public void FinalizeSubstage()
	{
        GCameraDirector.G.UnLock();

        m_State = STDBLABKSTATE.FINALIZE_SUBSTAGE;
		m_PipetState = Pipette_Stat.None;
		m_DistilledWaterState = DISTILLEDWATERSTATE.NONE;
		m_PipetEjectorState = Pipette_Ejector_Stat.None;

		m_Pipet5000OriginPos = Vector3.zero;
		m_Pipet100OriginPos = Vector3.zero;

        if (m_MessageButton)
            m_MessageButton.onClick.RemoveAllListeners();

        // Must come before the restore loop, otherwise a running rotation or plunger coroutine
        // would keep writing transforms after they are restored.
        StopAllCoroutines();
		Tween.FinishAll ();
		HighlighterInteraction.TriggerAllOff ();

		if (m_WarningMessageBoxObj != null)
		{
			m_WarningMessageBoxObj.SetActive ( false );
		}

		if (m_FlaskObj != null) 
		{
			LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolume> ();
			liquidVolume.level = 0;
			liquidVolume.turbulence2 = 0;
		}

		// Parents are restored only for entries recorded with one, the caps and tips, which steps
		// reparent to the bottle's parent, the pipette or the waste basket.
		foreach (ObjectOriginTransform data in m_OriginTransformList)
		{
			data.Object.transform.position = data.Position;
			data.Object.transform.eulerAngles = data.EulerAngle;
			if (data.ParentObject != null)
			{
				data.Object.transform.parent = data.ParentObject.transform;
			}
		}

        PipetVolumeInit();

        // Clears the table target focus and the shared location table that
        // MoveToMovePositionCompleted writes.
        TableTargetLocationControl.G.HideAllMoveToTargetFocus();
        ObjectLocationControl.G.ReinitializeObjets();

        m_FirstSelectObject = null;
		m_LastSelectObject = null;
		m_CurrentUseObject = null;

		m_TableObjectList.Clear ();

        // Components are removed from every object any step may have touched, whatever point the
        // sequence reached; each Destroy helper ignores null objects and missing components.
        DestroyObjectClickControl(m_NitricAcidObj);
        DestroyObjectClickControl(m_ZincObj);
        DestroyObjectClickControl(m_FlaskObj);
        DestroyObjectClickControl(m_DistilledWaterObj);

        DestroySubStageObjectClickControl(m_NitricAcidCapObj);
        DestroySubStageObjectClickControl(m_ZincCapObj);
        DestroySubStageObjectClickControl(m_FlaskCapObj);

        DestroyPipetObjectClickControl(m_Pipet5000Obj);
        DestroyPipetVolumeControl(m_Pipet5000LockObj);
        DestroySubStageObjectClickControl(m_PipetTipGreenBlueContainerObj, "Pipette GreenBlue Tips Box");
        DestroySubStageObjectClickControl(m_NitricAcidObj);
        // The plunger button is the pipette's first child, the same choice GetPlungerButton makes.
        DestroyPipetPlungerButtonControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);
        DestroySubStageObjectClickControl(m_FlaskObj);

        DestroyPipetObjectClickControl(m_Pipet100Obj);
        DestroyPipetVolumeControl(m_Pipet100LockObj);
        DestroySubStageObjectClickControl(m_PipetTipYellowContainerObj, "Pipette Yellow Tips Box");
        DestroySubStageObjectClickControl(m_ZincObj);
        DestroyPipetPlungerButtonControl(m_Pipet100Obj.transform.GetChild(0).gameObject);

        DestroySubStageObjectClickControl(m_DistilledWaterObj);
        DestroyButtonPressTimeChecker(m_DistilledWaterObj);

        DestroySubStageObjectClickControl(m_WasteBasketObj);

        DestroySubStageObjectClickControl(m_Pipet5000EjectButtonObj);
        DestroySubStageObjectClickControl(m_Pipet100EjectButtonObj);
        DestroyPipetTipEjectorButtonControl(m_Pipet5000EjectButtonObj);
        DestroyPipetTipEjectorButtonControl(m_Pipet100EjectButtonObj);
	}

	/// <summary>
	/// Step entry pattern: set the state and target, then HighlightObj calls CompleteHighLight at
	/// once, which attaches the click control for a table move.
	/// </summary>
	public void MoveNitricacidToTable()
	{
		m_State = STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE;
		m_CurrentUseObject = m_NitricAcidObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
    }

	public void MoveZincToTable()
	{
		m_State = STDBLABKSTATE.MOVETO_ZINC_TO_TABLE;
		m_CurrentUseObject = m_ZincObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	public void MoveFlaskToTable()
	{
		m_State = STDBLABKSTATE.MOVETO_FLASK_TO_TABLE;
		m_CurrentUseObject = m_FlaskObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	public void MoveDistilledWaterToTable()
	{
		m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE;
		m_CurrentUseObject = m_DistilledWaterObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Cap step; the click plays the cap clip and the clip's event completes it through
	/// CompletedAni.
	/// </summary>
	public void OpenNitricacidCap()
	{
		m_State = STDBLABKSTATE.OPEN_NITRICACID_CAP;
		m_CurrentUseObject = m_NitricAcidCapObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
    }

	public void OpenFlaskCap()
	{
		m_State = STDBLABKSTATE.OPEN_FLASK_CAP;
		m_CurrentUseObject = m_FlaskCapObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Records the pipette that GetSelectPipette and GetPlungerButton return for every later 5000
	/// step.
	/// </summary>
	public void SelectPipet5000()
	{
		m_State = STDBLABKSTATE.SELECT_PIPET_5000;
		m_SelectPipetObj = m_CurrentUseObject = m_Pipet5000Obj;
 		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );		
	}

	/// <summary>
	/// The expected value 5000 is set in CompleteHighLight, and the volume control goes on the lock
	/// object's parent.
	/// </summary>
	public void SettingPipetVolume5000()
	{
		m_State = STDBLABKSTATE.SETTING_PIPET_5000_VOLUME;
		m_CurrentUseObject = m_Pipet5000LockObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// The chosen box is kept so CompletedAni can take its tip after the mount clip.
	/// </summary>
	public void MountPipet5000Tip()
	{
		m_State = STDBLABKSTATE.MOUNT_PIPET_5000_TIP;
		m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipGreenBlueContainerObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Gives the cap the bottle's parent so it no longer belongs to the bottle's hierarchy;
	/// FinalizeSubstage restores the recorded parent.
	/// </summary>
	public void MovePipet5000ToNitricacid()
	{
		m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID;
		m_CurrentUseObject = m_NitricAcidObj;
        m_NitricAcidCapObj.transform.parent = m_NitricAcidObj.transform.parent ;
        HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Entered from MoveToCompleted when the pipette reaches the bottle; the plunger control
	/// attached here drives the first stop and release.
	/// </summary>
	private void Pipet5000PlungerButtonFirstStop()
	{
		m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP;
		m_CurrentUseObject = GetPlungerButton ();
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Same cap detachment as for the nitric acid bottle, this time for the flask cap.
	/// </summary>
	public void MovePipet5000ToFlask()
	{
		m_State = STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK;
		m_CurrentUseObject = m_FlaskObj;
        m_FlaskCapObj.transform.parent = m_FlaskObj.transform.parent ;
        HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Entered from MoveToCompleted at the flask; the second release completes the step and hands
	/// back to the caller.
	/// </summary>
	private void Pipet5000PlungerButtonSecondStop()
	{
		m_State = STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP;
		m_CurrentUseObject = GetPlungerButton ();
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// The click starts the move to the basket and attaches the ejector control ahead of the eject
	/// step.
	/// </summary>
	public void MovePipet5000ToWasteBasket()
	{
		m_State = STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET;
		m_CurrentUseObject = m_WasteBasketObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
    }

	/// <summary>
	/// Completion comes from the ejector release through MovePipetToPipetStandCompleted.
	/// </summary>
	public void EjectPipet5000Tip()
	{
		m_State = STDBLABKSTATE.EJECT_PIPET_5000_TIP;
		m_CurrentUseObject = m_Pipet5000EjectButtonObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
    }

	public void OpenZincCap()
	{
		m_State = STDBLABKSTATE.OPEN_ZINC_CAP;
		m_CurrentUseObject = m_ZincCapObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Clears the plunger state left by the 5000 cycle and switches the selected pipette, so later
	/// plunger and tip calls act on the 100 pipette.
	/// </summary>
	public void SelectPipet100()
	{
		m_State = STDBLABKSTATE.SELECT_PIPET_100;
		m_SelectPipetObj = m_CurrentUseObject = m_Pipet100Obj;
		m_PipetState = Pipette_Stat.None;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// The expected value 100 is set in CompleteHighLight when this step highlights.
	/// </summary>
	public void SettingPipetVolume100()
	{
		m_State = STDBLABKSTATE.SETTING_PIPET_100_VOLUME;
		m_CurrentUseObject = m_Pipet100LockObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	public void MountPipet100Tip()
	{
		m_State = STDBLABKSTATE.MOUNT_PIPET_100_TIP;
		m_SelectPipetTipContainerObj = m_CurrentUseObject = m_PipetTipYellowContainerObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Detaches the zinc cap like the other caps; the move reuses the nitric acid spline with new
	/// anchors.
	/// </summary>
	public void MovePipet100ToZinc()
	{
		m_State = STDBLABKSTATE.MOVETO_PIPET_100_TO_ZINC;
		m_CurrentUseObject = m_ZincObj;
        m_ZincCapObj.transform.parent = m_ZincObj.transform.parent ;
        HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	private void Pipet100PlungerButtonFirstStop()
	{
		m_State = STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_FIRSTSTOP;
		m_CurrentUseObject = GetPlungerButton ();
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// The flask cap was already detached in MovePipet5000ToFlask, so only the target is set here.
	/// </summary>
	public void MovePipet100ToFlask()
	{
		m_State = STDBLABKSTATE.MOVETO_PIPET_100_TO_FLASK;
		m_CurrentUseObject = m_FlaskObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	private void Pipet100PlungerButtonSecondStop()
	{
		m_State = STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_SECONDSTOP;
		m_CurrentUseObject = GetPlungerButton ();
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	public void MovePipet100ToWasteBasket()
	{
		m_State = STDBLABKSTATE.MOVE_PIPET_100_TO_WASTEBASKET;
		m_CurrentUseObject = m_WasteBasketObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	public void EjectPipet100Tip()
	{
		m_State = STDBLABKSTATE.EJECT_PIPET_100_TIP;
		m_CurrentUseObject = m_Pipet100EjectButtonObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Records the bottle's position and local rotation before it moves, for
	/// MoveDistIlledWaterOriginPosition to return it.
	/// </summary>
	public void MoveDistilledWaterToBlankFlask()
	{
        m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK;

        m_CurrentUseObject = m_DistilledWaterObj;
        m_DistilledWaterOriginPosition = m_CurrentUseObject.transform.position;
        m_DistilledWaterOriginRotate = m_CurrentUseObject.transform.localEulerAngles;

        HighlightObj(m_CurrentUseObject, true, CompleteHighLight);
    }

	/// <summary>
	/// Highlighting attaches the press time checker, whose reports arrive in PressTimeEvent.
	/// </summary>
	public void FillDistilledWaterToBlankFlask()
	{
		m_State = STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK;
		m_CurrentUseObject = m_DistilledWaterObj;
		HighlightObj ( m_CurrentUseObject, true, CompleteHighLight );
	}

	/// <summary>
	/// Skips highlighting and starts the return move at once; MoveCameraComplete calls it after the
	/// fill.
	/// </summary>
	public void MoveDistIlledWaterOriginPosition()
	{
		m_State = STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION;
		m_CurrentUseObject = m_DistilledWaterObj;
		MoveToObject();
	}

	/// <summary>
	/// Turns pulsing highlights on or off on obj and all its children, then runs callback
	/// synchronously, which lets step methods attach components within the same call.
	/// </summary>
	private void HighlightObj ( GameObject obj, bool enable, Action<GameObject> callback ) 
	{
		Highlighter[] highlighter = obj.GetComponentsInChildren<Highlighter> ();
		foreach( var hl in highlighter)
		{
			hl.enabled = enable ? true : false;
			hl.tween = enable ? true : false;
		}
		if (callback != null)
		{
			callback( obj );
		}
	}

	/// <summary>
	/// Selection look for a clicked object: enabling gives a steady, non-pulsing highlight,
	/// disabling turns the highlight off.
	/// </summary>
	private void HighlightClickObj ( GameObject obj, bool enable, Action<GameObject> callback = null )
	{
		Highlighter[] highlighter = obj.GetComponentsInChildren<Highlighter> ();
		foreach( var hl in highlighter)
		{
			hl.enabled = enable ;
			hl.tween = !enable;
			hl.constant = enable;
		}
	}

	/// <summary>
	/// Attaches the input for the step just highlighted: a tool click control for table moves, a
	/// sub-stage click control with an enabled MeshCollider for caps, bottles, flask, basket and
	/// eject buttons, a volume control for dial steps, a plunger control for stops and a press
	/// checker for filling; states without a case attach nothing.
	/// </summary>
	private void CompleteHighLight( GameObject obj ) 
	{
		if (m_InteractionMode == true) 
		{
			switch (m_State) 
			{
				case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
				{
					AddObjectClickControl ( m_CurrentUseObject );
				}
				break;

				case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
				{
					AddObjectClickControl ( m_CurrentUseObject );
				}
				break;

				case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
				{
					AddObjectClickControl ( m_CurrentUseObject );
				}
				break;

				case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
				{
					AddObjectClickControl ( m_CurrentUseObject );
				}
				break;

				case STDBLABKSTATE.OPEN_NITRICACID_CAP:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );

					MeshColliderControl( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.OPEN_ZINC_CAP:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl( m_CurrentUseObject, true );

                }
				break;

				case STDBLABKSTATE.OPEN_FLASK_CAP:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );

					MeshColliderControl( m_CurrentUseObject, true );
				}
				break;

                case STDBLABKSTATE.SELECT_PIPET_5000:
				{
					AddPipetObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl( m_CurrentUseObject, true );
					// The plunger's collider is enabled here and turned off again by the pipette
					// click in OnClickEvent.
					MeshColliderControl( GetPlungerButton (), true );
				}
				break;
					
				case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
				{
					// Stored before the control is attached, so CompletedPipetVolume compares
					// against the right value.
					m_PipetVolumeValue = 5000;
					AddPipetVolumeControl ( m_CurrentUseObject );
				}
				break;

				case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
				{
					m_SelectPipetTipContainerObj = m_CurrentUseObject;
					// Only the child with this name gets the click control, so clicks elsewhere on
					// the box have no effect.
					AddSubStageObjectClickControl ( m_CurrentUseObject, "Pipette GreenBlue Tips Box" );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP:
				{
					AddPipetPlungerButtonControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
				{
					AddPipetPlungerButtonControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.EJECT_PIPET_5000_TIP:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.SELECT_PIPET_100:
				{
					AddPipetObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl( m_CurrentUseObject, true );
					MeshColliderControl( GetPlungerButton (), true );
				}
				break;

				case STDBLABKSTATE.SETTING_PIPET_100_VOLUME:
				{
					m_PipetVolumeValue = 100;
					AddPipetVolumeControl ( m_CurrentUseObject );
				}
				break;

				case STDBLABKSTATE.MOUNT_PIPET_100_TIP:
				{
					m_SelectPipetTipContainerObj = m_CurrentUseObject;
					AddSubStageObjectClickControl ( m_CurrentUseObject, "Pipette Yellow Tips Box" );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVETO_PIPET_100_TO_ZINC:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_FIRSTSTOP:
				{
					AddPipetPlungerButtonControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVETO_PIPET_100_TO_FLASK:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_SECONDSTOP:
				{
					AddPipetPlungerButtonControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVE_PIPET_100_TO_WASTEBASKET:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.EJECT_PIPET_100_TIP:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
				{
					AddSubStageObjectClickControl ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;

				case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
				{
					// Holding on the bottle is timed by ButtonPressTimeChecker, which reports to
					// PressTimeEvent.
					AddButtonPressTimeChecker ( m_CurrentUseObject );
					MeshColliderControl ( m_CurrentUseObject, true );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Drop handler routed from SubStageObjectDragControl: an obj whose name lacks AAS_Table_Dummy
	/// shows the warning and leaves the step open; otherwise the drag control is removed and the
	/// step completes, except for distilled water, which only moves the camera and returns.
	/// </summary>
	public void CompleteDragAction ( GameObject obj, GameObject dragObj ) 
	{
		if (obj.name.Contains("AAS_Table_Dummy") == false)
		{
			m_WarningMessageBoxObj.SetActive ( true );
			if (m_MessageText)
            {
                m_MessageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
            }
			return;
		}
		HighlightObj ( dragObj, false, null );

		switch (m_State)
		{
			case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
			{
				DestroySubStageObjectDragControl( m_CurrentUseObject );
				MoveCamera ( m_MoveCameraSubStageCenter );
			}
			break;
			case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
			{
				DestroySubStageObjectDragControl( m_CurrentUseObject );
			}
			break;
			case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
			{
				DestroySubStageObjectDragControl( m_CurrentUseObject );
			}
			break;
			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
			{
				DestroySubStageObjectDragControl( m_CurrentUseObject );
				MoveCamera ( m_MoveCameraDistilledWaterBottle );
				return;
			}
		}
		CompleteAction ();
	}

	/// <summary>
	/// Central click handler for attached controls; it switches on the current state only, so a
	/// click in a state without a case does nothing.
	/// </summary>
	public void OnClickEvent ( GameObject obj ) 
	{
		// Clicks are ignored while a table move is in progress.
		if (m_CurrentTargetObj != null)
		{
			return;
		}

		switch (m_State) 
		{
			case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
			{
				// Only the expected object counts: the first click selects it and shows table
				// targets, a second click on it cancels; the move itself waits for
				// OnMovePositionClickEvent.
				if (obj.name == "NitricAcid")
				{
		            if (m_FirstSelectObject != null) 
		            {
			            if (m_FirstSelectObject == obj) 
			            {
							TableTargetLocationControl.G.HideAllMoveToTargetFocus ();
				            HighlightClickObj ( m_FirstSelectObject, false );
				            m_FirstSelectObject = null;
				            return;
			            }
		            }
					else
					{
						m_FirstSelectObject = obj;
						TableTargetLocationControl.G.ShowMoveToTargetFocus ();
						HighlightClickObj ( obj, true);
					}
				}
			}
			break;
            case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
			{
				if (obj.name == "AAS_ZN_bottle")
                {
                    if (m_FirstSelectObject != null) 
                    {
                        if (m_FirstSelectObject == obj) 
                        {
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus ();
                            HighlightClickObj ( m_FirstSelectObject, false );
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        TableTargetLocationControl.G.ShowMoveToTargetFocus ();
                        HighlightClickObj ( obj, true);
                    }
                }
			}
			break;
			case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
			{
				if (obj.name == "AAS_Flask_100ml_01mg")
				{
                    if (m_FirstSelectObject != null) 
                    {
                        if (m_FirstSelectObject == obj) 
                        {
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus ();
                            HighlightClickObj ( m_FirstSelectObject, false );
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        TableTargetLocationControl.G.ShowMoveToTargetFocus ();
                        HighlightClickObj ( obj, true);
                    }
                }
            }
			break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
			{
 				if (obj.name == "DistilledWater")
				{
                    if (m_FirstSelectObject != null) 
                    {
                        if (m_FirstSelectObject == obj) 
                        {
                            TableTargetLocationControl.G.HideAllMoveToTargetFocus ();
                            HighlightClickObj ( m_FirstSelectObject, false );
                            m_FirstSelectObject = null;
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        TableTargetLocationControl.G.ShowMoveToTargetFocus ();
                        HighlightClickObj ( obj, true);
                    }
                }
			}
			break;

			case STDBLABKSTATE.OPEN_NITRICACID_CAP:
			{
				// Cap steps finish from the animation event in CompletedAni, or at once when the
				// Animation reference is null.
				HighlightObj ( m_CurrentUseObject, false, null );
				AnimationControl( m_NitricAcidCappAni );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
			}
			break;
			case STDBLABKSTATE.OPEN_FLASK_CAP:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				AnimationControl( m_FlaskCapAni );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
			}
			break;

			case STDBLABKSTATE.SELECT_PIPET_5000:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				// The clip's event sends Pipette5000MoveToTipBox to CompletedAni, which turns the
				// camera to the tip box; the step ends in MoveCameraComplete.
				AnimationControl( GetSelectPipette().GetComponent<Animation>(), "Pipette5000_MoveToTipBox" );
				DestroyPipetObjectClickControl( m_CurrentUseObject );
				MeshColliderControl( GetPlungerButton(), false );
			}
			break;

			case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				// Its event attaches the tip in CompletedAni and turns the camera to the distilled
				// water bottle, and the camera arrival completes the step.
				AnimationControl( GetSelectPipette().GetComponent<Animation>(), "Pipette5000TipMount" );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
			}
			break;

			case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
			{	
				HighlightObj ( m_CurrentUseObject, false, null );	
				DestroySubStageObjectClickControl( m_CurrentUseObject );
				// The step continues in MoveToCompleted once the spline move ends.
				MoveToObject();
			}
			break;

			case STDBLABKSTATE.OPEN_ZINC_CAP:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				AnimationControl( m_ZincCapAni );
				DestroySubStageObjectClickControl( m_CurrentUseObject );

            }
			break;

			case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
				MoveToObject();
			}
			break;

			case STDBLABKSTATE.SELECT_PIPET_100:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				AnimationControl( GetSelectPipette().GetComponent<Animation>(), "Pipette100_MoveToTipBox" );
				DestroyPipetObjectClickControl( m_CurrentUseObject );
				MeshColliderControl( GetPlungerButton(), false);
			}
			break;

			case STDBLABKSTATE.MOUNT_PIPET_100_TIP:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				AnimationControl( GetSelectPipette().GetComponent<Animation>(), "Pipette100TipMount" );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
			}
			break;

			case STDBLABKSTATE.MOVETO_PIPET_100_TO_ZINC:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
                DestroySubStageObjectClickControl( m_CurrentUseObject );
                MoveToObject();
            }
			break;

			case STDBLABKSTATE.MOVETO_PIPET_100_TO_FLASK:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
                DestroySubStageObjectClickControl( m_CurrentUseObject );
                MoveToObject();
            }
            break;

			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
                DestroySubStageObjectClickControl( m_CurrentUseObject );
                MoveToObject();
            }
			break;

			case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
				// The ejector control is attached as the pipette starts moving; the arrival falls
				// to MoveToCompleted's default branch and completes the step.
				MovePipetToWasteBasket( GetSelectPipette(), obj, m_PipetSpline, MoveToCompleted);
				AddPipetTipEjectorButtonControl ( m_Pipet5000EjectButtonObj );
			}
			break;

			case STDBLABKSTATE.MOVE_PIPET_100_TO_WASTEBASKET:
			{
				HighlightObj ( m_CurrentUseObject, false, null );
				DestroySubStageObjectClickControl( m_CurrentUseObject );
				MovePipetToWasteBasket( GetSelectPipette(), obj, m_PipetSpline, MoveToCompleted);
				AddPipetTipEjectorButtonControl ( m_Pipet100EjectButtonObj );
			}
			break;
		}
	}

    /// <summary>
    /// Called with the clicked table target; needs a selected object and no move in flight, and
    /// setting m_CurrentTargetObj blocks further clicks until MoveToMovePositionCompleted clears
    /// it.
    /// </summary>
    public void OnMovePositionClickEvent( GameObject target )
    {
        if (m_FirstSelectObject == null || m_CurrentTargetObj != null)
        {
            return;
        }
        
        m_CurrentTargetObj = target;

        // Only these names are recorded as placed for label hiding; another selected object still
        // moves.
        switch (m_FirstSelectObject.name)
        {
            case "NitricAcid":
            case "AAS_ZN_bottle":
            case "AAS_Flask_100ml_blank":
            case "AAS_Flask_100ml_01mg":
            case "AAS_Flask_100ml_05mg":
            case "AAS_Flask_100ml_1mg":
            case "DistilledWater":
            {
                m_TableObjectList.Add(m_FirstSelectObject);
            }
            break;
        }

        // The selection highlight and target focus are cleared right after the tween starts, not
        // when it ends.
        MoveObjectToTarget( m_FirstSelectObject, target, m_defaultSpline, MoveToMovePositionCompleted );

        TableTargetLocationControl.G.HideAllMoveToTargetFocus ();
        HighlightClickObj ( m_FirstSelectObject, false );
    }

	/// <summary>
	/// Receives animation event strings; strings without a case are ignored.
	/// </summary>
	public void CompletedAni ( string eventString )
	{
		switch (eventString)
		{
			case "Pipette5000MoveToTipBox":
			{
				MoveCamera ( m_MoveCameraGreenBluePipetTip );
			}
			break;

			case "Pipette5000TipMount":
			case "Pipette100TipMounted":
			{	
				// The tip is parented to the pipette and placed 0.167 along its local z, so it
				// moves with the pipette from here until the eject or the home move.
				GameObject pipetTipObj = GetPipetTip ();
				if (pipetTipObj != null)
				{
					GameObject pipetObj = GetSelectPipette ();
					if (pipetObj != null)
					{
						pipetTipObj.transform.parent = GetSelectPipette ().transform;
						pipetTipObj.transform.localPosition = new Vector3( 0, 0, 0.167f); 
					}
				}
				MoveCamera ( m_MoveCameraDistilledWaterBottle );
			}
			break;
			case "Pipette100MoveToTipBox":
			{
				MoveCamera ( m_MoveCameraYellowPipetTip );
			}
            break;
            // Cap and flask cap events all complete the current step.
            case "OpenNitrcAcidCapComplete":
            case "OpenFlask01mgCapComplete":
            case "OpenFlask05mgCapComplete":
            case "OpenFlask1mgCapComplete":
            case "OpenZincCapComplete":
            {
                CompleteAction();
            }
			break;
		}
	}

	/// <summary>
	/// Callback from PipetVolumeControl with the set value. A mismatch shows a warning naming the
	/// expected volume and re-highlights the lock, leaving the control in place for another try; a
	/// match removes the control and completes. Example: expected 100, set 1000, so the warning
	/// shows and the state does not change.
	/// </summary>
	public void CompletedPipetVolume ( int value )
	{
		if (value != m_PipetVolumeValue) 
		{
			m_WarningMessageBoxObj.SetActive ( true );
			if (m_MessageText) 
			{
				switch (m_PipetVolumeValue) 
				{
					case 5000:
						m_MessageText.text = "설정한 값이 5ml(5000μl)가 아닙니다. 다시 설정해 주세요.";
					break;
					
					case 100:
						m_MessageText.text = "설정한 값이 0.1ml(100μl)가 아닙니다. 다시 설정해 주세요.";
					break;
				}
			}
			HighlightObj ( m_CurrentUseObject, true, null );
			return;
		}
		HighlightObj ( m_CurrentUseObject, false, null);

		switch (m_State)
		{
			case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
			case STDBLABKSTATE.SETTING_PIPET_100_VOLUME:
			{
				DestroyPipetVolumeControl ( m_CurrentUseObject );
			}
			break;
		}

		CompleteAction ();
	}

    public void OnClickWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive ( false );
	}

	/// <summary>
	/// Must be called before each hand-back step, since DelayedAction clears the continuation after
	/// one use.
	/// </summary>
	public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

	public Pipette_Stat GetPipetStatus()
	{
		return m_PipetState;
	}

	public void SetPipetStatus(Pipette_Stat state)
	{	
		m_PipetState = state;
    }

	/// <summary>
	/// Moves the selected pipette's plunger button 0.021 along its local z over 0.5 s, then records
	/// FirstStop.
	/// </summary>
	public void SetFirstStopSelectedPipette ( GameObject obj )
	{
		GameObject pipetButton = GetSelectPipette().transform.GetChild (0).gameObject;
		Vector3 pipetButtonFirstPos = pipetButton.transform.localPosition ;
		Vector3 pipetButtonMovedPos = new Vector3( pipetButton.transform.localPosition.x, pipetButton.transform.localPosition.y, pipetButton.transform.localPosition.z + 0.0210f );

		StartCoroutine ( PlungerButtonMove ( pipetButton, true, pipetButtonFirstPos, pipetButtonMovedPos, m_PipetVolumeButtonPressTime, () => 
		{
			SetPipetStatus ( Pipette_Stat.FirstStop );
        } ) );
	}

    /// <summary>
    /// Pushes the button 0.025 along local z over 0.5 s, then records SecondStop and starts the
    /// flask level rise.
    /// </summary>
    public void SetSecondStopSelectedPipette ( GameObject obj ) 
    {
		GameObject pipetButton = GetPlungerButton();
		Vector3 pipetButtonFirstPos = pipetButton.transform.localPosition;
		Vector3 pipetButtonMovedPos = new Vector3( pipetButton.transform.localPosition.x, pipetButton.transform.localPosition.y, pipetButton.transform.localPosition.z + 0.0250f);

		StartCoroutine ( PlungerButtonMove ( pipetButton, true, pipetButtonFirstPos, pipetButtonMovedPos, m_PipetVolumeButtonPressTime, () => 
		{
			SetPipetStatus ( Pipette_Stat.SecondStop );
            // Invoke defers FlaskLiquidVolumeControl out of the coroutine's completion call.
            Invoke ( "FlaskLiquidVolumeControl", 0.0f);
        }
		));
	}

	/// <summary>
	/// Removes the highlight and plunger control before the move so the button is not driven twice,
	/// retracts 0.021 over 1.5 s, records ReleasePosition and completes the step.
	/// </summary>
	public void SetFirstReleasePositionSetPipette ( GameObject obj ) 
	{
		GameObject pipetButton = GetPlungerButton();
		Vector3 pipetButtonFirstPos = pipetButton.transform.localPosition;
		Vector3 pipetButtonMovedPos = new Vector3( pipetButton.transform.localPosition.x, pipetButton.transform.localPosition.y, pipetButton.transform.localPosition.z - 0.0210f);

		HighlightObj ( obj, false, null ); 
		DestroyPipetPlungerButtonControl( m_CurrentUseObject);

		StartCoroutine ( PlungerButtonMove ( pipetButton, true, pipetButtonFirstPos, pipetButtonMovedPos, m_DefaultTransitionTime, () => 
		{
			SetPipetStatus ( Pipette_Stat.ReleasePosition );
			CompleteAction();
		}));
	}

	/// <summary>
	/// Retracts 0.025 over 0.5 s, resets the plunger state to None and completes; DelayedAction
	/// then hands control back to the caller.
	/// </summary>
	public void SetSecondReleasePositionSetPipette ( GameObject obj ) 
	{		
		GameObject pipetButton = GetPlungerButton();
		Vector3 pipetButtonFirstPos = pipetButton.transform.localPosition;
		Vector3 pipetButtonMovedPos = new Vector3( pipetButton.transform.localPosition.x, pipetButton.transform.localPosition.y, pipetButton.transform.localPosition.z - 0.0250f);
		
		HighlightObj ( obj, false, null ); 
		DestroyPipetPlungerButtonControl( m_CurrentUseObject);

		StartCoroutine ( PlungerButtonMove ( pipetButton, true, pipetButtonFirstPos, pipetButtonMovedPos, m_PipetVolumeButtonPressTime, () => 
		{
			SetPipetStatus ( Pipette_Stat.None );
			CompleteAction();
		}));
    }

	/// <summary>
	/// Press reports from ButtonPressTimeChecker; only the fill step acts. Each call shows the
	/// stream and raises the level through LiquidVolumeControl, whose callbacks end the step when
	/// full and hide the stream on release or when full.
	/// </summary>
	public void PressTimeEvent( GameObject target, float pressTime, bool press) 
	{
		switch (m_State)
		{
            case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
            {
                m_CalcPressTime = pressTime;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow LiquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                LiquidFlow.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
                LiquidFlow.Show();
                LiquidVolumeControl(m_FlaskObj, m_CalcPressTime, press, LiquidVolumeComplete, ObiCompleted);
            }
            break;
        }
	}

	public Pipette_Ejector_Stat GetPipetEjectorStatus()
	{
		return m_PipetEjectorState;
	}

	/// <summary>
	/// The ejector button's parent name picks the pipette, and an unknown parent ignores the call.
	/// Press makes Pipette_Tips' Rigidbody non-kinematic so it falls; None freezes it, parents it
	/// to the waste basket and sends the pipette back to its stand, which completes the eject step.
	/// </summary>
	public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
	{
        GameObject selectPipetObj = GetSelectPipette(EjectorBtnObj);
        if (selectPipetObj == null)
        {
            return;
        }

        m_PipetEjectorState = state;

		switch(m_PipetEjectorState)
		{
			case Pipette_Ejector_Stat.Press:
            {
                Transform pipetTips = selectPipetObj.transform.Find("Pipette_Tips");
                Rigidbody rigidBody = pipetTips.gameObject.GetComponent<Rigidbody> ();
				if (rigidBody) 
				{
					rigidBody.isKinematic = false;
                }
			}
			break;

			case Pipette_Ejector_Stat.None:
			{
                Transform pipetTips = selectPipetObj.transform.Find("Pipette_Tips");
				pipetTips.parent = m_WasteBasketObj.transform;
                Rigidbody rigidBody = pipetTips.gameObject.GetComponent<Rigidbody> ();
				if (rigidBody) 
				{
					rigidBody.isKinematic = true; 
				}
				MovePipetToPipetStand( selectPipetObj, m_PipetSpline, MovePipetToPipetStandCompleted );
				HighlightClickObj ( EjectorBtnObj, false, null );
				m_PipetState = Pipette_Stat.None;
			}
			break;
		}
	}

	/// <summary>
	/// Pushes the ejector button 0.01 along its local z in 0.5 s before the Press state applies.
	/// </summary>
	public void SetTipEjectButtonPressEvent( GameObject obj ) 
	{
		GameObject selectPipetObj = GetSelectPipette( obj );
		if (selectPipetObj == null)
		{
			return;
		}

		GameObject pipetButton = selectPipetObj.transform.GetChild (0).gameObject;
		Vector3 ejectorButtonFirstPos = obj.transform.localPosition;
		Vector3 ejectorButtonMovedPos = new Vector3( obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f );

		StartCoroutine ( PlungerButtonMove ( obj, ejectorButtonFirstPos, ejectorButtonMovedPos, 0.5f, () => 
		{
			SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        } ) );
	}

	/// <summary>
	/// Retracts the ejector 0.01 in 0.5 s; the None state then finishes the tip drop and the
	/// pipette's return.
	/// </summary>
	public void SetTipEjectButtonReleaseEvent( GameObject obj ) 
	{		
		Vector3 ejectorButtonFirstPos = obj.transform.localPosition;
		Vector3 ejectorButtonMovedPos = new Vector3( obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f );

		StartCoroutine ( PlungerButtonMove ( obj, ejectorButtonFirstPos, ejectorButtonMovedPos, 0.5f, () => 
		{
			SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
			}) );
	}

	/// <summary>
	/// Aims the camera at obj in look-at mode; a null obj returns at once and MoveCameraComplete is
	/// not called.
	/// </summary>
	private void MoveCamera ( GameObject obj ) 
	{
		if (obj == null)
		{
			return;
		}

		GCameraDirector.G.ShootLocation = obj.transform;
		GCameraDirector.G.MoveMode = MoveControlMode.LOOK_AT;
		GCameraDirector.G.MoveToShootLocation( MoveCameraComplete );
	}

	/// <summary>
	/// Camera arrivals finish the select, mount and carry-to-flask steps; after a fill the arrival
	/// starts the bottle's return.
	/// </summary>
	private void MoveCameraComplete() 
	{
		switch (m_State) 
		{
			case STDBLABKSTATE.SELECT_PIPET_5000:
			case STDBLABKSTATE.SELECT_PIPET_100:
			{
				CompleteAction ();
			}
			break;

			case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
			case STDBLABKSTATE.MOUNT_PIPET_100_TIP:
			{
				CompleteAction ();
			}
			break;

			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
			{
				CompleteAction ();
			}
			break;

			case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
			{
				MoveDistIlledWaterOriginPosition();
			}
			break;
		}
	}

	/// <summary>
	/// A null Animation completes the step at once, since no animation event would arrive; with a
	/// name that clip plays, otherwise the default clip.
	/// </summary>
	private void AnimationControl( Animation ani, string name = null) 
	{
		if (ani == null)
		{
			CompleteAction ();
			return;
		}

		if (name == null)
		{
			ani.Play ();
			return;
		}

		ani.Play ( name );
	}

	/// <summary>
	/// Level rise by selected pipette name: 0.11 for Pipette5000, 0.09 for Pipette100, 0.1 for
	/// Pipette1000, and 0 for any other; AnimationFlaskLiquidVolume may shrink it.
	/// </summary>
	private void FlaskLiquidVolumeControl( ) 
	{
		LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolume>();
		float volume = 0;
		switch (GetSelectPipette ().name)
		{
			case "Pipette5000":
			{
				volume = 0.11f;
			}
			break;

			case "Pipette1000":
			{
				volume = MIN_LIQUIDVOLUME_TURBULENCE;
			}
			break;

			case "Pipette100":
			{
				volume = 0.09f;
			}
			break;
		}
		StartCoroutine ( AnimationFlaskLiquidVolume ( liquidVolume, volume, m_FlaskLiquidVolumeTime, null ) );
	}

	/// <summary>
	/// Defers DelayedAction through Invoke so the next step starts after the current callback,
	/// tween or coroutine returns rather than nested inside it.
	/// </summary>
	private void CompleteAction() 
	{
		Invoke ( "DelayedAction", 0.0f);
	}

    /// <summary>
    /// Transition table: the first group of states starts the next step directly, the grouped
    /// states at the end close the story message box and hand back to the caller, and states not
    /// listed do nothing.
    /// </summary>
    private void DelayedAction()
    {
        switch (m_State)
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
            {
	            MoveZincToTable();
            }
            break;

			case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
			{
	            MoveFlaskToTable ();
			}
			break;

			case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
			{
	            MoveDistilledWaterToTable ();
			}
			break;

			case STDBLABKSTATE.OPEN_NITRICACID_CAP:
			{
				OpenFlaskCap ();
			}
			break;

			case STDBLABKSTATE.SETTING_PIPET_5000_VOLUME:
			{
				MountPipet5000Tip();
			}
			break;

			case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_FIRSTSTOP:
			{
				MovePipet5000ToFlask ();
			}
			break;

			case STDBLABKSTATE.OPEN_ZINC_CAP:
			{
                SelectPipet100();
            }
			break;

			case STDBLABKSTATE.SETTING_PIPET_100_VOLUME:
			{
                MountPipet100Tip();
			}
			break;

			case STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_FIRSTSTOP:
			{
				MovePipet100ToFlask ();
			}
			break;

			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
			{
				FillDistilledWaterToBlankFlask();
			}
			break;

			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
			case STDBLABKSTATE.OPEN_FLASK_CAP:
			case STDBLABKSTATE.SELECT_PIPET_5000:
			case STDBLABKSTATE.MOUNT_PIPET_5000_TIP:
			case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
			case STDBLABKSTATE.MOVE_PIPET_5000_TO_WASTEBASKET:
			case STDBLABKSTATE.EJECT_PIPET_5000_TIP:
			case STDBLABKSTATE.SELECT_PIPET_100:
			case STDBLABKSTATE.MOUNT_PIPET_100_TIP:
			case STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_SECONDSTOP:
			case STDBLABKSTATE.MOVE_PIPET_100_TO_WASTEBASKET:
			case STDBLABKSTATE.EJECT_PIPET_100_TIP:
			case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
			{
                // Runs the continuation once and clears it, so a repeated completion does not run
                // it twice.
                if (m_DoneAction != null)
                {
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                    m_DoneAction();
                    m_DoneAction = null;
                }
            }
			break;
		}
	}

	/// <summary>
	/// Adds the component only when missing, so repeating a step does not stack click controls.
	/// </summary>
	private void AddObjectClickControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		}
	
		ToolObjectClickControl objClickControl = obj.GetComponent<ToolObjectClickControl> ();
		if (objClickControl == null) 
		{
			obj.AddComponent<ToolObjectClickControl> ();
		}
	}

	private void DestroyObjectClickControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		} 
	
		ToolObjectClickControl objClickControl = obj.GetComponent<ToolObjectClickControl> ();
		if (objClickControl != null) 
		{
			Destroy ( objClickControl );
		}
	}

	/// <summary>
	/// Same add-if-missing pattern for the cap click control.
	/// </summary>
	private void AddCapClickControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		}
	
		PracticeCapObjectClickControl capClickControl = obj.GetComponent<PracticeCapObjectClickControl> ();
		if (capClickControl == null) 
		{
			obj.AddComponent<PracticeCapObjectClickControl> ();
		}
	}

	private void DestroyCapClickControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		} 
	
		PracticeCapObjectClickControl capClickControl = obj.GetComponent<PracticeCapObjectClickControl> ();
		if (capClickControl != null) 
		{
			Destroy ( capClickControl );
		}
	}

	/// <summary>
	/// Adds a new drag control on each call and routes its drop to CompleteDragAction.
	/// </summary>
	private void AddSubStageObjectDragControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		}
	
		SubStageObjectDragControl objDragControl = obj.AddComponent<SubStageObjectDragControl> ();
		objDragControl.AASSetCallback ( CompleteDragAction );
	}

	private void DestroySubStageObjectDragControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		} 
	
		SubStageObjectDragControl objDragControl = obj.GetComponent<SubStageObjectDragControl> ();
		if (objDragControl) 
		{
			Destroy ( objDragControl );
		}
	}

	/// <summary>
	/// Creates a MeshCollider when absent so the object has one for clicks, then sets its enabled
	/// flag; null objects are ignored.
	/// </summary>
	private void MeshColliderControl ( GameObject obj, bool enabled ) 
	{
		if (obj == null) 
		{
			return;
		} 
	
		MeshCollider meshCollider = obj.GetComponent<MeshCollider> ();
		if (meshCollider == null) 
		{
			meshCollider = obj.AddComponent<MeshCollider> ();
		}
		meshCollider.enabled = enabled;
	}

	/// <summary>
	/// Without a name the control goes on obj itself; with a name it goes on the first child
	/// carrying a Highlighter whose GameObject has that name, and nothing is added if none matches.
	/// ReferenceMaterialsObj points each control back at this GameObject.
	/// </summary>
	private void AddSubStageObjectClickControl ( GameObject obj, string selectObjectName = null ) 
	{
		if (obj == null) 
		{
			return;
		} 

		if (selectObjectName == null) 
		{
			SubStageObjectClickControl objClickControl = obj.GetComponent<SubStageObjectClickControl> ();
			if (objClickControl == null) 
			{
				objClickControl = obj.AddComponent<SubStageObjectClickControl>();
			}
			objClickControl.ReferenceMaterialsObj = this.gameObject;
		} 
		else 
		{
			Highlighter[] highLighter = obj.GetComponentsInChildren<Highlighter>();
			foreach (var hl in highLighter) 
			{
				if (hl.name == selectObjectName) 
				{
					SubStageObjectClickControl objClickControl = hl.gameObject.GetComponent<SubStageObjectClickControl> ();
					if (objClickControl == null) 
					{
						objClickControl = hl.gameObject.AddComponent<SubStageObjectClickControl>();
					}
					objClickControl.ReferenceMaterialsObj = this.gameObject;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Mirrors AddSubStageObjectClickControl, removing the control from obj or from the first
	/// matching named child.
	/// </summary>
	private void DestroySubStageObjectClickControl ( GameObject obj, string selectObjectName = null ) 
	{
		if (obj == null) 
		{
			return;
		} 

		if (selectObjectName == null) 
		{
			SubStageObjectClickControl objClickControl = obj.GetComponent<SubStageObjectClickControl> ();
			if (objClickControl) 
			{
				Destroy ( objClickControl );
			}
		} 
		else 
		{
			Highlighter[] highLighter = obj.GetComponentsInChildren<Highlighter>();
			foreach (var hl in highLighter) 
			{
				if (hl.name == selectObjectName) 
				{
					SubStageObjectClickControl objClickControl = hl.gameObject.GetComponent<SubStageObjectClickControl>();
					if (objClickControl) 
					{
						Destroy (objClickControl);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Puts click controls on the first descendant whose name contains Digital_Pipet_Button and on
	/// the pipette root; GetComponentsInChildren includes the root, so it is checked first.
	/// </summary>
	private void AddPipetObjectClickControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		} 

		Transform[] buttons = obj.GetComponentsInChildren<Transform> ();
		foreach (var button in buttons) 
		{
			if (button.name.Contains ( "Digital_Pipet_Button" ) == true) 
			{
				SubStageObjectClickControl objClickControl = button.gameObject.GetComponent<SubStageObjectClickControl> ();
				if (objClickControl == null) 
				{
					objClickControl = button.gameObject.AddComponent<SubStageObjectClickControl>();
				}
				objClickControl.ReferenceMaterialsObj = this.gameObject;
				objClickControl = null;
				break;
			}
		}
	
		SubStageObjectClickControl mainObjClickControl = obj.GetComponent<SubStageObjectClickControl> ();
		if (mainObjClickControl == null) 
		{
			mainObjClickControl = obj.AddComponent<SubStageObjectClickControl>();
		}
		mainObjClickControl.ReferenceMaterialsObj = this.gameObject;
	}

	private void DestroyPipetObjectClickControl ( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		} 

		Transform[] buttons = obj.GetComponentsInChildren<Transform> ();
		foreach (var button in buttons) 
		{
			if (button.name.Contains ( "Digital_Pipet_Button" ) == true) 
			{
				SubStageObjectClickControl objClickControl = button.gameObject.GetComponent<SubStageObjectClickControl> ();
				if (objClickControl) 
				{
					Destroy (objClickControl);
				}
				objClickControl = null;
				break;
			}
		}
	
		SubStageObjectClickControl mainObjClickControl = obj.GetComponent<SubStageObjectClickControl>();
		if (mainObjClickControl) 
		{
			Destroy ( mainObjClickControl );
		}
	}

	/// <summary>
	/// The volume control lives on the lock object's parent, not the lock itself, and reports to
	/// CompletedPipetVolume.
	/// </summary>
	private void AddPipetVolumeControl( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		}
	
		PipetVolumeControl pipetVolumeControl = obj.transform.parent.GetComponent<PipetVolumeControl>();
		if (pipetVolumeControl == null) 
		{
			pipetVolumeControl = obj.transform.parent.gameObject.AddComponent<PipetVolumeControl>();
		}
		pipetVolumeControl.SetCallback ( CompletedPipetVolume );
	}

	private void DestroyPipetVolumeControl( GameObject obj ) 
	{
		if (obj == null) 
		{
			return;
		}

		PipetVolumeControl pipetVolumeControl = obj.transform.parent.GetComponent<PipetVolumeControl>();
		if ( pipetVolumeControl) 
		{
			Destroy (pipetVolumeControl);
		}
	}

	/// <summary>
	/// Disables any PipetteWheelControl on the button, then attaches the plunger control and hands
	/// it the SubStageAASStandardMaterial component on this GameObject, which is null if that
	/// component is absent.
	/// </summary>
	private void AddPipetPlungerButtonControl(GameObject obj)
	{
		if (obj == null) 
		{
			return;
		}

		PipetteWheelControl pipetWheelControl = obj.transform.GetComponent<PipetteWheelControl>();
		if (pipetWheelControl != null) 
		{
			pipetWheelControl.enabled = false;
		}
		PipetPlungerButtonControl buttonControlTest = obj.transform.GetComponent<PipetPlungerButtonControl>();
		if (buttonControlTest == null) 
		{
			buttonControlTest = obj.transform.gameObject.AddComponent<PipetPlungerButtonControl>();
		}
		buttonControlTest.SubStageAASStandardMaterial = this.gameObject.GetComponent<SubStageAASStandardMaterial>();
	}

	private void DestroyPipetPlungerButtonControl(GameObject obj)
	{
		if (obj == null) 
		{
			return;
		}

		PipetPlungerButtonControl buttonControlTest = obj.GetComponent<PipetPlungerButtonControl>();
		if (buttonControlTest)
		{
			Destroy (buttonControlTest);
		}
	}
		
	/// <summary>
	/// Same attach pattern for the press time checker on the distilled water bottle.
	/// </summary>
	private void AddButtonPressTimeChecker(GameObject obj)
	{
		if (obj == null) 
		{
			return;
		}

		ButtonPressTimeChecker buttonControlTest = obj.transform.GetComponent<ButtonPressTimeChecker>();
		if (buttonControlTest == null) 
		{
			buttonControlTest = obj.transform.gameObject.AddComponent<ButtonPressTimeChecker>();
		}
		buttonControlTest.SubStageAASStandardMaterial = this.gameObject.GetComponent<SubStageAASStandardMaterial>();
	}

	private void DestroyButtonPressTimeChecker(GameObject obj)
	{
		if (obj == null) 
		{
			return;
		}

		ButtonPressTimeChecker buttonControlTest = obj.GetComponent<ButtonPressTimeChecker>();
		if (buttonControlTest)
		{
			Destroy (buttonControlTest);
		}
	}

	/// <summary>
	/// Add-if-missing for the tip ejector control; MovePipetToPipetStandCompleted removes it from
	/// both pipettes.
	/// </summary>
	private void AddPipetTipEjectorButtonControl(GameObject obj)
	{
		if (obj == null) 
		{
			return;
		}

		PracticePipetTipEjectorButtonControl pipetTipEjectorButtonControl = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
		if (pipetTipEjectorButtonControl == null) 
		{
			pipetTipEjectorButtonControl = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
		}
	}

	private void DestroyPipetTipEjectorButtonControl(GameObject obj)
	{
		if (obj == null) 
		{
			return;
		}

		PracticePipetTipEjectorButtonControl pipetTipEjectorButtonControl = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
		if (pipetTipEjectorButtonControl)
		{
			Destroy (pipetTipEjectorButtonControl);
		}
	}

	/// <summary>
	/// Showing activates every label, then deactivates those whose parent is named like an object
	/// already placed; hiding deactivates all. Example: once NitricAcid is placed, a label under an
	/// object named NitricAcid stays hidden.
	/// </summary>
	private void ShowHideLabel ( bool show )
	{
		foreach (var label in m_LabelObjectList) 
		{
			if (show == true) 
			{
				label.SetActive ( show );
				foreach (var obj in m_TableObjectList) 
				{
					if (label.transform.parent.name == obj.name) 
					{
						label.SetActive ( !show );
						break;
					}
				}
			} 
			else 
			{
				label.SetActive ( show );
			}
		}
	}

	/// <summary>
	/// Because the splines are shared, each case first sets the start anchor to the moving object's
	/// current position and the end anchor to a named marker: PipetPosition on the bottle or flask,
	/// DistilledWaterPosition on the flask, or the recorded origin.
	/// </summary>
	private void MoveToObject()
	{
		switch(m_State)
		{
            case STDBLABKSTATE.MOVETO_PIPET_100_TO_ZINC:
            case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
            {
                SplineAnchor[] splineAnchorObjects = m_Pipet5000ToNitricAcidSpline.GetComponentsInChildren<SplineAnchor> ();
                foreach (var splineAnchor in splineAnchorObjects)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                         splineAnchor.gameObject.transform.position = GetSelectPipette().transform.position;
                    }
                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject pipetPositionObj = m_CurrentUseObject.transform.Find("PipetPosition").gameObject;
                        if (pipetPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = pipetPositionObj.transform.position;
                        }
                    }
                }

				// Both pipette-to-bottle states use this spline; only the anchors and the moved
				// pipette differ.
				TweenMoveTo( m_Pipet5000ToNitricAcidSpline , GetSelectPipette().transform, MoveToCompleted );
            }
			break;

			case STDBLABKSTATE.MOVETO_PIPET_100_TO_FLASK:
			case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
			{
                SplineAnchor[] splineAnchorObjects = m_Pipet5000ToFlaskSpline.GetComponentsInChildren<SplineAnchor> ();
                foreach (var splineAnchor in splineAnchorObjects)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                         splineAnchor.gameObject.transform.position = GetSelectPipette().transform.position;
                    }
                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject pipetPositionObj = m_FlaskObj.transform.Find("PipetPosition").gameObject;
                        if (pipetPositionObj)
                        {
                            splineAnchor.gameObject.transform.position = pipetPositionObj.transform.position;
                        }
                    }
                }

				TweenMoveTo( m_Pipet5000ToFlaskSpline , GetSelectPipette().transform, MoveToCompleted );
			}
			break;

			case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
			{
				SplineAnchor[] splineAnchorObjects = m_Pipet5000ToHomeSpline.GetComponentsInChildren<SplineAnchor> ();
				foreach (var splineAnchor in splineAnchorObjects)
				{
					if (splineAnchor.name == "StartAnchor")
					{
                        splineAnchor.gameObject.transform.position = GetSelectPipette().transform.position;
					}
				}
				
				// The home move also rotates the pipette to (65, 0, 0) over 1.5 s while the spline
				// runs.
				TweenRotateMoveTo( m_Pipet5000ToHomeSpline , GetSelectPipette().transform, new Vector3(65, 0, 0) , MoveToCompleted );
            }
            break;
			case STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_SECONDSTOP:
			{
				SplineAnchor[] splineAnchorObjects = m_Pipet100ToHomeSpline.GetComponentsInChildren<SplineAnchor> ();
                foreach (var splineAnchor in splineAnchorObjects)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                         splineAnchor.gameObject.transform.position = GetSelectPipette().transform.position;
                    }
                }
				
				TweenRotateMoveTo( m_Pipet100ToHomeSpline , GetSelectPipette().transform, new Vector3(65, 0, 0) , MoveToCompleted );
			}
			break;
			
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
            {
                SplineAnchor[] splineAnchorObjects = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor> ();
                foreach (var splineAnchor in splineAnchorObjects)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                         splineAnchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }
                    if (splineAnchor.name == "EndAnchor")
                    {
                        GameObject distilledWaterPosObj = m_FlaskObj.transform.Find("DistilledWaterPosition").gameObject;
                        if (distilledWaterPosObj)
                        {
                            splineAnchor.gameObject.transform.position = distilledWaterPosObj.transform.position;
                        }
                    }
                }

                TweenMoveTo( m_DistilledWaterToFlaskSpline , m_DistilledWaterObj.transform, MoveToCompleted );
            }
            break;

            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_ORIGIN_POSITION:
			{
                SplineAnchor[] splineAnchorObjects = m_DistilledWaterToFlaskSpline.GetComponentsInChildren<SplineAnchor> ();
                foreach (var splineAnchor in splineAnchorObjects)
                {
                    if (splineAnchor.name == "StartAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_DistilledWaterObj.transform.position;
                    }
                    if (splineAnchor.name == "EndAnchor")
                    {
                        splineAnchor.gameObject.transform.position = m_DistilledWaterOriginPosition;
                    }
                }

                // Rotation runs beside the spline, both over 1.5 s, and MoveToCompleted fires from
                // the spline's end.
                TweenRotateMoveTo( m_DistilledWaterToFlaskSpline, m_DistilledWaterObj.transform, m_DistilledWaterOriginRotate, MoveToCompleted);
            }
            break;
		}
	}

	/// <summary>
	/// Sets the end anchor to the target's PipetReadyPosition child and moves the pipette there in
	/// 1.5 s with ease-in-out.
	/// </summary>
	private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback) 
	{
		SplineAnchor[] splineAnchorObjects = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (var splineAnchor in splineAnchorObjects)
		{
			if (splineAnchor.name == "StartAnchor")
			{
				splineAnchor.gameObject.transform.position = pipetObj.transform.position;
			}
			if (splineAnchor.name == "EndAnchor")
			{
				GameObject wasteBasketPosObj = target.transform.Find("PipetReadyPosition").gameObject;
				if (wasteBasketPosObj)
				{
					splineAnchor.gameObject.transform.position = wasteBasketPosObj.transform.position;
                }
            }
		}

		Tween.Spline( spline, pipetObj.transform, 0, 1, false, MAX_TRANSITION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback );
	}

	/// <summary>
	/// Returns a pipette, chosen by name, to the origin captured in PrepareSubstage while rotating
	/// it to m_PipetOriginRotate; an unknown name leaves the end anchor where it was.
	/// </summary>
	private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback) 
	{
		SplineAnchor[] splineAnchorObjects = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (var splineAnchor in splineAnchorObjects)
		{
			if (splineAnchor.name == "StartAnchor") 
			{
				splineAnchor.gameObject.transform.position = pipetObj.transform.position;
			}
			if (splineAnchor.name == "EndAnchor") 
			{
				switch (pipetObj.name) 
				{
					case "Pipette5000":
						splineAnchor.gameObject.transform.position = m_Pipet5000OriginPos;
					  break;
					case "Pipette100":
						splineAnchor.gameObject.transform.position = m_Pipet100OriginPos;
					  break;
				}
			}
		}

		Tween.Spline( spline, pipetObj.transform, 0, 1, false, MAX_TRANSITION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback );
		StartCoroutine ( RotateObj( pipetObj, m_PipetOriginRotate, null));
	}

	/// <summary>
	/// Plain 1.5 s ease-in-out spline move from the start to the end of the spline.
	/// </summary>
	private void TweenMoveTo(Spline spline, Transform source, Action<GameObject> callback )
	{
		Tween.Spline( spline, source, 0, 1, false,  MAX_TRANSITION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback );
	}

	/// <summary>
	/// Starts the spline move and a parallel rotation of the same length; only the spline reports
	/// completion.
	/// </summary>
	private void TweenRotateMoveTo(Spline spline, Transform source, Vector3 rotate, Action<GameObject> callback )
	{
		Tween.Spline( spline, source, 0, 1, false, MAX_TRANSITION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback );
		StartCoroutine ( RotateObj(source, rotate, null) );
	}

	/// <summary>
	/// After spline moves: arriving at a bottle or flask advances to the matching plunger step, a
	/// home move destroys the pipette's tip, the distilled water bottle is tilted, and any other
	/// state completes the step.
	/// </summary>
	private void MoveToCompleted( GameObject target ) 
	{
		switch (m_State) 
		{
			case STDBLABKSTATE.MOVETO_PIPET_5000_TO_NITRICACID:
			{
				Pipet5000PlungerButtonFirstStop();
			}
			break;

			case STDBLABKSTATE.MOVETO_PIPET_5000_TO_FLASK:
			{
				Pipet5000PlungerButtonSecondStop ();
			}
			break;

			case STDBLABKSTATE.PIPET_5000_PLUNGER_BUTTON_SECONDSTOP:
			case STDBLABKSTATE.PIPET_100_PLUNGER_BUTTON_SECONDSTOP:
			{
				// The current object is the plunger button, so its parent is the pipette searched
				// for the mounted tip.
				Transform[] childs = m_CurrentUseObject.transform.parent.GetComponentsInChildren<Transform> ();
				foreach (var child in childs)
				{
					if (child.name == "Pipette_Tips")
					{
						Destroy ( child.gameObject );
						break;
					}
				}
				CompleteAction ();
            }
			break;
			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
			{
                // Tilts the bottle to (-172, -90, 90) over 1.5 s; RotateCompleted then points the
                // camera at the flask.
                StartCoroutine(RotateObj(target.transform, new Vector3(-172, -90, 90), RotateCompleted));
            }
			break;

			case STDBLABKSTATE.MOVETO_PIPET_100_TO_ZINC:
			{
				Pipet100PlungerButtonFirstStop ();
			}
			break;

			case STDBLABKSTATE.MOVETO_PIPET_100_TO_FLASK:
			{
				Pipet100PlungerButtonSecondStop ();
			}
			break;

			default:
			{
				CompleteAction ();
			}
			break;
		}
	}

	/// <summary>
	/// After the tilt, the camera moves to the flask's ZoomInPosition, and its arrival completes
	/// the carry step.
	/// </summary>
	void RotateCompleted(GameObject target)
	{
		switch (m_State)
		{
			case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_FLASK:
			{
				GameObject zoominPosObj = m_FlaskObj.gameObject.transform.Find("ZoomInPosition").gameObject;
				MoveCamera(zoominPosObj);
			}
			break;
		}
	}

	/// <summary>
	/// Both ejector controls are removed once the pipette is back at its stand, then the eject step
	/// completes.
	/// </summary>
	void MovePipetToPipetStandCompleted( GameObject target ) 
	{
		DestroyPipetTipEjectorButtonControl ( m_Pipet5000EjectButtonObj );
		DestroyPipetTipEjectorButtonControl ( m_Pipet100EjectButtonObj );
		CompleteAction ();
	}

	/// <summary>
	/// Each call adds calcTime × 0.421 / 4, about calcTime × 0.105; a report of 2 s adds about
	/// 0.21. Below full it only increments, and on release it fades turbulence and runs
	/// obiCallback. A later call at or above full while FILLING clamps to 0.421, fades turbulence,
	/// runs callback afterwards and runs obiCallback. A missing LiquidVolume or an exactly full
	/// level runs both callbacks at once.
	/// </summary>
	void LiquidVolumeControl ( GameObject obj, float calcTime, bool press, Action<GameObject> callback, Action<GameObject> obiCallback = null) 
	{
		LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolume>();
		if ((liquidVolume == null) || (liquidVolume.level == FILL_MASSFLASK_FULLLEVEL))
		{
			if (callback != null)
			{
				callback( obj );
			}
			if (obiCallback != null)
			{
				obiCallback( obj );
			}
		}
		else
		{
			float liquidVolumeUnit = FILL_MASSFLASK_FULLLEVEL / OK_LIQUIDVOLUME_TIME;
			float liquidVolumeSpeed = calcTime * liquidVolumeUnit;
			if (liquidVolume.level < FILL_MASSFLASK_FULLLEVEL) 
			{
				m_DistilledWaterState = DISTILLEDWATERSTATE.FILLING;
				
				// The increment can pass 0.421; the clamp to full happens on the next call.
				liquidVolume.level += liquidVolumeSpeed;
				liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
				if (press == false) 
				{
					StartCoroutine ( LiquidVolumeTurbulenceControl ( liquidVolume, 0.5f, null ) );
					if (obiCallback != null)
					{
						obiCallback( obj );
					}
				}
			}
			else if ((liquidVolume.level >= FILL_MASSFLASK_FULLLEVEL) && (m_DistilledWaterState == DISTILLEDWATERSTATE.FILLING)) 
			{
				m_DistilledWaterState = DISTILLEDWATERSTATE.FULL;

				liquidVolume.level = FILL_MASSFLASK_FULLLEVEL;
				StartCoroutine ( LiquidVolumeTurbulenceControl ( liquidVolume, 0.5f, callback ) ); 
				if (obiCallback != null)
				{
					obiCallback( obj );
				}
			}
		}
	}

	/// <summary>
	/// Ends the fill: removes the press checker and turns the camera back to the bottle, whose
	/// arrival starts the return.
	/// </summary>
	void LiquidVolumeComplete(GameObject target)
	{
		HighlightObj ( m_CurrentUseObject, false, null );
		switch (m_State) 
		{
			case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
			{
				DestroyButtonPressTimeChecker( m_CurrentUseObject );
				MoveCamera ( m_MoveCameraDistilledWaterBottle );
			}
			break;
		}
	}

	/// <summary>
	/// Hides the stream only during the fill step.
	/// </summary>
	void ObiCompleted(GameObject obj)
	{
		switch (m_State) 
		{
			case STDBLABKSTATE.FILL_DISTILLEDWATER_TO_FLASK:
			{
				m_DistilledWaterEmitterObj.SetActive(false);
            }
            break;
        }
    }

	/// <summary>
	/// Resets the dial texts to 5000.0 and 100.00 on the first child Text whose name contains
	/// Volume Text, and disables the pipette root colliders.
	/// </summary>
	void PipetVolumeInit()
	{
		if (m_Pipet5000Obj != null) 
		{
			Text[] texts = m_Pipet5000Obj.GetComponentsInChildren<Text> ();
			foreach (var text in texts) 
			{
				MeshColliderControl ( m_Pipet5000Obj, false);
				if (text.name.Contains( "Volume Text")) 
				{
					text.text = "5000.0";
					break;
				}
			}
		}

		if (m_Pipet100Obj != null) 
		{
			MeshColliderControl ( m_Pipet100Obj, false);
			Text[] texts = m_Pipet100Obj.GetComponentsInChildren<Text> ();
			foreach (var text in texts) 
			{
				if (text.name.Contains( "Volume Text")) 
				{
					text.text = "100.00";
					break;
				}
			}
		}
	}

    /// <summary>
    /// Takes the selected pipette's first child as the plunger button; null when no pipette is
    /// selected.
    /// </summary>
    private GameObject GetPlungerButton()
    {
        if (GetSelectPipette() == null)
        {
            return null;
        }
        return GetSelectPipette().transform.GetChild(0).gameObject;
    }

	private GameObject GetSelectPipette()
    {
		if (m_SelectPipetObj == null)
		{
			return null;
		}
		return m_SelectPipetObj;
    }

	/// <summary>
	/// Maps a button to its pipette by the button's parent name; any other parent gives null.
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
            case "Pipette100":
                return m_Pipet100Obj;
        }

        return null;
    }

	/// <summary>
	/// The tip is the first child of the box's first child; null when no box has been chosen.
	/// </summary>
	private GameObject GetPipetTip()
	{
		if (m_SelectPipetTipContainerObj == null)
		{
			return null;
		}
		return m_SelectPipetTipContainerObj.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject;
	}

	/// <summary>
	/// Waits 1.5 s, then runs callback with obj.
	/// </summary>
	private IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback) 
	{
		yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
		callback( obj );
	}

	/// <summary>
	/// Each frame lerps from the current rotation toward the target with t = elapsed / 1.5, which
	/// eases out; once t reaches 1 the clamped Lerp lands exactly on the target. Example: at 0.75 s
	/// that frame covers half the remaining angle.
	/// </summary>
	IEnumerator RotateObj(Transform source, Vector3 endPos, Action<GameObject> callback)
	{
		float ElapsedTime = 0;
		while (ElapsedTime <= MAX_ROTATION_TIME) 
		{
			ElapsedTime += Time.deltaTime;
			source.rotation = Quaternion.Lerp( source.rotation, Quaternion.Euler(endPos), ElapsedTime / MAX_ROTATION_TIME );
			yield return null;
		}
		if (callback != null)
		{
			callback( source.gameObject );
		}
	}

	/// <summary>
	/// GameObject overload with the same easing and clamped final frame.
	/// </summary>
	IEnumerator RotateObj(GameObject obj, Vector3 endPos, Action<GameObject> callback)
	{
		float ElapsedTime = 0;
		while (ElapsedTime <= MAX_ROTATION_TIME) 
		{
			ElapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp( obj.transform.rotation, Quaternion.Euler(endPos), ElapsedTime / MAX_ROTATION_TIME );
			yield return null;
		}
		if (callback != null)
		{
			callback( obj );
		}
	}

	/// <summary>
	/// Lerps the local position from the start to the end captured by the caller with t = elapsed /
	/// elapse; Vector3.Lerp clamps t, so the last frame sets endPos exactly before done runs.
	/// </summary>
	IEnumerator PlungerButtonMove( GameObject obj, bool isCallback, Vector3 startPos, Vector3 endPos, float elapse, UnityAction done)
	{
		float ElapsedTime = 0;
		while(ElapsedTime <= elapse)
		{
			Vector3 riseRelCenter = startPos;
			Vector3 setRelCenter = endPos;
			ElapsedTime += Time.deltaTime;
			float fracComplete = ElapsedTime / elapse;
			obj.transform.localPosition = Vector3.Lerp( riseRelCenter, setRelCenter, fracComplete );
			yield return null;
		}
		if (done != null)
		{
			done ();
		}
	}

	/// <summary>
	/// Same clamped interpolation over durationTime, used by the ejector button.
	/// </summary>
	IEnumerator PlungerButtonMove( GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
	{
		float elapsedTime = 0;
		while(elapsedTime <= durationTime)
		{	
			elapsedTime += Time.deltaTime;
			obj.transform.localPosition = Vector3.Lerp( startPos, endPos, elapsedTime / durationTime );
			yield return null;
		}
		if (done != null)
		{
			done ();
		}
	}

	/// <summary>
	/// Shrinks obj from full to zero scale over elapse, then runs done.
	/// </summary>
	IEnumerator DeletePipetTip( GameObject obj, float elapse, UnityAction done)
	{
		float elapsedTime = 0;
		while(elapsedTime <= elapse)
		{	
			elapsedTime += Time.deltaTime;
			float DurationTimeRatio = elapsedTime / elapse;
			obj.transform.localScale = Vector3.Lerp( Vector3.one, Vector3.zero, DurationTimeRatio );
			yield return null;
		}
		if (done != null)
		{
			done ();
		}
	}

	/// <summary>
	/// Fades turbulence from 0.1 to 0 over elapse, then passes the liquid's GameObject to callback.
	/// </summary>
	IEnumerator LiquidVolumeTurbulenceControl ( LiquidVolume liquidVolume, float elapse, Action<GameObject> callback ) 
	{
		float ElapsedTime = 0;
		while(ElapsedTime <= elapse)
		{
			ElapsedTime += Time.deltaTime;
			float fracComplete = ElapsedTime / elapse;
			liquidVolume.turbulence2 = Mathf.Lerp( MIN_LIQUIDVOLUME_TURBULENCE, 0.0f, fracComplete );
			yield return null;
		}
		
		if (callback != null)
		{
			callback( liquidVolume.gameObject);
		}
	}

	/// <summary>
	/// Raises the level from its current value by volume over durationTime; above 0.08 the rise
	/// shrinks to 0.001. Example: the 5000 dispense from 0 reaches 0.11, and the later 100 dispense
	/// sees 0.11 &gt; 0.08 and ends at 0.111.
	/// </summary>
	IEnumerator AnimationFlaskLiquidVolume( LiquidVolume liquidVolume, float volume, float durationTime, Action<GameObject> callback ) 
	{
		float elapsedTime = 0;
 		float orgLevel = liquidVolume.level;

		if (orgLevel > 0.08f) 
		{ 
			volume = 0.001f;
		}

		while(elapsedTime <= durationTime)
		{
			elapsedTime += Time.deltaTime;
			liquidVolume.level = Mathf.Lerp( orgLevel, orgLevel + volume, elapsedTime / durationTime );
			yield return null;
		}		
	}

	/// <summary>
	/// Snapshots positions, rotations and for some objects parents, for FinalizeSubstage to
	/// restore.
	/// </summary>
	void AddOriginTransformList()
	{
		if (m_MessageButton) 
		{
			m_MessageButton.onClick.AddListener( OnClickWarningPopupCloseButton );
		}

		// Bottles, flask and pipettes are stored without a parent, so only their position and
		// rotation are restored; caps and tips also keep their parent.
		if (m_NitricAcidObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null ) );
		}

		if (m_NitricAcidCapObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_NitricAcidCapObj, m_NitricAcidCapObj.transform.position, m_NitricAcidCapObj.transform.eulerAngles, m_NitricAcidCapObj.transform.parent.gameObject ) );
		}

		if (m_FlaskObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_FlaskObj, m_FlaskObj.transform.position, m_FlaskObj.transform.eulerAngles, null ) );
		}

		if (m_FlaskCapObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_FlaskCapObj, m_FlaskCapObj.transform.position, m_FlaskCapObj.transform.eulerAngles, m_FlaskCapObj.transform.parent.gameObject ) );
		}

		if (m_ZincObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_ZincObj, m_ZincObj.transform.position, m_ZincObj.transform.eulerAngles, null ) );
		}

		if (m_ZincCapObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_ZincCapObj, m_ZincCapObj.transform.position, m_ZincCapObj.transform.eulerAngles, m_ZincCapObj.transform.parent.gameObject ) );
		}

		if (m_DistilledWaterObj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_DistilledWaterObj, m_DistilledWaterObj.transform.position, m_DistilledWaterObj.transform.eulerAngles, null ) );
		}

		if (m_Pipet5000Obj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, null ) );
		}

		if (m_Pipet100Obj) 
		{
			m_OriginTransformList.Add( new ObjectOriginTransform( m_Pipet100Obj, m_Pipet100Obj.transform.position, m_Pipet100Obj.transform.eulerAngles, null ) );
		}

		if (m_PipetTipsGreenBlueObj)
		{
			GameObject tipObj = null;
			// Every tip in the collection is recorded with its current parent, so a tip moved to a
			// pipette or the waste basket goes back.
			for (int i=0; i<m_PipetTipsGreenBlueObj.transform.childCount; i++)
			{
				tipObj = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
				m_OriginTransformList.Add( new ObjectOriginTransform( tipObj, tipObj.transform.position, tipObj.transform.eulerAngles, tipObj.transform.parent.gameObject ) );
			}
		}

		if (m_PipetTipsYellowObj)
		{
			GameObject tipObj = null;
			for (int i=0; i<m_PipetTipsYellowObj.transform.childCount; i++)
			{
				tipObj = m_PipetTipsYellowObj.transform.GetChild(i).gameObject;
				m_OriginTransformList.Add( new ObjectOriginTransform( tipObj, tipObj.transform.position, tipObj.transform.eulerAngles, tipObj.transform.parent.gameObject ) );
			}
		}
	}

	/// <summary>
	/// Anchors the spline from obj's current position to the target's position and moves obj along
	/// it in 1.5 s.
	/// </summary>
	void MoveObjectToTarget(GameObject obj, GameObject targetObj, Spline spline, Action<GameObject> callback)
	{
		SplineAnchor[] splineAnchorObjects = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (var splineAnchor in splineAnchorObjects)
		{
			if (splineAnchor.name == "StartAnchor")
			{
				splineAnchor.gameObject.transform.position = obj.transform.position;
			}
			if (splineAnchor.name == "EndAnchor")
			{
				splineAnchor.gameObject.transform.position = targetObj.transform.position;
            }
		}

		Tween.Spline( spline, obj.transform, 0, 1, false, MAX_TRANSITION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback );
	}

    /// <summary>
    /// Ends a table move: removes the object's click control, moves the camera for the first and
    /// last placements, updates the location table, clears the selection so clicks are accepted
    /// again, and completes the step.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        Debug.Log(" ### target.name = " + target.name);

        switch (m_State )
        {
            case STDBLABKSTATE.MOVETO_NITRICACID_TO_TABLE:
            {
                DestroyObjectClickControl( m_CurrentUseObject );
				MoveCamera ( m_MoveCameraSubStageCenter );
            }
            break;
            case STDBLABKSTATE.MOVETO_ZINC_TO_TABLE:
            {
                DestroyObjectClickControl ( m_CurrentUseObject );
            }
            break;
            case STDBLABKSTATE.MOVETO_FLASK_TO_TABLE:
            {
                DestroyObjectClickControl ( m_CurrentUseObject );
            }
            break;
            case STDBLABKSTATE.MOVETO_DISTILLEDWATER_TO_TABLE:
            {
                DestroyObjectClickControl ( m_CurrentUseObject );
                MoveCamera ( m_MoveCameraDistilledWaterBottle );
            }
            break;
        }

        // Empties the slot GetPositionIndex reports for target.name, then writes the selected
        // object's name at the index of the clicked table target.
        int findIndex = ObjectLocationControl.G.GetPositionIndex(target.name);
        if (findIndex >= 0)
        {
            ObjectLocationControl.G.objects[ObjectLocationControl.G.GetPositionIndex ( target.name )] = string.Empty ;
        }

        findIndex = TableTargetLocationControl.G.GetTargetListPositionIndex ( m_CurrentTargetObj.name ) ;
        // Uses m_CurrentTargetObj and m_FirstSelectObject, so both are cleared only after this
        // line.
        ObjectLocationControl.G.SetPositionIndex ( findIndex, m_FirstSelectObject.name );

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentUseObject = null;
        m_CurrentTargetObj = null;

        CompleteAction();
    }
};
