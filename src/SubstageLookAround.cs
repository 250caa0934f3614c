/*
 * Keeps the lab equipment from taking clicks while the look-around step runs, shows a
 * free-movement guide panel on request, and reports completion through a stored callback.
 * PrepareSubstage turns the equipment colliders off. FinalizeSubstage turns them back on and hides
 * the panel. SetCallback has to be called before the OK button is clicked, or the step reports
 * nothing.
 */
using System.Collections.Generic;

public class SubstageLookAround : UnityEngine.MonoBehaviour
{

    // 실험 장비 배치 객체
    public UnityEngine.GameObject m_CameraDirector;
    public UnityEngine.GameObject m_GlasswareGroup01;
    public UnityEngine.GameObject m_GlasswareGroup02;
    public UnityEngine.GameObject m_GlasswareGroup03;
    public UnityEngine.GameObject m_SampleGroup;
    public UnityEngine.GameObject m_DishPipetteGroup;

    public UnityEngine.GameObject m_MainCameraObj;

    public UnityEngine.GameObject m_FreeMoveGuidePanelObj;

    private UnityEngine.Events.UnityAction m_DoneAction;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Switches off the MeshColliders on the equipment so that clicks relying on colliders cannot
    /// hit it during this step.
    /// </summary>
    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);
    }

    public void FinalizeSubstage(UnityEngine.Events.UnityAction done)
    {
        // 실험장비 다시 불러오기
        EnableExperimentalInstrument(true);

        // 자유 이동 도움말 패널 비활성화
        if (m_FreeMoveGuidePanelObj.activeSelf)
        {
            m_FreeMoveGuidePanelObj.SetActive(false);
        }

        // done runs synchronously after the restore. A null done is skipped.
        if (done != null) done(); // 모든 카운터가 종료되면 done 
    }

    public void EnableFreeMoveGuide()
    {
        m_FreeMoveGuidePanelObj.SetActive(true);
    }

    public void OnClickFreeMoveGuideOKButton()
    {
        m_FreeMoveGuidePanelObj.SetActive(false);

        // Closing the guide finishes the step by handing control back through the callback stored
        // by SetCallback.
        CompleteAction();
    }

    public void SetCallback(UnityEngine.Events.UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// 실험기구 렌더링 On/Off
    /// </summary>
    /// <param name="enable">렌더링 On(true)/Off(false)</param>
    void EnableExperimentalInstrument(bool enable)
    {
        List<UnityEngine.GameObject> experimentInstrumentGroups = new List<UnityEngine.GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        for (int i = 0; i < experimentInstrumentGroups.Count; i++)
        {
            EnableObjectMeshCollider(experimentInstrumentGroups[i], enable);
        }
    }

    /// <summary>
    /// 객체 렌더러 On/Off
    /// </summary>
    /// <param name="parentObj">부모 객체</param>
    /// <param name="enable">렌더러 활성화 여부</param>
    void EnableObjectMeshCollider(UnityEngine.GameObject parentObj, bool enable)
    {
        // Only the immediate children of parentObj are visited, and their MeshCollider, not their
        // renderer, is toggled. Children without a MeshCollider and deeper descendants are left
        // unchanged.
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            UnityEngine.GameObject gameObj = parentObj.transform.GetChild(i).gameObject;
            UnityEngine.MeshCollider gameObjController = gameObj.GetComponent<UnityEngine.MeshCollider>();

            if (gameObjController != null)
            {
                gameObjController.enabled = enable;
            }
        }
    }

    /// <summary>
    /// m_DoneAction is not cleared after the call, so each further OK click invokes it again.
    /// </summary>
    void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
