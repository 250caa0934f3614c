/*
 * Runs a story stage that has a single laboratory-arrangements substage. InitializeStage caches
 * the substage component, so it must run before PrepareStage or StopStage, which call into that
 * cached script. PrepareStage and StopStage both dispatch on the "LaboratoryArrangements"
 * storyboard, calling PrepareSubstage and FinalizeSubstage. Every lifecycle method that takes a
 * done callback invokes it synchronously before returning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StageFTIRLaboratoryArrangements : StoryStage
{
    /// <summary>
    /// Must carry a SubstageFTIRLaboratoryArrangements component, otherwise PrepareStage and
    /// StopStage dereference a null script.
    /// </summary>
    public GameObject               m_LaboratoryArrangementsObj;
    private SubstageFTIRLaboratoryArrangements m_SubstageLaboratoryArrangementsScript;

    /// <summary>
    /// The enum has only one value, so both fields always hold LABORATORY_ARRANGEMENTS.
    /// </summary>
    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;

    public enum SUBSTAGE
    {
        LABORATORY_ARRANGEMENTS
    }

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

        m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
        m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;

        m_SubstageLaboratoryArrangementsScript = m_LaboratoryArrangementsObj.GetComponent<SubstageFTIRLaboratoryArrangements>();

        // A null callback is allowed and skipped.
        if (done != null) done();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // An unrecognised storyboard only logs a warning, and done is still invoked afterwards.
        switch (storyboard)
        {
            case "LaboratoryArrangements":
                m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
                m_SubstageLaboratoryArrangementsScript.PrepareSubstage();
                break;

            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null) done();
    }

    /// <summary>
    /// For each name, deactivates the first entry in m_Props whose PropsName matches. Names with no
    /// match are ignored.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> propNames = new List<string>();

        foreach (string prop in props)
        {
            foreach (StageProps sp in m_Props)
            {
                if (sp.PropsName == prop)
                {
                    sp.gameObject.SetActive(false);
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

        // Matches on ActiveStoryboard, not on the storyboard argument.
        switch (ActiveStoryboard)
        {
            case "LaboratoryArrangements":
                m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
                m_SubstageLaboratoryArrangementsScript.FinalizeSubstage();
                break;

            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null) done();
    }

    [SerializeField] protected StageProps[] m_CustomProps;

    /// <summary>
    /// Returns null for every name.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
