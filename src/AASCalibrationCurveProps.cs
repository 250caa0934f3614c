/*
 * Forwards calibration-curve storyboard commands to the SubStageAASCalibrationCurve component on
 * the same GameObject, which Start caches. PropsPlayActor first hands the completion callback to
 * that component, then dispatches on the exact command text. It never invokes done itself, so
 * finishing the step is left to the substage. Commands not listed fall through to default and do
 * nothing.
 */
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using StoryMaker;

public class AASCalibrationCurveProps : StageProps {

    private SubStageAASCalibrationCurve m_SubStageControlScript;

    #region CUSTOM COMMAND 콜백 함수

    private void Start() {

        m_SubStageControlScript = gameObject.GetComponent<SubStageAASCalibrationCurve>();
    }       
    #endregion

    public override void Resotre() {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
        Debug.LogWarning("AASCalibrationCurveProps Custom Props PlayActor = " + playActor.CustomCommand);

        if (m_SubStageControlScript) {
            m_SubStageControlScript.SetCallback(done);
        }

        switch (playActor.CustomCommand) {
            case "STD Blank Measurement":
                m_SubStageControlScript.StartMeasurement();
                break;

            case "Move STDBlank To AAS":
                m_SubStageControlScript.MoveDefaultBottleToTable();
                break;

            case "Move STD01mg To AAS":
                m_SubStageControlScript.MoveAASFlaskToTable();
                break;

            // The 0.1, 0.5 and 1 mg standard commands all call MoveAASFlaskToTable with no
            // argument, so the three cases behave identically from this class.
            case "Move STD05mg To AAS":
                m_SubStageControlScript.MoveAASFlaskToTable();
                break;

            case "Move STD1mg To AAS":
                m_SubStageControlScript.MoveAASFlaskToTable();
                break;

            case "Confirm CalibrationCurve":
                m_SubStageControlScript.ConfirmCalibrationCurve();
                break;

            default:
                break;
        }
    }
}
