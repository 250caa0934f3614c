/*
 * Reads the SStateMonitor singleton on wake; Skip goes straight to the home scene.
 */
using UnityEngine;

public class IntroSceneControl : MonoBehaviour {
    private void Awake() {
        var SMonitor = Singleton<SStateMonitor>.S;
    }

    public void Skip() {
        GSceneLoader.G.StartSceneTransition(SpectroscopicAnalysisScene.HOME);
    }
}
