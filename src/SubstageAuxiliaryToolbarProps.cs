/*
 * Connects the story system to SubstageAuxiliaryToolbar on the same GameObject. Each story actor
 * command first stores its done callback, then starts the step matching its command string. The
 * step calls that callback once the user completes it.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class SubstageAuxiliaryToolbarProps : StageProps
{
    private SubstageAuxiliaryToolbar m_SubstageAuxiliaryToolbarScript = null;
    
    /// <summary>
    /// Caches the sibling component; PropsPlayActor relies on it being present.
    /// </summary>
    private void Start()
    {
        m_SubstageAuxiliaryToolbarScript = gameObject.GetComponent<SubstageAuxiliaryToolbar>();
        
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("SubstageAuxiliaryToolbarProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand);

        // The callback is stored even for unknown commands; then no step starts, and done waits
        // until a later step completes.
        m_SubstageAuxiliaryToolbarScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            case "Click Move Button":
                m_SubstageAuxiliaryToolbarScript.ClickToMoveToolbarButton();
                break;
            case "Select Flask":
                m_SubstageAuxiliaryToolbarScript.SelectFlask();
                break;
            case "Move To Humehood":
                m_SubstageAuxiliaryToolbarScript.MoveToHumehood();
                break;
            case "Select Move Position":
                m_SubstageAuxiliaryToolbarScript.SelectMovePosition();
                break;

            default:
                break;
        }
    }
}
