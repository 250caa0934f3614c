/*
 * Rotates a door object between closed (zero Euler angles) and open (90 degrees about Y), then
 * runs an optional callback. Every public entry point ends in the three-argument StartOpenClose,
 * which picks the target angle and starts the RotateTo coroutine to ease the rotation over time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class LaboratoryDoorOpenCloser : MonoBehaviour
{
    public GameObject   m_Object;                   //!< 문

    public float m_DefaultTransitionTime    = 0.5f;

    public void StartDoorClose()
    {
        StartOpenClose(false);
    }

    //! 문열기
    //! @ bool openClose - true : 열기, false : 닫기
    public void StartOpenClose( bool openClose )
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

    //! 문열기
    //! @ bool openClose - true : 열기, false : 닫기
    public void StartOpenClose( bool openClose, float t, UnityAction doneAction )
    {
        if(openClose == true) // 열기
        {
            // Opening and closing both run over a fixed 3 seconds of game time.
            StartCoroutine(RotateTo(m_Object, new Vector3(0,90,0), openClose, 3f, doneAction));
        }
        else    // 닫기
        {
            StartCoroutine(RotateTo(m_Object, new Vector3(0,0,0), openClose, 3f, doneAction));
        }
    }

    IEnumerator RotateTo(GameObject m_obj, Vector3 endPos, bool openClose, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        while (ElapsedTime <= elapse)
        {
            // The start rotation is read again each frame, so each step covers a growing share of
            // the remaining gap. With 3 seconds, at 1.5 s the door moves half of what is left.
            // Once the fraction passes 1, Lerp's clamp puts the door exactly on the target before
            // the loop exits.
            ElapsedTime += Time.deltaTime;
            m_obj.transform.rotation = Quaternion.Lerp (m_obj.transform.rotation, Quaternion.Euler (endPos), ElapsedTime / elapse);
            yield return null;
        }
        // The callback runs on the frame after the loop ends, once the door has reached its
        // target.
        if (doneAction != null)
            doneAction ();

    }
}
