/*
 * Story-actor adapter that routes the Show Prologue command to the FTIR prologue substage on the
 * same object.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class SubstageFTIRSpectroscopyExperimentPrologueProps : StageProps {
	//프롤로그
	SubstageFTIRSpectroscopyExperimentPrologue m_PrologueControlScript;

	void Start () {
		//프롤로그
		m_PrologueControlScript = gameObject.GetComponent<SubstageFTIRSpectroscopyExperimentPrologue>();
	}

	public override void Resotre () {}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
		Debug.Log("Prologue Custom Props PlayActor");
		// Stored first so that closing the panel later reports completion; any other command only
		// stores it.
		m_PrologueControlScript.SetCallback(done);
		
		switch(playActor.CustomCommand) {
		case "Show Prologue":
			m_PrologueControlScript.ShowPrologue(true);
			break;
		}
	}
}
