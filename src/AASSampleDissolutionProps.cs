/*
 * Maps story custom commands to steps of the SubStageAASSampleDissolution component on the same
 * GameObject. Before running a step, it passes the story's done callback to that component.
 */
using UnityEngine;

public class AASSampleDissolutionProps : StageProps
{
    private SubStageAASSampleDissolution m_SubStageControlScript;

    /// <summary>
    /// The script is cached in Start, so PropsPlayActor depends on Start having run first.
    /// </summary>
    private void Start()
    {
        m_SubStageControlScript = gameObject.GetComponent<SubStageAASSampleDissolution>();
    }

    public override void Resotre()
    {
        
    }

    public override void PropsPlayActor(StoryMaker.StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
    {
        Debug.LogWarning("AASSampleDissolution Custom Props PlayActor = " + playActor.CustomCommand);
        // done is not invoked here. It is only handed to the sub-stage through SetCallback.
        if (m_SubStageControlScript)
        {
            m_SubStageControlScript.SetCallback(done);
        }

        // A command with no matching case starts nothing, and the stored callback is left uncalled
        // by this method.
        switch (playActor.CustomCommand)
        {
            case "ADD HydrochoricAcid To Beaker":
                m_SubStageControlScript.OpenHydrochoricacidCap();
                break;
            case "ADD NitricAcid To Beaker":
                m_SubStageControlScript.OpenNitricAcidCap();
                break;
            case "ADD DistilledWater To Beaker":
                m_SubStageControlScript.MoveThirdSpoidToDistilledWater();
                break;
            case "Close Watchglass":
                m_SubStageControlScript.CloseWatchglass();
                break;
            // The beaker-to-hot-plate command starts the tongs-handle movement.
            case "Move Beaker To HotPlate":
                m_SubStageControlScript.MoveTongsHandleToBeaker();
                break;
            case "Setting HotPlate":
                m_SubStageControlScript.HotPlatePowerOn();
                break;
            case "Off HotPlate":
                m_SubStageControlScript.HotPlatePowerOff();
                break;
        }
    }



}
