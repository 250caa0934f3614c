/*
 * Turns holds and releases on a pipette plunger button into first-stop and second-stop events.
 * OnMouseDown restarts a hold timer, and Update adds each frame's time to it. Once the hold lasts
 * over one second, Update sends one stop event chosen by the pipette's current status. OnMouseUp
 * may send the matching release event and always clears the hold. For every query and event, the
 * current story outline name selects the sub-stage to use, from the "StandardBlank",
 * "Standard01mg", "Standard05mg", "Standard1mg" or "Pipette" outlines, and this button's
 * GameObject is passed along.
 */
using UnityEngine;

public class PipetPlungerButtonControl : MonoBehaviour
{
	/// <summary>
	/// Read only in OnMouseUp. Update uses its own literal one-second threshold.
	/// </summary>
	private float m_catchTime = 1f;
	/// <summary>
	/// Holds the last status read, so GetPipetStatus returns the earlier value when no sub-stage
	/// answers.
	/// </summary>
	private Pipette_Stat m_PipetState;
	private StoryStage m_CurrentStage;
	/// <summary>
	/// Despite its name, this counts seconds since the latest press. OnMouseDown and OnMouseUp
	/// reset it to 0, and Update adds Time.deltaTime every frame, pressed or not.
	/// </summary>
	private float m_lastClickTime;
	private bool m_mouseDown;
	/// <summary>
	/// Allows one stop event per hold. A FirstStop release sets it back to false, and nothing else
	/// in this class does.
	/// </summary>
	private bool m_IsSendEvent;

    private SubStageAASStandardMaterial m_SubStageAASStandardMaterial;
    private SubStagePipette m_SubStagePipetteObj;

    public SubStageAASStandardMaterial SubStageAASStandardMaterial
    {
        set { m_SubStageAASStandardMaterial = value; }
    }

    public SubStagePipette SubStagePipette
    {
        set { m_SubStagePipetteObj = value; }
    }

    private void Update()
	{
		// Runs every frame, so the value only means "time held" while m_mouseDown is true.
		m_lastClickTime += Time.deltaTime;
		// Example: pressed at 60 fps, the timer passes 1 s after about 61 frames, about 1.017 s.
		// Setting m_IsSendEvent in the cases below stops repeats on later frames of the same hold.
		if (m_mouseDown && m_lastClickTime > 1f && !m_IsSendEvent)
		{
			switch (GetPipetStatus())
			{
			// From the resting state, a long hold pushes the plunger to the first stop.
			case Pipette_Stat.None:
				m_IsSendEvent = true;
				SetFirstStopSelectedPipette();
				break;
			// Already at the first stop, so a longer hold sends nothing until a release moves the
			// status on.
			case Pipette_Stat.FirstStop:
				break;
			// After the first release, a second long hold sends the second-stop event.
			case Pipette_Stat.ReleasePosition:
				m_IsSendEvent = true;
				SetSecondStopSelectedPipette();
				break;
			// Already at the second stop, so a hold sends nothing more.
			case Pipette_Stat.SecondStop:
				break;
			}
		}
	}

	private void OnMouseDown()
	{
		// A press over UI leaves the timer and the held flag unchanged.
		if (!GCameraDirector.IsOverUIObject())
		{
			m_lastClickTime = 0f;
			m_mouseDown = true;
		}
	}

	private void OnMouseUp()
	{
		if (!GCameraDirector.IsOverUIObject())
		{
			if (Time.time - m_lastClickTime > m_catchTime)
			{
				// The release event is chosen from the pipette's status at release time, not from
				// the hold length.
				switch (GetPipetStatus())
				{
				case Pipette_Stat.None:
					break;
				// Clearing the flag lets the next long hold send the second-stop event.
				case Pipette_Stat.FirstStop:
					m_IsSendEvent = false;
					SetFirstReleasePositionSetPipette();
					break;
				case Pipette_Stat.ReleasePosition:
					break;
				case Pipette_Stat.SecondStop:
					// m_IsSendEvent stays true here, so after this release only a FirstStop
					// release could clear it again.
					SetSecondReleasePositionSetPipette();
					break;
				}
			}
		}
		// Cleared even when no release event is sent, so a short click or a release over UI never
		// leaves the plunger counting as held.
		m_mouseDown = false;
		m_lastClickTime = 0f;
	}

	/// <summary>
	/// Reads the status from whichever sub-stage the outline names. The "Pipette" outline uses
	/// SubStagePipette.GetPipetteStatus; every other branch uses GetPipetStatus.
	/// </summary>
	private Pipette_Stat GetPipetStatus()
	{
        // Fetched again on every call, so a stage switch by the director takes effect straight
        // away.
        m_CurrentStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "StandardBlank":
                StageAASReferenceMaterials standardBlankStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandardMaterial subStageBlank = standardBlankStage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                // Unity's bool conversion is false for a missing or destroyed component. In that
                // case the cached status is kept.
                if ((bool)subStageBlank)
                {
                    m_PipetState = subStageBlank.GetPipetStatus();
                }
                break;
            case "Standard01mg":
                StageAASReferenceMaterials standard01mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard01mg subStage01mg = standard01mgStage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if ((bool)subStage01mg)
                {
                    m_PipetState = subStage01mg.GetPipetStatus();
                }
                break;
            case "Standard05mg":
                StageAASReferenceMaterials standard05mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard05mg subStage05mg = standard05mgStage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if ((bool)subStage05mg)
                {
                    m_PipetState = subStage05mg.GetPipetStatus();
                }
                break;
            case "Standard1mg":
                StageAASReferenceMaterials standard1mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard1mg subStage1mg = standard1mgStage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if ((bool)subStage1mg)
                {
                    m_PipetState = subStage1mg.GetPipetStatus();
                }
                break;
            case "Pipette":
                StagePipette pipetteStage = (StagePipette)m_CurrentStage;
                SubStagePipette subStagePipette = pipetteStage.m_PipetteObj.GetComponent<SubStagePipette>();
                if ((bool)subStagePipette)
                {
                    m_PipetState = subStagePipette.GetPipetteStatus();
                }
                break;
            // Other outline names query no sub-stage, so the method returns whatever status was
            // last stored.
            default:
                break;
        }
        return m_PipetState;
	}

	/// <summary>
	/// Sends the first-stop event to the sub-stage named by the outline and passes this button's
	/// GameObject.
	/// </summary>
	private void SetFirstStopSelectedPipette()
	{
		m_CurrentStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
        // The four Standard outlines cast the active stage to StageAASReferenceMaterials, and
        // "Pipette" casts it to StagePipette. Each cast must match the running stage.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "StandardBlank":
                StageAASReferenceMaterials standardBlankStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandardMaterial subStageBlank = standardBlankStage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                if ((bool)subStageBlank)
                {
                    subStageBlank.SetFirstStopSelectedPipette(base.gameObject);
                }
                break;
            case "Standard01mg":
                StageAASReferenceMaterials standard01mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard01mg subStage01mg = standard01mgStage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if ((bool)subStage01mg)
                {
                    subStage01mg.SetFirstStopSelectedPipette(base.gameObject);
                }
                break;
            case "Standard05mg":
                StageAASReferenceMaterials standard05mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard05mg subStage05mg = standard05mgStage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if ((bool)subStage05mg)
                {
                    subStage05mg.SetFirstStopSelectedPipette(base.gameObject);
                }
                break;
            case "Standard1mg":
                StageAASReferenceMaterials standard1mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard1mg subStage1mg = standard1mgStage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if ((bool)subStage1mg)
                {
                    subStage1mg.SetFirstStopSelectedPipette(base.gameObject);
                }
                break;
            case "Pipette":
                StagePipette pipetteStage = (StagePipette)m_CurrentStage;
                SubStagePipette subStagePipette = pipetteStage.m_PipetteObj.GetComponent<SubStagePipette>();
                if ((bool)subStagePipette)
                {
                    subStagePipette.SetFirstStopSelectedPipette(base.gameObject);
                }
                break;
            // Unknown outline names send nothing.
            default:
                break;
        }
    }

	/// <summary>
	/// Sends the release after the first stop. It is called from OnMouseUp when the status is
	/// FirstStop, with the same outline-based routing.
	/// </summary>
	private void SetFirstReleasePositionSetPipette()
	{
		m_CurrentStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "StandardBlank":
                StageAASReferenceMaterials standardBlankStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandardMaterial subStageBlank = standardBlankStage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                if ((bool)subStageBlank)
                {
                    subStageBlank.SetFirstReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Standard01mg":
                StageAASReferenceMaterials standard01mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard01mg subStage01mg = standard01mgStage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if ((bool)subStage01mg)
                {
                    subStage01mg.SetFirstReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Standard05mg":
                StageAASReferenceMaterials standard05mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard05mg subStage05mg = standard05mgStage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if ((bool)subStage05mg)
                {
                    subStage05mg.SetFirstReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Standard1mg":
                StageAASReferenceMaterials standard1mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard1mg subStage1mg = standard1mgStage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if ((bool)subStage1mg)
                {
                    subStage1mg.SetFirstReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Pipette":
                StagePipette pipetteStage = (StagePipette)m_CurrentStage;
                SubStagePipette subStagePipette = pipetteStage.m_PipetteObj.GetComponent<SubStagePipette>();
                if ((bool)subStagePipette)
                {
                    subStagePipette.SetFirstReleasePositionSetPipette(base.gameObject);
                }
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Sends the second-stop event. It is called from Update after a long hold while the status is
	/// ReleasePosition.
	/// </summary>
	private void SetSecondStopSelectedPipette()
	{
		m_CurrentStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "StandardBlank":
                StageAASReferenceMaterials standardBlankStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandardMaterial subStageBlank = standardBlankStage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                if ((bool)subStageBlank)
                {
                    subStageBlank.SetSecondStopSelectedPipette(base.gameObject);
                }
                break;
            case "Standard01mg":
                StageAASReferenceMaterials standard01mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard01mg subStage01mg = standard01mgStage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if ((bool)subStage01mg)
                {
                    subStage01mg.SetSecondStopSelectedPipette(base.gameObject);
                }
                break;
            case "Standard05mg":
                StageAASReferenceMaterials standard05mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard05mg subStage05mg = standard05mgStage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if ((bool)subStage05mg)
                {
                    subStage05mg.SetSecondStopSelectedPipette(base.gameObject);
                }
                break;
            case "Standard1mg":
                StageAASReferenceMaterials standard1mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard1mg subStage1mg = standard1mgStage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if ((bool)subStage1mg)
                {
                    subStage1mg.SetSecondStopSelectedPipette(base.gameObject);
                }
                break;
            case "Pipette":
                StagePipette pipetteStage = (StagePipette)m_CurrentStage;
                SubStagePipette subStagePipette = pipetteStage.m_PipetteObj.GetComponent<SubStagePipette>();
                if ((bool)subStagePipette)
                {
                    subStagePipette.SetSecondStopSelectedPipette(base.gameObject);
                }
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Sends the final release. It is called from OnMouseUp when the status is SecondStop.
	/// </summary>
	private void SetSecondReleasePositionSetPipette()
	{
		m_CurrentStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
        // Only the outlines listed below route the event; any other name does nothing.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "StandardBlank":
                StageAASReferenceMaterials standardBlankStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandardMaterial subStageBlank = standardBlankStage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                if ((bool)subStageBlank)
                {
                    subStageBlank.SetSecondReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Standard01mg":
                StageAASReferenceMaterials standard01mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard01mg subStage01mg = standard01mgStage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if ((bool)subStage01mg)
                {
                    subStage01mg.SetSecondReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Standard05mg":
                StageAASReferenceMaterials standard05mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard05mg subStage05mg = standard05mgStage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if ((bool)subStage05mg)
                {
                    subStage05mg.SetSecondReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Standard1mg":
                StageAASReferenceMaterials standard1mgStage = (StageAASReferenceMaterials)m_CurrentStage;
                SubStageAASStandard1mg subStage1mg = standard1mgStage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if ((bool)subStage1mg)
                {
                    subStage1mg.SetSecondReleasePositionSetPipette(base.gameObject);
                }
                break;
            case "Pipette":
                StagePipette pipetteStage = (StagePipette)m_CurrentStage;
                SubStagePipette subStagePipette = pipetteStage.m_PipetteObj.GetComponent<SubStagePipette>();
                if ((bool)subStagePipette)
                {
                    subStagePipette.SetSecondReleasePositionSetPipette(base.gameObject);
                }
                break;
            default:
                break;
        }
    }
}
