using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstantTextBlink : MonoBehaviour {

    //깜박일 대상
    Text m_TargetText;

    //초단위 시간
    [Range(0f, 2f)]
    public float m_OnTime = 1f;
    [Range(0f, 2f)]
    public float m_OffTime = 0.5f;
    bool m_IsPlaying = false;

    // Use this for initialization
    void Start()
    {
        //대상이 지정되지 않았으면 비활성화 시킴
        m_TargetText = GetComponent<Text>();
        // Without a Text here the component disables itself, and StartBlink then only records the
        // request.
        enabled = (m_TargetText != null);

        StartBlink();
    }

    private void OnEnable()
    {
        // Deactivating the GameObject stops coroutines, so this resumes a blink that was playing.
        // On first enable the flag is false and Start begins it.
        if(m_IsPlaying)
        {
            StartBlink();
        }
    }

    public void StartBlink()
    {
        // Set before the enabled check so a later OnEnable can resume.
        m_IsPlaying = true;

        if (enabled == false)
            return;

        StopAllCoroutines();
        StartCoroutine(Blink(true)); //켜지면서 시작

    }


    //깜빡임 코루틴
    IEnumerator Blink(bool isOn)
    {
        yield return null;

        m_TargetText.enabled = isOn; //is on 상태에 따른 대상 text의 활성 여부 지정
        yield return new WaitForSeconds((isOn) ? m_OnTime : m_OffTime); //깜빡임 시간 설정

        StartCoroutine(Blink(!isOn)); //반전해서 다음 코루틴 설정
    }

    public void StopBlink()
    {
        m_IsPlaying = false;

        StopAllCoroutines();
        m_TargetText.enabled = false;
    }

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

}
