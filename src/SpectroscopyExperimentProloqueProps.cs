/*
 * Relays story commands to a SubstageSpectroscopyExperimentPrologue on the same GameObject,
 * recognizing only "Show Prologue".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SpectroscopyExperimentProloqueProps : StageProps
{
    SubstageSpectroscopyExperimentPrologue m_PrologueControlScript;

    void Start()
    {
        // Cached here, so PropsPlayActor must not run before Start.
        m_PrologueControlScript = gameObject.GetComponent<SubstageSpectroscopyExperimentPrologue>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");
        // Registers done with the prologue controller before dispatch; this method never calls it
        // itself, even for unknown commands.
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
