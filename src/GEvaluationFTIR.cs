/*
 * Holds a scorecard of per-step flags and one mistake counter for a lab exercise, exposed to other
 * scripts through public properties on a scene object derived from
 * SingleSceneObject<GEvaluationFTIR>. Each property reads and writes its private serialized field
 * directly, with no checks, side effects or notifications, so the code that sets a flag decides
 * alone when it becomes true, and readers see the new value at once. The fields are serialized so
 * their starting values can be set and watched in the Unity Inspector. With no Inspector value,
 * each bool starts false and the counter starts at zero.
 */
using UnityEngine;

public class GEvaluationFTIR : SingleSceneObject<GEvaluationFTIR>
{
    [Tooltip("제1인산칼륨")]
    [SerializeField]
    private bool m_PotassiumMSDSView;
    /// <summary>
    /// Like every property in this class, this is a plain pass-through with no validation. Setting
    /// it false after it was true simply clears the flag, so nothing here makes a completed step
    /// permanent.
    /// </summary>
    public bool POTASSIUM_MSDS_VIEW
    {
        get { return m_PotassiumMSDSView; }
        set { m_PotassiumMSDSView = value; }
    }
    [Tooltip("몰리브덴산암모늄")]
    [SerializeField]
    private bool m_MolybdateMSDSView;
    public bool MOLYBDATE_MSDS_VIEW
    {
        get { return m_MolybdateMSDSView; }
        set { m_MolybdateMSDSView = value; }
    }
    [Tooltip("메타바나산암모늄")]
    [SerializeField]
    private bool m_MetaVanadateMSDSView;
    public bool METAVANADATE_MSDS_VIEW
    {
        get { return m_MetaVanadateMSDSView; }
        set { m_MetaVanadateMSDSView = value; }
    }
    [Tooltip("질산")]
    [SerializeField]
    private bool m_NitricAcidMSDSView;
    public bool NITRICACID_MSDS_VIEW
    {
        get { return m_NitricAcidMSDSView; }
        set { m_NitricAcidMSDSView = value; }
    }
    [Tooltip("염산")]
    [SerializeField]
    private bool m_HydrochoricAcidMSDSView;
    public bool HYDROCHORICACID_MSDS_VIEW
    {
        get { return m_HydrochoricAcidMSDSView; }
        set { m_HydrochoricAcidMSDSView = value; }
    }
    [Tooltip("아세톤")]
    [SerializeField]
    private bool m_AcetoneMSDSView;
    public bool ACETONE_MSDS_VIEW
    {
        get { return m_AcetoneMSDSView; }
        set { m_AcetoneMSDSView = value; }
    }
    [Tooltip("질산 큰통")]
    [SerializeField]
    private bool m_NitricAcidGroupMSDSView;
    /// <summary>
    /// Backed by m_NitricAcidGroupMSDSView, a field distinct from both m_NitricAcidMSDSView and
    /// m_AcetoneMSDSView, so setting this property changes neither NITRICACID_MSDS_VIEW nor
    /// ACETONE_MSDS_VIEW.
    /// </summary>
    public bool NITRICACIDGROUP_ACETONE_MSDS_VIEW
    {
        get { return m_NitricAcidGroupMSDSView; }
        set { m_NitricAcidGroupMSDSView = value; }
    }
    [Tooltip("염산 큰통")]
    [SerializeField]
    private bool m_HydrochoricAcidGroupMSDSView;
    /// <summary>
    /// Likewise touches only m_HydrochoricAcidGroupMSDSView and is independent of
    /// HYDROCHORICACID_MSDS_VIEW and ACETONE_MSDS_VIEW.
    /// </summary>
    public bool HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW
    {
        get { return m_HydrochoricAcidGroupMSDSView; }
        set { m_HydrochoricAcidGroupMSDSView = value; }
    }
    [Tooltip("깨진 플라스크 폐기")]
    [SerializeField]
    private bool m_CreakFlaskDiscard;
    public bool CRACK_FLASK_DISCARD
    {
        get { return m_CreakFlaskDiscard; }
        set { m_CreakFlaskDiscard = value; }
    }
    [Tooltip("깨진 비커 폐기")]
    [SerializeField]
    private bool m_CreakBeakerDiscard;
    public bool CRACK_BEAKER_DISCARD
    {
        get { return m_CreakBeakerDiscard; }
        set { m_CreakBeakerDiscard = value; }
    }

    [Tooltip("폐기 잘못한 횟수")]
    [SerializeField]
    private int m_MissingDiscardCount;
    /// <summary>
    /// An int rather than a flag, so it can accumulate. A caller writing MISSING_DISCARD_COUNT++
    /// reads and then writes through this property; for example, 0 becomes 1 and then 2 after two
    /// wrong discards. The setter accepts any value, including negatives, and nothing in this class
    /// resets it.
    /// </summary>
    public int MISSING_DISCARD_COUNT
    {
        get { return m_MissingDiscardCount; }
        set { m_MissingDiscardCount = value; }
    }
    [Tooltip("안전 도구 리스트 확인")]
    [SerializeField]
    private bool m_SafetyToolConfirm;
    public bool SAFETY_TOOL_CONFIRM
    {
        get { return m_SafetyToolConfirm; }
        set { m_SafetyToolConfirm = value; }
    }
    [Tooltip("비커 정리")]
    [SerializeField]
    private bool m_BeakerArrangement;
    public bool BEAKER_ARRANGEMENT
    {
        get { return m_BeakerArrangement; }
        set { m_BeakerArrangement = value; }
    }
    [Tooltip("플라스크 정리")]
    [SerializeField]
    private bool m_FlaskArrangement;
    public bool FLASK_ARRANGEMENT
    {
        get { return m_FlaskArrangement; }
        set { m_FlaskArrangement = value; }
    }
    [Tooltip("무게접시 정리")]
    [SerializeField]
    private bool m_DishArrangement;
    public bool DISH_ARRANGEMENT
    {
        get { return m_DishArrangement; }
        set { m_DishArrangement = value; }
    }
    [Tooltip("출입문 오픈")]
    [SerializeField]
    private bool m_DoorOpen;
    public bool DOOR_OPEN
    {
        get { return m_DoorOpen; }
        set { m_DoorOpen = value; }
    }
    [Tooltip("실험복 착용")]
    [SerializeField]
    private bool m_WearSuit;
    /// <summary>
    /// The four wear flags are independent of each other. A check that all protective gear is on
    /// has to combine WEAR_SUIT, WEAR_GOGGLE, WEAR_GLOBE and WEAR_MASK itself.
    /// </summary>
    public bool WEAR_SUIT
    {
        get { return m_WearSuit; }
        set { m_WearSuit = value; }
    }
    [Tooltip("보안경 착용")]
    [SerializeField]
    private bool m_WearGoggle;
    public bool WEAR_GOGGLE
    {
        get { return m_WearGoggle; }
        set { m_WearGoggle = value; }
    }
    [Tooltip("장갑 착용")]
    [SerializeField]
    private bool m_WearGlobe;
    public bool WEAR_GLOBE
    {
        get { return m_WearGlobe; }
        set { m_WearGlobe = value; }
    }
    [Tooltip("마스크 착용")]
    [SerializeField]
    private bool m_WearMask;
    public bool WEAR_MASK
    {
        get { return m_WearMask; }
        set { m_WearMask = value; }
    }
    [Tooltip("Background 측정")]
    [SerializeField]
    private bool m_BackgroundMeasurement;
    public bool BACKGROUND_MEASUREMENT
    {
        get { return m_BackgroundMeasurement; }
        set { m_BackgroundMeasurement = value; }
    }
    [Tooltip("분석시료 장착")]
    [SerializeField]
    private bool m_SampleMount;
    public bool SAMPLE_MOUNT
    {
        get { return m_SampleMount; }
        set { m_SampleMount = value; }
    }
    [Tooltip("Start 파장 입력")]
    [SerializeField]
    private bool m_StartWaveLength;
    /// <summary>
    /// A bool, so it records only whether a start wavelength was entered, not the wavelength
    /// itself. The same holds for END_WAVELENGTH, ACCUMULATIONS and SAMPLE_ID below.
    /// </summary>
    public bool STRAT_WAVELENGTH
    {
        get { return m_StartWaveLength; }
        set { m_StartWaveLength = value; }
    }
    [Tooltip("End 파장 입력")]
    [SerializeField]
    private bool m_EndWaveLength;
    public bool END_WAVELENGTH
    {
        get { return m_EndWaveLength; }
        set { m_EndWaveLength = value; }
    }
    [Tooltip("스캔 횟수 입력")]
    [SerializeField]
    private bool m_Accumulations;
    public bool ACCUMULATIONS
    {
        get { return m_Accumulations; }
        set { m_Accumulations = value; }
    }
    [Tooltip("시료 이름 입력")]
    [SerializeField]
    private bool m_SampleID;
    public bool SAMPLE_ID
    {
        get { return m_SampleID; }
        set { m_SampleID = value; }
    }
    [Tooltip("스캔 여부")]
    [SerializeField]
    private bool m_Scan;
    public bool SCAN
    {
        get { return m_Scan; }
        set { m_Scan = value; }
    }
    [Tooltip("Baseline Correction 여부")]
    [SerializeField]
    private bool m_BaselineCorrection;
    /// <summary>
    /// BASELINE_CORRECTION can be set true while SCAN or BACKGROUND_MEASUREMENT is still false. Any
    /// required order between the measurement steps must be enforced by the code that sets these
    /// flags.
    /// </summary>
    public bool BASELINE_CORRECTION
    {
        get { return m_BaselineCorrection; }
        set { m_BaselineCorrection = value; }
    }
    [Tooltip("실험에 사용한 분석시료 폐기")]
    [SerializeField]
    private bool m_SampleArrangement;
    public bool SAMPLE_ARRANGEMENT
    {
        get { return m_SampleArrangement; }
        set { m_SampleArrangement = value; }
    }
    [Tooltip("실험테이블 아세톤 정리")]
    [SerializeField]
    private bool m_TableAcetoneArrangement;
    /// <summary>
    /// Independent of ACETONE_MSDS_VIEW; the two acetone-related flags are set and read separately.
    /// </summary>
    public bool TABLE_ACETONE_ARRANGEMENT
    {
        get { return m_TableAcetoneArrangement; }
        set { m_TableAcetoneArrangement = value; }
    }
}
