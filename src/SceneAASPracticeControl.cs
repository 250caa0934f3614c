/*
 * Puts the content into the AAS practice story on Awake, then in Start moves the main story by the
 * starting index minus the active main story index.
 */
using UnityEngine;

public class SceneAASPracticeControl : MonoBehaviour
{
    public GSceneLoader loader;

    private void Awake()
    {
        SStateMonitor monitor = SStateMonitor.S;

        if (!loader)
        {
            loader = GetComponent<GSceneLoader>();
        }

        // Under any other story type the starting index is reset to 0; Awake runs before Start, so
        // Start reads the reset value.
        if (STransitionManager.S.m_StoryType != StoryType.AAS_PRACTICE)
        {
            Debug.LogWarning("실험평가 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");

            PelraRixManager.G.ActiveContentStoryType = StoryType.AAS_PRACTICE;

            STransitionManager.S.StartingStoryIndex = 0;
        }
        else
        {
            PelraRixManager.G.ActiveContentStoryType = StoryType.AAS_PRACTICE;
        }
    }

    // Use this for initialization
    void Start ()
    {
        PelraRixManager.G.MainStoryTo(STransitionManager.S.StartingStoryIndex - PelraRixManager.G.ActiveMainStoryIndex);
    }
}
