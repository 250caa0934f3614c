/*
 * Forwards story commands from the StoryMaker player to the SubstageAbsorbanceMeasurement
 * component on the same GameObject. Start caches that component. PropsPlayActor then stores the
 * story's done callback on it and picks one substage method by the command string, and that method
 * reports completion through the stored callback.
 */
using UnityEngine;
using SmartLocalization;
using StoryMaker;
using UnityEngine.Events;
using HighlightingSystem;
using DG.Tweening;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AbsorbanceMeasurementProps : StageProps
{
    private SubstageAbsorbanceMeasurement m_SubstageScript;

    /////////////////////////////////////////////////////////////////////////
    // Constructor
    /////////////////////////////////////////////////////////////////////////

    public AbsorbanceMeasurementProps()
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
        m_SubstageScript = gameObject.GetComponent<SubstageAbsorbanceMeasurement>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        // The callback is stored before the switch so the chosen substage method can call it. For
        // an unmatched command it is still stored, but this class never calls it.
        m_SubstageScript.SetCallback(done);

        // Cases match exact, case-sensitive strings from the story data, so a renamed command
        // falls to default and does nothing.
        switch (playActor.CustomCommand)
        {
            case "Select Communication Mode":
                m_SubstageScript.MoveCameraPanel();
                break;
            case "Select Auto Zero":
                m_SubstageScript.ExecuteAnalysisProgram();
                break;
            case "Select Measure":
                m_SubstageScript.SelectMeasure();
                break;
            default:
                break;
        }
    }
}
