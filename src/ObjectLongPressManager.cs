/*
 * Turns a press on this object into a long-press event, a release event, or both, and sends it to
 * the substage script that matches the current story outline. OnMouseDown stamps the start time
 * and arms the press. While the button stays down, Update fires ProcessEvent(true) once after the
 * threshold has passed. OnMouseUp disarms the press and fires ProcessEvent(false) unless the
 * pointer is over UI, so a long press followed by a release sends true and then false. The
 * substage objects are assigned from outside through write-only properties.
 */
using UnityEngine;

/// <summary>
/// 매스 플라스크를 길게 눌러 비커/플라스크의 용도를 확인할 수 있는 기능 처리
/// </summary>
public class ObjectLongPressManager : MonoBehaviour
{
    //---------------------------------------------------------
    private const float LONGPRESS_TIME_THRESHOLD = 1.0f;

    /// <summary>
    /// m_MouseDowned is true from a press off the UI until release. m_LongPressTriggered limits
    /// each press to a single long-press event.
    /// </summary>
    private bool  m_MouseDowned;
    private bool  m_LongPressTriggered;
    /// <summary>
    /// Time.time at press start, compared against the threshold in Update.
    /// </summary>
    private float m_PressStartTime;

    /// <summary>
    /// This field and the ones below are assigned only through setters and read only in
    /// ProcessEvent. When one is null, events for its outline are dropped.
    /// </summary>
    private GameObject m_BeakerFlaskUsageObj;
    /// <summary>
    /// 비커/플라스크의 용도를 설명하는 서브스테이지 객체 
    /// </summary>
    public GameObject BeakerFlaskUsageObj { set { this.m_BeakerFlaskUsageObj = value;} }

    private GameObject m_referenceMaterial1000mgObj;
    public GameObject ReferenceMaterial1000mgObj { set { this.m_referenceMaterial1000mgObj = value; } }
    //--
    private GameObject m_referenceMaterial100mgObj;
    public GameObject ReferenceMaterial100mgObj { set { this.m_referenceMaterial100mgObj = value; } }
    //--
    private GameObject m_colorReagentObj;
    public GameObject ColorReagentObj { set { this.m_colorReagentObj = value; } }
    //--
    private GameObject m_referenceMaterialsDilutionObj;
    public GameObject ReferenceMaterialsDilutionObj { set { this.m_referenceMaterialsDilutionObj = value; } }
    //--
    private GameObject m_SubStagePreparationOfAnalysisSampleObj;
    public GameObject AnalysisSampleObj { set { this.m_SubStagePreparationOfAnalysisSampleObj = value; } }
    //--
    private GameObject m_SubStageSampleMountingObj;
    public GameObject SampleMountingObj { set { this.m_SubStageSampleMountingObj = value; } }
    //--
    private GameObject m_AASSampleDissolutionObj;
    public GameObject AASSampleDissolutionObj { set { this.m_AASSampleDissolutionObj = value; } }
    //--
    private GameObject m_AASSampleMakeObj;
    public GameObject AASSampleMakeObj { set { this.m_AASSampleMakeObj = value; } }

    //---------------------------------------------------------
    // Starter...
    //---------------------------------------------------------
    void Start() { }

    //----------
    void Update()
    {
        // 마우스를 누른지 일정시간이 경과하였다. 길게 누른 이벤트를 발생시킨다.

        if (m_MouseDowned && 
            m_LongPressTriggered == false && (Time.time - m_PressStartTime > LONGPRESS_TIME_THRESHOLD))
        {
            // Set before dispatching because Update runs every frame while the button is held;
            // without it the long press would fire on each later frame.
            m_LongPressTriggered = true;
            // Example: a press at Time.time 10.0 does not fire at 10.9 (0.9 elapsed) but fires at
            // 11.02 (1.02 > 1.0). Exactly 1.0 does not fire, because the comparison is strict.
            ProcessEvent(true);
        }
    }

    //---------------------------------------------------------
    public void OnMouseDown() 
    {
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        m_PressStartTime   = Time.time;
        m_MouseDowned      = true;
        // Rearms the one-shot flag so each new press can fire its own long-press event.
        m_LongPressTriggered = false;
    }

    //---------------------------------------------------------
    public void OnMouseUp()
    {
        // Cleared before the UI check, so a release over the UI also ends the press and the long
        // press cannot fire later from Update.
        m_MouseDowned = false;
        if (GCameraDirector.IsOverUIObject())
        {
            return;
        }

        // Sent on every release off the UI, including one that follows a long press already
        // reported with true.
        ProcessEvent(false);
    }

    //---------------------------------------------------------
    private void ProcessEvent(bool longPressed)
    {
        // Dispatch is keyed on the story outline name. An outline with no matching case does
        // nothing.
        switch (SingleSceneObject<GStoryteller>.G.m_StoryOutlineName)
        {
            case "BeakerFlaskUsage":
                if (this.m_BeakerFlaskUsageObj != null)
                {
                    SubstageMassflaskUsage script = this.m_BeakerFlaskUsageObj.GetComponent<SubstageMassflaskUsage>();
                    // This object is passed along so the substage knows which item was pressed.
                    // longPressed tells a hold apart from a release.
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "ReferenceMaterial1000mg":
                if (this.m_referenceMaterial1000mgObj != null)
                {
                    SubStageReferenceMaterial1000mg script = this.m_referenceMaterial1000mgObj.GetComponent<SubStageReferenceMaterial1000mg>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "ReferenceMaterial100mg":
                if (this.m_referenceMaterial100mgObj != null)
                {
                    SubStageReferenceMaterial100mg script = this.m_referenceMaterial100mgObj.GetComponent<SubStageReferenceMaterial100mg>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "ColorReagent":
                if (this.m_colorReagentObj != null)
                {
                    SubstageColorReagent script = this.m_colorReagentObj.GetComponent<SubstageColorReagent>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "ReferenceMaterialsDilution":
                if (this.m_referenceMaterialsDilutionObj != null)
                {
                    SubstageReferenceMaterialsDilution script = this.m_referenceMaterialsDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "PreparationOfAnalysisSamples":
                if (this.m_SubStagePreparationOfAnalysisSampleObj != null)
                {
                    SubstagePreparationOfAnalysisSample script = this.m_SubStagePreparationOfAnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "SampleMounting":
                if (this.m_SubStageSampleMountingObj != null)
                {
                    SubstageSampleMounting script = this.m_SubStageSampleMountingObj.GetComponent<SubstageSampleMounting>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "SampleDissolution":
                if (this.m_AASSampleDissolutionObj != null)
                {
                    SubStageAASSampleDissolution script = this.m_AASSampleDissolutionObj.GetComponent<SubStageAASSampleDissolution>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;
            case "SampleMake":
                if (this.m_AASSampleMakeObj != null)
                {
                    SubStageAASSampleMake script = this.m_AASSampleMakeObj.GetComponent<SubStageAASSampleMake>();
                    script.OnLongPressEvent(this.gameObject, longPressed);
                }
                break;

            default:
                break;
        }
    }
}
