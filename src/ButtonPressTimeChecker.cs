/*
 * Reports how long the mouse is held on this object to the sub-stage of the current story outline.
 * OnMouseDown arms a hold unless the pointer is over UI. While the hold is armed and the left
 * button is down, Update sends one frame's duration each frame. OnMouseUp ends the hold and sends
 * a final event with time 0 and press false. PressTimeEvent picks the receiver from the outline
 * name: four names use StageAASReferenceMaterials sub-stages and "SampleMake" uses
 * StageAASAnalysisSample.
 */
using UnityEngine;

public class ButtonPressTimeChecker : MonoBehaviour
{
    private SubStageAASStandardMaterial m_SubStageAASStandardMaterial;
    /// <summary>
    /// True from a press that began on this object until the next release.
    /// </summary>
    private bool m_PressObject;

    public SubStageAASStandardMaterial SubStageAASStandardMaterial
    {
        set { m_SubStageAASStandardMaterial = value; }
    }

    private void Start()
	{
	}

	private void Update()
	{
		// Each call carries one frame's duration, not the total time held. At 60 fps that is about
		// 0.0167 s per call.
		if (m_PressObject && (Input.GetKey(KeyCode.Mouse0)))
		{
			PressTimeEvent(Time.deltaTime, true);
		}
	}

	private void PressTimeEvent(float pressTime, bool press)
	{
        StoryStage activeStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
        // The outline name decides which cast is made. The active stage must be of the matching
        // stage type, or the explicit cast throws InvalidCastException.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "StandardBlank":
                StageAASReferenceMaterials standardBlankStage = (StageAASReferenceMaterials)activeStage;
                SubStageAASStandardMaterial subStageBlank = standardBlankStage.m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                if ((bool)subStageBlank)
                {
                    subStageBlank.PressTimeEvent(base.gameObject, pressTime, press);
                }
                break;
            case "Standard01mg":
                StageAASReferenceMaterials standard01mgStage = (StageAASReferenceMaterials)activeStage;
                SubStageAASStandard01mg subStage01mg = standard01mgStage.m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if ((bool)subStage01mg)
                {
                    subStage01mg.PressTimeEvent(base.gameObject, pressTime, press);
                }
                break;
            case "Standard05mg":
                StageAASReferenceMaterials standard05mgStage = (StageAASReferenceMaterials)activeStage;
                SubStageAASStandard05mg subStage05mg = standard05mgStage.m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if ((bool)subStage05mg)
                {
                    subStage05mg.PressTimeEvent(base.gameObject, pressTime, press);
                }
                break;
            case "Standard1mg":
                StageAASReferenceMaterials standard1mgStage = (StageAASReferenceMaterials)activeStage;
                SubStageAASStandard1mg subStage1mg = standard1mgStage.m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if ((bool)subStage1mg)
                {
                    subStage1mg.PressTimeEvent(base.gameObject, pressTime, press);
                }
                break;
            case "SampleMake":
                StageAASAnalysisSample analysisSampleStage = (StageAASAnalysisSample)activeStage;
                SubStageAASSampleMake subStageSampleMake = analysisSampleStage.m_SubStageAASSampleMakeObj.GetComponent<SubStageAASSampleMake>();
                if ((bool)subStageSampleMake)
                {
                    subStageSampleMake.PressTimeEvent(base.gameObject, pressTime, press);
                }
                break;
            // Any other outline name sends no event.
            default:
                break;
        }
    }

    private void OnMouseDown()
    {
        // A press that starts over a UI element does not begin a hold.
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        m_PressObject = true;
    }

    private void OnMouseUp()
    {
        // A release over UI is ignored unless a hold is active, so a hold that started on this
        // object always ends when the button is released.
        if (GCameraDirector.IsOverUIObject() && !m_PressObject)
        {
            return;
        }

        // The flag is cleared before the release event is sent. Update therefore stops sending
        // press events from the next frame on.
        m_PressObject = false;
        PressTimeEvent(0f, false);
    }
}
