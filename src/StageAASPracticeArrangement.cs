/*
 * Runs the AAS practice arrangement stage, which covers two storyboards. "AASExamArrangement" is
 * handled by a SubstageAASExamArrangement component, and "AASExamEvaluation" opens the rating
 * panel. InitializeStage caches the substage component and shows the toolbar; PrepareStage and
 * StopStage choose their action by storyboard name and then call done. The cached component is set
 * only in InitializeStage, so that hook must run before the arrangement storyboard is prepared or
 * stopped.
 */
using UnityEngine;
using UnityEngine.Events;

public class StageAASPracticeArrangement : StoryStage
{
    public GameObject m_SubstageAASExamArrangementObj;

    public GameObject m_ToolBarObj;

    public UIRatingPanel m_UIRatingPanel;

    private SubstageAASExamArrangement m_AASExamArrangementControlScript;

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

        m_AASExamArrangementControlScript = m_SubstageAASExamArrangementObj.GetComponent<SubstageAASExamArrangement>();

        m_ToolBarObj.SetActive(true);

        if (done != null)
            done.Invoke();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        switch (storyboard)
        {
            case "AASExamArrangement":
                m_AASExamArrangementControlScript.PrepareSubstage();
                break;

            // The evaluation storyboard opens the rating panel and has no substage to prepare.
            case "AASExamEvaluation":
                m_UIRatingPanel.OpenPanel();
                break;

            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done.Invoke();
    }

    /// <summary>
    /// For each name, deactivates only the first m_Props entry whose PropsName matches; names with
    /// no match are ignored.
    /// </summary>
    void disableProps(string[] props)
    {
        foreach (var name in props)
        {
            foreach (StageProps prop in m_Props)
                if (prop.PropsName == name)
                {
                    prop.gameObject.SetActive(false);
                    break;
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

        // Chooses by ActiveStoryboard rather than the argument; the evaluation storyboard has
        // nothing to finalize, so its case exits without the warning.
        switch (ActiveStoryboard)
        {
            case "AASExamArrangement":
                m_AASExamArrangementControlScript.FinalizeSubstage();
                break;
            case "AASExamEvaluation":
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done.Invoke();
    }

    protected override StageProps FindPropsCustom(string propsName)
    {
        return null; ;
    }
}
