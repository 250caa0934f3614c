/*
 * Drives the reference-materials preparation stage of the story system through its lifecycle
 * overrides. InitializeStage resets the substage markers and caches one controller script from
 * each of six assigned GameObjects. PrepareStage then maps the incoming storyboard name to a
 * SUBSTAGE value and calls that controller's PrepareSubstage, and StopStage calls the matching
 * finalize method for the active storyboard. The same six storyboard names appear in both
 * switches, so a new substage needs a case in each, plus an enum value and a field pair. Each step
 * ends by invoking its done callback so the story system can proceed.
 */
using StoryMaker;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Template StoryStage (State)
/// </summary>
public class StagePreparationOfReferenceMaterials : StoryStage
{
    //  UI를 실행하는 GameObject
    public GameObject m_PrologueObj;
    /// <summary>
    /// Assigned in the inspector; InitializeStage reads a component from each, so all six must be
    /// set before initialization.
    /// </summary>
    public GameObject m_WeightObj;
    public GameObject m_ReferenceMaterial1000mgObj;
    public GameObject m_ReferenceMaterial100mgObj;
    public GameObject m_ColorReagentObj;
    public GameObject m_ReferenceMaterialsDilutionObj;


    //  UI 스크립트
    private SubStagePreparationOfReferenceMaterialsPrologue m_PrologueControlScript;
    /// <summary>
    /// Resolved in InitializeStage; PrepareStage and StopStage call into them, so they are valid
    /// only after initialization.
    /// </summary>
    private SubStageWeightMeasurement m_SubStageWeightMeasurementScript;
    private SubStageReferenceMaterial1000mg m_SubStageReferenceMaterial1000mgScript;
    private SubStageReferenceMaterial100mg m_SubStageReferenceMaterial100mgScript;
    private SubstageColorReagent m_SubstageColorReagentScript;
    private SubstageReferenceMaterialsDilution m_SubstageReferenceMaterialsDilutionScript;

    //  SubStage
    public enum SUBSTAGE
    {
        /// <summary>
        /// One value per storyboard name handled in PrepareStage and StopStage.
        /// </summary>
        PROLOGUE,
        WEIGHT_MEASUREMENT,
        REFERENCE_MATERIAL_1000mg,
        REFERENCE_MATERIAL_100mg,
        COLOR_REAGENT,
        REFERENCE_MATERIALS_DILUTION,
    }
    /// <summary>
    /// Set by StopStage to the substage being stopped, while m_CurrentSubstage is set by
    /// PrepareStage to the one being started; both start as PROLOGUE.
    /// </summary>
    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;

    [SerializeField]
    protected StageProps[] m_CustomProps;


    // Called when this Stage is activated.
    protected override void Activated()
    {
        Debug.Log(this.GetType().Name + " Activated");
    }

    // Called when this Stage is deactivated.
    protected override void Deactivated()
    {
        Debug.Log(this.GetType().Name + " Deactivated");
    }

    // Called when this StoryBoard is changed.
    protected override void StoryboardChanged()
    {
        Debug.Log(this.GetType().Name + " StoryboardChanged");
    }

    // Called when Stage is initialized.
    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(this.GetType().Name + " InitializeStage");

        // Both markers reset to PROLOGUE so a re-initialized stage starts from the first substage.
        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;

        m_PrologueControlScript = m_PrologueObj.GetComponent<SubStagePreparationOfReferenceMaterialsPrologue>();
        m_SubStageWeightMeasurementScript = m_WeightObj.GetComponent<SubStageWeightMeasurement>();
        m_SubStageReferenceMaterial1000mgScript = m_ReferenceMaterial1000mgObj.GetComponent<SubStageReferenceMaterial1000mg>();
        m_SubStageReferenceMaterial100mgScript = m_ReferenceMaterial100mgObj.GetComponent<SubStageReferenceMaterial100mg>();
        m_SubstageColorReagentScript = m_ColorReagentObj.GetComponent<SubstageColorReagent>();
        m_SubstageReferenceMaterialsDilutionScript = m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();


        // Invoked only after every controller is cached, so the story system is not told to
        // continue before the fields are set.
        if (done != null)
        {
            done();
        }
    }

    // Called when Stage is prepared. (Just before to play Stage)
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        // Exact, case-sensitive match on the storyboard name; e.g. "Weight" selects
        // WEIGHT_MEASUREMENT. An unknown name only logs a warning, keeps the previous
        // m_CurrentSubstage and still calls done.
        switch (storyboard)
        {
            case "PROLOGUE":
                m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.PrepareSubstage();
                break;

            case "Weight":
                m_CurrentSubstage = SUBSTAGE.WEIGHT_MEASUREMENT;
                m_SubStageWeightMeasurementScript.PrepareSubstage();
                break;
            case "ReferenceMaterial1000mg":
                m_CurrentSubstage = SUBSTAGE.REFERENCE_MATERIAL_1000mg;
                m_SubStageReferenceMaterial1000mgScript.PrepareSubstage();
                break;
            case "ReferenceMaterial100mg":
                m_CurrentSubstage = SUBSTAGE.REFERENCE_MATERIAL_100mg;
                m_SubStageReferenceMaterial100mgScript.PrepareSubstage();
                break;
            case "ColorReagent":
                m_CurrentSubstage = SUBSTAGE.COLOR_REAGENT;
                m_SubstageColorReagentScript.PrepareSubstage();
                break;
            case "ReferenceMaterialsDilution":
                m_CurrentSubstage = SUBSTAGE.REFERENCE_MATERIALS_DILUTION;
                m_SubstageReferenceMaterialsDilutionScript.PrepareSubstage();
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
    /// For each given name, deactivates the first prop in m_Props whose PropsName equals it; names
    /// with no match are skipped, and a repeated name hits the same prop again.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> propNames = new List<string>();

        foreach (string item in props)
        {
            foreach (StageProps p in m_Props)
            {
                if (p.PropsName == item)
                {
                    p.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    // Do screening for prepared Stage before Storyboard begin
    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(this.GetType().Name + " ScreeningStage");
    }

    // Called when stop current stage
    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " StopStage");

        // Switches on ActiveStoryboard rather than the storyboard argument, so the substage
        // finalized is the one currently active.
        switch (ActiveStoryboard)
        {
            case "PROLOGUE":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.FinalizeSubstage();
                break;
            case "Weight":
                m_PreviousSubstage = SUBSTAGE.WEIGHT_MEASUREMENT;
                m_SubStageWeightMeasurementScript.FinalizeSubstage();
                break;
            case "ReferenceMaterial1000mg":
                m_PreviousSubstage = SUBSTAGE.REFERENCE_MATERIAL_1000mg;
                m_SubStageReferenceMaterial1000mgScript.FinalizeSubStage();
                break;
            case "ReferenceMaterial100mg":
                m_PreviousSubstage = SUBSTAGE.REFERENCE_MATERIAL_100mg;
                m_SubStageReferenceMaterial100mgScript.FinalizeSubStage();
                break;
            case "ColorReagent":
                m_PreviousSubstage = SUBSTAGE.COLOR_REAGENT;
                m_SubstageColorReagentScript.FinalizeSubStage();
                break;
            case "ReferenceMaterialsDilution":
                m_PreviousSubstage = SUBSTAGE.REFERENCE_MATERIALS_DILUTION;
                m_SubstageReferenceMaterialsDilutionScript.FinalizeSubStage();
                break;
            // Unknown names finalize nothing but still reach done below.
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }
        //  done 수행
        if (done != null)
        {
            done();
        }
    }

    // If stage have Custom Props, Find their here
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
