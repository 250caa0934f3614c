/*
 * Shows a text message in a panel for a set number of seconds, then clears the text and hides the
 * panel. Init must store the message and duration before Show starts the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxShowHider : MonoBehaviour {

    public GameObject   m_MessagePanel;
    public GameObject   m_MessageText;
    private string      m_Message           = null;     //! 출력 메세지
    private float       m_ElapsedTime       = 0f;       //! 지속시간

    public void Show()
    {
        StartCoroutine(ShowMessage());
    }

    public void Init(string m_Msg, float t)
    {
        m_Message       = m_Msg;
        m_ElapsedTime   = t;
    }

    IEnumerator ShowMessage()
    {
        m_MessageText.GetComponent<Text>().text = m_Message;
        m_MessagePanel.SetActive(true);

        // If Init was never called, the text is null and the wait is zero, so the panel hides
        // again on the next frame.
        yield return new WaitForSeconds(m_ElapsedTime);

        m_MessageText.GetComponent<Text>().text = string.Empty;
        m_MessagePanel.SetActive(false);
    }
}
