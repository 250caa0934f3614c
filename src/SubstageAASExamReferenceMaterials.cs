/*
 * Runs an interactive Unity lab scene in which the user moves four volumetric flasks, two reagent
 * bottles, a distilled-water bottle and three micropipettes, opens and closes caps, mounts and
 * ejects tips, and dispenses liquid. PrepareSubstage captures each object's starting transform and
 * attaches click, mouse-over and pipette components; the public handlers then take the user's
 * input. Selection takes two clicks: the first stores and highlights m_FirstSelectObject, and the
 * second picks a target and starts a Pixelplacement spline tween. That tween's completion callback
 * clears m_Moving and writes the tool's name into the target's "EnterObject" marker child. Plunger
 * releases and distilled-water filling record solution entries in GLaboratoryToolInfo.
 * FinalizeSubstage evaluates those entries through UpdateStatus, strips the components and puts
 * every recorded object back.
 */
using UnityEngine;
using System.Collections;
using Pixelplacement;
using UnityEngine.UI;
using LiquidVolumeFX;
using System.Collections.Generic;

public partial class SubstageAASExamReferenceMaterials : MonoBehaviour {
	/// <summary>
	/// Starting world positions of the three pipettes and the distilled-water bottle's starting
	/// euler angles, captured at the end of PrepareSubstage. MovePipetToPipetStand uses the
	/// positions as spline end points, and OnMovePositionClickEvent rotates the bottle back to the
	/// angles.
	/// </summary>
	private Vector3 m_Pipet100OriginPos, m_Pipet1000OriginPos, m_Pipet5000OriginPos, m_OriginDistilledWaterRotate;
	public GameObject m_FlaskBlankObj;
	public GameObject m_Flask01mlObj;
	public GameObject m_Flask05mlObj;
	public GameObject m_Flask1mlObj;
	public GameObject m_FlaskBlankCapObj;
	public GameObject m_Flask01mlCapObj;
	public GameObject m_Flask05mlCapObj;
	public GameObject m_Flask1mlCapObj;
	public GameObject m_NitricAcidObj;
	public GameObject m_NitricAcidCapObj;
	public GameObject m_ZincObj;
	public GameObject m_ZincCapObj;
	public GameObject m_DistilledWaterObj;
	public GameObject m_Pipet5000Obj;
	public GameObject m_Pipet5000LockObj;
	public Text m_Pipet5000VolumeText;
	public GameObject m_Pipet1000Obj;
	public GameObject m_Pipet1000LockObj;
	public Text m_Pipet1000VolumeText;
	public GameObject m_Pipet100Obj;
	public GameObject m_Pipet100LockObj;
	public Text m_Pipet100VolumeText;
	public GameObject m_PipetTipGreenBlueContainerObj;
	public GameObject m_PipetTipsGreenBlueObj;
	public GameObject m_PipetTipBlueContainerObj;
	public GameObject m_PipetTipsBlueObj;
	public GameObject m_PipetTipYellowContainerObj;
	public GameObject m_PipetTipsYellowObj;
	public GameObject m_WasteBasketObj;
	public GameObject m_WarningMessageBoxObj;
	public Text m_MessageText;
	public Button m_MessageButton;
	public GameObject m_LaboratoryObj;

	public AudioSource m_FumeHood1_Blower_AudioSource;
	public AudioSource m_FumeHood2_Blower_AudioSource;
	public AudioSource m_FumeHood3_Blower_AudioSource;
	public AudioSource m_HotPlate_PowerButton_AudioSource;
	public AudioSource m_ZeroButton_AudioSource;
	public AudioSource m_PowerButton_AudioSource;

	/// <summary>
	/// Each Move helper repositions this spline's children named "StartAnchor" and "EndAnchor"
	/// before tweening, so one spline serves every move of its kind and a new move rewrites the
	/// anchors of any tween still using it.
	/// </summary>
	public Spline m_defaultSpline;
	public Spline m_ObjectToCameraSpline;
	public Spline m_defaultCapSpline;
	public Spline m_TipMountSpline;
	public Spline m_PipetSpline;
	public Spline m_DistilledWaterToFlaskSpline;

	public ProctorReferenceMaterials m_ReferenceMaterialsScript;

	/// <summary>
	/// Name of the flask lifted toward the camera in hold mode; OnMovePositionClickEvent finds it
	/// by this name under the camera's first child, and MoveObjectToCameraCompleted stores it in
	/// the table slot.
	/// </summary>
	private string m_HoldObjectName;
	/// <summary>
	/// Name of the table target picked in LAY_READY mode; MoveObjectToCameraCompleted turns it into
	/// a slot index and then clears it.
	/// </summary>
	private string m_MoveObjectPositionName;
	/// <summary>
	/// First click of the two-click selection; null means nothing is selected, and the same object
	/// clicked again deselects it.
	/// </summary>
	private GameObject m_FirstSelectObject;
	/// <summary>
	/// Target of the second click, read by the completion callbacks, which then null it.
	/// </summary>
	private GameObject m_LastSelectObject;
	/// <summary>
	/// Table location chosen in OnMovePositionClickEvent; MoveObjectToTarget and
	/// MoveToMovePositionCompleted turn its name into a position index.
	/// </summary>
	private GameObject m_CurrentTargetObj;
	/// <summary>
	/// The single object whose EnterObject marker currently names a tool. SetEnterObjectName resets
	/// the previous one to "None", so at most one object is marked at a time. The plunger, ejector
	/// and press handlers do nothing while this is null.
	/// </summary>
	private GameObject m_CurrentEnterObject;
	/// <summary>
	/// Child "DistilledWater_Emitter" of the bottle, found in PrepareSubstage and shown only while
	/// water is flowing.
	/// </summary>
	private GameObject m_DistilledWaterEmitterObj;
	/// <summary>
	/// Pipette that has taken a tip; while set, selecting a different pipette shows a warning, and
	/// MovePipetToPipetStandCompleted clears it.
	/// </summary>
	private GameObject m_UsingPipetObj;
	/// <summary>
	/// Where the active pipette stands: the pipette itself while at a tip box, otherwise the flask,
	/// bottle or waste basket it was moved to. IsPipetStayOnFlask reads it to decide whether a
	/// second stop fills a flask.
	/// </summary>
	private GameObject m_PipetStayObj;
	/// <summary>
	/// Set while a tool tween runs; OnClickEvent ignores selection clicks until a completion
	/// callback clears it.
	/// </summary>
	private bool m_Moving;
	/// <summary>
	/// Allows one cap animation at a time; MoveToCapCompleted clears it.
	/// </summary>
	private bool m_CapMoving;
	
	/// <summary>
	/// Cap states toggled by OnCapClickEvent and read through GetCapState; false means closed, and
	/// flasks or bottles with a closed cap cannot be used as targets.
	/// </summary>
	private bool m_FlaskBlankCapOpenState;
	private bool m_Flask01mlCapOpenState;
	private bool m_Flask05mlCapOpenState;
	private bool m_Flask1mlCapOpenState;
	private bool m_NitricAciCapOpenState;
	private bool m_ZincCapOpenState;

	private bool m_Pipet5000OriginPositionState = true;
	private bool m_Pipet1000OriginPositionState = true;
	private bool m_Pipet100OriginPositionState = true;
	/// <summary>
	/// Press time last handed to PressTimeEvent; reset to zero whenever the distilled-water bottle
	/// starts a move.
	/// </summary>
	private float m_CalcPressTime = 0f;
	/// <summary>
	/// Last known pipette volume. CompletedPipetVolumeEvent sets it, and GetPipetVolume overwrites
	/// it with the volume component's value when that component exists.
	/// </summary>
	private float m_PipetVolumeValue = 0f;

	/// <summary>
	/// Starting transforms recorded by AddOriginTransformList and written back in FinalizeSubstage.
	/// </summary>
	private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
	/// <summary>
	/// Set by FinalizeSubstage; most completion callbacks return at once when it is true, so tweens
	/// forced to finish during teardown do not change selection or markers after the reset.
	/// </summary>
	private bool m_Finishing;

	/// <summary>
	/// Durations in seconds: plunger and ejector moves use 0.5, except the release back from the
	/// first stop, which takes 1.
	/// </summary>
	private const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;
	private const float m_PipetVolumeButtonFirstStopUpTime = 1f;
	private const float m_PipetMountTime = 0.5f;
	private const float m_LiquidVolumeTurbulenceTime = 0.5f;
	/// <summary>
	/// Start and end lifespans passed to LiquidFlow.Init when the distilled-water stream is shown.
	/// </summary>
	private const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
	private const float m_DistilledWaterObiEndLifeSpan = 0.15f;
	private const float m_FlaskLiquidVolumeTime = 0.5f;

	/// <summary>
	/// Current plunger stage, written by SetPipetStatus and exposed through GetPipetStatus; ejector
	/// release and the substage reset force it back to None.
	/// </summary>
	private Pipette_Stat m_PipetState = Pipette_Stat.None;
	private Pipette_Ejector_Stat m_PipetEjectorState = Pipette_Ejector_Stat.None;
	/// <summary>
	/// Distilled-water fill progress shared by every flask; FULL is reached only from FILLING in
	/// LiquidVolumeControl.
	/// </summary>
	private DISTILLEDWATER_STATE m_DistilledWaterState =  DISTILLEDWATER_STATE.NONE;

	/// <summary>
	/// Also the duration of most spline tweens, not only of rotations.
	/// </summary>
	private const float MAX_ROTATION_TIME = 1.5f;
	private const float DEFAULT_MOVE_TIME = 1.5f;
	private const float CAMERA_OBJECT_MOVE_TIME = 1f;
	/// <summary>
	/// Third argument to LiquidFlow.Init for the water stream.
	/// </summary>
	private const float OK_LIQUIDVOLUME_TIME = 4f;
	/// <summary>
	/// LiquidVolume level that counts as a flask filled to its mark. LiquidVolumeControl clamps to
	/// it, and UpdateStatus compares with exact equality, so only a clamped level counts as filled.
	/// </summary>
	private const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
	private const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
	/// <summary>
	/// Start value of the turbulence decay; FlaskLiquidVolumeControl also uses it as the 0.1 level
	/// step of the 1000 pipette.
	/// </summary>
	private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

	/// <summary>
	/// Euler targets: 90° on x stands a pipette upright over a tip box, and 65° is its resting
	/// angle on the stand.
	/// </summary>
	private Vector3 m_PipetStandRotate = new Vector3(90f, 0f, 0f);
	private Vector3 m_PipetOriginRotate = new Vector3(65f, 0f, 0f);
	/// <summary>
	/// Lean of the bottle over a flask. The value is written in the 0–360 range that eulerAngles
	/// reports, which lets MoveDistilledWaterToTargetObjectCompleted compare it directly with the
	/// bottle's current angles.
	/// </summary>
	private Vector3 m_DistilledWaterOnTargetRotate = new Vector3(352f, 90f, 270f);
	/// <summary>
	/// Orientations given to a flask laid down from the camera, chosen by the target's name in
	/// MoveObjectToSelectPosition.
	/// </summary>
	private Vector3 m_FumeHoodRotate = new Vector3(-90f, 0f, 0f);
	private Vector3 m_TableRotate = new Vector3(-90f, 0f, 0f);
	private Vector3 m_AASTableRotate = new Vector3(-90f, 90f, 180f);

	private enum DISTILLEDWATER_STATE
	{
		NONE,
		FILLING,
		FULL,
	}

	/// <summary>
	/// Resets all interaction state, records starting transforms, and attaches the components that
	/// make the tools clickable. Call it before any interaction, because FinalizeSubstage restores
	/// from the transforms recorded here.
	/// </summary>
	public void PrepareSubstage()
	{
		m_Finishing = false;
		m_HoldObjectName = string.Empty;
		m_MoveObjectPositionName = string.Empty;
		m_Moving = false;
		m_CapMoving = false;

		m_FlaskBlankCapOpenState = false;
		m_Flask01mlCapOpenState = false;
		m_Flask05mlCapOpenState = false;
		m_Flask1mlCapOpenState = false;
		m_NitricAciCapOpenState = false;
		m_ZincCapOpenState = false;

		m_Pipet5000OriginPositionState = true;
		m_Pipet1000OriginPositionState = true;
		m_Pipet100OriginPositionState = true;
		m_PipetState = Pipette_Stat.None;
		m_PipetEjectorState = Pipette_Ejector_Stat.None;
		m_DistilledWaterState = DISTILLEDWATER_STATE.NONE;
		m_CalcPressTime = 0f;
		// Volume labels start at each pipette's maximum.
		m_Pipet5000VolumeText.text = "5000.0";
		m_Pipet1000VolumeText.text = "1000.0";
		m_Pipet100VolumeText.text = "100.00";
		m_PipetStayObj = null;
		m_UsingPipetObj = null;

		// Must run before anything moves, since FinalizeSubstage restores exactly these
		// transforms.
		AddOriginTransformList();

		// add mouse click event
		AddObjectClickControl(m_FlaskBlankObj);
		AddObjectClickControl(m_Flask01mlObj);
		AddObjectClickControl(m_Flask05mlObj);
		AddObjectClickControl(m_Flask1mlObj);
		AddObjectClickControl(m_DistilledWaterObj);
		AddObjectClickControl(m_NitricAcidObj);
		AddObjectClickControl(m_ZincObj);

		AddCapClickControl(m_FlaskBlankCapObj);
		AddCapClickControl(m_Flask01mlCapObj);
		AddCapClickControl(m_Flask05mlCapObj);
		AddCapClickControl(m_Flask1mlCapObj);
		AddCapClickControl(m_NitricAcidCapObj);
		AddCapClickControl(m_ZincCapObj);

		AddObjectClickControl(m_Pipet5000Obj);
		AddObjectClickControl(m_Pipet1000Obj);
		AddObjectClickControl(m_Pipet100Obj);

		// The volume control goes on the pipette body, while child 0 of each pipette is its
		// plunger button; child 2, the ejector, gets its controls only when a pipette reaches the
		// waste basket.
		AddPipetVolumeControl(m_Pipet5000Obj);
		AddPipetVolumeControl(m_Pipet1000Obj);
		AddPipetVolumeControl(m_Pipet100Obj);

		AddPipetPlungerButtonControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);
		AddPipetPlungerButtonControl(m_Pipet1000Obj.transform.GetChild(0).gameObject);
		AddPipetPlungerButtonControl(m_Pipet100Obj.transform.GetChild(0).gameObject);

		AddObjectClickControl(m_PipetTipGreenBlueContainerObj);
		AddObjectClickControl(m_PipetTipBlueContainerObj);
		AddObjectClickControl(m_PipetTipYellowContainerObj);

		AddObjectClickControl(m_WasteBasketObj);

		// Stand positions captured here become the end points of MovePipetToPipetStand.
		m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
		m_Pipet1000OriginPos = m_Pipet1000Obj.transform.position;
		m_Pipet100OriginPos = m_Pipet100Obj.transform.position;
		m_OriginDistilledWaterRotate = m_DistilledWaterObj.transform.eulerAngles;
		// Transform.Find returns null when the child is missing, so this line throws if the bottle
		// has no "DistilledWater_Emitter" child.
		m_DistilledWaterEmitterObj = m_DistilledWaterObj.transform.Find("DistilledWater_Emitter").gameObject;

		// Paired with RemoveAllListeners in FinalizeSubstage, so repeated prepare/finalize cycles
		// do not stack handlers.
		m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
	}

	/// <summary>
	/// Tears the substage down in a fixed order. m_Finishing is set first so callbacks fired by
	/// Tween.FinishAll are ignored. UpdateStatus reads liquid levels before they are zeroed.
	/// Components are stripped, and recorded transforms are written back last so objects the forced
	/// tweens moved still end at their starting places.
	/// </summary>
	public void FinalizeSubstage()
	{
		m_Finishing = true;
		m_HoldObjectName = string.Empty;
		m_MoveObjectPositionName = string.Empty;
		m_Moving = false;
		m_CapMoving = false;

		m_FlaskBlankCapOpenState = false;
		m_Flask01mlCapOpenState = false;
		m_Flask05mlCapOpenState = false;
		m_Flask1mlCapOpenState = false;
		m_NitricAciCapOpenState = false;
		m_ZincCapOpenState = false;

		m_Pipet5000OriginPositionState = true;
		m_Pipet1000OriginPositionState = true;
		m_Pipet100OriginPositionState = true;
		m_PipetState = Pipette_Stat.None;
		m_PipetEjectorState = Pipette_Ejector_Stat.None;
		m_DistilledWaterState = DISTILLEDWATER_STATE.NONE;
		m_CalcPressTime = 0f;
		m_Pipet5000VolumeText.text = "5000.0";
		m_Pipet1000VolumeText.text = "1000.0";
		m_Pipet100VolumeText.text = "100.00";
		m_PipetStayObj = null;
		m_UsingPipetObj = null;

		// Releases the camera lock a hold-mode tween may have taken.
		SingleSceneObject<GCameraDirector>.G.UnLock();
		if(m_FirstSelectObject != null) {
			HighlightObj(m_FirstSelectObject, false, null);
		}
		SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

		// Stops rotations, plunger moves, scale and liquid animations before finishing the spline
		// tweens.
		StopAllCoroutines();
		Tween.FinishAll();

		// Has to come before InitLiquidVolume, because it checks each flask's level against the
		// full mark.
		UpdateStatus();
		// Resets the marked object's EnterObject child to "None" so no object stays marked as
		// occupied.
		SetEnterObjectDefault();

		// init liquidvolume
		InitLiquidVolume(m_FlaskBlankObj);
		InitLiquidVolume(m_Flask01mlObj);
		InitLiquidVolume(m_Flask05mlObj);
		InitLiquidVolume(m_Flask1mlObj);
		m_DistilledWaterEmitterObj.SetActive(false);

		// destroy mouse click event
		DestroyObjectClickControl(m_FlaskBlankObj);
		DestroyObjectClickControl(m_Flask01mlObj);
		DestroyObjectClickControl(m_Flask05mlObj);
		DestroyObjectClickControl(m_Flask1mlObj);
		DestroyObjectClickControl(m_DistilledWaterObj);
		DestroyObjectClickControl(m_NitricAcidObj);
		DestroyObjectClickControl(m_ZincObj);

		DestroyCapClickControl(m_FlaskBlankCapObj);
		DestroyCapClickControl(m_Flask01mlCapObj);
		DestroyCapClickControl(m_Flask05mlCapObj);
		DestroyCapClickControl(m_Flask1mlCapObj);
		DestroyCapClickControl(m_NitricAcidCapObj);
		DestroyCapClickControl(m_ZincCapObj);

		DestroyObjectClickControl(m_Pipet5000Obj);
		DestroyObjectClickControl(m_Pipet1000Obj);
		DestroyObjectClickControl(m_Pipet100Obj);

		DestroyPipetVolumeControl(m_Pipet5000Obj);
		DestroyPipetVolumeControl(m_Pipet1000Obj);
		DestroyPipetVolumeControl(m_Pipet100Obj);

		DestroyPipetPlungerButtonControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);
		DestroyPipetPlungerButtonControl(m_Pipet1000Obj.transform.GetChild(0).gameObject);
		DestroyPipetPlungerButtonControl(m_Pipet100Obj.transform.GetChild(0).gameObject);

		DestroyObjectClickControl(m_PipetTipGreenBlueContainerObj);
		DestroyObjectClickControl(m_PipetTipBlueContainerObj);
		DestroyObjectClickControl(m_PipetTipYellowContainerObj);
		DestroyObjectClickControl(m_WasteBasketObj);

		// Returns the toolbar's move button and the table slot bookkeeping to their initial state.
		SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
		SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

		m_MessageButton.onClick.RemoveAllListeners();
		
		// Puts each recorded object back at its world position and angles, and restores its
		// parent, which brings back tips mounted on pipettes or dropped in the waste basket. Scale
		// is restored only when the entry's LocalScale is not the zero vector.
		foreach (ObjectOriginTransform item in m_OriginTransformList) {
			item.Object.transform.position = item.Position;
			item.Object.transform.eulerAngles = item.EulerAngle;
			if(item.ParentObject != null) {
				item.Object.transform.parent = item.ParentObject.transform;
			}
			if(item.LocalScale != Vector3.zero) {
				item.Object.transform.localScale = item.LocalScale;
			}
		}

		m_FirstSelectObject = null;
		m_LastSelectObject = null;
		m_WarningMessageBoxObj.SetActive(false);
	}

	/// <summary>
	/// Handles the first and second clicks on tools, flasks, bottles, tip boxes and the waste
	/// basket. It validates the pair, shows a warning text when the action is not allowed, and
	/// otherwise starts the matching tween.
	/// </summary>
	public void OnClickEvent(GameObject obj)
	{
		// Toolbar move mode is checked first. In HOLD_READY only the four flasks can be lifted to
		// the camera, with the camera locked until the tween ends, and any other object shows a
		// warning. In HOLD_OBJECT, a click on the held flask is ignored and other objects fall
		// through to normal selection.
		switch (SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState()) {
		case ToolbarButtonState.HOLD_READY:
			switch (obj.name) {
				case "F.T3.100_blank":
				case "F.T3.100_01":
				case "F.T3.100_05":
				case "F.T3.100_1":
					SingleSceneObject<GCameraDirector>.G.Lock();
					m_HoldObjectName = obj.name;
					MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
					break;
				default:
					m_WarningMessageBoxObj.SetActive(true);
					m_MessageText.text = "이동할 수 없는 기구 입니다.";
					break;
			}
			return;
		case ToolbarButtonState.HOLD_OBJECT:
			if(m_HoldObjectName == obj.name) {
				return;
			}
			break;
		}

		// Rejects selection clicks while a tool tween is running.
		if(m_Moving) {
			return;
		}

		// Each case follows one pattern: with nothing selected, the clicked object becomes
		// m_FirstSelectObject and is highlighted; clicking it again deselects it; clicking a
		// different object treats the clicked one as the target of the selected tool.
		switch (obj.name) {
			case "F.T3.100_blank":
			case "F.T3.100_01":
			case "F.T3.100_05":
			case "F.T3.100_1":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					// The marker reads "None" when free. GetEnterObjectName returns an empty
					// string for objects without an EnterObject child, and that also counts as
					// occupied here.
					if(GetEnterObjectName(obj).Equals("None") == false) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "플라스크가 사용중입니다.";
						return;
					}

					// A flask accepts only a pipette carrying a tip or the distilled-water bottle.
					// For any other open-cap first selection nothing moves, but the focus and
					// highlight below are still cleared.
					if(GetCapState(obj) == true) {
						if(m_FirstSelectObject.name.Contains("Pipette")) {
							if(IsMountPipetTip(m_FirstSelectObject) == false) {
								m_WarningMessageBoxObj.SetActive(true);
								m_MessageText.text = "팁이 장착되어 있지 않습니다.";
								return;
							}
							m_Moving = true;
							m_LastSelectObject = obj;
							// Recording the flask as the pipette's stand makes a later second stop
							// animate this flask's liquid.
							m_PipetStayObj = obj;
							MovePipetToTargetObject(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
						} else if(m_FirstSelectObject.name.Contains("DistilledWater")) {
							m_Moving = true;
							m_LastSelectObject = obj;
							MoveDistilledWaterToTargetObject(m_FirstSelectObject, obj, m_DistilledWaterToFlaskSpline, MoveDistilledWaterToTargetObjectCompleted);
						}
					} 
					else {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "플라스크의 마개가 닫혀 있어 사용할 수 없습니다.";
						return;
					}
					SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
					HighlightObj(m_FirstSelectObject, false, null);
				}
				else {
					m_FirstSelectObject = obj;
					SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
					HighlightObj(obj, true, null);
				}
				break;
			 // Same rules as a flask, except the distilled-water bottle cannot be moved onto the
			 // nitric acid bottle.
			 case "NitricAcid":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					if(GetEnterObjectName(obj).Equals("None") == false) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "질산(HNO₃)용액이 사용중입니다.";
						return;
					}

					if(GetCapState(obj) == true) {
						if(m_FirstSelectObject.name.Contains("Pipette")) {
							if(IsMountPipetTip(m_FirstSelectObject) == false) {
								m_WarningMessageBoxObj.SetActive(true);
								m_MessageText.text = "팁이 장착되어 있지 않습니다.";
								return;
							}
							m_Moving = true;
							m_LastSelectObject = obj;
							m_PipetStayObj = obj;
							MovePipetToTargetObject(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
						} 
						if(m_FirstSelectObject.name.Contains("DistilledWater")) {
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "질산(HNO₃)용액으로 이동할 수 없습니다.";
							return;
						}
					} 
					else {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "질산(HNO₃)용액의 마개가 닫혀 있어 사용할 수 없습니다.";
						return;
					}

					SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
					HighlightObj(m_FirstSelectObject, false, null);
				}
				else {
					m_FirstSelectObject = obj;
					SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
					HighlightObj(obj, true, null);
				}
				break;
			// Same rules as the nitric acid bottle, applied to the zinc bottle.
			case "Zinc":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					if(GetEnterObjectName(obj).Equals("None") == false) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "아연(Zn) 표준원액이 사용중입니다.";
						return;
					}

					if(GetCapState(obj) == true) {
						if(m_FirstSelectObject.name.Contains("Pipette")) {
							if(IsMountPipetTip(m_FirstSelectObject) == false) {
								m_WarningMessageBoxObj.SetActive(true);
								m_MessageText.text = "팁이 장착되어 있지 않습니다.";
								return;
							}
							m_Moving = true;
							m_LastSelectObject = obj;
							m_PipetStayObj = obj;
							MovePipetToTargetObject(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
						}
						if(m_FirstSelectObject.name.Contains("DistilledWater")) {
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "아연(Zn) 표준용액으로 이동할 수 없습니다.";
							return;
						}
					} 
					else {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "아연(Zn) 표준원액의 마개가 닫혀 있어 사용할 수 없습니다.";
						return;
					}
					SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
					HighlightObj(m_FirstSelectObject, false, null);
				}
				else {
					m_FirstSelectObject = obj;
					SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
					HighlightObj(obj, true, null);
				}
				break;
			// The bottle can be picked as a tool but never serves as a target.
			case "DistilledWater":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					m_WarningMessageBoxObj.SetActive(true);
					m_MessageText.text = "증류수통으로 이동할 수 없습니다.";
					return;
				}
				else {
					m_FirstSelectObject = obj;
					SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
					HighlightObj(obj, true, null);
				}
				break;
			// A pipette can be selected but never serves as a target, and is highlighted without
			// showing table targets. Only the pipette already in use, or any pipette when none is
			// in use, may be selected.
			case "Pipette5000":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					m_WarningMessageBoxObj.SetActive(true);
					m_MessageText.text = "마이크로 피펫으로 이동할 수 없습니다.";
					return;
				}
				else {
					if(m_UsingPipetObj != null && m_UsingPipetObj != obj) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "사용중인 피펫이 있어 사용할 수 없습니다.";
						return;
					}
					m_FirstSelectObject = obj;
					HighlightObj(obj, true, null);
				}
				break;
			case "Pipette1000":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					m_WarningMessageBoxObj.SetActive(true);
					m_MessageText.text = "마이크로 피펫으로 이동할 수 없습니다.";
					return;
				}
				else {
					if(m_UsingPipetObj != null && m_UsingPipetObj != obj) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "사용중인 피펫이 있어 사용할 수 없습니다.";
						return;
					}
					m_FirstSelectObject = obj;
					HighlightObj(obj, true, null);
				}
				break;
			case "Pipette100":
				if(m_FirstSelectObject != null) {
					if(m_FirstSelectObject == obj) {
						SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false, null);
						m_FirstSelectObject = null;
						return;
					}
					m_WarningMessageBoxObj.SetActive(true);
					m_MessageText.text = "마이크로 피펫으로 이동할 수 없습니다.";
					return;
				}
				else {
					if(m_UsingPipetObj != null && m_UsingPipetObj != obj) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "사용중인 피펫이 있어 사용할 수 없습니다.";
						return;
					}
					m_FirstSelectObject = obj;
					HighlightObj(obj, true, null);
				}
				break;
			// Each tip box fits one pipette: GreenBlue takes Pipette5000, Blue takes Pipette1000,
			// Yellow takes Pipette100. A click on a box with nothing selected does nothing.
			case "Pipette GreenBlue Tips Box":
				if (m_FirstSelectObject != null) {
					switch (m_FirstSelectObject.name) {
						case "Pipette5000":
							if(IsMountPipetTip(m_FirstSelectObject) == true) {
								m_WarningMessageBoxObj.SetActive(true);
								m_MessageText.text = "팁이 장착되어 있습니다.";
								return;
							}
							m_LastSelectObject = obj;
							m_Moving = true;
							// From here the pipette counts as in use until it is returned to its
							// stand. The move to the box's ready position and the upright rotation
							// run at the same time, and MovePipetToBoxCompleted then starts the
							// tip-mount chain.
							m_UsingPipetObj = m_FirstSelectObject;
							m_PipetStayObj = m_FirstSelectObject;
							MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipGreenBlueContainerObj, m_defaultSpline, MovePipetToBoxCompleted);
							StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, null));
							break;
						case "Pipette1000":
						case "Pipette100":
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "장착 할수없는 팁입니다.";
							return;
						default:
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "마이크로 피펫 팁 박스로 이동할 수 없습니다.";
							return;
					}
				} else {
					return;
				}
				break;
			case "Pipette Blue Tips Box":
				if (m_FirstSelectObject != null) {
					switch (m_FirstSelectObject.name) {
						case "Pipette1000":
							if(IsMountPipetTip(m_FirstSelectObject) == true) {
								m_WarningMessageBoxObj.SetActive(true);
								m_MessageText.text = "팁이 장착되어 있습니다.";
								return;
							}
							m_LastSelectObject = obj;
							m_Moving = true;
							m_UsingPipetObj = m_FirstSelectObject;
							m_PipetStayObj = m_FirstSelectObject;
							MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipBlueContainerObj, m_defaultSpline, MovePipetToBoxCompleted);
							StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, null));
							break;
						case "Pipette5000":
						case "Pipette100":
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "장착 할수없는 팁입니다.";
							return;
						default:
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "마이크로 피펫 팁 박스로 이동할 수 없습니다.";
							return;
					}
				} else {
					return;
				}
				break;
			case "Pipette Yellow Tips Box":
				if (m_FirstSelectObject != null) {
					switch (m_FirstSelectObject.name) {
						case "Pipette100":
							if(IsMountPipetTip(m_FirstSelectObject) == true) {
								m_WarningMessageBoxObj.SetActive(true);
								m_MessageText.text = "팁이 장착되어 있습니다.";
								return;
							}
							m_LastSelectObject = obj;
							m_Moving = true;
							m_UsingPipetObj = m_FirstSelectObject;
							m_PipetStayObj = m_FirstSelectObject;
							MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipYellowContainerObj, m_defaultSpline, MovePipetToBoxCompleted);
							StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, null));
							break;
						case "Pipette5000":
						case "Pipette1000":
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "장착 할수없는 팁입니다.";
							return;
						default:
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "마이크로 피펫 팁 박스로 이동할 수 없습니다.";
							return;
					}
				} else {
					return;
				}
				break;
			// Only a pipette carrying a tip may go to the waste basket; anything else selected
			// there gets a warning.
			case "WasteBasket":
				if (m_FirstSelectObject != null) {
					if(GetEnterObjectName(obj).Equals("None") == false) {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "폐기물 바구니가 사용중입니다.";
						return;
					}
					if(m_FirstSelectObject.name.Contains("Pipette")) {
						if(IsMountPipetTip(m_FirstSelectObject) == false) {
							m_WarningMessageBoxObj.SetActive(true);
							m_MessageText.text = "팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.";
							return;
						}
						m_Moving = true;
						m_LastSelectObject = obj;
						m_PipetStayObj = obj;
						MovePipetToWasteBasket(m_FirstSelectObject, obj, m_PipetSpline, MoveToCompleted);
						// The highlight is cleared at once, while the move's completion still
						// marks the basket's EnterObject with the pipette's name.
						HighlightObj(m_FirstSelectObject, false, null);
						// <-  pipette tip ejector ->
						AddPipetTipEjectorButtonControl(m_Pipet5000Obj.transform.GetChild(2).gameObject);
						AddPipetTipEjectorButtonControl(m_Pipet1000Obj.transform.GetChild(2).gameObject);
						AddPipetTipEjectorButtonControl(m_Pipet100Obj.transform.GetChild(2).gameObject);
						AddObjectMouseOverControl(m_Pipet5000Obj.transform.GetChild(2).gameObject);
						AddObjectMouseOverControl(m_Pipet1000Obj.transform.GetChild(2).gameObject);
						AddObjectMouseOverControl(m_Pipet100Obj.transform.GetChild(2).gameObject);
					} else {
						m_WarningMessageBoxObj.SetActive(true);
						m_MessageText.text = "폐기물 바구니로 이동할 수 없습니다.";
						return;
					}
				} else {
					return;
				}
				break;
			default:
				break;
		}
    }

	/// <summary>
	/// Flips the cap's stored state before animating, so GetCapState reports the new state while
	/// the cap is still moving. Clicks are ignored until MoveToCapCompleted clears m_CapMoving.
	/// </summary>
	public void OnCapClickEvent(GameObject obj)
	{
		if(m_CapMoving) {
			return;
		}
		m_CapMoving = true;

		switch (obj.name) {
			case "F.T3.100_blank_Cap":
				m_FlaskBlankCapOpenState = !m_FlaskBlankCapOpenState;
				MoveCapObjectToTable(obj, m_defaultCapSpline, m_FlaskBlankCapOpenState, MoveToCapCompleted);
				break;
			case "F.T3.100_01_Cap":
				m_Flask01mlCapOpenState = !m_Flask01mlCapOpenState;
				MoveCapObjectToTable(obj, m_defaultCapSpline, m_Flask01mlCapOpenState, MoveToCapCompleted);
				break;
			case "F.T3.100_05_Cap":
				m_Flask05mlCapOpenState = !m_Flask05mlCapOpenState;
				MoveCapObjectToTable(obj, m_defaultCapSpline, m_Flask05mlCapOpenState, MoveToCapCompleted);
				break;
			case "F.T3.100_1_Cap":
				m_Flask1mlCapOpenState = !m_Flask1mlCapOpenState;
				MoveCapObjectToTable(obj, m_defaultCapSpline, m_Flask1mlCapOpenState, MoveToCapCompleted);
				break;
			case "NitricAcid_Cap":
				m_NitricAciCapOpenState = !m_NitricAciCapOpenState;
				MoveCapObjectToTable(obj, m_defaultCapSpline, m_NitricAciCapOpenState, MoveToCapCompleted);
				break;
			case "Zinc_Cap":
				m_ZincCapOpenState = !m_ZincCapOpenState;
				MoveCapObjectToTable(obj, m_defaultCapSpline, m_ZincCapOpenState, MoveToCapCompleted);
				break;
		}
    }

	/// <summary>
	/// Handles a click on a table location. In LAY_READY mode it lays the held flask down there;
	/// otherwise it moves the selected object into that slot.
	/// </summary>
	public void OnMovePositionClickEvent(GameObject target)
	{
		ToolbarButtonState toolbarBtnState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
		Debug.Log(" ### OnMovePositionClickEvent toolbarBtnState = " + toolbarBtnState);
		if (toolbarBtnState == ToolbarButtonState.LAY_READY) {
			SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

			m_MoveObjectPositionName = target.name;
			// The held flask was reparented under the camera's first child by
			// MoveObjectToMainCamera, so it is looked up there by name; when it is missing nothing
			// moves.
			Transform t = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
			if(t != null) {
				SingleSceneObject<GCameraDirector>.G.Lock();
				MoveObjectToSelectPosition(t.transform.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
			}
			return;
		}

		if(m_FirstSelectObject == null) {
			return;
		}

		switch (m_FirstSelectObject.name) {
			case "DistilledWater":
				// Leaving a flask, the bottle is rotated back to its starting angles and the
				// flask's marker is released, so later presses no longer pour into it.
				m_CalcPressTime = 0f;
				SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
				HighlightObj(m_FirstSelectObject, false, null);
				m_CurrentTargetObj = target;
				MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
				StartCoroutine(RotateObj(m_FirstSelectObject, m_OriginDistilledWaterRotate, null));
				SetEnterObjectDefault();
				break;
			default:
				SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
				HighlightObj(m_FirstSelectObject, false, null);
				m_CurrentTargetObj = target;
				MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
				break;
		}
	}

	/// <summary>
	/// Handles a timed press on the distilled-water bottle while it leans over a marked flask, and
	/// returns true when the press was handled. Each call shows the stream and raises that flask's
	/// level by an amount proportional to pressTime; any other target returns false.
	/// </summary>
	public bool PressTimeEvent(GameObject target, float pressTime, bool press)
	{
		if(m_CurrentEnterObject == null) {
			return false;
		}
		Debug.Log(" ### PressTimeEvent m_CurrentEnterObject.name = " + m_CurrentEnterObject);
		switch (target.name) {
			case "DistilledWater":
				m_CalcPressTime = pressTime;
				m_DistilledWaterEmitterObj.SetActive(true);
				LiquidFlow lf = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
				lf.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, OK_LIQUIDVOLUME_TIME);
				lf.Show();
				LiquidVolumeControl(m_CurrentEnterObject, m_CalcPressTime, press, DistilledWaterLiquidVolumeComplete, DistilledWaterObiComplete);
				return true;
		}
		return false;
	}

	/// <summary>
	/// Stores the reported volume as a float. GetPipetVolume replaces it whenever the pipette has a
	/// PracticePipetVolumeControl.
	/// </summary>
	public void CompletedPipetVolumeEvent(int value)
	{
		m_PipetVolumeValue = value;
	}

	public Pipette_Stat GetPipetStatus()
	{
		return m_PipetState;
	}

	/// <summary>
	/// The state is assigned before the early returns, so GetPipetStatus reports it even when
	/// nothing is recorded. On ReleasePosition the pipette receives a SolutionInfo named after the
	/// object it stands in, with its current volume; for example, a 5000 pipette set to 5000 in the
	/// nitric acid bottle gets ("NitricAcid", 5000). On None that entry is handed to
	/// CombineLaboratoryToolInfo with the marked object, and the pipette's own entry is removed.
	/// </summary>
	public void SetPipetStatus(GameObject volumeBtnObj, Pipette_Stat state)
	{
		m_PipetState = state;
		switch(m_PipetState) {
			case Pipette_Stat.ReleasePosition:
				if(GetSelectPipette(volumeBtnObj) == null || m_CurrentEnterObject == null) {
					return;
				}
				SolutionInfo pipetSolutionInfo = new SolutionInfo(m_CurrentEnterObject.name, GetPipetVolume(volumeBtnObj));
				SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(GetSelectPipette(volumeBtnObj), pipetSolutionInfo);
				SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
				break;
			case Pipette_Stat.None:
				if(GetSelectPipette(volumeBtnObj) == null || m_CurrentEnterObject == null) {
					return;
				}
				SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(GetSelectPipette(volumeBtnObj), m_CurrentEnterObject);
				SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(GetSelectPipette(volumeBtnObj).name);
				SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
				break;
		}
	}

	public Pipette_Ejector_Stat GetPipetEjectorStatus()
	{
		return m_PipetEjectorState;
	}

	/// <summary>
	/// Press drops the tip under physics by making its Rigidbody non-kinematic. Release reparents
	/// the tip to the waste basket, freezes it, sends the pipette back to its stand, releases the
	/// marker and resets the plunger state.
	/// </summary>
	public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
	{
		GameObject obj = GetSelectPipette(EjectorBtnObj);
		if(obj == null) {
			return;
		}
		m_PipetEjectorState = state;
		switch(m_PipetEjectorState) {
			case Pipette_Ejector_Stat.Press:
				// Transform.Find returns null when no "Pipette_Tips" child exists, so this path
				// relies on callers having checked IsMountPipetTip.
				Transform t = obj.transform.Find("Pipette_Tips");
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if(rb) {
					rb.isKinematic = false;	
				}				
				break;
			case Pipette_Ejector_Stat.None:
				t = obj.transform.Find("Pipette_Tips");
				t.parent = m_WasteBasketObj.transform;
				rb = t.gameObject.GetComponent<Rigidbody>();
				if(rb) {
					rb.isKinematic = true;	
				}
				MovePipetToPipetStand(obj, m_PipetSpline, MovePipetToPipetStandCompleted);
				SetEnterObjectDefault();
				m_PipetState = Pipette_Stat.None; //pipette return to holder	
				break;
		}
	}

	/// <summary>
	/// The plunger offsets are relative to the button's current local position, so stops applied in
	/// sequence add up. A button at z = 0 pushed to the first stop ends at 0.021, and pushing it to
	/// the second stop from there ends at 0.046. The state change waits for the move to finish.
	/// </summary>
	public void SetFirstStopSelectedPipette(GameObject obj)
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		Vector3 org = obj.transform.localPosition;
		Vector3 target = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.021f);
		StartCoroutine(PlungerButtonMove(obj, org, target, m_PipetVolumeButtonFirstStopDownTime, () => {
			SetPipetStatus(obj, Pipette_Stat.FirstStop);
		}));
	}

	/// <summary>
	/// Moves the plunger back by the first-stop offset over 1 second and then sets ReleasePosition,
	/// which records the volume drawn up.
	/// </summary>
	public void SetFirstReleasePositionSetPipette(GameObject obj)
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		Vector3 org = obj.transform.localPosition;
		Vector3 target = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.021f);
		StartCoroutine(PlungerButtonMove(obj, org, target, m_PipetVolumeButtonFirstStopUpTime, () => {
			SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
		}));
	}

	/// <summary>
	/// After the second-stop move, a pipette standing on one of the four flasks triggers
	/// FlaskLiquidVolumeControl, called through Invoke with no delay; a pipette over a reagent
	/// bottle only changes state.
	/// </summary>
	public void SetSecondStopSelectedPipette(GameObject obj)
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		Vector3 org = obj.transform.localPosition;
		Vector3 target = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.025f);
		StartCoroutine(PlungerButtonMove(obj, org, target, m_PipetVolumeButtonFirstStopDownTime, () => {
			SetPipetStatus(obj, Pipette_Stat.SecondStop);
			if(m_Finishing == false && IsPipetStayOnFlask() == true) {
				Invoke("FlaskLiquidVolumeControl", 0f);
			}
		}));
    }

	/// <summary>
	/// Returns the plunger by the second-stop offset and then sets None, which moves the pipette's
	/// solution into the marked object.
	/// </summary>
	public void SetSecondReleasePositionSetPipette(GameObject obj)
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		Vector3 org = obj.transform.localPosition;
		Vector3 target = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.025f);
		StartCoroutine(PlungerButtonMove(obj, org, target, m_PipetVolumeButtonFirstStopDownTime, () => {
			SetPipetStatus(obj, Pipette_Stat.None);
		}));
	}

	/// <summary>
	/// The ejector moves 0.01 along local z before SetPipetEjectorStatus(Press) runs. A pipette
	/// without a tip gets a warning and nothing moves.
	/// </summary>
	public void SetTipEjectButtonPressEvent(GameObject obj)
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		GameObject pipet = GetSelectPipette(obj);
		if(pipet == null) {
			return;
		}
		if(IsMountPipetTip(pipet) == false) {
			m_WarningMessageBoxObj.SetActive(true);
			m_MessageText.text = "팁이 장착되어 있지 않습니다.";
			return;
		}
		GameObject nob = pipet.transform.GetChild(0).gameObject;
		Vector3 org = obj.transform.localPosition;
		Vector3 target = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);
		StartCoroutine(PlungerButtonMove(obj, org, target, m_PipetVolumeButtonFirstStopDownTime, () => {
			SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
		}));
	}

	/// <summary>
	/// Moves the ejector back and then ends the eject, which sends the pipette home; it does
	/// nothing if the tip is already gone.
	/// </summary>
	public void SetTipEjectButtonReleaseEvent(GameObject obj)
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		GameObject pipet = GetSelectPipette(obj);
		if(pipet == null || IsMountPipetTip(pipet) == false) {
			return;
		}
		Vector3 org = obj.transform.localPosition;
		Vector3 target = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);
		StartCoroutine(PlungerButtonMove(obj, org, target, m_PipetVolumeButtonFirstStopDownTime, () => {
			SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
		}));
	}

	private void OnClickWarningPopupCloseButton() {
		m_WarningMessageBoxObj.SetActive(false);
	}

	/// <summary>
	/// Enabling gives a steady highlight, and disabling turns the highlighter off. The object must
	/// carry a Highlighter component, since it is used without a null check.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
	{
		HighlightingSystem.Highlighter h = obj.GetComponent<HighlightingSystem.Highlighter>();
		h.enabled = enable;
		h.tween = !enable;
		h.constant = enable;
	}

	/// <summary>
	/// Adds the click component only when it is missing, so repeated PrepareSubstage calls do not
	/// stack components, and also adds hover feedback.
	/// </summary>
	private void AddObjectClickControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		ToolObjectClickControl oc = obj.GetComponent<ToolObjectClickControl>();
		if(oc == null) {
			obj.AddComponent<ToolObjectClickControl>();
		}
		AddObjectMouseOverControl(obj);
	}

	/// <summary>
	/// Object.Destroy removes the components at the end of the frame, so they may still handle
	/// input in the current frame.
	/// </summary>
	private void DestroyObjectClickControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		ToolObjectClickControl oc = obj.GetComponent<ToolObjectClickControl>();
		if(oc != null) {
			Destroy(oc);
		}
		DestroyObjectMouseOverControl(obj);
	}

	private void AddCapClickControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticeCapObjectClickControl pcc = obj.GetComponent<PracticeCapObjectClickControl>();
		if(pcc == null) {
			obj.AddComponent<PracticeCapObjectClickControl>();
		}
		AddObjectMouseOverControl(obj);
	}

	private void DestroyCapClickControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticeCapObjectClickControl pcc = obj.GetComponent<PracticeCapObjectClickControl>();
		if(pcc != null) {
			Destroy(pcc);
		}
		DestroyObjectMouseOverControl(obj);
	}

	private void AddPipetVolumeControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticePipetVolumeControl pipet = obj.GetComponent<PracticePipetVolumeControl>();
		if(pipet == null) {
			pipet = obj.AddComponent<PracticePipetVolumeControl>();
		}
	}

	private void DestroyPipetVolumeControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticePipetVolumeControl pipet = obj.GetComponent<PracticePipetVolumeControl>();
		if(pipet) {
			Destroy(pipet);
		}
	}

	private void AddPipetPlungerButtonControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticePipetPlungerButtonControl pipetbtn = obj.GetComponent<PracticePipetPlungerButtonControl>();
		if(pipetbtn == null) {
			pipetbtn = obj.AddComponent<PracticePipetPlungerButtonControl>();
		}
	}

	private void DestroyPipetPlungerButtonControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticePipetPlungerButtonControl pipetbtn = obj.GetComponent<PracticePipetPlungerButtonControl>();
		if(pipetbtn) {
			Destroy(pipetbtn);
		}
	}

	private void AddPipetTipEjectorButtonControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticePipetTipEjectorButtonControl pipetbtn = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
		if(pipetbtn == null) {
			pipetbtn = obj.AddComponent<PracticePipetTipEjectorButtonControl>();
		}
	}

	private void DestroyPipetTipEjectorButtonControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		PracticePipetTipEjectorButtonControl pipetbtn = obj.GetComponent<PracticePipetTipEjectorButtonControl>();
		if(pipetbtn) {
			Destroy(pipetbtn);
		}
	}

	private void AddObjectMouseOverControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		ObjectMouseOverManager om = obj.GetComponent<ObjectMouseOverManager>();
		if(om == null) {
			om = obj.AddComponent<ObjectMouseOverManager>();
		}
	}

	private void DestroyObjectMouseOverControl(GameObject obj)
	{
		if(obj == null) {
			return;
		}
		ObjectMouseOverManager om = obj.GetComponent<ObjectMouseOverManager>();
		if(om) {
			Destroy(om);
		}
	}

	/// <summary>
	/// Any name not listed counts as a closed cap.
	/// </summary>
	private bool GetCapState(GameObject obj)
	{
		switch (obj.name) {
			case "F.T3.100_blank":
				return m_FlaskBlankCapOpenState;
			case "F.T3.100_01":
				return m_Flask01mlCapOpenState;
			case "F.T3.100_05":
				return m_Flask05mlCapOpenState;
			case "F.T3.100_1":
				return m_Flask1mlCapOpenState;
			case "NitricAcid":
				return m_NitricAciCapOpenState;
			case "Zinc":
				return m_ZincCapOpenState;
		}
		return false;
	}

    /// <summary>
    /// Maps a pipette button (plunger or ejector) to its pipette through the button's parent name,
    /// and returns null for anything else, which makes callers return early. The button must have a
    /// parent.
    /// </summary>
    private GameObject GetSelectPipette(GameObject obj)
	{
		if(obj == null) {
			return null;
		}
		switch (obj.transform.parent.gameObject.name) {
			case "Pipette5000":
				return m_Pipet5000Obj;
			case "Pipette1000":
				return m_Pipet1000Obj;
			case "Pipette100":
				return m_Pipet100Obj;
		}
		return null;
    }

	/// <summary>
	/// Returns the first remaining tip in the matching rack. Mounting reparents that tip onto the
	/// pipette, so the next call returns the following tip.
	/// </summary>
	private GameObject GetPipetTip(GameObject obj)
	{
		switch (obj.name) {
			case "Pipette5000":
				return m_PipetTipsGreenBlueObj.transform.GetChild(0).gameObject;
			case "Pipette1000":
				return m_PipetTipsBlueObj.transform.GetChild(0).gameObject;
			case "Pipette100":
				return m_PipetTipsYellowObj.transform.GetChild(0).gameObject;
		}
		return null;
	}

	/// <summary>
	/// Reads the volume from the pipette that owns the given button, so GetSelectPipette must not
	/// return null here; it falls back to the last value reported through
	/// CompletedPipetVolumeEvent.
	/// </summary>
	private float GetPipetVolume(GameObject obj)
	{
		PracticePipetVolumeControl ppv = GetSelectPipette(obj).GetComponent<PracticePipetVolumeControl>();
		if(ppv != null) {
			m_PipetVolumeValue = ppv.GetCurrentVolume();
		}
		return m_PipetVolumeValue;
	}

	/// <summary>
	/// A tip counts as mounted when the pipette has a direct child named "Pipette_Tips", so rack
	/// tips must carry that name for mounting to register.
	/// </summary>
	private bool IsMountPipetTip(GameObject obj)
	{
		bool state = false;
		Transform t = obj.transform.Find("Pipette_Tips");
		if(t != null) {
			state = true;
		}
		return state;
	}

    /// <summary>
    /// Returns the name of the first child of the object's "EnterObject" child, which is "None" or
    /// the name of the tool standing there.
    /// </summary>
    private string GetEnterObjectName(GameObject obj)
	{
		Transform t = obj.transform.Find("EnterObject");
		if(t == null) {
			return string.Empty;
		}
		GameObject item = t.gameObject.transform.GetChild(0).gameObject;
		return item.name;
    }

	/// <summary>
	/// Marks the object as holding the tool by renaming its marker child to the tool's name. The
	/// previously marked object is first reset to "None", which keeps only one object marked.
	/// </summary>
	private void SetEnterObjectName(GameObject obj, GameObject enterObj)
	{
		Transform t = obj.transform.Find("EnterObject");
		if(t == null) {
			return;
		}
		if(m_CurrentEnterObject != null) {
			GameObject item1 = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
			item1.transform.GetChild(0).gameObject.name = "None";
			m_CurrentEnterObject = null;
		}
		GameObject item = t.gameObject.transform.GetChild(0).gameObject;
		item.name = enterObj.name;
		m_CurrentEnterObject = obj;
	}

	private void SetEnterObjectDefault()
	{
		if(m_CurrentEnterObject == null) {
			return;
		}
		GameObject item = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
		item.transform.GetChild(0).gameObject.name = "None";
		m_CurrentEnterObject = null;
	}

	/// <summary>
	/// Returns the tool name written into the current marker, for example "DistilledWater", or null
	/// when nothing is marked.
	/// </summary>
	private string GetEnterObjectFirstChildObjectName()
	{
		if(m_CurrentEnterObject == null) {
			return null;
		}
		GameObject item = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
		return item.transform.GetChild(0).name;
	}

	/// <summary>
	/// Clears the table slot registered under the first selected tool's name, so the place the tool
	/// left counts as free.
	/// </summary>
	private void MoveToolToToolLocationControl(GameObject obj) {
		if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name) >= 0) {
			SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_FirstSelectObject.name)] = string.Empty;
		}
	}

	/// <summary>
	/// True only when the pipette stands on one of the four volumetric flasks, not on a reagent
	/// bottle, the waste basket or a tip box.
	/// </summary>
	private bool IsPipetStayOnFlask()
	{
		if(m_PipetStayObj == null) {
			return false;
		}
		switch (m_PipetStayObj.name) {
			case "F.T3.100_blank":
			case "F.T3.100_01":
			case "F.T3.100_05":
			case "F.T3.100_1":
				return true;
		}
		return false;
	}

	/// <summary>
	/// The start anchor sits at the object and the end anchor at the camera's first child.
	/// Reparenting before the tween keeps the object attached to the camera afterwards, and it
	/// shrinks to a tenth of its scale during the move.
	/// </summary>
	private void MoveObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback)
	{
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = obj.transform.position;
			}
			if(item.name == "EndAnchor") {
				item.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
			}
		}
		obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);

		Tween.Spline(spline, obj.transform, 0f, 1f, false, CAMERA_OBJECT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

		StartCoroutine(AnimationScale(obj, CAMERA_OBJECT_MOVE_TIME, true));
	}

	/// <summary>
	/// Lays a held flask down at the target. It is reparented to the parent recorded in
	/// m_OriginTransformList, or to the laboratory object if it was never recorded. It is rotated
	/// for a fume hood, the AAS table or a normal table by the target's name, and scaled up
	/// tenfold, undoing the camera shrink (1 → 0.1 → 1).
	/// </summary>
	private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
	{
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = obj.transform.position;
			}
			if(item.name == "EndAnchor") {
				item.gameObject.transform.position = target.transform.position;
			}
		}

		bool isInList = false;
		foreach (ObjectOriginTransform item in m_OriginTransformList) {
			if(item.Object == obj) {
				isInList = true;
				if(item.ParentObject != null) {
					obj.transform.parent = item.ParentObject.transform;	
				}
			}
		}
		if(isInList == false) {
			obj.transform.parent = m_LaboratoryObj.transform;
		}
		
		Tween.Spline(spline, obj.transform, 0f, 1f, false, CAMERA_OBJECT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		
		Debug.Log(" ### target.name = " + target.name);
		if(target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2")) {
			StartCoroutine(RotateObj(obj, m_FumeHoodRotate, CAMERA_OBJECT_MOVE_TIME, null));
		} 
		else if(target.name.Contains("AAS_Table")) {
			StartCoroutine(RotateObj(obj, m_AASTableRotate, CAMERA_OBJECT_MOVE_TIME, null));
		}
		else {
			StartCoroutine(RotateObj(obj, m_TableRotate, CAMERA_OBJECT_MOVE_TIME, null));
		}
		
		StartCoroutine(AnimationScale(obj, CAMERA_OBJECT_MOVE_TIME, false));
	}

	/// <summary>
	/// The end point comes from ObjectLocationControl.posList at the index of m_CurrentTargetObj,
	/// which callers set just before this call; m_Moving stays set until
	/// MoveToMovePositionCompleted.
	/// </summary>
	private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
	{
		m_Moving = true;
        SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
         foreach (SplineAnchor item in spa) {
            if(item.name == "StartAnchor") {
                item.gameObject.transform.position = obj.transform.position;
            }
            if(item.name == "EndAnchor") {
				int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                item.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }
        Tween.Spline(spline, obj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// When opening, the cap is a child of its flask or bottle. It travels from that object's
	/// CloseCapPosition to the OpenCapPosition beside it and is reparented one level up. When
	/// closing, the container is found by the cap's name without "_Cap" (for example "Zinc_Cap" →
	/// "Zinc"). The spline runs backwards from the cap's resting spot to CloseCapPosition, with the
	/// cap reparented into the container.
	/// </summary>
	private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, System.Action<GameObject> callback)
	{
		GameObject tranPos = null ;
		string name = obj.name.ToString().Replace("_Cap", string.Empty);

		// Anchors are placed before the reparenting below, because both lookups go through the
		// cap's current parent.
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				if(state == true) {
					tranPos = obj.transform.parent.Find("CloseCapPosition").gameObject;
				} else {
					Transform t1 = obj.transform.parent.Find(name);
					tranPos = t1.Find("CloseCapPosition").gameObject;
				}

				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
			if(item.name == "EndAnchor") {
				if(state == true) {
					tranPos = obj.transform.parent.Find("OpenCapPosition").gameObject;
				} else {
					tranPos = obj;
				}
				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
		}

		if(state == false) {
			obj.transform.parent = obj.transform.parent.Find(name);
			Tween.Spline(spline, obj.transform, 1f, 0f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		} else if(state == true) {
			obj.transform.parent = obj.transform.parent.parent;
			Tween.Spline(spline, obj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		}
	}

	//pipet and tip
	private void MoveToPipetTipBox(GameObject obj, GameObject tipBoxObj, Spline spline, System.Action<GameObject> callback)
	{
		// Moves the pipette to the box's "PipetReadyPosition", the point above the tips from which
		// MountPipetTip lowers it.
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = obj.transform.position;
			}
			if(item.name == "EndAnchor") {
				GameObject tranPos = tipBoxObj.transform.Find("PipetReadyPosition").gameObject;
				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
		}
		Tween.Spline(spline, obj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Lowers the pipette onto the box's "TipMountPosition" when state is true, and lifts it back
	/// to "PipetReadyPosition" when false; each leg takes m_PipetMountTime.
	/// </summary>
	private void MountPipetTip(GameObject pipetObj, GameObject tipObj, Spline spline, System.Action<GameObject> callback, bool state)
	{
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = pipetObj.transform.position;
			}
			if(item.name == "EndAnchor") {
				GameObject tranPos;
				if(state == true) {
					tranPos = tipObj.transform.Find("TipMountPosition").gameObject;
				} else {
					tranPos = tipObj.transform.Find("PipetReadyPosition").gameObject;
				}
				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, m_PipetMountTime, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Ends at the target's "PipetPosition" child; Find returns null for a target without one,
	/// which would throw here.
	/// </summary>
	private void MovePipetToTargetObject(GameObject pipetObj, GameObject target, Spline spline, System.Action<GameObject> callback)
	{
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = pipetObj.transform.position;
			}
			if(item.name == "EndAnchor") {
				GameObject tranPos = target.transform.Find("PipetPosition").gameObject;
				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Ends at the basket's "PipetReadyPosition", where the ejector is pressed.
	/// </summary>
	private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, System.Action<GameObject> callback)
	{
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = pipetObj.transform.position;
			}
			if(item.name == "EndAnchor") {
				GameObject tranPos = target.transform.Find("PipetReadyPosition").gameObject;
				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Returns the pipette to the stand position recorded in PrepareSubstage and tilts it back to
	/// its resting angle. An unlisted pipette name leaves the end anchor where the last move put
	/// it.
	/// </summary>
	private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, System.Action<GameObject> callback)
	{
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = pipetObj.transform.position;
			}
			if(item.name == "EndAnchor") {
				switch (pipetObj.name) {
					case "Pipette5000":
						item.gameObject.transform.position = m_Pipet5000OriginPos;
						break;
					case "Pipette1000":
						item.gameObject.transform.position = m_Pipet1000OriginPos;
						break;
					case "Pipette100":
						item.gameObject.transform.position = m_Pipet100OriginPos;
						break;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, null));
	}

	/// <summary>
	/// Ends at the target's "DistilledWaterPosition"; the press time is reset so filling starts
	/// counting again.
	/// </summary>
	private void MoveDistilledWaterToTargetObject(GameObject disWaterObj, GameObject target, Spline spline, System.Action<GameObject> callback)
	{
		m_CalcPressTime = 0f;
		SplineAnchor[] spa = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor item in spa) {
			if(item.name == "StartAnchor") {
				item.gameObject.transform.position = disWaterObj.transform.position;
			}
			if(item.name == "EndAnchor") {
				GameObject tranPos = target.transform.Find("DistilledWaterPosition").gameObject;
				if(tranPos) {
					item.gameObject.transform.position = tranPos.transform.position;
				}
			}
		}
		Tween.Spline(spline, disWaterObj.transform, 0f, 1f, false, MAX_ROTATION_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// First link of the tip-mount chain: lower the pipette into the box that m_LastSelectObject
	/// holds.
	/// </summary>
	private void MovePipetToBoxCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		}
		MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, StartTipMountCompleted, true);
	}

	/// <summary>
	/// At the bottom, the next rack tip is reparented to the pipette and set 0.167 along local z so
	/// it sits on the pipette end, then the pipette lifts with it.
	/// </summary>
	private void StartTipMountCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		}
		GameObject tipObj = GetPipetTip(target);
		tipObj.transform.parent = target.transform;
		tipObj.transform.localPosition = new Vector3(0f, 0f, 0.167f);
		MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, EndTipMountCompleted, false);
	}

	/// <summary>
	/// End of the mount chain. m_Moving is cleared only here, so clicks stay blocked through the
	/// lowering and lifting. Plunger buttons of all three pipettes receive hover feedback.
	/// </summary>
	private void EndTipMountCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		}
		m_Moving = false;
		HighlightObj(target, false, null);
		m_FirstSelectObject = null;
		m_LastSelectObject = null;

		AddObjectMouseOverControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);
		AddObjectMouseOverControl(m_Pipet1000Obj.transform.GetChild(0).gameObject);
		AddObjectMouseOverControl(m_Pipet100Obj.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Completes a pipette move onto a flask, bottle or the waste basket by marking the target with
	/// the pipette's name. That makes the target m_CurrentEnterObject, which the plunger and
	/// ejector handlers need.
	/// </summary>
	private void MoveToCompleted(GameObject obj)
	{
		if(m_Finishing == true) {
			return;
		}
		m_Moving = false;
		if(m_LastSelectObject == null) {
			return;
		}
        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
       
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
	}

	/// <summary>
	/// Frees the table slot registered under the moved object's name, then records that name at the
	/// index of the chosen target location.
	/// </summary>
	private void MoveToMovePositionCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		}
		m_Moving = false;
		
		if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0) {
			SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
		}
		
		int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
		SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_FirstSelectObject.name);
		
		m_FirstSelectObject = null;
	}

	/// <summary>
	/// Shared by lifting and laying, telling them apart by the toolbar state. After a lift, the
	/// flask is snapped onto the camera anchor, its old slot is freed and table targets are shown.
	/// After a lay, the flask's name is stored at the chosen slot and the pending position name is
	/// cleared.
	/// </summary>
	private void MoveObjectToCameraCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		}
		SingleSceneObject<GCameraDirector>.G.UnLock();
		ToolbarButtonState ts = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
		if (ts == ToolbarButtonState.HOLD_READY) {
			target.transform.localPosition = Vector3.zero;
			SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
			if(SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0) {
				SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
			}
			SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
		}
		if (ts == ToolbarButtonState.LAY_READY) {
			SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();
			int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
			SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_HoldObjectName);
			m_MoveObjectPositionName = string.Empty;
		}
	}

	private void MoveToCapCompleted(GameObject target)
	{
		m_CapMoving = false;
	}

	/// <summary>
	/// Removes plunger hover, ejector hover and ejector controls from all three pipettes. Clearing
	/// m_UsingPipetObj lets another pipette be selected. It runs even while finishing, which keeps
	/// teardown free of leftover ejector controls.
	/// </summary>
	private void MovePipetToPipetStandCompleted(GameObject target)
	{
		DestroyObjectMouseOverControl(m_Pipet5000Obj.transform.GetChild(0).gameObject);
		DestroyObjectMouseOverControl(m_Pipet5000Obj.transform.GetChild(2).gameObject);
		DestroyObjectMouseOverControl(m_Pipet1000Obj.transform.GetChild(0).gameObject);
		DestroyObjectMouseOverControl(m_Pipet1000Obj.transform.GetChild(2).gameObject);
		DestroyObjectMouseOverControl(m_Pipet100Obj.transform.GetChild(0).gameObject);
		DestroyObjectMouseOverControl(m_Pipet100Obj.transform.GetChild(2).gameObject);
		DestroyPipetTipEjectorButtonControl(m_Pipet5000Obj.transform.GetChild(2).gameObject);
		DestroyPipetTipEjectorButtonControl(m_Pipet1000Obj.transform.GetChild(2).gameObject);
		DestroyPipetTipEjectorButtonControl(m_Pipet100Obj.transform.GetChild(2).gameObject);
		m_UsingPipetObj = null;
		m_PipetStayObj = null;
	}

	/// <summary>
	/// Unity's Vector3 == tolerates tiny differences, so a bottle already leaning at the target
	/// angles skips the rotation and completes straight away.
	/// </summary>
	private void MoveDistilledWaterToTargetObjectCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		}
		if(target.transform.eulerAngles == m_DistilledWaterOnTargetRotate) {
			RotateLeanDiatilledWaterCompleted(target);
		} else {
			StartCoroutine(RotateObj(target, m_DistilledWaterOnTargetRotate, RotateLeanDiatilledWaterCompleted));
		}
	}

	/// <summary>
	/// Once the bottle leans over the flask, its old table slot is freed and the flask is marked
	/// with "DistilledWater", enabling PressTimeEvent for it.
	/// </summary>
	private void RotateLeanDiatilledWaterCompleted(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		} 
		MoveToolToToolLocationControl(m_FirstSelectObject);
		SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);
		m_Moving = false;
		m_FirstSelectObject = null;
		m_LastSelectObject = null;
	}

	/// <summary>
	/// Each call adds pressTime × 0.10525 (2.105 / 20) to the level. From empty, a 2-second call
	/// gives 0.2105 and a second one about 0.421. Below the mark, releasing ends the stream and
	/// decays turbulence before the record callback. Once at or past the mark while filling, the
	/// level is clamped and the state becomes FULL.
	/// </summary>
	private void LiquidVolumeControl(GameObject obj, float calcTime, bool press, System.Action<GameObject> callback, System.Action<GameObject> obiCallback)
	{
		LiquidVolumeFX.LiquidVolume liquidVolumeFX = obj.GetComponentInChildren<LiquidVolume>();
		// An exactly full flask, or a target without LiquidVolume, stops at once: both callbacks
		// run, provided a record callback was given.
		if (liquidVolumeFX == null || liquidVolumeFX.level == FILL_MASSFLASK_FULLLEVEL) {
			if(callback != null) {
				callback(obj);
				obiCallback(obj);
			}
			return;
		}
		float calc = 2.105f / 20f;
		float tmp = calcTime * calc;
		if (liquidVolumeFX.level < FILL_MASSFLASK_FULLLEVEL) {
			m_DistilledWaterState = DISTILLEDWATER_STATE.FILLING;
			liquidVolumeFX.level += tmp;
			liquidVolumeFX.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;
			if(press == false) {
				obiCallback(obj);
				StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolumeFX, m_LiquidVolumeTurbulenceTime, callback));
			}
		} else if(liquidVolumeFX.level >= FILL_MASSFLASK_FULLLEVEL && m_DistilledWaterState == DISTILLEDWATER_STATE.FILLING) {
			m_DistilledWaterState = DISTILLEDWATER_STATE.FULL;
			liquidVolumeFX.level = FILL_MASSFLASK_FULLLEVEL;
			obiCallback(obj);
			StartCoroutine(LiquidVolumeTurbulenceControl(liquidVolumeFX, m_LiquidVolumeTurbulenceTime, callback));
		}
	}

	/// <summary>
	/// Records the filled level (a LiquidVolume level, not a volume in mL) under the marked flask,
	/// named after the tool in its marker.
	/// </summary>
	private void DistilledWaterLiquidVolumeComplete(GameObject target)
	{
		if(m_Finishing == true) {
			return;
		} 
		LiquidVolumeFX.LiquidVolume liquidVolumeFX = target.GetComponentInChildren<LiquidVolume>();
		if(liquidVolumeFX != null) {
			SolutionInfo disWaterSolutionInfo = new SolutionInfo(GetEnterObjectFirstChildObjectName(), liquidVolumeFX.level);
			SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(m_CurrentEnterObject, disWaterSolutionInfo);
			SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
		}
	}

	private void DistilledWaterObiComplete(GameObject target)
	{
		m_DistilledWaterEmitterObj.SetActive(false);
	}

	/// <summary>
	/// Raises the standing flask's level by a fixed step per pipette: 0.11 for 5000, 0.1 for 1000,
	/// 0.09 for 100, and 0 for any other name. It needs both the standing flask and the pipette in
	/// use to be set.
	/// </summary>
	private void FlaskLiquidVolumeControl()
	{
		LiquidVolume lv = m_PipetStayObj.GetComponentInChildren<LiquidVolume>();
		float calc = 0f;
		switch (m_UsingPipetObj.name) {
			case "Pipette5000":
				calc = 0.11f;
				break;
				case "Pipette1000":
				calc = 1f * MIN_LIQUIDVOLUME_TURBULENCE;
				break;
			case "Pipette100":
				calc = 0.09f;
				break;
		}
		StartCoroutine(AnimationFlaskLiquidVolume(lv, calc, m_FlaskLiquidVolumeTime, null));
	}

	/// <summary>
	/// Scales to a tenth when moving to the camera, or tenfold when laying down, from the scale the
	/// object has when the coroutine starts. Vector3.Lerp clamps t, so the last frame's overshoot
	/// lands on the end scale, which is also set explicitly afterwards.
	/// </summary>
	private IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback = null)
	{
		float elapsedTime = 0;
		Vector3 startScale = target.transform.localScale;
		Vector3 endScale = isCamera? target.transform.localScale * 0.1f : target.transform.localScale * 10f; 
		Debug.Log(" ### AnimationScale isCamera = " + isCamera + ", endScale = " + endScale);
		while (elapsedTime <= totalTime) {
			elapsedTime += Time.deltaTime;
			target.transform.localScale = Vector3.Lerp(startScale, endScale, elapsedTime / totalTime);
			yield return null;
		}
		target.transform.localScale = endScale;
		if (callback != null) {
			callback();
		}
	}	

	/// <summary>
	/// Each frame lerps from the current rotation with a rising t, so most of the turn happens
	/// early. On the last frame t passes 1, which Quaternion.Lerp clamps, so the object ends
	/// exactly at endPos.
	/// </summary>
	private IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
	{
		float elapsedTime = 0;
		while (elapsedTime <= MAX_ROTATION_TIME) {
			elapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), (elapsedTime)/MAX_ROTATION_TIME);
			yield return null;
		}
		if(callback != null) {
			callback(obj);
		}
	}

	/// <summary>
	/// Same rotation; the callback, given the opening flag, runs only when state is true.
	/// </summary>
	private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool opening, System.Action<GameObject, bool> callback)
	{
		float elapsedTime = 0;
		while (elapsedTime <= MAX_ROTATION_TIME) {
			elapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), (elapsedTime)/MAX_ROTATION_TIME);
			yield return null;
		}
		if(state == true) {
			callback(obj, opening);
		}
	}

	/// <summary>
	/// Same as the first overload, with the duration given by the caller.
	/// </summary>
	private IEnumerator RotateObj(GameObject obj, Vector3 endPos, float durationTime, System.Action<GameObject> callback)
	{
		float elapsedTime = 0;
		while (elapsedTime <= durationTime) {
			elapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), (elapsedTime)/durationTime);
			yield return null;
		}
		if(callback != null) {
			callback(obj);
		}
	}

	/// <summary>
	/// Lerps between fixed start and end points captured by the caller, so a second move started
	/// mid-way begins from wherever the button was when it was called. done runs once the duration
	/// has passed.
	/// </summary>
	private IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityEngine.Events.UnityAction done)
	{
		float elapsedTime = 0;
		while (elapsedTime <= durationTime) {
			elapsedTime += Time.deltaTime;
			obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
			yield return null;
		}
		if(done != null) {
			done();
		}
	}

	/// <summary>
	/// Ramps turbulence2 from 0.1 down to 0. The callback receives the GameObject holding the
	/// LiquidVolume, which DistilledWaterLiquidVolumeComplete can still resolve because
	/// GetComponentInChildren includes the object itself.
	/// </summary>
	private IEnumerator LiquidVolumeTurbulenceControl(LiquidVolume liquidVolume, float durationTime, System.Action<GameObject> callback)
	{
		float elapsedTime = 0;

		while (elapsedTime <= durationTime) {
			elapsedTime += Time.deltaTime;
			liquidVolume.turbulence2 = Mathf.Lerp(MIN_LIQUIDVOLUME_TURBULENCE, 0f, elapsedTime/durationTime);
			yield return null;
		}
		if(callback != null) {
			callback(liquidVolume.gameObject);
		}
	}

	/// <summary>
	/// A flask whose level is already above 0.08 gains only 0.001. A first 5000 dispense takes 0 to
	/// 0.11, and the next one takes 0.11 to 0.111.
	/// </summary>
	private IEnumerator AnimationFlaskLiquidVolume(LiquidVolume liquidVolume, float volume, float durationTime, System.Action<GameObject> callback)
	{
		float elapsedTime = 0;
		float orgLevel = liquidVolume.level;
		if(orgLevel > 0.08f) {
			volume = 0.001f;
		}
		while (elapsedTime <= durationTime) {
			elapsedTime += Time.deltaTime;
			liquidVolume.level = Mathf.Lerp(orgLevel, orgLevel + volume, elapsedTime/durationTime);
			yield return null;
		}
	}

	/// <summary>
	/// Records the world position, euler angles and parent of each tool, cap, plunger button, tip
	/// box and the waste basket, for FinalizeSubstage to restore.
	/// </summary>
	private void AddOriginTransformList()
	{
		if(m_FlaskBlankObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskBlankObj, m_FlaskBlankObj.transform.position, m_FlaskBlankObj.transform.eulerAngles, m_FlaskBlankObj.transform.parent.gameObject));
		}
		if(m_Flask01mlObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask01mlObj, m_Flask01mlObj.transform.position, m_Flask01mlObj.transform.eulerAngles, m_Flask01mlObj.transform.parent.gameObject));
		}
		if(m_Flask05mlObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask05mlObj, m_Flask05mlObj.transform.position, m_Flask05mlObj.transform.eulerAngles, m_Flask05mlObj.transform.parent.gameObject));
		}
		if(m_Flask1mlObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask1mlObj, m_Flask1mlObj.transform.position, m_Flask1mlObj.transform.eulerAngles, m_Flask1mlObj.transform.parent.gameObject));
		 
		}
		if(m_DistilledWaterObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterObj, m_DistilledWaterObj.transform.position, m_DistilledWaterObj.transform.eulerAngles, m_DistilledWaterObj.transform.parent.gameObject));
		}
		if(m_NitricAcidObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, m_NitricAcidObj.transform.parent.gameObject));
		}
		if(m_ZincObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_ZincObj, m_ZincObj.transform.position, m_ZincObj.transform.eulerAngles, m_ZincObj.transform.parent.gameObject));
		}
		if(m_FlaskBlankCapObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskBlankCapObj, m_FlaskBlankCapObj.transform.position, m_FlaskBlankCapObj.transform.eulerAngles, m_FlaskBlankCapObj.transform.parent.gameObject));
		}
		if(m_Flask01mlCapObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask01mlCapObj, m_Flask01mlCapObj.transform.position, m_Flask01mlCapObj.transform.eulerAngles, m_Flask01mlCapObj.transform.parent.gameObject));
		}
		if(m_Flask05mlCapObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask05mlCapObj, m_Flask05mlCapObj.transform.position, m_Flask05mlCapObj.transform.eulerAngles, m_Flask05mlCapObj.transform.parent.gameObject));
		}
		if(m_Flask1mlCapObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask1mlCapObj, m_Flask1mlCapObj.transform.position, m_Flask1mlCapObj.transform.eulerAngles, m_Flask1mlCapObj.transform.parent.gameObject));
		}
		if(m_NitricAcidCapObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidCapObj, m_NitricAcidCapObj.transform.position, m_NitricAcidCapObj.transform.eulerAngles, m_NitricAcidCapObj.transform.parent.gameObject));
		}
		if(m_ZincCapObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_ZincCapObj, m_ZincCapObj.transform.position, m_ZincCapObj.transform.eulerAngles, m_ZincCapObj.transform.parent.gameObject));
		}
		if(m_Pipet5000Obj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, m_Pipet5000Obj.transform.parent.gameObject));
		}
		if(m_Pipet1000Obj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet1000Obj, m_Pipet1000Obj.transform.position, m_Pipet1000Obj.transform.eulerAngles, m_Pipet1000Obj.transform.parent.gameObject));
		}
		if(m_Pipet100Obj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet100Obj, m_Pipet100Obj.transform.position, m_Pipet100Obj.transform.eulerAngles, m_Pipet100Obj.transform.parent.gameObject));
		}
		if(m_Pipet5000Obj.transform.GetChild(0).gameObject) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj.transform.GetChild(0).gameObject, m_Pipet5000Obj.transform.GetChild(0).gameObject.transform.position, m_Pipet5000Obj.transform.GetChild(0).gameObject.transform.eulerAngles, m_Pipet5000Obj.transform.GetChild(0).gameObject.transform.parent.gameObject));
		}
		if(m_Pipet1000Obj.transform.GetChild(0).gameObject) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet1000Obj.transform.GetChild(0).gameObject, m_Pipet1000Obj.transform.GetChild(0).gameObject.transform.position, m_Pipet1000Obj.transform.GetChild(0).gameObject.transform.eulerAngles, m_Pipet1000Obj.transform.GetChild(0).gameObject.transform.parent.gameObject));
		}
		if(m_Pipet100Obj.transform.GetChild(0).gameObject) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet100Obj.transform.GetChild(0).gameObject, m_Pipet100Obj.transform.GetChild(0).gameObject.transform.position, m_Pipet100Obj.transform.GetChild(0).gameObject.transform.eulerAngles, m_Pipet100Obj.transform.GetChild(0).gameObject.transform.parent.gameObject));
		}
		if(m_PipetTipGreenBlueContainerObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_PipetTipGreenBlueContainerObj, m_PipetTipGreenBlueContainerObj.transform.position, m_PipetTipGreenBlueContainerObj.transform.eulerAngles, m_PipetTipGreenBlueContainerObj.transform.parent.gameObject));
		}
		if(m_PipetTipBlueContainerObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_PipetTipBlueContainerObj, m_PipetTipBlueContainerObj.transform.position, m_PipetTipBlueContainerObj.transform.eulerAngles, m_PipetTipBlueContainerObj.transform.parent.gameObject));
		}
		if(m_PipetTipYellowContainerObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_PipetTipYellowContainerObj, m_PipetTipYellowContainerObj.transform.position, m_PipetTipYellowContainerObj.transform.eulerAngles, m_PipetTipYellowContainerObj.transform.parent.gameObject));

		}
		if(m_WasteBasketObj) {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBasketObj, m_WasteBasketObj.transform.position, m_WasteBasketObj.transform.eulerAngles, m_WasteBasketObj.transform.parent.gameObject));
		}
		// Every rack tip is recorded as well, so tips moved onto pipettes or into the waste basket
		// return to their racks.
		if(m_PipetTipsGreenBlueObj.transform.childCount > 0) {
			for (int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i++) {
				GameObject obj = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
				m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
			}
		}
		if(m_PipetTipsBlueObj.transform.childCount > 0) {
			for (int i = 0; i < m_PipetTipsBlueObj.transform.childCount; i++) {
				GameObject obj = m_PipetTipsBlueObj.transform.GetChild(i).gameObject;
				m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
			}
		}
		if(m_PipetTipsYellowObj.transform.childCount > 0) {
			for (int i = 0; i < m_PipetTipsYellowObj.transform.childCount; i++) {
				GameObject obj = m_PipetTipsYellowObj.transform.GetChild(i).gameObject;
				m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
			}
		}
	}

	/// <summary>
	/// Empties the flask; the flask must have a LiquidVolume in itself or a child.
	/// </summary>
	private void InitLiquidVolume(GameObject obj)
	{
		LiquidVolumeFX.LiquidVolume lv = obj.GetComponentInChildren<LiquidVolume>();
		lv.level = 0f;
	}
	
	/// <summary>
	/// Scores the session from GLaboratoryToolInfo. For each flask entry it checks for 5000 of
	/// nitric acid, for zinc of a given capacity, and for a liquid level exactly at the full mark,
	/// then sets GEvaluation flags and reports them to the proctor script. Flags are only ever set
	/// to true here, so a true from an earlier evaluation persists.
	/// </summary>
	private void UpdateStatus()
	{
		if(SingleSceneObject<GEvaluation>.G == null) {
			return;
		}
		
		GEvaluation evalInfo = SingleSceneObject<GEvaluation>.G;

		bool nitricAcidVol5000InBlankFlask = false;
		bool nitricAcidVol5000In01mFlask = false;
		bool nitricAcidVol5000In05mFlask = false;
		bool nitricAcidVol5000In1mFlask = false;

		bool zincVol100In01mFlask = true;
		bool zincVol100In05mFlask = false;
		bool zincVol500In05mFlask = false;
		bool zincVol500In1mFlask = false;
		bool zincVol1000In1mFlask = false;

		bool mark10PercentInBlankFlask = false;
		bool mark10PercentIn01mFlask = false;
		bool mark10PercentIn05mFlask = false;
		bool mark10PercentIn1mFlask = false;
		
		if(SingleSceneObject<GLaboratoryToolInfo>.G != null) {
			List<LaboratoryToolInfo> ltiList = SingleSceneObject<GLaboratoryToolInfo>.G.GetAllLaboratoryToolInfo();
			foreach (LaboratoryToolInfo lti in ltiList) {
				foreach (SolutionInfo si in lti.GetAllSolutionInfo()) {
					Debug.Log("### AddLaboratoryToolInfo v.name = " + lti.Name + ", k.name = " + si.Name + ", k.Capacity = " + si.Capacity);
					switch (lti.Name) {
						case "F.T3.100_blank":
							//질산 5000
							if(si.Name == "NitricAcid" && si.Capacity == 5000) {
								nitricAcidVol5000InBlankFlask = true;
							}
							//아연 100
							if(si.Name == "Zinc") {
								zincVol100In01mFlask = false;
							}

							// The mark check reads the flask's live LiquidVolume level, which is
							// why FinalizeSubstage runs this before zeroing the levels.
							LiquidVolumeFX.LiquidVolume lv1 = m_FlaskBlankObj.GetComponentInChildren<LiquidVolume>();
							if(lv1.level == FILL_MASSFLASK_FULLLEVEL) {
								mark10PercentInBlankFlask = true;
							}
							break;
						case "F.T3.100_01":
							//질산 5000
							if(si.Name == "NitricAcid" && si.Capacity == 5000) {
								nitricAcidVol5000In01mFlask = true;
							}
							//아연 100
							if(si.Name == "Zinc" && si.Capacity == 100) {
								zincVol100In05mFlask = true;
							}
							LiquidVolumeFX.LiquidVolume lv2 = m_Flask01mlObj.GetComponentInChildren<LiquidVolume>();
							if(lv2.level == FILL_MASSFLASK_FULLLEVEL) {
								mark10PercentIn01mFlask = true;
							}
							break;
						case "F.T3.100_05":
							//질산 5000
							if(si.Name == "NitricAcid" && si.Capacity == 5000) {
								nitricAcidVol5000In05mFlask = true;
							}
							//아연 500
							if(si.Name == "Zinc" && si.Capacity == 500) {
								zincVol500In05mFlask = true;
							}
							LiquidVolumeFX.LiquidVolume lv3 = m_Flask05mlObj.GetComponentInChildren<LiquidVolume>();
							if(lv3.level == FILL_MASSFLASK_FULLLEVEL) {
								mark10PercentIn05mFlask = true;
							}
							break;
						case "F.T3.100_1":
							//질산 5000
							if(si.Name == "NitricAcid" && si.Capacity == 5000) {
								nitricAcidVol5000In1mFlask = true;
							}
							//아연 1000
							if(si.Name == "Zinc" && si.Capacity == 1000) {
								zincVol1000In1mFlask = true;
							}
							
							LiquidVolumeFX.LiquidVolume lv4 = m_Flask1mlObj.GetComponentInChildren<LiquidVolume>();
							if(lv4.level == FILL_MASSFLASK_FULLLEVEL) {
								mark10PercentIn1mFlask = true;
							}
							break;
					}
				}
			}
		}
		// USE_ZINC_VOLUME is set only when all four of these flags are true together.
		if(zincVol100In01mFlask && zincVol100In05mFlask && zincVol500In05mFlask && zincVol1000In1mFlask) {
			evalInfo.USE_ZINC_VOLUME = true;
		}
		
		// Nitric acid counts as used correctly only when every flask received an entry of exactly
		// 5000.
		if(nitricAcidVol5000InBlankFlask && nitricAcidVol5000In01mFlask && nitricAcidVol5000In05mFlask && nitricAcidVol5000In1mFlask) {
			evalInfo.USE_NITRICACID_VOLUME = true;
		}

		if(mark10PercentInBlankFlask && mark10PercentIn01mFlask && mark10PercentIn05mFlask && mark10PercentIn1mFlask) {
			evalInfo.FLASK_MARK_LINE = true;
		}

		// SET_PIPET_VOLUME follows from the two volume flags on the shared evaluation object,
		// including values set before this call.
		if(evalInfo.USE_NITRICACID_VOLUME && evalInfo.USE_ZINC_VOLUME) {
			evalInfo.SET_PIPET_VOLUME = true;
		}

		// Each item is reported with the flag inverted and a number that is nonzero only when the
		// flag holds: 2 for pipette volume, 5 for zinc, 3 for the mark line, 5 for nitric acid.
		if(evalInfo.SET_PIPET_VOLUME) {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.SETPIPETVOLUME", false, 2);
		} else {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.SETPIPETVOLUME", true, 0);
		}
		if(evalInfo.USE_ZINC_VOLUME) {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.USEZINCVOLUME", false, 5);
		} else {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.USEZINCVOLUME", true, 0);
		}
		if(evalInfo.FLASK_MARK_LINE) {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.FLASKMARK", false, 3);
		} else {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.FLASKMARK", true, 0);
		}
		if(evalInfo.USE_NITRICACID_VOLUME) {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.USENITRICACIDVOLUME", false, 5);
		} else {
			m_ReferenceMaterialsScript.UpdateStatus("MATERIALS.USENITRICACIDVOLUME", true, 0);
		}
    }
}
