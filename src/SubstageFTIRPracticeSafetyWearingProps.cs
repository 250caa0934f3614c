using UnityEngine;
using UnityEngine.Events;

using StoryMaker;

/// <summary>
///   SubstageSafetyWearingProps Class.
/// </summary>
public class SubstageFTIRPracticeSafetyWearingProps : StageProps
{
    private SubstageFTIRPracticeSafetyWearing m_SubStageControlScript;

    /// <summary>
    /// Use this for initialization.
    /// </summary>
    void Start()
    {
        this.m_SubStageControlScript = base.gameObject.GetComponent<SubstageFTIRPracticeSafetyWearing>();
    }

    /// <summary>
    /// When leave the SubStage restore the situation
    /// </summary>
    public override void Resotre()
    {
        // Safety Wearing Behave Back.
    }

    /// <summary>
    /// Expand StoryProps.PropsPlayActor..
    /// </summary>
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("SubstageSafetyWearingProps Custom Props PlayActor = " + playActor.CustomCommand);
    }
}
