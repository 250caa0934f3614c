/*
 * Routes story commands to the reference-materials prologue script on the same GameObject; only
 * "Show Prologue" is handled, opening the prologue UI, and the completion callback is passed on
 * first so that script can end the step.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class PreparationOfReferenceMaterialsProloqueProps : StageProps
{
    private SubStagePreparationOfReferenceMaterialsPrologue m_PrologueControlScript;
    // Use this for initialization
    void Start()
    {
        m_PrologueControlScript = this.gameObject.GetComponent<SubStagePreparationOfReferenceMaterialsPrologue>();
    }

    public override void Resotre()
    {
    }
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {

        Debug.Log("Prologue Custom Props PlayActor");
        m_PrologueControlScript.SetCallback(done);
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
