using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

/// <summary>
/// Maps story command names to the FTIR substage steps; the strings must match the storyboard
/// exactly.
/// </summary>
public class SubstageFTIRSpectroscopyExperimentProps : StageProps {
	//FTIR 실험
	SubstageFTIRSpectroscopyExperiment m_SubstageScript;
	bool m_InteractionMode = true;

	void Start () {
		m_SubstageScript = gameObject.GetComponent<SubstageFTIRSpectroscopyExperiment>();
	}
	
	public override void Resotre () {}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
		Debug.Log("Prologue Custom Props PlayActor");
		// done is stored for the substage to call when the step finishes; an unmatched command
		// leaves it pending.
		m_SubstageScript.SetCallback(done);

		switch(playActor.CustomCommand) {
		case "Move Handle To SampleDish": //따라하기, FTIR 스펙트럼 실험 > 샘플 접시 위치로 핸들 이동
			m_SubstageScript.MoveHandleToSampleDish();
			break;
		case "Close Spectrometer Handle": //따라하기, FTIR 스펙트럼 실험 > 핸들을 닫습니다.
			m_SubstageScript.CloseSpectrometerHandle();
			break;
		case "Click Monitor Display": //따라하기, FTIR 스펙트럼 실험 > 모니터 화면 클릭
			m_SubstageScript.ClickMonitorDisplay();
			break;
		case "Click Background Button": //따라하기, FTIR 스펙트럼 실험 > Background 버튼을 클릭
			m_SubstageScript.ClickBackgroundButton();
			break;
		case "Open Spectrometer Handle": //따라하기, FTIR 스펙트럼 실험 > 핸들을 엽니다.
			m_SubstageScript.OpenSpectrometerHandle();
			break;
		case "Move Sample To SampleDish": //따라하기, FTIR 스펙트럼 실험 > 샘플을 접시 위치로 이동
			m_SubstageScript.MoveSampleToSampleDish();
			break;
		// A separate step from the earlier handle close, used once the sample is placed.
		case "Close Spectrometer Handle In Sample": //따라하기, FTIR 스펙트럼 실험  > 핸들을 닫습니다.
			m_SubstageScript.CloseSpectrometerHandleInSample();
			break;
		case "Click Scan Button": //따라하기, FTIR 스펙트럼 실험 > Scan 버튼 클릭
			m_SubstageScript.ClickScanButton();
			break;
		// The command name says background correction but it triggers the Process button step.
		case "Click Background Correction": //따라하기, FTIR 스펙트럼 실험 > Process 버튼 클릭
			m_SubstageScript.ClickProcessButton();
			break;
		}
	}
}
