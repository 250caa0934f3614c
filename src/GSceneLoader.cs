/*
 * Turns story types and scene enums into Unity scene names and runs every transition the same way.
 * It records the story or device type and the starting index in STransitionManager, fades out,
 * then loads the AsyncLoading scene, which reads STransitionManager.NextScene to load the real
 * target. On start it makes sure a GSceneFader exists and fades the new scene in.
 * GetCurrentStoryType maps the active scene's name back to a story type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GSceneLoader : SingleSceneObject<GSceneLoader> {

    /// <summary>
    /// Holds the target scene name between LoadNextScene and the fade-out callback LoadScene, which
    /// takes no arguments.
    /// </summary>
    string mSceneName = null;
    
    void Start () {
		CheckSceneFader();
        GSceneFader.G.StartFade(true, null);
    }

    public SpectroscopicAnalysisScene SceneNameFromStoryType(StoryType storyType, bool summary = false){
        // The summary flag overrides any story type.
        if(summary == true) {
            return SpectroscopicAnalysisScene.SUMMARY;
        }
        // Any story type without a case here falls through to NONE.
        switch (storyType)
        {
            case StoryType.NONE:
                return SpectroscopicAnalysisScene.NONE;
            case StoryType.TURORIAL:
                return SpectroscopicAnalysisScene.TUTORIAL;
            case StoryType.BASICS:
                return SpectroscopicAnalysisScene.BASICS;
            case StoryType.EXERCISE:
                return SpectroscopicAnalysisScene.EXERCISE;
            case StoryType.PRACTICE:
                return SpectroscopicAnalysisScene.PRACTICE;
            case StoryType.AAS_BASICS:
                return SpectroscopicAnalysisScene.AAS_BASICS;
            case StoryType.AAS_EXERCISE:
                return SpectroscopicAnalysisScene.AAS_EXERCISE;
            case StoryType.AAS_PRACTICE:
                return SpectroscopicAnalysisScene.AAS_PRACTICE;
            case StoryType.FTIR_BASICS:
                return SpectroscopicAnalysisScene.FTIR_BASICS;
            case StoryType.FTIR_EXERCISE:
                return SpectroscopicAnalysisScene.FTIR_EXERCISE;
            case StoryType.FTIR_PRACTICE:
                return SpectroscopicAnalysisScene.FTIR_PRACTICE;
        }
        return SpectroscopicAnalysisScene.NONE;
    }

    // StoryType 연출 모드로 다음 씬을 시작합니다. 컨텐츠 리스트의 인덱스를 지정할 수 있습니다. -1로 설정하면 총괄 화면으로 표시됩니다.
    public void StartSceneTransition(StoryType storyType, int mainStoryIndex) {
		// An index of -1 selects the SUMMARY scene, which GetSceneName maps to CourseSummary
		// whatever the story type is.
		SpectroscopicAnalysisScene scene = SceneNameFromStoryType(storyType, mainStoryIndex == -1);
        StartSceneTransition(scene, storyType, mainStoryIndex);
    }

    public StoryType GetCurrentStoryType() {
        var curSceneName = SceneManager.GetActiveScene().name;
        // These names must match the ones GetSceneName returns. Any other scene, menus included,
        // yields NONE.
        switch(curSceneName) {
            case "Tutorial":
                return StoryType.TURORIAL;
            case "TheoryScene":
                return StoryType.BASICS;
            case "ExcerciseScene":
                return StoryType.EXERCISE;
            case "PracticeScene":
                return StoryType.PRACTICE;
            case "AASTheoryScene":
                return StoryType.AAS_BASICS;
            case "AASExcerciseScene":
                return StoryType.AAS_EXERCISE;
            case "AASPracticeScene":
                return StoryType.AAS_PRACTICE;
            case "FTIRTheoryScene":
                return StoryType.FTIR_BASICS;
            case "FTIRExcerciseScene":
                return StoryType.FTIR_EXERCISE;
            case "FTIRPracticeScene":
                return StoryType.FTIR_PRACTICE;
        }
        return StoryType.NONE;
    }
	/// <summary>
	/// Gets the name of the scene to load for the given scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	/// <returns>Scene name, or empty when the scene is not defined.</returns>
	public string GetSceneName(SpectroscopicAnalysisScene scene) {
		string targetSceneName;
		switch (scene) {
		case SpectroscopicAnalysisScene.INTRO:
			targetSceneName = "PelnovioIntro";
			break;
		case SpectroscopicAnalysisScene.LOGIN:
			// LOGIN has no scene name, so a transition to it logs an error and stops.
			targetSceneName = string.Empty;
			break;
		case SpectroscopicAnalysisScene.HOME:
			targetSceneName = "SpectroscopicAnalysisHome";
			break;
		case SpectroscopicAnalysisScene.UVVIS:
			targetSceneName = "UV-VIS Menu Scene";
			break;
		case SpectroscopicAnalysisScene.FTIR:
			targetSceneName = "FT-IR Menu Scene";
			break;
		case SpectroscopicAnalysisScene.AAS:
			targetSceneName = "AAS Menu Scene";
			break;
		case SpectroscopicAnalysisScene.SUMMARY:
			targetSceneName = "CourseSummary";
			break;
		case SpectroscopicAnalysisScene.TUTORIAL:
			targetSceneName = "Tutorial";
			break;
		case SpectroscopicAnalysisScene.BASICS:
			targetSceneName = "TheoryScene";
			break;
		case SpectroscopicAnalysisScene.EXERCISE:
			targetSceneName = "ExcerciseScene";
			break;
		case SpectroscopicAnalysisScene.PRACTICE:
			targetSceneName = "PracticeScene";
			break;
		case SpectroscopicAnalysisScene.AAS_SUMMARY:
			targetSceneName = "AASCourseSummary";
			break;
		case SpectroscopicAnalysisScene.AAS_BASICS:
			targetSceneName = "AASTheoryScene";
			break;
		case SpectroscopicAnalysisScene.AAS_EXERCISE:
			targetSceneName = "AASExcerciseScene";
			break;
		case SpectroscopicAnalysisScene.AAS_PRACTICE:
			targetSceneName = "AASPracticeScene";
			break;
		case SpectroscopicAnalysisScene.FTIR_SUMMARY:
			targetSceneName = "FTIRCourseSummary";
			break;
		case SpectroscopicAnalysisScene.FTIR_BASICS:
			targetSceneName = "FTIRTheoryScene";
			break;
		case SpectroscopicAnalysisScene.FTIR_EXERCISE:
			targetSceneName = "FTIRExcerciseScene";
			break;
		case SpectroscopicAnalysisScene.FTIR_PRACTICE:
			targetSceneName = "FTIRPracticeScene";
			break;
		default:
			// Every value without a case, NONE included, ends here and returns empty, which both
			// transition methods reject.
			Debug.LogError("Unknown Scene");
			targetSceneName = string.Empty;
			break;
		}
		return targetSceneName;
	}

    public void StartSceneTransition(SpectroscopicAnalysisScene scene, StoryType storyType = StoryType.NONE, int mainStoryIndex = -1) {
		var targetSceneName = GetSceneName(scene);

		if(string.IsNullOrEmpty(targetSceneName)) {
			Debug.LogError("Scene이 아직 정의되지 않았습니다.");
			return;
		}
        Debug.Log(targetSceneName + " Scene을 로딩합니다.");
		// These values must be set before the load starts, because the following scenes read them
		// from STransitionManager after this scene is gone.
		Singleton<STransitionManager>.S.m_StoryType = storyType;
        Singleton<STransitionManager>.S.StartingStoryIndex = mainStoryIndex;
        StartCoroutine(LoadNextScene(targetSceneName));
    }
        
    /// <summary>
    /// Works like the story-type overload, except that it records the device type and leaves
    /// m_StoryType unchanged.
    /// </summary>
    public void StartMainSceneTransition(SpectroscopicAnalysisScene scene, DeviceType deviceType = DeviceType.NONE, int mainStoryIndex = -1) {
		var targetSceneName = GetSceneName(scene);
        if (string.IsNullOrEmpty(targetSceneName))
        {
            Debug.LogError("Scene이 아직 정의되지 않았습니다.");
            return;
        }
        Debug.Log(targetSceneName + " Scene을 로딩합니다.");
        Singleton<STransitionManager>.S.m_DeviceType = deviceType;
        Singleton<STransitionManager>.S.StartingStoryIndex = mainStoryIndex;
        StartCoroutine(LoadNextScene(targetSceneName));
    }
    
    IEnumerator LoadNextScene(string sceneName) {
        yield return new WaitForEndOfFrame();
        mSceneName = sceneName;
        var sFader = GSceneFader.G;
        // LoadScene runs as the fade-out's completion callback, so the screen is covered before
        // the scene changes.
        sFader.StartFade(false, LoadScene);
    }

    void LoadScene() {
        Debug.Log("씬 로더 - " + mSceneName);
        Singleton<STransitionManager>.S.NextScene = mSceneName;
        // Every transition passes through AsyncLoading, which then loads NextScene.
        SceneManager.LoadScene("AsyncLoading");
    }

	void CheckSceneFader() {
		if (GSceneFader.Exist == false) {
			// Adds a fader to this object when none exists, so that GSceneFader.G in Start has one
			// to use.
			this.gameObject.AddComponent<GSceneFader>();
		}
	}
}
