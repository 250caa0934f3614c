/*
 * Forwards story commands for the micro-scale prologue to the SubStageMicroScalePrologue component
 * on the same object; the only command it acts on is "Show Prologue".
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class MicroScaleProloqueProps : StageProps
{
    SubStageMicroScalePrologue m_PrologueControlScript;

    private void Start()
    {
        m_PrologueControlScript = gameObject.GetComponent<SubStageMicroScalePrologue>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("Prologue Custom Props PlayActor");
        // The done callback is stored before the switch, so an unmatched command leaves it stored
        // but not invoked here.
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
