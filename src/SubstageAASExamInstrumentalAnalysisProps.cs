/*
 * Stage props that look up the sibling substage controller at start, do nothing on restore, and
 * only log each custom command they are asked to play.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class SubstageAASExamInstrumentalAnalysisProps : StageProps
{
    private SubstageAASExamInstrumentalAnalysis m_SubStageControlScript;

    public SubstageAASExamInstrumentalAnalysisProps()
    {
    }

    private void Start()
    {
        // GetComponent searches only this GameObject, so the field stays null without that
        // component.
        m_SubStageControlScript = gameObject.GetComponent<SubstageAASExamInstrumentalAnalysis>();
    }

    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("SubstageAASExamInstrumentalAnalysisProps Custom Props PlayActor = " + playActor.CustomCommand);
    }
}
