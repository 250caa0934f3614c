/*
 * Runs a story stage with one storyboard for the safety-wearing step: InitializeStage caches the
 * substage control component, and PrepareStage and StopStage pass the SafetyWearing storyboard to
 * its PrepareSubstage and FinalizeSubstage. The reference stays null until InitializeStage runs,
 * so that call must come first. Each lifecycle override invokes its done callback, when one is
 * given, once its own work is finished.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class StagePracticeSafetyWearingCheck : StoryStage
{
	public GameObject m_SubStageSafetyWearingObj;

	private SubstageFTIRPracticeSafetyWearing m_SafetyWearingControlScript;

	protected override void Activated()
	{
		Debug.Log(GetType().Name + " Activated");
	}

	protected override void Deactivated()
	{
		Debug.Log(GetType().Name + " Deactivated");
	}

	protected override void StoryboardChanged()
	{
		Debug.Log(GetType().Name + " StoryboardChanged");
	}

	protected override void InitializeStage(UnityAction done)
	{
		Debug.Log(GetType().Name + " InitializeStage");
		m_SafetyWearingControlScript = m_SubStageSafetyWearingObj.GetComponent<SubstageFTIRPracticeSafetyWearing>();
		if (done != null)
		{
			done();
		}
	}

	protected override void PrepareStage(string storyboard, UnityAction done)
	{
		Debug.Log(GetType().Name + " PrepareStage");
		// Logs base.ActiveStoryboard, while the switch below tests the storyboard argument, so the
		// logged name may differ from the one handled.
		Debug.LogWarning("<color=brown><b> StagePracticeSafetyWearingCheck :: PrepareStage()   storyboard= " + base.ActiveStoryboard + "       </b></color>  ");
		switch (storyboard)
		{
		case "SafetyWearing":
			m_SafetyWearingControlScript.PrepareSubstage();
			break;
		default:
			Debug.LogWarning("Unknown Storyboard");
			break;
		}
		if (done != null)
		{
			done();
		}
	}

	/// <summary>
	/// For each name, hides only the first prop in m_Props with that PropsName.
	/// </summary>
	private void disableProps(string[] props)
	{
		string[] array = props;
		foreach (string propsName in array)
		{
			foreach (StageProps prop in m_Props)
			{
				if (prop.PropsName == propsName)
				{
					prop.gameObject.SetActive(value: false);
					break;
				}
			}
		}
	}

	protected override void ScreeningStage(string storyboard)
	{
		Debug.Log(GetType().Name + " ScreeningStage");
	}

	protected override void StopStage(string storyboard, UnityAction done)
	{
		Debug.Log(GetType().Name + " StopStage");
		Debug.LogWarning("<color=brown><b> StagePracticeSafetyWearingCheck :: StopStage()   storyboard= " + base.ActiveStoryboard + "       </b></color>  ");
		// Picks the substage by the base class's active storyboard rather than the argument; any
		// other name only logs a warning.
		switch (base.ActiveStoryboard)
		{
		case "SafetyWearing":
			m_SafetyWearingControlScript.FinalizeSubstage();
			break;
		default:
			Debug.LogWarning("Unknown Storyboard");
			break;
		}
		if (done != null)
		{
			done();
		}
	}

	/// <summary>
	/// No custom lookup: always returns null.
	/// </summary>
	protected override StageProps FindPropsCustom(string propsName)
	{
		return null;
	}
}
