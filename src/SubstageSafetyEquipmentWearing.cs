/*
 * Runs the hands-on wearing exercise: the player opens the cabinet doors, then picks the
 * highlighted equipment items one at a time. OpenDoor attaches click handlers to each door handle
 * and marks every door as not open. RotateDoor animates a door, and once every opening animation
 * has finished the stored callback fires. Each Highlight method names the one item WearingObject
 * will accept. WearingObject shows a correct item on the avatar and fires the callback, and shows
 * a warning for any other item. FinalizeSubstage removes listeners, handlers, highlights and
 * avatar equipment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using StoryMaker;
using UnityEngine.Events;
using HighlightingSystem;
using UnityEngine.UI;

public class SubstageSafetyEquipmentWearing : MonoBehaviour {

    public enum SubstageState
    {
        OPEN_DOOR               = 0,
        WEARING_SAFETYEQUIPMENT = 1,
        CLOSE_DOOR              = 2
    }

    public GameObject m_CameraDirector;

    // Experimental Instruments
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_SafetyEquipmentGroup;

    public GameObject m_MainCameraObj;

    public GameObject[] m_DoorList;
    public GameObject m_AvartarObj;
    public GameObject m_SuitObj;
    public GameObject m_GoggleObj;
    public GameObject m_GlobeObj;
    public GameObject m_MaskObj;

    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;


    private UnityAction m_DoneAction;
    /// <summary>
    /// Seconds each door rotation runs; it is also the divisor for the lerp factor.
    /// </summary>
    private const float MAX_ROTATION_INTERVAL = 3.0f;

    private SubstageState m_CurrentState;
    /// <summary>
    /// Maps each m_DoorList entry to whether its opening animation has finished. OpenDoor fills it
    /// with false, and CompleteAnimation flips entries to true.
    /// </summary>
    private Dictionary<GameObject, bool> m_DoorOpenStateList = new Dictionary<GameObject, bool>();
    /// <summary>
    /// The only item WearingObject accepts. It is null when nothing is pending, which HighlightObj
    /// tolerates.
    /// </summary>
    private GameObject m_CurrentWearingObj;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);

        // set UI
        m_AvartarObj.SetActive(true);

        Button messageButton = m_MessageButtonObj.GetComponent<Button>();
        // This listener is removed in FinalizeSubstage, so Prepare and Finalize calls must be
        // paired to avoid duplicate listeners.
        messageButton.onClick.AddListener(OnClickSEWarningCloseButton);
    }

    public void FinalizeSubstage()
    {
        EnableExperimentalInstrument(true);

        Button messageButton = m_MessageButtonObj.GetComponent<Button>();
        messageButton.onClick.RemoveListener(OnClickSEWarningCloseButton);

        // Strips the double-click handlers from the equipment.
        PrepareWearing(false);

        foreach (GameObject obj in m_DoorList)
        {
            // The handle is found as the direct child named "Handle" of each door's child 0;
            // CompleteAnimation relies on the same shape. A closing rotation never reports
            // completion.
            GameObject doorHandle = obj.transform.GetChild(0).Find("Handle").gameObject;
            HighlightObj(doorHandle, false);
            RotateDoor(doorHandle, false);
        }

        HighlightObj(m_CurrentWearingObj, false);

        for (int i = 0; i < m_AvartarObj.transform.childCount; ++i)
        {
            GameObject avartarEquipmentObj = m_AvartarObj.transform.GetChild(i).gameObject;

            // Hides any avatar child whose name contains one of these four words, undoing what
            // ShowAvartarEquipment turned on.
            if (avartarEquipmentObj.name.Contains("Suit") || avartarEquipmentObj.name.Contains("Globes") || avartarEquipmentObj.name.Contains("Goggle") || avartarEquipmentObj.name.Contains("Mask"))
            {
                avartarEquipmentObj.SetActive(false);
            }
        }

        m_AvartarObj.SetActive(false);
    }

    public void OpenDoor()
    {
        m_CurrentState = SubstageState.OPEN_DOOR;

        foreach (GameObject obj in m_DoorList)
        {
            GameObject doorHandle = obj.transform.GetChild(0).Find("Handle").gameObject;

            // A new ObjectClickManager is added on every call; nothing in this class removes it.
            ObjectClickManager objClickManager = doorHandle.AddComponent<ObjectClickManager>();
            objClickManager.SafetyEquipmentManageObj = this.gameObject;
            HighlightObj(doorHandle, true);

            // Resets every door to not-open so CheckDoorsOpened waits for all of them again.
            m_DoorOpenStateList[obj] = false;
        }

        // Reports done as soon as the doors become clickable, not when they open. The door-opening
        // completion comes later through CheckDoorsOpened.
        CompleteAction();
    }

    public void HighlightSuit()
    {
        m_CurrentState = SubstageState.WEARING_SAFETYEQUIPMENT;

        // Only the suit step attaches the double-click handlers, and the later Highlight methods
        // rely on them already being present.
        PrepareWearing(true);

        m_CurrentWearingObj = m_SuitObj;
        HighlightObj(m_SuitObj, true);

        CompleteAction();
    }

    public void HighlightGoggle()
    {
        m_CurrentWearingObj = m_GoggleObj;
        HighlightObj(m_GoggleObj, true);

        CompleteAction();
    }

    public void HighlightGlobe()
    {
        m_CurrentWearingObj = m_GlobeObj;
        HighlightObj(m_GlobeObj, true);

        CompleteAction();
    }

    public void HighlightMask()
    {
        m_CurrentWearingObj = m_MaskObj;
        HighlightObj(m_MaskObj, true);

        CompleteAction();
    }

    /// <summary>
    /// Compares by reference with the pending item. Example: with m_GoggleObj pending, picking the
    /// suit shows the warning and leaves the goggles pending. Picking the goggles instead
    /// unhighlights them, shows them on the avatar, clears the pending item and calls the callback.
    /// An item that is already worn therefore triggers the warning if picked again.
    /// </summary>
    public void WearingObject(GameObject obj, bool wearing)
    {
        if (obj == m_CurrentWearingObj)
        {
            HighlightObj(obj, false);
            ShowAvartarEquipment(obj);
            m_CurrentWearingObj = null;

            // Only the mask step also closes the story message box.
            if (obj == m_MaskObj)
            {
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            }

            CompleteAction();

            return;
        }

        // The warning stays up until its button runs OnClickSEWarningCloseButton.
        m_WarningMessageBoxObj.SetActive(true);
        Text messageText = m_MessageTextObj.GetComponent<Text>();
        messageText.text = "<color=cyan>착용할 안전보호구가 아닙니다.</color> 다시 확인하세요";
    }

    public void OnClickSEWarningCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Rotates the handle's parent, which is child 0 of the door, not the door object itself.
    /// Opening also clears the handle highlight, and only opening rotations are counted toward
    /// completion.
    /// </summary>
    public void RotateDoor(GameObject obj, bool opening)
    {
        GameObject parent = obj.transform.parent.gameObject;
        Vector3 destAngle = Vector3.zero;

        if (opening)
        {
            HighlightObj(obj, false);
            destAngle = new Vector3(-90f, 90.0f, 360.0f);
        }
        else
        {
            destAngle = new Vector3(-90.0f, -180f, -270f);
        }

        StartCoroutine(this.RotateDoor(obj, destAngle, opening, new System.Action<GameObject>(this.CompleteAnimation)));
    }

    /// <summary>
    /// Each frame lerps from the current rotation toward the target with factor elapsed / 3; for
    /// example, at 1.5 s the factor is 0.5 of the remaining gap. On the last frame the factor
    /// reaches or exceeds 1, which Quaternion.Lerp clamps, so the rotation ends exactly on the
    /// target.
    /// </summary>
    private IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;
        GameObject parentObj = obj.transform.parent.gameObject;
        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;

            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation, Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);

            yield return null;
        }

        // Only an opening rotation reports completion through the caller's callback.
        if (opening)
            callback(obj);
    }

    /// <summary>
    /// Assumes obj carries a Highlighter. The tween flag is switched together with enabled.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        if (obj == null)
            return;

        Highlighter highlighter = obj.GetComponent<Highlighter>();
        highlighter.enabled = enable == true ? true : false;
        highlighter.tween = enable == true ? true : false;
    }

    private void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> glasswares = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup };

        foreach (GameObject glassware in glasswares)
            EnableObjectMeshCollider(glassware, enable);
    }

    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; ++i)
        {
            GameObject childObject = parentObj.transform.GetChild(i).gameObject;
            MeshCollider meshCollider = childObject.GetComponent<MeshCollider>();

            if (meshCollider != null)
            {
                meshCollider.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Activates only the first avatar child whose name contains the picked object's name; for
    /// example, a picked object named Mask shows the first child with Mask in its name.
    /// </summary>
    private void ShowAvartarEquipment(GameObject obj)
    {
        for (int i = 0; i < m_AvartarObj.transform.childCount; ++i)
        {
            GameObject avartarEquipmentObj = m_AvartarObj.transform.GetChild(i).gameObject;

            if (avartarEquipmentObj.name.Contains(obj.name))
            {
                avartarEquipmentObj.SetActive(true);
                break;
            }        
        }
    }

    /// <summary>
    /// Children whose names contain UpperDoor or BottomDoor are skipped, so only equipment gets
    /// double-click handlers. DestroyImmediate removes the component at once, one per object per
    /// call.
    /// </summary>
    private void PrepareWearing(bool preparing)
    {
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; ++i)
        {
            GameObject safetyEquipmentObj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;

            if (safetyEquipmentObj.name.Contains("UpperDoor") || safetyEquipmentObj.name.Contains("BottomDoor"))
            {
                continue;
            }

            if (preparing)
            {
                ObjectDoubleClickManager ojbDoubleClickManager = safetyEquipmentObj.AddComponent<ObjectDoubleClickManager>();
                ojbDoubleClickManager.SafetyEquipmentManageObj = this.gameObject;
            }
            else
            {
                ObjectDoubleClickManager ojbDoubleClickManager = safetyEquipmentObj.GetComponent<ObjectDoubleClickManager>();
                if (ojbDoubleClickManager != null)
                {
                    DestroyImmediate(ojbDoubleClickManager);
                }
            }
        }
    }

    /// <summary>
    /// Treated as all open when every tracked door is open, and also when no doors are tracked. It
    /// then closes the story message and calls whatever callback is stored at that moment, which
    /// may have been replaced by a later SetCallback.
    /// </summary>
    private void CheckDoorsOpened()
    {
        bool openingDoors = true;

        foreach (KeyValuePair<GameObject, bool> doorState in m_DoorOpenStateList)
        {
            if (doorState.Value == false)
            {
                openingDoors = false;
                break;
            }
        }
 
        if (openingDoors)
        {
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();

            CompleteAction();
        }  
    }

    private void CompleteAnimation(GameObject obj)
    {
        // Handle → child 0 → door: the grandparent is the m_DoorList entry that OpenDoor used as
        // the key.
        m_DoorOpenStateList[obj.transform.parent.parent.gameObject] = true;
        CheckDoorsOpened();
    }

    private void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
