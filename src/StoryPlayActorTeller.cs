/*
 * Plays a StoryPlayActor action by handing it to the active stage as an IRunPlayActor runner,
 * whose callback ends the action through DoActionEnd.
 */
using StoryMaker;
using UnityEngine;

public class StoryPlayActorTeller : StoryActionBaseTeller
{
	[Header("[액션 제어]")]
	public StoryPlayActor m_StoryPlayActor;

	protected override ActionTakeBase GetAction()
	{
		return m_StoryPlayActor;
	}

	protected override void DoActionStart()
	{
		// Without a director or active stage this returns without calling DoActionEnd, so the
		// action remains at PLAYING.
		if (false == SingleSceneObject<GStageDirector>.Exist || !SingleSceneObject<GStageDirector>.G.ActiveStage)
		{
			Debug.LogError("스테이지가 준비되지 않았습니다.");
			return;
		}

		IRunPlayActor runner = SingleSceneObject<GStageDirector>.G.ActiveStage;
		if (runner != null)
			runner.RunPlayActor(m_StoryPlayActor, OnPlayActorDone);
	}

	private void OnPlayActorDone()
	{
		DoActionEnd();
	}
}
