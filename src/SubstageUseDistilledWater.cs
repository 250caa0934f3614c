/*
 * Runs one lab step in Unity: the user picks up the distilled-water bottle, moves it along a
 * spline to the flask, holds a press to pour and raise the flask's liquid level, and then moves
 * the bottle back to a table spot. The public step setters set m_State, highlights and click
 * controls. OnClickEvent, OnMovePositionClickEvent and PressTimeEvent read that state and start
 * tweens or pouring, and the tween-complete callbacks move the state on and fire the done action
 * through CompleteAction. These methods share m_FirstSelectObject (the held object), m_Moving
 * (blocks clicks during a tween) and m_UseFlaskObj with m_CurrentEnterObject (bottle seated on the
 * flask). PrepareSubstage has to run before the steps, and FinalizeSubstage stops all motion and
 * restores the recorded transforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 서술형 4 Substage_Distilled_water 행위별 클리어 조건, 피드백, 연출
/// </summary>
public partial class SubstageUseDistilledWater : MonoBehaviour
{
    /// <summary>
    /// Despite its name, the first field holds Euler angles: OnClickEvent captures them before
    /// tilting the bottle, and MoveDistilledWaterBottleToOriginPosition rotates back to them. The
    /// second holds the pouring tilt set in the constructor.
    /// </summary>
    private Vector3 m_DistilledWaterBottleOriginPosition, m_DistilledWaterBottlePourRotate;
    public GameObject m_FlaskObj;
    public GameObject m_DistilledwaterBottleObj;
    public GameObject m_DistilledWaterEmitterObj;
    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public Button m_WarningMessageOKButton;

    /// <summary>
    /// The default spline carries generic moves to table targets. The second spline is reused both
    /// for bottle-to-flask and bottle-to-table moves; its StartAnchor and EndAnchor children are
    /// repositioned before each tween.
    /// </summary>
    public Pixelplacement.Spline m_defaultSpline;
    public Pixelplacement.Spline m_DistilledWaterToFunnelGlassSpline;

    /// <summary>
    /// m_Moving is set when a spline tween starts and cleared in its completion callback, and
    /// OnClickEvent ignores clicks while it is set. m_Finishing is set only by FinalizeSubstage, so
    /// completion callbacks arriving afterwards return without touching state.
    /// </summary>
    private bool m_Moving = false;
    private bool m_Finishing = false;
    /// <summary>
    /// Set when a press starts pouring; the next bottle click consumes it instead of selecting the
    /// bottle.
    /// </summary>
    private bool m_DistilledWaterNoSelected;
    /// <summary>
    /// Set when the flask reaches FULL during the Click_DistilledWaterBottle step; the next bottle
    /// click then completes that step.
    /// </summary>
    private bool m_ClickDistilledWaterComplete = false;
    /// <summary>
    /// Flask the bottle was moved onto; PressTimeEvent does nothing while it is null, and moving
    /// the bottle back to the table clears it.
    /// </summary>
    private GameObject m_UseFlaskObj = null;
    /// <summary>
    /// Object currently held by the user; a table or flask click moves it and the completion
    /// callbacks clear it.
    /// </summary>
    private GameObject m_FirstSelectObject = null;
    private GameObject m_LastSelectObject = null;
    private GameObject m_CurrentTargetObj = null;
    /// <summary>
    /// Flask whose EnterObject marker currently carries the bottle's name; at most one flask is
    /// marked at a time.
    /// </summary>
    private GameObject m_CurrentEnterObject = null;
    /// <summary>
    /// PrepareSubstage appends the flask and bottle transforms here before moving them, and
    /// FinalizeSubstage writes them back in list order.
    /// </summary>
    private List<ObjectOriginTransform> m_OriginTransformList;

    /// <summary>
    /// These two constants are passed to LiquidFlow.Init as the start and end lifespan on every
    /// pour call.
    /// </summary>
    private const float m_DistilledWaterObiStartLifeSpanTime = 0.3f;
    private const float m_DistilledWaterObiEndLifeSpan = 0.15f;
    /// <summary>
    /// Level at which the flask counts as full; LiquidVolumeControl clamps to exactly this value,
    /// so the equality checks against it elsewhere can match.
    /// </summary>
    private const float FILL_MASSFLASK_FULLLEVEL = 0.421f;
    private const float OK_LIQUIDVOLUME_TIME = 4.0f;
    /// <summary>
    /// turbulence2 is set to this value while filling and reset to 0 when the pour stops or the
    /// flask fills.
    /// </summary>
    private const float MIN_LIQUIDVOLUME_TURBULENCE = 0.1f;
    /// <summary>
    /// Duration of every spline tween and the base duration of both RotateObj coroutines.
    /// </summary>
    private const float MAX_ROTATION_TIME = 1.5f;
    private const float DEFAULT_MOVE_TIME = 1.5f;

    /// <summary>
    /// Stored by SetCallback and run at most once by DelayedAction, which clears it afterwards.
    /// </summary>
    private UnityEngine.Events.UnityAction m_DoneAction;
    private UseDistilledWater m_State = UseDistilledWater.None;
    private DISTILLEDWATER_STATE m_DistilledWaterState = DISTILLEDWATER_STATE.NONE;

    /// <summary>
    /// NONE moves to FILLING on the first pour call below full, and FILLING moves to FULL when the
    /// level reaches the full mark. FULL is reachable only from FILLING.
    /// </summary>
    private enum DISTILLEDWATER_STATE
    {
        NONE,
        FILLING,
        FULL
    }

    /// <summary>
    /// Steps in the order the setters and callbacks advance them; Finish is entered after the
    /// bottle returns to the table and allows free moves afterwards.
    /// </summary>
    private enum UseDistilledWater
    {
        None,

        Select_DistilledWaterBottle,      // 증류수 병 선택
        Move_DistilledWater_To_Flask,      // 증류수 병 -> 메스플라스크 옮기기
        Click_DistilledWaterBottle,      // 증류수 병 클릭
        Move_DistilledWater_To_Table_Select_DistilledWaterBottle, // 증류수 병 테이블 이동페이지 -> 판 버튼 선택
        Move_DistilledWater_To_Table, // 증류수 병 테이블로 이동
        Finish
    }

    public SubstageUseDistilledWater()
    {
        // Euler target the bottle rotates to while it travels to the flask.
        m_DistilledWaterBottlePourRotate = new Vector3(-180.0f, -90.0f, 90.0f);
        m_OriginTransformList = new List<ObjectOriginTransform>();
    }

    /// <summary>
    /// initialize
    /// </summary>
    public void PrepareSubstage()
    {
        // Resets every flag so a repeated run starts from the None step with nothing held.
        m_State = UseDistilledWater.None;
        m_DistilledWaterState = DISTILLEDWATER_STATE.NONE;

        m_Moving = false;
        m_Finishing = false;
        m_UseFlaskObj = null;

        m_DistilledWaterNoSelected = false;
        m_ClickDistilledWaterComplete = false;

        m_FirstSelectObject = null;

        if (m_FlaskObj)
        {
            // The transform is recorded before UpdatePositionInformation below moves the object,
            // so FinalizeSubstage restores the position the object had on entry.
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskObj, m_FlaskObj.transform.position, m_FlaskObj.transform.eulerAngles, null));
        }

        if (m_DistilledwaterBottleObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledwaterBottleObj, m_DistilledwaterBottleObj.transform.position, m_DistilledwaterBottleObj.transform.eulerAngles, null));
        }

        //BUGFIX: 단계 클리어 시 다시 다음 단계로 진행 시 비활성화 되는 현상 가짐.
        //증류수 옮겨 들기(실시 4-10)로 넘어 갈 때 증류수를 모두 옮기지 못했을 시(완료하지 않았을 시) 사라지는 현상 발생으로 풀이됨
        //그래서 먼저 활성화 시킨 후 액체위치, 물방울위치 초기화
        m_FlaskObj.SetActive(true);
        m_DistilledwaterBottleObj.SetActive(true);

        // Registers each object's name under its table dummy slot in ObjectLocationControl and
        // snaps the object to that slot's position.
        UpdatePositionInformation(m_FlaskObj, "AAS_T3.Table_Dummy_03");
        UpdatePositionInformation(m_DistilledwaterBottleObj, "AAS_T3.Table_Dummy_05");

        //Warning - Message Text OK Button
        m_WarningMessageOKButton.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// finalize
    /// </summary>
    public void FinalizeSubstage()
    {
        // Releases the camera lock before anything else is reset.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_State = UseDistilledWater.None;
        m_DistilledWaterState = DISTILLEDWATER_STATE.NONE;

        m_Moving = false;
        // Setting this before the tweens are finished lets the bottle completion callbacks detect
        // teardown and return early.
        m_Finishing = true;
        m_UseFlaskObj = null;

        m_DistilledWaterNoSelected = false;
        m_ClickDistilledWaterComplete = false;

        // Stops the RotateObj coroutines so they cannot keep rotating the bottle after its
        // transform is restored below.
        StopAllCoroutines();

        Pixelplacement.Tween.FinishAll();

        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        // Game Object Update
        DestroyObjectClickControl(m_DistilledwaterBottleObj);
        // Removes click handling from both objects; Unity's Destroy on a component takes effect at
        // the end of the frame.
        DestroyObjectClickControl(m_FlaskObj);

        // Empties the flask, removes the mouse-over managers and renames the EnterObject marker
        // back to "None".
        InitFlask(); //Water 초기화
        TestUsePipetMouseOverControl(false);
        SetEnterObjectDefault();

        // This runs after the tweens and coroutines are stopped, so nothing overwrites the
        // restored position or angles.
        foreach (ObjectOriginTransform data in m_OriginTransformList)
        {
            //원래 위치로 내자리.~
            data.Object.transform.position = data.Position;
            data.Object.transform.eulerAngles = data.EulerAngle;
        }

        // Hides the objects until the next PrepareSubstage reactivates them.
        m_FlaskObj.SetActive(false);
        m_DistilledWaterEmitterObj.SetActive(false);
        m_DistilledwaterBottleObj.SetActive(false);

        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
    }

    /// <summary>
    /// 단계 설정 - 증류수 병
    /// </summary>
    public void SelectDistilledWater()
    {
        // The step setters below only change the state and visuals; OnClickEvent and the
        // completion callbacks perform the actual transitions.
        m_State = UseDistilledWater.Select_DistilledWaterBottle;

        HighlightObj(m_DistilledwaterBottleObj, true);

        // Attaches a ToolObjectClickControl only if the bottle has none yet.
        AddObjectClickControl(m_DistilledwaterBottleObj);
    }

    /// <summary>
    /// 단계 설정 - 증류수 병->메스 플라스크
    /// </summary>
    public void MoveDistilledWaterToFlask()
    {
        m_State = UseDistilledWater.Move_DistilledWater_To_Flask;

        HighlightObj(m_FlaskObj, true);

        // The flask gets its click control here, when the flask step begins.
        AddObjectClickControl(m_FlaskObj);
    }

    /// <summary>
    /// 단계 설정 - 증류수 병 클릭
    /// </summary>
    public void ClickDistilledWater()
    {
        m_State = UseDistilledWater.Click_DistilledWaterBottle;

        HighlightObj(m_DistilledwaterBottleObj, true);
    }

    /// <summary>
    /// 단계 설정 - 증류수->테이블 판버튼 선택
    /// </summary>
    public void MoveDistilledWaterToTable()
    {
        m_State = UseDistilledWater.Move_DistilledWater_To_Table_Select_DistilledWaterBottle;

        HighlightObj(m_DistilledwaterBottleObj, true);
    }

    /// <summary>
    /// 실시 완료 후 수정을 위한 액션
    /// </summary>
    public void SetCallback(UnityEngine.Events.UnityAction doneAction)
    {
        // The action is replaced on each call and cleared after it runs once.
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// 우측 툴(Tool) 에서 선택
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        // Clicks are ignored while a spline tween is moving an object.
        if (m_Moving)
        {
            return;
        }

        // Dispatch depends on the exact GameObject name, so renaming these objects in the scene
        // disables their handling.
        switch (obj.name)
        {
            case "DistilledWaterBottle":
                // Clicking the held bottle again puts it down: the target focus is hidden and the
                // highlight removed. A different held object leaves this click with no effect.
                if (m_FirstSelectObject != null)
                {
                    if (m_FirstSelectObject == obj)
                    {
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false, null);
                        m_FirstSelectObject = null;
                    }
                }
                else
                {
                    // This click follows a pour. If the flask filled during the click step, it
                    // completes the step and returns. In Finish it returns. Otherwise it falls
                    // through to the state switch without selecting the bottle.
                    if (m_DistilledWaterNoSelected) //키워드 있었으나 선택하지 않고 뒤로가기를 한 경우
                    {
                        m_DistilledWaterNoSelected = false;

                        if (m_ClickDistilledWaterComplete)
                        {
                            m_ClickDistilledWaterComplete = false;
                            CompleteAction();
                            return;
                        }
                        else if (m_State == UseDistilledWater.Finish)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // A normal click makes the bottle the held object and gives it a constant
                        // highlight.
                        m_FirstSelectObject = obj;
                        HighlightObj(obj, true, null);
                    }

                    // Select_DistilledWaterBottle advances to the flask step. The table-select
                    // step advances to Move_DistilledWater_To_Table and shows the table targets.
                    // In Finish the targets are shown only while the bottle sits on the flask.
                    switch (m_State)
                    {
                        case UseDistilledWater.Select_DistilledWaterBottle:
                            MoveDistilledWaterToFlask();
                            break;
                        case UseDistilledWater.Move_DistilledWater_To_Table_Select_DistilledWaterBottle:
                            m_State = UseDistilledWater.Move_DistilledWater_To_Table;
                            SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                            break;
                        case UseDistilledWater.Finish:
                            if (m_UseFlaskObj)
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();
                            }

                            break;
                    }
                }

                break;
            case "DistilledWater_Flask":
                // A flask click acts only when the held object's name contains "DistilledWater".
                if (m_FirstSelectObject != null && m_FirstSelectObject.name.Contains("DistilledWater"))
                {
                    string key = GetEnterObjectName(obj);
                    // Any marker name other than "None" rejects the move, including the empty
                    // string returned when the flask has no EnterObject child, so the bottle never
                    // goes onto an occupied flask.
                    if (!key.Equals("None"))
                    {
                        return;
                    }

                    m_UseFlaskObj = obj;

                    m_LastSelectObject = obj;

                    // Saves the bottle's angles before the pour tilt, so the return move can
                    // rotate back to them.
                    m_DistilledWaterBottleOriginPosition = m_FirstSelectObject.transform.eulerAngles;

                    // The tween ends in MoveDistallWaterBottleToFlaskCompleted, which marks the
                    // flask and may complete the step.
                    MoveDistallWaterBottleToFlask(m_FirstSelectObject, obj, m_DistilledWaterToFunnelGlassSpline, new System.Action<GameObject>(MoveDistallWaterBottleToFlaskCompleted));

                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false, null);
                    HighlightObj(m_FlaskObj, false, null);
                }
                break;
        }
    }

    /// <summary>
    /// 우측 판(Table Target) 에서 선택
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        // Table target clicks do nothing unless an object is held.
        if (m_FirstSelectObject == null)
        {
            return;
        }

        switch (target.name)
        {
            // This target is never accepted as a destination.
            case "Target Pos AAS_Right_Scale":
                return;
        }

        switch (m_FirstSelectObject.name)
        {
            case "DistilledWaterBottle":
                m_CurrentTargetObj = target;
                // Clearing this at once makes PressTimeEvent stop pouring while the bottle travels
                // back.
                m_UseFlaskObj = null;
                // The bottle returns along the bottle spline and rotates back to its saved angles;
                // MoveDistilledWaterBottleToOriginPositionCompleted then registers its new slot.
                MoveDistilledWaterBottleToOriginPosition(m_FirstSelectObject, target, m_DistilledWaterToFunnelGlassSpline, new System.Action<GameObject>(MoveDistilledWaterBottleToOriginPositionCompleted));
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false, null);

                break;

            default:
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false, null);

                // This must be set before MoveObjectToTarget, which reads it to find the end
                // anchor position.
                m_CurrentTargetObj = target;

                MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, new System.Action<GameObject>(MoveToMovePositionCompleted));
                break;
        }
    }

    /// <summary>
    /// 증류수 병을 흔드는 행위
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="pressTime">Press time.</param>
    /// <param name="press">If set to <c>true</c> action.</param>
    public bool PressTimeEvent(GameObject target, float pressTime, bool press)
    {
        // Pouring works only while the bottle sits on a flask, because both fields are set by the
        // flask path of OnClickEvent.
        if (m_UseFlaskObj == null || m_CurrentEnterObject == null)
        {
            return false;
        }

        // Only the bottle is handled; a true result tells the caller that the press was consumed.
        switch (target.name)
        {
            case "DistilledWaterBottle":
                //Start
                if (press)
                {
                    // Only the pressed state raises the flag; release calls still run the pour
                    // code below so the final level and callbacks are applied.
                    m_DistilledWaterNoSelected = true;
                }

                // The emitter is switched on and its LiquidFlow is re-initialised on every call,
                // and DistilledWaterObiComplete switches it off again when the pour ends or the
                // flask is already full.
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow.Init(m_DistilledWaterObiStartLifeSpanTime, m_DistilledWaterObiEndLifeSpan, 4.0f);
                liquidFlow.Show();

                // BackFlask check LiquidVolume
                LiquidVolumeControl(m_CurrentEnterObject, pressTime, press, new System.Action<GameObject, float>(DistilledWaterLiquidVolumeComplete), new System.Action<GameObject>(DistilledWaterObiComplete));
                return true;
        }

        return false;
    }

    /// <summary>
    /// 오브젝트 하이라이트 사용 여부 설정
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable)
    {
        // Tolerates objects without a Highlighter. When enabled, the highlight pulses through
        // tween.
        var highlightComponent = obj.GetComponent<HighlightingSystem.Highlighter>();

        if (highlightComponent != null)
        {
            highlightComponent.enabled = ((enable) ? true : false);
            highlightComponent.tween = ((enable) ? true : false);
        }
    }

    /// <summary>
    /// 오브젝트 하이라이트 및 툴에 올려놓을 수 있도록 사용하지 않도록 설정 사용 여부를 체크해 필요한 경우에만 highlight 및 interactable을 사용하지 않도록 한다
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // Unlike the two-argument overload, this one expects a Highlighter on obj. Enabling gives
        // a constant glow with no tween.
        var highlightComponent = obj.GetComponent<HighlightingSystem.Highlighter>();

        highlightComponent.enabled = enable;
        highlightComponent.tween = !enable;
        highlightComponent.constant = enable;
    }

    /// <summary>
    /// 오브젝트에 ToolObjectClickControl 스크립트 추가
    /// </summary>
    private void AddObjectClickControl(GameObject obj)
    {
        // Null is ignored, and a second call on the same object adds nothing.
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl toolObjClickCtrl = obj.GetComponent<ToolObjectClickControl>();

        if (toolObjClickCtrl == null)
        {
            toolObjClickCtrl = obj.AddComponent<ToolObjectClickControl>();
        }
    }

    /// <summary>
    /// ToolDragObj->ToolObjectClickControl 스크립트 삭제
    /// </summary>
    private void DestroyObjectClickControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ToolObjectClickControl toolObjClickCtrl = obj.GetComponent<ToolObjectClickControl>();

        if (toolObjClickCtrl != null)
        {
            Destroy(toolObjClickCtrl);
        }
    }

    /// <summary>
    /// Pipet Mouseover스크립트 추가
    /// </summary>
    private void AddObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Adds an ObjectMouseOverManager only if one is missing.
        ObjectMouseOverManager toolObjTimeCtrl = obj.GetComponent<ObjectMouseOverManager>();
        if (toolObjTimeCtrl == null)
        {
            toolObjTimeCtrl = obj.AddComponent<ObjectMouseOverManager>();
        }
    }

    /// <summary>
    /// Pipet Mouseover스크립트 삭제
    /// </summary>
    private void DestroyObjectMouseOverControl(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        ObjectMouseOverManager toolObjTimeCtrl = obj.GetComponent<ObjectMouseOverManager>();

        if (toolObjTimeCtrl)
        {
            Destroy(toolObjTimeCtrl);
        }
    }

    /// <summary>
    /// OK 버튼 클릭
    /// </summary>
    private void OnClickWarningPopupCloseButton()
    {
        // Hides the warning box; PrepareSubstage wires this to the OK button.
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// 해당 오브젝트 하위의 입장한 오브젝트의 이름을 가지고 옴
    /// </summary>
    private string GetEnterObjectName(GameObject obj)
    {
        // A flask's EnterObject child holds one child whose name acts as an occupancy marker,
        // where "None" means empty. The code expects that child to exist whenever EnterObject
        // does.
        Transform t = (Transform)obj.transform.Find("EnterObject");

        if (t == null)
        {
            return string.Empty;
        }

        GameObject enterObj = t.gameObject.transform.GetChild(0).gameObject;

        return enterObj.name;
    }

    /// <summary>
    /// EnterObject가 입장한 오브젝트의 이름 설정
    /// </summary>
    private void SetEnterObjectName(GameObject obj, GameObject enterObj)
    {
        Transform t = (Transform)obj.transform.Find("EnterObject");
        if (t == null)
        {
            return;
        }

        // Clears the previously marked flask first, so only one marker carries the bottle's name.
        if (m_CurrentEnterObject != null)
        {
            GameObject currentEnterObj = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
            currentEnterObj.transform.GetChild(0).gameObject.name = "None";
            m_CurrentEnterObject = null;
        }

        GameObject go = t.gameObject.transform.GetChild(0).gameObject;
        // Writes the bottle's name into the marker, which GetEnterObjectName then reads as
        // occupied.
        go.name = enterObj.name;

        m_CurrentEnterObject = obj;
    }

    /// <summary>
    /// EnterObjcet의 이름 기본값 설정
    /// </summary>
    private void SetEnterObjectDefault()
    {
        // Does nothing when no flask is marked, so it is harmless to call during teardown.
        if (m_CurrentEnterObject == null)
        {
            return;
        }

        GameObject currentEnterObj = m_CurrentEnterObject.transform.Find("EnterObject").gameObject;
        currentEnterObj.transform.GetChild(0).gameObject.name = "None";
        m_CurrentEnterObject = null;
    }

    /// <summary>
    /// 인덱스 변경 작업
    /// 각 오브젝트별 위치 정보를 세팅함
    /// </summary>
    private void UpdatePositionInformation(GameObject obj, string positionName)
    {
        // A non-negative index means obj's name is already stored in a slot; that slot is blanked
        // so the name exists in only one place before it is recorded under positionName's index.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G
                .objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }

        int offset = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(positionName);

        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(offset, obj.name);

        // The object snaps to the target position without a tween.
        obj.transform.position = SingleSceneObject<TableTargetLocationControl>.G.GetTargetPosition(positionName);
    }

    /// <summary>
    /// 물방울이 다 떨어질 때까지 물 채우기 quality
    /// </summary>
    private void LiquidVolumeControl(GameObject obj, float calcTime, bool press, System.Action<GameObject, float> callback, System.Action<GameObject> obiCallback)
    {
        // Each call raises the level by calcTime times 0.10525. For example, starting at level
        // 0.35 with calcTime 0.5 gives 0.402625 (FILLING); a second such call reads 0.402625,
        // still below 0.421, and gives 0.455125; a third call sees 0.455125 at or above full while
        // FILLING, clamps to 0.421, switches to FULL and fires both callbacks.
        LiquidVolumeFX.LiquidVolume liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        float originLevel = liquidVolume.level;

        float addValue = 0.0f;

        // A flask already at exactly the full level reports a zero change and switches the emitter
        // off at once.
        if (liquidVolume == null || liquidVolume.level == FILL_MASSFLASK_FULLLEVEL)
        {
            if (callback != null)
            {
                callback(obj, 0);
                obiCallback(obj);
            }

            return;
        }

        float maxUndulationHigh = 0.10525f;

        float level = (calcTime * maxUndulationHigh);

        if (liquidVolume.level < FILL_MASSFLASK_FULLLEVEL)
        {
            m_DistilledWaterState = DISTILLEDWATER_STATE.FILLING;

            liquidVolume.level = liquidVolume.level + level;

            liquidVolume.turbulence2 = MIN_LIQUIDVOLUME_TURBULENCE;

            //키다운 누른상태를 떼면 - call back으로 처리
            if (press == false)
            {
                addValue = (originLevel - liquidVolume.level);

                liquidVolume.turbulence2 = 0.0f;

                callback(obj, addValue);
                obiCallback(obj);
            }
        }
        else if (liquidVolume.level >= FILL_MASSFLASK_FULLLEVEL && m_DistilledWaterState == DISTILLEDWATER_STATE.FILLING)
        {
            m_DistilledWaterState = DISTILLEDWATER_STATE.FULL;

            liquidVolume.level = FILL_MASSFLASK_FULLLEVEL;

            addValue = (originLevel - liquidVolume.level);

            liquidVolume.turbulence2 = 0.0f;

            callback(obj, addValue);
            obiCallback(obj);
        }
    }

    /// <summary>
    /// Empties the flask's liquid; it is called on teardown, on reaching Finish, and when a full
    /// flask's bottle is returned in Finish.
    /// </summary>
    private void InitFlask()
    {
        LiquidVolumeFX.LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        liquidVolume.level = 0.0f;
    }

    /// <summary>
    /// action done
    /// </summary>
    private void CompleteAction()
    {
        // MonoBehaviour.Invoke finds DelayedAction by its string name, so renaming that method
        // stops the done action from firing. Deferring it lets the caller finish its own state
        // changes first, as in the table completion callback, which sets Finish after this call.
        Invoke("DelayedAction", 0.0f);
    }

    /// <summary>
    /// action done, delayed to execute
    /// </summary>
    private void DelayedAction()
    {
        // UI 메세지
        if (m_DoneAction != null)
        {
            // The story message box closes before the done action runs, and clearing the action
            // afterwards keeps a repeated completion from firing it twice.
            MessageBoxController<GMessageBoxStory>.G.CloseMessage();
            m_DoneAction();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// object가 타겟(Table Model)에 올라간 경우
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Pixelplacement.Spline spline, GameObject targetObj, System.Action<GameObject> callback)
    {
        // m_Moving stays set until the completion callback clears it.
        m_Moving = true;
        Pixelplacement.SplineAnchor[] splineAnchors = spline.GetComponentsInChildren<Pixelplacement.SplineAnchor>();

        foreach (Pixelplacement.SplineAnchor splineAnchor in splineAnchors)
        {
            if (splineAnchor.name == "StartAnchor")
            {
                splineAnchor.gameObject.transform.position = obj.transform.position;
            }

            if (splineAnchor.name == "EndAnchor")
            {
                // The end anchor takes the ObjectLocationControl position stored under
                // m_CurrentTargetObj's index, not the target object's own transform.
                int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);

                splineAnchor.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[index];
            }
        }

        // The transform follows the whole spline from 0 to 1 over MAX_ROTATION_TIME with
        // ease-in-out and no loop, and then the callback runs.
        Pixelplacement.Tween.Spline(spline
            , obj.transform
            , 0.0f
            , 1.0f
            , false
            , MAX_ROTATION_TIME
            , 0.0f
            , Pixelplacement.Tween.EaseInOut
            , Pixelplacement.Tween.LoopType.None
            , null
            , callback
            , true
        );
    }

    /// <summary>
    /// Object(증류수 병)가 Object(메스플라스크)로 이동하는 경우
    /// </summary>
    private void MoveDistallWaterBottleToFlask(GameObject obj, GameObject target, Pixelplacement.Spline spline, System.Action<GameObject> callback)
    {
        m_Moving = true;
        Pixelplacement.SplineAnchor[] splineAnchors = spline.GetComponentsInChildren<Pixelplacement.SplineAnchor>();

        foreach (Pixelplacement.SplineAnchor splineAnchor in splineAnchors)
        {
            if (splineAnchor.name == "StartAnchor")
            {
                splineAnchor.gameObject.transform.position = obj.transform.position;
            }

            if (splineAnchor.name == "EndAnchor")
            {
                // The bottle ends at the flask's DistilledWaterPosition child rather than at the
                // flask's origin.
                GameObject pourPosition = target.transform.Find("DistilledWaterPosition").gameObject;

                if (pourPosition)
                {
                    splineAnchor.gameObject.transform.position = pourPosition.transform.position;
                }
            }
        }

        Pixelplacement.Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, MAX_ROTATION_TIME, 0.0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);
        // The tilt waits 0.9 s. Because 0.9 is below 1.5, the RotateObj overload runs the rotation
        // for 1.5 - 0.9 = 0.6 s, so the tilt ends around the time the 1.5 s move finishes.
        StartCoroutine(RotateObj(obj.transform, m_DistilledWaterBottlePourRotate, null, 0.9f));
    }

    /// <summary>
    /// Object(증류수 병)가 제워위치로 이동하는 경우
    /// </summary>
    private void MoveDistilledWaterBottleToOriginPosition(GameObject obj, GameObject target, Pixelplacement.Spline spline, System.Action<GameObject> callback)
    {
        m_Moving = true;
        // The anchors are always taken from the bottle spline, and the end anchor goes to the
        // clicked table target's position.
        Pixelplacement.SplineAnchor[] splineAnchors = m_DistilledWaterToFunnelGlassSpline.GetComponentsInChildren<Pixelplacement.SplineAnchor>();

        foreach (Pixelplacement.SplineAnchor splineAnchor in splineAnchors)
        {
            if (splineAnchor.name == "StartAnchor")
            {
                splineAnchor.gameObject.transform.position = obj.transform.position;
            }

            if (splineAnchor.name == "EndAnchor")
            {
                splineAnchor.gameObject.transform.position = target.transform.position;
            }
        }

        Pixelplacement.Tween.Spline(spline, obj.transform, 0.0f, 1.0f, false, MAX_ROTATION_TIME, 0.0f, Pixelplacement.Tween.EaseInOut, Pixelplacement.Tween.LoopType.None, null, callback, true);
        // Rotates back to the angles saved before pouring, with no delay, over the full
        // MAX_ROTATION_TIME.
        StartCoroutine(RotateObj(obj.transform, m_DistilledWaterBottleOriginPosition, null));
    }

    /// <summary>
    /// object가 타겟(Table Model)에 이동 완료된 경우
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target)
    {
        // Blanks the slot holding the name of the object the tween passes in, then records the
        // held object's name under the chosen target's index and drops the hold.
        m_Moving = false;
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G
                .objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
        }

        int index = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);

        SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(index, m_FirstSelectObject.name);

        m_FirstSelectObject = null;
    }

    /// <summary>
    /// Distall Water를 Flask에 올린 상태
    /// </summary>
    private void MoveDistallWaterBottleToFlaskCompleted(GameObject obj)
    {
        // A completion arriving after FinalizeSubstage is ignored.
        if (m_Finishing)
        {
            return;
        }

        m_Moving = false;
        // The bottle now rests on the flask, so its table slot is blanked.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name) >= 0)
        {
            SingleSceneObject<ObjectLocationControl>.G
                .objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(obj.name)] = string.Empty;
        }

        // Marks the flask as holding the bottle, which also sets m_CurrentEnterObject so
        // PressTimeEvent can pour.
        SetEnterObjectName(m_LastSelectObject, m_FirstSelectObject);

        m_FirstSelectObject = null;
        m_LastSelectObject = null;

        // Only the flask step completes here; in Finish the bottle can be placed without
        // completing anything.
        switch (m_State)
        {
            case UseDistilledWater.Move_DistilledWater_To_Flask:
                CompleteAction();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Pipet에 Time
    /// </summary>
    private void DistilledWaterLiquidVolumeComplete(GameObject target, float addlevel)
    {
        // Only the click step with a full flask counts; the flag is consumed by the next bottle
        // click in OnClickEvent.
        switch (m_State)
        {
            case UseDistilledWater.Click_DistilledWaterBottle:
                if (m_DistilledWaterState == DISTILLEDWATER_STATE.FULL)
                {
                    m_ClickDistilledWaterComplete = true;
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Pipet Obi 완료
    /// </summary>
    private void DistilledWaterObiComplete(GameObject target)
    {
        // Switching the emitter off ends the visible water flow after each pour.
        m_DistilledWaterEmitterObj.SetActive(false);
    }

    /// <summary>
    /// Distall Water를 원래 위치로 되돌림
    /// </summary>
    private void MoveDistilledWaterBottleToOriginPositionCompleted(GameObject obj)
    {
        // A completion arriving after FinalizeSubstage is ignored.
        if (m_Finishing)
        {
            return;
        }

        m_Moving = false;

        m_UseFlaskObj = null;

        // Reuses the table bookkeeping to record the bottle's new slot, then clears the flask
        // marker so the flask reads as empty again.
        MoveToMovePositionCompleted(obj);

        SetEnterObjectDefault();

        m_FirstSelectObject = null;
        m_LastSelectObject = null;

        switch (m_State)
        {
            // The completion is deferred, so the state is already Finish when the done action
            // runs. The mouse-over managers are added and the flask is emptied for free use.
            case UseDistilledWater.Move_DistilledWater_To_Table:
                CompleteAction();
                m_State = UseDistilledWater.Finish;
                TestUsePipetMouseOverControl(true);
                InitFlask();
                break;

            case UseDistilledWater.Finish:
                // In Finish the flask is emptied when its bottle is removed from a full flask.
                LiquidVolumeFX.LiquidVolume liquidVolume = m_FlaskObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                //증류수를 가득 담으면 이전 재료를 넣을 수 있으므로 증류수를 비운다
                if (liquidVolume.level == FILL_MASSFLASK_FULLLEVEL)
                {
                    InitFlask();
                }

                break;
        }
    }

    /// <summary>
    /// Adds or removes ObjectMouseOverManager on both the flask and the bottle; it is turned on at
    /// Finish and off in FinalizeSubstage.
    /// </summary>
    private void TestUsePipetMouseOverControl(bool add)
    {
        if (add)
        {
            AddObjectMouseOverControl(m_FlaskObj);
            AddObjectMouseOverControl(m_DistilledwaterBottleObj);
        }
        else
        {
            DestroyObjectMouseOverControl(m_FlaskObj);
            DestroyObjectMouseOverControl(m_DistilledwaterBottleObj);
        }
    }

    /// <summary>
    /// object 끼리 겹쳐져 보이지 않는 현상을 회전을 시켜 객체를 들어내어 회전, 또는 움직임을 보여준다.
    /// </summary>
    private IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
    {
        // Each frame lerps from the current rotation toward endPos with t = elapsed /
        // MAX_ROTATION_TIME. The last pass pushes elapsed past 1.5, so t goes above 1, which
        // Quaternion.Lerp clamps, and the rotation lands exactly on endPos.
        float elapsedTime = 0.0f;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// object 끼리 겹쳐져 보이지 않는 현상을 회전을 시켜 객체를 들어내어 회전, 또는 움직임을 보여준다.
    /// </summary>
    private IEnumerator RotateObj(Transform source, Vector3 endPos, System.Action<GameObject> callback, float delayTime = 0.0f)
    {
        // The loop length is clacTotalTime while t is still divided by MAX_ROTATION_TIME. With
        // delayTime 0 it runs about 1.5 s and t reaches 1. With 0.9 it runs about 0.6 s and t
        // climbs to about 0.4, each frame lerping from the current rotation.
        float elapsedTime = 0.0f;
        float clacTotalTime = MAX_ROTATION_TIME;

        //딜레이 할게 있으면 (delayTime)
        if (delayTime != 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        //딜레이 시간보다 회전 시간이 큰지 체크
        if (delayTime > MAX_ROTATION_TIME)
        {
            // A delay longer than the rotation time uses the excess instead; for example,
            // delayTime 2.0 gives a 0.5 s rotation.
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
            callback(source.gameObject);
        }
    }
}
