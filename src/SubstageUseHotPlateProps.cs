/*
 * Routes story commands to the hot plate substage component on the same GameObject, handing it the
 * completion callback and then starting the one step whose exact CustomCommand string matches.
 */
using UnityEngine;
using UnityEngine.Events;
using StoryMaker;


public class SubstageUseHotPlateProps : StageProps
{
    private SubstageUseHotPlate m_SubstageUseHotPlateScript;

    public SubstageUseHotPlateProps()
    {

    }
    private void Start()
    {
        // Looked up once here, so PropsPlayActor needs Start to have run first.
        m_SubstageUseHotPlateScript = gameObject.GetComponent<SubstageUseHotPlate>();
    }
    public override void Resotre()
    {
        
    }
    public override void PropsPlayActor(StoryPlayActor playActor, UnityAction done)
    {
        Debug.Log("SubstageUseHotPlateProps Custom Props PlayActor playActor.CustomCommand = " + playActor.CustomCommand);
        // Registered before the switch, so even an unmatched command stores done without starting
        // any step.
        m_SubstageUseHotPlateScript.SetCallback(done);
        switch(playActor.CustomCommand)
        {
            case "Select Beaker":
                m_SubstageUseHotPlateScript.SelectBeaker();
                break;
            case "HotPlate PowerOn":
                m_SubstageUseHotPlateScript.HotPlatePowerOn();
                break;
            case "Setting Dial Value":
                m_SubstageUseHotPlateScript.SettingDialValue();
                break;
            case "HotPlate PowerOff":
                m_SubstageUseHotPlateScript.HotPlatePowerOff();
                break;
            case "MoveBeaker To Table":
                m_SubstageUseHotPlateScript.MoveBeakerToTable();
                break;
            // Matching is exact and case-sensitive.
            default:
                break;

        }
    }
}
