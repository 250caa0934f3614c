/*
 * Forwards sample-measurement storyboard commands to the SubStageAASSampleMeasurement component on
 * the same GameObject, cached in Start. PropsPlayActor passes done to that component first, then
 * dispatches on the exact command string. Unknown commands do nothing, and done is not called
 * here.
 */
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using StoryMaker;

public class AASSampleMeasurementProps : StageProps {

    private SubStageAASSampleMeasurement m_SubStageControlScript;

    #region CUSTOM COMMAND 콜백 함수

    private void Start() {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASSampleMeasurement>();
    }       
    #endregion

    public override void Resotre() {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
        Debug.LogWarning("AASSampleMeasurementProps Custom Props PlayActor = " + playActor.CustomCommand);

        if (m_SubStageControlScript) {
            m_SubStageControlScript.SetCallback(done);
        }
      
        switch (playActor.CustomCommand) {
            case "Sample Blank Measurement":
                m_SubStageControlScript.StartMeasurement();
                break;

            case "Move SampleBlank To AAS":
                m_SubStageControlScript.MoveDefaultBottleToTable();
                break;

            // The first, second and third sample commands all call MoveAASFlaskToTable with no
            // argument, so they are indistinguishable from this class.
            case "Move SampleFirst To AAS":
                m_SubStageControlScript.MoveAASFlaskToTable();
                break;

            case "Move SampleSecond To AAS":
                m_SubStageControlScript.MoveAASFlaskToTable();
                break;

            case "Move SampleThird To AAS":
                m_SubStageControlScript.MoveAASFlaskToTable();
                break;

            // Entering the sample weight is handled by switching the substage to its labels tab.
            case "Input SampleWeight":
                m_SubStageControlScript.SelectLabelsTab();          
                break;

            default:
                break;
        }
    }
}
