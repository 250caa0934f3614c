/*
 * Story stage for the laboratory-arrangement storyboard, which delegates the work to the
 * SubStageAASLaboratoryArrangement component on a linked object. InitializeStage caches that
 * component and swaps scene visibility. PrepareStage then sets up the sub-stage for the named
 * storyboard, and StopStage finalizes it for the active one. Each hook that takes a done callback
 * invokes it synchronously before returning.
 */
using System.Collections.Generic;
using System.Diagnostics;
using StoryMaker;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class StageAASLaboratoryArrangement : StoryStage
{
    public GameObject m_SubStageLaboratoryArrangementObj = null;

    /// <summary>
    /// These objects are hidden while the stage is initialised; HideGameObjectList always sets them
    /// to the opposite state of the tool layer below.
    /// </summary>
    public GameObject[] m_HideGameObjectList = null;
    public GameObject m_AnalysisSampleToolLayerObj = null;

    SubStageAASLaboratoryArrangement m_LaboratoryArrangementControlScript = null;

    [SerializeField] protected StageProps[] m_CustomProps;

    public StageAASLaboratoryArrangement()
    {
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

        // Cached here so PrepareStage and StopStage can reach the sub-stage. Both use it without a
        // null check, so InitializeStage must run first.
        m_LaboratoryArrangementControlScript = m_SubStageLaboratoryArrangementObj.GetComponent<SubStageAASLaboratoryArrangement>();

        HideGameObjectList(true);

        if(done != null)
        {
            done();
        }
    }
    
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");

        // Only "LaboratoryArrangement" prepares the sub-stage. Any other name just logs a warning,
        // and done is still called either way.
        switch (storyboard)
        {
        case "LaboratoryArrangement":
            m_LaboratoryArrangementControlScript.PrepareSubstage();
            break;
        default:
        {
            Debug.LogWarning("Unknown Storyboard");
        }
        break;
    }

    if(done != null)
    {
        done();
    }
}

    /// <summary>
    /// For each name, deactivates the first entry in the inherited m_Props whose PropsName matches.
    /// Names with no match are skipped.
    /// </summary>
    void disableProps(string[] props)
    {
        List<string> update_props = new List<string>();
        foreach (string name in props)
        {
            foreach (StageProps p in m_Props)
            {
                if( p.PropsName == name)
                {
                    p.gameObject.SetActive(false);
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
        // The switch reads ActiveStoryboard rather than the storyboard argument, which is only
        // logged above.
        switch (ActiveStoryboard)
        {
            case "LaboratoryArrangement":
            m_LaboratoryArrangementControlScript.FinalizeSubstage();
            break;
            default:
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

    void HideGameObjectList(bool b)
    {
        // true hides every listed object and shows the tool layer; false does the reverse.
        foreach(GameObject obj in m_HideGameObjectList)
        {
            obj.SetActive(!b);
        }
        m_AnalysisSampleToolLayerObj.SetActive(b);
    }
}
