/*
 * Runs the safety-gear substage, in which two kit doors are opened and gear items then appear on
 * an avatar. PrepareSubstage records the door transforms and makes each door's handle clickable;
 * OnClickEvent starts a timed rotation coroutine, and CompleteAnimation then updates the two door
 * flags, makes an opened door clickable for closing, and enables hover on the equipment only while
 * both doors are open. WearingObject shows the matching avatar piece and sets a flag on the shared
 * GEvaluation. FinalizeSubstage strips the added components, restores doors and avatar, and
 * reports those flags to the proctor script.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class SubstageAASSafetyWearing : MonoBehaviour {

    /// <summary>
    /// Tells CompleteAnimation which bookkeeping to run once a door rotation ends; NONE falls to
    /// the default branch and does nothing.
    /// </summary>
    public enum AnimationType
    {
        NONE = 0,
        OPEN_DOOR = 1,
        CLOSE_DOOR = 2,
    }

    public GameObject m_SafetyEquipmentGroup;
    public GameObject[] m_DoorList;
    public GameObject m_UpperDoorObj;
    public GameObject m_BottomDoorObj;

    public GameObject m_AvartarObj;
    public GameObject m_SuitObj;
    public GameObject m_GoggleObj;
    public GameObject m_GlobeObj;
    public GameObject m_MaskObj;

    public ProctorSafetyWearing m_SafetyWearingScript;
    private bool m_UpperDoor;
    private bool m_BottomDoor;
    /// <summary>
    /// Set by FinalizeSubstage so that an opening rotation still running when the substage ends
    /// does not re-add click controls when it completes.
    /// </summary>
    private bool m_Finalizing;
    /// <summary>
    /// Seconds each door rotation coroutine runs before its completion bookkeeping.
    /// </summary>
    private const float MAX_ROTATION_INTERVAL = 1.5f;
    /// <summary>
    /// Door positions and angles captured in PrepareSubstage and written back in FinalizeSubstage;
    /// entries are appended on every preparation.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    /// <summary>
    /// These flags are set when a door finishes opening and cleared when it finishes closing;
    /// equipment hover is added only when both are true and removed only when both are false.
    /// </summary>
    private bool UPPER_DOOR_OPEN{
        get {return m_UpperDoor;}
        set {m_UpperDoor = value;}
    }

    private bool BOTTOM_DOOR_OPEN{
        get {return m_BottomDoor;}
        set {m_BottomDoor = value;}
    }

    public void PrepareSubstage ()
    {
        m_Finalizing = false;
        // Captured before any door can move, so FinalizeSubstage has the starting pose to put both
        // doors back.
        AddOriginTransformList();
        m_AvartarObj.SetActive(true);

        foreach (GameObject obj in m_DoorList)
        {
            // Find searches under each door's first child; if that child or a child named Handle
            // is missing, reading gameObject on the result throws.
            GameObject handleObj = obj.transform.GetChild(0).Find("Handle").gameObject;
            AddObjectClickControl(handleObj);
        }

        PrepareWearing(true);
    }

    public void FinalizeSubstage ()
    {
        m_Finalizing = true;
        SingleSceneObject<GCameraDirector>.G.UnLock();

        foreach (GameObject obj in m_DoorList)
        {
            GameObject handleObj = obj.transform.GetChild(0).Find("Handle").gameObject;
            DestroyObjectClickControl(handleObj);
        }

        PrepareWearing(false);

        // Removes the controls CompleteAnimation gave to an opened door; for a door that never
        // opened the helpers find nothing and skip it.
        DestroyObjectClickControl(m_UpperDoorObj);
        DestroyObjectClickControl(m_BottomDoorObj);

        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject obj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            DestroyObjectMouseOverControl(obj);
        }

        for (int i = 0; i < m_AvartarObj.transform.childCount; i++)
        {
            GameObject obj = m_AvartarObj.transform.GetChild(i).gameObject;
            // Avatar pieces are matched by the same name substrings WearingObject accepts, so
            // every piece shown during the substage is hidden again.
            if (obj.name.Contains("Suit") || obj.name.Contains("Globes") || obj.name.Contains("Goggle") || obj.name.Contains("Mask"))
            {
                obj.SetActive(false);
            }
        }

        // Writes back the world position and euler angles captured in PrepareSubstage.
        foreach (ObjectOriginTransform objOrigin in m_OriginTransformList)
        {
            objOrigin.Object.transform.position = objOrigin.Position;
            objOrigin.Object.transform.eulerAngles = objOrigin.EulerAngle;
        }

        m_AvartarObj.SetActive(false);
        // Reports last, reading the flags WearingObject set during the substage.
        UpdateStatus();
    }

    public void OnClickEvent (GameObject obj)
    {
        // A handle click opens its door; a click on an opened door, which only gets click control
        // after opening, closes it. The door's first child is passed because the coroutine rotates
        // the parent of what it receives, which here is the door itself.
        switch (obj.name)
        {
            case "Handle":
                RotateDoor(obj, true);
                break;

            case "Upper_SafeKit_Door":
            case "Bottom_SafeKit_Door":
                RotateDoor(obj.transform.GetChild(0).gameObject, false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Shows the avatar piece for a gear item and records it in GEvaluation; these flags are only
    /// ever set to true here, and unknown names are ignored.
    /// </summary>
    public void WearingObject (GameObject obj, bool wearing)
    {
        switch (obj.name)
        {
            case "Suit":
                ShowAvartarEquipment(obj);
                SingleSceneObject<GEvaluation>.G.WEAR_SUIT = true;
                break;
            case "Goggle":
                ShowAvartarEquipment(obj);
                SingleSceneObject<GEvaluation>.G.WEAR_GOGGLE = true;
                break;
            case "Globes":
                ShowAvartarEquipment(obj);
                SingleSceneObject<GEvaluation>.G.WEAR_GLOBE = true;
                break;
            case "Mask":
                ShowAvartarEquipment(obj);
                SingleSceneObject<GEvaluation>.G.WEAR_MASK = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds or removes a double-click manager on each equipment child, skipping the door objects
    /// that sit in the same group, identified by name.
    /// </summary>
    private void PrepareWearing (bool preparing)
    {
        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
        {
            GameObject obj = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
            if (obj.name.Contains("UpperDoor") || obj.name.Contains("BottomDoor"))
            {
                continue;
            }

            if (preparing)
            {
                AddObjectDoubleClickManager(obj);
            }
            else
            {
                DestroyObjectDoubleClickManager(obj);
            }
        }
    }

    /// <summary>
    /// Adds the click component only when missing, so repeat calls do not stack copies, then adds
    /// hover handling.
    /// </summary>
    private void AddObjectClickControl (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl controlObj = obj.GetComponent<ToolObjectClickControl>();
        if (controlObj == null)
        {
            obj.AddComponent<ToolObjectClickControl>();
        }

        AddObjectMouseOverControl(obj);
    }

    private void DestroyObjectClickControl (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl controlObj = obj.GetComponent<ToolObjectClickControl>();
        if (controlObj != null)
        {
            // DestroyImmediate removes the component at once, so a GetComponent in the same frame
            // no longer finds it and a following add creates a fresh one.
            DestroyImmediate(controlObj);
        }

        DestroyObjectMouseOverControl(obj);
    }

    private void AddCapClickControl (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl controlObj = obj.GetComponent<PracticeCapObjectClickControl>();
        if (controlObj == null)
        {
            obj.AddComponent<PracticeCapObjectClickControl>();
        }

        AddObjectMouseOverControl(obj);
    }

    private void DestroyCapClickControl (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        PracticeCapObjectClickControl controlObj = obj.GetComponent<PracticeCapObjectClickControl>();
        if (controlObj != null)
        {
            DestroyImmediate(controlObj);
        }

        DestroyObjectMouseOverControl(obj);
    }

    private void AddObjectMouseOverControl (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        var component = obj.GetComponent<ObjectMouseOverManager>();
        if (component == null)
            component = obj.AddComponent<ObjectMouseOverManager>();

        obj.transform.GetOrAddComponent<ObjectMouseOverManager>();
    }

    private void DestroyObjectMouseOverControl (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectMouseOverManager controlObj = obj.GetComponent<ObjectMouseOverManager>();
        if (controlObj)
        {
            DestroyImmediate(controlObj);
        }

        // The highlighter is only disabled, not removed, so the component stays on the object.
        var component2 = obj.GetComponent<HighlightingSystem.Highlighter>();
        if (component2)
        {
            component2.enabled = false;
        }
    }

    private void AddObjectClickManager (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectClickManager controlObj = obj.GetComponent<ObjectClickManager>();
        if (controlObj == null)
        {
            obj.AddComponent<ObjectClickManager>();
        }
    }

    private void DestroyObjectClickManager (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectClickManager controlObj = obj.GetComponent<ObjectClickManager>();
        if (controlObj != null)
        {
            // Unlike the other removal helpers this uses Destroy, which defers removal to the end
            // of the frame, so GetComponent still finds the component until then.
            Destroy(controlObj);
        }
    }

    private void AddObjectDoubleClickManager (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectDoubleClickManager controlObj = obj.GetComponent<ObjectDoubleClickManager>();
        if (controlObj == null)
        {
            obj.AddComponent<ObjectDoubleClickManager>();
        }
    }

    private void DestroyObjectDoubleClickManager (GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectDoubleClickManager controlObj = obj.GetComponent<ObjectDoubleClickManager>();
        if (controlObj != null)
        {
            DestroyImmediate(controlObj);
        }
    }

    private void ShowAvartarEquipment (GameObject obj)
    {
        for (int i = 0; i < m_AvartarObj.transform.childCount; i++)
        {
            GameObject avartarObj = m_AvartarObj.transform.GetChild(i).gameObject;
            // Substring match: the first avatar child whose name contains the item name is shown,
            // so an item named Mask shows the first child with Mask anywhere in its name.
            if (avartarObj.name.Contains(obj.name))
            {
                avartarObj.SetActive(true);
                break;
            }
        }
    }

    private void RotateDoor (GameObject obj, bool opening)
    {
        // Each direction has a fixed target rotation, so repeated clicks aim at the same angle
        // rather than adding to it.
        Vector3 destAngle = Vector3.zero;

        if (opening)
        {
            destAngle = new Vector3(-90, 90, 360);
        }
        else
        {
            destAngle = new Vector3(-90, -180, -270);
        }

        StartCoroutine(RotateDoor(obj, destAngle, opening, null));
    }

    private IEnumerator RotateDoor (GameObject obj, Vector3 destAngle, bool opening, Action<GameObject> callback)
    {
        float elapsedTime = 0;
        GameObject parentObj = obj.transform.parent.gameObject;

        while (elapsedTime <= MAX_ROTATION_INTERVAL)
        {
            elapsedTime += Time.deltaTime;
            // Lerp starts from the current rotation each frame with a growing fraction, so the
            // motion eases out; at 60 fps the first frame covers about 1.1 percent (0.0167 / 1.5),
            // and the last pass has a fraction above 1, which Lerp clamps, leaving the door
            // exactly at the target.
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

    private void CompleteAnimation (AnimationType type, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        switch(type)
        {
            case AnimationType.OPEN_DOOR:
                // Skipped once FinalizeSubstage has started, so a late opening adds no controls;
                // closing below is still handled while finalizing.
                if (!m_Finalizing)
                {
                    // obj is the handle here, so its parent is the part that was rotated open;
                    // that part gets click control so a later click on it closes it.
                    GameObject handle = obj.transform.parent.gameObject;
                    if (handle != null)
                    {
                        if (handle.name.Contains("Upper"))
                        {
                            UPPER_DOOR_OPEN = true;
                            AddObjectClickControl(handle);
                        }
                        
                        if (handle.name.Contains("Bottom"))
                        {
                            BOTTOM_DOOR_OPEN = true;
                            AddObjectClickControl(handle);
                        }

                        // Equipment hover starts only when both doors are open, since each flag is
                        // set only through its own Upper or Bottom name.
                        if (UPPER_DOOR_OPEN && BOTTOM_DOOR_OPEN)
                        {
                            for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                            {
                                GameObject equipment = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                                AddObjectMouseOverControl(equipment);
                            }
                        }
                    }
                }
                break;
            case AnimationType.CLOSE_DOOR:
                // obj is the door's first child here, so its parent is the door that was just
                // rotated shut.
                GameObject doorHandle = obj.transform.parent.gameObject;
                if (doorHandle != null)
                {
                    if (doorHandle.name.Contains("Upper"))
                    {
                        UPPER_DOOR_OPEN = false;
                        DestroyObjectClickControl(doorHandle);
                    }
                    
                    if (doorHandle.name.Contains("Bottom"))
                    {
                        BOTTOM_DOOR_OPEN = false;
                        DestroyObjectClickControl(doorHandle);
                    }

                    // Hover is removed only when both doors are closed; while one stays open the
                    // equipment keeps its hover handling.
                    if (!UPPER_DOOR_OPEN && !BOTTOM_DOOR_OPEN)
                    {
                        for (int i = 0; i < m_SafetyEquipmentGroup.transform.childCount; i++)
                        {
                            GameObject equipment = m_SafetyEquipmentGroup.transform.GetChild(i).gameObject;
                            DestroyObjectMouseOverControl(equipment);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    private void AddOriginTransformList ()
    {
        if (m_UpperDoorObj)
        {
            // GetChild(0).parent is the door object itself, so the door's own position and angles
            // are stored; the door still needs at least one child for this line to run.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_UpperDoorObj.transform.GetChild(0).parent.gameObject, m_UpperDoorObj.transform.GetChild(0).parent.position, m_UpperDoorObj.transform.GetChild(0).parent.eulerAngles));
        }
        
        if (m_BottomDoorObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BottomDoorObj.transform.GetChild(0).parent.gameObject, m_BottomDoorObj.transform.GetChild(0).parent.position, m_BottomDoorObj.transform.GetChild(0).parent.eulerAngles));
        }
    }

    private void UpdateStatus ()
    {
        // Nothing is reported when no GEvaluation exists in the scene.
        if (SingleSceneObject<GEvaluation>.G == null)
        {
            return;
        }

        GEvaluation evaluation = SingleSceneObject<GEvaluation>.G;

        // A worn item reports false with value 1 and a missing one true with value 0; goggles
        // report 2 when worn.
        if (evaluation.WEAR_MASK)
        {
            m_SafetyWearingScript.UpdateStatus("MASK.WEARING", false, 1);
        }
        else
        {
            m_SafetyWearingScript.UpdateStatus("MASK.WEARING", true, 0);
        }

        if (evaluation.WEAR_GLOBE)
        {
            m_SafetyWearingScript.UpdateStatus("GLOBE.WEARING", false, 1);
        }
        else
        {
            m_SafetyWearingScript.UpdateStatus("GLOBE.WEARING", true, 0);
        }

        if (evaluation.WEAR_SUIT)
        {
            m_SafetyWearingScript.UpdateStatus("SUIT.WEARING", false, 1);
        }
        else
        {
            m_SafetyWearingScript.UpdateStatus("SUIT.WEARING", true, 0);
        }

        if (evaluation.WEAR_GOGGLE)
        {
            m_SafetyWearingScript.UpdateStatus("GOGLE.WEARING", false, 2);
        }
        else
        {
            m_SafetyWearingScript.UpdateStatus("GOGLE.WEARING", true, 0);
        }
    }
}
