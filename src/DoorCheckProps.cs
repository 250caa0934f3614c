/*
 * Forwards the "Open Door" story command to the door-check substage component on the same
 * GameObject, which is cached in Start. The done callback is handed to that component before
 * dispatch, so the step ends when the component reports it.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;




public class DoorCheckProps : StageProps
{
  //--------------------------------------------------
  private SubstageDoorCheck m_DoorCheckScript;
  
  /* ######################################################## */
  void Start()
  {
    m_DoorCheckScript = this.gameObject.GetComponent<SubstageDoorCheck>();
    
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
    Debug.Log("Door Check Custom Props PlayActor");

    m_DoorCheckScript.SetCallback(done);

    // Only one command is handled; any other falls through with no log and no call to done.
    switch(playActor.CustomCommand)
    {
      case "Open Door":
        {
           m_DoorCheckScript.OpenDoor();
        }
        break;			

    } //switch

  } //PropsPlayActor
  
} //class: DoorCheckProps
