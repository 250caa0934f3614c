/*
 * Runs a cleanup step in which residue objects are set out at reserved positions and the user must
 * put the current one on its own target marker, either by selecting it and clicking a target (a
 * spline move) or by dragging it. PrepareSubstage records each object's origin, pairs it by index
 * with a target marker and a reserved position, moves it there, and turns off the mesh colliders
 * of the surrounding instrument groups. FinalizeSubstage undoes this and invokes its own callback.
 * HighlightGameObj sets m_CurrentItem, which both placement paths check against; a correct
 * placement fires the SetCallback action once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using Pixelplacement;

public class SubstageExperimentResidueCleanup : MonoBehaviour
{
    /// <summary>
    /// Holds one residue object with where it started (restored on finalize), its target marker
    /// (used to judge a move) and its reserved position (where it is placed on prepare).
    /// </summary>
    public class ExperimentResidueCleanupObjectInfo {
        private GameObject m_Object;
        private Vector3 m_OriginPos;
        private GameObject m_TargetObj;
        private Vector3 m_TargetPos;

        public GameObject Object
        {
            get { return m_Object; }
            set { m_Object = value; }
        }

        public Vector3 OriginPos
        {
            get { return m_OriginPos; }
            set { m_OriginPos = value; }
        }

        public GameObject TargetObj
        {
            get { return m_TargetObj; }
            set { m_TargetObj = value; }
        }

        public Vector3 TargetPos
        {
            get { return m_TargetPos; }
            set { m_TargetPos = value; }
        }
    }

    public GameObject[] m_ExperimentResidueObjList;
    /// <summary>
    /// Paired with m_ExperimentResidueObjList by index, so it needs at least as many entries.
    /// </summary>
    public GameObject[] m_TargetPositionObjList;

    public GameObject m_CameraDirector;

    public GameObject m_GlasswareGroup01;
    public GameObject m_GlasswareGroup02;
    public GameObject m_GlasswareGroup03;
    public GameObject m_SampleGroup;
    public GameObject m_DishPipetteGroup;

    public GameObject m_MainCameraObj;
    public GameObject m_CleanupTipPanelObj;
    public GameObject m_WarningMessageBoxObj;
    public GameObject m_MessageTextObj;
    public GameObject m_MessageButtonObj;

    public Spline m_defaultSpline;

    private GameObject m_FirstSelectObject = null;
    private GameObject m_LastSelectObject = null;

    /// <summary>
    /// The target last clicked in OnMovePositionClickEvent, compared with the current item's
    /// TargetObj when the move finishes.
    /// </summary>
    private GameObject m_CurrentTargetObj = null;

    /// <summary>
    /// Offset into ObjectLocationControl.G.posList; residue object i gets posList[43 + i].
    /// </summary>
    private const int RESERVATION_POS_INDEX = 43;

    ExperimentResidueCleanupObjectInfo m_CurrentItem = null;
    List<ExperimentResidueCleanupObjectInfo> m_ERCleanupObjectList = new List<ExperimentResidueCleanupObjectInfo>();

    private bool m_ObjectHighlighted = false;
    private bool m_DragStarted = false;

    private UnityAction m_DoneAction = null;

    private const float DEFAULT_MOVE_TIME = 1.5f;

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// m_ERCleanupObjectList is emptied only by FinalizeSubstage, so each PrepareSubstage needs a
    /// FinalizeSubstage before the next one.
    /// </summary>
    public void PrepareSubstage() {
        int index = 0;

        // Only direct children of the five instrument groups are affected; every group field must
        // be assigned.
        EnableExperimentalInstrument(false);
        // 실험 잔류물 클린업 기전 시 Mesh Collider 컴포넌트 비활성화하여
        // 카메라 컨트롤러 등이 실험 도구 및 장치를 확대하여 보여주지 않게 한다.
        EnableResidueObjectMeshCollider(true);

        // Single Scene 구조 적용
        // 클린업 대상 시약(도구) 오브젝트 설정
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++) {
            ExperimentResidueCleanupObjectInfo item = new ExperimentResidueCleanupObjectInfo();
            item.Object = m_ExperimentResidueObjList [i];
            item.OriginPos = m_ExperimentResidueObjList [i].transform.position;
            item.TargetObj = m_TargetPositionObjList [i];
            // With three residue objects, index runs 0, 1, 2 and the reserved positions come from
            // posList[43], posList[44] and posList[45].
            item.TargetPos = ObjectLocationControl.G.posList [RESERVATION_POS_INDEX + index++];
            m_ERCleanupObjectList.Add (item);
        }

        // The origin of every object is recorded in the loop above before any object is moved
        // here.
        for (int i = 0; i < m_ExperimentResidueObjList.Length; i++) {
            m_ExperimentResidueObjList [i].transform.position = m_ERCleanupObjectList [i].TargetPos;
        }

        Button btn = m_MessageButtonObj.GetComponent<Button> ();
        btn.onClick.AddListener (OnClickWarningPopupCloseButton);
    }

    /// <summary>
    /// Stops coroutines before restoring positions, puts each object back at its recorded origin,
    /// and clears the list so the next PrepareSubstage starts empty.
    /// </summary>
    public void FinalizeSubstage(UnityAction done) {
        EnableExperimentalInstrument(true);

        StopAllCoroutines ();

        // Single Scene 구조 적용
        foreach (var item in m_ERCleanupObjectList) {
            item.Object.transform.position = item.OriginPos;
        }

        // clear!!!
        m_ERCleanupObjectList.Clear();

        if (m_WarningMessageBoxObj.activeSelf)
            m_WarningMessageBoxObj.SetActive (false);

        // m_CurrentItem is only unhighlighted if HighlightGameObj left it on; calling it with null
        // would fail on item.Object.
        if (m_ObjectHighlighted)
            HighlightGameObj (m_CurrentItem, false); // turn off object highlighting

        if (m_CleanupTipPanelObj)
            m_CleanupTipPanelObj.SetActive (false);

        Button btn = m_MessageButtonObj.GetComponent<Button> ();
        btn.onClick.RemoveListener(OnClickWarningPopupCloseButton);

        m_ObjectHighlighted = false;
        m_DragStarted = false;

        if (done != null)
            done ();
    }

    /// <summary>
    /// The three handled names share one toggle: with nothing selected, the clicked object becomes
    /// the selection with a constant highlight. Clicking it again clears it. A different object
    /// clicked while one is selected is ignored, and so is any other name.
    /// </summary>
    public void OnClickEvent(GameObject obj) {
        Debug.Log (" ### OnClickEvent obj.name = " + obj.name);

        switch (obj.name) {
        case "Beaker1000ml":
            if(m_FirstSelectObject != null) {
                if (m_FirstSelectObject == obj) {
                    m_FirstSelectObject = null;
                    HighlightObj (obj, false);
                }
            } else {
                m_FirstSelectObject = obj;
                HighlightObj (obj, true, null);
            }
            break;
        case "Potassium":
            if(m_FirstSelectObject != null) {
                if (m_FirstSelectObject == obj) {
                    m_FirstSelectObject = null;
                    HighlightObj (obj, false);
                }
            } else {
                m_FirstSelectObject = obj;
                HighlightObj (obj, true, null);
            }
            break;
        case "Dish":
            if(m_FirstSelectObject != null) {
                if (m_FirstSelectObject == obj) {
                    m_FirstSelectObject = null;
                    HighlightObj (obj, false);
                }
            } else {
                m_FirstSelectObject = obj;
                HighlightObj (obj, true, null);
            }
            break;
        }
    }

    /// <summary>
    /// Does nothing without a selection; the highlight is dropped at the start of the move, and the
    /// result is judged in MoveToMovePositionCompleted.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target) {
        if (m_FirstSelectObject == null)
            return;

        Debug.Log (" ### OnMovePositionClickEvent target.name = " + target.name);

        m_CurrentTargetObj = target;

        MoveObjectToTarget(m_FirstSelectObject, target, m_defaultSpline, MoveToMovePositionCompleted);
        HighlightObj (m_FirstSelectObject, false);
    }

    public void OnClickWarningPopupCloseButton() {
        m_WarningMessageBoxObj.SetActive (false);
    }

    public void SetCallback(UnityAction done) {
        m_DoneAction = done;
    }

    /// <summary>
    /// The object needs a direct child named ResidueLabel and a Highlighter on both the object and
    /// its target marker. The label and target highlight follow enable, and the item becomes
    /// m_CurrentItem even when disabling.
    /// </summary>
    public void HighlightGameObj(ExperimentResidueCleanupObjectInfo item, bool enable) {
        HighlightingSystem.Highlighter highlightItem = item.Object.GetComponent<HighlightingSystem.Highlighter> ();

        highlightItem.enabled = enable ? true : false;
        // The tween flag is set only when enabling, so disabling leaves it as it was.
        if (enable) highlightItem.tween = enable;

        // 문자뷰어 활성화
        GameObject residueLabel = item.Object.transform.Find ("ResidueLabel").gameObject;
        residueLabel.SetActive (enable ? true : false);

        HighlightingSystem.Highlighter highlightTargetPositionItem = item.TargetObj.GetComponent<HighlightingSystem.Highlighter> ();
        highlightTargetPositionItem.enabled = enable ? true : false;

        // Any object whose name contains Beaker also shows the cleanup tip panel.
        if (enable && item.Object.name.Contains("Beaker")) {
            if (m_CleanupTipPanelObj)
                m_CleanupTipPanelObj.SetActive (true);
        }

        m_CurrentItem = item;
        m_ObjectHighlighted = enable ? true : false;

        // add component!!!
        if(enable)
            AddObjectClickControl (m_CurrentItem.Object);
    }

    /// <summary>
    /// Enabling gives a constant highlight with tweening off; disabling turns the highlighter off
    /// and sets its tween flag.
    /// </summary>
    private void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback=null) {
        HighlightingSystem.Highlighter highlighter = obj.GetComponent<HighlightingSystem.Highlighter> ();

        highlighter.enabled = enable;
        highlighter.tween = !enable;
        highlighter.constant = enable;
    }

    /// <summary>
    /// Adds the click control only if it is absent, so repeated highlighting keeps one component.
    /// </summary>
    private void AddObjectClickControl(GameObject obj) {
        if (obj == null)
            return;

        ToolObjectClickControl comp = obj.GetComponent<ToolObjectClickControl> ();
        if (comp == null) {
            obj.AddComponent<ToolObjectClickControl> ();
        }
    }

    private void DestroyObjectClickControl(GameObject obj) {
        if (obj == null)
            return;

        ToolObjectClickControl comp = obj.GetComponent<ToolObjectClickControl> ();
        if (comp != null) {
            // DestroyImmediate removes the component at once rather than at the end of the frame.
            DestroyImmediate (comp);
        }
    }

    /// <summary>
    /// Requires m_CurrentItem from an earlier HighlightGameObj. Box colliders on residue objects
    /// whose names contain Dish are switched on for the drag.
    /// </summary>
    public void AddDragControl() {
        ObjectDragControl comp = m_CurrentItem.Object.AddComponent<ObjectDragControl> ();
        comp.SetCallback (CompleteDragAction);

        foreach (var item in m_ExperimentResidueObjList) {
            if (item.name.Contains ("Dish")) {
                BoxCollider bc = item.GetComponent<BoxCollider> ();
                if (bc) {
                    bc.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Matches by substring and returns the first hit, or null if none matches.
    /// </summary>
    public ExperimentResidueCleanupObjectInfo GetSelectedObject(string objName) {
        foreach (ExperimentResidueCleanupObjectInfo item in m_ERCleanupObjectList) {
            if (item.Object.name.Contains (objName))
                return item;
        }

        return null;
    }

    /// <summary>
    /// ObjectDragControl calls this with false when a drag begins and with true when it ends; a
    /// start only sets m_DragStarted.
    /// </summary>
    public void CompleteDragAction(GameObject obj, bool completedDrag) {
        // 드래그 시작
        if (completedDrag == false) {
            if (m_DragStarted == false) {
                m_DragStarted = true;
            }

            return;
        }
        // 드래그 종료

        m_DragStarted = false;

        // A drop that lands on something other than the current item shows a warning. Highlight
        // and drag control stay in place so the user can try again. The message is chosen by the
        // current item's name; for any other name the text keeps whatever it held before.
        if (m_CurrentItem.Object != obj) {
            m_WarningMessageBoxObj.SetActive (true);

            Text msgText = m_MessageTextObj.GetComponent<Text> ();

            switch (m_CurrentItem.Object.name) {
            case "Beaker1000ml":
                msgText.text = "비커의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요";
                break;
            case "Potassium":
                msgText.text = "제1인산칼륨의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요";
                break;
            case "Dish":
                msgText.text = "평량접시의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요";           
                break;
            default:
                break;
            }

            return;
        }

        // 드래그 완료
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        // Success path: the message box is closed, then the highlight and drag control are removed
        // before the done action fires.
        HighlightGameObj (m_CurrentItem, false); // turn off object highlighting

        DestroyImmediate (m_CurrentItem.Object.GetComponent<ObjectDragControl>());
        CompleteAction ();

        // Shows the tip panel and disables a box collider once per Dish-named residue object; the
        // collider disabled belongs to obj, the object passed in by the drag control.
        foreach (var item in m_ExperimentResidueObjList) {
            if (item.name.Contains ("Dish")) {
                // 실험 유해 물질 클린업 에디터 동작 팁 패널 출력
                if (m_CleanupTipPanelObj)
                    m_CleanupTipPanelObj.SetActive (true);

                // box collider 비활성화
                BoxCollider bc = obj.GetComponent<BoxCollider> ();
                if (bc) {
                    bc.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Every one of the five group fields must be assigned, since each is walked for children.
    /// </summary>
    private void EnableExperimentalInstrument(bool enable) {
        List<GameObject> groups = new List<GameObject> 
        {
            m_GlasswareGroup01,
            m_GlasswareGroup02,
            m_GlasswareGroup03,
            m_SampleGroup,
            m_DishPipetteGroup
        };

        foreach (var item in groups) {
            EnableObjectMeshCollider (item, enable);
        }
    }

    private void EnableObjectMeshCollider(GameObject parentObj, bool enable) {
        for (int i = 0; i < parentObj.transform.childCount; i++) {
            GameObject child = parentObj.transform.GetChild (i).gameObject;

            MeshCollider mc = child.GetComponent<MeshCollider> ();
            if (mc != null) {
                mc.enabled = enable;
            }
        }
    }

    private void EnableResidueObjectMeshCollider(bool enable) {
        foreach (var item in m_ExperimentResidueObjList) {
            MeshCollider mc = item.GetComponent<MeshCollider> ();
            if (mc != null) {
                mc.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Invokes the stored action and forgets it, so later completions do nothing until SetCallback
    /// stores another.
    /// </summary>
    void CompleteAction() {
        if (m_DoneAction != null) {
            m_DoneAction ();
            m_DoneAction = null;
        }
    }

    /// <summary>
    /// Moves the spline's children named StartAnchor and EndAnchor to the object and the target, so
    /// the shared spline is reshaped for every move. It then tweens the object from 0 to 1 along it
    /// over 1.5 s with ease in-out, no delay and no loop.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, GameObject targetObj, Spline spline, Action<GameObject> callback) {
        SplineAnchor[] tempAnchors = spline.GetComponentsInChildren<SplineAnchor>();
        foreach (SplineAnchor tempAnchor in tempAnchors)
        {
            if (tempAnchor.name == "StartAnchor")
            {
                tempAnchor.gameObject.transform.position = obj.transform.position;
            }

            if(tempAnchor.name == "EndAnchor")
            {
                tempAnchor.gameObject.transform.position = targetObj.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, DEFAULT_MOVE_TIME,
            0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

    }

    /// <summary>
    /// Requires m_CurrentItem to be set by HighlightGameObj before a move completes.
    /// </summary>
    private void MoveToMovePositionCompleted(GameObject target) {
        Debug.Log (" ### target.name = " + target.name);

        // The moved object is passed in here, so a move is accepted only when the moved object is
        // the current item and the clicked target is that item's target marker.
        if (m_CurrentItem.Object != target || m_CurrentItem.TargetObj != m_CurrentTargetObj) {
            // On a wrong placement the selection stays in m_FirstSelectObject, so the user can
            // click another target without selecting again.
            m_WarningMessageBoxObj.SetActive (true);

            Text msgText = m_MessageTextObj.GetComponent<Text> ();

            switch (m_CurrentItem.Object.name) {
            case "Beaker1000ml":
                msgText.text = "비커의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요";
                break;
            case "Potassium":
                msgText.text = "제1인산칼륨의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요";
                break;
            case "Dish":
                msgText.text = "평량접시의 원래 위치가 아닙니다. 다시 원래 위치로 이동시키세요";           
                break;
            default:
                break;
            }

            return;
        }

        // 드래그 완료
        MessageBoxController<GMessageBoxStory>.G.CloseMessage();

        // Unhighlights, removes the click control and clears the selection before the done action
        // runs, so a new item can be selected afterward.
        HighlightGameObj (m_CurrentItem, false); // turn off object highlighting

        DestroyObjectClickControl (m_CurrentItem.Object);

        m_FirstSelectObject = null;
        CompleteAction ();

    }
}
