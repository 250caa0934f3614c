/*
 * Bridges story playback to the prologue panel: Start caches the sibling
 * SubstageAASPracticePrologue, and PropsPlayActor hands it the done callback before acting on the
 * command, so done fires when the player closes the prologue that "Show Prologue" opens.
 */
using UnityEngine;
using UnityEngine.Events;

public class SubstageAASPracticePrologueProps : StageProps
{
    private SubstageAASPracticePrologue m_PrologueControlScript;

    public SubstageAASPracticePrologueProps()
    {
    }

    void Start ()
    {
        m_PrologueControlScript = this.gameObject.GetComponent<SubstageAASPracticePrologue>();
    }

    public override void Resotre ()
    {
    }

    public override void PropsPlayActor (StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        // set callback action.
        m_PrologueControlScript.SetCallback(done);

        switch (playActor.CustomCommand)
        {
            case "Show Prologue":
                // Any other command still replaces the stored callback but shows nothing.
                m_PrologueControlScript.ShowPrologue(true);
                break;

            default:
                break;
        }
    }
}
