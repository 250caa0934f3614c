/*
 * Sets up the AAS exercise scene: Awake makes sure the AAS_EXERCISE story type is active, and
 * Start then moves the main story to the configured starting index.
 */
using UnityEngine;

public class SceneAASExcerciseControl : MonoBehaviour
{
    public GSceneLoader loader;

    private void Awake()
    {
        SStateMonitor stateMonitor = SStateMonitor.S;

        if (loader == null)
        {
            loader = GetComponent<GSceneLoader>();
        }

        // When the scene is entered without the AAS exercise story selected, it logs a warning and
        // resets the starting index to 0 so the story opens at its beginning.
        if (STransitionManager.S.m_StoryType != StoryType.AAS_EXERCISE)
        {
            Debug.LogWarning("AAS 실험훈련 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
            PelraRixManager.G.ActiveContentStoryType = StoryType.AAS_EXERCISE;
            STransitionManager.S.StartingStoryIndex = 0;
        }
        else
        {
            PelraRixManager.G.ActiveContentStoryType = StoryType.AAS_EXERCISE;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // MainStoryTo takes a relative step, so the current index is subtracted: starting index 3
        // with active index 1 moves forward by 2. This runs in Start so that any reset from Awake
        // is applied first.
        PelraRixManager.G.MainStoryTo(STransitionManager.S.StartingStoryIndex - PelraRixManager.G.ActiveMainStoryIndex);
    }
}
