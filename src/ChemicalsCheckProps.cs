/*
 * Routes story commands from StoryMaker playback to the chemicals-check substage component on the
 * same GameObject. Start caches that component. Each PropsPlayActor call first hands it the done
 * callback, then switches on the command string to either show the sample label or highlight one
 * sample. The component must be on this GameObject, and Start must have run, before any command
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;


public class ChemicalsCheckProps : StageProps
{
  //--------------------------------------------------
  private SubstageChemicalsCheck m_ChemicalsCheckScript;
  
  /* ######################################################## */
  void Start()
  {
    m_ChemicalsCheckScript = this.gameObject.GetComponent<SubstageChemicalsCheck>();
    
  } //Start
  
  /* ######################################################## */
  // override basic method in every props
  public override void Resotre()
  {
  }

  /* ######################################################## */
  // override default method, to handle customized command
  //
  private bool m_InteractionMode = true;
  
  public override void PropsPlayActor(StoryPlayActor playActor, UnityEngine.Events.UnityAction done)
  {
    Debug.Log("Chemicals Check Substage Custom Props PlayActor");

    // The callback is stored before the switch, even for unknown commands, so completion is left
    // to the substage component; this method never calls done itself.
    m_ChemicalsCheckScript.SetCallback(done);

    switch(playActor.CustomCommand)
    {
      case "Display Chemical Name":
        {
           // The label is shown with a 4.0 second timer.
           m_ChemicalsCheckScript.ShowSampleLabel(4.0f); // Timer = 4.0 s
        }
        break;
        
      // All eight highlight commands share one path: the whole command string is the lookup key
      // for the sample object, which is then highlighted on.
      case "Highlight Potassium":        
      case "Highlight Molybdate":
      case "Highlight MetaVanadate":
      case "Highlight NitricAcid(Small)":
      case "Highlight HydrochoricAcid(Small)":  
      case "Highlight Acetone":
      case "Highlight NitricAcid(Big)":
      case "Highlight HydrochoricAcid(Big)":                 
        {
           GameObject sampleObj = m_ChemicalsCheckScript.GetSelectedSampleObj(playActor.CustomCommand);
           m_ChemicalsCheckScript.HighlightSampleObj(sampleObj, true);                
        }
        break;
      
      // Unknown commands are only logged; done stays registered but is not invoked here.
      default:
        Debug.Log("ChemicalsCheckProps(PropsPlayActor) - Unknown Command");
        break;			  
    } 
  
  } //PropsPlayActor
  
} //class: ChemicalsCheckProps
