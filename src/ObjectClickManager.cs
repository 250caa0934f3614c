/*
 * Routes a mouse press on a laboratory object to the component that runs the current sub-stage,
 * chosen by GStoryteller's story outline name. For the first six outlines, the manager objects
 * arrive through write-only properties, and the call is skipped while the matching one is
 * unassigned. The AAS, laboratory-check and safety-wearing outlines instead fetch the active stage
 * from GStageDirector and read its sub-stage object. The clicked object itself is passed along, so
 * the receiving component decides what the click means. Presses over UI and outline names not
 * listed do nothing.
 */
using UnityEngine;

/** !
 * @brief 분석사실수행평가에 클릭 이벤트 처리.
 */
public class ObjectClickManager : MonoBehaviour {
    private GameObject m_ChemicalsCheckManageObj = null;
    private GameObject m_GlasswareCheckManageObj = null;
    private GameObject m_SafetyKitCheckManageObj = null;
    private GameObject m_DoorCheckManageObj = null;
    private GameObject m_SafetyEquipmentManageObj = null;
    private GameObject m_BeakerFlaskUsageObj = null;

    /// <summary>
    /// The setters are the only way to fill these fields. With no getters, the stored objects are
    /// read only inside OnMouseDown.
    /// </summary>
    public GameObject ChemicalsCheckManageObj {
        set { m_ChemicalsCheckManageObj = value; }
    }

    public GameObject GlasswareCheckManageObj {
        set { m_GlasswareCheckManageObj = value; }
    }

    public GameObject SafetyKitCheckManageObj {
        set { m_SafetyKitCheckManageObj = value; }
    }

    public GameObject DoorCheckManageObj {
        set { m_DoorCheckManageObj = value; }
    }

    public GameObject SafetyEquipmentManageObj {
        set { m_SafetyEquipmentManageObj = value; }
    }

    public GameObject BeakerFlaskUsageObj {
        set { m_BeakerFlaskUsageObj = value; }
    }

    public void OnMouseDown()
    {
		if (GCameraDirector.IsOverUIObject())
			return;

        // The cases compare exact strings, so an outline name spelled any other way falls through
        // with no action.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
        case "ChemicalsCheck":
            if(m_ChemicalsCheckManageObj != null) {
                // The component is fetched on every press rather than stored, so it is read from
                // whatever the manager object holds at that moment.
                SubstageChemicalsCheck script   = m_ChemicalsCheckManageObj.GetComponent<SubstageChemicalsCheck>();
                script.DescribeSelectedSample(gameObject);
            }
            break;
        case "GlasswareCheck":
            if(m_GlasswareCheckManageObj != null) {
                SubstageGlasswareCheck script   = m_GlasswareCheckManageObj.GetComponent<SubstageGlasswareCheck>();
                script.EnlargeSelectedGlassware(gameObject);
            }
            break;
        case "SafetyKitCheck":
            if(m_SafetyKitCheckManageObj != null) {
                SubstageSafetyKitCheck script   = m_SafetyKitCheckManageObj.GetComponent<SubstageSafetyKitCheck>();
                // In the OPEN_DOOR state a click opens the door with the clicked object. In any
                // other state the same click describes the clicked equipment.
                if(script.CurrentState == SubstageSafetyKitCheck.SubstageState.OPEN_DOOR)
                    script.RotateDoor(gameObject, true);
                else
                    script.DescribeSafetyEquipment(gameObject);
            }
            break;
        case "DoorOpenCheck":
            if(m_DoorCheckManageObj != null) {
                SubstageDoorCheck script    = m_DoorCheckManageObj.GetComponent<SubstageDoorCheck>();
                // Here, and for SafetyEquipment below, a click only rotates the clicked door, and
                // the flag passed is always true.
                script.RotateDoor(gameObject, true);
            }
            break;
        case "SafetyEquipment":
            if(m_SafetyEquipmentManageObj != null) {
                SubstageSafetyEquipmentWearing script   = m_SafetyEquipmentManageObj.GetComponent<SubstageSafetyEquipmentWearing>();
                script.RotateDoor(gameObject, true);
            }
            break;
        // 유리기구 사용법
        case "BeakerFlaskUsage":
            if (m_BeakerFlaskUsageObj != null) {
                SubstageMassflaskUsage script = m_BeakerFlaskUsageObj.GetComponent<SubstageMassflaskUsage>();
                script.OnClickEvent(gameObject);
            }
            break;
        case "AASLaboratoryCheck":
            // The active stage is cast with as, so it must be the AAS laboratory-check stage while
            // this outline runs. The if on the component uses Unity's bool conversion, which is
            // false for a missing or destroyed component.
            var aasLaboratoryCheckStage     = SingleSceneObject<GStageDirector>.G.ActiveStage as StageAASPracticeLaboratoryCheck;
            var aasLaboratoryCheckSubstage  = aasLaboratoryCheckStage.m_SubStageAASLaboratoryCheckObj.GetComponent<SubstageAASLaboratoryCheck>();
            if(aasLaboratoryCheckSubstage) {
                aasLaboratoryCheckSubstage.OnClickEvent(gameObject);
            }
            break;
        case "AASSafetyWearing":
            var aasSafetyWearingStage       = SingleSceneObject<GStageDirector>.G.ActiveStage as StageAASPracticeSafetyWearingCheck;
            var aasSafetyWearingSubstage    = aasSafetyWearingStage.m_SubStageAASSafetyWearingObj.GetComponent<SubstageAASSafetyWearing>();
            if(aasSafetyWearingSubstage) {
                aasSafetyWearingSubstage.OnClickEvent(gameObject);
            }
            break;
        case "LaboratoryCheck":
            // Two story types share this outline name. The content story type picks the stage and
            // sub-stage classes, and any other type ignores the click.
            if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                var practiceSafetyWearingCheckSubstage    = SingleSceneObject<GStageDirector>.G.ActiveStage as StagePracticeLaboratoryCheck;
                var practiceLaboratoryCheckSubstage     = practiceSafetyWearingCheckSubstage.m_SubStageLaboratoryCheckObj.GetComponent<SubstageLaboratoryCheck>();
                if(practiceLaboratoryCheckSubstage) {
                    practiceLaboratoryCheckSubstage.OnClickEvent(gameObject);
                }
            }
            else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE) {
                var practiceSafetyWearingCheckSubstage    = SingleSceneObject<GStageDirector>.G.ActiveStage as StageFTIRPracticeLaboratoryCheck;
                var practiceLaboratoryCheckSubstage     = practiceSafetyWearingCheckSubstage.m_SubStageLaboratoryCheckObj.GetComponent<SubstageFTIRPracticeLaboratoryCheck>();
                if(practiceLaboratoryCheckSubstage) {
                    practiceLaboratoryCheckSubstage.OnClickEvent(gameObject);
                }
            }
            break;
        case "SafetyWearing":
            // The same story-type split applies here. Both branches call OnClickEvent on a
            // SubstageFTIRPracticeSafetyWearing component and read it from the stage class that
            // matches the story type.
            if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                var practiceSafetyWearingCheckSubstage  = SingleSceneObject<GStageDirector>.G.ActiveStage as StagePracticeSafetyWearingCheck;
                var practiceSafetyWearingSubstage       = practiceSafetyWearingCheckSubstage.m_SubStageSafetyWearingObj.GetComponent<SubstageFTIRPracticeSafetyWearing>();
                if(practiceSafetyWearingSubstage) {
                    practiceSafetyWearingSubstage.OnClickEvent(gameObject);
                }
            }
            else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE) {
                var practiceSafetyWearingCheckSubstage  = SingleSceneObject<GStageDirector>.G.ActiveStage as StageFTIRPracticeSafetyWearingCheck;
                var practiceSafetyWearingSubstage       = practiceSafetyWearingCheckSubstage.m_SubStageSafetyWearingObj.GetComponent<SubstageFTIRPracticeSafetyWearing>();
                if(practiceSafetyWearingSubstage) {
                    practiceSafetyWearingSubstage.OnClickEvent(gameObject);
                }
            }
            break;
        }
    }
}
