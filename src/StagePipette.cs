/*
 * Story stage for the pipette lesson, with two storyboards: "PROLOGUE", handled by
 * SubStagePipettePrologue, and "Pipette", handled by SubStagePipette. InitializeStage fetches both
 * components, so it must run before PrepareStage or StopStage, which call into them. PrepareStage
 * records the current substage and prepares the matching component. StopStage finalizes the
 * component for ActiveStoryboard and records it as the previous substage. Both invoke done
 * afterwards, even for unknown storyboards, which only log a warning.
 */
using System.Collections.Generic;
using UnityEngine;
using StoryMaker;
using StoryMaker.Data;
using UnityEngine.Events;

public class StagePipette : StoryStage
{
  public GameObject m_PrologueObj;              //  프롤로그 화면
  public GameObject m_PipetteObj;

  SubStagePipette m_SubStagePipetteScript;
  SubStagePipettePrologue m_PrologueControlScript;

  // Substages
  public enum SUBSTAGE { PROLOGUE, PIPETTE_INSTRUCTIONS };

  SUBSTAGE m_PreviousSubstage;
  SUBSTAGE m_CurrentSubstage;

  [SerializeField]
  protected StageProps[] m_CustomProps;

  protected override void Activated()
  {
    Debug.Log(GetType().Name + " Activated");
  }

  protected override void Deactivated()
  {
    Debug.Log(GetType().Name + " Deactivated");
  }

  protected override void StoryboardChanged()
  {
    Debug.Log(GetType().Name + " StoryboardChanged");
  }

  protected override void InitializeStage(UnityAction done)
  {
    Debug.Log(GetType().Name + " InitializeStage");

    // Both start at PROLOGUE; PrepareStage updates the current one and StopStage the previous one,
    // and nothing in this class reads either back.
    m_PreviousSubstage = SUBSTAGE.PROLOGUE;
    m_CurrentSubstage = SUBSTAGE.PROLOGUE;

    m_PrologueControlScript = m_PrologueObj.GetComponent<SubStagePipettePrologue>();
    m_SubStagePipetteScript = m_PipetteObj.GetComponent<SubStagePipette>();

    if (done != null)
      done();
  }

  protected override void PrepareStage(string storyboard, UnityAction done)
  {
    Debug.Log(GetType().Name + " PrepareStage");
    switch (storyboard)
    {
      case "PROLOGUE":
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;
        m_PrologueControlScript.PrepareSubstage();
        break;

      // Pipette 조작법 및 주의사항
      case "Pipette":
        m_CurrentSubstage = SUBSTAGE.PIPETTE_INSTRUCTIONS;
        m_SubStagePipetteScript.PrepareSubstage();
        break;

      default:
        Debug.LogWarning("Unknown Storyboard");
        break;
    }

    if (done != null)
      done();
  }

  /// <summary>
  /// For each given name, deactivates the first m_Props entry whose PropsName matches; names
  /// without a match are passed over.
  /// </summary>
  void disableProps(string[] props)
  {
    List<string> disableProps = new List<string>();
    foreach (string propsName in props)
    {
      foreach (var prop in m_Props)
      {
        if (prop.PropsName == propsName)
        {
          prop.gameObject.SetActive(false);
          break;
        }
      }
    }
  }

  protected override void ScreeningStage(string storyboard)
  {
    Debug.Log(GetType().Name + " ScreeningStage");
  }

  protected override void StopStage(string storyboard, UnityAction done)
  {
    Debug.Log(GetType().Name + " StopStage");

    // Finalizes by ActiveStoryboard rather than the storyboard argument, so an argument that
    // differs from the active storyboard has no effect here.
    switch (ActiveStoryboard)
    {
      case "PROLOGUE":
        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_PrologueControlScript.FinalizeSubstage();
        break;

      case "Pipette":
        m_PreviousSubstage = SUBSTAGE.PIPETTE_INSTRUCTIONS;
        m_SubStagePipetteScript.FinalizeSubStage();
        break;

      default:
        Debug.LogWarning("Unknown Storyboard");
        break;
    }

    if (done != null)
      done();
  }

  protected override StageProps FindPropsCustom(string propsName)
  {
    return null;
  }
}
