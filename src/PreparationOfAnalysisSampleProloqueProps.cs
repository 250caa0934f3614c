/*
 * Relays story commands to the prologue substage component on the same GameObject, handing it the
 * completion callback and showing the prologue on "Show Prologue".
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class PreparationOfAnalysisSampleProloqueProps : StageProps
{
    SubstagePreparationOfAnalysisSamplePrologue m_PrologueControlScript = null;

    void Start()
    {
        m_PrologueControlScript = this.gameObject.GetComponent<SubstagePreparationOfAnalysisSamplePrologue>();
    }

    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");
        // Stored before the switch, so any other command still replaces the callback but triggers
        // nothing.
        m_PrologueControlScript.SetCallback(done);

        switch (playActor.CustomCommand)
        {
            case "Show Prologue":
                m_PrologueControlScript.ShowPrologue(true);
                break;
        }
    }
}
