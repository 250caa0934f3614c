/*
 * Passes story commands to the laboratory-arrangement sub-stage on the same GameObject. Start
 * caches that component, and PropsPlayActor gives it the story's done callback before starting the
 * one task it recognises.
 */
using System.Diagnostics;
using Pixelplacement;
using StoryMaker;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AASLaboratoryArrangementProps : StageProps
{
    SubStageAASLaboratoryArrangement m_SubStageControlScript = null;
    
    public AASLaboratoryArrangementProps()
    {
    }

    void Start()
    {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASLaboratoryArrangement>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("AASLaboratoryArrangementProps Custom Props PlayActor = " + playActor.CustomCommand);

        // The callback is stored only when the component was found. DelayedAction on the sub-stage
        // invokes it once the pipette and both gas valves are finished.
        if( m_SubStageControlScript )
        {
            m_SubStageControlScript.SetCallback(done);
        }

        switch(playActor.CustomCommand)
        {
            case "Laboratory Arrangement":
            m_SubStageControlScript.LaboratoryArrangement();
            break;
        }

    }
}
