/*
 * Rotates a door object between open and closed orientations over time, and in the SafetyEquipment
 * story shows the avatar when opening and hides it when closing. Every public start method routes
 * into the three-argument StartOpenClose, which starts the RotateTo coroutine; the optional
 * callback runs once the rotation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DoorOpenCloser : MonoBehaviour {
    public GameObject m_Object;
    public GameObject m_Avatar;

    public float m_DefaultTransitionTime = 0.5f;

    public void StartDoorClose()
    {
        StartOpenClose(false);
    }

    public void StartOpenClose(bool openClose)
    {
        StartOpenClose(openClose, m_DefaultTransitionTime, null);
    }

    public void StartOpen(float t, UnityAction doneAction)
    {
        StartOpenClose(true, t, doneAction);
    }

    public void StartClose(float t, UnityAction doneAction)
    {
        StartOpenClose(false, t, doneAction);
    }

    public void StartOpenClose(bool openClose, float t, UnityAction doneAction)
    {
        if (openClose == true)
        {
            StartCoroutine(RotateTo(m_Object, new Vector3(-90f, 90f, 360f), openClose, 3f, doneAction));

            // The avatar changes as soon as the rotation starts, not when it ends.
            if (SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName == "SafetyEquipment")
            {
                m_Avatar.SetActive(true);
            }
        }
        else
        {
            StartCoroutine(RotateTo(m_Object, new Vector3(-90f, -180f, -270f), openClose, 3f, doneAction));

            if (SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName == "SafetyEquipment")
            {
                m_Avatar.SetActive(false);
            }
        }
    }

    IEnumerator RotateTo(GameObject m_obj, Vector3 endPos, bool openClose, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0f;

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            // Each frame lerps from the current rotation toward the target, so the motion eases
            // out. On the last pass the fraction exceeds 1 and Lerp clamps it, so the door lands
            // exactly on endPos before doneAction runs.
            m_obj.transform.rotation = Quaternion.Lerp(m_obj.transform.rotation, Quaternion.Euler(endPos), ElapsedTime / elapse);
            yield return null;
        }

        if (doneAction != null)
            doneAction.Invoke();
    }
}
