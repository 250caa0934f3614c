/*
 * Maps story commands to steps of the SubStageAASStandardMaterial component on the same
 * GameObject. Start caches that component, and PropsPlayActor gives it the done callback before
 * calling the step method that matches CustomCommand.
 */
using UnityEngine;

public class AASStandardMaterialProps : StageProps
{
	/// <summary>
	/// Null until Start runs, or if the component is missing from this GameObject.
	/// </summary>
	private SubStageAASStandardMaterial m_SubStageControlScript;

	private void Start()
	{
		m_SubStageControlScript = base.gameObject.GetComponent<SubStageAASStandardMaterial>();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		// This log line has fixed text and does not include the command.
		Debug.LogWarning("Prologue Custom Props PlayActor");
		if ((bool)m_SubStageControlScript)
		{
			m_SubStageControlScript.SetCallback(done);
		}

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
            // The label "Eject Pipet Tip" gives no volume but calls the 5000 pipette's eject
            // method. Every pipette command this prop accepts goes to the 5000 pipette.
            case "Eject Pipet Tip":
                m_SubStageControlScript.EjectPipet5000Tip();
                break;
            case "Move DistilledWater To BlankFlask":
                m_SubStageControlScript.MoveDistilledWaterToBlankFlask();
                break;
            // An unmatched command starts no step, and done is not called from here.
            default:
                break;
        }
    }
}
