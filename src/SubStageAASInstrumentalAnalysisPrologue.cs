/*
 * Shows and hides an instrumental-analysis prologue panel and reports when the user closes it.
 * PrepareSubstage sets the title and routes both the close and cancel buttons to one handler. That
 * handler hides the panel and then runs the stored done callback. FinalizeSubstage removes the
 * button listeners, sets the scrollbar value back to 1 and hides the panel.
 */
using UnityEngine;

public class SubStageAASInstrumentalAnalysisPrologue : MonoBehaviour
{
    public GameObject m_MainCameraObj;
    public GameObject m_PrologueObj;

    //받아온 오브젝트
    public GameObject m_InstrumentalAnalysisPrologue;

    public UnityEngine.UI.Text m_Title;
    public UnityEngine.UI.Button m_CloseButton;
    public UnityEngine.UI.Button m_CancelButton;
    public UnityEngine.UI.Scrollbar m_Scrollbar;
    /// <summary>
    /// Stored by SetCallback, and run once each time the panel is closed.
    /// </summary>
    private UnityEngine.Events.UnityAction m_DoneAction;

    //페이드 입출력에 사용할 시간
    public float m_DefaultTransitionTime = 1.0f;
    
    public void PrepareSubstage()
    {
        m_Title.text = "기기 분석 개요";
        m_CloseButton.onClick.AddListener(OnClickCloseButton);
        m_CancelButton.onClick.AddListener(OnClickCloseButton);
    }

    public void FinalizeSubstage()
    {
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();
        m_Scrollbar.value = 1;
        ShowPrologue(false);
    }

    /// <summary>
    ///  프롤로그 활성화 함수
    /// </summary>
    public void ShowPrologue(bool enable)
    {
        // Both objects are switched together so the panel never shows without its container.
        m_PrologueObj.SetActive(enable);

        m_InstrumentalAnalysisPrologue.SetActive(enable);
    }


    public void OnClickCloseButton()
    {
        ShowPrologue(false);
        this.CompleteAction();
    }

    public void SetCallback(UnityEngine.Events.UnityAction done)
    {
        m_DoneAction = done;
    }

    private void CompleteAction()
    {
        // With no callback set, closing only hides the panel.
        if (m_DoneAction != null) { m_DoneAction(); }
    }
}
