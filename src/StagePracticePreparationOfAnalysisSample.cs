/*
 * Stage with one substage that hands its lifecycle to the
 * SubstagePracticePreparationOfAnalysisSample component on m_SubStageObj. InitializeStage caches
 * that component, so it must run before PrepareStage or StopStage, which call PrepareSubstage and
 * FinalizeSubstage for the PreparationOfAnalysisSamples storyboard. Other storyboards only log a
 * warning, and every step calls its done callback when it finishes.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class StagePracticePreparationOfAnalysisSample : StoryStage
{
    public GameObject m_SubStageObj;
    private SubstagePracticePreparationOfAnalysisSample m_SubStageScript;
    public enum SUBSTAGE
    {
        PREPARATION_ANALYSIS_SAMPLES = 0,
    }
    SUBSTAGE m_PreviousSubstage;
    SUBSTAGE m_CurrentSubstage;

    [SerializeField] protected StageProps[] m_CustomProps;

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
        m_SubStageScript = m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();

        // Calling done synchronously tells the caller initialization has completed.
        if (done != null) { done(); }
        
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        switch (storyboard)
        {
            case "PreparationOfAnalysisSamples":
                m_SubStageScript.PrepareSubstage();
                break;

            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null) { done(); }
        
    }

    /// <summary>
    /// For each requested name, deactivates the first prop in m_Props with that PropsName; names
    /// with no match are skipped.
    /// </summary>
    void disableProps(string[] props)
    {
        List<string> NameList = new List<string>();
        foreach (string item in props)
        {
            foreach (StageProps prop in m_Props)
            {
                if (prop.PropsName == item)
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

        // Matches on ActiveStoryboard rather than the storyboard argument, so the stage's current
        // storyboard decides whether the substage is finalized.
        switch (ActiveStoryboard)
        {
            case "PreparationOfAnalysisSamples":
                m_SubStageScript.FinalizeSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null) { done(); }
    }

    /// <summary>
    /// No custom lookup: this stage always answers null.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
