/*
 * Turns a switch with the mouse wheel while the pointer rests on it, routing the turn to the
 * substage of the current story outline. The camera director is locked while the pointer hovers
 * and unlocked when it leaves. Substage objects for some outlines are injected through the
 * write-only properties, and the others are fetched from the active stage.
 */
using UnityEngine;

public class FumeHoodSwitchControl : MonoBehaviour {
	private GameObject m_SubStageFumeHoodObj = null;
	private GameObject m_SubStageWeightMeasurementObj = null;
	private GameObject m_SubStageReferenceMaterial1000mgObj = null;
	private GameObject m_SubStageReferenceMaterial100mgObj = null;
	private GameObject m_SubStageColorReagentObj = null;
	private GameObject m_SubStageStandardObj = null;
	private GameObject m_SubStageAASReferenceMaterialsObj = null;

	public GameObject FumeHoodObj { set { m_SubStageFumeHoodObj = value; } }
	public GameObject WeightMeasurementObj { set { m_SubStageWeightMeasurementObj = value; } }
	public GameObject ReferenceMaterial1000mgObj { set { m_SubStageReferenceMaterial1000mgObj = value; } }
	public GameObject ReferenceMaterial100mgObj { set { m_SubStageReferenceMaterial100mgObj = value; } }
	public GameObject ColorReagentObj { set { m_SubStageColorReagentObj = value; } }
	public GameObject StandardObj { set { m_SubStageStandardObj = value; } }

	void OnMouseOver() 
	{
		// Hovering over UI skips both the lock and the wheel handling for that frame.
		if(GCameraDirector.IsOverUIObject())       return;

		// This runs every frame of hovering, so Lock repeats until OnMouseExit unlocks the camera.
		SingleSceneObject<GCameraDirector>.G.Lock();

		// Only the FumeHood outline and the preparation and analysis-sample outlines act on the
		// wheel; the other outlines do nothing.
		switch(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
		case "FumeHood":
			if(m_SubStageFumeHoodObj != null)
			{
				SubStageFumeHood scriptFumeHood = m_SubStageFumeHoodObj.GetComponent<SubStageFumeHood>();

				// A negative wheel value turns the switch one way (false) and a positive one the
				// other way (true); zero, the usual per-frame value without scrolling, does
				// neither.
				if (Input.GetAxis ("Mouse ScrollWheel") < 0){
					scriptFumeHood.RotateSwitch(gameObject, false);
				}
				if(Input.GetAxis("Mouse ScrollWheel") > 0){
					scriptFumeHood.RotateSwitch(gameObject, true);
				}
			}
			break;
		case "Weight":
			if(m_SubStageWeightMeasurementObj != null)
			{
			}
			break;
		case "ReferenceMaterial1000mg":
			if(m_SubStageReferenceMaterial1000mgObj != null)
			{
			}
			break;
		case "ReferenceMaterial100mg":
			if(m_SubStageReferenceMaterial100mgObj != null)
			{
			}
			break;
		case "ColorReagent":
			if(m_SubStageColorReagentObj != null)
			{
			}
			break;
		case "Standard":
			if(m_SubStageStandardObj != null)
			{
			}
			break;
		case "PreparationOfReferenceMaterials":
			StoryStage sto = SingleSceneObject<GStageDirector>.G.ActiveStage;
			// The active stage must be a StagePracticePreparationOfReferenceMaterials, or the cast
			// throws.
			SubstagePracticePreparationOfReferenceMaterials sub = ((StagePracticePreparationOfReferenceMaterials)sto).m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
			if (Input.GetAxis ("Mouse ScrollWheel") < 0){
				sub.RotateSwitch(gameObject, false);
			}
			if(Input.GetAxis("Mouse ScrollWheel") > 0){
				sub.RotateSwitch(gameObject, true);
			}
			break;
		case "PreparationOfAnalysisSamples":
			StoryStage stod1 = SingleSceneObject<GStageDirector>.G.ActiveStage;
			// Same pattern: the cast requires the matching stage type.
			SubstagePracticePreparationOfAnalysisSample SubAnalysisSample = ((StagePracticePreparationOfAnalysisSample)stod1).m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
			if (Input.GetAxis ("Mouse ScrollWheel") < 0){
				SubAnalysisSample.RotateSwitch(gameObject, false);
			}
			if(Input.GetAxis("Mouse ScrollWheel") > 0){
				SubAnalysisSample.RotateSwitch(gameObject, true);
			}
			break;
		case "AASExamAnalysisSamples":
			StoryStage stod2 = SingleSceneObject<GStageDirector>.G.ActiveStage;
			SubstageAASExamAnalysisSamples SubAnalysisSampleExam = ((StageAASPracticeAnalysisSamples)stod2).m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();
			// Unity's bool conversion is false for a missing or destroyed component, so the wheel
			// is ignored in that case.
			if(SubAnalysisSampleExam)
			{
				if (Input.GetAxis ("Mouse ScrollWheel") < 0){
					SubAnalysisSampleExam.RotateSwitch(gameObject, false);
				}
				if(Input.GetAxis("Mouse ScrollWheel") > 0){
					SubAnalysisSampleExam.RotateSwitch(gameObject, true);
				}
			}
			break;
		default:
			break;
		}
	}

	void OnMouseExit()
	{
		// Unlocked even when the pointer leaves onto UI, so the camera is never left locked.
		SingleSceneObject<GCameraDirector>.G.UnLock();
	}
}
