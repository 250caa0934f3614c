/*
 * Runs the AAS practice sample-analysis stage by handing the work to a
 * SubstageAASExamAnalysisSamples component, while the other StoryStage hooks only log.
 * InitializeStage caches that component and shows the toolbar. PrepareStage then starts the
 * substage for the "AASExamAnalysisSamples" storyboard, and StopStage finalizes it. Both rely on
 * InitializeStage having run first, because the cached component is set only there.
 */
using UnityEngine;
using UnityEngine.Events;

public class StageAASPracticeAnalysisSamples : StoryStage
{
    public GameObject m_SubStageAASExamAnalysisSamplesObj;

    public GameObject m_ToolBarObj;

    private SubstageAASExamAnalysisSamples m_AASExamAnalysisSamplesControlScript;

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

        m_AASExamAnalysisSamplesControlScript = m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();

        m_ToolBarObj.SetActive(true);

        // done is optional; when given, it runs before this method returns, so completion is
        // signalled at once.
        if (done != null)
            done.Invoke();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        switch (storyboard)
        {
            case "AASExamAnalysisSamples":
                m_AASExamAnalysisSamplesControlScript.PrepareSubstage();
                break;

            default:
                // Any other storyboard name only logs a warning, and done is still invoked below.
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done.Invoke();
    }
    /// <summary>
    /// For each name, hides the first entry in m_Props whose PropsName matches; names with no match
    /// are skipped.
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

        // Switches on ActiveStoryboard, not the storyboard argument, so the substage finalized is
        // the one currently active.
        switch (ActiveStoryboard)
        {
            case "AASExamAnalysisSamples":
                m_AASExamAnalysisSamplesControlScript.FinalizeSubstage();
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
