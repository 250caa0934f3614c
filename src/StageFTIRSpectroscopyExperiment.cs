/*
 * Runs a story stage with two substages, a prologue and a spectroscopy experiment, and maps each
 * storyboard name to its substage component. InitializeStage caches both substage components and
 * resets the trackers, so it has to run before PrepareStage or StopStage. PrepareStage prepares
 * the substage named by the storyboard. StopStage finalizes the substage of the active storyboard.
 * Each of these methods then calls its done callback synchronously.
 */
using UnityEngine;
using UnityEngine.Events;

public class StageFTIRSpectroscopyExperiment : StoryStage
{
    public enum SUBSTAGE
    {
        PROLOGUE,
        SPECTROSCOPY_EXPERIMENT,
    }

    public GameObject m_PrologueObj;
    public GameObject m_SubStageObj;

    SubstageFTIRSpectroscopyExperimentPrologue m_PrologueControlScript;
    SubstageFTIRSpectroscopyExperiment m_SubStageScript;

    /// <summary>
    /// These values are set only here, in InitializeStage, PrepareStage and StopStage: previous
    /// holds the substage last stopped and current the substage last prepared.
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


        // Each assigned object must carry the matching substage component, because PrepareStage
        // and StopStage call these references without a null check.
        m_PrologueControlScript = m_PrologueObj.GetComponent<SubstageFTIRSpectroscopyExperimentPrologue>();
        m_SubStageScript = m_SubStageObj.GetComponent<SubstageFTIRSpectroscopyExperiment>();

        if (done != null)
        {
            done();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");
        // Names must match exactly. Any other name only logs a warning, leaves m_CurrentSubstage
        // unchanged and still reaches done.
        switch (storyboard)
        {
            case "Prologue":
                m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.PrepareSubstage();

                break;

            case "SpectroscopyExperiment":
                m_CurrentSubstage = SUBSTAGE.SPECTROSCOPY_EXPERIMENT;
                m_SubStageScript.PrepareSubstage();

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

    void disableProps(string[] props)
    {
        foreach (var item in props)
        {
            foreach (var stageProps in m_Props)
            {
                if (stageProps.PropsName == item)
                {
                    stageProps.gameObject.SetActive(false);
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

        // This switch reads ActiveStoryboard, not the storyboard parameter, so it finalizes the
        // substage of the storyboard now active on the stage.
        switch (ActiveStoryboard)
        {
            case "Prologue":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.FinalizeSubstage();
                break;

            case "SpectroscopyExperiment":
                m_PreviousSubstage = SUBSTAGE.SPECTROSCOPY_EXPERIMENT;
                m_SubStageScript.FinalizeSubstage();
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

    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
