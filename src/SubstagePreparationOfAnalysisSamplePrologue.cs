/*
 * Controls the prologue overview panel of the analysis-sample preparation substage.
 * PrepareSubstage turns off mesh colliders on the instrument groups and wires the close and cancel
 * buttons; either button hides the panel and calls the callback stored by SetCallback.
 * FinalizeSubstage restores the colliders, unlocks the camera director, removes the listeners,
 * resets the scrollbar and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubstagePreparationOfAnalysisSamplePrologue : MonoBehaviour
{
    public GameObject m_CameraDirector;

    //  실험기구 group
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    //  Prologue UI
    public GameObject m_MainCameraObj;
    public GameObject m_PrologueObj;
    public GameObject m_PreparationOfAnalysisSamplePrologue;

    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;

    public float m_DefaultTransitionTime = 1.0f;
    private UnityEngine.Events.UnityAction m_DoneAction;

    //  substage 실행
    public void PrepareSubstage()
    {
        // Disabling the colliders means raycast-based picking cannot hit the instruments while the
        // panel is open; the call also locks the camera director.
        EnableExperimentalInstrument(false);

        m_Title.text = "분석시료제조 개요";
        // Listeners are added on every call, so FinalizeSubstage must remove them before the next
        // PrepareSubstage, or one click would run the handler twice.
        m_CloseButton.onClick.AddListener(OnClickPreparationOfAnalysisSamplePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickPreparationOfAnalysisSamplePrologueCloseButton);

    }

    //  substage 종료
    public void FinalizeSubstage()
    {
        EnableExperimentalInstrument(true);

        // Must follow EnableExperimentalInstrument, which locks the camera even when enabling
        // colliders; unlocking afterwards leaves the camera free.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        m_Scrollbar.value = 1.0f;
        ShowPrologue(false);
    }

    //  substage prologue UI open, close
    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_PreparationOfAnalysisSamplePrologue.SetActive(enable);
    }

    //  Prologue UI의 Close 버튼 클릭 이벤트
    public void OnClickPreparationOfAnalysisSamplePrologueCloseButton()
    {
        ShowPrologue(false);
        CompleteAction();
    }

    public void SetCallback(UnityEngine.Events.UnityAction done)
    {
        m_DoneAction = done;
    }

    //  실험 기구들의 MeshCollider Enable/Disable
    private void EnableExperimentalInstrument(bool enable)
    {
        SingleSceneObject<GCameraDirector>.G.Lock();

        List<GameObject> glasswareGroup = new List<GameObject>()
        {
             m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup , m_DishPipetteGroup
        };


        foreach (GameObject obj in glasswareGroup)
        {
            EnableObjectMeshCollider(obj, enable);
        }

    }

    //  Experimentalinstrument 하위 그룹들의 MeshCollider Enable/Disable
    private void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // Only direct children are visited; deeper descendants and children without a MeshCollider
        // are left unchanged.
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject childObj = parentObj.transform.GetChild(i).gameObject;
            MeshCollider childObjMeshCollider = childObj.GetComponent<MeshCollider>();
            if (childObjMeshCollider != null)
            {
                childObjMeshCollider.enabled = enable;
            }
        }
    }

    private void CompleteAction()
    {
        // With no callback set, a close click only hides the panel.
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
