/*
 * Runs one guided lab substage as a step machine keyed by m_State: a powder sample is weighed into
 * a flask, then reagents are measured, poured and pipetted. Each public step method records its
 * step and highlights one object, and HighlightObj attaches the click, long-press or
 * pipette-button component that step expects. OnClick, OnMovePositionClickEvent, OnClickEvent,
 * OnLongPressEvent and the pipette button handlers take the chosen object and start tweens and
 * coroutines. Their completion callbacks switch on m_State to chain the next animation. A step
 * ends in CompleteAction, which may close the story message box and fires the one-shot SetCallback
 * action. PrepareSubstage must run first, and FinalizeSubstage puts the scene back.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using HighlightingSystem;
using Pixelplacement;
using LiquidVolumeFX;

public partial class SubstagePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// Local position of the microscale door when it is closed. DoorTransition uses this and
    /// m_OpenPosition as its two ends and animates only the y component between them.
    /// </summary>
    readonly Vector3 m_ClosePosition = Vector3.zero;
    /// <summary>
    /// World positions kept for return moves. MoveToCompleted saves the dish and spoon positions
    /// when each lands on its table slot, and PrepareSubstage saves the pipette position.
    /// DelayDishMove, CompleteRotation and MovePipetToPipetStand aim the end anchors of their
    /// return tweens at these values, so a step that needs one must run after the matching save.
    /// </summary>
    private Vector3 m_OriginDishPosition, m_OriginSpoonPosition, m_Pipet5000OriginPos;
    /// <summary>
    /// Steps of the substage. The code here only switches on the current step or tests it for
    /// equality; it never orders steps or does arithmetic on them, so the numeric values carry no
    /// meaning in this class.
    /// </summary>
    public enum PreparationOfAnalysisSample
    {
        /// <summary>
        /// NONE is -1, so PREPARE_SUBSTAGE is 0 and each later member is one higher.
        /// </summary>
        NONE = -1,
        //1. 분석용 시료의 조제
        PREPARE_SUBSTAGE = 0,                           //서브 스테이지 준비
        /// <summary>
        /// Completes in MoveToCompleted's Potassium case. That case calls CompleteAction without
        /// setting m_MessageBoxClose, so the story message box stays open.
        /// </summary>
        POTASSIUM_DEPLOY,                               //ammonium degradation reagent(analysys) - monoammonium phosphate를 테이블로 위치
        /// <summary>
        /// Ends in CompletedCapAction. That handler closes the message box only for this state and
        /// for CLOSE_FLASK100ML_CAP; the other cap states complete and leave it open.
        /// </summary>
        OPEN_POTASSIUM_CAP,                             //병입 H4N2O4P 개봉
        /// <summary>
        /// When the dish lands on its slot in this step, MoveToCompleted stores its world position
        /// in m_OriginDishPosition. MOVE_DISH_TO_FLASK later returns the dish to that point.
        /// </summary>
        DISH_DEPLOY,                                    //Diskfl(접시) Diskv를 테이블로 위치
        /// <summary>
        /// The spoon's landing position is stored in m_OriginSpoonPosition. CompleteRotation sends
        /// the spoon back there after the pour in MOVE_POTASSIUM_TO_DISH.
        /// </summary>
        SPOON_DEPLOY,                                   //Löffel(숟가락) Löffelv를 테이블로 위치
        /// <summary>
        /// This step deploys m_Flask_Table. m_Flask stays inactive until CompletedDishTransition
        /// activates it after the dish pours.
        /// </summary>
        FLASK_DEPLOY,                                   //Erlenmeyer-Kolben mit Schliffstopfen 1000 ml를 테이블로 위치
        /// <summary>
        /// A click on the power button flips MicroScalePowerState. OnOffMicroScale then shows
        /// POWERON_MICROSCALE_VALUE or blanks the display, and completes with the message box
        /// closed in both cases.
        /// </summary>
        POWER_ON_MICROSCALE,                            //밸런스Wä 전원 켬
        /// <summary>
        /// Path through the code: the dish is clicked, then the Target Pos49 slot is clicked, the
        /// door opens, and CompletedTransition moves the dish onto the scale's Position_Dish.
        /// CompletedDishAction then shows DISH_MICROSCALE_VALUE and completes.
        /// </summary>
        MOVE_DISH_TO_MICROSCALE,                        //Wä(접시)를 Diskfl에 질량 측정
        /// <summary>
        /// The zero-button click completes the step first and writes ZERO_MICROSCALE_VALUE
        /// afterwards. The reading appears only if the scale is powered.
        /// </summary>
        SET_ZERO_MICROSCALE_BY_DISH,                    //Wä(밸런스)의 Setzen Sie Wä auf Null을 선택
        /// <summary>
        /// When the spoon reaches the sample, CompletedSpoonAction switches to
        /// MOVE_POTASSIUM_TO_DISH itself without calling CompleteAction. Both spoon states
        /// therefore share a single done callback.
        /// </summary>
        MOVE_SPOON_TO_POTASSIUM,                        //Lösslv@H4N2O4P > Nv를 선택       
        /// <summary>
        /// Completes in CompletedAnimation once the spoon has poured, turned upright and started
        /// back to its saved position.
        /// </summary>
        MOVE_POTASSIUM_TO_DISH,                         //Nv@H4N2O4P > Wä를 선택                
        /// <summary>
        /// Ends in CompletedDishTransition after the dish has tipped over the table flask and
        /// returned to m_OriginDishPosition.
        /// </summary>
        MOVE_DISH_TO_FLASK,                             //Diskp@Wä > Flk를 선택

        //2. 비색법에서 쓰이는 시액의 조제
        OPEN_NITRICACID_CAP,                            //질산1+2
        /// <summary>
        /// Fills the nitric-acid cylinder from zero to FILL_CYLINDER_TARGET10_LEVEL.
        /// CompleteAnimateLiquidVolume and CompletedAnimation then carry the bottle back, stand it
        /// up, close the message box and complete.
        /// </summary>
        MOVE_NITRICACID_TO_MESSZYCYLINDER,              //질산 > Mzlv를 선택
        /// <summary>
        /// Completes in CompletedCapAction and leaves the message box open.
        /// </summary>
        OPEN_HYDROCHORICACID_CAP,                       //염산1+1
        /// <summary>
        /// Same path as the nitric step, but the cylinder is filled to FILL_CYLINDER_TARGET30_LEVEL
        /// and the camera zooms to the 30 ml view.
        /// </summary>
        MOVE_HYDROCHORICACID_TO_MESSZYCYLINDER,         //염산 > Mzlv를 선택

        //3. 비색정량의 준비
        OPEN_FLASK1000ML_CAP,                           //"Erlenmeyer-Kolben mit Schliffstopfen 1000 ml 개방
        /// <summary>
        /// The cylinder drains from TARGET10 to zero while the 1 L flask rises from ZERO to
        /// TARGET10. CompletedCylinderRotate completes without closing the message box.
        /// </summary>
        MOVE_NITRICACID_MESSZYCYLINDER_TO_FLASK1L,      //MzlvH@Hno3 > Flk를 선택
        /// <summary>
        /// Carries the 1 L flask on from TARGET10 to TARGET40. This case closes the message box
        /// when it completes.
        /// </summary>
        MOVE_HYDROCHORICACID_MESSZYCYLINDER_TO_FLASK1L, //MzlvH@Hcl > Flk를 선택
        /// <summary>
        /// Completes as soon as the bottle is tilted over the flask. The bottle stays there,
        /// because the long-press fill step pours from that pose.
        /// </summary>
        MOVE_DISTILLEDWATER_TO_FLASK1L,                 //Wvp@Flkv > Flkp를 선택
        /// <summary>
        /// A long press starts the fill: the flask goes from TARGET40 to FULL over
        /// FILL_FIRSTLEVEL_MASSFLASK_TIME, and the powder inside m_Flask is then hidden.
        /// </summary>
        FILL_FLASK1L_BY_DISTILLEDWATER,                 //Wvp > Flk1000mL 까지 충전
        /// <summary>
        /// The flask drops from FULL to TARGET922 while the plain cylinder fills from zero to
        /// TARGET80. CompletedFlaskRotate puts the cap back on the flask and completes.
        /// </summary>
        MOVE_FLASK1L_TO_MESSZYCYLINDER,                 //Flkp@Wv.HNO3.HCl > Mzl를 선택
        /// <summary>
        /// The cap is moved under the flask's parent before it opens, so the later pour can move
        /// the flask without the cap. CompletedFlaskRotate re-attaches it.
        /// </summary>
        OPEN_FLASK500ML_CAP,                            //H3Fe(C2O4)3 뚜껑을 개방
        /// <summary>
        /// Chains straight into MOVE_MESSZYCYLINDER_TO_BEAKER500ML from CompletedFlaskRotate
        /// without calling CompleteAction.
        /// </summary>
        MOVE_COLORREAGENT_FLASK_TO_MESSZYCYLINDER,       //Flk@H3Fe(C2O4)3 > MzlH를 선택
        /// <summary>
        /// Chains into the colour-reagent cylinder step from CompletedCylinderRotate, again without
        /// calling CompleteAction.
        /// </summary>
        MOVE_MESSZYCYLINDER_TO_BEAKER500ML,              //MzlpH@Wv.HNO3.HCl > Bkrk를 선택
        /// <summary>
        /// Last of the three chained pours. Its CompletedCylinderRotate case closes the message box
        /// and fires the done callback that all three steps share.
        /// </summary>
        MOVE_COLORREAGENT_MESSZYCYLINDER_TO_BEAKER500ML, //MzlpH@H3Fe(C2O4)3 > Bkrk를 선택   

        /// <summary>
        /// Selecting the pipette in this step highlights the tip box. EndTipMountCompleted mounts
        /// the tip and chains into MOVE_PIPETTE_TO_BEAKER500ML.
        /// </summary>
        MOVE_PIPETTE_TO_PIPETTETIPS,                     //Pik1p를 선택
        /// <summary>
        /// The pipette is carried in hold mode: picked up to the camera, then laid on the beaker's
        /// Position_Pipet. MoveObjectToCameraCompleted completes the step with the message box
        /// closed.
        /// </summary>
        MOVE_PIPETTE_TO_BEAKER500ML,                     //Pik1p@Pipettenspitze > Bkr3를 선택   
        /// <summary>
        /// Its CompletedCapAction case starts FILL_PIPETTE_BY_BEAKER3ML instead of completing.
        /// </summary>
        OPEN_FLASK100ML_CAP,                            //Erlenmeyer-Kolben mit Schliffstopfen 200ml 개방
        /// <summary>
        /// The first release over the beaker draws the beaker level down. The second stop over the
        /// 100 ml flask raises that flask's level, and CompleteLiquidVolume then completes the
        /// step.
        /// </summary>
        FILL_PIPETTE_BY_BEAKER3ML,                      //Bkrps > Pik3ml를 Null 표시까지 충전
        /// <summary>
        /// Entered by MovePipetteToPipetteStand. It completes in MovePipetToPipetStandCompleted
        /// after the tip is ejected into the basket and the pipette has travelled back to its
        /// start.
        /// </summary>
        MOVE_PIPETTE_TO_WASTEBASKET,                    //Pik1p@Spitzenflv > Plastikmüllbehälterv3n를 선택   

        /// <summary>
        /// Completes once the bottle is tilted over the 100 ml flask's Position_DistilledWater.
        /// </summary>
        MOVE_DISTILLEDWATER_TO_FLASK100ML,               //Wv@H2O > Flk100mL를 선택
        /// <summary>
        /// The long-press fill runs from TARGET03 to FULL. Its completion chains into
        /// CLOSE_FLASK100ML_CAP through CompletedDistilledWaterRotate.
        /// </summary>
        FILL_FLASK100ML_BY_DISTILLEDWATER,                //Wv@H2O > Flk100mL 표시까지 충전
        /// <summary>
        /// Plays the 100 ml cap spline backwards. CompletedCapAction then closes the message box
        /// and completes.
        /// </summary>
        CLOSE_FLASK100ML_CAP,                            //Erlenmeyer-Kolben mit Schliffstopfen 200ml 닫음
        /// <summary>
        /// Set by FinalizeSubstage. No handler here has a case for it, so late callbacks do nothing
        /// in this state.
        /// </summary>
        FINALIZE_SUBSTAGE,							     //서브 스테이지 종료
    }

    /// <summary>
    /// Object that carries the GCameraDirector which OnMovePositionClickEvent locks before laying a
    /// held object on a slot. MoveObjectToCameraCompleted unlocks it.
    /// </summary>
    public GameObject m_CameraDirector;
    /// <summary>
    /// Shown by PrepareSubstage and hidden by FinalizeSubstage.
    /// </summary>
    public GameObject m_PelraRixToolbarPanel;
    /// <summary>
    /// Turned on by the pipette carry steps and by MoveObjectToCameraCompleted. Each use is skipped
    /// when this field is not assigned.
    /// </summary>
    public GameObject m_ImageBlinker;
    /// <summary>
    /// Groups whose direct children EnableExperimentalInstrument scans. It switches
    /// ObjectDragControl and MeshCollider on or off for each child that has both.
    /// </summary>
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_GlasswareGroup04;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;

    /// <summary>
    /// PrepareSubstage hides group 1 and shows group 2; FinalizeSubstage hides group 2 again.
    /// </summary>
    public GameObject m_FumeHood1Group;
    public GameObject m_FumeHood2Group;
    public AudioSource m_FumeHood2_Blower_AudioSource;
    public AudioSource m_HotPlate_PowerButton_AudioSource;
    /// <summary>
    /// The zero and power button sounds are optional: the click handlers check for null before
    /// playing them.
    /// </summary>
    public AudioSource m_ZeroButton_AudioSource;
    public AudioSource m_PowerButton_AudioSource;
    /// <summary>
    /// Switches, lamp objects and door that InitializeFumeHood sets to a fixed on or off pose.
    /// </summary>
    public GameObject m_FumeHood2_BlowerSwitch;
    public GameObject m_FumeHood2_LampSwitch;
    public GameObject m_FumeHood2_Lamp_On;
    public GameObject m_FumeHood2_Lamp_Off;
    public GameObject m_FumeHood2_Door;

    /// <summary>
    /// Candidate table slots. OnClick looks up each one's index in TableTargetLocationControl and
    /// offers it only if ObjectLocationControl has no object name recorded at that index.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;
    //Potassium
    public GameObject m_Potassium;
    /// <summary>
    /// PrepareSubstage gives this renderer m_MonoAmmoniumMaterial, and FinalizeSubstage gives back
    /// m_PotassiumMaterial.
    /// </summary>
    public MeshRenderer m_PotassiumRenderer;
    public Material m_PotassiumMaterial;
    public Material m_MonoAmmoniumMaterial;
    public GameObject m_Potassium_Cap;
    //Weight
    public GameObject m_WeightPanel;
    /// <summary>
    /// OnClickEvent fills the input field and label with MONOAMMONIUM_MICROSCALE_VALUE when the
    /// spoon is picked up. CompleteRotation later reads m_WeightText back as the value the scale
    /// displays.
    /// </summary>
    public InputField m_WeightValueInputField;
    public Text m_WeightText;
    //Dish
    public GameObject m_Dish;
    //Spoon
    public GameObject m_Spoon;
    /// <summary>
    /// Hidden while the spoon travels or pours and shown again when it comes to rest. Each use
    /// checks that the field is set.
    /// </summary>
    public GameObject m_Spoon_WiperObj;
    /// <summary>
    /// Holds the most recent powder instance spawned on the spoon. It is reparented to the dish,
    /// later to the table flask, has its physics toggled, and is destroyed by FinalizeSubstage.
    /// </summary>
    public GameObject m_PowderParticle_Potassium;
    //Flask
    public GameObject m_Flask;
    /// <summary>
    /// Powder instance created inside m_Flask when the dish pours. The 1 L fill step hides it, and
    /// FinalizeSubstage destroys it.
    /// </summary>
    public GameObject m_PowderParticle_Potassium_onFlask;
    /// <summary>
    /// Flask that is deployed to the table and used as the dish's pour target.
    /// CompletedDishTransition deactivates it and activates m_Flask, and FinalizeSubstage activates
    /// it again.
    /// </summary>
    public GameObject m_Flask_Table;
    /// <summary>
    /// Stream object shown while the 1 L flask pours into the plain cylinder.
    /// CompleteAnimateLiquidVolume hides it again.
    /// </summary>
    public GameObject m_FlaskEmitter;
    public GameObject m_Flask_Cap;

    //Microscale(Laborwaage)
    public GameObject m_MicroSacle;
    /// <summary>
    /// Scale power button. Highlighting it also moves the camera to the scale view.
    /// </summary>
    public GameObject m_MicroSacle_PowerButton;
    public GameObject m_ZeroButton;
    /// <summary>
    /// Scale display. SetMicroScaleText writes a blank here whenever MicroScalePowerState is false,
    /// whatever value it was given.
    /// </summary>
    public Text m_Scale_Text;
    /// <summary>
    /// Door that slides along local y. The dish moves start only after the door has opened, through
    /// CompletedTransition.
    /// </summary>
    public GameObject m_MicroScale_Door;
    //NitricAcid
    public GameObject m_NitricAcid;
    /// <summary>
    /// Stream object activated when the bottle tips into its cylinder, with a LiquidFlow set to the
    /// same duration as the cylinder's level animation.
    /// </summary>
    public GameObject m_NitricAcidEmitterObj;
    public GameObject m_NitricAcid_Cap;
    //Hydrochloric acid
    public GameObject m_HydrochoricAcid;
    public GameObject m_HydrochoricAcidEmitterObj;
    public GameObject m_HydrochoricAcid_Cap;
    //Messzylinder(Nitric acid)
    public GameObject m_Messzylinder_NitricAcid;
    public GameObject m_MesszylinderNitricAcidEmitter;
    //Messzylinder(hydrochoric acid)
    public GameObject m_Messzylinder_HydrochoricAcid;
    public GameObject m_MesszylinderHydrochoricAcidEmitter;
    //Messzylinder
    public GameObject m_Messzylinder;
    public GameObject m_MesszylinderEmitter;
    //Messzylinder(ColorReagent)
    public GameObject m_Messzylinder_ColorReagent;
    public GameObject m_MesszylinderColorReagentEmitter;
    //Beaker500ml
    public GameObject m_Beaker500ml;
    public GameObject m_Beaker500mlEmitter;
    //Spoid(Nitric acid)
    public GameObject m_Spoid_NitricAcid;
    public GameObject m_SpoidNitricAcidEmitter;
    //Spoid(Hydrochoric acid)
    public GameObject m_Spoid_HydrochoricAcid;
    public GameObject m_SpoidHydrochoricAcidEmitter;
    //Spoid
    public GameObject m_Spoid;
    public GameObject m_SpoidEmitter;
    //Spoid(ColorReagent)
    public GameObject m_Spoid_ColorReagent;
    public GameObject m_SpoidColorReagentEmitter;
    //DistilledWater
    public GameObject m_DistilledWater;
    public GameObject m_Spoid_NitricAcid_WiperObj;
    public GameObject m_Spoid_HydrochoricAcid_WiperObj;
    public GameObject m_Spoid_WiperObj;
    public GameObject m_Spoid_ColorReagent_WiperObj;
    //Liquid Volume
    public LiquidVolume m_FlaskLiquidVolume;
    public LiquidVolume m_Flask_100mlLiquidVolume;
    public LiquidVolume m_Flask_ColorReagentLiquidVolume;
    public LiquidVolume m_MesszylinderNitricAcidLiquidVolume;
    public LiquidVolume m_MesszylinderHydrochoricAcidLiquidVolume;
    public LiquidVolume m_MesszylinderLiquidVolume;
    public LiquidVolume m_MesszylinderColorReagentLiquidVolume;
    public LiquidVolume m_Beaker500mlLiquidVolume;

    //Flask 200ml
    public GameObject m_Flask_100ml;
    /// <summary>
    /// Cap whose open and closed poses are the two ends of m_OpenFlask100mlCapSpline.
    /// Flask100mlCapOpenState tracks how many times it has been clicked.
    /// </summary>
    public GameObject m_Flask_100ml_Cap;
    public GameObject m_Flask_ColorReagent;
    public GameObject m_Flask_ColorReagentEmitter;
    public GameObject m_Flask_ColorReagent_Cap;
    //Pipet 5000uL
    public GameObject m_Pipet5000Obj;
    /// <summary>
    /// Plunger and ejector buttons. The plunger press handlers move them along local z, and
    /// HighlightObj attaches their button controllers.
    /// </summary>
    public GameObject m_Pipet5000PlungerObj;
    public GameObject m_Pipet5000EjectorObj;
    public GameObject m_Pipet5000LockObj;
    //Pipet TipBox
    public GameObject m_PipetTipGreenBlueContainerObj;
    //Pipet tips
    public GameObject m_PipetTipsGreenBlueObj;
    //wasteBasket
    public GameObject m_WasteBasketObj;
    //Main Camera
    public GameObject m_MoveCameraMicroScaleObj;
    /// <summary>
    /// Shoot locations passed to MoveCamera. The pour handlers pick the zoom that matches the
    /// vessel or volume being poured; this GameObject itself serves as the overview location.
    /// </summary>
    public GameObject m_MoveCameraDishObj;
    public GameObject m_MoveCameraTableObj;
    public GameObject m_MoveCameraMesszylinder10mlZoomObj;
    public GameObject m_MoveCameraMesszylinder20mlZoomObj;
    public GameObject m_MoveCameraMesszylinder30mlZoomObj;
    public GameObject m_MoveCameraMesszylinder80mlZoomObj;
    public GameObject m_MoveCameraMesszylinder100mlZoomObj;
    public GameObject m_MoveCameraFlask1000mlZoomObj;
    public GameObject m_MoveCameraFlask100mlZoomObj;
    public GameObject m_MoveCameraPipetteObj;
    public GameObject m_MainCameraObj;

    /// <summary>
    /// Warning popup and its text. ShowWarningMessageBox and SetTipEjectButtonPressEvent open it,
    /// and the button listener added in PrepareSubstage closes it.
    /// </summary>
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;
    //Spline Focue Target
    public Spline m_DefaultSpline;
    public Spline m_OpenPotassiumCapSpline;
    public Spline m_DishSpline;
    public Spline m_SpoonSpline;
    public Spline m_OpenNitricAcidCapSpline;
    public Spline m_NitricAcidToMesszylinderSpline;
    public Spline m_OpenHydrochoricAcidCapSpline;
    public Spline m_HydrochoricAcidToMesszylinderSpline;
    public Spline m_SpoidSpline;
    public Spline m_PipetteSpline;
    public Spline m_MesszylinderSpline;
    public Spline m_DistilledWaterSpline;
    public Spline m_Flask1LSpline;
    public Spline m_Flask500mlSpline;
    public Spline m_BeakerSpline;
    public Spline m_OpenFlask1000mlCapSpline;
    public Spline m_OpenFlask500mlCapSpline;
    public Spline m_OpenFlask100mlCapSpline;
    public Spline m_OpenFlask100mlColorReagentCapSpline;

    /// <summary>
    /// The tip-mount spline carries the pipette down onto a tip and back up. The camera spline
    /// carries a held object to and from the camera child.
    /// </summary>
    public Spline m_TipMountSpline;
    public Spline m_ObjectToCameraSpline;

    /// <summary>
    /// Pipette rotations: the upright pose used at the tip box, and the resting pose restored when
    /// the pipette goes back to its stand.
    /// </summary>
    readonly Vector3 m_PipetStandRotate = new Vector3(90f, 0f, 0f);
    readonly Vector3 m_PipetOriginRotate = new Vector3(65f, 0f, 0f);

    /// <summary>
    /// Open door position, 0.15 above the closed position on local y.
    /// </summary>
    readonly Vector3 m_OpenPosition = new Vector3(0.0f, 0.15f, 0.0f);

    /// <summary>
    /// Liquid colours. Each ALHPA suffix equals the alpha as a byte value; for example 0.19607843 ×
    /// 255 = 50 and 0.15686275 × 255 = 40.
    /// </summary>
    readonly Color NORMAL_LIQUID_COLOR = new Color(0.2509804f, 0.2509804f, 0.2509804f, 0.05882353f);
    readonly Color COLOR_REAGENT_ALHPA50 = new Color(1f, 1f, 0.07058824f, 0.19607843f);
    readonly Color COLOR_REAGENT_ALHPA40 = new Color(1f, 1f, 0.07058824f, 0.15686275f);
    readonly Color COLOR_REAGENT_ALHPA30 = new Color(1f, 1f, 0.07058824f, 0.11764706f);
    readonly Color COLOR_REAGENT_ALHPA25 = new Color(1f, 1f, 0.07058824f, 0.09803922f);
    readonly Color COLOR_REAGENT_ALHPA20 = new Color(1f, 1f, 0.07058824f, 0.078431375f);
    readonly Color COLOR_REAGENT_ALHPA15 = new Color(1f, 1f, 0.07058824f, 0.05882353f);

    const float m_DefaultTransitionTime = 1f;
    const float m_PipetVolumeButtonFirstStopDownTime = 0.5f;
    const float m_PipetVolumeButtonFirstStopUpTime = 1f;
    /// <summary>
    /// Duration of each half of a tip mount, down and then up. A mount therefore takes 2 × 0.5 = 1
    /// s after the pipette reaches the box.
    /// </summary>
    const float m_PipetMountTime = 0.5f;
    /// <summary>
    /// Last volume read from PracticePipetVolumeControl. GetPipetVolume returns this cached value,
    /// 0 before any read, when no control is found.
    /// </summary>
    private float m_PipetVolumeValue = 0f;

    private float m_LaboratoryScaleFactor;
    /// <summary>
    /// When false, HighlightObj only switches the highlighter and attaches no click components.
    /// </summary>
    private bool m_InteractionMode = true;

    /// <summary>
    /// One-shot completion action. CompleteAction and MoveObjectToCameraCompleted call it once and
    /// then clear it.
    /// </summary>
    private UnityAction m_DoneAction;

    Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();

    /// <summary>
    /// Start transforms recorded by PrepareSubstage; FinalizeSubstage walks this list to restore
    /// them.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();

    private GameObject m_CurrentObj;
    /// <summary>
    /// Object chosen by the first click of a two-click move, such as an item before its slot, the
    /// spoon before the dish, or the pipette before the tip box or basket. Completion handlers
    /// clear it.
    /// </summary>
    private GameObject m_FirstSelectObject;
    /// <summary>
    /// Second object of a two-click move, such as the tip box for mounting or the 100 ml flask for
    /// dispensing.
    /// </summary>
    private GameObject m_LastSelectObject;
    private GameObject m_CurrentTargetObj;
    /// <summary>
    /// Object currently parked under the camera in hold mode.
    /// </summary>
    private GameObject m_HoldObject;
    /// <summary>
    /// Tells CompleteAction whether to close the story message box. Handlers set it just before
    /// completing, and CompleteAction resets it.
    /// </summary>
    private bool m_MessageBoxClose = false;

    /// <summary>
    /// Name of the object parked under the camera. The lay-down paths look it up by this name under
    /// camera child 0. It starts empty, so the Contains tests in LAY_READY fail until something is
    /// held.
    /// </summary>
    private string m_HoldObjectName;
    private string m_MoveObjectPositionName;

    /// <summary>
    /// Current step, read by every completion callback to decide what happens next.
    /// </summary>
    private PreparationOfAnalysisSample m_State;
    /// <summary>
    /// Pipette plunger and ejector states, written by SetPipetStatus and SetPipetEjectorStatus.
    /// </summary>
    private Pipette_Stat m_PipetState;
    private Pipette_Ejector_Stat m_PipetEjectorState;

    private List<string> m_ObjectNameList = new List<string>();

    /// <summary>
    /// Duration of most spline moves. The camera pick-up and lay-down use 1 s instead.
    /// </summary>
    const float DEFAULT_MOVE_TIME = 1.5f;           //default move time
    /// <summary>
    /// Wait used by HighlightObjForSeconds before it runs its callback.
    /// </summary>
    const float MAX_HIGHLIGHT_TIME = 2f;
    /// <summary>
    /// Length of every RotateObj animation.
    /// </summary>
    const float MAX_ROTATION_TIME = 2f;

    /// <summary>
    /// Pour durations: 1 s for the larger pours and 0.5 s for the small cylinder fills and the
    /// pipette dispense.
    /// </summary>
    const float FILL_FIRSTLEVEL_MASSFLASK_TIME = 1f;
    const float FILL_SECONDLEVEL_MASSFLASK_TIME = 0.5f;
    const float COMMON_LIQUIDVOLUME_ANIMATION_TIME = 2f;

    /// <summary>
    /// Level stops for the 1 L flask, in the order the pours visit them: ZERO 0.07, then TARGET10
    /// 0.1 after the nitric acid, TARGET40 0.12 after the hydrochloric acid, FULL 0.41 after the
    /// water, and finally TARGET922 0.362 after pouring into the cylinder.
    /// </summary>
    const float FILL_FLASK1000_ZERO_LEVEL = 0.07f;
    const float FILL_FLASK1000_TARGET10_LEVEL = 0.1f;
    const float FILL_FLASK1000_TARGET40_LEVEL = 0.12f;
    const float FILL_FLASK1000_TARGET920_LEVEL = 0.36f;
    const float FILL_FLASK1000_TARGET922_LEVEL = 0.362f;
    const float FILL_FLASK1000_FULL_LEVEL = 0.41f;
    //-------------------------------------------------
    const float FILL_FLASK500_ZERO_LEVEL = 0.46f;
    const float FILL_FLASK500_TARGET400_LEVEL = 0.648f;
    const float FILL_FLASK500_TARGET420_LEVEL = 0.678f;
    const float FILL_FLASK500_TARGET440_LEVEL = 0.708f;
    const float FILL_FLASK500_TARGET460_LEVEL = 0.738f;
    const float FILL_FLASK500_TARGET480_LEVEL = 0.768f;
    const float FILL_FLASK500_FULL_LEVEL = 0.798f;
    //-------------------------------------------------
    const float FILL_BEAKER500_ZERO_LEVEL = 0f;
    const float FILL_BEAKER500_CURRENT_LEVEL = 0.176f;
    const float FILL_BEAKER500_TARGET20_LEVEL = 0.132f;
    const float FILL_BEAKER500_TARGET25_LEVEL = 0.133f;
    const float FILL_BEAKER500_TARGET80_LEVEL = 0.16f;
    const float FILL_BEAKER500_TARGET97_LEVEL = 0.1751f;
    const float FILL_BEAKER500_TARGET100_LEVEL = 0.176f;
    const float FILL_BEAKER500_TARGET125_LEVEL = 0.189f;
    const float FILL_BEAKER500_TARGET200_LEVEL = 0.224f;
    const float FILL_BEAKER500_TARGET225_LEVEL = 0.239f;
    const float FILL_BEAKER500_TARGET_LEVEL = 0.238f;
    const float FILL_BEAKER500_FULL_LEVEL = 0.400f;
    //------------------------------------------------
    const float FILL_FLASK100_ZERO_LEVEL = 0.44f;
    const float FILL_FLASK100_TARGET03_LEVEL = 0.475f;
    const float FILL_FLASK100_TARGET05_LEVEL = 0.48f;
    const float FILL_FLASK100_TARGET10_LEVEL = 0.49f;
    const float FILL_FLASK100_TARGET15_LEVEL = 0.52f;
    const float FILL_FLASK100_TARGET20_LEVEL = 0.54f;
    const float FILL_FLASK100_TARGET25_LEVEL = 0.55f;
    const float FILL_FLASK100_TARGET30_LEVEL = 0.56f;
    const float FILL_FLASK100_TARGET35_LEVEL = 0.57f;
    const float FILL_FLASK100_TARGET40_LEVEL = 0.58f;
    const float FILL_FLASK100_TARGET60_LEVEL = 0.62f;
    const float FILL_FLASK100_TARGET70_LEVEL = 0.64f;
    const float FILL_FLASK100_TARGET80_LEVEL = 0.66f;
    const float FILL_FLASK100_TARGET85_LEVEL = 0.67f;
    const float FILL_FLASK100_TARGET95_LEVEL = 0.75f;
    const float FILL_FLASK100_FULL_LEVEL = 0.8075f;
    //-------------------------------------------------
    const float FILL_CYLINDER_ZERO_LEVEL = 0;
    const float FILL_CYLINDER_TARGET05_LEVEL = 0.112f;
    const float FILL_CYLINDER_TARGET10_LEVEL = 0.1245f;
    const float FILL_CYLINDER_TARGET15_LEVEL = 0.1378f;
    const float FILL_CYLINDER_TARGET20_LEVEL = 0.151f;
    const float FILL_CYLINDER_TARGET25_LEVEL = 0.165f;
    const float FILL_CYLINDER_TARGET30_LEVEL = 0.1792f;
    const float FILL_CYLINDER_TARGET78_LEVEL = 0.352f;
    const float FILL_CYLINDER_TARGET80_LEVEL = 0.355f;
    const float FILL_CYLINDER_TARGET_LEVEL = 0.42f;
    const float FILL_CYLINDER_TARGET97_LEVEL = 0.435f;
    const float FILL_CYLINDER_FULL_LEVEL = 0.44f;

    const float MAX_LIQUIDVOLUME_TURBULENCE = 0.3f;
    const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;

    /// <summary>
    /// Scale display texts for each step. SetMicroScaleText shows them only while the scale is
    /// powered, and RandomWeightControl parses the value it is given as a float.
    /// </summary>
    const string POWERON_MICROSCALE_VALUE = "0.1234";
    const string DISH_MICROSCALE_VALUE = "2.5144";
    const string ZERO_MICROSCALE_VALUE = "0.0000";
    const string EMPTY_MICROSCALE_VALUE = "-2.9644";
    const string MONOAMMONIUM_MICROSCALE_VALUE = "0.4500";
    /// <summary>
    /// Flipped by each power-button click. SetMicroScaleText reads it to decide between showing the
    /// value and blanking the display.
    /// </summary>
    private bool m_MicroScalePowerState = false;
    private bool MicroScalePowerState
    {
        get { return m_MicroScalePowerState; }
        set { m_MicroScalePowerState = value; }
    }

    /// <summary>
    /// Flipped on every click of the 100 ml cap, in both the open and the close step. GetCapState
    /// reports it for an object named Flask_100ml.
    /// </summary>
    private bool m_Flask100mlCapOpenState = false;
    private bool Flask100mlCapOpenState
    {
        get { return m_Flask100mlCapOpenState; }
        set { m_Flask100mlCapOpenState = value; }
    }

    /// <summary>
    /// Empty; all setup is done in PrepareSubstage.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Enters the substage: records start transforms, fills the slot table, sets starting liquid
    /// levels and colours, arranges the fume hood and disables free dragging of instruments. Call
    /// it once before any step method and pair it with FinalizeSubstage.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(PreparationOfAnalysisSample.PREPARE_SUBSTAGE);

        m_HoldObjectName = string.Empty;

        m_PelraRixToolbarPanel.SetActive(true);
        // The sample bottle shows m_MonoAmmoniumMaterial for this substage; FinalizeSubstage swaps
        // it back.
        m_PotassiumRenderer.material = m_MonoAmmoniumMaterial;

        // Records position, Euler angles and parent of each object a step can move, so
        // FinalizeSubstage can put it back. The parent is read from transform.parent, so each of
        // these objects must have one.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Potassium, m_Potassium.transform.position, m_Potassium.transform.eulerAngles, m_Potassium.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Potassium_Cap, m_Potassium_Cap.transform.position, m_Potassium_Cap.transform.eulerAngles, m_Potassium_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Dish, m_Dish.transform.position, m_Dish.transform.eulerAngles, m_Dish.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoon, m_Spoon.transform.position, m_Spoon.transform.eulerAngles, m_Spoon.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_Table, m_Flask_Table.transform.position, m_Flask_Table.transform.eulerAngles, m_Flask_Table.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcid, m_NitricAcid.transform.position, m_NitricAcid.transform.eulerAngles, m_NitricAcid.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcid_Cap, m_NitricAcid_Cap.transform.position, m_NitricAcid_Cap.transform.eulerAngles, m_NitricAcid_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcid, m_HydrochoricAcid.transform.position, m_HydrochoricAcid.transform.eulerAngles, m_HydrochoricAcid.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcid_Cap, m_HydrochoricAcid_Cap.transform.position, m_HydrochoricAcid_Cap.transform.eulerAngles, m_HydrochoricAcid_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask, m_Flask.transform.position, m_Flask.transform.eulerAngles, m_Flask.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_Cap, m_Flask_Cap.transform.position, m_Flask_Cap.transform.eulerAngles, m_Flask_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_100ml, m_Flask_100ml.transform.position, m_Flask_100ml.transform.eulerAngles, m_Flask_100ml.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_100ml_Cap, m_Flask_100ml_Cap.transform.position, m_Flask_100ml_Cap.transform.eulerAngles, m_Flask_100ml_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_ColorReagent, m_Flask_ColorReagent.transform.position, m_Flask_ColorReagent.transform.eulerAngles, m_Flask_ColorReagent.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask_ColorReagent_Cap, m_Flask_ColorReagent_Cap.transform.position, m_Flask_ColorReagent_Cap.transform.eulerAngles, m_Flask_ColorReagent_Cap.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWater, m_DistilledWater.transform.position, m_DistilledWater.transform.eulerAngles, m_DistilledWater.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder, m_Messzylinder.transform.position, m_Messzylinder.transform.eulerAngles, m_Messzylinder.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder_NitricAcid, m_Messzylinder_NitricAcid.transform.position, m_Messzylinder_NitricAcid.transform.eulerAngles, m_Messzylinder_NitricAcid.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder_HydrochoricAcid, m_Messzylinder_HydrochoricAcid.transform.position, m_Messzylinder_HydrochoricAcid.transform.eulerAngles, m_Messzylinder_HydrochoricAcid.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid, m_Spoid.transform.position, m_Spoid.transform.eulerAngles, m_Spoid.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_ColorReagent, m_Spoid_ColorReagent.transform.position, m_Spoid_ColorReagent.transform.eulerAngles, m_Spoid_ColorReagent.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_HydrochoricAcid, m_Spoid_HydrochoricAcid.transform.position, m_Spoid_HydrochoricAcid.transform.eulerAngles, m_Spoid_HydrochoricAcid.transform.parent.gameObject));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoid_NitricAcid, m_Spoid_NitricAcid.transform.position, m_Spoid_NitricAcid.transform.eulerAngles, m_Spoid_NitricAcid.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, m_Pipet5000Obj.transform.parent.gameObject));
        // Tips are recorded one by one, because mounting and ejecting reparent them to the pipette
        // and then the waste basket.
        for (int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i++)
        {
            var obj = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
        }
        // Kept separately as the end point of MovePipetToPipetStand.
        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;

        // Records these four objects at their starting slot indices in ObjectLocationControl.
        // OnClick then treats those slots as taken, and MoveToCompleted frees a slot when its
        // object leaves.
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(10, m_Flask_Table.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(20, m_Potassium.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(34, m_Dish.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(37, m_Spoon.name);

        // Starting levels and colours. FinalizeSubstage writes the same values on exit, so a
        // re-entered substage starts from the same state.
        m_FlaskLiquidVolume.level = FILL_FLASK1000_ZERO_LEVEL;
        m_FlaskLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_Flask_100mlLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask_100mlLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA15;

        m_Flask_ColorReagentLiquidVolume.level = FILL_FLASK500_TARGET420_LEVEL;
        m_Flask_ColorReagentLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;

        m_MesszylinderNitricAcidLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderNitricAcidLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_MesszylinderHydrochoricAcidLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderHydrochoricAcidLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_MesszylinderLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_MesszylinderColorReagentLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderColorReagentLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;

        m_Beaker500mlLiquidVolume.level = FILL_BEAKER500_ZERO_LEVEL;
        m_Beaker500mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_FumeHood1Group.SetActive(false);
        m_FumeHood2Group.SetActive(true);
        // m_Flask stays hidden until the dish has poured into the table flask. The dish and spoon
        // colliders are enabled here because the spoon pour switches them off while it runs.
        m_Flask.SetActive(false);
        m_Dish.GetComponent<BoxCollider>().enabled = true;
        m_Spoon.GetComponent<BoxCollider>().enabled = true;

        m_MessageBoxClose = false;
        // Puts the hood switches, lamp and door in their on pose before instrument dragging is
        // disabled.
        InitializeFumeHood(true);
        EnableExperimentalInstrument(false);

        // FinalizeSubstage removes every listener from this button, so each PrepareSubstage must
        // be matched by one FinalizeSubstage, or the close handler is added twice.
        Button MessageBtn = m_MessageButtonObj.GetComponent<Button>();
        MessageBtn.onClick.AddListener(() => OnClickWarningPopupCloseButton());
    }

    /// <summary>
    /// Leaves the substage. It restores transforms and material, stops every coroutine and tween,
    /// frees the camera and selection, blanks and powers off the scale, removes spawned powder,
    /// resets liquids and hood, and removes the popup listener.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(PreparationOfAnalysisSample.FINALIZE_SUBSTAGE);
        // 이동 도구 초기 상태 설정
        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);

        m_PelraRixToolbarPanel.SetActive(false);
        m_PotassiumRenderer.material = m_PotassiumMaterial;

        // Position and rotation are written before the parent. Assigning transform.parent keeps
        // the world position, so the restored pose survives the reparenting.
        foreach (ObjectOriginTransform data in m_OriginTransformList)
        {
            data.Object.transform.position = data.Position;
            data.Object.transform.eulerAngles = data.EulerAngle;

            if (data.ParentObject != null)
            {
                data.Object.transform.parent = data.ParentObject.transform;
            }

            // A zero LocalScale means no scale was recorded, and the object keeps its current
            // scale.
            if (data.LocalScale != Vector3.zero)
            {
                data.Object.transform.localScale = data.LocalScale;
            }
        }

        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
        // Coroutines and tweens are stopped before the liquid levels are reset, so
        // running animations don't overwrite the reset values.
        StopAllCoroutines();

        Tween.StopAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        // A move stopped above never reaches its completion, so what that would release is
        // released here: the camera lock and the selection.
        SingleSceneObject<GCameraDirector>.G.UnLock();
        m_FirstSelectObject = null;

        // Blanking the display and clearing the power flag means the next PrepareSubstage starts
        // with the scale off.
        m_Scale_Text.text = string.Empty;
        MicroScalePowerState = false;

        m_MessageBoxClose = false;

        InitializeFumeHood(false);

        // Destroys the powder objects these fields hold. The check skips a field when no pour
        // created one or the object is already gone.
        if (m_PowderParticle_Potassium != null)
        {
            Destroy(m_PowderParticle_Potassium);
        }

        // CompletedDishTransition deactivates the table flask when the dish pours, so it is
        // reactivated for the next run.
        if (!m_Flask_Table.activeSelf)
        {
            m_Flask_Table.SetActive(true);
        }

        if (m_PowderParticle_Potassium_onFlask != null)
        {
            Destroy(m_PowderParticle_Potassium_onFlask);
        }

        m_FlaskLiquidVolume.level = FILL_FLASK1000_ZERO_LEVEL;
        m_FlaskLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_Flask_100mlLiquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
        m_Flask_100mlLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA15;

        m_Flask_ColorReagentLiquidVolume.level = FILL_FLASK500_TARGET420_LEVEL;
        m_Flask_ColorReagentLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;

        m_MesszylinderNitricAcidLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderNitricAcidLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_MesszylinderHydrochoricAcidLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderHydrochoricAcidLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_MesszylinderLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_MesszylinderColorReagentLiquidVolume.level = FILL_CYLINDER_ZERO_LEVEL;
        m_MesszylinderColorReagentLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA50;

        m_Beaker500mlLiquidVolume.level = FILL_BEAKER500_ZERO_LEVEL;
        m_Beaker500mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;

        m_FumeHood2Group.SetActive(false);
        m_Dish.GetComponent<BoxCollider>().enabled = true;
        m_Spoon.GetComponent<BoxCollider>().enabled = true;

        Button MessageBtn = m_MessageButtonObj.GetComponent<Button>();
        // Undoes the listener added in PrepareSubstage.
        MessageBtn.onClick.RemoveAllListeners();
    }

    #region 실험 시작 전
    /// <summary>
    /// Potassium를 테이블판으로 진행
    /// </summary>
    public void MovePotassiumToTable()
    {
        // Every step method records its step before highlighting. HighlightObj switches on
        // GetStageStatus() to choose which click component to attach, so the reverse order would
        // arm the object for the previous step.
        SetStageStatus(PreparationOfAnalysisSample.POTASSIUM_DEPLOY);
        HighlightObj(m_Potassium, true, CompleteHighLight);
    }

    /// <summary>
    /// Potassium Cap을 오픈
    /// </summary>
    public void OpenPotassiumCap()
    {
        // The cap's click swings it along m_OpenPotassiumCapSpline between the bottle's Position
        // Cap Close and Position Cap Open markers.
        SetStageStatus(PreparationOfAnalysisSample.OPEN_POTASSIUM_CAP);
        HighlightObj(m_Potassium_Cap, true, CompleteHighLight);
    }

    /// <summary>
    /// Dish(접시)를 테이블 후면으로 진행
    /// </summary>
    public void MoveDishToTable()
    {
        SetStageStatus(PreparationOfAnalysisSample.DISH_DEPLOY);
        // In DISH_DEPLOY the dish gets ToolObjectClickControl, the deploy-style component; in
        // later dish steps HighlightObj gives it SubStageObjectClickControl.
        HighlightObj(m_Dish, true, CompleteHighLight);
    }

    /// <summary>
    /// Deploy step for the spoon. Like the dish, it gets ToolObjectClickControl only while the
    /// state is SPOON_DEPLOY.
    /// </summary>
    public void MoveSpoonToTable()
    {
        SetStageStatus(PreparationOfAnalysisSample.SPOON_DEPLOY);
        HighlightObj(m_Spoon, true, CompleteHighLight);
    }

    /// <summary>
    /// Deploys m_Flask_Table. HighlightObj arms the table flask rather than m_Flask only in
    /// FLASK_DEPLOY.
    /// </summary>
    public void MoveFlaskToTable()
    {
        SetStageStatus(PreparationOfAnalysisSample.FLASK_DEPLOY);
        HighlightObj(m_Flask_Table, true, CompleteHighLight);
    }
    #endregion

    #region 측정 시작
    public void PowerOnOffMicroScale(bool state)
    {
        // The power toggle itself happens in OnClickEvent's MicroScalePowerButton case.
        // Highlighting the button also moves the camera to the scale view.
        SetStageStatus(PreparationOfAnalysisSample.POWER_ON_MICROSCALE);
        HighlightObj(m_MicroSacle_PowerButton, true, CompleteHighLight);
    }

    public void MoveDishToMicroScale()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE);
        HighlightObj(m_Dish, true, CompleteHighLight);
    }

    public void SetZeroButton()
    {
        // The zero button's click completes this step. Highlighting it also moves the camera to
        // the scale view.
        SetStageStatus(PreparationOfAnalysisSample.SET_ZERO_MICROSCALE_BY_DISH);
        HighlightObj(m_ZeroButton, true, CompleteHighLight);
    }

    #endregion

    #region 분석 시료 측정 명 측정
    /// <summary>
    /// Arms the spoon. Its click carries the spoon to the sample's Position_SpoonOnSample and moves
    /// the step on by itself.
    /// </summary>
    public void MoveSpoonToPotassium()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_SPOON_TO_POTASSIUM);
        HighlightObj(m_Spoon, true, CompleteHighLight);
    }

    /// <summary>
    /// Runs the spoon-to-dish pour directly, without the dish click or door opening that
    /// OnClickEvent and CompletedTransition use for the same step. The chain after the spoon lands
    /// is the same.
    /// </summary>
    public void MovePotassiumToDish()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH);

        // Points the spoon spline from the spoon's current position to the dish's Position_Spoon
        // marker. The dish must have a child with that name.
        var pivots = m_SpoonSpline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "SpoonAnchor")
            {
                pivot.gameObject.transform.position = m_Spoon.transform.position;
            }

            if (pivot.name == "TargetAnchor")
            {
                GameObject childObj = m_Dish.transform.Find("Position_Spoon").gameObject;
                if (childObj)
                {
                    pivot.gameObject.transform.position = childObj.transform.position;
                }
            }
        }

        // Spawns a fresh powder instance from Resources as a child of the spoon, at half scale and
        // at a fixed local offset. Each call creates a new instance and stores it in
        // m_PowderParticle_Potassium.
        var powderObj = Resources.Load("Prefabs/Powder_Monoammonium") as GameObject;
        m_PowderParticle_Potassium = Instantiate(powderObj);
        m_PowderParticle_Potassium.transform.parent = m_Spoon.transform;
        m_PowderParticle_Potassium.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        m_PowderParticle_Potassium.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);

        // When the spline ends, CompletedSpoonAction tips the spoon in this state. The rotation
        // started on the next line passes state false, so its CompletedAnimation callback does not
        // run from here.
        Tween.Spline(m_SpoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
        StartCoroutine(RotateObj(m_Spoon, new Vector3(-90f, -180f, -90f), false, true, CompletedAnimation));
    }

    public void MoveDishToFlask()
    {
        // Arms the dish. Its click, the Target Pos49 slot and the door then lead to
        // CompletedTransition's MOVE_DISH_TO_FLASK case.
        SetStageStatus(PreparationOfAnalysisSample.MOVE_DISH_TO_FLASK);
        HighlightObj(m_Dish, true, CompleteHighLight);
    }

    public void OpenNitricAcidCap()
    {
        SetStageStatus(PreparationOfAnalysisSample.OPEN_NITRICACID_CAP);
        HighlightObj(m_NitricAcid_Cap, true, CompleteHighLight);
    }

    public void MoveNitricAcidToMesszylinder()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_NITRICACID_TO_MESSZYCYLINDER);
        // The bottle's click flies it to the nitric cylinder's Position_NitricAcid marker and
        // zooms the camera to the 10 ml view.
        HighlightObj(m_NitricAcid, true, CompleteHighLight);
    }

    public void CloseNitricAcidCap()
    {
        // Plays the opening spline backwards, from 1 to 0, with no callback and no change of step.
        // The cap keeps the parent it was given when it opened.
        Tween.Spline(m_OpenNitricAcidCapSpline, m_NitricAcid_Cap.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
    }

    public void OpenHydrochoricAcidCap()
    {
        SetStageStatus(PreparationOfAnalysisSample.OPEN_HYDROCHORICACID_CAP);
        HighlightObj(m_HydrochoricAcid_Cap, true, CompleteHighLight);
    }

    public void CloseHydrochoricAcidCap()
    {
        // Same reverse play for the hydrochloric cap. Nothing here advances the step.
        Tween.Spline(m_OpenHydrochoricAcidCapSpline, m_HydrochoricAcid_Cap.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
    }

    public void MoveHydrochoricAcidToMesszylinder()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_TO_MESSZYCYLINDER);
        HighlightObj(m_HydrochoricAcid, true, CompleteHighLight);
    }

    public void OpenFlask1000mlCap()
    {
        SetStageStatus(PreparationOfAnalysisSample.OPEN_FLASK1000ML_CAP);
        // The cap's click runs OpenCloseCap, whose forward spline completes through
        // CompletedCapAction.
        HighlightObj(m_Flask_Cap, true, CompleteHighLight);
    }

    public void MoveNitricAcidMesszylinderToFlask1L()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_NITRICACID_MESSZYCYLINDER_TO_FLASK1L);
        // The cylinder's click flies it to the 1 L flask's Position Messzylinder marker on the
        // shared m_MesszylinderSpline.
        HighlightObj(m_Messzylinder_NitricAcid, true, CompleteHighLight);
    }

    public void MoveHydrochoricAcidMesszylinderToFlask1L()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_MESSZYCYLINDER_TO_FLASK1L);
        HighlightObj(m_Messzylinder_HydrochoricAcid, true, CompleteHighLight);
    }

    public void MoveDistilledWaterToFlask1L()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK1L);
        // The first of two water steps on the same bottle. HighlightObj attaches a click
        // controller here and a long-press controller in the fill step.
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void FillupFlask1LByDistilledWater()
    {
        SetStageStatus(PreparationOfAnalysisSample.FILL_FLASK1L_BY_DISTILLEDWATER);
        // Arms a long press on the bottle. OnLongPressEvent starts the fill from the pose the
        // previous step left it in.
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void MoveFlask1LToMesszylinder()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_FLASK1L_TO_MESSZYCYLINDER);
        // HighlightObj arms m_Flask in every state except FLASK_DEPLOY. The flask's click
        // reparents its cap and pours into the plain cylinder.
        HighlightObj(m_Flask, true, CompleteHighLight);
    }

    public void OpenFlask500mlCap()
    {
        SetStageStatus(PreparationOfAnalysisSample.OPEN_FLASK500ML_CAP);
        HighlightObj(m_Flask_ColorReagent_Cap, true, CompleteHighLight);
    }

    public void MoveColorReagentFlaskToMesszylinder()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_COLORREAGENT_FLASK_TO_MESSZYCYLINDER);
        // The flask's click flies it to the colour cylinder's Position_Flask500 marker and zooms
        // to the 20 ml view.
        HighlightObj(m_Flask_ColorReagent, true, CompleteHighLight);
    }

    public void MoveMesszylinderToBeaker500ml()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_MESSZYCYLINDER_TO_BEAKER500ML);
        // Started by CompletedFlaskRotate as well as by outside callers. The cylinder pours into
        // the beaker's Position_Messzylinder marker.
        HighlightObj(m_Messzylinder, true, CompleteHighLight);
    }

    public void MoveColorReagentMesszylinderToBeaker500ml()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_COLORREAGENT_MESSZYCYLINDER_TO_BEAKER500ML);
        // Started by CompletedCylinderRotate right after the plain cylinder has poured, so that
        // pour and this one run back to back.
        HighlightObj(m_Messzylinder_ColorReagent, true, CompleteHighLight);
    }

    public void MovePipetteToPipetteTips()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_PIPETTE_TO_PIPETTETIPS);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);
        // Also moves the camera to the pipette view, because the tip box is the next target.
        MoveCamera(m_MoveCameraPipetteObj, DEFAULT_MOVE_TIME);
    }

    public void MovePipetteToBeaker500ml()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_PIPETTE_TO_BEAKER500ML);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);

        // The blinker is switched on for the hold-mode carry that follows; the pipette keeps its
        // click controller so the hold click can reach it.
        if (m_ImageBlinker != null)
            m_ImageBlinker.SetActive(true);
    }

    public void OpenFlask100mlCap()
    {
        SetStageStatus(PreparationOfAnalysisSample.OPEN_FLASK100ML_CAP);
        // The cap's click also flips Flask100mlCapOpenState. Its completion starts the plunger
        // step.
        HighlightObj(m_Flask_100ml_Cap, true, CompleteHighLight);
    }

    /// <summary>
    /// Called by CompletedCapAction once the 100 ml cap is open. HighlightObj attaches the plunger
    /// and mouse-over controllers when the plunger's name matches its Digital_Pipet_Button5 case.
    /// </summary>
    public void FillPipetteByBeaker3ml()
    {
        SetStageStatus(PreparationOfAnalysisSample.FILL_PIPETTE_BY_BEAKER3ML);
        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);
    }

    /// <summary>
    /// Enters MOVE_PIPETTE_TO_WASTEBASKET. The pipette is carried to the basket in hold mode, its
    /// tip is ejected there, and SetPipetEjectorStatus sends the pipette back to its stand.
    /// </summary>
    public void MovePipetteToPipetteStand()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_PIPETTE_TO_WASTEBASKET);
        HighlightObj(m_Pipet5000Obj, true, CompleteHighLight);

        if (m_ImageBlinker != null)
            m_ImageBlinker.SetActive(true);
    }

    public void MoveDistilledWaterToFlask100ml()
    {
        SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK100ML);
        // Arms the bottle for a plain click. The click flies it to the 100 ml flask's
        // Position_DistilledWater marker.
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void FillupFlask100mlByDistilledWater()
    {
        SetStageStatus(PreparationOfAnalysisSample.FILL_FLASK100ML_BY_DISTILLEDWATER);
        // Arms a long press on the bottle for the 100 ml fill.
        HighlightObj(m_DistilledWater, true, CompleteHighLight);
    }

    public void CloseFlask100mlCap()
    {
        SetStageStatus(PreparationOfAnalysisSample.CLOSE_FLASK100ML_CAP);
        // Started by CompletedDistilledWaterRotate after the fill. The cap's click plays the
        // spline backwards and completes through CompletedCapAction.
        HighlightObj(m_Flask_100ml_Cap, true, CompleteHighLight);
    }
    #endregion

    ///<summary>
    ///Highlight효과
    ///</summary>
    void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback)
    {
        // obj must carry a Highlighter. Enabling switches it on in tween mode. Disabling switches
        // it off and returns before any controller code, so the object keeps whatever click
        // component it already had.
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable ? true : false;
        h.tween = enable ? true : false;

        if (!enable)
            return;

        if (m_InteractionMode == false)
            return;

        // Dispatch is on the scene object's name, not on the field, so each object must be named
        // exactly as in these cases. An unmatched name gets the highlight and nothing else.
        switch (obj.name)
        {
            case "Potassium":
                EnableObjectClickController(m_Potassium, true);
                break;
            case "Potassium_Cap":
                EnableObjectsClickController(m_Potassium_Cap, true);
                break;
            case "Dish":
                // In the deploy step the dish gets ToolObjectClickControl; in later steps it gets
                // SubStageObjectClickControl with this GameObject set as AnalysisSampleObj.
                switch (GetStageStatus())
                {
                    case PreparationOfAnalysisSample.DISH_DEPLOY:
                        EnableObjectClickController(m_Dish, true);
                        break;
                    default:
                        EnableObjectsClickController(m_Dish, true);
                        break;
                }
                break;
            case "Spoon":
                switch (GetStageStatus())
                {
                    case PreparationOfAnalysisSample.SPOON_DEPLOY:
                        EnableObjectClickController(m_Spoon, true);
                        break;
                    default:
                        EnableObjectsClickController(m_Spoon, true);
                        break;
                }
                break;
            // The table flask and m_Flask are both handled under the name Flask_1000ml. The deploy
            // step arms m_Flask_Table, and every other step arms m_Flask whichever of the two was
            // passed in.
            case "Flask_1000ml":
                switch (GetStageStatus())
                {
                    case PreparationOfAnalysisSample.FLASK_DEPLOY:
                        EnableObjectClickController(m_Flask_Table, true);
                        break;
                    default:
                        EnableObjectsClickController(m_Flask, true);
                        break;
                }
                break;
            // Highlighting either scale button also swings the camera to the scale view.
            case "MicroScalePowerButton":
                MoveCamera(m_MoveCameraMicroScaleObj, DEFAULT_MOVE_TIME);
                EnableObjectsClickController(m_MicroSacle_PowerButton, true);
                break;
            case "ZeroButton":
                MoveCamera(m_MoveCameraMicroScaleObj, DEFAULT_MOVE_TIME);
                EnableObjectsClickController(m_ZeroButton, true);
                break;
            case "NitricAcid":
                EnableObjectsClickController(m_NitricAcid, true);
                break;
            case "NitricAcid_Cap":
                EnableObjectsClickController(m_NitricAcid_Cap, true);
                break;
            case "HydrochoricAcid":
                EnableObjectsClickController(m_HydrochoricAcid, true);
                break;
            case "HydrochoricAcid_Cap":
                EnableObjectsClickController(m_HydrochoricAcid_Cap, true);
                break;
            case "Flask_Cap":
                EnableObjectsClickController(m_Flask_Cap, true);
                break;
            case "Flask_500ml ColorReagent":
                EnableObjectsClickController(m_Flask_ColorReagent, true);
                break;
            case "Flask_500ml ColorReagent_Cap":
                EnableObjectsClickController(m_Flask_ColorReagent_Cap, true);
                break;
            case "Flask_100ml_Cap":
                EnableObjectsClickController(m_Flask_100ml_Cap, true);
                break;
            case "DistilledWater":
                // The two move steps get a click controller and the two fill steps a long-press
                // controller. In any other state the bottle gets the highlight only.
                switch (GetStageStatus())
                {
                    case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK1L:
                    case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK100ML:
                        EnableObjectsClickController(m_DistilledWater, true);
                        break;
                    case PreparationOfAnalysisSample.FILL_FLASK1L_BY_DISTILLEDWATER:
                        EnableObjectsLongClickController(m_DistilledWater, true);
                        break;
                    case PreparationOfAnalysisSample.FILL_FLASK100ML_BY_DISTILLEDWATER:
                        EnableObjectsLongClickController(m_DistilledWater, true);
                        break;
                }
                break;
            case "Messzylinder NitricAcid":
                EnableObjectsClickController(m_Messzylinder_NitricAcid, true);
                break;
            case "Messzylinder HydrochoricAcid":
                EnableObjectsClickController(m_Messzylinder_HydrochoricAcid, true);
                break;
            case "Messzylinder":
                EnableObjectsClickController(m_Messzylinder, true);
                break;
            case "Messzylinder ColorReagent":
                EnableObjectsClickController(m_Messzylinder_ColorReagent, true);
                break;
            case "Beaker500ml":
                EnableObjectsClickController(m_Beaker500ml, true);
                break;
            // For this name EnableObjectsClickController also adds PracticePipetVolumeControl to
            // the pipette, which GetPipetVolume later reads.
            case "Pipette5000":
                EnableObjectsClickController(m_Pipet5000Obj, true);
                break;
            case "Pipette GreenBlue Tips Box":
                EnableObjectsClickController(m_PipetTipGreenBlueContainerObj, true);
                break;
            // Plunger and ejector get button controllers plus mouse-over handling instead of
            // SubStageObjectClickControl.
            case "Digital_Pipet_Button5":
                EnablePipetPlungerButtonController(m_Pipet5000PlungerObj, true);
                break;
            case "Ejection Button5":
                EnablePipetTipEjectorButtonController(m_Pipet5000EjectorObj, true);
                break;
            case "WasteBasket":
                EnableObjectsClickController(m_WasteBasketObj, true);
                break;
        }
    }

    /// <summary>
    /// Selection look: while enabled, a constant yellow outline with tweening off; disabling
    /// switches the highlighter off. Unlike the three-argument overload it never adds or removes
    /// controllers.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter h = obj.GetComponent<Highlighter>();

        h.enabled = enable;
        h.tween = !enable;
        h.constant = enable;
        h.constantColor = Color.yellow;
    }

    /// <summary>
    /// Switches off the highlight through the three-argument overload, leaving the object's
    /// controllers in place.
    /// </summary>
    void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// Stores the action that CompleteAction runs once. Set it before starting a step:
    /// CompleteAction clears it after the call, and the chained steps share one action until the
    /// last link completes.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Writes the transition time and the shoot location to the camera director, sets LOOK_AT mode,
    /// then starts the move. CompleteCameraMove is empty, so no step waits for the camera to
    /// arrive.
    /// </summary>
    void MoveCamera(GameObject obj, float translateTime)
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
    /// Scans the direct children of the seven groups. Only children carrying both ObjectDragControl
    /// and MeshCollider are switched; with the collider off they can no longer be hit or dragged.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> list = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup };

        foreach (var group in list)
        {
            for (int j = 0; j < group.transform.childCount; j++)
            {
                var child = group.transform.GetChild(j).gameObject;
                var drag = child.GetComponent<ObjectDragControl>();
                var mesh = child.GetComponent<MeshCollider>();

                if ((drag != null) && (mesh != null))
                {
                    drag.enabled = enable;
                    mesh.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// ObjectMouseOverManager를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            if (obj.GetComponent<ObjectMouseOverManager>() == null)
            {
                obj.AddComponent<ObjectMouseOverManager>();
            }
        }
        else
        {
            if (obj.GetComponent<ObjectMouseOverManager>() != null)
            {
                // DestroyImmediate removes the component at once, so a GetComponent check later in
                // the same frame finds nothing and can add a fresh one.
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    /// <summary>
    /// ToolObjectClickController를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnableObjectClickController(GameObject obj, bool enable)
    {
        // Any drag controller is removed first, whether enabling or disabling, so a click-armed
        // object can't also be dragged. The drag controller is not added back on disable.
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable == true)
        {
            if (obj.GetComponent<ToolObjectClickControl>() == null)
            {
                obj.AddComponent<ToolObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<ToolObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
            }
        }
    }

    /// <summary>
    /// MovePositionClickController를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        // Same drag removal as the tool controller. The slot then responds only to clicks.
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable == true)
        {
            if (obj.GetComponent<MovePositionClickControl>() == null)
            {
                obj.AddComponent<MovePositionClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<MovePositionClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<MovePositionClickControl>());
            }
        }
    }

    /// <summary>
    /// SubStageObjectClickControl를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            // GetOrAddComponent leaves an existing controller in place. AnalysisSampleObj is
            // reassigned on every call, so re-arming an object keeps it pointed at this substage.
            obj.transform.GetOrAddComponent<SubStageObjectClickControl>();

            // The volume control goes on m_Pipet5000Obj, whatever object was passed, whenever the
            // passed object's name contains Pipette5000.
            if (obj.name.Contains("Pipette5000"))
            {
                m_Pipet5000Obj.transform.GetOrAddComponent<PracticePipetVolumeControl>();
            }
            obj.GetComponent<SubStageObjectClickControl>().AnalysisSampleObj = this.gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }
        }
    }

    /// <summary>
    /// ObjectLongPressManager를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnableObjectsLongClickController(GameObject obj, bool enable)
    {
        if (enable == true)
        {
            if (obj.GetComponent<ObjectLongPressManager>() == null)
                obj.AddComponent<ObjectLongPressManager>();

            // Like the click controller, the long-press manager is given this GameObject.
            // OnLongPressEvent removes it again after one fill.
            obj.GetComponent<ObjectLongPressManager>().AnalysisSampleObj = this.gameObject;
        }
        else
        {
            if (obj.GetComponent<ObjectLongPressManager>() != null)
                DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
        }
    }

    /// <summary>
    /// PracticePipetPlungerButtonControl를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnablePipetPlungerButtonController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<PracticePipetPlungerButtonControl>();
        }
        else
        {
            if (obj.GetComponent<PracticePipetPlungerButtonControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<PracticePipetPlungerButtonControl>());
            }
        }

        // Mouse-over handling is added or removed together with the plunger controller.
        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// PracticePipetTipEjectorButtonControl를 컨트롤 하기 위한 설정 함수
    /// </summary>
    /// <param name="obj">적용할 대상</param>
    /// <param name="enable">추가여부</param>
    public void EnablePipetTipEjectorButtonController(GameObject obj, bool enable)
    {
        if (enable)
        {
            obj.transform.GetOrAddComponent<PracticePipetTipEjectorButtonControl>();
        }
        else
        {
            if (obj.GetComponent<PracticePipetTipEjectorButtonControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<PracticePipetTipEjectorButtonControl>());
            }
        }

        // Mouse-over handling follows the ejector controller's enable flag.
        EnableObjectMouseOverController(obj, enable);
    }

    public void SetStageStatus(PreparationOfAnalysisSample m_Value)
    {
        m_State = m_Value;
    }

    public PreparationOfAnalysisSample GetStageStatus()
    {
        return m_State;
    }

    /// <summary>
    /// Stores an object for GetSelectObject. The move handlers here track selection through
    /// m_FirstSelectObject instead.
    /// </summary>
    public void SelectObject(GameObject obj)
    {
        m_CurrentObj = obj;
    }

    public GameObject GetSelectObject()
    {
        return m_CurrentObj;
    }

    /// <summary>
    /// Deploy-step selection. The first click on one of the four deployable items selects it and
    /// offers every free slot. A second click on the same item clears the selection and hides the
    /// slot focus.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        if (m_FirstSelectObject == obj)
        {
            HighlightObj(m_FirstSelectObject, false, null);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_FirstSelectObject = null;
        }
        else
        {
            // Only these four names act here. A click on any other object while nothing matching
            // is selected does nothing.
            switch (obj.name)
            {
                case "Potassium"://Ammonium degradation reagent(Analysis) - Monoammonium phosphate        
                case "Dish":
                case "Spoon":
                case "Flask_1000ml":
                    // While another item is selected, a click on a second deployable item is
                    // ignored; the first must be placed or clicked again to release it.
                    if (m_FirstSelectObject != null)
                    {
                        return;
                    }
                    m_FirstSelectObject = obj;

                    HighlightObj(obj, true);

                    for (int i = 0; i < m_TargetPositionObjList.Length; i++)
                    {
                        // A slot is free when ObjectLocationControl has an empty name at the
                        // slot's index. Each free slot gets a highlight and
                        // MovePositionClickControl, and it becomes the target passed to
                        // OnMovePositionClickEvent.
                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)) == string.Empty)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)].GetComponent<Highlighter>().enabled = true;
                            EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)], true);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Second click of a move onto a table slot. In LAY_READY it lays the object held at the camera
    /// onto the slot. Otherwise it sends the item selected in OnClick to the slot, or, for the dish
    /// on Target Pos49, opens the scale door first.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (state == ToolbarButtonState.LAY_READY)
        {
            m_MoveObjectPositionName = target.name;

            // The held object sits under camera child 0, where MoveObjectToMainCamera parented it,
            // and is found there by its stored name.
            Transform child = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
            if (child != null)
            {
                GCameraDirector cameraDirector = m_CameraDirector.GetComponent<GCameraDirector>();
                // The camera stays locked until MoveObjectToCameraCompleted unlocks it at the end
                // of the lay-down.
                cameraDirector.Lock();

                MoveObjectToSelectPosition(child.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }
        }
        else
        {
            if (m_FirstSelectObject != null)
            {
                // Potassium and the flask move straight to the slot. The spoon also hides its
                // wiper first. The dish on Target Pos49 takes the door route instead of a direct
                // move.
                switch (m_FirstSelectObject.name)
                {
                    case "Potassium":
                    case "Flask_1000ml":
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false, null);
                        m_CurrentTargetObj = target;
                        MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                        // The target slot loses its click controller, so it can't start a second
                        // move while this one runs.
                        EnableMovePositionClickController(target, false);
                        break;
                    case "Spoon":
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false, null);
                        m_CurrentTargetObj = target;
                        if (m_Spoon_WiperObj)
                            m_Spoon_WiperObj.SetActive(false);
                        MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                        EnableMovePositionClickController(target, false);
                        break;
                    case "Dish":
                        // Target Pos49 is the scale slot. Opening the door leads to
                        // CompletedTransition, which moves the dish by the current step rather
                        // than to the slot position.
                        if (target.name.Contains("Target Pos49"))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false, null);
                            m_CurrentTargetObj = target;
                            OpenCloseMicroScaleDoor(true);
                        }
                        else
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false, null);
                            m_CurrentTargetObj = target;
                            MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                            EnableMovePositionClickController(target, false);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Moves obj along the given spline from where it stands to the slot's stored position. The
    /// callback receives the moved object when the tween ends.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = obj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                // The end point comes from ObjectLocationControl's posList at the slot index the
                // target's name maps to, not from the target's own transform.
                int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);
                pivot.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Completion of a slot move or a pipette move. It frees the slot the object left, records the
    /// new slot for m_FirstSelectObject, runs the per-object follow-up, then disarms the object and
    /// clears the selection.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        //기존 목적지 사물이 해당 사물 이동으로 인해 지정되지 않은 상태로 변경
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        // Claims the slot stored in m_CurrentTargetObj for the selected object's name. Both fields
        // must still hold what OnMovePositionClickEvent set.
        int i = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(i, m_FirstSelectObject.name);

        switch (target.name)
        {
            case "Potassium":
                CompleteAction();
                break;
            case "Dish":
                // The dish's landing point is saved for the return trip in DelayDishMove.
                m_OriginDishPosition = m_Dish.transform.position;
                m_MessageBoxClose = true;
                CompleteAction();
                break;
            case "Spoon":
                if (m_Spoon_WiperObj)
                    m_Spoon_WiperObj.SetActive(true);
                // The spoon's landing point is the target CompleteRotation uses to bring the spoon
                // back after pouring.
                m_OriginSpoonPosition = m_Spoon.transform.position;
                m_MessageBoxClose = true;
                CompleteAction();
                break;
            case "Flask_1000ml":
                m_MessageBoxClose = true;
                CompleteAction();
                break;
            // Pipette arrivals from MovePipToTargetObject and MovePipetToWasteBasket also land
            // here. They pass control to the plunger or the ejector according to the current step.
            case "Pipette5000":
                HighlightObj(m_Pipet5000Obj, false, null);
                switch (m_State)
                {
                    case PreparationOfAnalysisSample.OPEN_FLASK100ML_CAP:
                        break;
                    case PreparationOfAnalysisSample.FILL_PIPETTE_BY_BEAKER3ML:
                        HighlightObj(m_Pipet5000PlungerObj, true, CompleteHighLight);
                        break;
                    case PreparationOfAnalysisSample.MOVE_PIPETTE_TO_WASTEBASKET:
                        HighlightObj(m_Pipet5000EjectorObj, true, CompleteHighLight);
                        break;
                }
                break;
        }

        // Removes the click controller and any drag controller from the arrived object, so it
        // can't be selected again in this step.
        EnableObjectClickController(target, false);

        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Main click handler for the substage steps. In hold or lay mode it handles only the pipette
    /// pick-up and lay-down. Otherwise it acts on the clicked object by name and step, and at the
    /// end removes that object's click controller.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // Anchor lists are fetched up front because several cylinder cases below reuse them.
        var splineSpoidAnchors = m_SpoidSpline.GetComponentsInChildren<SplineAnchor>();
        var splineMesszylinderAnchors = m_MesszylinderSpline.GetComponentsInChildren<SplineAnchor>();

        switch (SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState())
        {
            case ToolbarButtonState.HOLD_READY:
                // Only an object whose name contains Pipette5000 can be picked up. It goes to the
                // camera with the camera locked, and MoveObjectToCameraCompleted takes over.
                if (obj.name.Contains("Pipette5000"))
                {
                    HighlightObj(obj, false);
                    m_HoldObject = obj;
                    m_HoldObjectName = obj.name;
                    SingleSceneObject<GCameraDirector>.G.Lock();

                    MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                }
                else
                {
                    ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                }
                return;
            // While an object is still flying to the camera, clicks are ignored.
            case ToolbarButtonState.HOLD_OBJECT:
                return;
            case ToolbarButtonState.LAY_READY:
                // Clicking the held object itself does nothing. The held pipette can be laid only
                // on the beaker or the waste basket; any other target shows a warning.
                if (m_HoldObjectName == obj.name)
                {
                    return;
                }

                if (m_HoldObjectName.Contains("Pipette5000") && obj.name.Contains("Beaker500ml"))
                {
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    m_MoveObjectPositionName = string.Empty;

                    // The held pipette is found under camera child 0 by name. If it is missing,
                    // nothing moves and the camera stays unlocked.
                    Transform child = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (child != null)
                    {
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        MoveObjectToSelectPosition(child.gameObject, obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                    }
                }
                else if (m_HoldObjectName.Contains("Pipette5000") && obj.name.Contains("WasteBasket"))
                {
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    m_MoveObjectPositionName = string.Empty;

                    Transform child = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (child != null)
                    {
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        MoveObjectToSelectPosition(child.gameObject, obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                    }
                }
                else
                {
                    ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                }

                return;
        }

        // A second click on the selected object clears the selection; the name switch and the
        // controller removal are skipped.
        if (m_FirstSelectObject == obj)
        {
            HighlightObj(m_FirstSelectObject, false);
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_FirstSelectObject = null;
        }
        else
        {
            switch (obj.name)
            {
                case "Potassium_Cap":
                    HighlightObj(obj, false, null);

                    // Points the cap spline from the bottle's Position Cap Close marker to its
                    // Position Cap Open marker before the tween. The bottle must have both
                    // children.
                    var potassiumCapPivots = m_OpenPotassiumCapSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var pivot in potassiumCapPivots)
                    {
                        if (pivot.name == "PotassiumCapAnchor")
                        {
                            GameObject childObj = m_Potassium.transform.Find("Position Cap Close").gameObject;
                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }

                        }

                        if (pivot.name == "TargetAnchor")
                        {
                            GameObject childObj = m_Potassium.transform.Find("Position Cap Open").gameObject;
                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_OpenPotassiumCapSpline, m_Potassium_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                    break;
                case "Dish":
                    // With the spoon selected, the dish is the pour target: the weight panel
                    // closes and the door opens, and CompletedTransition then runs the
                    // spoon-to-dish pour. Any other selection shows a warning and keeps the dish
                    // armed.
                    if (m_FirstSelectObject != null)
                    {
                        if (!m_FirstSelectObject.name.Contains("Spoon"))
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }

                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

                        HighlightObj(m_FirstSelectObject, false);
                        HighlightObj(obj, false, null);
                        m_LastSelectObject = obj;
                        m_WeightPanel.SetActive(false);

                        OpenCloseMicroScaleDoor(true);
                    }
                    else
                    {
                        // With nothing selected, the dish becomes the selection and the scale slot
                        // Target Pos49 is offered if it is free.
                        m_FirstSelectObject = obj;

                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos49")) == string.Empty)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos49")].GetComponent<Highlighter>().enabled = true;
                            EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos49")], true);
                        }

                        HighlightObj(obj, true);
                    }
                    break;
                case "Spoon":
                    switch (m_State)
                    {
                        // Picking up the loaded spoon shows the weight panel with the sample
                        // value, selects the spoon and highlights the dish as its target.
                        case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                            m_WeightPanel.SetActive(true);
                            m_WeightText.text = MONOAMMONIUM_MICROSCALE_VALUE;
                            m_WeightValueInputField.text = MONOAMMONIUM_MICROSCALE_VALUE;
                            m_FirstSelectObject = obj;
                            HighlightObj(obj, false, null);
                            HighlightObj(m_Dish, true, CompleteHighLight);
                            break;
                        // Flies the spoon to the sample's Position_SpoonOnSample and tilts it.
                        // CompletedSpoonAction then switches to MOVE_POTASSIUM_TO_DISH, so the
                        // next spoon click takes the case above.
                        case PreparationOfAnalysisSample.MOVE_SPOON_TO_POTASSIUM:
                            HighlightObj(obj, false, null);

                            var spoonPivots = m_SpoonSpline.GetComponentsInChildren<SplineAnchor>();
                            foreach (var pivot in spoonPivots)
                            {
                                if (pivot.name == "SpoonAnchor")
                                {
                                    pivot.gameObject.transform.position = m_Spoon.transform.position;
                                }

                                if (pivot.name == "TargetAnchor")
                                {
                                    GameObject childObj = m_Potassium.transform.Find("Position_SpoonOnSample").gameObject;
                                    if (childObj)
                                    {
                                        pivot.gameObject.transform.position = childObj.transform.position;
                                    }
                                }
                            }
                            if (m_Spoon_WiperObj)
                                m_Spoon_WiperObj.SetActive(false);
                            Tween.Spline(m_SpoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
                            StartCoroutine(RotateObj(m_Spoon, new Vector3(-65f, -90f, 180f), false, true, null));
                            break;
                        // In other steps the spoon becomes the selection and the target focus is
                        // shown.
                        default:
                            m_FirstSelectObject = obj;

                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();

                            HighlightObj(obj, true);
                            break;
                    }
                    break;
                case "Flask_1000ml":
                    HighlightObj(obj, false, null);

                    // The cap moves under the flask's parent so it stays where it was opened while
                    // the flask travels. CompletedFlaskRotate puts it back on the flask.
                    m_Flask_Cap.transform.parent = m_Flask.transform.parent.transform;

                    var flask1LPivots = m_Flask1LSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var pivot in flask1LPivots)
                    {
                        if (pivot.name == "FlaskAnchor")
                        {
                            pivot.gameObject.transform.position = m_Flask.transform.position;
                        }

                        if (pivot.name == "TargetAnchor")
                        {
                            GameObject childObj = m_Messzylinder.transform.Find("Position_FlaskOnMesszylinder").gameObject;
                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_Flask1LSpline, m_Flask.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedFlaskAction, true);
                    MoveCamera(m_MoveCameraMesszylinder80mlZoomObj, DEFAULT_MOVE_TIME);
                    break;
                case "MicroScalePowerButton":
                    HighlightObj(obj, false, null);
                    if (m_PowerButton_AudioSource != null)
                        m_PowerButton_AudioSource.Play();
                    // Each click flips the power flag. OnOffMicroScale shows or blanks the reading
                    // and completes with the message box closed, so the step ends whether the
                    // scale went on or off.
                    MicroScalePowerState = !MicroScalePowerState;
                    OnOffMicroScale(MicroScalePowerState);
                    MoveCamera(m_MoveCameraDishObj, DEFAULT_MOVE_TIME);
                    break;
                case "ZeroButton":
                    HighlightObj(obj, false, null);
                    if (m_ZeroButton_AudioSource != null)
                        m_ZeroButton_AudioSource.Play();
                    // Completes before the reading is written. SetMicroScaleText stops every
                    // coroutine, and none is running yet in this case.
                    m_MessageBoxClose = true;
                    CompleteAction();
                    SetMicroScaleText(ZERO_MICROSCALE_VALUE, false);
                    MoveCamera(m_MoveCameraTableObj, DEFAULT_MOVE_TIME);
                    break;
                case "NitricAcid":
                    HighlightObj(obj, false, null);
                    var nitricScidPivots = m_NitricAcidToMesszylinderSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var pivot in nitricScidPivots)
                    {
                        if (pivot.name == "StartAnchor")
                        {
                            pivot.gameObject.transform.position = obj.transform.position;
                        }

                        if (pivot.name == "EndAnchor")
                        {
                            // The end anchor is the cylinder's Position_NitricAcid marker. The
                            // initial assignment of obj is replaced at once.
                            GameObject childObj = obj;
                            childObj = m_Messzylinder_NitricAcid.transform.Find("Position_NitricAcid").gameObject;

                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_NitricAcidToMesszylinderSpline, m_NitricAcid.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedNitricAcidAction, true);
                    MoveCamera(m_MoveCameraMesszylinder10mlZoomObj, DEFAULT_MOVE_TIME);
                    break;
                case "NitricAcid_Cap":
                    HighlightObj(obj, false, null);
                    // The cap leaves the bottle's hierarchy before it swings open, so later bottle
                    // moves don't carry it along.
                    m_NitricAcid_Cap.transform.parent = m_NitricAcid.transform.parent;
                    Tween.Spline(m_OpenNitricAcidCapSpline, m_NitricAcid_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                    break;
                case "HydrochoricAcid":
                    HighlightObj(obj, false, null);

                    var hydrochloricAcidPivots = m_HydrochoricAcidToMesszylinderSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var pivot in hydrochloricAcidPivots)
                    {
                        if (pivot.name == "StartAnchor")
                        {
                            pivot.gameObject.transform.position = obj.transform.position;
                        }

                        if (pivot.name == "EndAnchor")
                        {
                            GameObject childObj = obj;
                            childObj = m_Messzylinder_HydrochoricAcid.transform.Find("Position_HydrochoricAcid").gameObject;

                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_HydrochoricAcidToMesszylinderSpline, m_HydrochoricAcid.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedHydrochoricAcidAction, true);
                    MoveCamera(m_MoveCameraMesszylinder30mlZoomObj, DEFAULT_MOVE_TIME);
                    break;
                case "HydrochoricAcid_Cap":
                    HighlightObj(obj, false, null);
                    m_HydrochoricAcid_Cap.transform.parent = m_HydrochoricAcid.transform.parent;
                    Tween.Spline(m_OpenHydrochoricAcidCapSpline, m_HydrochoricAcid_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                    break;
                case "DistilledWater":
                    HighlightObj(obj, false, null);
                    var distilledWaterPivots = m_DistilledWaterSpline.GetComponentsInChildren<SplineAnchor>();

                    // The same spline and bottle serve both water moves. The step picks the
                    // destination flask, and other steps leave the bottle where it is.
                    switch (GetStageStatus())
                    {
                        case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK1L:
                            foreach (var pivot in distilledWaterPivots)
                            {
                                if (pivot.name == "DistilledWaterAnchor")
                                {
                                    pivot.gameObject.transform.position = m_DistilledWater.transform.position;
                                }

                                if (pivot.name == "TargetAnchor")
                                {
                                    GameObject childObj = m_Flask.transform.Find("Position_DistilledWater").gameObject;
                                    if (childObj)
                                    {
                                        pivot.gameObject.transform.position = childObj.transform.position;
                                    }
                                }
                            }
                            Tween.Spline(m_DistilledWaterSpline, m_DistilledWater.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction, true);
                            break;
                        case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK100ML:
                            foreach (var pivot in distilledWaterPivots)
                            {
                                if (pivot.name == "DistilledWaterAnchor")
                                {
                                    pivot.gameObject.transform.position = m_DistilledWater.transform.position;
                                }

                                if (pivot.name == "TargetAnchor")
                                {
                                    GameObject childObj = m_Flask_100ml.transform.Find("Position_DistilledWater").gameObject;
                                    if (childObj)
                                    {
                                        pivot.gameObject.transform.position = childObj.transform.position;
                                    }
                                }
                            }
                            Tween.Spline(m_DistilledWaterSpline, m_DistilledWater.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDistilledWaterAction, true);
                            break;
                    }
                    break;
                case "Messzylinder NitricAcid":
                    HighlightObj(obj, false, null);
                    // Each cylinder case sets the shared m_MesszylinderSpline from the cylinder to
                    // its destination marker. CompletedCylinderAction then picks the pour by step.
                    foreach (var pivot in splineMesszylinderAnchors)
                    {
                        if (pivot.name == "MesszylinderAnchor")
                        {
                            pivot.gameObject.transform.position = m_Messzylinder_NitricAcid.transform.position;
                        }

                        if (pivot.name == "TargetAnchor")
                        {
                            GameObject childObj = m_Flask.transform.Find("Position Messzylinder").gameObject;

                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }

                    Tween.Spline(m_MesszylinderSpline, m_Messzylinder_NitricAcid.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction, true);
                    break;
                case "Messzylinder HydrochoricAcid":
                    HighlightObj(obj, false, null);
                    foreach (var pivot in splineMesszylinderAnchors)
                    {
                        if (pivot.name == "MesszylinderAnchor")
                        {
                            pivot.gameObject.transform.position = m_Messzylinder_HydrochoricAcid.transform.position;
                        }

                        if (pivot.name == "TargetAnchor")
                        {
                            GameObject childObj = m_Flask.transform.Find("Position Messzylinder").gameObject;
                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }
                    Tween.Spline(m_MesszylinderSpline, m_Messzylinder_HydrochoricAcid.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction, true);
                    break;
                case "Messzylinder ColorReagent":
                    HighlightObj(obj, false, null);
                    foreach (var pivot in splineMesszylinderAnchors)
                    {
                        if (pivot.name == "MesszylinderAnchor")
                        {
                            pivot.gameObject.transform.position = m_Messzylinder_ColorReagent.transform.position;
                        }

                        if (pivot.name == "TargetAnchor")
                        {
                            GameObject childObj = m_Beaker500ml.transform.Find("Position_Messzylinder").gameObject;
                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }
                    Tween.Spline(m_MesszylinderSpline, m_Messzylinder_ColorReagent.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction, true);
                    break;
                case "Messzylinder":
                    HighlightObj(obj, false, null);
                    foreach (var pivot in splineMesszylinderAnchors)
                    {
                        if (pivot.name == "MesszylinderAnchor")
                        {
                            pivot.gameObject.transform.position = m_Messzylinder.transform.position;
                        }

                        if (pivot.name == "TargetAnchor")
                        {
                            GameObject childObj = m_Beaker500ml.transform.Find("Position_Messzylinder").gameObject;
                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }
                    Tween.Spline(m_MesszylinderSpline, m_Messzylinder.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCylinderAction, true);
                    break;
                case "Flask_Cap":
                    HighlightObj(obj, false, null);
                    // The 1 L cap is not reparented here; OpenCloseCap plays its spline forward
                    // with CompletedCapAction.
                    OpenCloseCap(m_Flask_Cap, true);
                    break;
                case "Flask_500ml ColorReagent_Cap":
                    HighlightObj(obj, false, null);
                    // The colour-reagent cap leaves the flask's hierarchy before opening.
                    // CompletedFlaskRotate re-attaches it at a fixed local offset.
                    m_Flask_ColorReagent_Cap.transform.parent = m_Flask_ColorReagent.transform.parent;
                    OpenCloseCap(m_Flask_ColorReagent_Cap, true);
                    break;
                case "Flask_500ml ColorReagent":
                    HighlightObj(obj, false, null);

                    var colorReagentPivots = m_Flask500mlSpline.GetComponentsInChildren<SplineAnchor>();
                    foreach (var pivot in colorReagentPivots)
                    {
                        if (pivot.name == "StartAnchor")
                        {
                            pivot.gameObject.transform.position = m_Flask_ColorReagent.transform.position;
                        }

                        if (pivot.name == "EndAnchor")
                        {
                            GameObject childObj = m_Messzylinder_ColorReagent.transform.Find("Position_Flask500").gameObject;

                            if (childObj)
                            {
                                pivot.gameObject.transform.position = childObj.transform.position;
                            }
                        }
                    }
                    Tween.Spline(m_Flask500mlSpline, m_Flask_ColorReagent.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedFlaskAction, true);
                    MoveCamera(m_MoveCameraMesszylinder20mlZoomObj, DEFAULT_MOVE_TIME);
                    break;
                case "Flask_100ml_Cap":
                    HighlightObj(obj, false, null);
                    // The flag flips on every click, and only the two cap steps move the cap. In
                    // other steps a click only flips the flag.
                    Flask100mlCapOpenState = !Flask100mlCapOpenState;

                    switch (GetStageStatus())
                    {
                        case PreparationOfAnalysisSample.OPEN_FLASK100ML_CAP:
                            OpenCloseCap(m_Flask_100ml_Cap, true);
                            break;
                        case PreparationOfAnalysisSample.CLOSE_FLASK100ML_CAP:
                            OpenCloseCap(m_Flask_100ml_Cap, false);
                            break;
                    }
                    break;
                case "Pipette5000":
                    // With the pipette already selected, a second click deselects it. With
                    // anything else selected, a warning is shown and the pipette stays armed.
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject == obj)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                            m_FirstSelectObject = null;
                            return;
                        }
                        else
                        {
                            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                            return;
                        }
                    }
                    else
                    {
                        m_FirstSelectObject = obj;
                        HighlightObj(obj, true);

                        // The beaker and basket steps return early, skipping the controller
                        // removal at the end, so the pipette stays clickable for the hold-mode
                        // pick-up.
                        switch (m_State)
                        {
                            case PreparationOfAnalysisSample.MOVE_PIPETTE_TO_PIPETTETIPS:
                                HighlightObj(m_PipetTipGreenBlueContainerObj, true, CompleteHighLight);
                                break;
                            case PreparationOfAnalysisSample.MOVE_PIPETTE_TO_BEAKER500ML:
                                return;
                            case PreparationOfAnalysisSample.FILL_PIPETTE_BY_BEAKER3ML:
                                // After the beaker aspiration, the pipette goes to the 100 ml
                                // flask's Position_Pipet. MoveToCompleted then highlights the
                                // plunger for the dispense.
                                MovePipToTargetObject(obj, m_Flask_100ml, m_PipetteSpline, MoveToCompleted);
                                break;
                            case PreparationOfAnalysisSample.MOVE_PIPETTE_TO_WASTEBASKET:
                                return;
                        }
                    }
                    break;
                case "Pipette GreenBlue Tips Box":
                    //팁 장착시 마이크로 피펫 선택해야만 action 불러옴
                    if (m_FirstSelectObject != null)
                    {
                        switch (m_FirstSelectObject.name)
                        {
                            case "Pipette5000":
                                // A tip is considered mounted when the pipette has a child named
                                // Pipette_Tips; mounting twice is refused.
                                if (IsMountPipetTip(m_FirstSelectObject))
                                {
                                    ShowWarningMessageBox("팁이 장착되어 있습니다.");
                                    return;
                                }
                                m_LastSelectObject = obj;
                                HighlightObj(obj, false, null);
                                // The box is kept in m_LastSelectObject because
                                // MovePipetToBoxCompleted mounts against its PositionMountPipette
                                // marker. The pipette is stood upright while it travels.
                                MoveToPipetTipBox(m_FirstSelectObject, m_PipetTipGreenBlueContainerObj, m_PipetteSpline, MovePipetToBoxCompleted);
                                StartCoroutine(RotateObj(m_FirstSelectObject, m_PipetStandRotate, false, null));
                                break;
                            case "Pipette1000":
                            case "Pipette100":
                                ShowWarningMessageBox("장착 할수없는 팁입니다.");
                                return;
                            default:
                                ShowWarningMessageBox("마이크로 피펫 팁 박스로 이동할 수 없습니다.");
                                return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    break;
                case "WasteBasket":
                    if (m_FirstSelectObject != null)
                    {
                        if (m_FirstSelectObject.name.Contains("Pipette"))
                        {
                            // Only a pipette with a tip can go to the basket. The basket's
                            // PositionUnMountPipette marker is the destination.
                            if (!IsMountPipetTip(m_FirstSelectObject))
                            {
                                ShowWarningMessageBox("팁이 장착되어 있지 않아 폐기물 바구니로 이동할 수 없습니다.");
                                return;
                            }
                            m_LastSelectObject = obj;
                            MovePipetToWasteBasket(m_FirstSelectObject, obj, m_PipetteSpline, MoveToCompleted);
                            HighlightObj(m_FirstSelectObject, false);
                        }
                        else
                        {
                            ShowWarningMessageBox("폐기물 바구니로 이동할 수 없습니다.");
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    break;
            }

            // Each handled click disarms the clicked object. Cases that returned early keep their
            // controller for a later click.
            DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
        }
    }

    /// <summary>
    /// 물 방울 애니매이션 '꾹'하고 있는 순간
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="longPressed"></param>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        // The bottle must have a DistilledWater_Emitter child with a LiquidFlow. The stream is
        // given the same duration as the level animation, so both run together.
        var distilledWaterEmiiter = m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject;
        var liquidFlow = distilledWaterEmiiter.GetComponent<LiquidFlow>();

        switch (m_State)
        {
            case PreparationOfAnalysisSample.FILL_FLASK1L_BY_DISTILLEDWATER:
                distilledWaterEmiiter.SetActive(true);
                liquidFlow.Init(FILL_BEAKER500_FULL_LEVEL, 0.15f, FILL_FIRSTLEVEL_MASSFLASK_TIME);
                liquidFlow.Show();

                // The 1 L fill animates from TARGET40 to FULL, 0.12 to 0.41, regardless of the
                // current level. CompleteAnimateLiquidVolume then returns the bottle.
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK1000_TARGET40_LEVEL, FILL_FLASK1000_FULL_LEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                break;
            case PreparationOfAnalysisSample.FILL_FLASK100ML_BY_DISTILLEDWATER:
                distilledWaterEmiiter.SetActive(true);
                liquidFlow.Init(FILL_BEAKER500_FULL_LEVEL, 0.15f, FILL_FIRSTLEVEL_MASSFLASK_TIME);
                liquidFlow.Show();

                // The 100 ml fill sets its colour first. AnimateLiquidVolume then writes a fixed
                // yellow with lower alpha on every frame of this step.
                m_Flask_100mlLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA15;
                StartCoroutine(AnimateLiquidVolume(m_Flask_100mlLiquidVolume, FILL_FLASK100_TARGET03_LEVEL, FILL_FLASK100_FULL_LEVEL, FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                break;
        }
        // Removing the long-press manager right after starting means a fill step starts exactly
        // one fill.
        DestroyImmediate(obj.GetComponent<ObjectLongPressManager>());
    }

    //피펫 조작 콜백
    private void RotateSpoidObj(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            // Tilting passes state true, so CompleteRotation runs with rotating true. The return
            // passes state false, so no callback follows it.
            StartCoroutine(RotateObj(obj, new Vector3(-180, -90, 180), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90, 0, 90), false, rotating, CompleteRotation));
        }
    }

    //크로이차슈탑펜콜벤(Erlenmeyer-Kolben mit Schliffstopfen) 개방 or 닫음
    private void RotateFlask(GameObject obj, bool rotating)
    {
        if (rotating)
        {
            // Both directions pass state true, so CompleteRotation runs after the tilt and after
            // the return; the rotating flag tells the two apart.
            StartCoroutine(RotateObj(obj, new Vector3(-180, 90, -90), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90, 0, 0), true, rotating, CompleteRotation));
        }
    }

    //표시 효과
    IEnumerator HighlightObjForSeconds(GameObject obj, Action<GameObject> callback)
    {
        // Waits MAX_HIGHLIGHT_TIME, 2 s, then hands the object to the callback.
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    //오브젝트 회전 애니매이션
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, Action<GameObject> callback)
    {
        float elapsedTime = 0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            // Each frame lerps from the current rotation toward endPos by elapsed / 2 s, so most
            // of the turn happens early and it slows near the end. Once elapsed passes 2 s the
            // factor exceeds 1, Quaternion.Lerp clamps it, and the last frame lands exactly on
            // endPos.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        // The callback runs only when state is true. Callers pass false when another tween's
        // completion drives the next step.
        if (state) callback(obj);
    }

    //오브젝트 회전 애니매이션
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, Action<GameObject, bool> callback)
    {
        float elapsedTime = 0f;

        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        // Same rotation as the overload above. The callback also receives the rotating flag, which
        // CompleteRotation uses to tell a tilt from a return.
        if (state) callback(obj, rotating);
    }

    //액체 등의 염료 물의 양 표시
    IEnumerator AnimateLiquidVolume(LiquidVolume liquidVolume, float startValue, float endValue, float totalTime, bool islevel, Action callback)
    {
        float time = 0f;
        float value;
        Color color;

        while (time <= totalTime)
        {
            time = time + Time.deltaTime;

            // A scalar lerp done through the x of two vectors. On the last pass time exceeds
            // totalTime, Lerp clamps, and the value ends exactly on endValue; the exact-equality
            // checks in the pipette handlers rely on that.
            value = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), time / totalTime).x;

            // In the 100 ml fill step the colour is forced every frame, overriding whatever colour
            // the caller set before starting.
            switch (m_State)
            {
                case PreparationOfAnalysisSample.FILL_FLASK100ML_BY_DISTILLEDWATER:
                    color = new Color(1f, 1f, 0.07058824f, 0.039215688f);
                    liquidVolume.liquidColor1 = color;
                    break;
            }

            // With islevel false the same animation drives turbulence2 instead of the fill level.
            if (islevel)
            {
                liquidVolume.level = value;
            }
            else
            {
                liquidVolume.turbulence2 = value;
            }

            yield return null;
        }

        // Runs once after the final frame. Callers that start two animations at once give the
        // callback to only one of them, so the step advances once.
        if (callback != null) callback();
    }

    /// <summary>
    /// Completion of every cap spline, forward or backward. The step decides whether to complete,
    /// complete with the message box closed, or chain into the plunger step. The selection is
    /// cleared in every case.
    /// </summary>
    private void CompletedCapAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.OPEN_POTASSIUM_CAP:
                m_MessageBoxClose = true;
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.OPEN_NITRICACID_CAP:
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.OPEN_HYDROCHORICACID_CAP:
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.OPEN_FLASK1000ML_CAP:
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.OPEN_FLASK500ML_CAP:
                CompleteAction();
                break;
            // Opening the 100 ml cap does not complete a step; it starts
            // FILL_PIPETTE_BY_BEAKER3ML, which arms the plunger.
            case PreparationOfAnalysisSample.OPEN_FLASK100ML_CAP:
                FillPipetteByBeaker3ml();
                break;
            case PreparationOfAnalysisSample.CLOSE_FLASK100ML_CAP:
                m_MessageBoxClose = true;
                CompleteAction();
                break;
        }
        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Tips the nitric bottle over the cylinder once it arrives. CompleteRotation then starts the
    /// cylinder fill and the stream.
    /// </summary>
    private void CompletedNitricAcidAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_NITRICACID_TO_MESSZYCYLINDER:
                StartCoroutine(RotateObj(m_NitricAcid, new Vector3(0, 0, 90), true, true, CompleteRotation));
                break;
        }
    }

    private void CompletedHydrochoricAcidAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_TO_MESSZYCYLINDER:
                StartCoroutine(RotateObj(m_HydrochoricAcid, new Vector3(0, 0, 90), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Completion of the dish spline. On the scale it shows the dish reading and completes. Over
    /// the table flask it shows the empty-scale reading and tips the dish 45 degrees so
    /// CompleteRotation can start the return.
    /// </summary>
    void CompletedDishAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE:
                // SetMicroScaleText runs before CompleteAction and blanks the text if the scale
                // was never switched on.
                SetMicroScaleText(DISH_MICROSCALE_VALUE, false); //2.5144
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.MOVE_DISH_TO_FLASK:
                // Written before the tilt starts, because SetMicroScaleText stops all coroutines
                // and would cancel a rotation already running.
                SetMicroScaleText(EMPTY_MICROSCALE_VALUE, false);
                StartCoroutine(RotateObj(m_Dish, new Vector3(0, 0, -45), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Completion of the spoon spline. At the sample it moves the step on to MOVE_POTASSIUM_TO_DISH
    /// and re-arms the spoon; over the dish it tips the spoon to pour.
    /// </summary>
    void CompletedSpoonAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_SPOON_TO_POTASSIUM:
                // The selection is cleared so the next spoon click is treated as a fresh pick-up.
                m_FirstSelectObject = null;
                SetStageStatus(PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH);
                HighlightObj(m_Spoon, true, CompleteHighLight);
                break;
            case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-42.898f, -24.019f, 123.212f), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Completion of the upright rotations. After the spoon pour it shows the wiper, freezes the
    /// powder and completes. After either acid bottle's return it closes the message box, completes
    /// and moves the camera to the overview.
    /// </summary>
    private void CompletedAnimation(GameObject obj, bool rotating)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                if (m_Spoon_WiperObj)
                    m_Spoon_WiperObj.SetActive(true);

                // Making the powder kinematic again freezes it where physics left it in the dish.
                PowderSetKinematic(m_PowderParticle_Potassium, true);
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.MOVE_NITRICACID_TO_MESSZYCYLINDER:
                m_MessageBoxClose = true;
                CompleteAction();
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_TO_MESSZYCYLINDER:
                m_MessageBoxClose = true;
                CompleteAction();
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                break;
        }
    }

    /// <summary>
    /// Completion of the dish's return from the table flask. It completes with the message box
    /// closed, then deactivates the table flask and its powder and activates m_Flask with a new
    /// powder instance inside.
    /// </summary>
    private void CompletedDishTransition(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_DISH_TO_FLASK:
                m_MessageBoxClose = true;
                CompleteAction();
                //Flask에 귀속
                if (m_Flask_Table.activeSelf)
                {
                    // The spoon powder is hidden only while the table flask is still active, so
                    // running this a second time skips the swap.
                    m_PowderParticle_Potassium.SetActive(false);
                    m_Flask_Table.SetActive(false);
                }

                // The new powder sits at a fixed local offset inside m_Flask. The 1 L fill step
                // later hides it through m_PowderParticle_Potassium_onFlask.
                if (m_Flask != null)
                {
                    var powderObj = Resources.Load("Prefabs/Powder_Monoammonium") as GameObject;
                    m_PowderParticle_Potassium_onFlask = Instantiate(powderObj);
                    m_PowderParticle_Potassium_onFlask.transform.parent = m_Flask.transform;
                    m_PowderParticle_Potassium_onFlask.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    m_PowderParticle_Potassium_onFlask.transform.localPosition = new Vector3(0f, 0f, 0.002f);

                    m_Flask.SetActive(true);
                }
                break;
        }
    }

    // 스푼 이동전으로
    private void CompletedSpoonMoveAction(GameObject obj)
    {
        // Tips the spoon to pour in MOVE_POTASSIUM_TO_DISH, the same rotation CompletedSpoonAction
        // uses for that step.
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-42.898f, -24.019f, 123.212f), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Start callback of the spoon's return tween. It re-enables the dish and spoon colliders that
    /// CompletedTransition switched off and closes the scale door, which fires no callback on
    /// closing.
    /// </summary>
    private void CompletedReturnSpoonAction()
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                m_Dish.GetComponent<BoxCollider>().enabled = true;
                m_Spoon.GetComponent<BoxCollider>().enabled = true;

                OpenCloseMicroScaleDoor(false);
                break;
        }
    }

    /// <summary>
    /// Tilts the bottle over whichever flask it reached and zooms to that flask. CompleteRotation
    /// then completes the move step.
    /// </summary>
    private void CompletedDistilledWaterAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK1L:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 180, -90), true, true, CompleteRotation));
                MoveCamera(m_MoveCameraFlask1000mlZoomObj, DEFAULT_MOVE_TIME);
                break;
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK100ML:
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(0, 180, -90), true, true, CompleteRotation));
                MoveCamera(m_MoveCameraFlask100mlZoomObj, DEFAULT_MOVE_TIME);
                break;
        }
    }

    /// <summary>
    /// Stands the arriving cylinder up to (0, 0, 0) with state and rotating both true.
    /// CompleteRotation's case for the step starts the pour.
    /// </summary>
    private void CompletedCylinderAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_NITRICACID_MESSZYCYLINDER_TO_FLASK1L:
                StartCoroutine(RotateObj(m_Messzylinder_NitricAcid, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_MESSZYCYLINDER_TO_FLASK1L:
                StartCoroutine(RotateObj(m_Messzylinder_HydrochoricAcid, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
            case PreparationOfAnalysisSample.MOVE_MESSZYCYLINDER_TO_BEAKER500ML:
                StartCoroutine(RotateObj(m_Messzylinder, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_MESSZYCYLINDER_TO_BEAKER500ML:
                StartCoroutine(RotateObj(m_Messzylinder_ColorReagent, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// Same pattern for the two flasks: the upright rotation's CompleteRotation case starts their
    /// pour.
    /// </summary>
    private void CompletedFlaskAction(GameObject obj)
    {
        switch (GetStageStatus())
        {
            case PreparationOfAnalysisSample.MOVE_FLASK1L_TO_MESSZYCYLINDER:
                StartCoroutine(RotateObj(m_Flask, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_FLASK_TO_MESSZYCYLINDER:
                StartCoroutine(RotateObj(m_Flask_ColorReagent, new Vector3(0, 0, 0), true, true, CompleteRotation));
                break;
        }
    }

    /// <summary>
    /// End of a tilt or return rotation. The step picks the next action: start a pour with its
    /// level animations and stream, send the spoon or dish back, or complete.
    /// </summary>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                // Shows the weight before the return animations start. SetMicroScaleText stops all
                // coroutines and starts the jitter, so starting the spoon's rotation first would
                // cancel it.
                SetMicroScaleText(m_WeightText.text, true);

                var spoonPivots = m_SpoonSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var pivot in spoonPivots)
                {
                    if (pivot.name == "SpoonAnchor")
                    {
                        pivot.gameObject.transform.position = m_Spoon.transform.position;
                    }

                    if (pivot.name == "TargetAnchor")
                    {
                        // The return target is the spoon's saved table position, so the same
                        // spline now runs from the dish back to the table.
                        pivot.gameObject.transform.position = m_OriginSpoonPosition;
                    }
                }

                // The powder leaves the spoon for the dish and becomes physical so it falls.
                // CompletedAnimation later freezes it.
                m_PowderParticle_Potassium.transform.parent = m_Dish.transform;
                PowderSetKinematic(m_PowderParticle_Potassium, false);
                // CompletedReturnSpoonAction is the tween's start callback and runs as the return
                // begins. The rotation's CompletedAnimation with rotating false then completes the
                // step.
                Tween.Spline(m_SpoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, CompletedReturnSpoonAction, null, true);
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-90, 0, 180), true, false, CompletedAnimation));
                break;
            case PreparationOfAnalysisSample.MOVE_DISH_TO_FLASK:
                // A zero delay still defers the dish's return by a frame, since the coroutine
                // yields before acting.
                StartCoroutine(DelayDishMove(0f));
                break;
            case PreparationOfAnalysisSample.MOVE_NITRICACID_TO_MESSZYCYLINDER:
                // A small turbulence makes the filling cylinder's surface move.
                // CompleteAnimateLiquidVolume sets it back to 0 in the cylinder-to-flask steps.
                m_MesszylinderNitricAcidLiquidVolume.turbulence2 = 0.01f;

                // The 0.5 s fill runs from zero to TARGET10, 0 to 0.1245. Its completion returns
                // the bottle.
                StartCoroutine(AnimateLiquidVolume(m_MesszylinderNitricAcidLiquidVolume, FILL_CYLINDER_ZERO_LEVEL, FILL_CYLINDER_TARGET10_LEVEL,
                    FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                m_NitricAcidEmitterObj.SetActive(true);

                var nitricAcidLiquidFlow = m_NitricAcidEmitterObj.GetComponent<LiquidFlow>();
                nitricAcidLiquidFlow.Init(FILL_BEAKER500_FULL_LEVEL, 0.15f, FILL_SECONDLEVEL_MASSFLASK_TIME);
                nitricAcidLiquidFlow.Show();

                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_TO_MESSZYCYLINDER:
                m_MesszylinderHydrochoricAcidLiquidVolume.turbulence2 = 0.01f;

                StartCoroutine(AnimateLiquidVolume(m_MesszylinderHydrochoricAcidLiquidVolume, FILL_CYLINDER_ZERO_LEVEL, FILL_CYLINDER_TARGET30_LEVEL,
                    FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                m_HydrochoricAcidEmitterObj.SetActive(true);

                var hydrochoricAcidLiquidFlow = m_HydrochoricAcidEmitterObj.GetComponent<LiquidFlow>();
                hydrochoricAcidLiquidFlow.Init(FILL_BEAKER500_FULL_LEVEL, 0.15f, FILL_SECONDLEVEL_MASSFLASK_TIME);
                hydrochoricAcidLiquidFlow.Show();
                break;
            case PreparationOfAnalysisSample.MOVE_NITRICACID_MESSZYCYLINDER_TO_FLASK1L:
                // Only a tilt, with rotating true, pours. The return rotation reaches
                // CompletedCylinderRotate instead, so a stray false here does nothing.
                if (rotating)
                {
                    m_MesszylinderNitricAcidLiquidVolume.turbulence2 = 0.01f;

                    // Two animations of equal length: the cylinder drains 0.1245 to 0 while the
                    // flask rises 0.07 to 0.1. Only the flask's carries the callback, so the step
                    // advances once.
                    StartCoroutine(AnimateLiquidVolume(m_MesszylinderNitricAcidLiquidVolume, FILL_CYLINDER_TARGET10_LEVEL, FILL_CYLINDER_ZERO_LEVEL,
                        FILL_FIRSTLEVEL_MASSFLASK_TIME, true, null));

                    StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK1000_ZERO_LEVEL, FILL_FLASK1000_TARGET10_LEVEL,
                        FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));
                    m_MesszylinderNitricAcidEmitter.SetActive(true);

                    var messzylinderNitricAcidLiquidFlow = m_MesszylinderNitricAcidEmitter.GetComponent<LiquidFlow>();
                    messzylinderNitricAcidLiquidFlow.Init(FILL_BEAKER500_FULL_LEVEL, 0.15f, FILL_FIRSTLEVEL_MASSFLASK_TIME);
                    messzylinderNitricAcidLiquidFlow.Show();
                }
                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_MESSZYCYLINDER_TO_FLASK1L:
                if (rotating)
                {
                    m_MesszylinderHydrochoricAcidLiquidVolume.turbulence2 = 0.01f;

                    StartCoroutine(AnimateLiquidVolume(m_MesszylinderHydrochoricAcidLiquidVolume, FILL_CYLINDER_TARGET30_LEVEL, FILL_CYLINDER_ZERO_LEVEL,
                        FILL_FIRSTLEVEL_MASSFLASK_TIME, true, null));

                    // The flask continues 0.1 to 0.12 while the hydrochloric cylinder drains
                    // 0.1792 to 0.
                    StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK1000_TARGET10_LEVEL, FILL_FLASK1000_TARGET40_LEVEL,
                        FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                    m_MesszylinderHydrochoricAcidEmitter.SetActive(true);

                    var messzylinderHydrochoricAcidLiquidFlow = m_MesszylinderHydrochoricAcidEmitter.GetComponent<LiquidFlow>();
                    messzylinderHydrochoricAcidLiquidFlow.Init(FILL_BEAKER500_FULL_LEVEL, 0.15f, FILL_FIRSTLEVEL_MASSFLASK_TIME);
                    messzylinderHydrochoricAcidLiquidFlow.Show();
                }
                break;
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK1L:
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.FILL_FLASK1L_BY_DISTILLEDWATER:
                // A rotation ending in the 1 L fill step only moves the camera back to the
                // overview.
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                break;
            case PreparationOfAnalysisSample.MOVE_FLASK1L_TO_MESSZYCYLINDER:
                m_FlaskLiquidVolume.turbulence2 = 0.01f;
                // The flask drains 0.41 to 0.362 while the plain cylinder fills 0 to 0.355 over 1
                // s. The cylinder's animation carries the callback.
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_FLASK1000_FULL_LEVEL, FILL_FLASK1000_TARGET922_LEVEL,
                    FILL_FIRSTLEVEL_MASSFLASK_TIME, true, null));

                StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_CYLINDER_ZERO_LEVEL, FILL_CYLINDER_TARGET80_LEVEL,
                    FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                m_FlaskEmitter.SetActive(true);

                var flaskLiquidFlow = m_FlaskEmitter.GetComponent<LiquidFlow>();
                flaskLiquidFlow.Init(0.1f, 0.15f, FILL_FIRSTLEVEL_MASSFLASK_TIME);
                flaskLiquidFlow.Show();
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_FLASK_TO_MESSZYCYLINDER:
                m_Flask_ColorReagentLiquidVolume.turbulence2 = 0.01f;
                // The reagent flask drains 0.798 to 0.768 while its cylinder fills 0 to 0.151 over
                // 0.5 s.
                StartCoroutine(AnimateLiquidVolume(m_Flask_ColorReagentLiquidVolume, FILL_FLASK500_FULL_LEVEL, FILL_FLASK500_TARGET480_LEVEL, 
                    FILL_SECONDLEVEL_MASSFLASK_TIME, true, null));

                StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, FILL_CYLINDER_ZERO_LEVEL, FILL_CYLINDER_TARGET20_LEVEL,
                    FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                m_Flask_ColorReagentEmitter.SetActive(true);

                var flaskColorReagentLiquidFlow = m_Flask_ColorReagentEmitter.GetComponent<LiquidFlow>();
                flaskColorReagentLiquidFlow.Init(0.1f, 0.15f, FILL_SECONDLEVEL_MASSFLASK_TIME);
                flaskColorReagentLiquidFlow.Show();
                break;
            case PreparationOfAnalysisSample.MOVE_MESSZYCYLINDER_TO_BEAKER500ML:
                m_MesszylinderLiquidVolume.turbulence2 = 0.01f;
                StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_CYLINDER_TARGET80_LEVEL, FILL_CYLINDER_ZERO_LEVEL,
                    FILL_FIRSTLEVEL_MASSFLASK_TIME, true, null));

                StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, FILL_BEAKER500_ZERO_LEVEL, FILL_BEAKER500_TARGET80_LEVEL,
                    FILL_FIRSTLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                m_MesszylinderEmitter.SetActive(true);

                var messzylinderLiquidFlow = m_MesszylinderEmitter.GetComponent<LiquidFlow>();
                messzylinderLiquidFlow.Init(0.1f, 0.15f, FILL_FIRSTLEVEL_MASSFLASK_TIME);
                messzylinderLiquidFlow.Show();
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_MESSZYCYLINDER_TO_BEAKER500ML:
                m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0.01f;
                // The beaker turns to the 20-alpha reagent colour before its level rises from 0.16
                // to 0.176, the value SetFirstReleasePositionSetPipette checks for.
                m_Beaker500mlLiquidVolume.liquidColor1 = COLOR_REAGENT_ALHPA20;
                StartCoroutine(AnimateLiquidVolume(m_MesszylinderColorReagentLiquidVolume, FILL_CYLINDER_TARGET20_LEVEL, FILL_CYLINDER_ZERO_LEVEL,
                    FILL_SECONDLEVEL_MASSFLASK_TIME, true, null));

                StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, FILL_BEAKER500_TARGET80_LEVEL, FILL_BEAKER500_TARGET100_LEVEL,
                    FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteAnimateLiquidVolume));

                m_MesszylinderColorReagentEmitter.SetActive(true);

                var messzylinderColorReagentLiquidFlow = m_MesszylinderColorReagentEmitter.GetComponent<LiquidFlow>();
                messzylinderColorReagentLiquidFlow.Init(0.1f, 0.15f, FILL_SECONDLEVEL_MASSFLASK_TIME);
                messzylinderColorReagentLiquidFlow.Show();
                break;
            case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK100ML:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Completion of the pipette dispense started by SetSecondStopSelectedPipette. It closes the
    /// message box and completes.
    /// </summary>
    private void CompleteLiquidVolume()
    {
        m_MessageBoxClose = true;
        CompleteAction();
    }

    /// <summary>
    /// End of a pour's level animation. It stops the stream and turbulence, sends the pouring
    /// vessel back along its spline, and stands it up with a completion that finishes or chains the
    /// step. In the pipette step it re-arms the pipette.
    /// </summary>
    private void CompleteAnimateLiquidVolume()
    {
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_NITRICACID_TO_MESSZYCYLINDER:
                // The spline plays backwards from 1 to 0, so the bottle returns along the path it
                // came. CompletedAnimation, with rotating false, closes the message box and
                // completes.
                Tween.Spline(m_NitricAcidToMesszylinderSpline, m_NitricAcid.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_NitricAcid, new Vector3(-90, 0, 90), true, false, CompletedAnimation));
                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_TO_MESSZYCYLINDER:
                Tween.Spline(m_HydrochoricAcidToMesszylinderSpline, m_HydrochoricAcid.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_HydrochoricAcid, new Vector3(-90, 0, 90), true, false, CompletedAnimation));
                break;
            case PreparationOfAnalysisSample.MOVE_NITRICACID_MESSZYCYLINDER_TO_FLASK1L:
                m_MesszylinderNitricAcidEmitter.SetActive(false);
                m_MesszylinderNitricAcidLiquidVolume.turbulence2 = 0f;
                Tween.Spline(m_MesszylinderSpline, m_Messzylinder_NitricAcid.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Messzylinder_NitricAcid, new Vector3(-90, 0, 0), true, false, CompletedCylinderRotate));
                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_MESSZYCYLINDER_TO_FLASK1L:
                m_MesszylinderHydrochoricAcidEmitter.SetActive(false);
                m_MesszylinderHydrochoricAcidLiquidVolume.turbulence2 = 0f;
                Tween.Spline(m_MesszylinderSpline, m_Messzylinder_HydrochoricAcid.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Messzylinder_HydrochoricAcid, new Vector3(-90, 0, 0), true, false, CompletedCylinderRotate));
                break;
            case PreparationOfAnalysisSample.FILL_FLASK1L_BY_DISTILLEDWATER:
                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(false);
                // The powder in m_Flask is hidden once water fills it. It must exist, so this step
                // has to come after the dish pour.
                m_PowderParticle_Potassium_onFlask.SetActive(false);

                HighlightObj(m_DistilledWater, false, null);
                if (m_DistilledWater.GetComponent<ObjectLongPressManager>())
                {
                    // The long-press manager is removed only if it is still present.
                    EnableObjectsLongClickController(m_DistilledWater, false);
                }
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                Tween.Spline(m_DistilledWaterSpline, m_DistilledWater.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(-90, 90, 0), true, false, CompletedDistilledWaterRotate));
                break;
            case PreparationOfAnalysisSample.MOVE_FLASK1L_TO_MESSZYCYLINDER:
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                m_FlaskEmitter.SetActive(false);
                m_MesszylinderLiquidVolume.turbulence2 = 0f;
                Tween.Spline(m_Flask1LSpline, m_Flask.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Flask, new Vector3(-90, 0, 90), true, false, CompletedFlaskRotate));
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_FLASK_TO_MESSZYCYLINDER:
                m_Flask_ColorReagentEmitter.SetActive(false);
                m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0f;
                Tween.Spline(m_Flask500mlSpline, m_Flask_ColorReagent.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Flask_ColorReagent, new Vector3(-90, 0, 0), true, false, CompletedFlaskRotate));
                break;
            case PreparationOfAnalysisSample.MOVE_MESSZYCYLINDER_TO_BEAKER500ML:
                m_Beaker500mlLiquidVolume.turbulence2 = 0.01f;
                m_MesszylinderEmitter.SetActive(false);
                m_MesszylinderLiquidVolume.turbulence2 = 0f;
                Tween.Spline(m_MesszylinderSpline, m_Messzylinder.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Messzylinder, new Vector3(-90, 0, 0), true, false, CompletedCylinderRotate));
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_MESSZYCYLINDER_TO_BEAKER500ML:
                m_Beaker500mlLiquidVolume.turbulence2 = 0.01f;
                m_MesszylinderColorReagentEmitter.SetActive(false);
                m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0f;
                Tween.Spline(m_MesszylinderSpline, m_Messzylinder_ColorReagent.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_Messzylinder_ColorReagent, new Vector3(-90, 0, 0), true, false, CompletedCylinderRotate));
                break;
            case PreparationOfAnalysisSample.FILL_PIPETTE_BY_BEAKER3ML:
                // After the beaker aspiration the pipette is armed again, so its click in
                // OnClickEvent carries it to the 100 ml flask.
                HighlightObj(m_Pipet5000Obj, true, null);
                break;
            case PreparationOfAnalysisSample.FILL_FLASK100ML_BY_DISTILLEDWATER:
                m_DistilledWater.transform.Find("DistilledWater_Emitter").gameObject.SetActive(false);
                HighlightObj(m_DistilledWater, false, null);
                if (m_DistilledWater.GetComponent<ObjectLongPressManager>())
                {
                    EnableObjectsLongClickController(m_DistilledWater, false);
                }
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                Tween.Spline(m_DistilledWaterSpline, m_DistilledWater.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                StartCoroutine(RotateObj(m_DistilledWater, new Vector3(-90, 90, 0), true, false, CompletedDistilledWaterRotate));
                break;
        }
    }

    /// <summary>
    /// End of a cylinder's return rotation. It clears turbulence, then completes, completes with
    /// the message box closed, or chains into the colour-reagent pour, depending on the step.
    /// </summary>
    private void CompletedCylinderRotate(GameObject obj, bool state)
    {
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_NITRICACID_MESSZYCYLINDER_TO_FLASK1L:
                m_MesszylinderNitricAcidLiquidVolume.turbulence2 = 0f;
                m_FlaskLiquidVolume.turbulence2 = 0f;
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.MOVE_HYDROCHORICACID_MESSZYCYLINDER_TO_FLASK1L:
                m_MesszylinderHydrochoricAcidLiquidVolume.turbulence2 = 0f;
                m_FlaskLiquidVolume.turbulence2 = 0f;
                m_MessageBoxClose = true;
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.MOVE_MESSZYCYLINDER_TO_BEAKER500ML:
                m_Beaker500mlLiquidVolume.turbulence2 = 0f;
                m_MesszylinderLiquidVolume.turbulence2 = 0f;
                // Chains into the next pour without calling CompleteAction, so the done callback
                // is still pending for the colour-reagent cylinder.
                MoveColorReagentMesszylinderToBeaker500ml();
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_MESSZYCYLINDER_TO_BEAKER500ML:
                m_Beaker500mlLiquidVolume.turbulence2 = 0f;
                m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0f;

                m_MessageBoxClose = true;
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// End of the water bottle's return. The 1 L step completes with the message box closed; the
    /// 100 ml step chains into closing the cap.
    /// </summary>
    private void CompletedDistilledWaterRotate(GameObject obj, bool state)
    {
        switch (m_State)
        {
            case PreparationOfAnalysisSample.FILL_FLASK1L_BY_DISTILLEDWATER:
                m_FlaskLiquidVolume.turbulence2 = 0f;
                m_MessageBoxClose = true;
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.FILL_FLASK100ML_BY_DISTILLEDWATER:            
                m_Flask_100mlLiquidVolume.turbulence2 = 0f;
                CloseFlask100mlCap();
                break;
        }
    }

    /// <summary>
    /// End of a flask's return rotation. It re-attaches the cap that was detached before the flask
    /// moved, at a fixed local offset, then completes for the 1 L flask or chains into the
    /// cylinder-to-beaker pour for the 500 ml flask.
    /// </summary>
    private void CompletedFlaskRotate(GameObject obj, bool state)
    {
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_FLASK1L_TO_MESSZYCYLINDER:
                m_MesszylinderLiquidVolume.turbulence2 = 0f;
                m_Flask_Cap.transform.parent = m_Flask.transform;
                m_Flask_Cap.transform.localPosition = new Vector3(0.1f, 0f, 0.030f);
                CompleteAction();
                break;
            case PreparationOfAnalysisSample.MOVE_COLORREAGENT_FLASK_TO_MESSZYCYLINDER:
                m_MesszylinderColorReagentLiquidVolume.turbulence2 = 0f;
                m_Flask_ColorReagent_Cap.transform.parent = m_Flask_ColorReagent.transform;
                m_Flask_ColorReagent_Cap.transform.localPosition = new Vector3(0f, 0.08f, 0.020f);

                MoveMesszylinderToBeaker500ml();
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                break;
        }
    }
    #region Transition Function
    /// <summary>
    /// Opening the door calls CompletedTransition when done. Closing it calls nothing.
    /// </summary>
    public void OpenCloseMicroScaleDoor(bool state)
    {
        StartCoroutine(DoorTransition(m_MicroScale_Door, state, 0.5f, CompletedTransition));
    }

    /// <summary>
    /// Runs after the scale door opens and dispatches on the step. It moves the dish onto the
    /// scale, runs the spoon pour into the dish, or lifts the dish to the table flask. In any other
    /// step the opened door has no effect.
    /// </summary>
    private void CompletedTransition()
    {
        var pivots = m_DishSpline.GetComponentsInChildren<SplineAnchor>();
        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE:
                foreach (var pivot in pivots)
                {
                    if (pivot.name == "DishAnchor")
                    {
                        pivot.gameObject.transform.position = m_Dish.transform.position;
                    }

                    if (pivot.name == "TargetAnchor")
                    {
                        GameObject childObj = m_MicroSacle.transform.Find("Position_Dish").gameObject;
                        if (childObj)
                        {
                            pivot.gameObject.transform.position = childObj.transform.position;
                        }
                    }
                }
                Tween.Spline(m_DishSpline, m_Dish.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                break;
            case PreparationOfAnalysisSample.MOVE_POTASSIUM_TO_DISH:
                var spoonPivots = m_SpoonSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var pivot in spoonPivots)
                {
                    if (pivot.name == "SpoonAnchor")
                    {
                        pivot.gameObject.transform.position = m_Spoon.transform.position;
                    }

                    if (pivot.name == "TargetAnchor")
                    {
                        GameObject childObj = m_Dish.transform.Find("Position_Spoon").gameObject;
                        if (childObj)
                        {
                            pivot.gameObject.transform.position = childObj.transform.position;
                        }
                    }
                }
                // The dish and spoon colliders stay off during the pour, so clicks can't restart
                // it. CompletedReturnSpoonAction re-enables them when the spoon heads back.
                m_Dish.GetComponent<BoxCollider>().enabled = false;
                m_Spoon.GetComponent<BoxCollider>().enabled = false;

                // A new powder instance is created on the spoon at the same offset
                // MovePotassiumToDish uses.
                var powderObj = Resources.Load("Prefabs/Powder_Monoammonium") as GameObject;
                m_PowderParticle_Potassium = Instantiate(powderObj);
                m_PowderParticle_Potassium.transform.parent = m_Spoon.transform;
                m_PowderParticle_Potassium.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                m_PowderParticle_Potassium.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);

                Tween.Spline(m_SpoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedSpoonAction, true);
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-90, -180, -90), false, true, CompletedAnimation));
                break;
            case PreparationOfAnalysisSample.MOVE_DISH_TO_FLASK:
                foreach (var pivot in pivots)
                {
                    if (pivot.name == "DishAnchor")
                    {
                        pivot.gameObject.transform.position = m_Dish.transform.position;
                    }

                    if (pivot.name == "TargetAnchor")
                    {
                        GameObject childObj = m_Flask_Table.transform.Find("Position_DishOnFlask").gameObject;
                        if (childObj)
                        {
                            pivot.gameObject.transform.position = childObj.transform.position;
                        }
                    }
                }

                Tween.Spline(m_DishSpline, m_Dish.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishAction, true);
                break;
        }
    }

    /// <summary>
    /// Shows POWERON_MICROSCALE_VALUE or a blank, then completes with the message box closed.
    /// </summary>
    public void OnOffMicroScale(bool state)
    {
        if (state)
        {
            SetMicroScaleText(POWERON_MICROSCALE_VALUE, false);
        }
        else
        {
            SetMicroScaleText(string.Empty, false);
        }

        m_MessageBoxClose = true;
        CompleteAction();
    }

    /// <summary>
    /// Writes value while the scale is powered and blanks it otherwise. With random true it starts
    /// a jitter toward value. It begins by stopping every coroutine on this component, so callers
    /// start their own animations after calling it.
    /// </summary>
    public void SetMicroScaleText(string value, bool random)
    {
        StopAllCoroutines();
        if (MicroScalePowerState)
        {
            m_Scale_Text.text = value;

            if (random)
            {
                RandomWeightControl(value);
            }
        }
        else
        {
            m_Scale_Text.text = string.Empty;
        }
    }

    /// <summary>
    /// Parses the display text as a float and starts the jitter. The text must be numeric, such as
    /// MONOAMMONIUM_MICROSCALE_VALUE.
    /// </summary>
    void RandomWeightControl(string text)
    {
        var value = float.Parse(text);

        StartCoroutine(RandomMicroScaleWeight(value, DEFAULT_MOVE_TIME, CompletedScaleWeight));
    }

    /// <summary>
    /// Slides obj along local y only, with an eased curve. A negative time falls back to 1 s. When
    /// the door is already at its destination nothing is animated, and an opening still calls the
    /// callback at once, synchronously inside StartCoroutine.
    /// </summary>
    IEnumerator DoorTransition(GameObject obj, bool openClose, float t, Action callback)
    {
        t = t >= 0f ? t : 1.0f;

        // With openClose true, openPos holds the start, m_ClosePosition, and closePos the
        // destination, m_OpenPosition; closing swaps them.
        Vector3 openPos = !openClose ? m_OpenPosition : m_ClosePosition;
        Vector3 closePos = openClose ? m_OpenPosition : m_ClosePosition;

        // The skip test compares the whole local position with the destination, whose x and z are
        // 0.
        if (closePos != obj.transform.localPosition)
        {
            yield return null;

            Vector3 orignalPos = obj.transform.localPosition;
            float elapsedTime = 0.0f;

            while (elapsedTime < t)
            {
                float ratio = elapsedTime / t;
                ratio = Mathf.Lerp(-90f, 90f, ratio);
                // Maps the linear ratio through a sine from -90° to 90°, rescaled to 0..1, for an
                // ease in and out. Example: a ratio of 0.25 gives (sin(-45°) + 1) / 2 ≈ 0.146, so
                // after a quarter of the time the door has moved about 15% of the way.
                ratio = (Mathf.Sin(ratio * Mathf.Deg2Rad) + 1.0f) / 2.0f;
                orignalPos = obj.transform.localPosition;
                Vector3 endPos = Vector3.Lerp(openPos, closePos, ratio);
                orignalPos.y = endPos.y;
                obj.transform.localPosition = orignalPos;
                yield return null;
                elapsedTime += Time.deltaTime;
            }

            // Snaps y to the destination because the last loop frame stops short of ratio 1.
            orignalPos = obj.transform.localPosition;
            orignalPos.y = closePos.y;
            obj.transform.localPosition = orignalPos;
        }

        // Only an opening reports back, so the dish and spoon moves start after the door is open,
        // and CompletedReturnSpoonAction's close triggers nothing.
        if (callback != null && openClose)
        {
            callback();
        }
    }

    /// <summary>
    /// Shows random readings between originValue and originValue + 0.0005, each formatted to four
    /// decimals, then settles on the exact value. For 0.45 the readings fall between 0.4500 and
    /// 0.4505 before the final 0.4500.
    /// </summary>
    IEnumerator RandomMicroScaleWeight(float originValue, float duration, Action callback)
    {
        float elapsedTime = 0f;
        float rangeValue = originValue + 0.0005f;

        float calcValue = 0;
        while (elapsedTime < duration)
        {
            // Each pass adds twice one frame's delta but also waits 0.1 s, so the length is
            // counted in passes rather than seconds. At a steady 60 fps a 1.5 s duration gives
            // about 45 passes, roughly five seconds of jitter.
            elapsedTime += Time.deltaTime * 2f;
            yield return new WaitForSeconds(0.1f);

            calcValue = UnityEngine.Random.Range(originValue, rangeValue);
            m_Scale_Text.text = calcValue.ToString("N4");
            yield return null;
        }

        m_Scale_Text.text = originValue.ToString("N4");

        if (callback != null) callback();
    }

    /// <summary>
    /// Completion hook for the jitter; it does nothing, so no step waits on the reading settling.
    /// </summary>
    void CompletedScaleWeight()
    {
    }

    /// <summary>
    /// Sets the hood switches, lamp objects and door to fixed on or off poses without animation.
    /// </summary>
    void InitializeFumeHood(bool state)
    {
        if (state)
        {
            //Flume 후드, 전원 버튼, 도어 위치 고정
            m_FumeHood2_BlowerSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 45));
            m_FumeHood2_LampSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 45));
            m_FumeHood2_Lamp_On.SetActive(true);
            m_FumeHood2_Lamp_Off.SetActive(false);
            m_FumeHood2_Door.transform.localPosition = new Vector3(0f, 0f, 0.6f);
        }
        else
        {
            m_FumeHood2_BlowerSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 135));
            m_FumeHood2_LampSwitch.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 135));
            m_FumeHood2_Lamp_On.SetActive(false);
            m_FumeHood2_Lamp_Off.SetActive(true);
            m_FumeHood2_Door.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Plays a cap's spline forward to open or backward to close, matching the cap by name. Opening
    /// reports to CompletedCapAction; closing reports only for the 100 ml cap, whose close step
    /// completes there.
    /// </summary>
    void OpenCloseCap(GameObject obj, bool state)
    {
        switch (obj.name)
        {
            case "Flask_Cap":
                if (state)
                {
                    Tween.Spline(m_OpenFlask1000mlCapSpline, m_Flask_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                }
                else
                {
                    Tween.Spline(m_OpenFlask1000mlCapSpline, m_Flask_Cap.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                }
                break;
            case "Flask_500ml ColorReagent_Cap":
                if (state)
                {
                    Tween.Spline(m_OpenFlask500mlCapSpline, m_Flask_ColorReagent_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                }
                else
                {
                    Tween.Spline(m_OpenFlask500mlCapSpline, m_Flask_ColorReagent_Cap.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
                }
                break;
            case "Flask_100ml_Cap":
                if (state)
                {
                    Tween.Spline(m_OpenFlask100mlCapSpline, m_Flask_100ml_Cap.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                }
                else
                {
                    Tween.Spline(m_OpenFlask100mlCapSpline, m_Flask_100ml_Cap.transform, 1f, 0f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedCapAction, true);
                }
                break;
        }
    }

    /// <summary>
    /// Waits the given time, then, if the step is still MOVE_DISH_TO_FLASK, leaves the powder on
    /// the table flask and sends the dish back to its saved position.
    /// </summary>
    IEnumerator DelayDishMove(float elapse)
    {
        yield return new WaitForSeconds(elapse);

        switch (m_State)
        {
            case PreparationOfAnalysisSample.MOVE_DISH_TO_FLASK:
                // The powder leaves the dish for the table flask and becomes physical so it falls
                // in. CompletedDishTransition later hides it and activates m_Flask.
                m_PowderParticle_Potassium.transform.parent = m_Flask_Table.transform;
                PowderSetKinematic(m_PowderParticle_Potassium, false);

                var pivots = m_DishSpline.GetComponentsInChildren<SplineAnchor>();
                foreach (var pivot in pivots)
                {
                    if (pivot.name == "DishAnchor")
                    {
                        pivot.gameObject.transform.position = m_Dish.transform.position;
                    }

                    if (pivot.name == "TargetAnchor")
                    {
                        pivot.gameObject.transform.position = m_OriginDishPosition;
                    }
                }
                Tween.Spline(m_DishSpline, m_Dish.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedDishTransition, true);
                // The upright rotation passes state false, so the spline's CompletedDishTransition
                // is what ends the step.
                StartCoroutine(RotateObj(m_Dish, new Vector3(-90, 0, 0), false, true, CompletedAnimation));
                break;
        }
    }

    #endregion

    /// <summary>
    /// Empty completion handler passed to the camera director.
    /// </summary>
    private void CompleteCameraMove()
    {
    }

    /// <summary>
    /// Ends a step. When m_MessageBoxClose is set, the flag is reset and the story message box is
    /// closed. The stored done action runs at most once, because it is cleared right after the
    /// call.
    /// </summary>
    private void CompleteAction()
    {
        if (m_MessageBoxClose)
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

    /// <summary>
    /// Sets isKinematic on every Rigidbody in obj and its children. true freezes the powder and
    /// false lets physics move it.
    /// </summary>
    void PowderSetKinematic(GameObject obj, bool kinematic)
    {
        var childTransforms = obj.GetComponentsInChildren<Transform>();
        Rigidbody rb;
        foreach (var childTransform in childTransforms)
        {
            rb = childTransform.gameObject.GetComponent<Rigidbody>();
            if (rb)
            {
                rb.isKinematic = kinematic;
            }
        }
    }

    /// <summary>
    /// Hold-mode pick-up. The object flies along the spline to camera child 0's position, becomes a
    /// child of that camera child, and shrinks to a tenth of its scale over the same 1 s.
    /// </summary>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = obj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                pivot.gameObject.transform.position = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).position;
            }
        }

        // The object is reparented before the tween starts. Assigning parent keeps world position,
        // so the spline still starts where the object stood.
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(AnimationScale(obj, 1f, true, null));
    }

    /// <summary>
    /// Hold-mode lay-down. The end point is the beaker's Position_Pipet, the basket's
    /// PositionUnMountPipette, or else the target's own position. The object joins the target's
    /// parent, grows back ten times over 1 s, and is turned to the pose that fits the target.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = obj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                if (target.name.Contains("Beaker500ml"))
                {
                    pivot.gameObject.transform.position = target.transform.Find("Position_Pipet").gameObject.transform.position;
                }
                else if (target.name.Contains("WasteBasket"))
                {
                    pivot.gameObject.transform.position = target.transform.Find("PositionUnMountPipette").gameObject.transform.position;
                }
                else
                {
                    pivot.gameObject.transform.position = target.transform.position;
                }
            }
        }

        if (target)
        {
            HighlightObj(target, false);
        }

        // Reparenting to the target's parent detaches the object from the camera, so camera motion
        // no longer moves it during the tween.
        obj.transform.parent = target.transform.parent;
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(AnimationScale(obj, 1f, false, null));

        if (target.name.Contains("Beaker500ml"))
        {
            StartCoroutine(RotateObj(obj, new Vector3(90, 90, 0), false, null));
        }
        else if (target.name.Contains("WasteBasket"))
        {
            StartCoroutine(RotateObj(obj, new Vector3(90, 0, 0), false, null));
        }
    }

    /// <summary>
    /// Completion of both hold-mode tweens, told apart by the toolbar state. After a pick-up it
    /// centres the held object and points the guide at the next target. After a lay-down it clears
    /// the hold and completes the beaker step or arms the ejector. The camera is unlocked in both
    /// cases.
    /// </summary>
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (state == ToolbarButtonState.HOLD_READY)
        {
            // Zero local position centres the object on the camera child it now belongs to.
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            //기존 목적지 사물이 해당 사물 이동으로 인해 지정되지 않은 상태로 변경
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }

            if (m_State == PreparationOfAnalysisSample.MOVE_PIPETTE_TO_BEAKER500ML)
            {
                HighlightObj(m_Beaker500ml, true, null);
                MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
                if (m_ImageBlinker != null)
                    m_ImageBlinker.SetActive(true);
            }
            else
            {
                HighlightObj(m_WasteBasketObj, true, null);
                MoveCamera(m_MoveCameraPipetteObj, DEFAULT_MOVE_TIME);
                if (m_ImageBlinker != null)
                    m_ImageBlinker.SetActive(true);
            }
        }

        // The toolbar's state is read once at the start of this method, so this branch acts on
        // that same value.
        if (state == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            m_MoveObjectPositionName = string.Empty;
            m_HoldObject = null;
            m_LastSelectObject = null;

            if (m_State == PreparationOfAnalysisSample.MOVE_PIPETTE_TO_BEAKER500ML)
            {
                m_MessageBoxClose = true;
                CompleteAction();
            }
            else
            {
                HighlightObj(m_Pipet5000EjectorObj, true, null);
            }
        }

        // Releases the lock taken when the move started, whichever branch ran.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // After CompleteAction has run in the beaker branch the flag is already clear; this block
        // acts only when the flag is still set here.
        if (m_MessageBoxClose)
        {
            m_MessageBoxClose = false;
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            if (m_DoneAction != null)
            {
                m_DoneAction();
                m_DoneAction = null;
            }
        }
    }

    ///<summary>
    ///스케일 처리
    ///</summary>
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, Action callback)
    {
        float time = 0f;
        var startScale = target.transform.localScale;
        // The end scale is derived from the scale at the start. Going to the camera multiplies by
        // 0.1 and coming back by 10, so a 1.0 object becomes 0.1 and then 1.0 again.
        var endScale = isCamera ? target.transform.localScale * 0.1f : target.transform.localScale * 10f;

        while (time <= totalTime)
        {
            time = time + Time.deltaTime;
            target.transform.localScale = Vector3.Lerp(startScale, endScale, time / totalTime);
            yield return null;
        }

        // Snaps to the exact end scale after the last lerp step.
        target.transform.localScale = endScale;
        if (callback != null) callback();
    }

    public Pipette_Stat GetPipetStatus()
    {
        return m_PipetState;
    }

    /// <summary>
    /// Records the plunger state; no state has an extra action.
    /// </summary>
    public void SetPipetStatus(GameObject volumeBtnObj, Pipette_Stat state)
    {
        m_PipetState = state;

        switch (m_PipetState)
        {
            case Pipette_Stat.ReleasePosition:
                break;
            case Pipette_Stat.None:
                break;
        }
    }

    public Pipette_Ejector_Stat GetPipetEjectorStatus()
    {
        return m_PipetEjectorState;
    }

    /// <summary>
    /// Ejector press and release for the 5000 pipette. The press frees the tip's physics so it
    /// drops. The release moves the tip under the waste basket, freezes it where it landed, sends
    /// the pipette back to its stand and resets the plunger state.
    /// </summary>
    public void SetPipetEjectorStatus(GameObject EjectorBtnObj, Pipette_Ejector_Stat state)
    {
        GameObject pipetObj = m_Pipet5000Obj;

        if (pipetObj == null)
            return;

        m_PipetEjectorState = state;

        switch (m_PipetEjectorState)
        {
            case Pipette_Ejector_Stat.Press:
                // The tip must still be a child named Pipette_Tips at both press and release.
                Transform pipetTipTransform = pipetObj.transform.Find("Pipette_Tips");
                Rigidbody rb = pipetTipTransform.gameObject.GetComponent<Rigidbody>();
                if (rb)
                {
                    rb.isKinematic = false;
                }
                break;
            case Pipette_Ejector_Stat.None:
                pipetTipTransform = pipetObj.transform.Find("Pipette_Tips");
                pipetTipTransform.parent = m_WasteBasketObj.transform;
                rb = pipetTipTransform.gameObject.GetComponent<Rigidbody>();
                if (rb)
                {
                    rb.isKinematic = true;
                }

                // The pipette returns to m_Pipet5000OriginPos, and MovePipetToPipetStandCompleted
                // then completes the basket step.
                MovePipetToPipetStand(pipetObj, m_PipetteSpline, MovePipetToPipetStandCompleted);
                m_PipetState = Pipette_Stat.None;
                break;
        }
    }

    /// <summary>
    /// Presses the plunger 0.021 further along local z over 0.5 s, then records FirstStop.
    /// </summary>
    public void SetFirstStopSelectedPipette(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.021f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.FirstStop);
        }));
    }

    /// <summary>
    /// Moves the plunger back 0.021 over 1 s and records ReleasePosition. If the beaker is exactly
    /// at CURRENT, 0.176, it also draws the beaker down to 0.1751.
    /// </summary>
    public void SetFirstReleasePositionSetPipette(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.021f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 1f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
        }));

        if (m_Beaker500mlLiquidVolume != null)
        {
            // Exact equality holds because the colour-reagent pour ends exactly on 0.176. After
            // one aspiration the level is 0.1751, so later releases draw nothing.
            if (m_Beaker500mlLiquidVolume.level == FILL_BEAKER500_CURRENT_LEVEL)
            {
                StartCoroutine(AnimateLiquidVolume(m_Beaker500mlLiquidVolume, m_Beaker500mlLiquidVolume.level, FILL_BEAKER500_TARGET97_LEVEL, 1f, true, CompleteAnimateLiquidVolume));
            }
        }
    }

    /// <summary>
    /// Presses the plunger 0.025 to the second stop and dispenses into the last selected vessel; in
    /// the pipette fill step that vessel is the 100 ml flask. Without a last selection it only logs
    /// a warning.
    /// </summary>
    public void SetSecondStopSelectedPipette(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.025f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.SecondStop);
        }));
        //가져오기
        switch (m_State)
        {
            case PreparationOfAnalysisSample.FILL_PIPETTE_BY_BEAKER3ML:
                m_LastSelectObject = m_Flask_100ml;
                break;
        }

        if (m_LastSelectObject == null)
        {
            Debug.LogWarning("m_LastSelectObject is null!!! ");
            return;
        }

        LiquidVolume liquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();
        if (liquidVolume != null)
        {
            // Any level below ZERO is raised to it, so the exact check that follows can match.
            if(liquidVolume.level < FILL_FLASK100_ZERO_LEVEL)
            {
                liquidVolume.level = FILL_FLASK100_ZERO_LEVEL;
            }

            // The dispense happens only from exactly ZERO, 0.44, so a second press adds nothing. A
            // reading of 3000 fills to 0.475; any other reading fills to 0.48.
            if (liquidVolume.level == FILL_FLASK100_ZERO_LEVEL)
            {
                if (GetPipetVolume(m_Pipet5000PlungerObj) == 3000f)
                {
                    StartCoroutine(AnimateLiquidVolume(liquidVolume, liquidVolume.level, FILL_FLASK100_TARGET03_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteLiquidVolume));
                }
                else
                {
                    StartCoroutine(AnimateLiquidVolume(liquidVolume, liquidVolume.level, FILL_FLASK100_TARGET05_LEVEL, FILL_SECONDLEVEL_MASSFLASK_TIME, true, CompleteLiquidVolume));
                }
            }
        }
    }

    /// <summary>
    /// Returns the plunger from the second stop and removes the plunger and mouse-over controllers,
    /// ending plunger use.
    /// </summary>
    public void SetSecondReleasePositionSetPipette(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.025f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetStatus(obj, Pipette_Stat.None);
        }));

        EnablePipetPlungerButtonController(m_Pipet5000PlungerObj, false);
    }

    /// <summary>
    /// Pipet Tip 버튼 클릭 이벤트
    /// </summary>
    /// <param name="obj">Ejector Button</param>
    public void SetTipEjectButtonPressEvent(GameObject obj)
    {
        GameObject pipetObj = m_Pipet5000Obj;

        if (pipetObj == null)
            return;

        // Without a tip the popup opens directly and nothing moves.
        if (!IsMountPipetTip(pipetObj))
        {
            m_WarningMessageBoxObj.SetActive(true);
            m_MessageText.text = "팁이 장착되어 있지 않습니다.";
            return;
        }

        GameObject pipetTip = pipetObj.transform.GetChild(0).gameObject;

        Vector3 startPos = obj.transform.localPosition;
        // The ejector button travels 0.01 along local z over 0.5 s before the Press state frees
        // the tip.
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
        }));
    }

    /// <summary>
    /// Returns the ejector by 0.01 over 0.5 s. The None state then parks the tip and sends the
    /// pipette home.
    /// </summary>
    public void SetTipEjectButtonReleaseEvent(GameObject obj)
    {
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);

        StartCoroutine(PlungerButtonMove(obj, startPos, endPos, 0.5f, () =>
        {
            SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
        }));
    }

    #region Pipet Function>>> START
    /// <summary>
    /// 팁박스로 마이크로 피펫 이동
    /// </summary>
    /// <param name="obj">Pipet Obj</param>
    /// <param name="tipBoxObj">PipetTip Box obj</param>
    /// <param name="spline">Pipet move spline(Path)</param>
    /// <param name="callback">callback function</param>
    private void MoveToPipetTipBox(GameObject obj, GameObject tipBoxObj, Spline spline, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = obj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                // The box must have a PositionUnMountPipette child, the hover point above the
                // tips.
                GameObject childObj = tipBoxObj.transform.Find("PositionUnMountPipette").gameObject;
                if (childObj)
                {
                    pivot.gameObject.transform.position = childObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// 마이크로 피펫에 팁 장착
    /// </summary>
    /// <param name="pipetObj">Pipet Obj</param>
    /// <param name="tipObj">PipetTip Obj</param>
    /// <param name="spline">Pipet mount spline(Path)</param>
    /// <param name="callback">callback function</param>
    /// <param name="state">true = spline(mount from position UnMountPosition to MountPosition), false = spline(mount from position MountPosition to UnMountPosition)</param>
    private void MountPipetTip(GameObject pipetObj, GameObject tipObj, Spline spline, Action<GameObject> callback, bool state)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = pipetObj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                GameObject childObj = null;

                // true aims at the box's PositionMountPipette marker, down onto the tip; false
                // aims back at PositionUnMountPipette.
                if (state == true)
                {
                    childObj = tipObj.transform.Find("PositionMountPipette").gameObject;
                }
                else
                {
                    childObj = tipObj.transform.Find("PositionUnMountPipette").gameObject;
                }

                if (childObj)
                {
                    pivot.gameObject.transform.position = childObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, m_PipetMountTime, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// 마이크로 피펫 이동(Beaker에 액체 담기)
    /// </summary>
    /// <param name="pipetObj">Pipet Obj</param>
    /// <param name="target">target Obj</param>
    /// <param name="spline">Pipet mount spline(Path)</param>
    /// <param name="callback">callback function</param>
    private void MovePipToTargetObject(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = pipetObj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                // The target must have a Position_Pipet child; the pipette travels to it over
                // DEFAULT_MOVE_TIME.
                GameObject childObj = target.transform.Find("Position_Pipet").gameObject;
                if (childObj)
                {
                    pivot.gameObject.transform.position = childObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// 마이크로 피펫 폐기물 바구니 behavior
    /// </summary>
    /// <param name="pipetObj">Pipet Obj</param>
    /// <param name="target">Container(target) Obj</param>
    /// <param name="spline">Pipet move spline(Path)</param>
    /// <param name="callback">callback function</param>
    private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = pipetObj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                // The basket's PositionUnMountPipette marker is the point above the basket where
                // the tip is ejected.
                GameObject childObj = target.transform.Find("PositionUnMountPipette").gameObject;
                if (childObj)
                {
                    pivot.gameObject.transform.position = childObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// 마이크로 스탠드로 마이크로 피펫 이동
    /// </summary>
    /// <param name="pipetObj">Pipet Obj</param>
    /// <param name="spline">Pipet move spline(Path)</param>
    /// <param name="callback">callback function</param>
    private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
    {
        var pivots = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var pivot in pivots)
        {
            if (pivot.name == "StartAnchor")
            {
                pivot.gameObject.transform.position = pipetObj.transform.position;
            }

            if (pivot.name == "EndAnchor")
            {
                // Only Pipette5000 has a known home. For any other name the end anchor keeps its
                // previous position.
                switch (pipetObj.name)
                {
                    case "Pipette5000":
                        pivot.gameObject.transform.position = m_Pipet5000OriginPos;
                        break;
                }
            }
        }

        Tween.Spline(spline, pipetObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The pipette is turned back to its resting pose as it travels, with no callback; the
        // spline's completion ends the step.
        StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, false, null));
    }

    /// <summary>
    /// Completes the basket step and moves the camera to the overview.
    /// </summary>
    private void MovePipetToPipetStandCompleted(GameObject target)
    {
        CompleteAction();
        MoveCamera(this.gameObject, DEFAULT_MOVE_TIME);
    }

    /// <summary>
    /// Pipet 물리 버튼 이동
    /// </summary>
    /// <param name="obj">이동 영향을 받을 Obj</param>
    /// <param name="startPos">start position</param>
    /// <param name="endPos">end position</param>
    /// <param name="durationTime">move duration time</param>
    /// <param name="done">callback function</param>
    /// <returns></returns>
    IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
    {
        float elapsedTime = 0f;

        while (elapsedTime <= durationTime)
        {
            elapsedTime += Time.deltaTime;
            // Vector3.Lerp clamps once the elapsed time passes the duration, so the final frame
            // sits exactly on endPos before done runs.
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);

            yield return null;
        }

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Maps a pipette button to its pipette by the button's parent name. Only Pipette5000 is known;
    /// any other parent gives null.
    /// </summary>
    private GameObject GetSelectPipette(GameObject obj)
    {
        if (obj == null)
            return null;

        switch (obj.transform.parent.gameObject.name)
        {
            case "Pipette5000":
                return m_Pipet5000Obj;
            default:
                return null;
        }
    }

    /// <summary>
    /// Always returns the tip box's current first child for Pipette5000, and null for other names.
    /// </summary>
    private GameObject GetPipetTip(GameObject obj)
    {
        switch (obj.name)
        {
            case "Pipette5000":
                return m_PipetTipsGreenBlueObj.transform.GetChild(0).gameObject;
            default:
                return null;
        }
    }

    /// <summary>
    /// 피펫의 현재 볼륨값 가져오기
    /// </summary>
    /// <param name="obj">마이크로 피펫 버튼 GameObject</param>
    /// <returns>float Pipet volume</returns>
    float GetPipetVolume(GameObject obj)
    {
        // The button's parent must be named Pipette5000. Without a volume control the last cached
        // volume is returned.
        var volumeControl = GetSelectPipette(obj).GetComponent<PracticePipetVolumeControl>();
        if (volumeControl != null)
        {
            m_PipetVolumeValue = volumeControl.GetCurrentVolume();
        }
        return m_PipetVolumeValue;
    }

    /// <summary>
    /// A pipette counts as tipped when it has a direct child named Pipette_Tips, so each tip object
    /// must carry that name.
    /// </summary>
    bool IsMountPipetTip(GameObject obj)
    {
        bool value = false;

        // Tip이 있는지 검사
        Transform tip = obj.transform.Find("Pipette_Tips");
        if (tip != null)
        {
            value = true;
        }

        return value;
    }

    /// <summary>
    /// Second stage of a mount: the pipette descends onto the tip in the box saved in
    /// m_LastSelectObject.
    /// </summary>
    private void MovePipetToBoxCompleted(GameObject target)
    {
        MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, StartTipMountCompleted, true);
    }

    private void StartTipMountCompleted(GameObject target)
    {
        GameObject tip = GetPipetTip(target);

        // The box's current first tip is attached to the pipette at a fixed local offset, and the
        // pipette then lifts back up.
        tip.transform.parent = target.transform;
        tip.transform.localPosition = new Vector3(0, 0, 0.167f);

        MountPipetTip(target, m_LastSelectObject, m_TipMountSpline, EndTipMountCompleted, false);
    }

    private void EndTipMountCompleted(GameObject target)
    {
        // After the lift the selection is cleared and the step chains into carrying the pipette to
        // the beaker.
        HighlightObj(target, false);
        //Mount Action
        m_FirstSelectObject = null;
        m_LastSelectObject = null;

        MovePipetteToBeaker500ml();
    }
    #endregion >>> END

    /// <summary>
    /// Reports the 100 ml cap flag for an object named Flask_100ml and false for every other name.
    /// </summary>
    bool GetCapState(GameObject obj)
    {
        bool state = false;

        switch (obj.name)
        {
            case "Flask_100ml":
                state = Flask100mlCapOpenState;
                break;
        }

        return state;
    }

    /// <summary>
    /// Opens the warning popup with msg; the close button listener hides it.
    /// </summary>
    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }
}
