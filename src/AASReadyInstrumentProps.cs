/*
 * Forwards instrument-preparation storyboard commands to the SubStageAASReadyInstrument component
 * on the same GameObject, cached in Start. PropsPlayActor gives that component the done callback
 * before dispatching, so the substage, not this method, signals completion. Unrecognized commands
 * do nothing.
 */
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using StoryMaker;

public class AASReadyInstrumentProps : StageProps {

    private SubStageAASReadyInstrument m_SubStageControlScript;

 
    #region CUSTOM COMMAND 콜백 함수

    private void Start() {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASReadyInstrument>();
    }       
    #endregion

    public override void Resotre() {
        
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
        Debug.LogWarning("AASReadyInstrumentProps Custom Props PlayActor = " + playActor.CustomCommand);

        // Skipped when Start found no component on this GameObject.
        if (m_SubStageControlScript) {
            m_SubStageControlScript.SetCallback(done);
        }

        switch (playActor.CustomCommand) {
            
            case "Open AcetyleneGas Valve":
                m_SubStageControlScript.OpenAcetyleneGasValve();
                break;

            case "Power On":
                m_SubStageControlScript.PowerOn();
                break;

            // The command for checking the lamp is carried out by opening the zinc lamp door.
            case "Check Zinc Lamp":
                m_SubStageControlScript.OpenZincLampDoor();
                break;

            case "Fire PowerOn":
                m_SubStageControlScript.FireOn();
                break;


            default:
                break;
        }
    }
}
