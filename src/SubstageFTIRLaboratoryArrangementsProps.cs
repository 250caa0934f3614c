/*
 * Passes scripted story commands to the laboratory-arrangements substage on the same GameObject,
 * which Start caches. PropsPlayActor gives the done callback to that substage before dispatching,
 * so the substage signals completion, not this class.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class SubstageFTIRLaboratoryArrangementsProps : StageProps
{
    SubstageFTIRLaboratoryArrangements m_SubstageScript;
    bool m_InteractionMode = true;

    public SubstageFTIRLaboratoryArrangementsProps()
    {

    }

    void Start()
    {
        m_SubstageScript = gameObject.GetComponent<SubstageFTIRLaboratoryArrangements>();

    }

    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");

        m_SubstageScript.SetCallback(done);

        // Commands must match exactly. An unknown command does nothing more: done stays stored in
        // the substage and is not called here.
        switch (playActor.CustomCommand)
        {
            case "Move Acetone To OriginPosition":
                {
                    m_SubstageScript.MoveAcetoneToOriginPosition();
                }
                break;

            case "Move Sample To Wastebasket":
                {
                    m_SubstageScript.MoveSampleToWastebasket();
                }
                break;
        }
    }
}
