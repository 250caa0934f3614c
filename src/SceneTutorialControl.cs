/*
 * Forces the active content story type to the tutorial on wake, and resets the starting story
 * index to 0 when the transition manager was not already set to tutorial. Start defers Setup by a
 * zero-delay Invoke, which moves the main story by starting minus active index, e.g. 0 − 2 = −2.
 */
using UnityEngine;

public class SceneTutorialControl : MonoBehaviour {

	public GSceneLoader loader;

	void Awake(){
		SStateMonitor mon = Singleton<SStateMonitor>.S;
		if (!loader)
			loader = GetComponent<GSceneLoader> ();

		if (Singleton<STransitionManager>.S.m_StoryType != StoryType.TURORIAL) {
			Debug.LogWarning ("실험평가 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType = StoryType.TURORIAL;
			Singleton<STransitionManager>.S.StartingStoryIndex = 0;
		} else {
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType = StoryType.TURORIAL;
		}
	}

	void Setup(){
		SingleSceneObject<PelraRixManager>.G.MainStoryTo (Singleton<STransitionManager>.S.StartingStoryIndex - SingleSceneObject<PelraRixManager>.G.ActiveMainStoryIndex);
	}

	void Start(){
		Invoke ("Setup", 0);
	}

}
