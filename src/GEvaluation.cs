using UnityEngine;

/// <summary>
/// Scene-wide record of the trainee's actions, kept for the rating step. Every entry starts false,
/// or 0, when not set in the Inspector, and is read and written only through the properties below.
/// </summary>
public class GEvaluation : SingleSceneObject<GEvaluation>
{
    [Tooltip("칼륨")]
    [SerializeField]
    private bool m_PotassiumMSDSView;

    [Tooltip("몰리브덴산염")]
    [SerializeField]
    private bool m_MolybdateMSDSView;

    [Tooltip("메타바나산암모늄")]
    [SerializeField]
    private bool m_MetaVanadateMSDSView;

    [Tooltip("질산")]
    [SerializeField]
    private bool m_NitricAcidMSDSView;

    [Tooltip("염산")]
    [SerializeField]
    private bool m_HydrochoricAcidMSDSView;

    [Tooltip("아세톤")]
    [SerializeField]
    private bool m_AcetoneMSDSView;

    [Tooltip("질산 큰통")]
    [SerializeField]
    private bool m_NitricAcidGroupMSDSView;

    [Tooltip("염산 큰통")]
    [SerializeField]
    private bool m_HydrochoricAcidGroupMSDSView;


    [Tooltip("깨진 플라스크 폐기")]
    [SerializeField]
    private bool m_CrackFlaskDiscard;

    [Tooltip("깨진 비커 폐기")]
    [SerializeField]
    private bool m_CrackBeakerDiscard;

    /// <summary>
    /// Counts wrong disposals rather than holding a flag; this class never resets it or limits how
    /// high it goes.
    /// </summary>
    [Tooltip("폐기 잘못한 횟수")]
    [SerializeField]
    private int m_MissingDiscardCount;


    [Tooltip("안전 도구 리스트 확인")]
    [SerializeField]
    private bool m_SafetyToolConfirm;


    [Tooltip("비커 정리")]
    [SerializeField]
    private bool m_BeakerArrangement;

    [Tooltip("플라스크 정리")]
    [SerializeField]
    private bool m_FlaskArrangement;

    [Tooltip("무게접시 정리")]
    [SerializeField]
    private bool m_DishArrangement;


    [Tooltip("출입문 오픈")]
    [SerializeField]
    private bool m_DoorOpen;


    [Tooltip("실험복 착용")]
    [SerializeField]
    private bool m_WearSuit;
    
    [Tooltip("보안경 착용")]
    [SerializeField]
    private bool m_WearGoggle;

    [Tooltip("장갑 착용")]
    [SerializeField]
    private bool m_WearGlobe;

    [Tooltip("마스크 착용")]
    [SerializeField]
    private bool m_WearMask;


    [Tooltip("피펫 용량 설정")]
    [SerializeField]
    private bool m_PipetVolume;

    [Tooltip("아연 표준 원액 용량")]
    [SerializeField]
    private bool m_ZincVolume;

    [Tooltip("플라스크 표선")]
    [SerializeField]
    private bool m_FlaskMarkLine;

    [Tooltip("질산 용액 용량")]
    [SerializeField]
    private bool m_NitricAcidVolume;

    [Tooltip("구리 합금 용량")]
    [SerializeField]
    private bool m_CuVolume;

    [Tooltip("Blower, Lamp Switch")]
    [SerializeField]
    private bool m_HumeHoodSwitch;

    [Tooltip("염산, 질산, 증류수 비율")]
    [SerializeField]
    private bool m_SolutionRatio;

    [Tooltip("핫플레이트 온도")]
    [SerializeField]
    private bool m_HotPlateTemperature;

    [Tooltip("구리 용해")]
    [SerializeField]
    private bool m_CuDissolution;

    [Tooltip("거름 종이 사용")]
    [SerializeField]
    private bool m_UseFilterPaper;

    [Tooltip("분석기기 준비")]
    [SerializeField]
    private bool m_ReadyInstrumental;

    [Tooltip("표준용액 용량 입력")]
    [SerializeField]
    private bool m_SolutionInputOrder;

    [Tooltip("표준용액 분석 순서")]
    [SerializeField]
    private bool m_OrderAnalysis;

    [Tooltip("검정곡선 확인")]
    [SerializeField]
    private bool m_ConfirmCalibrationcurve;

    [Tooltip("농도 계산")]
    [SerializeField]
    private bool m_CalcConcentration;



    [Tooltip("피펫 정리")]
    [SerializeField]
    private bool m_PipetArrangement;

    [Tooltip("아세틸린 가스밸브 정리")]
    [SerializeField]
    private bool m_AcetyleneGasValveArrangement;

    [Tooltip("공기 가스밸브 정리")]
    [SerializeField]
    private bool m_AirGasValveArrangement;

    [Tooltip("염산 폐기 정리")]
    [SerializeField]
    private bool m_HydrochoricAcidArrangement;


    /// <summary>
    /// 칼륨
    /// </summary>
    public bool POTASSIUM_MSDS_VIEW
    {
        get { return m_PotassiumMSDSView; }
        set { m_PotassiumMSDSView = value; }
    }
    /// <summary>
    /// 몰리브덴산염
    /// </summary>
    public bool MOLYBDATE_MSDS_VIEW
    {
        get { return m_MolybdateMSDSView; }
        set { m_MolybdateMSDSView = value; }
    }
    /// <summary>
    /// 메타바나산암모늄
    /// </summary>
    public bool METAVANADATE_MSDS_VIEW
    {
        get { return m_MetaVanadateMSDSView; }
        set { m_MetaVanadateMSDSView = value; }
    }
    /// <summary>
    /// 질산
    /// </summary>
    public bool NITRICACID_MSDS_VIEW
    {
        get { return m_NitricAcidMSDSView; }
        set { m_NitricAcidMSDSView = value; }
    }
    /// <summary>
    /// 염산
    /// </summary>
    public bool HYDROCHORICACID_MSDS_VIEW
    {
        get { return m_HydrochoricAcidMSDSView; }
        set { m_HydrochoricAcidMSDSView = value; }
    }
    /// <summary>
    /// 아세톤
    /// </summary>
    public bool ACETONE_MSDS_VIEW
    {
        get { return m_AcetoneMSDSView; }
        set { m_AcetoneMSDSView = value; }
    }
    /// <summary>
    /// 질산 큰통
    /// </summary>
    public bool NITRICACIDGROUP_ACETONE_MSDS_VIEW
    {
        // This property name contains ACETONE, but it reads and writes the large nitric acid
        // container flag, not the acetone one.
        get { return m_NitricAcidGroupMSDSView; }
        set { m_NitricAcidGroupMSDSView = value; }
    }
    /// <summary>
    /// 염산 큰통
    /// </summary>
    public bool HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW
    {
        // This property name contains ACETONE, but it reads and writes the large hydrochloric acid
        // container flag.
        get { return m_HydrochoricAcidGroupMSDSView; }
        set { m_HydrochoricAcidGroupMSDSView = value; }
    }
    /// <summary>
    /// 깨진 플라스크 폐기 여부
    /// </summary>
    public bool CRACK_FLASK_DISCARD
    {
        get { return m_CrackFlaskDiscard; }
        set { m_CrackFlaskDiscard = value; }
    }
    /// <summary>
    /// 깨진 비커 폐기 여부
    /// </summary>
    public bool CRACK_BEAKER_DISCARD
    {
        get { return m_CrackBeakerDiscard; }
        set { m_CrackBeakerDiscard = value; }
    }
    /// <summary>
    /// 폐기 잘못한 횟수
    /// </summary>
    public int MISSING_DISCARD_COUNT
    {
        // The setter takes any int, including negatives; callers have to keep the count sensible.
        get { return m_MissingDiscardCount; }
        set { m_MissingDiscardCount = value; }
    }
    /// <summary>
    /// 안전 도구 리스트 확인
    /// </summary>
    public bool SAFETY_TOOL_CONFIRM
    {
        get { return m_SafetyToolConfirm; }
        set { m_SafetyToolConfirm = value; }
    }
    /// <summary>
    /// 비커를 제자리에 정리하였는지 여부
    /// </summary>
    public bool BEAKER_ARRANGEMENT
    {
        get { return m_BeakerArrangement; }
        set { m_BeakerArrangement = value; }
    }
    /// <summary>
    /// 플라스크를 제자리에 정리하였는지 여부
    /// </summary>
    public bool FLASK_ARRANGEMENT
    {
        get { return m_FlaskArrangement; }
        set { m_FlaskArrangement = value; }
    }
    /// <summary>
    /// 무게 접시를 제자리에 정리하였는지 여부
    /// </summary>
    public bool DISH_ARRANGEMENT
    {
        get { return m_DishArrangement; }
        set { m_DishArrangement = value; }
    }
    /// <summary>
    /// 출입문 오픈
    /// </summary>
    public bool DOOR_OPEN
    {
        get { return m_DoorOpen; }
        set { m_DoorOpen = value; }
    }
    /// <summary>
    /// 실험복을 착용하였는지 여부
    /// </summary>
    public bool WEAR_SUIT
    {
        get { return m_WearSuit; }
        set { m_WearSuit = value; }
    }
    /// <summary>
    /// 보안경을 착용하였는지 여부
    /// </summary>
    public bool WEAR_GOGGLE
    {
        get { return m_WearGoggle; }
        set { m_WearGoggle = value; }
    }
    /// <summary>
    /// 장갑을 착용하였는지 여부
    /// </summary>
    public bool WEAR_GLOBE
    {
        get { return m_WearGlobe; }
        set { m_WearGlobe = value; }
    }
    /// <summary>
    /// 마스크를 착용하였는지 여부
    /// </summary>
    public bool WEAR_MASK
    {
        get { return m_WearMask; }
        set { m_WearMask = value; }
    }
    /// <summary>
    /// 피펫 용량 설정
    /// </summary>
    public bool SET_PIPET_VOLUME
    {
        get { return m_PipetVolume; }
        set { m_PipetVolume = value; }
    }
    /// <summary>
    /// 아연 표준 원액 용량 계산
    /// </summary>
    public bool USE_ZINC_VOLUME
    {
        get { return m_ZincVolume; }
        set { m_ZincVolume = value; }
    }
    /// <summary>
    /// 플라스크 표선 계산
    /// </summary>
    public bool FLASK_MARK_LINE
    {
        get { return m_FlaskMarkLine; }
        set { m_FlaskMarkLine = value; }
    }
    /// <summary>
    /// 질산 용액 용량 계산
    /// </summary>
    public bool USE_NITRICACID_VOLUME
    {
        get { return m_NitricAcidVolume; }
        set { m_NitricAcidVolume = value; }
    }
    /// <summary>
    /// 구리 합금 용량 사용량 계산
    /// </summary>
    public bool USE_CU_VOLUME
    {
        get { return m_CuVolume; }
        set { m_CuVolume = value; }
    }
    /// <summary>
    /// 후드 환풍기와 조명 스위치
    /// </summary>
    public bool ON_HUMEHOOD_SWITCH
    {
        // A single flag covers both the hood blower switch and the lamp switch.
        get { return m_HumeHoodSwitch; }
        set { m_HumeHoodSwitch = value; }
    }
    /// <summary>
    /// 염산, 질산, 증류수 비율 조건 확인
    /// </summary>
    public bool SOLUTION_RATIO
    {
        get { return m_SolutionRatio; }
        set { m_SolutionRatio = value; }
    }
    /// <summary>
    /// 핫플레이트 온도를 적정하게 높였는지 여부
    /// </summary>
    public bool SET_HOTPLATE_TEMPERATURE
    {
        get { return m_HotPlateTemperature; }
        set { m_HotPlateTemperature = value; }
    }
    /// <summary>
    /// 구리 용해 완료되었는지 여부
    /// </summary>
    public bool CU_DISSOLUTION
    {
        get { return m_CuDissolution; }
        set { m_CuDissolution = value; }
    }
    /// <summary>
    /// 거름 종이를 사용하였는지 여부
    /// </summary>
    public bool USE_FILTER_PAPER
    {
        get { return m_UseFilterPaper; }
        set { m_UseFilterPaper = value; }
    }
    /// <summary>
    /// 분석기기 준비 여부
    /// </summary>
    public bool READY_INSTRUMENTAL
    {
        get { return m_ReadyInstrumental; }
        set { m_ReadyInstrumental = value; }
    }
    /// <summary>
    /// 표준용액 용량 입력
    /// </summary>
    public bool SOLUTION_INPUT_ORDER
    {
        get { return m_SolutionInputOrder; }
        set { m_SolutionInputOrder = value; }
    }
    /// <summary>
    /// 표준용액 분석 순서 확인
    /// </summary>
    public bool ORDER_ANALYSIS
    {
        get { return m_OrderAnalysis; }
        set { m_OrderAnalysis = value; }
    }
    /// <summary>
    /// 검정곡선 확인
    /// </summary>
    public bool CONFIRM_CALIBRATION_CURVE
    {
        get { return m_ConfirmCalibrationcurve; }
        set { m_ConfirmCalibrationcurve = value; }
    }
    /// <summary>
    /// 농도 계산
    /// </summary>
    public bool CALC_CONCENTRATION
    {
        get { return m_CalcConcentration; }
        set { m_CalcConcentration = value; }
    }
    /// <summary>
    /// 피펫을 제자리에 정리하였는지 여부
    /// </summary>
    public bool PIPET_ARRANGEMENT
    {
        get { return m_PipetArrangement; }
        set { m_PipetArrangement = value; }
    }
    /// <summary>
    /// 아세틸린 가스밸브 정리
    /// </summary>
    public bool ACETYLENEGASVALVE_ARRANGEMENT
    {
        get { return m_AcetyleneGasValveArrangement; }
        set { m_AcetyleneGasValveArrangement = value; }
    }
    /// <summary>
    /// 공기 가스밸브 정리
    /// </summary>
    public bool AIRGASVALVE_ARRANGEMENT
    {
        get { return m_AirGasValveArrangement; }
        set { m_AirGasValveArrangement = value; }
    }
    /// <summary>
    /// 염산 폐기 정리
    /// </summary>
    public bool HYDROCHRICACID_ARRANGEMENT
    {
        // Spelled HYDROCHRICACID here, unlike the other hydrochloric members; references must use
        // this exact spelling.
        get { return m_HydrochoricAcidArrangement; }
        set { m_HydrochoricAcidArrangement = value; }
    }
}
