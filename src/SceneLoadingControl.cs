/*
 * Runs in the loading scene. It reads the target scene name from STransitionManager, clears it,
 * and loads the scene either at once or asynchronously behind a progress indicator. The indicator
 * shows the smaller of the real load progress and a timer that reaches 1 after
 * m_DelayedLoadingTime, so it never runs ahead of either.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LoadingProgressUpdator : MonoBehaviour {
    public Image m_ProgesssImage;
    [Range(0f, 1f)]
    public float m_Progess;

    public float Progress {
        get { return m_Progess; }
        set {
            m_Progess = value;
            if (m_ProgesssImage == false) return;
            // Both the image fill and its Z rotation follow the value: 0.25 fills a quarter of the
            // image and turns it 90 degrees.
            m_ProgesssImage.fillAmount = value;
            Vector3 rotEuler = m_ProgesssImage.transform.localEulerAngles;
            rotEuler.z = 360f * value;
            m_ProgesssImage.transform.localEulerAngles = rotEuler;
        }   
    }
}

public class SceneLoadingControl : MonoBehaviour {
    public LoadingProgressUpdator m_Progress;
    public GameObject m_ScreenBlock;
    public Image m_LoadingBackgroundImg;

    public float m_DelayedLoadingTime = 2f;
    public float m_DelayedProgress;

    void Start () {
        LoadNextScene();
    }
    void LoadNextScene() {
        m_Progress.Progress = 0f;
        // 로딩이 완료되어 보이는 효과를 만들기 위해 인위적으로 지연시간을 추가합니다.
        StartCoroutine(DelayedLoading());
        // Home, menu and summary scenes load directly with the screen block left on. Any other
        // name, empty included, removes the block and loads asynchronously.
        switch(Singleton<STransitionManager>.S.NextScene) {
            case "SpectroscopicAnalysisHome":
            case "UV-VIS Menu Scene":
            case "FT-IR Menu Scene":
            case "AAS Menu Scene":
            case "CourseSummary":
            case "FTIRCourseSummary":
            case "AASCourseSummary":
                Invoke("LoadNextSceneDirect", 0f);
                break;
            default:
                Unblock();
                Invoke("LoadNextSceneAsync", 0f);
                break;
        }
    }

    void Unblock() => m_ScreenBlock.SetActive(false);

    void LoadNextSceneDirect() {
        SceneManager.LoadScene(Singleton<STransitionManager>.S.NextScene);
        Singleton<STransitionManager>.S.NextScene = string.Empty;
    }

    void LoadNextSceneAsync() {
        StartCoroutine(LoadScene(Singleton<STransitionManager>.S.NextScene));
        // The coroutine already holds the name as its argument, so clearing it here does not
        // affect this load.
        Singleton<STransitionManager>.S.NextScene = string.Empty;
    }

    IEnumerator LoadScene(string nextScene) {
        if (string.IsNullOrEmpty(nextScene)) {
            Debug.LogWarning("다음 신이 설정되지 않았습니다. 메인화면으로 기본 설정합니다.!!!");
            nextScene = "SpectroscopicAnalysisHome";
        }
        m_Progress.Progress = 0f;
        yield return null;
        var op = SceneManager.LoadSceneAsync(nextScene);
        // With activation held back, Unity's async progress stops at 0.9. The scene therefore
        // activates only once the timer also reaches 0.9, which takes at least 1.8 seconds with
        // the default 2-second delay.
        op.allowSceneActivation = false;
        while (op.isDone == false) {
            m_Progress.Progress = Mathf.Min(m_DelayedProgress, op.progress);
            if (m_Progress.Progress >= 0.9f) {
                op.allowSceneActivation = true;
            }
            yield return null;
        }
        op.allowSceneActivation = true;
    }

    IEnumerator DelayedLoading() {
        var elapsed = 0f;
        while(m_DelayedProgress < 1f) {
            elapsed += Time.deltaTime;
            m_DelayedProgress = elapsed / m_DelayedLoadingTime;
            yield return null;
        }
        m_DelayedProgress = 1f;
    }
}
