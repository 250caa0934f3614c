/*
 * Detects double clicks on an object and, when the second press is released, asks the current
 * sub-stage to have the object worn. OnMouseDown classifies each press as a single or double click
 * and stores the result in m_ClickType. OnMouseUp reads that value and calls ProcessObjectAction
 * only for a double click. ProcessObjectAction then dispatches on the story outline name.
 */
using UnityEngine;

public class ObjectDoubleClickManager : MonoBehaviour {
    private GameObject m_SafetyEquipmentManageObj = null;

    public GameObject SafetyEquipmentManageObj {
        set { m_SafetyEquipmentManageObj = value; }
    }

    private int m_ClickCount    = 0;
    private float m_LastClickTime = 0.0f;
    private const float DOUBLECLICK_INTERVAL    = 0.5f;

    public enum ClickType {
        Click,
        DoubleClick,
    }
    /// <summary>
    /// Holds the result of the latest press until the next one, and OnMouseUp reads it.
    /// </summary>
    private ClickType   m_ClickType;

    public void OnMouseDown()
    {
        if (GCameraDirector.IsOverUIObject())
            return;

        m_ClickCount++;
        // Trace: a press at 2.0 s gives count 1, a Click, and last time 2.0. A press at 2.3 s
        // gives count 2 and 0.3 < 0.5, a DoubleClick, and both counters reset, so a third press
        // starts over as a Click. A second press after 0.5 s stays a Click and updates the time,
        // but the count stays above 1, so the next press within 0.5 s of it counts as a double
        // click.
        if (m_ClickCount > 1 && Time.time - m_LastClickTime < DOUBLECLICK_INTERVAL) {
            m_ClickCount    = 0;
            m_LastClickTime = 0;
            m_ClickType     = ClickType.DoubleClick;
        } else {
            m_LastClickTime = Time.time;
            m_ClickType     = ClickType.Click;
        }
    }

    public void OnMouseUp()
    {
        if (GCameraDirector.IsOverUIObject())
            return;
        
        if(m_ClickType == ClickType.DoubleClick)
            ProcessObjectAction();
    }

    // 착용, 사용
    private void ProcessObjectAction()
    {
        // Only three outline names lead to wearing. For "SafetyWearing" the content story type
        // picks the stage class, and other types do nothing.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
        case "SafetyEquipment":
            if(m_SafetyEquipmentManageObj != null) {
                SubstageSafetyEquipmentWearing script   = m_SafetyEquipmentManageObj.GetComponent<SubstageSafetyEquipmentWearing>();
                script.WearingObject(gameObject, true);
            }
            break;
        case "AASSafetyWearing":
            var aasSafetyWearingStage       = SingleSceneObject<GStageDirector>.G.ActiveStage as StageAASPracticeSafetyWearingCheck;
            var aasSafetyWearingSubstage    = aasSafetyWearingStage.m_SubStageAASSafetyWearingObj.GetComponent<SubstageAASSafetyWearing>();
            if(aasSafetyWearingSubstage) {
                aasSafetyWearingSubstage.WearingObject(gameObject, true);
            }
            break;
        case "SafetyWearing":
            if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                var practiceSafetyWearingCheckSubstage  = SingleSceneObject<GStageDirector>.G.ActiveStage as StagePracticeSafetyWearingCheck;
                var practiceSafetyWearingSubstage       = practiceSafetyWearingCheckSubstage.m_SubStageSafetyWearingObj.GetComponent<SubstageFTIRPracticeSafetyWearing>();
                if(practiceSafetyWearingSubstage) {
                    practiceSafetyWearingSubstage.WearingObject(gameObject, true);
                }
            }
            else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE) {
                var practiceSafetyWearingCheckSubstage  = SingleSceneObject<GStageDirector>.G.ActiveStage as StageFTIRPracticeSafetyWearingCheck;
                var practiceSafetyWearingSubstage       = practiceSafetyWearingCheckSubstage.m_SubStageSafetyWearingObj.GetComponent<SubstageFTIRPracticeSafetyWearing>();
                if(practiceSafetyWearingSubstage) {
                    practiceSafetyWearingSubstage.WearingObject(gameObject, true);
                }
            }
			break;
        }
    }
}
