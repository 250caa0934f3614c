/*
 * Runs the fume hood usage prologue panel. PrepareSubstage locks the camera director, disables the
 * child mesh colliders of the instrument groups, sets the title and wires both buttons to close
 * the panel. A button click hides the panel and invokes the callback stored through SetCallback.
 * FinalizeSubstage re-enables the colliders, unlocks the camera, clears the listeners, resets the
 * scrollbar and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class SubStageFumeHoodPrologue : MonoBehaviour {

    public GameObject m_CameraDirector;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_MainCameraObj;

    public GameObject m_PrologueObj;
    public GameObject m_FumeHoodUsagePrologue;

    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;

    public Scrollbar m_Scrollbar;

    public float m_DefaultTransitionTime = 1.0f;

    private UnityAction m_DoneAction;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);

        m_Title.text = "흄후드 사용법 개요";
        // Listeners are added on every PrepareSubstage and removed only in FinalizeSubstage, so
        // the two calls must pair up or one click runs CompleteAction several times.
        m_CloseButton.onClick.AddListener(OnClickFumeHoodUsagePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickFumeHoodUsagePrologueCloseButton);

    }

    public void FinalizeSubstage()
    {
        EnableExperimentalInstrument(true);
        // EnableExperimentalInstrument locks the camera even when enabling, so this unlock must
        // come after it.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        // Resets the scroll position so the next showing starts from the same place.
        m_Scrollbar.value = 1.0f;

        ShowPrologue(false);
    }

    #region Prologue Show
    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_FumeHoodUsagePrologue.SetActive(enable);
    }

    public void OnClickFumeHoodUsagePrologueCloseButton()
    {
        ShowPrologue(false);
        CompleteAction();
    }
    #endregion

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    void EnableExperimentalInstrument(bool enable)
    {
        // Called for both enabling and disabling.
        SingleSceneObject<GCameraDirector>.G.Lock();
        foreach (GameObject obj in new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup })
        {
            EnableObjectMeshCollider(obj, enable);
        }
    }

    void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // Only direct children are switched; the parent's own collider, deeper descendants and
        // children without a MeshCollider are left as they are.
        for (int count = 0; count < parentObj.transform.childCount; count++)
        {
            GameObject childObj = parentObj.transform.GetChild(count).gameObject;
            MeshCollider meshCollider = childObj.GetComponent<MeshCollider>();
            if(meshCollider != null)
                meshCollider.enabled = enable;
        }
    }

    void CompleteAction()
    {
        // The stored action is kept after it runs, so every later close click calls it again.
        if (m_DoneAction != null)
            m_DoneAction();
    }
}
