/*
 * Drives a story stage with a single storyboard, "AASExamReferenceMaterials", backed by one
 * substage component. InitializeStage caches that script and makes the toolbar visible.
 * PrepareStage and StopStage forward to the script's PrepareSubstage and FinalizeSubstage, and
 * each override that takes a callback invokes done synchronously once its work ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class StageAASPracticeReferenceMaterials : StoryStage {

	public GameObject m_SubStageAASExamReferenceMaterialsObj;
	public GameObject m_ToolBarObj;


	SubstageAASExamReferenceMaterials m_AASExamReferenceMaterialsControlScript;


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

		// Assigned only here, so PrepareStage and StopStage rely on InitializeStage running first;
		// GetComponent yields null if the component is absent.
		m_AASExamReferenceMaterialsControlScript	= m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();

		m_ToolBarObj.SetActive(true);

		if ( done != null )
			done.Invoke ();
	}
	protected override void PrepareStage (string storyboard, UnityAction done)
	{
		Debug.Log (this.GetType().Name + " PrepareStage");

		// Unmatched names log a warning and still complete through done.
		switch( storyboard )
		{
		case "AASExamReferenceMaterials":
			m_AASExamReferenceMaterialsControlScript.PrepareSubstage ();
			break;
		default:
			Debug.LogWarning ("Unknown Storyboard");
			break;
		}

		if ( done != null )
			done.Invoke ();
	}

	/// <summary>
	/// Hides the first prop whose PropsName matches each requested name; later duplicates and
	/// unmatched names are left untouched, and an empty array does nothing.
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
	
		// Chooses the substage from ActiveStoryboard rather than from the storyboard argument.
		switch( ActiveStoryboard )
		{
		case "AASExamReferenceMaterials":
			m_AASExamReferenceMaterialsControlScript.FinalizeSubstage ();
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
