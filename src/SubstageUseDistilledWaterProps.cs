/*
 * Forwards custom story commands to a SubstageUseDistilledWater component on the same object,
 * first handing over the completion callback so the chosen action can report back.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class SubstageUseDistilledWaterProps : StageProps
{
	SubstageUseDistilledWater m_SubstageUseDistilledWaterScript;

	public SubstageUseDistilledWaterProps()
	{
	}

	void Start()
	{
		// PropsPlayActor uses this cached reference, so it depends on Start having run first.
		m_SubstageUseDistilledWaterScript = this.gameObject.GetComponent<SubstageUseDistilledWater> ();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor( StoryPlayActor playActor, UnityAction done )
	{
		Debug.Log( "SubstageUsePipetProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand );

		// Set before the switch so whichever action runs can signal completion through it.
		m_SubstageUseDistilledWaterScript.SetCallback( done );

		switch( playActor.CustomCommand )
		{
		case "Select DistilledWater":
			m_SubstageUseDistilledWaterScript.SelectDistilledWater ();
			break;
		case "Click DistilledWater":
			m_SubstageUseDistilledWaterScript.ClickDistilledWater ();
			break;
		case "Move DistilledWater To Table":
			m_SubstageUseDistilledWaterScript.MoveDistilledWaterToTable ();
			break;
		// Unrecognised commands trigger no action.
		default:
			break;
		}
	}

}
