/*
 * Hands story actor playback to the experiment substage on this GameObject: Start caches that
 * component, and PropsPlayActor passes the done callback on to it instead of invoking it here.
 */
using UnityEngine;
using StoryMaker;

public class SubstageFTIRPracticeSpectroscopyExperimentProps : StageProps
{
	#region PrivateVars

	private SubstageFTIRPracticeSpectroscopyExperiment m_SubstageScript;
	private bool m_InteractionMode = true;

	#endregion

	#region UnityFunction
	// Use this for initialization
	void Start ()
	{
		m_SubstageScript = gameObject.GetComponent<SubstageFTIRPracticeSpectroscopyExperiment> ();
	}
	#endregion

	#region CustomFunction

	public override void Resotre ()
	{
		
	}

	/// <summary>
	/// Play and Execute Actor.
	/// </summary>
	/// <param name="playActor">Current Loaded Actor.</param>
	public override void PropsPlayActor (StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
	{
		Debug.Log ("Prologue Custom Props PlayActor");
		// Relies on Start having run first; the actor completes only when the substage invokes
		// done.
		m_SubstageScript.SetCallback (done);
	}
	#endregion

}
