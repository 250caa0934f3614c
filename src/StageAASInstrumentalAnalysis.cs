/*
 * Coordinates the AAS instrumental analysis stage across its five substages. InitializeStage
 * caches the substage controller components from the inspector-assigned objects. PrepareStage and
 * StopStage then use those cached references to forward prepare and finalize calls to the substage
 * matching the storyboard name, so InitializeStage must run before either. The prologue also swaps
 * the workbench objects for the analysis tool layer. Each callback invokes done synchronously once
 * its work returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class StageAASInstrumentalAnalysis : StoryStage
{
    // 추후에 unityEditor 에서 drag & drope 으로 할당할 예정
    public GameObject m_SubStagePrologueObj = null;
    /// <summary>
    /// Each substage object must carry the matching SubStage component, because InitializeStage
    /// fetches it with GetComponent and later calls use it without a null check.
    /// </summary>
    public GameObject m_SubStageReadyInstrumentObj = null;
    public GameObject m_SubStageSettingMethodObj = null;
    public GameObject m_SubStageCalibrationCurveObj = null;
    public GameObject m_SubStageSampleMeasurementObj = null;

    /// <summary>
    /// Deactivated when HideGameObjectList(true) runs during PROLOGUE preparation, and every entry
    /// must be non-null or that loop throws.
    /// </summary>
    public GameObject[] m_HideGameObjectList = null;      // 가려야 하는 object 리스트

    //----------------------------------------
    //
    // 실험실 기구 외부(툴) 리스트 할당 해야 함
    //
    //----------------------------------------
    public GameObject m_AnalysisSampleToolLayerObj = null;
    //----------------------------------------


    // SubStagePrologue
    private SubStageAASInstrumentalAnalysisPrologue m_PrologueControlScript = null;

    // SubStageReadyInstrument
    private SubStageAASReadyInstrument m_ReadyInstrumentControlScript = null;

    // SubStageSettingMethod
    private SubStageAASSettingMethod m_SettingMethodControlScript = null;

    // SubStageCalibrationCurve
    private SubStageAASCalibrationCurve m_CalibrationCurveControlScript = null;

    // SubStageSampleMeasurement
    private SubStageAASSampleMeasurement m_SampleMeasurementScript = null;

    [SerializeField]
    protected StageProps[] m_CustomProps;

    #region COMMON CALLBACK
    // 해당 스테이지가 보여지면 호출됩니다.
    protected override void Activated()
    {
        Debug.Log(GetType().Name + " Activated");
    }

    // 해당 스테이지가 가려질 때 호출됩니다.
    protected override void Deactivated()
    {
        Debug.Log(GetType().Name + " Deactivated");
    }

    protected override void StoryboardChanged()
    {
        Debug.Log(GetType().Name + " StoryboardChanged");
    }
    #endregion

    #region CUSTOM STAGE CALLBACK
    // 스테이지 초기화
    protected override void InitializeStage(UnityAction done)
    {
        Debug.Log(GetType().Name + " InitializeStage");

        //------------SUB STAGE SCRIPT COMPONENT GET------------
        // 프롤로그
        m_PrologueControlScript = m_SubStagePrologueObj.GetComponent<SubStageAASInstrumentalAnalysisPrologue>();

        // 원자흡수분광광도계 준비
        m_ReadyInstrumentControlScript = m_SubStageReadyInstrumentObj.GetComponent<SubStageAASReadyInstrument>();

        // 원자흡수분광광도계 메서드 설정
        m_SettingMethodControlScript = m_SubStageSettingMethodObj.GetComponent<SubStageAASSettingMethod>();

        // 검량선 만들기
        m_CalibrationCurveControlScript = m_SubStageCalibrationCurveObj.GetComponent<SubStageAASCalibrationCurve>();

        // 시료 측정
        m_SampleMeasurementScript = m_SubStageSampleMeasurementObj.GetComponent<SubStageAASSampleMeasurement>();


        // done is invoked synchronously, and a null callback is allowed and simply skipped.
        if (done != null)
        {
            done();
        }
    }

    // Storyboard 준비
    protected override void PrepareStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " PrepareStage");
        Debug.Log("여기 타나요? ~~~~~ storyboard = " + storyboard);

        // Storyboard names must match these strings exactly, case included. Any other name only
        // logs a warning, and done is still called.
        switch (storyboard)
        {
            case "PROLOGUE":
                // Hiding runs before the prologue is prepared, so that substage starts with the
                // workbench objects hidden and the tool layer shown.
                HideGameObjectList(true);
                m_PrologueControlScript.PrepareSubstage();
                break;
            case "ReadyInstrument":
                m_ReadyInstrumentControlScript.PrepareSubstage();
                break;
            case "SettingMethod":
                m_SettingMethodControlScript.PrepareSubstage();
                break;
            case "CalibrationCurve":
                m_CalibrationCurveControlScript.PrepareSubstage();
                break;
            case "SampleMeasurement":
                m_SampleMeasurementScript.PrepareSubstage();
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

    /// <summary>
    /// For each requested name, deactivates the first prop in m_Props whose PropsName matches and
    /// stops scanning for that name. Names with no match are skipped, so for {"A","B"} with only A
    /// present, just A is turned off.
    /// </summary>
    private void disableProps(string[] props)
    {
        foreach (var propName in props)
        {
            foreach (var prop in m_Props)
            {
                if (prop.PropsName == propName)
                {
                    prop.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
    // 스테이지 screening
    // (스토리보드, 뉴얼 등을 show/hide 준비)
    protected override void ScreeningStage(string storyboard)
    {
        Debug.Log(GetType().Name + " ScreeningStage");
    }

    // 스테이지 종료
    protected override void StopStage(string storyboard, UnityAction done)
    {
        Debug.Log(GetType().Name + " StopStage");

        Debug.Log(" ### StopStage storyboard = " + storyboard);

        // Finalization is chosen by ActiveStoryboard, not by the storyboard argument, which is
        // only logged above. An unknown name finalizes nothing but still calls done.
        switch (ActiveStoryboard)
        {
            case "PROLOGUE":
                m_PrologueControlScript.FinalizeSubstage();
                break;
            case "ReadyInstrument":
                m_ReadyInstrumentControlScript.FinalizeSubstage();
                break;

            case "SettingMethod":
                m_SettingMethodControlScript.FinalizeSubstage();
                break;
            case "CalibrationCurve":
                m_CalibrationCurveControlScript.FinalizeSubstage();
                break;
            case "SampleMeasurement":
                m_SampleMeasurementScript.FinalizeSubstage();
                break;

            default:
                break;
        }

        if (done != null)
        {
            done();
        }
    }

    // prop를 찾는 함수를 활성화 한다.
    protected override StageProps FindPropsCustom(string propsName)
    {
        // Returns null for every name, so this stage adds no custom props lookup.
        return null;
    }

    //2021.06.01 HideGameObject(실험실 기구 혹은 workbench) 관련 함수
    private void HideGameObjectList(bool b)
    {
        // With b true, every listed object is deactivated and the tool layer is activated; with b
        // false, the reverse happens, so each call shows one set and hides the other.
        foreach(var obj in m_HideGameObjectList)
        {
            obj.SetActive(!b);
        }

        m_AnalysisSampleToolLayerObj.SetActive(b);
    }
    #endregion
}
