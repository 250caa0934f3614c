using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using UnityEngine.UI;

public class SubstageAASExamInstrumentalAnalysis : MonoBehaviour
{
    // 독성화학물질 식별을 위한 원자흡광광도 분석
    // 분석 과제
    // 시료용액 중의 독성화학물질을 식별하는데는 원자흡광광도 분석을 응용한다.
    // 이 분석법은 알아보기가 쉽고 보편적으로 직선의 검량식((x1, y1), (x2, y2))을 응용하여
    // 분석시료의 농도C를 측정하는 것이다. 환경과학기술에서 중금속원품 중의 독성화학원소를 식별하기
    // 위한 중금속원소들은 0.2~100mg/L내에 있다. 따라서 표준용액의 농도를 3 2mg/L(1000배 물 희석)
    // ~300 3mg/L(100배 물 희석)의 범위로 선택한다. 지시도를 읽는 방법은 교정곡선을 사용하는것과
    // 표준첨가량으로 계산식을 쓰는 계산법들이 있다.

    #region Public Variables

    [HideInInspector]
    public List<GameObject> m_ActiveFlaskList;

    public GameObject m_STDFlaskBlankObj;           // 표준액 Blank
    public GameObject m_STDFlask01mlObj;            // 표준액 0~1mg/L
    public GameObject m_STDFlask05mlObj;            // 표준액 0~5mg/L
    public GameObject m_STDFlask1mlObj;             // 표준액 0~10mg/L

    public GameObject m_STDFlaskBlankCapObj;
    public GameObject m_STDFlask01mlCapObj;
    public GameObject m_STDFlask05mlCapObj;
    public GameObject m_STDFlask1mlCapObj;

    public GameObject m_SamplesFlaskBlankObj;       // 분석시료 Blank
    public GameObject m_SamplesFlask1Obj;           // 분석시료 1
    public GameObject m_SamplesFlask2Obj;           // 분석시료 2
    public GameObject m_SamplesFlask3Obj;           // 분석시료 3

    public GameObject m_SamplesFlaskBlankCapObj;
    public GameObject m_SamplesFlask1CapObj;
    public GameObject m_SamplesFlask2CapObj;
    public GameObject m_SamplesFlask3CapObj;

    public GameObject m_AcetyleneGasValveObj;
    public GameObject m_AirGasValveObj;

    public GameObject m_AcetyleneGasGageObj;
    public GameObject m_AirGasGageObj;

    public GameObject m_LampDoorObj;
    public GameObject[] m_ZincLampObjs;

    public GameObject m_AASFireObj;
    public Material m_AASGlow;
    public Material m_GlowGlass;                          // Glass - Cyclinder005
    public Material m_AASFire;

    public GameObject m_FireOnSwitchObj;
    public GameObject m_FireOffSwitchObj;
    public GameObject m_FireCapObj;

    public GameObject m_MoniterScreenMainObj;       // Blank 화면
    public GameObject m_MoniterScreenDevelopObj;    // 분석화면

    public Button m_MoniterScreenBtn;               // 원자흡광기 모니터 버튼

    public GameObject m_ProgramMainObj;             // 작업화면

    public GameObject m_ProgramDevelopObj;          // 작업화면 > Develop

    public Button m_ProgramMinimizedBtn;            // 최소화 버튼
    public Button m_ProgramWorksheetBtn;            // Worksheet 버튼
    public Button m_ProgramMainCancelBtn;           // 취소 버튼
    public Button m_ProgramDevelopPanelOKBtn;       // Develop 확인 버튼

    public Button m_DevelopTabBtn;                  // Develop Tab 버튼
    public Button m_LabelsTabBtn;                   // LabelsTab 버튼
    public Button m_AnalysisTabBtn;                 // Analysis Tab 버튼

    public GameObject m_DisableStartButtonObj;      // Start 버튼 비활성화
    public GameObject m_DevelopTabObj;              // Develop 탭 메뉴
    public GameObject m_LabelsTabObj;               // Labels 탭 메뉴
    public GameObject m_AnalysisTabObj;             // Analysis 탭 메뉴

    public GameObject m_AnalysisSTDBlankObj;        // Analysis Standard Blank
    public GameObject m_AnalysisSTD01mgObj;         // Analysis Standard 0~1mg/L
    public GameObject m_AnalysisSTD05mgObj;         // Analysis Standard 0~5mg/L
    public GameObject m_AnalysisSTD1mgObj;          // Analysis Standard 0~10mg/L

    public GameObject m_AnalysisSampleBlankObj;     // Analysis Sample Blank
    public GameObject m_AnalysisSample1Obj;         // Analysis Sample 1
    public GameObject m_AnalysisSample2Obj;         // Analysis Sample 2
    public GameObject m_AnalysisSample3Obj;         // Analysis Sample 3

    // Moniter
    public GameObject m_MoniterAnalysisObj;         // Moniter Analysis

    public GameObject m_MoniterDisableStartButtonObj; // Moniter Start 버튼 비활성화

    public GameObject m_MoniterAnalysisBlankObj;    // Moniter Analysis Standard Blank
    public GameObject m_MoniterAnalysis01mgObj;     // Moniter Analysis Standard 0~1mg/L
    public GameObject m_MoniterAnalysis05mgObj;     // Moniter Analysis Standard 0~5mg/L
    public GameObject m_MoniterAnalysis1mgObj;      // Moniter Analysis Standard 0~10mg/L

    public GameObject m_MoniterSampleBlankObj;      // Moniter Analysis Sample Blank
    public GameObject m_MoniterSampleFirstObj;      // Moniter Analysis Sample First
    public GameObject m_MoniterSampleSecondObj;     // Moniter Analysis Sample Second
    public GameObject m_MoniterSampleThirdObj;      // Moniter Analysis Sample Third

    public GameObject m_MoniterAnalysisCalibrationCurveObj;     // Moniter Analysis Calibration Curve

    public GameObject m_MoniterConfirmObj;                      // Moniter 확인 버튼
    public Text m_MoniterConfirmMessageTxt;                    // Moniter 확인 버튼의 메시지 텍스트

    //  -----------------------------------------------------------------
    public GameObject m_AASProgramLayerObj;

    public GameObject m_ProgramAnalysisDefaultObj;    // Analysis 기본 Panel
    public Button m_ProgramAnalysisStartBtn;            // 측정시작 버튼

    public GameObject m_ProgramAnalysisCalibrationCurveObj;     // Analysis Calibration Curve

    public GameObject m_ProgramConfirmObj;              // 확인 버튼
    public Text m_ProgramConfirmMessageTxt;             // 확인 버튼의 메시지 텍스트
    public Button m_ProgramConfirmOKBtn;                // 확인 버튼

    public GameObject m_AASDefaultBottleObj;    // 분석기기 기본 Bottle

    public Button m_CalibrationCurveGraphBtn;   // 검량선 그래프 보기 버튼
    public Button m_CalibrationCurveOKBtn;      // 검량선 그래프 OK 버튼

    public Animation m_AASBottleLineAnimation;  // 분석기기 기본 Bottle Line 애니메이션


    public GameObject m_MoniterLabelsObj;           // Moniter Labels

    public GameObject m_AASMachinePowerButtonObj;  // 분석기기 전원 버튼
    public GameObject m_AASMachinePowerLampObj;    // 분석기기 전원 슬라이드 버튼 LED Lamp

    // Method Setting Input field
    // 표준액 입력기 1
    [Header("Method Setting Input Field : Custom Canvas")]  // Header
    public InputField m_Standard1InputInputField;           // 표준액 입력기 1
    // 표준액 입력기 2
    public InputField m_Standard2InputInputField;           // 표준액 입력기 2
    // 표준액 입력기 3
    public InputField m_Standard3InputInputField;           // 표준액 입력기 3

    public Text m_MoniterStandard1InputText;    // MoniterMethodSetting - 표준액 입력기 1
    public Text m_MoniterStandard2InputText;    // MoniterMethodSetting - 표준액 입력기 2
    public Text m_MoniterStandard3InputText;    // MoniterMethodSetting - 표준액 입력기 3

    // Sample 표준 편차 값
    public Text m_SampleFirstMeaurementText;    // 시료 1번 표준 편차 값
    public Text m_SampleSecondMeaurementText;   // 시료 2번 표준 편차 값
    public Text m_SampleThirdMeaurementText;    // 시료 3번 표준 편차 값
    public Text m_MoniterSampleFirstMeaurementText;
    public Text m_MoniterSampleSecondMeaurementText;
    public Text m_MoniterSampleThirdMeaurementText;

    // Labels Input field - Sample Analysis - Weight (g)
    public InputField m_SampleFirstWeightValueInputField;  // 시료 1 무게 값 입력기
    public InputField m_SampleSecondWeightValueInputField; // 시료 2 무게 값 입력기
    public InputField m_SampleThirdWeightValueInputField;  // 시료 3 무게 값 입력기
    // Labels Input field - Sample Analysis - Volume (mL)
    public InputField m_SampleFirstVolumeValueInputField;  // 시료 1 용량 값 입력기
    public InputField m_SampleSecondVolumeValueInputField; // 시료 2 용량 값 입력기
    public InputField m_SampleThirdVolumeValueInputField;  // 시료 3 용량 값 입력기

    public Text m_MoniterSampleFirstWeightValueText;    // 시료 1 무게 값 텍스트
    public Text m_MoniterSampleSecondWeightValueText;   // 시료 2 무게 값 텍스트
    public Text m_MoniterSampleThirdWeightValueText;    // 시료 3 무게 값 텍스트
    public Text m_MoniterSampleFirstVolumeValueText;    // 시료 1 용량 값 텍스트
    public Text m_MoniterSampleSecondVolumeValueText;   // 시료 2 용량 값 텍스트
    public Text m_MoniterSampleThirdVolumeValueText;    // 시료 3 용량 값 텍스트
    [Header("")]  // Header
    //  ---------------------------------------------------------------------

    public GameObject m_LaboratoryObj;             // Laboratory Location

    // 경고창
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_MessageButton;
    
    public Spline m_defaultSpline;
    public Spline m_ObjectToCameraSpline;
    public Spline m_defaultCapSpline;

    public Spline m_FlaskToAASInstrumentSpline;
    public Spline m_FlaskToTableSpline;

    public Spline m_AASDefaultBottleToTableSpline;

    public ProctorSpectroscopyExperiment m_SpectroscopyExperimentScript; // 실습 보고서
    #endregion

    #region Private Variables

    // 각도 변경
    // 분석기기 테이블 실험기구들의 각도 변경 값 (X = -90, Y = 0, Z = 180)
    private Vector3 m_AASTableRotate = new Vector3(-90, 0, 180);
    // 분석기기 후드의 실험기구들의 각도 변경 값 (X = -90, Y = 0, Z = 0)
    private Vector3 m_FumeHoodRotate = new Vector3(-90, 0, 0);
    // 분석기기, 실험기구 총 각도 변경 값 (X = -90, Y = 0, Z = -90)
    private Vector3 m_TableRotate = new Vector3(-90, 0, -90);
    /// <summary>
    /// Gates object clicks while a selection or move is pending. The setter logs every change.
    /// </summary>
    private bool m_ObjectMoving;                        // 실험기구 이동
    private bool ObjectMoving
    {
        get { return m_ObjectMoving; }
        set
        {
            m_ObjectMoving = value;
            Debug.Log(" ### ObjectMoving = " + value);
        }
    }
    private bool m_CapMoving;                           // 실험기구 마개 이동
    private bool CapMoving
    {
        get { return m_CapMoving; }
        set { m_CapMoving = value; }
    }
    private bool m_Moving;                              // 실험기구 다른 위치 이동
    private bool Moving
    {
        get { return m_Moving; }
        set { m_Moving = value; }
    }
    private bool m_AASMachinePowerOnState;              // 분석기기 전원 버튼 On/Off 상태
    private bool AASMachinePowerOnState
    {
        get { return m_AASMachinePowerOnState; }
        set { m_AASMachinePowerOnState = value; }
    }
    ///////////////////////////////////////////////////////
    private Vector3 m_MoveObjectRotation;
    private bool m_MachinePowerButtonAnimationState;    // 분석기기 전원 버튼이 움직이는 Animation 상태 값
    private bool MachinePowerButtonAnimationState
    {
        get { return m_MachinePowerButtonAnimationState; }
        set { m_MachinePowerButtonAnimationState = value; }
    }

    private bool m_AASMachineFireOnState;               // 분석기기 Fire On/Off 상태
    private bool AASMachineFireOnState
    {
        get { return m_AASMachineFireOnState; }
        set { m_AASMachineFireOnState = value; }
    }

    private bool m_AcetyleneGasOpenState;               // 점화 Gas Acetylene On/Off 상태 값
    private bool AcetyleneGasOpenState
    {
        get { return m_AcetyleneGasOpenState; }
        set { m_AcetyleneGasOpenState = value; }
    }

    private bool m_AirGasOpenState;                     // 점화 Gas Air On/Off 상태 값
    private bool AirGasOpenState
    {
        get { return m_AirGasOpenState; }
        set { m_AirGasOpenState = value; }
    }

    private bool m_AnimationGasGageMoving;              // Gas Gage Animation 진행중 상태 값
    private bool AnimationGasGageMoving
    {
        get { return m_AnimationGasGageMoving; }
        set { m_AnimationGasGageMoving = value; }
    }

    private bool m_MachineLampDoorOpenState;            // 분석기기 Lamp Door 오픈 상태
    private bool MachineLampDoorOpenState
    {
        get { return m_MachineLampDoorOpenState; }
        set { m_MachineLampDoorOpenState = value; }
    }

    private bool m_MachineLampDoorMoving;               // 분석기기 Lamp Door 움직이는 상태
    private bool MachineLampDoorMoving
    {
        get { return m_MachineLampDoorMoving; }
        set { m_MachineLampDoorMoving = value; }
    }

    private bool m_MachineAnalyzingState;               // 분석기기 analyze Mode On/Off 상태
    private bool MachineAnalyzingState
    {
        get { return m_MachineAnalyzingState; }
        set { m_MachineAnalyzingState = value; }
    }

    //////////////
    private bool m_AASDefaultBottleOriginPositionState = true;  // 분석기기 기본 기구 BottleObj 기본 위치 유지 상태
    private bool AASDefaultBottleOriginPositionState
    {
        get { return m_AASDefaultBottleOriginPositionState; }
        set { m_AASDefaultBottleOriginPositionState = value; }
    }
    //////////////

    // -------------------------------
    // Caps
    private bool m_STDFlaskBlankCapOpenState;   // 마개 Open/Close
    private bool STDFlaskBlankCapOpenState
    {
        get { return m_STDFlaskBlankCapOpenState; }
        set { m_STDFlaskBlankCapOpenState = value; }
    }

    private bool m_STDFlask01mlCapOpenState;   // 마개 Open/Close
    private bool STDFlask01mlCapOpenState
    {
        get { return m_STDFlask01mlCapOpenState; }
        set { m_STDFlask01mlCapOpenState = value; }
    }

    private bool m_STDFlask05mlCapOpenState;   // 마개 Open/Close
    private bool STDFlask05mlCapOpenState
    {
        get { return m_STDFlask05mlCapOpenState; }
        set { m_STDFlask05mlCapOpenState = value; }
    }

    private bool m_STDFlask1mlCapOpenState;    // 마개 Open/Close
    private bool STDFlask1mlCapOpenState
    {
        get { return m_STDFlask1mlCapOpenState; }
        set { m_STDFlask1mlCapOpenState = value; }
    }

    private bool m_SamplesFlaskBlankCapOpenState;   // 마개 Open/Close
    private bool SamplesFlaskBlankCapOpenState
    {
        get { return m_SamplesFlaskBlankCapOpenState; }
        set { m_SamplesFlaskBlankCapOpenState = value; }
    }

    private bool m_SamplesFlask1CapOpenState;   // 마개 Open/Close
    private bool SamplesFlask1CapOpenState
    {
        get { return m_SamplesFlask1CapOpenState; }
        set { m_SamplesFlask1CapOpenState = value; }
    }

    private bool m_SamplesFlask2CapOpenState;   // 마개 Open/Close
    private bool SamplesFlask2CapOpenState
    {
        get { return m_SamplesFlask2CapOpenState; }
        set { m_SamplesFlask2CapOpenState = value; }
    }

    private bool m_SamplesFlask3CapOpenState;   // 마개 Open/Close
    private bool SamplesFlask3CapOpenState
    {
        get { return m_SamplesFlask3CapOpenState; }
        set { m_SamplesFlask3CapOpenState = value; }
    }
    // ----------------------------
    
    // Wheel 이벤트 값
    private float m_AcetyleneTotalWheelValue;   // 점화 Gas Acetylene 조절기 Wheel 이벤트 값
    private float m_AirTotalWheelValue;         // 점화 Gas Air 조절기 Wheel 이벤트 값
    private bool m_IgnoreWheelEvent;            // Wheel Scroll Ignore 체크

    private GameObject m_FirstSelectObject;     // 실험기구 선택 오브젝트
    private GameObject m_LastSelectObject;      // 실험기구 선택 오브젝트

    private GameObject m_CurrentTargetObj;      // 실험기구 선택한 위치 타겟

    private GameObject m_AASMachineInObject;    // 분석기기로 들어간 실험기구

    private List<GameObject> m_AnalysisViewList = new List<GameObject>();    // Panel 목록
    private List<GameObject> m_MoniterAnalysisViewList = new List<GameObject>();

    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();      // Progress End Original Position

    private string m_HoldObjectName;            // 실험기구 선택한 오브젝트 이름
    private string m_MoveObjectPositionName;    // 실험기구 선택한 위치 오브젝트 이름

    private bool m_Finishing;                   // Substage 종료 중 상태
    #endregion

    

    private const float DEFAULT_MOVE_TIME = 1.5f;   // 이동 Sec Time
    private const float MAX_ROTATION_TIME = 1.5f;   // 회전 Sec Time
    private const float GAS_VALUE_ANIMATION_TIME = 1.0f; // 점화 Gas Bulb Object Rotation Time
    /// <summary>
    /// The liquid level left after a measurement, on a 0–1 scale.
    /// </summary>
    private const float MIN_LIQUID_VOLUME = 0.39f;      // 최소 용량 높이 값     ## 0.0f ~ 1.0f, 1.0f가 용량 수위의 최대치 ##
    private const float LAMP_DOOR_ANIMATION_TIME = 1f;  // 분석기기 방향등 Open/Close Time
    private const float CAMERA_OBJECT_MOVE_TIME = 1.0f; // 작업대에서 카메라로 이동 Sec Time
    
    enum Program_State
    {
        NONE = 0,

        ANALYSIS_BLANK_PREPARE,     // Start Analysis - 시료 준비
        ANALYSIS_BLANK_PREPARE_COMPLETED,   // Start Analysis > Instrument에 시료 장착 (Blank Standard Solution으로 분석) 
        ANALYZING_BLANK,

        ANALYSIS_01MG_PREPARE,      // Start Analysis - 시료 준비
        ANALYSIS_01MG_PREPARE_COMPLETED,    // Start Analysis > Instrument에 시료 장착 (1mg/L Standard Solution으로 분석) 
        ANALYZING_01MG,

        ANALYSIS_05MG_PREPARE,      // Start Analysis - 시료 준비
        ANALYSIS_05MG_PREPARE_COMPLETED,    // Start Analysis > Instrument에 시료 장착 (5mg/L Standard Solution으로 분석) 
        ANALYZING_05MG,

        ANALYSIS_1MG_PREPARE,       // Start Analysis - 시료 준비
        ANALYSIS_1MG_PREPARE_COMPLETED,     // Start Analysis > Instrument에 시료 장착 (10mg/L Standard Solution으로 분석) 
        ANALYZING_1MG,

        ANALYSIS_SAMPLE,            // Start Analysis Sample - 시료 준비
        ANALYSIS_SAMPLE_BLANK_PREPARE,      // Start Analysis Sample > Instrument에 시료 장착 (Sample Blank Solution으로 분석)
        ANALYSIS_SAMPLE_BLANK_COMPLETED,
        ANALYZING_SAMPLE_BLANK,

        ANALYSIS_SAMPLE_FIRST_PREPARE,      // Start Analysis Sample - 시료 준비
        ANALYSIS_SAMPLE_FIRST_COMPLETED,    // Start Analysis Sample > Instrument에 시료 장착 (First Sample Measuered Solution으로 분석)
        ANALYZING_SAMPLE_FIRST,

        ANALYSIS_SAMPLE_SECOND_PREPARE,     // Start Analysis Sample - 시료 준비
        ANALYSIS_SAMPLE_SECOND_COMPLETED,   // Start Analysis Sample > Instrument에 시료 장착 (Second Sample Measuered Solution으로 분석)
        ANALYZING_SAMPLE_SECOND,

        ANALYSIS_SAMPLE_THIRD_PREPARE,      // Start Analysis Sample - 시료 준비
        ANALYSIS_SAMPLE_THIRD_COMPLETED,    // Start Analysis Sample > Instrument에 시료 장착 (Third Sample Measuered Solution으로 분석)
        ANALYZING_SAMPLE_THIRD,

        FINAL
    }
    enum Program_Tab_State
    {
        None = 0,
        DEVELOP,    // Worksheet
        LABELS,
        ANALYSIS
    }
    private Program_State m_ProgramState;
    private Program_Tab_State m_ProgramTabState;

    #region Unity Event Method

    // All Substages
    private void OnDisable()
    {
        AASFireLampControl(false);
    }

    #endregion

    #region Public Event Method

    // Instance of WorldTouch_Detector will call this when it's time to prepare for the simulation to start
    // - WorldTouch_Detector Class
    public void PrepareSubstage()
    {
        m_Finishing = false;
        // 기기 실행 전, 기본 상태 값 설정
        AddOriginTransformList();

        // Called again each time the substage starts, so m_OriginTransformList and the analysis
        // view lists must be cleared by the finalize path to avoid duplicates.
        foreach (GameObject obj in m_ActiveFlaskList)
        {
            obj.SetActive(true);
        }

        m_ObjectMoving = false;             // 실험기구 이동 버튼 체크 시 다른 버튼 Block
        m_CapMoving = false;                // 실험기구 마개 이동 시 다른 이벤트 Block

        m_Moving = false;                   // 실험기구 이동 중 이벤트 Block

        m_AASMachinePowerOnState = false;            // 분석기기 전원 버튼의 On/Off 값

        m_MachinePowerButtonAnimationState = false;  // 분석기기 전원 버튼 Animation 상태

        m_AASMachineFireOnState = false;      // 분석기기 Fire On/Off 값

        m_AcetyleneGasOpenState = false;    // 점화 Gas Acetylene On/Off 값
        m_AirGasOpenState = false;          // 점화 Gas Air On/Off 값

        m_AnimationGasGageMoving = false;       // Gas Gage Animation 진행 중 상태 값

        m_MachineLampDoorOpenState = false; // 분석기기 Lamp Door On/Off 값
        m_MachineLampDoorMoving = false;    // Lamp Door Move In/Out

        m_MachineAnalyzingState = false;    // 분석 중 On/Off 상태

        AASDefaultBottleOriginPositionState = true;     // 분석기기 기본 Bottle 기본 위치 유지 On/Off 상태

        // Cap
        STDFlaskBlankCapOpenState = false;  // Open/Close
        STDFlask01mlCapOpenState = false;  // Open/Close
        STDFlask05mlCapOpenState = false;  // Open/Close
        STDFlask1mlCapOpenState = false;  // Open/Close
        SamplesFlaskBlankCapOpenState = false;  // Open/Close
        SamplesFlask1CapOpenState = false;      // Open/Close
        SamplesFlask2CapOpenState = false;      // Open/Close
        SamplesFlask3CapOpenState = false;      // Open/Close

        m_AcetyleneTotalWheelValue = 0.0f;  // 점화 Gas Acetylene 조절기 Wheel 이벤트 값
        m_AirTotalWheelValue = 0.0f;        // 점화 Gas Air 조절기 Wheel 이벤트 값
        m_IgnoreWheelEvent = false;         // Wheel Ignore 상태 체크

        m_FirstSelectObject = null;         // 처음 실험기구 선택 오브젝트 초기화 - OnClick 시마다 Null 이면 저장, OnClick 시 정상적으로 처리되고 나면 Null로 바꿈
        m_LastSelectObject = null;          // 마지막 실험기구 선택 오브젝트 초기화 - 사용안함

        m_CurrentTargetObj = null;          // 실험기구 선택한 위치 타겟 초기화
        m_AASMachineInObject = null;        // 분석기기로 들어간 실험기구 초기화

        m_HoldObjectName = null;            // 실험기구 선택한 오브젝트 이름 초기화
        m_MoveObjectPositionName = null;    // 실험기구 선택한 위치 오브젝트 이름 초기화

        // Program State 초기화
        m_ProgramState = Program_State.NONE;
        m_ProgramTabState = Program_Tab_State.None;
        // --------

        // Obj      실험 기구들 Script Add & 기본 이벤트 추가

        //  Analysis Screen
        AddObjectClickControl(m_AASMachinePowerButtonObj);  // 전원 버튼
        AddObjectClickControl(m_FireOnSwitchObj);
        AddObjectClickControl(m_FireOffSwitchObj);

        // 표준액
        AddObjectClickControl(m_STDFlaskBlankObj);      // Blank 용기
        AddObjectClickControl(m_STDFlask01mlObj);    // 1mg/L 용기
        AddObjectClickControl(m_STDFlask05mlObj);    // 5mg/L 용기
        AddObjectClickControl(m_STDFlask1mlObj);      // 10mg/L 용기

        // 분석시료
        AddObjectClickControl(m_SamplesFlaskBlankObj);  // Blank 용기
        AddObjectClickControl(m_SamplesFlask1Obj);      // 첫번째 용기
        AddObjectClickControl(m_SamplesFlask2Obj);      // 두번째 용기
        AddObjectClickControl(m_SamplesFlask3Obj);      // 세번째 용기

        // Caps     4ea - STD, 4ea - Samples ## [ Open/Close ]

        // 표준액
        AddCapClickControl(m_STDFlaskBlankCapObj);     // Blank 마개
        AddCapClickControl(m_STDFlask01mlCapObj);   // 1mg/L 마개
        AddCapClickControl(m_STDFlask05mlCapObj);   // 5mg/L 마개
        AddCapClickControl(m_STDFlask1mlCapObj);     // 10mg/L 마개
        // 분석시료
        AddCapClickControl(m_SamplesFlaskBlankCapObj);  // Blank 마개
        AddCapClickControl(m_SamplesFlask1CapObj);      // 첫번째 마개
        AddCapClickControl(m_SamplesFlask2CapObj);      // 두번째 마개
        AddCapClickControl(m_SamplesFlask3CapObj);      // 세번째 마개

        AddObjectClickControl(m_AASDefaultBottleObj);   // 분석기기 기본 Bottle Obj
        
        AddObjectClickControl(m_LampDoorObj);       // 분석기기 방향등

        AddObjectMouseOverControl(m_AcetyleneGasValveObj);
        AddObjectMouseOverControl(m_AirGasValveObj);

        // Warning MessageBox 버튼 클릭
        if (m_MessageButton)
            m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);

        // Program 기본 초기화
        ProgramInitialize(true);

        // The default bottle starts inside the analyzer, so measuring is refused until a flask has
        // replaced it.
        m_AASMachineInObject = m_AASDefaultBottleObj;   // 분석기기로 들어간 실험기구 값 설정
    }

    // - WorldTouch_Detector Class
    public void FinalizeSubstage()
    {
        m_Finishing = true;
        m_ObjectMoving = false;             // 실험기구 이동 버튼 체크 시 다른 버튼 Block
        m_CapMoving = false;                // 실험기구 마개 이동 시 다른 이벤트 Block

        m_Moving = false;

        m_AASMachinePowerOnState = false;            // 분석기기 전원 버튼의 On/Off 값

        m_MachinePowerButtonAnimationState = false;  // 분석기기 전원 버튼 Animation 상태

        m_AASMachineFireOnState = false;      // 분석기기 Fire On/Off 값

        m_AcetyleneGasOpenState = false;    // 점화 Gas Acetylene On/Off 값
        m_AirGasOpenState = false;          // 점화 Gas Air On/Off 값

        m_AnimationGasGageMoving = false;   // Gas Gage Animation 진행 중 상태 값

        m_MachineLampDoorOpenState = false; // 분석기기 Lamp Door On/Off 값
        m_MachineLampDoorMoving = false;    // Lamp Door Move In/Out

        m_MachineAnalyzingState = false;    // 분석 중 On/Off 상태

        AASDefaultBottleOriginPositionState = true;     // 분석기기 기본 Bottle 기본 위치 유지 On/Off 상태

        // Cap
        STDFlaskBlankCapOpenState = false;  // Open/Close
        STDFlask01mlCapOpenState = false;  // Open/Close
        STDFlask05mlCapOpenState = false;  // Open/Close
        STDFlask1mlCapOpenState = false;  // Open/Close
        SamplesFlaskBlankCapOpenState = false;  // Open/Close
        SamplesFlask1CapOpenState = false;      // Open/Close
        SamplesFlask2CapOpenState = false;      // Open/Close
        SamplesFlask3CapOpenState = false;      // Open/Close

        m_AcetyleneTotalWheelValue = 0.0f;  // 점화 Gas Acetylene 조절기 Wheel 이벤트 값
        m_AirTotalWheelValue = 0.0f;        // 점화 Gas Air 조절기 Wheel 이벤트 값
        m_IgnoreWheelEvent = false;         // Wheel Ignore 상태 체크

        m_FirstSelectObject = null;         // 처음 실험기구 선택 오브젝트 초기화 - OnClick 시마다 Null 이면 저장, OnClick 시 정상적으로 처리되고 나면 Null로 바꿈
        m_LastSelectObject = null;          // 마지막 실험기구 선택 오브젝트 초기화 - 사용안함

        m_CurrentTargetObj = null;          // 실험기구 선택한 위치 타겟 초기화
        m_AASMachineInObject = null;        // 분석기기로 들어간 실험기구 초기화

        m_HoldObjectName = null;            // 실험기구 선택한 오브젝트 이름 초기화
        m_MoveObjectPositionName = null;    // 실험기구 선택한 위치 오브젝트 이름 초기화

        // 카메라 고정 해제
        SingleSceneObject<GCameraDirector>.G.UnLock();   // GCameraDirector Class

        // 분석기기 이동 시 Animation 상태 초기화
        AnimationAASBottleLinePlay("Down");

        // 분석기기 스크립트 Coroutine 모두 종료
        StopAllCoroutines();
        Tween.FinishAll();      // Tweening을 모두 중지

        // GEvaluation.cs 값에 따라 실습 보고서 상태 갱신
        UpdateStatus();

        // Show, Colider Close
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        // Program State 초기화
        m_ProgramState = Program_State.NONE;
        m_ProgramTabState = Program_Tab_State.None;

        // Destroy 실험기구들 기본 이벤트 제거
        DestroyObjectClickControl(m_AASMachinePowerButtonObj);
        DestroyObjectClickControl(m_FireOnSwitchObj);
        DestroyObjectClickControl(m_FireOffSwitchObj);

        // 표준액
        DestroyObjectClickControl(m_STDFlaskBlankObj);      // Blank 용기
        DestroyObjectClickControl(m_STDFlask01mlObj);    // 1mg/L 용기
        DestroyObjectClickControl(m_STDFlask05mlObj);    // 5mg/L 용기
        DestroyObjectClickControl(m_STDFlask1mlObj);      // 10mg/L 용기
        // 분석시료
        DestroyObjectClickControl(m_SamplesFlaskBlankObj);  // Blank 용기
        DestroyObjectClickControl(m_SamplesFlask1Obj);      // 첫번째 용기
        DestroyObjectClickControl(m_SamplesFlask2Obj);      // 두번째 용기
        DestroyObjectClickControl(m_SamplesFlask3Obj);      // 세번째 용기

        // Caps     4ea - STD, 4ea - Samples ## [ Open/Close ]
        // 표준액
        DestroyCapClickControl(m_STDFlaskBlankCapObj);     // Blank 마개
        DestroyCapClickControl(m_STDFlask01mlCapObj);   // 1mg/L 마개
        DestroyCapClickControl(m_STDFlask05mlCapObj);   // 5mg/L 마개
        DestroyCapClickControl(m_STDFlask1mlCapObj);     // 10mg/L 마개
        // 분석시료
        DestroyCapClickControl(m_SamplesFlaskBlankCapObj);  // Blank 마개
        DestroyCapClickControl(m_SamplesFlask1CapObj);      // 첫번째 마개
        DestroyCapClickControl(m_SamplesFlask2CapObj);      // 두번째 마개
        DestroyCapClickControl(m_SamplesFlask3CapObj);      // 세번째 마개

        DestroyObjectClickControl(m_AASDefaultBottleObj);  // 분석기기 기본 Bottle Obj

        DestroyObjectClickControl(m_LampDoorObj);       // 분석기기 방향등
        DestroyObjectMouseOverControl(m_AcetyleneGasValveObj);
        DestroyObjectMouseOverControl(m_AirGasValveObj);

        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);   // PelraRixToolbar Script's requestMode Init
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();                 // ObjectLocationControl Script

        if (m_MessageButton)
            m_MessageButton.onClick.RemoveAllListeners();

        m_WarningMessageBoxObj.SetActive(false);

        // Program 기본 초기화 종료
        ProgramInitialize(false);

        // 점화 Gas Acetylene & Air Open 방지
        AASFireLampControl(false);

        // 실험기구들의 기본 초기화값 위치로 돌아옴 Obj Original Position
        foreach (ObjectOriginTransform oPosition in m_OriginTransformList)
        {
            oPosition.Object.transform.position = oPosition.Position;
            oPosition.Object.transform.eulerAngles = oPosition.EulerAngle;
            if (oPosition.ParentObject != null)
                oPosition.Object.transform.parent = oPosition.ParentObject.transform;
            if (oPosition.LocalScale != Vector3.zero)
                oPosition.Object.transform.localScale = oPosition.LocalScale;
        }

        foreach (GameObject obj in m_ActiveFlaskList)
        {
            obj.SetActive(false);
        }
    }

    // Instance will call this when a button is pressed, returns which button was pressed
    // - RayCastControl Script 
    public void OnClickEvent(GameObject obj)
    {
        switch (SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState())  // PelraRixToolbar Class's GetMoveObjectButtonState()
        {
            case ToolbarButtonState.HOLD_READY:

                switch (obj.name)
                {
                    // Standard
                    case "F.AT.100.STD.blank":
                    case "F.AT.100.STD.01":
                    case "F.AT.100.STD.05":
                    case "F.AT.100.STD.1":

                    // Analyze
                    case "F.AT.100.blank":
                    case "F.AT.100.1":
                    case "F.AT.100.2":
                    case "F.AT.100.3":
                        // 카메라 전면에 고정
                        SingleSceneObject<GCameraDirector>.G.Lock();    // GCameraDirector Class

                        m_HoldObjectName = obj.name;
                        MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                        return;
                    default:
                        m_WarningMessageBoxObj.SetActive(true); // WarningMessageBox Control
                        m_MessageText.text = "이동할 수 없는 기구 입니다.";   // Text Control
                        return;
                }

            // Clicking the object already held is ignored, and clicking any other object falls
            // through to the normal handling.
            case ToolbarButtonState.HOLD_OBJECT:
                if (m_HoldObjectName == obj.name)
                    return;
                break;
        }

        Debug.Log(" ### OnClickEvent obj.name = " + obj.name + ", ObjectMoving = " + ObjectMoving);

        // ObjectMoving blocks every click while a move is pending. It is cleared by
        // move-completion callbacks or by closing the warning box.
        if (ObjectMoving)   // 실험기구 선택과 관련된 기구가 아니면 OnClick Event return
            return;
        else                // 실험기구 선택과 관련된 기구일 경우 ObjectMoving 값은 True
        {
            switch (obj.name)
            {
                // 분석기기 전원 버튼 Animation On/Off (On이면 Down, Off면 Up로 작업대에서 아래로 내려감)
                case "AASPowerButton":
                    MachinePowerButtonAnimationState = true;    // Animation 진행 중 버튼 클릭 방지 On (False 시 Animation 종료)

                    if (AASMachinePowerOnState)
                    {
                        // 버튼 Up 애니메이션
                        AASMachinePowerButtonControl(false);            // 외형 변화 - 해당 구문 종료 시, Finish
                        // 전원이 꺼지면 SlideLamp LED 전구 불 Off + Fire Off
                        MeshRenderer Light_LED = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
                        Light_LED.material = Resources.Load("Materials/Green_LED") as Material;
                        // Fire 불꽃도 Off
                        AASMachineFireOnState = false;
                        AASFireLampControl(false);

                    }
                    else
                    {
                        // Acetylene, Air 밸브가 둘 다 Open 이면 전원 버튼 Down 가능
                        if(AcetyleneGasOpenState && AirGasOpenState)
                        {
                            // 버튼 Down 애니메이션
                            AASMachinePowerButtonControl(true);             // 외형 변화 - 해당 구문 종료 시, Finish
                            // 전원이 켜지면 SlideLamp LED 전구 불 On
                            MeshRenderer Light_LED = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
                            Light_LED.material = Resources.Load("Materials/Green_Light_LED") as Material;
                        }
                        else
                        {
                            // 가스 밸브가 잠겨 있으니 전원 켤수 없음
                            ShowWarningMessageBox("가스 밸브가 잠겨 있습니다.");    // WarningMessageBox
                            // Returns before the flip so that a refused power-on leaves the state
                            // off.
                            return;
                        }
                    }
                    AASMachinePowerOnState = !AASMachinePowerOnState;   // 변화할 값 넘김 Value
                    break;

                // Fire On/Off Control - Material Emission 밝기 및 불꽃 애니메이션 처리
                case "AASFireOn":

                    if (AASMachinePowerOnState)
                    {
                        // 이미 FireOn 상태면
                        if(AASMachineFireOnState)
                        {
                            ShowWarningMessageBox("점화되어 있습니다.");
                        }
                        else
                        {
                            AASMachineFireOnState = true;
                            AASFireLampControl(true);

                            SingleSceneObject<GEvaluation>.G.READY_INSTRUMENTAL = true;
                        }
                    }
                    else
                    {
                        ShowWarningMessageBox("기기의 전원이 꺼져 있습니다.");
                    }
                    
                    break;

                case "AASFireOff":
                    {
                        AASMachineFireOnState = false;
                        AASFireLampControl(false);

                    }
                    break;

                // 실험기구 선택 시 초기 위치 이외에는 선택할 수 없음
                // Standard
                case "F.AT.100.STD.blank":
                case "F.AT.100.STD.01":
                case "F.AT.100.STD.05":
                case "F.AT.100.STD.1":
                    // The first click selects a flask and shows the table targets, and a second
                    // click on the same flask deselects it. Clicking a different flask while one
                    // is selected only warns, and the first selection is kept.
                    if (m_FirstSelectObject != null)
                    {
                        if(m_FirstSelectObject == obj)
                        {
                            // 테이블 선택위치 Collider 모두 Disable
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script

                            // 선택 해제
                            HighlightObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                        else
                            ShowWarningMessageBox("플라스크로 이동할 수 없습니다.");
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        // 테이블 선택위치 Collider 모두 Enable
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();    // TableTargetLocationControl Script

                        // 선택 됬다는 거 Highlighting
                        HighlightObj(obj, true);
                    }
                    break;

                // Sample
                case "F.AT.100.blank":
                case "F.AT.100.1":
                case "F.AT.100.2":
                case "F.AT.100.3":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            // 테이블 선택위치 Collider 모두 Disable
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script

                            // 선택 해제
                            HighlightObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                        else
                            ShowWarningMessageBox("플라스크로 이동할 수 없습니다.");
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        // 테이블 선택위치 Collider 모두 Enable
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();    // TableTargetLocationControl Script

                        // 선택 됬다는 거 Highlighting
                        HighlightObj(obj, true);
                    }
                    break;

                // 분석기기 기본 Bottle - 실험기구를 분석기기 안으로 넣고 뺄 수 있음
                case "AAS Machine Bottle":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            // 테이블 선택위치 Collider 모두 Disable
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script

                            // 선택 해제
                            HighlightObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                        else
                            ShowWarningMessageBox("증류수로 이동할 수 없습니다.");
                    }
                    else
                    {
                        m_FirstSelectObject = obj;

                        // 테이블 선택위치 Collider 모두 Enable
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();    // TableTargetLocationControl Script

                        // 선택 됬다는 거 Highlighting
                        HighlightObj(obj, true);
                    }
                    break;
            
                // 분석기기 방향등
                case "AAS Lamp Door":
        
                    if (MachineLampDoorMoving)
                        return;

                    MachineLampDoorMoving = true;

                    // AnimationOpenLampDoor Coroutine
                    if (MachineLampDoorOpenState)
                    {
                        StartCoroutine(AnimationOpenLampDoor(m_LampDoorObj, false, AnimationOpenLampDoorCompleted));
                    }
                    else
                    {
                        StartCoroutine(AnimationOpenLampDoor(m_LampDoorObj, true, AnimationOpenLampDoorCompleted));
                    }
                    
                    break;
            }
        }
    }

    // 마개 클릭 시 OnClick Control   - RayCastControl Script - CapCollider OnClick Event
    public void OnCapClickEvent(GameObject obj)
    {
        Debug.Log(" ### OnCapClickEvent obj.name = " + obj.name + ", CapMoving = " + CapMoving);

        if (CapMoving)
            return;
        else
        {
            // 마개에서 마우스 버튼을 누르고 있는동안 On/Off 중지
            CapMoving = true;
            switch (obj.name)
            {
                case "F.AT.100.STD.blank_Cap":
                    STDFlaskBlankCapOpenState = !STDFlaskBlankCapOpenState;
                    // MoveCapObjectToTable Method      - Obj 이름에서 Cap 제거 시킴
                    MoveCapObjectToTable(obj, m_defaultCapSpline, STDFlaskBlankCapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.STD.01_Cap":
                    STDFlask01mlCapOpenState = !STDFlask01mlCapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, STDFlask01mlCapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.STD.05_Cap":
                    STDFlask05mlCapOpenState = !STDFlask05mlCapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, STDFlask05mlCapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.STD.1_Cap":
                    STDFlask1mlCapOpenState = !STDFlask1mlCapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, STDFlask1mlCapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.blank_Cap":
                    SamplesFlaskBlankCapOpenState = !SamplesFlaskBlankCapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, SamplesFlaskBlankCapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.1_Cap":
                    SamplesFlask1CapOpenState = !SamplesFlask1CapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, SamplesFlask1CapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.2_Cap":
                    SamplesFlask2CapOpenState = !SamplesFlask2CapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, SamplesFlask2CapOpenState, MoveToCapCompleted);
                    break;

                case "F.AT.100.3_Cap":
                    SamplesFlask3CapOpenState = !SamplesFlask3CapOpenState;
                    MoveCapObjectToTable(obj, m_defaultCapSpline, SamplesFlask3CapOpenState, MoveToCapCompleted);
                    break;
            }
        }
    }

    // 실험기구들 클릭시 타겟이 작업대 타겟이기 때문에 추가 구현해서 선택가능
    public void OnMovePositionClickEvent(GameObject target)
    {
        ToolbarButtonState mode = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();    // PelraRixToolbar Class's GetMoveObjectButtonState()

        if(mode == ToolbarButtonState.LAY_READY)
        {
            // 테이블 선택위치 Collider 모두 Disable
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script

            m_MoveObjectPositionName = target.name;

            // The held object is found by name under the camera's first child. If it is not there,
            // nothing moves.
            Transform target_obj =  SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);

            if(target_obj != null)
            {
                SingleSceneObject<GCameraDirector>.G.Lock();

                MoveObjectToSelectPosition(target_obj.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }
        }
        else
        {
            if (m_FirstSelectObject == null)  // 실험기구 선택 오브젝트를 선택하지 않은 상태
            {
                return;
            }
            // 실험기구 선택 오브젝트를 선택한 상태면
            else
            {
                // Start Analysis 의존 이벤트
                ObjectMoving = true;

                //예외처리
                switch (target.name)
                {
                    // ## [ 분석기기 기본 위치 ] ##
                    case "AAS_Table Machinee Target Pos01":
                        if (m_FirstSelectObject.name != "AAS Machine Bottle")
                        {
                            if(!GetCapState(m_FirstSelectObject))
                            {
                                ShowWarningMessageBox("플라스크의 마개가 닫혀 있어 이동할 수 없습니다.");
                                return;
                            }

                            if(!AASMachinePowerOnState)
                            {
                                ShowWarningMessageBox("분석 기기의 전원이 꺼져 있습니다.");
                                return;
                            }
                            if(!AASMachineFireOnState)
                            {
                                ShowWarningMessageBox("불꽃이 점화되어 있지 않습니다.");
                                return;
                            }

                            // ANALYZING states accept any flask without advancing, so a flask can
                            // be swapped during a run. The confirm handler ignores those states.
                            switch (m_ProgramState)
                            {
                                // 측정시작 초기화인 상태에서는 플라스크를 기기 안으로 넣을 수 없음
                                case Program_State.NONE:
                                    ShowWarningMessageBox("프로그램이 설정되지 않아 이동할 수 없습니다.");
                                    return;
                                    // Blank 용액
                                case Program_State.ANALYSIS_BLANK_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.STD.blank")
                                    {
                                        ShowWarningMessageBox("표준용액 Blank를 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_BLANK_PREPARE_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_BLANK:
                                    break;
                                // 1mg/L
                                case Program_State.ANALYSIS_01MG_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.STD.01")
                                    {
                                        ShowWarningMessageBox("표준용액 1mg/L를 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_01MG_PREPARE_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_01MG:
                                    break;
                                // 5mg/L
                                case Program_State.ANALYSIS_05MG_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.STD.05")
                                    {
                                        ShowWarningMessageBox("표준용액 5mg/L를 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_05MG_PREPARE_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_05MG:
                                    break;
                                // 10mg/L
                                case Program_State.ANALYSIS_1MG_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.STD.1")
                                    {
                                        ShowWarningMessageBox("표준용액 10mg/L를 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_1MG_PREPARE_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_1MG:
                                    break;
                                // After the standards, sample flasks are refused until the learner
                                // presses Start again, which moves the state to the sample blank.
                                case Program_State.ANALYSIS_SAMPLE:
                                    ShowWarningMessageBox("프로그램 분석 시료 검사를 시작해야 합니다.");
                                    return;
                                // 시료 검사 Blank
                                case Program_State.ANALYSIS_SAMPLE_BLANK_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.blank")
                                    {
                                        ShowWarningMessageBox("분석시료 Blank를 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_SAMPLE_BLANK_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_SAMPLE_BLANK:
                                    break;
                                // 시료 검사 First
                                case Program_State.ANALYSIS_SAMPLE_FIRST_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.1")
                                    {
                                        ShowWarningMessageBox("분석시료 1을 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_SAMPLE_FIRST_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_SAMPLE_FIRST:
                                    break;
                                // 시료 검사 Second
                                case Program_State.ANALYSIS_SAMPLE_SECOND_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.2")
                                    {
                                        ShowWarningMessageBox("분석시료 2을 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_SAMPLE_SECOND_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_SAMPLE_SECOND:
                                    break;
                                // 시료 검사 Third
                                case Program_State.ANALYSIS_SAMPLE_THIRD_PREPARE:
                                    if (m_FirstSelectObject.name != "F.AT.100.3")
                                    {
                                        ShowWarningMessageBox("분석시료 3을 측정해야 합니다.");
                                        return;
                                    }
                                    m_ProgramState = Program_State.ANALYSIS_SAMPLE_THIRD_COMPLETED;
                                    break;
                                case Program_State.ANALYZING_SAMPLE_THIRD:
                                    break;
                                case Program_State.ANALYSIS_SAMPLE_THIRD_COMPLETED:
                                    break;
                            }
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script
                        HighlightObj(m_FirstSelectObject, false);    // 선택 해제
                        m_CurrentTargetObj = target;
                        switch (m_FirstSelectObject.name)
                        {
                            // Standard
                            case "F.AT.100.STD.blank":
                            case "F.AT.100.STD.01":
                            case "F.AT.100.STD.05":
                            case "F.AT.100.STD.1":
                                MoveSTDFlaskToAAS(m_FirstSelectObject, target, m_FlaskToAASInstrumentSpline, MoveSTDFlaskToAASCompleted);
                                m_AASMachineInObject = m_FirstSelectObject; // 분석기기 작업대 타겟 위치에 들어간 실험기구 해당 위치에 표기
                                break;
                            // Sample
                            case "F.AT.100.blank":
                            case "F.AT.100.1":
                            case "F.AT.100.2":
                            case "F.AT.100.3":
                                MoveSamplesFlaskToAAS(m_FirstSelectObject, target, m_FlaskToAASInstrumentSpline, MoveSamplesFlaskToAASCompleted);
                                m_AASMachineInObject = m_FirstSelectObject; // 분석기기 작업대 타겟 위치에 들어간 실험기구 해당 위치에 표기
                                break;
                            case "AAS Machine Bottle":
                                MoveMachineBottleToTargetPosition(m_FirstSelectObject, target, m_AASDefaultBottleToTableSpline, MoveMachineBottleToTargetPositionCompleted);
                                m_AASMachineInObject = m_FirstSelectObject; // 분석기기 작업대 타겟 위치에 들어간 실험기구 해당 위치에 표기
                                break;
                            default:
                                ShowWarningMessageBox("이동할 수 없는 실험 기구 입니다.");
                                break;
                        }
                        break;

                    // ## [ 분석기기 Bottle 선택 ] ##
                    default:
                        // 분석기기 기본 Bottle 왼쪽 Up Down Animation 버튼 누를시 Up/Down
                        if (m_AASMachineInObject != null)
                        {
                            // 분석기기로 들어간 실험기구의 이름이 obj의 이름과 같으면, 즉 분석기기 기본 Bottle OnClick!!
                            if (m_AASMachineInObject == m_FirstSelectObject)
                            {
                                // 측정 진행 중에는 기기 밖으로 꺼낼 수 없음
                                if (MachineAnalyzingState)
                                {
                                    ShowWarningMessageBox("분석중 입니다.");
                                    return;
                                }

                                // 분석기기 좌측 Bottle Up/Down Animation
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script
                                HighlightObj(m_FirstSelectObject, false);    // 선택 해제
                                m_CurrentTargetObj = target;

                                AnimationAASBottleLinePlay("Up");

                                break;
                            }
                            else
                            {
                                // 분석기기로 들어간 실험기구의 이름이 obj의 이름과 다르면
                                // 실험기구 이동

                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script
                                HighlightObj(m_FirstSelectObject, false);    // 선택 해제
                                m_CurrentTargetObj = target;
                                MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                                break;
                            }
                        }

                        // 분석기기 기본 Machine Bottle 선택 시에도 Else with Movement
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus(); // TableTargetLocationControl Script
                        HighlightObj(m_FirstSelectObject, false);    // 선택 해제
                        m_CurrentTargetObj = target;

                        // 실험기구 이동 MoveObjectToTarget(마우스로 선택한 실험기구의 이름, 실험기구 이동 스플라인 설정, 목적지, 목적지 성공 여부)
                        MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                        break;
                }
            }
        }
    }

    // 점화 Gas 조절기 Wheel Scroll on/off  - RayCastContol Script - Wheelcollider with Scroll WheelEvent

    #region Gas Valve Wheel Scroll
    public void OnWheelScrollEvent(GameObject obj, float value, bool wheelUp)
    {
        // Set while a gauge animation runs, and cleared only by AnimationGasGageComplete. If that
        // coroutine is stopped before it finishes, PrepareSubstage is what clears the flag.
        if (m_IgnoreWheelEvent)
            return;
        
        switch (obj.name)
        {
            // While closed only positive scrolls count, and while open only negative ones count.
            // Scrolling the wrong way therefore never changes the total.
            case "AcetyleneValve":
                if(AcetyleneGasOpenState)
                {
                    if (value > 0)
                        return;
                }
                else
                {
                    if (value < 0)
                        return;
                }

                Vector3 Acetylene_rotation = m_AcetyleneGasValveObj.transform.localEulerAngles;

                // Mouse Wheel Scroll Up/Down (On/Off) 각도 설정

                Acetylene_rotation.x += value * 50;
                Acetylene_rotation.y = -90;
                Acetylene_rotation.z = 90;

                // value = -1.0 (Wheel Down인 상태에서만 180까지 됨, Wheel Up 상태에서는 마우스 클릭 불가능)
                // [Vector3 X 각도 값] value = -1 현재 각도 기준 --50 (180 = -1, 150 = -2, 220 = -3) 
                // [Vector3 X 각도 값] value = 1  현재 각도 기준 ++50 (-180 = -1, -150 = -2, -220 = -3) 
                m_AcetyleneTotalWheelValue += value * 50;

                // 기본 X 값 -90
                // ON - Wheel ScrollDown ## 각도 x = -180인 상태 Wheel Down 시 각도 x = 0까지 이동 함 ## [ 차이 180 ]
                // OFF - Wheel ScrollUp ## 각도 x = 0인 상태 Wheel Up 시 각도 x = 180까지 이동 함 ## [ 차이 180 ]
                // value -1.0(OnScrollDown) 인 경우 180이 넘어가게 되면 Floating Value -180 넘어서 -220으로 이동함

                m_AcetyleneGasValveObj.transform.localEulerAngles = Acetylene_rotation;

                // totalWheelValue가 값이 지정되면 Animation Process 진행 Animate Process Complete 시 OpenState = open/close
                if (!AcetyleneGasOpenState && m_AcetyleneTotalWheelValue > 180)
                {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, true, AnimationGasGageComplete));
                }
                if (AcetyleneGasOpenState && (m_AcetyleneTotalWheelValue < 0))
                {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AcetyleneGasGageObj, false, AnimationGasGageComplete));
                }
                break;

            case "AirValve":
                if (AirGasOpenState)
                {
                    if (value > 0)
                        return;
                }
                else
                {
                    if (value < 0)
                        return;
                }

                Vector3 Air_rotation = m_AirGasValveObj.transform.localEulerAngles;

                // Mouse Wheel Scroll Up/Down (On/Off) 각도 설정
                Air_rotation.x += value * 50;
                Air_rotation.y = -90;
                Air_rotation.z = 90;

                // value = -1.0 (Wheel Down인 상태에서만 180까지 됨, Wheel Up 상태에서는 마우스 클릭 불가능)
                // [Vector3 X 각도 값] value = -1 현재 각도 기준 --50 (180 = -1, 150 = -2, 220 = -3) 
                // [Vector3 X 각도 값] value = 1  현재 각도 기준 ++50 (-180 = -1, -150 = -2, -220 = -3) 
                m_AirTotalWheelValue += value * 50;

                // 기본 X 값 -90
                // ON - Wheel ScrollDown ## 각도 x = -180인 상태 Wheel Down 시 각도 x = 0까지 이동 함 ## [ 차이 180 ]
                // OFF - Wheel ScrollUp ## 각도 x = 0인 상태 Wheel Up 시 각도 x = 180까지 이동 함 ## [ 차이 180 ]
                // value -1.0(OnScrollDown) 인 경우 180이 넘어가게 되면 Floating Value -180 넘어서 -220으로 이동함

                m_AirGasValveObj.transform.localEulerAngles = Air_rotation;

                // totalWheelValue가 값이 지정되면 Animation Process 진행 Animate Process Complete 시 OpenState = open/close
                if (!AirGasOpenState && m_AirTotalWheelValue > 180)
                {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, true, AnimationGasGageComplete));
                }
                if (AirGasOpenState && (m_AirTotalWheelValue < 0))
                {
                    AnimationGasGageMoving = true;
                    m_IgnoreWheelEvent = true;
                    StartCoroutine(AnimationGasGage(m_AirGasGageObj, false, AnimationGasGageComplete));
                }
                break;
        }
    }
    #endregion

    // 분석기기 기본 Bottle Animation Event Calls (Up)
    public void CompletedAni(string eventString)
    {
        if (m_FirstSelectObject == null)
            return;

        switch (eventString)
        {
            // 초기 기본 선택 First Selection Object가 null 이어야 함 AnimationPlay 스크립트가 double call 되는 상황이 발생하게 되는데... 해당 이벤트는 실행되지 않아야 함
            case "AASBottleLineDownComplete":


                break;

            case "AASBottleLineUpComplete":
                switch (m_FirstSelectObject.name)
                {
                    // Standard
                    case "F.AT.100.STD.blank":
                    case "F.AT.100.STD.01":
                    case "F.AT.100.STD.05":
                    case "F.AT.100.STD.1":
                        AASFalskToTable(m_FirstSelectObject, m_CurrentTargetObj, m_FlaskToTableSpline, AASFalskToTableCompleted);
                        // Cleared so the confirm button reports that there is nothing to measure
                        // until another flask goes in.
                        m_AASMachineInObject = null;        // 기존에 분석기기에 있는 실험기구 제거

                        break;
                    // Sample
                    case "F.AT.100.blank":
                    case "F.AT.100.1":
                    case "F.AT.100.2":
                    case "F.AT.100.3":
                        AASFalskToTable(m_FirstSelectObject, m_CurrentTargetObj, m_FlaskToTableSpline, AASFalskToTableCompleted);
                        m_AASMachineInObject = null;        // 기존에 분석기기에 있는 실험기구 제거
                        break;

                    case "AAS Machine Bottle":
                        MoveMachineBottleToTable(m_FirstSelectObject, m_CurrentTargetObj, m_AASDefaultBottleToTableSpline, MoveMachineBottleToTableCompleted);
                        m_AASMachineInObject = null;        // 기존에 분석기기에 있는 실험기구 제거
                        break;
                }
                break;

        }
    }

    // 분석시료 Labels Input Field 검토 후 Worksheet - Analysis Sample Concentration 계산
    private void CalcSampleConcentration()
    {
        if (m_SampleFirstMeaurementText.text == string.Empty || m_SampleSecondMeaurementText.text == string.Empty || m_SampleThirdMeaurementText.text == string.Empty)
            return;

        // float.Parse throws on empty or non-numeric input, which ends the method before the
        // evaluation flag is set. The fields are initialised to "0.0000"/"0.0" so that a parse
        // succeeds before the learner types anything.
        float firstWeight = float.Parse(m_SampleFirstWeightValueInputField.text.ToString());
        float secondWeight = float.Parse(m_SampleSecondWeightValueInputField.text.ToString());
        float thirdWeight = float.Parse(m_SampleThirdWeightValueInputField.text.ToString());

        float firstValume = float.Parse(m_SampleFirstVolumeValueInputField.text.ToString());
        float secondValume = float.Parse(m_SampleSecondVolumeValueInputField.text.ToString());
        float thirdValume = float.Parse(m_SampleThirdVolumeValueInputField.text.ToString());

        // 시료 검사에서 얻은 농도 시료1
        float firstConcentration = 0.4366f;               // Labels.csv StandardConcentration
        // 시료 검사에서 얻은 농도 시료2
        float secondConcentration = 0.4366f;
        // 시료 검사에서 얻은 농도 시료3
        float thirdConcentration = 0.4366f;

        float valueNumber = 10000;  // ppm


        // Final - 시료 중의 원소 함량 계산 (wi) - Evaluation : Sheet 15
        float firstValue = (firstConcentration * firstValume) / (firstWeight * valueNumber);
        float secondValue = (secondConcentration * secondValume) / (secondWeight * valueNumber);
        float thirdValue = (thirdConcentration * thirdValume) / (thirdWeight * valueNumber);

        /*
        # wAs = Concentration * sampleVolume / Weight
        wAs = C * vs / M

        vs - 검액 원액 용량
        m - 분석시료량 3개
        c - 검액 원액 농도
        */

        Debug.Log(" ### CalcSampleConcentration firstValue = " + firstValue + ", secondValue = " + secondValue + ", thirdValue = " + thirdValue);

        // A zero weight would divide by zero, and a zero volume gives zero. A sample's text is
        // only updated when both values are positive, so the measured text stays as it is
        // otherwise.
        if (firstWeight > 0 && firstValume > 0)
        {
            // The "#.####" format drops trailing zeros and also the leading zero for values under
            // 1, so 0.5 is shown as ".5m".
            m_SampleFirstMeaurementText.text = string.Format("{0:#.####}m", (firstValue * valueNumber));
            m_MoniterSampleFirstMeaurementText.text = m_SampleFirstMeaurementText.text;
        }
        if (secondWeight > 0 && secondValume > 0)
        {
            m_SampleSecondMeaurementText.text = string.Format("{0:#.####}m", (secondValue * valueNumber));
            m_MoniterSampleSecondMeaurementText.text = m_SampleSecondMeaurementText.text;
        }
        if (thirdWeight > 0 && thirdValume > 0)
        {
            m_SampleThirdMeaurementText.text = string.Format("{0:#.####}m", (thirdValue * valueNumber));
            m_MoniterSampleThirdMeaurementText.text = m_SampleThirdMeaurementText.text;
        }

        // The flag is set even when no text was updated because all weights or volumes were zero.
        SingleSceneObject<GEvaluation>.G.CALC_CONCENTRATION = true; // GEvaluation Script's Variables Value Change
    }

    // 보류
    private void PrepareWearing(bool preparing)
    {

    }

    private void AddOriginTransformList()
    {
        if (m_AASMachinePowerButtonObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AASMachinePowerButtonObj, m_AASMachinePowerButtonObj.transform.position, m_AASMachinePowerButtonObj.transform.eulerAngles, null));
        if (m_STDFlaskBlankObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlaskBlankObj, m_STDFlaskBlankObj.transform.position, m_STDFlaskBlankObj.transform.eulerAngles, m_STDFlaskBlankObj.transform.parent.gameObject));
        if (m_STDFlask01mlObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlask01mlObj, m_STDFlask01mlObj.transform.position, m_STDFlask01mlObj.transform.eulerAngles, m_STDFlask01mlObj.transform.parent.gameObject));
        if (m_STDFlask05mlObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlask05mlObj, m_STDFlask05mlObj.transform.position, m_STDFlask05mlObj.transform.eulerAngles, m_STDFlask05mlObj.transform.parent.gameObject));
        if (m_STDFlask1mlObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlask1mlObj, m_STDFlask1mlObj.transform.position, m_STDFlask1mlObj.transform.eulerAngles, m_STDFlask1mlObj.transform.parent.gameObject));
        if (m_SamplesFlaskBlankObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlaskBlankObj, m_SamplesFlaskBlankObj.transform.position, m_SamplesFlaskBlankObj.transform.eulerAngles, m_SamplesFlaskBlankObj.transform.parent.gameObject));
        if (m_SamplesFlask1Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlask1Obj, m_SamplesFlask1Obj.transform.position, m_SamplesFlask1Obj.transform.eulerAngles, m_SamplesFlask1Obj.transform.parent.gameObject));
        if (m_SamplesFlask2Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlask2Obj, m_SamplesFlask2Obj.transform.position, m_SamplesFlask2Obj.transform.eulerAngles, m_SamplesFlask2Obj.transform.parent.gameObject));
        if (m_SamplesFlask3Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlask3Obj, m_SamplesFlask3Obj.transform.position, m_SamplesFlask3Obj.transform.eulerAngles, m_SamplesFlask3Obj.transform.parent.gameObject));

        // Caps
        if (m_STDFlaskBlankCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlaskBlankCapObj, m_STDFlaskBlankCapObj.transform.position, m_STDFlaskBlankCapObj.transform.eulerAngles, m_STDFlaskBlankCapObj.transform.parent.gameObject));
        if (m_STDFlask01mlCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlask01mlCapObj, m_STDFlask01mlCapObj.transform.position, m_STDFlask01mlCapObj.transform.eulerAngles, m_STDFlask01mlCapObj.transform.parent.gameObject));
        if (m_STDFlask05mlCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlask05mlCapObj, m_STDFlask05mlCapObj.transform.position, m_STDFlask05mlCapObj.transform.eulerAngles, m_STDFlask05mlCapObj.transform.parent.gameObject));
        if (m_STDFlask1mlCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_STDFlask1mlCapObj, m_STDFlask1mlCapObj.transform.position, m_STDFlask1mlCapObj.transform.eulerAngles, m_STDFlask1mlCapObj.transform.parent.gameObject));
        if (m_SamplesFlaskBlankCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlaskBlankCapObj, m_SamplesFlaskBlankCapObj.transform.position, m_SamplesFlaskBlankCapObj.transform.eulerAngles, m_SamplesFlaskBlankCapObj.transform.parent.gameObject));
        if (m_SamplesFlask1CapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlask1CapObj, m_SamplesFlask1CapObj.transform.position, m_SamplesFlask1CapObj.transform.eulerAngles, m_SamplesFlask1CapObj.transform.parent.gameObject));
        if (m_SamplesFlask2CapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlask2CapObj, m_SamplesFlask2CapObj.transform.position, m_SamplesFlask2CapObj.transform.eulerAngles, m_SamplesFlask2CapObj.transform.parent.gameObject));
        if (m_SamplesFlask3CapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SamplesFlask3CapObj, m_SamplesFlask3CapObj.transform.position, m_SamplesFlask3CapObj.transform.eulerAngles, m_SamplesFlask3CapObj.transform.parent.gameObject));

        if (m_AASDefaultBottleObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AASDefaultBottleObj, m_AASDefaultBottleObj.transform.position, m_AASDefaultBottleObj.transform.eulerAngles, m_AASDefaultBottleObj.transform.parent.gameObject));

        // Lamp Door
        if (m_LampDoorObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_LampDoorObj, m_LampDoorObj.transform.position, m_LampDoorObj.transform.eulerAngles, null));

        // Gas Valve
        if (m_AcetyleneGasValveObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasValveObj, m_AcetyleneGasValveObj.transform.position, m_AcetyleneGasValveObj.transform.eulerAngles, null));
        if (m_AirGasValveObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasValveObj, m_AirGasValveObj.transform.position, m_AirGasValveObj.transform.eulerAngles, null));

        // Gas Gage
        if (m_AcetyleneGasGageObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetyleneGasGageObj, m_AcetyleneGasGageObj.transform.position, m_AcetyleneGasGageObj.transform.eulerAngles, null));
        if (m_AirGasGageObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_AirGasGageObj, m_AirGasGageObj.transform.position, m_AirGasGageObj.transform.eulerAngles, null));
    }

    /// <summary>
    /// Enabling sets a constant highlight, and disabling turns the highlight off and re-enables
    /// tweening. This requires a Highlighter on the object.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback = null)
    {
        var highlighter = obj.GetComponent<HighlightingSystem.Highlighter>();

        highlighter.enabled = enable;
        highlighter.tween = !enable;
        highlighter.constant = enable;
    }

    // 실험기구 선택 Mouse Over OnClick Event - Collider   # ObjectMouseOverManager Script 익스텐드 Script 같이 추가함 #
    // 실험기구들에 ToolObjectClickControl Script를 추가해서 Mouse OnClick Event 구현
    private void AddObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        else
        {
            ToolObjectClickControl oClickControl = obj.GetComponent<ToolObjectClickControl>();  // ToolObjectClickControl Script

            // ObjectClickControl Script가 없으면
            if (oClickControl == null)
            {
                obj.AddComponent<ToolObjectClickControl>();                                     // ToolObjectClickControl Script
            }

            AddObjectMouseOverControl(obj);
        }
    }
    // 실험기구 선택 Mouse Over OnClick Event 제거 - Collider
    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        else
        {
            ToolObjectClickControl oClickControl = obj.GetComponent<ToolObjectClickControl>();  // ToolObjectClickControl Script
            if (oClickControl != null)
            {
                Destroy(oClickControl); // Mouse Over 상황에서는 Remove O
            }

            // The mouse-over component is removed after the click component.
            DestroyObjectMouseOverControl(obj); // Mouse Over 상황처럼 Destroy 지연 시 ObjectClickControl Destroy 에러 발생
        }
    }

    // Caps OnClick Event - Collider
    private void AddCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        else
        {
            PracticeCapObjectClickControl oClickControl = obj.GetComponent<PracticeCapObjectClickControl>();  // PracticeCapObjectClickControl Script

            // ObjectClickControl Script가 없으면
            if (oClickControl == null)
            {
                obj.AddComponent<PracticeCapObjectClickControl>();                                     // PracticeCapObjectClickControl Script
            }

            AddObjectMouseOverControl(obj);
        }
    }
    private void DestroyCapClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        else
        {
            PracticeCapObjectClickControl oClickControl = obj.GetComponent<PracticeCapObjectClickControl>();  // PracticeCapObjectClickControl Script
            if (oClickControl != null)
            {
                Destroy(oClickControl); // Mouse Over 상황에서는 Remove O
            }

            DestroyObjectMouseOverControl(obj); // Mouse Over 상황처럼 Destroy 지연 시 ObjectClickControl Destroy 에러 발생
        }
    }

    // Gas 밸브 MouseOver Wheel Scroll Event - Collider # 해당 스크립트는 ColliderOnly #
    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        else
        {
            ObjectMouseOverManager oMouseOverControl = obj.GetComponent<ObjectMouseOverManager>();  // ObjectMouseOverManager Script

            // ObjectClickControl Script가 없으면
            if (oMouseOverControl == null)
            {
                oMouseOverControl = obj.AddComponent<ObjectMouseOverManager>();                                     // ObjectMouseOverManager Script
            }
        }
    }
    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        else
        {
            ObjectMouseOverManager oMouseOverControl = obj.GetComponent<ObjectMouseOverManager>();  // ObjectMouseOverManager Script
            if (oMouseOverControl)
            {
                Destroy(oMouseOverControl);
            }
        }
    }

    #endregion

    #region Unity Event Method - WarningMessageBoxPopup
    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true); // WarningMessageBox Control
        m_MessageText.text = msg;
    }

    private void OnClickWarningPopupCloseButton()
    {
        ObjectMoving = false;

        m_WarningMessageBoxObj.SetActive(false);
    }
    #endregion

    #region Event Method - Enigma Source

    // HolderID 를 통해 해당 기구 Cap GameObject의 상태 값 Get
    private bool GetCapState(GameObject obj)
    {
        // HolderID : { "F.AT.100.STD.blank", "F.AT.100.STD.01", "F.AT.100.STD.05", "F.AT.100.STD.1",
        //                "F.AT.100.blank",   "F.AT.100.1",      "F.AT.100.2",      "F.AT.100.3"},

        switch (obj.name)
        {
            // Standard
            case "F.AT.100.STD.blank":
                return STDFlaskBlankCapOpenState;
            case "F.AT.100.STD.01":
                return STDFlask01mlCapOpenState;
            case "F.AT.100.STD.05":
                return STDFlask05mlCapOpenState;
            case "F.AT.100.STD.1":
                return STDFlask1mlCapOpenState;
            // Sample
            case "F.AT.100.blank":
                return SamplesFlaskBlankCapOpenState;
            case "F.AT.100.1":
                return SamplesFlask1CapOpenState;
            case "F.AT.100.2":
                return SamplesFlask2CapOpenState;
            case "F.AT.100.3":
                return SamplesFlask3CapOpenState;
        }

        return false;

    }

    // 분석기기 전원 버튼의 Open/Close
    private void AASMachinePowerButtonControl(bool isOn)
    {
        Vector3 rotation = Vector3.zero;

        if (isOn)    // 전원 버튼 클릭
        {
            rotation = m_AASMachinePowerButtonObj.transform.Find("PowerOnRotate").transform.eulerAngles;
            StartCoroutine(RotateObj(m_AASMachinePowerButtonObj, rotation, MachinePowerControlCompleted));
        }
        else    // 전원 버튼 누름
        {
            rotation = m_AASMachinePowerButtonObj.transform.Find("PowerOffRotate").transform.eulerAngles;
            StartCoroutine(RotateObj(m_AASMachinePowerButtonObj, rotation, MachinePowerControlCompleted));
        }
    }

    // 분석기기 Fire Lamp On/Off - 점화 Gas (Air, Acetylene) Fire Lamp On/Off
    private void AASFireLampControl(bool on)
    {
        // Fire Lamp On
        if (on)
        {
            // Air, Acetylene Open

            // Fire Lamp On - Material의 emission 밝기
            m_AASGlow.SetColor("_EmissionColor", Color.white);
            m_GlowGlass.SetColor("_EmissionColor", Color.white);

            // 불꽃 Animation On
            m_AASFireObj.SetActive(true);

            // The offset is taken once, when the flame is lit, so it sets a single texture offset
            // and does not scroll.
            float offset = Time.time * 1.0f;
            m_AASFire.SetTextureOffset("_MainTex", new Vector2(0, -offset));
        }
        // Fire Lamp Off
        else
        {
            // Air, Acetylene Close

            // Fire Lamp OFF - Material의 emission 밝기
            m_AASGlow.SetColor("_EmissionColor", Color.black);
            m_GlowGlass.SetColor("_EmissionColor", Color.black);

            // 불꽃 Animation Off
            if (m_AASFireObj)
                m_AASFireObj.SetActive(false);

            // 슬라이드 Lamp Off Material 처리
            if (m_AASMachinePowerLampObj)
            {
                MeshRenderer Light_LED = m_AASMachinePowerLampObj.GetComponent<MeshRenderer>();
                Light_LED.material = Resources.Load("Materials/Green_LED") as Material;
            }
        }
    }

    // [프로그램 Open] 시 기본 설정 값 ON/OFF
    private void ProgramInitialize(bool init)
    {
        // 프로그램 열기
        if (init)
        {
            // 프로그램 State 초기화
            m_ProgramState = Program_State.NONE;
            m_ProgramTabState = Program_Tab_State.None;

            // 프로그램 기본 화면 ON
            m_ProgramMainObj.SetActive(true);

            m_ProgramDevelopObj.SetActive(false);

            // 모니터 화면 OFF
            m_DevelopTabObj.SetActive(false);
            m_LabelsTabObj.SetActive(false);
            m_AnalysisTabObj.SetActive(false);

            m_MoniterScreenDevelopObj.SetActive(false);
            m_MoniterLabelsObj.SetActive(false);
            m_MoniterAnalysisObj.SetActive(false);

            // AnalysisViewList 추가
            if (m_AnalysisViewList != null)
            {
                m_AnalysisViewList.Add(m_AnalysisSTDBlankObj);
                m_AnalysisSTDBlankObj.SetActive(true);

                m_AnalysisViewList.Add(m_AnalysisSTD01mgObj);
                m_AnalysisSTD01mgObj.SetActive(false);

                m_AnalysisViewList.Add(m_AnalysisSTD05mgObj);
                m_AnalysisSTD05mgObj.SetActive(false);

                m_AnalysisViewList.Add(m_AnalysisSTD1mgObj);
                m_AnalysisSTD1mgObj.SetActive(false);

                m_AnalysisViewList.Add(m_AnalysisSampleBlankObj);
                m_AnalysisSampleBlankObj.SetActive(false);

                m_AnalysisViewList.Add(m_AnalysisSample1Obj);
                m_AnalysisSample1Obj.SetActive(false);

                m_AnalysisViewList.Add(m_AnalysisSample2Obj);
                m_AnalysisSample2Obj.SetActive(false);

                m_AnalysisViewList.Add(m_AnalysisSample3Obj);
                m_AnalysisSample3Obj.SetActive(false);
            }

            // MoniterAnalysisViewList 추가
            if (m_MoniterAnalysisViewList != null)
            {
                m_MoniterAnalysisViewList.Add(m_MoniterAnalysisBlankObj);
                m_MoniterAnalysisBlankObj.SetActive(true);

                m_MoniterAnalysisViewList.Add(m_MoniterAnalysis01mgObj);
                m_MoniterAnalysis01mgObj.SetActive(false);

                m_MoniterAnalysisViewList.Add(m_MoniterAnalysis05mgObj);
                m_MoniterAnalysis05mgObj.SetActive(false);

                m_MoniterAnalysisViewList.Add(m_MoniterAnalysis1mgObj);
                m_MoniterAnalysis1mgObj.SetActive(false);

                m_MoniterAnalysisViewList.Add(m_MoniterSampleBlankObj);
                m_MoniterSampleBlankObj.SetActive(false);

                m_MoniterAnalysisViewList.Add(m_MoniterSampleFirstObj);
                m_MoniterSampleFirstObj.SetActive(false);

                m_MoniterAnalysisViewList.Add(m_MoniterSampleSecondObj);
                m_MoniterSampleSecondObj.SetActive(false);

                m_MoniterAnalysisViewList.Add(m_MoniterSampleThirdObj);
                m_MoniterSampleThirdObj.SetActive(false);
            }

            // Method Setting - Input
            m_Standard1InputInputField.text = "0.0";
            m_Standard2InputInputField.text = "0.0";
            m_Standard3InputInputField.text = "0.0";
            
            // Monitor Method Setting - Input
            m_MoniterStandard1InputText.text = "0.0";
            m_MoniterStandard2InputText.text = "0.0";
            m_MoniterStandard3InputText.text = "0.0";

            // Sample Std Dev Measurement Text
            m_SampleFirstMeaurementText.text = string.Empty;
            m_SampleSecondMeaurementText.text = string.Empty;
            m_SampleThirdMeaurementText.text = string.Empty;

            // Monitor Sample Std Dev Measurement Text
            m_MoniterSampleFirstMeaurementText.text = string.Empty;
            m_MoniterSampleSecondMeaurementText.text = string.Empty;
            m_MoniterSampleThirdMeaurementText.text = string.Empty;

            // Labels - Sample Input
            m_SampleFirstWeightValueInputField.text = "0.0000";
            m_SampleSecondWeightValueInputField.text = "0.0000";
            m_SampleThirdWeightValueInputField.text = "0.0000";

            m_SampleFirstVolumeValueInputField.text = "0.0";
            m_SampleSecondVolumeValueInputField.text = "0.0";
            m_SampleThirdVolumeValueInputField.text = "0.0";

            // Monitor Labels - Sample Input
            m_MoniterSampleFirstWeightValueText.text = "0.0000";
            m_MoniterSampleSecondWeightValueText.text = "0.0000";
            m_MoniterSampleThirdWeightValueText.text = "0.0000";

            m_MoniterSampleFirstVolumeValueText.text = "0.0";
            m_MoniterSampleSecondVolumeValueText.text = "0.0";
            m_MoniterSampleThirdVolumeValueText.text = "0.0";

            // 원자흡광기 - Active MessageBox Control
            if (m_MoniterScreenBtn)
                m_MoniterScreenBtn.onClick.AddListener(OnMoniterScreenClickControl);
            // 최소화 버튼 클릭 시 Event Method
            if (m_ProgramMinimizedBtn)
                m_ProgramMinimizedBtn.onClick.AddListener(OnProgramMinimizedClickControl);

            // Worksheet - Develop Tab Open
            if (m_ProgramWorksheetBtn)
                m_ProgramWorksheetBtn.onClick.AddListener(OnProgramWorksheetClickControl);

            // Develop - Tab Btn -- Develop Panel OK Button
            if (m_ProgramDevelopPanelOKBtn)
                m_ProgramDevelopPanelOKBtn.onClick.AddListener(OnProgramDevelopOKClickControl);

            // AASProgram
            if (m_DevelopTabBtn)
                m_DevelopTabBtn.onClick.AddListener(OnDevelopTabClickControl);
            if (m_LabelsTabBtn)
                m_LabelsTabBtn.onClick.AddListener(OnLabelsTabClickControl);
            if (m_AnalysisTabBtn)
                m_AnalysisTabBtn.onClick.AddListener(OnAnalysisTabClickControl);

            // Labels - Tab Btn
            // Start Analysis Method
            if (m_ProgramAnalysisStartBtn)
                m_ProgramAnalysisStartBtn.onClick.AddListener(() => { MeasurementStartClickControl(); } );

            // Analysis - Start Btn
            // Calibration Curve ## Graph Button
            // OnClickCalibrationCurveGraph Method
            if (m_CalibrationCurveGraphBtn)
                m_CalibrationCurveGraphBtn.onClick.AddListener(() => { OnClickCalibrationCurveGraph(); });

            // Calibration Curve ## OK Button
            // OnClickCalibrationCurveOKButtonControl Method
            if (m_CalibrationCurveOKBtn)
                m_CalibrationCurveOKBtn.onClick.AddListener(() => { OnClickCalibrationCurveOKButtonControl(); });

            // 표준액 입력기 1
            if (m_Standard1InputInputField)
                m_Standard1InputInputField.onValueChanged.AddListener((string s) => {
                    MethodSettingInputChangedCallBack();
                });
            // 표준액 입력기 2
            if (m_Standard2InputInputField)
                m_Standard2InputInputField.onValueChanged.AddListener((string s) => {
                    MethodSettingInputChangedCallBack();
                });
            // 표준액 입력기 3
            if (m_Standard3InputInputField)
                m_Standard3InputInputField.onValueChanged.AddListener((string s) => {
                    MethodSettingInputChangedCallBack();
                });
            
            // Weight 입력
            if (m_SampleFirstWeightValueInputField)
                m_SampleFirstWeightValueInputField.onValueChanged.AddListener((string s) => {
                    LabelsInputChangedCallBack();
                });
            if (m_SampleSecondWeightValueInputField)
                m_SampleSecondWeightValueInputField.onValueChanged.AddListener((string s) => {
                    LabelsInputChangedCallBack();
                });
            if (m_SampleThirdWeightValueInputField)
                m_SampleThirdWeightValueInputField.onValueChanged.AddListener((string s) => {
                    LabelsInputChangedCallBack();
                });

            // Volume 입력
            if (m_SampleFirstVolumeValueInputField)
                m_SampleFirstVolumeValueInputField.onValueChanged.AddListener((string s) => {
                    LabelsInputChangedCallBack();
                });
            if (m_SampleSecondVolumeValueInputField)
                m_SampleSecondVolumeValueInputField.onValueChanged.AddListener((string s) => {
                    LabelsInputChangedCallBack();
                });
            if (m_SampleThirdVolumeValueInputField)
                m_SampleThirdVolumeValueInputField.onValueChanged.AddListener((string s) => {
                    LabelsInputChangedCallBack();
                });
        }
        // 프로그램 닫기
        else
        {
            // 프로그램 State 초기화
            m_ProgramState = Program_State.NONE;
            m_ProgramTabState = Program_Tab_State.None;

            // 프로그램 기본 화면 ON
            m_ProgramMainObj.SetActive(true);

            m_ProgramDevelopObj.SetActive(false);

            // 모니터 화면 OFF
            m_DevelopTabObj.SetActive(false);
            m_LabelsTabObj.SetActive(false);
            m_AnalysisTabObj.SetActive(false);

            m_MoniterScreenDevelopObj.SetActive(false);
            m_MoniterLabelsObj.SetActive(false);
            m_MoniterAnalysisObj.SetActive(false);

            // 기본 View 적용
            foreach (GameObject analysisView in m_AnalysisViewList)
            {
                if (analysisView.name == m_AnalysisSTDBlankObj.name)
                {
                    analysisView.SetActive(true);
                }
                else
                {
                    analysisView.SetActive(false);
                }
            }
            m_AnalysisViewList.Clear();
            
            // MoniterAnalysisViewList 기본 View 적용
            foreach (GameObject moniterView in m_MoniterAnalysisViewList)
            {
                if (moniterView.name == m_MoniterAnalysisBlankObj.name)
                {
                    moniterView.SetActive(true);
                }
                else
                {
                    moniterView.SetActive(false);
                }
            }
            m_MoniterAnalysisViewList.Clear();

            m_AASProgramLayerObj.SetActive(false);

            m_ProgramConfirmObj.SetActive(false);
            m_MoniterConfirmObj.SetActive(false);

            // Calibration Curve
            m_ProgramAnalysisCalibrationCurveObj.SetActive(false);
            m_MoniterAnalysisCalibrationCurveObj.SetActive(false);

            // Method Setting - Input
            m_Standard1InputInputField.text = "0.0";
            m_Standard2InputInputField.text = "0.0";
            m_Standard3InputInputField.text = "0.0";
            
            // Monitor Method Setting - Input
            m_MoniterStandard1InputText.text = "0.0";
            m_MoniterStandard2InputText.text = "0.0";
            m_MoniterStandard3InputText.text = "0.0";

            // Sample Std Dev Measurement Text
            m_SampleFirstMeaurementText.text = string.Empty;
            m_SampleSecondMeaurementText.text = string.Empty;
            m_SampleThirdMeaurementText.text = string.Empty;

            // Monitor Sample Std Dev Measurement Text
            m_MoniterSampleFirstMeaurementText.text = string.Empty;
            m_MoniterSampleSecondMeaurementText.text = string.Empty;
            m_MoniterSampleThirdMeaurementText.text = string.Empty;

            // Labels - Sample Input
            m_SampleFirstWeightValueInputField.text = "0.0000";
            m_SampleSecondWeightValueInputField.text = "0.0000";
            m_SampleThirdWeightValueInputField.text = "0.0000";

            m_SampleFirstVolumeValueInputField.text = "0.0";
            m_SampleSecondVolumeValueInputField.text = "0.0";
            m_SampleThirdVolumeValueInputField.text = "0.0";

            // Monitor Labels - Sample Input
            m_MoniterSampleFirstWeightValueText.text = "0.0000";
            m_MoniterSampleSecondWeightValueText.text = "0.0000";
            m_MoniterSampleThirdWeightValueText.text = "0.0000";

            m_MoniterSampleFirstVolumeValueText.text = "0.0";
            m_MoniterSampleSecondVolumeValueText.text = "0.0";
            m_MoniterSampleThirdVolumeValueText.text = "0.0";

            // 원자흡광기 - Disable
            if (m_MoniterScreenBtn)
                m_MoniterScreenBtn.onClick.RemoveAllListeners();
            // 최소화 버튼 클릭 시 Event Method
            if (m_ProgramMinimizedBtn)
                m_ProgramMinimizedBtn.onClick.RemoveAllListeners();

            // Worksheet - Develop Tab Open
            if (m_ProgramWorksheetBtn)
                m_ProgramWorksheetBtn.onClick.RemoveAllListeners();

            // Develop - Tab Btn -- Develop Panel OK Button
            if (m_ProgramDevelopPanelOKBtn)
                m_ProgramDevelopPanelOKBtn.onClick.RemoveAllListeners();

            // AASProgram
            if (m_DevelopTabBtn)
                m_DevelopTabBtn.onClick.RemoveAllListeners();
            if (m_LabelsTabBtn)
                m_LabelsTabBtn.onClick.RemoveAllListeners();
            if (m_AnalysisTabBtn)
                m_AnalysisTabBtn.onClick.RemoveAllListeners();

            // Labels - Tab Btn
            // Start Analysis Method
            if (m_ProgramAnalysisStartBtn)
                m_ProgramAnalysisStartBtn.onClick.RemoveAllListeners();

            // Analysis - Start Btn
            // Calibration Curve ## Graph Button
            // OnClickCalibrationCurveGraph Method
            if (m_CalibrationCurveGraphBtn)
                m_CalibrationCurveGraphBtn.onClick.RemoveAllListeners();

            // Calibration Curve ## OK Button
            // OnClickCalibrationCurveOKButtonControl Method
            if (m_CalibrationCurveOKBtn)
                m_CalibrationCurveOKBtn.onClick.RemoveAllListeners();

            // 표준액 입력기 1
            if (m_Standard1InputInputField)
                m_Standard1InputInputField.onValueChanged.RemoveAllListeners();
            // 표준액 입력기 2
            if (m_Standard2InputInputField)
                m_Standard2InputInputField.onValueChanged.RemoveAllListeners();
            // 표준액 입력기 3
            if (m_Standard3InputInputField)
                m_Standard3InputInputField.onValueChanged.RemoveAllListeners();
            
            // Weight 입력
            if (m_SampleFirstWeightValueInputField)
                m_SampleFirstWeightValueInputField.onValueChanged.RemoveAllListeners();
            if (m_SampleSecondWeightValueInputField)
                m_SampleSecondWeightValueInputField.onValueChanged.RemoveAllListeners();
            if (m_SampleThirdWeightValueInputField)
                m_SampleThirdWeightValueInputField.onValueChanged.RemoveAllListeners();

            // Volume 입력
            if (m_SampleFirstVolumeValueInputField)
                m_SampleFirstVolumeValueInputField.onValueChanged.RemoveAllListeners();
            if (m_SampleSecondVolumeValueInputField)
                m_SampleSecondVolumeValueInputField.onValueChanged.RemoveAllListeners();
            if (m_SampleThirdVolumeValueInputField)
                m_SampleThirdVolumeValueInputField.onValueChanged.RemoveAllListeners();
        }
    }

    // 원자흡광기 모니터 버튼 선택 시 작업Canvas On
    private void OnMoniterScreenClickControl()  // 원자흡광기 모니터 버튼
    {
        // The software window opens only with power on and the flame lit.
        if (!m_AASMachinePowerOnState || !m_AASMachineFireOnState)
        {
            ShowWarningMessageBox("분석 기기의 전원 및 불꽃 점화를 확인해야 합니다.");
            return;
        }

        m_AASProgramLayerObj.SetActive(true);
    }

    // Program Canvas Minimized On
    private void OnProgramMinimizedClickControl()   // 최소화 버튼
    {
        m_AASProgramLayerObj.SetActive(false);
    }

    // Worksheet - Develop Tab Open
    private void OnProgramWorksheetClickControl()
    {
        m_ProgramTabState = Program_Tab_State.DEVELOP;

        OnDevelopTabClickControl();
    }
    // AASProgram Panel Developer Tab
    private void OnDevelopTabClickControl()
    {
        // Setting Page
        m_ProgramTabState = Program_Tab_State.DEVELOP;      // Develop Tab
        AASProgramTabControl();
    }
    // AASProgram Panel Labels Tab
    private void OnLabelsTabClickControl()
    {
        // Labels Page
        m_ProgramTabState = Program_Tab_State.LABELS;       // Labels Tab
        AASProgramTabControl();
    }
    // AASProgram Panel Analysis Tab
    private void OnAnalysisTabClickControl()
    {
        // Analysis Page
        m_ProgramTabState = Program_Tab_State.ANALYSIS;     // Analysis Tab
        AASProgramTabControl();
    }

    // AASProgram Panel Develop Tab - OK Button
    private void OnProgramDevelopOKClickControl()
    {
        OnAnalysisTabClickControl();

        // Worksheet Input Field Values Setting
        ConfirmInputOrder();
    }

    // 측정시작 버튼 - Program State
    private void MeasurementStartClickControl()
    {
        // Start Button 비활성화
        m_DisableStartButtonObj.SetActive(true);
        m_MoniterDisableStartButtonObj.SetActive(true);

        // 표준용액 검사
        if (m_ProgramState == Program_State.NONE)
        {
            ProgramConfirmControl("Prepare for Instrument Zero", true);

            m_ProgramState = Program_State.ANALYSIS_BLANK_PREPARE;
        }
        // 시료 검사
        else
        {
            ProgramConfirmControl("Present solution Sample Zero", true);

            m_ProgramState = Program_State.ANALYSIS_SAMPLE_BLANK_PREPARE;
        }

        // 프로그램 Program State 변화시킴
        AnalysisViewControl();
    }

    //  Analysis - Calibration Curve Control
    //      Calibration Curve ## Graph Button
    private void OnClickCalibrationCurveGraph()
    {
        CalibrationCurveControl(true);

        // 검량선 그래프 버튼 체크 - GEvaluation.cs 에 있는 값 변경
        SingleSceneObject<GEvaluation>.G.CONFIRM_CALIBRATION_CURVE = true;
    }
    //      Calibration Curve ## OK Button
    private void OnClickCalibrationCurveOKButtonControl()
    {
        CalibrationCurveControl(false);
    }
    private void CalibrationCurveControl(bool show = false)
    {
        m_ProgramAnalysisCalibrationCurveObj.SetActive(show);
        m_MoniterAnalysisCalibrationCurveObj.SetActive(show);
    }

    // AASProgram Default Canvas And Analysis Canvas Compare
    private void AASProgramTabControl()
    {
        switch (m_ProgramTabState)
        {
            case Program_Tab_State.DEVELOP:
                m_ProgramDevelopObj.SetActive(true);
                m_DevelopTabObj.SetActive(true);
                m_LabelsTabObj.SetActive(false);
                m_AnalysisTabObj.SetActive(false);

                m_MoniterScreenDevelopObj.SetActive(true);
                m_MoniterLabelsObj.SetActive(false);
                m_MoniterAnalysisObj.SetActive(false);
                break;

            case Program_Tab_State.LABELS:
                m_DevelopTabObj.SetActive(false);
                m_LabelsTabObj.SetActive(true);
                m_AnalysisTabObj.SetActive(false);

                m_MoniterScreenDevelopObj.SetActive(false);
                m_MoniterLabelsObj.SetActive(true);
                m_MoniterAnalysisObj.SetActive(false);
                break;

            case Program_Tab_State.ANALYSIS:
                m_DevelopTabObj.SetActive(false);
                m_LabelsTabObj.SetActive(false);
                m_AnalysisTabObj.SetActive(true);

                m_MoniterScreenDevelopObj.SetActive(false);
                m_MoniterLabelsObj.SetActive(false);
                m_MoniterAnalysisObj.SetActive(true);

                // 지금 바로 실행 시 시료 분석 Setting Labels Input 값이 들어가지 않은 상태로 실행됨
                CalcSampleConcentration();
                break;
        }
    }
    // AASProgram Panel Develop & Analysis Tab View List Control - AnalysisViewControl()
    private void AnalysisViewControl()
    {
        AASProgramTabControl();

        switch (m_ProgramState)
        {
            case Program_State.ANALYSIS_BLANK_PREPARE:
            case Program_State.ANALYSIS_BLANK_PREPARE_COMPLETED:
            case Program_State.ANALYZING_BLANK:

                AnalysisViewListControl(m_AnalysisSTDBlankObj);
                MoniterAnalysisViewListControl(m_MoniterAnalysisBlankObj);
                break;

            case Program_State.ANALYSIS_01MG_PREPARE:
            case Program_State.ANALYSIS_01MG_PREPARE_COMPLETED:
            case Program_State.ANALYZING_01MG:

                AnalysisViewListControl(m_AnalysisSTD01mgObj);
                MoniterAnalysisViewListControl(m_MoniterAnalysis01mgObj);
                break;

            case Program_State.ANALYSIS_05MG_PREPARE:
            case Program_State.ANALYSIS_05MG_PREPARE_COMPLETED:
            case Program_State.ANALYZING_05MG:

                AnalysisViewListControl(m_AnalysisSTD05mgObj);
                MoniterAnalysisViewListControl(m_MoniterAnalysis05mgObj);
                break;

            case Program_State.ANALYSIS_1MG_PREPARE:
            case Program_State.ANALYSIS_1MG_PREPARE_COMPLETED:
            case Program_State.ANALYZING_1MG:

                AnalysisViewListControl(m_AnalysisSTD1mgObj);
                MoniterAnalysisViewListControl(m_MoniterAnalysis1mgObj);
                break;

            case Program_State.ANALYSIS_SAMPLE:

                AnalysisViewListControl(m_AnalysisSTD1mgObj);
                MoniterAnalysisViewListControl(m_MoniterAnalysis1mgObj);

                // 시료 중의 원소 함량 계산 - Evaluation : Check Sheet
                SingleSceneObject<GEvaluation>.G.ORDER_ANALYSIS = true;
                break;

            case Program_State.ANALYSIS_SAMPLE_BLANK_PREPARE:
            case Program_State.ANALYSIS_SAMPLE_BLANK_COMPLETED:
            case Program_State.ANALYZING_SAMPLE_BLANK:

                AnalysisViewListControl(m_AnalysisSampleBlankObj);
                MoniterAnalysisViewListControl(m_MoniterSampleBlankObj);
                break;

            case Program_State.ANALYSIS_SAMPLE_FIRST_PREPARE:
            case Program_State.ANALYSIS_SAMPLE_FIRST_COMPLETED:
            case Program_State.ANALYZING_SAMPLE_FIRST:

                AnalysisViewListControl(m_AnalysisSample1Obj);
                MoniterAnalysisViewListControl(m_MoniterSampleFirstObj);
                break;

            case Program_State.ANALYSIS_SAMPLE_SECOND_PREPARE:
            case Program_State.ANALYSIS_SAMPLE_SECOND_COMPLETED:
            case Program_State.ANALYZING_SAMPLE_SECOND:

                AnalysisViewListControl(m_AnalysisSample2Obj);
                MoniterAnalysisViewListControl(m_MoniterSampleSecondObj);
                break;

            case Program_State.ANALYSIS_SAMPLE_THIRD_PREPARE:
            case Program_State.ANALYSIS_SAMPLE_THIRD_COMPLETED:
            case Program_State.ANALYZING_SAMPLE_THIRD:

                AnalysisViewListControl(m_AnalysisSample3Obj);
                MoniterAnalysisViewListControl(m_MoniterSampleThirdObj);
                break;
        }
    }
    private void AnalysisViewListControl(GameObject ShowObj)
    {
        foreach (GameObject analysisView in m_AnalysisViewList)
        {
            if (analysisView == ShowObj)
            {
                analysisView.gameObject.SetActive(true);
            }
            else
            {
                analysisView.gameObject.SetActive(false);
            }
        }
    }
    private void MoniterAnalysisViewListControl(GameObject ShowObj)
    {
        foreach (GameObject moniterView in m_MoniterAnalysisViewList)
        {
            if (moniterView == ShowObj)
            {
                moniterView.gameObject.SetActive(true);
            }
            else
            {
                moniterView.gameObject.SetActive(false);
            }
        }
    }

    // AASProgram Program State Confirm Btn Control
    private void ProgramConfirmControl(string msg, bool show = false)
    {
        m_ProgramConfirmObj.SetActive(show);
        m_ProgramConfirmMessageTxt.text = msg;

        m_MoniterConfirmObj.SetActive(show);
        m_MoniterConfirmMessageTxt.text = msg;

        // True 상태 일 때
        if (show)
        {
            if (m_ProgramConfirmOKBtn)
                m_ProgramConfirmOKBtn.onClick.AddListener(() => { ConfirmOKButtonClickControl(); });
        }
        // False 상태 일 때 Setting 해제
        else
        {
            if (m_ProgramConfirmOKBtn)
                m_ProgramConfirmOKBtn.onClick.RemoveAllListeners();
        }
    }

    // Program State에 따라서 OK Button의 결과 값을 Sheet 에서 얻을 수 있게 설정
    private void ConfirmOKButtonClickControl()
    {
        // 실험 기구 분석 기기 안에 들어가 있는지 체크
        if (m_AASMachineInObject != null)
        {
            // Scene Error 방지
            if (m_AASMachineInObject.name == "AAS Machine Bottle")
            {
                ShowWarningMessageBox("측정할 수 없는 실험 기구 입니다.");
                return;
            }

            // 시료 검사 기기영도 검사
            switch (m_ProgramState)
            {
                // Blank 용액
                case Program_State.ANALYSIS_BLANK_PREPARE:
                    break;
                case Program_State.ANALYSIS_BLANK_PREPARE_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_BLANK;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_BLANK:
                    break;
                // 1mg/L
                case Program_State.ANALYSIS_01MG_PREPARE:
                    break;
                case Program_State.ANALYSIS_01MG_PREPARE_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_01MG;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_01MG:
                    break;
                // 5mg/L
                case Program_State.ANALYSIS_05MG_PREPARE:
                    break;
                case Program_State.ANALYSIS_05MG_PREPARE_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_05MG;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_05MG:
                    break;
                // 10mg/L
                case Program_State.ANALYSIS_1MG_PREPARE:
                    break;
                case Program_State.ANALYSIS_1MG_PREPARE_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_1MG;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_1MG:
                    break;

                // 시료 검사 Blank
                case Program_State.ANALYSIS_SAMPLE_BLANK_PREPARE:
                    break;
                case Program_State.ANALYSIS_SAMPLE_BLANK_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_SAMPLE_BLANK;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_SAMPLE_BLANK:
                    break;

                // 시료 검사 First
                case Program_State.ANALYSIS_SAMPLE_FIRST_PREPARE:
                    break;
                case Program_State.ANALYSIS_SAMPLE_FIRST_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_SAMPLE_FIRST;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_SAMPLE_FIRST:
                    break;

                // 시료 검사 Second
                case Program_State.ANALYSIS_SAMPLE_SECOND_PREPARE:
                    break;
                case Program_State.ANALYSIS_SAMPLE_SECOND_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_SAMPLE_SECOND;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_SAMPLE_SECOND:
                    break;

                // 시료 검사 Third
                case Program_State.ANALYSIS_SAMPLE_THIRD_PREPARE:
                    break;
                case Program_State.ANALYSIS_SAMPLE_THIRD_COMPLETED:
                    OnProgramMinimizedClickControl();
                    m_ProgramState = Program_State.ANALYZING_SAMPLE_THIRD;
                    MachineAnalyzingState = true;
                    StartCoroutine(AnimateFlaskLiquidVolume(m_AASMachineInObject, DEFAULT_MOVE_TIME, AnimateFlaskLiquidVolumeCompleted));
                    break;
                case Program_State.ANALYZING_SAMPLE_THIRD:
                    break;
            }
        }
        else
        {
            ShowWarningMessageBox("측정할 실험 기구가 없습니다.");
        }
    }
    #endregion
    
    #region Event Method - AnimationPlay
    // 분석기기 기본 Bottle Line Up/Down Animation 실행
    private void AnimationAASBottleLinePlay(string str)
    {
        switch(str)
        {
            case "Down":
                m_AASBottleLineAnimation.Play("AASDefaultBottle_LineDown");
                break;

            case "Up":
                m_AASBottleLineAnimation.Play("AASDefaultBottle_LineUp");
                break;
        }
    }
    #endregion

    #region Event Method - Input Field
    private void MethodSettingInputChangedCallBack()
    {
        m_MoniterStandard1InputText.text = m_Standard1InputInputField.text;
        m_MoniterStandard2InputText.text = m_Standard2InputInputField.text;
        m_MoniterStandard3InputText.text = m_Standard3InputInputField.text;
    }
    private void LabelsInputChangedCallBack()
    {
        m_MoniterSampleFirstWeightValueText.text = m_SampleFirstWeightValueInputField.text;
        m_MoniterSampleSecondWeightValueText.text = m_SampleSecondWeightValueInputField.text;
        m_MoniterSampleThirdWeightValueText.text = m_SampleThirdWeightValueInputField.text;

        m_MoniterSampleFirstVolumeValueText.text = m_SampleFirstVolumeValueInputField.text;
        m_MoniterSampleSecondVolumeValueText.text = m_SampleSecondVolumeValueInputField.text;
        m_MoniterSampleThirdVolumeValueText.text = m_SampleThirdVolumeValueInputField.text;
    }

    // Develop - 표준액 입력 값이 오름차순이면 GEvaluation.cs 에 있는 값 변경
    private void ConfirmInputOrder()
    {
        float standard1 = float.Parse(m_Standard1InputInputField.text);
        float standard2 = float.Parse(m_Standard2InputInputField.text);
        float standard3 = float.Parse(m_Standard3InputInputField.text);

        if (standard1 < standard2 && standard2 < standard3)
        {
            SingleSceneObject<GEvaluation>.G.SOLUTION_INPUT_ORDER = true;
        }
    }
    #endregion

    #region MoveObjectMethod

    // 작업대로 돌아가는 Routine
    private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, System.Action<GameObject> callback)
    {
        bool isCloseState = true;

        GameObject toPos = null;
        // The cap name minus "_Cap" must equal the flask object's name for the lookup below to
        // work.
        string objName = obj.name.ToString().Replace("_Cap", string.Empty);

        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                if (state)  // Open (true) --> Close
                {
                    toPos = obj.transform.parent.Find("CloseCapPosition").gameObject;

                }
                else        // Close (false) --> Open
                {
                    Transform objAsset = obj.transform.parent.Find(objName);
                    toPos = objAsset.Find("CloseCapPosition").gameObject;

                }

                if (toPos)
                    anchor.gameObject.transform.position = toPos.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                if (state)  // Open (true) --> Close
                {
                    toPos = obj.transform.parent.Find("OpenCapPosition").gameObject;

                }
                else        // Close (false) --> Open
                {
                    toPos = obj;

                }

                if (toPos)
                    anchor.gameObject.transform.position = toPos.transform.position;
            }
        }

        
        // Cap ON Open State .. false
        if (!state)
        {
            // 마개 Close Transform Parent로 Parenting 
            obj.transform.parent = obj.transform.parent.Find(objName);

            Tween.Spline(spline, obj.transform, 1.0f, 0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
        // Cap OFF Close State .. true
        else if(state == isCloseState)
        {
            // 마개 Open Transform Parent로 Parenting
            obj.transform.parent = obj.transform.parent.parent;

            Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
    }

    // 카메라 위치로 이동 - 실험기구 선택 버튼 클릭시
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 카메라 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }
        // 실험기구 현재 각도 값 Get
        m_MoveObjectRotation = obj.transform.eulerAngles;
        // 실험기구 카메라로 이동 Parenting
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);

        // 실험기구 현재 위치에서 카메라 위치로 이동한다
        Tween.Spline(spline, obj.transform, 0, 1.0f, false, CAMERA_OBJECT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        
        // 각도 변경 (실험기구 마다 각도가 각가 다름, 아래와 같은 각도로 픽업이 일어나 카메라 위치로 이동함)
        StartCoroutine(RotateObj(obj, m_MoveObjectRotation, CAMERA_OBJECT_MOVE_TIME, null));

        // 카메라로 이동하는 근거리 실험기구 크기 조절
        StartCoroutine(AnimationScale(obj, CAMERA_OBJECT_MOVE_TIME, true, null));

    }
    // 실험기구를 Object To Camera로 이동완료 Callback #HoldState Only#
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        if (m_Finishing)
            return;

        // 카메라 고정 해제
        SingleSceneObject<GCameraDirector>.G.UnLock();   // GCameraDirector Class

        ToolbarButtonState mode = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();    // PelraRixToolbar Class's GetMoveObjectButtonState()

        if (mode == ToolbarButtonState.HOLD_READY)
        {
            // 실험기구 Hold Mode State에서 Position = Zero으로 설정
            target.transform.localPosition = Vector3.zero;

            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();          // PelraRixToolbar Class's OnMoveObjectCompleted()

            // PositionList ArrayIndex Object Position Remove : 위치 이동 처리
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                // GameObject Instance 삭제
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }

            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();     // TableTargetLocationControl Class's ShowMoveToTargetFocus()
        }

        // PositionList ArrayIndex Object Position Add : 위치 이동 처리
        if (mode == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();         // PelraRixToolbar Class's OnMoveObjectCompleted()

            // PositionList ArrayIndex Object Position Add
            int positionNum = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName); // TableTargetLocationControl 인덱스 번호
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(positionNum, m_HoldObjectName);     // ObjectLocationControl 인덱스 번호, Object 이름
            m_MoveObjectPositionName = string.Empty;
        }
    }

    // 실험기구 카메라 이동 처리 완료 후 작업대 또는 후드로 이동 Method
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 스플라인값 지정된 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;
            }
        }

        // 실험기구 카메라 Parenting 제거 후 Laboratory Parenting 지정
        bool check = false;

        foreach (ObjectOriginTransform oTrans in m_OriginTransformList)
        {
            if (oTrans.Object == obj)
            {
                check = true;
                if (oTrans.ParentObject != null)
                    obj.transform.parent = oTrans.ParentObject.transform;
            }
        }
        if (!check)
        {
            obj.transform.parent = m_LaboratoryObj.transform;
        }

        // 실험기구 작업대 또는 후드로 이동한다 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // 실험기구 각도 variable값 + 이동한 위치 '후드냐 / 작업대냐' 에 따른 실험기구 각도 변경
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))    // 후드 1 또는 후드 2로 이동
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, DEFAULT_MOVE_TIME, null));
        }
        else if (target.name.Contains("AAS_Table"))    // 원자흡광기 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, DEFAULT_MOVE_TIME, null));
        }
        else    // 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_TableRotate, DEFAULT_MOVE_TIME, null));
        }

        // 카메라에서 돌아오는 실험기구 크기 조절
        StartCoroutine(AnimationScale(obj, CAMERA_OBJECT_MOVE_TIME, false, null));
    }

    // 실험기구가 다른 곳으로 Position Moving
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        // 실험기구 Moving Event initiates Processing
        Moving = true;

        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 선택한 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            if (anchor.name == "EndAnchor")
            {
                // The end point comes from ObjectLocationControl.posList at the target's slot
                // index, not from the target transform. A target with no slot would throw an index
                // error here.
                int positionNum = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);

                anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[positionNum];
            }
        }

        // 실험기구 다른 위치로 이동 완료 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, CAMERA_OBJECT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // 각도 변경
        if (targetObj.name.Contains("FumeHood1") || targetObj.name.Contains("FumeHood2"))    // 후드 1 또는 후드 2로 이동
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        }
        else if (targetObj.name.Contains("AAS_Table"))    // 원자흡광기 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, null));
        }
        else    // 작업대로 이동
        {
            // 실험기구가 다른 위치로 이동하는 도중 회전 값 도착 처리
            StartCoroutine(RotateObj(obj.transform, m_TableRotate, null, 0));
        }
    }

    // 분석기기로 표준액 실험기구 이동
    private void MoveSTDFlaskToAAS(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 타겟 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            // Target으로 실험기구 이동
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;

            }
        }

        // 실험기구 다른 위치로 이동 완료 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // 각도 변경
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))    // 후드 1 또는 후드 2로 이동
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        }
        else if (target.name.Contains("AAS_Table"))    // 원자흡광기 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, null));
        }
        else    // 작업대로 이동
        {
            StartCoroutine(RotateObj(obj.transform, m_TableRotate, null, 0));
        }
    }

    // 분석기기로 시료 실험기구 이동
    private void MoveSamplesFlaskToAAS(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 타겟 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            // Target으로 실험기구 이동
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;

            }
        }

        // 실험기구 다른 위치로 이동 완료 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // 각도 변경
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))    // 후드 1 또는 후드 2로 이동
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        }
        else if (target.name.Contains("AAS_Table"))    // 원자흡광기 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, null));
        }
        else    // 작업대로 이동
        {
            StartCoroutine(RotateObj(obj.transform, m_TableRotate, null, 0));
        }
    }

    // 원자흡광기 표준액 실험기구를 작업대로 이동
    private void AASFalskToTable(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 타겟 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            // Target으로 실험기구 이동
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;

            }
        }

        // 실험기구 다른 위치로 이동 완료 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    private void MoveMachineBottleToTargetPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 타겟 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            // Target으로 실험기구 이동
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;

            }
        }

        // 실험기구 다른 위치로 이동 완료 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // 각도 변경
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))    // 후드 1 또는 후드 2로 이동
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        }
        else if (target.name.Contains("AAS_Table"))    // 원자흡광기 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, null));
        }
        else    // 작업대로 이동
        {
            StartCoroutine(RotateObj(obj.transform, m_TableRotate, null, 0));
        }

    }
    private void MoveMachineBottleToTable(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        // StartAnchor = 기구 현재 보있는 위치, EndAnchor = 타겟 위치
        var anchors = spline.GetComponentsInChildren<SplineAnchor>();

        foreach (var anchor in anchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }
            // Target으로 실험기구 이동
            if (anchor.name == "EndAnchor")
            {
                anchor.gameObject.transform.position = target.transform.position;

            }
        }

        // 실험기구 다른 위치로 이동 완료 (Direction of travel : Forward // Loop : None)
        Tween.Spline(spline, obj.transform, 0f, 1.0f, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // 각도 변경
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))    // 후드 1 또는 후드 2로 이동
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate, null));
        }
        else if (target.name.Contains("AAS_Table"))    // 원자흡광기 작업대로 이동
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate, null));
        }
        else    // 작업대로 이동
        {
            StartCoroutine(RotateObj(obj.transform, m_TableRotate, null, 0));
        }

    }

    // 실험기구 OnClick 후 처리 완료 Callback
    private void MoveToCapCompleted(GameObject target)
    {
        CapMoving = false;
    }
    /// <summary>
    /// Frees the object's old slot and stores it at m_CurrentTargetObj's slot. m_FirstSelectObject
    /// must still be set, since its name is recorded before it is cleared.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        if (m_Finishing)
            return;

        Moving = false;

        ObjectMoving = false;

        // PositionList ArrayIndex Object Position Remove : 위치 이동 처리
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            // GameObject Instance 삭제
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }
        // PositionList ArrayIndex Object Position Add : 위치 이동 처리
        int positionNum = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name); // TableTargetLocationControl 위치 번호
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(positionNum, m_FirstSelectObject.name);     // ObjectLocationControl 위치 번호, Object 이름

        // Movement End FirstSelectObject 초기화

        m_FirstSelectObject = null;
    }
    private void MachinePowerControlCompleted(GameObject target)
    {
        MachinePowerButtonAnimationState = false;
    }
    // 점화 Gas Animation Complete
    private void AnimationGasGageComplete(GameObject target)
    {
        if (m_Finishing)
            return;

        switch (target.name)
        {
            case "AcetyleneGage":
                AcetyleneGasOpenState = !AcetyleneGasOpenState;
                break;

            case "AirGage":
                AirGasOpenState = !AirGasOpenState;
                break;
        }

        // Gas Gage Animation -- Done
        AnimationGasGageMoving = false;

        // Mouse Wheel Scroll Event On - Done
        m_IgnoreWheelEvent = false;
    }
    // 분석기기 표준액, 시료 실험기구 분석기기로 이동 완료 Callback
    private void MoveSTDFlaskToAASCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        ObjectMoving = false;

        // 처음 선택한 위치 시 기존의 실험기구 모두 초기화
        MoveToMovePositionCompleted(obj);

        // Animation Play Method
        AnimationAASBottleLinePlay("Down");

    }
    private void MoveSamplesFlaskToAASCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        ObjectMoving = false;

        // 처음 선택한 위치 시 기존의 실험기구 모두 초기화
        MoveToMovePositionCompleted(obj);

        // Animation Play Method
        AnimationAASBottleLinePlay("Down");

    }
    // 작업대의 오브젝트 -> 분석기기 안으로 들어가는 Animation Callback, Line Down
    private void MoveMachineBottleToTargetPositionCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        ObjectMoving = false;

        MoveToMovePositionCompleted(obj);

        // Animation Play Method
        AnimationAASBottleLinePlay("Down");
    }
    // 분석기기 안의 오브젝트 -> 작업대로 이동하는 Animation Callback, Line Up
    private void MoveMachineBottleToTableCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        ObjectMoving = false;

        MoveToMovePositionCompleted(obj);
    }

    // 분석기기 안의 표준액 & 시료 실험기구 -> 작업대로 이동하는 Callback, Line Up
    private void AASFalskToTableCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        ObjectMoving = false;

        MoveToMovePositionCompleted(obj);
    }

    // ANALYZING - 플라스크 용액 없어지는 Process 완료
    private void AnimateFlaskLiquidVolumeCompleted()
    {
        if (m_Finishing)
            return;

        // 기기영도 0   -> 완료 측정 중 On/Off
        //시료 검사(0.4366m) -> 비교 값

        MachineAnalyzingState = false;

        switch(m_ProgramState)
        {
            // 표준용액 검사 - Blank
            case Program_State.ANALYZING_BLANK:
                AnalysisViewControl();

                // Confirm True
                m_ProgramState = Program_State.ANALYSIS_01MG_PREPARE;
                ProgramConfirmControl("Prepare for Instrument STD 1mg/L", true);
                break;

            // 표준용액 검사 - 1mg/L
            case Program_State.ANALYZING_01MG:
                AnalysisViewControl();
                m_ProgramState = Program_State.ANALYSIS_05MG_PREPARE;
                ProgramConfirmControl("Prepare for Instrument STD 5mg/L", true);
                break;
            // 표준용액 검사 - 5mg/L
            case Program_State.ANALYZING_05MG:
                AnalysisViewControl();
                m_ProgramState = Program_State.ANALYSIS_1MG_PREPARE;
                ProgramConfirmControl("Prepare for Instrument STD 10mg/L", true);
                break;
            // 표준용액 검사 - 10mg/L
            case Program_State.ANALYZING_1MG:

                m_ProgramState = Program_State.ANALYSIS_SAMPLE;
                AnalysisViewControl();

                // 표준용액 Final - 시료검사 검사 실행 전 Initialize
                ProgramConfirmControl("Present solution Sample Zero", false);

                m_DisableStartButtonObj.SetActive(false);
                m_MoniterDisableStartButtonObj.SetActive(false);
                break;

            // 시료 검사 - Blank
            case Program_State.ANALYZING_SAMPLE_BLANK:
                AnalysisViewControl();
                m_ProgramState = Program_State.ANALYSIS_SAMPLE_FIRST_PREPARE;
                ProgramConfirmControl("Present solution Sample 001", true);
                break;

            // 시료 검사 - First
            case Program_State.ANALYZING_SAMPLE_FIRST:
                AnalysisViewControl();
                m_SampleFirstMeaurementText.text = "0.4366m";
                m_MoniterSampleFirstMeaurementText.text = "0.4366m";

                m_ProgramState = Program_State.ANALYSIS_SAMPLE_SECOND_PREPARE;
                ProgramConfirmControl("Present solution Sample 002", true);
                break;

            // 시료 검사 - Second
            case Program_State.ANALYZING_SAMPLE_SECOND:
                AnalysisViewControl();
                m_SampleSecondMeaurementText.text = "0.4366m";
                m_MoniterSampleSecondMeaurementText.text = "0.4366m";

                m_ProgramState = Program_State.ANALYSIS_SAMPLE_THIRD_PREPARE;
                ProgramConfirmControl("Present solution Sample 003", true);
                break;

            // 시료 검사 - Third
            case Program_State.ANALYZING_SAMPLE_THIRD:
                AnalysisViewControl();
                m_SampleThirdMeaurementText.text = "0.4366m";
                m_MoniterSampleThirdMeaurementText.text = "0.4366m";

                m_ProgramState = Program_State.FINAL;
                ProgramConfirmControl("Present solution Sample 003", false);

                m_DisableStartButtonObj.SetActive(false);
                m_MoniterDisableStartButtonObj.SetActive(false);
                break;
        }
    }

    // GEvaluation.cs 값에 따라 실습 보고서 상태 갱신
    private void UpdateStatus()
    {
        if (SingleSceneObject<GEvaluation>.G == null)
        {
            return;
        }
        GEvaluation eData = SingleSceneObject<GEvaluation>.G;

        if(eData.READY_INSTRUMENTAL)
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.READY", false, 5, 0);
        } else
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.READY", true, 0, 0);
        }

        if (eData.SOLUTION_INPUT_ORDER)
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.INPUTORDER", false, 5, 0);
        }
        else
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.INPUTORDER", true, 0, 0);
        }

        if (eData.ORDER_ANALYSIS)
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.ORDERANALYSIS", false, 5, 0);
        }
        else
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.ORDERANALYSIS", true, 0, 0);
        }

        if (eData.CONFIRM_CALIBRATION_CURVE)
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.CONFIRMRVALUE", false, 5, 0);
        }
        else
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.CONFIRMRVALUE", true, 0, 0);
        }

        if (eData.CALC_CONCENTRATION)
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.CALCCONCENTRATION", false, 5, 0);
        }
        else
        {
            m_SpectroscopyExperimentScript.UpdateStatus("INSTRUMENTAL.CALCCONCENTRATION", true, 0, 0);
        }
    }

    // 분석기기 Lamp Door On/Off 실행 완료 Callback
    private void AnimationOpenLampDoorCompleted(GameObject obj)
    {
        if (m_Finishing)
            return;

        MachineLampDoorOpenState = !MachineLampDoorOpenState;

        MachineLampDoorMoving = false;
    }

    #endregion
    
    #region MovingMethod
    // 실험기구가 카메라로 이동 시 작아지고 작업대로 돌아오면 원래 크기로 복귀
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback)
    {
        float elapsedTime = 0.0f;

        Vector3 startScale = target.transform.localScale;
        // The 0.1 and 10 factors are inverses, so a camera round trip restores the scale: 1 → 0.1
        // → 1.
        Vector3 endScale = isCamera ? target.transform.localScale * 0.1f : target.transform.localScale * 10f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;

            target.transform.localScale = Vector3.Lerp(startScale, endScale, elapsedTime / totalTime);

            yield return null;
        }

        target.transform.localScale = endScale;

        if (callback != null)
        {
            callback.Invoke();
        }
    }

    // Rotation 관련 Prosess
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;

            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);

            yield return null;
        }

        if (callback != null)
        {
            callback.Invoke(obj);
        }
    }

    // 실험기구가 다른 위치로 이동하는 도중 회전 값 Check
    IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime = 0)
    {
        float elapsedTime = 0.0f;
        float clacTotalTime = MAX_ROTATION_TIME;
        
        if(delayTime != 0)
        {
            yield return new WaitForSeconds(delayTime);
        }
        // A delay longer than MAX_ROTATION_TIME shortens the loop to the excess. For example, a
        // delay of 2.0 leaves 0.5 s of rotation.
        if(delayTime > MAX_ROTATION_TIME)
        {
            clacTotalTime = delayTime - MAX_ROTATION_TIME;
        }
        else
        {
            clacTotalTime = MAX_ROTATION_TIME - delayTime;
        }
        
        while (elapsedTime <= clacTotalTime)
        {
            elapsedTime += Time.deltaTime;

            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);

            yield return null;
        }

        if (callback != null)
        {
            callback.Invoke(source.gameObject);
        }
    }
    // 카메라로 이동 시 회전 각도 및 시간 Setting
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, float durationTime, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;

            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / durationTime);

            yield return null;
        }

        if (callback != null)
        {
            callback.Invoke(obj);
        }
    }

    // 점화 Gas 밸브 On/Off Animation
    IEnumerator AnimationGasGage(GameObject obj, bool on, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;

        Vector3 filled = obj.transform.localEulerAngles;

        Vector3 targetVector = Vector3.zero;

        if(on)
        {
            // The gauge end poses are fixed world rotations, not offsets from its current pose.
            targetVector = new Vector3(270f, 270f, 0f);
        }
        else
        {
            targetVector = new Vector3(55f, 0f, 270f);
        }

        while (elapsedTime <= GAS_VALUE_ANIMATION_TIME)
        {
            elapsedTime += Time.deltaTime;

            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(targetVector), elapsedTime / GAS_VALUE_ANIMATION_TIME);

            yield return null;
        }

        if (callback != null)
        {
            callback.Invoke(obj);
        }
    }

    // 기구에 담긴 플라스크 용액 없어지는 Process
    IEnumerator AnimateFlaskLiquidVolume(GameObject obj, float totalTime, System.Action callback)
    {
        LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        float elapsedTime = 0.0f;

        float currentLevel = liquidVolume.level;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;

            float volumeValue = Mathf.Lerp(currentLevel, MIN_LIQUID_VOLUME, elapsedTime / totalTime);

            liquidVolume.level = volumeValue;

            yield return null;
        }

        // 완전히 용량 소진이 되도록 함
        liquidVolume.level = MIN_LIQUID_VOLUME;

        if (callback != null)
        {
            callback.Invoke();
        }
    }

    // 분석기기 Lamp Door On/Off Move In/Out Animation
    IEnumerator AnimationOpenLampDoor(GameObject obj, bool open, System.Action<GameObject> callback)
    {
        float elapsedTime = 0.0f;

        Vector3 filled = obj.transform.localEulerAngles;

        Vector3 targetVector = Vector3.zero;

        if (open)
        {
            targetVector = new Vector3(filled.x, filled.y - 106, filled.z);
        }
        else
        {
            targetVector = new Vector3(filled.x, filled.y + 106, filled.z);
        }

        while (elapsedTime <= LAMP_DOOR_ANIMATION_TIME)
        {
            elapsedTime += Time.deltaTime;

            // Lerps from the start angle captured before the loop, so the swing is linear. t can
            // slightly exceed 1 on the last frame and overshoot a little.
            obj.transform.localEulerAngles = Vector3.Lerp(filled, targetVector, elapsedTime / LAMP_DOOR_ANIMATION_TIME);

            yield return null;
        }

        if (callback != null)
        {
            callback.Invoke(obj);
        }
    }

    #endregion
}
