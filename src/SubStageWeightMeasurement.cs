/*
 * Runs one weighing step of a lab simulation, in which the user places a dish, spoon and reagent
 * bottle, powers and zeroes a scale, and moves a spoonful of powder onto the dish. Clicks arrive
 * through OnClick (first pick), OnMovePositionClickEvent (table slot) and OnClickEvent (tool
 * actions). Each branches on m_State and on the object held in m_FirstSelectObject. Moves run as
 * Pixelplacement spline tweens, while the scale door and spoon rotations run as coroutines. Their
 * completion callbacks advance m_State and update the scale text, then report the finished step
 * through the one-shot action from SetCallback. PrepareSubstage records the start transforms, and
 * FinalizeSubstage stops every animation, restores those transforms and removes the click
 * components.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using HighlightingSystem;
using UnityEngine.Events;

public partial class SubStageWeightMeasurement : MonoBehaviour
{
    /// <summary>
    /// Only the y value of these is used: DoorTransition slides the door's local y between 0.15
    /// (open) and 0 (closed) and keeps its x and z.
    /// </summary>
    private Vector3 m_OpenPosition = new Vector3(0f, 0.15f, 0f), m_ClosePosition = Vector3.zero;
    /// <summary>
    /// spoonDeployPosition is where the spoon landed on the table, and it is the return point for
    /// MoveSpoonToTargetObject with a null target and for SpoonMoveToTable.
    /// </summary>
    private Vector3 m_SpoonOriginPosition, spoonDeployPosition;

    /**
	* Studio information
	* names = Laboratory01_Substage02_Weight
	* - asset list
	* 시약통 : Potassium
	* 접시저울 : Microscale
	* 접시 : Dish
	* 스푼 : Spoon
	* 닦기(wiper) : Wiper
	*/
    public GameObject m_CameraDirector;
    /// <summary>
    /// EnableExperimentalInstrument walks the direct children of these six groups.
    /// </summary>
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;
    public GameObject m_PipetteGroup;
    /// <summary>
    /// Shown when the spoon is clicked at SPOON_ON_SAMPLE and hidden when the dish is then clicked;
    /// the input field's text is read as the sample weight once the powder reaches the dish.
    /// </summary>
    public GameObject m_WeightPanel;
    public InputField m_WeightValueInputField;
    /// <summary>
    /// Warning popup filled by ShowWarningMessageBox; its close button listener is added in
    /// PrepareSubstage and removed in FinalizeSubstage.
    /// </summary>
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;

    public GameObject m_Dish;
    public GameObject m_Spoon;
    public GameObject m_WiperObj;
    public GameObject m_Sample;
    public GameObject m_Sample_Cap;
    /// <summary>
    /// Table slots that OnClick lights up and makes clickable, but only those with no object
    /// recorded in them.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;
    public GameObject m_ZeroButton;       // Zero Button
    public GameObject m_PowerButton;      // On/Off Button
    public GameObject m_WeighingPlate;    // 접시 저울 판
    public Text m_Scale_Text;             // 전자저울 숫자
    public GameObject m_MicroScale_Door;  // 전자저울 문
    public AudioSource m_ZeroButton_AudioSource;
    public AudioSource m_PowerButton_AudioSource;
    public GameObject m_PowderParticle;   // 가루 파티클
    public GameObject m_MainCameraObj;
    public GameObject m_WeightPanelDummyObj;

    /// <summary>
    /// Used only by MoveDishToWeighingPlate, which first puts dishAnchorObj at the dish's current
    /// position so the path starts where the dish is.
    /// </summary>
    public Spline dishSpline = null;       // Spline Object(dish)
    public Transform dishTransform = null; // Spline Move Object Transform(dish)
    public GameObject dishAnchorObj = null;

    /// <summary>
    /// spoonSpline serves both the click-driven spoon moves (MoveSpoonToTargetObject) and the
    /// public spoon moves, which place spoonAnchorObj and spoonTargetAnchorObj at the start and
    /// end. m_DefaultSpline carries every table-slot move.
    /// </summary>
    public Spline spoonSpline = null;       // Spline Object(spoon)
    public Spline m_DefaultSpline;          // 기본 Spline
    public Transform spoonTransform = null; // Spline Move Object Transform(sppon)
    public Transform spoonTargetOnSampleTransform = null;
    public Transform spoonTargetOnDishTransform = null;
    public GameObject spoonAnchorObj = null;
    public GameObject spoonTargetAnchorObj = null;

    private delegate void CompleteHandler();

    /// <summary>
    /// m_FirstSelectObject is the object picked first. While it is set, OnClick ignores further
    /// picks, and the slot or spoon move acts on it. It is cleared when a move completes and in
    /// FinalizeSubstage.
    /// </summary>
    private GameObject m_CurrentUseObject;             // 현재 사용중인 물건
    private GameObject m_FirstSelectObject;            // 처음 선택한 오브젝트
    /// <summary>
    /// The reagent bottle or dish clicked as the spoon's destination; at SPOON_ON_TABLE its
    /// BoxCollider is switched back on.
    /// </summary>
    private GameObject m_LastSelectObject;             // 마지막으로 선택한 타킷 오브젝트
    /// <summary>
    /// The table slot clicked last; MoveToCompleted records the moved object under its index, and
    /// CompletedTransition moves the dish to it after the door opens.
    /// </summary>
    private GameObject m_CurrentTargetObj;             // 현재 선택한 타겟
    [ReadOnly(false)]
    public GameObject m_OriginObject;                  // 원래 제 위치 오브젝트

    /// <summary>
    /// Parsed from m_WeightValueInputField when the powder reaches the dish and added to the scale
    /// reading.
    /// </summary>
    private float m_WeightSample;
    private float m_VolumeSample;

    /// <summary>
    /// Duration of every spline tween here and of the scale reading's flicker.
    /// </summary>
    private const float DEFAULT_MOVE_TIME = 1.5f;
    private const float m_DefaultTransitionTime = 1f;
    private const float MAX_HIGHLIGHT_TIME = 2f;
    /// <summary>
    /// Length in seconds of each RotateObj turn.
    /// </summary>
    private const float MAX_ROTATION_TIME = 2f;
    /// <summary>
    /// Texts written to the scale display. POTASSIUM_MICROSCALE_VALUE also pre-fills the weight
    /// input field and replaces unparsable input there.
    /// </summary>
    private const string POWERON_MICROSCALE_VALUE = "0.1234";
    private const string DISH_MICROSCALE_VALUE = "2.5144";
    private const string ZERO_MICROSCALE_VALUE = "0.0000";
    private const string EMPTY_MICROSCALE_VALUE = "-2.3910";
    private const string POTASSIUM_MICROSCALE_VALUE = "1.9177";
    /// <summary>
    /// Filled by PrepareSubstage and replayed by FinalizeSubstage.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();  // 시약 준비 대기 상태 초기값 복구를 위해 준비 상태의 위치 정보를 가지고 있는다.

    /// <summary>
    /// Set false while a spline started by MoveSpoonToPotassium, MoveSpoonToDish or
    /// SpoonMoveToTable is running, so a second call starts no second tween. CompletedAnimation or
    /// CompletedDishAnimation sets it true again.
    /// </summary>
    private bool m_SplineMoveState = true;
    /// <summary>
    /// Both flags flip on each click of their button. The zero flag decides whether the sample
    /// weight replaces the reading or is added to it.
    /// </summary>
    private bool m_MicroScaleZeroState = false;
    private bool m_MicroScalePowerState = false;
    private float m_LaboratoryScaleFactor = 0f;
    /// <summary>
    /// When true, HighlightObj also attaches click controls to the highlighted object.
    /// </summary>
    private bool m_InteractionMode = true;

    private CompleteHandler m_CompletionHandler;
    /// <summary>
    /// One-shot step callback: CompleteAction calls it once and clears it, so each step needs a new
    /// SetCallback.
    /// </summary>
    private UnityAction m_DoneAction;
    private List<string> m_ObjectNameList = new List<string>();

    /// <summary>
    /// Flipped by each cap click; scooping from the bottle is refused while it is false.
    /// </summary>
    private bool m_CapOpenState = false;

    /// <summary>
    /// Last object handed to a highlight entry point or to SelectObject; it is returned by
    /// GetSelectObject.
    /// </summary>
    private GameObject m_CurrentObj;

    /// <summary>
    /// Stage of the step. Click handlers and completion callbacks switch on it, so the same click
    /// or callback does different work per stage.
    /// </summary>
    public enum WeightMeasurementStage
    {
        NONE = -1,
        PREPARE_SUBSTAGE,     // 시약 준비 상태
        DISH_TABLE_DEPLOY,    // 접시 배치
        SPOON_TABLE_DEPLOY,   // 스푼 배치
        SAMPLE_TABLE_DEPLOY,  // 시약 배치

        POWERON_MICROSCALE,   // 저울 ON 상태 : Microscale_Door를 Open 시키기 전까지 전자저울 판에 접시를 두는 상황을 허용하지 않는다
        DISH_ON_MICROSCALE,   // 접시 전자저울 위에

        ZERO_BUTTON_CLICK,    // 전자저울 Zero 상태 : 전자저울 Zero가 설정되면 시약 > Potassium(Microscale_Door)을 선택할 수 있다

        SPOON_ON_SAMPLE,      // Potassium on Microscale Door
        SPOON_ON_DISH,        // Potassium on Microscale
        SAMPLE_IN_DISH_ON_MICROSCALE,
        SPOON_ON_TABLE,
        FINALIZE_SUBSTAGE,
    }

    /// <summary>
    /// SpoonStatus and DishStatus are set by this class at a few points and exposed only through
    /// their getters and setters; nothing here branches on them.
    /// </summary>
    public enum SpoonStatus
    {
        NONE = -1,
        TABLE_DEPLOY,
        SPOON_ON_SAMPLE,
        SAMPLE_IN_SPOON_ON_SAMPLE,
        EMPTY_SPOON_ON_TABLE,
    }

    public enum DishStatus
    {
        NONE = -1,
        DISH_TABLE_DEPLOY,
        EMPTY_DISH_ON_MICROSCALE,
        SAMPLE_IN_DISH_ON_MICROSCALE,
        SAMPLE_IN_DISH_ON_TABLE,
        SAMPLE_IN_DISH_ON_FLASK,
        EMPTY_DISH_ON_TABLE,
    }

    private WeightMeasurementStage m_State;  // 상태변경
    private bool MicroScalePowerState
    {
        get
        {
            return m_MicroScalePowerState;
        }
        set
        {
            m_MicroScalePowerState = value;
        }
    }
    private bool MicroScaleZeroState
    {
        get
        {
            return m_MicroScaleZeroState;
        }
        set
        {
            m_MicroScaleZeroState = value;
        }
    }

    private DishStatus dishState;
    private SpoonStatus spoonState;

	// Use this for initialization
	void Start()
    {

	}
	
	// Update is called once per frame
	void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftAlt))
        {
        }
    }

    /// <summary>
    /// Must run before FinalizeSubstage so there are transforms to restore. Each call appends four
    /// entries without clearing the list, so repeated calls restore the same objects several times.
    /// </summary>
    public void PrepareSubstage() // 실험 단계 초기화 시점
    {
        SetStageStatus(WeightMeasurementStage.PREPARE_SUBSTAGE);
        EnableExperimentalInstrument(false);  // 실험 기구 상호 작용 불가능

        m_OriginTransformList.Add(new ObjectOriginTransform(m_Dish, m_Dish.transform.position, m_Dish.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoon, m_Spoon.transform.position, m_Spoon.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Sample, m_Sample.transform.position, m_Sample.transform.eulerAngles, null));
        // The cap also keeps its parent, so that FinalizeSubstage re-attaches it there after
        // restoring its position.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Sample_Cap, m_Sample_Cap.transform.position, m_Sample_Cap.transform.eulerAngles, m_Sample_Cap.transform.parent.gameObject));
        
        m_Scale_Text.GetComponent<Text>().text = string.Empty;
        var btnWarningClose = m_MessageButtonObj.GetComponent<Button>();
        // Paired with the RemoveListener in FinalizeSubstage so the listener is not added twice
        // across runs.
        btnWarningClose.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    public void FinalizeSubstage() // 단계 종료 시점
    {
        // Resets the stage and the dish, spoon, scale and cap flags first, so later calls here see
        // a finished step.
        SetStageStatus(WeightMeasurementStage.FINALIZE_SUBSTAGE);
        dishState = DishStatus.NONE;
        spoonState = SpoonStatus.NONE;
        m_MicroScalePowerState = false;
        m_MicroScaleZeroState = false;
        m_CapOpenState = false;
        EnableExperimentalInstrument(true);

        if (m_CurrentUseObject)
        {
            HighlightObj(m_CurrentUseObject, false, null);
        }

        // Both stop lines are needed: StopAllCoroutines ends door moves, rotations and the scale
        // flicker, and Tween.StopAll ends spline moves. Their completion callbacks then never run.
        StopAllCoroutines();
        Tween.StopAll();
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        // A move stopped above never reaches its completion, so what that would release is
        // released here: the selection with its click control and the wiper hidden for the spoon.
        if (m_FirstSelectObject != null)
        {
            EnableObjectClickController(m_FirstSelectObject, false);
            m_FirstSelectObject = null;
        }
        if (m_WiperObj)
        {
            m_WiperObj.SetActive(true);
        }

        if (m_PowderParticle != null)
        {
            Destroy(m_PowderParticle);
        }

        // Entries whose LocalScale is Vector3.zero keep their current scale; only the others have
        // it reset.
        foreach (var target in m_OriginTransformList)
        {
            target.Object.transform.position = target.Position;
            target.Object.transform.eulerAngles = target.EulerAngle;

            if (target.ParentObject != null)
            {
                target.Object.transform.parent = target.ParentObject.transform;
            }

            if (target.LocalScale != Vector3.zero)
            {
                target.Object.transform.localScale = target.LocalScale;
            }
        }

        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
        // DestroyImmediate removes the per-object click and drag components right away, so they
        // are gone before the next step adds its own.
        DestroyImmediate(m_Dish.GetComponent<SubStageObjectDragControl>());
        DestroyImmediate(m_Dish.GetComponent<SubStageObjectClickControl>());
        DestroyImmediate(m_Sample.GetComponent<SubStageObjectDragControl>());
        DestroyImmediate(m_Sample.GetComponent<SubStageObjectClickControl>());
        DestroyImmediate(m_Spoon.GetComponent<SubStageObjectDragControl>());
        DestroyImmediate(m_Spoon.GetComponent<SubStageObjectClickControl>());
        DestroyImmediate(m_Sample_Cap.GetComponent<SubStageObjectClickControl>());
        DestroyImmediate(m_ZeroButton.GetComponent<SubStageObjectClickControl>());
        m_Scale_Text.GetComponent<Text>().text = string.Empty;
        var btnWarningClose = m_MessageButtonObj.GetComponent<Button>();
        btnWarningClose.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// The stage must be set before the highlight, because HighlightObj picks the kind of click
    /// control from m_State: for example, "Spoon" gives SPOON_TABLE_DEPLOY, so the spoon gets
    /// ToolObjectClickControl.
    /// </summary>
    public void DeployObj(GameObject obj, bool state)
    {
        switch (obj.name)
        {
            case "Spoon":
                SetStageStatus(WeightMeasurementStage.SPOON_TABLE_DEPLOY);
                break;
            case "Potassium":
                SetStageStatus(WeightMeasurementStage.SAMPLE_TABLE_DEPLOY);
                break;
            case "Dish":
            case "Dish_2":
            case "Dish_3":
                SetStageStatus(WeightMeasurementStage.DISH_TABLE_DEPLOY);
                break;
        }

        HighlightObj(obj, true, CompleteHighLight);
    }

    /// <summary>
    /// Turns the pulsing highlight on or off. In interaction mode it also attaches a click control
    /// by object name. At the matching table-deploy stage that control is ToolObjectClickControl;
    /// at any other stage it is SubStageObjectClickControl. Only the exact name "Dish" matches
    /// here, so "Dish_2" and "Dish_3" get a highlight but no control. With enable false the
    /// controls are attached too.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        Highlighter highlightObj = obj.GetComponent<Highlighter>();
        highlightObj.enabled = enable ? true : false;
        highlightObj.tween = enable ? true : false;

        if (m_InteractionMode)
        {
            switch (obj.name)
            {
                case "Potassium":  // 시약
                    if (m_State == WeightMeasurementStage.SAMPLE_TABLE_DEPLOY)
                    {
                        EnableObjectClickController(m_Sample, true);
                    }
                    else
                    {
                        EnableObjectsClickController(m_Sample, true);
                    }
                    break;
                case "Potassium_Cap": // 시약 마개
                    EnableObjectsClickController(m_Sample_Cap, true);
                    break;

                case "Dish":
                    if (m_State == WeightMeasurementStage.DISH_TABLE_DEPLOY)
                    {
                        // 처음에 배치된 Dish
                        EnableObjectClickController(m_Dish, true);
                    }
                    else                    
                    {
                        // 활성화된 공간이동 타켓에 배치된 Dish
                        EnableObjectsClickController(m_Dish, true);
                    }
                    break;

                case "Spoon":
                    if (m_State == WeightMeasurementStage.SPOON_TABLE_DEPLOY)
                    {
                        EnableObjectClickController(m_Spoon, true);
                    }
                    else
                    {
                        EnableObjectsClickController(m_Spoon, true); // 처음에 배치된 Spoon
                    }
                    break;

                case "MicroScalePowerButton": // 전자저울의 On/Off 버튼
                    EnableObjectsClickController(m_PowerButton, true);
                    break;

                case "ZeroButton":  // 전자저울 Zero 버튼
                    EnableObjectsClickController(m_ZeroButton, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Selection look: a steady yellow outline with pulsing off. With enable false both steady and
    /// pulse are off and the object loses its highlight.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        Highlighter highlightObj = obj.GetComponent<Highlighter>();
        highlightObj.enabled = enable;
        highlightObj.tween = !enable;
        highlightObj.constant = enable;
        highlightObj.constantColor = Color.yellow;
    }

    private void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// First pick of a table move. A pick made while another object is selected is ignored.
    /// Otherwise each listed slot is turned into a slot index; if ObjectLocationControl reports no
    /// name at that index, the slot is highlighted and made clickable. An occupied slot stays
    /// unlit.
    /// </summary>
    public void OnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Dish":
            case "Potassium":
            case "Spoon":
                if (m_FirstSelectObject != null)
                {
                    return;
                }
                HighlightObj(obj, true);
                m_FirstSelectObject = obj;

                for (int i = 0; i < m_TargetPositionObjList.Length; ++i)
                {
                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)) == string.Empty)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)].GetComponent<Highlighter>().enabled = true;
                        EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_TargetPositionObjList[i].name)], true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Second half of a table move. The dish aimed at the slot named "Target Pos49" does not move
    /// yet: the door opens first, and CompletedTransition moves it only when the stage is
    /// POWERON_MICROSCALE. Every other case moves at once and removes the slot's click control so
    /// it cannot be clicked twice.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        if (m_FirstSelectObject != null)
        {
            switch (m_FirstSelectObject.name)
            {
                case "Dish":
                    if (target.name.Contains("Target Pos49")) // "마이크로 스케일"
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
                case "Potassium":
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                    m_CurrentTargetObj = target;
                    MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                    EnableMovePositionClickController(target, false);
                    break;
                case "Spoon":
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                    m_CurrentTargetObj = target;

                    // The wiper is hidden during the spoon's move and shown again in
                    // MoveToCompleted.
                    if (m_WiperObj)
                    {
                        m_WiperObj.SetActive(false);
                    }

                    MoveObjectToTarget(m_FirstSelectObject, m_DefaultSpline, target, MoveToCompleted);
                    EnableMovePositionClickController(target, false);  // 클릭 비활성화
                    break;
            }
        }
    }

    /// <summary>
    /// StartAnchor goes to the object's current position and EndAnchor to the slot's stored
    /// position, found from the target's name. The object then travels the spline over 1.5 s with
    /// ease in and out. MoveToCompleted treats the callback argument as the moved object.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        SplineAnchor[] spAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in spAnchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                int m_TargetPositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(targetObj.name);                
                anchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[m_TargetPositionIndex];
            }
        }
        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Updates occupancy before anything else. If the moved object's name is recorded at a slot,
    /// that slot is emptied, and the name is then written at the clicked slot. For example, a spoon
    /// going from slot 3 to slot 10 leaves objects[3] empty and puts "Spoon" at 10.
    /// </summary>
    private void MoveToCompleted(GameObject target)
    {
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int m_TargetPositionIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(m_TargetPositionIndex, m_FirstSelectObject.name);

        switch (target.name)
        {
            case "Spoon":
                spoonState = SpoonStatus.TABLE_DEPLOY;
                spoonDeployPosition = m_Spoon.transform.position;
                // Read after SetPositionIndex, so this is the stored position of the slot the
                // spoon has just reached.
                m_SpoonOriginPosition = SingleSceneObject<ObjectLocationControl>.G.posList[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex("Spoon")];

                if (m_WiperObj)
                {
                    m_WiperObj.SetActive(true);
                }

                CompleteAction();
                break;

            case "Potassium":
                CompleteAction();
                break;

            case "Dish":
            case "Dish_2":
            case "Dish_3":
                // With the scale powered, a dish arriving here is taken as being on the scale: the
                // dish reading is shown and the door closes. Without power only the step
                // completes.
                if (MicroScalePowerState)
                {
                    SetMicroScaleText(DISH_MICROSCALE_VALUE, false);
                    SetDishStatus(DishStatus.EMPTY_DISH_ON_MICROSCALE);
                    OpenCloseMicroScaleDoor(false);
                }
                CompleteAction();
                break;
        }

        // Also strips any drag control, since EnableObjectClickController destroys
        // ObjectDragControl in both cases.
        EnableObjectClickController(target, false); // 클릭 비활성화
        m_FirstSelectObject = null;
    }

    /// <summary>
    /// These six entry points each start the pulsing highlight, which attaches a click control
    /// chosen by m_State, and record the object as the current one.
    /// </summary>
    public void PowerOnOffMicroScale(GameObject obj, bool state) // On/Off 버튼 하이라이트
    {
        HighlightObj(obj, true, CompleteHighLight);
        m_CurrentObj = obj;
    }

    public void DishMoveToMicroScale(GameObject obj, bool state)  // Dish 선택 하이라이트
    {
        HighlightObj(obj, true, CompleteHighLight);
        m_CurrentObj = obj;
    }
    
    public void ClickZeroButton(GameObject obj, bool state)       // Zero 버튼 하이라이트
    {
        HighlightObj(obj, true, CompleteHighLight);
        m_CurrentObj = obj;
    }
    
    public void OpenCloseSampleCap(GameObject obj, bool state)    // 시약통 마개
    {
        HighlightObj(obj, true, CompleteHighLight);
        m_CurrentObj = obj;
    }

    public void SpoonMoveToSample(GameObject obj, bool state)     // 스푼을 시약에 넣기 전에
    {
        HighlightObj(obj, true, CompleteHighLight);
        m_CurrentObj = obj;
    }

    public void SpoonMoveToDish(GameObject obj, bool state)     
    {
        HighlightObj(obj, true, CompleteHighLight);
        m_CurrentObj = obj;
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Stored, not called; CompleteAction calls it at the end of the next finished action and then
    /// drops it.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
	    m_DoneAction = doneAction;
    }

    /// <summary>
    /// Only direct children holding both an ObjectDragControl and a MeshCollider are switched; a
    /// child missing either is left as it is.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)  // 실험 기구 전체 인터렉션 비활성화
    {
        List<GameObject> groupList = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup,
            m_PipetteGroup,
        };

        foreach (var group in groupList)
        {
            for (int i = 0; i < group.transform.childCount; ++i)
            {
                GameObject child = group.transform.GetChild(i).gameObject;
                ObjectDragControl dragScript = child.GetComponent<ObjectDragControl>();
                MeshCollider collScript = child.GetComponent<MeshCollider>();

                if (dragScript != null && collScript != null)
                {
                    dragScript.enabled = enable;
                    collScript.enabled = enable;
                }
            }
        }
    }

    public void EnableObjectsBoxCollider(GameObject obj, bool enable)
    {
    }

    /// <summary>
    /// Adding and removing both check first, so repeated calls with the same flag change nothing.
    /// </summary>
    public void EnableObjectMouseOverController(GameObject obj, bool enable)
    {
        if (enable)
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
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    /// <summary>
    /// The drag control is destroyed whether enabling or not, so after any call the object can only
    /// be clicked, or not at all.
    /// </summary>
    public void EnableObjectClickController(GameObject obj, bool enable)
    {
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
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
    /// Same pattern as EnableObjectClickController, but for table slots, which get a
    /// MovePositionClickControl.
    /// </summary>
    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
        if (obj.GetComponent<ObjectDragControl>() != null)
        {
            DestroyImmediate(obj.GetComponent<ObjectDragControl>());
        }

        if (enable)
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
    /// The control is given this component's GameObject as WeightMeasurementObj each time, even
    /// when it already existed.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null)
            {
                obj.AddComponent<SubStageObjectClickControl>();
            }
            obj.GetComponent<SubStageObjectClickControl>().WeightMeasurementObj = gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null)
            {
                DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
            }
        }
    }

    private void SetHandler(CompleteHandler handler)
    {
        m_CompletionHandler = handler;
    }

    public void SetStageStatus(WeightMeasurementStage m_Value)
    {
        m_State = m_Value;
    }

    public WeightMeasurementStage GetStageStatus()
    {
        return m_State;
    }

    public void SetDishStatus(DishStatus m_Value)
    {
        dishState = m_Value;
    }

    public DishStatus GetDishStatus()
    {
        return dishState;
    }

    public void SetSpoonStatus(SpoonStatus m_Value)
    {
        spoonState = m_Value;
    }

    public SpoonStatus GetSpoonStatus()
    {
        return spoonState;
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
    /// Moves dishTransform along dishSpline with ease-in over 1.5 s; CompletedDishAnimation then
    /// sets the reading and completes the step.
    /// </summary>
    public void MoveDishToWeighingPlate(GameObject obj)  // Dish를 전자저울의 판에 놓는다
    {
        dishAnchorObj.transform.position = dishTransform.transform.position;
        Tween.Spline(dishSpline, dishTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseIn, Tween.LoopType.None, null, CompletedDishAnimation, true);
    }

    public void OpenCloseMicroScaleDoor(bool state) // 전자저울
    {
        // A half-second slide; CompletedTransition runs only after an opening, never after a
        // closing.
        StartCoroutine(DoorTransition(m_MicroScale_Door, state, 0.5f, CompletedTransition));
    }

    /// <summary>
    /// After the door opens, the next move depends on the stage. At POWERON_MICROSCALE the dish
    /// goes to the slot stored in m_CurrentTargetObj. At SPOON_ON_SAMPLE the loaded spoon heads for
    /// the dish's spoon position while turning. Because the turn is started with state false, only
    /// the spline's arrival calls CompletedSpoonAction.
    /// </summary>
    private void CompletedTransition()
    {
        switch (m_State)
        {
            case WeightMeasurementStage.POWERON_MICROSCALE:
                MoveObjectToTarget(m_Dish, m_DefaultSpline, m_CurrentTargetObj, MoveToCompleted);
                break;
            case WeightMeasurementStage.SPOON_ON_SAMPLE:  // Wiper로 스크래치 제거
                SetStageStatus(WeightMeasurementStage.SPOON_ON_DISH);
                MoveSpoonToTargetObject(m_Spoon, spoonSpline, m_Dish, CompletedSpoonAction);
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-90f, -90f, 180f), false, CompletedSpoonAction));
                break;
        }
    }

    /// <summary>
    /// The caller flips the power flag first. SetMicroScaleText blanks the display whenever power
    /// is off, so the off branch and the power check agree.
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
        CompleteAction();
    }

    /// <summary>
    /// StopAllCoroutines cancels any earlier flicker, but it also halts every other coroutine of
    /// this component still running, such as a door slide or rotation. Callers that start a
    /// rotation therefore start it after this call.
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
    /// float.Parse follows the current culture and throws on text that does not parse, so the value
    /// passed in must be numeric.
    /// </summary>
    private void RandomWeightControl(string text)
    {
        var floatVal = float.Parse(text);
        StartCoroutine(RandomMicroScaleWeight(floatVal, DEFAULT_MOVE_TIME, CompletedScaleWeight));
    }

    /// <summary>
    /// Handles tool clicks by object name. After the switch the clicked object's
    /// SubStageObjectClickControl is destroyed, so each attached control serves one click. The
    /// warning paths return early and leave the control in place for a retry.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        switch (obj.name)
        {
            case "MicroScalePowerButton":
                HighlightObj(obj, false, null);
                MicroScalePowerState = !MicroScalePowerState;
                // The stage becomes POWERON_MICROSCALE on both the on and the off press.
                SetStageStatus(WeightMeasurementStage.POWERON_MICROSCALE);

                if (m_PowerButton_AudioSource != null)
                {
                    m_PowerButton_AudioSource.Play();
                }

                OnOffMicroScale(MicroScalePowerState);
                break;

            case "ZeroButton":
                HighlightObj(obj, false, null);
                // A second press turns the flag false again; the sample weight is then added to
                // the shown reading instead of replacing it.
                MicroScaleZeroState = !MicroScaleZeroState;
                SetStageStatus(WeightMeasurementStage.ZERO_BUTTON_CLICK);

                if (m_ZeroButton_AudioSource != null)
                {
                    m_ZeroButton_AudioSource.Play();
                }

                StopAllCoroutines();
                SetMicroScaleText(ZERO_MICROSCALE_VALUE, false);
                CompleteAction();
                break;

            case "Spoon":
                // ZERO_BUTTON_CLICK selects the spoon and makes the bottle clickable; that click
                // then comes back through the Potassium case. SPOON_ON_SAMPLE means the spoon is
                // loaded: the weight panel is opened with the default weight and the dish becomes
                // clickable. A spoon click during SPOON_ON_DISH does nothing. Other stages offer
                // the free table slots.
                switch (m_State)
                {
                    case WeightMeasurementStage.SPOON_ON_SAMPLE:
                        m_WeightPanel.SetActive(true);
                        m_WeightValueInputField.text = POTASSIUM_MICROSCALE_VALUE;
                        m_FirstSelectObject = obj;
                        SetOriginObjectName(m_FirstSelectObject);
                        EnableObjectsClickController(m_Dish, true);  // Dish와 상호작용
                        m_Dish.GetComponent<Highlighter>().enabled = true;
                        m_Dish.GetComponent<Highlighter>().tween = true;
                        HighlightObj(obj, true);
						break;
                    case WeightMeasurementStage.SPOON_ON_DISH:
                        break;
                    case WeightMeasurementStage.SPOON_ON_TABLE:
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightObj(obj, true);
                        break;
                    case WeightMeasurementStage.ZERO_BUTTON_CLICK:
                        EnableObjectsClickController(m_Sample, true);  // 시약과 상호작용
                        m_FirstSelectObject = obj;
                        m_Sample.GetComponent<Highlighter>().enabled = true;
                        m_Sample.GetComponent<Highlighter>().tween = true;
                        HighlightObj(obj, true);
                        break;
                    default:
                        m_FirstSelectObject = obj;
                        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                        HighlightObj(obj, true);
                        break;
                }
                break;
            case "Potassium":
                // With the spoon selected and the cap open, the stage becomes SPOON_ON_SAMPLE, the
                // wiper hides and the spoon moves and turns into the bottle. A selection other
                // than the spoon, or a closed cap, only shows a warning.
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject.name.Contains("Spoon") == false)
                    {
                        ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                        return;
                    }

                    if (m_CapOpenState)
                    {
                        SetStageStatus(WeightMeasurementStage.SPOON_ON_SAMPLE);
                        m_LastSelectObject = obj;

                        if (m_WiperObj)
                        {
                            m_WiperObj.SetActive(false);
                        }

                        MoveSpoonToTargetObject(m_FirstSelectObject, spoonSpline, obj, CompletedSpoonAction);
                        StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-65f, -90f, 180f), false, CompletedSpoonAction));
                    }
                    else
                    {
                        ShowWarningMessageBox("시약통의 마개가 닫혀 있습니다. 시약통의 마개를 열고 다시 이동시키세요.");

                        return;
                    }
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                    HighlightObj(obj, false);
                }
                else
                {
                    m_FirstSelectObject = obj;
                    SetOriginObjectName(m_FirstSelectObject);
                    SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                    HighlightObj(obj, true);
                }
                break;

            case "Potassium_Cap":
                {
                    HighlightObj(obj, false, null);
                    // Each click flips the cap and plays the matching clip; CompletedAni completes
                    // the step only for the opening.
                    m_CapOpenState = !m_CapOpenState;
                    bool result = m_CapOpenState;

                    if (result == false)
                    {
                        m_Sample_Cap.GetComponent<Animation>().Play("Potassium_Cap_Close");
                    }
                    else if (result == true)
                    {
                        m_Sample_Cap.GetComponent<Animation>().Play("Potassium_Cap_Open");
                    }
                }
                break;

            case "Dish":
                // With the spoon selected, the dish is the spoon's destination. At SPOON_ON_SAMPLE
                // the panel closes, the dish's BoxCollider is switched off and the powder effect
                // is attached to the spoon. The door then opens, and CompletedTransition carries
                // the spoon over. Without a selection the dish is picked, and while the scale is
                // powered only the slot "Target Pos49" is offered, and only if it is empty.
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject.name.Contains("Spoon")) // "Spoon 과 Dish가 있는 공간 이동"
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        HighlightObj(obj, false);
                        m_LastSelectObject = obj;

                        if (m_State == WeightMeasurementStage.SPOON_ON_SAMPLE)
                        {
                            m_WeightPanel.SetActive(false);
                            obj.GetComponent<BoxCollider>().enabled = false;
                            // Instantiate throws if the prefab cannot be loaded from Resources.
                            GameObject powderObj = Resources.Load("Prefabs/Powder_Potassium") as GameObject;;
                            m_PowderParticle = Instantiate(powderObj);
                            m_PowderParticle.transform.parent = m_Spoon.transform;
                            m_PowderParticle.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            // Fixed local scale and offset on the spoon, so the effect follows the
                            // spoon's path and rotation.
                            m_PowderParticle.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);
                            m_PowderParticle.SetActive(true);
                        }

                        OpenCloseMicroScaleDoor(true);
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
                    SetOriginObjectName(m_FirstSelectObject);
                    if (m_State == WeightMeasurementStage.POWERON_MICROSCALE) // Dish Target Activity
                    {
                        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos49")) == string.Empty)
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos49")].GetComponent<Highlighter>().enabled = true;
                            EnableMovePositionClickController(SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos49")], true);
                        }
                    }

                    HighlightObj(obj, true);
                }
                break;
        }

        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    /// <summary>
    /// Like MoveObjectToTarget, but the end point is the target's direct child named
    /// "Position_Spoon", which the target must have. A null target sends the spoon back to
    /// spoonDeployPosition.
    /// </summary>
    private void MoveSpoonToTargetObject(GameObject obj, Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        SplineAnchor[] spAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (var anchor in spAnchors)
        {
            if (anchor.name == "StartAnchor")
            {
                anchor.gameObject.transform.position = obj.transform.position;
            }

            if (anchor.name == "EndAnchor")
            {
                if (targetObj)
                {
                    GameObject targetPos = targetObj.transform.Find("Position_Spoon").gameObject;
                    if (targetPos)
                    {
                        anchor.gameObject.transform.position = targetPos.transform.position;
                    }
                }
                else
                {
                    anchor.gameObject.transform.position = spoonDeployPosition;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// The spline move is skipped while another gated move runs, but the turn toward the bottle
    /// angle starts anyway. The CompletedAnimation chain then goes on by stage. At SPOON_ON_SAMPLE
    /// it calls MoveSpoonToDish.
    /// </summary>
    public void MoveSpoonToPotassium(GameObject obj)  // 스푼을 시약통으로 이동
    {
        if (m_SplineMoveState)
        {
            m_SplineMoveState = false;
            spoonAnchorObj.transform.position = spoonTransform.transform.position;
            spoonTargetAnchorObj.transform.position = spoonTargetOnSampleTransform.transform.position;
            Tween.Spline(spoonSpline, spoonTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedAnimation, true);
        }

        StartCoroutine(RotateObj(m_Spoon, new Vector3(-65f, -90f, 180f), false, CompletedAnimation));
    }

    public void MoveSpoonToDish(GameObject obj)  // 스푼을 시약통에서 스푼 지지대로 이동
    {
        // 여기서 스푼 끝에 바로 닿지 않는 문제를 해결하기 위해서
        m_PowderParticle.SetActive(true);
        SetStageStatus(WeightMeasurementStage.SPOON_ON_DISH);

        if (m_SplineMoveState)
        {
            m_SplineMoveState = false;
            spoonAnchorObj.transform.position = spoonTransform.transform.position;
            spoonTargetAnchorObj.transform.position = spoonTargetOnDishTransform.transform.position;
            Tween.Spline(spoonSpline, spoonTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedAnimation, true);
        }

        StartCoroutine(RotateObj(m_Spoon, new Vector3(-90f, -90f, 180f), false, CompletedAnimation));
    }

    /// <summary>
    /// Waits elapse seconds before using the gate; if the gate is closed then, neither the move nor
    /// the turn starts.
    /// </summary>
    IEnumerator SpoonMoveToTable(float elapse)
    {
        yield return new WaitForSeconds(elapse);

        if (m_SplineMoveState)
        {
            m_SplineMoveState = false;
            spoonAnchorObj.transform.position = spoonTransform.transform.position;
            spoonTargetAnchorObj.transform.position = spoonDeployPosition;
            Tween.Spline(spoonSpline, spoonTransform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedAnimation, true);
            StartCoroutine(RotateObj(m_Spoon, new Vector3(-90f, 0f, 180f), false, CompletedAnimation));
        }
    }

    IEnumerator HighlightObjForSeconds(GameObject obj, System.Action<GameObject> callback)
    {
        yield return new WaitForSeconds(MAX_HIGHLIGHT_TIME);
        callback(obj);
    }

    /// <summary>
    /// Each frame lerps from the current rotation toward the goal with a fraction of elapsed/2 s.
    /// Because the start moves each frame, the turn closes most of the gap early: at 1 s half of
    /// what is left goes in one frame. Quaternion.Lerp clamps fractions above 1, so the last frame
    /// lands on the goal. The callback runs only when state is true.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, System.Action<GameObject> callback)
    {
        float elapsedTime = 0f;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }
        if (state)
        {
            callback(obj);
        }
    }

    IEnumerator DoorTransition(GameObject obj, bool openClose, float t, System.Action callback)
    {
        // A negative duration falls back to the 1 s default; zero is kept, which skips the loop
        // and snaps to the end.
        t = t >= 0 ? t : m_DefaultTransitionTime;
        Vector3 from = openClose == false ? m_OpenPosition : m_ClosePosition;
        Vector3 to = openClose == true ? m_OpenPosition : m_ClosePosition;

        // A door already at its goal skips the slide, yet an open request still calls back, so the
        // next move is not lost.
        if (to != obj.transform.localPosition)
        {
            Vector3 objPos;
            float elapse = 0f;

            yield return null;
            objPos = obj.transform.localPosition;

            while (elapse < t)
            {
                // Sine easing: progress p becomes (sin(lerp(-90,90,p)°)+1)/2. So p = 0 gives 0, p
                // = 0.5 gives 0.5, p = 1 gives 1, slow at both ends.
                float shift = elapse / t;
                shift = Mathf.Lerp(-90f, 90f, shift);
                shift = (Mathf.Sin(shift * Mathf.Deg2Rad) + 1.0f) / 2.0f;
                objPos = obj.transform.localPosition;

                Vector3 tweenPos = Vector3.Lerp(from, to, shift);
                objPos.y = tweenPos.y;
                obj.transform.localPosition = objPos;

                yield return null;
                elapse += Time.deltaTime;
            }
            objPos = obj.transform.localPosition;
            objPos.y = to.y;
            obj.transform.localPosition = objPos;
        }

        if (callback != null && openClose == true)
        {
            callback();
        }
    }

    /// <summary>
    /// Shows random readings between originValue and originValue + 0.0005 in four decimals. For
    /// example 1.9177 flickers from 1.9177 to 1.9182. It ends on the exact value and then calls
    /// back. Each pass adds twice one frame's delta to elapsedTime and stops once that sum reaches
    /// duration.
    /// </summary>
    private IEnumerator RandomMicroScaleWeight(float originValue, float duration, System.Action callback)
    {
        float elapsedTime = 0f;
        float rangeValue = originValue + 0.0005f;
        float calcValue = 0f;

        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime * 2f;
            yield return new WaitForSeconds(0.1f);
            calcValue = Random.Range(originValue, rangeValue);
            m_Scale_Text.text = calcValue.ToString("N4");
            yield return null;
        }

        m_Scale_Text.text = originValue.ToString("N4");
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Only at SPOON_ON_TABLE does the end of the flicker finish the step. The spoon chain sets
    /// that stage right after starting the flicker.
    /// </summary>
    private void CompletedScaleWeight()
    {
        switch (m_State)
        {
            case WeightMeasurementStage.SPOON_ON_TABLE:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Arrival handler for the click-driven spoon moves, switched by m_State. Arriving at
    /// SPOON_ON_SAMPLE clears the selection and makes the spoon clickable again; the next spoon
    /// click sets it once more, which the later cases rely on. SPOON_ON_DISH tilts the spoon with a
    /// callback back here. SAMPLE_IN_DISH_ON_MICROSCALE sets the reading and returns the spoon to
    /// the table. SPOON_ON_TABLE closes the door.
    /// </summary>
    private void CompletedSpoonAction(GameObject obj)
    {
        switch (m_State)
        {
            case WeightMeasurementStage.SPOON_ON_SAMPLE:
                m_FirstSelectObject = null;
                EnableObjectsClickController(m_Spoon, true);
                m_Spoon.GetComponent<Highlighter>().enabled = true;
                m_Spoon.GetComponent<Highlighter>().tween = true;
                break;
            case WeightMeasurementStage.SPOON_ON_DISH:
                SetStageStatus(WeightMeasurementStage.SAMPLE_IN_DISH_ON_MICROSCALE);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-42.898f, -24.019f, 123.212f), true, CompletedSpoonAction));
                break;
            case WeightMeasurementStage.SAMPLE_IN_DISH_ON_MICROSCALE:
                // Text in the weight field that does not parse is replaced by
                // POTASSIUM_MICROSCALE_VALUE, the value filled in when the spoon is picked at
                // SPOON_ON_SAMPLE.
                if (!float.TryParse(m_WeightValueInputField.text, out m_WeightSample))
                {
                    m_WeightValueInputField.text = POTASSIUM_MICROSCALE_VALUE;
                    m_WeightSample = float.Parse(POTASSIUM_MICROSCALE_VALUE);
                }

                // float.Parse throws unless the display holds a number, so the scale must be
                // powered here. Example: display 2.5144 plus weight 1.9177 shows 4.4321, then
                // flickers. With zero set the entered text is shown instead.
                if (MicroScaleZeroState == false)
                {
                    float currentWeight = float.Parse(m_Scale_Text.text);
                    currentWeight = currentWeight + m_WeightSample;
                    SetMicroScaleText(currentWeight.ToString("N4"), true);
                }
                else
                {
                    SetMicroScaleText(m_WeightValueInputField.text, true);
                }

                if (m_LastSelectObject != null)
                {
                    // The powder is attached to the destination before its children are searched,
                    // so its rigidbodies are among those made dynamic and it settles on the dish.
                    m_PowderParticle.transform.parent = m_LastSelectObject.transform; // Track

                    Transform[] childTransforms = m_LastSelectObject.GetComponentsInChildren<Transform>();
                    foreach (var trans in childTransforms)
                    {
                        Rigidbody rb = trans.gameObject.GetComponent<Rigidbody>();
                        if (rb)
                        {
                            rb.isKinematic = false;
                        }
                    }
                }
                // The stage changes before the return move starts, so its arrival takes the
                // SPOON_ON_TABLE case.
                SetStageStatus(WeightMeasurementStage.SPOON_ON_TABLE);
                MoveSpoonToTargetObject(m_FirstSelectObject, spoonSpline, null ,CompletedSpoonAction);
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 180f, 180f), false, CompletedSpoonAction));
                break;
            case WeightMeasurementStage.SPOON_ON_TABLE:
                if (m_WiperObj)
                {
                    m_WiperObj.SetActive(true);
                }
                m_FirstSelectObject = null;
                m_LastSelectObject.GetComponent<BoxCollider>().enabled = true;
                OpenCloseMicroScaleDoor(false);
                break;
        }
    }

    /// <summary>
    /// Reopens the spline gate and records the dish as on the scale, then finishes the step.
    /// </summary>
    private void CompletedDishAnimation(GameObject obj)
    {
        m_SplineMoveState = true;
        SetMicroScaleText("2.3910", false);
        SetDishStatus(DishStatus.EMPTY_DISH_ON_MICROSCALE);
        CompleteAction();
    }

    /// <summary>
    /// Arrival handler for the public spoon moves. SPOON_ON_SAMPLE goes on to MoveSpoonToDish.
    /// SPOON_ON_DISH tilts the spoon with a callback back here. SAMPLE_IN_DISH_ON_MICROSCALE shows
    /// the weight, drops the powder onto the dish and starts the return after 1 s. SPOON_ON_TABLE
    /// finishes the step. Each step reopens the gate first so the next move can start.
    /// </summary>
    private void CompletedAnimation(GameObject obj)
    {
        switch (m_State)
        {
            case WeightMeasurementStage.SPOON_ON_SAMPLE:
                m_SplineMoveState = true;
                SetSpoonStatus(SpoonStatus.SPOON_ON_SAMPLE);
                MoveSpoonToDish(m_Spoon);
                break;
            case WeightMeasurementStage.SPOON_ON_DISH:
                m_SplineMoveState = true;
                SetStageStatus(WeightMeasurementStage.SAMPLE_IN_DISH_ON_MICROSCALE);
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-42.898f, -24.019f, 123.212f), true, CompletedAnimation));
                break;
            case WeightMeasurementStage.SAMPLE_IN_DISH_ON_MICROSCALE:
                m_SplineMoveState = true;
                // This call stops all coroutines, so it comes before SpoonMoveToTable is started
                // below.
                SetMicroScaleText(POTASSIUM_MICROSCALE_VALUE, true);
                m_PowderParticle.transform.parent = m_Dish.transform;  // Track

                Transform[] childTransforms = m_PowderParticle.GetComponentsInChildren<Transform>();
                foreach (var trans in childTransforms)
                {
                    Rigidbody rb = trans.gameObject.GetComponent<Rigidbody>();
                    if (rb)
                    {
                        rb.isKinematic = false;
                    }
                }

                SetStageStatus(WeightMeasurementStage.SPOON_ON_TABLE);
                StartCoroutine(SpoonMoveToTable(1f));
                break;
            case WeightMeasurementStage.SPOON_ON_TABLE:
                CompleteAction();
                break;
        }
    }

    /// <summary>
    /// Only "OpenPotassiumCap" finishes a step; "ClosePotassiumCap" and any other name do nothing.
    /// </summary>
    public void CompletedAni(string stat)
    {
        switch(stat)
        {
            case "OpenPotassiumCap":
                CompleteAction();
                break;
            case "ClosePotassiumCap":
                break;
        }
    }

    private void SetOriginObjectName(GameObject obj)
    {
        m_OriginObject = obj;
    }

    private void ShowWarningMessageBox(string msg)
    {
        m_WarningMessageBoxObj.SetActive(true);
        m_MessageText.text = msg;
    }

    /// <summary>
    /// Closes the story message, then calls and clears the step callback. A second completion in
    /// the same step only closes the message.
    /// </summary>
    private void CompleteAction()
    {
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
}
