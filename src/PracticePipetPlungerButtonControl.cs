/*
 * Turns mouse presses on the pipette plunger object into calls on the active training sub-stage.
 * Update measures how long the button has been held since OnMouseDown. Once the hold passes one
 * second, it reads the pipette state and, at most once per press, reports a first-stop or
 * second-stop selection. OnMouseUp reports the matching release position for a FirstStop or
 * SecondStop state and then clears the press fields. Every read and report uses the same dispatch:
 * the story outline name, plus the content story type for one outline, picks the stage class that
 * ActiveStage is cast to and the sub-stage component that receives the call. A press that starts
 * over UI is not recorded, and one that ends over UI is dropped without a release report.
 */
using UnityEngine;

/// <summary>
/// Unity raises OnMouseDown and OnMouseUp only for objects with a collider, so this component
/// relies on its GameObject having one.
/// </summary>
public class PracticePipetPlungerButtonControl : MonoBehaviour {

    /// <summary>
    /// Cache of the last state read by GetPipetStatus. It persists between calls, so when no
    /// outline name matches or the sub-stage component is missing, the previous value is returned
    /// instead.
    /// </summary>
    private Pipette_Stat m_PipetState;

    /// <summary>
    /// Holds seconds accumulated since the last accepted press, not a timestamp. It is reset to 0
    /// in OnMouseDown and on every release, and Update adds Time.deltaTime every frame whether or
    /// not the button is down.
    /// </summary>
    private float m_lastClickTime;
    /// <summary>
    /// Read only by the test in OnMouseUp. Update uses its own literal 1.0f, so changing this value
    /// does not change the hold delay.
    /// </summary>
    private float m_catchTime = 1.0f;
    /// <summary>
    /// True between an accepted press and the next release. Update acts only while it is set.
    /// </summary>
    private bool m_mouseDown;
    /// <summary>
    /// Latch that limits Update to one stop report per press. It is set only when a report is
    /// actually sent and is cleared on release.
    /// </summary>
    private bool m_IsSendEvent;

    private void Update() {
        // Because the timer restarts at each press, this sum equals the hold duration while the
        // button is down. At 60 fps, about 61 frames push it past 1.0.
        m_lastClickTime += Time.deltaTime;
        // All three conditions must hold: the button is down, the hold has lasted more than one
        // second, and no report has been sent yet for this press.
        if(m_mouseDown == true && m_lastClickTime > 1.0f && m_IsSendEvent == false) {
            // The state is fetched fresh from the sub-stage on each qualifying frame, so what the
            // sub-stage reports right now decides which call is made.
            switch(GetPipetStatus()) {
                case Pipette_Stat.None:
                    // Setting the latch here means this press cannot also produce a second-stop
                    // report in a later frame, even if the state becomes ReleasePosition before
                    // release.
                    m_IsSendEvent = true;
                    SetFirstStopSelectedPipette();
                    break;
                // FirstStop and SecondStop leave the latch clear, so Update keeps polling every
                // frame for the rest of the hold. If the state changes to None or ReleasePosition
                // while the button is still down, a report fires then.
                case Pipette_Stat.FirstStop:
                    break;
                // From ReleasePosition, a long hold selects the second stop instead of the first.
                case Pipette_Stat.ReleasePosition:
                    m_IsSendEvent = true;
                    SetSecondStopSelectedPipette();
                    break;
                case Pipette_Stat.SecondStop:
                    break;
            }
        }
    }

    void OnMouseDown() {
        // Over UI the press fields are left untouched. Update therefore gets no freshly started
        // hold timer for this click.
        if(GCameraDirector.IsOverUIObject() == true) {
            return;
        }

        // Restarting the timer at zero lets Update compare it directly against one second of hold.
        m_lastClickTime = 0;
        // This flag enables the hold check in Update until the release clears it.
        m_mouseDown = true;
    }

    void OnMouseUp() {
        // A release over UI discards the press. All fields are reset and no release report is
        // sent, even if Update already reported a stop for this press.
        if(GCameraDirector.IsOverUIObject() == true) {
            m_mouseDown = false;
            m_IsSendEvent = false;
            m_lastClickTime = 0.0f;
            return;
        }

        // Time.time minus the accumulated hold duration is compared with m_catchTime. For example,
        // with Time.time at 30 and a 2-second hold, 28 is compared against 1.0 and the branch is
        // taken.
        if(Time.time - m_lastClickTime > m_catchTime) {
            // The state is read again at release. FirstStop and SecondStop each lead to their
            // release call, while None and ReleasePosition send nothing.
            switch(GetPipetStatus()) {
                case Pipette_Stat.None:
                    break;
                case Pipette_Stat.FirstStop:
                    SetFirstReleasePositionSetPipette();
                    break;
                case Pipette_Stat.ReleasePosition:
                    break;
                case Pipette_Stat.SecondStop:
                    SetSecondReleasePositionSetPipette();
                    break;
            }
        }
        // This reset runs on every release that is not over UI, whatever the state. The next press
        // therefore starts with a zero timer and a clear latch.
        m_mouseDown = false;
        m_IsSendEvent = false;
        m_lastClickTime = 0.0f;
    }

    /// <summary>
    /// ピペットの状態を取得
    /// </summary>
    /// <returns></returns>
    private Pipette_Stat GetPipetStatus() {
        // The outline name picks the stage and sub-stage pair. Each cast is explicit, so it throws
        // InvalidCastException if ActiveStage is not of the expected stage class for that outline.
        switch(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
            case "AASExamReferenceMaterials":
                var stage01 = (StageAASPracticeReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageAASExamReferenceMaterial = stage01.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                // A Unity object tests false when GetComponent found nothing or the component was
                // destroyed. In that case m_PipetState keeps its earlier value.
                if(subStageAASExamReferenceMaterial) {
                    m_PipetState = subStageAASExamReferenceMaterial.GetPipetStatus();
                }
                break;
            case "PreparationOfReferenceMaterials":
                var stage02 = (StagePracticePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStagePracticePreparationOfReferenceMaterials = stage02.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if(subStagePracticePreparationOfReferenceMaterials) {
                    m_PipetState = subStagePracticePreparationOfReferenceMaterials.GetPipetStatus();
                }
                break;
            case "PreparationOfAnalysisSamples":
                // This outline has two stage classes, chosen by content story type. EXERCISE reads
                // from m_AnalysisSampleObj and PRACTICE reads from m_SubStageObj. Any other story
                // type leaves the cached state unchanged.
                if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE) {
                    var stage03 = (StagePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePreparationOfAnalysisSample = stage03.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    if(subStagePreparationOfAnalysisSample) {
                        m_PipetState = subStagePreparationOfAnalysisSample.GetPipetStatus();
                    }
                }
                else if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                    var stage03 = (StagePracticePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePracticePreparationOfAnalysisSample = stage03.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if(subStagePracticePreparationOfAnalysisSample) {
                        m_PipetState = subStagePracticePreparationOfAnalysisSample.GetPipetStatus();
                    }
                }
                break;
            // The tutorial outline reaches its sub-stage through the m_UsePipetScript object
            // rather than a sub-stage object field.
            case "Guide02UsePipet":
                var stage04 = (StageTutorial)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageUsePipet = stage04.m_UsePipetScript.GetComponent<SubstageUsePipet>();
                if(subStageUsePipet) {
                    m_PipetState = subStageUsePipet.GetPipetStatus();
                }
                break;
            case "ReferenceMaterialsDilution":
                var stage05 = (StagePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageReferenceMaterialsDilution = stage05.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                if(subStageReferenceMaterialsDilution) {
                    m_PipetState = subStageReferenceMaterialsDilution.GetPipetStatus();
                }
                break;
        }

        // For an outline name that matches no case, this returns the value from an earlier call,
        // or the field's default if no read has succeeded yet.
        return m_PipetState;
    }

    /// <summary>
    /// ピペットターゲットのステージ１を選択したかを判断させる
    /// </summary>
    private void SetFirstStopSelectedPipette() {
        // Uses the same routing as GetPipetStatus and passes this component's game object to the
        // sub-stage. An unknown outline name or a missing component makes the call do nothing. It
        // is reached only from Update, for a held press in the None state.
        switch(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
            case "AASExamReferenceMaterials":
                var stage01 = (StageAASPracticeReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageAASExamReferenceMaterial = stage01.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                if(subStageAASExamReferenceMaterial) {
                    subStageAASExamReferenceMaterial.SetFirstStopSelectedPipette(this.gameObject);
                }
                break;
            case "PreparationOfReferenceMaterials":
                var stage02 = (StagePracticePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStagePracticePreparationOfReferenceMaterials = stage02.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if(subStagePracticePreparationOfReferenceMaterials) {
                    subStagePracticePreparationOfReferenceMaterials.SetFirstStopSelectedPipette(this.gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                // The EXERCISE and PRACTICE split must match the one in GetPipetStatus, so that
                // the state read and the report go to the same sub-stage.
                if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE) {
                    var stage03 = (StagePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePreparationOfAnalysisSample = stage03.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    if(subStagePreparationOfAnalysisSample) {
                        subStagePreparationOfAnalysisSample.SetFirstStopSelectedPipette(this.gameObject);
                    }
                }
                else if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                    var stage03 = (StagePracticePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePracticePreparationOfAnalysisSample = stage03.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if(subStagePracticePreparationOfAnalysisSample) {
                        subStagePracticePreparationOfAnalysisSample.SetFirstStopSelectedPipette(this.gameObject);
                    }
                }
                break;
            case "Guide02UsePipet":
                var stage04 = (StageTutorial)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageUsePipet = stage04.m_UsePipetScript.GetComponent<SubstageUsePipet>();
                if(subStageUsePipet) {
                    subStageUsePipet.SetFirstStopSelectedPipette(this.gameObject);
                }
                break;
            case "ReferenceMaterialsDilution":
                var stage05 = (StagePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageReferenceMaterialsDilution = stage05.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                if(subStageReferenceMaterialsDilution) {
                    subStageReferenceMaterialsDilution.SetFirstStopSelectedPipette(this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// ピペットのプランジャーを第１ストップまで押すとリリースポジションセットになるようにする
    /// </summary>
    private void SetFirstReleasePositionSetPipette() {
        // Reached only from OnMouseUp when the state read at release is FirstStop. Routing and
        // null handling are the same as in the other dispatch methods.
        switch(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
            case "AASExamReferenceMaterials":
                var stage01 = (StageAASPracticeReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageAASExamReferenceMaterial = stage01.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                if(subStageAASExamReferenceMaterial) {
                    subStageAASExamReferenceMaterial.SetFirstReleasePositionSetPipette(this.gameObject);
                }
                break;
            case "PreparationOfReferenceMaterials":
                var stage02 = (StagePracticePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStagePracticePreparationOfReferenceMaterials = stage02.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if(subStagePracticePreparationOfReferenceMaterials) {
                    subStagePracticePreparationOfReferenceMaterials.SetFirstReleasePositionSetPipette(this.gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                // The same story-type split applies here as well. A story type other than EXERCISE
                // or PRACTICE sends no release report.
                if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE) {
                    var stage03 = (StagePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePreparationOfAnalysisSample = stage03.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    if(subStagePreparationOfAnalysisSample) {
                        subStagePreparationOfAnalysisSample.SetFirstReleasePositionSetPipette(this.gameObject);
                    }
                }
                else if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                    var stage03 = (StagePracticePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePracticePreparationOfAnalysisSample = stage03.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if(subStagePracticePreparationOfAnalysisSample) {
                        subStagePracticePreparationOfAnalysisSample.SetFirstReleasePositionSetPipette(this.gameObject);
                    }
                }
                break;
            case "Guide02UsePipet":
                var stage04 = (StageTutorial)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageUsePipet = stage04.m_UsePipetScript.GetComponent<SubstageUsePipet>();
                if(subStageUsePipet) {
                    subStageUsePipet.SetFirstReleasePositionSetPipette(this.gameObject);
                }
                break;
            case "ReferenceMaterialsDilution":
                var stage05 = (StagePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageReferenceMaterialsDilution = stage05.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                if(subStageReferenceMaterialsDilution) {
                    subStageReferenceMaterialsDilution.SetFirstReleasePositionSetPipette(this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// ピペットターゲットのステージ２を選択したかを判断させる
    /// </summary>
    private void SetSecondStopSelectedPipette() {
        // Reached only from Update when a held press finds the ReleasePosition state. The latch
        // set just before the call prevents a repeat within the same press.
        switch(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
            case "AASExamReferenceMaterials":
                var stage01 = (StageAASPracticeReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageAASExamReferenceMaterial = stage01.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                if(subStageAASExamReferenceMaterial) {
                    subStageAASExamReferenceMaterial.SetSecondStopSelectedPipette(this.gameObject);
                }
                break;
            case "PreparationOfReferenceMaterials":
                var stage02 = (StagePracticePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStagePracticePreparationOfReferenceMaterials = stage02.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if(subStagePracticePreparationOfReferenceMaterials) {
                    subStagePracticePreparationOfReferenceMaterials.SetSecondStopSelectedPipette(this.gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                // The EXERCISE and PRACTICE branches cast to different stage classes, so each
                // branch has to read its own object field.
                if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE) {
                    var stage03 = (StagePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePreparationOfAnalysisSample = stage03.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    if(subStagePreparationOfAnalysisSample) {
                        subStagePreparationOfAnalysisSample.SetSecondStopSelectedPipette(this.gameObject);
                    }
                }
                else if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                    var stage03 = (StagePracticePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePracticePreparationOfAnalysisSample = stage03.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if(subStagePracticePreparationOfAnalysisSample) {
                        subStagePracticePreparationOfAnalysisSample.SetSecondStopSelectedPipette(this.gameObject);
                    }
                }
                break;
            case "Guide02UsePipet":
                var stage04 = (StageTutorial)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageUsePipet = stage04.m_UsePipetScript.GetComponent<SubstageUsePipet>();
                if(subStageUsePipet) {
                    subStageUsePipet.SetSecondStopSelectedPipette(this.gameObject);
                }
                break;
            case "ReferenceMaterialsDilution":
                var stage05 = (StagePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageReferenceMaterialsDilution = stage05.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                if(subStageReferenceMaterialsDilution) {
                    subStageReferenceMaterialsDilution.SetSecondStopSelectedPipette(this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// ピペットのプランジャーを第２ストップまで押すとリリースポジションセットになるようにする
    /// </summary>
    private void SetSecondReleasePositionSetPipette() {
        // Reached only from OnMouseUp when the state read at release is SecondStop. This completes
        // the second-stop cycle that SetSecondStopSelectedPipette started.
        switch(SingleSceneObject<GStoryteller>.G.m_StoryOutlineName) {
            case "AASExamReferenceMaterials":
                var stage01 = (StageAASPracticeReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageAASExamReferenceMaterial = stage01.m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                if(subStageAASExamReferenceMaterial) {
                    subStageAASExamReferenceMaterial.SetSecondReleasePositionSetPipette(this.gameObject);
                }
                break;
            case "PreparationOfReferenceMaterials":
                var stage02 = (StagePracticePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStagePracticePreparationOfReferenceMaterials = stage02.m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                if(subStagePracticePreparationOfReferenceMaterials) {
                    subStagePracticePreparationOfReferenceMaterials.SetSecondReleasePositionSetPipette(this.gameObject);
                }
                break;
            case "PreparationOfAnalysisSamples":
                // The same story-type split applies here. Any other story type leaves this report
                // unsent.
                if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE) {
                    var stage03 = (StagePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePreparationOfAnalysisSample = stage03.m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    if(subStagePreparationOfAnalysisSample) {
                        subStagePreparationOfAnalysisSample.SetSecondReleasePositionSetPipette(this.gameObject);
                    }
                }
                else if(SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE) {
                    var stage03 = (StagePracticePreparationOfAnalysisSample)SingleSceneObject<GStageDirector>.G.ActiveStage;
                    var subStagePracticePreparationOfAnalysisSample = stage03.m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if(subStagePracticePreparationOfAnalysisSample) {
                        subStagePracticePreparationOfAnalysisSample.SetSecondReleasePositionSetPipette(this.gameObject);
                    }
                }
                break;
            case "Guide02UsePipet":
                var stage04 = (StageTutorial)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageUsePipet = stage04.m_UsePipetScript.GetComponent<SubstageUsePipet>();
                if(subStageUsePipet) {
                    subStageUsePipet.SetSecondReleasePositionSetPipette(this.gameObject);
                }
                break;
            // The dilution outline casts to StagePreparationOfReferenceMaterials and uses
            // m_ReferenceMaterialsDilutionObj. All five dispatch methods must keep the same
            // outline-to-stage mapping, or a state read from one sub-stage would drive calls on
            // another.
            case "ReferenceMaterialsDilution":
                var stage05 = (StagePreparationOfReferenceMaterials)SingleSceneObject<GStageDirector>.G.ActiveStage;
                var subStageReferenceMaterialsDilution = stage05.m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                if(subStageReferenceMaterialsDilution) {
                    subStageReferenceMaterialsDilution.SetSecondReleasePositionSetPipette(this.gameObject);
                }
                break;
        }
    }

}
