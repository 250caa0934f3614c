/*
 * Hands each play actor's completion callback to the laboratory-arrangements substage on the same
 * GameObject, which then decides when the actor finishes.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class SubstageFTIRPracticeLaboratoryArrangementsProps : StageProps {
    private SubstageFTIRPracticeLaboratoryArrangements m_SubstageScript;
    private bool m_InteractionMode = true;

    // Use this for initialization
    private void Start() {
        m_SubstageScript = gameObject.GetComponent<SubstageFTIRPracticeLaboratoryArrangements>();
    }

    public override void Resotre() {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done) {
        Debug.Log("Prologue Custom Props PlayActor");
        // `done` is not called here; if the substage never calls its callback, the actor never
        // completes.
        m_SubstageScript.SetCallback(done);
    }
}
