/*
 * Routes a mouse click on this move-position object to the substage script of whatever step is
 * running, so that substage can react to which spot was clicked. OnMouseDown drops clicks that
 * land on UI or arrive while the component is disabled, then reads the story outline name from the
 * GStoryteller singleton. That name, and for some outlines the ActiveContentStoryType from the
 * PelraRixManager singleton, picks the class the GStageDirector's ActiveStage is cast to and which
 * of its substage objects supplies the component. The clicked gameObject goes to that component's
 * OnMovePositionClickEvent; outline names with no case do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovePositionClickControl : MonoBehaviour
{
	/// <summary>
	/// Unity calls this when the collider on this object is pressed with the mouse; the whole
	/// dispatch happens inside this one call and nothing is kept between clicks.
	/// </summary>
	public void OnMouseDown()
	{

        
        // Keeps a click on a UI element drawn over this object from also counting as a move click.
        if (GCameraDirector.IsOverUIObject())
            return;


        // With enabled set to false the marker is inert: the click returns here before any stage
        // lookup.
        if (this.enabled == false)
            return;

        // The outline name chooses the branch, and it must agree with the kind of stage
        // ActiveStage holds, since each branch uses a direct cast that throws InvalidCastException
        // when the stage is of another class.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            // The AAS outlines each map to exactly one practice stage class and substage field,
            // with no story type check.
            case "AASLaboratoryCheck":
                {
                    // The stage is read fresh on each click, so the same marker follows whichever
                    // stage is active when it is pressed.
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // GetComponent runs on the stage's substage object at click time; if that
                    // object carries no component of the asked type the result is null.
                    var sub = ((StageAASPracticeLaboratoryCheck)mActiveStage).m_SubStageAASLaboratoryCheckObj.GetComponent<SubstageAASLaboratoryCheck>();
                    // Unity's bool conversion of a component is false for a missing or destroyed
                    // one, so in that case the click is simply ignored.
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            // Same pattern as above, with the reference-materials practice stage and its own
            // substage field and component class.
            case "AASExamReferenceMaterials":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASPracticeReferenceMaterials)mActiveStage).m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "AASExamAnalysisSamples":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASPracticeAnalysisSamples)mActiveStage).m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "AASExamInstrumentalAnalysis":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASPracticeInstrumentalAnalysis)mActiveStage).m_SubStageAASExamInstrumentalAnalysisObj.GetComponent<SubstageAASExamInstrumentalAnalysis>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "AASExamArrangement":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASPracticeArrangement)mActiveStage).m_SubstageAASExamArrangementObj.GetComponent<SubstageAASExamArrangement>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            // The LaboratoryCheck outline is shared by two content types, each with its own stage
            // and substage classes.
            case "LaboratoryCheck":
                {
                    // PRACTICE and FTIR_PRACTICE are told apart by the content story type; any
                    // other story type leaves the click unhandled for this outline.
                    if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        var sub = ((StagePracticeLaboratoryCheck)mActiveStage).m_SubStageLaboratoryCheckObj.GetComponent<SubstageLaboratoryCheck>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                    else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        var sub = ((StageFTIRPracticeLaboratoryCheck)mActiveStage).m_SubStageLaboratoryCheckObj.GetComponent<SubstageFTIRPracticeLaboratoryCheck>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                }
                break;
            case "PreparationOfReferenceMaterials":
                {
                    // This practice stage exposes its substage through the generic m_SubStageObj
                    // field rather than a named one.
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StagePracticePreparationOfReferenceMaterials)mActiveStage).m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                {
                    // For this outline EXERCISE and PRACTICE select different stage classes and
                    // substage fields; other story types do nothing.
                    if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        var sub = ((StagePreparationOfAnalysisSample)mActiveStage).m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                    else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        // The PRACTICE stage again uses the generic m_SubStageObj field, unlike
                        // the EXERCISE stage's m_AnalysisSampleObj.
                        var sub = ((StagePracticePreparationOfAnalysisSample)mActiveStage).m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                }
                break;
            case "SpectroscopyExperiment":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StagePracticeSpectroscopyExperiment)mActiveStage).m_SubStageObj.GetComponent<SubstagePracticeSpectroscopyExperiment>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "LaboratoryArrangements":
                {
                    // Four story types share the LaboratoryArrangements outline; EXERCISE,
                    // FTIR_EXERCISE, PRACTICE and FTIR_PRACTICE are tested in that order and only
                    // the first match dispatches.
                    if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        var sub = ((StageLaboratoryArrangements)mActiveStage).m_LaboratoryArrangementsObj.GetComponent<SubstageLaboratoryArrangements>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                    else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        var sub = ((StageFTIRLaboratoryArrangements)mActiveStage).m_LaboratoryArrangementsObj.GetComponent<SubstageFTIRLaboratoryArrangements>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                    else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        // Only the PRACTICE stage here reads m_SubStageObj; the other three read a
                        // field named m_LaboratoryArrangementsObj on their own stage classes.
                        var sub = ((StagePracticeLaboratoryArrangements)mActiveStage).m_SubStageObj.GetComponent<SubstagePracticeLaboratoryArrangements>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                    else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE)
                    {
                        var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                        var sub = ((StageFTIRPracticeLaboratoryArrangements)mActiveStage).m_LaboratoryArrangementsObj.GetComponent<SubstageFTIRPracticeLaboratoryArrangements>();
                        if (sub)
                            sub.OnMovePositionClickEvent(gameObject);
                    }
                }
                break;
            case "TestResiduesClear":
                {
                    // This outline is served by the StageLaboratoryCheck stage through its
                    // m_ERCleanupObj substage object.
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageLaboratoryCheck)mActiveStage).m_ERCleanupObj.GetComponent<SubstageExperimentResidueCleanup>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            // The four standard outlines, StandardBlank through Standard1mg, all expect a
            // StageAASReferenceMaterials stage; each reads a different substage object and
            // component class from it.
            case "StandardBlank":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASReferenceMaterials)mActiveStage).m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "Standard01mg":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASReferenceMaterials)mActiveStage).m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "Standard05mg":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASReferenceMaterials)mActiveStage).m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "Standard1mg":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASReferenceMaterials)mActiveStage).m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "SampleWeight":
                {
                    // SampleWeight expects a StageAASAnalysisSample stage and its sample-weight
                    // substage object.
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageAASAnalysisSample)mActiveStage).m_SubStageAASSampleWeightObj.GetComponent<SubStageAASSampleWeight>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            // Weight and the three reference-material outlines after it all cast to
            // StagePreparationOfReferenceMaterials and differ only in the substage field and
            // component type.
            case "Weight":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StagePreparationOfReferenceMaterials)mActiveStage).m_WeightObj.GetComponent<SubStageWeightMeasurement>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "ReferenceMaterial1000mg":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StagePreparationOfReferenceMaterials)mActiveStage).m_ReferenceMaterial1000mgObj.GetComponent<SubStageReferenceMaterial1000mg>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "ReferenceMaterial100mg":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StagePreparationOfReferenceMaterials)mActiveStage).m_ReferenceMaterial100mgObj.GetComponent<SubStageReferenceMaterial100mg>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "ReferenceMaterialsDilution":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StagePreparationOfReferenceMaterials)mActiveStage).m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            // The tutorial outlines from here to the end all cast to StageTutorial, each reaching
            // its own script object on that stage.
            case "Toolbar01Move":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // The component is looked up on the stage's m_AuxiliaryToobarScript object, as
                    // the other tutorial cases do with their script fields.
                    var sub = ((StageTutorial)mActiveStage).m_AuxiliaryToobarScript.GetComponent<SubstageAuxiliaryToolbar>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "Guide01ClickNClick":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageTutorial)mActiveStage).m_ClickNClickScript.GetComponent<SubstageClickNClick>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "Guide04UseDistilledWater":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageTutorial)mActiveStage).m_UseDistilledWaterScript.GetComponent<SubstageUseDistilledWater>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
            case "Guide05UseHotPlate":
                {
                    var mActiveStage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var sub = ((StageTutorial)mActiveStage).m_UseHotPlateScript.GetComponent<SubstageUseHotPlate>();
                    if (sub)
                        sub.OnMovePositionClickEvent(gameObject);
                }
                break;
        }
    }
}
