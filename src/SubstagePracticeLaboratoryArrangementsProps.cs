/*
 * Prop that, when played, passes its done callback to the SubstagePracticeLaboratoryArrangements
 * component on the same object, so that substage decides when the action completes.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class SubstagePracticeLaboratoryArrangementsProps : StageProps
{
    SubstagePracticeLaboratoryArrangements m_SubstageScript;

    bool m_InteractionMode = true;

    /// <summary>
    /// PropsPlayActor relies on this lookup having run first.
    /// </summary>
    void Start()
    {
        // Get Substage Script
        m_SubstageScript = gameObject.GetComponent<SubstagePracticeLaboratoryArrangements>();
    }
    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        // Give done callback to Substage Script
        m_SubstageScript.SetCallback(done);

    }
}
