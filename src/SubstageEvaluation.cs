/*
 * Opens the rating panel when the substage is prepared and hides that panel's GameObject when it
 * is finalized.
 */
using UnityEngine;

public class SubstageEvaluation : MonoBehaviour
{
	public GameObject RatingPanel;

	public void PrepareSubstage()
	{
		RatingPanel.GetComponent<UIRatingPanel>().OpenPanel();
	}

	public void FinalizeSubstage()
	{
		RatingPanel.SetActive(value: false);
	}
}
