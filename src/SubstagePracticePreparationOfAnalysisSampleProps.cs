/*
 * Passes the story's completion callback on to the substage script on the same GameObject, so that
 * script decides when the actor step ends.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class SubstagePracticePreparationOfAnalysisSampleProps : StageProps
{
    SubstagePracticePreparationOfAnalysisSample m_SubstageScript = null;

    private bool m_InteractionMode = true;


    void Start()
    {
        this.m_SubstageScript = this.gameObject.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
    }
    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");
        // Start must have run first, or m_SubstageScript is still null here.
        this.m_SubstageScript.SetCallback(done);

    }
}
