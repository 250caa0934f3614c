using UnityEngine;

public class SceneFTIRExcerciseControl : MonoBehaviour
{
	public GSceneLoader loader;

	private void Awake()
	{
		var stateMonitor = SStateMonitor.S;

		// An inspector-assigned loader takes priority; otherwise the one on this object is used.
		if (!loader)
		{
			loader = GetComponent<GSceneLoader>();
		}

		//씬 활성화 중 스토리 타입 자동으로 변경.
		//테스트용으로,
		//실제 스토리 타입은 프로로그 시작단계에서 call 될 것이다.
		if (STransitionManager.S.m_StoryType != StoryType.FTIR_EXERCISE)
		{
			Debug.LogWarning("실험훈련 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
			// Entering without the exercise story type resets the starting index to 0, so the
			// scene always starts from its first main story.
			PelraRixManager.G.ActiveContentStoryType = StoryType.FTIR_EXERCISE;
			STransitionManager.S.StartingStoryIndex = 0;
		}
		else
		{
			PelraRixManager.G.ActiveContentStoryType = StoryType.FTIR_EXERCISE;
		}
	}

	private void Start()
	{
		// MainStoryTo takes a relative step: starting index 3 with active index 1 moves forward by
		// 2.
		PelraRixManager.G.MainStoryTo(STransitionManager.S.StartingStoryIndex - PelraRixManager.G.ActiveMainStoryIndex);
	}
}
