/*
 * Runs a lab-tool study stage with two kinds of storyboard. A "PROLOGUE" storyboard plays a splash
 * clip forward, and when the clip finishes the highlight objects glow and become clickable. Each
 * tool storyboard clones that tool's model, glides the clone to a center spot and then hands off
 * to the matching substage component. PrepareStage and StopStage choose the work from the
 * storyboard string and call done only after the move coroutine or the rewound clip has finished.
 * Stopping a tool moves its clone back, destroys it and shows the models again. Stopping any other
 * storyboard rewinds the splash clip, and SetAnimationState then invokes the stored done callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Holds at most one cloned tool model at a time in m_CloneModelObj, and the substage and
/// animation-direction fields carry state between the storyboard callbacks.
/// </summary>
public class StageTool : StoryStage
{
    /// <summary>
    /// Start and end transform values read by ModelMoveEffect when it begins and used on every
    /// frame of the move; all moves share these fields.
    /// </summary>
    Vector3 m_StartPos, m_EndPos, m_StartRotate, m_EndRotate, m_StartScale, m_EndScale;
    /// <summary>
    /// NONE is written only to m_PreviousSubstage, where it means the next PROLOGUE should play the
    /// splash clip.
    /// </summary>
    public enum SUBSTAGE { NONE, PROLOGUE, BEAKER, DIGITALPIPET, MICROSCALE, HOTPLATE, FUMEHOOD }

    /// <summary>
    /// Source tool models, searched in array order for the first whose name contains a storyboard
    /// name, so overlapping names resolve to the earlier entry.
    /// </summary>
    [SerializeField]
    public GameObject[] m_ToolModelsObj;
    /// <summary>
    /// Destination transforms for a clone, also matched by name substring; if none matches, the
    /// clone never moves and the caller's done is never called.
    /// </summary>
    public GameObject[] m_ToolModelsCenterObj;
    public Transform m_ToolModelsCameraObj;
    /// <summary>
    /// Transforms that get a Highlighter and a ModelClickControl once the splash has played
    /// forward, and lose them when it plays back.
    /// </summary>
    public Transform[] m_Highlights;
    /// <summary>
    /// Shown on PROLOGUE; m_UnUsedObject below is hidden there and again in FinalizeSubStage.
    /// </summary>
    public GameObject[] m_UseObject;
    public GameObject[] m_UnUsedObject;
    public GameObject m_ToolLabelObj;
    public Animation m_ToolSplashAnimation;
    /// <summary>
    /// Duration in seconds of a clone's move; with 1.0 and a 60 fps frame time the clone is about
    /// halfway after 30 frames.
    /// </summary>
    public float m_DefaultTransitionTime = 1.0f;    

    public SubStageBeakerTheory m_SubStageBeaker;
    public SubStageDigitalPipetTheory m_SubStageDigitalPipet;
    public SubStageMicroScaleTheory m_SubStageMicroScale;
    public SubStageHotPlateTheory m_SubStageHotPlate;
    public SubStageFumeHoodTheory m_SubStageFumeHood;
    
    /// <summary>
    /// Filled by StageInstantHighlightOn with each Highlighter it adds, so ClearInstantHighlights
    /// can destroy exactly those.
    /// </summary>
    [Header("Instant Lists")]
    public List<HighlightingSystem.Highlighter> m_InstantHighlight;

    /// <summary>
    /// Set to the prior substage when a tool storyboard starts, and reset to NONE by the default
    /// StopStage path so the splash replays next time.
    /// </summary>
    private SUBSTAGE m_PreviousSubstage;
    private SUBSTAGE m_CurrentSubstage;
    /// <summary>
    /// Gates SetAnimationState: FORWARD makes it ignore "start", REWIND makes it ignore "end", and
    /// either case returns it to NONE.
    /// </summary>
    private ANIPLAYDIRECTION m_AnimationPlayDirection;

    public enum ANIPLAYDIRECTION { NONE, FORWARD, REWIND }
    /// <summary>
    /// Callback saved by ReverseAnimationPlay and invoked when a "start" state arrives while the
    /// clip is not running forward.
    /// </summary>
    private UnityAction m_AnimationDone;
    private float m_ElapsedTime = 0;
    /// <summary>
    /// Set by CreateCloneModelObject and destroyed either by a hiding transition or directly in
    /// FinalizeSubStage; StopStage finds its source model again by this clone's name.
    /// </summary>
    private GameObject m_CloneModelObj;
    /// <summary>
    /// Created in InitializeStage; StudyDoneCheck and FinalizeSubStage read its Count, so they rely
    /// on InitializeStage having run first.
    /// </summary>
    private List<GameObject> m_StudyDoneObject;

    [SerializeField]
    protected StageProps[] m_CustomProps;

    /// <summary>
    /// Reacts to the splash clip reaching an end: "start" completes a rewind and "end" completes a
    /// forward play. Other strings do nothing.
    /// </summary>
    public void SetAnimationState(string state)
    {
        switch (state)
        {
            case "start":
                {
                    Debug.Log(" ************* m_AnimationPlayDirection = " + m_AnimationPlayDirection);
                    // Ignored during forward play, because the clip's start is also passed at the
                    // beginning of a forward run.
                    if (m_AnimationPlayDirection == ANIPLAYDIRECTION.FORWARD)
                        return;

                    // Runs the done callback that StopStage passed to ReverseAnimationPlay,
                    // finishing that stop.
                    if (m_AnimationDone != null)
                        m_AnimationDone.Invoke();

                    // Removes the highlight and click components added when the forward play
                    // ended, so the reverse state starts without them.
                    ClearInstantHighlights(m_Highlights, m_InstantHighlight);
                    m_AnimationPlayDirection = ANIPLAYDIRECTION.NONE;
                    break;
                }                

            case "end":
                {
                    Debug.Log(" ************* m_AnimationPlayDirection = " + m_AnimationPlayDirection);
                    // Ignored while rewinding, because the reversed clip begins at its end.
                    if (m_AnimationPlayDirection == ANIPLAYDIRECTION.REWIND)
                        return;
                    // Each call adds another Highlighter and ModelClickControl per highlight, so
                    // it relies on ClearInstantHighlights having run between forward plays.
                    StageInstantHighlightOn(m_Highlights, m_InstantHighlight, string.Empty);
                    
                    m_AnimationPlayDirection = ANIPLAYDIRECTION.NONE;
                    break;
                }
        }
    }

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

    /// <summary>
    /// Resets the substage state to PROLOGUE with no previous substage, which makes the first
    /// PROLOGUE play the splash clip. It creates the study-done list and calls done at once.
    /// </summary>
    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(this.GetType().Name + " InitializeStage");
        m_PreviousSubstage = SUBSTAGE.NONE;
        m_CurrentSubstage = SUBSTAGE.PROLOGUE;
        m_AnimationPlayDirection = ANIPLAYDIRECTION.NONE;
        m_StudyDoneObject = new List<GameObject>();

        if (done != null)
            done();
    }

    /// <summary>
    /// PROLOGUE finishes at once. Each tool name starts a clone move and returns early, so done
    /// runs only from the transition callback after the substage has been prepared.
    /// </summary>
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " PrepareStage");
        Debug.Log(" ************* PrepareStage storyboard = " + storyboard);

        switch (storyboard)
        {
            case "PROLOGUE":
                {
                    m_CurrentSubstage = SUBSTAGE.PROLOGUE;
                    ShowHideUseObject(true);
                    ShowHideUnUsedObject(false);
                    // Plays the splash clip only on the first entry or after a default stop;
                    // coming back from a tool sets previous to that tool, which skips it.
                    if (m_PreviousSubstage == SUBSTAGE.NONE)
                    {
                        if (m_ToolSplashAnimation)
                        {
                            m_AnimationPlayDirection = ANIPLAYDIRECTION.FORWARD;
                            // Speed and time are reset because ReverseAnimationPlay leaves the
                            // clip state at speed -1 and time at its length.
                            m_ToolSplashAnimation["ToolSplash"].speed = 1.0f;
                            m_ToolSplashAnimation["ToolSplash"].time = 0;
                            m_ToolSplashAnimation.Play();
                        }
                    }

                    break;
                }
            case "Beaker":
                {
                    // Remembering the current substage before switching keeps PROLOGUE from
                    // replaying the splash when the user returns from this tool.
                    m_PreviousSubstage = m_CurrentSubstage;
                    m_CurrentSubstage = SUBSTAGE.BEAKER;
                    CreateCloneModelObject("Beaker", () =>
                    {
                        m_SubStageBeaker.PrepareSubstage();
                        done();
                    });
                    // Returning here keeps the trailing done call from firing before the clone has
                    // reached its center.
                    return;
                }
            case "DigitalPipet":
                {
                    m_PreviousSubstage = m_CurrentSubstage;
                    m_CurrentSubstage = SUBSTAGE.DIGITALPIPET;

                    CreateCloneModelObject("DigitalPipet", () =>
                    {
                        m_SubStageDigitalPipet.PrepareSubstage();
                        done();
                    });
                    return;
                }
            case "MicroScale":
                {
                    m_PreviousSubstage = m_CurrentSubstage;
                    m_CurrentSubstage = SUBSTAGE.MICROSCALE;

                    CreateCloneModelObject("MicroScale", () =>
                    {
                        m_SubStageMicroScale.PrepareSubstage();
                        done();
                    });
                    return;
                }
            case "HotPlate":
                {
                    m_PreviousSubstage = m_CurrentSubstage;
                    m_CurrentSubstage = SUBSTAGE.HOTPLATE;

                    CreateCloneModelObject("HotPlate", () =>
                    {
                        m_SubStageHotPlate.PrepareSubstage();
                        done();
                    });
                    return;
                }
            case "FumeHood":
                {
                    m_PreviousSubstage = m_CurrentSubstage;
                    m_CurrentSubstage = SUBSTAGE.FUMEHOOD;

                    CreateCloneModelObject("FumeHood", () =>
                    {
                        m_SubStageFumeHood.PrepareSubstage();
                        done();
                    });
                    return;
                }
        }

        // PROLOGUE and any unknown storyboard name finish synchronously.
        if (done != null)
            done();
    }

    /// <summary>
    /// For each name, deactivates the first entry in m_Props whose PropsName matches exactly; names
    /// with no match are skipped.
    /// </summary>
    private void disableProps(string[] props)
    {
        List<string> delList = new List<string>();
        foreach (string name in props)
        {
            foreach (StageProps prop in m_Props)
            {
                if (prop.PropsName == name)
                {
                    prop.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }

    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(this.GetType().Name + " ScreeningStage");
    }

    /// <summary>
    /// Tool storyboards and PROLOGUE move an existing clone back onto its source model's transform
    /// before calling done. Any other storyboard rewinds the splash clip and defers done until the
    /// rewind ends.
    /// </summary>
    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(this.GetType().Name + " StopStage");
        Debug.Log(" ************* StopStage storyboard = " + storyboard);

        switch (storyboard)
        {
            case "PROLOGUE":
                {
                    if (m_CloneModelObj != null)
                    {
                        foreach (GameObject obj in m_ToolModelsObj)
                        {
                            // The clone was renamed to the bare storyboard name, so the source
                            // whose name contains it is the one it was copied from.
                            if (obj.name.Contains(m_CloneModelObj.name))
                            {
                                // Passing show as false makes the transition destroy the clone and
                                // show the tool models again.
                                ModelObjectTranstion(m_CloneModelObj.transform, obj.gameObject.transform, false, done);
                                return;
                            }
                        }
                    }

                    break;
                }

            case "Beaker":
                {
                    if (m_CloneModelObj != null)
                    {
                        foreach (GameObject obj in m_ToolModelsObj)
                        {
                            if (obj.name.Contains(m_CloneModelObj.name))
                            {
                                ModelObjectTranstion(m_CloneModelObj.transform, obj.gameObject.transform, false, () =>
                                {
                                    // The substage is finalized after the clone is back in place
                                    // and destroyed, and only then is the stage's done called.
                                    m_SubStageBeaker.FinalizeSubstage();
                                    done();
                                });
                                return;
                            }
                        }
                    }

                    break;
                }

            case "DigitalPipet":
                {
                    if (m_CloneModelObj != null)
                    {
                        foreach (GameObject obj in m_ToolModelsObj)
                        {
                            if (obj.name.Contains(m_CloneModelObj.name))
                            {
                                ModelObjectTranstion(m_CloneModelObj.transform, obj.gameObject.transform, false, () =>
                                {
                                    m_SubStageDigitalPipet.FinalizeSubstage();
                                    done();
                                });
                                return;
                            }
                        }
                    }

                    break;
                }

            case "MicroScale":
                {
                    if (m_CloneModelObj != null)
                    {
                        foreach (GameObject obj in m_ToolModelsObj)
                        {
                            if (obj.name.Contains(m_CloneModelObj.name))
                            {
                                ModelObjectTranstion(m_CloneModelObj.transform, obj.gameObject.transform, false, () =>
                                {
                                    m_SubStageMicroScale.FinalizeSubstage();
                                    done();
                                });
                                return;
                            }
                        }
                    }

                    break;
                }

            case "HotPlate":
                {
                    if (m_CloneModelObj != null)
                    {
                        foreach (GameObject obj in m_ToolModelsObj)
                        {
                            if (obj.name.Contains(m_CloneModelObj.name))
                            {
                                ModelObjectTranstion(m_CloneModelObj.transform, obj.gameObject.transform, false, () =>
                                {
                                    m_SubStageHotPlate.FinalizeSubstage();
                                    done();
                                });
                                return;
                            }
                        }
                    }

                    break;
                }

            case "FumeHood":
                {
                    if (m_CloneModelObj != null)
                    {
                        foreach (GameObject obj in m_ToolModelsObj)
                        {
                            if (obj.name.Contains(m_CloneModelObj.name))
                            {
                                ModelObjectTranstion(m_CloneModelObj.transform, obj.gameObject.transform, false, () =>
                                {
                                    m_SubStageFumeHood.FinalizeSubstage();
                                    done();
                                });
                                return;
                            }
                        }
                    }

                    break;
                }

            default:
                {
                    // Resetting the previous substage here makes the next PROLOGUE replay the
                    // splash clip forward.
                    m_PreviousSubstage = SUBSTAGE.NONE;
                    // Cleans up a tool clone left over if the active storyboard is still a tool
                    // name, without the animated return.
                    FinalizeSubStage();

                    ReverseAnimationPlay(done);
                    return;
                }
        }

        // Reached when no clone exists or no source model matches, so the stop completes right
        // away.
        if (done != null)
            done();
    }

    /// <summary>
    /// Supplies no custom props: every name gives null.
    /// </summary>
    protected override StageProps FindPropsCustom(string propsName)
    {
        return null;
    }

    private void InitModel()
    {

    }

    private void InitCamera()
    {

    }

    /// <summary>
    /// The storyboard argument is not read; every highlight transform gets the same constant yellow
    /// tweened overlay.
    /// </summary>
    private void StageInstantHighlightOn(Transform[] highlights, List<HighlightingSystem.Highlighter> highlightedList, string storyboard)
    {
        foreach (Transform highlight in highlights)
        {
            GameObject helperObj = null;
            Transform[] children;

            MeshRenderer mr = highlight.gameObject.GetComponent<MeshRenderer>();

            HighlightingSystem.Highlighter light = highlight.gameObject.AddComponent<HighlightingSystem.Highlighter>();
            light.constant = true;
            light.overlay = true;
            light.constantColor = Color.yellow;
            light.tween = true;
            light.enabled = true;
            // The list records each component so ClearInstantHighlights can later destroy them.
            highlightedList.Add(light);

            // Makes the highlighted object clickable alongside its glow.
            highlight.gameObject.AddComponent<ModelClickControl>();
        }
    }

    /// <summary>
    /// Destroys the click controls found on the highlight transforms and every Highlighter recorded
    /// in the list, then empties the list so later calls start fresh.
    /// </summary>
    private void ClearInstantHighlights(Transform[] highlights, List<HighlightingSystem.Highlighter> highlightedList)
    {
        foreach (Transform highlight in highlights)
        {
            ModelClickControl compo = highlight.gameObject.GetComponent<ModelClickControl>();
            if (compo)
            {
                Destroy(compo);
            }
        }

        // With a null list the click controls are still removed, and only the highlighter cleanup
        // is skipped.
        if (highlightedList == null)
            return;

        foreach (var highlight in highlightedList)
        {
            if (highlight)
            {
                Destroy(highlight);
            }
        }

        highlightedList.Clear();
    }

    /// <summary>
    /// Plays the splash clip backwards from its last frame and stores done for SetAnimationState.
    /// Without a splash Animation it calls done at once.
    /// </summary>
    private void ReverseAnimationPlay(UnityAction done)
    {
        if (m_ToolSplashAnimation)
        {
            m_AnimationPlayDirection = ANIPLAYDIRECTION.REWIND;
            m_ToolSplashAnimation["ToolSplash"].speed = -1.0f;
            // With speed -1 the clip must start at its length; starting at 0 it would have nowhere
            // to rewind to.
            m_ToolSplashAnimation["ToolSplash"].time = m_ToolSplashAnimation["ToolSplash"].length;
            m_ToolSplashAnimation.Play();
            m_AnimationDone = done;
        }
        else
        {
            if (done != null)
                done.Invoke();
        }
    }

    /// <summary>
    /// Runs ModelMoveEffect, then applies the visibility change for the direction. Showing hides
    /// the source models and label and makes the clone rotatable, and hiding does the opposite and
    /// destroys the clone. The action runs last.
    /// </summary>
    private void ModelObjectTranstion(Transform source, Transform target, bool show, UnityAction action)
    {
        StartCoroutine(ModelMoveEffect(source, target, show, () =>
        {
            // The models are hidden while a clone is centered and shown again once it has gone
            // back.
            ShowHideModelControl(!show);
            if (!show)
            {
                if (m_CloneModelObj != null)
                {
                    Destroy(m_CloneModelObj);
                    m_CloneModelObj = null;
                }
            }
            else
            {
                // Only a centered clone gets the rotation control; a returning clone is destroyed,
                // so it needs none.
                m_CloneModelObj.AddComponent<ObjectRotateControl>();
            }

            if (action != null)
                action.Invoke();
        }));
    }

    /// <summary>
    /// Interpolates local scale and position from source to target over m_DefaultTransitionTime,
    /// then snaps all three values, rotation included, to the target. Rotation is not animated in
    /// between. Values are copied in local space, not world space.
    /// </summary>
    IEnumerator ModelMoveEffect(Transform source, Transform target, bool isCenter, UnityAction done)
    {
        m_StartPos = source.localPosition;
        m_StartRotate = source.localEulerAngles;
        m_StartScale = source.localScale;

        m_EndPos = target.localPosition;
        m_EndRotate = target.localEulerAngles;
        m_EndScale = target.localScale;

        m_ElapsedTime = 0;

        // Vector3.Lerp clamps its factor to 0..1, so the last frame's overshoot lands on the
        // target. With a time of 0 the loop runs once with an infinite factor, which clamps to 1.
        while (m_ElapsedTime <= m_DefaultTransitionTime)
        {
            m_ElapsedTime += Time.deltaTime;

            source.localScale =
                Vector3.Lerp(m_StartScale, m_EndScale, m_ElapsedTime / m_DefaultTransitionTime);

            source.localPosition =
                Vector3.Lerp(m_StartPos, m_EndPos, m_ElapsedTime / m_DefaultTransitionTime);

            yield return null;
        }

        // Snapping removes any gap left by frame timing and applies the target rotation in a
        // single step.
        source.localScale = m_EndScale;
        source.localPosition = m_EndPos;
        source.localEulerAngles = m_EndRotate;

        m_ElapsedTime = 0;

        if (done != null)
            done();
    }

    private void ShowHideUseObject(bool show)
    {
        foreach (GameObject obj in m_UseObject)
        {
            obj.gameObject.SetActive(show);
        }
    }

    private void ShowHideUnUsedObject(bool show)
    {
        foreach (GameObject obj in m_UnUsedObject)
        {
            obj.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// Toggles every source tool model and the tool label together; they are hidden while a clone
    /// is shown.
    /// </summary>
    private void ShowHideModelControl(bool show)
    {
        foreach (GameObject obj in m_ToolModelsObj)
        {
            obj.gameObject.SetActive(show);
        }

        if (m_ToolLabelObj)
        {
            m_ToolLabelObj.SetActive(show);
        }
    }

    /// <summary>
    /// Copies the first source model whose name contains modelName and names the copy exactly
    /// modelName. It strips click and highlight components from the copy and the highlighters from
    /// the source, then hides the source. It then moves the copy to the matching center object and
    /// runs the action when the move ends.
    /// </summary>
    private void CreateCloneModelObject(string modelName, UnityAction action)
    {
        foreach (GameObject sourceModel in m_ToolModelsObj)
        {
            if (sourceModel.name.Contains(modelName))
            {
                // Instantiate with no parent puts the clone at the scene root.
                m_CloneModelObj = Instantiate(sourceModel);
                m_CloneModelObj.name = modelName;

                // GetComponentsInChildren includes the clone's own root, so components on the root
                // are stripped too.
                Transform[] clonedChildrenobj = m_CloneModelObj.GetComponentsInChildren<Transform>();

                foreach (Transform obj in clonedChildrenobj)
                {
                    ModelClickControl compo = obj.GetComponent<ModelClickControl>();
                    if (compo)
                    {
                        Destroy(compo);
                    }

                    var highlightCompo = obj.gameObject.GetComponent<HighlightingSystem.Highlighter>();
                    if (highlightCompo)
                    {
                        Destroy(highlightCompo);
                    }
                }

                // The source's highlighters are also removed, so the hidden original no longer
                // glows when it is shown again.
                Transform[] childrenobj = sourceModel.GetComponentsInChildren<Transform>();
                foreach (Transform obj in childrenobj)
                {
                    var highlightCompo = obj.gameObject.GetComponent<HighlightingSystem.Highlighter>();
                    if (highlightCompo)
                    {
                        Destroy(highlightCompo);
                    }
                }

                sourceModel.gameObject.SetActive(false);

                break;
            }
        }
         

        // If no source matched, no clone is made and the action never runs, so the caller's done
        // is not called.
        if (m_CloneModelObj != null)
        {
            foreach (GameObject centerModel in m_ToolModelsCenterObj)
            {
                if (centerModel.gameObject.name.Contains(modelName))
                {
                    ModelObjectTranstion(m_CloneModelObj.transform, centerModel.gameObject.transform, true, action);
                    break;
                }
            }                
        }
    }

    /// <summary>
    /// Returns true when a recorded object's name contains modelName. Otherwise it records studyObj
    /// and returns false, so a later check for the same name returns true.
    /// </summary>
    private bool StudyDoneCheck(string modelName, GameObject studyObj)
    {
        var check = false;
        if (m_StudyDoneObject.Count > 0)
        {
            foreach (var obj in m_StudyDoneObject)
            {
                if (obj.gameObject.name.Contains(modelName))
                {
                    return true;
                }
            }

            m_StudyDoneObject.Add(studyObj);
        }
        else
        {
            m_StudyDoneObject.Add(studyObj);
        }

        return check;
    }

    /// <summary>
    /// Tears down a tool substage at once, without animation, when the active storyboard is a tool
    /// name. It destroys the clone, shows the models, finalizes the current substage, hides the
    /// unused objects and clears the study-done list.
    /// </summary>
    private void FinalizeSubStage()
    {
        // Null or empty storyboard names leave everything as it is.
        if (GStoryteller.G.ActiveStoryboard == null)
            return;
        if (GStoryteller.G.ActiveStoryboard.Name == null)
            return;
        if (GStoryteller.G.ActiveStoryboard.Name.Length <= 0)
            return;

        switch (GStoryteller.G.ActiveStoryboard.Name)
        {
            case "Beaker":
            case "DigitalPipet":
            case "MicroScale":
            case "HotPlate":
            case "FumeHood":
                {
                    // The substage is finalized only when a clone still exists; a clone already
                    // destroyed by the StopStage transition means its substage was finalized
                    // there.
                    if (m_CloneModelObj != null)
                    {
                        Destroy(m_CloneModelObj);
                        m_CloneModelObj = null;
                        ShowHideModelControl(true);
                        switch (m_CurrentSubstage)
                        {
                            case SUBSTAGE.BEAKER: m_SubStageBeaker.FinalizeSubstage(); break;
                            case SUBSTAGE.DIGITALPIPET: m_SubStageDigitalPipet.FinalizeSubstage(); break;
                            case SUBSTAGE.MICROSCALE: m_SubStageMicroScale.FinalizeSubstage(); break;
                            case SUBSTAGE.HOTPLATE: m_SubStageHotPlate.FinalizeSubstage(); break;
                            case SUBSTAGE.FUMEHOOD: m_SubStageFumeHood.FinalizeSubstage(); break;
                        }
                    }
                    // Runs even without a clone, so the unused objects end hidden for any tool
                    // storyboard.
                    ShowHideUnUsedObject(false);


                    if (m_StudyDoneObject.Count > 0)
                    {
                        m_StudyDoneObject.Clear();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Hands the clicked or requested name to PelraRixManager.G.ActiveStoryOutlineName; a null name
    /// is logged and ignored.
    /// </summary>
    public void ModelClickEvent(string modelName)
    {
        if (modelName == null)
        {
            Debug.Log(" Model Name is NULL ");
            return;
        }

        Debug.Log(" ############## ModelClickEvent model = " + modelName);
        
        
        PelraRixManager.G.ActiveStoryOutlineName = modelName;
    }

    /// <summary>
    /// Sets the same outline name to "PROLOGUE", returning from a tool view to the prologue.
    /// </summary>
    public void OnClickCloseButton(){
        PelraRixManager.G.ActiveStoryOutlineName = "PROLOGUE";
    }
}
