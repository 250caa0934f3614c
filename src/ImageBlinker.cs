using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageBlinker : MonoBehaviour
{
    public string m_BlinkerName;

    //깜박일 대상
    public Button m_RefButton;
    public Image m_TargetImage;

    //사운드
    AudioSource m_AudioSource;

    //초단위 시간
    [Range(0f, 2f)]
    public float m_OnTime = 1f;
    [Range(0f, 2f)]
    public float m_OffTime = 1f;

    private void Awake()
    {
        m_AudioSource = GetComponent<AudioSource>();
    }

    public void StartBlink()
    {
        //refButton이 설정돼 있다면 interactable 체크
        if (m_RefButton && m_RefButton.interactable == false)
        {
            StopBlink();
            return;
        }

        StopAllCoroutines();
        StartCoroutine(Blink(true)); //켜지면서 시작

    }

    //깜빡임 코루틴
    IEnumerator Blink(bool isOn)
    {
        // The one-frame wait makes each on or off phase last at least one frame.
        yield return null;

        m_TargetImage.enabled = isOn; //is on 상태에 따른 대상 img의 활성 여부 지정
        yield return new WaitForSeconds((isOn) ? m_OnTime : m_OffTime); //깜빡임 시간 설정

        // Each phase starts the next coroutine; only StopAllCoroutines ends the chain.
        StartCoroutine(Blink(!isOn)); //반전해서 다음 코루틴 설정
    }

    public void StopBlink()
    {
        StopAllCoroutines();
        m_TargetImage.enabled = false;
    }

    public void EnableBlink(bool on)
    {
        if (on)
        {
            StartBlink();
            // Sound is optional and plays only if an AudioSource is on this GameObject.
            if (m_AudioSource)
            {
                m_AudioSource.Play();
            }
        }
        else
        {
            StopBlink();
        }
    }

}
