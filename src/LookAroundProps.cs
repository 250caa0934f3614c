/*
 * Passes the "LookAround Laboratory" story command to the look-around substage component on the
 * same GameObject, which enables the free-move guide. The done callback is stored on that
 * component first, so the component decides when the step ends.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;


public class LookAroundProps : StageProps
{
  //--------------------------------------------------
  private SubstageLookAround m_LookAroundScript;
  
  /* ######################################################## */
  void Start()
  {
    m_LookAroundScript = this.gameObject.GetComponent<SubstageLookAround>();	
	
  } //Start
  
  private void Update()
  {
	  
  } //Update  
  
  /* ######################################################## */
  // override default method, to handle customized command
  public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
  {
	Debug.LogWarning("Look Around Laboratory Custom Props PlayActor");
	
	m_LookAroundScript.SetCallback(done);
	
    switch(playActor.CustomCommand)
    {
      case "LookAround Laboratory":
        {
          m_LookAroundScript.EnableFreeMoveGuide();
        }
        break;
		
	  // Other commands are ignored without a log.
	  default:
		break;
    }
  
  } //PropsPlayActor
  
} //class: LookAroundProps
