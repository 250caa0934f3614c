/*
 * On entry, sets the active content story type to AAS_BASICS and resets the start index to 0 if
 * the scene was reached without that story type. It then steps to the starting main story.
 */
using UnityEngine;

public class SceneAASBasicsControl : MonoBehaviour {
    public GSceneLoader loader;
    // Use this for initialization
    void Start() {
        Invoke("Setup", 0f);
    }

	void Setup() {
        var sMon = SStateMonitor.S;
        if(!loader) {
            loader = GetComponent<GSceneLoader>();
        }
        if(Singleton<STransitionManager>.S.m_StoryType != StoryType.AAS_BASICS) {
            Debug.LogWarning("이론학습 스토리로 설정되지 않은상태로 진입하였습니다.\n" +
                 "기본 설정정보를 초기화합니다.");

            PelraRixManager.G.ActiveContentStoryType = StoryType.AAS_BASICS;
            Singleton<STransitionManager>.S.StartingStoryIndex = 0;
        } else {
            PelraRixManager.G.ActiveContentStoryType = StoryType.AAS_BASICS;
        }

        // The argument is the starting index minus the active one; for example, a start of 3 with
        // an active index of 1 passes 2.
        PelraRixManager.G.MainStoryTo(Singleton<STransitionManager>.S.StartingStoryIndex - PelraRixManager.G.ActiveMainStoryIndex);
	}
}
