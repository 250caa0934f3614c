/*
 * Story-actor adapter that forwards the Show Prologue command to the prologue substage on the same
 * object.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class FumeHoodProloqueProps : StageProps {
	SubStageFumeHoodPrologue m_PrologueControlScript;

	void Start () {
		m_PrologueControlScript = gameObject.GetComponent<SubStageFumeHoodPrologue>();
	}
	
	public override void Resotre () {}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
		Debug.LogWarning("Prologue Custom Props PlayActor");
		// The done callback is stored before dispatch; any other command only stores it.
		m_PrologueControlScript.SetCallback(done);

		switch(playActor.CustomCommand) {
		case "Show Prologue": //프롤로그, 스토리 보드 테스트
			m_PrologueControlScript.ShowPrologue(true);
			break;
		}
	}
}
