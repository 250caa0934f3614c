/*
 * Stage props that look up a sibling SubstageAASExamArrangement when started, do nothing on
 * restore, and log each custom play-actor command as a warning.
 */
using UnityEngine;

public class SubstageAASExamArrangementProps : StageProps
{
	private SubstageAASExamArrangement m_SubStageControlScript;

	private void Start()
	{
		// GetComponent returns null if this GameObject has no SubstageAASExamArrangement.
		m_SubStageControlScript = base.gameObject.GetComponent<SubstageAASExamArrangement>();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		Debug.LogWarning("SubstageAASExamArrangementProps Custom Props PlayActor = " + playActor.CustomCommand);
	}
}
