/*
 * Forwards method-setting storyboard commands to the SubStageAASSettingMethod component on the
 * same GameObject, cached in Start. PropsPlayActor registers done with that component before
 * dispatching, so completion comes from the substage. Each of the three known commands maps to one
 * substage method, and any other string is ignored.
 */
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using StoryMaker;

public class AASSettingMethodProps : StageProps {

    private SubStageAASSettingMethod m_SubStageControlScript;

    #region CUSTOM COMMAND 콜백 함수

    private void Start() {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASSettingMethod>();
    }       
    #endregion

    public override void Resotre() {
        
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
        Debug.LogWarning("AASSettingMethodProps Custom Props PlayActor = " + playActor.CustomCommand);

        // Skipped if Start found no component on this GameObject.
        if (m_SubStageControlScript) {
            m_SubStageControlScript.SetCallback(done);
        }
                
        switch (playActor.CustomCommand) {
            case "Setting Method Start":
                m_SubStageControlScript.SettingMethodStart();
                break;

            case "Click Worksheet Button":
                m_SubStageControlScript.ClickWorksheetButton();
                break;

            case "Input Setting":
                m_SubStageControlScript.InputMethodSetting();
                break;

            default:
                break;
        }
    }

   
}
