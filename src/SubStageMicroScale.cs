/*
 * Runs a scripted micro-balance weighing step: the dish goes onto the scale, the readout is
 * zeroed, and a spoon carries powder from the sample to the dish and back while the displayed
 * weight changes. Each step method records a MicroScaleStage and highlights one object, giving it
 * a click controller. The click reaches OnClickEvent, which branches on the object's name and
 * starts door coroutines or spline tweens. Their completion callbacks branch on the shared stage
 * field to chain the next motion. When a chain ends, CompleteAction closes the message box and
 * runs the callback from SetCallback once. PrepareSubstage records the original transforms, and
 * FinalizeSubstage restores them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Pixelplacement;
using HighlightingSystem;

public partial class SubStageMicroScale : MonoBehaviour {
    /// <summary>
    /// Local offsets for the scale door: DoorTransition copies only the y of this closed value or
    /// of m_OpenPosition into the door's local position. m_SpoonOriginPosition is captured at the
    /// end of PrepareSubstage and becomes the target of the spoon's return trip.
    /// </summary>
    private Vector3 m_ClosePosition = Vector3.zero, m_SpoonOriginPosition;

    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;           
    public GameObject m_GlasswareGroup02;           
    public GameObject m_GlasswareGroup03;           
    public GameObject m_SampleGroup;                
    public GameObject m_DishPipetteGroup;           
    public GameObject m_Dish;                       
    public GameObject m_Spoon;                      
    public GameObject m_WiperObj;                   
    public GameObject m_Sample;                     
    /// <summary>
    /// PrepareSubstage uses index 0 for the dish, 1 for the spoon and 2 for the sample, so the
    /// array needs at least three entries.
    /// </summary>
    public GameObject[] m_StagePosition;            
    public GameObject m_ZeroButton;                 
    public Text m_Scale_Text;                           
    public GameObject m_MicroScale_Door;            
    public GameObject m_PowderParticle;
    public AudioSource m_ZeroButton_AudioSource;            
    public AudioSource m_PowerButton_AudioSource;       
    public GameObject m_MainCameraObj;              
    /// <summary>
    /// The spoon spline is reused for all three spoon legs: before each tween, its child anchors
    /// named SpoonAnchor and TargetAnchor are moved to the spoon's current position and to the next
    /// target.
    /// </summary>
    public Spline dishSpline;                       
    public Spline spoonSpline;                      

    private float m_LaboratoryScaleFactor;                                                  // 실험 기구 크기
    private CompleteHandler m_CompletionHandler;                                            // Stage Status
    private List<MoveType> typeList;                                                        // 이동 타입
    private List<float> timeList;                                                           // 시간


    public delegate void CompleteHandler();
    public enum MicroScaleStage
    {
        PREPARE_SUBSTAGE = 0,                   // SubStage 준비
        MOVE_DISH_TO_MICROSCALE,                // Dish 미세저울로 이동
        ZERO_BUTTON_CLICK,                      // 0.0000 버튼 클릭
        MOVE_SPOON_TO_SAMPLE,                   // 숟가락 -> 시약으로 이동
        MOVE_SPOON_TO_DISH,                     // 숟가락 -> Dish로 이동
        MOVE_SPOON_TO_ORIGIN_POSITION,          // 숟가락 제자리로
        FINALIZE_SUBSTAGE                       // SubStage 정리
    }

    /// <summary>
    /// Current step, read by CompletedSpoonAction, CompleteRotation, CompletedAnimation,
    /// CompletedTransition, CompletedScaleWeight and CompleteAction to decide what happens next;
    /// during the spoon trip it advances from MOVE_SPOON_TO_SAMPLE through MOVE_SPOON_TO_DISH to
    /// MOVE_SPOON_TO_ORIGIN_POSITION.
    /// </summary>
    private MicroScaleStage m_State;                        
    /// <summary>
    /// Set by SetCallback and run at most once, by CompleteAction or DoneAction, each of which
    /// clears it after calling it.
    /// </summary>
    private UnityAction m_DoneAction;                       


    private Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();       // 레이아웃 완료 정보     
    /// <summary>
    /// Filled by PrepareSubstage before it moves anything and replayed by FinalizeSubstage. Entries
    /// are only appended, so repeated prepares add further sets, and the replay applies them in
    /// order with the last recorded set winning.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();          // Object 원본 트랜스폼 리스트

    /// <summary>
    /// Only its y of 0.15 is used: when opened, the door slides up by that local amount.
    /// </summary>
    private Vector3 m_OpenPosition = new Vector3(0f, 0.15f, 0f);      // 미세저울 문 열림 위치

    private const float m_DefaultTransitionTime = 1.0f;               // 기본 전환 시간
    private const float DEFAULT_MOVE_TIME = 1.5f;                     // 기본 이동 시간
    private const float MAX_HIGHLIGHT_TIME = 2.0f;                    // 하이라이트 최대 시간
    private const float MAX_ROTATION_TIME = 2.0f;                     // 회전 이동 최대 시간
    private bool m_SpoonClickable;                                    // 숟가락 이동 가능 여부
    private bool m_InteractionMode = true;                            // 상호 작용 모드
    private bool m_MicroScalePowerState;                              // 미세저울 ON/OFF 상태

    /// <summary>
    /// SetMicroScaleText shows these readouts verbatim. A value passed with random set to true must
    /// also parse as a float, as POTASSIUM_MICROSCALE_VALUE does.
    /// </summary>
    private const string POWERON_MICROSCALE_VALUE = "0.1234";         // 미세저울 ON상태 값
    private const string DISH_MICROSCALE_VALUE = "2.5144";            // Dish 넣은 후 값
    private const string ZERO_MICROSCALE_VALUE = "0.0000";            // 0.0000 버튼 클릭 후 값
    private const string EMPTY_MICROSCALE_VALUE = "-2.3910";          // 숟가락 위 시약 없을 때 - 값
    private const string DISH2_MICROSCALE_VALUE = "0.0123";           // Dish 안 시약 값
    private const string POTASSIUM_MICROSCALE_VALUE = "1.9177";       // 숟가락 위 시약 있을 때 + 값

    /// <summary>
    /// Gates the display: while it is false, SetMicroScaleText blanks the text whatever value it is
    /// given. PrepareSubstage sets it to true and FinalizeSubstage to false; OnOffMicroScale does
    /// not change it.
    /// </summary>
    private bool MicroScalePowerState
    {
        get { return m_MicroScalePowerState; }
        set { m_MicroScalePowerState = value; }
    }

    void Start () {
        
    }

    // ====== SubStage 준비 ====== //
    public void PrepareSubstage()
    {
        SetStageStatus(MicroScaleStage.PREPARE_SUBSTAGE);

        // Dish, 숟가락, 시약병 위치 재설정
        GameObject m_PotassiumCap = m_Sample.transform.Find("Potassium_Cap").gameObject;                          // 칼륨 뚜껑

        // Origins are recorded before the stage positions are applied, so FinalizeSubstage returns
        // each object to where it was in the scene, not to its stage position.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Dish, m_Dish.transform.position, m_Dish.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Sample, m_Sample.transform.position, m_Sample.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_PotassiumCap, m_PotassiumCap.transform.position, m_PotassiumCap.transform.eulerAngles));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_Spoon, m_Spoon.transform.position, m_Spoon.transform.eulerAngles));

        // The wiper is optional, and each use of it in this class is guarded by this null check.
        if (m_WiperObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WiperObj, m_WiperObj.transform.position, m_WiperObj.transform.eulerAngles));
        }

        // Turns off colliders and drag control on all five instrument groups, then re-enables only
        // the sample group's own MeshCollider; its children stay disabled.
        EnableExperimentalInstrument(false);
        EnableObjectsMeshCollider(m_SampleGroup, true);

        MicroScalePowerState = true;
        m_Scale_Text.text = POWERON_MICROSCALE_VALUE;                 // 표시창 초기화

        // Only positions are set here; rotations keep their current values.
        m_Dish.transform.position = m_StagePosition[0].transform.position;
        m_Spoon.transform.position = m_StagePosition[1].transform.position;
        m_Sample.transform.position = m_StagePosition[2].transform.position;

        // The cap gets a fixed local offset inside its parent; its recorded world transform lets
        // FinalizeSubstage put it back.
        m_PotassiumCap.transform.localPosition = new Vector3(0.1f, 0.0f, 0.0f);
        
        if (m_WiperObj)
        {
            // The spoon must have a child named Wiper_Position; the wiper is moved onto it and
            // shown.
            GameObject m_WiperObjPos = m_Spoon.transform.Find("Wiper_Position").gameObject;				 // 시약통 닦기 용도 오브젝트 위치
            m_WiperObj.transform.position = m_WiperObjPos.transform.position;
            m_WiperObj.SetActive(true);
        }

        // Taken after the spoon is placed at m_StagePosition[1], so the return spline in
        // CompleteRotation ends there rather than at the spoon's scene origin.
        m_SpoonOriginPosition = m_Spoon.transform.position;
    }

    public void FinalizeSubstage()
    {
        // Power goes off first, so any later SetMicroScaleText call leaves the display blank.
        MicroScalePowerState = false;
        m_Scale_Text.text = string.Empty;
        
        // Coroutines and tweens are stopped before positions are restored, so nothing
        // running can move an object after it has been reset.
        StopAllCoroutines();
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();
        
        foreach (ObjectOriginTransform objTrans in m_OriginTransformList)
        {
            objTrans.Object.transform.position = objTrans.Position;
            objTrans.Object.transform.eulerAngles = objTrans.EulerAngle;
        }

        // Shown again because the spoon click may have hidden it.
        if (m_WiperObj)
        {
            m_WiperObj.SetActive(true);
        }

        // Powder exists only after the spoon has reached the sample.
        if (m_PowderParticle != null)
        {
            Destroy(m_PowderParticle);
        }
    }

    // ====== SubStage 준비 끝 ====== //

    // Dish 미세저울로 이동
    public void DishMoveToMicroScale()
    {
        // Each step method only records the stage and highlights one object. The motion starts
        // when that object is clicked and OnClickEvent runs, so the stage must be set before the
        // click.
        SetStageStatus(MicroScaleStage.MOVE_DISH_TO_MICROSCALE);
        HighlightObj(m_Dish, true, CompleteHighLight);
    }

    // 0.0000 버튼 클릭
    public void ClickZeroButton()
    {
        SetStageStatus(MicroScaleStage.ZERO_BUTTON_CLICK);
        HighlightObj(m_ZeroButton, true, CompleteHighLight);
    }

    // 숟가락 -> 시약으로 이동
    public void SpoonMoveToSample()
    {
        SetStageStatus(MicroScaleStage.MOVE_SPOON_TO_SAMPLE);
        HighlightObj(m_Spoon, true, CompleteHighLight);
    }

    // 숟가락 -> Dish로 이동
    public void SpoonMoveToDish()
    {
        // In this stage, clicking the spoon starts no motion in OnClickEvent; the move to the dish
        // is chained from CompletedSpoonAction after the sample leg.
        SetStageStatus(MicroScaleStage.MOVE_SPOON_TO_DISH);
        HighlightObj(m_Spoon, true, CompleteHighLight);
    }


    /// <summary>
    /// Kept until a step's chain reaches CompleteAction; a later call replaces a callback that has
    /// not fired yet.
    /// </summary>
    public void SetCallback(UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// For each group, the group's own MeshCollider is toggled, and added when enabling if missing.
    /// Then each direct child that has both ObjectDragControl and MeshCollider has both toggled
    /// together; grandchildren and children lacking either component are left alone.
    /// </summary>
    public void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> Group = new List<GameObject>() { m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_SampleGroup, m_DishPipetteGroup };

        foreach (GameObject tmpGroup in Group)
        {
            EnableObjectsMeshCollider(tmpGroup, enable);

            for (int i = 0; i < tmpGroup.transform.childCount; i++)
            {
                GameObject tmpObj = tmpGroup.transform.GetChild(i).gameObject;
                ObjectDragControl oDC = tmpObj.GetComponent<ObjectDragControl>();
                MeshCollider MC = tmpObj.GetComponent<MeshCollider>();

                if (oDC != null && MC != null)
                {
                    oDC.enabled = enable;
                    MC.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Enabling adds a SubStageObjectClickControl only when none exists and always sets its
    /// MicroScaleObj to this component's GameObject; disabling removes it at once with
    /// DestroyImmediate.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<SubStageObjectClickControl>() == null) obj.AddComponent<SubStageObjectClickControl>();
            obj.GetComponent<SubStageObjectClickControl>().MicroScaleObj = this.gameObject;
        }
        else
        {
            if (obj.GetComponent<SubStageObjectClickControl>() != null) DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
        }
    }

    /// <summary>
    /// When enabling, a missing MeshCollider is added (new components start enabled) and an
    /// existing one is switched on. When disabling, nothing is added and an existing one is
    /// switched off.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<MeshCollider>() == null) obj.AddComponent<MeshCollider>();
            else obj.GetComponent<MeshCollider>().enabled = enable;
        }
        else
        {
            if (obj.GetComponent<MeshCollider>() != null) obj.GetComponent<MeshCollider>().enabled = enable;
        }
    }

    /// <summary>
    /// Ignores a null object and otherwise sets the BoxCollider's enabled flag. The dish's box
    /// collider is turned off while the spoon travels to it and back on once the spoon has
    /// returned.
    /// </summary>
    private void BoxColliderControl(GameObject obj, bool enabled)
    {
        if (obj == null) return;

        BoxCollider boxCol = obj.transform.GetOrAddComponent<BoxCollider>();
        boxCol.enabled = enabled;
    }

    /// <summary>
    /// 하이라이팅 스크립팅
    /// </summary>
    /// <param name="obj">대상</param>
    /// <param name="callback">이벤트</param>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // obj must carry a Highlighter component; the enable flag drives both the highlight and
        // its tween.
        Highlighter h = obj.GetComponent<Highlighter>();
        h.enabled = enable ? true : false;
        h.tween = enable ? true : false;
        
        // This runs whether enable is true or false, so a call that turns the highlight off still
        // makes sure the click controller and MeshCollider are present; OnClickEvent removes the
        // controller afterwards. Matching is by name, so the scene objects must be named exactly
        // ZeroButton, Dish_2 and Spoon.
        if (m_InteractionMode)
        {
            switch(obj.name)
            {
                case "ZeroButton":
                    EnableObjectsClickController(m_ZeroButton, true);
                    EnableObjectsMeshCollider(m_ZeroButton, true);
                    break;
                case "Dish_2":
                    EnableObjectsClickController(m_Dish, true);
                    EnableObjectsMeshCollider(m_Dish, true);
                    break;
                case "Spoon":
                    EnableObjectsClickController(m_Spoon, true);
                    EnableObjectsMeshCollider(m_Spoon, true);
                    break;
            }
        }
    }

    void CompleteHighLight(GameObject obj)
    {
        HighlightObj(obj, false, null);
    }

    /// <summary>
    /// EnableObjectsClickController 실행으로 출력되는 MessageBox의 확인 버튼 클릭 이벤트
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // The highlight goes off first; the click controller is destroyed only at the end, after
        // the branch for the clicked name has run.
        HighlightObj(obj, false, null);

        switch (obj.name)
        {
            // 0.0000 버튼 클릭 이벤트
            case "ZeroButton":
                if (m_ZeroButton_AudioSource != null)
                {
                    m_ZeroButton_AudioSource.Play();
                }
                // Zeroing stops this component's running coroutines through SetMicroScaleText and
                // finishes the step at once through CompleteAction.
                SetMicroScaleText(ZERO_MICROSCALE_VALUE, false);
                CompleteAction();
                break;

            // Dish 클릭 이벤트
            case "Dish_2":
                // Opening the door does not finish the step. Its completion reaches
                // CompletedTransition, which tweens the dish onto the scale;
                // CompletedDishAnimation then shows the dish weight and calls CompleteAction.
                OpenCloseMicroScaleDoor(true);
                break;

            // 숟가락 클릭 이벤트
            case "Spoon":
                SplineAnchor[] spoonSplineAnchors = spoonSpline.GetComponentsInChildren<SplineAnchor>();

                switch (GetStageStatus())
                {
                    // 숟가락 -> 시약으로 이동
                    case MicroScaleStage.MOVE_SPOON_TO_SAMPLE:
                        // Start anchor goes to the spoon, and the end anchor goes to the sample's
                        // Position_SpoonOnSample child, which the sample must have.
                        foreach (SplineAnchor spoonSplineAnchor in spoonSplineAnchors)
                        {
                            if (spoonSplineAnchor.name == "SpoonAnchor")
                            {
                                spoonSplineAnchor.gameObject.transform.position = m_Spoon.transform.position;
                            }
                            if (spoonSplineAnchor.name == "TargetAnchor")
                            {
                                GameObject m_TargetAnchor = m_Sample.transform.Find("Position_SpoonOnSample").gameObject;
                                if (m_TargetAnchor)
                                {
                                    spoonSplineAnchor.gameObject.transform.position = m_TargetAnchor.transform.position;
                                }
                            }
                        }

                        // The wiper stays hidden while the spoon travels and reappears in
                        // MoveSpoonToOriginPosition.
                        if (m_WiperObj)
                        {
                            m_WiperObj.SetActive(false);
                        }

                        // 숟가락 스플라인
                        Tween.Spline(spoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None,
                        null, CompletedSpoonAction);

                        // The 1.5 s spline and this 2 s rotation run side by side. The rotation
                        // passes state false, so it calls nothing back; the spline's completion,
                        // CompletedSpoonAction, drives the next leg.
                        StartCoroutine(RotateObj(m_Spoon, new Vector3(-65f, -90f, 180f), false, true, CompletedAnimation));

                        break;

                    // 숟가락 -> Dish로 이동
                    case MicroScaleStage.MOVE_SPOON_TO_DISH:
                        break;
                }

                break;
        }

        // Removes the controller that HighlightObj added for this click.
        DestroyImmediate(obj.GetComponent<SubStageObjectClickControl>());
    }

    void SetHandler(CompleteHandler handler)
    {
        m_CompletionHandler = handler;
    }

    // 현재 단계 설정
    public void SetStageStatus(MicroScaleStage m_Value)
    {
        m_State = m_Value;
    }

    // 현재 단계 확인
    public MicroScaleStage GetStageStatus()
    {
        return m_State;
    }

    // ==================== Dish : 이동 및 회전 ====================
    // Dish 실린더 위 올라간 후, 미세저울 값 상승
    private void CompletedDishAnimation(GameObject obj)
    {
        // Reached only through the dish spline started in CompletedTransition. With the stage
        // still MOVE_DISH_TO_MICROSCALE, CompleteAction delays the done callback by one second.
        SetMicroScaleText(DISH_MICROSCALE_VALUE, false);
        CompleteAction();
    }
    // ==================== Dish : 이동 및 회전 ====================


    // ==================== 숟가락 : 이동 및 회전 ======================
    /// <summary>
    /// 회전 이동
    /// </summary>
    /// <param name="state">true: 회전 완료 시 callback 호출</param>
    
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, System.Action<GameObject, bool> callback)
    {
        float fElapsedTime = 0.0f;

        while (fElapsedTime <= MAX_ROTATION_TIME)
        {
            fElapsedTime += Time.deltaTime;
            // Each frame lerps from the current rotation, not the start, by elapsed/2 s, so the
            // spoon approaches faster than linearly; at 1 s it covers half the remaining angle in
            // that frame. On the last pass elapsed exceeds 2 s, Quaternion.Lerp clamps the factor
            // to 1, and the object lands exactly on the target.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), fElapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        // The callback runs only when state is true and receives rotating unchanged. If
        // StopAllCoroutines runs first, the coroutine ends with no callback.
        if (state) { callback(obj, rotating); }
    }


    // 숟가락 스플라인 이동 완료 시
    private void CompletedSpoonAction(GameObject obj)
    {
        // The same spline callback runs twice per spoon trip: first in MOVE_SPOON_TO_SAMPLE when
        // the spoon reaches the sample, then in MOVE_SPOON_TO_DISH when it reaches the dish.
        switch (GetStageStatus())
        {
            case MicroScaleStage.MOVE_SPOON_TO_SAMPLE:
                // The stage advances before the second tween starts, so that tween's completion
                // takes the other case.
                SetStageStatus(MicroScaleStage.MOVE_SPOON_TO_DISH);

                SplineAnchor[] spoonSplineAnchors = spoonSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spoonSplineAnchor in spoonSplineAnchors)
                {
                    if (spoonSplineAnchor.name == "SpoonAnchor")
                    {
                        spoonSplineAnchor.gameObject.transform.position = m_Spoon.transform.position;
                    }
                    if (spoonSplineAnchor.name == "TargetAnchor")
                    {
                        // The dish must have a child named Position_Spoon.
                        GameObject m_TargetAnchor = m_Dish.transform.Find("Position_Spoon").gameObject;
                        if (m_TargetAnchor)
                        {
                            spoonSplineAnchor.gameObject.transform.position = m_TargetAnchor.transform.position;
                        }
                    }
                }

				// 파우더 입자 생성
                GameObject m_Powder = Resources.Load("Prefabs/Powder_Potassium") as GameObject;
                // Loaded from Resources/Prefabs/Powder_Potassium and parented to the spoon so it
                // moves with it; FinalizeSubstage destroys it.
                m_PowderParticle = Instantiate(m_Powder);
                m_PowderParticle.transform.parent = m_Spoon.transform;
                m_PowderParticle.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                m_PowderParticle.transform.localPosition = new Vector3(0.001f, 0.0862f, -0.0008f);

                m_PowderParticle.SetActive(true);

                BoxColliderControl(m_Dish, false);

                // 다시 숟가락 스플라인
                Tween.Spline(spoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None,
                null, CompletedSpoonAction);

                StartCoroutine(RotateObj(m_Spoon, new Vector3(-90f, -90f, 180f), false, true, CompletedAnimation));

                break;

            case MicroScaleStage.MOVE_SPOON_TO_DISH:
                // At the dish the spoon tilts over 2 s. This rotation passes state true, so
                // CompleteRotation runs when it ends.
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-42.898f, -24.019f, 123.212f), true, true, CompleteRotation));
                break;
        }
    }

    private void CompleteRotation(GameObject obj, bool rotating)
    {
        switch (m_State)
        {
            case MicroScaleStage.MOVE_SPOON_TO_DISH:
                // The final stage is set first; CompletedScaleWeight checks for it before
                // finishing the step.
                SetStageStatus(MicroScaleStage.MOVE_SPOON_TO_ORIGIN_POSITION);

                // 값 변경
                SetMicroScaleText(POTASSIUM_MICROSCALE_VALUE, true);

                // Reparenting to the dish and making every child Rigidbody non-kinematic lets the
                // powder fall under physics and stay with the dish.
                m_PowderParticle.transform.parent = m_Dish.transform;

                PowderSetKinematic(m_PowderParticle, false);

                SplineAnchor[] spoonSplineAnchors = spoonSpline.GetComponentsInChildren<SplineAnchor>();

                foreach (SplineAnchor spoonSplineAnchor in spoonSplineAnchors)
                {
                    if (spoonSplineAnchor.name == "SpoonAnchor")
                    {
                        spoonSplineAnchor.gameObject.transform.position = m_Spoon.transform.position;
                    }
                    if (spoonSplineAnchor.name == "TargetAnchor")
                    {
                        spoonSplineAnchor.gameObject.transform.position = m_SpoonOriginPosition;
                    }
                }

                // 숟가락 스플라인 이동
                Tween.Spline(spoonSpline, m_Spoon.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseInOut, Tween.LoopType.None,
                null, MoveSpoonToOriginPosition);

                // By the time this rotation calls CompletedAnimation, the stage is
                // MOVE_SPOON_TO_ORIGIN_POSITION, and CompletedAnimation has no case for it.
                StartCoroutine(RotateObj(m_Spoon, new Vector3(-90f, 0f, 180f), true, false, CompletedAnimation));
                // The door starts closing 0.5 s into the return trip.
                StartCoroutine(ScheduleTimer(m_Spoon, 0.5f, delegate { OpenCloseMicroScaleDoor(false); }));

                break;
        }
    }

    private void CompletedAnimation(GameObject obj, bool rotating)
    {
        switch (GetStageStatus())
        {
            case MicroScaleStage.MOVE_SPOON_TO_SAMPLE:
                break;

            case MicroScaleStage.MOVE_SPOON_TO_DISH:
                OpenCloseMicroScaleDoor(false);
                break;
        }
    }

    public void OpenCloseMicroScaleDoor(bool state)
    {
        // The door motion takes 0.5 s, and DoorTransition calls CompletedTransition only when
        // opening.
        StartCoroutine(DoorTransition(m_MicroScale_Door, state, 0.5f, CompletedTransition));
    }

    void CompletedTransition()
    {
        // Only the dish step reacts to the door opening; in other stages opening the door has no
        // follow-up here.
        switch (m_State)
        {
            // Dish 미세저울로 이동
            case MicroScaleStage.MOVE_DISH_TO_MICROSCALE:
                Tween.Spline(dishSpline, m_Dish.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0f, Tween.EaseIn, Tween.LoopType.None,
                null, CompletedDishAnimation);
                break;
        }
    }

    /// <summary>
    /// Changes only the readout, not MicroScalePowerState, so while that is false both branches
    /// leave the text blank. Either way the step finishes through CompleteAction.
    /// </summary>
    public void OnOffMicroScale(bool state)
    {
        if(state)
        {
            SetMicroScaleText(POWERON_MICROSCALE_VALUE, false);
        }
        else
        {
            SetMicroScaleText(string.Empty, false);
        }
        
        CompleteAction();
    }

    public void SetMicroScaleText(string value, bool random)
    {
        // Stops every coroutine this component started, including door, rotation, timer and any
        // earlier jitter, so callers must start new coroutines after this call.
        StopAllCoroutines();

        if(MicroScalePowerState)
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

    void RandomWeightControl(string text)
    {
        // For example, "1.9177" becomes 1.9177f and goes to a 1.5 s jitter that reports back to
        // CompletedScaleWeight; the string must be numeric.
        float tValue = float.Parse(text);

        StartCoroutine(RandomMicroScaleWeight(tValue, 1.5f, CompletedScaleWeight));
    }

    // 숟가락 원위치 이동 완료 시
    private void MoveSpoonToOriginPosition(GameObject obj)
    {
        // Re-enables the dish collider turned off in CompletedSpoonAction; the wiper then goes
        // back onto the spoon's Wiper_Position child.
        BoxColliderControl(m_Dish, true);

        if (m_WiperObj)
        {
            GameObject m_WiperObjPos = m_Spoon.transform.Find("Wiper_Position").gameObject;				 // 시약통 닦기 용도 오브젝트 위치
            m_WiperObj.transform.position = m_WiperObjPos.transform.position;
            m_WiperObj.SetActive(true);
        }
    }
    // ==================== 숟가락 : 이동 및 회전 ==================== 

    // 미세저울 문 오브젝트 이동
    IEnumerator DoorTransition(GameObject obj, bool openClose, float t, System.Action callback)
    {
        // Duration Time Control
        t = t >= 0f ? t : m_DefaultTransitionTime;

        // 기준 좌표 값 저장
        Vector3 startOffset = !openClose ? m_OpenPosition : m_ClosePosition;
        // Opening goes from m_ClosePosition to m_OpenPosition and closing the reverse. Only y is
        // animated, while x and z keep the door's current values. A negative t falls back to
        // m_DefaultTransitionTime.
        Vector3 endOffset = openClose ? m_OpenPosition : m_ClosePosition;
        Vector3 objPosition;
        Vector3 v3Position;



        // Skips the motion when the door's whole local position already equals the target; an open
        // request still fires the callback below.
        if (endOffset != obj.transform.localPosition)
        {
            // Waits one frame before reading the start position.
            yield return null;
            objPosition = obj.transform.localPosition;
            float elapsedTime = 0.0f;

            while (elapsedTime < t)
            {
                float timeFactor = elapsedTime / t;
                timeFactor = Mathf.Lerp(-90, 90, timeFactor);
                // Eases in and out: the 0–1 fraction maps to −90°…90° and then to (sin+1)/2. For
                // example, 0.25 gives −45° and (−0.707+1)/2 ≈ 0.146, while 0.5 gives 0.5.
                timeFactor = (Mathf.Sin(Mathf.Deg2Rad * timeFactor) + 1) / 2;
                objPosition = obj.transform.localPosition;
                v3Position = Vector3.Lerp(startOffset, endOffset, timeFactor);
                objPosition.y = v3Position.y;
                obj.transform.localPosition = objPosition;
                yield return null;
                elapsedTime += Time.deltaTime;
            }
            // The loop ends on a frame at or past t, so y is snapped to the exact target
            // afterwards.
            objPosition = obj.transform.localPosition;
            objPosition.y = endOffset.y;
            obj.transform.localPosition = objPosition;
        }
        // Closing never calls back, so only opening can trigger CompletedTransition.
        if (null != callback && openClose)
        {
            callback();
        }
    }

    // 미세저울 값 랜덤으로 보이도록
    IEnumerator RandomMicroScaleWeight(float originValue, float duration, System.Action callback)
    {
        float fElapsedTime = 0.0f;
        // Readings are drawn between the value and 0.0005 above it; for example, 1.9177 shows
        // values from 1.9177 to 1.9182 with four decimals.
        float fRangeValue = originValue + 0.0005f;
        float fCalcValue = 0.0f;

        while (fElapsedTime < duration)
        {
            // Elapsed grows by twice one frame's delta per pass, while each pass waits at least
            // 0.1 s. The shown duration therefore exceeds duration and depends on frame rate: at
            // 60 fps, 1.5 takes about 45 passes, over 4.5 s.
            fElapsedTime += Time.deltaTime * 2.0f;
            yield return new WaitForSeconds(0.1f);
            fCalcValue = UnityEngine.Random.Range(originValue, fRangeValue);
            m_Scale_Text.text = fCalcValue.ToString("N4");
            yield return null;
        }

        // Ends on the exact value, formatted with N4 like the random readings.
        m_Scale_Text.text = originValue.ToString("N4");

        if (null != callback)
        {
            callback();
        }
    }

    IEnumerator ScheduleTimer(GameObject obj, float time, System.Action callback)
    {
        // Uses scaled time and is cancelled along with the other coroutines by StopAllCoroutines.
        yield return new WaitForSeconds(time);

        if (null != callback)
        {
            callback();
        }
    }

    void CompletedScaleWeight()
    {
        // After the jitter, only the final spoon stage finishes the step; other stages ignore it.
        switch (m_State)
        {
            case MicroScaleStage.MOVE_SPOON_TO_ORIGIN_POSITION:
                CompleteAction();
                break;
        }
    }

    private void PowderSetKinematic(GameObject obj, bool kinematic)
    {
        // GetComponentsInChildren includes obj itself, so a Rigidbody on the root is switched as
        // well.
        Transform[] transforms = obj.GetComponentsInChildren<Transform>();

        for (int i = 0; i < transforms.Length; i++)
        {
            Rigidbody rBody = transforms[i].gameObject.GetComponent<Rigidbody>();

            if (rBody)
            {
                rBody.isKinematic = kinematic;
            }
        }
    }

    void CompleteAction()
    {
        // Each step's chain ends here, and the message box is closed before the done callback
        // runs.
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        switch (m_State)
        {
            case MicroScaleStage.MOVE_DISH_TO_MICROSCALE:
                // The dish step waits one second before calling back. Invoke finds DoneAction by
                // its name string, so renaming that method breaks this path.
                Invoke("DoneAction", m_DefaultTransitionTime);
                break;

            default:
                if (null != m_DoneAction)
                {
                    // Cleared after calling, so it fires once per SetCallback.
                    m_DoneAction();
                    m_DoneAction = null;
                }
                break;
        }
    }

    void DoneAction()
    {
        if (null != m_DoneAction)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    void CloseMicroScaleDoor()
    {
        OpenCloseMicroScaleDoor(false);
    }
 

    /// <summary>
    /// Snapshot of an object's world position and Euler angles as recorded by PrepareSubstage.
    /// Vector3 is a struct, so later moves of the object do not change the stored values.
    /// </summary>
    public class ObjectOriginTransform
    {
        private GameObject m_Object;
        public GameObject Object
        {
            get { return m_Object; }
            set { m_Object = value; }
        }

        private Vector3 m_Position;
        public Vector3 Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        private Vector3 m_EulerAngle;
        public Vector3 EulerAngle
        {
            get { return m_EulerAngle; }
            set { m_EulerAngle = value; }
        }

        public ObjectOriginTransform(GameObject obj, Vector3 position, Vector3 eulerAngle)
        {
            m_Object = obj;
            m_Position = position;
            m_EulerAngle = eulerAngle;
        }
    }
}
