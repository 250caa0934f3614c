using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using StoryMaker;

/// <summary>
///   SubstageLaboratoryCheckProps Class.
/// </summary>
public class SubstageFTIRPracticeLaboratoryCheckProps : StageProps
{
    private SubstageFTIRPracticeLaboratoryCheck m_SubStageControlScript;

    /// <summary>
    /// Use this for initialization.
    /// </summary>
    void Start()
    {
        // Cached once here; the field is only assigned, never read in this class.
        this.m_SubStageControlScript = base.gameObject.GetComponent<SubstageFTIRPracticeLaboratoryCheck>();
    }

    /// <summary>
    /// When leave the SubStage restore the situation
    /// </summary>
    public override void Resotre()
    {
        // Laboratory Check Behave Back.
    }

    /// <summary>
    /// Expand StoryProps.PropsPlayActor..
    /// </summary>
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        // Every command is only logged; done is never invoked by this props object.
        Debug.LogWarning("SubstageLaboratoryCheckProps Custom Props PlayActor = " + playActor.CustomCommand);
    }
}
