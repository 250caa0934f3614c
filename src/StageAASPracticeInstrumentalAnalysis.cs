/*
 * Runs the AAS practice instrumental-analysis stage by forwarding to a
 * SubstageAASExamInstrumentalAnalysis component. InitializeStage caches that component and shows
 * the toolbar. PrepareStage calls PrepareSubstage for the "AASExamInstrumentalAnalysis"
 * storyboard, and StopStage calls FinalizeSubstage while that storyboard is active. Each hook that
 * takes done invokes it synchronously at the end, whatever the storyboard.
 */
using UnityEngine;
using UnityEngine.Events;

public class StageAASPracticeInstrumentalAnalysis : StoryStage
{
    public GameObject m_SubStageAASExamInstrumentalAnalysisObj;

    public GameObject m_ToolBarObj;

    private SubstageAASExamInstrumentalAnalysis m_AASExamInstrumentalAnalysisControlScript;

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

        // This is the only assignment of the cached script, so PrepareStage and StopStage depend
        // on this hook running first.
        m_AASExamInstrumentalAnalysisControlScript = m_SubStageAASExamInstrumentalAnalysisObj.GetComponent<SubstageAASExamInstrumentalAnalysis>();

        m_ToolBarObj.SetActive(true);

        if (done != null)
            done.Invoke();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        switch (storyboard)
        {
            case "AASExamInstrumentalAnalysis":
                m_AASExamInstrumentalAnalysisControlScript.PrepareSubstage();
                break;

            default:
                // Unknown storyboard names are logged and otherwise ignored; done still runs.
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done.Invoke();
    }
    /// <summary>
    /// Deactivates the first m_Props entry matching each name; a name that matches several props
    /// hides only one of them.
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

        // Reads ActiveStoryboard, so the storyboard argument has no effect on which case runs.
        switch (ActiveStoryboard)
        {
            case "AASExamInstrumentalAnalysis":
                m_AASExamInstrumentalAnalysisControlScript.FinalizeSubstage();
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
        // No custom prop lookup: returns null for every name.
        return null; ;
    }
}
