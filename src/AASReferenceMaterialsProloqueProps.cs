/*
 * Sends the story command that opens the reference-materials prologue to the prologue sub-stage
 * component cached from this GameObject in Start, after giving that component the story's done
 * callback.
 */
using System.Diagnostics;
using StoryMaker;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AASReferenceMaterialsProloqueProps : StageProps
{
    SubStageAASReferenceMaterialsPrologue m_PrologueControlScript = null;

    public AASReferenceMaterialsProloqueProps()
    {
    }

    void Start()
    {
        m_PrologueControlScript = gameObject.GetComponent<SubStageAASReferenceMaterialsPrologue>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("Prologue Custom Props PlayActor");

        {
            m_PrologueControlScript.SetCallback(done);
        }

        // Any command other than the single case leaves done stored on the sub-stage without
        // starting anything.
        switch(playActor.CustomCommand)
        {
            case "Show Prologue":
            m_PrologueControlScript.ShowPrologue(true);
            break;
        }

    }
}
