/*
 * Routes a mouse click on this object to the OnClickEvent handler of the substage that matches the
 * current story outline. The outline name from GStoryteller selects which stage type
 * GStageDirector's active stage is cast to and which of that stage's substage objects is read; the
 * substage component on that object receives the clicked GameObject. Several outlines share a
 * stage type and differ only in the substage field read. Unknown outline names are ignored.
 */
using UnityEngine;

public class PracticeObjectClickControl : MonoBehaviour
{
    /// <summary>
    /// Assigned from outside through the write-only properties below, which have no getters.
    /// </summary>
    private GameObject m_SubStageAASReferenceMaterialsObj;
    private GameObject m_SubStagePreparationOfAnalysisSampleObj;
    private GameObject m_SubStageSampleMountingObj;
    private GameObject m_SubStageAbsorbanceMeasurementObj;
    private GameObject m_SubStageLaboratoryArrangementsObj;

    public GameObject ReferenceMaterialsObj
    {
        set { m_SubStageAASReferenceMaterialsObj = value; }
    }

    public GameObject AnalysisSampleObj
    {
        set { m_SubStagePreparationOfAnalysisSampleObj = value; }
    }

    public GameObject SampleMountingObj
    {
        set { m_SubStageSampleMountingObj = value; }
    }

    public GameObject AbsorbanceMeasurementObj
    {
        set { m_SubStageAbsorbanceMeasurementObj = value; }
    }

    public GameObject LaboratoryArrangementsObj
    {
        set { m_SubStageLaboratoryArrangementsObj = value; }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnMouseDown()
    {
        // Clicks over UI, or while this component is disabled, are ignored.
        if (GCameraDirector.IsOverUIObject())
            return;

        if (!this.enabled)
            return;

        // Names must match exactly, e.g. LaboratoryArrangement here differs from the
        // LaboratoryArrangements outline handled by the cap control.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "PreparationOfReferenceMaterials":
                var tA = SingleSceneObject<GStageDirector>.G.ActiveStage;
                // A direct cast: if the active stage is not the type this outline expects it
                // throws InvalidCastException; a missing or destroyed substage component only
                // skips the call.
                var a = ((StagePracticePreparationOfReferenceMaterials)tA).m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if (a)
                {
                    a.OnClickEvent(this.gameObject);
                }
                break;
            // The four standard outlines all cast to StageAASReferenceMaterials and pick the
            // substage per standard, e.g. Standard05mg reads m_SubStageStandard05mgObj and calls
            // SubStageAASStandard05mg.OnClickEvent with this object.
            case "StandardBlank":
                var tB = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var b = ((StageAASReferenceMaterials)tB).m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                if (b)
                {
                    b.OnClickEvent(this.gameObject);
                }
                break;
            case "Standard01mg":
                var tC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var c = ((StageAASReferenceMaterials)tC).m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                if (c)
                {
                    c.OnClickEvent(this.gameObject);
                }
                break;
            case "Standard05mg":
                var tD = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var d = ((StageAASReferenceMaterials)tD).m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                if (d)
                {
                    d.OnClickEvent(this.gameObject);
                }
                break;
            case "Standard1mg":
                var tE = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var e = ((StageAASReferenceMaterials)tE).m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                if (e)
                {
                    e.OnClickEvent(this.gameObject);
                }
                break;
            // The three sample outlines share StageAASAnalysisSample, each reading its own
            // substage object.
            case "SampleWeight":
                var tF = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var f = ((StageAASAnalysisSample)tF).m_SubStageAASSampleWeightObj.GetComponent<SubStageAASSampleWeight>();
                if (f)
                {
                    f.OnClickEvent(this.gameObject);
                }
                break;
            case "SampleDissolution":
                var tG = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var g = ((StageAASAnalysisSample)tG).m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>();
                if (g)
                {
                    g.OnClickEvent(this.gameObject);
                }
                break;
            case "SampleMake":
                var tH = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var h = ((StageAASAnalysisSample)tH).m_SubStageAASSampleMakeObj.GetComponent<SubStageAASSampleMake>();
                if (h)
                {
                    h.OnClickEvent(this.gameObject);
                }
                break;
            // ReadyInstrument, CalibrationCurve and SampleMeasurement share
            // StageAASInstrumentalAnalysis in the same way.
            case "ReadyInstrument":
                var tI = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var i = ((StageAASInstrumentalAnalysis)tI).m_SubStageReadyInstrumentObj.GetComponent<SubStageAASReadyInstrument>();
                if (i)
                {
                    i.OnClickEvent(this.gameObject);
                }
                break;
            case "CalibrationCurve":
                var tJ = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var j = ((StageAASInstrumentalAnalysis)tJ).m_SubStageCalibrationCurveObj.GetComponent<SubStageAASCalibrationCurve>();
                if (j)
                {
                    j.OnClickEvent(this.gameObject);
                }
                break;
            case "SampleMeasurement":
                var tK = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var k = ((StageAASInstrumentalAnalysis)tK).m_SubStageSampleMeasurementObj.GetComponent<SubStageAASSampleMeasurement>();
                if (k)
                {
                    k.OnClickEvent(this.gameObject);
                }
                break;
            // LaboratoryArrangement has its own stage type and one substage object, with no
            // story-type check.
            case "LaboratoryArrangement":
                var tL = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var l = ((StageAASLaboratoryArrangement)tL).m_SubStageLaboratoryArrangementObj.GetComponent<SubStageAASLaboratoryArrangement>();
                if (l)
                {
                    l.OnClickEvent(this.gameObject);
                }
                break;
            default:
                break;

        }
    }
}
