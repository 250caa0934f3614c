/*
 * Forwards string events to the sub-stage script that should react to them. EventString reads the
 * active stage and the current story outline name, then checks the event string. If the outline
 * accepts that event, it casts the stage to the stage class that owns the sub-stage object and
 * calls CompletedAni on that object's component with the same string. Events the current outline
 * does not list are ignored.
 */
using GC.Event;
using UnityEngine;
using UnityEngine.UI;
using GC.UI;


public class AASReceiveAnimationEvent : MonoBehaviour
{

    /// <summary>
    /// Two checks decide the target. The outer switch picks a sub-stage by outline name, and the
    /// inner switch accepts only that outline's event names. An unknown outline or an unlisted
    /// event falls through with no effect.
    /// </summary>
    public void EventString(string eventString)
    {
        // 현재 Stage 정보 가져오기
        StoryStage stage = GStageDirector.G.ActiveStage;     // Stage Info.

        Debug.Log(" ### AASReceiveAnimationEvent EventString eventString = " + eventString);
        // This line assumes an active stage exists, because stage.name is read before any routing
        // takes place.
        Debug.Log(" ### AASReceiveAnimationEvent stage name = " + stage.name);

        // Stage 정보별 SubStageScript로 접근하기
        switch (GStoryteller.G.m_StoryOutlineName)
        {
            // Each outline case casts the active stage to a specific stage class. A cast to the
            // wrong class throws InvalidCastException, so the outline name and the active stage
            // type must match.
            case "StandardBlank":
                switch (eventString)
                {
                    // The same event name, such as the nitric acid cap one, is accepted by several
                    // outlines. Only the outline switch decides which sub-stage receives it.
                    case "OpenNitrcAcidCapComplete":
                    case "OpenFlaskBlankCapComplete":
                        var refBlankScript = ((StageAASReferenceMaterials)stage).m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                        // Unity's bool conversion is false when GetComponent found nothing, so a
                        // missing component skips the call instead of throwing.
                        if (refBlankScript)
                        {
                            refBlankScript.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "Standard01mg":
                switch (eventString)
                {
                    case "OpenNitrcAcidCapComplete":
                    case "OpenFlask01mgCapComplete":
                    // The zinc cap event is accepted by the 0.1, 0.5 and 1 mg standards but not by
                    // StandardBlank.
                    case "OpenZincCapComplete":
                        var ref01Script = ((StageAASReferenceMaterials)stage).m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                        if (ref01Script)
                        {
                            ref01Script.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "Standard05mg":
                switch (eventString)
                {
                    case "OpenNitrcAcidCapComplete":
                    case "OpenFlask05mgCapComplete":
                    case "OpenZincCapComplete":
                        var ref05Script = ((StageAASReferenceMaterials)stage).m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                        if (ref05Script)
                        {
                            ref05Script.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "Standard1mg":
                switch (eventString)
                {
                    case "OpenNitrcAcidCapComplete":
                    case "OpenFlask1mgCapComplete":
                    case "OpenZincCapComplete":
                        var ref1Script = ((StageAASReferenceMaterials)stage).m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                        if (ref1Script)
                        {
                            ref1Script.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            // CalibrationCurve and SampleMeasurement both cast to StageAASInstrumentalAnalysis but
            // read different sub-stage objects. The exam outline below uses its own stage class.
            // All three accept only the bottle line up and down events.
            case "CalibrationCurve":
                switch (eventString)
                {
                    case "AASBottleLineUpComplete":
                    case "AASBottleLineDownComplete":
                        var curveScript = ((StageAASInstrumentalAnalysis)stage).m_SubStageCalibrationCurveObj.GetComponent<SubStageAASCalibrationCurve>();
                        if (curveScript)
                        {
                            curveScript.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "SampleMeasurement":
                switch (eventString)
                {
                    case "AASBottleLineUpComplete":
                    case "AASBottleLineDownComplete":
                        var measurementScript = ((StageAASInstrumentalAnalysis)stage).m_SubStageSampleMeasurementObj.GetComponent<SubStageAASSampleMeasurement>();
                        if (measurementScript)
                        {
                            measurementScript.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case "AASExamInstrumentalAnalysis":
                switch (eventString)
                {
                    case "AASBottleLineUpComplete":
                    case "AASBottleLineDownComplete":
                        var examScript = ((StageAASPracticeInstrumentalAnalysis)stage).m_SubStageAASExamInstrumentalAnalysisObj.GetComponent<SubstageAASExamInstrumentalAnalysis>();
                        if (examScript)
                        {
                            examScript.CompletedAni(eventString);
                        }
                        break;
                    default:
                        break;
                }
                break;
            // Outline names not listed here produce no call.
            default:
                break;
        }

    }
}
