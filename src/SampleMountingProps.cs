/*
 * Relays story commands to a SubstageSampleMounting on the same GameObject: each PropsPlayActor
 * call registers the completion callback, then maps the command string to one substage method.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SampleMountingProps : StageProps
{
    bool m_InteractionMode = true;

    SubstageSampleMounting m_SubstageScript;

    /// <summary>
    /// Caches the sibling component; PropsPlayActor depends on it, so this must run first and the
    /// component must exist on this GameObject.
    /// </summary>
    void Start()
    {
        m_SubstageScript = gameObject.GetComponent<SubstageSampleMounting>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");
        // The done callback is handed to the substage before the switch and is never invoked here,
        // so finishing the action is left to the substage.
        m_SubstageScript.SetCallback(done);

        switch (playActor.CustomCommand)
        {
            case "Move Blank To Cuvette":
                m_SubstageScript.OpenBlankFlaskCap();
                break;
            case "Move 5ppm To Cuvette":
                m_SubstageScript.Open5ppmFlaskCap();
                break;
            case "Move 10ppm To Cuvette":
                m_SubstageScript.Open10ppmFlaskCap();
                break;
            case "Move 15ppm To Cuvette":
                m_SubstageScript.Open15ppmFlaskCap();
                break;
            case "Move Sample To Cuvette":
                m_SubstageScript.OpenSampleFlaskCap();
                break;
            case "View Warning Message":
                m_SubstageScript.ViewWarningMessage();
                break;
            case "Open Spectrometer Cover":
                m_SubstageScript.OpenSpectrometerCover();
                break;
            case "Move BlankCuvette To Spectrometer":
                m_SubstageScript.MoveBlankCuvetteToSpectrometer();
                break;
            // Unrecognized commands do nothing, yet the callback set above stays registered.
            default:
                break;
        }
    }
}
