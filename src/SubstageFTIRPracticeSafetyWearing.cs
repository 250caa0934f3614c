/*
 * Runs a safety-equipment substage in which two cabinet doors are clicked open, the equipment
 * inside becomes hoverable only once both are open, and chosen equipment is shown on an avatar and
 * recorded in the shared GEvaluationFTIR flags. PrepareSubstage sets scene visibility, puts click
 * and mouse-over managers on the door handles and double-click managers on the equipment.
 * FinalizeSubstage reports the flags to ProctorSafetyWearing, removes those managers, hides the
 * avatar gear and closes both doors. Door motion runs as coroutines that end in CompleteAnimation,
 * which keeps the two door-open flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using MovementEffects;

using HighlightingSystem;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class SubstageFTIRPracticeSafetyWearing : MonoBehaviour
{
    /// <summary>
    /// Selects the CompleteAnimation branch; NONE falls to the default case and does nothing.
    /// </summary>
    public enum AnimationType
    {
        NONE,
        OPEN_DOOR,
        CLOSE_DOOR
    }

    public enum CheckType
    {
        NONE,
        MASK,
        GLOBE,
        SUIT,
        GOOGLE,
    }

    public GameObject m_PelraRixToolbarPanel;

    public GameObject m_SafetyEquipmentGroup;
    public GameObject[] m_DoorList;
    public GameObject m_UpperDoorObj;
    public GameObject m_BottomDoorObj;

    public GameObject m_AvartarObj;
    public GameObject m_SuitObj;
    public GameObject m_GoggleObj;
    public GameObject m_GlobeObj;
    public GameObject m_MaskObj;

    public GameObject m_FTIR;
    public GameObject m_FTIRMonitor;
    public GameObject m_FTIRGroup;

    public GameObject m_Hood1Obj;
    public GameObject m_Hood2Obj;

    public GameObject m_ProctorProctorBaseObj;

    private bool m_UpperDoor = false;
    private bool m_BottomDoor = false;
    /// <summary>
    /// Set by FinalizeSubstage so that door-opening coroutines still running afterwards do not
    /// re-add click and mouse-over managers; PrepareSubstage clears it.
    /// </summary>
    private bool m_Finalizing = false;

    /// <summary>
    /// Length in seconds of one door rotation; the lerp factor elapsed/1.5 reaches 1 at its end.
    /// </summary>
    private const float MAX_ROTATION_INTERVAL = 1.5f;

    /// <summary>
    /// Plain wrappers over m_UpperDoor and m_BottomDoor; both are changed only when a door
    /// animation completes.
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

    public void PrepareSubstage()
    {
        m_Finalizing = false;

        if (m_PelraRixToolbarPanel.activeSelf)
        {
            m_PelraRixToolbarPanel.SetActive(false);
        }

        // The FTIR body and monitor are switched on, the FTIR group and both hoods switched off;
        // the activeSelf checks only skip calls that would change nothing.
        if (!m_FTIR.activeSelf)
        {
            m_FTIR.SetActive(true);
        }

        if (!m_FTIRMonitor.activeSelf)
        {
            m_FTIRMonitor.SetActive(true);
        }

        if (m_FTIRGroup.activeSelf)
        {
            m_FTIRGroup.SetActive(false);
        }

        if (m_Hood1Obj.activeSelf)
        {
            m_Hood1Obj.SetActive(false);
        }

        if (m_Hood2Obj.activeSelf)
        {
            m_Hood2Obj.SetActive(false);
        }

        m_AvartarObj.SetActive(true);

        foreach (GameObject obj in m_DoorList)
        {
            // Each door's handle is looked up as a child named Handle under the door's first
            // child; if no such child exists, Find returns null and reading gameObject throws.
            GameObject lobj = obj.transform.GetChild(0).Find("Handle").gameObject;
            AddObjectClickManager(lobj);
        }

        // Double-click managers are added here, while the equipment mouse-over managers wait until
        // CompleteAnimation sees both doors open.
        PrepareWearing(true);
    }


    public void FinalizeSubstage()
    {
        m_Finalizing = true;

        // Reports the wear flags before the avatar gear is hidden and the managers are removed.
        UpdateStatus();

        if (m_AvartarObj.activeSelf)
        {
            m_AvartarObj.SetActive(false);
        }

        foreach (GameObject obj in m_DoorList)
        {
            GameObject lobj = obj.transform.GetChild(0).Find("Handle").gameObject;
            DestroyObjectClickManager(lobj);
        }


        PrepareWearing(false);

        // Equipment mouse-over managers exist if both doors were left open, so they are removed
        // here whatever the door state.
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject obj0 = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            DestroyObjectMouseOverControl(obj0);
        }

        for (int i = 0; i < m_AvartarObj.transform.childCount; i++)
        {
            GameObject obj0 = m_AvartarObj.transform.GetChild(i).gameObject;
            // Matches by substring, so every avatar child whose name contains one of these four
            // words is hidden, covering the pieces WearingObject turns on.
            if (obj0.name.Contains("Suit") || obj0.name.Contains("Globes") || obj0.name.Contains("Goggle") || obj0.name.Contains("Mask"))
            {
                obj0.SetActive(false);
            }
        }

        // Closing runs as coroutines; with m_Finalizing already true, their completion still
        // clears the open flags and click managers, while any opening that finishes later is
        // ignored.
        RotateDoor(m_UpperDoorObj.transform.GetChild(0).gameObject, false);
        RotateDoor(m_BottomDoorObj.transform.GetChild(0).gameObject, false);
    }

    public void OnClickEvent(GameObject obj)
    {
        // A click on a handle opens its door, while a click on a door object itself closes it
        // through its first child, whose parent is that door. Other names are ignored.
        switch (obj.name)
        {
            case "Handle":
                RotateDoor(obj, true);
                break;

            case "Upper_SafeKit_Door":
            case "Bottom_SafeKit_Door":
                RotateDoor(obj.transform.GetChild(0).gameObject, false);
                break;
        }
    }

    public void WearingObject(GameObject obj, bool wearing)
    {
        // Each recognised name sets its GEvaluationFTIR flag to true and shows the matching avatar
        // piece; this method only sets flags to true, and unrecognised names change nothing.
        switch (obj.name)
        {
            case "Suit":
                SingleSceneObject<GEvaluationFTIR>.G.WEAR_SUIT = true;
                ShowAvartarEquipment(obj);
                break;
            case "Goggle":
                SingleSceneObject<GEvaluationFTIR>.G.WEAR_GOGGLE = true;
                ShowAvartarEquipment(obj);
                break;
            case "Globes":
                SingleSceneObject<GEvaluationFTIR>.G.WEAR_GLOBE= true;
                ShowAvartarEquipment(obj);
                break;
            case "Mask":
                SingleSceneObject<GEvaluationFTIR>.G.WEAR_MASK = true;
                ShowAvartarEquipment(obj);
                break;
        }
    }

    private void PrepareWearing(bool preparing)
    {
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject obj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            // Door entries in the equipment group receive the double-click manager on their first
            // child rather than on themselves; every other child gets it directly.
            if (obj.name.Contains("UpperDoor") || obj.name.Contains("BottomDoor"))
            {
                if (preparing)
                {
                    ObjectDoubleClickManager odcm = obj.transform.GetChild(0).gameObject.AddComponent<ObjectDoubleClickManager>();
                    odcm.SafetyEquipmentManageObj = this.gameObject;
                }
                else
                {
                    ObjectDoubleClickManager odcm = obj.transform.GetChild(0).gameObject.GetComponent<ObjectDoubleClickManager>();
                    if (odcm != null)
                    {
                        // Destroy is deferred by Unity to the end of the frame; children without a
                        // manager are skipped.
                        Destroy(odcm);
                    }
                }
            }
            else
            {
                if (preparing)
                {
                    ObjectDoubleClickManager odcm = obj.AddComponent<ObjectDoubleClickManager>();
                    odcm.SafetyEquipmentManageObj = this.gameObject;
                }
                else
                {
                    ObjectDoubleClickManager odcm = obj.GetComponent<ObjectDoubleClickManager>();
                    if (odcm != null)
                    {
                        Destroy(odcm);
                    }
                }
            }
        }
    }


    private void AddObjectMouseOverControl(GameObject obj)
    {
        // Null objects are ignored; a manager is added only when GetComponent finds none.
        if (obj == null) return;

        ObjectMouseOverManager objmouse = obj.GetComponent<ObjectMouseOverManager>();

        if (objmouse == null)
        {
            objmouse = obj.AddComponent<ObjectMouseOverManager>();
        }

        obj.transform.GetOrAddComponent<ObjectMouseOverManager>();
    }

    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null) return;

        ObjectMouseOverManager objmouse = obj.GetComponent<ObjectMouseOverManager>();

        if (objmouse != false)
        {
            // DestroyImmediate removes the manager at once rather than at frame end, and any
            // Highlighter on the object is then disabled as well.
            DestroyImmediate(objmouse);
        }

        Highlighter h = obj.GetComponent<Highlighter>();
        if (h)
        {
            h.enabled = false;
        }
    }

    private void AddObjectClickManager(GameObject obj)
    {
        if (obj == null) return;

        ObjectClickManager ocm = obj.GetComponent<ObjectClickManager>();

        if (ocm == null)
        {
            obj.AddComponent<ObjectClickManager>();
        }

        // Handles get a mouse-over manager along with the click manager, so hover and click are
        // added and removed together.
        AddObjectMouseOverControl(obj);
    }

    private void DestroyObjectClickManager(GameObject obj)
    {
        if (obj == null) return;

        ObjectClickManager ocm = obj.GetComponent<ObjectClickManager>();

        if (ocm != null)
        {
            Destroy(ocm);
        }

        DestroyObjectMouseOverControl(obj);
    }

    private void ShowAvartarEquipment(GameObject obj)
    {
        // Shows only the first avatar child whose name contains the item's name; for an item named
        // Globes, the first child containing Globes is activated and the loop stops.
        for (int i = 0; i < m_AvartarObj.transform.childCount; i++)
        {
            GameObject obj0 = m_AvartarObj.transform.GetChild(i).gameObject;
            if (obj0.name.Contains(obj.name))
            {
                obj0.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Rotate Door
    /// </summary>
    private void RotateDoor(GameObject obj, bool opening)
    {
        // obj is a handle or a door's first child; the coroutine rotates its parent, not obj
        // itself, toward an open or closed Euler target.
        Vector3 destAngle = Vector3.zero;

        if (opening)
        {
             destAngle = new Vector3(-90.0f, 90.0f, 360.0f);
        }
        else
        {
             destAngle = new Vector3(-90.0f, -180.0f, -270.0f);
        }
        StartCoroutine(RotateDoor(obj, destAngle, opening, null));
    }

    /// <summary>
    /// 문을 회전시키는 코루틴(애니메이션)
    /// </summary>
    private IEnumerator RotateDoor(GameObject obj, Vector3 destAngle, bool opening, Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;

        // Rotating the parent swings the whole door, with obj carried along as its child.
        GameObject parentObj = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;

            // Interpolates from the current rotation each frame with factor elapsed/1.5, so motion
            // eases out; at 0.75 s the factor is 0.5, and because the loop exits only after
            // elapsed passes 1.5, the last step uses a factor clamped to 1 and lands on the
            // target.
            parentObj.transform.rotation = Quaternion.Lerp(parentObj.transform.rotation, Quaternion.Euler(destAngle), elapsedTime / MAX_ROTATION_INTERVAL);

            yield return null;
        }

        if (opening)
        {
            CompleteAnimation(AnimationType.OPEN_DOOR, obj);
        }
        else
        {
            CompleteAnimation(AnimationType.CLOSE_DOOR, obj);
        }
    }

    private void CompleteAnimation(AnimationType type, GameObject obj)
    {
        if (obj == null) return;

        switch (type)
        {
            case AnimationType.OPEN_DOOR:
                if (!m_Finalizing)
                {
                    // handle holds obj's parent, the object that was rotated; whether its name
                    // contains Upper or Bottom decides which flag is set.
                    GameObject handle = obj.transform.parent.gameObject;

                    if (handle != null)
                    {
                        ObjectClickManager ocm;
                        if (handle.name.Contains("Upper"))
                        {
                            UPPER_DOOR_OPEN = true;
                            ocm = handle.GetComponent<ObjectClickManager>();
                            if (ocm == null)
                            {
                                // The rotated parent of an opened door gets a click manager;
                                // OnClickEvent maps clicks on the two SafeKit door names to
                                // closing.
                                handle.AddComponent<ObjectClickManager>();
                            }
                        }

                        if (handle.name.Contains("Bottom"))
                        {
                            BOTTOM_DOOR_OPEN = true;
                            ocm = handle.GetComponent<ObjectClickManager>();
                            if (ocm == null)
                            {
                                handle.AddComponent<ObjectClickManager>();
                            }
                        }

                        // Equipment becomes hoverable only when both doors are open; opening only
                        // the upper door leaves BOTTOM_DOOR_OPEN false, so nothing is added.
                        if (UPPER_DOOR_OPEN && BOTTOM_DOOR_OPEN)
                        {
                            for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                            {
                                GameObject obj0 = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                                AddObjectMouseOverControl(obj0);
                            }
                        }
                    }
                }
                break;

            // Closing is not gated by m_Finalizing, so the closes started in FinalizeSubstage
            // still clear the flags and managers.
            case AnimationType.CLOSE_DOOR:
                {
                    GameObject handle = obj.transform.parent.gameObject;

                    if (handle != null)
                    {
                        ObjectClickManager ocm;
                        if (handle.name.Contains("Upper"))
                        {
                            UPPER_DOOR_OPEN = false;
                            ocm = handle.GetComponent<ObjectClickManager>();
                            if (ocm != null)
                            {
                                Destroy(ocm);
                            }
                        }

                        if (handle.name.Contains("Bottom"))
                        {
                            BOTTOM_DOOR_OPEN = false;
                            ocm = handle.GetComponent<ObjectClickManager>();
                            if (ocm != null)
                            {
                                Destroy(ocm);
                            }
                        }

                        // Equipment mouse-over managers are removed only once both doors are
                        // closed; closing one door while the other stays open leaves the equipment
                        // hoverable.
                        if (!UPPER_DOOR_OPEN && !BOTTOM_DOOR_OPEN)
                        {
                            for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                            {
                                GameObject obj0 = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                                DestroyObjectMouseOverControl(obj0);
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    private void UpdateStatus()
    {
        // Each of the four items is reported under its own key: a worn item passes false, 5, 0 and
        // an item not worn passes true, 0, 0.
        GEvaluationFTIR ginfo = SingleSceneObject<GEvaluationFTIR>.G;

        if (ginfo.WEAR_MASK)
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("MASK.WEARING", false, 5, 0);
        }
        else
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("MASK.WEARING", true, 0, 0);
        }

        if (ginfo.WEAR_GLOBE)
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("GLOBE.WEARING", false, 5, 0);
        }
        else
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("GLOBE.WEARING", true, 0, 0);
        }

        if (ginfo.WEAR_SUIT)
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("SUIT.WEARING", false, 5, 0);
        }
        else
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("SUIT.WEARING", true, 0, 0);
        }

        if (ginfo.WEAR_GOGGLE)
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("GOGLE.WEARING", false, 5, 0);
        }
        else
        {
            this.m_ProctorProctorBaseObj.GetComponent<ProctorSafetyWearing>().UpdateStatus("GOGLE.WEARING", true, 0, 0);
        }
    }
}
