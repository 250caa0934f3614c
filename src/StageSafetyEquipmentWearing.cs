/*
 * Drives the safety-equipment stage by mapping StoryMaker storyboards onto two substage
 * controllers: one for the prologue panels and one for the wearing exercise. InitializeStage
 * caches both controllers from their GameObjects, so it must run before PrepareStage or StopStage
 * use them. PrepareStage calls the matching controller's PrepareSubstage when a storyboard begins,
 * and StopStage calls its FinalizeSubstage when it ends. Each of these overrides calls its done
 * callback afterwards, even for an unknown storyboard.
 */
using UnityEngine;
using System.Collections.Generic;
using StoryMaker;
using UnityEngine.Events;

public class StageSafetyEquipmentWearing : StoryStage
{
    public GameObject m_PrologueObj;
    public GameObject m_WearingObj;

    private SubstageSafetyEquipmentPrologue m_PrologueControlScript;
    private SubstageSafetyEquipmentWearing m_WearingControlScript;

    /// <summary>
    /// Substage whose storyboard was most recently stopped; it starts at PROLOGUE.
    /// </summary>
    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;

    [SerializeField]
    protected StageProps[] m_CustomProps;

    /// <summary>
    /// The two values correspond to the two storyboard names handled below, "PROLOGUE" and
    /// "SafetyEquipment".
    /// </summary>
    public enum SUBSTAGE
    {
        PROLOGUE                    = 0,
        SAFETYEQUIPMENT_CHECKING    = 1
    }

    /////////////////////////////////////////////////////////////////////////
    // Override STOFF STAGE
    /////////////////////////////////////////////////////////////////////////
    protected override void Activated()
    {
        Debug.Log(this.GetType().Name + " Activated");
    }

    protected override void Deactivated()
    {
        Debug.Log(this.GetType().Name + " Deactivated");
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(this.GetType().Name + " StoryboardChanged");
    }

    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(this.GetType().Name + " InitializeStage");

        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;

        m_PrologueControlScript = m_PrologueObj.GetComponent<SubstageSafetyEquipmentPrologue>();
        m_WearingControlScript = m_WearingObj.GetComponent<SubstageSafetyEquipmentWearing>();

        if(done != null)
        {
            done();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        // Storyboard names are matched exactly. An unknown name only logs a warning and leaves the
        // current substage and both controllers untouched.
        switch (storyboard)
        {
            case "PROLOGUE":
                m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.PrepareSubstage();
                break;
            case "SafetyEquipment":
                m_CurrentSubstage = SUBSTAGE.SAFETYEQUIPMENT_CHECKING;
                m_WearingControlScript.PrepareSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// For each requested name, deactivates the first prop in m_Props whose PropsName equals it.
    /// Names with no match are skipped, and later props sharing that name stay active.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> removeList = new List<string>();
        foreach (string propsname in props)
        {
            foreach (StageProps prop in m_Props)
            {
                if (prop.PropsName == propsname)
                {
                    prop.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(this.GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " StopStage");

        // Switches on ActiveStoryboard rather than the storyboard argument, so the controller
        // finalized is the one for the storyboard the base class reports as active.
        switch (ActiveStoryboard)
        {
            case "PROLOGUE":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.FinalizeSubstage();
                break;
            case "SafetyEquipment":
                m_PreviousSubstage = SUBSTAGE.SAFETYEQUIPMENT_CHECKING;
                m_WearingControlScript.FinalizeSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// No custom lookup: every name resolves to null here.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
