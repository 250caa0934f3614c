/*
 * Bridges story-script commands to the color reagent substage. The story system calls
 * PropsPlayActor with a StoryPlayActor, and its command string picks one animation or device
 * toggle on the SubstageColorReagent found on the same GameObject. Start caches that component, so
 * it must run before any command arrives. The completion callback is handed to the substage before
 * each dispatch, so the substage, not this class, decides when the story step is finished.
 * Restoring state does nothing here.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class ColorReagentProps : StageProps
{
    private bool m_InteractionMode = true;
    /// <summary>
    /// Filled in Start from this GameObject; if no SubstageColorReagent is attached it stays unset
    /// and the calls in PropsPlayActor fail.
    /// </summary>
    private SubstageColorReagent m_SubstageColorReagentScript;
    // Use this for initialization
    void Start()
    {
        m_SubstageColorReagentScript = this.gameObject.GetComponent<SubstageColorReagent>();
    }

    /// <summary>
    /// Empty override; nothing is restored by this props.
    /// </summary>
    public override void Resotre()
    {
    }
    /// <summary>
    /// Dispatches one story command by its CustomCommand text; matching is exact and
    /// case-sensitive, so a string that differs in spacing or case falls to default.
    /// </summary>
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {

        Debug.Log("Prologue Custom Props PlayActor");
        // Stored before the switch so the substage method started below can call it when its
        // action ends; a command that reaches default still replaces the stored callback but
        // starts nothing, so nothing here calls done.
        m_SubstageColorReagentScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            // Power toggle with true; no command in this switch turns the micro scale off.
            case "Power On MicroScale":
                m_SubstageColorReagentScript.PowerOnOffMicroScale(true);
                break;
            case "Move Dish To MicroScale":
                m_SubstageColorReagentScript.MoveDishToMicroScale();
                break;
            // Both command names share one handler, so the same zero action serves either dish.
            case "Click ZeroButton by Dish":
            case "Click ZeroButton by Dish2":
                m_SubstageColorReagentScript.SetZeroButton();
                break;
            case "Open MetaVanadate Cap":
                m_SubstageColorReagentScript.OpenMetaVanadateCap();
                break;
            case "Move Spoon To MetaVanadate":
                m_SubstageColorReagentScript.MoveSpoonToMetaVanadate();
                break;
            case "Move MetaVanadate To Dish":
                m_SubstageColorReagentScript.MoveMetaVanadateToDish();
                break;
            case "Move Dish To FumeHood1":
                m_SubstageColorReagentScript.MoveDishToFumeHood1();
                break;
            case "Move Dish2 To MicroScale":
                m_SubstageColorReagentScript.MoveDish2ToMicroScale();
                break;
            case "Open Molybdate Cap":
                m_SubstageColorReagentScript.OpenMolybdateCap();
                break;
            case "Move Spoon To Molybdate":
                m_SubstageColorReagentScript.MoveSpoonToMolybdate();
                break;
            case "Move Molybdate To Dish2":
                m_SubstageColorReagentScript.MoveMolybdateToDish2();
                break;
            case "Move Dish2 To FumeHood1":
                m_SubstageColorReagentScript.MoveDish2ToFumeHood1();
                break;
            case "Move Dish To Beaker500ml":
                m_SubstageColorReagentScript.MoveDishToBeaker500ml();
                break;
            case "Move Dish2 To Beaker250ml":
                m_SubstageColorReagentScript.MoveDish2ToBeaker250ml();
                break;
            case "Move Beaker500ml To HotPlate":
                m_SubstageColorReagentScript.MoveBeaker500mlToHotPlate();
                break;
            case "Move Beaker250ml To HotPlate":
                m_SubstageColorReagentScript.MoveBeaker250mlToHotPlate();
                break;
            // The hot plate uses one toggle method: true for the power-on command here, false for
            // the power-off command below.
            case "Power On HotPlate":
                m_SubstageColorReagentScript.PowerOnOffHotPlate(true);
                break;
            case "Setting HotPlate Temperature":
                m_SubstageColorReagentScript.SettingHotPlateTemperature();
                break;
            case "Power Off HotPlate":
                m_SubstageColorReagentScript.PowerOnOffHotPlate(false);
                break;
            case "Move Beaker500ml To FumeHood1":
                m_SubstageColorReagentScript.MoveBeaker500mlToFumeHood1();
                break;
            case "Move Beaker250ml To FumeHood1":
                m_SubstageColorReagentScript.MoveBeaker250mlToFumeHood1();
                break;
            case "Open NitricAcid Cap":
                m_SubstageColorReagentScript.OpenNitricAcidCap();
                break;
            case "Move NitricAcid To Beaker500ml":
                m_SubstageColorReagentScript.MoveNitricAcidToMesszylinder100ml();
                break;
            case "Move Beaker500ml To Flask500ml":
                m_SubstageColorReagentScript.MoveBeaker500mlToFlask500ml();
                break;
            case "Move Beaker250ml To Flask500ml":
                m_SubstageColorReagentScript.MoveBeaker250mlToFlask500ml();
                break;
            case "Move Flask500ml To DistilledWater":
                m_SubstageColorReagentScript.MoveFlask500mlToDistilledWater();
                break;
            case "Move DistilledWater To Flask500ml":
                m_SubstageColorReagentScript.MoveDistilledWaterToFlask();
                break;
            case "Fill DistilledWater To Flask500ml":
                m_SubstageColorReagentScript.FillDistilledWaterToFlask();
                break;
            case "Close Flask Cap":
                m_SubstageColorReagentScript.OpenCloseFlaskCap(true);
                break;
            default:
                break;
        }
    }

}
