using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class : MarkTargetBlink
/// <para> 마커 지정을 통한 블링크 처리 </para> 
/// </summary>
public class MarkTargetBlink : MonoBehaviour
{
    /// <summary>
    /// Image : m_TargetImage
    /// <para> 블링크 처리를 진행할 타겟 이미지 </para> 
    /// </summary>
    public Image m_TargetImage;
    /// <summary>
    /// float : m_OnTime
    /// <para> 활성화 시간 </para> 
    /// </summary>
    [Range(0f, 2f)]
    public float m_OnTime = 1f;
    /// <summary>
    /// This Range still applies to m_OffTime; the doc comment between them doesn't detach it.
    /// </summary>
    [Range(0f, 2f)]
    /// <summary>
    /// float : m_OffTime
    /// <para> 비활성화 시간 </para> 
    /// </summary>
    public float m_OffTime = 1f;
    /// <summary>
    /// method : StartBlink
    /// <para> StartBlink </para> 
    /// </summary>
    public void StartBlink()
    {
        // Stops any running chain first so only one blink loop runs.
        StopAllCoroutines();
        StartCoroutine(Blink(true)); //켜지면서 시작

    }

    /// <summary>
    /// method : StopBlink
    /// <para> StopBlink </para> 
    /// </summary>
    public void StopBlink()
    {
        StopAllCoroutines();
        m_TargetImage.enabled = false;
    }

    /// <summary>
    /// method : EnableBlink
    /// <para> EnableBlink </para> 
    /// </summary>
    public void EnableBlink(bool on)
    {
        if (on)
        {
            StartBlink();
        }
        else
        {
            StopBlink();
        }
    }

    /// <summary>
    /// method : Blink
    /// <para> 깜빡임 코루틴 </para> 
    /// </summary>
    IEnumerator Blink(bool isOn)
    {
        // The one-frame wait makes each phase last at least one frame, even at zero time.
        yield return null;

        m_TargetImage.enabled = isOn;
        yield return new WaitForSeconds((isOn) ? m_OnTime : m_OffTime);

        // Each phase starts the next. StopAllCoroutines ends the chain, and StopBlink leaves the
        // image hidden.
        StartCoroutine(Blink(!isOn)); //반전해서 다음 코루틴 설정
    }




}
