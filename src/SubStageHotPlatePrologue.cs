/*
 * Shows the hot-plate usage prologue panel and reports completion when the player closes it.
 * PrepareSubstage locks the camera, disables colliders on the instrument groups' children, sets
 * the title, and wires both buttons to the close handler. FinalizeSubstage undoes this, resets the
 * scrollbar and hides the panel. Closing the panel hides it and invokes the callback set through
 * SetCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SubStageHotPlatePrologue : MonoBehaviour
{
    // Serialize Variable
    [SerializeField]
    public float m_DefaultTransitionTime = 1.0f;
    public GameObject m_CameraDirector;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;

    public GameObject m_PrologueObj;
    public GameObject m_HotPlateUsagePrologue;
    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;

    // Private Variable
    private UnityAction m_DoneAction;
    
	// Unity Method
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);

        m_Title.text = "핫플레이트 사용법 개요";
        // Listeners are added on every call. FinalizeSubstage removes them all, so a later
        // PrepareSubstage does not stack duplicates.
        m_CloseButton.onClick.AddListener(OnClickHotPlateUsagePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickHotPlateUsagePrologueCloseButton);
    }

    public void FinalizeSubstage()
    {
        EnableExperimentalInstrument(true);

        // This comes after EnableExperimentalInstrument(true), which locks the camera again, so
        // the camera ends up unlocked.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        // The scroll position is reset for the next time the panel is shown.
        m_Scrollbar.value = 1.0f;

        ShowPrologue(false);
    }

    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_HotPlateUsagePrologue.SetActive(enable);
    }

    public void OnClickHotPlateUsagePrologueCloseButton()
    {
        ShowPrologue(false);

        CompleteAction();
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    private void EnableExperimentalInstrument(bool enable)
    {
        // The camera is locked whatever value enable has.
        SingleSceneObject<GCameraDirector>.G.Lock();

        List<GameObject> experimentInstrumentList = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        foreach (GameObject gameObject in experimentInstrumentList)
        {
            EnableObjectMeshCollider(gameObject, enable);
        }
    }
    
    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // Only direct children are affected. The group objects' own colliders and deeper
        // descendants are left alone.
        for (int i = 0; i < parentObj.transform.childCount; ++i)
        {
            GameObject gameObject = parentObj.transform.GetChild(i).gameObject;
            MeshCollider meshCollider = gameObject.GetComponent<MeshCollider>();

            if (meshCollider != null)
            {
                meshCollider.enabled = enable;
            }
        }
    }

    private void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            // The callback is kept after it runs, so every close or cancel click invokes it again.
            m_DoneAction();
        }
    }
}
