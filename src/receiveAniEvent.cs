/*
 * Receives string-argument animation events, which Unity calls by method name so the method can
 * stay private. The two potassium cap event strings are forwarded unchanged to the
 * weight-measurement script's CompletedAni, and any other string is ignored.
 */
using UnityEngine;
using Useful;
using SmartLocalization;

public class receiveAniEvent : MonoBehaviour {

    public SubStageMicroScale script;
    public SubStageWeightMeasurement m_SubStageWeightMeasurementScript;

    private void AnimationEventString(string entStart) {
        switch (entStart) {
            case "OpenPotassiumCap":
                m_SubStageWeightMeasurementScript.CompletedAni(entStart);
                break;
            case "ClosePotassiumCap":
                m_SubStageWeightMeasurementScript.CompletedAni(entStart);
                break;
            default:
                break;
        }
    }

}
