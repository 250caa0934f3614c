/*
 * Routes story-player custom commands to the pipette step component on the same object. Each call
 * first hands the step component the story's completion callback, then matches the CustomCommand
 * text to one step method. Two commands first change the view location through GLocatableManager
 * and pass the step to it as the action to run. Unknown commands start no step.
 */
using System.Collections.Generic;
using UnityEngine;
using StoryMaker;
using UnityEngine.Events;

public class SubstageUsePipetProps : StageProps
{
    private SubstageUsePipet m_SubstageUsePipetScript;
    private static Dictionary<string, int> dlt;

    void Start()
    {
        // PropsPlayActor relies on this reference, so the object must carry a SubstageUsePipet and
        // Start must have run before any command arrives.
        m_SubstageUsePipetScript = gameObject.GetComponent<SubstageUsePipet>();
    }
    public override void Resotre()
    {
    }

    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("SubstageUsePipetProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand);
        // Registered before the step starts so the step can report back to the story; it is
        // registered even when no case matches.
        m_SubstageUsePipetScript.SetCallback(done);
        switch (playActor.CustomCommand)
        {
            // Matching is exact text, so a command such as "select pipet" falls through to
            // default.
            case "Select Pipet":
                m_SubstageUsePipetScript.SelectPipet();
                break;
            case "Mount Pipet Tip":
                m_SubstageUsePipetScript.MountPipetTip();
                break;
            case "Mouse Over To Pipet":
                // The step is not called directly here; it is passed as the action of the location
                // change.
                SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3 SetPipet", () =>
                {
                    m_SubstageUsePipetScript.MouseOverToPipet();
                });
                break;
            case "Push L Key":
                m_SubstageUsePipetScript.PushLKey();
                break;
            case "Setting Volume Value":
                m_SubstageUsePipetScript.SettingVolumeValue();
                break;
            case "Move To DistilledWater Beaker":
                SingleSceneObject<GLocatableManager>.G.ChangeLocationWithAction("LookAt Table3", () =>
                {
                    m_SubstageUsePipetScript.MoveToDistilledWaterBeaker();
                });
                break;
            case "VolumeButton To First Stop":
                m_SubstageUsePipetScript.VolumeButtonToFirstStop();
                break;
            case "Move To Blank Beaker":
                m_SubstageUsePipetScript.MoveToBlankBeaker();
                break;
            case "VolumeButton To Second Stop":
                m_SubstageUsePipetScript.VolumeButtontoSecondStop();
                break;
            case "Move To Waste Basket":
                m_SubstageUsePipetScript.MoveToWasteBasket();
                break;
            case "Eject Button Click":
                m_SubstageUsePipetScript.EjectButtonClick();
                break;
            default:
                break;
        }
    }
}
