/*
 * Maps each home-screen button to a scene transition. The three device buttons open their menu
 * scenes through StartMainSceneTransition with a device type. The nine course buttons open the
 * matching summary scene with a story type.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class SceneHomeControl : MonoBehaviour {
    private void Awake() {
        var SMonitor = Singleton<SStateMonitor>.S;
    }

    // 버튼 처리
    public void OnMainMenuUV_VIS() {
        // Device menus record only the device type, and the starting index stays at its default of
        // -1.
        GSceneLoader.G.StartMainSceneTransition(SpectroscopicAnalysisScene.UVVIS, DeviceType.UVVIS);
    }
    public void OnMainMenuFT_IR() {
        GSceneLoader.G.StartMainSceneTransition(SpectroscopicAnalysisScene.FTIR, DeviceType.FTIR);
    }
    public void OnMainMenuAAS() {
		GSceneLoader.G.StartMainSceneTransition(SpectroscopicAnalysisScene.AAS, DeviceType.AAS);
    }

    public void OnMainMenuBasics() {
        // The story type recorded here is what the summary scene's catalogue uses. UV-VIS courses
        // use the plain SUMMARY scene, while AAS and FT-IR courses use their own summary scenes.
        GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.SUMMARY, StoryType.BASICS);
    }
    public void OnMainMenuExercise() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.SUMMARY, StoryType.EXERCISE);
    }
    public void OnMainMenuPractice() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.SUMMARY, StoryType.PRACTICE);
    }

    public void OnMainMenuAASBasics() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.AAS_SUMMARY, StoryType.AAS_BASICS);
    }
    public void OnMainMenuAASExercise() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.AAS_SUMMARY, StoryType.AAS_EXERCISE);
    }
    public void OnMainMenuAASPractice() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.AAS_SUMMARY, StoryType.AAS_PRACTICE);
    }

    public void OnMainMenuFTIRBasics() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.FTIR_SUMMARY, StoryType.FTIR_BASICS);
    }
    public void OnMainMenuFTIRExercise() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.FTIR_SUMMARY, StoryType.FTIR_EXERCISE);
    }
    public void OnMainMenuFTIRPractice() {
		GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.FTIR_SUMMARY, StoryType.FTIR_PRACTICE);
    }

}
