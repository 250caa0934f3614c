using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// Shows the pipette usage overview and switches off the lab equipment's colliders while it is
/// open. Completion is reported through the callback given to SetCallback.
/// </summary>
public class SubStagePipettePrologue : MonoBehaviour
{
    // 카메라 디렉터 오브젝트
    public GameObject m_CameraDirector;
    
    // Glassware group 01 등 실험기구 오브젝트들
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    // 피펫 사용법 개요 오브젝트
    public GameObject m_MainCameraObj;
    public GameObject m_PrologueObj;
    public GameObject m_PipetteUsagePrologue;
    public Text m_Title;
    public Button m_CloseButton;
    public Button m_CancelButton;
    public Scrollbar m_Scrollbar;
    
    // 서브스테이지가 완료되었음을 알리는 콜백
    UnityAction m_DoneAction;

    // 전환 상수 선언 - Inspector 접근 가능
    public float m_DefaultTransitionTime = 1.0f;

    // Start
	void Start ()
    {
		
	}

    // Update
	void Update ()
    {

	}

    /// Substage 준비 작업
    /// 서브스테이지별 사용 프로퍼티 초기화 등 서브스테이지 실행에 필요한 준비 작업   
    public void PrepareSubstage()
    {
        // Mesh colliders on the equipment are turned off so clicks cannot reach the glassware
        // while the overview is shown.
        EnableExperimentalInstrument(false);
        
        m_Title.text = "피펫 사용법 개요";
        // Close and Cancel both end the overview the same way and both report completion.
        m_CloseButton.onClick.AddListener(OnClickPipetteUsagePrologueCloseButton);
        m_CancelButton.onClick.AddListener(OnClickPipetteUsagePrologueCloseButton);
    }
    
    /// Substage 마무리 작업
    /// 서브스테이지 진행에 필요하여 적용된 변경사항들을 원복
    public void FinalizeSubstage()
    {
        m_PrologueObj.SetActive(false);
        m_PipetteUsagePrologue.SetActive(false);

        EnableExperimentalInstrument(true);
        // Releases the camera director lock taken in EnableExperimentalInstrument.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // Removes the listeners added in PrepareSubstage. Without this, preparing again would
        // register the handler twice and complete twice per click.
        m_CloseButton.onClick.RemoveAllListeners();
        m_CancelButton.onClick.RemoveAllListeners();

        // Resets the scroll position so the next showing starts from the same place.
        m_Scrollbar.value = 1;
        ShowPrologue(false);
    }    
 
    public void ShowPrologue(bool enable)
    {
        m_PrologueObj.SetActive(enable);
        m_PipetteUsagePrologue.SetActive(enable);
    }
    
    public void OnClickPipetteUsagePrologueCloseButton()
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
        // 카메라 디렉터 잠금
        SingleSceneObject<GCameraDirector>.G.Lock();
        
        // glass ware group
        // Add all glass ware to one group....
        List<GameObject> glassWareProps = new List<GameObject>()
        {
            m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03,
            m_SampleGroup, m_DishPipetteGroup
        };

        foreach (var glassWare in glassWareProps)
        {
            EnableObjectMeshCollider(glassWare, enable);
        }
    }
    
    void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        // Only direct children are checked. Colliders deeper in the hierarchy, or on the group
        // object itself, keep their state.
        for (int index = 0; index < parentObj.transform.childCount; index++)
        {
            GameObject childObj = parentObj.transform.GetChild(index).gameObject;

            MeshCollider meshCollider = childObj.GetComponent<MeshCollider>();
            if (meshCollider != null)
            {
                meshCollider.enabled = enable;
            }
        }
    }
    
    // 등록된 콜백에 서브스테이지 완료를 전달
    void CompleteAction()
    {
        // Does nothing when no callback has been set.
        if (m_DoneAction != null)
        {
            m_DoneAction();
        }
    }
}
