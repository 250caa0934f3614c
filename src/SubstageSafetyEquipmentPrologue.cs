/*
 * Runs the prologue part of the safety-equipment lesson: an overview panel with one sub-panel per
 * piece of equipment. PrepareSubstage turns off mesh colliders on the lab instrument groups, makes
 * sure the UV-VIS objects are visible and wires both close and cancel to one handler.
 * FinalizeSubstage reverses this and hides the panels. The story step calls SetCallback and then
 * ShowPrologue(true), and closing the panel later runs that stored callback to report the step as
 * done.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using StoryMaker;
using UnityEngine.Events;
using UnityEngine.UI;
using HighlightingSystem;

public class SubstageSafetyEquipmentPrologue : MonoBehaviour
{
    public GameObject m_CameraDirector;

    // Experimental Instruments
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_UVVIS;
    public GameObject m_UVVISMonitor;

    public GameObject m_MainCameraObj;

    // Prologue UI
    public Button m_CloseButton;
    public Button m_CancelButton;

    public GameObject m_PrologueObj;
    public GameObject m_PrologueTitleObj;
    public GameObject m_SEWearingPrologueObj;

    public GameObject m_SuitPanelObj;
    public GameObject m_GogglePanelnObj;
    public GameObject m_GlobePanelObj;
    public GameObject m_MaskPanelObj;

    public GameObject m_MainScrollbarObj;
    public GameObject m_SubScrollbarObj;

    /// <summary>
    /// Set through SetCallback. CompleteAction calls it only if non-null, so closing before any
    /// SetCallback just hides the panels.
    /// </summary>
    private UnityAction m_DoneAction;

    public void PrepareSubstage()
    {
        // Also locks the camera director as a side effect.
        EnableExperimentalInstrument(false);

        if (m_UVVIS.activeSelf == false)
        {
            m_UVVIS.SetActive(true);
        }

        if (m_UVVISMonitor.activeSelf == false)
        {
            m_UVVISMonitor.SetActive(true);
        }

        // UnityEvent listeners accumulate on each AddListener call, so every PrepareSubstage needs
        // a matching FinalizeSubstage. Otherwise one click would run the handler, and the
        // callback, more than once.
        m_CloseButton.onClick.AddListener(OnClickCloseSEPorlogueButton);
        m_CancelButton.onClick.AddListener(OnClickCloseSEPorlogueButton);

        // Puts the main scroll view back at value 1.0 each time the substage starts.
        m_MainScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
    }

    public void FinalizeSubstage()
    {
        // EnableExperimentalInstrument locks the camera on every call, so the unlock comes after it.
        EnableExperimentalInstrument(true);
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_CloseButton.onClick.RemoveListener(OnClickCloseSEPorlogueButton);
        m_CancelButton.onClick.RemoveListener(OnClickCloseSEPorlogueButton);

        m_PrologueObj.SetActive(false);
        m_SEWearingPrologueObj.SetActive(false);
    }


    public void ShowPrologue(bool enable)
    {
        // The title is overwritten on every call, including calls that hide the panels.
        m_PrologueTitleObj.GetComponent<Text>().text = "안전 보호장비 착용 개요";

        m_PrologueObj.SetActive(enable);
        m_SEWearingPrologueObj.SetActive(enable);
    }

    /// <summary>
    /// Shared by close and cancel, so both hide the panels and report completion; cancel does not
    /// skip the step.
    /// </summary>
    public void OnClickCloseSEPorlogueButton()
    {
        ShowPrologue(false);
        CompleteAction();
    }

    /// <summary>
    /// Each equipment button shows only its own panel among the four. It also resets the sub
    /// scrollbar to 1.0, so the newly shown content starts at the same end.
    /// </summary>
    public void OnClickSuitButton()
    {
        m_SuitPanelObj.SetActive(true);
        m_GogglePanelnObj.SetActive(false);
        m_GlobePanelObj.SetActive(false);
        m_MaskPanelObj.SetActive(false);

        m_SubScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
    }

    public void OnClickGoggleButton()
    {
        m_SuitPanelObj.SetActive(false);
        m_GogglePanelnObj.SetActive(true);
        m_GlobePanelObj.SetActive(false);
        m_MaskPanelObj.SetActive(false);

        m_SubScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
    }

    public void OnClickGlobeButton()
    {
        m_SuitPanelObj.SetActive(false);
        m_GogglePanelnObj.SetActive(false);
        m_GlobePanelObj.SetActive(true);
        m_MaskPanelObj.SetActive(false);

        m_SubScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
    }

    public void OnClickMaskButton()
    {
        m_SuitPanelObj.SetActive(false);
        m_GogglePanelnObj.SetActive(false);
        m_GlobePanelObj.SetActive(false);
        m_MaskPanelObj.SetActive(true);

        m_SubScrollbarObj.GetComponent<Scrollbar>().value = 1.0f;
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// The list is rebuilt on each call, and all five groups must be assigned because each one's
    /// transform is read.
    /// </summary>
    private void EnableExperimentalInstrument(bool enable)
    {
        SingleSceneObject<GCameraDirector>.G.Lock();

        List<GameObject> glasswares = new List<GameObject>() {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        foreach (GameObject glassware in glasswares)
            EnableObjectMeshCollider(glassware, enable);
    }

    /// <summary>
    /// Only direct children are touched. Colliders on the parent itself or on deeper descendants
    /// keep their state, and children without a MeshCollider are skipped.
    /// </summary>
    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; ++i)
        {
            GameObject childObject = parentObj.transform.GetChild(i).gameObject;
            MeshCollider meshCollider = childObject.GetComponent<MeshCollider>();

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
            m_DoneAction();
        }
    }
}
