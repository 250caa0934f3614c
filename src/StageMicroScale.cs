/*
 * Drives the micro-scale story stage, which has two substages: a prologue and the scale
 * instructions. InitializeStage starts both substage values at the prologue and caches the
 * controller components from the two assigned objects. PrepareStage and StopStage look up the
 * storyboard name and call the matching substage's PrepareSubstage or FinalizeSubstage. Both then
 * invoke the done callback synchronously when it is not null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class StageMicroScale : StoryStage
{
    /// <summary>
    /// Each value corresponds to one storyboard name handled in PrepareStage and StopStage.
    /// </summary>
    public enum SUBSTAGE
    {
        PROLOGUE = 0,
        MICROSCALE_INSTRUCTIONS
    }

    public GameObject m_PrologueObj;
    public GameObject m_MicroScaleObj;

    private SubStageMicroScale m_SubStageMicroScaleScript;
    private SubStageMicroScalePrologue m_PrologueControlScript;

    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;

    [SerializeField]
    protected StageProps[] m_CustomProps;

    protected override void Activated()
    {
        Debug.Log(GetType().Name + " Activated");
    }

    protected override void Deactivated()
    {
        Debug.Log(GetType().Name + " Deactivated");
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(GetType().Name + " StoryboardChanged");
    }

    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;

        // Both objects must carry these components, because the later calls use the results
        // without a null check.
        m_PrologueControlScript = m_PrologueObj.GetComponent<SubStageMicroScalePrologue>();
        m_SubStageMicroScaleScript = m_MicroScaleObj.GetComponent<SubStageMicroScale>();

        if (done != null)
        {
            done();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // Matching is exact and case-sensitive; an unknown name only logs a warning and still
        // calls done.
        switch(storyboard)
        {
            case "PROLOGUE":
                // 프롤로그 스토리보드일 경우, 0.0.프롤로그로직 활성화시킴
                 m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                 m_PrologueControlScript.PrepareSubstage();
                break;

            case "MicroScale":
                m_CurrentSubstage = SUBSTAGE.MICROSCALE_INSTRUCTIONS;
                m_SubStageMicroScaleScript.PrepareSubstage();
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

    // 스테이지 관련 기구들 초기화 메소드
    private void disableProps(string[] props)
    {
        string[] destList;
        List<string> removeList = new List<string>();

        destList = props;

        // 스토리보드 전환시 필요없어진 기구들은 끈다
        foreach (string dest in destList)
        {
            foreach (StageProps prop in m_Props)
            {
                if (prop.PropsName == dest)
                {
                    prop.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");

        // This switches on ActiveStoryboard rather than the storyboard parameter.
        switch(ActiveStoryboard)
        {
            case "PROLOGUE":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.FinalizeSubstage();
                break;
            case "MicroScale":
                m_PreviousSubstage = SUBSTAGE.MICROSCALE_INSTRUCTIONS;
                m_SubStageMicroScaleScript.FinalizeSubstage();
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

    /// <summary>
    /// No props are resolved through this override, and m_CustomProps is not consulted here.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
