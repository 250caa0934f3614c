/*
 * Takes the string from pipette animation events and passes the completion on to the sub-stage
 * that owns the current story outline. Thirty tags are handled, six steps for each of five pipette
 * sizes, and any other tag is dropped. The outlines "StandardBlank", "Standard01mg",
 * "Standard05mg" and "Standard1mg" go to the matching sub-stage component on the active
 * StageAASReferenceMaterials. Any other outline goes to the SubStagePipette in script, and each
 * receiver gets the tag unchanged through CompletedAni.
 */
using StoryMaker;
using StoryMaker.Data;
using UnityEngine;
using UnityEngine.Events;

public class ReceivePipetteAniEvent : MonoBehaviour
{
  /// <summary>
  /// Receiver for every outline outside the four reference-material ones; assigned in the
  /// inspector, not looked up.
  /// </summary>
  public SubStagePipette script;

  // Start is called before the first frame update
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  void AnimationEventString(string entStart)
  {
    // Used only by the four reference-material branches, which cast it with as and so need the
    // active stage to be a StageAASReferenceMaterials.
    StoryStage stage = SingleSceneObject<GStageDirector>.G.ActiveStage;
    switch (entStart)
    {
      case "Pipette20MoveToTipBox":         
      case "Pipette20TipMount":             
      case "Pipette20TipMounted":           
      case "Pipette20MoveToSampleBeaker":   
      case "Pipette20MoveToTargetBeaker":   
      case "Pipette20MoveToPipetteStand":   
      case "Pipette100MoveToTipBox":          
      case "Pipette100TipMount":            
      case "Pipette100TipMounted":          
      case "Pipette100MoveToSampleBeaker":  
      case "Pipette100MoveToTargetBeaker":  
      case "Pipette100MoveToPipetteStand":  
      case "Pipette200MoveToTipBox":          
      case "Pipette200TipMount":            
      case "Pipette200TipMounted":          
      case "Pipette200MoveToSampleBeaker":  
      case "Pipette200MoveToTargetBeaker":  
      case "Pipette200MoveToPipetteStand":  
      case "Pipette1000MoveToTipBox":        
      case "Pipette1000TipMount":           
      case "Pipette1000TipMounted":         
      case "Pipette1000MoveToSampleBeaker":  
      case "Pipette1000MoveToTargetBeaker":  
      case "Pipette1000MoveToPipetteStand":   
      case "Pipette5000MoveToTipBox":
      case "Pipette5000TipMount":
      case "Pipette5000TipMounted":
      case "Pipette5000MoveToSampleBeaker":
      case "Pipette5000MoveToTargetBeaker":
      case "Pipette5000MoveToPipetteStand":
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
          case "StandardBlank":
            // GetComponent yields null when the sub-stage object lacks this component; Unity's
            // bool test on the result then skips CompletedAni.
            SubStageAASStandardMaterial standardBlankObj = (stage as StageAASReferenceMaterials).m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
            if( standardBlankObj)
            {
              standardBlankObj.CompletedAni(entStart);
            }
            break;
          case "Standard01mg":
            SubStageAASStandard01mg standard01mgObj = (stage as StageAASReferenceMaterials).m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
            if (standard01mgObj)
            {
              standard01mgObj.CompletedAni(entStart);
            }
            break;
          case "Standard05mg":
            SubStageAASStandard05mg standard05mgObj = (stage as StageAASReferenceMaterials).m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
            if (standard05mgObj)
            {
              standard05mgObj.CompletedAni(entStart);
            }
            break;
          case "Standard1mg":
            SubStageAASStandard1mg standard1mgObj = (stage as StageAASReferenceMaterials).m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
            if (standard1mgObj)
            {
              standard1mgObj.CompletedAni(entStart);
            }
            break;
          default:
            script.CompletedAni(entStart);
            break;
        }
        break;
    }
  }
}
