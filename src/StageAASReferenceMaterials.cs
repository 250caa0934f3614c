/*
 * Runs the reference-material story stage, which has a prologue and four Standard sub-stages, each
 * on its own GameObject. InitializeStage caches each sub-stage's control component, and it must
 * run before PrepareStage or StopStage because they call those cached references. PrepareStage
 * maps a storyboard name to a sub-stage and calls its PrepareSubstage. StopStage calls
 * FinalizeSubstage on the sub-stage of the active storyboard. Every step calls its done callback
 * synchronously once the sub-stage call returns.
 */
using UnityEngine;
using UnityEngine.Events;

public class StageAASReferenceMaterials : StoryStage
{
    /// <summary>
    /// Member names are used as they stand and correspond to the storyboard names handled below.
    /// </summary>
    public enum SUBSTAGE
    {
        PROLOGUE,
        STDANDARD_BLANK,
        STDANDARD_01MG,
        STDANDARD_05MG,
        STDANDARD_1MG
    }

    /// <summary>
    /// Assigned in the Inspector. Each GameObject must carry the control component that
    /// InitializeStage looks for.
    /// </summary>
    public GameObject m_SubStagePrologueObj;
    public GameObject m_SubStageStandardBlankObj;
    public GameObject m_SubStageStandard01mgObj;
    public GameObject m_SubStageStandard05mgObj;
    public GameObject m_SubStageStandard1mgObj;

    private SubStageAASReferenceMaterialsPrologue m_PrologueControlScript;
    private SubStageAASStandardMaterial m_StandBlankScript;
    private SubStageAASStandard01mg m_Stand01mgScript;
    private SubStageAASStandard05mg m_Stand05mgScript;
    private SubStageAASStandard1mg m_StandlmgScript;

    /// <summary>
    /// Written by StopStage and set to PROLOGUE on initialisation; it is not read in this class.
    /// </summary>
    private SUBSTAGE m_PreviousSubstage;
    /// <summary>
    /// Written by PrepareStage; it is not read in this class.
    /// </summary>
    private SUBSTAGE m_CurrentSubstage;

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

    protected override void InitializeStage(UnityEngine.Events.UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");
        m_PreviousSubstage = SUBSTAGE.PROLOGUE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;

        // GetComponent returns null when the component is absent, and the later Prepare or
        // Finalize call on that sub-stage would then fail.
        m_PrologueControlScript = m_SubStagePrologueObj.GetComponent<SubStageAASReferenceMaterialsPrologue>();
        m_StandBlankScript = m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
        m_Stand01mgScript = m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
        m_Stand05mgScript = m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
        m_StandlmgScript = m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();

        if (done != null)
        {
            done();
        }
    }

    protected override void PrepareStage(string storyboard, UnityEngine.Events.UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");
        // The names must match the storyboard strings exactly. "PROLOGUE" is upper case, while the
        // other four are mixed case.
        switch (storyboard)
        {
            case "PROLOGUE":
                m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.PrepareSubstage();
                break;

            case "StandardBlank":
                m_CurrentSubstage = SUBSTAGE.STDANDARD_BLANK;
                m_StandBlankScript.PrepareSubstage();
                break;

            case "Standard01mg":
                m_CurrentSubstage = SUBSTAGE.STDANDARD_01MG;
                m_Stand01mgScript.PrepareSubstage();
                break;

            case "Standard05mg":
                m_CurrentSubstage = SUBSTAGE.STDANDARD_05MG;
                m_Stand05mgScript.PrepareSubstage();
                break;

            case "Standard1mg":
                m_CurrentSubstage = SUBSTAGE.STDANDARD_1MG;
                m_StandlmgScript.PrepareSubstage();
                break;

            default:
                // An unknown storyboard leaves m_CurrentSubstage unchanged, and done is still
                // called below.
                Debug.LogWarning("Unknown Storyboard");
                break;
        }

        // A null done is allowed, so callers need not pass a continuation.
        if (done != null)
        {
            done();
        }
    }

    private void disableProps(string[] props)
    {
        foreach (var prop in props)
        {
            foreach (var item in m_Props)
            {
                if (item.PropsName != prop) continue;

                item.gameObject.SetActive(false);
                break;
            }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    protected override void StopStage(string storyboard, UnityEngine.Events.UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");
        Debug.Log(" ### StopStage storyboard = " + storyboard);

        // The switch reads ActiveStoryboard rather than the storyboard parameter, which is only
        // logged. The sub-stage finalised is the one currently active.
        switch (ActiveStoryboard)
        {
            case "PROLOGUE":
                m_PreviousSubstage = SUBSTAGE.PROLOGUE;
                m_PrologueControlScript.FinalizeSubstage();
                break;

            case "StandardBlank":
                m_PreviousSubstage = SUBSTAGE.STDANDARD_BLANK;
                m_StandBlankScript.FinalizeSubstage();
                break;

            case "Standard01mg":
                m_PreviousSubstage = SUBSTAGE.STDANDARD_01MG;
                m_Stand01mgScript.FinalizeSubstage();
                break;

            case "Standard05mg":
                m_PreviousSubstage = SUBSTAGE.STDANDARD_05MG;
                m_Stand05mgScript.FinalizeSubstage();
                break;

            case "Standard1mg":
                m_PreviousSubstage = SUBSTAGE.STDANDARD_1MG;
                m_StandlmgScript.FinalizeSubstage();
                break;

            default:
                break;
        }

        // Called even when no case matched, so stopping never stalls on an unknown storyboard.
        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Returns null for every name, so this stage contributes no custom props.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }
}
