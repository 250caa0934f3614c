/*
 * Plays a StoryScreenPlay action by passing it to the active stage as an IRunScreenPlay runner;
 * the completion callback ends the action via DoActionEnd.
 */
using StoryMaker;
using UnityEngine;

public class StoryScreenPlayTeller : StoryActionBaseTeller
{
	[Header("[카메라 워킹]")]
	public StoryScreenPlay m_StoryScreenPlay;

	protected override ActionTakeBase GetAction()
	{
		return m_StoryScreenPlay;
	}

	protected override void DoActionStart()
	{
		// With no active stage the action is logged as an error and left at PLAYING.
		if (false == SingleSceneObject<GStageDirector>.Exist || !SingleSceneObject<GStageDirector>.G.ActiveStage)
		{
			Debug.LogError("스테이지가 준비되지 않았습니다.");
			return;
		}

		IRunScreenPlay runner = SingleSceneObject<GStageDirector>.G.ActiveStage;
		runner.RunScreenPlay(m_StoryScreenPlay, OnScreenPlayDone);
	}

	private void OnScreenPlayDone()
	{
		DoActionEnd();
	}
}
