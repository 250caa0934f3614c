/*
 * Sets the stage title text once, at start, to the title of the main story at
 * PelraRixManager.G.ActiveMainStoryIndex. Each time the panel is enabled, it also resets the local
 * rotation of the optional model camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class SynopsisPanelControl : MonoBehaviour {
    public Text m_StageTitle;
    public GameObject m_UVModelCameraObj;

    void OnEnable() {
        if(m_UVModelCameraObj)
            m_UVModelCameraObj.transform.localEulerAngles = Vector3.zero;
    }

    void Start() {
        if(m_StageTitle)
        {
            var storyId = PelraRixManager.G.ActiveMainStoryIndex;

            // A negative index logs a warning and leaves the title as it is. A missing story entry
            // writes a fixed placeholder string instead.
            if(storyId < 0)
            {
                Debug.LogWarning("MainStoryControl - UpdateMainStory - CurrentStoryLineIndex invalid " + storyId);
                return;
            }

            var data = PelraRixManager.G.MainStoryAt(storyId);
            m_StageTitle.text = data == null ? "오류확인" : data.Title;
        }
    }
}
