/*
 * A story stage that drives a single substage. InitializeStage caches the substage component from
 * m_SubStageObj. PrepareStage and StopStage then forward the "SpectroscopyExperiment" storyboard
 * to PrepareSubstage and FinalizeSubstage on that component. The other lifecycle overrides only
 * log. InitializeStage has to run first, because the forwarding methods use the cached script.
 * Each of these methods calls done when it is given, even for an unknown storyboard, so the story
 * keeps advancing.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class StagePracticeSpectroscopyExperiment : StoryStage
{
    public GameObject m_SubStageObj;
    private SubstagePracticeSpectroscopyExperiment m_SubStageScript;

    public enum SUBSTAGE
    {
        SPECTROSCOPYEXPERIMENT,
    };

    [SerializeField] protected StageProps[] m_CustomProps;

    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;

    protected override void Activated()
    {
        Debug.Log(GetType().Name + " Activated");
        return;
    }

    protected override void Deactivated()
    {
        Debug.Log(GetType().Name + " Deactivated");
        return;
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(GetType().Name + " StoryboardChanged");
        return;
    }

	protected override void InitializeStage(UnityEngine.Events.UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

		// If m_SubStageObj has no such component, this stays null and later prepare or stop calls
		// throw.
		m_SubStageScript = m_SubStageObj.GetComponent<SubstagePracticeSpectroscopyExperiment>();
		if (done != null) done();
		return;
	}

    protected override void PrepareStage(string storyboard, UnityEngine.Events.UnityAction done)   // 준비 단계 받는 곳.
    {
		Debug.Log(GetType().Name + " PrepareStage");

		// Any other storyboard name only logs a warning, and done still runs afterwards.
		switch (storyboard)
        {
            case "SpectroscopyExperiment":
                {
                    m_SubStageScript.PrepareSubstage();
                }
				break;
            default:
                {
                    Debug.LogWarning("Unknown Storyboard");
				}
                break;
        }
        if (done != null) done();
        return;
	}

	/// <summary>
	/// For each name, deactivates the first entry in m_Props whose PropsName matches. Names with no
	/// match are ignored.
	/// </summary>
	void disableProps(string[] props)
    {
        System.Collections.Generic.List<string> Controls = new System.Collections.Generic.List<string>();

        foreach (string target in props)
        {
            foreach (StageProps item in m_Props)
            {
                if (item.PropsName == target)
                {
                    item.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

	protected override void ScreeningStage(string storyboard)
    {
		Debug.Log(GetType().Name + " ScreeningStage");
		return;
	}

	protected override void StopStage(string storyboard, UnityEngine.Events.UnityAction done)
	{
		Debug.Log(GetType().Name + " StopStage");

		// Chooses the substage action from ActiveStoryboard, not from the storyboard parameter.
		switch (ActiveStoryboard)
        {
			case "SpectroscopyExperiment":
				{
					m_SubStageScript.FinalizeSubstage();
				}
				break;
			default:
				{
					Debug.LogWarning("Unknown Storyboard");
				}
				break;
		}
		if (done != null) done();
		return;
	}
	/// <summary>
	/// Returns null for every name.
	/// </summary>
	protected override StageProps FindPropsCustom(string propsName)
	{
		return null;
	}
}
