using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Rotates the tap handle while mouse is held and shows the water flow effect.
/// </summary>
public class WaterOpenerOpenCloser : MonoBehaviour
{
    ///<summary>이동 시킬 물체</summary>
    public GameObject m_Object;
    GameObject m_DistilledEmitterObj;

    /// <summary>기본 전이 시간</summary>
    public float m_DefaultTransitionTime = 2;

    void Start()
    {
        // Requires an object named Distilled_Emitter in the scene; it starts hidden.
        m_DistilledEmitterObj = GameObject.Find("Distilled_Emitter").gameObject;
        m_DistilledEmitterObj.SetActive(false);
    }
  
    void OnMouseDown()
    {
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        StartOpenClose(true);
    }

    void OnMouseUp() 
    {
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }
        // On release the emitter is hidden at once, while the closing rotation still plays the
        // flow animation.
        StartOpenClose(false);
        m_DistilledEmitterObj.SetActive(false);
    }

    /// <summary>
    /// 개폐기를 닫는다
    /// </summary>
    public void StartOpenerClose()
    {
        StartOpenClose(false);
    }

    /// <summary>
    /// 개폐기를 개폐한다
    /// </summary>
    /// <param name="openClose">열림, 닫힘</param>
    public void StartOpenClose(bool openClose)
    {
        StartOpenClose(openClose, m_DefaultTransitionTime, null);
    }

    /// <summary>
    /// 스위치를 연다
    /// </summary>
    /// <param name="t">손잡이 전이 시간</param>
    /// <param name="doneAction">전이가 완료되었을 때, 실행될 함수</param>
    public void StartOpen(float t, UnityAction doneAction)
    {
        StartOpenClose(true, t, doneAction);
    }

    /// <summary>
    /// 스위치를 닫는다
    /// </summary>
    /// <param name="t">손잡이 전이 시간</param>
    /// <param name="doneAction">전이가 완료되었을 때, 실행될 함수</param>
    public void StartClose(float t, UnityAction doneAction)
    {
        StartOpenClose(false, t, doneAction);
    }

    /// <summary>
    /// 스위치를 개폐한다
    /// </summary>
    /// <param name="openClose">개폐 여부</param>
    /// <param name="t">손잡이 전이 시간</param>
    /// <param name="doneAction">전이가 완료되었을 때, 실행될 함수</param>
    public void StartOpenClose(bool openClose, float t, UnityAction doneAction)
    {
        if (openClose)//열기
        {
            // Open is a 270 degree yaw and closed is zero, both absolute rotations.
            StartCoroutine(RotateTo(m_Object, new Vector3(0, 270, 0), openClose, t, doneAction));
        }
        else //닫기
        {
            StartCoroutine(RotateTo(m_Object, new Vector3(0, 0, 0), openClose, t, doneAction));
        }
    }

    IEnumerator RotateTo(GameObject m_obj, Vector3 endPos, bool openClose, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        
        // The flow effect is started on both opening and closing, and needs an AnimationControl on
        // the same object.
        gameObject.GetComponent<AnimationControl>().animationLiquidFlow(m_DistilledEmitterObj, 0.4f, 0.15f, 2.5f);

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            // Lerping from the current rotation with a rising fraction eases out, and it reaches
            // the target when the fraction hits 1.
            m_obj.transform.rotation = Quaternion.Lerp(m_obj.transform.rotation, Quaternion.Euler(endPos), ElapsedTime / elapse);

            yield return null;
        }

        if (doneAction != null)
        {
            doneAction();
        }
    }
}
