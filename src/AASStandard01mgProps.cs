/*
 * Maps each story command string for the 01mg standard preparation onto one step method of the
 * SubStageAASStandard01mg component on the same GameObject. Start caches that component, and
 * PropsPlayActor gives it the story's done callback and then calls the matching step, so each
 * command starts exactly one action. Command strings must match the storyboard text exactly,
 * including case and spacing.
 */
using System.Diagnostics;
using StoryMaker;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AASStandard01mgProps : StageProps
{
    SubStageAASStandard01mg m_SubStageControlScript = null;

    public AASStandard01mgProps()
    {
    }

    void Start()
    {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASStandard01mg>();;
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.LogWarning("AASStandard01mgProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand);

        // The callback is handed over before the step starts, so the step already has it. Unknown
        // commands fall through the switch with the callback stored but no step started.
        if( m_SubStageControlScript )
        {
            m_SubStageControlScript.SetCallback(done);
        }

        // Cases are listed in lab order: nitric acid with the 5000 pipette, then zinc with the 100
        // pipette, then distilled water into the blank flask.
        switch(playActor.CustomCommand)
        {
            case "Move NitricAcid To Table":
            m_SubStageControlScript.MoveNitricacidToTable();
            break;

            case "Open NitricAcidCap":
            m_SubStageControlScript.OpenNitricacidCap();
            break;

            case "Select 5000Pipet":
            m_SubStageControlScript.SelectPipet5000();
            break;
            
            case "Set 5000Pipet Volume":
            m_SubStageControlScript.SettingPipetVolume5000();
            break;
            
            case "Move 5000Pipet To NitricAcid":
            m_SubStageControlScript.MovePipet5000ToNitricacid();
            break;

            case "Move 5000Pipet To WasteBasket":
            m_SubStageControlScript.MovePipet5000ToWasteBasket();
            break;

            case "Eject 5000Pipet Tip":
            m_SubStageControlScript.EjectPipet5000Tip();
            break;

            case "Open Zinc Cap":
            m_SubStageControlScript.OpenZincCap();
            break;

            case "Set 100Pipet Volume":
            m_SubStageControlScript.SettingPipetVolume100();
            break;

            case "Move 100Pipet To Zinc":
            m_SubStageControlScript.MovePipet100ToZinc();
            break;

            case "Move 100Pipet To WasteBasket":
            m_SubStageControlScript.MovePipet100ToWasteBasket();
            break;

            case "Eject 100Pipet Tip":
            m_SubStageControlScript.EjectPipet100Tip();
            break;

            case "Move DistilledWater To BlankFlask":
            m_SubStageControlScript.MoveDistilledWaterToBlankFlask();
            break;
        }

    }
}
