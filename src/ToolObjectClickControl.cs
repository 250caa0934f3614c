/*
 * Turns mouse input on a scene tool object into click, long-press and press-duration calls on
 * whichever substage component the current story outline names. Unity's OnMouse callbacks record
 * hover and press state, Update times the held button, and OnMouseUp checks the release and
 * dispatches. All three dispatchers switch on SingleSceneObject<GStoryteller>.G.m_StoryOutlineName
 * and pass this.gameObject, so the receiver can tell which tool was used. Receivers come either
 * from GameObjects handed in through the write-only setters or from the active stage of
 * SingleSceneObject<GStageDirector>, cast to the stage class that outline expects. An outline name
 * with no case produces no call.
 */
using UnityEngine;

/// <summary>
/// Unity sends the OnMouse callbacks this class relies on only when the GameObject has a Collider.
/// </summary>
public class ToolObjectClickControl : MonoBehaviour
{
    /// <summary>
    /// Set by OnMouseDown unless the pointer is over UI, and cleared on release. It gates both
    /// Update timers, and OnMouseUp takes a copy of it so that a release with no matching recorded
    /// press is not treated as a click.
    /// </summary>
    private bool m_MouseDown;
    /// <summary>
    /// True while the pointer is over this object's collider. OnMouseUp requires it, so releasing
    /// after the pointer has left the object does not count as a click.
    /// </summary>
    private bool m_MouseEnter;

    /// <summary>
    /// Receivers for the Pipette, MicroScale and HotPlate outlines, along with the SampleMounting
    /// and AbsorbanceMeasurement fields below. These cases read the field directly, and a null
    /// field makes that click do nothing.
    /// </summary>
    private GameObject m_SubStagePipetteObj = null;
    private GameObject m_SubStageMicroScaleObj = null;
    private GameObject m_SubStageHotPlateObj = null;

    private GameObject m_SubStageWeightMeasurementObj = null;   
    private GameObject m_SubStageReferenceMaterial1000mgObj = null;
    private GameObject m_SubStageReferenceMaterial100mgObj = null;
    private GameObject m_SubStageColorReagentObj = null;
    private GameObject m_SubStageReferenceMaterialDilutionObj = null;

    //AAS
    private GameObject m_SubStageAASReferenceMaterialsObj = null;   //StandardBlank, Standard01mg, Standard05mg, Standard1mg
    private GameObject m_SubStagePreparationOfAnalysisSampleObj = null;
    private GameObject m_SubStageSampleMountingObj = null;
    private GameObject m_SubStageAbsorbanceMeasurementObj = null;
    private GameObject m_SubStageLaboratoryArrangementsObj = null;

    #region Long Pressed Click Event
    /// <summary>
    /// Seconds the button must be held, counted from OnMouseDown, before Update fires
    /// ProcessEvent(true). The comparison is strict, so at a steady 60 frames per second (deltaTime
    /// about 0.0167) it fires on the first frame where the total passes 1.0, roughly the 61st
    /// frame.
    /// </summary>
    const float LONGPRESS_TIME_THRESHOLD = 1.0f;
    /// <summary>
    /// Seconds of holding after which Update starts sending PressTimeEvent every frame. It is
    /// shorter than the long-press threshold, so a held press gets duration events from 0.5 s and
    /// the one-off long-press event after 1.0 s.
    /// </summary>
    const float DISTILLEDWATER_PRESS_TIME_THRESHOLD = 0.5f;
    /// <summary>
    /// Seconds since the last OnMouseDown or OnMouseUp. Update adds deltaTime every frame whether
    /// or not a press is active, so the value only means press duration while m_MouseDown is true.
    /// </summary>
    private float m_elapsedTime = 0.0f;
    /// <summary>
    /// Latches the long press so that ProcessEvent(true) is sent once per hold. It is cleared on
    /// release and in OnMouseExit. Because of the OnMouseExit reset, a still-held press that leaves
    /// the object after the threshold triggers again on the next frame.
    /// </summary>
    private bool m_LongPressTriggered = false;
    #endregion

    /// <summary>
    /// Setters are write-only: another component hands in the substage GameObjects, and only some
    /// of them are read back in the click switch.
    /// </summary>
    public GameObject PipetteObj
    {
        set { m_SubStagePipetteObj = value; }
    }

    public GameObject MicroScaleObj
    {
        set { m_SubStageMicroScaleObj = value; }
    }

    public GameObject HotPlateObj
    {
        set { m_SubStageHotPlateObj = value; }
    }

    public GameObject WeightMeasurementObj
    {
        set { m_SubStageWeightMeasurementObj = value; }
    }

    public GameObject ReferenceMaterial1000mgObj
    {
        set { m_SubStageReferenceMaterial1000mgObj = value; }
    }

    public GameObject ReferenceMaterial100mgObj
    {
        set { m_SubStageReferenceMaterial100mgObj = value; }
    }

    public GameObject ColorReagentObj
    {
        set { m_SubStageColorReagentObj = value; }
    }

    public GameObject ReferenceMaterialDilutionObj
    {
        set { m_SubStageReferenceMaterialDilutionObj = value; }
    }


    public GameObject ReferenceMaterialsObj
    {
        set { m_SubStageAASReferenceMaterialsObj = value; }
    }


    public GameObject AnalysisSampleObj
    {
        set { m_SubStagePreparationOfAnalysisSampleObj = value; }
    }

    public GameObject SampleMountingObj
    {
        set { m_SubStageSampleMountingObj = value; }
    }

    public GameObject AbsorbanceMeasurementObj
    {
        set { m_SubStageAbsorbanceMeasurementObj = value; }
    }

    public GameObject LaboratoryArrangementsObj
    {
        set { m_SubStageLaboratoryArrangementsObj = value; }
    }

    /// <summary>
    /// Left empty; every receiver comes from the setters or from the active stage at the moment of
    /// the event, so nothing is cached here.
    /// </summary>
    void Start()
    {
  
    }

    /// <summary>
    /// Runs every frame and drives both press timers from m_elapsedTime; the mouse callbacks only
    /// set the state that these checks read.
    /// </summary>
    void Update()
    {
        //Long pressed click event timer
        m_elapsedTime += Time.deltaTime;
        // The long press fires once the hold passes LONGPRESS_TIME_THRESHOLD and the latch is not
        // set. Setting the latch first stops it from repeating on later frames of the same hold.
        if (m_MouseDown && !m_LongPressTriggered && m_elapsedTime > LONGPRESS_TIME_THRESHOLD)
        {
            m_LongPressTriggered = true;
            ProcessEvent(true);
        }

        //DistilledWater
        if (m_MouseDown && m_elapsedTime > DISTILLEDWATER_PRESS_TIME_THRESHOLD 
            && Input.GetKey(KeyCode.Mouse0))
        {
            // Sends this frame's deltaTime as the increment, so a receiver that adds up the values
            // gets the time held past 0.5 s; at 60 fps each call carries about 0.0167.
            // Input.GetKey(KeyCode.Mouse0) confirms the left button is still down. m_MouseEnter is
            // not checked, so the calls continue if the pointer slides off the object while the
            // button is held.
            PressTimeEvent(Time.deltaTime, true);           
        }
    } 

    /// <summary>
    /// Called when the pointer first enters the collider. It is ignored while the pointer is over
    /// UI; OnMouseOver sets the flag on later frames instead.
    /// </summary>
    void OnMouseEnter()
    {
        if (GCameraDirector.IsOverUIObject()) return;

        m_MouseEnter = true;  
    }

    /// <summary>
    /// Leaving the object cancels the click, because a false m_MouseEnter makes OnMouseUp reject
    /// the release. It leaves m_MouseDown and m_elapsedTime alone, so the Update timers keep
    /// running for a button that is still held.
    /// </summary>
    void OnMouseExit()
    {
        if (GCameraDirector.IsOverUIObject()) return;

        m_MouseEnter = false;

        //Long pressed click event
        m_LongPressTriggered = false;
    }

    /// <summary>
    /// Called every frame while the pointer stays over the collider, so it restores m_MouseEnter
    /// after OnMouseEnter was skipped because UI covered the object.
    /// </summary>
    void OnMouseOver()
    {
        if (GCameraDirector.IsOverUIObject()) return;

        m_MouseEnter = true;

    }

    /// <summary>
    /// Starts a press by restarting the timer from zero, so both thresholds are measured from this
    /// moment. A press that begins over UI is never recorded, so its release is later dropped by
    /// the wasMouseDown check.
    /// </summary>
    void OnMouseDown()
    {
        if (GCameraDirector.IsOverUIObject()) return;

        m_elapsedTime = 0.0f;
        m_MouseDown = true;
    }

    /// <summary>
    /// Unity sends OnMouseUp to the object that received OnMouseDown even if the pointer has moved
    /// away. That is why m_MouseEnter is checked before the release is treated as a click.
    /// </summary>
    void OnMouseUp()
    {
        // These resets run before the UI, enabled, down and enter checks. A release that is rejected
        // as a click still ends any pending long press.
        bool wasMouseDown = m_MouseDown;
        m_MouseDown = false;
        m_elapsedTime = 0.0f;
        m_LongPressTriggered = false;

        // A release over UI is not a click; the state above is already reset, so the press is
        // simply discarded.
        if (GCameraDirector.IsOverUIObject()) return;

        // A disabled component still has its press state reset above but dispatches nothing.
        if (!this.enabled) return;
        if (!wasMouseDown) return;
        if (!m_MouseEnter) return;

        // The ending signals go out before the click. ProcessEvent(false) tells the long-press
        // receiver the hold is over, and PressTimeEvent(0.0f, false) closes the duration events.
        // Both are sent on every accepted release, even a short tap that never crossed a
        // threshold.
        ProcessEvent(false);
        PressTimeEvent(0.0f, false);

        //Click Event
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            // Each case looks up one receiver and calls its click handler with this.gameObject.
            // Outline names must match exactly and are case-sensitive. The first three cases use
            // the injected fields and skip the call when the field is null.
            case "Pipette":
                {
                    if (m_SubStagePipetteObj != null)
                    {
                        SubStagePipette SubStagePipetteScript = m_SubStagePipetteObj.GetComponent<SubStagePipette>();
                        SubStagePipetteScript.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "MicroScale":
                {
                    if (m_SubStageMicroScaleObj != null)
                    {
                        SubStageMicroScale SubStageMicroScaleScript = m_SubStageMicroScaleObj.GetComponent<SubStageMicroScale>();
                        SubStageMicroScaleScript.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "HotPlate":
                {
                    if (m_SubStageHotPlateObj != null)
                    {
                        SubStageHotPlate SubStageHotPlateScript = m_SubStageHotPlateObj.GetComponent<SubStageHotPlate>();
                        SubStageHotPlateScript.OnClickEvent(this.gameObject);
                    }
                }
                break;

            //Second Experience
            case "Weight":
                {
                    // From here most cases take the active stage and cast it to the stage class
                    // for their outline. The cast requires the active stage to be that class,
                    // otherwise C# throws InvalidCastException.
                    StoryStage stageWeight = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageWeightMeasurement SubStageWeight = ((StagePreparationOfReferenceMaterials)stageWeight).m_WeightObj.GetComponent<SubStageWeightMeasurement>();
                    // Unity's bool conversion on a component is false both for null and for a
                    // destroyed object, so the call is skipped in either case.
                    if (SubStageWeight)
                    {
                        SubStageWeight.OnClick(this.gameObject);
                    }
                }
                break;


            // The Weight case and both ReferenceMaterial cases read from the same
            // StagePreparationOfReferenceMaterials stage, each taking a different substage object.
            case "ReferenceMaterial1000mg":
                {
                    StoryStage stage1000mg = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageReferenceMaterial1000mg SubStage1000mg = ((StagePreparationOfReferenceMaterials)stage1000mg).m_ReferenceMaterial1000mgObj.GetComponent<SubStageReferenceMaterial1000mg>();
                    if (SubStage1000mg)
                    {
                        SubStage1000mg.OnClick(this.gameObject);
                    }
                }
                break;

            case "ReferenceMaterial100mg":
                {
                    StoryStage stage100mg = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageReferenceMaterial100mg SubStage100mg = ((StagePreparationOfReferenceMaterials)stage100mg).m_ReferenceMaterial100mgObj.GetComponent<SubStageReferenceMaterial100mg>();
                    if (SubStage100mg)
                    {
                        SubStage100mg.OnClick(this.gameObject);
                    }
                }
                break;

            case "ReferenceMaterialsDilution":
                {
                    StoryStage stageDilution = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageReferenceMaterialsDilution Dilution = ((StagePreparationOfReferenceMaterials)stageDilution).m_ReferenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                    if (Dilution)
                    {
                        Dilution.OnClick(this.gameObject);
                    }
                }
                break;

            // Here the receiver depends on the content type as well as the outline. EXERCISE goes
            // to the analysis-sample stage with OnClick, PRACTICE goes to the practice stage with
            // OnClickEvent, and any other type sends nothing.
            case "PreparationOfAnalysisSamples":
                
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE)
                {
                    StoryStage stageAnalysisSample = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePreparationOfAnalysisSample SubAnalysisSample = ((StagePreparationOfAnalysisSample)stageAnalysisSample).m_AnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    if (SubAnalysisSample)
                    {
                        SubAnalysisSample.OnClick(this.gameObject);
                    }
                }
                else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                {
                    StoryStage stagePractice = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticePreparationOfAnalysisSample SubPractice = ((StagePracticePreparationOfAnalysisSample)stagePractice).m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if (SubPractice)
                    {
                        SubPractice.OnClickEvent(this.gameObject);
                    }
                }
            
                break;
            // SampleMounting and AbsorbanceMeasurement take their receivers from the injected
            // fields, like the first three cases, rather than from the active stage.
            case "SampleMounting":
                {
                    if (m_SubStageSampleMountingObj != null)
                    {
                        SubstageSampleMounting SubStageSampleMountingScript = m_SubStageSampleMountingObj.GetComponent<SubstageSampleMounting>();
                        SubStageSampleMountingScript.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "AbsorbanceMeasurement":
                {
                    if (m_SubStageAbsorbanceMeasurementObj != null)
                    {
                        SubstageAbsorbanceMeasurement SubStageAbsorbanceMeasurementScript = m_SubStageAbsorbanceMeasurementObj.GetComponent<SubstageAbsorbanceMeasurement>();
                        SubStageAbsorbanceMeasurementScript.OnClickEvent(this.gameObject);
                    }
                }
                break;
            // Four content types each map to their own stage and substage class for this outline.
            // EXERCISE, FTIR_EXERCISE, PRACTICE and FTIR_PRACTICE are tested in that order, and
            // any other type sends nothing. This plural name is separate from the singular
            // LaboratoryArrangement case further down.
            case "LaboratoryArrangements":
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE)
                {
                    StoryStage stageLaba = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageLaboratoryArrangements SubLab = ((StageLaboratoryArrangements)stageLaba).m_LaboratoryArrangementsObj.GetComponent<SubstageLaboratoryArrangements>();
                    if (SubLab)
                    {
                        SubLab.OnClickEvent(this.gameObject);
                    }
                }
                else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_EXERCISE)
                {
                    StoryStage stageLaba = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageFTIRLaboratoryArrangements SubLab = ((StageFTIRLaboratoryArrangements)stageLaba).m_LaboratoryArrangementsObj.GetComponent<SubstageFTIRLaboratoryArrangements>();
                    if (SubLab)
                    {
                        SubLab.OnClickEvent(this.gameObject);
                    }
                }
                else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                {
                    StoryStage stagePractice = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticeLaboratoryArrangements SubPractice = ((StagePracticeLaboratoryArrangements)stagePractice).m_SubStageObj.GetComponent<SubstagePracticeLaboratoryArrangements>();
                    if (SubPractice)
                    {
                        SubPractice.OnClickEvent(this.gameObject);
                    }
                }
                else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE)
                {
                    StoryStage stagePractice = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageFTIRPracticeLaboratoryArrangements SubPractice = ((StageFTIRPracticeLaboratoryArrangements)stagePractice).m_LaboratoryArrangementsObj.GetComponent<SubstageFTIRPracticeLaboratoryArrangements>();
                    if (SubPractice)
                    {
                        SubPractice.OnClickEvent(this.gameObject);
                    }
                }
                
                break;


            //AAS
            case "StandardBlank":
                {
                    // The four standard cases share StageAASReferenceMaterials and differ only in
                    // which substage object and component class they read.
                    StoryStage stageSB = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandardMaterial SubStageSB = ((StageAASReferenceMaterials)stageSB).m_SubStageStandardBlankObj.GetComponent<SubStageAASStandardMaterial>();
                    if (SubStageSB)
                    {
                        SubStageSB.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "Standard01mg":
                {
                    StoryStage stage01 = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandard01mg SubStage01 = ((StageAASReferenceMaterials)stage01).m_SubStageStandard01mgObj.GetComponent<SubStageAASStandard01mg>();
                    if (SubStage01)
                    {
                        SubStage01.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "Standard05mg":
                {
                    StoryStage stage05 = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandard05mg SubStage05 = ((StageAASReferenceMaterials)stage05).m_SubStageStandard05mgObj.GetComponent<SubStageAASStandard05mg>();
                    if (SubStage05)
                    {
                        SubStage05.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "Standard1mg":
                {
                    StoryStage stage1 = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASStandard1mg SubStage1 = ((StageAASReferenceMaterials)stage1).m_SubStageStandard1mgObj.GetComponent<SubStageAASStandard1mg>();
                    if (SubStage1)
                    {
                        SubStage1.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "SampleWeight":
                {
                    // The three sample cases that start here use StageAASAnalysisSample; the three
                    // after them use StageAASInstrumentalAnalysis.
                    StoryStage stageWeight = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleWeight SubStageWeight = ((StageAASAnalysisSample)stageWeight).m_SubStageAASSampleWeightObj.GetComponent<SubStageAASSampleWeight>();
                    if (SubStageWeight)
                    {
                        SubStageWeight.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "SampleDissolution":
                {
                    StoryStage stageSD = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleDissolution SubStageSD = ((StageAASAnalysisSample)stageSD).m_SubStageAASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>();
                    if (SubStageSD)
                    {
                        SubStageSD.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "SampleMake":
                {
                    StoryStage stageSM = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleMake SubStageSM = ((StageAASAnalysisSample)stageSM).m_SubStageAASSampleMakeObj.GetComponent<SubStageAASSampleMake>();
                    if (SubStageSM)
                    {
                        SubStageSM.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "ReadyInstrument":
                {
                    StoryStage stageRD = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASReadyInstrument SubStageRD = ((StageAASInstrumentalAnalysis)stageRD).m_SubStageReadyInstrumentObj.GetComponent<SubStageAASReadyInstrument>();
                    if (SubStageRD)
                    {
                        SubStageRD.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "CalibrationCurve":
                {
                    StoryStage stageCC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASCalibrationCurve SubStageCC = ((StageAASInstrumentalAnalysis)stageCC).m_SubStageCalibrationCurveObj.GetComponent<SubStageAASCalibrationCurve>();
                    if (SubStageCC)
                    {
                        SubStageCC.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "SampleMeasurement":
                {
                    StoryStage stageSM = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASSampleMeasurement SubStageSM = ((StageAASInstrumentalAnalysis)stageSM).m_SubStageSampleMeasurementObj.GetComponent<SubStageAASSampleMeasurement>();
                    if (SubStageSM)
                    {
                        SubStageSM.OnClickEvent(this.gameObject);
                    }
                }
                break;
            // The singular name is always routed to the AAS laboratory-arrangement stage, whatever
            // the content type.
            case "LaboratoryArrangement":
                {
                    StoryStage stageLA = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubStageAASLaboratoryArrangement SubStageLA = ((StageAASLaboratoryArrangement)stageLA).m_SubStageLaboratoryArrangementObj.GetComponent<SubStageAASLaboratoryArrangement>();
                    if (SubStageLA)
                    {
                        SubStageLA.OnClickEvent(this.gameObject);
                    }
                }
                break;

            //****************
            // AAS Practice
            //****************
            case "AASLaboratoryCheck":
                {
                    // Each AAS practice outline maps to its own practice stage class and substage.
                    // No content-type check is made here, so the active stage must already be the
                    // matching class.
                    StoryStage PracticeLC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASLaboratoryCheck SubPracticeLC = ((StageAASPracticeLaboratoryCheck)PracticeLC).m_SubStageAASLaboratoryCheckObj.GetComponent<SubstageAASLaboratoryCheck>();
                    if (SubPracticeLC)
                    {
                        SubPracticeLC.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "AASSafetyWearing":
                {
                    StoryStage PracticeSW = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASSafetyWearing SubPracticeSW = ((StageAASPracticeSafetyWearingCheck)PracticeSW).m_SubStageAASSafetyWearingObj.GetComponent<SubstageAASSafetyWearing>();
                    if (SubPracticeSW)
                    {
                        SubPracticeSW.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "AASExamReferenceMaterials":
                {
                    StoryStage PracticeRM = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamReferenceMaterials SubPracticeRM = ((StageAASPracticeReferenceMaterials)PracticeRM).m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                    if (SubPracticeRM)
                    {
                        SubPracticeRM.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "AASExamAnalysisSamples":
                {
                    StoryStage PracticeAS = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamAnalysisSamples SubPracticeAS = ((StageAASPracticeAnalysisSamples)PracticeAS).m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();
                    if (SubPracticeAS)
                    {
                        SubPracticeAS.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "AASExamInstrumentalAnalysis":
                {
                    StoryStage PracticeIA = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamInstrumentalAnalysis SubPracticeIA = ((StageAASPracticeInstrumentalAnalysis)PracticeIA).m_SubStageAASExamInstrumentalAnalysisObj.GetComponent<SubstageAASExamInstrumentalAnalysis>();
                    if (SubPracticeIA)
                    {
                        SubPracticeIA.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "AASExamArrangement":
                {
                    StoryStage PracticeAR = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamArrangement SubPracticeAR = ((StageAASPracticeArrangement)PracticeAR).m_SubstageAASExamArrangementObj.GetComponent<SubstageAASExamArrangement>();
                    if (SubPracticeAR)
                    {
                        SubPracticeAR.OnClickEvent(this.gameObject);
                    }
                }
                break;


            //Practice
            //LaboratoryCheck
            case "LaboratoryCheck":
                // Same pattern as LaboratoryArrangements, but only PRACTICE and FTIR_PRACTICE have
                // a receiver; other content types send nothing.
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType==StoryType.PRACTICE)
                {
                    StoryStage PracticeLC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageLaboratoryCheck SubPracticeLC = ((StagePracticeLaboratoryCheck)PracticeLC).m_SubStageLaboratoryCheckObj.GetComponent<SubstageLaboratoryCheck>();
                    if (SubPracticeLC)
                    {
                        SubPracticeLC.OnClickEvent(this.gameObject);
                    }
                }
                else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE)
                {
                    StoryStage PracticeLC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageFTIRPracticeLaboratoryCheck SubPracticeLC = ((StageFTIRPracticeLaboratoryCheck)PracticeLC).m_SubStageLaboratoryCheckObj.GetComponent<SubstageFTIRPracticeLaboratoryCheck>();
                    if (SubPracticeLC)
                    {
                        SubPracticeLC.OnClickEvent(this.gameObject);
                    }
                }

                break;
            case "SafetyWearing":
                {
                    StoryStage PracticeSW = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // There is no content-type branch here: the practice safety stage is always
                    // paired with the FTIR practice substage component.
                    SubstageFTIRPracticeSafetyWearing SubPracticeSW = ((StagePracticeSafetyWearingCheck)PracticeSW).m_SubStageSafetyWearingObj.GetComponent<SubstageFTIRPracticeSafetyWearing>();
                    if (SubPracticeSW)
                    {
                        SubPracticeSW.OnClickEvent(this.gameObject);
                    }
                }
                break;

            case "PreparationOfReferenceMaterials":
                {
                    StoryStage PracticeRM = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticePreparationOfReferenceMaterials SubPracticeRM = ((StagePracticePreparationOfReferenceMaterials)PracticeRM).m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                    if (SubPracticeRM)
                    {
                        SubPracticeRM.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "SpectroscopyExperiment":
                // Both practice variants get clicks here, but ProcessEvent forwards long presses
                // only for the PRACTICE variant.
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                {
                    StoryStage PracticeSE = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticeSpectroscopyExperiment SubPracticeSE = ((StagePracticeSpectroscopyExperiment)PracticeSE).m_SubStageObj.GetComponent<SubstagePracticeSpectroscopyExperiment>();
                    if (SubPracticeSE)
                    {
                        SubPracticeSE.OnClickEvent(this.gameObject);
                    }
                }
                else if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.FTIR_PRACTICE)
                {
                    StoryStage PracticeSE = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageFTIRPracticeSpectroscopyExperiment SubPracticeSE = ((StageFTIRPracticeSpectroscopyExperiment)PracticeSE).m_SubStageObj.GetComponent<SubstageFTIRPracticeSpectroscopyExperiment>();
                    if (SubPracticeSE)
                    {
                        SubPracticeSE.OnClickEvent(this.gameObject);
                    }
                }

                break;
            case "TestResiduesClear":
                {
                    StoryStage PracticeTC = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    // This outline reads the residue-cleanup substage from StageLaboratoryCheck
                    // rather than from a practice stage.
                    SubstageExperimentResidueCleanup SubPracticeTC = ((StageLaboratoryCheck)PracticeTC).m_ERCleanupObj.GetComponent<SubstageExperimentResidueCleanup>();
                    if (SubPracticeTC)
                    {
                        SubPracticeTC.OnClickEvent(this.gameObject);
                    }
                }
                break;

            case "Toolbar01Move":
                {
                    // The tutorial outlines from here on all cast the active stage to
                    // StageTutorial and read a different script field for each step.
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAuxiliaryToolbar Substage = ((StageTutorial)StageTutorial).m_AuxiliaryToobarScript.GetComponent<SubstageAuxiliaryToolbar>();
                    if (Substage)
                    {
                        Substage.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "Guide01ClickNClick":
                {
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageClickNClick Substage = ((StageTutorial)StageTutorial).m_ClickNClickScript.GetComponent<SubstageClickNClick>();
                    if (Substage)
                    {
                        Substage.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "Guide02UsePipet":
                {
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageUsePipet Substage = ((StageTutorial)StageTutorial).m_UsePipetScript.GetComponent<SubstageUsePipet>();
                    if (Substage)
                    {
                        Substage.OnClickEvent(this.gameObject);
                    }
                }
                break;
            // Guide03UseSpoid also receives long-press events through ProcessEvent.
            case "Guide03UseSpoid":
                {
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageUseSpoid Substage = ((StageTutorial)StageTutorial).m_UseSpoidScript.GetComponent<SubstageUseSpoid>();
                    if (Substage)
                    {
                        Substage.OnClickEvent(this.gameObject);
                    }
                }
                break;
            // Guide04UseDistilledWater also receives duration events through PressTimeEvent.
            case "Guide04UseDistilledWater":
                {
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageUseDistilledWater Substage = ((StageTutorial)StageTutorial).m_UseDistilledWaterScript.GetComponent<SubstageUseDistilledWater>();
                    if (Substage)
                    {
                        Substage.OnClickEvent(this.gameObject);
                    }
                }
                break;
            case "Guide05UseHotPlate":
                {
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageUseHotPlate Substage = ((StageTutorial)StageTutorial).m_UseHotPlateScript.GetComponent<SubstageUseHotPlate>();
                    if (Substage)
                    {
                        Substage.OnClickEvent(this.gameObject);
                    }
                }
                break;
        }

    }


    /// <summary>
    /// Forwards long-press state. Update calls it with true once a hold passes 1.0 s, and OnMouseUp
    /// calls it with false on every accepted release. Only three outlines have a receiver; for
    /// every other outline both calls do nothing.
    /// </summary>
    void ProcessEvent(bool longPressed)
    {
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            //AAS
            case "AASExamAnalysisSamples":
                {
                    StoryStage PracticeAS = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamAnalysisSamples SubPracticeAS = ((StageAASPracticeAnalysisSamples)PracticeAS).m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();
                    if (SubPracticeAS)
                    {
                        SubPracticeAS.OnLongPressEvent(this.gameObject, longPressed);
                    }
                }
                break;

            case "SpectroscopyExperiment":
                // Only PRACTICE content gets the long press here; FTIR_PRACTICE, which has a click
                // receiver for this outline, gets none.
                if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.PRACTICE)
                {
                    StoryStage PracticeSE = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticeSpectroscopyExperiment SubPracticeSE = ((StagePracticeSpectroscopyExperiment)PracticeSE).m_SubStageObj.GetComponent<SubstagePracticeSpectroscopyExperiment>();
                    if (SubPracticeSE)
                    {
                        SubPracticeSE.OnLongPressEvent(this.gameObject, longPressed);
                    }
                }

                break;
            case "Guide03UseSpoid":
                {
                    StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageUseSpoid Substage = ((StageTutorial)StageTutorial).m_UseSpoidScript.GetComponent<SubstageUseSpoid>();
                    if (Substage)
                    {
                        Substage.OnLongPressEvent(this.gameObject, longPressed);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Forwards press duration. Update sends (deltaTime, true) each frame past 0.5 s, and OnMouseUp
    /// sends (0.0f, false) once on release. pressTime is the increment for one call, not a running
    /// total.
    /// </summary>
    void PressTimeEvent(float pressTime,bool press)
    {
        // Only objects whose name contains DistilledWater or P. pass. For example, a GameObject
        // named "DistilledWater (1)" forwards, while one named "Beaker" returns here.
        // string.Contains is ordinal and case-sensitive, and the second test needs the literal
        // dot.
        if (!this.gameObject.name.Contains("DistilledWater") && !this.gameObject.name.Contains("P."))
        {
            return;
        }

        // Five outlines accept duration events; all others drop them after the name filter.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            //AAS

            case "AASExamReferenceMaterials":
                {
                    // Both AAS exam cases cast to the same practice stages their click cases use,
                    // so one substage receives more than one kind of event.
                    StoryStage PracticeRM = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamReferenceMaterials SubPracticeRM = ((StageAASPracticeReferenceMaterials)PracticeRM).m_SubStageAASExamReferenceMaterialsObj.GetComponent<SubstageAASExamReferenceMaterials>();
                    if (SubPracticeRM)
                    {
                        SubPracticeRM.PressTimeEvent(this.gameObject, pressTime, press);
                    }
                }
                break;
            // AASExamAnalysisSamples is the only outline that gets click, long-press and duration
            // events.
            case "AASExamAnalysisSamples":
                {
                    StoryStage PracticeAS = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstageAASExamAnalysisSamples SubPracticeAS = ((StageAASPracticeAnalysisSamples)PracticeAS).m_SubStageAASExamAnalysisSamplesObj.GetComponent<SubstageAASExamAnalysisSamples>();
                    if (SubPracticeAS)
                    {
                        SubPracticeAS.PressTimeEvent(this.gameObject, pressTime, press);
                    }
                }
                break;


            //OrdinaryMethod
            case "PreparationOfReferenceMaterials":
                {
                    StoryStage PracticeRM = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticePreparationOfReferenceMaterials SubPracticeRM = ((StagePracticePreparationOfReferenceMaterials)PracticeRM).m_SubStageObj.GetComponent<SubstagePracticePreparationOfReferenceMaterials>();
                    if (SubPracticeRM)
                    {
                        SubPracticeRM.PressTimeEvent(this.gameObject, pressTime, press);
                    }
                }
                break;
            // This case casts to the practice stage, so it only runs for PRACTICE content.
            case "PreparationOfAnalysisSamples":
                {
                    if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType != StoryType.PRACTICE) break;
                    StoryStage PracticeAS = SingleSceneObject<GStageDirector>.G.ActiveStage;
                    SubstagePracticePreparationOfAnalysisSample SubPracticeAS = ((StagePracticePreparationOfAnalysisSample)PracticeAS).m_SubStageObj.GetComponent<SubstagePracticePreparationOfAnalysisSample>();
                    if (SubPracticeAS)
                    {
                        SubPracticeAS.PressTimeEvent(this.gameObject, pressTime, press);
                    }
                }
                break;

            // Unlike the other cases this one has no braces, so StageTutorial and Substage are
            // scoped to the whole switch block.
            case "Guide04UseDistilledWater":

                StoryStage StageTutorial = SingleSceneObject<GStageDirector>.G.ActiveStage;
                SubstageUseDistilledWater Substage = ((StageTutorial)StageTutorial).m_UseDistilledWaterScript.GetComponent<SubstageUseDistilledWater>();
                if (Substage)
                {
                    Substage.PressTimeEvent(this.gameObject, pressTime, press);
                }
                break;
        }



    }

}
