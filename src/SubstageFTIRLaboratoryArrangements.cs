/*
 * Runs the cleanup steps of the FTIR lab substage: the acetone bottle is picked up and returned to
 * a table slot, and the sample is picked up and dropped into the waste box. PrepareSubstage
 * records the original transforms of the cover, sample and acetone, rearranges the scene and
 * switches off the instrument groups. Each step method then sets the stage state and highlights
 * the object to pick up. Clicks arrive through OnClickEvent and OnMovePositionClickEvent, which
 * read the shared toolbar's move-object button state to choose between picking up, placing and
 * disposing. Those handlers start spline tweens and coroutines whose completion callbacks update
 * the shared object location table, unlock the camera and end the step through CompleteAction,
 * which closes the story message and fires the one-shot callback set by SetCallback.
 * FinalizeSubstage stops every running animation and writes the recorded transforms back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HighlightingSystem;
using Pixelplacement;
using UnityEngine.UI;
using UnityEngine.Events;

public class SubstageFTIRLaboratoryArrangements : MonoBehaviour {

    public GameObject m_CameraDirector;
    public GameObject m_PelraRixToolbarPanel;
    public GameObject m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup;
    public GameObject m_TableObj;
    public GameObject m_FTIRGroup;
    public GameObject m_SampleBoxObj, m_FTIRSolidSampleObj, m_AcetoneObj, m_SampleParentObj;
    public GameObject m_SampleObj;
    public GameObject m_WasteBottleGroupObj, m_WasteBottleAcidCover;
    public GameObject m_WasteBoxObj, m_WasteBoxCover;

    public GameObject m_UVVIS, m_UVVISMonitor, m_FTIR, m_FTIRMonitor, m_AAS, m_AASMonitor, m_FTIR_Monitor_Canvas;

    public GameObject m_MainCameraObj;

    public GameObject m_WarningMessageBoxObj;
    public Text m_MessageText;
    public GameObject m_MessageButtonObj;

    public Spline m_DefaultSpline, m_ObjectToCameraSpline;

    /// <summary>
    /// Duration in seconds of the pick-up flight to the camera and of the placing flight to a
    /// target; the scale coroutine uses the same time so size and position finish together.
    /// </summary>
    const float m_DefaultTransitionTime = 1f;
    /// <summary>
    /// Duration of the sample's flight from the hand into the waste box once the lid has opened.
    /// </summary>
    const float DEFAULT_MOVE_TIME = 1.5f;
    /// <summary>
    /// Length of every RotateObj run, used for the lid opening and closing and for turning the
    /// acetone upright.
    /// </summary>
    const float MAX_ROTATION_TIME = 2f;

    /// <summary>
    /// Step of the substage; CompleteAction reads it to decide whether the story message closes
    /// unconditionally.
    /// </summary>
    public enum LaboratoryArrangements
    {
        NONE = -1,
        PREPARE_SUBSTAGE = 0, MOVE_ACETONE_TO_ORIGINPOSITION, MOVE_SAMPLE_TO_WASTEBASKET,
        FINALIZE_SUBSTAGE
    }

    float m_LaboratoryScaleFactor;

    /// <summary>
    /// When true, highlighting a pickable object also replaces its drag control with a click
    /// control.
    /// </summary>
    bool m_InteractionMode = true;

    bool m_CoverSate = false;

    UnityAction m_DoneAction;

    /// <summary>
    /// One-shot flag set just before CompleteAction so that, outside the waste step, the story
    /// message closes only after a placement or lid close has finished; CompleteAction clears it.
    /// </summary>
    bool m_MessageBoxClose;

    /// <summary>
    /// Object currently carried in front of the camera; OnClickEvent allows disposal only while
    /// this is the sample, and it is cleared after placing or once the lid opens.
    /// </summary>
    GameObject m_HoldObject;
    /// <summary>
    /// Name of the carried object, used to find it again under the camera's first child; only
    /// PrepareSubstage resets it to empty.
    /// </summary>
    string m_HoldObjectName;
    /// <summary>
    /// Name of the clicked table target, kept from OnMovePositionClickEvent until the placing tween
    /// ends so the location table can be updated, then cleared.
    /// </summary>
    string m_MoveObjectPositionName;
    GameObject m_FirstSelectObject, m_LastSelectObject, m_CurrentTargetObj;

    Dictionary<GameObject, bool> m_LayoutCompletionInfo = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Holds the waste box cover, sample and acetone with their starting position, rotation and
    /// parent, captured in PrepareSubstage and written back in FinalizeSubstage.
    /// </summary>
    List<ObjectOriginTransform> m_OriginTransformList = new List<ObjectOriginTransform>();
    

    List<string> m_ObjectNameList = new List<string>();
    LaboratoryArrangements m_State;

    /// <summary>
    /// The original transforms are captured first, before the acetone is repositioned further down,
    /// so FinalizeSubstage can restore the pre-substage layout.
    /// </summary>
    public void PrepareSubstage()
    {
        SetStageStatus(LaboratoryArrangements.PREPARE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;

        m_HoldObjectName = string.Empty;

        // The cover is stored with a null parent, so FinalizeSubstage restores only its position
        // and rotation and leaves its parent alone.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_WasteBoxCover, m_WasteBoxCover.transform.position, m_WasteBoxCover.transform.eulerAngles, null));

        // The sample and acetone keep their current parents, because picking up reparents them
        // under the camera and placing reparents them under the table, the FTIR group or the waste
        // box.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_SampleObj, m_SampleObj.transform.position, m_SampleObj.transform.eulerAngles, m_SampleObj.transform.parent.gameObject));

        m_OriginTransformList.Add(new ObjectOriginTransform(m_AcetoneObj, m_AcetoneObj.transform.position, m_AcetoneObj.transform.eulerAngles, m_AcetoneObj.transform.parent.gameObject));

        m_PelraRixToolbarPanel.SetActive(true);

        m_FTIR.SetActive(true);
        m_FTIRMonitor.SetActive(true);
        m_SampleObj.SetActive(true);

        m_UVVIS.SetActive(false);
        m_UVVISMonitor.SetActive(false);        
        
        m_SampleBoxObj.SetActive(false);
        m_FTIRSolidSampleObj.SetActive(false);

        m_AcetoneObj.SetActive(true);

        m_FTIR_Monitor_Canvas.SetActive(false);

        // Acetone 위치 정보 변경
        m_AcetoneObj.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[65];
        // The angle (-90, 0, 0) is the same upright angle MoveObjectToSelectPosition turns the
        // acetone to when it is placed.
        m_AcetoneObj.transform.localEulerAngles = new Vector3(-90f, 0.0f, 0.0f);
        // Objects List 정보 변경
        SingleSceneObject<ObjectLocationControl>.G.objects[65] = SingleSceneObject<ObjectLocationControl>.G.objects[64];
        // The location table follows the bottle: the name held in slot 64 is copied to slot 65 and
        // slot 64 is emptied, matching the coordinates just taken from posList[65]; later pick-ups
        // find the bottle's slot through GetPositionIndex.
        SingleSceneObject<ObjectLocationControl>.G.objects[64] = string.Empty;

        // Switches off colliders and drag controls in all seven instrument groups, so the other
        // instruments cannot be dragged during this substage.
        EnableExperimentalInstrument(false);

        Button closeBtn = m_MessageButtonObj.GetComponent<Button>();
        // Paired with the RemoveListener call in FinalizeSubstage.
        closeBtn.onClick.AddListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Can be called in the middle of a step: tweens and coroutines are halted first, so no
    /// completion callback runs later against objects that are being reset.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(LaboratoryArrangements.FINALIZE_SUBSTAGE);

        m_CoverSate = false;
        m_MessageBoxClose = false;

        // 스토리 툴바를 통해 시도했던 모든 스테이지 초기화
        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);

        // StopAllCoroutines ends this component's scale and rotation coroutines, and Tween.StopAll
        // halts all Pixelplacement tweens, including spline flights whose callbacks would
        // otherwise still fire.
        StopAllCoroutines();
        Tween.StopAll();
        HighlighterInteraction.TriggerAllOff();

        // A move stopped above never reaches its completion, which is what unlocks the camera.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        m_PelraRixToolbarPanel.SetActive(false);

        m_FTIRGroup.SetActive(false);
        m_AcetoneObj.SetActive(false);

        m_FTIR_Monitor_Canvas.SetActive(false);

        m_SampleObj.SetActive(false);

        // 초기 위치 정보로 설정
        foreach (ObjectOriginTransform old in m_OriginTransformList)
        {
            // Position is written before the parent changes; assigning transform.parent keeps the
            // world position, so the restored position survives the reparenting.
            old.Object.transform.position = old.Position;
            old.Object.transform.eulerAngles = old.EulerAngle;

            if (old.ParentObject != null)
            {
                old.Object.transform.parent = old.ParentObject.transform;
            }

            // Scale is restored only when the entry holds a non-zero LocalScale; a zero vector
            // counts as no recorded scale.
            if (old.LocalScale != Vector3.zero)
            {
                old.Object.transform.localScale = old.LocalScale;
            }
        }

        Button closeBtn = m_MessageButtonObj.GetComponent<Button>();
        // Removes the listener added in PrepareSubstage.
        closeBtn.onClick.RemoveListener(OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// 아세톤 시약을 원래 위치로 옮기기
    /// </summary>
    public void MoveAcetoneToOriginPosition()
    {
        // Outside the waste step, CompleteAction closes the story message only after
        // m_MessageBoxClose is set, which happens once the acetone is placed.
        SetStageStatus(LaboratoryArrangements.MOVE_ACETONE_TO_ORIGINPOSITION);

        HighlightObj(m_AcetoneObj, true, null);
    }

    /// <summary>
    /// 시료를 폐기하기
    /// </summary>
    public void MoveSampleToWastebasket()
    {
        SetStageStatus(LaboratoryArrangements.MOVE_SAMPLE_TO_WASTEBASKET);
        // In this state CompleteAction closes the story message unconditionally when the lid has
        // closed.
        HighlightObj(m_SampleObj, true, null);
    }

    #region Object Selection Method
    /// <summary>
    ///  이동해야할 기구 선택시 Highlighter On/OFF 하는 함수 
    /// </summary>
    /// <param name="obj">선택한 기구</param>
    /// <param name="enable"> On/Off 상태 값</param>
    /// <param name="callback">Callbcak 함수</param>
    private void HighlightObj(GameObject obj, bool enable, System.Action<GameObject> callback)
    {
        // The Highlighter is used without a null check, so obj must carry one.
        Highlighter highlighter = obj.GetComponent<Highlighter>();
        highlighter.enabled = enable;

        // The tween flag is only ever switched on; disabling just turns the component off and
        // leaves the flag set.
        if (enable)
        {
            highlighter.tween = enable;
        }

        // On disable the method returns here, so click controllers added on an earlier enable stay
        // in place.
        if (!enable)
        {
            return;
        }

        if (m_InteractionMode)
        {
            // The switch keys on the object's name but acts on the m_SampleObj and m_AcetoneObj
            // fields, so those names must match those objects; highlighting anything else, such as
            // the waste box, only turns on its highlighter.
            switch (obj.name)
            {
                case "FTIRSample":
                    EnableObjectsClickController(m_SampleObj, true);
                    break;

                case "Acetone_2":
                    EnableObjectsClickController(m_AcetoneObj, true);
                    break;
            }
        }
    }

    /// <summary>
    /// Laboratory Arrangements - 실험 기구 그룹의 콜라이더와 드래그 컨트롤 켜기/끄기
    /// </summary>
    /// <param name="enable">On/Off 상태 값</param>
    public void EnableExperimentalInstrument(bool enable)
    {
        // The parent's own collider goes through EnableObjectsMeshCollider and may be added there;
        // a direct child is toggled only when it has both an ObjectDragControl and a MeshCollider,
        // children missing either are left untouched, and grandchildren are not visited.
        foreach (GameObject parentObj in new List<GameObject>()
        {
            m_GlasswareGroup01, m_GlasswareGroup02, m_GlasswareGroup03, m_GlasswareGroup04, m_SampleGroup, m_DishPipetteGroup, m_PipetteGroup
        })
        {
            EnableObjectsMeshCollider(parentObj, enable);
            for (int i = 0; i < parentObj.transform.childCount; i++)
            {
                GameObject obj = parentObj.transform.GetChild(i).gameObject;
                ObjectDragControl objDragControl = obj.GetComponent<ObjectDragControl>();
                MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
                if (objDragControl != null && meshCollider != null)
                {
                    objDragControl.enabled = enable;
                    meshCollider.enabled = enable;
                }
            }
        }
    }

    /// <summary>
    /// Enabling adds a MeshCollider when there is none (a new component starts enabled) and
    /// otherwise enables the existing one; disabling never adds or removes, it only disables an
    /// existing collider.
    /// </summary>
    public void EnableObjectsMeshCollider(GameObject obj, bool enable)
    {
        if (enable)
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
            if (obj.GetComponent<MeshCollider>() != null)
            {
                obj.GetComponent<MeshCollider>().enabled = enable;
            }
        }
    }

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
                // DestroyImmediate removes the component at once, so a GetComponent call later in
                // the same frame already returns null.
                DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    /// <summary>
    /// The drag control is removed whether enabling or disabling, so afterwards the object has no
    /// ObjectDragControl, and EnableExperimentalInstrument will skip it because it needs one to be
    /// present.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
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

    public void EnableMovePositionClickController(GameObject obj, bool enable)
    {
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
    /// Toggles click controllers rather than highlighters: for WasteBox the controller goes on the
    /// box itself; for WastLiquidBottle_Group it goes on every grandchild (the children of each
    /// child), the children themselves untouched; other names do nothing.
    /// </summary>
    private void EnableHighlighter(GameObject parentObj, bool enable)
    {
        switch (parentObj.name)
        {
            case "WasteBox":
                EnableObjectsClickController(parentObj, enable);
                break;

            case "WastLiquidBottle_Group":
                for (int i = 0; i < parentObj.transform.childCount; i++)
                {
                    GameObject obj = parentObj.transform.GetChild(i).gameObject;

                    // Both branches walk the same grandchildren and differ only in the flag
                    // passed.
                    if (enable)
                    {
                        for (int j = 0; j < obj.transform.childCount; j++)
                        {
                            GameObject childObj = obj.transform.GetChild(j).gameObject;
                            EnableObjectsClickController(childObj, true);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < obj.transform.childCount; j++)
                        {
                            GameObject childObj = obj.transform.GetChild(j).gameObject;
                            EnableObjectsClickController(childObj, false);
                        }
                    }
                }
                break;
        }
    }

    #endregion

    #region Callback 설정
    /// <summary>
    /// 동작 처리 후 호출할 Callback 함수 설정
    /// </summary>
    /// <param name="doneAction">이동 완료 후 호출되는 Callback</param>
    public void SetCallback(UnityAction doneAction)
    {
        // CompleteAction invokes this callback once and then clears it, so it has to be set again
        // for each step.
        m_DoneAction = doneAction;
    }

    #endregion

    #region Button Event
    /// <summary>
    /// Wired to the popup's button in PrepareSubstage.
    /// </summary>
    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    public void SetStageStatus(LaboratoryArrangements m_Value)
    {
        m_State = m_Value;
    }

    public LaboratoryArrangements GetStageStatus()
    {
        return m_State;
    }

    /// <summary>
    /// The toolbar state is read once here. In HOLD_READY only names containing FTIRSample or
    /// Acetone_2 can be picked up and anything else shows a warning; in HOLD_OBJECT a click on the
    /// carried object is ignored; other states, and HOLD_OBJECT with a different object, go on to
    /// the disposal checks.
    /// </summary>
    public void OnClickEvent(GameObject obj)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        switch (state)
        {
            case ToolbarButtonState.HOLD_READY:
                // Contains is used, not equality, so any object whose name includes one of these
                // substrings qualifies.
                if (obj.name.Contains("FTIRSample") || obj.name.Contains("Acetone_2"))
                {
                    m_HoldObject = obj;
                    m_HoldObjectName = obj.name;
                    // The camera stays locked during the flight; MoveObjectToCameraCompleted
                    // unlocks it, or FinalizeSubstage does if the tween is stopped first.
                    SingleSceneObject<GCameraDirector>.G.Lock();
                    MoveObjectToMainCamera(obj, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);

                    HighlightObj(obj, false, null);

                    // Picking up the sample also highlights the waste box as its target; the box's
                    // click controller is added later, in MoveObjectToCameraCompleted.
                    if (obj.name.Contains("FTIRSample"))
                    {
                        HighlightObj(m_WasteBoxObj, true, null);
                    }
                }
                else
                {
                    ShowWarningMessageBox("이동할 수 없는 기구 입니다.");
                    return;
                }
                return;

            case ToolbarButtonState.HOLD_OBJECT:
                if (m_HoldObjectName == obj.name)   // FTIR 샘플을 보유중인데 FTIR 샘플을 다시 누르는 경우
                {
                    return;
                }
                else // FTIR 샘플을 보유중인데 FTIR 샘플이 아닌 다른 것을 누른 경우
                {
                    break;
                }
        }

        // Unless the sample is held, clicks on waste containers do nothing.
        if (m_HoldObjectName == string.Empty || m_HoldObject != m_SampleObj)
        {
            return;
        }

        bool isPossibleToDisposeSample = false;

        // Only WasteBox in LAY_READY accepts the sample, and WasteBox in any other state does
        // nothing. For example, sample carried, toolbar in LAY_READY, a waste liquid bottle
        // clicked: the default branch shows the warning and nothing else changes.
        switch (obj.name)
        {
            case "WasteBox":
                if (state == ToolbarButtonState.LAY_READY)
                {
                    isPossibleToDisposeSample = true;

                    HighlightObj(m_WasteBoxObj, false, null);
                    EnableObjectsClickController(m_WasteBoxObj, false);

                    // 폐기통 뚜껑 열기
                    RotateWasteBoxCoverObj(m_WasteBoxCover, true);                  
                }
                break;

            default:
                // 폐기가 불가능하다면 경고 메시지...
                ShowWarningMessageBox("<color=cyan>샘플을 폐기할 수 있는 폐기통이 아닙니다.</color> 다시 확인하세요.");
                isPossibleToDisposeSample = false;
                break;
        }

        if (isPossibleToDisposeSample)
        {
            EnableObjectsClickController(obj, false);
        }
    }

    /// <summary>
    /// Ignored unless the toolbar is in LAY_READY. The carried object is searched for by name under
    /// the camera's first child, where MoveObjectToMainCamera parented it; if it is not found
    /// nothing moves and no lock is taken.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();

        if (state == ToolbarButtonState.LAY_READY)
        {
            m_MoveObjectPositionName = target.name;
            Transform objTr = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);

            if (objTr != null)
            {
                GCameraDirector cameraControl = m_CameraDirector.GetComponent<GCameraDirector>();
                cameraControl.Lock();
                // The same completion handler serves both pick-up and placing; it tells them apart
                // by the toolbar state.
                MoveObjectToSelectPosition(objTr.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }

            return;
        }
    }
    #endregion

    #region Object Animation Tween Method
    /// <summary>
    /// 기구 선택시 손으로 쥐는 듯한 Camera 위치로 이동
    /// </summary>
    /// <param name="obj">이동할 기구</param>
    /// <param name="spline">이동 경로</param>
    /// <param name="callback">이동 완료 후 호출되는 Callback</param>
    private void MoveObjectToMainCamera(GameObject obj, Spline spline, System.Action<GameObject> callback)
    {
        // The shared spline is reshaped in place: StartAnchor moves to the object and EndAnchor to
        // the camera's first child, so the path runs from the object's current spot to the hold
        // point; other anchors stay where they are.
        SplineAnchor[] anchorList = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchorList)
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

        // Reparenting before the tween makes the object follow the camera after the flight;
        // MoveObjectToCameraCompleted then zeroes its local position.
        obj.transform.parent = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0);
        Tween.Spline(spline, obj.transform, 0f, 1f, false, m_DefaultTransitionTime, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);
        // Runs alongside the 1 s tween and shrinks the object to a tenth of its scale.
        StartCoroutine(AnimationScale(obj, m_DefaultTransitionTime, true, null));
    }

    /// <summary>
    /// 기구별 배치가능한 위치로 이동하는
    /// </summary>
    /// <param name="obj">이동할 기구</param>
    /// <param name="target">배치할 위치</param>
    /// <param name="spline">이동 경로</param>
    /// <param name="callback">이동 완료 후 호출되는 Callback</param>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, System.Action<GameObject> callback)
    {
        SplineAnchor[] anchorList = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor anchor in anchorList)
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

        // Targets whose name contains "FTIR " (with the trailing space) put the object under the
        // FTIR group, anything else under the table, so an object placed on the FTIR is hidden
        // with the group when FinalizeSubstage disables it.
        if (target.name.Contains("FTIR "))
        {
            obj.transform.parent = m_FTIRGroup.transform;
        }
        else
        {
            obj.transform.parent = m_TableObj.transform;
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, m_DefaultTransitionTime, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, callback);        
        // Scaling by 10 undoes the 0.1 applied on pick-up: a scale of 1 becomes 0.1 in hand and 1
        // again once placed.
        StartCoroutine(AnimationScale(obj, m_DefaultTransitionTime, false, null));
        
        if (obj.name.Contains("Acetone_2"))
        {
            // The acetone turns back to the upright angle set in PrepareSubstage; this rotation
            // lasts 2 s while the flight lasts 1 s.
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, 0.0f, 0.0f), null));
        }
    }

    /// <summary>
    /// 폐기통 Lid Open, Lid Close
    /// </summary>
    /// <param name="obj">폐기통 Lid</param>
    /// <param name="rotating">true : Open, false : Close</param>
    private void RotateWasteBoxCoverObj(GameObject obj, bool rotating)
    {
        // Both target angles keep -180 on Y and differ only on X: -90 open, 0 closed. Passing true
        // for state makes RotateObj call CompleteRotation with the same flag, which drives the
        // next step.
        if (rotating)
        {
            StartCoroutine(RotateObj(obj, new Vector3(-90.0f, -180.0f, 0.0f), true, rotating, CompleteRotation));
        }
        else
        {
            StartCoroutine(RotateObj(obj, new Vector3(0.0f, -180.0f, 0.0f), true, rotating, CompleteRotation));
        }
    }
    #endregion

    #region Animation Tween Method
    /// <summary>
    /// 스케일을 조작하는 함수 : 기구 선택 시, Layout 할 때
    /// </summary>
    /// <param name="target">Scale  조작할 Object</param>
    /// <param name="totalTime">설정 Tween Time</param>
    /// <param name="isCamera">Camera 유무</param>
    /// <param name="callback">Callback 함수</param>
    IEnumerator AnimationScale(GameObject target, float totalTime, bool isCamera, System.Action callback)
    {
        // The end scale is taken from the scale at the start, so the factor applies to whatever
        // the current size is. Example: start (1,1,1) with isCamera true gives end (0.1,0.1,0.1),
        // and at 0.5 s of a 1 s run the scale is (0.55,0.55,0.55).
        float elapsedTime = 0.0f;
        Vector3 startScale = target.transform.localScale;
        Vector3 endScale = isCamera ? target.transform.localScale * 0.1f : target.transform.localScale * 10f;

        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;
            target.transform.localScale = Vector3.Lerp(startScale, endScale, elapsedTime / totalTime);

            yield return null;
        }

        // Frame steps rarely land exactly on totalTime, so the last assignment snaps to the exact
        // end value.
        target.transform.localScale = endScale;

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 폐기통 Lid Move Open/Close 하는 함수
    /// </summary>
    /// <param name="obj">선택한 폐기통 Lid Open 처리할 Object</param>
    /// <param name="endPos">Rotation Angle값</param>
    /// <param name="state">회전 완료 후 Callback 호출 여부</param>
    /// <param name="rotating">오브젝트 회전 여부 - 폐기통 뚜껑 Close/Open 구분하기</param>
    /// <param name="callback">Callback 함수</param>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, bool state, bool rotating, System.Action<GameObject, bool> callback)
    {
        // Each frame lerps from the current rotation rather than the starting one, so the motion
        // eases out; on the last pass elapsedTime exceeds MAX_ROTATION_TIME, t is clamped to 1 and
        // the rotation lands exactly on the target. The callback is called only when state is true
        // and is not null-checked.
        float elapsedTime = 0.0f;
        while (elapsedTime <= MAX_ROTATION_TIME)
        {
            elapsedTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / MAX_ROTATION_TIME);
            yield return null;
        }

        if (state)
        {
            callback(obj, rotating);
        }
    }

    /// <summary>
    /// 폐기통 Lid Move Open/Close 하는 함수
    /// </summary>
    /// <param name="obj">선택한 폐기통 Lid Open 처리할 Object</param>
    /// <param name="endPos">Rotation Angle값</param>
    /// <param name="callback">Callback 함수</param>
    IEnumerator RotateObj(GameObject obj, Vector3 endPos, System.Action<GameObject> callback)
    {
        // Same easing as the overload above, but the callback is optional and receives only the
        // object.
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
    #endregion

    #region Move And Rotatio Complete Method
    private void MoveObjectToCameraCompleted(GameObject target)
    {
        // Both checks below use this one local value, read before OnMoveObjectCompleted is called,
        // so at most one branch runs per call.
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
        if (state == ToolbarButtonState.HOLD_READY)
        {
            target.transform.localPosition = Vector3.zero;
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            // Frees the slot the object was picked up from; an index below zero means the name is
            // not in the table, and nothing is cleared.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
            {
                SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
            }

            if (target.name.Contains("Acetone_2"))
            {
                // Target Pos65 is highlighted as the drop spot only while its slot is empty.
                if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")) == string.Empty)
                {
                    Highlighter highlighter = SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")].GetComponent<Highlighter>();
                    highlighter.enabled = true;
                    highlighter.tween = true;                                 
                }
            }
            else
            {
                // For the sample, each child of the waste bottle group and the waste box get click
                // controllers so OnClickEvent receives their clicks; the bottles lead to the
                // warning.
                for (int i = 0; i < m_WasteBottleGroupObj.transform.childCount; i++)
                {
                    GameObject obj = m_WasteBottleGroupObj.transform.GetChild(i).gameObject;
                    EnableObjectsClickController(obj, true);
                }

                EnableObjectsClickController(m_WasteBoxObj, true);
            }
        }

        if (state == ToolbarButtonState.LAY_READY)
        {
            SingleSceneObject<PelraRixToolbar>.G.OnMoveObjectCompleted();

            int idx = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_MoveObjectPositionName);
            // Records the carried object's name in the slot of the clicked target.
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(idx, m_HoldObjectName);

            m_MoveObjectPositionName = string.Empty;
            m_HoldObject = null;
            m_LastSelectObject = null;

            // Only the acetone ends its step here; the sample's step ends when the lid closes.
            if (target.name.Contains("Acetone_2"))
            {
                Highlighter highlighter = SingleSceneObject<TableTargetLocationControl>.G.m_LocationList[SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex("Target Pos65")].GetComponent<Highlighter>();
                highlighter.enabled = false;

                m_MessageBoxClose = true;
                CompleteAction();
            }
        }

        // Runs in every state, releasing the lock taken in OnClickEvent or
        // OnMovePositionClickEvent.
        SingleSceneObject<GCameraDirector>.G.UnLock();
    }

    #endregion

    #region Substage FTIR 완료 후 진행 Method
    /// <summary>
    /// 샘플 이동 완료 후 폐기통 뚜껑 Close 처리
    /// </summary>
    /// <param name="obj">이동한 샘플</param>
    private void CompletedMoveAction(GameObject obj)
    {
        // Spline callback fired when the sample lands in the box; it starts the lid-close
        // rotation.
        RotateWasteBoxCoverObj(m_WasteBoxCover, false);
    }

    /// <summary>
    /// 폐기통 Lid 회전 완료여부 판단
    /// </summary>
    /// <param name="obj">현재 선택한 Object</param>
    /// <param name="rotating">회전 유무에 따라 판단하기 위함(Close/Open)</param>
    private void CompleteRotation(GameObject obj, bool rotating)
    {
        // Open branch order: the lid opens, the sample flies 1.5 s along m_DefaultSpline to the
        // box's "Position Sample" child, CompletedMoveAction closes the lid, and the close branch
        // below ends the step.
        if (rotating) // 폐기통 뚜껑 Open 완료
        {
            SplineAnchor[] splineAnchorList = m_DefaultSpline.GetComponentsInChildren<SplineAnchor>();
            foreach (SplineAnchor anchor in splineAnchorList)
            {
                if (anchor.name == "StartAnchor")
                {
                    anchor.gameObject.transform.position = m_SampleObj.transform.position;
                }

                if (anchor.name == "EndAnchor")
                {
                    Vector3 endPos = m_WasteBoxObj.transform.Find("Position Sample").position;
                    anchor.gameObject.transform.position = endPos;
                }
            }

            // Parented to the box before the flight so the sample stays with the box.
            m_SampleObj.transform.parent = m_WasteBoxObj.transform;
            Tween.Spline(m_DefaultSpline, m_SampleObj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME, 0.0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedMoveAction);            
            // Scaling by 10 restores the size shrunk on pick-up.
            StartCoroutine(AnimationScale(m_SampleObj, DEFAULT_MOVE_TIME, false, null));

            // The toolbar item is reset as soon as the lid opens, before the sample arrives.
            SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
            m_HoldObject = null;
        }
        else // 폐기통 뚜껑 Close 완료
        {
            // Set for CompleteAction's default branch; in the waste step the message closes
            // regardless.
            m_MessageBoxClose = true;

            CompleteAction();
        }
    }

    private void CompleteAction()
    {
        // 스테이지의 해당하는 완료메시지를 메시지 박스로 출력한다.
        switch (m_State)
        {
            case LaboratoryArrangements.MOVE_SAMPLE_TO_WASTEBASKET:
                MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                break;

            default:
                if (m_MessageBoxClose)
                {
                    m_MessageBoxClose = false;
                    MessageBoxController<GMessageBoxStory>.G.CloseMessage();
                }
                break;
        }

        if (m_DoneAction != null)
        {
            m_DoneAction();
            // Cleared right after the call so a repeated completion does not fire the caller
            // twice; a callback registered from inside m_DoneAction is lost, since this line nulls
            // the field afterwards.
            m_DoneAction = null;
        }
    }
    #endregion

    #region Warning Popup Method
    /// <summary>
    /// Message Popup 출력 시키는 함수
    /// </summary>
    /// <param name="msg">출력할 메시지</param>
    private void ShowWarningMessageBox(string msg)
    {
        // The message is written as given, so tags in it such as the colour tag used in
        // OnClickEvent reach the Text component unchanged; a second call replaces the text.
        m_WarningMessageBoxObj.SetActive(true);

        m_MessageText.text = msg;
    }
    #endregion
}
