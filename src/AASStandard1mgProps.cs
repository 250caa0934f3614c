/*
 * Routes story commands to the SubStageAASStandard1mg component on the same GameObject. The
 * component is looked up once in Start. Each PropsPlayActor call registers the done callback with
 * it, then maps the CustomCommand string to one step method.
 */
using UnityEngine;

public class AASStandard1mgProps : StageProps
{
	/// <summary>
	/// Stays null until Start has run, and also stays null if the GameObject has no
	/// SubStageAASStandard1mg.
	/// </summary>
	private SubStageAASStandard1mg m_SubStageControlScript;

	private void Start()
	{
		m_SubStageControlScript = base.gameObject.GetComponent<SubStageAASStandard1mg>();
	}

	/// <summary>
	/// Nothing to restore, because this prop keeps no state of its own.
	/// </summary>
	public override void Resotre()
	{
	}

	/// <summary>
	/// Does not call done directly; only the sub-stage that received it through SetCallback can.
	/// </summary>
	public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		Debug.LogWarning((object)("AASStandard1mgProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand));
		// Registers the callback first, so the step method called below already has it.
		if ((bool)m_SubStageControlScript)
		{
			m_SubStageControlScript.SetCallback(done);
		}

        // Labels are compared ordinally and must match the story's command text exactly. For
        // example, "Open Zinc Cap" matches but "open zinc cap" does not.
        switch (playActor.CustomCommand)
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
            case "Set 1000Pipet Volume":
                m_SubStageControlScript.SettingPipetVolume1000();
                break;
            case "Move 1000Pipet To Zinc":
                m_SubStageControlScript.MovePipet1000ToZinc();
                break;
            case "Move 1000Pipet To WasteBasket":
                m_SubStageControlScript.MovePipet1000ToWasteBasket();
                break;
            case "Eject 1000Pipet Tip":
                m_SubStageControlScript.EjectPipet1000Tip();
                break;
            case "Move DistilledWater To BlankFlask":
                m_SubStageControlScript.MoveDistilledWaterToBlankFlask();
                break;
            // Any other command runs no step and leaves done uncalled by this method.
            default:
                break;
        }
    }
}
