/*
 * Passes the done callback of each play-actor call to SetCallback on the
 * SubstagePracticePreparationOfReferenceMaterials script on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class SubstagePracticePreparationOfReferenceMaterialsProps : StageProps
{
	private SubstagePracticePreparationOfReferenceMaterials m_Script;
	private bool m_InteractionMode = true;

	public SubstagePracticePreparationOfReferenceMaterialsProps()
	{
		return;
	}

	// Use this for initialization
	private void Start()
	{
		// Cached in Start, so a PropsPlayActor call before Start finds m_Script null.
		this.m_Script = base.gameObject.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
		return;
	}

	/// <summary>
	/// Restoring does nothing here.
	/// </summary>
	public override void Resotre()
	{
		return;
	}

	public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done) // 프롭 연기 정의
	{
		Debug.Log("Prologue Custom Props PlayActor");
		m_Script.SetCallback(done);
	}
}
