/*
 * Maps three story commands onto the safety-kit substage component on the same GameObject: open
 * the kit door, prepare the equipment check, and close the door. Start caches the component, and
 * each command first registers the done callback on it, leaving completion to the component.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;


public class SafetyKitProps : StageProps
{
  //--------------------------------------------------
  private SubstageSafetyKitCheck m_SafetyKitCheckScript;
  
  /* ######################################################## */
  void Start()
  {
    m_SafetyKitCheckScript = this.gameObject.GetComponent<SubstageSafetyKitCheck>();
    
  } //Start
  
  /* ######################################################## */
  // override basic method in every props
  public override void Resotre()
  {
  }

  /* ######################################################## */
  // override default method, to handle customized command
  public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
  {
    Debug.Log("SafetyKit Check Custom Props PlayActor");

    m_SafetyKitCheckScript.SetCallback(done);

    // Any other command is ignored without a log, and done is not invoked here.
    switch(playActor.CustomCommand)
    {
      case "Open SafetyKitDoor":
        {
           m_SafetyKitCheckScript.OpenDoor();
        }
        break;		
		
	  case "Check SafetyEquipment":
        {
           m_SafetyKitCheckScript.PrepareChecking();
        }
        break;

      case "Close SafetyKitDoor":
        {
           m_SafetyKitCheckScript.CloseDoor();
        }
        break;   

    } //switch

  } //PropsPlayActor
  
} //class: SafetyKitProps
