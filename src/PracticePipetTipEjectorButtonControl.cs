/*
 * Turns a held click on a pipette's tip-ejector button into press and release events for whichever
 * substage is running the current story outline. Update times the hold that OnMouseDown starts.
 * Once the hold passes m_catchTime and the substage reports the ejector as None, Update sends a
 * single press. OnMouseUp sends a release when the substage reports Press. GetPipetEjectorStatus,
 * SetTipEjectButtonPressEvent and SetTipEjectButtonReleaseEvent share one routing table keyed by
 * GStoryteller's outline name, plus the story type for analysis samples, so a new outline has to
 * be added to all three. m_mouseDown, m_IsSendEvent and m_lastClickTime carry the state of one
 * hold between the mouse callbacks and Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class PracticePipetTipEjectorButtonControl : MonoBehaviour
{
	/// <summary>
	/// Seconds the button must be held before Update sends a press.
	/// </summary>
	float m_catchTime = 1.0f;
	/// <summary>
	/// Last ejector state read from a substage. GetPipetEjectorStatus returns it unchanged when no
	/// outline case matches or the substage component is missing.
	/// </summary>
	Pipette_Ejector_Stat m_PipetEjectorState;
	/// <summary>
	/// Despite the name, this holds elapsed seconds rather than a timestamp: Update adds deltaTime
	/// every frame, and the mouse callbacks reset it to zero.
	/// </summary>
	float m_lastClickTime;
	bool m_mouseDown;
	/// <summary>
	/// Latch that stops Update from sending the press again on every later frame of the same hold;
	/// only OnMouseUp clears it.
	/// </summary>
	bool m_IsSendEvent;
	void Update()
	{
		// This accumulates even when no button is held, but OnMouseDown zeroes it, so the check
		// below measures time since the click. At 60 frames per second each frame adds about
		// 0.0167, so the threshold is crossed around the 61st frame after the click.
		m_lastClickTime += Time.deltaTime;
		if (m_mouseDown && m_lastClickTime > m_catchTime)
		{
			if(m_IsSendEvent == true) return;

			// Polled on each frame once the hold passes the threshold. If the substage is not yet
			// None, the press goes out on the first later frame where it is, as long as the button
			// is still held.
			Pipette_Ejector_Stat PipetEjectorState = GetPipetEjectorStatus();
			// The press is sent only while the substage reports the ejector None, so a hold on an
			// ejector that is already pressed sends nothing.
			if(PipetEjectorState == Pipette_Ejector_Stat.None)
			{
				// Set before sending, so later frames of this hold return at the latch check above
				// whatever state the substage reports next.
				m_IsSendEvent = true;
				SetTipEjectButtonPressEvent();
			}
		}
	}

	void OnMouseDown()
	{
		// A click that lands on a UI element over the button is ignored, so no hold starts.
		if (GCameraDirector.IsOverUIObject())
			return;

		m_lastClickTime = 0;
		m_mouseDown = true;
	}
	void OnMouseUp()
	{
		// Returns early only when the pointer is over UI and no hold was started here. A hold that
		// began on the button is finished below even if the cursor is now over UI.
		if (GCameraDirector.IsOverUIObject() && !m_mouseDown)
			return;
		
		// Compares Time.time, the seconds since startup, with the accumulated hold time; the
		// release branch runs only when their difference exceeds m_catchTime.
		if (Time.time - m_lastClickTime > m_catchTime)
		{
			Pipette_Ejector_Stat PipetEjectorState = GetPipetEjectorStatus();
			// A release follows only a state the substage itself reports as Press.
			if (PipetEjectorState == Pipette_Ejector_Stat.Press)
			{
				SetTipEjectButtonReleaseEvent();
			}
		}
			
		// Clearing all three fields ends the hold and re-arms the one-shot press for the next
		// click.
		m_mouseDown = false;
		m_IsSendEvent = false;
		m_lastClickTime = 0;
	}
	
	/// <summary>
	/// Reads the ejector state from the substage for the current outline. Each case casts
	/// ActiveStage to the stage type that outline uses; the explicit cast throws
	/// InvalidCastException if a stage of another type is active. A missing substage component or
	/// an unlisted outline leaves m_PipetEjectorState as it was, so the last value read is
	/// returned.
	/// </summary>
	private Pipette_Ejector_Stat GetPipetEjectorStatus()
	{
		// Outline names are matched exactly and case-sensitively, as C# string switch cases are.
		switch (GStoryteller.G.m_StoryOutlineName)
		{
			case "AASExamReferenceMaterials":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASPracticeReferenceMaterials Stage = (StageAASPracticeReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			case "PreparationOfReferenceMaterials":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePracticePreparationOfReferenceMaterials Stage = (StagePracticePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;
			
			case "PreparationOfAnalysisSamples":
			{
				// This outline uses different stage and substage types for exercise and practice
				// content. Any other story type reads nothing and keeps the cached state.
				if (PelraRixManager.G.ActiveContentStoryType == StoryType.EXERCISE)
				{
					var StageArgBoxController = GStageDirector.G.ActiveStage;
					StagePreparationOfAnalysisSample StageBoxController = (StagePreparationOfAnalysisSample)(StageArgBoxController);
					var SubstageBoxController = StageBoxController.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
					if (SubstageBoxController)
					{
						m_PipetEjectorState = SubstageBoxController.GetPipetEjectorStatus();
					}
				}
				else if (PelraRixManager.G.ActiveContentStoryType == StoryType.PRACTICE)
				{
					var StageArgMiddle = GStageDirector.G.ActiveStage;
					StagePracticePreparationOfAnalysisSample StageMiddle = (StagePracticePreparationOfAnalysisSample)(StageArgMiddle);
					var SubstageMiddle = StageMiddle.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
					if (SubstageMiddle)
					{
						m_PipetEjectorState = SubstageMiddle.GetPipetEjectorStatus();
					}
				}
			}
			break;
			
			// The tutorial outline reaches its substage through the stage's m_UsePipetScript
			// object.
			case "Guide02UsePipet":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageTutorial Stage = (StageTutorial)(StageArg);
				var Substage = Stage.m_UsePipetScript.GetComponent<SubstageUsePipet>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			case "Pipette":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePipette Stage = (StagePipette)(StageArg);
				var Substage = Stage.m_PipetteObj.GetComponent<SubStagePipette>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			case "StandardBlank":
			{
				// The four standard outlines share StageAASReferenceMaterials and differ only in
				// which substage object and component they read.
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			case "Standard01mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			case "Standard05mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			case "Standard1mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;

			// Unlike the practice reference-materials case, this one uses
			// StagePreparationOfReferenceMaterials and its dilution substage object.
			case "ReferenceMaterialsDilution":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePreparationOfReferenceMaterials Stage = (StagePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
				if (Substage)
				{
					m_PipetEjectorState = Substage.GetPipetEjectorStatus();
				}
			}
			break;
		}

		return m_PipetEjectorState;
	}
	/// <summary>
	/// Sends the press to the same substage that GetPipetEjectorStatus reads, passing this button's
	/// GameObject. An unlisted outline or a missing component sends nothing.
	/// </summary>
	private void SetTipEjectButtonPressEvent()
	{
		switch (GStoryteller.G.m_StoryOutlineName)
		{
			case "AASExamReferenceMaterials":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASPracticeReferenceMaterials Stage = (StageAASPracticeReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "PreparationOfReferenceMaterials":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePracticePreparationOfReferenceMaterials Stage = (StagePracticePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;
			
			case "PreparationOfAnalysisSamples":
			{
				// Same exercise/practice split as in GetPipetEjectorStatus, so the press reaches
				// the substage whose state was checked.
				if (PelraRixManager.G.ActiveContentStoryType == StoryType.EXERCISE)
				{
					var StageArgBoxController = GStageDirector.G.ActiveStage;
					StagePreparationOfAnalysisSample StageBoxController = (StagePreparationOfAnalysisSample)(StageArgBoxController);
					var SubstageBoxController = StageBoxController.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
					if (SubstageBoxController)
					{
						SubstageBoxController.SetTipEjectButtonPressEvent(this.gameObject);
					}
				}
				else if (PelraRixManager.G.ActiveContentStoryType == StoryType.PRACTICE)
				{
					var StageArgMiddle = GStageDirector.G.ActiveStage;
					StagePracticePreparationOfAnalysisSample StageMiddle = (StagePracticePreparationOfAnalysisSample)(StageArgMiddle);
					var SubstageMiddle = StageMiddle.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
					if (SubstageMiddle)
					{
						SubstageMiddle.SetTipEjectButtonPressEvent(this.gameObject);
					}
				}
			}
			break;
			
			case "Guide02UsePipet":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageTutorial Stage = (StageTutorial)(StageArg);
				var Substage = Stage.m_UsePipetScript.GetComponent<SubstageUsePipet>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "Pipette":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePipette Stage = (StagePipette)(StageArg);
				var Substage = Stage.m_PipetteObj.GetComponent<SubStagePipette>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "StandardBlank":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "Standard01mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "Standard05mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "Standard1mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;

			case "ReferenceMaterialsDilution":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePreparationOfReferenceMaterials Stage = (StagePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
				if (Substage)
				{
					Substage.SetTipEjectButtonPressEvent(this.gameObject);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Mirror of SetTipEjectButtonPressEvent for the release. Its case list has to stay identical
	/// to the other two methods, or the state read and the events sent can go to different
	/// substages.
	/// </summary>
	private void SetTipEjectButtonReleaseEvent()
	{
		switch (GStoryteller.G.m_StoryOutlineName)
		{
			case "AASExamReferenceMaterials" :
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASPracticeReferenceMaterials Stage = (StageAASPracticeReferenceMaterials)(StageArg);
				
				var Substage = Stage.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;
			
			case "PreparationOfReferenceMaterials" :
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePracticePreparationOfReferenceMaterials Stage = (StagePracticePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;
			
			case "PreparationOfAnalysisSamples":
			{
				if (PelraRixManager.G.ActiveContentStoryType == StoryType.EXERCISE)
				{
					var StageArgBoxController = GStageDirector.G.ActiveStage;
					StagePreparationOfAnalysisSample StageBoxController = (StagePreparationOfAnalysisSample)(StageArgBoxController);
					var SubstageBoxController = StageBoxController.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
					if (SubstageBoxController)
					{
						SubstageBoxController.SetTipEjectButtonReleaseEvent(this.gameObject);
					}
				}
				else if (PelraRixManager.G.ActiveContentStoryType == StoryType.PRACTICE)
				{
					var StageArgMiddle = GStageDirector.G.ActiveStage;
					StagePracticePreparationOfAnalysisSample StageMiddle = (StagePracticePreparationOfAnalysisSample)(StageArgMiddle);
					var SubstageMiddle = StageMiddle.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
					if (SubstageMiddle)
					{
						SubstageMiddle.SetTipEjectButtonReleaseEvent(this.gameObject);
					}
				}
			}
			break;
			
			case "Guide02UsePipet":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageTutorial Stage = (StageTutorial)(StageArg);
				var Substage = Stage.m_UsePipetScript.GetComponent<SubstageUsePipet>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;

			case "Pipette":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePipette Stage = (StagePipette)(StageArg);
				var Substage = Stage.m_PipetteObj.GetComponent<SubStagePipette>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;
			
			case "StandardBlank":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;
			
			case "Standard01mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;

			case "Standard05mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;

			case "Standard1mg":
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StageAASReferenceMaterials Stage = (StageAASReferenceMaterials)(StageArg);
				var Substage = Stage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;

			case "ReferenceMaterialsDilution" :
			{
				var StageArg = GStageDirector.G.ActiveStage;
				StagePreparationOfReferenceMaterials Stage = (StagePreparationOfReferenceMaterials)(StageArg);
				var Substage = Stage.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
				if (Substage)
				{
					Substage.SetTipEjectButtonReleaseEvent(this.gameObject);
				}
			}
			break;
			
		}
	}
}
