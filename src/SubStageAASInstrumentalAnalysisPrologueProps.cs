/*
 * Lets the story player drive the prologue controller on the same GameObject. Each played actor
 * hands its done callback to the controller.
 */
using UnityEngine;
using StoryMaker;

public class SubStageAASInstrumentalAnalysisPrologueProps : StageProps
{
    private SubStageAASInstrumentalAnalysisPrologue m_PrologueControlScript;

    private void Start()
    {
        m_PrologueControlScript = this.gameObject.GetComponent<SubStageAASInstrumentalAnalysisPrologue>();
    }

    public override void Resotre()
    {  
    }


    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        Debug.LogWarning("SubStageAASAnalysisSamplePrologue Custom Props PlayActor");
        m_PrologueControlScript.SetCallback(done);

        // Only "Show Prologue" opens the panel. The story then waits until the close or cancel
        // button runs done. Other commands store done without running it.
        switch (playActor.CustomCommand)
        {
            case "Show Prologue":
                m_PrologueControlScript.ShowPrologue(true);
                break;
            default:
                break;
        }
       
    }
}
