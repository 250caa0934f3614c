using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;


/// <summary>
/// Runs two storyboards, "Prologue" and "PreparationOfAnalysisSamples". Each is backed by one
/// substage script on its own object.
/// </summary>
public class StagePreparationOfAnalysisSample : StoryStage
{
    // 서브스테이지 오브젝트들
    public GameObject m_PrologueObj;
    public GameObject m_AnalysisSampleObj;

    // 서브스테이지 스크립트
    SubstagePreparationOfAnalysisSamplePrologue m_PrologueControlScript = null;
    SubstagePreparationOfAnalysisSample m_SubstagePreparationOfAnalysisSampleScript = null;
    
    // 서브스테이지 타입
    public enum SUBSTAGE
    {
        PROLOGUE = 0,
        PREPARATION_ANALYSIS_SAMPLES = 1,
    }

    // 이전 서브스테이지
    SUBSTAGE m_PreviousSubstage;

    // 현재 서브스테이지
    SUBSTAGE m_CurrentSubstage;
    
    // 스테이지의 custom props
    [SerializeField] protected StageProps[] m_CustomProps;
    
    /// Stage 활성화 이벤트
    /// 단계가 시작될 때 호출
    protected override void Activated()
    {
        Debug.Log(GetType().Name + " Activated");
    }
    
    /// Stage 비활성화 이벤트
    /// 단계가 종료될 때 호출
    protected override void Deactivated()
    {
        Debug.Log(GetType().Name + " Deactivated");
    }
    
    /// Stage 스토리보드 변경 이벤트
    /// 단계에서 스토리보드 전환이 일어나는 경우 호출
    protected override void StoryboardChanged()
    {
        Debug.Log(GetType().Name + " StoryboardChanged");
    }
    
    /// Stage 초기화
    /// 필요 설정 등 메모리에 단계 로딩
    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

        // 서브스테이지 초기값 설정 - 프롤로그로 시작
        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        // Both fields start at PROLOGUE. m_PreviousSubstage changes only in StopStage.
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;

        // 서브스테이지 스크립트들 연결
        m_PrologueControlScript = m_PrologueObj.GetComponent<SubstagePreparationOfAnalysisSamplePrologue>();

        // The components must exist on these objects. A missing one leaves the field null, and the
        // later Prepare or Finalize call throws.
        m_SubstagePreparationOfAnalysisSampleScript = m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();

        if (done != null)
            done();
    }

 
    
    /// Stage 준비작업
    /// 스토리보드별 사용 프로퍼티 초기화 등 스토리보드 실행에 필요한 준비 작업
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // Storyboard names must match exactly. An unknown name only logs a warning, and done is
        // still called, so the stage carries on.
        switch (storyboard)
        {
            case "Prologue":
                m_CurrentSubstage = SUBSTAGE.PROLOGUE;
            
                m_PrologueControlScript.PrepareSubstage();
                break;
            
            case "PreparationOfAnalysisSamples":
                m_CurrentSubstage = SUBSTAGE.PREPARATION_ANALYSIS_SAMPLES;
            
                m_SubstagePreparationOfAnalysisSampleScript.PrepareSubstage();
                break;
            
            default:
                Debug.LogWarning("Unknown Storyboard"); 
                break;
        }

        if (done != null)
        {
            done();
        }
    }
    
    void disableProps(string[] props)
    {
        List<string> omitPropsNames = new List<string>();

        foreach (string prop in props)
        {
            foreach (StageProps stageProps in m_Props)
            {
                if (stageProps.PropsName == prop)
                {                    
                    stageProps.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    /// Stage 스크리닝
    /// 단계의 시작 조건이 모두 만족되었는지 확인
    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    /// Stage 종료
    /// 단계가 완료되면서 필요한 마무리 작업
    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");

        switch (ActiveStoryboard)
        {
            case "Prologue":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
            
                // Undoes what the prologue changed: it hides the panels, re-enables the equipment
                // colliders, removes the button listeners and unlocks the camera.
                m_PrologueControlScript.FinalizeSubstage();
                break;
            
            case "PreparationOfAnalysisSamples":
                m_PreviousSubstage = SUBSTAGE.PREPARATION_ANALYSIS_SAMPLES;
            
                m_SubstagePreparationOfAnalysisSampleScript.FinalizeSubstage();
                break;
            
            default:
                Debug.LogWarning("Unknown Storyboard"); 
                break;

        }

        // Called after finalizing, so the next storyboard sees the restored state.
        if (done != null)
        {
            done();
        }
    }
    
    /// 이 스테이지에서 구현한 커스텀 프로퍼티 검색
    protected override StageProps FindPropsCustom(string propsName)
    {
        // This stage defines no custom props lookup, so every name returns null.
        return null;
    }
}
