/*
 * Dispatches story commands to SubStageReferenceMaterial100mg on the same GameObject, cached in
 * Start. Object moves hand the substage's own fields back to it; the Messzylinder move to the
 * table passes true while the flask, spoid and beaker moves pass false.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class ReferenceMaterial100mgProps : StageProps
{
    private bool m_InteractionMode = true;
    private SubStageReferenceMaterial100mg m_SubStageReferenceMaterial100mgScript;
    // Use this for initialization
    void Start()
    {
        m_SubStageReferenceMaterial100mgScript = this.gameObject.GetComponent<SubStageReferenceMaterial100mg>();
    }

    /// <summary>
    /// Empty; no state to restore.
    /// </summary>
    public override void Resotre()
    {
    }
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {

        Debug.Log("Prologue Custom Props PlayActor");
        // The callback is stored first so the started action can finish the step; unknown commands
        // start nothing.
        m_SubStageReferenceMaterial100mgScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            case "Move Messzylinder To Table":
                m_SubStageReferenceMaterial100mgScript.MoveMesszylinderToTable(m_SubStageReferenceMaterial100mgScript.m_Messzylinder, true);
                break;
            case "Move Flask To Messzylinder":
                // The second argument is false here, unlike the table move above; its effect is
                // decided inside the substage.
                m_SubStageReferenceMaterial100mgScript.MoveFlaskToMesszylinder(m_SubStageReferenceMaterial100mgScript.m_Flask1000, false);
                break;
            case "Move Spoid To Messzylinder":
                m_SubStageReferenceMaterial100mgScript.MoveSpoidToMesszylinder(m_SubStageReferenceMaterial100mgScript.m_SpoidObj, false);
                break;
            case "Raise WaterToSpoid":
                m_SubStageReferenceMaterial100mgScript.RaiseWaterToSpoid();
                break;
            case "Lower WaterToMesszylinder":
                m_SubStageReferenceMaterial100mgScript.LowerWaterToSpoid();
                break;
            case "Move Messzylinder To Beaker":
                m_SubStageReferenceMaterial100mgScript.MoveMesszylinderToBeaker(m_SubStageReferenceMaterial100mgScript.m_Messzylinder, false);
                break;

            default:
                break;
        }
    }
}
