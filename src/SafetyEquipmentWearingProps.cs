/*
 * Passes story commands to SubstageSafetyEquipmentWearing on the same GameObject, which Start
 * caches. Each PropsPlayActor call first replaces the substage's done callback, then runs the step
 * named by the command: opening the kit doors or highlighting one piece of equipment. Each of
 * those steps calls the stored callback before returning, and the substage calls it again later
 * when the doors finish opening or the right item is worn.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class SafetyEquipmentWearingProps : StageProps
{
    private SubstageSafetyEquipmentWearing m_SafetyKitEquipmentWearingScript;

    /////////////////////////////////////////////////////////////////////////
    // Constructor
    /////////////////////////////////////////////////////////////////////////

    public SafetyEquipmentWearingProps()
    {

    }

    /////////////////////////////////////////////////////////////////////////
    // Property
    /////////////////////////////////////////////////////////////////////////

    /////////////////////////////////////////////////////////////////////////
    // Implementation
    /////////////////////////////////////////////////////////////////////////

    void Start()
    {
        m_SafetyKitEquipmentWearingScript = gameObject.GetComponent<SubstageSafetyEquipmentWearing>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("SafetyEquipment Wearing Custom Props PlayActor");

        // Must precede the switch, because every case below calls the callback before returning.
        m_SafetyKitEquipmentWearingScript.SetCallback(done);

        // Only these five exact strings do anything; any other string leaves the new callback
        // stored but uncalled.
        switch (playActor.CustomCommand)
        {
            case "Open SafetyKit":
                m_SafetyKitEquipmentWearingScript.OpenDoor();
                break;
            case "Highlight Suit":
                m_SafetyKitEquipmentWearingScript.HighlightSuit();
                break;
            case "Highlight Goggle":
                m_SafetyKitEquipmentWearingScript.HighlightGoggle();
                break;
            case "Highlight Globe":
                m_SafetyKitEquipmentWearingScript.HighlightGlobe();
                break;
            case "Highlight Mask":
                m_SafetyKitEquipmentWearingScript.HighlightMask();
                break;
            default:
                break;
        }
    }
}
