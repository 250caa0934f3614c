/*
 * Runs a storyboard stage with two substages, laboratory arrangement and evaluation, by forwarding
 * StoryStage lifecycle callbacks to the substage component on each of two Inspector-assigned
 * GameObjects. InitializeStage looks up those components and so must run before PrepareStage or
 * StopStage, which call into them. PrepareStage picks the substage from the storyboard name passed
 * in and records it as current, while StopStage picks it from ActiveStoryboard and records it as
 * previous. Each callback that receives a done action invokes it when it is non-null, even after
 * an unknown storyboard, which only logs a warning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StageFTIRPracticeLaboratoryArrangements : StoryStage
{
    //Inspector
    public GameObject m_LaboratoryArrangementsObj;
    public GameObject m_SubStageEvaluationObj;

    //Enum
    public enum SUBSTAGE
    {
        LABORATORY_ARRANGEMENTS,
        EVALUATION,
    }

    //Script
    SubstageFTIRPracticeLaboratoryArrangements m_SubstageLaboratoryArrangementsScript;
    SubstageEvaluation m_SubStageEvaluationScript;

    SUBSTAGE m_PreviousSubstage;
    SUBSTAGE m_CurrentSubstage;

    // for Custom props
    [SerializeField]
    protected StageProps[] m_CustomProps;

    protected override void Activated()
    {
        Debug.Log(this.GetType().Name + " Activated");
    }

    protected override void Deactivated()
    {
        Debug.Log(this.GetType().Name + " Deactivated");
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(this.GetType().Name + " StoryboardChanged");
    }

    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(this.GetType().Name + " InitializeStage");

        m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
        m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;

        // GetComponent returns null when the object lacks that component. That null would surface
        // later, when PrepareStage or StopStage calls into it, not here.
        m_SubstageLaboratoryArrangementsScript = m_LaboratoryArrangementsObj.GetComponent<SubstageFTIRPracticeLaboratoryArrangements>();
        m_SubStageEvaluationScript = m_SubStageEvaluationObj.GetComponent<SubstageEvaluation>();

        if (done != null)
        {
            done();
        }
    }

    //storyboard, props
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");
        // Storyboard names are matched exactly and case-sensitively. Any other string leaves
        // m_CurrentSubstage unchanged and prepares nothing.
        switch (storyboard)
        {
            case "LaboratoryArrangements":
                m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
                m_SubstageLaboratoryArrangementsScript.PrepareSubstage();
                break;
            case "Evaluation":
                m_CurrentSubstage = SUBSTAGE.EVALUATION;
                m_SubStageEvaluationScript.PrepareSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        // done still runs after an unknown storyboard, so the caller proceeds even though no
        // substage was prepared.
        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// For each requested name, deactivates the first entry in the inherited m_Props whose
    /// PropsName matches, then stops searching for that name. Later props with the same name stay
    /// active, and names with no match are skipped silently.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> missingList = new List<string>();

        foreach (string propName in props)
        {
            foreach (StageProps prop in m_Props)
            {
                if (prop.PropsName == propName)
                {
                    prop.gameObject.SetActive(false);
                    break;
                }
            }
         
        }
    }
   
    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(this.GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " StopStage");

        // Switches on ActiveStoryboard rather than the storyboard argument, so the substage that
        // gets finalized is the one the base class reports as active.
        switch (ActiveStoryboard)
        {
            case "LaboratoryArrangements":
                m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
                m_SubstageLaboratoryArrangementsScript.FinalizeSubstage();
                break;
            case "Evaluation":
                m_PreviousSubstage = SUBSTAGE.EVALUATION;
                m_SubStageEvaluationScript.FinalizeSubstage();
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
    /// Returns null for every name, so this stage adds no custom props lookup of its own.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
