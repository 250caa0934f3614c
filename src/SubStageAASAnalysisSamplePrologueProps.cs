/*
 * Lets the story show the prologue panel with the "Show Prologue" command. The done callback is
 * stored in the prologue script and is called when the close or cancel button is clicked, not when
 * this method returns.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using StoryMaker;

public class SubStageAASAnalysisSamplePrologueProps : StageProps
{
    private SubStageAASAnalysisSamplePrologue m_PrologueControlScript;

    private void Start()
    {
        m_PrologueControlScript = gameObject.GetComponent<SubStageAASAnalysisSamplePrologue>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        Debug.Log("SubStageAASAnalysisSamplePrologue Custom Props PlayActor");
        // The callback is stored for every command, including commands the switch does not handle.
        m_PrologueControlScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            case "Show Prologue":
                m_PrologueControlScript.ShowPrologue(true);
                break;
        }
    }
}
