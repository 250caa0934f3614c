using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class StageFTIRPracticeLaboratoryCheck : StoryStage
{
	#region PublicVars
	public GameObject m_PrologueObj;
	public GameObject m_SubStageLaboratoryCheckObj;
	public GameObject m_StorylineObj;
	#endregion


	#region PrivateVars
	private SubstageFTIRPracticePrologue m_PrologueControlScript;
	private SubstageFTIRPracticeLaboratoryCheck m_LaboratoryCheckControlScript;
	#endregion

	#region CustomFunctions
	/// <summary>
	/// Active Stage. Called Once
	/// </summary>
	protected override void Activated ()
	{
		Debug.Log (this.GetType ().Name + " Activated");
	}

	/// <summary>
	/// Deactivating Stage. Called Once
	/// </summary>
	protected override void Deactivated ()
	{
		Debug.Log (this.GetType ().Name + " Deactivated");
	}

	protected override void StoryboardChanged ()
	{
		Debug.Log (this.GetType ().Name + " StoryboardChanged");
	}

	/// <summary>
	/// Initialize Stage when StoryLine Startup. Called Once
	/// </summary>
	protected override void InitializeStage (UnityAction done)
	{
		Debug.Log (this.GetType ().Name + " InitializeStage");
		m_PrologueControlScript = m_PrologueObj.GetComponent<SubstageFTIRPracticePrologue> ();
		m_LaboratoryCheckControlScript = m_SubStageLaboratoryCheckObj.GetComponent<SubstageFTIRPracticeLaboratoryCheck> ();
		// The storyline object starts hidden; initialization only caches the two substage
		// controllers and reports done at once.
		m_StorylineObj.SetActive (false);
		if (done != null){
			done.Invoke ();
		}
	}


	/// <summary>
	/// Prepare Storyboard before it's Playing. Called when Active Stage Changed
	/// </summary>
	/// <param name="storyboard">storyboard.</param>
	protected override void PrepareStage (string storyboard, UnityAction done)
	{
		Debug.Log (this.GetType ().Name + " PrepareStage");
		// Storyboard names must match these case labels exactly; any other name only logs a
		// warning and still reports done.
		switch (storyboard) {
		case "Prologue":
			m_PrologueControlScript.PrepareSubstage ();
			break;
		case "LaboratoryCheck":
			m_LaboratoryCheckControlScript.PrepareSubstage ();
			break;
		default:
			Debug.LogWarning ("Unknown Storyboard");
			break;
		}

		// Done is invoked even for an unknown storyboard, so the storyline never stalls on a
		// mismatched name.
		if (done != null) {
			done.Invoke ();
		}
	}


	/// <summary>
	/// The Stage Disable These Props.
	/// </summary>
	/// <param name="props">Props Wanted to Disable.</param>
	private void disableProps (string[] props)
	{
		List<string> t = new List<string> ();
		foreach (string str in props) {
			// Only the first prop whose PropsName matches is disabled; later props sharing that
			// name stay active.
			foreach (StageProps i in m_Props) {
				if (i.PropsName == str) {
					i.gameObject.SetActive (false);
					break;
				}
			}
		}
	}

	protected override void ScreeningStage (string storyboard)
	{
		Debug.Log (this.GetType ().Name + " ScreeningStage");
	}

	/// <summary>
	/// Stop Storyboard after it's Playing. Called when Active Stage Changed
	/// </summary>
	/// <param name="storyboard">Storyboard.</param>
	protected override void StopStage (string storyboard, UnityAction done)
	{
		Debug.Log (this.GetType ().Name + " StopStage");
		// Switches on ActiveStoryboard rather than the storyboard argument, so the substage that
		// gets finalized is the one currently active.
		switch (ActiveStoryboard) {
		case "Prologue":
			m_PrologueControlScript.FinalizeSubstage ();
			break;
		case "LaboratoryCheck":
			m_LaboratoryCheckControlScript.FinalizeSubstage ();
			break;
		default:
			Debug.LogWarning ("Unknown Storyboard");
			break;
		}

		if (done != null) {
			done.Invoke ();
		}
	}
	/// <summary>
	/// Returns null, so props lookups get nothing extra from this stage.
	/// </summary>
	protected override StageProps FindPropsCustom (string propsName)
	{
		return null;
	}

	#endregion
}
