/*
 * Maps story commands onto SubStageReferenceMaterial1000mg, the component cached from this
 * GameObject in Start. Each move or open command passes one of the substage's own public object
 * fields back into the matching method together with true, while the two water-level commands take
 * no arguments. The done callback is stored on the substage before dispatch so the started action
 * can report completion.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class ReferenceMaterial1000mgProps : StageProps
{
    private bool m_InteractionMode = true;
    private SubStageReferenceMaterial1000mg m_SubStageReferenceMaterial1000mgScript;
    // Use this for initialization
    void Start()
    {
        m_SubStageReferenceMaterial1000mgScript = this.gameObject.GetComponent<SubStageReferenceMaterial1000mg>();
    }

    /// <summary>
    /// Empty; this props restores nothing.
    /// </summary>
    public override void Resotre()
    {
    }
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {

        Debug.Log("Prologue Custom Props PlayActor");
        // Set even for unrecognised commands, which then start no action, so nothing from here
        // calls done.
        m_SubStageReferenceMaterial1000mgScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            case "Move Flask To Table":
                // The target object comes from the substage itself, so pointing a command at a
                // different flask only needs the substage field changed.
                m_SubStageReferenceMaterial1000mgScript.MoveFlaskToTable(m_SubStageReferenceMaterial1000mgScript.m_Flask1000, true);
                break;
            case "Move Dish To Flask":
                m_SubStageReferenceMaterial1000mgScript.MoveDishToFlask(m_SubStageReferenceMaterial1000mgScript.m_Dish, true);
                break;
            case "Move Flask To DistilledWater":
                m_SubStageReferenceMaterial1000mgScript.MoveFlaskToDistilledWater(m_SubStageReferenceMaterial1000mgScript.m_Flask1000, true);
                break;
            case "Open DistilledWater":
                m_SubStageReferenceMaterial1000mgScript.OpenDistilledWater(m_SubStageReferenceMaterial1000mgScript.m_DistilledWaterOpenerObj, true);
                break;
            case "Move Spoide To Table":
                m_SubStageReferenceMaterial1000mgScript.MoveSpoideToTable(m_SubStageReferenceMaterial1000mgScript.m_SpoidObj, true);
                break;
            case "Move Spoide To Beaker":
                m_SubStageReferenceMaterial1000mgScript.MoveSpoideToBeaker(m_SubStageReferenceMaterial1000mgScript.m_SpoidObj, true);
                break;
            case "Raise WaterToSpoid":
                m_SubStageReferenceMaterial1000mgScript.RaiseWaterToSpoid();
                break;
            case "Lower WaterToFlask":
                m_SubStageReferenceMaterial1000mgScript.LowerWaterToSpoid();
                break;

            default:
                break;
        }
    }

}
