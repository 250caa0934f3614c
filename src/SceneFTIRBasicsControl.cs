using UnityEngine;

/// <summary>
/// Starts the FTIR basics story when the scene opens, even if the story selection scene was
/// skipped.
/// </summary>
public class SceneFTIRBasicsControl : MonoBehaviour
{
    public GSceneLoader loader;

    // Start is called before the first frame update
    void Start()
    {
        // Invoke with zero delay runs Setup through Unity's invoke scheduling instead of calling
        // it directly from Start.
        Invoke("Setup", 0);
    }

    void Setup()
    {
        SStateMonitor states = Singleton<SStateMonitor>.S;

        if (!loader)
        {
            loader = GetComponent<GSceneLoader>();
        }
        if (STransitionManager.S.m_StoryType != StoryType.FTIR_BASICS)
        {
            //스토리 선택씬을 거치지 않을 시 이곳으로 진입하면 초기화 해줌(에러 방지)
            Debug.LogWarning("이론학습 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
            PelraRixManager.G.ActiveContentStoryType = StoryType.FTIR_BASICS;
            // With the starting index reset to 0, the jump below equals minus the active main
            // story index, which returns to the first story.
            STransitionManager.S.StartingStoryIndex = 0;
        }
        else
        {
            //선택한 씬 타입을 기록
            PelraRixManager.G.ActiveContentStoryType = StoryType.FTIR_BASICS;
        }
        //스토리 로딩
        PelraRixManager.G.MainStoryTo(STransitionManager.S.StartingStoryIndex - PelraRixManager.G.ActiveMainStoryIndex);
    }
}
