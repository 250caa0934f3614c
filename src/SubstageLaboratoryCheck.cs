/*
 * Runs one laboratory-check stage in which the user reads chemical sheets for sample bottles,
 * inspects glassware and discards cracked pieces, opens a safety cabinet to view each item and
 * fill in a checklist, moves three residue tools to free table slots, and swings the entrance
 * door. Click components that this class attaches report back through OnClickEvent and
 * OnMovePositionClickEvent, which dispatch on the clicked object's name. Each part records its
 * outcome as flags on GEvaluationUVVIS.G, and UpdateStatus turns those flags into proctor
 * statuses. PrepareSubstage and FinalizeSubstage must be called as a pair: Prepare attaches
 * components and listeners and snapshots object poses, and Finalize stops coroutines, detaches
 * everything and restores the poses. The glassware and safety-item paths share m_CurrentObj and
 * the camera lock in GCameraDirector.G.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using Pixelplacement;
using HighlightingSystem;

public partial class SubstageLaboratoryCheck : MonoBehaviour
{
	/// <summary>
	/// Pose saved when an object is brought to the camera. m_CurrentObjOriginPos and
	/// m_CurrentObjOriginAngle are the glassware's world pose for its return flight.
	/// m_CurrentSampleObjAngle is written by both the sample path and the safety-item path, but
	/// only the sample path reads it back.
	/// </summary>
	private Vector3 m_CurrentObjOriginPos, m_CurrentObjOriginAngle, m_CurrentObjPos, m_CurrentSampleObjAngle;
	/// <summary>
	/// Local rotation of the focused safety item before it moved; OnClickEquipementCloseButton
	/// rotates the item back to it.
	/// </summary>
	private Quaternion m_CurrentObjRotation;
	/// <summary>
	/// Seconds a sample bottle takes to fly to or from the camera; the coroutine adds
	/// Time.deltaTime until the elapsed time passes this value.
	/// </summary>
	private const float MAX_ENLARGE_ANIMATION_TIME = 0.7f;
	/// <summary>
	/// Seconds a cabinet door or the entrance door takes to swing in RotateDoor and
	/// RotateEntereDoor.
	/// </summary>
	private const float MAX_ROTATION_INTERVAL = 1.5f;
	/// <summary>
	/// Seconds used by glassware flights, safety-item spline tweens and their RotateObject turns,
	/// so position and rotation finish together.
	/// </summary>
	private const float MAX_TRANSLATION_TIME = 0.5f;

	public GameObject m_PelraRixToolbarPanel;
	public GameObject m_FTIR;
	public GameObject m_FTIRMonitor;
	public GameObject m_UVVISGroup;
	public GameObject m_Hood1Obj;
	public GameObject m_Hood2Obj;
	public GameObject m_WarningMessageBoxObj;
	public Text m_MessageText;
	public Button m_MessageButtonBtn;

	/// <summary>
	/// One spline is shared by every safety-item trip. Its StartAnchor and EndAnchor children are
	/// moved before each tween, so only one item may travel at a time, which m_SafetykitFocused
	/// enforces.
	/// </summary>
	public Spline m_Spline;
	public GameObject m_ProctorProctorBaseObj;	/* For updating proctor status */

	public Camera m_MainCameraObj;
	public GameObject m_PotassiumObj;
	public GameObject m_MolybdateObj;
	public GameObject m_MetaVanadateObj;
	public GameObject m_NitricAcidObj;
	public GameObject m_HydrochoricAcidObj;
	public GameObject m_AcetoneObj;
	public GameObject m_AmmoniumPhosphateMonobasicObj;
	public GameObject m_NitricAcidGroupObj;
	public GameObject m_HydrochoricGroupObj;
	public GameObject m_SampleDetailDescriptionObj;
	public Image m_SampleDetailDescriptionImage;
	public Text m_SampleNameText;
	public GameObject m_ScrollViewObj;
	public Button m_ConfirmBtn;
	public Button m_CancelBtn;

	public GameObject m_GlasswareGroupObj;

	public GameObject m_AbrogationConfirmMsgBoxObj;

	/// <summary>
	/// Glassware that gets the crack material while the stage runs; every entry needs a
	/// MeshRenderer.
	/// </summary>
	public GameObject[] m_CrackGlasswares;
	public Material m_NormalGlassMaterial;
	public Material m_CrackGlassMaterial;
	public Button m_CrackGlassOKBtn;
	public Button m_CrackGlassAbrogationBtn;

	public GameObject m_SafetyEquipmentGroup;
	public GameObject m_EquipmentDescriptionObj;
	public Text m_EquipmentDescriptionTitleTxt;
	public GameObject m_EquipmentContentObj;
	public Button m_EquipmentOKBtn;
	public Button m_EquipmentCancelBtn;
	public GameObject m_VideoPlayerObj;
	public Button m_VideoPlayBtn;
	public Button m_VideoStopBtn;
	public GameObject m_ScrollbarObj;
	public GameObject m_CheckEquipmentBtnObj;
	public Button m_CheckEquipmentBtn;
	public GameObject m_SafetyCheckListObj;
	public GameObject m_CheckItemsObj;
	public Button m_SafetyCheckListOKBtn;
	public Button m_SafetyCheckListCancelBtn;

	/// <summary>
	/// For each entry, the first child must have a child named "Handle". PrepareSafetyKit,
	/// CloseDoor and FinalizeSafetyKit look it up by that name.
	/// </summary>
	public GameObject[] m_DoorList;
	public GameObject m_UpperDoorObj;
	public GameObject m_BottomDoorObj;
	
	/// <summary>
	/// Residue tool i is paired with target i in PrepareToolsArrangement, so
	/// m_TargetPositionObjList needs at least as many entries as this array. OnClickEvent also
	/// reads its first three entries.
	/// </summary>
	public GameObject[] m_ExperimentResidueObjList;
	public GameObject[] m_TargetPositionObjList;
	/// <summary>
	/// Spline that carries a selected residue tool to the slot the user clicked.
	/// </summary>
	public Spline m_DefaultSpline;

	public GameObject m_DoorHandleObj;

	/* Enum for distinguishing animation type */
	public enum AnimationType
	{
		NONE = 0,
		OPEN_DOOR = 1,
		ENLARGE_SAFETY_EQUIPMENT = 2,
		GETBACK_SAFETY_EQUIPMENT = 3,
		CLOSE_DOOR = 4,
		OPEN_ENTER_DOOR = 5,
		CLOSE_ENTER_DOOR = 6,
	}

	/// <summary>
	/// First index in ObjectLocationControl.G.posList given to the residue tools. Tool i takes slot
	/// 43 + i, so three tools fill slots 43, 44 and 45.
	/// </summary>
	private const int RESERVATION_POS_INDEX = 43;
	/// <summary>
	/// Seconds a residue tool takes to travel along m_DefaultSpline.
	/// </summary>
	private const float DEFAULT_MOVE_TIME = 1.5f;

	/// <summary>
	/// Sample bottle currently shown at the camera, or the last one shown, since the field isn't
	/// cleared after the return. OnClickEvent therefore tests the bottle's parent, not null.
	/// </summary>
	private GameObject m_SampleObj = null;
	/// <summary>
	/// Parent the held sample is put back under, both on its return flight and in FinalizeMSDS.
	/// </summary>
	private GameObject m_SampleParentObj = null;
	/// <summary>
	/// Glassware or safety item in focus, shared by both paths. The glassware return clears it in
	/// CompleteTransitionAction, and the safety return clears it at the end of RotateObject.
	/// </summary>
	private GameObject m_CurrentObj = null;
	/// <summary>
	/// Shelf parent that the enlarged glassware returns under.
	/// </summary>
	private GameObject m_CurrentParentObj = null;
	/// <summary>
	/// Set as soon as glassware starts flying to the camera and cleared when its return starts;
	/// while it is set, other glassware clicks are refused.
	/// </summary>
	private bool m_ObjectFocused = false;
	/// <summary>
	/// Cabinet parent of the last safety item taken out. It is kept after the return, and
	/// OnClickEquipementCloseButton uses it to re-home the video player and the item.
	/// </summary>
	private GameObject m_SafetykitParentObj = null;
	/// <summary>
	/// True from the start of a safety item's outward trip until CompleteCloseAnimation. A second
	/// item can't be taken out while it is set.
	/// </summary>
	private bool m_SafetykitFocused = false;
	/// <summary>
	/// Door states, set only by the door animation callbacks in CompleteAnimation. Both must be
	/// true before items become clickable.
	/// </summary>
	private bool m_UpperDoor = false;
	private bool m_BottomDoor = false;
	/// <summary>
	/// Set while a residue tool travels along its spline; target clicks are ignored until
	/// MoveToCompleted clears it.
	/// </summary>
	private bool m_ObjectMoving = false;

	/// <summary>
	/// Set by FinalizeSubstage so that door and enlarge callbacks arriving during cleanup skip
	/// their opening-time setup.
	/// </summary>
	private bool m_Finalizing = false;
	/// <summary>
	/// Tracks whether a drag is in progress for CompleteDragAction; it is reset on prepare, on
	/// finalize and on drag completion.
	/// </summary>
	private bool m_DragStarted = false;
	/// <summary>
	/// Residue tool picked by the first click and waiting for a target click. It is null when
	/// nothing is picked.
	/// </summary>
	private GameObject m_FirstSelectObject = null;
	private GameObject m_LastSelectObject = null;
	/// <summary>
	/// Slot object chosen for the current move; MoveToCompleted converts its name back to a slot
	/// index.
	/// </summary>
	private GameObject m_CurrentTargetObj = null;

	/// <summary>
	/// Names of the safety-group children other than the two doors, filled by PrepareSafetyKit. A
	/// checklist toggle must be on exactly when its name is in this list.
	/// </summary>
	private List<string> m_CorrectEquipmentList = new List<string>();
	/// <summary>
	/// One record per residue tool, built in the same order as m_ExperimentResidueObjList and
	/// cleared by FinalizeToolsArrangement.
	/// </summary>
	private List<ExperimentResidueCleanupObjectInfo> m_ERCleanupObjectList = new List<ExperimentResidueCleanupObjectInfo>();
	/// <summary>
	/// Poses taken in PrepareSubstage and written back, then cleared, in FinalizeSubstage.
	/// </summary>
	private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
	
	/// <summary>
	/// Plain wrappers over the door flags.
	/// </summary>
	private bool UPPER_DOOR_OPEN
	{
		get { return m_UpperDoor; }
		set { m_UpperDoor = value; }
	}

	private bool BOTTOM_DOOR_OPEN
	{
		get { return m_BottomDoor; }
		set { m_BottomDoor = value; }
	}

	/// <summary>
	/// Wrapper over m_ObjectMoving; OnMovePositionClickEvent sets it and MoveToCompleted clears it.
	/// </summary>
	private bool ObjectMoving
	{
		get { return m_ObjectMoving; }
		set { m_ObjectMoving = value; }
	}

	/// <summary>
	/// Entry point of the stage. It resets the per-run flags, shows the FTIR pieces, hides the
	/// other instrument groups, and then prepares each part. Listeners here are added with
	/// AddListener and removed only by the RemoveAllListeners calls in the finalize chain, so
	/// calling this twice without FinalizeSubstage doubles every button handler.
	/// </summary>
	public void PrepareSubstage()
	{
		m_Finalizing = false;
		m_DragStarted = false;
		m_SafetykitFocused = false;

		if (m_PelraRixToolbarPanel.activeSelf)
			m_PelraRixToolbarPanel.SetActive(false);

		if (!m_FTIR.activeSelf)
			m_FTIR.SetActive(true);

		if (!m_FTIRMonitor.activeSelf)
			m_FTIRMonitor.SetActive(true);

		if (m_UVVISGroup.activeSelf)
			m_UVVISGroup.SetActive(false);

		if (m_Hood1Obj.activeSelf)
			m_Hood1Obj.SetActive(false);

		if (m_Hood2Obj.activeSelf)
			m_Hood2Obj.SetActive(false);

		// The snapshot is taken before any part's prepare step runs, so it records the poses the
		// scene had on entry.
		AddOriginTransformList();
		
		PrepareMSDS();
		PrepareCrackGlass();
		PrepareSafetyKit();
		PrepareToolsArrangement();
		PrepareDoorOpen();

		m_MessageButtonBtn.onClick.AddListener(OnClickWarningPopupCloseButton);
	}

	/// <summary>
	/// Closes the stage in a fixed order. Statuses are computed first, while the flags still hold
	/// this run's results. m_Finalizing is set before the part cleanups, so the door-close
	/// callbacks they trigger skip their opening-time work.
	/// </summary>
	public void FinalizeSubstage()
	{
		UpdateStatus();

		m_Finalizing = true;
		m_DragStarted = false;
		m_SafetykitFocused = false;

		if (m_FTIR.activeSelf)
        {
			m_FTIR.SetActive(false);
		}

		if (m_FTIRMonitor.activeSelf)
        {
			m_FTIRMonitor.SetActive(false);
		}

		// Cancels every flight and door swing this component had started, which is why the part
		// finalizers below put objects back directly. The door closes that FinalizeSafetyKit
		// starts after this point still run.
		StopAllCoroutines();
		HighlightingSystem.HighlighterInteraction.TriggerAllOff();

		FinalizeMSDS();
		FinalizeCrackGlass();
		FinalizeSafetyKit();
		FinalizeToolsArrangement();
		FinalizeDoorOpen();
		
		// Strips click, drag and mouse-over components from the residue tools and their target
		// slots.
		for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
			EnableObjectsClickController(m_ExperimentResidueObjList[i], false);

		for (int i = 0; i < m_TargetPositionObjList.Length; i++)
			EnableMovePositionClickController(m_TargetPositionObjList[i], false);

		// Runs after the part finalizers, so objects they moved or re-parented end at the poses
		// captured on entry.
		foreach (ObjectOriginTransform objInfo in m_OriginTransformList)
        {
			objInfo.Object.transform.position = objInfo.Position;
			objInfo.Object.transform.eulerAngles = objInfo.EulerAngle;
        }

		ObjectLocationControl.G.ReinitializeObjets();
		m_OriginTransformList.Clear();

		/* UnLock camera director */
		GCameraDirector.G.UnLock();

		m_MessageButtonBtn.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Turns a constant yellow highlight on, or turns the highlighter off. The object must carry a
	/// Highlighter, because the result of GetComponent is used unchecked.
	/// </summary>
	private void HighlightObj(GameObject obj, bool enable)
	{
		Highlighter highlighter = obj.GetComponent<Highlighter>();
		highlighter.enabled = enable;
		highlighter.tween = !enable;
		highlighter.constant = enable;
		highlighter.constantColor = Color.yellow;
	}

	/// <summary>
	/// Central click dispatcher: the click components pass in the clicked object, and the name
	/// picks the action. A second click on the residue tool that is already selected is caught
	/// here, before the switch, and clears the selection and the target highlights.
	/// </summary>
	public void OnClickEvent(GameObject obj)
	{
		if (m_FirstSelectObject != null && m_FirstSelectObject == obj)
        {
			HighlightObj(m_FirstSelectObject, false);
			TableTargetLocationControl.G.HideAllMoveToTargetFocus();
			m_FirstSelectObject = null;

			return;
        }

		switch (obj.name)
		{
			case "Potassium":
			case "Molybdate":
			case "MetaVanadate":
			case "NitricAcid":
			case "HydrochoricAcid":
			case "Acetone":
			case "MonoAmmonium Phosphate":
			case "Nitric_Acid_Group":
			case "Hydrochoric_Group":
				// A bottle is taken only when no bottle is held at the camera and neither the
				// sheet nor the glassware or safety dialogs are open, so two focus paths never run
				// at once.
				if ((m_SampleObj == null || m_SampleObj.transform.parent != m_MainCameraObj.transform) &&	/* Sample held in front of the camera */
					!m_SampleDetailDescriptionObj.activeSelf &&		/* Prevents reentrance */
					!m_AbrogationConfirmMsgBoxObj.activeSelf &&		/* Glasswares abrogating message box */
					!m_EquipmentDescriptionObj.activeSelf)			/* Saftyequipment description */
				
					DescribeSelectedSample(obj);

				break;

			// RotateDoor swings the parent of the object it gets. A handle therefore swings its
			// own parent open, and a door panel closes itself by passing its first child.
			case "Handle":
				RotateDoor(obj, true);
				break;

			case "Upper_SafeKit_Door":
			case "Bottom_SafeKit_Door":
				RotateDoor(obj.transform.GetChild(0).gameObject, false);
				break;

			case "Breather":
			case "FireBlenket":
			case "FirstAidKit":
			case "GasMask":
			case "Suit":
			case "Goggle":
			case "Mask":
			case "Globes":
				if (!m_SampleDetailDescriptionObj.activeSelf &&		/* Prevents reentrance */
					!m_AbrogationConfirmMsgBoxObj.activeSelf &&		/* Glasswares abrogating message box */
					!m_EquipmentDescriptionObj.activeSelf)          /* Saftyequipment description */
				
					DescribeSafetyEquipment(obj);

				break;

			// The entrance door toggles between open and closed on each click; see
			// RotateEnterDoor.
			case "Door_Handle":                                     /* Application Entrance Door */
				RotateEnterDoor(obj);
				break;
			// Residue tools. The first click selects and highlights the tool and opens every free
			// slot among the first three targets for clicks. Clicking another tool while one is
			// selected only shows a warning and keeps the first selection.
			case "D.T1.1":
			case "B.T1.1000_1":
			case "F.T1.100_1":
				if (m_FirstSelectObject != null)
                {
					if (m_FirstSelectObject == obj)
                    {
						TableTargetLocationControl.G.HideAllMoveToTargetFocus();
						HighlightObj(m_FirstSelectObject, false);
						m_FirstSelectObject = null;
					}

					else
						ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");

					return;
				}

				m_FirstSelectObject = obj;

				// A slot counts as free when GetPositionName returns string.Empty. Occupied slots
				// get no highlight and no click control, so a tool can't be sent onto another
				// object.
				if (ObjectLocationControl.G.GetPositionName(TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[0].name)) == string.Empty)
				{
					TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[0].name)].GetComponent<Highlighter>().enabled = true;
					EnableMovePositionClickController(TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[0].name)], true);
				}

				if (ObjectLocationControl.G.GetPositionName(TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[1].name)) == string.Empty)
				{
					TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[1].name)].GetComponent<Highlighter>().enabled = true;
					EnableMovePositionClickController(TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[1].name)], true);
				}

				if (ObjectLocationControl.G.GetPositionName(TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[2].name)) == string.Empty)
				{
					TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[2].name)].GetComponent<Highlighter>().enabled = true;
					EnableMovePositionClickController(TableTargetLocationControl.G.m_LocationList[TableTargetLocationControl.G.GetTargetListPositionIndex(m_TargetPositionObjList[2].name)], true);
				}

				HighlightObj(obj, true);

				break;

			// Any name not matched above is treated as glassware, so any other clickable object
			// that reports here is enlarged as glassware.
			default:        /* Glasswares */
				if (!m_SampleDetailDescriptionObj.activeSelf &&     /* Prevents reentrance */
					!m_AbrogationConfirmMsgBoxObj.activeSelf &&     /* Glasswares abrogating message box */
					!m_EquipmentDescriptionObj.activeSelf)          /* Saftyequipment description */

					EnlargeSelectedGlassware(obj);
				
				break;
		}
	}

	/// <summary>
	/// Handles a click on a highlighted slot. It does nothing before a tool is picked or while one
	/// is moving, and only the three residue tools are moved. ObjectMoving stays set until
	/// MoveToCompleted runs at the end of the tween.
	/// </summary>
	public void OnMovePositionClickEvent(GameObject target)
	{
		if (m_FirstSelectObject == null || /* Before materials are selected */
			ObjectMoving)                  /* Object in motion */
			return;

		switch (m_FirstSelectObject.name)
		{
			case "D.T1.1":
			case "B.T1.1000_1":
			case "F.T1.100_1":
				TableTargetLocationControl.G.HideAllMoveToTargetFocus();

				HighlightObj(m_FirstSelectObject, false);
				m_CurrentTargetObj = target;
				ObjectMoving = true;

				MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);

				break;
		}
	}

	/// <summary>
	/// Starts the sample flow: the bottle is parented to the camera, flown to a per-bottle spot in
	/// front of it, tilted, and then the sheet opens. The parent and angles saved here are restored
	/// by GetbackSelectedSample or FinalizeMSDS.
	/// </summary>
	public void DescribeSelectedSample(GameObject obj)
	{
		m_SampleObj = obj;
		m_SampleParentObj = m_SampleObj.transform.parent.gameObject;
		m_CurrentSampleObjAngle = m_SampleObj.transform.eulerAngles;
		// Setting parent keeps the world pose, so the local position read next is relative to the
		// camera, and endPosition is in camera space.
		m_SampleObj.transform.parent = m_MainCameraObj.transform;

		Vector3 startPosition = m_SampleObj.transform.localPosition;
		Vector3 endPosition = new Vector3(-3.0f, -1.0f, 4.0f);

		// Names missing from the cases keep the default end position set above.
		switch (m_SampleObj.name)
		{
			case "Potassium":
			case "Molybdate":
			case "MetaVanadate":
			case "NitricAcid":
			case "HydrochoricAcid":
			case "MonoAmmonium Phosphate":
				endPosition = new Vector3(-3.0f, -1.0f, 4.0f);
				break;

			case "Acetone":
				endPosition = new Vector3(-4.0f, -1.4f, 5.0f);
				break;

			case "Nitric_Acid_Group":
			case "Hydrochoric_Group":
				endPosition = new Vector3(-4.93f, -1.79f, 6.61f);
				break;
		}

		// Hover is removed from eight bottles while one is held, so they neither light up nor
		// react; m_AmmoniumPhosphateMonobasicObj isn't in this list.
		DestroyObjectMouseOverControl(m_PotassiumObj);
		DestroyObjectMouseOverControl(m_MolybdateObj);
		DestroyObjectMouseOverControl(m_MetaVanadateObj);
		DestroyObjectMouseOverControl(m_NitricAcidObj);
		DestroyObjectMouseOverControl(m_HydrochoricAcidObj);
		DestroyObjectMouseOverControl(m_AcetoneObj);
		DestroyObjectMouseOverControl(m_NitricAcidGroupObj);
		DestroyObjectMouseOverControl(m_HydrochoricGroupObj);

		// Scales the sideways offset by the screen shape against 16:9. At 1920x1080 the ratio is
		// 1.78 and the factor is 1.0, so x stays -3. At 1024x768 the ratio is 1.33 and the factor
		// is 0.75, so x becomes -2.25.
		float ratio = ((float)Screen.width / (float)Screen.height);
		endPosition.x = endPosition.x * (ratio * 9.0f / 16.0f);	/* Correction of lateral position according to aspect ratio */

		// The camera stays locked until the return flight finishes in TransitionSampleObj.
		GCameraDirector.G.Lock();

		StartCoroutine(TransitionSampleObj(m_SampleObj, startPosition, endPosition, true));
	}

	/// <summary>
	/// Both sheet buttons route here. The viewed flag is recorded before the sheet closes, while
	/// m_SampleObj still names the bottle.
	/// </summary>
	public void OnClickCloseButton()
	{
		UpdateEvaluation();

		m_SampleDetailDescriptionObj.SetActive(false);
		GetbackSelectedSample();
	}

	/// <summary>
	/// Opens the sheet for the held bottle. A vertical scrollbar value of 1 puts the view at the
	/// top. Sprites come from Resources by path, so a missing asset leaves the image with a null
	/// sprite.
	/// </summary>
	private void ShowSampleDetailedDescription()
	{
		m_SampleDetailDescriptionObj.SetActive(true);
		m_ScrollViewObj.GetComponent<Scrollbar>().value = 1.0f;

		switch (m_SampleObj.name)
		{
			case "Potassium":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Potassium");
				m_SampleNameText.text = "인산칼륨";

				break;

			case "Molybdate":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_molybdate_1");
				m_SampleNameText.text = "몰리브덴산 암모늄";

				break;

			case "MetaVanadate":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Ammonium_metavanadate_1");
				m_SampleNameText.text = "메타바나산 암모늄";

				break;

			case "NitricAcid":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
				m_SampleNameText.text = "질 산";

				break;

			case "HydrochoricAcid":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
				m_SampleNameText.text = "염 산";

				break;

			case "Acetone":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/Acetone_1");
				m_SampleNameText.text = "아세톤";

				break;

			case "MonoAmmonium Phosphate":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/AmmoniumPhosphateMonobasic");
				m_SampleNameText.text = "인산암모늄";

				break;

			case "Nitric_Acid_Group":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/NitricAcid_1");
				m_SampleNameText.text = "질 산";

				break;

			case "Hydrochoric_Group":
				m_SampleDetailDescriptionImage.sprite = Resources.Load<Sprite>("UIDetailSprites/HydrochloricAcid_1");
				m_SampleNameText.text = "염 산";

				break;
		}
	}

	/// <summary>
	/// Ensures the object has an ObjectMouseOverManager; a null object is ignored.
	/// </summary>
	private void AddObjectMouseOverControl(GameObject obj)
	{
		if (obj == null)
			return;

		ObjectMouseOverManager objectMouseOverManager = obj.GetComponent<ObjectMouseOverManager>();

		if (objectMouseOverManager == null)
			objectMouseOverManager = obj.AddComponent<ObjectMouseOverManager>();
		
		if (obj.transform.GetOrAddComponent<ObjectMouseOverManager>() == null)
			return;
	}

	/// <summary>
	/// DestroyImmediate removes hover handling at once rather than at frame end. The highlighter is
	/// switched off too, so an object that was lit when hover was removed doesn't stay lit.
	/// </summary>
	private void DestroyObjectMouseOverControl(GameObject obj)
	{
		if (obj == null)
			return;

		ObjectMouseOverManager objectMouseOverManager = obj.GetComponent<ObjectMouseOverManager>();

		if (objectMouseOverManager)
			DestroyImmediate(objectMouseOverManager);

		/* Initializing Highlighter */
		Highlighter highlighter = obj.GetComponent<Highlighter>();

		if (highlighter)
			highlighter.enabled = false;
	}

	/// <summary>
	/// Pairs a click manager with hover handling; an existing click manager is kept, not
	/// duplicated.
	/// </summary>
	private void AddObjectClickManager(GameObject obj)
	{
		if (obj == null)
			return;

		ObjectClickManager objectClickManager = obj.GetComponent<ObjectClickManager>();

		if (objectClickManager == null)
			obj.AddComponent<ObjectClickManager>();

		AddObjectMouseOverControl(obj);
	}

	/// <summary>
	/// Destroy removes the click manager at the end of the frame, while the hover part is removed
	/// at once.
	/// </summary>
	private void DestroyObjectClickManager(GameObject obj)
	{
		if (obj == null)
			return;

		ObjectClickManager objectClickManager = obj.GetComponent<ObjectClickManager>();

		if (objectClickManager != null)
			Destroy(objectClickManager);

		DestroyObjectMouseOverControl(obj);
	}

	/// <summary>
	/// Variant with ToolObjectClickControl, used on opened doors. An existing control is kept.
	/// </summary>
	private void AddObjectClickControl(GameObject obj)
	{
		if (obj == null)
			return;

		ToolObjectClickControl toolObjectClickControl = obj.GetComponent<ToolObjectClickControl>();

		if (toolObjectClickControl == null)
			obj.AddComponent<ToolObjectClickControl>();

		AddObjectMouseOverControl(obj);
	}

	private void DestroyObjectClickControl(GameObject obj)
	{
		if (obj == null)
			return;

		ToolObjectClickControl toolObjectClickControl = obj.GetComponent<ToolObjectClickControl>();

		if (toolObjectClickControl != null)
			DestroyImmediate(toolObjectClickControl);

		DestroyObjectMouseOverControl(obj);
	}

	/// <summary>
	/// Re-parents first so the start position is read in world space, because the destination from
	/// posList is a world position. The bottle's name must be registered in ObjectLocationControl,
	/// since the index is used unchecked. Angles snap back before the flight rather than during it.
	/// </summary>
	private void GetbackSelectedSample()
	{
		m_SampleObj.transform.parent = m_SampleParentObj.transform;

		Vector3 startPosition = m_SampleObj.transform.position;
		int index = ObjectLocationControl.G.GetPositionIndex(m_SampleObj.name);

		AddObjectMouseOverControl(m_PotassiumObj);
		AddObjectMouseOverControl(m_MolybdateObj);
		AddObjectMouseOverControl(m_MetaVanadateObj);
		AddObjectMouseOverControl(m_NitricAcidObj);
		AddObjectMouseOverControl(m_HydrochoricAcidObj);
		AddObjectMouseOverControl(m_AcetoneObj);
		AddObjectMouseOverControl(m_NitricAcidGroupObj);
		AddObjectMouseOverControl(m_HydrochoricGroupObj);

		m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;
		StartCoroutine(TransitionSampleObj(m_SampleObj, startPosition, ObjectLocationControl.G.posList[index], false));
	}

	/// <summary>
	/// Marks the held bottle's sheet as viewed; each name sets its own flag, and unknown names set
	/// nothing.
	/// </summary>
	private void UpdateEvaluation()
	{
		Debug.Log(" ### UpdateEvaluation m_SampleObj.name = " + m_SampleObj.name);

		switch (m_SampleObj.name)
		{
			case "Potassium":
				GEvaluationUVVIS.G.POTASSIUM_MSDS_VIEW = true;
				break;

			case "Molybdate":
				GEvaluationUVVIS.G.MOLYBDATE_MSDS_VIEW = true;
				break;

			case "MetaVanadate":
				GEvaluationUVVIS.G.METAVANADATE_MSDS_VIEW = true;
				break;

			case "NitricAcid":
				GEvaluationUVVIS.G.NITRICACID_MSDS_VIEW = true;
				break;

			case "HydrochoricAcid":
				GEvaluationUVVIS.G.HYDROCHORICACID_MSDS_VIEW = true;
				break;

			case "Acetone":
				GEvaluationUVVIS.G.ACETONE_MSDS_VIEW = true;
				break;

			case "MonoAmmonium Phosphate":
				GEvaluationUVVIS.G.MONOAMMONIUMPHOSPHATE_MSDS_VIEW = true;
				break;

			case "Nitric_Acid_Group":
				GEvaluationUVVIS.G.NITRICACIDGROUP_ACETONE_MSDS_VIEW = true;
				break;

			case "Hydrochoric_Group":
				GEvaluationUVVIS.G.HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW = true;
				break;
		}
	}

	/// <summary>
	/// Flies a sample along a straight line. The center is subtracted and then added back, so each
	/// frame places the object at Lerp(startPos, endPos, t). Vector3.Lerp clamps t to 1, so the
	/// overshooting last frame lands exactly on endPos. For example, at 0.35 s of 0.7 s the object
	/// is halfway. Outward flights use camera-local space and return flights use world space.
	/// </summary>
	private IEnumerator TransitionSampleObj(GameObject obj, Vector3 startPos, Vector3 endPos, bool enlarging)
	{
		float elapsedTime = 0;

		if (enlarging)
		{
			// A single -45 degree tilt about z is applied before an outward flight; the return
			// restores the angles beforehand instead.
			obj.transform.Rotate(0.0f, 0.0f, -45.0f);
		}

		while (elapsedTime <= MAX_ENLARGE_ANIMATION_TIME)
		{
			Vector3 center = (startPos + endPos) * 0.5F;
			center -= new Vector3(1, 1, 1);

			Vector3 riseRelCenter = startPos - center;
			Vector3 setRelCenter = endPos - center;

			elapsedTime += Time.deltaTime;

			if (enlarging)
			{
			  obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
				obj.transform.localPosition += center;
			}
			else
			{
				obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_ENLARGE_ANIMATION_TIME);
				obj.transform.position += center;
			}

			yield return null;
		}

		// After arriving, the sheet opens; after returning, the camera is released.
		if (enlarging)
			ShowSampleDetailedDescription();

		else
		{
			/* UnLock camera director */
			GCameraDirector.G.UnLock();
		}

	}

	/// <summary>
	/// Attaches click and hover to all nine sample objects. Both sheet buttons close the sheet the
	/// same way.
	/// </summary>
	private void PrepareMSDS()
	{
		AddObjectClickManager(m_PotassiumObj);
		AddObjectClickManager(m_MolybdateObj);
		AddObjectClickManager(m_MetaVanadateObj);
		AddObjectClickManager(m_NitricAcidObj);
		AddObjectClickManager(m_HydrochoricAcidObj);
		AddObjectClickManager(m_AcetoneObj);
		AddObjectClickManager(m_AmmoniumPhosphateMonobasicObj);
		AddObjectClickManager(m_NitricAcidGroupObj);
		AddObjectClickManager(m_HydrochoricGroupObj);
		m_ConfirmBtn.onClick.AddListener(OnClickCloseButton);
		m_CancelBtn.onClick.AddListener(OnClickCloseButton);
	}

	/// <summary>
	/// Removes sample clicks and, if a bottle is still out, puts it back at once.
	/// </summary>
	private void FinalizeMSDS()
	{
		DestroyObjectClickManager(m_PotassiumObj);
		DestroyObjectClickManager(m_MolybdateObj);
		DestroyObjectClickManager(m_MetaVanadateObj);
		DestroyObjectClickManager(m_NitricAcidObj);
		DestroyObjectClickManager(m_HydrochoricAcidObj);
		DestroyObjectClickManager(m_AcetoneObj);
		DestroyObjectClickManager(m_AmmoniumPhosphateMonobasicObj);
		DestroyObjectClickManager(m_NitricAcidGroupObj);
		DestroyObjectClickManager(m_HydrochoricGroupObj);

		// When the substage ends with a sheet still open or the sample still flying in, the sample
		// is put straight back without animation, because StopAllCoroutines has already cancelled
		// any transition.
		if (m_SampleDetailDescriptionObj.activeSelf ||
			(m_SampleObj != null && m_SampleObj.transform.parent == m_MainCameraObj.transform))
		{
			m_SampleObj.transform.parent = m_SampleParentObj.transform;

			int index = ObjectLocationControl.G.GetPositionIndex(m_SampleObj.name);
			m_SampleObj.transform.position = ObjectLocationControl.G.posList[index];
			m_SampleObj.transform.eulerAngles = m_CurrentSampleObjAngle;

			m_SampleDetailDescriptionObj.SetActive(false);
		}

		m_ConfirmBtn.onClick.RemoveAllListeners();
		m_CancelBtn.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Swaps the material on every listed glass: true gives cracks, false gives the normal glass.
	/// </summary>
	private void EnableCrackGlassware(bool enable)
	{
		foreach (GameObject nextObj in m_CrackGlasswares)
		{
			MeshRenderer meshRenderer = nextObj.GetComponent<MeshRenderer>();
			meshRenderer.material = (enable) ? m_CrackGlassMaterial : m_NormalGlassMaterial;
		}
	}

	/// <summary>
	/// Only direct children of the glassware group become clickable; deeper descendants are left
	/// alone.
	/// </summary>
	private void AddCrackCheckGlassAllObjectClickManager()
	{
		for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
		{
			GameObject obj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;

			ObjectClickManager objectClickManager = obj.GetComponent<ObjectClickManager>();

			if (objectClickManager == null)
				objectClickManager = obj.AddComponent<ObjectClickManager>();

			AddObjectMouseOverControl(obj);
		}
	}

	/// <summary>
	/// Mirror of the add step: removes click and hover from every direct child of the glassware
	/// group.
	/// </summary>
	private void DestroyCrackCheckGlassAllObjectClickManager()
	{
		for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
		{
			GameObject obj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
			ObjectClickManager objectClickManager = obj.GetComponent<ObjectClickManager>();

			if (objectClickManager != null)
				Destroy(objectClickManager);

			DestroyObjectMouseOverControl(obj);
		}
	}

	/// <summary>
	/// Brings one glass to the camera for inspection. Hover is removed from all glass, the world
	/// pose and parent are saved for the return, and the glass is re-parented to the camera and
	/// flown to a fixed camera-space spot. CompleteTransitionAction then opens the keep-or-discard
	/// box.
	/// </summary>
	public void EnlargeSelectedGlassware(GameObject obj)
	{
		if (m_ObjectFocused)
			return;

		for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
		{
			GameObject nextObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
			DestroyObjectMouseOverControl(nextObj);
		}

		m_CurrentObj = obj;
		m_CurrentObjOriginPos = obj.transform.position;
		m_CurrentObjOriginAngle = obj.transform.eulerAngles;
		m_CurrentParentObj = m_CurrentObj.transform.parent.gameObject;
		m_CurrentObj.transform.parent = m_MainCameraObj.transform;

		Vector3 destPos = new Vector3(-1.25f, -1.6f, 3.94f);
		
		// The focus flag is set as soon as the flight starts, not on arrival, so clicks on other
		// glass during the flight are refused.
		StartCoroutine(TransitionGlassware(obj, obj.transform.localPosition, destPos, true, false, CompleteTransitionAction));
		m_ObjectFocused = true;
	}

	/// <summary>
	/// OK button: keep the glass.
	/// </summary>
	public void OnClickOKButton()
	{
		DecideCrackedGlassware(false);
	}

	/// <summary>
	/// Discard button: throw the glass away.
	/// </summary>
	public void OnClickAbrogationButton()
	{
		DecideCrackedGlassware(true);
	}

	/// <summary>
	/// Scores and closes an inspection. Discarding a listed cracked glass may set a discard flag;
	/// discarding an uncracked one adds one to MISSING_DISCARD_COUNT. In every case the glass flies
	/// back, and a discarded one fades out and is deactivated. For example, discarding two
	/// uncracked beakers leaves the count at 2.
	/// </summary>
	private void DecideCrackedGlassware(bool abrogated)
	{
		bool crackedFound = false;
		m_AbrogationConfirmMsgBoxObj.SetActive(false);

		foreach(GameObject nextObj in m_CrackGlasswares)
        {
			if (m_CurrentObj == nextObj)		/* Found object */
            {
				crackedFound = true;

				// Only these two names set credit. Another cracked glass that is discarded still
				// fades away but earns nothing.
				if (abrogated && nextObj.name.Contains("F.T1.1000_4"))
                {					
					GEvaluationUVVIS.G.CRACK_FLASK_DISCARD = true;
				}

				if (abrogated && nextObj.name.Contains("B.T1.500_2"))
                {
					GEvaluationUVVIS.G.CRACK_BEAKER_DISCARD = true;
                }

				break;
			}
        }

		if (crackedFound)
        {
			/* Original script work */
			GetbackSelectedGlassware(abrogated);
		}

		else    /* Evaluation of usual glass disposal attempts */
        {
			if (abrogated)
            {
				// Each wrongly discarded glass raises this count; UpdateStatus subtracts it from
				// 4.
				GEvaluationUVVIS.G.MISSING_DISCARD_COUNT++;
				/* Original script work */
				GetbackSelectedGlassware(abrogated);
			}

			else
            {
				/* No crack + OK button */
				GetbackSelectedGlassware(false);
            }
        }
	}

	/// <summary>
	/// Starts the return. The parent and angles are restored first, hover is given back to all
	/// glass, and the glass flies back in world space. The focus flag is released as the return
	/// starts, not when it ends.
	/// </summary>
	private void GetbackSelectedGlassware(bool abrogated)
	{
		m_CurrentObj.transform.parent = m_CurrentParentObj.transform;
		m_CurrentObj.transform.eulerAngles = m_CurrentObjOriginAngle;

		for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
		{
			GameObject nextObj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;
			AddObjectMouseOverControl(nextObj);
		}

		StartCoroutine(TransitionGlassware(m_CurrentObj, m_CurrentObj.transform.position, m_CurrentObjOriginPos, false, abrogated, CompleteTransitionAction));
		m_ObjectFocused = false;
	}

	private void ShowAbrogationConfirmMessageBox()
	{
		m_AbrogationConfirmMsgBoxObj.SetActive(true);
	}

	/// <summary>
	/// On arrival at the camera, the camera angles are locked, the decision box opens, and an
	/// ObjectController is added for rotating the glass. On return, the angles are freed, that
	/// controller is removed, and m_CurrentObj is cleared.
	/// </summary>
	private void CompleteTransitionAction(bool enlarging)
	{
		if (enlarging)
		{
			/* Keep position of the enlarged item */
			GCameraDirector.G.m_LockAngleX = true;
			GCameraDirector.G.m_LockAngleY = true;

			ShowAbrogationConfirmMessageBox();

			/* Rotation control */
			ObjectController objectController = m_CurrentObj.AddComponent<ObjectController>();
		}
		else
		{
			/* Allow position of the camera */
			GCameraDirector.G.m_LockAngleX = false;
			GCameraDirector.G.m_LockAngleY = false;

			ObjectController objectController = m_CurrentObj.GetComponent<ObjectController>();

			if (objectController != null)
				DestroyImmediate(objectController);

			m_CurrentObj = null;
		}
	}

	/// <summary>
	/// Glassware flight; the motion math is the same as in TransitionSampleObj over 0.5 s. The
	/// ModelFader is looked up on this component's own GameObject, and fading happens only when it
	/// exists and the glass is discarded.
	/// </summary>
	private IEnumerator TransitionGlassware(GameObject obj, Vector3 startPos, Vector3 endPos, bool enlarging, bool abrogated, System.Action<bool> callback)
	{
		float elapsedTime = 0;

		ModelFader modelFaderScript = gameObject.GetComponent<ModelFader>();

		/* Glassware vanishing effect when disposed */
		if (abrogated && modelFaderScript)
			modelFaderScript.SetGameObject(obj);

		while (elapsedTime <= MAX_TRANSLATION_TIME)
		{
			Vector3 center = (startPos + endPos) * 0.5F;
			center -= new Vector3(1, 1, 1);

			Vector3 riseRelCenter = startPos - center;
			Vector3 setRelCenter = endPos - center;

			elapsedTime += Time.deltaTime;

			if (enlarging)
			{
				obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
				obj.transform.localPosition += center;
			}
			else
			{
				obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
				obj.transform.position += center;

				if (abrogated && modelFaderScript)
                {
					// Alpha runs linearly from 1 to 0; at 0.25 s of 0.5 s it is 0.5.
					modelFaderScript.SetTransparentAlpha(Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / MAX_TRANSLATION_TIME).x);
				}
			}

			yield return null;
		}

		// A discarded glass stays inactive for the rest of the stage; FinalizeCrackGlass
		// reactivates every child.
		if (abrogated)
			obj.SetActive(false);

		CompleteTransitionAction(enlarging);
	}

	/// <summary>
	/// Shows the cracks, makes all glass clickable, and wires the two decision buttons.
	/// </summary>
	private void PrepareCrackGlass()
	{
		m_ObjectFocused = false;
		EnableCrackGlassware(true);

		AddCrackCheckGlassAllObjectClickManager();
		m_CrackGlassOKBtn.onClick.AddListener(OnClickOKButton);
		m_CrackGlassAbrogationBtn.onClick.AddListener(OnClickAbrogationButton);
	}

	/// <summary>
	/// Undoes the crack check. An enlarged glass is re-parented and stripped of its controller
	/// without a flight, and its pose is restored later from the snapshot in FinalizeSubstage.
	/// </summary>
	private void FinalizeCrackGlass()
	{
		/* A glass still enlarged goes back under its shelf, without its rotation control */
		if (m_ObjectFocused && m_CurrentObj != null)
		{
			m_CurrentObj.transform.parent = m_CurrentParentObj.transform;
			CompleteTransitionAction(false);
		}

		m_ObjectFocused = false;

		for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
			m_GlasswareGroupObj.transform.GetChild(i).gameObject.SetActive(true);

		DestroyCrackCheckGlassAllObjectClickManager();
		EnableCrackGlassware(false);
		m_AbrogationConfirmMsgBoxObj.SetActive(false);
		m_CrackGlassOKBtn.onClick.RemoveAllListeners();
		m_CrackGlassAbrogationBtn.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Picks fixed target angles for opening or closing and swings the parent of obj there.
	/// CompleteAnimation(AnimationType, GameObject) receives the result.
	/// </summary>
	private void RotateDoor(GameObject obj, bool opening)
	{
		GameObject parentObj = obj.transform.parent.gameObject;
		Vector3 destAngle = Vector3.zero;

		if (opening)
			destAngle = new Vector3(-90.0f, 90.0f, 360.0f);
		else
			destAngle = new Vector3(-90.0f, -180.0f, -270.0f);

		StartCoroutine(RotateDoor(obj, destAngle, opening, CompleteAnimation));
	}

	/// <summary>
	/// Takes a safety item out of the cabinet: it travels along m_Spline to the camera child
	/// "SafekitObjectPosition" while RotateObject turns it to a per-item angle. When the tween
	/// ends, CompleteAnimation(GameObject) shows its sheet. Clicks on the item already in focus, or
	/// on any item while one is out, are ignored.
	/// </summary>
	private void DescribeSafetyEquipment(GameObject obj)
	{
		if (m_CurrentObj == obj)
			return;

		if (m_SafetykitFocused)
			return;

		m_CheckEquipmentBtnObj.SetActive(false);

		Vector3 startPos = obj.transform.localPosition;
		Vector3 destPos = Vector3.zero;
		Quaternion startRotation = obj.transform.localRotation;
		Quaternion destRotation = obj.transform.localRotation;

		m_CurrentObj = obj;
		m_CurrentObjPos = obj.transform.position;
		m_CurrentObjRotation = obj.transform.localRotation;
		m_CurrentSampleObjAngle = m_CurrentObj.transform.eulerAngles;
		m_SafetykitParentObj = m_CurrentObj.transform.parent.gameObject;

		// The video player's first child must carry VideoPlayControl; its VideoName is set per
		// item for the play button.
		VideoPlayControl videoPlayControl = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();

		/* Specific setting according to category */
		switch (obj.name)
		{
			case "Breather":
				videoPlayControl.VideoName = "간이 산소호흡기";

				break;

			case "FireBlenket":
				// Only some items get a tilt; the others keep their current rotation as the
				// target, so RotateObject leaves them as they are.
				destRotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
				videoPlayControl.VideoName = "소방담요";

				break;

			case "FirstAidKit":
				videoPlayControl.VideoName = "구급상자";

				break;

			case "GasMask":
				destRotation = Quaternion.Euler(70.0f, 0.0f, 0.0f);
				videoPlayControl.VideoName = "방독면";

				break;

			case "Suit":
				destRotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
				videoPlayControl.VideoName = "실험복";

				break;

			case "Goggle":
				videoPlayControl.VideoName = "보안경";

				break;

			case "Mask":
				videoPlayControl.VideoName = "마스크";

				break;

			case "Globes":
				destRotation = Quaternion.Euler(30.0f, 0.0f, 0.0f);
				videoPlayControl.VideoName = "보호장갑";

				break;

			default:
				break;


		}

		// Hover is removed from the eight item children only; the door children in the same group
		// are untouched.
		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject nextObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;

			switch (nextObj.name)
			{
				case "Breather":
				case "FireBlenket":
				case "FirstAidKit":
				case "GasMask":
				case "Suit":
				case "Goggle":
				case "Mask":
				case "Globes":
					DestroyObjectMouseOverControl(nextObj);
					break;
			}
		}

		m_SafetykitFocused = true;

		// The shared spline's anchors are moved onto this trip's start and end before the tween
		// starts.
		SplineAnchor[] anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in anchors)
		{
			if (anchor.name == "StartAnchor")
            {
				anchor.gameObject.transform.position = obj.transform.position;
			}

			if (anchor.name == "EndAnchor")
			{
				GameObject targetPositionObj = m_MainCameraObj.transform.Find("SafekitObjectPosition").gameObject;

				if (targetPositionObj)
				{
					anchor.gameObject.transform.position = targetPositionObj.transform.position;
				}
			}
		}

		// Released when the return rotation ends in RotateObject.
		GCameraDirector.G.Lock();

		// The spline tween and the rotation coroutine both run for 0.5 s, so the item arrives
		// already turned.
		Tween.Spline(m_Spline, obj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteAnimation);
		StartCoroutine(RotateObject(obj, startRotation, destRotation, true));
	}

	/// <summary>
	/// Called at the end of the outward tween. It shows the item's sheet, then parents the item to
	/// the camera so it stays in front of it.
	/// </summary>
	private void CompleteAnimation(GameObject obj)
	{
		ShowDescription(obj, true);

		/* Video panel should not be a child of the main camera. It can hide equpiment thumbnail */
		if (obj.name != "Video Panel")
			obj.transform.parent = m_MainCameraObj.transform;
	}

	/// <summary>
	/// Called at the end of the return tween. It closes the sheet and frees the cabinet for another
	/// item; the checklist button comes back only while both doors are open.
	/// </summary>
	private void CompleteCloseAnimation(GameObject obj)
	{
		ShowDescription(obj, false);
		m_SafetykitFocused = false;

		if (CheckDoorsOpened())
			m_CheckEquipmentBtnObj.SetActive(true);
	}

	/// <summary>
	/// Result of a door swing or item transition; the type tells which. A null object is ignored.
	/// </summary>
	private void CompleteAnimation(AnimationType type, GameObject obj)
	{
		if (obj == null)
			return;

		switch (type)
		{
			case AnimationType.OPEN_DOOR:
				// During finalize the doors are being closed, so no opening-time setup is done.
				if (!m_Finalizing)
				{
					GameObject parentObj = obj.transform.parent.gameObject;

					if (parentObj != null)
					{
						if (parentObj.name.Contains("Upper"))
						{
							UPPER_DOOR_OPEN = true;
							AddObjectClickControl(parentObj);
						}

						if (parentObj.name.Contains("Bottom"))
						{
							BOTTOM_DOOR_OPEN = true;
							AddObjectClickControl(parentObj);
						}
					}

					// Only when both doors are open do the safety items become clickable and the
					// checklist button appear; opening one door alone does nothing more.
					if (CheckDoorsOpened())
					{
						for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
						{
							GameObject safetyProtectionItem = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
							AddObjectClickControl(safetyProtectionItem);
						}

						m_CheckEquipmentBtnObj.SetActive(true);
					}
				}

				break;

			case AnimationType.ENLARGE_SAFETY_EQUIPMENT:
				if (!m_Finalizing)
					ShowDescription(obj, true);
				break;

			// Reached from TransitionObject's return branch. During finalize it closes the doors;
			// otherwise it brings the checklist button back.
			case AnimationType.GETBACK_SAFETY_EQUIPMENT:
				if (m_Finalizing)
					CloseDoor();
				else
					m_CheckEquipmentBtnObj.SetActive(true);
				
				m_CurrentObj = null;
				break;

			// A closed door loses its own click control. Once both are closed, the checklist and
			// button are hidden and the items lose their click managers.
			case AnimationType.CLOSE_DOOR:
				GameObject motherObj = obj.transform.parent.gameObject;

				if (motherObj != null)
				{
					if (motherObj.name.Contains("Upper"))
					{
						UPPER_DOOR_OPEN = false;
						DestroyObjectClickControl(motherObj);
					}

					if (motherObj.name.Contains("Bottom"))
					{
						BOTTOM_DOOR_OPEN = false;
						DestroyObjectClickControl(motherObj);
					}
				}

				if (!UPPER_DOOR_OPEN && !BOTTOM_DOOR_OPEN)
				{
					m_SafetyCheckListObj.SetActive(false);
					m_CheckEquipmentBtnObj.SetActive(false);

					for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
					{
						GameObject safetyProtectionItem = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
						DestroyImmediate(safetyProtectionItem.GetComponent<ObjectClickManager>());
					}
				}

				if (!CheckDoorsOpened())
					m_CheckEquipmentBtnObj.SetActive(false);

				break;

			default:
				break;
		}
	}

	/// <summary>
	/// True only when both doors are open.
	/// </summary>
	private bool CheckDoorsOpened()
    {
        return (UPPER_DOOR_OPEN && BOTTOM_DOOR_OPEN);
    }

    /// <summary>
    /// Closes every listed door and removes the item click controls, so no item stays clickable
    /// behind a shut door.
    /// </summary>
    private void CloseDoor()
    {
        foreach (GameObject nextObj in m_DoorList)
        {
            GameObject handleObj = nextObj.transform.GetChild(0).Find("Handle").gameObject;
            RotateDoor(handleObj, false);
        }

        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject safetyProtectionItem = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            DestroyObjectClickControl(safetyProtectionItem);
        }
    }

	/// <summary>
	/// Shows or hides the item sheet. When showing, it activates the content child whose name
	/// matches obj and hides the rest. If no child matches, the sheet opens empty and the title
	/// keeps its previous text.
	/// </summary>
	private void ShowDescription(GameObject obj, bool enable)
	{
		m_EquipmentDescriptionObj.SetActive(enable);

		if (!enable)
			return;

		GameObject targetObj = null;

		for (int i = 0; i < m_EquipmentContentObj.transform.childCount; i++)
		{
			GameObject contentObj = m_EquipmentContentObj.transform.GetChild(i).gameObject;

			if (obj.name == contentObj.name)
				targetObj = contentObj;

			if (contentObj.activeSelf)
				contentObj.SetActive(false);
		}

		if (targetObj != null)
		{
			targetObj.SetActive(true);
			SetTitle(targetObj);
			m_ScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
		}
	}

	/// <summary>
	/// Sets the sheet title from the item name; an unknown name keeps the previous title.
	/// </summary>
	private void SetTitle(GameObject obj)
	{
		switch (obj.name)
		{
			case "Breather":
				m_EquipmentDescriptionTitleTxt.text = "산소호흡기";
				break;

			case "FireBlenket":
				m_EquipmentDescriptionTitleTxt.text = "소방담요";
				break;

			case "FirstAidKit":
				m_EquipmentDescriptionTitleTxt.text = "구급상자";
				break;

			case "GasMask":
				m_EquipmentDescriptionTitleTxt.text = "방독면";
				break;

			case "Suit":
				m_EquipmentDescriptionTitleTxt.text = "실험복";
				break;

			case "Goggle":
				m_EquipmentDescriptionTitleTxt.text = "보안경";
				break;

			case "Mask":
				m_EquipmentDescriptionTitleTxt.text = "마스크";
				break;

			case "Globes":
				m_EquipmentDescriptionTitleTxt.text = "보호장갑";
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Lays out an item sheet: the usage title goes 40 units below the bottom of the summary text,
	/// and the video player goes under that title. For example, summary y 0 and height 200 put the
	/// title at -240; a player 300 high and a title 30 high then put the player at -240 - 150 - 30
	/// - 5 = -425. The video player is re-parented to obj here.
	/// </summary>
	private void SetPositionUsageParagraph(GameObject obj)
	{
		GameObject introduceTitleObj = obj.transform.Find("SummaryText").gameObject;
		RectTransform introduceTitleTrans = introduceTitleObj.GetComponent<RectTransform>();

		GameObject howToUsetTitleObj = obj.transform.Find("HowtouserTitle").gameObject;
		RectTransform howtouseTitleTrans = howToUsetTitleObj.GetComponent<RectTransform>();

		RectTransform playerTrans = m_VideoPlayerObj.GetComponent<RectTransform>();

		Vector3 pos = howToUsetTitleObj.transform.localPosition;
		pos.y = introduceTitleObj.transform.localPosition.y - introduceTitleTrans.rect.height - 40.0f;
		howToUsetTitleObj.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);

		m_VideoPlayerObj.transform.SetParent(obj.transform);        /* Video Player moved to HowtouserTitle parent (Item object) */
		pos = m_VideoPlayerObj.transform.localPosition;
		pos.y = howToUsetTitleObj.transform.localPosition.y - (playerTrans.rect.height / 2.0f) - howtouseTitleTrans.rect.height - 5.0f;
		m_VideoPlayerObj.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
	}

	/// <summary>
	/// Puts a safety item back in the cabinet. The video is stopped, the sheet is closed, and the
	/// item is re-parented to the cabinet and tweened to that cabinet's child
	/// "Position_&lt;name&gt;" while RotateObject restores its rotation. CompleteCloseAnimation and
	/// the end of RotateObject then release focus, camera and m_CurrentObj.
	/// </summary>
	private void OnClickEquipementCloseButton()
	{
		if (m_VideoPlayerObj.activeSelf)
		{
			// The video player may have been moved under an item sheet, so it goes back under the
			// cabinet before it is hidden.
			if (m_SafetykitParentObj != null)
				m_VideoPlayerObj.transform.SetParent(m_SafetykitParentObj.transform);

			m_VideoPlayerObj.SetActive(false);
		}

		if (m_CurrentObj != null)
        {
			ShowDescription(m_CurrentObj, false);
			OnClickStopButton();

			if (m_SafetykitParentObj != null)
				m_CurrentObj.transform.parent = m_SafetykitParentObj.transform;

			// The eight cases differ only in the name of the target child. An item outside them
			// isn't tweened back, though its rotation still returns below.
			switch (m_CurrentObj.name)
			{
				case "Breather":
					SplineAnchor[] anchors = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in anchors)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_Breather").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}

					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

				case "FireBlenket":             
					SplineAnchor[] anchors1 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors1)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_FireBlenket").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);

					break;

				case "FirstAidKit":
					SplineAnchor[] anchors2 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors2)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_FirstAidKit").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

				case "GasMask":
					SplineAnchor[] anchors3 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors3)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_GasMask").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

				case "Suit":
					SplineAnchor[] anchors4 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors4)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_Suit").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}

					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

				case "Goggle":
					SplineAnchor[] anchors5 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors5)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_Goggle").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

				case "Mask":
					SplineAnchor[] anchors6 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors6)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_Mask").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

				case "Globes":
					SplineAnchor[] anchors7 = m_Spline.GetComponentsInChildren<SplineAnchor>();

					foreach (SplineAnchor anchor in anchors7)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject targetPositionObj = m_SafetykitParentObj.transform.Find("Position_Globes").gameObject;

							if (targetPositionObj)
							{
								anchor.gameObject.transform.position = targetPositionObj.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;

			}

			// Hover comes back to all eight items once the item starts going back.
			for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
			{
				GameObject nextObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;

				switch (nextObj.name)
				{
					case "Breather":
					case "FireBlenket":
					case "FirstAidKit":
					case "GasMask":
					case "Suit":
					case "Goggle":
					case "Mask":
					case "Globes":
						AddObjectMouseOverControl(nextObj);
						break;
				}
			}

			// The return branch of RotateObject unlocks the camera and clears m_CurrentObj when it
			// ends.
			StartCoroutine(RotateObject(m_CurrentObj, m_CurrentObj.transform.localRotation, m_CurrentObjRotation, false));
		}
	}

	/// <summary>
	/// Plays the video named in DescribeSafetyEquipment.
	/// </summary>
	private void OnClickPlayButton()
	{
		VideoPlayControl videoPlayControl = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
		videoPlayControl.Play();
	}

	private void OnClickStopButton()
	{
		VideoPlayControl videoPlayControl = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
		videoPlayControl.Stop();
	}

	/// <summary>
	/// Swaps the checklist button for the checklist itself.
	/// </summary>
	private void OnClickCheckEquipmentButton()
	{
		m_CheckEquipmentBtnObj.SetActive(false);
		m_SafetyCheckListObj.SetActive(true);
	}

	/// <summary>
	/// Checks the ticked items against m_CorrectEquipmentList. Here valid becomes true as soon as
	/// one toggle disagrees, meaning it is on for a name not in the list or off for one that is.
	/// For example, with the list {Goggle, Mask}, ticking Goggle and leaving Mask off is a
	/// mismatch.
	/// </summary>
	private void OnClickCheckListConfirmButton()
	{
		bool valid = false;

		for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
		{
			GameObject checkItemObj = m_CheckItemsObj.transform.GetChild(i).gameObject;
			Toggle toggle = checkItemObj.GetComponent<Toggle>();

			// A toggle name is correct when it equals some equipment name. One
			// mismatch, whether ticked wrongly or left unticked, fails the whole check.
			if ((toggle.isOn == true && !CheckCorrectEquipement(checkItemObj.name)) ||
				(toggle.isOn == false && CheckCorrectEquipement(checkItemObj.name)))         /* If toggle has different info */
			{
				valid = true;
				break;
			}
		}

		// On a mismatch, every toggle is cleared and the list closes without credit; the button
		// shown at the end lets the user try again.
		if (valid)
		{
			for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
			{
				GameObject checkItemObj = m_CheckItemsObj.transform.GetChild(i).gameObject;
				Toggle toggle = checkItemObj.GetComponent<Toggle>();
				toggle.isOn = false;
			}

			m_SafetyCheckListObj.SetActive(false);
		}

		else
		{
			// All toggles agree, so credit is given; nothing here clears it again.
			m_SafetyCheckListObj.SetActive(false);
			GEvaluationUVVIS.G.SAFETY_TOOL_CONFIRM = true;
		}

		m_CheckEquipmentBtnObj.SetActive(true);
	}

	private void OnClickCheckListCancelButton()
	{
		m_SafetyCheckListObj.SetActive(false);
		m_CheckEquipmentBtnObj.SetActive(true);
	}

	/// <summary>
	/// Exact, case-sensitive match against the correct names.
	/// </summary>
	private bool CheckCorrectEquipement(string objectName)
	{
		foreach (string content in m_CorrectEquipmentList)
		{
			if (content == objectName)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Moves and turns an object together over 0.5 s, using the same straight-line math as the
	/// other flights, and then reports ENLARGE_SAFETY_EQUIPMENT or GETBACK_SAFETY_EQUIPMENT to the
	/// callback.
	/// </summary>
	private IEnumerator TransitionObject(GameObject obj, Vector3 startPos, Vector3 destPos, Quaternion startRotation, Quaternion destRotation, bool enlarging, System.Action<AnimationType, GameObject> callback)
	{
		float elapsedTime = 0;

		while (elapsedTime <= MAX_TRANSLATION_TIME)
		{
			Vector3 center = (startPos + destPos) * 0.5F;
			center -= new Vector3(1, 1, 1);

			Vector3 riseRelCenter = startPos - center;
			Vector3 setRelCenter = destPos - center;

			elapsedTime += Time.deltaTime;

			if (enlarging)
			{
				obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
				obj.transform.localPosition += center;
			}
			else
			{
				obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
				obj.transform.position += center;
			}

			obj.transform.localRotation = Quaternion.Lerp(startRotation, destRotation, elapsedTime / MAX_TRANSLATION_TIME);

			yield return null;
		}

		if (enlarging)
			callback(AnimationType.ENLARGE_SAFETY_EQUIPMENT, obj);

		else
			callback(AnimationType.GETBACK_SAFETY_EQUIPMENT, obj);

	}

	/// <summary>
	/// Turns obj from startRotation to destRotation over 0.5 s. Quaternion.Lerp clamps t at 1, so
	/// the last frame lands on destRotation.
	/// </summary>
	private IEnumerator RotateObject(GameObject obj, Quaternion startRotation, Quaternion destRotation, bool enlarging)
	{
		float elapsedTime = 0;

		if (enlarging)
		{
			obj.transform.Rotate(0.0f, 0.0f, -45.0f);
		}

		while (elapsedTime <= MAX_TRANSLATION_TIME)
		{
			elapsedTime += Time.deltaTime;

			obj.transform.localRotation = Quaternion.Lerp(startRotation, destRotation, elapsedTime / MAX_TRANSLATION_TIME);

			yield return null;
		}

		// Only the return turn releases the camera and the focused object; the outward turn leaves
		// both for the close path.
		if (!enlarging)
        {
			/* UnLock camera director */
			GCameraDirector.G.UnLock();
			m_CurrentObj = null;
		}
	}

    /// <summary>
    /// Each frame lerps from the current rotation toward the target with a growing t. This starts
    /// fast and slows down, and once t reaches 1 at 1.5 s the door sits exactly at the target. At
    /// 60 fps the first step covers about 1 percent of the remaining angle.
    /// </summary>
    private IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<AnimationType, GameObject> callback)
    {
        float elapsedTime = 0;
        GameObject parentObj = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;
            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation, Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);

            yield return null;
        }

        if (opening)
            callback(AnimationType.OPEN_DOOR, obj);

        else
            callback(AnimationType.CLOSE_DOOR, obj);
    }

    /// <summary>
    /// Builds the list of correct item names, makes both door handles clickable, and wires the
    /// sheet, video and checklist buttons.
    /// </summary>
    private void PrepareSafetyKit()
	{
		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject safetyProtectionItem = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;

			// Children whose names contain UpperDoor or BottomDoor are skipped, so the doors never
			// count as equipment.
			if (safetyProtectionItem.name.Contains("UpperDoor") || safetyProtectionItem.name.Contains("BottomDoor"))
				continue;

			m_CorrectEquipmentList.Add(safetyProtectionItem.name);
		}

		foreach (GameObject nextObj in m_DoorList)
        {
			GameObject handleObj = nextObj.transform.GetChild(0).Find("Handle").gameObject;

			ObjectClickManager objectClickManager = handleObj.GetComponent<ObjectClickManager>();

			if (objectClickManager == null)
				handleObj.AddComponent<ObjectClickManager>();

			AddObjectMouseOverControl(handleObj);
		}

		m_EquipmentOKBtn.onClick.AddListener(OnClickEquipementCloseButton);
		m_EquipmentCancelBtn.onClick.AddListener(OnClickEquipementCloseButton);
		m_VideoPlayBtn.onClick.AddListener(OnClickPlayButton);
		m_VideoStopBtn.onClick.AddListener(OnClickStopButton);
		m_CheckEquipmentBtn.onClick.AddListener(OnClickCheckEquipmentButton);
		m_SafetyCheckListOKBtn.onClick.AddListener(OnClickCheckListConfirmButton);
		m_SafetyCheckListCancelBtn.onClick.AddListener(OnClickCheckListCancelButton);
	}

	/// <summary>
	/// Removes safety-kit clicks and resets the checklist. It closes any open sheet, which may
	/// start a return tween after StopAllCoroutines, and swings both doors shut; their CLOSE_DOOR
	/// callbacks run later with m_Finalizing set.
	/// </summary>
	private void FinalizeSafetyKit()
	{
		foreach (GameObject nextObj in m_DoorList)
		{
			GameObject handleObj = nextObj.transform.GetChild(0).Find("Handle").gameObject;
			ObjectClickManager objectClickManager = handleObj.GetComponent<ObjectClickManager>();

			if (objectClickManager != null)
				DestroyObjectClickManager(handleObj);

			DestroyObjectMouseOverControl(handleObj);
		}

		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject safetyProtectionItem = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
			ObjectClickManager objectClickManager = safetyProtectionItem.GetComponent<ObjectClickManager>();

			if (objectClickManager != null)
				DestroyObjectClickManager(safetyProtectionItem);

			DestroyObjectClickControl(safetyProtectionItem);
		}

		for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
		{
			GameObject checkItemObj = m_CheckItemsObj.transform.GetChild(i).gameObject;
			Toggle toggle = checkItemObj.GetComponent<Toggle>();
			toggle.isOn = false;
		}

		OnClickStopButton();
		OnClickEquipementCloseButton();
		RotateDoor(m_UpperDoorObj.transform.GetChild(0).gameObject, false);
		RotateDoor(m_BottomDoorObj.transform.GetChild(0).gameObject, false);
		DestroyObjectClickManager(m_UpperDoorObj);
		DestroyObjectClickManager(m_BottomDoorObj);

		m_SafetyCheckListObj.SetActive(false);
		m_CheckEquipmentBtnObj.SetActive(false);
		m_CorrectEquipmentList.Clear();

		m_EquipmentOKBtn.onClick.RemoveAllListeners();
		m_EquipmentCancelBtn.onClick.RemoveAllListeners();
		m_VideoPlayBtn.onClick.RemoveAllListeners();
		m_VideoStopBtn.onClick.RemoveAllListeners();
		m_CheckEquipmentBtn.onClick.RemoveAllListeners();
		m_SafetyCheckListOKBtn.onClick.RemoveAllListeners();
		m_SafetyCheckListCancelBtn.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Drag callback. A first call with completedDrag false marks a drag as started. On completion,
	/// the dropped object's flag is set when it lies within 0.1 units of its recorded target: 0.05
	/// gives true and 0.2 gives false. Names are matched by substring, and a missing record makes
	/// the distance call fail.
	/// </summary>
	private void CompleteDragAction(GameObject obj, bool completedDrag)
	{
		if (!completedDrag)
		{
			if (!m_DragStarted)
			{
				m_DragStarted = true;
			}
		}
		else
		{
			m_DragStarted = false;

			ExperimentResidueCleanupObjectInfo beaker = GetSelectedObject("Beaker");
			ExperimentResidueCleanupObjectInfo flask = GetSelectedObject("Flask");
			ExperimentResidueCleanupObjectInfo dish = GetSelectedObject("Dish");
			float distance;

			if (obj.name.Contains("Beaker"))
			{
				distance = Vector3.Distance(beaker.TargetObj.transform.position, obj.transform.position);

				if (distance < 0.1f)
					GEvaluationUVVIS.G.BEAKER_ARRANGEMENT = true;

				else
					GEvaluationUVVIS.G.BEAKER_ARRANGEMENT = false;
			}

			if (obj.name.Contains("Flask"))
			{
				distance = Vector3.Distance(flask.TargetObj.transform.position, obj.transform.position);

				if (distance < 0.1f)
					GEvaluationUVVIS.G.FLASK_ARRANGEMENT = true;

				else
					GEvaluationUVVIS.G.FLASK_ARRANGEMENT = false;
			}

			if (obj.name.Contains("Dish"))
			{
				distance = Vector3.Distance(dish.TargetObj.transform.position, obj.transform.position);

				if (distance < 0.1f)
					GEvaluationUVVIS.G.DISH_ARRANGEMENT = true;

				else
					GEvaluationUVVIS.G.DISH_ARRANGEMENT = false;
			}
		}
	}

	/// <summary>
	/// Returns the first record whose object name contains objName, or null when none does.
	/// </summary>
	private ExperimentResidueCleanupObjectInfo GetSelectedObject(string objName)
	{
		foreach (ExperimentResidueCleanupObjectInfo objInfo in m_ERCleanupObjectList)
		{
			if (objInfo.Object.name.Contains(objName))
				return objInfo;
		}

		return null;
	}

	/// <summary>
	/// Records each residue tool's start position and paired target, then moves each tool to its
	/// reserved slot and registers it there. Its old slot entry is cleared first so the tool isn't
	/// listed twice.
	/// </summary>
	private void PrepareToolsArrangement()
	{
		int increSeq = 0;

		for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
			ExperimentResidueCleanupObjectInfo objInfo = new ExperimentResidueCleanupObjectInfo();
			EnableObjectsClickController(m_ExperimentResidueObjList[i], true);
			objInfo.Object = m_ExperimentResidueObjList[i];
			objInfo.OriginPos = m_ExperimentResidueObjList[i].transform.position;
			objInfo.TargetObj = m_TargetPositionObjList[i];
			// increSeq counts up with i, so tool i gets posList[43 + i].
			objInfo.TargetPos = ObjectLocationControl.G.posList[RESERVATION_POS_INDEX + increSeq++];

			m_ERCleanupObjectList.Add(objInfo);
		}

		for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
			m_ExperimentResidueObjList[i].transform.position = m_ERCleanupObjectList[i].TargetPos;

			// GetPositionIndex gives a negative index for an unregistered name, and then there is
			// no old entry to clear.
			if (ObjectLocationControl.G.GetPositionIndex(m_ExperimentResidueObjList[i].name) >= 0)
				ObjectLocationControl.G.objects[ObjectLocationControl.G.GetPositionIndex(m_ExperimentResidueObjList[i].name)] = string.Empty;

			ObjectLocationControl.G.SetPositionIndex(RESERVATION_POS_INDEX + i, m_ExperimentResidueObjList[i].name);
		}
	}

	/// <summary>
	/// Points the spline's end anchor at the slot position of targetObj and tweens obj there over
	/// 1.5 s. callback runs at the end.
	/// </summary>
	private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
	{
		SplineAnchor[] anchors = spline.GetComponentsInChildren<SplineAnchor>();

		foreach (SplineAnchor anchor in anchors)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}

			if (anchor.name == "EndAnchor")
			{
				int index = TableTargetLocationControl.G.GetTargetListPositionIndex(targetObj.name);
				anchor.gameObject.transform.position = ObjectLocationControl.G.posList[index];
			}
		}
		Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
	}

	/// <summary>
	/// Completion of a tool move, where target is the tool that moved, as the name checks show. The
	/// tool's old slot entry is cleared, it is registered at the chosen slot, and its arrangement
	/// flag is set for whichever free slot was chosen.
	/// </summary>
	private void MoveToCompleted(GameObject target)
	{
		ObjectMoving = false;

		/* Assigned in advance */
		if (ObjectLocationControl.G.GetPositionIndex(target.name) >= 0)
			ObjectLocationControl.G.objects[ObjectLocationControl.G.GetPositionIndex(target.name)] = string.Empty;
		
		int targetIndex = TableTargetLocationControl.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
		ObjectLocationControl.G.SetPositionIndex(targetIndex, target.name);

		switch (target.name)
		{
			case "B.T1.1000_1":
				GEvaluationUVVIS.G.BEAKER_ARRANGEMENT = true;
				break;

			case "D.T1.1":
				GEvaluationUVVIS.G.DISH_ARRANGEMENT = true;
				break;

			case "F.T1.100_1":
				GEvaluationUVVIS.G.FLASK_ARRANGEMENT = true;
				break;
		}

		m_FirstSelectObject = null;
	}

	/// <summary>
	/// Removes drag and click components from tools that still have a drag control, and puts every
	/// tool back where PrepareToolsArrangement found it.
	/// </summary>
	private void FinalizeToolsArrangement()
	{
		for (int i = 0; i < m_ExperimentResidueObjList.Length; i++)
        {
			ObjectDragControl objectDragControl = m_ExperimentResidueObjList[i].GetComponent<ObjectDragControl>();

			if (objectDragControl != null)
			{
				objectDragControl.SetCallback(null);
				DestroyObjectClickManager(m_ExperimentResidueObjList[i]);
			}
		}
		
		foreach (ExperimentResidueCleanupObjectInfo objInfo in m_ERCleanupObjectList)
        {
			objInfo.Object.transform.position = objInfo.OriginPos;
        }

		m_ERCleanupObjectList.Clear();
	}

	/// <summary>
	/// Flips GEvaluationUVVIS.G.DOOR_OPEN and swings the entrance door to 90 or 0 degrees about y;
	/// the flag flips on the click, before the swing ends. For example, a closed door goes to 90
	/// degrees and the flag becomes true.
	/// </summary>
	private void RotateEnterDoor(GameObject obj, bool finish = false /* finish option for finalize in next step */)
    {
		bool destEnterDoor = false;
		Vector3 destAngle = Vector3.zero;

		if (!GEvaluationUVVIS.G.DOOR_OPEN)
		{
			GEvaluationUVVIS.G.DOOR_OPEN = true;
			destAngle = new Vector3(0.0f, 90.0f, 0.0f);
		}
		else
		{
			GEvaluationUVVIS.G.DOOR_OPEN = false;
			destAngle = new Vector3(0.0f, 0.0f, 0.0f);
		}

		destEnterDoor = (finish) ? true : GEvaluationUVVIS.G.DOOR_OPEN;

		StartCoroutine(RotateEntereDoor(obj, destAngle, destEnterDoor, null));
	}

	/// <summary>
	/// Same easing as the cabinet door coroutine over 1.5 s, applied to the parent of obj, with no
	/// callback at the end.
	/// </summary>
	private IEnumerator RotateEntereDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<AnimationType, GameObject> callback)
	{
		float elapsedTime = 0;
		GameObject parentObj = obj.transform.parent.gameObject;

		while (elapsedTime <= MAX_ROTATION_INTERVAL)
		{
			elapsedTime += Time.deltaTime;
			parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation, Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);

			yield return null;
		}
	}

	/// <summary>
	/// The entrance door handle is clickable only while the stage runs.
	/// </summary>
	private void PrepareDoorOpen()
	{
		AddObjectClickManager(m_DoorHandleObj);
	}

	private void FinalizeDoorOpen()
	{
		DestroyObjectClickManager(m_DoorHandleObj);
	}

	/// <summary>
	/// Records the world position and euler angles of eight sample bottles and of every direct
	/// child of the glassware and safety groups. FinalizeSubstage writes these back, which also
	/// undoes door swings and item moves left unfinished.
	/// </summary>
	private void AddOriginTransformList()
    {
		if (m_PotassiumObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_PotassiumObj, m_PotassiumObj.transform.position, m_PotassiumObj.transform.eulerAngles, null));
        }

		if (m_MolybdateObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_MolybdateObj, m_MolybdateObj.transform.position, m_MolybdateObj.transform.eulerAngles, null));
		}

		if (m_MetaVanadateObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_MetaVanadateObj, m_MetaVanadateObj.transform.position, m_MetaVanadateObj.transform.eulerAngles, null));
		}

		if (m_NitricAcidObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, null));
		}

		if (m_HydrochoricAcidObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidObj, m_HydrochoricAcidObj.transform.position, m_HydrochoricAcidObj.transform.eulerAngles, null));
		}

		if (m_AcetoneObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetoneObj, m_AcetoneObj.transform.position, m_AcetoneObj.transform.eulerAngles, null));
		}

		if (m_NitricAcidGroupObj)
        {
			m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidGroupObj, m_NitricAcidGroupObj.transform.position, m_NitricAcidGroupObj.transform.eulerAngles, null));
		}

		if (m_HydrochoricGroupObj)
		{
			m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricGroupObj, m_HydrochoricGroupObj.transform.position, m_HydrochoricGroupObj.transform.eulerAngles, null));
		}

		for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
		{
			GameObject obj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;

			if (obj)
			{
				m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, null));
			}
		}

		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject obj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;

			if (obj)
			{
				m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, null));
			}
		}
	}

	/// <summary>
	/// Adds or removes hover handling on obj; it is already a no-op when the component is in the
	/// requested state.
	/// </summary>
	public void EnableObjectMouseOverController(GameObject obj, bool enable)
	{
		if (enable)
		{
			if (obj.GetComponent<ObjectMouseOverManager>() == null)
				obj.AddComponent<ObjectMouseOverManager>();
		}
		else
		{
			if (obj.GetComponent<ObjectMouseOverManager>() != null)
				DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
		}
	}

	/// <summary>
	/// Always removes ObjectDragControl first, then adds or removes the tool click control together
	/// with hover.
	/// </summary>
	public void EnableObjectsClickController(GameObject obj, bool enable)
	{
		if (obj.GetComponent<ObjectDragControl>() != null)
			DestroyImmediate(obj.GetComponent<ObjectDragControl>());

		if (enable)
		{
			if (obj.GetComponent<ToolObjectClickControl>() == null)
				obj.AddComponent<ToolObjectClickControl>();
		}
		else
		{
			if (obj.GetComponent<ToolObjectClickControl>() != null)
				DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
		}

		EnableObjectMouseOverController(obj, enable);
	}

	/// <summary>
	/// Same pattern as above for slot targets, using MovePositionClickControl.
	/// </summary>
	public void EnableMovePositionClickController(GameObject obj, bool enable)
	{
		if (obj.GetComponent<ObjectDragControl>() != null)
			DestroyImmediate(obj.GetComponent<ObjectDragControl>());

		if (enable)
		{
			if (obj.GetComponent<MovePositionClickControl>() == null)
				obj.AddComponent<MovePositionClickControl>();
		}
		else
		{
			if (obj.GetComponent<MovePositionClickControl>() != null)
				DestroyImmediate(obj.GetComponent<MovePositionClickControl>());
		}

		EnableObjectMouseOverController(obj, enable);
	}

	/// <summary>
	/// Converts the evaluation flags into five proctor statuses, each reported as success or
	/// failure. The sheet section needs eight view flags; MONOAMMONIUMPHOSPHATE_MSDS_VIEW isn't
	/// among them.
	/// </summary>
	private void UpdateStatus()
	{
		GEvaluationUVVIS geval = GEvaluationUVVIS.G;

		if (geval.POTASSIUM_MSDS_VIEW && geval.MOLYBDATE_MSDS_VIEW && geval.METAVANADATE_MSDS_VIEW &&
			geval.NITRICACID_MSDS_VIEW && geval.HYDROCHORICACID_MSDS_VIEW && geval.ACETONE_MSDS_VIEW &&
			geval.NITRICACIDGROUP_ACETONE_MSDS_VIEW && geval.HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW)					/* MSDS Complete */
        {
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAMPLE.MSDS", false, 4, 0);   /* Congratulations section and Guard suspended */
		}

		else                                                                                                            /* MSDS incomplete */
        {
			/* Guard running again */
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAMPLE.MSDS", true, 0, 0);    /* No congratulations, Guard driven */
		}

		if (geval.CRACK_BEAKER_DISCARD && geval.CRACK_FLASK_DISCARD)                                                    /* Discard both objects */
        {
			// With both cracked pieces discarded, the count decides: 1 wrong discard passes 4 - 1
			// = 3, and 4 or more takes the failure branch.
			if (geval.MISSING_DISCARD_COUNT < 4)                                                                        /* Number of attempts less than 4 */
            {
				m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("GLASSES.CHECK", false, (4 - geval.MISSING_DISCARD_COUNT), 0);   /* Congratulations section, Guard suspended */
			}

			else		/* More than 4 attempts excluded (auto recovery) */
            {
				/* Guard running again */
				m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("GLASSES.CHECK", true, 0, 0);		/* No congratulations, Guard driven */
			}
        }

		else                                                                                                            /* Failure to discard either object */
        {
			/* Guard running again */
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("GLASSES.CHECK", true, 0, 0);	/* No congratulations, Guard driven */
		}

		if (geval.SAFETY_TOOL_CONFIRM)		/* Success in checking safety tools */
        {
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAFETY.CHECK", false, 4, 0);	/* Congratulations section and Guard suspended */
		}

		else								/* Failure to confirm safety tools */
        {
			/* Guard running again */
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("SAFETY.CHECK", true, 0, 0);	/* No congratulations, Guard driven */
		}

		if (geval.BEAKER_ARRANGEMENT && geval.FLASK_ARRANGEMENT && geval.DISH_ARRANGEMENT)      /* Arranging three objects */
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("ARRANGEMENT.CHECK", false, 4, 0);    /* Congratulations section and Guard suspended */
		}

		else																					/* Failure to arrange all three missing objects */
		{
			/* Guard running again */
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("ARRANGEMENT.CHECK", true, 0, 0);		/* No congratulations, Guard driven */
		}

		if (geval.DOOR_OPEN)	/* Door open */
		{
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("DOOR.CHECK", false, 4, 0);		/* Congratulations section and Guard suspended */
		}

		else					/* Door closed */
		{
			/* Guard running again */
			m_ProctorProctorBaseObj.GetComponent<ProctorLaboratoryCheck>().UpdateStatus("DOOR.CHECK", true, 0, 0);		/* No congratulations, Guard driven */
		}
	}

	/// <summary>
	/// Hides the warning box; wired in PrepareSubstage and unwired in FinalizeSubstage.
	/// </summary>
	public void OnClickWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive(false);
	}

	/// <summary>
	/// Shows the warning box with msg; it stays open until its button is pressed.
	/// </summary>
	private void ShowWarningMessageBox(string msg)
	{
		m_WarningMessageBoxObj.SetActive(true);
		m_MessageText.text = msg;
	}

	partial class ExperimentResidueCleanupObjectInfo
	{
		/// <summary>
		/// Per-tool record: the tool, its start position, its paired target object, and its
		/// reserved slot position.
		/// </summary>
		private Vector3 m_OriginPos, m_TargetPos;
		private GameObject m_Object;
		private GameObject m_TargetObj;

		public GameObject Object
		{
			get { return m_Object; }
			set { m_Object = value; }
		}

		public Vector3 OriginPos
		{
			get { return m_OriginPos; }
			set { m_OriginPos = value; }
		}	

		public GameObject TargetObj
        {
			get { return m_TargetObj; }
			set { m_TargetObj = value; }
        }

		public Vector3 TargetPos
        {
			get { return m_TargetPos; }
			set { m_TargetPos = value; }
        }
	};

}
