/*
 * Drives one story stage with a single spectroscopy substage. InitializeStage caches the substage
 * script, so it must run before PrepareStage or StopStage use it. PrepareStage maps the storyboard
 * name to that substage and calls PrepareSubstage; StopStage calls FinalizeSubstage. All four
 * lifecycle methods with a `done` callback invoke it synchronously before returning, when it is
 * non-null.
 */
using StoryMaker;
using UnityEngine;
using UnityEngine.Events;

public class StageFTIRPracticeSpectroscopyExperiment : StoryStage {
    public enum SUBSTAGE {
        SPECTROSCOPY_EXPERIMENT
    }

    public GameObject m_SubStageObj;
    private SubstageFTIRPracticeSpectroscopyExperiment m_SubStageScript;
    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;
    [SerializeField] protected StageProps[] m_CustomProps;

    protected override void Activated() {
        Debug.Log(GetType().Name + " Activated");
    }
    protected override void Deactivated() {
        Debug.Log(GetType().Name + " Deactivated");
    }
    protected override void StoryboardChanged() {
        Debug.Log(GetType().Name + " StoryboardChanged");
    }

    /// <summary>
    /// Throws at GetComponent if m_SubStageObj is unassigned; a missing component leaves
    /// m_SubStageScript null for later calls.
    /// </summary>
    protected override void InitializeStage(UnityAction done) {
        Debug.Log(GetType().Name + " InitializeStage");

        m_SubStageScript = m_SubStageObj.GetComponent<SubstageFTIRPracticeSpectroscopyExperiment>();

        if (done != null)
            done();
    }

    protected override void PrepareStage(string storyboard, UnityAction done) {
        Debug.Log(GetType().Name + " PrepareStage");

        // Only "SpectroscopyExperiment" is recognised; any other name just logs a warning and
        // still calls `done`.
        switch (storyboard) {
            case "SpectroscopyExperiment":
                m_CurrentSubstage = SUBSTAGE.SPECTROSCOPY_EXPERIMENT;
                m_SubStageScript.PrepareSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done();
    }

    /// <summary>
    /// For each requested name, hides only the first entry of the base-class m_Props whose
    /// PropsName matches; names with no match are ignored.
    /// </summary>
    private void disableProps(string[] props)
    {
        foreach (string name in props)
        {
            foreach (StageProps o in m_Props)
            {
                if (o.PropsName == name)
                {
                    o.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    protected override void ScreeningStage(string storyboard) {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityAction done) {
        Debug.Log(GetType().Name + " StopStage");

        // Switches on ActiveStoryboard, not the `storyboard` argument, so the stage's current
        // storyboard decides which substage gets finalised.
        switch (ActiveStoryboard) {
            case "SpectroscopyExperiment":
                m_PreviousSubstage = SUBSTAGE.SPECTROSCOPY_EXPERIMENT;
                m_SubStageScript.FinalizeSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        if (done != null)
            done();
    }

    /// <summary>
    /// Returning null means lookups falling back to custom props find nothing here.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName) {
        return null;
    }

}
