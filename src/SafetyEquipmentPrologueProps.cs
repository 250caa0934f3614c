/*
 * Connects the story player to the prologue substage. Start caches SubstageSafetyEquipmentPrologue
 * from the same GameObject. The "Show Prologue" command stores the done callback and opens the
 * prologue panels, and the panel's close or cancel button later triggers that callback.
 */
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;
using HighlightingSystem;
using DG.Tweening;

public class SafetyEquipmentPrologueProps : StageProps
{
    private SubstageSafetyEquipmentPrologue m_PrologueScript;

    /////////////////////////////////////////////////////////////////////////
    // Constructor
    /////////////////////////////////////////////////////////////////////////

    public SafetyEquipmentPrologueProps()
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
        m_PrologueScript = gameObject.GetComponent<SubstageSafetyEquipmentPrologue>();
    }

    public override void Resotre()
    {

    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        // Stored before dispatch because ShowPrologue returns at once and the callback only runs
        // when the user closes the panel.
        m_PrologueScript.SetCallback(done);

        switch (playActor.CustomCommand)
        {
            case "Show Prologue":
                m_PrologueScript.ShowPrologue(true);
                break;
            default:
                break;
        }
    }
}
