/*
 * Runs a story stage with four storyboards: PROLOGUE, SampleWeight, SampleDissolution and
 * SampleMake. Each storyboard is driven by a sub-stage script that InitializeStage caches from its
 * GameObject. PrepareStage resets shared visibility and calls the matching PrepareSubstage.
 * StopStage calls FinalizeSubstage for the active storyboard. InitializeStage must therefore run
 * before PrepareStage or StopStage, which use the cached scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GC.Event;
using StoryMaker;
using GC.Auth;


public class StageAASAnalysisSample : StoryStage
{
    public GameObject m_SubStagePrologueObj;
    public GameObject m_SubStageAASSampleWeightObj;
    public GameObject m_SubStageAASSampleDissolutionObj;
    public GameObject m_SubStageAASSampleMakeObj;
    public GameObject[] m_HideGameObjectList;

    public GameObject m_AnalysisSampleToolLayerObj;     // 하단UI의 분석 시료 도구 레이어

    private SubStageAASAnalysisSamplePrologue m_PrologueControlScript;
    private SubStageAASSampleWeight m_SubStageAASSampleWeightScript;
    private SubStageAASSampleDissolution m_SubStageAASSampleDissolutionScript;
    private SubStageAASSampleMake m_SubStageAASSampleMakeScript;

    [SerializeField] protected StageProps[] m_CustomProps = null;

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


    /// <summary>
    /// Takes one component from each sub-stage object. A missing component leaves its field null,
    /// and a later Prepare or Finalize call on it would throw.
    /// </summary>
    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

        m_PrologueControlScript = m_SubStagePrologueObj.GetComponent<SubStageAASAnalysisSamplePrologue>();
        m_SubStageAASSampleWeightScript = m_SubStageAASSampleWeightObj.GetComponent<SubStageAASSampleWeight>();
        m_SubStageAASSampleDissolutionScript = m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>();
        m_SubStageAASSampleMakeScript = m_SubStageAASSampleMakeObj.GetComponent<SubStageAASSampleMake>();

        if (done != null)
            done();
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");
        // Every storyboard starts with the hidden list hidden and the bottom sample-tool layer
        // shown.
        HideGameObjectList(true);

        // An unknown storyboard only logs a warning, and done is still called below.
        switch (storyboard)
        {
            case "PROLOGUE":
                m_PrologueControlScript.PrepareSubstage();
                break;
            case "SampleWeight":
                m_SubStageAASSampleWeightScript.PrepareSubstage();
                break;
            case "SampleDissolution":
                m_SubStageAASSampleDissolutionScript.PrepareSubstage();
                break;
            case "SampleMake":
                m_SubStageAASSampleMakeScript.PrepareSubstage();
                break;
            default:
                Debug.LogWarning("Unknown Storyboard");
                break;
        }
        if (done != null)
            done();
    }

    /// <summary>
    /// For each name, this deactivates the first entry in m_Props whose PropsName matches, then
    /// moves on to the next name. Names with no match are skipped. If several props share a name,
    /// only the first is deactivated.
    /// </summary>
    private void disableProps(string[] props)
    {
        foreach (var target in props)
        {
            foreach (StageProps stageProps in m_Props)
            {
                if (stageProps.PropsName == target)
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
            Debug.Log(" ### StopStage storyboard = " + storyboard);
            // The switch uses ActiveStoryboard rather than the storyboard argument, which is only
            // logged.
            switch (ActiveStoryboard)
            {
                case "PROLOGUE":
                    m_PrologueControlScript.FinalizeSubstage();
                    break;
                case "SampleWeight":
                    m_SubStageAASSampleWeightScript.FinalizeSubstage();
                    break;
                case "SampleDissolution":
                    m_SubStageAASSampleDissolutionScript.FinalizeSubstage();

                    break;
                case "SampleMake":
                    m_SubStageAASSampleMakeScript.FinalizeSubstage();
                    break;

                default:
                    break;
            }
        
        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// No props are found by name through this override. It returns null for every name.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }

    /// <summary>
    /// With true, every listed object is deactivated and the tool layer is activated. With false,
    /// the reverse happens.
    /// </summary>
    private void HideGameObjectList(bool b)
    {
        foreach (GameObject hideGameObj in m_HideGameObjectList)
        {
            hideGameObj.SetActive(!b);
        }
        m_AnalysisSampleToolLayerObj.SetActive(b);
    }
}
