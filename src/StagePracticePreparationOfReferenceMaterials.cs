/*
 * Runs a stage with one storyboard, "PreparationOfReferenceMaterials". InitializeStage caches the
 * substage component from m_SubStageObj. PrepareStage starts that substage and StopStage finalizes
 * it, and each calls done at the end. Any other storyboard only logs a warning. The activation,
 * storyboard-change and screening hooks only log.
 */
using UnityEngine;
using System.Collections.Generic;
using StoryMaker;
using UnityEngine.Events;

public class StagePracticePreparationOfReferenceMaterials : StoryStage
{
    public enum SUBSTAGE
    {
        REFERENCE_MATERIALS,
    }

    public GameObject m_SubStageObj = null;
    private SubstagePracticePreparationOfReferenceMaterials m_SubStageScript = null;

    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;

    [SerializeField]
    protected StageProps[] m_CustomProps;

    /*-------START-------*/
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

        // This must succeed before PrepareStage or StopStage handles the known storyboard, since
        // both call into m_SubStageScript; if m_SubStageObj lacks the component, those calls
        // throw.
        this.m_SubStageScript = this.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();

        if (done != null)
        {
            done();
        }
    }

    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");

        // An unknown storyboard skips the substage, but done below still runs.
        switch (storyboard)
        {

            case "PreparationOfReferenceMaterials":
                {
                    this.m_SubStageScript.PrepareSubstage();
                    break;
                }
            default:
                {
                    Debug.LogWarning("Unknown Storyboard");
                    break;
                }
        }

        if (done != null)
        {
            done();
        }

    }

    /// <summary>
    /// For each name, deactivates the first prop in m_Props with that PropsName; names with no
    /// match are passed over, and later props sharing a name stay active.
    /// </summary>
    void disableProps(string[] props)
    {
        List<string> propsErrList = new List<string>();
        foreach (var i in props)
        {
            foreach (StageProps p in m_Props)
            {
                if (p.PropsName == i)
                {
                    p.gameObject.SetActive(false);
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

        // Chooses by ActiveStoryboard rather than the storyboard argument.
        switch (ActiveStoryboard)
        {
            case "PreparationOfReferenceMaterials":
                {
                    this.m_SubStageScript.FinalizeSubstage();
                    break;
                }
            default:
                {
                    Debug.LogWarning("Unknown Storyboard");
                    break;
                }
        }

        if (done != null)
        {
            done();
        }

    }

    protected override StageProps FindPropsCustom(string propsName)
    {
        // No custom lookup happens, so every name yields null.
        return null;
    }
    /*-------END-------*/
}
