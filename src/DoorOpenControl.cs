/*
 * Lets the user click a door to swing it open or shut while holding the camera's angle locks for
 * as long as the mouse is pressed or dragged over it. A press starts the RotateTo coroutine toward
 * the orientation chosen by m_status, and m_rotating records that a rotation is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenControl : MonoBehaviour {
    public GameObject m_object;
    public DoorStatus m_status = DoorStatus.Close;

    public GameObject m_Avatar;

    private bool m_rotating = false;

    void OnDisable()
    {
        m_rotating = false;
    }

    void OnMouseDown()
    {
        // Presses over UI are ignored entirely, leaving the camera locks as they were.
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        // Locks are set before the m_rotating check, so a press during a rotation still freezes
        // the camera angle until OnMouseUp releases it.
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;

        if (m_rotating)
        {
            return;
        }

        if (m_status == DoorStatus.Close)
        {
            StartCoroutine(RotateTo(m_object, new Vector3(-90f, 90f, 360f), 3f));            
        }
        else
        {
            StartCoroutine(RotateTo(m_object, new Vector3(-90f, -180f, -270f), 3f));
        }
    }

    void OnMouseUp()
    {
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;
    }

    void OnMouseDrag()
    {
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;
    }

    IEnumerator RotateTo(GameObject m_obj, Vector3 endPos, float elapse)
    {
        float ElapsedTime = 0f;
        m_rotating = true;

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            // Uses the same easing as DoorOpenCloser.RotateTo: the start is the current rotation,
            // and the fraction above 1 on the last pass is clamped, so the door ends exactly at
            // endPos.
            m_obj.transform.rotation = Quaternion.Lerp(m_obj.transform.rotation, Quaternion.Euler(endPos), ElapsedTime / elapse);
            yield return null;
        }

        m_rotating = false;

        // The status flips only after the 3 s rotation ends, and clicks during it are ignored.
        // The avatar changes only for Safe_Box_Door1 in the SafetyEquipment story.
        if (m_status == DoorStatus.Close)
        {
            m_status = DoorStatus.Open;

            if(SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName == "SafetyEquipment" && m_obj.name == "Safe_Box_Door1")
            {
                m_Avatar.SetActive(true);
            }
        }
        else
        {
            m_status = DoorStatus.Close;

            if (SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName == "SafetyEquipment" && m_obj.name == "Safe_Box_Door1")
            {
                m_Avatar.SetActive(false);
            }
        }
    }
}
