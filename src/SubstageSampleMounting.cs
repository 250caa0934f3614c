using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Pixelplacement;
using HighlightingSystem;
using LiquidVolumeFX;

public partial class SubstageSampleMounting : MonoBehaviour
{
    private Vector3 m_OriginSpoidPosition, m_Origin5ppmSpoidPosition, m_Origin10ppmSpoidPosition, m_Origin15ppmSpoidPosition, m_OriginSampleSpoidPosition;

    /// <summary>
    /// Used as the cuvette fill time, so a cuvette reaches 3 mL in 1 s.
    /// </summary>
    private const float m_DefaultTransitionTime = 1.0f;
    private const float DEFAULT_MOVE_TIME = 1.5f;            //카메라 및 피펫 이동 시간


    private const float MAX_HIGHLIGHT_TIME = 2.0f;            //마우스 오버 하이라이팅 유지 시간
    private const float MAX_ROTATION_TIME = 2.0f;            //오브젝트 회전 시간

    const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 4.0f;      //프로텍션 용액을 130mL까지 4초에 걸쳐서 채움
    const float FILL_SECONDLEVEL_MASSFLASK_TIME = 1.0f;    //프로텍션 용액을 130mL부터 250mL까지 1초에 걸쳐서 채움

    const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2.0f;    //일반적인 LiquidVolume 채워짐 상태 변화 시간 

    /// <summary>
    /// The level is a fraction of the mesh height. 0.4500 is the 0 mL mark, so 130 mL (0.6352) and
    /// 250 mL (0.7565) are not proportional to volume.
    /// </summary>
    const float FILL_FLASK250_ZERO_LEVEL = 0.4500f;          //250 mL 공용 플라스크 0%
    const float FILL_FLASK250_TARGET_LEVEL = 0.6352f;        //250 mL 공용 플라스크 130mL
    const float FILL_FLASK250_TARGET100_LEVEL = 0.6332f;     //250 mL 공용 플라스크 100mL
    const float FILL_FLASK250_FULL_LEVEL = 0.7565f;          //250 mL 공용 플라스크 250mL = 75.650%

    const float FILL_CELL_ZERO_LEVEL = 0.00f;                //10mm cell 0%
    /// <summary>
    /// 3 mL in the 10 mm cell is drawn at 67% of its height.
    /// </summary>
    const float FILL_CELL_TARGET_LEVEL = 0.6700f;            //10mm cell Target 3mL = 67.0%
    const float FILL_CELL_FULL_LEVEL = 1.00f;                //10mm cell full 

    const float MAX_LIQUIDVOLUME_TURBULENCE = 0.30f;         //LiquidVolume 출렁거림 Amplitude 최대
    const float MIN_LIQUIDVOLUME_TURBULENCE = 0.10f;         //LiquidVolume 출렁거림 Amplitude 최소

    float m_LaboratoryScaleFactor;


    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_GlasswareGroup04;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;
    public GameObject m_UVVISGroup;
    public GameObject m_UVVIS;
    public GameObject m_UVVIS_Cover;
    public GameObject m_UVVISMonitor;
    public GameObject m_FTIR;
    public GameObject m_FTIRMonitor;
    public GameObject m_AAS;
    public GameObject m_AASMonitor;
    public GameObject m_UVVIS_Monitor_Canvas;

    public GameObject m_Spoid;
    public GameObject m_SpoidEmitter;
    public GameObject m_Spoid_5ppm;
    public GameObject m_Spoid5ppmEmitter;
    public GameObject m_Spoid_10ppm;
    public GameObject m_Spoid10ppmEmitter;
    public GameObject m_Spoid_15ppm;
    public GameObject m_Spoid15ppmEmitter;
    public GameObject m_Spoid_sample;
    public GameObject m_SpoidSampleEmitter;

    public GameObject m_Spoid_0ppm_WiperObj;
    public GameObject m_Spoid_5ppm_WiperObj;
    public GameObject m_Spoid_10ppm_WiperObj;
    public GameObject m_Spoid_15ppm_WiperObj;
    public GameObject m_Spoid_sample_WiperObj;


    public GameObject m_ErlenmeyerFlaskBlank;
    public GameObject m_ErlenmeyerFlaskBlank_Cap;
    public GameObject m_ErlenmeyerFlask5ppm;
    public GameObject m_ErlenmeyerFlask5ppm_Cap;
    public GameObject m_ErlenmeyerFlask10ppm;
    public GameObject m_ErlenmeyerFlask10ppm_Cap;
    public GameObject m_ErlenmeyerFlask15ppm;
    public GameObject m_ErlenmeyerFlask15ppm_Cap;
    public GameObject m_ErlenmeyerFlaskSample;
    public GameObject m_ErlenmeyerFlaskSample_Cap;

    public GameObject m_CuvetteBlank;
    public GameObject m_CuvetteWarningMessageBoxObj;
    public GameObject m_Cuvette5ppm;
    public GameObject m_Cuvette10ppm;
    public GameObject m_Cuvette15ppm;
    public GameObject m_CuvetteSample;


    public GameObject m_CellHolderBlank;
    public GameObject m_CellHolder5ppm;
    public GameObject m_CellHolder10ppm;
    public GameObject m_CellHolder15ppm;
    public GameObject m_CellHolderSample;

    public LiquidVolume m_ErlenmeyerFlaskBlankLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlask5ppmLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlask10ppmLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlask15ppmLiquidVolume;
    public LiquidVolume m_ErlenmeyerFlaskSampleLiquidVolume;

    public LiquidVolume m_CuvetteBlankLiquidVolume;
    public LiquidVolume m_Cuvette5ppmLiquidVolume;
    public LiquidVolume m_Cuvette10ppmLiquidVolume;
    public LiquidVolume m_Cuvette15ppmLiquidVolume;
    public LiquidVolume m_CuvetteSampleLiquidVolume;


    public GameObject m_GloveHandCuvetteBlank;
    public GameObject m_GloveHandCuvette5ppm;
    public GameObject m_GloveHandCuvette10ppm;
    public GameObject m_GloveHandCuvette15ppm;
    public GameObject m_GloveHandCuvetteSample;

    public GameObject m_MoveCameraUVVISZoomObj;
    public GameObject m_MoveCameraUVVISObj;
    public GameObject m_MoveCameraCuvetteUsageObj;
    public GameObject m_MainCameraObj;

    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;



    public Spline m_OpenErlenmeyerFlaskBlankCapSpline;
    public Spline m_OpenErlenmeyerFlask5ppmCapSpline;
    public Spline m_OpenErlenmeyerFlask10ppmCapSpline;
    public Spline m_OpenErlenmeyerFlask15ppmCapSpline;
    public Spline m_OpenErlenmeyerFlaskSampleCapSpline;

    public Spline m_SpoidSpline;
    public Spline m_CuvetteBlankSpline;
    public Spline m_Cuvette5ppmSpline;
    public Spline m_Cuvette10ppmSpline;
    public Spline m_Cuvette15ppmSpline;
    public Spline m_CuvetteSampleSpline;








    private bool m_InteractionMode = true;

    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    private List<string> m_ObjectNameList = new List<string>();

    /// <summary>
    /// True while the spectrometer cover is open. It is flipped on each cover click.
    /// </summary>
    private bool m_CoverSate = false;
    /// <summary>
    /// Set just before a CompleteAction that should also close the story message box.
    /// CompleteAction clears it.
    /// </summary>
    private bool m_MessageBoxClose = false;

    private UnityAction m_DoneAction = null;

    private GameObject m_CurrentObj;


    public enum SampleMounting
    {
        NONE = -1,
        PREPARE_SUBSTAGE,
        OPEN_BLANK_FLASK_CAP,
        MOVE_SPOID_TO_BLANK_FLASK,
        FILL_SPOID_BY_BLANK_FLASK,
        MOVE_BLANK_TO_CUVETTE,
        OPEN_5PPM_FLASK_CAP,
        MOVE_SPOID_TO_5PPM_FLASK,
        FILL_SPOID_BY_5PPM_FLASK,
        MOVE_5PPM_TO_CUVETTE,
        OPEN_10PPM_FLASK_CAP,
        MOVE_SPOID_TO_10PPM_FLASK,
        FILL_SPOID_BY_10PPM_FLASK,
        MOVE_10PPM_TO_CUVETTE,
        OPEN_15PPM_FLASK_CAP,
        MOVE_SPOID_TO_15PPM_FLASK,
        FILL_SPOID_BY_15PPM_FLASK,
        MOVE_15PPM_TO_CUVETTE,
        OPEN_SAMPLE_FLASK_CAP,
        MOVE_SPOID_TO_SAMPLE_FLASK,
        FILL_SPOID_BY_SAMPLE_FLASK,
        MOVE_SAMPLE_TO_CUVETTE,
        OPEN_SPECTROMETER_COVER,
        MOVE_BLANK_CUVETTE_TO_SPECTROMETER,
        MOVE_5PPM_CUVETTE_TO_SPECTROMETER,
        MOVE_10PPM_CUVETTE_TO_SPECTROMETER,
        MOVE_15PPM_CUVETTE_TO_SPECTROMETER,
        MOVE_SAMPLE_CUVETTE_TO_SPECTROMETER,
        CLOSE_SPECTROMETER_COVER,
        FINALIZE_SUBSTAGE,
    }

    private SampleMounting m_State;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Sets up the step: shows the UV-Vis devices, flasks and cuvettes, hides the FTIR, snapshots
    /// transforms for FinalizeSubstage, resets liquid levels and colours, disables the other lab
    /// groups and hooks the warning button. It must run before any step, since the spoid origins
    /// are captured here.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(SampleMounting.PREPARE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;

        ///////////////////////////////////////////////////////////////////
        //                     GameObject 처리                           //
        ///////////////////////////////////////////////////////////////////
        if (m_FTIR.activeSelf == true)
        {
            m_FTIR.SetActive(false);
        }
        if (m_FTIRMonitor.activeSelf == true)
        {
            m_FTIRMonitor.SetActive(false);
        }

        if (m_UVVIS.activeSelf == false)
        {
            m_UVVIS.SetActive(true);
        }
        if (m_UVVISMonitor.activeSelf == false)
        {
            m_UVVISMonitor.SetActive(true);
        }


        if (m_ErlenmeyerFlaskBlank.activeSelf == false)
        {
            m_ErlenmeyerFlaskBlank.SetActive(true);
        }

        if (m_ErlenmeyerFlask5ppm.activeSelf == false)
        {
            m_ErlenmeyerFlask5ppm.SetActive(true);
        }

        if (m_ErlenmeyerFlask10ppm.activeSelf == false)
        {
            m_ErlenmeyerFlask10ppm.SetActive(true);
        }

        if (m_ErlenmeyerFlask15ppm.activeSelf == false)
        {
            m_ErlenmeyerFlask15ppm.SetActive(true);
        }

        if (m_ErlenmeyerFlaskSample.activeSelf == false)
        {
            m_ErlenmeyerFlaskSample.SetActive(true);
        }


        if (m_UVVISGroup.activeSelf == false)
        {
            m_UVVISGroup.SetActive(true);
        }


        if (m_UVVIS_Monitor_Canvas.activeSelf == true)
        {
            m_UVVIS_Monitor_Canvas.SetActive(false);
        }

        if (m_CuvetteBlank.activeSelf == false)
        {
            m_CuvetteBlank.SetActive(true);
        }


        if (m_CuvetteWarningMessageBoxObj.activeSelf == true)
        {
            m_CuvetteWarningMessageBoxObj.SetActive(false);
        }

        if (m_Cuvette5ppm.activeSelf == false)
        {
            m_Cuvette5ppm.SetActive(true);
        }

        if (m_Cuvette10ppm.activeSelf == false)
        {
            m_Cuvette10ppm.SetActive(true);
        }

        if (m_Cuvette15ppm.activeSelf == false)
        {
            m_Cuvette15ppm.SetActive(true);
        }

        if (m_CuvetteSample.activeSelf == false)
        {
            m_CuvetteSample.SetActive(true);
        }

        if (m_GloveHandCuvetteBlank.activeSelf == false)
        {
            m_GloveHandCuvetteBlank.SetActive(false);
        }
        if (m_GloveHandCuvette5ppm.activeSelf == true)
        {
            m_GloveHandCuvette5ppm.SetActive(false);
        }
        if (m_GloveHandCuvette10ppm.activeSelf == true)
        {
            m_GloveHandCuvette10ppm.SetActive(false);
        }
        if (m_GloveHandCuvette15ppm.activeSelf == true)
        {
            m_GloveHandCuvette15ppm.SetActive(false);
        }
        if (m_GloveHandCuvetteSample.activeSelf == true)
        {
            m_GloveHandCuvetteSample.SetActive(false);
        }



        /////////////////////////////////////////////////////////////////
        //                     초기상태 저장                            //
        /////////////////////////////////////////////////////////////////
        m_OriginTransformList.Add(new ObjectOriginTransform(m_UVVIS_Cover, m_UVVIS_Cover.transform.position, m_UVVIS_Cover.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskBlank, m_ErlenmeyerFlaskBlank.transform.position, m_ErlenmeyerFlaskBlank.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskBlank_Cap, m_ErlenmeyerFlaskBlank_Cap.transform.position, m_ErlenmeyerFlaskBlank_Cap.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask5ppm, m_ErlenmeyerFlask5ppm.transform.position, m_ErlenmeyerFlask5ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask5ppm_Cap, m_ErlenmeyerFlask5ppm_Cap.transform.position, m_ErlenmeyerFlask5ppm_Cap.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask10ppm, m_ErlenmeyerFlask10ppm.transform.position, m_ErlenmeyerFlask10ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask10ppm_Cap, m_ErlenmeyerFlask10ppm_Cap.transform.position, m_ErlenmeyerFlask10ppm_Cap.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask15ppm, m_ErlenmeyerFlask15ppm.transform.position, m_ErlenmeyerFlask15ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlask15ppm_Cap, m_ErlenmeyerFlask15ppm_Cap.transform.position, m_ErlenmeyerFlask15ppm_Cap.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskSample, m_ErlenmeyerFlaskSample.transform.position, m_ErlenmeyerFlaskSample.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_ErlenmeyerFlaskSample_Cap, m_ErlenmeyerFlaskSample_Cap.transform.position, m_ErlenmeyerFlaskSample_Cap.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_CuvetteBlank, m_CuvetteBlank.transform.position, m_CuvetteBlank.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Cuvette5ppm, m_Cuvette5ppm.transform.position, m_Cuvette5ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Cuvette10ppm, m_Cuvette10ppm.transform.position, m_Cuvette10ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Cuvette15ppm, m_Cuvette15ppm.transform.position, m_Cuvette15ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_CuvetteSample, m_CuvetteSample.transform.position, m_CuvetteSample.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid, m_Spoid.transform.position, m_Spoid.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_5ppm, m_Spoid_5ppm.transform.position, m_Spoid_5ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_10ppm, m_Spoid_10ppm.transform.position, m_Spoid_10ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_15ppm, m_Spoid_15ppm.transform.position, m_Spoid_15ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_sample, m_Spoid_sample.transform.position, m_Spoid_sample.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_GloveHandCuvetteBlank, m_GloveHandCuvetteBlank.transform.position, m_GloveHandCuvetteBlank.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_GloveHandCuvette5ppm, m_GloveHandCuvette5ppm.transform.position, m_GloveHandCuvette5ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_GloveHandCuvette10ppm, m_GloveHandCuvette10ppm.transform.position, m_GloveHandCuvette10ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_GloveHandCuvette15ppm, m_GloveHandCuvette15ppm.transform.position, m_GloveHandCuvette15ppm.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_GloveHandCuvetteSample, m_GloveHandCuvetteSample.transform.position, m_GloveHandCuvetteSample.transform.eulerAngles));



        /////////////////////////////////////////////////////////////////
        //                      Liquid Volume                          //
        /////////////////////////////////////////////////////////////////
        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.11764706f);       //30

        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.15686275f);      //40

        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.19607843f);      //50

        m_ErlenmeyerFlaskSampleLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlaskSampleLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.078431375f);     //20

        m_CuvetteBlankLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_CuvetteBlankLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

        m_Cuvette5ppmLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_Cuvette5ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.11764706f);               //30

        m_Cuvette10ppmLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_Cuvette10ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.15686275f);              //40

        m_Cuvette15ppmLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_Cuvette15ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.19607843f);              //50

        m_CuvetteSampleLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_CuvetteSampleLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.078431375f);            //20


        // Turns off colliders and drag on the unrelated lab groups so that only the highlighted
        // objects in this step take input.
        EnableExperimentalInstrument(false);
        ////////////////////////////////////////////////////////////////////
        //                     스포이드 현재 위치 확인                   //
        ////////////////////////////////////////////////////////////////////
        m_OriginSpoidPosition = m_Spoid.transform.position;
        m_Origin5ppmSpoidPosition = m_Spoid_5ppm.transform.position;
        m_Origin10ppmSpoidPosition = m_Spoid_10ppm.transform.position;
        m_Origin15ppmSpoidPosition = m_Spoid_15ppm.transform.position;
        m_OriginSampleSpoidPosition = m_Spoid_sample.transform.position;


        //////////////////////////////////////////////////////////////////////
        //              메시지 윈도우 버튼 클릭 이벤트 처리                     //
        //////////////////////////////////////////////////////////////////////
        Button MessageButton = m_MessageButtonObj.GetComponent<Button>();
        // Added here and removed in FinalizeSubstage, so the two methods must stay paired or the
        // listener stacks up.
        MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Ends the step: puts snapshotted objects back, stops coroutines and tweens, clears
    /// highlights, resets the liquids and hides the cuvettes, glove hands and UV-Vis group.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(SampleMounting.FINALIZE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;

        //////////////////////////////////////////////////////////////////////
        //                      초기상태로 복원하기                          //
        //////////////////////////////////////////////////////////////////////
        foreach (ObjectOriginTransform t in m_OriginTransformList)
        {
            t.Object.transform.position = t.Position;
            t.Object.transform.eulerAngles = t.EulerAngle;
        }

        // Stops RotateObj, AnimateLiquidVolume and DelayCameraMove, so no pending step fires after
        // finalizing.
        StopAllCoroutines();

        // StopAll leaves the running tweens where the restore above put them; finishing them would
        // carry the objects to their spline ends.
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();


        m_ErlenmeyerFlaskBlankLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlaskBlankLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

        m_ErlenmeyerFlask5ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask5ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.11764706f);       //30

        m_ErlenmeyerFlask10ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask10ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.15686275f);      //40

        m_ErlenmeyerFlask15ppmLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlask15ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.19607843f);      //50

        m_ErlenmeyerFlaskSampleLiquidVolume.level = FILL_FLASK250_TARGET100_LEVEL;
        m_ErlenmeyerFlaskSampleLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.078431375f);     //20

        m_CuvetteBlankLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_CuvetteBlankLiquidVolume.liquidColor1 = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);

        m_Cuvette5ppmLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_Cuvette5ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.11764706f);               //30

        m_Cuvette10ppmLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_Cuvette10ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.15686275f);              //40

        m_Cuvette15ppmLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_Cuvette15ppmLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.19607843f);              //50

        m_CuvetteSampleLiquidVolume.level = FILL_CELL_ZERO_LEVEL;
        m_CuvetteSampleLiquidVolume.liquidColor1 = new Color(1.0f, 1.0f, 0.0f, 0.078431375f);            //20


        if (m_CuvetteBlank.activeSelf == true)
        {
            m_CuvetteBlank.SetActive(false);
        }


        if (m_CuvetteWarningMessageBoxObj.activeSelf == true)
        {
            m_CuvetteWarningMessageBoxObj.SetActive(false);
        }

        if (m_Cuvette5ppm.activeSelf == true)
        {
            m_Cuvette5ppm.SetActive(false);
        }

        if (m_Cuvette10ppm.activeSelf == true)
        {
            m_Cuvette10ppm.SetActive(false);
        }

        if (m_Cuvette15ppm.activeSelf == true)
        {
            m_Cuvette15ppm.SetActive(false);
        }

        if (m_CuvetteSample.activeSelf == true)
        {
            m_CuvetteSample.SetActive(false);
        }

        if (m_GloveHandCuvetteBlank.activeSelf == true)
        {
            m_GloveHandCuvetteBlank.SetActive(false);
        }
        if (m_GloveHandCuvette5ppm.activeSelf == true)
        {
            m_GloveHandCuvette5ppm.SetActive(false);
        }
        if (m_GloveHandCuvette10ppm.activeSelf == true)
        {
            m_GloveHandCuvette10ppm.SetActive(false);
        }
        if (m_GloveHandCuvette15ppm.activeSelf == true)
        {
            m_GloveHandCuvette15ppm.SetActive(false);
        }
        if (m_GloveHandCuvetteSample.activeSelf == true)
        {
            m_GloveHandCuvetteSample.SetActive(false);
        }


        if (m_UVVISGroup.activeSelf == true)
        {
            m_UVVISGroup.SetActive(false);
        }


        if (m_UVVIS_Monitor_Canvas.activeSelf == true)
        {
            m_UVVIS_Monitor_Canvas.SetActive(false);
        }

        /////////////////////////////////////////////////////////////////////////
        //                  메시지 윈도우 버튼 이벤트 제거                         //
        /////////////////////////////////////////////////////////////////////////
        Button MessageButton = m_MessageButtonObj.GetComponent<Button>();
        MessageButton.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }



    public void OpenBlankFlaskCap()
    {
        SetStageStatus(SampleMounting.OPEN_BLANK_FLASK_CAP);
        HighlightObj(m_Spoid, true, CompleteHighLight);
    }

    public void MoveSpoidToBlankFlask()
    {
        SetStageStatus(SampleMounting.MOVE_SPOID_TO_BLANK_FLASK);
    }

    public void FillSpoidByBlankFlask()
    {
        SetStageStatus(SampleMounting.FILL_SPOID_BY_BLANK_FLASK);
        HighlightObj(m_Spoid, true, CompleteHighLight);
    }

    public void MoveBlankToCuvette()
    {
        SetStageStatus(SampleMounting.MOVE_BLANK_TO_CUVETTE);

        HighlightObj(m_Spoid, true, CompleteHighLight);
    }


    public void Open5ppmFlaskCap()
    {
        SetStageStatus(SampleMounting.OPEN_5PPM_FLASK_CAP);
        HighlightObj(m_Spoid_5ppm, true, CompleteHighLight);
    }

    public void MoveSpoidTo5ppmFlask()
    {
        SetStageStatus(SampleMounting.MOVE_SPOID_TO_5PPM_FLASK);
    }

    public void FillSpoidBy5ppmFlask()
    {
        SetStageStatus(SampleMounting.FILL_SPOID_BY_5PPM_FLASK);
        HighlightObj(m_Spoid_5ppm, true, CompleteHighLight);
    }

    public void Move5ppmToCuvette()
    {
        SetStageStatus(SampleMounting.MOVE_5PPM_TO_CUVETTE);
        HighlightObj(m_Spoid_5ppm, true, CompleteHighLight);
    }


    public void Open10ppmFlaskCap()
    {
        SetStageStatus(SampleMounting.OPEN_10PPM_FLASK_CAP);
        HighlightObj(m_Spoid_10ppm, true, CompleteHighLight);
    }

    public void MoveSpoidTo10ppmFlask()
    {
        SetStageStatus(SampleMounting.MOVE_SPOID_TO_10PPM_FLASK);
    }

    public void FillSpoidBy10ppmFlask()
    {
        SetStageStatus(SampleMounting.FILL_SPOID_BY_10PPM_FLASK);
        HighlightObj(m_Spoid_10ppm, true, CompleteHighLight);
    }

    public void Move10ppmToCuvette()
    {
        SetStageStatus(SampleMounting.MOVE_10PPM_TO_CUVETTE);
        HighlightObj(m_Spoid_10ppm, true, CompleteHighLight);
    }


    public void Open15ppmFlaskCap()
    {
        SetStageStatus(SampleMounting.OPEN_15PPM_FLASK_CAP);
        HighlightObj(m_Spoid_15ppm, true, CompleteHighLight);
    }

    public void MoveSpoidTo15ppmFlask()
    {
        SetStageStatus(SampleMounting.MOVE_SPOID_TO_15PPM_FLASK);
    }

    public void FillSpoidBy15ppmFlask()
    {
        SetStageStatus(SampleMounting.FILL_SPOID_BY_15PPM_FLASK);
        HighlightObj(m_Spoid_15ppm, true, CompleteHighLight);
    }

    public void Move15ppmToCuvette()
    {
        SetStageStatus(SampleMounting.MOVE_15PPM_TO_CUVETTE);
        HighlightObj(m_Spoid_15ppm, true, CompleteHighLight);
    }


    public void OpenSampleFlaskCap()
    {
        SetStageStatus(SampleMounting.OPEN_SAMPLE_FLASK_CAP);
        HighlightObj(m_Spoid_sample, true, CompleteHighLight);
    }

    public void MoveSpoidToSampleFlask()
    {
        SetStageStatus(SampleMounting.MOVE_SPOID_TO_SAMPLE_FLASK);
    }

    public void FillSpoidBySampleFlask()
    {
        SetStageStatus(SampleMounting.FILL_SPOID_BY_SAMPLE_FLASK);
        HighlightObj(m_Spoid_sample, true, CompleteHighLight);
    }

    public void MoveSampleToCuvette()
    {
        SetStageStatus(SampleMounting.MOVE_SAMPLE_TO_CUVETTE);
        HighlightObj(m_Spoid_sample, true, CompleteHighLight);
    }


    public void ViewWarningMessage()
    {
        HighlightObj(m_Spoid_sample, true, CompleteHighLight);
    }

    public void OpenSpectrometerCover()
    {
        SetStageStatus(SampleMounting.OPEN_SPECTROMETER_COVER);
        HighlightObj(m_UVVIS_Cover, true, CompleteHighLight);
    }

    public void MoveBlankCuvetteToSpectrometer()
    {
        SetStageStatus(SampleMounting.MOVE_BLANK_CUVETTE_TO_SPECTROMETER);
        HighlightObj(m_CuvetteBlank, true, CompleteHighLight);
    }

    public void Move5ppmCuvetteToSpectrometer()
    {
        SetStageStatus(SampleMounting.MOVE_5PPM_CUVETTE_TO_SPECTROMETER);
        HighlightObj(m_Cuvette5ppm, true, CompleteHighLight);
    }

    public void Move10ppmCuvetteToSpectrometer()
    {
        SetStageStatus(SampleMounting.MOVE_10PPM_CUVETTE_TO_SPECTROMETER);
        HighlightObj(m_Cuvette10ppm, true, CompleteHighLight);
    }

    public void Move15ppmCuvetteToSpectrometer()
    {
        SetStageStatus(SampleMounting.MOVE_15PPM_CUVETTE_TO_SPECTROMETER);
        HighlightObj(m_Cuvette15ppm, true, CompleteHighLight);
    }

    public void MoveSampleCuvetteToSpectrometer()
    {
        SetStageStatus(SampleMounting.MOVE_SAMPLE_CUVETTE_TO_SPECTROMETER);
        HighlightObj(m_CuvetteSample, true, CompleteHighLight);
    }

    public void CloseSpectrometerCover()
    {
        SetStageStatus(SampleMounting.CLOSE_SPECTROMETER_COVER);
        HighlightObj(m_UVVIS_Cover, true, CompleteHighLight);
    }


    ////////////////////////////////////////////////////////////////////////////////////////////////
    //                            하이라이팅 : 마우스가 오브젝트에 올라갔을 시 나타나는 효과             //
    ////////////////////////////////////////////////////////////////////////////////////////////////
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        Highlighter h = obj.GetComponent<Highlighter>();        // 하이라이터 컴포넌트를 가져옴

        h.enabled = (enable) ? true : false;

        if (enable == false)
        {
            return;
        }

        if (m_InteractionMode == true)
        {
            // Dispatch is by GameObject name, so renaming a scene object silently disables its
            // interaction.
            switch (obj.name)
            {
                case "Cuvette Blank":
                    {
                        EnableObjectsClickController(m_CuvetteBlank, true);
                        EnableObjectsMeshCollider(m_CuvetteBlank, true);
                    }
                    break;

                case "Cuvette 5ppm":
                    {
                        EnableObjectsClickController(m_Cuvette5ppm, true);
                        EnableObjectsMeshCollider(m_Cuvette5ppm, true);
                    }
                    break;

                case "Cuvette 10ppm":
                    {
                        EnableObjectsClickController(m_Cuvette10ppm, true);
                        EnableObjectsMeshCollider(m_Cuvette10ppm, true);
                    }
                    break;

                case "Cuvette 15ppm":
                    {
                        EnableObjectsClickController(m_Cuvette15ppm, true);
                        EnableObjectsMeshCollider(m_Cuvette15ppm, true);
                    }
                    break;

                case "Cuvette Sample":
                    {
                        EnableObjectsClickController(m_CuvetteSample, true);
                        EnableObjectsMeshCollider(m_CuvetteSample, true);
                    }
                    break;


                case "Spoid":
                    {
                        // A spoid gets a plain click only while its cap is to be opened, and a
                        // long press while filling from the flask or emptying into the cuvette. In
                        // other states it stays highlighted with no input.
                        switch (GetStageStatus())
                        {
                            case SampleMounting.OPEN_BLANK_FLASK_CAP:
                                {
                                    EnableObjectsClickController(m_Spoid, true);
                                    EnableObjectsMeshCollider(m_Spoid, true);
                                }
                                break;

                            case SampleMounting.FILL_SPOID_BY_BLANK_FLASK:
                            case SampleMounting.MOVE_BLANK_TO_CUVETTE:
                                {
                                    EnableObjectsLongClickController(m_Spoid, true);
                                    EnableObjectsMeshCollider(m_Spoid, true);

                                }
                                break;
                        }
                    }
                    break;

                case "Spoid 5ppm":
                    {
                        switch (GetStageStatus())
                        {
                            case SampleMounting.OPEN_5PPM_FLASK_CAP:
                                {
                                    EnableObjectsClickController(m_Spoid_5ppm, true);
                                    EnableObjectsMeshCollider(m_Spoid_5ppm, true);
                                }
                                break;

                            case SampleMounting.FILL_SPOID_BY_5PPM_FLASK:
                            case SampleMounting.MOVE_5PPM_TO_CUVETTE:
                                {
                                    EnableObjectsLongClickController(m_Spoid_5ppm, true);
                                    EnableObjectsMeshCollider(m_Spoid_5ppm, true);
                                }
                                break;
                        }
                    }
                    break;

                case "Spoid 10ppm":
                    {
                        switch (GetStageStatus())
                        {
                            case SampleMounting.OPEN_10PPM_FLASK_CAP:
                                {
                                    EnableObjectsClickController(m_Spoid_10ppm, true);
                                    EnableObjectsMeshCollider(m_Spoid_10ppm, true);
                                }
                                break;

                            case SampleMounting.FILL_SPOID_BY_10PPM_FLASK:
                            case SampleMounting.MOVE_10PPM_TO_CUVETTE:
                                {
                                    EnableObjectsLongClickController(m_Spoid_10ppm, true);
                                    EnableObjectsMeshCollider(m_Spoid_10ppm, true);
                                }
                                break;
                        }
                    }
                    break;

                case "Spoid 15ppm":
                    {
                        switch (GetStageStatus())
                        {
                            case SampleMounting.OPEN_15PPM_FLASK_CAP:
                                {
                                    EnableObjectsClickController(m_Spoid_15ppm, true);
                                    EnableObjectsMeshCollider(m_Spoid_15ppm, true);
                                }
                                break;

                            case SampleMounting.FILL_SPOID_BY_15PPM_FLASK:
                            case SampleMounting.MOVE_15PPM_TO_CUVETTE:
                                {
                                    EnableObjectsLongClickController(m_Spoid_15ppm, true);
                                    EnableObjectsMeshCollider(m_Spoid_15ppm, true);
                                }
                                break;
                        }
                    }
                    break;

                case "Spoid Sample":
                    {
                        switch (GetStageStatus())
                        {
                            case SampleMounting.OPEN_SAMPLE_FLASK_CAP:
                                {
                                    EnableObjectsClickController(m_Spoid_sample, true);
                                    EnableObjectsMeshCollider(m_Spoid_sample, true);
                                }
                                break;

                            case SampleMounting.FILL_SPOID_BY_SAMPLE_FLASK:
                            case SampleMounting.MOVE_SAMPLE_TO_CUVETTE:
                                {
                                    EnableObjectsLongClickController(m_Spoid_sample, true);
                                    EnableObjectsMeshCollider(m_Spoid_sample, true);
                                }
                                break;
                        }
                    }
                    break;

                case "Optizen_UV_Cover":
                    {
                        EnableObjectsClickController(m_UVVIS_Cover, true);
                        EnableObjectsMeshCollider(m_UVVIS_Cover, true);
                    }
                    break;
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////
    //                         마우스 올리기 Callback                                    //
    //////////////////////////////////////////////////////////////////////////////////////
    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }







    /// <summary>
    /// Registers a one-shot completion handler. CompleteAction clears it after calling, and a later
    /// call replaces an earlier one that has not fired.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }


    /// <summary>
    /// The transition time is set on the shared camera director before the move, so it applies to
    /// this move and later ones until it is changed.
    /// </summary>
    private void MoveCamera(GameObject obj, float translateTime)
    {
        SingleSceneObject<GCameraDirector>.G.m_TransitionTime = translateTime;


        SingleSceneObject<GCameraDirector>.G.ShootLocation = obj.transform;
        SingleSceneObject<GCameraDirector>.G.SetMoveMode(MoveControlMode.LOOK_AT);
        SingleSceneObject<GCameraDirector>.G.MoveToShootLocation(CompleteCameraMove);
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Continues the blank cuvette move after the usage notice is closed, mirroring the other
    /// cuvette cases in OnClickEvent.
    /// </summary>
    public void OnClickCuvetteUsageCloseButton()
    {
        m_CuvetteWarningMessageBoxObj.SetActive(false);

        m_GloveHandCuvetteBlank.SetActive(true);
        Tween.Spline(m_CuvetteBlankSpline, m_CuvetteBlank.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCuvetteAction);
        StartCoroutine(RotateObj(m_CuvetteBlank, new Vector3(-90f, -90f, -90f), false, true, null));
        MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);
    }






    /// <summary>
    /// Toggles the group colliders and, for each direct child, the drag and collider together. A
    /// child missing either component is left as it is.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> m_SampleMountList = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup };

        foreach(GameObject mountGroup in m_SampleMountList)
        {
            EnableObjectsMeshCollider(mountGroup, enable);


            for (int i = 0; i < mountGroup.transform.childCount; i++)
            {
                GameObject groupChild = mountGroup.transform.GetChild(i).gameObject;

                ObjectDragControl objDrag = groupChild.GetComponent<ObjectDragControl>();
                MeshCollider meshCollider = groupChild.GetComponent<MeshCollider>();

                if (objDrag != null && meshCollider != null)
                {
                    objDrag.enabled = enable;
                    meshCollider.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Enabling adds a MeshCollider if there is none. Disabling only switches an existing one off
    /// and never removes it.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            if (obj.GetComponent<MeshCollider>() == null)
            {
                obj.AddComponent<MeshCollider>();
            }
            else
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
        else
        {
            if(obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }


        }
    }

    /// <summary>
    /// The click control is created on demand and told which object to report back to. Disabling
    /// destroys it immediately, so it cannot fire later in the same frame.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }
            obj.GetComponent<SubStageObjectClickControl>().SampleMountingObj = this.gameObject;
        }

        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }

        }
    }

    public void EnableObjectsLongClickController(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            if (obj.GetComponent<ObjectLongPressManager>() == null)
            {
                obj.AddComponent<ObjectLongPressManager>();
            }
            obj.GetComponent<ObjectLongPressManager>().SampleMountingObj = this.gameObject;

        }
        else
        {
            if (obj.GetComponent<ObjectLongPressManager>() != null)
            {
                DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
            }

        }
    }



    public void SetStageStatus(SampleMounting m_Value)
    {
        m_State = m_Value;
    }

    public SampleMounting GetStageStatus()
    {
        return m_State;
    }

    public void SelectObject(GameObject obj)
    {
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }

    /// <summary>
    /// A drop counts only on an object whose name contains "Table Position". Anywhere else shows
    /// the warning and keeps the drag control.
    /// </summary>
    public void CompleteDragAction(GameObject obj)
    {
        if (obj.name.Contains("Table Position") == false)
        {
            m_WarningMessageBoxObj.SetActive(true);

            Text messageText = m_MessageTextObj.GetComponent<Text>();
            messageText.text = "배치 가능한 위치가 아닙니다. 다시 이동시키세요.";
        }
        else
        {


            // Without a selected object a valid drop does nothing.
            if (GetSelectObject() == null)
            {
                return;
            }

            HighlightObj(GetSelectObject(), false, null);

            DestroyImmediate(GetSelectObject().GetComponent<SubStageObjectDragControl>());
        }
    }





    /// <summary>
    /// Handles a click on a highlighted object, dispatching by GameObject name. The names must
    /// match the scene exactly. The click component is removed at the end, so a second click does
    /// nothing until HighlightObj adds it again.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        HighlightObj(obj, false, null);

        SplineAnchor[] spoidAnchors = m_SpoidSpline.GetComponentsInChildren<SplineAnchor>();

        switch (obj.name)
        {
            case "Spoid":
                {
                    Tween.Spline(m_OpenErlenmeyerFlaskBlankCapSpline, m_ErlenmeyerFlaskBlank_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Spoid 5ppm":
                {
                    Tween.Spline(m_OpenErlenmeyerFlask5ppmCapSpline, m_ErlenmeyerFlask5ppm_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Spoid 10ppm":
                {
                    Tween.Spline(m_OpenErlenmeyerFlask10ppmCapSpline, m_ErlenmeyerFlask10ppm_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Spoid 15ppm":
                {
                    Tween.Spline(m_OpenErlenmeyerFlask15ppmCapSpline, m_ErlenmeyerFlask15ppm_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Spoid Sample":
                {
                    Tween.Spline(m_OpenErlenmeyerFlaskSampleCapSpline, m_ErlenmeyerFlaskSample_Cap.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction);
                }
                break;

            case "Optizen_UV_Cover":
                {
                    // The cover toggles on each click. True rotates it open to (-180,-90,0) and
                    // false rotates it closed to (-90,-90,0). CompleteRotation finishes the step
                    // only in the OPEN or CLOSE cover states.
                    m_CoverSate = !m_CoverSate;
                    RotateSpectrometerCoverObj(m_UVVIS_Cover, m_CoverSate);
                }
                break;


            case "Cuvette Blank":
                {
                    // The blank cuvette does not move here. It first shows a usage notice, and
                    // OnClickCuvetteUsageCloseButton starts its move.
                    m_CuvetteWarningMessageBoxObj.SetActive(true);
                    MoveCamera(m_MoveCameraCuvetteUsageObj, DEFAULT_MOVE_TIME);
                }
                break;

            case "Cuvette 5ppm":
                {
                    m_GloveHandCuvette5ppm.SetActive(true);
                    // The spline, the rotation and the camera start together and all last
                    // DEFAULT_MOVE_TIME (1.5 s), except the rotation, which takes 2.0 s.
                    // CompletedCuvetteAction starts the next timed step.
                    Tween.Spline(m_Cuvette5ppmSpline, m_Cuvette5ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCuvetteAction);
                    StartCoroutine(RotateObj(m_Cuvette5ppm, new Vector3(-90f, -90f, -45f), false, true, null));
                    MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);
                }
                break;

            case "Cuvette 10ppm":
                {
                    m_GloveHandCuvette10ppm.SetActive(true);
                    Tween.Spline(m_Cuvette10ppmSpline, m_Cuvette10ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCuvetteAction);
                    StartCoroutine(RotateObj(m_Cuvette10ppm, new Vector3(-89.98f, -90f, 0f), false, true, null));
                    MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);
                }
                break;

            case "Cuvette 15ppm":
                {
                    m_GloveHandCuvette15ppm.SetActive(true);
                    Tween.Spline(m_Cuvette15ppmSpline, m_Cuvette15ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCuvetteAction);
                    StartCoroutine(RotateObj(m_Cuvette15ppm, new Vector3(-90f, 90f, 45f), false, true, null));
                    MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);
                }
                break;

            case "Cuvette Sample":
                {
                    m_GloveHandCuvetteSample.SetActive(true);
                    Tween.Spline(m_CuvetteSampleSpline, m_CuvetteSample.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCuvetteAction);
                    StartCoroutine(RotateObj(m_CuvetteSample, new Vector3(-90f, -90f, -90f), false, true, null));
                    MoveCamera(m_MoveCameraUVVISZoomObj, DEFAULT_MOVE_TIME);
                }
                break;
        }

        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }






    /// <summary>
    /// Handles a long press whose meaning depends on the state. In FILL_* states it animates the
    /// flask level; in MOVE_*_TO_CUVETTE states it fills the cuvette from 0 to 0.67 (3 mL) over 1
    /// s. The long-press component is removed afterwards, so each press counts once. The
    /// longPressed flag is not read.
    /// </summary>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        switch (m_State)
        {
            case SampleMounting.FILL_SPOID_BY_BLANK_FLASK:
                {
                    // The flask level goes from 0.6332 (the 100 mL mark) to 0.6352 (the 130 mL
                    // mark) over 1 s.
                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskBlankLiquidVolume, FILL_FLASK250_TARGET100_LEVEL, FILL_FLASK250_TARGET_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.FILL_SPOID_BY_5PPM_FLASK:
                {
                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask5ppmLiquidVolume, FILL_FLASK250_TARGET100_LEVEL, FILL_FLASK250_TARGET_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.FILL_SPOID_BY_10PPM_FLASK:
                {
                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask10ppmLiquidVolume, FILL_FLASK250_TARGET100_LEVEL, FILL_FLASK250_TARGET_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.FILL_SPOID_BY_15PPM_FLASK:
                {
                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlask15ppmLiquidVolume, FILL_FLASK250_TARGET100_LEVEL, FILL_FLASK250_TARGET_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.FILL_SPOID_BY_SAMPLE_FLASK:
                {
                    StartCoroutine(AnimateLiquidVolume(m_ErlenmeyerFlaskSampleLiquidVolume, FILL_FLASK250_TARGET100_LEVEL, FILL_FLASK250_TARGET_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.MOVE_BLANK_TO_CUVETTE:
                {
                    StartCoroutine(AnimateLiquidVolume(m_CuvetteBlankLiquidVolume, FILL_CELL_ZERO_LEVEL, FILL_CELL_TARGET_LEVEL, m_DefaultTransitionTime, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.MOVE_5PPM_TO_CUVETTE:
                {
                    StartCoroutine(AnimateLiquidVolume(m_Cuvette5ppmLiquidVolume, FILL_CELL_ZERO_LEVEL, FILL_CELL_TARGET_LEVEL, m_DefaultTransitionTime, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.MOVE_10PPM_TO_CUVETTE:
                {
                    StartCoroutine(AnimateLiquidVolume(m_Cuvette10ppmLiquidVolume, FILL_CELL_ZERO_LEVEL, FILL_CELL_TARGET_LEVEL, m_DefaultTransitionTime, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.MOVE_15PPM_TO_CUVETTE:
                {
                    StartCoroutine(AnimateLiquidVolume(m_Cuvette15ppmLiquidVolume, FILL_CELL_ZERO_LEVEL, FILL_CELL_TARGET_LEVEL, m_DefaultTransitionTime, true, CompleteAnimateLiquidVolume));
                }
                break;

            case SampleMounting.MOVE_SAMPLE_TO_CUVETTE:
                {
                    StartCoroutine(AnimateLiquidVolume(m_CuvetteSampleLiquidVolume, FILL_CELL_ZERO_LEVEL, FILL_CELL_TARGET_LEVEL, m_DefaultTransitionTime, true, CompleteAnimateLiquidVolume));
                }
                break;
        }

        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }






    /// <summary>
    /// True tips the spoid to (-180,-90,180) and reports through CompleteRotation. False returns it
    /// to (-90,0,90) with no callback.
    /// </summary>
    private void RotateSpoidObj(GameObject obj, bool rotating)
    {
        if (rotating == true)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-180f, -90f, 180f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, 0f, 90f), false, rotating, CompleteRotation));
        }
    }

    private void RotateSpectrometerCoverObj(GameObject obj, bool rotating)
    {
        if (rotating == true)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-180f, -90f, 0f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90f, -90f, 0f), true, rotating, CompleteRotation));
        }

    }



    /// <summary>
    /// Calls back after MAX_HIGHLIGHT_TIME (2 s). The callback must be non-null.
    /// </summary>
    private IEnumerator HighlightObjForSeconds(GameObject obj, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }


    /// <summary>
    /// Eases by lerping from the object's current rotation toward the target with a growing
    /// fraction, so it moves fast at first and slows down. Quaternion.Lerp clamps the fraction at
    /// 1, so the last frame lands exactly on endPos. The callback runs only when state is true, so
    /// callers that pass false may pass a null callback.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, System.Action<GameObject, bool> callback)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;

            // Feeding back the current rotation compounds the blend. At 60 fps the first frame
            // covers about 0.0083 of the remaining arc, and from about 2.0 s on the fraction is at
            // least 1, which snaps to the target.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);

            yield return null;
        }

        if (state == true)
        {
            callback(obj, rotating);
        }
    }



    /// <summary>
    /// Drives either the fill level (islevel true) or turbulence2 (islevel false) from startValue
    /// to endValue over totalTime seconds. The start value overwrites whatever level was showing,
    /// and the loop runs at least one frame even if totalTime is zero or less.
    /// </summary>
    private IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, System.Action callback)
    {
        float elapsedTime = 0.0f;
        float easeValue;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;

            // Vector3.Lerp clamps its fraction, so an elapsedTime past totalTime still yields
            // exactly endValue. For example, 0.6332 to 0.6352 over 1 s is 0.6342 at 0.5 s.
            easeValue = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), elapsedTime / totalTime).x;

            if (islevel == true)
            {
                liquidVolume.level = easeValue;
            }
            else
            {
                liquidVolume.turbulence2 = easeValue;
            }

            yield return null;
        }

        if (callback != null)
        {
            callback();
        }
    }




    /// <summary>
    /// Runs after a cuvette reaches the spectrometer. It waits 0.5 s, moves the camera, waits
    /// elapse seconds, then starts the next cuvette. The chain is blank, 5ppm, 10ppm, 15ppm,
    /// sample, then the cover close. m_State is read twice, so a state change during the waits
    /// changes both the camera target and the next step.
    /// </summary>
    private IEnumerator DelayCameraMove(float elapse)
    {
        yield return new WaitForSeconds(0.5f);

        switch(m_State)
        {
            case SampleMounting.MOVE_BLANK_CUVETTE_TO_SPECTROMETER:
            case SampleMounting.MOVE_5PPM_CUVETTE_TO_SPECTROMETER:
            case SampleMounting.MOVE_10PPM_CUVETTE_TO_SPECTROMETER:
            case SampleMounting.MOVE_15PPM_CUVETTE_TO_SPECTROMETER:
                {
                    MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                }
                break;

            case SampleMounting.MOVE_SAMPLE_CUVETTE_TO_SPECTROMETER:
                {
                    MoveCamera(m_MoveCameraUVVISObj, DEFAULT_MOVE_TIME);
                }
                break;
        }

        yield return new WaitForSeconds(elapse);

        switch (m_State)
        {
            case SampleMounting.MOVE_BLANK_CUVETTE_TO_SPECTROMETER:
                {
                    Move5ppmCuvetteToSpectrometer();
                }
                break;

            case SampleMounting.MOVE_5PPM_CUVETTE_TO_SPECTROMETER:
                {
                    Move10ppmCuvetteToSpectrometer();
                }
                break;

            case SampleMounting.MOVE_10PPM_CUVETTE_TO_SPECTROMETER:
                {
                    Move15ppmCuvetteToSpectrometer();
                }
                break;

            case SampleMounting.MOVE_15PPM_CUVETTE_TO_SPECTROMETER:
                {
                    MoveSampleCuvetteToSpectrometer();
                }
                break;

            case SampleMounting.MOVE_SAMPLE_CUVETTE_TO_SPECTROMETER:
                {
                    CloseSpectrometerCover();
                }
                break;
        }
    }




    /// <summary>
    /// Spline completion for a flask cap. It advances the state from OPEN_*_FLASK_CAP to
    /// MOVE_SPOID_TO_*_FLASK before the spoid tween starts, because CompletedSpoidAction decides
    /// its next step from that state.
    /// </summary>
    private void CompletedCapAction(GameObject obj)
    {
        // All five spoids share m_SpoidSpline. Its anchors named "SpoidAnchor" and "TargetAnchor"
        // must be rewritten before every tween, and the scene names must match these strings
        // exactly.
        SplineAnchor[] spoidAnchors = m_SpoidSpline.GetComponentsInChildren<SplineAnchor>();

        switch (GetStageStatus())
        {
            case SampleMounting.OPEN_BLANK_FLASK_CAP:
                MoveSpoidToBlankFlask();

                foreach (SplineAnchor a in spoidAnchors)
                {
                    if (a.name == "SpoidAnchor")
                    {
                        a.gameObject.transform.position = m_Spoid.transform.position;
                    }

                    if (a.name == "TargetAnchor")
                    {
                        // The flask needs a child named "Position Spoid". Transform.Find returning
                        // null throws on .gameObject before the null check below is reached.
                        GameObject target_BlankFlask = m_ErlenmeyerFlaskBlank.transform.Find("Position Spoid").gameObject;

                        if (target_BlankFlask != null)
                        {
                            a.gameObject.transform.position = target_BlankFlask.transform.position;
                        }
                    }
                }

                if (m_Spoid_0ppm_WiperObj != null)
                {
                    m_Spoid_0ppm_WiperObj.SetActive(false);
                }

                // The tween and the rotation run at the same time. The rotation passes state true,
                // so CompleteRotation runs when it ends, but CompleteRotation only acts in the
                // cover states.
                Tween.Spline(m_SpoidSpline, m_Spoid.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                RotateSpoidObj(m_Spoid, true);

                break;

            case SampleMounting.OPEN_5PPM_FLASK_CAP:
                MoveSpoidTo5ppmFlask();

                foreach (SplineAnchor a in spoidAnchors)
                {
                    if (a.name == "SpoidAnchor")
                    {
                        a.gameObject.transform.position = m_Spoid_5ppm.transform.position;
                    }

                    if (a.name == "TargetAnchor")
                    {
                        GameObject target_5ppmFlask = m_ErlenmeyerFlask5ppm.transform.Find("Position Spoid").gameObject;

                        if (target_5ppmFlask != null)
                        {
                            a.gameObject.transform.position = target_5ppmFlask.transform.position;
                        }
                    }
                }

                if (m_Spoid_5ppm_WiperObj != null)
                {
                    m_Spoid_5ppm_WiperObj.SetActive(false);
                }

                Tween.Spline(m_SpoidSpline, m_Spoid_5ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                RotateSpoidObj(m_Spoid_5ppm, true);
                break;

            case SampleMounting.OPEN_10PPM_FLASK_CAP:
                MoveSpoidTo10ppmFlask();

                foreach (SplineAnchor a in spoidAnchors)
                {
                    if (a.name == "SpoidAnchor")
                    {
                        a.gameObject.transform.position = m_Spoid_10ppm.transform.position;
                    }

                    if (a.name == "TargetAnchor")
                    {
                        GameObject target_10ppmFlask = m_ErlenmeyerFlask10ppm.transform.Find("Position Spoid").gameObject;

                        if (target_10ppmFlask != null)
                        {
                            a.gameObject.transform.position = target_10ppmFlask.transform.position;
                        }

                    }
                }

                if (m_Spoid_10ppm_WiperObj != null)
                {
                    m_Spoid_10ppm_WiperObj.SetActive(false);
                }

                Tween.Spline(m_SpoidSpline, m_Spoid_10ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                RotateSpoidObj(m_Spoid_10ppm, true);
                break;

            case SampleMounting.OPEN_15PPM_FLASK_CAP:
                MoveSpoidTo15ppmFlask();

                foreach (SplineAnchor a in spoidAnchors)
                {
                    if (a.name == "SpoidAnchor")
                    {
                        a.gameObject.transform.position = m_Spoid_15ppm.transform.position;
                    }

                    if (a.name == "TargetAnchor")
                    {
                        GameObject target_15ppmFlask = m_ErlenmeyerFlask15ppm.transform.Find("Position Spoid").gameObject;

                        if (target_15ppmFlask != null)
                        {
                            a.gameObject.transform.position = target_15ppmFlask.transform.position;
                        }
                    }
                }

                if (m_Spoid_15ppm_WiperObj != null)
                {
                    m_Spoid_15ppm_WiperObj.SetActive(false);
                }

                Tween.Spline(m_SpoidSpline, m_Spoid_15ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                RotateSpoidObj(m_Spoid_15ppm, true);
                break;

            case SampleMounting.OPEN_SAMPLE_FLASK_CAP:
                MoveSpoidToSampleFlask();

                foreach (SplineAnchor a in spoidAnchors)
                {
                    if (a.name == "SpoidAnchor")
                    {
                        a.gameObject.transform.position = m_Spoid_sample.transform.position;
                    }

                    if (a.name == "TargetAnchor")
                    {
                        GameObject target_SampleFlask = m_ErlenmeyerFlaskSample.transform.Find("Position Spoid").gameObject;

                        if (target_SampleFlask != null)
                        {
                            a.gameObject.transform.position = target_SampleFlask.transform.position;
                        }
                    }
                }

                if (m_Spoid_sample_WiperObj != null)
                {
                    m_Spoid_sample_WiperObj.SetActive(false);
                }

                Tween.Spline(m_SpoidSpline, m_Spoid_sample.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                RotateSpoidObj(m_Spoid_sample, true);
                break;
        }
    }


    /// <summary>
    /// Spline completion for every spoid move. The current state picks the next step: flask, then
    /// fill, then cuvette. When the spoid is back at its origin, it restores the wiper, removes the
    /// long-press control and finishes the step.
    /// </summary>
    private void CompletedSpoidAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case SampleMounting.MOVE_SPOID_TO_BLANK_FLASK:
                FillSpoidByBlankFlask();
                break;

            case SampleMounting.MOVE_SPOID_TO_5PPM_FLASK:
                FillSpoidBy5ppmFlask();
                break;

            case SampleMounting.MOVE_SPOID_TO_10PPM_FLASK:
                FillSpoidBy10ppmFlask();
                break;

            case SampleMounting.MOVE_SPOID_TO_15PPM_FLASK:
                FillSpoidBy15ppmFlask();
                break;

            case SampleMounting.MOVE_SPOID_TO_SAMPLE_FLASK:
                FillSpoidBySampleFlask();
                break;

            case SampleMounting.FILL_SPOID_BY_BLANK_FLASK:
                MoveBlankToCuvette();
                break;

            case SampleMounting.FILL_SPOID_BY_5PPM_FLASK:
                Move5ppmToCuvette();
                break;

            case SampleMounting.FILL_SPOID_BY_10PPM_FLASK:
                Move10ppmToCuvette();
                break;

            case SampleMounting.FILL_SPOID_BY_15PPM_FLASK:
                Move15ppmToCuvette();
                break;

            case SampleMounting.FILL_SPOID_BY_SAMPLE_FLASK:
                MoveSampleToCuvette();
                break;

            case SampleMounting.MOVE_BLANK_TO_CUVETTE:
                {
                    if(m_Spoid_0ppm_WiperObj != null)
                    {
                        m_Spoid_0ppm_WiperObj.SetActive(true);
                    }

                    HighlightObj(m_Spoid, false, null);

                    if(m_Spoid.GetComponent<ObjectLongPressManager>())
                    {
                        EnableObjectsLongClickController(m_Spoid, false);
                    }

                    CompleteAction();
                }
                break;

            case SampleMounting.MOVE_5PPM_TO_CUVETTE:
                {
                    if (m_Spoid_5ppm_WiperObj != null)
                    {
                        m_Spoid_5ppm_WiperObj.SetActive(true);
                    }

                    HighlightObj(m_Spoid_5ppm, false, null);

                    if (m_Spoid_5ppm.GetComponent<ObjectLongPressManager>())
                    {
                        EnableObjectsLongClickController(m_Spoid_5ppm, false);
                    }

                    CompleteAction();
                }
                break;

            case SampleMounting.MOVE_10PPM_TO_CUVETTE:
                {
                    if (m_Spoid_10ppm_WiperObj != null)
                    {
                        m_Spoid_10ppm_WiperObj.SetActive(true);
                    }

                    HighlightObj(m_Spoid_10ppm, false, null);

                    if (m_Spoid_10ppm.GetComponent<ObjectLongPressManager>())
                    {
                        EnableObjectsLongClickController(m_Spoid_10ppm, false);
                    }

                    CompleteAction();
                }
                break;

            case SampleMounting.MOVE_15PPM_TO_CUVETTE:
                {
                    if (m_Spoid_15ppm_WiperObj != null)
                    {
                        m_Spoid_15ppm_WiperObj.SetActive(true);
                    }

                    HighlightObj(m_Spoid_15ppm, false, null);

                    if (m_Spoid_15ppm.GetComponent<ObjectLongPressManager>())
                    {
                        EnableObjectsLongClickController(m_Spoid_15ppm, false);
                    }


                    CompleteAction();
                }
                break;

            case SampleMounting.MOVE_SAMPLE_TO_CUVETTE:
                {
                    if (m_Spoid_sample_WiperObj != null)
                    {
                        m_Spoid_sample_WiperObj.SetActive(true);
                    }

                    HighlightObj(m_Spoid_sample, false, null);

                    if (m_Spoid_sample.GetComponent<ObjectLongPressManager>())
                    {
                        EnableObjectsLongClickController(m_Spoid_sample, false);
                    }


                    // Only the sample hand-off closes the story message box. The other four
                    // standard fills leave it open.
                    m_MessageBoxClose = true;
                    CompleteAction();

                }
                break;
        }
    }


    /// <summary>
    /// Hides the glove hand once the cuvette is seated, then waits 3 s plus 0.5 s before chaining
    /// to the next cuvette through DelayCameraMove.
    /// </summary>
    private void CompletedCuvetteAction(GameObject obj)
    {
        switch(GetStageStatus())
        {
            case SampleMounting.MOVE_BLANK_CUVETTE_TO_SPECTROMETER:
                {
                    if(m_GloveHandCuvetteBlank.activeSelf == true)
                    {
                        m_GloveHandCuvetteBlank.SetActive(false);
                    }
                    StartCoroutine(DelayCameraMove(3f));
                }
                break;

            case SampleMounting.MOVE_5PPM_CUVETTE_TO_SPECTROMETER:
                {
                    if(m_GloveHandCuvette5ppm.activeSelf == true)
                    {
                        m_GloveHandCuvette5ppm.SetActive(false);
                    }
                    StartCoroutine(DelayCameraMove(3f));
                }
                break;

            case SampleMounting.MOVE_10PPM_CUVETTE_TO_SPECTROMETER:
                {
                    if(m_GloveHandCuvette10ppm.activeSelf == true)
                    {
                        m_GloveHandCuvette10ppm.SetActive(false);
                    }
                    StartCoroutine(DelayCameraMove(3f));
                }
                break;

            case SampleMounting.MOVE_15PPM_CUVETTE_TO_SPECTROMETER:
                {
                    if(m_GloveHandCuvette15ppm.activeSelf == true)
                    {
                        m_GloveHandCuvette15ppm.SetActive(false);
                    }
                    StartCoroutine(DelayCameraMove(3f));
                }
                break;


            case SampleMounting.MOVE_SAMPLE_CUVETTE_TO_SPECTROMETER:
                {
                    if(m_GloveHandCuvetteSample.activeSelf == true)
                    {
                        m_GloveHandCuvetteSample.SetActive(false);
                    }
                    StartCoroutine(DelayCameraMove(3f));
                }
                break;
        }
    }


    /// <summary>
    /// Only the cover states finish the step here. The spoid tilts that also land here are ignored.
    /// </summary>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case SampleMounting.OPEN_SPECTROMETER_COVER:
                {
                    m_MessageBoxClose = true;
                    CompleteAction();
                }
                break;

            case SampleMounting.CLOSE_SPECTROMETER_COVER:
                {
                    m_MessageBoxClose = true;
                    CompleteAction();
                }
                break;

        }

    }



    /// <summary>
    /// Runs when a level animation ends. In the FILL_* states it sends the spoid from the flask to
    /// its cuvette's "Position Spoid". In the MOVE_*_TO_CUVETTE states it returns the spoid to the
    /// position captured in PrepareSubstage and turns it back upright.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        SplineAnchor[] spoidAnchors = m_SpoidSpline.GetComponentsInChildren<SplineAnchor>();

        switch (m_State)
        {
            case SampleMounting.FILL_SPOID_BY_BLANK_FLASK:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            GameObject targetObj = m_CuvetteBlank.transform.Find("Position Spoid").gameObject;

                            if (targetObj != null)
                            {
                                a.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_SpoidSpline, m_Spoid.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                }
                break;

            case SampleMounting.FILL_SPOID_BY_5PPM_FLASK:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_5ppm.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            GameObject targetObj = m_Cuvette5ppm.transform.Find("Position Spoid").gameObject;

                            if (targetObj != null)
                            {
                                a.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                    }
                    Tween.Spline(m_SpoidSpline, m_Spoid_5ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                }
                break;

            case SampleMounting.FILL_SPOID_BY_10PPM_FLASK:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_10ppm.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            GameObject targetObj = m_Cuvette10ppm.transform.Find("Position Spoid").gameObject;

                            if (targetObj != null)
                            {
                                a.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                    }
                    Tween.Spline(m_SpoidSpline, m_Spoid_10ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                }
                break;

            case SampleMounting.FILL_SPOID_BY_15PPM_FLASK:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_15ppm.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            GameObject targetObj = m_Cuvette15ppm.transform.Find("Position Spoid").gameObject;

                            if (targetObj != null)
                            {
                                a.gameObject.transform.position = targetObj.transform.position;
                            }

                        }   
                    }

                    Tween.Spline(m_SpoidSpline, m_Spoid_15ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                }
                break;

            case SampleMounting.FILL_SPOID_BY_SAMPLE_FLASK:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_sample.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            GameObject targetObj = m_CuvetteSample.transform.Find("Position Spoid").gameObject;

                            if (targetObj != null)
                            {
                                a.gameObject.transform.position = targetObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_SpoidSpline, m_Spoid_sample.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                }
                break;

            case SampleMounting.MOVE_BLANK_TO_CUVETTE:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            // m_OriginSpoidPosition is set only in PrepareSubstage, so that method
                            // must run before this step.
                            a.gameObject.transform.position = m_OriginSpoidPosition;
                        }

                    }

                    Tween.Spline(m_SpoidSpline, m_Spoid.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                    // The upright rotation passes state false, so no CompleteRotation fires. Only
                    // the spline callback advances the step.
                    RotateSpoidObj(m_Spoid, false);

                }
                break;

            case SampleMounting.MOVE_5PPM_TO_CUVETTE:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_5ppm.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            a.gameObject.transform.position = m_Origin5ppmSpoidPosition;
                        }

                    }

                    Tween.Spline(m_SpoidSpline, m_Spoid_5ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);
                    RotateSpoidObj(m_Spoid_5ppm, false);

                }
                break;

            case SampleMounting.MOVE_10PPM_TO_CUVETTE:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_10ppm.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            a.gameObject.transform.position = m_Origin10ppmSpoidPosition;
                        }

                    }


                    // Here the rotation starts before the tween, but both begin in the same frame,
                    // so the order does not change what is seen.
                    RotateSpoidObj(m_Spoid_10ppm, false);
                    Tween.Spline(m_SpoidSpline, m_Spoid_10ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);

                }
                break;

            case SampleMounting.MOVE_15PPM_TO_CUVETTE:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_15ppm.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            a.gameObject.transform.position = m_Origin15ppmSpoidPosition;
                        }

                    }


                    RotateSpoidObj(m_Spoid_15ppm, false);
                    Tween.Spline(m_SpoidSpline, m_Spoid_15ppm.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);

                }
                break;

            case SampleMounting.MOVE_SAMPLE_TO_CUVETTE:
                {
                    foreach (SplineAnchor a in spoidAnchors)
                    {
                        if (a.name == "SpoidAnchor")
                        {
                            a.gameObject.transform.position = m_Spoid_sample.transform.position;
                        }

                        if (a.name == "TargetAnchor")
                        {
                            a.gameObject.transform.position = m_OriginSampleSpoidPosition;
                        }

                    }


                    RotateSpoidObj(m_Spoid_sample, false);
                    Tween.Spline(m_SpoidSpline, m_Spoid_sample.transform, 0, 1, false, DEFAULT_MOVE_TIME, 0, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoidAction);

                }
                break;
        }
    }






    private void CompleteCameraMove()
    {
    }

    /// <summary>
    /// Finishes a learner step. It closes the story message box only when the step asked for it,
    /// then calls the done action once and clears it. Each step must call SetCallback again, or the
    /// next completion reports nothing.
    /// </summary>
    private void CompleteAction()
    {
        if (m_MessageBoxClose == true)
        {
            m_MessageBoxClose = false;
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
        }

        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }





    #if false // repeats the top-level ObjectOriginTransform (ObjectOriginTransform.cs), which these calls fit
    public partial class ObjectOriginTransform
    {
        private GameObject m_Object;

        /// <summary>
        /// Holds the position and Euler angles taken at snapshot time. They are restored in world
        /// space.
        /// </summary>
        public ObjectOriginTransform(GameObject obj, Vector3 position, Vector3 eulerAngle)
        {
            m_Object = obj;
            m_Position = position;
            m_EulerAngle = eulerAngle;
        }

        public GameObject Object
        {
            get { return m_Object; }
            set { m_Object = value; }
        }

        public Vector3 Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Vector3 EulerAngle
        {
            get { return m_EulerAngle; }
            set { m_EulerAngle = value; }
        }
    }
    #endif
}
