/*
 * Drives the laboratory-check stage as a StoryStage by mapping storyboard names to substage
 * controllers. InitializeStage resets the substage tracking and fetches the controller components
 * from the assigned GameObjects. PrepareStage then calls PrepareSubstage on the controller for the
 * incoming storyboard, and StopStage calls FinalizeSubstage, passing done, on the controller for
 * the active one. The prologue controller is always fetched, but the other six only for the three
 * exercise story types.
 */
using UnityEngine;
using UnityEngine.UI;

using StoryMaker;

using System.Collections.Generic;


public class StageLaboratoryCheck : StoryStage
{
  /// <summary>
  /// One value per substage. PrepareStage writes it to m_CurrentSubstage and StopStage writes it to
  /// m_PreviousSubstage, each from the matching storyboard name.
  /// </summary>
  public enum SUBSTAGE
  {
    PROLOGUE,
	LOOKAROUND_LABORATORY,
	CHEMICALS_CHECKING,
	REMNANT_CLEARANCE,
	GLASSWARE_CHECKING,
	SAFETYKIT_CHECKING,
	DOOROPEN_CHECKING
  };
   
  //--------------------------------------------------
  public GameObject m_PrologueObj;
  /// <summary>
  /// Scene objects carrying the substage controllers; being public, they are set in the Inspector
  /// and read in InitializeStage.
  /// </summary>
  public GameObject m_ChemicalsCheckObj;
  public GameObject m_ERCleanupObj;
  public GameObject m_GlasswareCheckObj;
  public GameObject m_SafetyKitCheckObj;
  public GameObject m_DoorCheckObj;
  public GameObject m_LookAroundObj;
  
  /// <summary>
  /// Looked up from the objects above in InitializeStage; all but the prologue controller stay null
  /// unless an exercise story type is active.
  /// </summary>
  private SubstageChemicalsCheck 		m_ChemicalsCheckControlScript;
  private SubstagePrologue 	    		m_PrologueControlScript;
  private SubstageExperimentResidueCleanup  m_ERCleanupControlScript;
  private SubstageGlasswareCheck    	m_GlasswareCheckControlScript;
  private SubstageSafetyKitCheck    	m_SafetyKitCheckScript;
  private SubstageDoorCheck    			m_DoorCheckScript;
  private SubstageLookAround    		m_LookAroundScript;
  
  /// <summary>
  /// Both fields are reset to PROLOGUE in InitializeStage; current is set on prepare and previous
  /// on stop.
  /// </summary>
  private SUBSTAGE m_PreviousSubstage;
  private SUBSTAGE m_CurrentSubstage;

  [SerializeField]
  protected StageProps[] m_CustomProps;
  
  /* ######################################################## */
  // override in inherited type
  protected override void Activated()
  {
	// These lifecycle hooks only log the concrete type name.
	Debug.Log("" + GetType().Name + " Activated" );
  } //Activated
  
  protected override void Deactivated()
  {
    Debug.Log("" + GetType().Name + " Deactivated" );
  } //Deactivated
  
  protected override void StoryboardChanged()
  {
    Debug.Log("" + GetType().Name + " StoryboardChanged" );
  } //StoryboardChanged

  /* ######################################################## */
  // override in inherited type
  protected override void InitializeStage(UnityEngine.Events.UnityAction done)
  {
    Debug.Log("" + GetType().Name + " InitializeStage" );

	// Both tracking fields start at the prologue, so each initialisation begins from a known
	// substage.
	m_PreviousSubstage = SUBSTAGE.PROLOGUE;
	m_CurrentSubstage = SUBSTAGE.PROLOGUE;
	
  	m_PrologueControlScript = m_PrologueObj.GetComponent<SubstagePrologue>();
  
    // Only EXERCISE, AAS_EXERCISE and FTIR_EXERCISE fetch the six other controllers, so every
    // storyboard except "PROLOGUE" needs one of these types before it is prepared or stopped.
    if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE)
	{
	  m_ChemicalsCheckControlScript  = m_ChemicalsCheckObj.GetComponent<SubstageChemicalsCheck>();
	  m_ERCleanupControlScript    = m_ERCleanupObj.GetComponent<SubstageExperimentResidueCleanup>();
	  m_GlasswareCheckControlScript = m_GlasswareCheckObj.GetComponent<SubstageGlasswareCheck>();	
	  m_SafetyKitCheckScript   = m_SafetyKitCheckObj.GetComponent<SubstageSafetyKitCheck>();	
      m_DoorCheckScript	       = m_DoorCheckObj.GetComponent<SubstageDoorCheck>();
	  m_LookAroundScript	   = m_LookAroundObj.GetComponent<SubstageLookAround>();
    }

	// Setup is synchronous, so done runs right away, and only if non-null.
	if(done != null) done();
	
  } //InitializeStage
  
  /* ################################################# */
  // challenge scene
  protected override void PrepareStage(string storyboard, UnityEngine.Events.UnityAction done)
  {
	Debug.Log("" + GetType().Name + " PrepareStage" );
	
    // Names must match exactly, case included; for example "TestResiduesClear" selects
    // REMNANT_CLEARANCE and the residue-cleanup controller.
    switch(storyboard)
    {
	  case "PROLOGUE":
	    {
		  m_CurrentSubstage = SUBSTAGE.PROLOGUE;
	    
		  m_PrologueControlScript.PrepareSubstage();	
		}
		break;
		
	  case "LookAround":
	    {
		  m_CurrentSubstage = SUBSTAGE.LOOKAROUND_LABORATORY;
	    
		  m_LookAroundScript.PrepareSubstage();	
		}
		break;		
	
	  case "ChemicalsCheck":
	    {
		  m_CurrentSubstage = SUBSTAGE.CHEMICALS_CHECKING;
	    
		  m_ChemicalsCheckControlScript.PrepareSubstage();	
		}
		break;

	  case "TestResiduesClear":
	    {
		  m_CurrentSubstage = SUBSTAGE.REMNANT_CLEARANCE;
	    
		  m_ERCleanupControlScript.PrepareSubstage();
		}
		break;
		
	  case "GlasswareCheck":
	    {
		  m_CurrentSubstage = SUBSTAGE.GLASSWARE_CHECKING;
	    
		  m_GlasswareCheckControlScript.PrepareSubstage();
		}
		break;	

	  case "SafetyKitCheck":
	    {
		  m_CurrentSubstage = SUBSTAGE.SAFETYKIT_CHECKING;
	    
		  m_SafetyKitCheckScript.PrepareSubstage();
		}
		break;	
		
	  case "DoorOpenCheck":
	    {
		  m_CurrentSubstage = SUBSTAGE.DOOROPEN_CHECKING;
	    
		  m_DoorCheckScript.PrepareSubstage();
		}
		break;		
	

	  // Unknown names are only logged; m_CurrentSubstage keeps its prior value and done still runs
	  // below.
	  default:
		Debug.LogWarning("Unknown Storyboard" );
		break;
		
    }

    // Preparation completes synchronously here, whereas StopStage hands done to the controller.
    if(done != null) done();

  } //PrepareStage
  
  /// <summary>
  /// Deactivates each named props by matching PropsName against m_Props, stopping at the first
  /// match per name, so later props with the same name stay active; names with no match are
  /// skipped.
  /// </summary>
  private void disableProps(string[] props)
  {
    List<string> narrationProps = new List<string>();
	
    foreach(string str in props)
    {
	  foreach(StageProps prop in m_Props)
	  {
	    if(prop.PropsName == str)
	    {
	      prop.gameObject.SetActive(false);
		  break;
	    }
	  }
    }
  } //disableProps

  /* ################################################# */ 
  protected override void ScreeningStage(string storyboard)
  {
    Debug.Log("" + GetType().Name + " ScreeningStage" );

  } //ScreeningStage
  
  protected override void StopStage(string storyboard, UnityEngine.Events.UnityAction done)
  {
    Debug.Log("" + GetType().Name + " StopStage" );

    // Switches on ActiveStoryboard rather than the storyboard parameter, so the substage finalized
    // is the one currently active; its controller receives done and reports completion.
    switch(ActiveStoryboard)
    {
	  case "PROLOGUE":
	    {
		  m_PreviousSubstage = SUBSTAGE.PROLOGUE;
    
		  m_PrologueControlScript.FinalizeSubstage(done);
		}
		break;
		
	  case "LookAround":
	    {
		  m_PreviousSubstage = SUBSTAGE.LOOKAROUND_LABORATORY;
    
		  m_LookAroundScript.FinalizeSubstage(done);
		}
		break;
	
	  case "ChemicalsCheck":
	    {
		  m_PreviousSubstage = SUBSTAGE.CHEMICALS_CHECKING;
    
		  m_ChemicalsCheckControlScript.FinalizeSubstage(done);
		}
		break;		

	  case "TestResiduesClear":
	    {
		  m_PreviousSubstage = SUBSTAGE.REMNANT_CLEARANCE;
    
		  m_ERCleanupControlScript.FinalizeSubstage(done);
		}
		break;
		
	  case "GlasswareCheck":
	    {
		  m_PreviousSubstage = SUBSTAGE.GLASSWARE_CHECKING; 
    
		  m_GlasswareCheckControlScript.FinalizeSubstage(done);
		}
		break;	

	  case "SafetyKitCheck":
	    {
		  m_PreviousSubstage = SUBSTAGE.SAFETYKIT_CHECKING; 
    
		  m_SafetyKitCheckScript.FinalizeSubstage(done);	
		}
		break;

	  case "DoorOpenCheck":
	    {
		  m_PreviousSubstage = SUBSTAGE.DOOROPEN_CHECKING; 
    
		  m_DoorCheckScript.FinalizeSubstage(done);
		}
		break;

      // For an unknown storyboard only a warning is logged, and done is not called from here.
      default:
		Debug.LogWarning("Unknown Storyboard" );
		break;
		
    }

  } //StopStage

  //---------------------------------------------------------------
  // find customized props in child StoryStage
  protected override StageProps FindPropsCustom(string propsName)
  {
  	// override in the derived StoryStage, if using
  	return null;
  }
} //class: StageLaboratoryCheck
