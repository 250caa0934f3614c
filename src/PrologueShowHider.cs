/*
 * Shows and hides the prologue panel for the active main story. It picks which of five panel
 * groups, which title and which scrollbar to use from the story name held by PelraRixManager.
 * While the panel is up, the camera director and the dragging of lab objects are switched off, and
 * hiding turns both back on. The ShowHide coroutine waits on an end flag, which only the
 * LaboratorySafetyCheck path leaves false for CheckOver to set, then waits the transition time and
 * calls the done callback. Button handlers fill a detail text or switch side panels from a name
 * stored in FindManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public class PrologueShowHider : MonoBehaviour
{
    /// <summary>
    /// Range only limits the Inspector slider to 0.00001..1; code can still assign any value.
    /// </summary>
    [Range(0.00001f, 1f)]
    public float m_ScrollTime = 0.0004f;

    public GameObject m_ShowObject; 
    public GameObject m_PrologueTitleText;

    public GameObject m_Prologue1;
    public GameObject m_CloseButton;

    public GameObject m_ScrollView;
    public GameObject m_TitleTextObject; 
    public GameObject m_TextObject;  

    public GameObject m_VodeoPlay;

    public GameObject m_Prologue2;
    public GameObject m_Prologue2_ScrollView;
    public GameObject m_Prologue2_ScrollView_SubPanel;
    public GameObject m_Prologue2_RightPanel1;
    public GameObject m_Prologue2_RightPanel2;
    public GameObject m_Prologue2_RightPanel3;
    public GameObject m_Prologue2_RightPanel4;

    public GameObject m_Prologue3;
    public GameObject m_Prologue3_ScrollView;

    public GameObject m_Prologue4;
    public GameObject m_Prologue4_ScrollView;

    public GameObject m_Prologue5;
    public GameObject m_Prologue5_ScrollView;

    public GameObject m_CameraDirector;
    public float m_DefaultTransitionTime = 0.5f;

    EStoryTelling m_Mode;

    public GameObject m_GlasswareGroup01; 
    public GameObject m_GlasswareGroup02; 
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    /// <summary>
    /// While false, ShowHide keeps waiting. ShowHide sets it for stories without a video, and
    /// CheckOver sets it otherwise.
    /// </summary>
    bool m_isEnd;
    VideoPlayControl Player;

    Scrollbar sb;

    /// <summary>
    /// Show and Hide set the director state, and StartShowHide sets it again the same way, so the
    /// net effect is: director off while shown, on while hidden.
    /// </summary>
    public void Show()
    {
        GCameraDirector cameraDirector = m_CameraDirector.GetComponent<GCameraDirector>();

        cameraDirector.enabled = false;

        StartShowHide(true);
    }

    public void Hide()
    {
        GCameraDirector cameraDirector = m_CameraDirector.GetComponent<GCameraDirector>();

        cameraDirector.enabled = true;

        StartShowHide(false);
    }

    public void StartShow()
    {
        m_Mode = EStoryTelling.INTERACTION;

        StartShowHide(true);
    }

    /// <summary>
    /// Overloads taking a time and callback mark AUTOMATIC mode, while the parameterless and click
    /// entry points mark INTERACTION.
    /// </summary>
    public void StartShow(float t, UnityAction doneAction)
    {
        m_Mode = EStoryTelling.AUTOMATIC;
        StartShowHide(true, t, doneAction);
    }

    /// <summary>
    /// Unlike the show path, this hides at once without a coroutine and calls doneAction
    /// synchronously. Deactivating m_ShowObject also ends any ShowHide wait loop still running.
    /// </summary>
    public void StartHide(float t, UnityAction doneAction)
    {
        m_ShowObject.SetActive(false);

        m_CameraDirector.GetComponent<GCameraDirector>().enabled = true;
        EnableDisableObject(false);

        if (doneAction != null)
            doneAction();
    }

    public void StartShowHide(bool showHide)
    {
        GCameraDirector cameraDirector = m_CameraDirector.GetComponent<GCameraDirector>();

        cameraDirector.enabled = showHide ? false : true;

        StartShowHide(showHide, m_DefaultTransitionTime, null);
    }

    public void StartShowHide(bool showHide, float t, UnityAction doneAction)
    {
        GCameraDirector cameraDirector = m_CameraDirector.GetComponent<GCameraDirector>();

        cameraDirector.enabled = showHide ? false : true;

        EnableDisableObject(showHide);

        // The panel itself becomes active only inside the coroutine, after the story switch has
        // chosen which sub-panel to show.
        StartCoroutine(ShowHide(showHide, t, doneAction));
    }

    IEnumerator ShowHide(bool showHide, float t, UnityAction doneAction)
    {
        // Reset on each run so a flag left true by an earlier show does not skip the wait.
        m_isEnd = false;
        Player = m_VodeoPlay.GetComponent<VideoPlayControl>();

        // If the name matches none of the four cases, the panels, title and sb keep whatever an
        // earlier run set.
        switch (SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName)
        {
            case "LaboratorySafetyCheck":
                sb = m_ScrollView.GetComponentInChildren<Scrollbar>();
                m_PrologueTitleText.GetComponent<Text>().text = "실험실 점검 개요";
                m_Prologue1.SetActive(true);
                m_Prologue2.SetActive(false);
                m_Prologue3.SetActive(false);
                m_Prologue4.SetActive(false);
                m_Prologue5.SetActive(false);

                // Only this story sets a video and leaves m_isEnd false, so its coroutine waits
                // for CheckOver or for the panel to close.
                Player.VideoName = "실험준비";

                break;
            case "SafetyEquipment":
                sb = m_Prologue2_ScrollView.GetComponentInChildren<Scrollbar>();
                m_PrologueTitleText.GetComponent<Text>().text = "안전보호구 착용 개요";
                m_Prologue1.SetActive(false);
                m_Prologue2.SetActive(true);
                m_Prologue3.SetActive(false);
                m_Prologue4.SetActive(false);
                m_Prologue5.SetActive(false);

                m_isEnd = true;
                break;
            case "Pipette":
                sb = m_Prologue4_ScrollView.GetComponentInChildren<Scrollbar>();
                m_PrologueTitleText.GetComponent<Text>().text = "피펫 사용법";
                m_Prologue1.SetActive(false);
                m_Prologue2.SetActive(false);
                m_Prologue3.SetActive(false);
                m_Prologue4.SetActive(true);
                m_Prologue5.SetActive(false);

                m_isEnd = true;
                break;
            case "MicroScale":
                sb = m_Prologue5_ScrollView.GetComponentInChildren<Scrollbar>();
                m_PrologueTitleText.GetComponent<Text>().text = "전자저울 사용법";
                m_Prologue1.SetActive(false);
                m_Prologue2.SetActive(false);
                m_Prologue3.SetActive(false);
                m_Prologue4.SetActive(false);
                m_Prologue5.SetActive(true);

                m_isEnd = true;
                break;
        }

        // A scrollbar sitting at 0 is moved to 1, the other end of its range, before the panel
        // appears.
        if (sb.value == 0)
        {
            sb.value = 1;
        }

        m_ShowObject.SetActive(showHide);

        // The loop ends when m_isEnd is set or m_ShowObject leaves the hierarchy. When hiding, the
        // SetActive(false) just above makes it end at once.
        while (!m_isEnd && m_ShowObject.gameObject.activeInHierarchy)
        {
            yield return null;
        }

        // The delay comes after the end condition. So doneAction runs t seconds after CheckOver or
        // the panel closing, or t seconds after start for the other stories.
        yield return new WaitForSeconds(t);

        if (doneAction != null)
            doneAction();
    }

    public void NextShow(float t, UnityAction doneAction)
    {
        m_Mode = EStoryTelling.AUTOMATIC;
        NextShowHide(true, t, doneAction);
    }

    public void StartNextShow(bool showHide)
    {
        m_Mode = EStoryTelling.INTERACTION;
        NextShowHide(showHide, m_DefaultTransitionTime, null);
    }

    /// <summary>
    /// showHide and t are not read; this shows the close button and runs doneAction immediately.
    /// </summary>
    public void NextShowHide(bool showHide, float t, UnityAction doneAction)
    {
        m_CloseButton.SetActive(true);

        if (doneAction != null)
            doneAction();
    }

    public void OnButtonClick(string m_Name)
    {
        m_Mode = EStoryTelling.INTERACTION;
        // The name passes through FindManager and ButtonClick reads it back, so calling
        // ButtonClick(t, doneAction) alone acts on whatever name was stored last.
        SingleSceneObject<FindManager>.G.SetDetailViewName(m_Name);

        ButtonClick(m_DefaultTransitionTime, null);
    }

    public void ButtonClick(float t, UnityAction doneAction)
    {
        switch (SingleSceneObject<FindManager>.G.GetDetailViewName())
        {
            case "Button1":
                m_TitleTextObject.GetComponent<Text>().text = "화학물질 점검";
                m_TextObject.GetComponent<Text>().text = "안전사고 예방을 위해 물질안전보건자료를 통해 각 화학약품의 독성과 위험성을 미리 파악합니다.\n- 물질에 따른 반응성\n- 농도별 특성 및 사용제한 용량을 확인";
                break;
            case "Button2":
                m_TitleTextObject.GetComponent<Text>().text = "실험 잔여물 정리";
                m_TextObject.GetComponent<Text>().text = "안전사고 예방을 위해 이전 실험 잔여물 유무를 확인하여 정리합니다.\n- 잔여물의 화학 성분을 고려하여 산, 할로겐, 폐유기용제, 알칼리로 분류하여 폐기";
                break;
            case "Button3":
                m_TitleTextObject.GetComponent<Text>().text = "유리기구 점검";
                m_TextObject.GetComponent<Text>().text = "안전사고 예방을 위해 유리기구의 파손 유무를 확인합니다.\n-깨지거나 금이 간 유리기구는 폐기통에 폐기";
                break;
            case "Button4":
                m_TitleTextObject.GetComponent<Text>().text = "안전보호구 점검";
                m_TextObject.GetComponent<Text>().text = "안전보호구함 내의 안전보호구가 제대로 구비되어 있는지 확인합니다.";
                break;
            case "Button5":
                m_TitleTextObject.GetComponent<Text>().text = "출입문 개방";
                m_TextObject.GetComponent<Text>().text = "안전사고 등의 비상상황 시 대피를 위해 출입문을 반드시 개방합니다.";
                break;
            // Each SafetyEquipment button shows exactly one of the four right panels and hides the
            // other three.
            case "SafetyEquipment_Button1":
                m_Prologue2_RightPanel1.SetActive(true);
                m_Prologue2_RightPanel2.SetActive(false);
                m_Prologue2_RightPanel3.SetActive(false);
                m_Prologue2_RightPanel4.SetActive(false);
                break;
            case "SafetyEquipment_Button2":
                m_Prologue2_RightPanel1.SetActive(false);
                m_Prologue2_RightPanel2.SetActive(true);
                m_Prologue2_RightPanel3.SetActive(false);
                m_Prologue2_RightPanel4.SetActive(false);
                break;
            case "SafetyEquipment_Button3":
                m_Prologue2_RightPanel1.SetActive(false);
                m_Prologue2_RightPanel2.SetActive(false);
                m_Prologue2_RightPanel3.SetActive(true);
                m_Prologue2_RightPanel4.SetActive(false);
                break;
            case "SafetyEquipment_Button4":
                m_Prologue2_RightPanel1.SetActive(false);
                m_Prologue2_RightPanel2.SetActive(false);
                m_Prologue2_RightPanel3.SetActive(false);
                m_Prologue2_RightPanel4.SetActive(true);
                break;
        }

        // An unmatched name changes nothing, but doneAction still runs.
        if (doneAction != null)
            doneAction();
    }

    public void OnClickPlayButton()
    {
        // The component is fetched on every click, so Player need not have been set by ShowHide
        // first.
        Player = m_VodeoPlay.GetComponent<VideoPlayControl>();
        Player.Play();
    }

    public void OnClickStopButton()
    {
        Player = m_VodeoPlay.GetComponent<VideoPlayControl>();
        Player.Stop();
    }

    void EnableDisableObject(bool enabled)
    {
        // Only direct children of the five groups are checked, and only those with both an
        // ObjectDragControl and a MeshCollider are toggled. Showing disables both, so those
        // objects cannot be dragged or hit by raycasts behind the panel, and hiding re-enables
        // them.
        List<GameObject> m_List = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup };

        foreach (var m_GroupObject in m_List)
        {
            for (int i = 0; i < m_GroupObject.transform.childCount; i++)
            {
                GameObject m_Object = m_GroupObject.transform.GetChild(i).gameObject;

                var m_Script = m_Object.GetComponent<ObjectDragControl>();
                var m_Collider = m_Object.GetComponent<MeshCollider>();

                if (m_Script != null && m_Collider)
                {
                    m_Script.enabled = enabled ? false : true;
                    m_Collider.enabled = enabled ? false : true;
                }
            }
        }
    }

    /// <summary>
    /// Takes a VideoPlayer, matching the player's event handler signature; setting m_isEnd releases
    /// the wait loop in ShowHide.
    /// </summary>
    void CheckOver(VideoPlayer vp)
    {
        m_isEnd = true;
    }
}
