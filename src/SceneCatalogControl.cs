/*
 * Copies the story type from STransitionManager into PelraRixManager on wake. When no story type
 * is set, Start sends the user back to the home scene.
 */
using UnityEngine;

public class SceneCatalogControl : MonoBehaviour {
    
    void Awake () {
        if (Singleton<STransitionManager>.S.m_StoryType == StoryType.NONE)
            return;
        PelraRixManager.G.ActiveContentStoryType = Singleton<STransitionManager>.S.m_StoryType;
	}

    private void Start() {
        if(Singleton<STransitionManager>.S.m_StoryType == StoryType.NONE) {
            Debug.LogWarning("Catalog mode not set... goto home");

            GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.HOME, StoryType.NONE, -1);

            return;
        }
    }

}
