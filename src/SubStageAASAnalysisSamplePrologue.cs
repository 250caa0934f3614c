/*
 * Drives the analysis-sample prologue panel. PrepareSubstage sets the title and wires both buttons
 * to OnClickCloseButton. That handler hides the panel and invokes the done callback stored by
 * SetCallback, which lets the story continue. FinalizeSubstage removes the button listeners,
 * resets the scrollbar and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GC.Define;
using GC.Event;
using StoryMaker;

public class SubStageAASAnalysisSamplePrologue : MonoBehaviour
{
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;

    public GameObject m_PrologueObj;
    public GameObject m_AnalysisSamplePrologue;
    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;

    public float m_DefaultTransitionTime = 1.0f;

    private UnityAction m_DoneAction = null;
        
    /// <summary>
    /// Listeners are added on every call, so each call needs a matching FinalizeSubstage. Otherwise
    /// one click would run the close handler more than once.
    /// </summary>
    public void PrepareSubstage()
    {
        m_Title.text = "분석시료 제조 개요";



        m_CloseButton.onClick.AddListener(OnClickCloseButton);
        m_CancelButton.onClick.AddListener(OnClickCloseButton);

                
    }

    public void FinalizeSubstage()
    {
        // RemoveAllListeners also drops any other runtime listeners added to these buttons.
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();
        // Setting the scrollbar back to 1 makes the next showing start from the same scroll
        // position.
        m_Scrollbar.value = 1;
        ShowPrologue(false);
    }

    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_AnalysisSamplePrologue.SetActive(enable);
    }

    public void OnClickCloseButton()
    {
        ShowPrologue(false);
        CompleteAction();
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Switches the camera director component and the MeshColliders under five equipment groups on
    /// or off together.
    /// </summary>
    private void EnableExperimentalInstrument(bool enable)
    {
        GCameraDirector cameraControlScript = m_CameraDirector.GetComponent<GCameraDirector>();
        cameraControlScript.enabled = enable;

        List<GameObject> enableMeshComponentGameObjList = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };
        foreach(var obj in enableMeshComponentGameObjList)
        {
            EnableObjectMeshCollider(obj, enable);
        }
    }

    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // Only direct children are visited. Colliders on deeper descendants are not changed, and
        // children without a MeshCollider are skipped.
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject child = parentObj.transform.GetChild(i).gameObject;
            MeshCollider meshCollider = child.GetComponent<MeshCollider>();
            if (meshCollider != null)
            {
                meshCollider.enabled = enable;
            }
        }
    }

    /// <summary>
    /// The null check covers a click that arrives before any callback has been set.
    /// </summary>
    private void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
