/*
 * Translates four story commands into calls on the glassware-check substage component on the same
 * GameObject: highlight on, highlight off, start the crack check, and complete it. Start caches
 * the component, and every call first passes the done callback to it, so the component decides
 * when each step finishes.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;


public class GlasswareCheckProps : StageProps
{
  //--------------------------------------------------
  private SubstageGlasswareCheck m_GlasswareCheckScript;
  
  /* ######################################################## */
  void Start()
  {
    m_GlasswareCheckScript = this.gameObject.GetComponent<SubstageGlasswareCheck>();
    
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
    Debug.Log("Glassware Check Custom Props PlayActor");

    m_GlasswareCheckScript.SetCallback(done);

    // Commands outside these four are silently ignored, with no log and no call to done.
    switch(playActor.CustomCommand)
    {
      // One HighlightGameObj method serves both directions; this case passes true and the next
      // passes false.
      case "Highlight On CrackGlassware":
        {
           m_GlasswareCheckScript.HighlightGameObj(true);
        }
        break;			

      case "Highlight Off CrackGlassware":
        {
           m_GlasswareCheckScript.HighlightGameObj(false);
        }
        break;			
		
	  case "Check CrackGlassware":
        {
           m_GlasswareCheckScript.CheckCrackGlassware();
        }
        break;
		
	  case "Complete CheckCrackGlassware":
        {
           m_GlasswareCheckScript.CompleteAction();
        }
        break;		

    } //switch

  } //PropsPlayActor
  
} //class: GlasswareCheckProps
