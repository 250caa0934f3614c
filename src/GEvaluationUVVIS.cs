/*
 * Holds the pass/fail record of one UV-VIS practice run as a scene singleton. Each serialized
 * field marks whether a graded step was done correctly, and each public property reads or writes
 * one field with no checks, events or side effects. Other scene code sets the flags as the trainee
 * acts, and grading code reads them back. Nothing here resets them, so they keep their values
 * until something writes them again. All flags start false and the one counter starts at zero.
 */
using System;
using UnityEngine;

/// <summary>
/// Deriving from SingleSceneObject with its own type gives one shared instance, which other classes
/// reach through the base class's G accessor (as SingleSceneObject&lt;GStoryteller&gt;.G is used
/// elsewhere) rather than through a held reference.
/// </summary>
public class GEvaluationUVVIS : SingleSceneObject<GEvaluationUVVIS>
{
    #region Perf Evaluation

    /// <summary>
    /// MSDS view flags, one per reagent or container. Each is a single bool, so it records only
    /// that the sheet was opened, not how often or for how long.
    /// </summary>
    [SerializeField] [Tooltip("제1인산칼륨")]
    private bool m_PotassiumMSDSView = false;

    [SerializeField] [Tooltip("몰리브덴산암모늄")] 
    private bool m_MolybdateMSDSView = false;
    
    [SerializeField] [Tooltip("메타바나산암모늄")]
    private bool m_MetaVanadateMSDSView = false;
    
    [SerializeField] [Tooltip("질산")]
    private bool m_NitricAcidMSDSView = false;
    
    [SerializeField] [Tooltip("염산")]
    private bool m_HydrochoricAcidMSDSView = false;
    
    [SerializeField] [Tooltip("아세톤")]
    private bool m_AcetoneMSDSView = false;
    
    [SerializeField] [Tooltip("인산암모늄")]
    private bool m_AmmoniumPhosphateMonobasicMSDSView = false;
    
    [SerializeField] [Tooltip("질산 큰통")]
    private bool m_NitricAcidGroupMSDSView = false;
    
    [SerializeField] [Tooltip("염산 큰통")]
    private bool m_HydrochoricAcidGroupMSDSView = false;
    
    /// <summary>
    /// These two flags say whether the broken flask and the broken beaker were disposed of.
    /// Repeated attempts are not tracked here; only the counter below can grow past one.
    /// </summary>
    [SerializeField] [Tooltip("깨진 플라스크 폐기")]
    private bool m_CreakFlaskDiscard = false; // 파손된 플라스크 문제점 조치
    
    [SerializeField] [Tooltip("깨진 비커 폐기")]
    private bool m_CreakBeakerDiscard = false; // 파손된 비커 문제점 조치
    
    /// <summary>
    /// This is the only non-bool in the record. With no access modifier it is private in C#. Its
    /// property stores any int as given, negative included, so callers do the counting themselves;
    /// for example, MISSING_DISCARD_COUNT++ reads 0 and writes 1.
    /// </summary>
    [SerializeField] [Tooltip("폐기 잘못한 횟수")]
    int m_MissingDiscardCount = 0; // 제1파손폐기물  &  제2파손폐기물

    /// <summary>
    /// True once the checklist of goggles, gloves, suit and mask is confirmed. The four wear flags
    /// below are separate fields, so confirming the list marks no item as worn.
    /// </summary>
    [SerializeField] [Tooltip("안전 도구 리스트 확인")]
    private bool m_SafetyToolConfirm = false; // 보안경,장갑,실험복,마스크

    [SerializeField] [Tooltip("비커 정리")]
    private bool m_BeakerArrangement = false;   // Beaker   정리

    [SerializeField] [Tooltip("플라스크 정리")]
    private bool m_FlaskArrangement = false;    // Flask    정리

    [SerializeField] [Tooltip("무게접시 정리")]
    private bool m_DishArrangement = false;     // WeightDish 정리

    /// <summary>
    /// Entry steps are independent flags. The order in which the door is opened and each item put
    /// on is not recorded, only whether each happened.
    /// </summary>
    [SerializeField] [Tooltip("출입문 오픈")]
    private bool m_DoorOpen = false; // 실험실 문 열기

    [SerializeField] [Tooltip("실험복 착용")]
    private bool m_WearSuit = false; // 실험복 착용

    [SerializeField] [Tooltip("보안경 착용")]
    private bool m_WearGoggle = false; // 보안경 착용

    [SerializeField] [Tooltip("장갑 착용")]
    private bool m_WearGlobe = false; // 장갑 착용

    [SerializeField] [Tooltip("마스크 착용")]
    private bool m_WearMask = false; // 마스크 착용

    /// <summary>
    /// Weighing and volume flags store only whether the amount in the trailing comment was met. The
    /// measured value itself is not kept, so a check that needs the actual reading must get it from
    /// the code that measured it.
    /// </summary>
    [SerializeField] [Tooltip("제1인산칼륨 무게 측정")]
    private bool m_PotassiumWeight = false; // 0.0136g

    [SerializeField] [Tooltip("100mg/L 표준물질제조시 증류수 용량 측정")]
    private bool m_DistilledWaterVolume = false; // 250ml

    [SerializeField] [Tooltip("몰리브덴산암모늄 무게 측정")]
    private bool m_MolybdateWeight = false; // 0.125g

    [SerializeField] [Tooltip("메타바나산암모늄 무게 측정")] 
    private bool m_MetaVanadateWeight= false; // 0.023g

    [SerializeField] [Tooltip("질산 용량")]
    private bool m_STDNitricAcidVolume = false; // 125ml

    /// <summary>
    /// The hood used during standard preparation has its blower and its lamp as two flags, so
    /// switching on only one of them leaves the other false.
    /// </summary>
    [SerializeField] [Tooltip("FumeHood1 Blower")]
    private bool m_FumeHood1_Blower = false;

    [SerializeField] [Tooltip("FumeHood1 Lamp")]
    private bool m_FumeHood1_Lamp = false;

    /// <summary>
    /// The blank has only a colour-reagent flag. The 5, 10 and 15 mg/L standards each have a
    /// standard-solution flag and a colour-reagent flag, so checking one standard means reading
    /// both of its flags.
    /// </summary>
    [SerializeField] [Tooltip("blank 표준물질제조시 발색시약 용량 측정")]
    private bool m_blankColorReagentVolume= false; // 15ml

    [SerializeField] [Tooltip("5mg/L 표준물질제조시 표준용액 용량 측정")]
    private bool m_5ppmSTDVolume = false; // 5ml

    [SerializeField] [Tooltip("5mg/L 표준물질제조시 발색시약 용량 측정")]
    private bool m_5ppmColorReagentVolume = false; // 15ml

    [SerializeField] [Tooltip("10mg/L 표준물질제조시 표준용액 용량 측정")]
    private bool m_10ppmSTDVolume= false; // 10ml

    [SerializeField] [Tooltip("10mg/L 표준물질제조시 발색시약 용량 측정")]
    private bool m_10ppmColorReagentVolume= false; // 15ml

    [SerializeField] [Tooltip("15mg/L 표준물질제조시 표준용액 용량 측정")]
    private bool m_15ppmSTDVolume= false; // 15ml

    [SerializeField] [Tooltip("15mg/L 표준물질제조시 발색시약 용량 측정")]
    private bool m_15ppmColorReagentVolume= false; // 15ml

    [SerializeField] [Tooltip("제1인산암모늄 무게 측정")]
    private bool m_AmmoniumPhosphateMonobasicWeight= false; // 0.261g

    [SerializeField] [Tooltip("분석시료 질산 용량")]
    private bool m_NitricAcidVolume= false; // 5ml

    [SerializeField] [Tooltip("분석시료 염산 용량")]
    private bool m_HydrochoricAcidVolume= false; // 3ml

    /// <summary>
    /// These three have no initializer, but a C# bool field defaults to false, so they start the
    /// same as the others.
    /// </summary>
    [SerializeField] [Tooltip("FumeHood2 Blower")]
    private bool m_FumeHood2_Blower;

    [SerializeField] [Tooltip("FumeHood2 Lamp")]
    private bool m_FumeHood2_Lamp;

    [SerializeField] [Tooltip("Sample Melting")]
    private bool m_Sample_Melting;

    /// <summary>
    /// Spectrophotometer steps begin here. The wavelength flag says only whether the setting was
    /// entered correctly; the entered value is not stored.
    /// </summary>
    [SerializeField] [Tooltip("측정 파장 입력")]
    private bool m_WaveLength = false; // 400nm

    /// <summary>
    /// Index flags record whether each solution type was assigned its right cell position.
    /// m_CellIndex below covers the order of the cells as a whole, so each position and the overall
    /// sequence are graded apart.
    /// </summary>
    [SerializeField] [Tooltip("Blank 입력 Index")]
    private bool m_CellBlankIndex = false;

    [SerializeField] [Tooltip("5ppm 입력 Index")]
    private bool m_Cell5ppmIndex = false;

    [SerializeField] [Tooltip("10ppm 입력 Index")]
    private bool m_Cell10ppmIndex = false;

    [SerializeField] [Tooltip("15ppm 입력 Index")]
    private bool m_Cell15ppmIndex = false;

    [SerializeField] [Tooltip("Sample 입력 Index")]
    private bool m_CellSampleIndex = false;

    [SerializeField] [Tooltip("STC 순서별 입력")]
    private bool m_CellIndex = false;

    /// <summary>
    /// Cell flags mark whether each cell was put in, kept apart from the index flags that track
    /// where it was assigned.
    /// </summary>
    [SerializeField] [Tooltip("Blank Cell 입력")]
    private bool m_CellBlank = false;

    [SerializeField] [Tooltip("5ppm Cell 입력")]
    private bool m_Cell5ppm = false;

    [SerializeField] [Tooltip("10ppm Cell 입력")]
    private bool m_Cell10ppm = false;

    [SerializeField] [Tooltip("15ppm Cell 입력")]
    private bool m_Cell15ppm = false;

    [SerializeField] [Tooltip("Sample Cell 입력")]
    private bool m_CellSample = false;

    /// <summary>
    /// A single flag covers the absorbance entry; no per-cell reading is stored.
    /// </summary>
    [SerializeField] [Tooltip("Cell 입력")]
    private bool m_CellValue = false; // 0.015Abs

    /// <summary>
    /// Clean-up flags checked when leaving the lab, one per item left on the table plus the used
    /// solutions.
    /// </summary>
    [SerializeField] [Tooltip("실험테이블 평량접시 정리")]
    private bool m_TableDishArrangement = false; // 실험테이블 평량접시 정리하지 않고 퇴실한경우

    [SerializeField] [Tooltip("실험테이블 스푼 정리")]
    private bool m_TableSpoonArrangement = false; // 실험테이블 스푼 정리하지 않고 퇴실한경우

    [SerializeField] [Tooltip("실험테이블 시약통 정리")]
    private bool m_TableSampleArrangement = false; // 실험테이블 시약통 정리하지 않고 퇴실한경우

    [SerializeField] [Tooltip("실험에 사용한 용액 폐기")]
    private bool m_LiquidArrangement = false; // 실험에 사용한 용액을 폐기하지 았고 퇴실한경우
    #endregion

    #region perf.Evaluation 
    
    // MSDS 열람
    public bool POTASSIUM_MSDS_VIEW { get => m_PotassiumMSDSView; set => m_PotassiumMSDSView = value; } // 1
    /// <summary>
    /// Each property forwards straight to its field, and the Inspector shows the same field, so a
    /// change made in either place is visible through the other at run time.
    /// </summary>
    public bool MOLYBDATE_MSDS_VIEW { get => m_MolybdateMSDSView; set => m_MolybdateMSDSView = value; } // 2
    public bool METAVANADATE_MSDS_VIEW { get => m_MetaVanadateMSDSView; set => m_MetaVanadateMSDSView = value; } // 3
    public bool NITRICACID_MSDS_VIEW { get => m_NitricAcidMSDSView; set => m_NitricAcidMSDSView = value; } // 4
    public bool HYDROCHORICACID_MSDS_VIEW { get => m_HydrochoricAcidMSDSView; set => m_HydrochoricAcidMSDSView = value; } // 5
    public bool ACETONE_MSDS_VIEW { get => m_AcetoneMSDSView; set => m_AcetoneMSDSView = value; } // 6
    public bool MONOAMMONIUMPHOSPHATE_MSDS_VIEW { get => m_AmmoniumPhosphateMonobasicMSDSView; set => m_AmmoniumPhosphateMonobasicMSDSView = value; } // 7
    /// <summary>
    /// This property and the next one read and write the large nitric acid container flag and the
    /// large hydrochloric acid container flag respectively.
    /// </summary>
    public bool NITRICACIDGROUP_ACETONE_MSDS_VIEW { get => m_NitricAcidGroupMSDSView; set => m_NitricAcidGroupMSDSView = value; } // 8
    public bool HYDROCHORICACIDGROUP_ACETONE_MSDS_VIEW { get => m_HydrochoricAcidGroupMSDSView; set => m_HydrochoricAcidGroupMSDSView = value; } // 9

    // 실험도구 정리
    public bool CRACK_FLASK_DISCARD { get => m_CreakFlaskDiscard; set => m_CreakFlaskDiscard = value; }
    /// <summary>
    /// The discard flags and the counter are independent. A correct discard after earlier mistakes
    /// sets the flag but leaves the count as it was.
    /// </summary>
    public bool CRACK_BEAKER_DISCARD { get => m_CreakBeakerDiscard; set => m_CreakBeakerDiscard = value; }
    public int MISSING_DISCARD_COUNT { get => m_MissingDiscardCount; set => m_MissingDiscardCount = value; }   // 제1파손폐기물 & 제2파손폐기물
    public bool SAFETY_TOOL_CONFIRM { get => m_SafetyToolConfirm; set => m_SafetyToolConfirm = value; }   // 보안경,장갑,실험복,마스크 리스트 확인
    public bool BEAKER_ARRANGEMENT { get => m_BeakerArrangement; set => m_BeakerArrangement = value; }   // Beaker 도구정리
    public bool FLASK_ARRANGEMENT { get => m_FlaskArrangement; set => m_FlaskArrangement = value; }  // Flask 도구정리
    public bool DISH_ARRANGEMENT { get => m_DishArrangement; set => m_DishArrangement = value; }  // WeightDish 도구정리 준비
    public bool DOOR_OPEN { get => m_DoorOpen; set => m_DoorOpen = value; } // 입실시 실험실 문 오픈
    public bool WEAR_SUIT { get => m_WearSuit; set => m_WearSuit = value; } // 입실시 실험복 착용
    public bool WEAR_GOGGLE { get => m_WearGoggle; set => m_WearGoggle = value; } // 입실시 보안경 착용
    public bool WEAR_GLOBE { get => m_WearGlobe; set => m_WearGlobe = value; } // 입실시 장갑 착용
    public bool WEAR_MASK { get => m_WearMask; set => m_WearMask = value; } // 입실시 마스크 착용

    // 표준시약제조
    public bool POTASSIUM_WEIGHT { get => m_PotassiumWeight; set => m_PotassiumWeight = value; } // 0.0136g
    /// <summary>
    /// A setter that is never called leaves its step false, so a skipped step and a wrong one look
    /// the same to any reader.
    /// </summary>
    public bool DISTILLEDWATER_VOLUME { get => m_DistilledWaterVolume; set => m_DistilledWaterVolume = value; } // 250ml
    public bool MOLYBDATE_WEIGHT { get => m_MolybdateWeight; set => m_MolybdateWeight = value; } // 0.125g
    public bool METAVANADATE_WEIGHT { get => m_MetaVanadateWeight; set => m_MetaVanadateWeight = value; } // 0.023g
    public bool STD_NITRICACID_VOLUME { get => m_STDNitricAcidVolume; set => m_STDNitricAcidVolume = value; } // 125ml
    /// <summary>
    /// FUMEHOOD1_ properties belong to standard preparation and FUMEHOOD2_ properties to sample
    /// pretreatment, so code switching a hood on must pick the number matching the current step.
    /// </summary>
    public bool FUMEHOOD1_BLOWER { get => m_FumeHood1_Blower; set => m_FumeHood1_Blower = value; } // FumeHood Blower
    public bool FUMEHOOD1_LAMP { get => m_FumeHood1_Lamp; set => m_FumeHood1_Lamp = value; } // FumeHood Lamp
    public bool COLORREAGENT_BLANK_VOLUME { get => m_blankColorReagentVolume; set => m_blankColorReagentVolume = value; } // 15ml

    // 검량선 표준물질제조
    public bool STD_5PPM_VOLUME { get => m_5ppmSTDVolume; set => m_5ppmSTDVolume = value;  } // 5ml
    /// <summary>
    /// Each concentration's standard-solution and colour-reagent properties sit next to each other
    /// here, in the same 5, 10, 15 order as their fields.
    /// </summary>
    public bool COLORREAGENT_5PPM_VOLUME { get => m_5ppmColorReagentVolume; set => m_5ppmColorReagentVolume = value; } // 15ml
    public bool STD_10PPM_VOLUME { get => m_10ppmSTDVolume; set => m_10ppmSTDVolume = value; } // 10ml
    public bool COLORREAGENT_10PPM_VOLUME { get => m_10ppmColorReagentVolume; set => m_10ppmColorReagentVolume = value; } // 15ml
    public bool STD_15PPM_VOLUME { get => m_15ppmSTDVolume; set => m_15ppmSTDVolume = value; } // 15ml
    public bool COLORREAGENT_15PPM_VOLUME { get => m_15ppmColorReagentVolume; set => m_15ppmColorReagentVolume = value; } // 15ml

    // 분석시료 전처리
    public bool MONOAMMONIUMPHOSPHATE_WEIGHT { get => m_AmmoniumPhosphateMonobasicWeight; set => m_AmmoniumPhosphateMonobasicWeight = value; } // 0.261g
    /// <summary>
    /// Pretreatment acid volumes are separate from STD_NITRICACID_VOLUME above, which belongs to
    /// standard preparation.
    /// </summary>
    public bool NITRICACID_VOLUME { get => m_NitricAcidVolume; set => m_NitricAcidVolume = value; } // 5ml
    public bool HYDROCHORICACID_VOLUME { get => m_HydrochoricAcidVolume; set => m_HydrochoricAcidVolume = value; } // 3ml
    public bool FUMEHOOD2_BLOWER { get => m_FumeHood2_Blower; set => m_FumeHood2_Blower = value; } // FumeHood Blower
    public bool FUMEHOOD2_LAMP { get => m_FumeHood2_Lamp; set => m_FumeHood2_Lamp = value; } // FumeHood Lamp
    /// <summary>
    /// This is the only pretreatment flag with no target amount; it records only that the step
    /// happened.
    /// </summary>
    public bool SAMPLE_MELTING { get => m_Sample_Melting; set => m_Sample_Melting = value; } // Sample Melting

    // 질산염의 정량: 자외선/가시선 분광 광도계
    public bool WAVE_LENGTH { get => m_WaveLength; set => m_WaveLength = value; }    // 400nm
    /// <summary>
    /// Each index property maps one solution type to its own field, so grading a single position
    /// never touches CELL_INDEX.
    /// </summary>
    public bool CELL_BLANK_INDEX { get => m_CellBlankIndex; set => m_CellBlankIndex = value; } // CellBlankIndex
    public bool CELL_5PPM_INDEX { get => m_Cell5ppmIndex; set => m_Cell5ppmIndex = value; } // Cell5ppmIndex
    public bool CELL_10PPM_INDEX { get => m_Cell10ppmIndex; set => m_Cell10ppmIndex = value; } // Cell10ppmIndex
    public bool CELL_15PPM_INDEX { get => m_Cell15ppmIndex; set => m_Cell15ppmIndex = value; } // Cell15ppmIndex
    public bool CELL_SAMPLE_INDEX { get => m_CellSampleIndex; set => m_CellSampleIndex = value; } // CellSampleIndex
    /// <summary>
    /// This property holds the sorting of the cells as a whole in one flag, separate from the
    /// per-type index properties above.
    /// </summary>
    public bool CELL_INDEX { get => m_CellIndex; set => m_CellIndex = value; } // Cell1, Cell2, Cell3, Cell4 Sort
    public bool CELL_BLANK { get => m_CellBlank; set => m_CellBlank = value; } // blank cell
    public bool CELL_5PPM { get => m_Cell5ppm; set => m_Cell5ppm = value; } // 5ppm cell
    public bool CELL_10PPM { get => m_Cell10ppm; set => m_Cell10ppm = value; } // 10ppm cell
    public bool CELL_15PPM { get => m_Cell15ppm; set => m_Cell15ppm = value; } // 15ppm cell
    public bool CELL_SAMPLE { get => m_CellSample; set => m_CellSample = value; } // Sample cell
    /// <summary>
    /// As with the other properties, a write here has no effect beyond the field, so any score
    /// update must come from the code that reads it.
    /// </summary>
    public bool CELL_VALUE { get => m_CellValue; set => m_CellValue = value; } // CellValue


    // 실험 마무리
    public bool TABLE_DISH_ARRANGEMENT { get => m_TableDishArrangement; set => m_TableDishArrangement = value; } // 실험테이블 평량접시 정리
    /// <summary>
    /// The exit properties are plain flags too. Reading them before the trainee leaves gives
    /// whatever state was last written.
    /// </summary>
    public bool TABLE_SPOON_ARRANGEMENT { get => m_TableSpoonArrangement; set => m_TableSpoonArrangement = value; } // 실험테이블 스푼 정리
    public bool TABLE_SAMPLE_ARRANGEMENT { get => m_TableSampleArrangement; set => m_TableSampleArrangement = value; } // 실험테이블 시약통 정리
    public bool LIQUID_ARRANGEMENT { get => m_LiquidArrangement; set => m_LiquidArrangement = value; } // 실험에 사용한 용액 폐기
    #endregion
}
