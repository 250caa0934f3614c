/*
 * Story-playback adapter for the safety-gear substage: Start caches the sibling
 * SubstageAASSafetyWearing component, and PropsPlayActor only logs the incoming custom command as
 * a warning, acting on no command.
 */
using UnityEngine;
using UnityEngine.Events;

public class SubstageAASSafetyWearingProps : StageProps
{
    private SubstageAASSafetyWearing m_SubStageControlScript;

    public SubstageAASSafetyWearingProps()
    {
    }

    void Start ()
    {
        m_SubStageControlScript = this.gameObject.GetComponent<SubstageAASSafetyWearing>();
    }

    public override void Resotre ()
    {
    }

    public override void PropsPlayActor (StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("SubstageAASSafetyWearingProps Custom Props PlayActor = " + playActor.CustomCommand);
    }
}
