/*
 * Drives a story stage that has a single laboratory-arrangements substage through the StoryStage
 * lifecycle hooks. InitializeStage caches the substage component from m_LaboratoryArrangementsObj.
 * PrepareStage and StopStage then use that cached reference to prepare and finalize the substage
 * for the "LaboratoryArrangements" storyboard, so initialization has to come first. Each hook that
 * takes a done callback invokes it synchronously before returning. This includes unrecognized
 * storyboards, which only log a warning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StageLaboratoryArrangements : StoryStage
{
    public enum SUBSTAGE
    {
        LABORATORY_ARRANGEMENTS
    }

    // ------------------------------------------------------------------------
    // Serialized Variable
    // ------------------------------------------------------------------------
    // Lab Arrangements Stage
    public GameObject m_LaboratoryArrangementsObj;

    // Custom Props
    [SerializeField]
    protected StageProps[] m_CustomProps;
    /// <summary>
    /// This stays null until InitializeStage runs, and both PrepareStage and StopStage call through
    /// it.
    /// </summary>
    private SubstageLaboratoryArrangements m_SubstageLaboratoryArrangementsScript;

    // Private Variable
    private SUBSTAGE m_PreviousSubstage;
    /// <summary>
    /// The substage enum has only one value, so every assignment to these two fields writes that
    /// same value.
    /// </summary>
    private SUBSTAGE m_CurrentSubstage;

	// Unity Method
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

	protected override void InitializeStage(UnityEngine.Events.UnityAction done)
	{
        Debug.Log(this.GetType().Name + " InitializeStage");

        m_PreviousSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;
        m_CurrentSubstage = SUBSTAGE.LABORATORY_ARRANGEMENTS;

        m_SubstageLaboratoryArrangementsScript = m_LaboratoryArrangementsObj.GetComponent<SubstageLaboratoryArrangements>();


        // The callback runs only after the component lookup, so the caller continues with the
        // reference already cached.
        if (done != null) done();
	}

	protected override void PrepareStage(string storyboard, UnityEngine.Events.UnityAction done)
	{
        Debug.Log(this.GetType().Name + " PrepareStage");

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

        if (done != null)
            done();
	}
    /// <summary>
    /// For each requested name, this deactivates the first entry in m_Props whose PropsName
    /// matches. Names with no match are ignored, and any later props sharing a matched name stay
    /// active.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> l_props = new List<string>();

        foreach (string _propsName in props)
        {
            foreach (StageProps _prop in this.m_Props)
            {
                if (_prop.PropsName == _propsName)
                {
                    _prop.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
	protected override void ScreeningStage(string storyboard)
	{
        Debug.Log(this.GetType().Name + " ScreeningStage");
    }

	protected override void StopStage(string storyboard, UnityEngine.Events.UnityAction done)
	{
        Debug.Log(this.GetType().Name + " StopStage");

        // This switches on the ActiveStoryboard property, not on the storyboard argument passed
        // in.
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

        if (done != null)
            done();
    }

	protected override StageProps FindPropsCustom(string propsName)
	{
        // It always returns null, so no custom props are resolved by name on this stage.
        return null;
    }
}
