/*
 * Animates lab items in the exam scene along Pixelplacement splines. Most methods first move the
 * spline's child anchors named "StartAnchor" and "EndAnchor" to world positions, then start
 * Tween.Spline on the moving transform with ease-in-out, no looping and the caller's callback. End
 * points come from three kinds of source: named marker children such as "DishPosition" or
 * "SpoidPosition" under the destination, stored origin fields, or ObjectLocationControl slots
 * looked up by m_CurrentTargetObj's name. Many moves also start a RotateObj coroutine so the item
 * turns while it travels. Some moves reparent the item first so that it ends up attached to its
 * new holder.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using Pixelplacement;
using BreakingRule.Modeller;
using BreakingRule.Instantiate;
using BreakingRule.Manager;
using DataSystem.Data;
using MyBox;
using UnityEngine.Events;
using BRILARIA.Utility;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour 
{
    /// <summary>
    /// Sends an item from where it is now to the target's position along a one-second path. Before
    /// the tween starts, the item is reparented and a rotation is chosen for it. It also starts
    /// AnimationScale, so the scale animation runs at the same time as the move and the turn.
    /// </summary>
    private void MoveObjectToSelectPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        // Anchors are matched by exact name. Any other SplineAnchor children of the spline keep
        // their positions and still shape the curve between the two ends.
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                splineTransform.gameObject.transform.position = target.transform.position;
            }
        }

        // Restores the parent recorded for this item in m_OriginTransformList. The loop does not
        // stop at the first match, so if the item is listed more than once, the last entry with a
        // parent is the one applied.
        bool isFind = false;
        foreach (ObjectOriginTransform originTransform in m_OriginTransformList)
        {
            if (originTransform.Object == obj)
            {
                isFind = true;
                if (originTransform.ParentObject != null)
                {
                    obj.transform.parent = originTransform.ParentObject.transform;
                }
            }
        }

        // An item that has no entry in the list is put under m_LaboratoryObj. An item that does
        // have an entry, but whose ParentObject is null, keeps its current parent.
        if (!isFind)
        {
            obj.transform.parent = m_LaboratoryObj.transform;
        }

        // Runs from 0 to 1 over 1 second with no delay; the other moves in this class use 1.5
        // seconds.
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        // The target's name is checked before the item's name. For example, an item named "B.x"
        // moved to "FumeHood2" gets m_FumeHoodRotate. It only gets m_BeakerTableRotate when the
        // target name contains neither a fume hood nor "AAS_Table".
        if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))
        {
            StartCoroutine(RotateObj(obj, m_FumeHoodRotate));
        }
        else if (target.name.Contains("AAS_Table"))
        {
            StartCoroutine(RotateObj(obj, m_AASTableRotate));
        }
        else if (obj.name.Contains("B.") || obj.name.Contains("F."))
        {
            StartCoroutine(RotateObj(obj, m_BeakerTableRotate));
        }
        else
        {
            StartCoroutine(RotateObj(obj, m_TableRotate));
        }
        StartCoroutine(AnimationScale(obj));
    }

    /// <summary>
    /// Places the item into the table slot that belongs to the current target. ObjectMoving is
    /// raised here; this method does not clear it.
    /// </summary>
    private void MoveObjectToTarget(GameObject obj, Spline spline, GameObject targetObj, Action<GameObject> callback)
    {
        ObjectMoving = true;
        
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                // The slot index comes from m_CurrentTargetObj's name, so that field must already
                // point at the intended target when this method is called. That index then selects
                // the world position from ObjectLocationControl.posList.
                int posIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                splineTransform.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[posIndex];
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Opens (state true) or closes (state false) a cap. The cap's name with "_Cap" removed is the
    /// name of its container, so a cap "Bottle_Cap" belongs to "Bottle". When opening, the cap is
    /// still a child of its container. When closing, it is a sibling of the container under the
    /// same parent.
    /// </summary>
    private void MoveCapObjectToTable(GameObject obj, Spline spline, bool state, Action<GameObject> callback)
    {
        bool moveCallBack = true;

        GameObject target = null;
        string rootName = obj.name.ToString().Replace("_Cap", string.Empty);

        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                // When opening, the cap's current parent is the container, so "CloseCapPosition"
                // is found directly under that parent.
                if (state)
                {
                    target = obj.transform.parent.Find("CloseCapPosition").gameObject;
                }
                else
                {
                    // When closing, the cap sits beside its container, so the lookup first finds
                    // the container by rootName and then finds its "CloseCapPosition" marker.
                    Transform rootObj = obj.transform.parent.Find(rootName);
                    target = rootObj.Find("CloseCapPosition").gameObject;
                }
                
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                }
            }

            if (splineTransform.name == "EndAnchor")
            {
                if (state)
                {
                    target = obj.transform.parent.Find("OpenCapPosition").gameObject;
                }
                else
                {
                    target = obj;
                }
                
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                }
            }
        }
        
        if (!state)
        {
            // The container is looked up through the cap's current parent before the assignment
            // changes that parent. This makes the cap a child of the container again once it is
            // closed.
            obj.transform.parent = obj.transform.parent.Find(rootName);
            // Runs the spline from 1 to 0, so the cap starts at the end anchor (its current
            // position) and finishes at the container's CloseCapPosition.
            Tween.Spline(spline, obj.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
        else if (state == moveCallBack)
        {
            // Lifts the cap out of its container to the container's parent, so the container can
            // move without carrying the open cap. This puts the cap where the closing branch
            // expects to find it.
            obj.transform.parent = obj.transform.parent.parent;
            Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        }
    }

    /// <summary>
    /// Only the start anchor of m_DishToMicroScaleSpline is updated here. Its end anchor keeps
    /// whatever position it already has.
    /// </summary>
    private void MoveDishToMicroScale(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in m_DishToMicroScaleSpline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Moves the item to the beaker's "DishPosition" marker while m_DishObj turns to that marker's
    /// local euler angles. The start anchor is taken from m_DishObj's position, not from obj.
    /// </summary>
    private void MoveDishToBeaker(GameObject obj, GameObject beakerObj, Spline spline, Action<GameObject> callback)
    {
        // originRot begins as the item's current world euler angles and is replaced by the
        // marker's local angles once the end anchor is found.
        Vector3 originRot = obj.transform.eulerAngles;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = m_DishObj.transform.position;
            }
            
            if (splineTransform.name == "EndAnchor")
            {
                GameObject target = beakerObj.transform.Find("DishPosition").gameObject;
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                    originRot = target.transform.localEulerAngles;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(m_DishObj.transform, originRot, null, 0.5f));
    }

    /// <summary>
    /// Returns the item to m_DishTableOriginPosition. The microscale's "DishPosition" marker only
    /// supplies the rotation, not the end point.
    /// </summary>
    private void MoveDishCopperToMicroScale(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        Vector3 originRot = obj.transform.eulerAngles;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = m_DishObj.transform.position;
            }
            
            if (splineTransform.name == "EndAnchor")
            {
                GameObject target = m_MicroScaleObj.transform.Find("DishPosition").gameObject;
                if (target)
                {
                    splineTransform.gameObject.transform.position = m_DishTableOriginPosition;
                    originRot = target.transform.localEulerAngles;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The rotation goal is the DishPosition marker's local euler angles found above, passed to
        // RotateObj with 0f, while the dish returns along the spline.
        StartCoroutine(RotateObj(obj.transform, originRot, null, 0f));
    }

    /// <summary>
    /// Lowers the spoon to the copper bottle's "DownSpoonPosition" marker and turns it to that
    /// marker's local euler angles during the move.
    /// </summary>
    private void MoveSpoonToCopperBottle(GameObject obj, GameObject copperBottleObj, Spline spline, Action<GameObject> callback)
    {
        Vector3 originRot = obj.transform.eulerAngles;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject target = copperBottleObj.transform.Find("DownSpoonPosition").gameObject;
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                    originRot = target.transform.localEulerAngles;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, originRot, null, 0.3f));
    }

    /// <summary>
    /// Raises the spoon to the "UpSpoonPosition" marker under m_CopperBottleObj. The marker's local
    /// euler angles become the rotation goal.
    /// </summary>
    private void MoveCopperSpoonToUp(GameObject obj, GameObject dishObj, Spline spline, Action<GameObject> callback)
    {
        Vector3 originRot = obj.transform.eulerAngles;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject target = m_CopperBottleObj.transform.Find("UpSpoonPosition").gameObject;
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                    originRot = target.transform.localEulerAngles;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, originRot, null, 0.5f));
    }

    /// <summary>
    /// Moves the item from m_SpoonObj's position to the dish's "SpoonPosition" marker. No rotation
    /// is started here.
    /// </summary>
    private void MoveCopperSpoonToDish(GameObject obj, GameObject dishObj, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = m_SpoonObj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject target = dishObj.transform.Find("SpoonPosition").gameObject;
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Returns the spoon to m_SpoonTableOriginPosition. At the same time, m_SpoonObj turns back to
    /// m_SpoonTableOriginRote.
    /// </summary>
    private void MoveSpoonToTableOriginPosition(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                splineTransform.gameObject.transform.position = m_SpoonTableOriginPosition;
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(m_SpoonObj.transform, m_SpoonTableOriginRote, null, 0.5f));
    }

    /// <summary>
    /// Moves the item to the target's "SpoidPosition" marker and turns it to that marker's local
    /// euler angles. MoveSpoidToBeaker below performs the same steps.
    /// </summary>
    private void MoveSpoidToTargetObject(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        Vector3 originRot = obj.transform.eulerAngles;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject targetObj = target.transform.Find("SpoidPosition").gameObject;
                if (targetObj)
                {
                    splineTransform.gameObject.transform.position = targetObj.transform.position;
                    originRot = targetObj.transform.localEulerAngles;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, originRot, null, 0.5f));
    }

    /// <summary>
    /// Performs the same steps as MoveSpoidToTargetObject: it uses the destination's
    /// "SpoidPosition" marker for both the end point and the rotation.
    /// </summary>
    private void MoveSpoidToBeaker(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        Vector3 originRot = obj.transform.eulerAngles;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject targetObj = target.transform.Find("SpoidPosition").gameObject;
                if (targetObj)
                {
                    splineTransform.gameObject.transform.position = targetObj.transform.position;
                    originRot = targetObj.transform.localEulerAngles;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, originRot, null, 0.5f));
    }

    /// <summary>
    /// Puts the item back into its table slot, chosen the same way as in MoveObjectToTarget, and
    /// turns it to m_SpoidTableRotate. It also raises ObjectMoving.
    /// </summary>
    private void MoveSpoidToTable(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        ObjectMoving = true;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                // This lookup depends on m_CurrentTargetObj being set to the item whose slot is
                // wanted.
                int posIndex = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(m_CurrentTargetObj.name);
                splineTransform.gameObject.transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[posIndex];
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, m_SpoidTableRotate, null, 0.5f));
    }

    /// <summary>
    /// Places the item on the beaker's "WatchGlassPosition" marker and makes it a child of the
    /// beaker.
    /// </summary>
    private void MoveWatchGlassToBeaker(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject targetObj = target.transform.Find("WatchGlassPosition").gameObject;
                if (targetObj)
                {
                    splineTransform.gameObject.transform.position = targetObj.transform.position;
                }
            }
        }

        // Reparenting happens before the tween starts. Assigning Transform.parent keeps the world
        // position, so the item does not jump. Afterwards it follows the beaker when the beaker
        // moves.
        obj.transform.parent = target.transform;
        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Brings m_TongsHandleObj, not obj, to obj's "TongsHandlePosition" marker, then calls
    /// RotateTongs(true).
    /// </summary>
    private void MoveTongsHandleToBeaker(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        Vector3 originRot = obj.transform.eulerAngles;
        bool moveStage = false;
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = m_TongsHandleObj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject targetObj = obj.transform.Find("TongsHandlePosition").gameObject;
                if (targetObj)
                {
                    splineTransform.gameObject.transform.position = targetObj.transform.position;
                    // Compares the item's raw euler angles with m_BeakerTableOriginRotate as
                    // vectors. Equal angles written differently, such as 0 and 360, do not count
                    // as a match.
                    float dis = Vector3.Distance(originRot, m_BeakerTableOriginRotate);

                    // Only when the item is still at its table rotation does the handle turn, to
                    // (-90, 90, -90). Otherwise the handle keeps its current angles.
                    if (dis < 0.001)
                    {
                        moveStage = true;
                        originRot = new Vector3(-90f, 90f, -90f);
                    }
                }
            }
        }
        
        Tween.Spline(spline, m_TongsHandleObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        if (moveStage)
        {
            StartCoroutine(RotateObj(m_TongsHandleObj.transform, originRot));
        }

        RotateTongs(true);
    }

    /// <summary>
    /// Moves the item straight to the target's own position, with no marker lookup and no rotation.
    /// </summary>
    private void MoveBeakerToHotplate(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                splineTransform.gameObject.transform.position = target.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Sends m_TongsHandleObj back to m_TongsHandleOriginPosition, turns it to (-90, 90, 0) and
    /// calls RotateTongs(false). This reverses the steps of MoveTongsHandleToBeaker.
    /// </summary>
    private void MoveTongsHandleToOriginPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = m_TongsHandleObj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                splineTransform.gameObject.transform.position = m_TongsHandleOriginPosition;
            }
        }

        Tween.Spline(spline, m_TongsHandleObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(m_TongsHandleObj.transform, new Vector3(-90f, 90f, 0f)));
        RotateTongs(false);
    }

    /// <summary>
    /// Moves the funnel glass to a spot chosen by GetFunnelsGlassOpenState: "ThisBackPosition" when
    /// that returns true, "ThisOriginPosition" otherwise.
    /// </summary>
    private void MoveFunnelsGlassToMovePosition(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject targetObj;
                // Both markers are children of the moving item itself. Their world positions are
                // copied into the end anchor before the tween starts, so the goal does not shift
                // as the item moves.
                bool isOpenState = GetFunnelsGlassOpenState(obj);
                if (isOpenState)
                {
                    targetObj = obj.transform.Find("ThisBackPosition").gameObject;
                    if (targetObj)
                    {
                        splineTransform.gameObject.transform.position = targetObj.transform.position;
                    }
                }
                else
                {
                    targetObj = obj.transform.Find("ThisOriginPosition").gameObject;
                    if (targetObj)
                    {
                        splineTransform.gameObject.transform.position = targetObj.transform.position;
                    }
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Moves the full, half and folded filter paper objects together to the item's
    /// "FilterPaperPosition" marker, while AnimationFilterPaper runs alongside.
    /// </summary>
    private void MoveFilterPaperToFunnelsGlass(GameObject obj, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = m_FullFilterPaperObj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject target = obj.transform.Find("FilterPaperPosition").gameObject;
                if (target)
                {
                    splineTransform.gameObject.transform.position = target.transform.position;
                }
            }
        }

        // All three papers follow the same spline, starting from the full paper's position. Only
        // the last tween carries the callback, so it is invoked once, from the folded paper's
        // tween.
        Tween.Spline(spline, m_FullFilterPaperObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
        Tween.Spline(spline, m_HalfFilterPaperObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null, true);
        Tween.Spline(spline, m_FoldFilterPaperObj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);

        StartCoroutine(AnimationFilterPaper());
    }

    /// <summary>
    /// Moves the beaker to the target's "BeakerPosition" marker, with no rotation.
    /// </summary>
    private void MoveBeakerToFunnelsGlass(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                GameObject beakerObj = target.transform.Find("BeakerPosition").gameObject;
                if (beakerObj)
                {
                    splineTransform.gameObject.transform.position = beakerObj.transform.position;
                }
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
    }

    /// <summary>
    /// Sets the path from pos to the item's current position and then runs it from 1 to 0. The item
    /// therefore travels from where it is back to pos. For example, with pos (0,0,0) and the beaker
    /// at (2,1,0), it moves from (2,1,0) to (0,0,0).
    /// </summary>
    private void MoveEmptyBeakerToOriginalPosition(GameObject obj, Vector3 pos, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in spline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = pos;
            }

            if (splineTransform.name == "EndAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 1f, 0f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        // The beaker turns to m_OriginEmptyBeakerRotate while it travels back.
        StartCoroutine(RotateObj(obj.transform, m_OriginEmptyBeakerRotate));
    }

    /// <summary>
    /// Anchors are set on m_DistilledWaterToFunnelGlassSpline, while the tween runs on the spline
    /// parameter. The end anchor is the target's "DistilledWaterPosition" marker, and the bottle
    /// turns to m_DistilledWaterBottlePourRotate.
    /// </summary>
    private void MoveDistallWaterToFunnelsGlass(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in m_DistilledWaterToFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }
            
            if (splineTransform.name == "EndAnchor")
            {
                GameObject targetObj = target.transform.Find("DistilledWaterPosition").gameObject;
                if (targetObj)
                {
                    splineTransform.gameObject.transform.position = targetObj.transform.position;
                }
            } 
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, m_DistilledWaterBottlePourRotate, null, 1f));
    }

    /// <summary>
    /// Uses the same shared spline as MoveDistallWaterToFunnelsGlass, with the end anchor at the
    /// target's own position. The bottle turns to m_DistilledWaterBottleOriginPosition, passed to
    /// RotateObj with 0f.
    /// </summary>
    private void MoveDistilledWaterBottleToOriginPosition(GameObject obj, GameObject target, Spline spline, Action<GameObject> callback)
    {
        foreach (var splineTransform in m_DistilledWaterToFunnelGlassSpline.GetComponentsInChildren<SplineAnchor>())
        {
            if (splineTransform.name == "StartAnchor")
            {
                splineTransform.gameObject.transform.position = obj.transform.position;
            }

            if (splineTransform.name == "EndAnchor")
            {
                splineTransform.gameObject.transform.position = target.transform.position;
            }
        }

        Tween.Spline(spline, obj.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
        StartCoroutine(RotateObj(obj.transform, m_DistilledWaterBottleOriginPosition, null, 0f));
    }
}
