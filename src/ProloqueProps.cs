/*
 * Handles prologue story commands for the prologue substage component on the same GameObject,
 * which is cached in Start. "Start" completes at once. Show and hide pass done to ShowHide as well
 * as to SetCallback, so the component can finish the step after the transition.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;


public class ProloqueProps : StageProps
{
  //--------------------------------------------------
  private SubstagePrologue m_PrologueControlScript;
  
  /* ######################################################## */
  void Start()
  {
    m_PrologueControlScript = this.gameObject.GetComponent<SubstagePrologue>();
    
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
    Debug.Log("Prologue Custom Props PlayActor");

    m_PrologueControlScript.SetCallback(done);

    switch(playActor.CustomCommand)
    {
      case "Start":
        {
           // Completes immediately; null-checked because the caller may pass no callback.
           if(done != null) done();
        }
        break;
        
      
      case "ShowPrologue":
        {
          m_PrologueControlScript.ShowHide(true, done);
        }
        break;
        
      case "HidePrologue":
        {
          m_PrologueControlScript.ShowHide(false, done);
        }
        break;
		
      
    } //switch

  } //PropsPlayActor
  
} //class: ProloqueProps
