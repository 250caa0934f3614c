/*
 * Runs the prologue sub-stage. PrepareSubstage locks the camera, turns off the mesh colliders of
 * the lab object groups and wires the close and cancel buttons. Either button hides the prologue
 * panels and calls the callback stored with SetCallback. FinalizeSubstage turns the colliders back
 * on, unlocks the camera, removes the button listeners and resets the scrollbar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubStageAASReferenceMaterialsPrologue : MonoBehaviour
{
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_MainCameraObj;
    public GameObject m_PrologueObj;
    public GameObject m_ReferenceMaterialsPrologue;

    public float m_DefaultTransitionTime = 1f;

    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;

    private UnityEngine.Events.UnityAction m_DoneAction;

    public void PrepareSubstage()
	{
		// EnableExperimentalInstrument also locks the camera, so the scene stays fixed while the
		// prologue is open.
		EnableExperimentalInstrument(false);
		m_Title.text = "표준용액 제조 개요";
		// Both buttons share one handler, so either one completes the step.
		m_CloseButton.onClick.AddListener(OnClickFumeHoodUsagePrologueCloseButton);
		m_CancelButton.onClick.AddListener(OnClickFumeHoodUsagePrologueCloseButton);
    }

    public void FinalizeSubstage()
    {
        EnableExperimentalInstrument(true);
        // This must follow EnableExperimentalInstrument(true), which calls Lock again; unlocking
        // earlier would leave the camera locked.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // Clears the listeners added in PrepareSubstage. Without this, preparing again would stack
        // a second handler, and one click would call the callback twice.
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();
        m_Scrollbar.value = 1f;
        ShowPrologue(false);
    }

    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_ReferenceMaterialsPrologue.SetActive(enable);
    }

    public void OnClickFumeHoodUsagePrologueCloseButton()
    {
        ShowPrologue(false);
        CompleteAction();
    }

    public void SetCallback(UnityEngine.Events.UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Calls Lock for both true and false, and leaves unlocking to the caller.
    /// </summary>
    private void EnableExperimentalInstrument(bool enable)
	{
		SingleSceneObject<GCameraDirector>.G.Lock();
		var partsList = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };
		foreach (GameObject item in partsList)
		{
			EnableObjectMeshCollider(item, enable);
		}
	}

	/// <summary>
	/// Changes only direct children of parentObj; deeper descendants and children without a
	/// MeshCollider are skipped.
	/// </summary>
	private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
		for (int i = 0; i < parentObj.transform.childCount; i++)
		{
			GameObject childObj = parentObj.transform.GetChild(i).gameObject;
			MeshCollider childMeshCollider = childObj.GetComponent<MeshCollider>();
			if (childMeshCollider != null)
			{
				childMeshCollider.enabled = enable;
			}
		}
	}

    private void CompleteAction()
    {
        // With no stored callback, closing the prologue just hides it.
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
