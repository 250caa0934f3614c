/*
 * Shows or hides a group of objects together, either with the Left Alt key or through public
 * calls, then waits a given time before running an optional callback. Every entry point ends in
 * the two-argument StartShowHideLookAt, which starts the ShowHideLookAt coroutine. The overloads
 * without a time use m_DefaultTransitionTime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class LookAtShowHider : MonoBehaviour
{
    public GameObject[] m_ObjectList;
    public UnityEvent   m_OnShow;
    public UnityEvent   m_OnHide;
    /// <summary>
    /// Only the key toggle changes this value. Direct calls to the show and hide methods leave it
    /// as is, so the next Left Alt press flips whatever it last held.
    /// </summary>
    private bool m_isShow   = false;

    public float m_DefaultTransitionTime    = 0.5f;

    void Update()
    {
        if (Input.GetKeyDown (KeyCode.LeftAlt))
        {
            m_isShow = !m_isShow;
            if(m_isShow) {
                ShowLookAt();
            }
            else {
                HideLookAt();
            }
        }
    }

    public void ShowLookAt()
    {
        StartShowHideLookAt(true);
    }

    public void HideLookAt()
    {
        StartShowHideLookAt(false);
    }

    public void StartShow(float t, UnityAction doneAction)
    {
        StartShowHideLookAt(true, t, doneAction);
    }

    public void StartHide(float t, UnityAction doneAction)
    {
        StartShowHideLookAt(false, t, doneAction);
    }

    public void StartShowHideLookAt(bool showHide)
    {
        StartShowHideLookAt(showHide, m_DefaultTransitionTime, null);
    }

    public void StartShowHideLookAt(bool showHide, float t, UnityAction doneAction)
    {
        StartCoroutine(ShowHideLookAt(showHide, t, doneAction));
    }

    IEnumerator ShowHideLookAt(bool showHide, float t, UnityAction doneAction)
    {
        // All objects switch state at once, and the wait that follows delays only the callback.
        // For example, t = 0.5 shows everything immediately and calls doneAction half a second
        // later. Every entry in m_ObjectList must be non-null.
        for (int i=0; i<m_ObjectList.Length; ++i) {
            m_ObjectList[i].SetActive (showHide);
        }

        yield return new WaitForSeconds (t);

        if(doneAction != null)
            doneAction();
    }
}
