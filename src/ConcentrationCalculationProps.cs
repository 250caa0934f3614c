/*
 * Relays story commands to the SubstageConcentrationCalculation component on the same GameObject.
 * Start caches the component. PropsPlayActor hands it the story's done callback before calling
 * SelectSTCManager or StartSTC for the matching command, so completion is reported by the substage
 * rather than here.
 */
using UnityEngine;
using SmartLocalization;
using StoryMaker;
using UnityEngine.Events;
using HighlightingSystem;
using DG.Tweening;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ConcentrationCalculationProps : StageProps
{
    private SubstageConcentrationCalculation m_SubstageScript;

    /////////////////////////////////////////////////////////////////////////
    // Constructor
    /////////////////////////////////////////////////////////////////////////

    public ConcentrationCalculationProps()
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
        m_SubstageScript = gameObject.GetComponent<SubstageConcentrationCalculation>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        // Stored even when the command matches no case; nothing here then invokes it.
        m_SubstageScript.SetCallback(done);

        // Exact string match; any other command is ignored.
        switch (playActor.CustomCommand)
        {
            case "Select STC Manager":
                m_SubstageScript.SelectSTCManager();
                break;
            case "Start STC":
                m_SubstageScript.StartSTC();
                break;
            default:
                break;
        }
    }
}
