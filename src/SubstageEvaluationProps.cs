/*
 * Stage prop that caches the SubstageEvaluation on its own GameObject in Start; its play-actor
 * hook only logs the actor's custom command.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class SubstageEvaluationProps : StageProps
{
	private SubstageEvaluation m_SubStageScript;

	private void Start()
	{
		m_SubStageScript = base.gameObject.GetComponent<SubstageEvaluation>();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
	{
		Debug.Log("SubstageEvaluationProps Custom Props PlayActor = " + playActor.CustomCommand);
	}
}
