/*
 * Routes mouse-wheel input over this object's collider to the active sub-stage. While the pointer
 * is over the object and not over UI, the camera director is locked and Update reads the scroll
 * axis each frame. UpdateMouseWheelValue picks the sub-stage from the storyteller's current
 * outline name and passes it this object, the raw value and the direction. Leaving the object or
 * disabling the component unlocks the camera.
 */
using UnityEngine;

public class MouserWheelEventControl : MonoBehaviour
{
	private bool m_MouseOver;
	private bool m_WheelUp;
	
	void Update()
	{
	    if (m_MouseOver && enabled)
	    {
	        UpdateMouseWheelValue(Input.GetAxis("Mouse ScrollWheel"));
	    }
	}

	void OnDisable()
	{
		// The director lookup is checked here, unlike in the mouse handlers, so disabling does not
		// depend on a director being in the scene.
		if (SingleSceneObject<GCameraDirector>.G != null)
	    	SingleSceneObject<GCameraDirector>.G.UnLock();
	}

	void OnMouseEnter()
	{
		if (GCameraDirector.IsOverUIObject())
			return;
		
		m_MouseOver = true;
	    SingleSceneObject<GCameraDirector>.G.Lock();
	}

    /// <summary>
    /// Runs every frame while hovering, so Lock is called repeatedly; it also locks again once the
    /// pointer leaves a UI element lying over this object.
    /// </summary>
    void OnMouseOver()
    {
        if (GCameraDirector.IsOverUIObject())
            return;

        m_MouseOver = true;
    	SingleSceneObject<GCameraDirector>.G.Lock();
    }

    void OnMouseExit()
    {
		m_MouseOver = false;
        SingleSceneObject<GCameraDirector>.G.UnLock();
    }
    
    // 마우스 휠 이벤트 호출
    private void UpdateMouseWheelValue(float wheelValue)
    {
        // A value of zero means no scroll this frame; otherwise m_WheelUp is true for positive and
        // false for negative values.
        if (wheelValue == 0)
            return;

        if (wheelValue > 0)
            m_WheelUp = true;
        if (wheelValue < 0)
            m_WheelUp = false;
        
        // Each case casts the active stage to the stage type for that outline and forwards the
        // scroll to its sub-stage component when present; an unlisted outline name ignores the
        // scroll.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "ReadyInstrument":
                StageAASInstrumentalAnalysis stageAASInstrumentalAnalysis = (StageAASInstrumentalAnalysis)SingleSceneObject<GStageDirector>.G.ActiveStage;
                SubStageAASReadyInstrument SubStageAASReadyInstrument = stageAASInstrumentalAnalysis.m_SubStageReadyInstrumentObj.GetComponent<SubStageAASReadyInstrument>();
                if (SubStageAASReadyInstrument)
                    SubStageAASReadyInstrument.OnWheelScrollEvent(gameObject, wheelValue, m_WheelUp);
                break;
            
            case "LaboratoryArrangement":
                StageAASLaboratoryArrangement stageAASLaboratoryArrangement = (StageAASLaboratoryArrangement)SingleSceneObject<GStageDirector>.G.ActiveStage;
                SubStageAASLaboratoryArrangement SubStageAASLaboratoryArrangement = stageAASLaboratoryArrangement.m_SubStageLaboratoryArrangementObj.GetComponent<SubStageAASLaboratoryArrangement>();
                if (SubStageAASLaboratoryArrangement)
			        SubStageAASLaboratoryArrangement.OnWheelScrollEvent(gameObject, wheelValue, m_WheelUp);
                break;
            
            case "AASExamInstrumentalAnalysis":
                StageAASPracticeInstrumentalAnalysis stageAASPracticeInstrumentalAnalysis = (StageAASPracticeInstrumentalAnalysis)SingleSceneObject<GStageDirector>.G.ActiveStage;
                SubstageAASExamInstrumentalAnalysis SubstageAASExamInstrumentalAnalysis = stageAASPracticeInstrumentalAnalysis.m_SubStageAASExamInstrumentalAnalysisObj.GetComponent<SubstageAASExamInstrumentalAnalysis>();
                if (SubstageAASExamInstrumentalAnalysis)
				    SubstageAASExamInstrumentalAnalysis.OnWheelScrollEvent(gameObject, wheelValue, m_WheelUp);
                break;
                
            case "AASExamArrangement":
                StageAASPracticeArrangement stageAASPracticeArrangement = (StageAASPracticeArrangement)SingleSceneObject<GStageDirector>.G.ActiveStage;
                SubstageAASExamArrangement SubstageAASExamArrangement = stageAASPracticeArrangement.m_SubstageAASExamArrangementObj.GetComponent<SubstageAASExamArrangement>();
                if (SubstageAASExamArrangement)
                    SubstageAASExamArrangement.OnWheelScrollEvent(gameObject, wheelValue, m_WheelUp);
                break;
        }
	}
}
