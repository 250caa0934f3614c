/*
 * Stage prop that caches the SubstagePracticeSpectroscopyExperiment on its own GameObject in Start
 * and, when the story plays an actor on it, passes the done callback to that substage.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class SubstagePracticeSpectroscopyExperimentProps : StageProps
{
	private SubstagePracticeSpectroscopyExperiment m_SubstageScript;

	private bool m_InteractionMode = true;

	private void Start()
	{
		m_SubstageScript = base.gameObject.GetComponent<SubstagePracticeSpectroscopyExperiment>();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
	{
		Debug.Log("Prologue Custom Props PlayActor");
		// done is stored through SetCallback instead of being invoked here.
		m_SubstageScript.SetCallback(done);
	}
}
