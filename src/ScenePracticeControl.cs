using UnityEngine;

/// <summary>
/// Forces the story manager into practice mode when the practice scene loads.
/// </summary>
public class ScenePracticeControl : MonoBehaviour
{
	public GSceneLoader loader;

	private void Awake()
	{
		SStateMonitor state = Singleton<SStateMonitor>.S;

		// 스토리를 프랙티스 모드로 세팅
		if (!loader)
		{
			loader = GetComponent<GSceneLoader>();
		}
		// Entering without the practice story type resets the starting story index to 0 and
		// returns early.
		if (Singleton<STransitionManager>.S.m_StoryType != StoryType.PRACTICE)
		{
			Debug.LogWarning("실험평가 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
			// 경고 스토리타입 프랙티스로 강제 설정함.
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType = StoryType.PRACTICE;

			// 시작 스토리 인덱스 초기화 해줌.
			Singleton<STransitionManager>.S.StartingStoryIndex = 0;
			return;
		}
		// Normal entry keeps StartingStoryIndex as the transition manager set it.
		SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType = StoryType.PRACTICE;
	}
	// Use this for initialization
	void Start()
	{
		// 시작 스토리로 이동
		SingleSceneObject<PelraRixManager>.G.MainStoryTo(Singleton<STransitionManager>.S.StartingStoryIndex - SingleSceneObject<PelraRixManager>.G.ActiveMainStoryIndex);
	}
}
