using UnityEngine;
using UnityEngine.Events;

using StoryMaker;

/// <summary>
///   SubstagePracticePrologueProps Class.
/// </summary>
public class SubstageFTIRPracticePrologueProps : StageProps
{
    private SubstageFTIRPracticePrologue m_PrologueControlScript;

    /// <summary>
    /// Use this for initialization.
    /// </summary>
    void Start()
    {
        this.m_PrologueControlScript = base.gameObject.GetComponent<SubstageFTIRPracticePrologue>();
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
        Debug.Log("Prologue Custom Props PlayActor");
        Debug.LogWarning("<color=blue><b> SubstagePracticePrologueProps :: PropsPlayActor()       playActor.CustomCommand= " +
                         playActor.CustomCommand + " </b></color>  ");

        // The callback is stored before the switch, so any command, including unknown ones,
        // replaces the previous done action.
        this.m_PrologueControlScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            // Only this command shows the panel; done then fires when the learner closes it.
            case "Show Prologue":
                this.m_PrologueControlScript.ShowPrologue(true);
                break;
            default:
            break;
        }
    }
}
