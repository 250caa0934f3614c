/*
 * Routes story commands to the residue-cleanup substage component on the same GameObject, which is
 * cached in Start. PropsPlayActor stores the done callback on that component. It then maps each
 * highlight command to a short object key, looks that object up and highlights it, leaving
 * completion to the component.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;




public class ExperimentResidueCleanupProps : StageProps
{
  //--------------------------------------------------
  private SubstageExperimentResidueCleanup m_ExperimentResidueCleanupScript;
  
  /* ######################################################## */
  void Start()
  {
    m_ExperimentResidueCleanupScript = this.gameObject.GetComponent<SubstageExperimentResidueCleanup>();
	
	
  } //Start
  
  private void Update()
  {
	  
  } //Update
  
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
    Debug.Log("Experiment Residue Cleanup Substage Custom Props PlayActor");

    m_ExperimentResidueCleanupScript.SetCallback(done);

    // Command strings and lookup keys differ: "Highlight Beaker" passes "Beaker", and likewise for
    // Potassium and Dish, so a new case needs its own key string for GetSelectedObject.
    switch(playActor.CustomCommand)
    {
      case "Highlight Beaker":
        {
          m_ExperimentResidueCleanupScript.HighlightGameObj(m_ExperimentResidueCleanupScript.GetSelectedObject("Beaker"), true);
        }
        break;
		
	  case "Highlight Potassium":
        {
          m_ExperimentResidueCleanupScript.HighlightGameObj(m_ExperimentResidueCleanupScript.GetSelectedObject("Potassium"), true);
        }
        break;
		
	  case "Highlight Dish":
        {
          m_ExperimentResidueCleanupScript.HighlightGameObj(m_ExperimentResidueCleanupScript.GetSelectedObject("Dish"), true);
        }
        break;		
		
	  // Unrecognised commands are logged only, and done is not called from here.
	  default:
		Debug.Log("ExperimentResidueCleanupProps(PropsPlayActor) - Unknown Command");
		break;

    }
  
  } //PropsPlayActor
  
} //class: ExperimentResidueCleanupProps
