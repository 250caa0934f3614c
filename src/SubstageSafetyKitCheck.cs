/*
 * Runs a safety-kit inspection step in a Unity scene in three stages: the user opens the kit's
 * doors, inspects its items, and confirms a checklist, after which the doors close.
 * PrepareSubstage disables the lab-instrument colliders and records the kit's item names. OpenDoor
 * puts click managers on the door handles, and each finished door rotation marks its handle open;
 * once at least two handles are open, the callback given to SetCallback fires. An item passed to
 * DescribeSafetyEquipment flies along a spline to a point under the camera and shows its
 * description, and OnClickCloseButton flies it back. FinalizeSubstage restores the colliders,
 * removes the handlers and returns any item that is out before the doors close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pixelplacement;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class SubstageSafetyKitCheck : MonoBehaviour
{
	private Vector3 m_CurrentObjPos;
	/// <summary>
	/// Local rotation the current item had inside the kit; OnClickCloseButton turns the item back
	/// to this value.
	/// </summary>
	private Quaternion m_CurrentObjRotation;
	/// <summary>
	/// Seconds a door rotation runs in the RotateDoor coroutine; its completion handling happens
	/// only after this full time.
	/// </summary>
	private const float MAX_ROTATION_INTERVAL = 3.0f;
	/// <summary>
	/// Seconds for each spline flight of an item, both out toward the camera and back to its slot
	/// in the kit.
	/// </summary>
	private const float MAX_TRANSLATION_TIME = 0.5f;
	/// <summary>
	/// Seconds RotateObject takes to turn an item between its kit rotation and its display
	/// rotation; this is shorter than the 0.5 s flight, so the turn finishes first.
	/// </summary>
	private const float DEFAULT_ROTATION_TIME = 0.4f;

	/// <summary>
	/// Stage of the substage; OpenDoor, PrepareChecking and CloseDoor set it, and FinalizeSubstage
	/// reads it to decide whether the doors still need closing.
	/// </summary>
	public enum SubstageState
	{
		OPEN_DOOR,
		CHECK_SAFETYEQUIPMENT,
		CLOSE_DOOR
	}

	/// <summary>
	/// Tells CompleteAnimation which finished motion it is handling; each value other than NONE
	/// selects one branch of its switch.
	/// </summary>
	public enum AnimationType
	{
		NONE,
		OPEN_DOOR,
		ENLARGE_SAFETY_EQUIPMENT,
		GETBACK_SAFETY_EQUIPMENT,
		CLOSE_DOOR
	}

	public GameObject m_CameraDirector;

	public GameObject m_GlasswareGroup01;
	public GameObject m_GlasswareGroup02;
	public GameObject m_GlasswareGroup03;
	public GameObject m_SampleGroup;
	public GameObject m_DishPipetteGroup;
	public GameObject m_SafetyEquipmentGroup;

	/// <summary>
	/// Description panel, its title text, and the container whose children are per-item content
	/// pages matched to items by name.
	/// </summary>
	public GameObject m_EquipmentDescriptionObj;
	public GameObject m_EquipmentDescriptionTitleObj;
	public GameObject m_EquipmentContentObj;

	/// <summary>
	/// Spline whose StartAnchor and EndAnchor children are moved before every flight, so one spline
	/// serves all items in both directions.
	/// </summary>
	public Spline m_Spline;
	/// <summary>
	/// Camera that items are parented to while they are shown; its child SafekitObjectPosition is
	/// the end point of the outward flight.
	/// </summary>
	public GameObject m_MainCameraObj;
	/// <summary>
	/// Holder whose first child carries the VideoPlayControl used for the item videos.
	/// </summary>
	public GameObject m_VideoPlayerObj;
	public GameObject m_ScrollbarObj;

	public GameObject m_CheckEquipmentBtnObj;
	public GameObject m_SafetyCheckListObj;
	public GameObject m_CheckItemsObj;
	public GameObject m_WarningMessageBoxObj;
	public GameObject m_MessageTextObj;
	public GameObject m_MessageButtonObj;

	/// <summary>
	/// Kit doors; the first child of each door holds a child named Handle, and that handle is what
	/// gets clicked and highlighted, while its parent is what rotates.
	/// </summary>
	public GameObject[] m_DoorList;


	/// <summary>
	/// One-shot completion callback set through SetCallback; CompleteAction invokes it and then
	/// clears it, so later triggers do nothing.
	/// </summary>
	private UnityAction m_DoneAction = null;

	/// <summary>
	/// Open flag per door handle, written as door openings finish; CheckDoorsOpened needs at least
	/// two entries, all of them true.
	/// </summary>
	private Dictionary<GameObject, bool> m_DoorOpenStateList = new Dictionary<GameObject, bool>();

	/// <summary>
	/// Names of the kit's items, excluding the door children; the checklist passes only when
	/// exactly these items are ticked.
	/// </summary>
	private List<string> m_CorrectEquipmentList = new List<string>();

	/// <summary>
	/// Parent the current item had in the kit, used to put the item and the video panel back.
	/// </summary>
	private GameObject m_SafetykitParentObj = null;
	/// <summary>
	/// Item currently out of the kit, or null; it is cleared once the item's return flight
	/// completes.
	/// </summary>
	private GameObject m_CurrentObj = null;
	/// <summary>
	/// True from the start of an item's outward flight until its return completes; while it is set,
	/// no other item can be picked.
	/// </summary>
	private bool m_ObjectHighlighted = false;
	/// <summary>
	/// Set by FinalizeSubstage so completion handlers skip stage logic, and so a returning item
	/// leads to closing the doors.
	/// </summary>
	private bool m_Finalizing = false;
	private bool m_SafetykitFocused = false;
	private SubstageState m_CurrentState = SubstageState.OPEN_DOOR;

	//----------------------------------------
	public SubstageState CurrentState
	{
		get { return m_CurrentState; }
	}

	//----------------------------------------
	void Start()
	{

	}

	//----------------------------------------
	public void PrepareSubstage()
	{
		// Clears the flags left by a previous run, then disables the mesh colliders on the lab
		// instruments so raycasts do not hit them during this substage.
		m_Finalizing = false;
		m_SafetykitFocused = false;

		EnableExperimentalInstrument(false);
		// Door trigger setting
		foreach (GameObject door in m_DoorList)
		{
			Dictionary<GameObject, bool> _doorState = new Dictionary<GameObject, bool>();
			_doorState.Add(door , false);
		}

		// Every child except the two door children counts as an item the checklist must tick; with
		// children Goggle, Mask, UpperDoor and BottomDoor, Goggle and Mask are added.
		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject equipment = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
			if (equipment.name.Contains("UpperDoor") || equipment.name.Contains("BottomDoor"))
				continue;

			m_CorrectEquipmentList.Add(equipment.name);
		}

		// The listener added here is removed again in FinalizeSubstage, so Prepare and Finalize
		// add and remove it as a pair.
		Button messageBoxButton = m_MessageButtonObj.GetComponent<Button>();
		messageBoxButton.onClick.AddListener(OnClickSCWarningPopupCloseButton);
	}

	//----------------------------------------
	public void FinalizeSubstage(UnityAction done)
	{
		// Set first so the completion callbacks fired by the item return and door rotations
		// started below take their finalizing branches.
		m_Finalizing = true;
		// Released here as well, because an item may still be out with the camera locked by
		// DescribeSafetyEquipment.
		SingleSceneObject<GCameraDirector>.G.UnLock();

		EnableExperimentalInstrument(true);

		Button messageBoxButton = m_MessageButtonObj.GetComponent<Button>();
		messageBoxButton.onClick.RemoveListener(OnClickSCWarningPopupCloseButton);

		// Door animation release
		foreach (GameObject door in m_DoorList)
		{
			// Removing the handle click managers stops further door clicks; a door opening that is
			// still animating is ignored when it finishes, because m_Finalizing is now set.
			GameObject handle = door.transform.GetChild(0).Find("Handle").gameObject;
			ObjectClickManager clickManager = handle.GetComponent<ObjectClickManager>();
			if (clickManager != null)
			{
				GameObject.DestroyImmediate(clickManager);
			}
			HighlightObj(handle, false);
		}

		if (m_CheckEquipmentBtnObj)
			m_CheckEquipmentBtnObj.SetActive(false);

		if (m_WarningMessageBoxObj)
			m_WarningMessageBoxObj.SetActive(false);

		if (m_SafetyCheckListObj)
		{
			// Safety Check List Setting
			for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
			{
				// Every checklist item is unticked so the next run starts with an empty list.
				GameObject checkItem = m_CheckItemsObj.transform.GetChild(i).gameObject;
				Toggle tgEquipment = checkItem.GetComponent<Toggle>();
				tgEquipment.isOn = false;
			}
			m_SafetyCheckListObj.SetActive(false);
		}

		// An item that is still out is flown back first, and its return completion calls CloseDoor
		// because m_Finalizing is set, so the doors close only after the item is back. Otherwise
		// the doors close now, unless the state is already CLOSE_DOOR.
		if (m_ObjectHighlighted)
		{
			OnClickCloseButton();
			m_ObjectHighlighted = false;
		}
		else if (m_CurrentState != SubstageState.CLOSE_DOOR)
		{
			CloseDoor();
		}


		// Cleared after the door logic so that a later OpenDoor counts open handles from zero.
		m_DoorOpenStateList.Clear();
		// Removes the mouse-over managers that OnClickCloseButton has just added back.
		EnableHighlighter(m_SafetyEquipmentGroup, false);

		// The caller's callback runs now, before the item and door animations started above have
		// finished; m_DoneAction fires on its own path when a door closing completes.
		if (done != null)
			done();
	}

	//----------------------------------------
	public void OpenDoor()
	{
		// Each handle gets a click manager that points back at this object, and the handle is
		// highlighted to show where to click.
		m_CurrentState = SubstageState.OPEN_DOOR;

		foreach (GameObject door in m_DoorList)
		{
			GameObject handle = door.transform.GetChild(0).Find("Handle").gameObject;
			ObjectClickManager clickManager = handle.AddComponent<ObjectClickManager>();
			clickManager.SafetyKitCheckManageObj = this.gameObject;

			HighlightObj(handle, true);
		}
	}

	//----------------------------------------
	public void CloseDoor()
	{
		// The doors rotate back over MAX_ROTATION_INTERVAL and each finished rotation reaches
		// CompleteAction; because that clears m_DoneAction, only the first door to finish fires
		// it.
		m_CurrentState = SubstageState.CLOSE_DOOR;

		foreach (GameObject door in m_DoorList)
		{
			GameObject handle = door.transform.GetChild(0).Find("Handle").gameObject;
			RotateDoor(handle, false);
		}

		// 문 닫을때 안전장구 highlighter 함께 해제
		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject safetyEquip = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
			// Removes the item click managers that PrepareChecking added, and any mouse-over
			// manager, switching its highlight off before it is destroyed.
			GameObject.DestroyImmediate(safetyEquip.GetComponent<ObjectClickManager>());

			ObjectMouseOverManager mouseOverManager = safetyEquip.GetComponent<ObjectMouseOverManager>();
			if (mouseOverManager != null)
			{
				mouseOverManager.EnableHighlighter(false);
				GameObject.DestroyImmediate(mouseOverManager);
			}

		}
	}

	//----------------------------------------
	public void PrepareChecking()
	{
		// Every child of the kit, the doors included, gets a click manager pointing back here,
		// while the highlighters skip the doors.
		m_CurrentState = SubstageState.CHECK_SAFETYEQUIPMENT;

		// Click Setting
		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject safetyEquipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
			ObjectClickManager clickManager = safetyEquipmentObj.AddComponent<ObjectClickManager>();
			clickManager.SafetyKitCheckManageObj = this.gameObject;
		}

		// Highlight 
		EnableHighlighter(m_SafetyEquipmentGroup, true);
		m_CheckEquipmentBtnObj.SetActive(true);
	}


	//----------------------------------------
	public void DescribeSafetyEquipment(GameObject obj)
	{
		// Ignores a repeat pick of the item that is already out, and any pick while another item
		// is out or still returning.
		if (m_CurrentObj == obj)
			return;

		if (m_ObjectHighlighted)
			return;
		
		m_CheckEquipmentBtnObj.SetActive(false);

		m_ObjectHighlighted = true;

		EnableHighlighter(m_SafetyEquipmentGroup, false);

		Vector3 startPos = obj.transform.localPosition;
		Vector3 destPos = Vector3.zero;
		// The display rotation defaults to the item's current local rotation; only FireBlenket,
		// GasMask, Suit and Globes get a fixed tilt about X.
		Quaternion startRoatation = obj.transform.localRotation;
		Quaternion destRoatation = obj.transform.localRotation;

		m_CurrentObj = obj;
		m_CurrentObjPos = obj.transform.position;
		// Kept so that OnClickCloseButton can restore the rotation and the parent after the item
		// has been moved under the camera.
		m_CurrentObjRotation = obj.transform.localRotation;
		m_SafetykitParentObj = m_CurrentObj.transform.parent.gameObject;

		// The switch picks the video by item name; a name outside the eight cases leaves the
		// previous VideoName in place.
		VideoPlayControl videoPlayer = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();

		switch (obj.name)
		{
			case "Breather":
				videoPlayer.VideoName = "간이 산소호흡기";
				break;
			case "FireBlenket":
				destRoatation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
				videoPlayer.VideoName = "소방담요";
				break;
			case "FirstAidKit":
				videoPlayer.VideoName = "구급상자";
				break;
			case "GasMask":
				destRoatation = Quaternion.Euler(70.0f, 0.0f, 0.0f);
				videoPlayer.VideoName = "방독면";
				break;
			case "Suit":
				destRoatation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
				videoPlayer.VideoName = "실험복";
				break;
			case "Goggle":
				videoPlayer.VideoName = "보안경";
				break;
			case "Mask":
				videoPlayer.VideoName = "마스크";
				break;
			case "Globes":
				destRoatation = Quaternion.Euler(30.0f, 0.0f, 0.0f);
				videoPlayer.VideoName = "보호장갑";
				break;
		}

		m_SafetykitFocused = true;
		// spline
		SplineAnchor[] anchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in anchorList)
		{
			// StartAnchor goes to the item and EndAnchor to the camera's SafekitObjectPosition, so
			// the flight runs from the kit toward the camera.
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}

			if (anchor.name == "EndAnchor")
			{
				GameObject safekitPos = m_MainCameraObj.transform.Find("SafekitObjectPosition").gameObject;
				if (safekitPos)
				{
					anchor.gameObject.transform.position = safekitPos.transform.position;
				}
			}
		}
		// The camera is locked for the flight and stays locked until the return rotation in
		// RotateObject finishes.
		SingleSceneObject<GCameraDirector>.G.Lock();
		// The flight lasts 0.5 s with ease-in-out; its completion callback receives the moved
		// item, which then shows the description and is parented to the camera.
		Tween.Spline(m_Spline, obj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteAnimation);
		// The rotation runs alongside the flight and ends at 0.4 s, before the 0.5 s flight does.
		StartCoroutine(RotateObject(obj, startRoatation, destRoatation, true));
	}

	//----------------------------------------
	public void OnClickCloseButton()
	{
		// The video panel is moved back under the kit parent before it is hidden.
		if (m_VideoPlayerObj.activeSelf)
		{
			if (m_SafetykitParentObj != null)
			{
				m_VideoPlayerObj.transform.SetParent(m_SafetykitParentObj.transform);
			}

			m_VideoPlayerObj.SetActive(false);
		}

		if (m_CurrentObj != null)
		{
			// The description is hidden and the video stopped before the item leaves the camera.
			ShowDescription(m_CurrentObj, false);
			OnClickStopButton();
			if (m_SafetykitParentObj != null)
			{
				// Reparenting to the kit first means the item no longer follows the camera during
				// its return flight.
				m_CurrentObj.transform.parent = m_SafetykitParentObj.transform;
			}

			// Each case aims the spline from the item's current position to the kit child
			// Position_<name>, then flies the item back and calls CompleteCloseAnimation. A name
			// outside these eight cases gets no flight, so CompleteCloseAnimation does not run and
			// m_ObjectHighlighted stays true.
			switch (m_CurrentObj.name)
			{
				case "Breather":
					SplineAnchor[] breatherAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in breatherAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_Breather").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "FireBlenket":
					SplineAnchor[] fireBlenkAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in fireBlenkAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_FireBlenket").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "FirstAidKit":
					SplineAnchor[] firstAidAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in firstAidAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_FirstAidKit").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "GasMask":
					SplineAnchor[] gasMaskAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in gasMaskAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_GasMask").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "Suit":
					SplineAnchor[] suitAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in suitAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_Suit").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "Goggle":
					SplineAnchor[] goggleAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in goggleAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_Goggle").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "Mask":
					SplineAnchor[] maskAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in maskAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_Mask").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
				case "Globes":
					SplineAnchor[] globesAnchorList = m_Spline.GetComponentsInChildren<SplineAnchor>();
					foreach (SplineAnchor anchor in globesAnchorList)
					{
						if (anchor.name == "StartAnchor")
						{
							anchor.gameObject.transform.position = m_CurrentObj.transform.position;
						}

						if (anchor.name == "EndAnchor")
						{
							GameObject safekitPos = m_SafetykitParentObj.transform.Find("Position_Globes").gameObject;
							if (safekitPos)
							{
								anchor.gameObject.transform.position = safekitPos.transform.position;
							}
						}
					}
					Tween.Spline(m_Spline, m_CurrentObj.transform, 0.0f, 1.0f, false, MAX_TRANSLATION_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompleteCloseAnimation);
					break;
			}
			// Turns the item back to its stored kit rotation over 0.4 s; with enlarging false,
			// RotateObject unlocks the camera at the end.
			StartCoroutine(RotateObject(m_CurrentObj, m_CurrentObj.transform.localRotation, m_CurrentObjRotation, false));
		}
	

		// Mouse-over highlighting is restored on all items right away, while the item is still
		// flying back.
		EnableHighlighter(m_SafetyEquipmentGroup, true);
	}

	//----------------------------------------
	void CompleteCloseAnimation(GameObject obj)
	{
		// Runs when a return flight ends: it hides the description again and, through
		// CompleteAnimation, clears m_CurrentObj and either shows the check button or, during
		// finalizing, closes the doors.
		ShowDescription(obj, false);
		m_SafetykitFocused = false;

		CompleteAnimation(AnimationType.GETBACK_SAFETY_EQUIPMENT, obj);
		m_ObjectHighlighted = false;
	}
	//----------------------------------------
	public void OnClickCheckEquipmentButton()
	{
		m_CheckEquipmentBtnObj.SetActive(false);
		m_SafetyCheckListObj.SetActive(true);
	}

	//----------------------------------------
	public void OnClickCheckListConfirmButton()
	{
		// checkingResult becomes true on the first mismatch, which is either a ticked item that is
		// not in m_CorrectEquipmentList or an unticked item that is in it. With a list of Goggle
		// and Mask, ticking Goggle alone fails when the loop reaches Mask.
		bool checkingResult = false;
		for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
		{
			GameObject checkItem = m_CheckItemsObj.transform.GetChild(i).gameObject;
			Toggle toggle = checkItem.GetComponent<Toggle>();
			if (toggle.isOn && !CheckCorrectEquipement(checkItem.name) ||
				!toggle.isOn && CheckCorrectEquipement(checkItem.name))
			{
				checkingResult = true;
				break;
			}
		}

		if (checkingResult)
		{
			// On a mismatch every tick is cleared and the warning replaces the checklist; closing
			// the warning brings back the check button for another try.
			for (int i = 0; i < m_CheckItemsObj.transform.childCount; i++)
			{
				GameObject checkItem = m_CheckItemsObj.transform.GetChild(i).gameObject;
				Toggle tgEquipment = checkItem.GetComponent<Toggle>();
				tgEquipment.isOn = false;
			}

			m_SafetyCheckListObj.SetActive(false);
			m_WarningMessageBoxObj.SetActive(true);
			m_MessageTextObj.GetComponent<Text> ().text = "안전보호구함에 보유된 안전보호구들을 다시 확인한 다음 올바르게 체크하세요.";
			return;
		}

		// A full match ends the substage by firing the one-shot callback.
		m_SafetyCheckListObj.SetActive(false);
		CompleteAction();
	}

	//----------------------------------------
	public void OnClickCheckListCancelButton()
	{
		m_SafetyCheckListObj.SetActive(false);
		m_CheckEquipmentBtnObj.SetActive(true);
	}

	//----------------------------------------
	public void OnClickSCWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive(false);
		m_CheckEquipmentBtnObj.SetActive(true);
	}

	//----------------------------------------
	public void OnClickPlayButton()
	{
		// Uses the same VideoPlayControl whose VideoName DescribeSafetyEquipment set.
		VideoPlayControl videoPlayer = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
		videoPlayer.Play();
	}

	//----------------------------------------
	public void OnClickStopButton()
	{
		VideoPlayControl videoPlayer = m_VideoPlayerObj.transform.GetChild(0).gameObject.GetComponent<VideoPlayControl>();
		videoPlayer.Stop();
	}

	//----------------------------------------
	public GameObject GetSafetyEquipmentObj(string command)
	{
		// Returns the first child, in child order, whose name occurs anywhere in command, or null
		// if none does. Because this is a substring test, the command GasMask also contains Mask,
		// so a Mask child placed before GasMask would be returned.
		for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
		{
			GameObject safetyEquipObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
			if (command.Contains(safetyEquipObj.name))
			{
				return safetyEquipObj;
			}
		}

		return null;
	}

	//----------------------------------------
	public void RotateDoor(GameObject obj, bool opening)
	{
		// obj is a door handle; the coroutine rotates its parent, the door, toward fixed Euler
		// targets.
		GameObject door = obj.transform.parent.gameObject;
		Vector3 destAngle  = Vector3.zero;
		if (opening)
		{
			destAngle = new Vector3(-90.0f, 90.0f, 360.0f);

			// 문이 열리면서 하이라인 비활성화
			HighlightObj(obj, false);
		}
		else
		{
			destAngle = new Vector3(-90.0f, -180.0f, -270.0f);
		}
		// Completion goes through CompleteAnimation, with OPEN_DOOR or CLOSE_DOOR chosen by the
		// opening flag.
		StartCoroutine(RotateDoor(obj, destAngle, opening, CompleteAnimation));
	}

	//----------------------------------------
	public void SetCallback(UnityAction done)
	{
		// Replaces any pending callback; the callback is cleared after it fires, so it must be set
		// again for each completion.
		m_DoneAction = done;
	}

	//----------------------------------------
	IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<AnimationType, GameObject> callback)
	{
		float elapsedTime = 0.0f;
		GameObject parentObj = obj.transform.parent.gameObject;

		// do clamped animation...
		while (elapsedTime <= MAX_ROTATION_INTERVAL)
		{
			elapsedTime += Time.deltaTime;
			// Each frame lerps from the door's current rotation rather than a fixed start, with t
			// = elapsed / 3 growing, so the door moves quickly at first, slows, and reaches the
			// target once t hits 1. At 60 fps the first step covers about 0.6 % of the remaining
			// angle.
			parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation, Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);
			yield return null;
		}

		// The completion branch is reached only after the full 3 s, whatever the door's remaining
		// angle.
		if (opening)
		{
			CompleteAnimation(AnimationType.OPEN_DOOR, obj);
		}
		else
		{
			CompleteAnimation(AnimationType.CLOSE_DOOR, obj);
		}
	}

	//----------------------------------------
	IEnumerator TransitionObject(GameObject obj, Vector3 startPos, Vector3 destPos, Quaternion startRotation, Quaternion destRotation, bool enlarging, System.Action<AnimationType, GameObject> callback)
	{
		float elapsedTime = 0.0f;
		
		while (elapsedTime <= MAX_TRANSLATION_TIME)
		{
			Vector3 FlightCenter = (startPos + destPos) * 0.5f;

			FlightCenter -= new Vector3(1.0f, 1.0f, 1.0f);
				
			Vector3 riseRelCenter = startPos - FlightCenter;
			Vector3 setRelCenter = destPos - FlightCenter;

			elapsedTime += Time.deltaTime;

			if (enlarging)
			{
				obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
				obj.transform.localPosition += FlightCenter;
			}
			else
			{
				obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
				obj.transform.position += FlightCenter;
			}

			obj.transform.localRotation = Quaternion.Lerp(startRotation, destRotation, elapsedTime / MAX_TRANSLATION_TIME);
			yield return null;
		}

		if (enlarging)
		{
			CompleteAnimation(AnimationType.ENLARGE_SAFETY_EQUIPMENT, obj);
		}
		else
		{
			CompleteAnimation(AnimationType.GETBACK_SAFETY_EQUIPMENT, obj);
			m_ObjectHighlighted = false;
		}
	}

	//----------------------------------------
	void HighlightObj(GameObject obj, bool enable)
	{
		// obj must carry a Highlighter component; its enabled and tween flags are switched
		// together.
		HighlightingSystem.Highlighter highlighter = obj.GetComponent<HighlightingSystem.Highlighter>();
		highlighter.enabled = enable ? true : false;
		highlighter.tween = enable ? true : false;
	}

	//----------------------------------------
	void ShowDescription(GameObject obj, bool enable)
	{
		// The panel itself follows enable, but the content pages are only touched when showing.
		m_EquipmentDescriptionObj.SetActive(enable);
		if (!enable)
			return;

		// clear equipment decription contents
		GameObject currentContent = null;
		// All pages are hidden and the one named like obj is remembered, so exactly one page ends
		// up visible, or none if no name matches.
		for (int i = 0; i < m_EquipmentContentObj.transform.childCount; i++)
		{
			GameObject equipmentContent = m_EquipmentContentObj.transform.GetChild(i).gameObject;
			if (obj.name == equipmentContent.name)
			{
				currentContent = equipmentContent;
			}
			if (equipmentContent.activeSelf)
				equipmentContent.SetActive(false);
		}

		// show equipment description
		if (currentContent != null)
		{
			currentContent.SetActive(true);
			SetTitle(currentContent);
			// Default 1.0 = Scrollbar top positoin, 0 = bottom position.
			m_ScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
		}
	}
		
	//----------------------------------------
	void SetTitle(GameObject obj)
	{
		// Maps the eight item names to their display titles; any other name leaves the current
		// title text unchanged.
		Text title = m_EquipmentDescriptionTitleObj.GetComponent<Text>();
		switch (obj.name)
		{
			case "Breather" :
				title.text = "산소호흡기";
				break;
			case "FireBlenket" :
				title.text = "소방담요";
				break;
			case "FirstAidKit" :
				title.text = "구급상자";
				break;
			case "GasMask" :
				title.text = "방독면";
				break;
			case "Suit":
				title.text = "실험복";
				break;
			case "Goggle" :
				title.text = "보안경";
				break;
			case "Mask" :
				title.text = "마스크";
				break;
			case "Globes" :
				title.text = "보호장갑";
				break;
		}
	}

	//----------------------------------------
	void SetPositionUsageParagraph(GameObject obj)
	{
		GameObject summaryTextObj = obj.transform.Find("SummaryText").gameObject;
		RectTransform summaryTextRectTransform = summaryTextObj.GetComponent<RectTransform>();

		GameObject howtouserTitleObj = obj.transform.Find("HowtouserTitle").gameObject;
		RectTransform howtouserTitleTransform = howtouserTitleObj.GetComponent<RectTransform>();

		RectTransform videoPanelTransfrom = m_VideoPlayerObj.GetComponent<RectTransform>();

		Vector3 localPos = howtouserTitleObj.transform.localPosition;
		localPos.y = (summaryTextObj.transform.localPosition.y - summaryTextRectTransform.rect.height) - 40.0f;
		howtouserTitleObj.transform.localPosition = new Vector3(localPos.x, localPos.y, localPos.z);

		m_VideoPlayerObj.transform.SetParent(obj.transform);

		localPos = m_VideoPlayerObj.transform.localPosition;
		localPos.y = (howtouserTitleObj.transform.localPosition.y - (videoPanelTransfrom.rect.height / 2)) - howtouserTitleTransform.rect.height - 5.0f;
		m_VideoPlayerObj.transform.localPosition = new Vector3(localPos.x, localPos.y, localPos.z);
	}

	//----------------------------------------
	void EnableExperimentalInstrument(bool enable)
	{
		// Only the direct children of these five groups have their MeshCollider toggled; deeper
		// objects are left alone.
		List<GameObject> instrumentLists = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, 
			m_SampleGroup, m_DishPipetteGroup};

		foreach(GameObject obj in instrumentLists)
		{
			EnableObjectMeshCollider(obj, enable);
		}
	}

	//----------------------------------------
	void EnableHighlighter(GameObject parentObj, bool enable)
	{
		// Door children are skipped. Enabling adds an ObjectMouseOverManager, and disabling
		// switches its highlight off before destroying it, so no outline is left behind.
		for (int i = 0; i < parentObj.transform.childCount; i++)
		{
			GameObject obj = parentObj.transform.GetChild(i).gameObject;
			if (obj.name.Contains("UpperDoor") || obj.name.Contains("BottomDoor"))
				continue;

			if (enable)
			{
				obj.AddComponent<ObjectMouseOverManager>();
			}
			else
			{
				ObjectMouseOverManager mouseOverManager = obj.GetComponent<ObjectMouseOverManager>();
				if (mouseOverManager != null)
				{
					mouseOverManager.EnableHighlighter(false);
					GameObject.DestroyImmediate(mouseOverManager);
				}
			}
		}
	}

	//----------------------------------------
	void EnableObjectMeshCollider(GameObject parentObj, bool enable)
	{
		for (int i = 0; i < parentObj.transform.childCount; i++)
		{
			GameObject obj = parentObj.transform.GetChild(i).gameObject;
			MeshCollider collider = obj.GetComponent<MeshCollider>();

			if (collider != null)
				collider.enabled = enable;
		}
	}

	//----------------------------------------
	void CheckDoorsOpened()
	{
		// With fewer than two recorded handles the doors cannot all be open yet. With two or more,
		// all must be true, and the message box is closed before the callback fires.
		if (m_DoorOpenStateList.Count < 2)
			return;

		bool isBothDoorsOpened = true;

		foreach (KeyValuePair<GameObject, bool> state in m_DoorOpenStateList)
		{
			if (state.Value == false)
			{
				isBothDoorsOpened = false;
				break;
			}
		}

		if (isBothDoorsOpened && m_DoneAction != null)
		{
			MessageBoxController<GMessageBoxStory>.G.CloseMessage();
			CompleteAction();
		}
	}

	//----------------------------------------
	bool CheckCorrectEquipement(string objectName)
	{
		foreach (string equipment in m_CorrectEquipmentList)
		{
			// Matching is by exact name, so "Mask" does not match "GasMask".
			if (equipment == objectName)
				return true;
		}

		return false;
	}

	//----------------------------------------
	IEnumerator RotateObject(GameObject obj, Quaternion startRotation, Quaternion destRotation, bool enlarging)
	{
		float elapsedTime = 0.0f;

		if (enlarging)
		{
			obj.transform.Rotate(0.0f, 0.0f, -45.0f);
		}

		// The loop runs while elapsed <= 0.4 s, so on the last frame t can exceed 1;
		// Quaternion.Lerp clamps it, which leaves the item exactly at destRotation.
		while (elapsedTime <= DEFAULT_ROTATION_TIME)
		{
			elapsedTime += Time.deltaTime;
			obj.transform.localRotation = Quaternion.Lerp(startRotation, destRotation, elapsedTime / DEFAULT_ROTATION_TIME);
			yield return null;
		}

		// Only the return turn unlocks the camera, pairing with the Lock in
		// DescribeSafetyEquipment.
		if (!enlarging)
		{
			SingleSceneObject<GCameraDirector>.G.UnLock();
		}
	}

	//----------------------------------------
	void CompleteAnimation(GameObject obj)
	{
		// Handles completion of the outward flight: it shows the description and parents the item
		// to the camera so it moves with the camera; an object named Video Panel is not
		// reparented.
		ShowDescription(obj, true);
		if (obj.name != "Video Panel")
			obj.transform.parent = m_MainCameraObj.transform;
	}

	//----------------------------------------
	void CompleteAnimation(AnimationType type, GameObject obj)
	{
		// During finalizing, door openings and descriptions are skipped, a returned item triggers
		// CloseDoor instead of the check button, and a closed door still fires the one-shot
		// callback.
		switch (type)
		{
			case AnimationType.OPEN_DOOR:
				if (!m_Finalizing)
				{
					// The handle's click manager is removed so an opened door cannot be clicked
					// again, and the handle is recorded as open.
					GameObject.DestroyImmediate(obj.GetComponent<ObjectClickManager>());
					m_DoorOpenStateList[obj] = true;

					CheckDoorsOpened();
				}
				break;
			case AnimationType.ENLARGE_SAFETY_EQUIPMENT:
				if (!m_Finalizing)
				{
					ShowDescription(obj, true);
				}
				break;
			case AnimationType.GETBACK_SAFETY_EQUIPMENT:
				if (m_Finalizing)
				{
					CloseDoor();
				}
				else
				{
					m_CheckEquipmentBtnObj.SetActive(true);
				}
				// Clearing the current item lets DescribeSafetyEquipment accept the same item
				// again on a later pick.
				m_CurrentObj = null;
				break;
			case AnimationType.CLOSE_DOOR:
				CompleteAction();
				break;
		}
	}

	void CompleteAction()
	{
		// Invokes the callback and then clears it, so two doors closing, or a checklist pass
		// followed by a door closing, fire it only once per SetCallback.
		if (m_DoneAction != null)
		{
			m_DoneAction();
			m_DoneAction = null;
		}
	}
}
