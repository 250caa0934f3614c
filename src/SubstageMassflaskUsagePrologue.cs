/*
 * Shows and dismisses the beaker and flask usage prologue panel. PrepareSubstage disables mesh
 * colliders on the apparatus groups, sets the title, and wires both buttons to close the panel.
 * Closing the panel hides it and fires the callback given to SetCallback. FinalizeSubstage
 * re-enables the colliders, unlocks the camera director, removes the button listeners, resets the
 * scrollbar and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SubstageMassflaskUsagePrologue : MonoBehaviour {
    // 기구들
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    // 메인카메라
    public GameObject m_MainCameraObj;

    // 프롤로그 관련 오브젝트들
    public GameObject m_PrologueObj;
    public GameObject m_BeakerFlaskUsagePrologueObj;

    [Space(20)]
    public Text m_Title;

    [Space(10)]
    public Button m_CloseButton;
    public Button m_CancelButton;

    [Space(10)]
    public Scrollbar m_Scrollbar;

    private UnityAction m_DoneAction;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public void PrepareSubstage() {
        EnableExperimentalInstrument(false);

        m_Title.text = "비커 및 플라스크 사용법";
        // Listeners are added on each prepare; FinalizeSubstage removes them all, so a
        // prepare/finalize cycle does not stack handlers.
        m_CloseButton.onClick.AddListener(OnClickBeakerFlaskUsagePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickBeakerFlaskUsagePrologueCloseButton);
    }

    public void FinalizeSubstage() {
        EnableExperimentalInstrument(true); // 실험기구를 켜줌

        // EnableExperimentalInstrument locks the camera even when enabling, so this unlock must
        // come after it to leave the camera unlocked.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        // Resets the scrollbar to value 1, so the next showing starts from that end.
        m_Scrollbar.value = 1;
        ShowPrologue(false);
    }

    public void ShowPrologue(bool enable) {
        // 전체 프롤로그 관련
        m_PrologueObj.SetActive(enable);
        m_BeakerFlaskUsagePrologueObj.SetActive(enable);
    }

    /// <summary>
    /// Close and cancel share this handler, so both hide the panel and report completion.
    /// </summary>
    public void OnClickBeakerFlaskUsagePrologueCloseButton() {
        ShowPrologue(false);
        CompleteAction();
    }

    public void SetCallback(UnityAction done) {
        m_DoneAction = done;
    }

    private void EnableExperimentalInstrument(bool enable) {
        // 실험기구 건들지 못함
        SingleSceneObject<GCameraDirector>.G.Lock();

        // 실험 기구들을 건들지 못하게 하거나 건들 수 있게 함
        List<GameObject> apparatusGroupList = new List<GameObject>() {
            m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup
        };

        foreach (GameObject apparatus in apparatusGroupList) {
            EnableObjectMeshCollider(apparatus, enable);
        }
    }

    // 특정 오브젝트의 Mesh Collider를 끄거나 켬
    private void EnableObjectMeshCollider(GameObject parentObj, bool enable) {
        // Only direct children are checked; colliders on deeper descendants are left as they are.
        for (int i = 0; i < parentObj.transform.childCount; i++) {
            GameObject childObj = parentObj.transform.GetChild(i).gameObject;
            MeshCollider collider = childObj.GetComponent<MeshCollider>();

            if (collider != null) {
                collider.enabled = enable;
            }
        }
    }

    private void CompleteAction() {
        // If no callback was set, closing only hides the panel.
        if (m_DoneAction != null) {
            m_DoneAction();
        }
    }
}
