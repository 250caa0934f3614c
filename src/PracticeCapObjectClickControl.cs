/*
 * Routes a mouse click on this object to the cap-click handler of the substage that belongs to the
 * current story outline. The handler is found by reading the outline name from GStoryteller,
 * casting GStageDirector's active stage to the stage type expected for that outline, and taking
 * the substage component from that stage's substage object. The clicked GameObject is passed on so
 * the substage can tell which cap was pressed. Outline names not listed are ignored.
 */
using UnityEngine;

public class PracticeCapObjectClickControl : MonoBehaviour
{
    private float m_LaboratoryScaleFactor = 0f;
    // Start is called before the first frame update

    private void Start()
    {
        // Requires an object named Laboratory in the scene when Start runs; its x scale is stored
        // here.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
    }

    private void OnMouseDown()
    {
        // Clicks that land on UI over the object are ignored.
        if (GCameraDirector.IsOverUIObject())
            return;

        // Clicks are also ignored while this component is disabled.
        if (!this.enabled)
            return;

        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "PreparationOfReferenceMaterials":
                // The direct cast assumes the active stage matches the outline name and throws
                // InvalidCastException otherwise; the Unity bool test below skips the call when
                // the substage component is missing or destroyed.
                var tA = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var a = ((StagePracticePreparationOfReferenceMaterials)tA).m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if (a)
                {
                    a.OnCapClickEvent(this.gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                var tB = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var b = ((StagePracticePreparationOfAnalysisSample)tB).m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                if (b)
                {
                    b.OnCapClickEvent(this.gameObject);
                }
                break;
            case "SpectroscopyExperiment":
                var tC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var c = ((StagePracticeSpectroscopyExperiment)tC).m_SubStageObj.GetComponent<SubstagePracticeSpectroscopyExperiment>();
                if (c)
                {
                    c.OnCapClickEvent(this.gameObject);
                }
                break;
            case "LaboratoryArrangements":
                // This outline has two stage types: EXERCISE uses the arrangement stage and its
                // arrangement object, PRACTICE uses the practice stage and its substage object;
                // any other story type does nothing.
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE)
                {
                    var tD = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var d = ((StageLaboratoryArrangements)tD).m_LaboratoryArrangementsObj.GetComponent<SubstageLaboratoryArrangements>();
                    if (d)
                    {
                        d.OnCapClickEvent(this.gameObject);
                    }
                }
                else
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                {
                    var tD = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var d = ((StagePracticeLaboratoryArrangements)tD).m_SubStageObj.GetComponent<SubstagePracticeLaboratoryArrangements>();
                    if (d)
                    {
                        d.OnCapClickEvent(this.gameObject);
                    }
                }
                break;
            // The AAS exam outlines each read a differently named substage field from their own
            // stage type.
            case "AASExamReferenceMaterials":
                var tE = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var e = ((StageAASPracticeReferenceMaterials)tE).m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                if (e)
                {
                    e.OnCapClickEvent(this.gameObject);
                }
                break;
            case "AASExamAnalysisSamples":
                var tF = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var f = ((StageAASPracticeAnalysisSamples)tF).m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();
                if (f)
                {
                    f.OnCapClickEvent(this.gameObject);
                }
                break;
            case "AASExamInstrumentalAnalysis":
                var tG = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var g = ((StageAASPracticeInstrumentalAnalysis)tG).m_SubStageAASExamInstrumentalAnalysisObj.GetComponent<SubstageAASExamInstrumentalAnalysis>();
                if (g)
                {
                    g.OnCapClickEvent(this.gameObject);
                }
                break;
            case "AASExamArrangement":
                var tH = SingleSceneObject<GStageDirector>.G.ActiveStage;
                var h = ((StageAASPracticeArrangement)tH).m_SubstageAASExamArrangementObj.GetComponent<SubstageAASExamArrangement>();
                if (h)
                {
                    h.OnCapClickEvent(this.gameObject);
                }
                break;
            default:
                break;

        }
    }
}
