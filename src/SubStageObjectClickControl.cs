/*
 * Routes a mouse click on this object to the sub-stage controller that matches the storyteller's
 * current outline name. Callers inject sub-stage GameObjects through write-only setters.
 * OnMouseDown reads GStoryteller's m_StoryOutlineName, picks one case, fetches that case's
 * component and calls its OnClickEvent with this GameObject. Other cases, including every AAS
 * case, ignore the injected fields and reach their controller through GStageDirector's active
 * stage, cast to a concrete stage type. Clicks over UI, or while the component is disabled, are
 * dropped before the switch runs.
 */
using UnityEngine;

/// <summary>
/// Sits on a clickable scene object. Holds no state besides the injected references, so its
/// behaviour depends only on which setters were called and on the current outline name.
/// </summary>
public class SubStageObjectClickControl : MonoBehaviour
{
    /// <summary>
    /// Each reference is expected to carry one specific sub-stage component. While a field stays
    /// null, its outline case does nothing.
    /// </summary>
    private GameObject m_SubStagePipetteObj = null; //微量加樣器
    private GameObject m_SubStageMicroScaleObj = null; //微量天平
    private GameObject m_SubStageHotPlateObj = null; //加熱板
    private GameObject m_SubStageWeightMeasurementObj = null; //秤重
    private GameObject m_SubStageReferenceMaterial1000mgObj = null; //1000ppm標準品(1g/L)
    private GameObject m_SubStageReferenceMaterial100mgObj = null; //100ppm標準品(0.1g/L)
    private GameObject m_SubStageColorReagentObj = null; //發色劑(37mgK4[Fe(CN)6]·3H2O/L)
    private GameObject m_SubStageReferenceMaterialDilutionObj = null; //標準品稀釋
    private GameObject m_SubStageAASReferenceMaterialsObj = null;   //缸內對照品
    private GameObject m_SubStagePreparationOfAnalysisSampleObj = null; //分析樣品前處理
    private GameObject m_SubStageSampleMountingObj = null;              //分析樣品前處理---試樣夾取
    private GameObject m_SubStageAbsorbanceMeasurementObj = null; //吸光度測量
    private GameObject m_SubStageLaboratoryArrangementsObj = null; //分析前的實驗儀器整理
    /// <summary>
    /// The setters have no getters, so only OnMouseDown reads these references. Assigning null
    /// turns the matching case back into a no-op.
    /// </summary>
    public GameObject PipetteObj { set { m_SubStagePipetteObj = value; } }
    public GameObject MicroScaleObj { set { m_SubStageMicroScaleObj = value; } }
    public GameObject HotPlateObj { set { m_SubStageHotPlateObj = value; } }
    public GameObject WeightMeasurementObj { set { m_SubStageWeightMeasurementObj = value; } }
    public GameObject ReferenceMaterial1000mgObj { set { m_SubStageReferenceMaterial1000mgObj = value; } }
    public GameObject ReferenceMaterial100mgObj { set { m_SubStageReferenceMaterial100mgObj = value; } }
    public GameObject ColorReagentObj { set { m_SubStageColorReagentObj = value; } }
    public GameObject ReferenceMaterialDilutionObj { set { m_SubStageReferenceMaterialDilutionObj = value; } }
    public GameObject ReferenceMaterialsObj { set { m_SubStageAASReferenceMaterialsObj = value; } }
    public GameObject AnalysisSampleObj { set { m_SubStagePreparationOfAnalysisSampleObj = value; } }
    public GameObject SampleMountingObj { set { m_SubStageSampleMountingObj = value; } }
    public GameObject AbsorbanceMeasurementObj { set { m_SubStageAbsorbanceMeasurementObj = value; } }
    public GameObject LaboratoryArrangementsObj { set { m_SubStageLaboratoryArrangementsObj = value; } }
    /// <summary>
    /// Unity calls this when the collider on this object is pressed. The clicked object's own
    /// GameObject is what each controller receives.
    /// </summary>
    private void OnMouseDown()
    {//點擊動作

        // Checked first, so a click that lands on a UI overlay is never passed to the scene object
        // behind it.
        if (GCameraDirector.IsOverUIObject())//是否點到UI
        {
            return;
        }

        // Returns before dispatching while the component is disabled, so toggling enabled switches
        // click routing off and on.
        if (!enabled)
            return;

        // The match is an exact, case-sensitive string comparison, and a name with no case does
        // nothing. For example, outline "HotPlate" with m_SubStageHotPlateObj set calls
        // SubStageHotPlate.OnClickEvent(this gameObject), while "hotplate" is ignored.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {

            case "Pipette":
                // Only the field is null-checked. The assigned object must carry a SubStagePipette
                // component, because comp is used without a check. The same rule applies to every
                // injected-field case below.
                if (m_SubStagePipetteObj != null)
                {
                    SubStagePipette comp = m_SubStagePipetteObj.GetComponent<SubStagePipette>();
                    // Passes the clicked object, not the controller's own object, so one
                    // controller can tell apart the many objects that share this script.
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "MicroScale":
                if (m_SubStageMicroScaleObj != null)
                {
                    SubStageMicroScale comp = m_SubStageMicroScaleObj.GetComponent<SubStageMicroScale>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "HotPlate":
                if (m_SubStageHotPlateObj != null)
                {
                    SubStageHotPlate comp = m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            // The braces scope the local names, so stage and comp can be declared again in later
            // cases.
            case "FumeHood":
                {
                    // There is no injected field for this case. The controller is found through
                    // the active stage instead.
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // The "as" cast gives null when the active stage is not a StageFumeHood, and
                    // the field access would then throw. This case therefore requires that stage
                    // to be active.
                    SubStageFumeHood comp = (stage as StageFumeHood).m_FumeHoodObj.GetComponent<SubStageFumeHood>();
                    // Unity's bool conversion is false for a missing or destroyed component, so a
                    // stage object without SubStageFumeHood is skipped quietly.
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "Weight":
                if (m_SubStageWeightMeasurementObj != null)
                {
                    SubStageWeightMeasurement comp = m_SubStageWeightMeasurementObj.GetComponent<SubStageWeightMeasurement>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "ReferenceMaterial1000mg":
                if (m_SubStageReferenceMaterial1000mgObj != null)
                {
                    SubStageReferenceMaterial1000mg comp = m_SubStageReferenceMaterial1000mgObj.GetComponent<SubStageReferenceMaterial1000mg>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "ReferenceMaterial100mg":
                if (m_SubStageReferenceMaterial100mgObj != null)
                {
                    SubStageReferenceMaterial100mg comp = m_SubStageReferenceMaterial100mgObj.GetComponent<SubStageReferenceMaterial100mg>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "ColorReagent":
                if (m_SubStageColorReagentObj != null)
                {
                    SubstageColorReagent comp = m_SubStageColorReagentObj.GetComponent<SubstageColorReagent>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "ReferenceMaterialsDilution":
                if (m_SubStageReferenceMaterialDilutionObj != null)
                {
                    SubstageReferenceMaterialsDilution comp = m_SubStageReferenceMaterialDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                if (m_SubStagePreparationOfAnalysisSampleObj != null)
                {
                    SubstagePreparationOfAnalysisSample comp = m_SubStagePreparationOfAnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "SampleMounting":
                // Clicks in this outline are handled only when the active content story type is
                // EXERCISE. In any other story type they are ignored, even if the field is set.
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE)
                {
                    if (m_SubStageSampleMountingObj != null)
                    {
                        SubstageSampleMounting comp = m_SubStageSampleMountingObj.GetComponent<SubstageSampleMounting>();
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "SpectroscopyExperiment":
                // This case runs only for FTIR_EXERCISE content. It requires the active stage to
                // be a StageFTIRSpectroscopyExperiment; otherwise the cast yields null and the
                // field access fails.
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE)
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageFTIRSpectroscopyExperiment comp = (stage as StageFTIRSpectroscopyExperiment).m_SubStageObj.GetComponent<SubstageFTIRSpectroscopyExperiment>();

                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "AbsorbanceMeasurement":
                if (m_SubStageAbsorbanceMeasurementObj != null)
                {
                    SubstageAbsorbanceMeasurement comp = m_SubStageAbsorbanceMeasurementObj.GetComponent<SubstageAbsorbanceMeasurement>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            case "LaboratoryArrangements":
                if (m_SubStageLaboratoryArrangementsObj != null)
                {
                    SubstageLaboratoryArrangements comp = m_SubStageLaboratoryArrangementsObj.GetComponent<SubstageLaboratoryArrangements>();
                    comp.OnClickEvent(gameObject);
                }
                break;
            //============= AAS =============
            case "StandardBlank":
                {
                    // Every AAS case follows the same pattern, with a different stage type.
                    // StandardBlank through Standard1mg need StageAASReferenceMaterials,
                    // SampleWeight through SampleMake need StageAASAnalysisSample, and
                    // ReadyInstrument through SampleMeasurement need StageAASInstrumentalAnalysis.
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // The blank uses the SubStageAASStandardMaterial component rather than a
                    // blank-specific type.
                    SubStageAASStandardMaterial comp = (stage as StageAASReferenceMaterials).m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "Standard01mg":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandard01mg comp = (stage as StageAASReferenceMaterials).m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "Standard05mg":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandard05mg comp = (stage as StageAASReferenceMaterials).m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "Standard1mg":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandard1mg comp = (stage as StageAASReferenceMaterials).m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "SampleWeight":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // The three sample cases read different fields of the same
                    // StageAASAnalysisSample, so each step needs its own object assigned on that
                    // stage.
                    SubStageAASSampleWeight comp = (stage as StageAASAnalysisSample).m_SubStageAASSampleWeightObj.GetComponent<SubStageAASSampleWeight>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "SampleDissolution":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleDissolution comp = (stage as StageAASAnalysisSample).m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "SampleMake":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleMake comp = (stage as StageAASAnalysisSample).m_SubStageAASSampleMakeObj.GetComponent<SubStageAASSampleMake>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "ReadyInstrument":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // The instrument, calibration and measurement steps share one stage cast and
                    // differ only in the field and component they read.
                    SubStageAASReadyInstrument comp = (stage as StageAASInstrumentalAnalysis).m_SubStageReadyInstrumentObj.GetComponent<SubStageAASReadyInstrument>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "CalibrationCurve":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASCalibrationCurve comp = (stage as StageAASInstrumentalAnalysis).m_SubStageCalibrationCurveObj.GetComponent<SubStageAASCalibrationCurve>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "SampleMeasurement":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleMeasurement comp = (stage as StageAASInstrumentalAnalysis).m_SubStageSampleMeasurementObj.GetComponent<SubStageAASSampleMeasurement>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            // This singular "LaboratoryArrangement" is a separate case from the plural
            // "LaboratoryArrangements" above. It reaches the AAS controller through
            // StageAASLaboratoryArrangement, not the injected field.
            case "LaboratoryArrangement":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASLaboratoryArrangement comp = (stage as StageAASLaboratoryArrangement).m_SubStageLaboratoryArrangementObj.GetComponent<SubStageAASLaboratoryArrangement>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
            case "AASExamReferenceMaterials":
                {
                    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // The exam outline is served by StageAASPracticeReferenceMaterials. That stage
                    // must be active when this name is current.
                    SubstageAASExamReferenceMaterials comp = (stage as StageAASPracticeReferenceMaterials).m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                    if (comp)
                    {
                        comp.OnClickEvent(gameObject);
                    }
                }
                break;
        }

    }
}
