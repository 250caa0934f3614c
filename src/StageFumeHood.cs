using UnityEngine;
using StoryMaker;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// Stage with two storyboards, "PROLOGUE" and "FumeHood", each mapped to its own substage script.
/// </summary>
public class StageFumeHood : StoryStage {
	public GameObject m_PrologueObj;
	public GameObject m_FumeHoodObj;

	SubStageFumeHood m_SubStageFumeHoodScript;


	SubStageFumeHoodPrologue m_PrologueControlScript;

	public enum SUBSTAGE
	{
		PROLOGUE,
		FUMEHOOD_INSTRUCTIONS,
	}

	SUBSTAGE m_PreviousSubstage;
	SUBSTAGE m_CurrentSubstage;

	[SerializeField]
	protected StageProps[] m_CustomProps;

	protected override void Activated() 
	{
		Debug.Log (this.GetType ().Name + " Activated");
	}

	protected override void Deactivated() 
	{
		Debug.Log (this.GetType ().Name + " Deactivated");
	}
	
	protected override void StoryboardChanged()
	{
		Debug.Log (this.GetType ().Name + " StoryboardChanged");
	}

	protected override void InitializeStage(UnityAction done) 
    { 
		Debug.Log (this.GetType().Name + " InitializeStage");

		m_PreviousSubstage  = SUBSTAGE.PROLOGUE;
		m_CurrentSubstage   = SUBSTAGE.PROLOGUE;

		// Scripts are fetched here, so PrepareStage and StopStage depend on InitializeStage
		// running first.
		m_PrologueControlScript  = m_PrologueObj.GetComponent<SubStageFumeHoodPrologue>();

		m_SubStageFumeHoodScript  = m_FumeHoodObj.GetComponent<SubStageFumeHood>();

		//	대부분 초기화 작업에 작업이 시작되고 완료될때까지 done을 호출합니다.
		if (done != null) done();
	}

	/// <summary>
	/// The storyboard string selects the substage; an unknown name only logs a warning but still
	/// calls done.
	/// </summary>
	protected override void PrepareStage(string storyboard, UnityAction done) 
	{ 
		Debug.Log (this.GetType().Name + " PrepareStage");

		switch(storyboard)
		{
		case "PROLOGUE":
			m_CurrentSubstage = SUBSTAGE.PROLOGUE;
			m_PrologueControlScript.PrepareSubstage();
			break;

		case "FumeHood":
			m_CurrentSubstage = SUBSTAGE.FUMEHOOD_INSTRUCTIONS;
			
			m_SubStageFumeHoodScript.PrepareSubstage();
			break;
			
		default:
			Debug.LogWarning("Unknown Storyboard");
			break;
		}

		//	대부분 준비 작업에 작업이 시작되고 완료될때까지 done을 호출합니다.
        if (done != null) done();
	}
	
	/// <summary>
	/// Hides the first prop per name in m_Props; names not found are skipped.
	/// </summary>
	void disableProps(string[] props) 
	{
		List<string> propsNameCheckList      = new List<string>();
		//프랍스를 숨기는 이유; 첫 로딩시 내부적으로 플로우 순서에 따라 화면을 껐다 맨 첫 지점인 1페이지를 로딩하는 형태라서 어쩔수 없이 껐다켜는 현상이 발생하기에 고쳐짐
		foreach(string propsName in props)
		{
			//	게임에 존재하는 Props들에 이름은 유일합니다.
			foreach(StageProps stageProps in m_Props) 
			{
				//	다른 리소스에 같은 이름이 존재해도 넘어갑니다.
				if(stageProps.PropsName == propsName)
				{
					stageProps.gameObject.SetActive(false);
					break;
				}
			}
		}
	}
	
	
	protected override void ScreeningStage(string storyboard) 
	{ 
		Debug.Log (this.GetType().Name + " ScreeningStage");
	}

	protected override void StopStage(string storyboard, UnityAction done) 
	{ 
		Debug.Log (this.GetType().Name + " StopStage");

		// Uses ActiveStoryboard rather than the storyboard argument to choose which substage to
		// finalize.
		switch(ActiveStoryboard)
		{
		case "PROLOGUE":
			m_PreviousSubstage  = SUBSTAGE.PROLOGUE;
			m_PrologueControlScript.FinalizeSubstage();
			break;			
		case "FumeHood":
			m_PreviousSubstage  = SUBSTAGE.FUMEHOOD_INSTRUCTIONS;
			m_SubStageFumeHoodScript.FinalizeSubStage();
			break;
		default:
			Debug.LogWarning("Unknown Storyboard");
			break;
		}
		
		//	대부분 제거 작업에 작업이 시작되고 완료될때까지 done을 호출합니다.
		if (done != null) done();
	}

	protected override StageProps FindPropsCustom(string propsName) 
	{
		// No custom lookup; always returns null.
		return null;
	}
}
