/*
 * Drives a story stage whose only storyboard, "AASSafetyWearing", is handled by one substage
 * component. InitializeStage caches that script and hides the toolbar. PrepareStage and StopStage
 * call the script's PrepareSubstage and FinalizeSubstage, then invoke done synchronously if one is
 * given.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class StageAASPracticeSafetyWearingCheck : StoryStage {
	
	public GameObject m_SubStageAASSafetyWearingObj;
	public GameObject m_ToolBarObj;


	SubstageAASSafetyWearing m_AASSafetyWearingControlScript;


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

		// This is the only assignment of this field, so calling PrepareStage or StopStage before
		// InitializeStage would find it null.
		m_AASSafetyWearingControlScript	= m_SubStageAASSafetyWearingObj.GetComponent<SubstageAASSafetyWearing>();

		m_ToolBarObj.SetActive(false);

		if ( done != null )
			done.Invoke ();
	}
	protected override void PrepareStage (string storyboard, UnityAction done)
	{
		Debug.Log (this.GetType().Name + " PrepareStage");

		// Any name other than "AASSafetyWearing" just logs a warning.
		switch( storyboard )
		{
		case "AASSafetyWearing":
			m_AASSafetyWearingControlScript.PrepareSubstage ();
			break;
		default:
			Debug.LogWarning ("Unknown Storyboard");
			break;
		}

		if ( done != null )
			done.Invoke ();
	}

	/// <summary>
	/// Hides at most one prop per requested name, because the inner break stops at the first
	/// m_Props entry whose PropsName matches.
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
	
		// Keyed on ActiveStoryboard; the storyboard argument is not read.
		switch( ActiveStoryboard )
		{
		case "AASSafetyWearing":
			m_AASSafetyWearingControlScript.FinalizeSubstage ();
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
