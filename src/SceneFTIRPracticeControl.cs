/*
 * Starts the FTIR practice story when the scene loads, with the work deferred through Invoke. If
 * the transition manager holds another story type, it logs a warning and resets the starting story
 * index to 0. It then moves the story manager from its current main story to that index.
 */
using UnityEngine;

public class SceneFTIRPracticeControl : MonoBehaviour {
    public GSceneLoader loader;

    // Use this for initialization
    void Start() {
        // The zero delay still hands Setup to Unity's Invoke scheduler rather than running it
        // inside Start.
        Invoke("Setup", 0f);
    }

    private void Setup() {
        SStateMonitor stateMonitor = Singleton<SStateMonitor>.S;

        if (!loader) {
            loader = GetComponent<GSceneLoader>();
        }

        if (Singleton<STransitionManager>.S.m_StoryType != StoryType.FTIR_PRACTICE) {
            Debug.LogWarning("실험평가 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
            SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType = StoryType.FTIR_PRACTICE;
            Singleton<STransitionManager>.S.StartingStoryIndex = 0;
        }
        else {
            SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType = StoryType.FTIR_PRACTICE;
        }
        // Passes the gap between target and current index; for example, a start of 2 with active
        // index 0 passes 2.
        SingleSceneObject<PelraRixManager>.G.MainStoryTo(Singleton<STransitionManager>.S.StartingStoryIndex - SingleSceneObject<PelraRixManager>.G.ActiveMainStoryIndex);
    }
}
