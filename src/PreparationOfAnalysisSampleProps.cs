/*
 * Turns custom commands from the story player into lab steps of the analysis-sample substage.
 * Start caches the SubstagePreparationOfAnalysisSample component from the same GameObject. That
 * component must exist there, and Start must have run before PropsPlayActor is called, or the
 * cached reference is still null. Each PropsPlayActor call first hands the done callback to the
 * substage. It then matches the command text against a fixed set of strings and calls one substage
 * method for each match. Reporting completion through done is left to the substage methods, since
 * this class never calls it.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;

public class PreparationOfAnalysisSampleProps : StageProps
{
    /// <summary>
    /// Stays null until Start runs, and every command path dereferences it.
    /// </summary>
    SubstagePreparationOfAnalysisSample m_SubstageScript = null;
    bool m_InteractionMode = true;

    void Start()
    {
        m_SubstageScript = this.gameObject.GetComponent<SubstagePreparationOfAnalysisSample>();
    }

    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("Prologue Custom Props PlayActor");
        // Set before dispatch so the substage method started below can report completion through
        // it. It replaces any earlier callback, even for a command that matches no case.
        m_SubstageScript.SetCallback(done);

        // Matching is an exact, case-sensitive string comparison, so a command that differs only
        // in spacing or letter case falls through to default.
        switch (playActor.CustomCommand)
        {
            case "Move Potassium To Table":
                m_SubstageScript.MovePotassiumToTable();
                break;

            case "Open Potassium Cap":
                m_SubstageScript.OpenPotassiumCap();
                break;

            case "Move Dish To Table":
                m_SubstageScript.MoveDishToTable();
                break;

            case "Move Spoon To Table":
                m_SubstageScript.MoveSpoonToTable();
                break;

            case "Move Flask To Table":
                m_SubstageScript.MoveFlaskToTable();
                break;

            case "Power On MicroScale":
                // Only the true argument is sent from this dispatcher.
                m_SubstageScript.PowerOnOffMicroScale(true);
                break;

            case "Move Dish To MicroScale":
                m_SubstageScript.MoveDishToMicroScale();
                break;

            case "Click ZeroButton by Dish":
                m_SubstageScript.SetZeroButton();
                break;

            case "Move Potassium To Dish":
                m_SubstageScript.MoveSpoonToPotassium();
                break;

            case "Move Dish To Flask":
                m_SubstageScript.MoveDishToFlask();
                break;

            case "Open NitricAcid Cap":
                m_SubstageScript.OpenNitricAcidCap();
                break;

            case "Move NitricAcid To Messzylinder":
                m_SubstageScript.MoveNitricAcidToMesszylinder();
                break;

            case "Open HydrochoricAcid Cap":
                m_SubstageScript.OpenHydrochoricAcidCap();
                break;

            case "Move HydrochoricAcid To Messzylinder":
                m_SubstageScript.MoveHydrochoricAcidToMesszylinder();
                break;

            case "Open Flask1000ml Cap":
                m_SubstageScript.OpenFlask1000mlCap();
                break;

            case "Move NitricAcid_Messzylinder To Flask1L":
                m_SubstageScript.MoveNitricAcidMesszylinderToFlask1L();
                break;

            case "Move HydrochoricAcid_Messzylinder To Flask1L":
                m_SubstageScript.MoveHydrochoricAcidMesszylinderToFlask1L();
                break;

            case "Move DistilledWater To Flask1L":
                m_SubstageScript.MoveDistilledWaterToFlask1L();
                break;
            
            case "Fill up Flask1L by DistilledWater":
                m_SubstageScript.FillupFlask1LByDistilledWater();
                break;
            
            case "Move Flask1L To Messzylinder":
                m_SubstageScript.MoveFlask1LToMesszylinder();
                break;

            case "Open Flask500ml Cap":
                m_SubstageScript.OpenFlask500mlCap();
                break;

            case "Move ColorReagent_Flask To Messzylinder":
                m_SubstageScript.MoveColorReagentFlaskToMesszylinder();
                break;

            case "Move Pipette To Beaker500ml":
                m_SubstageScript.MovePipetteToPipetteTips();
                break;

            case "Open Flask100ml Cap":
                m_SubstageScript.OpenFlask100mlCap();
                break;

            case "Move Pipette To PipetteStand":
                m_SubstageScript.MovePipetteToPipetteStand();
                break;

            case "Move DistilledWater To Flask100ml":
                m_SubstageScript.MoveDistilledWaterToFlask100ml();
                break;
    
            case "Fill up Flask100ml by DistilledWater":
                m_SubstageScript.FillupFlask100mlByDistilledWater();
                break;

            // An unrecognised command does nothing more, and the stored done callback is not
            // called here.
            default:
                break;
        }
    }
}
