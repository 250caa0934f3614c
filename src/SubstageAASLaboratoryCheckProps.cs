/*
 * Story-playback adapter for the laboratory check substage: Start caches the sibling
 * SubstageAASLaboratoryCheck component, and PropsPlayActor logs each custom command as a warning
 * and routes it through a switch in which every case, the named one included, takes no action.
 */
using UnityEngine;
using UnityEngine.Events;

public class SubstageAASLaboratoryCheckProps : StageProps
{
    private SubstageAASLaboratoryCheck m_SubStageControlScript;

    public SubstageAASLaboratoryCheckProps()
    {
    }

    void Start ()
    {
        m_SubStageControlScript = this.gameObject.GetComponent<SubstageAASLaboratoryCheck>();
    }

    public override void Resotre ()
    {
    }

    public override void PropsPlayActor (StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("AASSampleDissolution Custom Props PlayActor = " + playActor.CustomCommand);

        switch (playActor.CustomCommand)
        {
            case "ADD HydrochoricAcid To Beaker":
                break;
            default:
                break;
        }
    }
}
