/*
 * Lets the player drag an object across the lab table and drop it into the nearest free slot kept
 * by ObjectLocationControl, or otherwise animates it back. OnMouseDown records the start position
 * and grab offset, notifies the injected sub-stage controllers of the selection, and shows the
 * slot markers. OnMouseDrag moves the object with the cursor and locks camera rotation. OnMouseUp
 * frees the old slot, picks the closest empty one through GetDistance, and either starts MoveTo or
 * sends the object home through PreviousMoveState. m_MovingAnimation blocks all mouse handling
 * while a move runs, and MoveTo ends by invoking whichever callback was registered last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SubStageObjectDragControl : MonoBehaviour {
    /// <summary>
    /// screenPoint.z is the object's depth from the camera when it was pressed, and it is reused so
    /// that drag and release points stay at that depth. clickScreenPoint and clickMoveScreenPoint
    /// hold world positions returned by ScreenToWorldPoint.
    /// </summary>
    Vector3 screenPoint, offset, curScreenPoint, curPoint, clickScreenPoint, clickMoveScreenPoint;
    /// <summary>
    /// m_targetOriginPosition is where PreviousMoveState sends the object back to. targetPos is the
    /// slot position that MoveTo heads for.
    /// </summary>
    Vector3 startPosition, targetPos, near, m_targetOriginPosition;
    /// <summary>
    /// True while MoveTo or the return animation runs. Every mouse handler returns early while it
    /// is set.
    /// </summary>
    private bool m_MovingAnimation = false;

    private GameObject m_SubStageFumeHoodObj = null; //排風櫃
    private GameObject m_SubStageWeightMeasurementObj = null; //秤重
    private GameObject m_SubStageReferenceMaterial1000mgObj = null; //1000ppm標準品(1g/L)
    private GameObject m_SubStageReferenceMaterial100mgObj = null; //100ppm標準品(0.1g/L)
    private GameObject m_SubStageColorReagentObj = null; //發色劑(37mgK4[Fe(CN)6]·3H2O/L)
    private GameObject m_SubStageReferenceMaterialDilutionObj = null; //標準品稀釋
    private GameObject m_SubStagePreparationOfAnalysisSampleObj = null; //分析樣品前處理
    private GameObject m_SubStageLaboratoryArrangementsObj = null; //分析前的實驗儀器整理

    /// <summary>
    /// Pairs a release with a press on this same object, so a release that did not start here does
    /// nothing.
    /// </summary>
    private bool m_MouseDownState = false;
    private float m_LaboratoryScaleFactor;
    /// <summary>
    /// Slot chosen by the latest release. It is passed on to MoveTo, which uses it to look up the
    /// callback argument.
    /// </summary>
    private int targetIndex;

    private Action<GameObject> m_ActionCallback;
    /// <summary>
    /// Only one of the two callbacks is used, and m_IsAASScene decides which.
    /// </summary>
    private Action<GameObject, GameObject> m_AASActionCallback;

    private bool m_IsAASScene = false;

    public GameObject FumeHoodObj { set { m_SubStageFumeHoodObj = value; } }
    public GameObject WeightMeasurementObj { set { m_SubStageWeightMeasurementObj = value; } }
    public GameObject ReferenceMaterial1000mgObj { set { m_SubStageReferenceMaterial1000mgObj = value; } }
    public GameObject ReferenceMaterial100mgObj { set { m_SubStageReferenceMaterial100mgObj = value; } }
    public GameObject ColorReagentObj { set { m_SubStageColorReagentObj = value; } }
    public GameObject ReferenceMaterialsDilutionObj { set { m_SubStageReferenceMaterialDilutionObj = value; } }
    public GameObject AnalysisSampleObj { set { m_SubStagePreparationOfAnalysisSampleObj = value; } }
    public GameObject LaboratoryArrangementsObj { set { m_SubStageLaboratoryArrangementsObj = value; } }

    /// <summary>
    /// The scene must contain an active object named "Laboratory". GameObject.Find returns null
    /// otherwise, and the .gameObject access then throws.
    /// </summary>
    void Start()
    {
        //獲取實驗桌縮放大小
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
    }
    
    /// <summary>
    /// Hides the slot markers so that disabling the component mid-drag does not leave them showing.
    /// </summary>
    private void OnDisable()
    {
        //隱藏目標物可擺放位置的圈
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
    }

    private void OnMouseDown()
    { //滑鼠下筆動作

        if (GCameraDirector.IsOverUIObject())//是否點到UI
        {
            return;
        }

        // A press during an animation is ignored, so m_MouseDownState stays false and the matching
        // drag and release are ignored too.
        if (m_MovingAnimation || !enabled)
            return;

        //記錄滑鼠已下筆
        m_MouseDownState = true;
        //記下目標物原點初始位置
        m_targetOriginPosition = transform.position;

        //獲得拖曳物件的XY座標
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position); //拖曳時鼠標開始點擊位置

        //物件滑鼠下筆3D座標
        clickScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        // Keeps the grab point under the cursor. An object at (2,0,5) pressed at world (2.5,0,5)
        // gets offset (-0.5,0,0), so while dragging it stays half a unit left of the cursor point.
        offset = gameObject.transform.position - clickScreenPoint;

        // Every non-null controller below gets SelectObject. If several are set, all of them are
        // told about the same press.
        if (m_SubStageWeightMeasurementObj != null)
        {
            SubStageWeightMeasurement comp = m_SubStageWeightMeasurementObj.GetComponent<SubStageWeightMeasurement>();
            comp.SelectObject(gameObject);
        }

        if (m_SubStageReferenceMaterial1000mgObj != null)
        {
            SubStageReferenceMaterial1000mg comp = m_SubStageReferenceMaterial1000mgObj.GetComponent<SubStageReferenceMaterial1000mg>();
            comp.SelectObject(gameObject);
        }

        if (m_SubStageReferenceMaterial100mgObj != null)
        {
            SubStageReferenceMaterial100mg comp = m_SubStageReferenceMaterial100mgObj.GetComponent<SubStageReferenceMaterial100mg>();
            comp.SelectObject(gameObject);
        }

        if (m_SubStageReferenceMaterialDilutionObj != null)
        {
            SubstageReferenceMaterialsDilution comp = m_SubStageReferenceMaterialDilutionObj.GetComponent<SubstageReferenceMaterialsDilution>();
            comp.SelectObject(gameObject);
        }

        if (m_SubStagePreparationOfAnalysisSampleObj != null)
        {
            SubstagePreparationOfAnalysisSample comp = m_SubStagePreparationOfAnalysisSampleObj.GetComponent<SubstagePreparationOfAnalysisSample>();
            comp.SelectObject(gameObject);
        }

        if (m_SubStageLaboratoryArrangementsObj != null)
        {
            SubstageLaboratoryArrangements comp = m_SubStageLaboratoryArrangementsObj.GetComponent<SubstageLaboratoryArrangements>();
            comp.SelectObject(gameObject);
        }


        //顯示目標物可擺放位置的圈
        SingleSceneObject<TableTargetLocationControl>.G.ShowMoveToTargetFocus();

    }
    
    private void OnMouseUp()
    {//滑鼠筆掀起動作

        // A release over UI still ends a drag that this object started: it unlocks the camera and
        // sends the object home, so it is not left where the drag stopped.
        if (GCameraDirector.IsOverUIObject())//是否點到UI
        {
            if (m_MouseDownState && !m_MovingAnimation && enabled)
            {
                m_MouseDownState = false;
                SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
                SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;
                PreviousMoveState();
            }
            return;
        }

        if (m_MovingAnimation || !enabled)
            return;

        //如果滑鼠沒有下筆過

        if (m_MouseDownState == false)
        {
            return;
        }

        // Cleared before the checks below, so each press produces at most one drop attempt.
        m_MouseDownState = false;

        // Undoes the lock set in OnMouseDrag. Rotation is restored on every path past this point.
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = false;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = false;


        //滑鼠筆掀起3D座標
        clickMoveScreenPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        //移動距離
        float deltaDistance = 0;

        //滑鼠筆下與筆掀的移動距離
        deltaDistance = Vector3.Distance(clickScreenPoint, clickMoveScreenPoint);
        //如果移動距離小於 1
        if (deltaDistance < 1)
        {
            // A move under one world unit counts as a click, not a drop. A press at (0,0,5)
            // released at (0.6,0,5) has distance 0.6, so the object just returns home.
            PreviousMoveState();
            return;
        }

        //知道目標物是由那個位置移動過來的
        //清空物件的位置記錄, 將其所佔的記錄格為空值,在移動中開始判斷其移動到的位置時會放入該值。
        int originIndex = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(gameObject.name);
        // The old slot is emptied before the search, so GetDistance may choose the slot the object
        // came from. An index of -1 means the object was not listed in any slot.
        if (originIndex > -1) {
            SingleSceneObject<ObjectLocationControl>.G.objects[originIndex] = string.Empty;
        }

        // A result below zero means no slot is empty. The old slot is then given back before the
        // object returns.
        targetIndex = GetDistance();
        if (targetIndex < 0)
        {
            RestoreOriginSlot(originIndex);
            PreviousMoveState();
            return;
        }
        //如果目標為空值
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(targetIndex) == string.Empty)
        {
            startPosition = gameObject.transform.position;
            targetPos = SingleSceneObject<ObjectLocationControl>.G.posList[targetIndex];
            //如果移動距離大於 5
            float distance = Vector3.Distance(startPosition, targetPos);
            // A slot more than five world units from the dropped position is refused. For example,
            // the nearest empty slot at 6 units sends the object home and restores its old slot.
            if (distance > 5)
            {
                RestoreOriginSlot(originIndex);
                PreviousMoveState();
                return;
            }

            // A slot at exactly the world origin is treated as unplaceable, and the object goes
            // back.
            if (Vector3.Distance(new Vector3(0, 0, 0), targetPos) == 0)
            { //取得目標物可擺放位置發現與原點重疊, 讓目標物回到原位置。
                RestoreOriginSlot(originIndex);
                PreviousMoveState();
                return;
            }

            // The slot is claimed right after the one-second move starts, so it already counts as
            // occupied while the object is still travelling.
            StartCoroutine (MoveTo(startPosition, targetPos, 1f, targetIndex));
            SingleSceneObject<ObjectLocationControl>.G.checkpoints.SetValue(true, targetIndex);
            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(targetIndex, gameObject.name);
        }

        //隱藏目標物可擺放位置的圈
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

    }
    /// <summary>
    /// Unity calls this every frame while the button is held after a press on this object.
    /// </summary>
    private void OnMouseDrag()
    { //滑鼠拖曳動作

        if (GCameraDirector.IsOverUIObject())//是否點到UI
        {
            return;
        }

        if (m_MovingAnimation || !enabled)
        {
            return;
        }

        if (m_MouseDownState == false)
        {
            return;
        }

        // Locks camera rotation so that dragging moves the object instead of turning the view. The
        // lock is also set for story names that do not move the object.
        SingleSceneObject<GCameraDirector>.G.m_LockAngleX = true;
        SingleSceneObject<GCameraDirector>.G.m_LockAngleY = true;


        // Only these main story names let the object follow the cursor. Under any other name, the
        // drag leaves the object in place.
        switch (SingleSceneObject<PelraRixManager>.G.ActiveMainStoryName)
        {
            case "PreparationOfAnalysisSamples":
            case "PreparationOfReferenceMaterials":
            case "LaboratoryArrangements":

            case "AASReferenceMaterials":
            case "AASAnalysisSamples":

                // The cursor is lifted 50 pixels and the depth is pulled 5 units toward the
                // camera, so the object is drawn above and in front of the pointer.
                curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50, screenPoint.z - 5);
                transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Selects the single-argument callback for later drops. It replaces any AAS mode set earlier.
    /// </summary>
    public void SetCallback(Action<GameObject> callback)
    {
        m_ActionCallback = callback ;

        m_IsAASScene = false;
    }

    /// <summary>
    /// Selects the two-argument AAS callback. Whichever setter runs last decides which callback
    /// MoveTo invokes.
    /// </summary>
    public void AASSetCallback(Action<GameObject, GameObject> callback)
    {
        m_AASActionCallback = callback;

        m_IsAASScene = true;
    }


    //取得距離，回傳編號
    private int GetDistance()
    { //取得最靠近且目標可放置的目標物
        float dis = 0;
        // Despite its name, max holds the shortest distance found so far, starting at
        // float.MaxValue so the first empty slot always wins.
        float max = float.MaxValue;
        int index = -1;
        // Uses the object's current position, which the last OnMouseDrag set, not the mouse position at release.
        curPoint = transform.position;
        for (int i = 0; i < SingleSceneObject<ObjectLocationControl>.G.posList.Count; i++)
        {
            dis = Vector3.Distance(curPoint, SingleSceneObject<ObjectLocationControl>.G.posList[i]);
            // Occupied slots are skipped, and the strict comparison keeps the lower index on a
            // tie. With slots 0 and 2 empty at distances 3 and 1, the method returns 2.
            if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(i) == string.Empty && dis < max)
            {
                max = dis;
                near = SingleSceneObject<ObjectLocationControl>.G.posList[i];
                index = i;
            }
        }
        return index;
    }
    //----------------------------------------
    //移動回原來的位置完成
    //----------------------------------------
    void MoveOriginPositionComplete(GameObject target)
    {
        // Clearing the flag is what lets mouse input through again after a return trip.
        m_MovingAnimation = false;
    }

    /// <summary>
    /// Puts the object's name back in the slot cleared at release, undoing that step when the drop
    /// is refused.
    /// </summary>
    private void RestoreOriginSlot(int originIndex)
    {
        if (originIndex > -1)
            SingleSceneObject<ObjectLocationControl>.G.objects[originIndex] = gameObject.name;
    }
    //----------------------------------------
    //移動到原來的位置
    //----------------------------------------
    void PreviousMoveState()
    {

        //把圓圈隱藏起來
        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();

        // Set before the coroutine starts, so input is blocked from this frame on. The return
        // takes half a second and ends in MoveOriginPositionComplete.
        m_MovingAnimation = true;
        StartCoroutine(MoveToOriginPosition(transform.position, m_targetOriginPosition, 0.5f, MoveOriginPositionComplete));

    }
    //----------------------------------------
    IEnumerator MoveTo(Vector3 startPos, Vector3 endPos, float elapse, int targetIndex)
    {
        // Sets the flag itself, because OnMouseUp starts this move without going through
        // PreviousMoveState.
        m_MovingAnimation = true;
        float ElapsedTime = 0;
        // The last frame can push fracComplete past 1, but Vector3.Slerp clamps it, so the object
        // ends exactly on endPos. Slerp also arcs the path around the world origin rather than
        // moving in a straight line.
        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            float fracComplete = ElapsedTime / elapse;
            gameObject.transform.position = Vector3.Slerp(startPos, endPos, fracComplete);
            yield return null;
        }

        m_MovingAnimation = false;

        // The AAS callback gets both the slot's object and the dragged object. The plain callback
        // gets only the slot's object. With no callback set, the move simply ends.
        if (m_IsAASScene)
        {
            if(m_AASActionCallback != null)
            {
                m_AASActionCallback(SingleSceneObject<ObjectLocationControl>.G.m_ObjectList[targetIndex], gameObject);
            }
        }
        else
        {
            if (m_ActionCallback != null)
            {
                m_ActionCallback(SingleSceneObject<ObjectLocationControl>.G.m_ObjectList[targetIndex]);
            }
        }

    }
    //----------------------------------------
    IEnumerator MoveToOriginPosition(Vector3 startPos, Vector3 endPos, float elapse, Action<GameObject> callback)
    {
        // Uses the same timing and Slerp arc as MoveTo but sets no flag. The caller has already
        // raised the flag, and the callback lowers it.
        float elapsedTime = 0;
        while (elapsedTime <= elapse)
        {
            elapsedTime += Time.deltaTime;
            float fracComplete = elapsedTime / elapse;
            gameObject.transform.position = Vector3.Slerp(startPos, endPos, fracComplete);
            yield return null;
        }

        // The callback runs once, after the final frame has placed the object on its start
        // position.
        if (callback != null)
        {
            callback(gameObject);
        }
    }

}
