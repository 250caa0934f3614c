/*
 * Drives a story stage made of four substages, each tied to a storyboard name. InitializeStage
 * fetches one controller component from each assigned GameObject, and PrepareStage and StopStage
 * then use those controllers, so initialization must come first. PrepareStage records the entering
 * substage and prepares it; StopStage records the leaving one as previous and finalizes it.
 * Initialize, Prepare and Stop each call their done callback synchronously at the end when it is
 * not null; the other lifecycle overrides only log.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSpectroscopyExperiment : StoryStage {      // 분광 실험

    /// <summary>
    /// Numbered 0 to 3 from PROLOGUE; each value matches one storyboard name in PrepareStage and
    /// StopStage.
    /// </summary>
    public enum SUBSTAGE {
        PROLOGUE = 0,
        SAMPLE_MOUNTING,
        ABSORBANCE_MEASUREMENT,
        CONCENTRATION_CALCULATION
    }

    public GameObject m_PrologueObj;
    public GameObject m_SampleMountingObj;
    public GameObject m_AbsorbanceMeasurementObj;
    public GameObject m_ConcentrationCalculationObj;

    SubstageSpectroscopyExperimentPrologue m_PrologueControlScript;
    SubstageSampleMounting m_SubstageSampleMountingScript;
    SubstageAbsorbanceMeasurement m_SubstageAbsorbanceMeasurementScript;
    SubstageConcentrationCalculation m_SubstageConcentrationCalculationScript;

    /// <summary>
    /// Both start at PROLOGUE in InitializeStage; StopStage sets the previous one to the substage
    /// being left.
    /// </summary>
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

        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;

        // Each object must carry its matching component; a missing one leaves the field null, and
        // the later Prepare or Stop call for that storyboard would then throw a
        // NullReferenceException.
        m_PrologueControlScript = m_PrologueObj.GetComponent<SubstageSpectroscopyExperimentPrologue>();
        m_SubstageSampleMountingScript = m_SampleMountingObj.GetComponent<SubstageSampleMounting>();
        m_SubstageAbsorbanceMeasurementScript = m_AbsorbanceMeasurementObj.GetComponent<SubstageAbsorbanceMeasurement>();
        m_SubstageConcentrationCalculationScript = m_ConcentrationCalculationObj.GetComponent<SubstageConcentrationCalculation>();

        if(done != null)
            done();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        switch(storyboard)
        {
            case "Prologue":
                m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.PrepareSubstage();
                break;
            case "SampleMounting":
                m_CurrentSubstage = SUBSTAGE.SAMPLE_MOUNTING;
                m_SubstageSampleMountingScript.PrepareSubstage();
                break;
            case "AbsorbanceMeasurement":
                m_CurrentSubstage = SUBSTAGE.ABSORBANCE_MEASUREMENT;
                m_SubstageAbsorbanceMeasurementScript.PrepareSubstage();
                break;
            case "ConcentrationCalculation":
                m_CurrentSubstage = SUBSTAGE.CONCENTRATION_CALCULATION;
                m_SubstageConcentrationCalculationScript.PrepareSubstage();
                break;
            // Unknown names only log a warning, leaving m_CurrentSubstage unchanged, and done is
            // still called below.
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if(done != null)
            done();
    }

    /// <summary>
    /// Deactivates, for each name, the first entry in m_Props whose PropsName matches; names with
    /// no match are skipped, and later entries with the same name stay active.
    /// </summary>
    private void disableProps(string[] props)
    {
        foreach(var item in props)
        {
            foreach(var prop in m_Props)
            {
                if(prop.PropsName == item)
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

        // Chooses the substage from the stage's ActiveStoryboard rather than the storyboard
        // argument.
        switch (ActiveStoryboard)
        {
            case "Prologue":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.FinalizeSubstage();
                break;
            case "SampleMounting":
                m_PreviousSubstage = SUBSTAGE.SAMPLE_MOUNTING;
                m_SubstageSampleMountingScript.FinalizeSubstage();
                break;
            case "AbsorbanceMeasurement":
                m_PreviousSubstage = SUBSTAGE.ABSORBANCE_MEASUREMENT;
                m_SubstageAbsorbanceMeasurementScript.FinalizeSubstage();
                break;
            case "ConcentrationCalculation":
                m_PreviousSubstage = SUBSTAGE.CONCENTRATION_CALCULATION;
                m_SubstageConcentrationCalculationScript.FinalizeSubstage();
                break;
            // An unknown active storyboard leaves m_PreviousSubstage unchanged and finalizes
            // nothing.
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done();
    }

    /// <summary>
    /// Returns null for any name.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }

}
