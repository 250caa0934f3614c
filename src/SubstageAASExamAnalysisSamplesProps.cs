/*
 * Story prop hook for this substage. On Start it caches the stage's control component from the
 * same GameObject, and when the story player sends a custom command it only logs that command as a
 * warning.
 */
using StoryMaker;
using UnityEngine.Events;

public class SubstageAASExamAnalysisSamplesProps : StageProps
{
    private SubstageAASExamAnalysisSamples m_SubStageControlScript = null;

    public SubstageAASExamAnalysisSamplesProps()
    { }

    // Use this for initialization
    void Start ()
    {
        m_SubStageControlScript = this.gameObject.GetComponent<SubstageAASExamAnalysisSamples>();
    }

    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor,UnityAction done)
    {
        UnityEngine.Debug.LogWarning("SubstageAASExamAnalysisSamplesProps Custom Props PlayActor = " + playActor.CustomCommand);

    }

}
