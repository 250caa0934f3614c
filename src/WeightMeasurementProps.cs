/*
 * Translates weighing-exercise story commands into calls on SubStageWeightMeasurement, which lives
 * on the same GameObject and is cached in Start. Each call passes one of that component's own
 * public objects (dish, spoon, sample, power and zero buttons, sample cap) back to it. A bool
 * argument picks the direction, such as on or off, or open or close. The done callback is handed
 * over first, so completion is reported by those methods.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;
using HighlightingSystem;
using DG.Tweening;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeightMeasurementProps : StageProps
{
    private SubStageWeightMeasurement m_WeightMeasurementScript;

    /////////////////////////////////////////////////////////////////////////
    // Constructor
    /////////////////////////////////////////////////////////////////////////

    public WeightMeasurementProps()
    {

    }

    /////////////////////////////////////////////////////////////////////////
    // Property
    /////////////////////////////////////////////////////////////////////////

    bool m_InteractionMode = true;

    /////////////////////////////////////////////////////////////////////////
    // Implementation
    /////////////////////////////////////////////////////////////////////////

    void Start()
    {
        m_WeightMeasurementScript = gameObject.GetComponent<SubStageWeightMeasurement>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        // Stored for every command, including those with empty cases below; for those, nothing
        // here calls it.
        m_WeightMeasurementScript.SetCallback(done);

        switch (playActor.CustomCommand)
        { 
            // The "Move ... To Table" commands each place one object with DeployObj(obj, true).
            case "Move Dish To Table":
                m_WeightMeasurementScript.DeployObj(m_WeightMeasurementScript.m_Dish,true);
                break;
            case "Move Spoon To Table":
                m_WeightMeasurementScript.DeployObj(m_WeightMeasurementScript.m_Spoon, true);
                break;
            case "Move Potassium To Table":
                m_WeightMeasurementScript.DeployObj(m_WeightMeasurementScript.m_Sample, true);
                break;
            // Power on and off reuse one method, with the bool picking the state.
            case "On MicroScalePowerButton":
                m_WeightMeasurementScript.PowerOnOffMicroScale(m_WeightMeasurementScript.m_PowerButton, true);
                break;
            case "Off MicroScalePowerButton":
                m_WeightMeasurementScript.PowerOnOffMicroScale(m_WeightMeasurementScript.m_PowerButton, false);
                break;
            case "Click Dish":
                m_WeightMeasurementScript.DishMoveToMicroScale(m_WeightMeasurementScript.m_Dish, true);
                break;
            // "Click WeighingPlate", "Click Potassium" and "Move Spoon To Dish On WeighingPlate"
            // call nothing, so their callbacks are stored but not invoked here.
            case "Click WeighingPlate":
                break;
            case "Click ZeroButton":
                m_WeightMeasurementScript.ClickZeroButton(m_WeightMeasurementScript.m_ZeroButton, true);
                break;
            // Opening and closing share OpenCloseSampleCap, with the bool choosing which.
            case "Open Sample_Cap":
                m_WeightMeasurementScript.OpenCloseSampleCap(m_WeightMeasurementScript.m_Sample_Cap, true);
                break;
            case "Close Sample_Cap":
                m_WeightMeasurementScript.OpenCloseSampleCap(m_WeightMeasurementScript.m_Sample_Cap, false);
                break;
            case "Click Spoon":
                // The spoon steps go to the sample on "Click Spoon" and to the dish on "Click
                // Spoon On Sample".
                m_WeightMeasurementScript.SpoonMoveToSample(m_WeightMeasurementScript.m_Spoon, true);
                break;
            case "Click Potassium":
                break;
            case "Click Spoon On Sample":
                m_WeightMeasurementScript.SpoonMoveToDish(m_WeightMeasurementScript.m_Spoon, true);
                break;
            case "Move Spoon To Dish On WeighingPlate":
                break;
            default:
                break;
        }
    }
}
