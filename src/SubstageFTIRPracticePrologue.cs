/*
 * Runs the opening panel of an FTIR practice evaluation. PrepareSubstage freezes the scene: it
 * disables the mesh colliders of the instrument groups, locks the camera director, hides the
 * toolbar and wires the close and cancel buttons. ShowPrologue toggles the panel, and either
 * button hides it and invokes the callback stored by SetCallback. FinalizeSubstage reverses the
 * preparation and is meant to follow PrepareSubstage, since it strips the button listeners and
 * unlocks the camera.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

using HighlightingSystem;

public class SubstageFTIRPracticePrologue : MonoBehaviour
{
    public GameObject m_CameraDirector;
    public GameObject m_PelraRixToolbarPanel;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;
    public GameObject m_PrologueObj;
    public GameObject m_PracticePrologue;

    public Text m_Title;

    public float m_DefaultTransitionTime = 1.0f;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;
    UnityAction m_DoneAction;    

    void Start()
    {
    }

    public void PrepareSubstage()
    {
        this.EnableExperimentalInstrument(false);

        if(m_PelraRixToolbarPanel.activeSelf)
        {
            m_PelraRixToolbarPanel.SetActive(false);
        }

        m_Title.text = "실험평가";
        // Both buttons share one handler, so cancelling completes the substage the same way
        // closing does.
        m_CloseButton.onClick.AddListener(OnClickPracticePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickPracticePrologueCloseButton);
    }

    public void FinalizeSubstage()
    {
        this.EnableExperimentalInstrument(true);

        // EnableExperimentalInstrument locks the camera director even when re-enabling, so this
        // unlock has to come after it; swapping the two calls would leave the camera locked.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        if(m_MainCameraObj.GetComponent<HighlighterInteraction>() == null)
        {
            m_MainCameraObj.AddComponent<HighlighterInteraction>();
        }

        // Without clearing, each PrepareSubstage would stack another handler, and one click would
        // fire the done callback more than once.
        this.m_CloseButton.onClick.RemoveAllListeners();
        this.m_CancelButton.onClick.RemoveAllListeners();
        m_Scrollbar.value = 1.0f;
        this.ShowPrologue(false);
    }

    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_PracticePrologue.SetActive(enable);
    }

    public void OnClickPracticePrologueCloseButton()
    {
        this.ShowPrologue(false);
        this.CompleteAction();
    }

    /// <summary>
    /// Sets Callback of this sub stage.
    /// </summary>
    public void SetCallback(UnityAction done)
    {
        // Replaces any earlier callback; only the latest one is run by CompleteAction.
        this.m_DoneAction = done;
    }

    private void EnableExperimentalInstrument(bool enable)
    {
        SingleSceneObject<GCameraDirector>.G.Lock();

        List<GameObject> objlist = new List<GameObject>()
            {m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup};
        foreach(GameObject obj in objlist)
        {
            this.EnableObjectMeshCollider(obj, enable);
        }
    }

    /// <summary>
    /// Objects의 ClickEvent 설정.
    /// </summary>
    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // Only direct children are visited; colliders nested deeper and children without a
        // MeshCollider are left as they are.
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject child = parentObj.transform.GetChild(i).gameObject;
            MeshCollider mc = child.GetComponent<MeshCollider>();
            if(mc != null)
            {
                mc.enabled = enable;
            }
        }
    }

    private void CompleteAction()
    {
        if(this.m_DoneAction != null)
        {
            this.m_DoneAction();
        }
    }
}
