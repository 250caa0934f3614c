/*
 * Maps fume hood story commands to the matching lamp, blower and door calls on the
 * SubStageFumeHood component on the same object.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class FumeHoodProps : StageProps {
	SubStageFumeHood m_FumeHoodScript;
	bool m_InteractionMode = true;

	void Start () {
		m_FumeHoodScript = gameObject.GetComponent<SubStageFumeHood>();
	}
	
	public override void Resotre () {}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
		Debug.LogWarning("Prologue Custom Props PlayActor");
		// This is set before the switch, so the substage already holds this command's done
		// callback when the action runs; unmatched commands still replace it.
		m_FumeHoodScript.SetCallback(done);
		
		// Command strings must match exactly, and anything else is ignored.
		switch(playActor.CustomCommand) {


		case "On FumeHood1_LampSwitch": //따라하기, 후드배선반 스위치 ON
						m_FumeHoodScript.FumeHood1LampOn();
			break;
			
		case "On FumeHood1_BlowerSwitch": //흡입기를 켭니다. 
						m_FumeHoodScript.FumeHood1BlowerOn();
			break;
			
		case "Open FumeHood1_Door": //가동 후드 문을 열어주세요.
						m_FumeHoodScript.FumeHood1DoorOpen();
			break;
			
			
		case "Off FumeHood1_LampSwitch": //후드 배선반 스위치를 끕니다.
						m_FumeHoodScript.FumeHood1LampOff();
			break;
			
		case "Off FumeHood1_BlowerSwitch": //흡입기를 끄세요
						m_FumeHoodScript.FumeHood1BlowerOff();
			break;
		
		case "Close FumeHood1_Door": //가동 후드문을 닫아주세요
						m_FumeHoodScript.FumeHood1DoorClose();
			break;


		}
	}
}
