/*
 * Passes story-script actor commands to the hot plate prologue controller on the same GameObject,
 * handing it the done callback and showing the prologue for the one command it matches.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class HotPlateProloqueProps : StageProps {

    private SubStageHotPlatePrologue m_PrologueControlScript;

    void Start()
    {
        // The lookup happens in Start, so PropsPlayActor depends on Start having already run.
        m_PrologueControlScript = gameObject.GetComponent<SubStageHotPlatePrologue>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("Prologue Custom Props PlayActor");
        // The callback is handed over before the command is matched, so the controller receives it
        // even for an unmatched command.
        m_PrologueControlScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            case "Show Prologue":
                m_PrologueControlScript.ShowPrologue(true);
                break;
        }
    }
}
