/*
 * Drives a story stage with two storyboards: InitializeStage caches the control components of the
 * prologue and laboratory-check objects and hides the storyline object, then PrepareStage and
 * StopStage send each storyboard to the matching substage's PrepareSubstage or FinalizeSubstage.
 * InitializeStage has to run first, because both cached references stay null until it does. Each
 * lifecycle override calls its done callback, when one is given, after its own work, so the
 * framework can continue.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class StagePracticeLaboratoryCheck : StoryStage
{
	public GameObject m_PrologueObj;

	public GameObject m_SubStageLaboratoryCheckObj;

	public GameObject m_StorylineObj;

	private SubstageFTIRPracticePrologue m_PrologueControlScript;

	private SubstageLaboratoryCheck m_LaboratoryCheckControlScript;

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
		m_PrologueControlScript = m_PrologueObj.GetComponent<SubstageFTIRPracticePrologue>();
		m_LaboratoryCheckControlScript = m_SubStageLaboratoryCheckObj.GetComponent<SubstageLaboratoryCheck>();
		m_StorylineObj.SetActive(value: false);
		if (done != null)
		{
			done();
		}
	}

	protected override void PrepareStage(string storyboard, UnityAction done)
	{
		Debug.Log(GetType().Name + " PrepareStage");
		// Any unmatched name, null included, only logs a warning, and done is still called below.
		switch (storyboard)
		{
		case "Prologue":
			m_PrologueControlScript.PrepareSubstage();
			break;
		case "LaboratoryCheck":
			m_LaboratoryCheckControlScript.PrepareSubstage();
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
	/// For each requested name, deactivates only the first entry in m_Props whose PropsName
	/// matches; names with no match are passed over.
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
		// Chooses the substage by base.ActiveStoryboard, not by the storyboard argument, so the
		// one finalized is whatever the base class holds as active.
		switch (base.ActiveStoryboard)
		{
		case "Prologue":
			m_PrologueControlScript.FinalizeSubstage();
			break;
		case "LaboratoryCheck":
			m_LaboratoryCheckControlScript.FinalizeSubstage();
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
	/// Supplies no custom prop lookup: every name yields null.
	/// </summary>
	protected override StageProps FindPropsCustom(string propsName)
	{
		return null;
	}
}
