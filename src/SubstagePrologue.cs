/*
 * Drives the prologue panel shown before the lab check. It freezes the camera director and
 * equipment dragging, shows titles and descriptions that depend on the active story type, plays a
 * video in exercise modes, and copies fixed strings to the clipboard from the asterisk buttons.
 * PrepareSubstage wires the button listeners, and FinalizeSubstage removes them and restores
 * interaction. ShowHide opens the panel, while OnClickCloseButton hides it and invokes the
 * callback stored by SetCallback. Exercise mode means StoryType.EXERCISE, AAS_EXERCISE or
 * FTIR_EXERCISE, and that check is repeated in three places.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 실험의 서브 단계(SubstagePrologue) 클래스
/// </summary>
public class SubstagePrologue : MonoBehaviour
{
    public GameObject m_PrologueObject;
    public GameObject m_PrologueTitleText;

    public GameObject m_UVVIS;
    public GameObject m_UVVISMonitor;

    public Button m_Asterisk2Button;
    public Button m_Asterisk3Button;
    public Button m_Asterisk4Button;

    public GameObject m_LaboratoryCheckPrologue;
    public GameObject m_ScrollView;

    public Button m_CloseButton;
    public Button m_CancelButton;

    public GameObject m_TitleTextObject;
    public GameObject m_TextObject;

    // Experiment table object
    public GameObject m_VodeoPlay;

    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    // Script
    private VideoPlayControl m_PlayerScript;
    private Scrollbar m_ScrollbarObj;

    // Prolog page Variable
    public float m_DefaultTransitionTime = 0.5f;

    private UnityAction m_DoneAction;

    /// <summary>
    /// EnableDisableObject(true) turns the camera director and the equipment drag controls off.
    /// </summary>
    public void PrepareSubstage()
    {
        Debug.Log("Substage Prologue is prepared!!!");

        // Script Control
        EnableDisableObject(true);

        // UV VIS 객체 활성화
        if (!m_UVVIS.activeSelf)
        {
            // The UV VIS objects are switched on only if they are inactive, and FinalizeSubstage
            // does not switch them back off.
            m_UVVIS.SetActive(true);
        }

        if (!m_UVVISMonitor.activeSelf)
        {
            m_UVVISMonitor.SetActive(true);
        }

        // Close and Cancel share one handler. AddListener does not skip duplicates, so running
        // PrepareSubstage twice without FinalizeSubstage in between makes each click run the
        // handler twice.
        m_CloseButton.onClick.AddListener(OnClickCloseButton);
        m_CancelButton.onClick.AddListener(OnClickCloseButton);

        // 별표 버튼 클릭 디스패처 등록
        if (m_Asterisk2Button)
        {
            // Each asterisk button is optional. Unity's bool check skips a button that is
            // unassigned or destroyed.
            m_Asterisk2Button.onClick.AddListener(OnClickAsterisk2Button);
        }
        if (m_Asterisk3Button)
        {
            m_Asterisk3Button.onClick.AddListener(OnClickAsterisk3Button);
        }
        if (m_Asterisk4Button)
        {
            m_Asterisk4Button.onClick.AddListener(OnClickAsterisk4Button);
        }
    }

    public void FinalizeSubstage(UnityAction done)
    {

        // Releases the Lock taken in ShowHide.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // 실험장비 다시 불러오기
        EnableDisableObject(false);

        // Experiment bottle group
        m_PrologueObject.SetActive(false);
        m_LaboratoryCheckPrologue.SetActive(false);

        // close button event remove
        m_CloseButton.onClick.RemoveAllListeners();
        // RemoveAllListeners drops only listeners added from script, such as those from
        // PrepareSubstage. Listeners set in the Inspector stay.
        m_CancelButton.onClick.RemoveAllListeners();

        // asterisk button event remove
        if (m_Asterisk2Button)
        {
            m_Asterisk2Button.onClick.RemoveAllListeners();
        }
        if (m_Asterisk3Button)
        {
            m_Asterisk3Button.onClick.RemoveAllListeners();
        }
        if (m_Asterisk4Button)
        {
            m_Asterisk4Button.onClick.RemoveAllListeners();
        }

        if (done != null) done(); // 모든 카운터가 종료되면 done 
    }

    public void OnClickCloseButton()
    {
        // Hides both panels before invoking the stored callback. The callback is not cleared, so
        // another click invokes it again.
        ShowHide(false, m_DoneAction);

        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }

    public void OnClickAsterisk2Button()
    {
        // Each asterisk handler writes a fixed string to the system clipboard through
        // ClipboardHelper, and the three handlers differ only in that string.
        ClipboardHelper.ClipBoard = "http://www.law.go.kr/LSW//admRulBylInfoPLinkR.do?admRulSeq=2100000129930&admRulNm=%EC%97%B0%EA%B5%AC%EC%8B%A4%20%EC%95%88%EC%A0%84%EC%A0%90%EA%B2%80%20%EB%B0%8F%20%EC%A0%95%EB%B0%80%EC%95%88%EC%A0%84%EC%A7%84%EB%8B%A8%EC%97%90%20%EA%B4%80%ED%95%9C%20%EC%A7%80%EC%B9%A8&bylNo=0002&bylBrNo=00&bylCls=BE&bylClsCd=BE&joEfYd=&bylEfYd=";
    }

    public void OnClickAsterisk3Button()
    {
        ClipboardHelper.ClipBoard = "http://www.law.go.kr/LSW//admRulBylInfoPLinkR.do?admRulSeq=2100000129930&admRulNm=%EC%97%B0%EA%B5%AC%EC%8B%A4%20%EC%95%88%EC%A0%84%EC%A0%90%EA%B2%80%20%EB%B0%8F%20%EC%A0%95%EB%B0%80%EC%95%88%EC%A0%84%EC%A7%84%EB%8B%A8%EC%97%90%20%EA%B4%80%ED%95%9C%20%EC%A7%80%EC%B9%A8&bylNo=0003&bylBrNo=00&bylCls=BE&bylClsCd=BE&joEfYd=&bylEfYd=";
    }

    public void OnClickAsterisk4Button()
    {
        ClipboardHelper.ClipBoard = "http://www.law.go.kr/LSW//admRulBylInfoPLinkR.do?admRulSeq=2100000129930&admRulNm=%EC%97%B0%EA%B5%AC%EC%8B%A4%20%EC%95%88%EC%A0%84%EC%A0%90%EA%B2%80%20%EB%B0%8F%20%EC%A0%95%EB%B0%80%EC%95%88%EC%A0%84%EC%A7%84%EB%8B%A8%EC%97%90%20%EA%B4%80%ED%95%9C%20%EC%A7%80%EC%B9%A8&bylNo=0004&bylBrNo=02&bylCls=BE&bylClsCd=BE&joEfYd=&bylEfYd=";
    }

    public void OnClickItemDescriptionButton(string name)
    {
        // Outside the exercise story types nothing happens. name must be exactly Button1 through
        // Button5, and any other value leaves the current title and text unchanged.
        if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE) // 연습 모드일 때
        {
            if (name == "Button1")
            {
                m_TitleTextObject.GetComponent<Text>().text = "화학물질 점검";
                m_TextObject.GetComponent<Text>().text = "안전사고 예방을 위해 물질안전보건자료를 통해 각 화학약품의 독성과 위험성을 미리 파악합니다.\n- 물질에 따른 반응성\n- 농도별 특성 및 사용제한 용량을 확인";
            }
            else if (name == "Button2")
            {
                m_TitleTextObject.GetComponent<Text>().text = "실험 잔여물 정리";
                m_TextObject.GetComponent<Text>().text = "안전사고 예방을 위해 이전 실험 잔여물 유무를 확인하여 정리합니다.\n- 잔여물의 화학 성분을 고려하여 산, 할로겐, 폐유기용제, 알칼리로 분류하여 폐기";
            }
            else if (name == "Button3")
            {
                m_TitleTextObject.GetComponent<Text>().text = "유리기구 점검";
                m_TextObject.GetComponent<Text>().text = "안전사고 예방을 위해 유리기구의 파손 유무를 확인합니다.\n-깨지거나 금이 간 유리기구는 폐기통에 폐기";
            }
            else if (name == "Button4")
            {
                m_TitleTextObject.GetComponent<Text>().text = "안전보호구 점검";
                m_TextObject.GetComponent<Text>().text = "안전보호구함 내의 안전보호구가 제대로 구비되어 있는지 확인합니다.";
            }
            else if (name == "Button5")
            {
                m_TitleTextObject.GetComponent<Text>().text = "출입문 개방";
                m_TextObject.GetComponent<Text>().text = "안전사고 등의 비상상황 시 대피를 위해 출입문을 반드시 개방합니다.";

            }
        }
    }

    public void OnClickPlayButton()
    {
        // Looks the VideoPlayControl up again on each click, so Play works even if ShowHide never
        // cached it.
        m_PlayerScript = m_VodeoPlay.GetComponent<VideoPlayControl>();
        m_PlayerScript.Play();
    }

    public void OnClickStopButton()
    {
        m_PlayerScript = m_VodeoPlay.GetComponent<VideoPlayControl>();
        m_PlayerScript.Stop();
    }

    public void ShowHide(bool showHide, UnityAction doneAction)
    {
        // The camera director is locked on every call, whether showing or hiding, and only
        // FinalizeSubstage calls UnLock.
        SingleSceneObject<GCameraDirector>.G.Lock();

        // In exercise mode the video player is cached for the reset below and the overview title
        // is shown. Otherwise the evaluation-items title is used and the video is never touched.
        if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE) // 연습 모드일 때
        {
            m_PlayerScript = m_VodeoPlay.GetComponent<VideoPlayControl>();
            m_ScrollbarObj = m_ScrollView.GetComponentInChildren<Scrollbar>();
            m_PrologueTitleText.GetComponent<Text>().text = "실험실 점검 개요";
        }
        else
        {
            m_ScrollbarObj = m_ScrollView.GetComponentInChildren<Scrollbar>();
            m_PrologueTitleText.GetComponent<Text>().text = "실험실 점검 평가항목";
        }

        m_PrologueObject.SetActive(showHide);
        m_LaboratoryCheckPrologue.SetActive(showHide);

        // Reset video state
        if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE) // 연습 모드일 때
        {
            // m_PlayerScript was assigned under the same condition above, so the clip name is
            // reset on the current player each time.
            m_PlayerScript.VideoName = "실험준비";
        }
    }

    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    // 실험도구 조작 X 시 사용불가
    void EnableDisableObject(bool enabled)
    {
        // The flag is inverted: true disables the GCameraDirector component and each equipment
        // child's drag control and collider, and false enables them again.
        GCameraDirector cameraScript = m_CameraDirector.GetComponent<GCameraDirector>();
        cameraScript.enabled = enabled ? false : true;

        List<GameObject> experimentInstrumentGroups = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        for (int i = 0; i < experimentInstrumentGroups.Count; i++)
        {
            for (int j = 0; j < experimentInstrumentGroups[i].transform.childCount; j++)
            {
                GameObject gameObj = experimentInstrumentGroups[i].transform.GetChild(j).gameObject;
                ObjectDragControl gameObjController = gameObj.GetComponent<ObjectDragControl>();
                MeshCollider gameObjMeshCollider = gameObj.GetComponent<MeshCollider>();

                // Only direct children that have both an ObjectDragControl and a MeshCollider are
                // changed. A child with only one of them is left unchanged.
                if (gameObjController != null && gameObjMeshCollider)
                {
                    gameObjController.enabled = enabled ? false : true;
                    gameObjMeshCollider.enabled = enabled ? false : true;
                }
            }
        }
    }
}
