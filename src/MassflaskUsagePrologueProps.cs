/*
 * Connects story playback to the prologue substage. Start caches the
 * SubstageMassflaskUsagePrologue on the same object, and each PropsPlayActor call passes its done
 * callback to that script before dispatching the command.
 */
using StoryMaker;

using UnityEngine;

using UnityEngine.Events;





using UnityEngine.UI;



public class MassflaskUsagePrologueProps : StageProps {



	private SubstageMassflaskUsagePrologue m_MassflaskUsagePrologueScript;



	public MassflaskUsagePrologueProps() {

	}



	private void Start() {

		m_MassflaskUsagePrologueScript = gameObject.GetComponent<SubstageMassflaskUsagePrologue>();

	}



	public override void Resotre() {

	}



	public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done) {

		Debug.Log("Beaker & Massflask Usage Substage Custom Props PlayActor");

		// The callback is registered before the switch, so it is replaced even when the command is
		// not recognized.
		m_MassflaskUsagePrologueScript.SetCallback(done);

		switch(playActor.CustomCommand) {
		case "Show Prologue":
			m_MassflaskUsagePrologueScript.ShowPrologue(true);
			break;
		default:
			break;
		}
	}



}
