/*
 * Drives a story stage with two storyboards, "Prologue" and "AASLaboratoryCheck", each backed by
 * its own substage component. InitializeStage caches both substage scripts and hides the toolbar.
 * PrepareStage and StopStage then pass control to the matching script's PrepareSubstage or
 * FinalizeSubstage, chosen by storyboard name, and each override that takes a done callback
 * invokes it synchronously when its work ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class StageAASPracticeLaboratoryCheck : StoryStage {

	public GameObject m_PrologueObj;
	public GameObject m_SubStageAASLaboratoryCheckObj;
	public GameObject m_ToolBarObj;


	SubstageAASPracticePrologue m_PrologueControlScript;
	SubstageAASLaboratoryCheck m_AASLaboratoryCheckControlScript;


	protected override void Activated()
	{
		Debug.Log (this.GetType().Name + " Activated");
	}
	protected override void Deactivated()
	{
		Debug.Log (this.GetType().Name + " Deactivated");
	}
	protected override void StoryboardChanged ()
	{
		Debug.Log (this.GetType().Name + " StoryboardChanged");
	}
	protected override void InitializeStage (UnityAction done)
	{
		Debug.Log (this.GetType().Name + " InitializeStage");

		// These cached scripts are assigned only here, so PrepareStage and StopStage depend on
		// this having run first; GetComponent yields null if the object lacks the component.
		m_PrologueControlScript			= m_PrologueObj.GetComponent<SubstageAASPracticePrologue>();
		m_AASLaboratoryCheckControlScript	= m_SubStageAASLaboratoryCheckObj.GetComponent<SubstageAASLaboratoryCheck>();

		m_ToolBarObj.SetActive(false);

		if ( done != null )
			done.Invoke ();
	}
	protected override void PrepareStage (string storyboard, UnityAction done)
	{
		Debug.Log (this.GetType().Name + " PrepareStage");

		// Any other name only logs a warning, but done is still invoked below.
		switch( storyboard )
		{
		case "Prologue":
			m_PrologueControlScript.PrepareSubstage ();
			break;
		case "AASLaboratoryCheck":
			m_AASLaboratoryCheckControlScript.PrepareSubstage ();
			break;
		default:
			Debug.LogWarning ("Unknown Storyboard");
			break;
		}

		if ( done != null )
			done.Invoke ();
	}

	/// <summary>
	/// For each requested name, deactivates the first prop in m_Props whose PropsName matches; the
	/// break leaves a later prop with the same name active, and names with no match are ignored.
	/// </summary>
	void disableProps(string[] props)
	{
		for(int k = 0; k < props.Length; k++) {
			foreach(StageProps prop in m_Props) {
				if (prop.PropsName == props[k]) {
					prop.gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	protected override void ScreeningStage (string storyboard)
	{
		Debug.Log (this.GetType().Name + " ScreeningStage");
	}
	protected override void StopStage (string storyboard, UnityAction done)
	{
		Debug.Log (this.GetType().Name + " StopStage");
	
		// Dispatches on the ActiveStoryboard property, not on the storyboard argument.
		switch( ActiveStoryboard )
		{
		case "Prologue":
			m_PrologueControlScript.FinalizeSubstage ();
			break;
		case "AASLaboratoryCheck":
			m_AASLaboratoryCheckControlScript.FinalizeSubstage ();
			break;
		default:
			Debug.LogWarning ("Unknown Storyboard");
			break;
		}

		if ( done != null )
			done.Invoke ();
	}

	protected override StageProps FindPropsCustom (string propsName)
	{
		return null;
	}
}
