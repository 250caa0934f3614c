/*
 * Runs a two-part hotplate lesson as a StoryStage, with a prologue substage and an instructions
 * substage chosen by storyboard name. InitializeStage caches each substage's script and must run
 * before PrepareStage or StopStage, which call into those caches. PrepareStage starts the substage
 * for the named storyboard, and StopStage finalizes the one for the active storyboard. Every
 * lifecycle method that takes a done callback invokes it synchronously before returning, including
 * for unknown storyboards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary>
/// StageHotPlate runs the hotplate prologue and the hotplate instruction sub-stages.
/// </summary>
public class StageHotPlate : StoryStage
{
    public GameObject m_PrologueObj;
    public GameObject m_HotPlateObj;

    SubStageHotPlate m_SubStageHotPlateScript;
    SubStageHotPlatePrologue m_PrologueControlScript;


    /// <summary>
    /// Substage serial number.
    /// </summary>
    public enum SUBSTAGE
    {
        PROLOGUE,
        HOTPLATE_INSTRUCTIONS,
    }
    /// <summary>
    /// m_CurrentSubstage is set when a storyboard is prepared and m_PreviousSubstage when one is
    /// stopped; both start at PROLOGUE.
    /// </summary>
    SUBSTAGE m_PreviousSubstage;
    SUBSTAGE m_CurrentSubstage;

    [SerializeField]

    protected StageProps[] m_CustomProps = null;

    // Runtime Logic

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
        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;
        m_PrologueControlScript = m_PrologueObj.GetComponent<SubStageHotPlatePrologue>();
        m_SubStageHotPlateScript = m_HotPlateObj.GetComponent<SubStageHotPlate>();

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Storyboard names must match "PROLOGUE" or "HotPlate" exactly; any other name logs a warning,
    /// leaves the current substage unchanged and still signals done.
    /// </summary>
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        switch (storyboard)
        {
            case "PROLOGUE":
                {
                    m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                    m_PrologueControlScript.PrepareSubstage();
                    break;
                }
            case "HotPlate":
                {
                    m_CurrentSubstage = SUBSTAGE.HOTPLATE_INSTRUCTIONS;
                    m_SubStageHotPlateScript.PrepareSubstage();
                    break;
                }
            default:
                {
                    Debug.LogWarning("Unknown Storyboard");
                    break;
                }
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// For each requested name, deactivates the first prop in m_Props whose PropsName matches;
    /// names with no match are skipped, and later props sharing a name stay active.
    /// </summary>
    void disableProps(string[] props)
    {
        List<string> tmp = new List<string> { };
        foreach (string item in props)
        {
            foreach (StageProps substage in m_Props)
            {
                if (substage.PropsName == item)
                {
                    substage.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    /// <summary>
    /// Finalizes the substage matching ActiveStoryboard and records it as the previous substage; an
    /// unknown name logs a warning and finalizes nothing, but done is still called.
    /// </summary>
    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");

        switch (ActiveStoryboard)
        {
            case "PROLOGUE":
                {
                    m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                    m_PrologueControlScript.FinalizeSubstage();
                    break;
                }
            case "HotPlate":
                {
                    m_PreviousSubstage = SUBSTAGE.HOTPLATE_INSTRUCTIONS;
                    m_SubStageHotPlateScript.FinalizeSubStage();
                    break;
                }
            default:
                {
                    Debug.LogWarning("Unknown Storyboard");
                    break;
                }
        }
        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// This stage has no custom props.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;

    }
}
