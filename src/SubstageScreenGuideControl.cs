/*
 * Shows a titled prologue panel whose close and cancel buttons both hide it and report completion
 * to the story through a stored callback. SubstageScreenGuideProps stores the story's done
 * callback on the SubstageAASPracticePrologue component of its GameObject and shows the prologue
 * on the "Show Prologue" command.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;
using Pixelplacement;

public class SubstageScreenGuide : MonoBehaviour
{

	public GameObject m_PrologueObj;
	public GameObject m_AASPracticePrologue;

	public Text m_Title;
	public Button m_CloseButton;
	public Button m_CancelButton;

	public Scrollbar m_Scrollbar;

	UnityEngine.Events.UnityAction m_DoneAction;

	public float m_DefaultTransitionTime = 1.0f;

	public SubstageScreenGuide()
	{
	}
		
	private void Start()
	{
	}

	public void PrepareSubstage()
	{
		m_Title.text = "실험평가";

		// Both buttons share one handler; FinalizeSubstage removes all listeners, so a later
		// PrepareSubstage does not stack a second handler.
		m_CloseButton.onClick.AddListener(OnClickAASPracticePrologueCloseButton);
		m_CancelButton.onClick.AddListener(OnClickAASPracticePrologueCloseButton);
	}

	public void FinalizeSubstage()
	{
		m_PrologueObj.SetActive(false);
		m_AASPracticePrologue.SetActive(false);

		m_CloseButton.onClick.RemoveAllListeners();
		m_CancelButton.onClick.RemoveAllListeners();

		m_Scrollbar.value = 1;

		ShowPrologue(false);
	}

	public void ShowPrologue(bool enable)
	{
		m_PrologueObj.SetActive(enable);
		m_AASPracticePrologue.SetActive(enable);
	}

	public void OnClickAASPracticePrologueCloseButton()
	{
		ShowPrologue(false);
		CompleteAction();
	}

	public void SetCallback(UnityEngine.Events.UnityAction done)
	{
		m_DoneAction = done;
	}

	/// <summary>
	/// m_DoneAction is kept after the call, so every further button click invokes it again until
	/// SetCallback replaces it.
	/// </summary>
	void CompleteAction()
	{
		if (m_DoneAction != null)
			m_DoneAction();
	}
}

public class SubstageScreenGuideProps : StageProps
{
	private SubstageAASPracticePrologue m_PrologueControlScript;
	
	private void Start()
	{
		// 스크립트 얻어오기
		var obj = gameObject;

		m_PrologueControlScript = obj.GetComponent<SubstageAASPracticePrologue>();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		Debug.Log("Prologue Custom Props PlayActor");

		m_PrologueControlScript.SetCallback(done);

		switch (playActor.CustomCommand)
		{
		case "Show Prologue" :
			m_PrologueControlScript.ShowPrologue(true);
			break;
		default :
			break;
		}
	}
}
