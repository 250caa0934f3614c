/*
 * Drives the practice-evaluation prologue panel. PrepareSubstage sets the title and wires the
 * close and cancel buttons to one shared handler, which hides the panel and then fires the
 * callback stored by SetCallback. FinalizeSubstage removes those listeners, resets the scrollbar
 * and hides the panel, so a later PrepareSubstage starts from the same state.
 * EnableExperimentalInstrument switches the camera director component and the mesh colliders under
 * the glassware, sample and dish/pipette groups on or off together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class SubstageAASPracticePrologue : MonoBehaviour {

    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;
    public GameObject m_PrologueObj;
    public GameObject m_AASPracticePrologue;
    public Text       m_Title;

    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;

    public float m_DefaultTransitionTime = 1.0f;
    private UnityAction m_DoneAction;

	void Start ()
    {
	}

    public void PrepareSubstage()
    {
        m_Title.text = "실험평가";

        // Both buttons share one handler, so cancelling behaves exactly like closing; these
        // listeners stay until FinalizeSubstage removes them.
        m_CloseButton.onClick.AddListener(OnClickAASPracticePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickAASPracticePrologueCloseButton);
    }

    public void FinalizeSubstage ()
    {
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        // Sets the scrollbar back to value 1, the top end of its 0 to 1 range for a bottom-to-top
        // scrollbar, so the next showing starts from the same scroll position.
        m_Scrollbar.value = 1.0f;
        ShowPrologue(false);
    }

    public void ShowPrologue (bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_AASPracticePrologue.SetActive(enable);
    }

    public void OnClickAASPracticePrologueCloseButton ()
    {
        // The panel is hidden before the callback runs, so whatever the callback starts next does
        // not find the prologue still shown.
        ShowPrologue(false);
        CompleteAction();
    }

    public void SetCallback (UnityAction done)
    {
        m_DoneAction = done;
    }

    private void EnableExperimentalInstrument (bool enable)
    {
        // Camera enable
        GCameraDirector cameraControl = m_CameraDirector.GetComponent<GCameraDirector>();
        cameraControl.enabled = enable;

        List<GameObject> glasswareList = new List<GameObject>() {m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup};
        foreach (GameObject glaywareGroup in glasswareList)
        {
            EnableObjectMeshCollider(glaywareGroup, enable);
        }
    }

    private void EnableObjectMeshCollider (GameObject parentObj, bool enable)
    {
        // Only direct children are visited; colliders on deeper descendants or on the group object
        // itself are left as they are, and children without a MeshCollider are skipped.
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject obj = parentObj.transform.GetChild(i).gameObject;
            MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
            if (meshCollider != null)
            {
                meshCollider.enabled = enable;
            }
        }
    }

    private void CompleteAction ()
    {
        // Without a stored callback, closing just hides the panel.
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
