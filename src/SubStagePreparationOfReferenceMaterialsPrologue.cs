using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/* 기능 :
 *  - 사전 준비 물질과 제조에 대한 개요를 설명한다.
 *
 * 수정 :
 *  - 튜토리얼 기능 코드 분리
 *  - 사전 준비 물질과 제조 개요에서 스크롤 바 초기화 코드 추가
 */
public class SubStagePreparationOfReferenceMaterialsPrologue : MonoBehaviour
{
    public GameObject m_CameraDirector; // 카메라 선택과 확인 버튼을 통해 On/Off에 사용되는 CameraDirector 오브젝트..

    [Header("Settings")]
    public float m_DefaultTransitionTime = 1.0f;

    [Header("GlasswareGroup")]
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup; // PipetteDishStandardSoilBlocks 그룹 오브젝트 (접시 6개)
    public GameObject m_DishPipetteGroup; // PipetteDishStandardSoilBlocks 그룹 오브젝트 (접시 6개)

    [Header("CameraAngles")]
    public GameObject m_MainCameraObj;

    [Header("SubStageObjects")]
    public GameObject m_PrologueObj;
    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public GameObject m_PreparationOfReferenceMaterialsPrologue; // 사전 준비 물질과 제조 개요
    public Scrollbar m_Scrollbar; // 사전 준비 물질과 제조 개요에 이용되는 scrollbar

    private UnityAction m_DoneAction = null;

    // std_dish 6개
    public GameObject[] m_Dish = null;

    public void PrepareSubstage()
    {
        // 교정용 VOC 분석
        EnableExperimentalInstrument(false);

        m_Title.text = "표준물질제조 개요";

        // 사전 준비 물질과 제조 개요에 대한 간략한 설명 (확인 버튼)
        m_CloseButton.onClick.AddListener(OnClickPreparationOfReferenceMaterialsPrologueCloseButton);
        // Cancel and close do the same thing, so either one completes the stage.
        m_CancelButton.onClick.AddListener(OnClickPreparationOfReferenceMaterialsPrologueCloseButton);
    }

    public void FinalizeSubstage()
    {
        EnableExperimentalInstrument(true);
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // PrepareSubstage adds these listeners on every call. Without this removal, a second run
        // would stack duplicates and the done callback would fire more than once per click.
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        // scrollbar 초기화
        m_Scrollbar.value = 1.0f;

        // Both objects are hidden here as well, so finishing works even if close was never
        // clicked.
        m_PrologueObj.SetActive(false);
        m_PreparationOfReferenceMaterialsPrologue.SetActive(false);
    }

    public void ShowPrologue(bool enable)
    {
        if (enable)
        {
            m_PrologueObj.SetActive(true);

        }
        else
        {
            m_PrologueObj.SetActive(false);

        }
        m_PreparationOfReferenceMaterialsPrologue.SetActive(enable);
    }

    public void OnClickPreparationOfReferenceMaterialsPrologueCloseButton()
    {
        m_PrologueObj.SetActive(false);
        m_PreparationOfReferenceMaterialsPrologue.SetActive(false);

        CompleteAction();
    }

    /// <summary>
    /// Replaces any earlier callback; only one is kept.
    /// </summary>
    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Blocks instrument clicks by setting each tool group's child MeshColliders to enable. Lock
    /// runs even when enable is true, so FinalizeSubstage calls UnLock right after this to release
    /// it.
    /// </summary>
    void EnableExperimentalInstrument(bool enable)
    {
        // 실험기구 미리보기 중에 다른 마우스 오브젝트 선택이 되지 않도록 설정
        SingleSceneObject<GCameraDirector>.G.Lock();

        List<GameObject> toolObjectList = new List<GameObject>
        {
            m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03,
            m_SampleGroup, m_DishPipetteGroup
        };

        // foreach문을 이용하여 실험기구의 자식 오브젝트의 MeshCollider를 enable
        foreach (GameObject toolObject in toolObjectList)
        {
            EnableObjectMeshCollider(toolObject, enable);
        }
    }

    /// <summary>
    /// Only direct children are visited, not deeper descendants. Children without a MeshCollider
    /// are skipped.
    /// </summary>
    void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // 자식 오브젝트의 Mesh Collider를 enable
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            // 부모 오브젝트의 자식
            GameObject childObj = parentObj.transform.GetChild(i).gameObject;

            // Mesh Collider 이용하기
            MeshCollider tempMeshCollider = childObj.GetComponent<MeshCollider>();

            // null 체크 및 enable에 따른 활성화
            if (tempMeshCollider != null)
            {
                tempMeshCollider.enabled = enable;
            }
        }
    }

    /// <summary>
    /// If no callback has been set, closing hides the overview and nothing else happens.
    /// </summary>
    void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
