/*
 * Holds the same prologue panel logic as the screen guide: either button hides the panel and fires
 * the stored callback. Its props class only stores the story's done callback, while "Show
 * Prologue" and any other command leave the panel unchanged, so completion comes only from a
 * button click.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;
using Pixelplacement;

public class SubstageTutorialStart : MonoBehaviour
{

	public GameObject m_PrologueObj;
	public GameObject m_AASPracticePrologue;

	public Text m_Title;
	public Button m_CloseButton;
	public Button m_CancelButton;

	public Scrollbar m_Scrollbar;

	UnityEngine.Events.UnityAction m_DoneAction;

	public float m_DefaultTransitionTime = 1.0f;

	public SubstageTutorialStart()
	{
	}
		
	private void Start()
	{
	}

	public void PrepareSubstage()
	{
		m_Title.text = "실험평가";

		m_CloseButton.onClick.AddListener(OnClickAASPracticePrologueCloseButton);
		m_CancelButton.onClick.AddListener(OnClickAASPracticePrologueCloseButton);
	}

	/// <summary>
	/// Hides both panel objects and resets the scrollbar to value 1. Removing the listeners pairs
	/// with PrepareSubstage, so the next preparation starts with one handler per button.
	/// </summary>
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

	void CompleteAction()
	{
		// The callback is not cleared after it runs, so each later click on either button invokes
		// it again.
		if (m_DoneAction != null)
			m_DoneAction();
	}
}

public class SubstageTutorialStartProps : StageProps
{
	private SubstageTutorialStart m_SubStageControlScript;
	
	private void Start()
	{
		// 스크립트 얻어오기
		var obj = gameObject;

		m_SubStageControlScript = obj.GetComponent<SubstageTutorialStart>();
	}

	public override void Resotre()
	{
	}

	public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		Debug.Log("Prologue Custom Props PlayActor");

		m_SubStageControlScript.SetCallback(done);

		switch (playActor.CustomCommand)
		{
		case "Show Prologue" :
			break;
		default :
			break;
		}
	}
}
