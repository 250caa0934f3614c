/*
 * A story stage with two substages, laboratory clean-up and evaluation, each driven by a component
 * on its own GameObject. InitializeStage caches both components, so it must run before
 * PrepareStage or StopStage use them. PrepareStage and StopStage pick a substage by storyboard
 * name, call its prepare or finalize step, and track the current and previous substage. Every
 * stage callback invokes done, even for unknown storyboards, so the storyboard flow keeps moving.
 */
using UnityEngine;
using UnityEngine.Events;

public class StagePracticeLaboratoryArrangements : StoryStage
{

    public enum SUBSTAGE
    {
        LABORATORY_ARRANGEMENTS = 0,
        EVALUATION = 1
    }

    public GameObject m_SubStageObj;
    public GameObject m_SubStageEvaluationObj;

    private SubstagePracticeLaboratoryArrangements m_SubStageScript;
    private SubstageEvaluation m_SubStageEvaluationScript;

    private SUBSTAGE m_PreviousSubstage, m_CurrentSubstage;

    [SerializeField] protected StageProps[] m_CustomProps;

    #region StoryStage Implementation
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

    /// <summary>
    /// Both substages start as LABORATORY_ARRANGEMENTS so that previous and current agree before
    /// any storyboard has run.
    /// </summary>
    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

        m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
        m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
        m_SubStageScript = m_SubStageObj.GetComponent<SubstagePracticeLaboratoryArrangements>();
        m_SubStageEvaluationScript = m_SubStageEvaluationObj.GetComponent<SubstageEvaluation>();

        done?.Invoke();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // Storyboard names must match these strings exactly. Any other name logs a warning and
        // leaves the current substage as it was.
        switch (storyboard)
        {
            

            case "LaboratoryArrangements":
                m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
                m_SubStageScript.PrepareSubstage();
                break;

            case "Evaluation":
                m_CurrentSubstage = SUBSTAGE.EVALUATION;
                m_SubStageEvaluationScript.PrepareSubstage();
                break;

            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        done?.Invoke();
    }

    /// <summary>
    /// For each name, only the first prop in m_Props with that name is deactivated; names with no
    /// match are skipped silently.
    /// </summary>
    private void disableProps(string[] props)
    {
        foreach (var propName in props)
        {
            foreach (var prop in m_Props)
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
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");

        // The choice uses the ActiveStoryboard property, not the storyboard argument, so the
        // substage finalized is the one the base class reports as active.
        switch (ActiveStoryboard)
        {


            case "LaboratoryArrangements":
                m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
                m_SubStageScript.FinalizeSubstage();
                break;

            case "Evaluation":
                m_PreviousSubstage = SUBSTAGE.EVALUATION;
                m_SubStageEvaluationScript.FinalizeSubstage();
                break;

            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        done?.Invoke();
    }

    /// <summary>
    /// Returning null means this stage finds no props by any custom rule of its own.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
    #endregion
}
