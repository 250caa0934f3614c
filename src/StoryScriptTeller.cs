/*
 * Plays a StoryScript action by passing it to the active stage as an IRunStoryScript runner, whose
 * callback ends the action via DoActionEnd.
 */
using StoryMaker;
using UnityEngine;

public class StoryScriptTeller : StoryActionBaseTeller
{
	[Header("[스크립트 제어]")]
	public StoryScript m_StoryScript;

	protected override ActionTakeBase GetAction()
	{
		return m_StoryScript;
	}

	protected override void DoActionStart()
	{
		if (false == SingleSceneObject<GStageDirector>.Exist || !SingleSceneObject<GStageDirector>.G.ActiveStage)
		{
			Debug.LogError("스테이지가 준비되지 않았습니다.");
			return;
		}

		// The stage object itself serves as the script runner.
		IRunStoryScript runner = SingleSceneObject<GStageDirector>.G.ActiveStage;
		runner.RunStoryScript(m_StoryScript, OnStoryScriptDone);
	}

	private void OnStoryScriptDone()
	{
		DoActionEnd();
	}
}
