/*
 * Prepares the exercise scene for story playback. Awake forces the active content type to
 * EXERCISE, and resets the starting story index to 0 when the scene was entered under another
 * type. Start then passes the starting index minus the active main story index to MainStoryTo,
 * e.g. 3 − 1 = 2.
 */
using UnityEngine;
using GameLogic;
using GameUtils;

public class SceneExcerciseControl : MonoBehaviour
{
	public GSceneLoader loader;
	void Awake ()
	{
		SStateMonitor monitor = SStateMonitor.S;
		// Unity converts a null or destroyed Object to false, so this falls back to a GSceneLoader
		// on the same GameObject when none was assigned.
		if(loader == false){
			loader = GetComponent<GSceneLoader>();
		}
		if (STransitionManager.S.m_StoryType != StoryType.EXERCISE) {
            Debug.LogWarning("실험훈련 스토리로 설정되지 않은상태로 진입하였습니다.\n기본 설정정보를 초기화합니다.");
			SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType =	StoryType.EXERCISE;
			STransitionManager.S.StartingStoryIndex = 0;
		} else {
            	SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType	= StoryType.EXERCISE;
		}
	}
	// Use this for initialization
	void Start () {
	SingleSceneObject<PelraRixManager>.G.MainStoryTo(
	STransitionManager.S.StartingStoryIndex -
	SingleSceneObject<PelraRixManager>.G.ActiveMainStoryIndex
	);
	}

}
