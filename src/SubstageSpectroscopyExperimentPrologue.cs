/*
 * Shows the spectroscopy experiment prologue panel and switches off the colliders of the lab
 * object groups while it is prepared. PrepareSubstage disables the MeshCollider on the children of
 * five groups, sets the title and wires the close and cancel buttons to one handler. That handler
 * hides the panel and calls the callback given to SetCallback. FinalizeSubstage undoes this: it
 * hides the panel, turns the colliders back on, unlocks the camera director, removes the button
 * listeners and resets the scrollbar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SubstageSpectroscopyExperimentPrologue : MonoBehaviour
{
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;

    public GameObject m_PrologueObj;
    public GameObject m_SpectroscopyExperimentPrologue;

    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;

    private UnityAction m_DoneAction;

    public float m_DefaultTransitionTime = 1.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);

        m_Title.text = "기기분석 실험 개요";

        m_CloseButton.onClick.AddListener(OnClickSpectroscopyExperimentPrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickSpectroscopyExperimentPrologueCloseButton);
    }

    public void FinalizeSubstage()
    {
        if (m_PrologueObj.activeSelf == true)
            m_PrologueObj.SetActive(false);

        if (m_SpectroscopyExperimentPrologue.activeSelf == true)
            m_SpectroscopyExperimentPrologue.SetActive(false);

        // This call locks the camera director again, so UnLock must come after it or the camera
        // stays locked.
        EnableExperimentalInstrument(true);

        GCameraDirector.G.UnLock();

        // PrepareSubstage adds listeners each time it runs; clearing them here keeps a later
        // prepare from firing the handler, and the callback, twice per click.
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        m_Scrollbar.value = 1.0f;

        ShowPrologue(false);
    }

    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_SpectroscopyExperimentPrologue.SetActive(enable);
    }

    public void OnClickSpectroscopyExperimentPrologueCloseButton()
    {
        ShowPrologue(false);
        CompleteAction();
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    void EnableExperimentalInstrument(bool enable)
    {
        // Locks for both true and false; only FinalizeSubstage unlocks.
        GCameraDirector.G.Lock();

        List<GameObject> experimentParentObjList = new List<GameObject>
        {
            m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup
        };

        foreach (GameObject obj in experimentParentObjList)
            EnableObjectMeshCollider(obj, enable);
    }

    /// <summary>
    /// Checks direct children only; deeper descendants and the parent's own collider are left as
    /// they are.
    /// </summary>
    void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject childObj = parentObj.transform.GetChild(i).gameObject;

            MeshCollider meshCollider = childObj.GetComponent<MeshCollider>();

            if (meshCollider != null)
                meshCollider.enabled = enable;
        }
    }

    void CompleteAction()
    {
        // With no callback set, closing the prologue only hides it; a set callback stays stored
        // and runs on every close.
        if (m_DoneAction == null)
            return;

        m_DoneAction();
    }
}
