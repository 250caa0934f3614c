using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IsMouseOverClick turns true on a press over the object and clears 0.2 s after release unless the
/// pointer is still over it.
/// </summary>
public class InstrumentObjectMouseOverCheck : MonoBehaviour
{
    private bool m_MouseOverClick;
    private bool m_MouseEnter;
    public bool IsMouseOverClick
    {
        set
        {
            m_MouseOverClick = value;
        }
        get
        {
            return m_MouseOverClick;
        }
    }

    void OnMouseEnter()
    {
        //나와 카메라 사이에 UI가 있으면 처리 안함 
        if (GCameraDirector.IsOverUIObject() == true)
            return;

        m_MouseEnter = true;
    }

    void OnMouseOver()
    {
        //나와 카메라 사이에 UI가 있으면 처리 안함 
        if (GCameraDirector.IsOverUIObject() == true)
            return;

        m_MouseEnter = true;
    }

    void OnMouseDown()
    {
        //나와 카메라 사이에 UI가 있으면 처리 안함 
        if (GCameraDirector.IsOverUIObject() == true)
            return;

        // A press only counts once enter or over has registered the pointer.
        if (m_MouseEnter)
        {
            m_MouseOverClick = true;
        }

    }

    void OnMouseUp()
    {
        //나와 카메라 사이에 UI가 있으면 처리 안함 
        if (GCameraDirector.IsOverUIObject() == true)
            return;

        StartCoroutine(ScheduleTimer(0.2f));
    }

    void OnMouseExit()
    {
        //나와 카메라 사이에 UI가 있으면 처리 안함 
        if (GCameraDirector.IsOverUIObject() == true)
            return;

        m_MouseEnter = false;
    }

    IEnumerator ScheduleTimer(float time)
    {
        yield return new WaitForSeconds(time);
        // If the pointer is still over the object, the flag stays set.
        if (!m_MouseEnter)
        {
            m_MouseOverClick = false;
        }
    }
}
