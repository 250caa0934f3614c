using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 실험의 서브 단계(SubstageGlasswareCheck) 클래스
/// </summary>
public partial class SubstageGlasswareCheck : MonoBehaviour
{
    private Vector3 m_CurrentObjOriginPos, m_CurrentObjOriginAngle;
    // 실험 장비 배치 객체
    public GameObject m_CameraDirector;
    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;
    public GameObject m_GlasswareGroupObj;

    // Message box
    public GameObject m_AbrogationConfirmMsgBoxObj; // 폐기대상 확인 메시지 박스

    // Glassware
    public GameObject[] m_CrackGlasswares;
    public Material m_NormalGlassMaterial;
    public Material m_CrackGlassMaterial;

    // Warning message
    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;

    private GameObject m_CurrentObj;
    private GameObject m_CurrentParentObj;

    private const float MAX_TRANSLATION_TIME = 0.5f; // 회전시간

    private UnityAction m_DoneAction;

    private int m_CrackGlasswareFoundCount; // 금이 간 유리기구 찾은 갯수 
    private const int MAX_CRACKED_GLASSWARE_COUNT = 2; // 네 종류의 유리기구 중 두 개의 유리기구에 금이 간 상태
    private bool m_ObjectHighlighted; // 실험기구 강조 유무
    private bool m_ObjectFocused; // 실험기구 카메라 시점 이동 유무

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sets up the inspection: all equipment colliders go off first, then only group 01's colliders
    /// come back on, so group 01 is the only clickable set. The crack material is applied and the
    /// counters are reset here, so a replayed substage starts again from zero found.
    /// </summary>
    public void PrepareSubstage()
    {
        EnableExperimentalInstrument(false);
        EnableObjectMeshCollider(m_GlasswareGroup01, true);
        EnableCrackGlassware(true);

        // GC 경고 메시지 박스(프리팹) 버튼 클릭 디스패처 등록
        Button closeBtn = m_MessageButtonObj.GetComponent<Button>();
        // Registered here and removed in FinalizeSubstage. A second PrepareSubstage without a
        // finalize in between would add the listener twice.
        closeBtn.onClick.AddListener(OnClickGCWarningPopupCloseButton);

        m_CrackGlasswareFoundCount = 0;
        m_ObjectFocused = false;
        m_ObjectHighlighted = false;
    }

    /// <summary>
    /// Undoes everything PrepareSubstage and the clicks set up. The coroutines stop before the
    /// selected glassware is put back, so an unfinished transition cannot move it again afterwards.
    /// </summary>
    public void FinalizeSubstage(UnityAction done)
    {

        SingleSceneObject<GCameraDirector>.G.UnLock();

        // 실험장비 다시 불러오기
        EnableExperimentalInstrument(true);
        StopAllCoroutines();

        // 금이 간 유리기구 재질 정상화
        EnableCrackGlassware(false);

        //GC 경고 메시지 박스(프리팹) 버튼 클릭 디스패처 제거
        Button closeBtn = m_MessageButtonObj.GetComponent<Button>();
        closeBtn.onClick.RemoveListener(OnClickGCWarningPopupCloseButton);

        RemoveAllObjectClickManager();

        // 폐기 대상 유리기구 복원
        if (m_CurrentObj != null)
        {
            // Restores the saved world position and angle and the original parent. This covers a
            // glassware that was still parked in front of the camera when the substage ended.
            m_CurrentObj.transform.position = m_CurrentObjOriginPos;
            m_CurrentObj.transform.eulerAngles = m_CurrentObjOriginAngle;
            m_CurrentObj.transform.parent = m_CurrentParentObj.transform;

            ObjectController controller = m_CurrentObj.GetComponent<ObjectController>();
            if (controller != null)
            {
                Object.DestroyImmediate(controller);
            }
        }

        // 도움말 메시지박스 비활성화
        if (m_WarningMessageBoxObj.activeSelf)
        {
            m_WarningMessageBoxObj.SetActive(false);
        }

        // 폐기 대상 확인 메시지 비활성화
        if (m_AbrogationConfirmMsgBoxObj.activeSelf)
        {
            m_AbrogationConfirmMsgBoxObj.SetActive(false);
        }

        if (m_ObjectHighlighted)
        {
            HighlightGameObj(false);
        }

        // The mouse-over components are removed unconditionally, because CompleteTransitionAction
        // may have re-added them after the last selection.
        EnableHighlighter(m_GlasswareGroup01, false);


        // 금 간 유리기구 가시성 정상화
        for (int i = 0; i < m_CrackGlasswares.Length; i++)
        {
            if (!m_CrackGlasswares[i].activeSelf)
            {
                m_CrackGlasswares[i].SetActive(true);
            }

            ModelFader fader = m_CrackGlasswares[i].GetComponent<ModelFader>();
            if (fader != null)
            {
                Object.DestroyImmediate(fader);
            }
        }

        if (done != null) done(); // 모든 카운터가 종료되면 done 
    }

    public void SetCallback(UnityAction done)
    {
        m_DoneAction = done;
    }

    /// <summary>
    /// Turns on the highlight and the "CrackGlasswareLabel" child for every cracked piece. Each
    /// entry must have both, or the loop throws. This also fires and clears the done callback
    /// through CompleteAction.
    /// </summary>
    public void HighlightGameObj(bool enable)
    {
        // 금 간 유리기구 양각해서 보여주기
        for (int i = 0; i < m_CrackGlasswares.Length; i++)
        {
            HighlightingSystem.Highlighter gameObjHighlighter = m_CrackGlasswares[i].GetComponent<HighlightingSystem.Highlighter>();
            gameObjHighlighter.enabled = (enable) ? true : false;

            GameObject gameObjLabelCanvas = m_CrackGlasswares[i].transform.Find("CrackGlasswareLabel").gameObject;
            gameObjLabelCanvas.SetActive((enable) ? true : false);
        }

        m_ObjectHighlighted = (enable) ? true : false;
        // CompleteAction nulls m_DoneAction after calling it. Any later path that relies on the
        // callback sees null unless SetCallback is called again.
        CompleteAction();
    }
    /// <summary>
    /// 폐기 실험기구 점검
    /// </summary>
    public void CheckCrackGlassware()
    {
        // Both sets of handlers are added here. Click managers go on m_GlasswareGroupObj's
        // children, and mouse-over highlighters go on group 01's children.
        AddAllObjectClickManager();

        EnableObjectMeshCollider(m_GlasswareGroup01, true);
        EnableHighlighter(m_GlasswareGroup01, true);
    }

    /// <summary>
    /// 폐기 실험기구 확인 (True)
    /// </summary>
    public void OnClickOKButton()
    {
        // The OK button means "keep it", so abrogated is false. The abrogation button passes true.
        DecideCrackedGlassware(false);
    }

    /// <summary>
    /// 폐기 실험기구 판단 (False)
    /// </summary>
    public void OnClickAbrogationButton()
    {
        DecideCrackedGlassware(true);
    }

    /// <summary>
    /// 도움말 메시지 박스 창 닫기
    /// </summary>
    public void OnClickGCWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);

        // Closing the warning returns to the keep/discard prompt. The object stays in front of the
        // camera so the trainee can choose again.
        m_AbrogationConfirmMsgBoxObj.SetActive(true);
    }

    /// <summary>
    /// 선택된 유리기구 클릭 시, 화면 중앙으로 이동
    /// </summary>
    /// <param name="obj">클릭된 객체</param>
    public void EnlargeSelectedGlassware(GameObject obj)
    {
        if (m_ObjectFocused)
            return;

        SingleSceneObject<GCameraDirector>.G.Lock();

        // 현재 조작 객체에만 강조 효과 활성화
        EnableHighlighter(m_GlasswareGroup01, false);

        // 객체를 카메라 중앙에 배치 
        m_CurrentObj = obj;
        m_CurrentObjOriginPos = obj.transform.position;
        m_CurrentObjOriginAngle = obj.transform.eulerAngles;
        m_CurrentParentObj = m_CurrentObj.transform.parent.gameObject;
        // Reparenting to the camera makes mainCameraPos below a camera-local offset. The enlarging
        // transition writes localPosition for that reason.
        m_CurrentObj.transform.parent = m_MainCameraObj.transform;

        // 실험기구를 카메라 중앙으로 이동
        Vector3 mainCameraPos = new Vector3(-1.25f, -1.6f, 3.94f); // 중앙으로 이동 후의 포지션 

        // Only the selected object keeps its click manager. This stops other glassware from being
        // picked while one is in focus.
        RemoveAllObjectClickManager(obj);

        StartCoroutine(TransitionGlassware(obj, obj.transform.localPosition, mainCameraPos, true, false,
            (bool enlarging) =>
            {
                CompleteTransitionAction(enlarging);
            }));

        // Set right after the coroutine starts. Clicks arriving during the move are rejected from
        // this point.
        m_ObjectFocused = true;
    }

    /// <summary>
    /// 선택된 유리기구 복원
    /// </summary>
    /// <param name="abrogated">폐기 여부</param>
    void GetbackSelectedGlassware(bool abrogated)
    {
        // 객체 방향을 원래의 유리기구 방향으로 회전
        m_CurrentObj.transform.parent = m_CurrentParentObj.transform;
        // The parent is restored before the move, so the return transition works in world space.
        // It writes transform.position, and the saved origin is a world position.
        m_CurrentObj.transform.eulerAngles = m_CurrentObjOriginAngle;

        // 실험기구를 원래 위치로 이동
        StartCoroutine(TransitionGlassware(m_CurrentObj, m_CurrentObj.transform.position, m_CurrentObjOriginPos, false, abrogated,
            (bool enlarging) =>
            {
                CompleteTransitionAction(enlarging);
            }));

        m_ObjectFocused = false;
    }

    /// <summary>
    /// 선택된 유리기구 변환
    /// </summary>
    /// <param name="obj">탐색 대상 객체</param>
    /// <param name="startPos">시작 위치</param>
    /// <param name="endPos">종료 위치</param>
    /// <param name="enlarging">증가하는 경우</param>
    /// <param name="abrogated">폐기 여부</param>
    /// <param name="callback">종료 콜백</param>
    /// <returns>인터럽트</returns>
    IEnumerator TransitionGlassware(GameObject obj, Vector3 startPos, Vector3 endPos, bool enlarging, bool abrogated, System.Action<bool> callback)
    {
        float elapsedTime = 0;

        // 투과 재질
        ModelFader modelFaderScript = this.gameObject.GetComponent<ModelFader>();
        if (abrogated)
            modelFaderScript.SetGameObject(obj);

        // This runs about 0.5 s of frames. The last step can pass t slightly above 1, and
        // Vector3.Lerp clamps it, so the piece lands on endPos.
        while (elapsedTime <= MAX_TRANSLATION_TIME)
        {
            // The path is computed relative to a point offset by (1,1,1) from the midpoint. The
            // lerp is linear, so the offset cancels out and the motion is a straight line.
            Vector3 center = (startPos + endPos) * 0.5f; // 두 객체간의 중간 
            center -= new Vector3(1.0f, 1.0f, 1.0f); // 회전 보정값
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            elapsedTime += Time.deltaTime;

            if (enlarging)
            {
                obj.transform.localPosition = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
                obj.transform.localPosition += center;
            }
            else
            {
                obj.transform.position = Vector3.Lerp(riseRelCenter, setRelCenter, elapsedTime / MAX_TRANSLATION_TIME);
                obj.transform.position += center;

                if (abrogated)
                {
                    // For a discard, alpha goes from 1 to 0 over the return move. Only the x
                    // component of the lerped vector is used.
                    modelFaderScript.SetTransparentAlpha(Vector3.Lerp(Vector3.one, Vector3.zero, elapsedTime / MAX_TRANSLATION_TIME).x);
                }
            }

            yield return null;
        }

        // A piece counts as found only once its fade has finished. It is then hidden.
        if (abrogated)
        {
            m_CrackGlasswareFoundCount++;
            obj.SetActive(false);
        }

        // CompleteTransitionAction also runs from the lambda callback, but the coroutine never
        // invokes that callback. This call is the only completion path.
        CompleteTransitionAction(enlarging);
    }

    /// <summary>
    /// 폐기대상 확인 메시지 박스 열기
    /// </summary>
    void ShowAbrogationConfirmMessageBox()
    {
        m_AbrogationConfirmMsgBoxObj.SetActive(true);
    }

    void AddAllObjectClickManager()
    {
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject obj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;

            ObjectClickManager controller = obj.GetComponent<ObjectClickManager>();
            if (controller == null)
            {
                controller = obj.AddComponent<ObjectClickManager>();
            }

            controller.GlasswareCheckManageObj = gameObject;
        }
    }

    /// <summary>
    /// DestroyImmediate is given whatever GetComponent returns, including null when a child has no
    /// manager.
    /// </summary>
    void RemoveAllObjectClickManager(GameObject excludedObj = null)
    {
        for (int i = 0; i < m_GlasswareGroupObj.transform.childCount; i++)
        {
            GameObject obj = m_GlasswareGroupObj.transform.GetChild(i).gameObject;

            if (obj == excludedObj)
                continue;

            Object.DestroyImmediate(obj.GetComponent<ObjectClickManager>());
        }
    }

    void EnableCrackGlassware(bool enable)
    {
        for (int i = 0; i < m_CrackGlasswares.Length; i++)
        {
            MeshRenderer meshRenderer = m_CrackGlasswares[i].GetComponent<MeshRenderer>();
            meshRenderer.material = (enable) ? m_CrackGlassMaterial : m_NormalGlassMaterial;
        }
    }

    /// <summary>
    /// 폐기 실험기구 결과 선택
    /// </summary>
    /// <param name="abrogated">폐기 여부</param>
    void DecideCrackedGlassware(bool abrogated)
    {
        bool correctAnswer = false;

        m_AbrogationConfirmMsgBoxObj.SetActive(false);

        // The answer is checked by reference against m_CrackGlasswares.
        for (int i = 0; i < m_CrackGlasswares.Length; i++)
        {
            if (m_CurrentObj == m_CrackGlasswares[i])
            {
                correctAnswer = true;
                break;
            }
        }

        // A cracked piece always goes back with the trainee's choice, so keeping a cracked piece
        // is not counted. A sound piece marked for discard triggers a warning and stays in focus.
        // A sound piece that is kept simply returns.
        if (correctAnswer)
        {
            GetbackSelectedGlassware(abrogated);
        }
        else
        {
            if (abrogated)
            {
                m_WarningMessageBoxObj.SetActive(true);
                Text MessageTextObj = m_MessageTextObj.GetComponent<Text>();
                MessageTextObj.text = "<color=cyan>금이 간 유리 실험기구가 아닙니다.</color> 다시 확인하세요";
            }
            else
            {
                GetbackSelectedGlassware(false);
            }
        }
    }

    /// <summary>
    /// 실험기구 렌더링 On/Off
    /// </summary>
    /// <param name="enable">렌더링 On(true)/Off(false)</param>
    void EnableExperimentalInstrument(bool enable)
    {
        List<GameObject> experimentInstrumentGroups = new List<GameObject>()
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        for (int i = 0; i < experimentInstrumentGroups.Count; i++)
        {
            EnableObjectMeshCollider(experimentInstrumentGroups[i], enable);
        }
    }

    /// <summary>
    /// 객체 강조 효과 활성화
    /// </summary>
    /// <param name="parentObj">부모 객체</param>
    /// <param name="enable">활성화 여부</param>
    void EnableHighlighter(GameObject parentObj, bool enable)
    {
        // 하이라이트 오브젝트 생성
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject obj = parentObj.transform.GetChild(i).gameObject;

            if (enable)
            {
                // This adds a new component on every call with no existence check. Calling it
                // twice without the false branch in between stacks duplicates.
                obj.AddComponent<ObjectMouseOverManager>();
            }
            else
            {
                ObjectMouseOverManager scriptObj = obj.GetComponent<ObjectMouseOverManager>();

                if (scriptObj != null)
                {
                    scriptObj.EnableHighlighter(false);
                    Object.DestroyImmediate(scriptObj);
                }
            }
        }
    }

    /// <summary>
    /// 객체 렌더링 On/Off
    /// </summary>
    /// <param name="parentObj">부모 객체</param>
    /// <param name="enable">렌더링 활성화 여부</param>
    void EnableObjectMeshCollider(GameObject parentObj, bool enable)
    {
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject gameObj = parentObj.transform.GetChild(i).gameObject;
            MeshCollider gameObjController = gameObj.GetComponent<MeshCollider>();

            if (gameObjController != null)
            {
                gameObjController.enabled = enable;
            }
        }
    }

    /// <summary>
    /// 트랜지션 후에 처리할 동작 명시
    /// </summary>
    /// <param name="enlarging">증가하는 경우</param>
    void CompleteTransitionAction(bool enlarging)
    {
        // After enlarging, the confirm box opens and an ObjectController is added to the focused
        // piece. After returning, that controller is removed, clicks and highlights are restored
        // and the camera is unlocked.
        if (enlarging)
        {
            ShowAbrogationConfirmMessageBox();
            ObjectController controller = m_CurrentObj.AddComponent<ObjectController>();
        }
        else
        {
            AddAllObjectClickManager();

            // 선택한 객체 강조 효과 활성화
            EnableHighlighter(m_GlasswareGroup01, true);

            ObjectController controller = m_CurrentObj.GetComponent<ObjectController>();
            if (controller != null)
            {
                Object.DestroyImmediate(controller);
            }

            // Two discarded pieces finish the substage. The story message is closed before the
            // done callback runs.
            if (m_CrackGlasswareFoundCount >= MAX_CRACKED_GLASSWARE_COUNT)
            {
                if (m_DoneAction != null)
                {
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                    m_DoneAction();
                }
            }

            SingleSceneObject<GCameraDirector>.G.UnLock();
        }
    }

    public void CompleteAction()
    {
        if (m_DoneAction != null)
        {
            m_DoneAction();
            m_DoneAction = null;
        }
    }
}
