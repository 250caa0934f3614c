/*
 * Turns user input in a lab-bench scene into object moves, liquid animations and device toggles,
 * choosing each action by the GameObject's name. Cap clicks, move-target clicks, long presses on
 * droppers (spoids) and the distilled water bottle, press-time polling, and fume-hood door, lamp,
 * blower and hot-plate buttons each arrive as a public handler. Shared flags such as CapMoving,
 * ObjectMoving, FallingSamplesState, HoodSwitchRotateState and HotPlateHeatUpStartState are raised
 * before an animation starts so that repeated input is ignored. Most animations are handed a
 * completion callback, and scene singletons are reached through SingleSceneObject<T>.G.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using HighlightingSystem;


public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    #region Click Event
    /// <summary>
    /// 마개 열기, 닫기 이벤트 함수
    /// </summary>
    /// <param name="obj"></param>
    public void OnCapClickEvent(GameObject obj)
    {
        // 마개 움직임 중이면 리턴
        if (CapMoving)
            return;

        // Raised before the switch, so a second click while a cap is still animating returns at
        // the guard above. Every matching case passes MoveToCapCompleted as the completion
        // callback of the move.
        CapMoving = true;

        // Each case flips its own open-state flag and then hands the new value to
        // MoveCapObjectToTable, so the flag decides the direction. For example, a closed copper
        // cap (false) becomes true and is moved with open set to true.
        switch (obj.name)
        {
            case "Copper_Bottle_Cap":
                CopperBottleCapOpenState = !CopperBottleCapOpenState;
                MoveCapObjectToTable(obj, m_defaultCapSpline, CopperBottleCapOpenState, MoveToCapCompleted);
                break;
            case "HydrochoricAcid_Cap":
                HydrochoricAcidCapOpenState = !HydrochoricAcidCapOpenState;
                Debug.Log(" ### OnCapClickEvent HydrochoricAcidCapOpenState = " + HydrochoricAcidCapOpenState);
                MoveCapObjectToTable(obj, m_defaultCapSpline, HydrochoricAcidCapOpenState, MoveToCapCompleted);
                break;
            case "NitricAcid_Cap":
                NitricAcidCapOpenState = !NitricAcidCapOpenState;
                Debug.Log(" ### OnCapClickEvent NitricAcidCapOpenState = " + NitricAcidCapOpenState);
                // This cap alone travels along m_CopperCapOpenSpline. The other caps use
                // m_defaultCapSpline.
                MoveCapObjectToTable(obj, m_CopperCapOpenSpline, NitricAcidCapOpenState, MoveToCapCompleted);
                break;
            case "F.H2.100_blank_Cap":
                FlaskBlankCapOpenState = !FlaskBlankCapOpenState;
                MoveCapObjectToTable(obj, m_defaultCapSpline, FlaskBlankCapOpenState, MoveToCapCompleted);
                break;
            case "F.H2.100_1_Cap":
                Flask1CapOpenState = !Flask1CapOpenState;
                MoveCapObjectToTable(obj, m_defaultCapSpline, Flask1CapOpenState, MoveToCapCompleted);
                break;
            case "F.H2.100_2_Cap":
                Flask2CapOpenState = !Flask2CapOpenState;
                MoveCapObjectToTable(obj, m_defaultCapSpline, Flask2CapOpenState, MoveToCapCompleted);
                break;
            case "F.H2.100_3_Cap":
                Flask3CapOpenState = !Flask3CapOpenState;
                MoveCapObjectToTable(obj, m_defaultCapSpline, Flask3CapOpenState, MoveToCapCompleted);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 지정된 장소로 이동 이벤트 함수
    /// </summary>
    /// <param name="target"></param>
    public void OnMovePositionClickEvent(GameObject target)
    {
        // 객체를 집기 위해 손을 보내는 경우
        ToolbarButtonState btnState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
        // In LAY_READY the click marks where the object currently held in front of the camera
        // should be put down, not where the selected object should go. This branch always returns,
        // whether or not a held object is found.
        if (btnState == ToolbarButtonState.LAY_READY) // LAY_READY
        {
            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            // The chosen position name is kept in a field so it is still available after the
            // asynchronous move has finished.
            m_MoveObjectPositionName = target.name;

            // The held object is looked up by m_HoldObjectName under the camera's first child. If
            // it is not there, nothing moves, but the target focus markers are already hidden.
            Transform child = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
            if (child != null)
            {
                // The camera is locked before the held object starts along m_ObjectToCameraSpline,
                // with MoveObjectToCameraCompleted as the callback.
                SingleSceneObject<GCameraDirector>.G.Lock();
                MoveObjectToSelectPosition(child.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }

            return;
        }

        // With no selected object there is nothing to move, and ObjectMoving is left as it was.
        if (m_FirstSelectObject == null)
            return;

        // Raised before the switch. Each refusal path below (funnel-stand target, scale power off,
        // spoon with an active child, filter paper, closed funnel) sets it back to false before
        // breaking.
        ObjectMoving = true;

        switch (m_FirstSelectObject.name)
        {
            case "AAS_Dish":
                // Funnel-stand positions are refused here with a warning. Among the cases below,
                // only the flask case accepts them, and the beaker-to-hot-plate branch skips this
                // check.
                if (FunnglesGlassStandTargetPositionCheck(target) == true)
                {
                    ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }

                // Placing the dish on the micro scale needs the scale's power flag on; otherwise a
                // warning is shown and the move is cancelled.
                if (target.name == m_MicroscalePositionName)
                {
                    if (MicroScalePowerButtonState == false)
                    {
                        ShowWarningMessageBox("저울의 전원이 꺼져 있습니다.");
                        ObjectMoving = false;
                        break;
                    }
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                    // 등록된 위치 정보 삭제
                    if (SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name) >= 0)
                        SingleSceneObject<ObjectLocationControl>.G.objects[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(target.name)] = string.Empty;
                    // 이동된 위치 정보 등록
                    int targetListPosition = SingleSceneObject<TableTargetLocationControl>.G.GetTargetListPositionIndex(target.name);
                    // The slot found under the target's name is emptied first. The dish name is
                    // then written at the index TableTargetLocationControl reports for the target,
                    // so the location table shows the dish at the scale.
                    SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(targetListPosition, m_FirstSelectObject.name);

                    m_CurrentTargetObj = target;
                    // No move starts in this branch. Only the scale door transition (0.5) is
                    // started, with MicroScaleDoorTransitionCompleted as its callback, after
                    // m_CurrentTargetObj and ObjectOnMicroScale are set so both are in place when
                    // it runs.
                    ObjectOnMicroScale = true;

                    StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, 0.5f, MicroScaleDoorTransitionCompleted));
                }
                else
                {
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                    m_CurrentTargetObj = target;
                    ObjectOnMicroScale = false;

                    // The door is opened before the dish leaves only when the door flag is false
                    // and the dish has more than two children. For example, with the door closed
                    // and three children, the move and the scale reset run inside the door
                    // callback; otherwise they run at once.
                    if (MicroScaleDoorState == false && m_DishObj.transform.childCount > 2)
                    {
                        StartCoroutine(MocroScaleDoorTransition(m_MicroScaleDoorObj, true, 0.5f, () =>
                        {
                            MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                            // When the scale is powered, its display is reset to
                            // ZERO_MICROSCALE_VALUE once the dish is sent away.
                            if (MicroScalePowerButtonState == true)
                                UpdateMicroScaleWeightText(ZERO_MICROSCALE_VALUE, false);
                        }));
                    }
                    else
                    {
                        MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                        if (MicroScalePowerButtonState == true)
                            UpdateMicroScaleWeightText(ZERO_MICROSCALE_VALUE, false);
                    }
                }
                break;
            case "AAS_Spoon":
                if (FunnglesGlassStandTargetPositionCheck(target) == true)
                {
                    ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }
                // A spoon whose first child is active is not moved, and no warning is shown. The
                // child check runs only when the spoon has at least one child, so GetChild(0) is
                // not reached on a childless spoon.
                if (0 < m_FirstSelectObject.transform.childCount && m_FirstSelectObject.transform.GetChild(0).gameObject.activeSelf)
                {
                    ObjectMoving = false;
                    break;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;

                // The spoon's table position is remembered by name for later steps.
                m_SpooneTablePositionName = target.name;
                // The wiper attached to the spoon is hidden before it travels.
                ShowHideWiperControl(m_FirstSelectObject, false);
                MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);

                break;
            case "B.T3.250_blank":
            case "B.T3.250_1":
            case "B.T3.250_2":
            case "B.T3.250_3":
                // 핫 플레이트로 움직일 경우
                if (target.name.Contains("Hotplate"))
                {
                    m_CurrentTargetObj = target;
                    m_GlovehandsTongsObj.SetActive(true);
                    // TongsHandle 비커로 이동
                    MoveTongsHandleToBeaker(m_FirstSelectObject, target, m_TongsHandleToBeakerSpline, MoveTongsHandleToBeakerCompleted);
                    StartCoroutine(RotateObj(m_FirstSelectObject.transform, m_FumeHoodRotate, null, 2f));
                    m_ObjectOnHotPlateList.Add(m_FirstSelectObject);

                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                }
                else
                {
                    if (FunnglesGlassStandTargetPositionCheck(target) == true)
                    {
                        ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                        ObjectMoving = false;
                        break;
                    }

                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                    m_CurrentTargetObj = target;
                    bool findObjectOnHotPlateList = false;

                    // A beaker listed as on the hot plate is carried off with the tongs instead of
                    // the plain move. Its liquid turbulence and smoke are switched off, and its
                    // list entry is removed. The break right after Remove is required, because
                    // continuing a foreach over a List after changing it throws.
                    foreach (GameObject findObj in m_ObjectOnHotPlateList)
                    {
                        if (findObj == m_FirstSelectObject)
                        {
                            MoveTongsHandleToBeaker(m_FirstSelectObject, target, m_TongsHandleToBeakerSpline, MoveTongsHandleToBeakerCompleted);
                            m_ObjectOnHotPlateList.Remove(findObj);

                            LiquidVolumeFX.LiquidVolume liquidVolume = findObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                            liquidVolume.turbulence2 = 0;
                            liquidVolume.smokeEnabled = false;
                            findObjectOnHotPlateList = true;
                            break;
                        }
                    }
                    // Only a beaker that was not on the hot plate takes the ordinary spline move.
                    if (findObjectOnHotPlateList == false)
                    {
                        MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                    }

                    // The final rotation is picked from the target name: FumeHood1 or FumeHood2
                    // gives m_FumeHoodRotate, AAS_Table gives m_AASTableRotate, and anything else
                    // gives m_BeakerTableRotate. A beaker coming off the hot plate uses the
                    // Transform overload with a duration of 2.
                    if (target.name.Contains("FumeHood1") || target.name.Contains("FumeHood2"))
                    {
                        StartCoroutine(RotateObj(m_FirstSelectObject, m_FumeHoodRotate));
                    }
                    else if (target.name.Contains("AAS_Table"))
                    {
                        StartCoroutine(RotateObj(m_FirstSelectObject, m_AASTableRotate));
                    }
                    else
                    {
                        if (findObjectOnHotPlateList)
                            StartCoroutine(RotateObj(m_FirstSelectObject.transform, m_BeakerTableRotate, null, 2f));
                        else
                            StartCoroutine(RotateObj(m_FirstSelectObject, m_BeakerTableRotate));
                    }
                }
                break;
            case "WatchGlass_1":
            case "WatchGlass_2":
            case "WatchGlass_3":
            case "WatchGlass_4":
                if (FunnglesGlassStandTargetPositionCheck(target) == true)
                {
                    ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;
                // The watch glass's current parent tells which beaker it covered, and that
                // beaker's watch-glass state is set open. The parent must be read here, before the
                // reparenting under m_WatchGlassParentObj below replaces it.
                switch (m_FirstSelectObject.transform.parent.name)
                {
                    case "B.T3.250_blank":
                        SetBeakerWatchGlassOpenState(m_BlankBeakerObj, true);
                        break;
                    case "B.T3.250_1":
                        SetBeakerWatchGlassOpenState(m_FirstBeakerObj, true);
                        break;
                    case "B.T3.250_2":
                        SetBeakerWatchGlassOpenState(m_SecondBeakerObj, true);
                        break;
                    case "B.T3.250_3":
                        SetBeakerWatchGlassOpenState(m_ThirdBeakerObj, true);
                        break;
                    default:
                        break;
                }
                MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                // Reparenting happens after the move call, so the glass no longer follows the
                // beaker it was lifted from.
                m_FirstSelectObject.transform.parent = m_WatchGlassParentObj.transform;
                break;
            case "HydrochoricAcid_Spoid":
            case "NitricAcid_Spoid":
            case "DistilledWater_Spoid":
                if (FunnglesGlassStandTargetPositionCheck(target) == true)
                {
                    ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;
                // The long-press handler reads SpoidCurrentStayObject to decide whether a press
                // draws up or releases liquid, so setting the dropper down on the table updates it
                // to the table target.
                SpoidCurrentStayObject = target;

                // Clearing UseSpoidName makes the long-press handler ignore this dropper until the
                // name is set again.
                UseSpoidName = string.Empty;

                ShowHideWiperControl(m_FirstSelectObject, false);
                MoveSpoidToTable(m_FirstSelectObject, target, m_defaultSpline, MoveSpoidToTableCompleted);
                // The volume entry panel is hidden once the dropper is put down.
                m_VolumeSetPanelObj.SetActive(false);
                break;
            case "Click_Filter_paper":
                // The filter paper is never moved by this handler. The flag is cleared and nothing
                // else happens.
                ObjectMoving = false;
                break;
            case "DistilledWaterBottle":
                if (FunnglesGlassStandTargetPositionCheck(target) == true)
                {
                    ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }
                m_CurrentTargetObj = target;
                // The bottle goes back with its own mover along
                // m_DistilledWaterToFunnelGlassSpline. The focus markers and highlight are cleared
                // after the move starts.
                MoveDistilledWaterBottleToOriginPosition(m_FirstSelectObject, target, m_DistilledWaterToFunnelGlassSpline, MoveDistilledWaterBottleToOriginPositionCompleted);
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                break;
            case "F.H2.100_blank":
            case "F.H2.100_1":
            case "F.H2.100_2":
            case "F.H2.100_3":

                // openState decides whether the flask may move. If the target is a funnel stand,
                // the stand's funnel flag (index 1 to 4) is used. If not, a flask already in
                // m_FlaskOnTableList may always move, and any other flask uses the funnel flag of
                // the stand it sits on. For example, a flask on stand 2 with
                // FunnelsGlass2OpenState false is refused with a warning.
                var funnelStandTarget = FunnglesGlassStandTargetPositionCheck(target);
                bool openState = false;

                if (funnelStandTarget)
                {
                    var results = FunnglesGlassStandTargetPositionIndex(target);
                    // Each case copies the matching funnel flag. An index outside 1 to 4 leaves
                    // openState false, which blocks the move.
                    switch (results)
                    {
                        case 1:
                            if (FunnelsGlass1OpenState == true)
                            {
                                openState = true;
                            }
                            else
                            {
                                openState = false;
                            }
                            break;
                        case 2:
                            if (FunnelsGlass2OpenState == true)
                            {
                                openState = true;
                            }
                            else
                            {
                                openState = false;
                            }
                            break;
                        case 3:
                            if (FunnelsGlass3OpenState == true)
                            {
                                openState = true;
                            }
                            else
                            {
                                openState = false;
                            }
                            break;
                        case 4:
                            if (FunnelsGlass4OpenState == true)
                            {
                                openState = true;
                            }
                            else
                            {
                                openState = false;
                            }
                            break;
                        default:
                            break;
                    }
                } 
                else
                {
                    // Membership in m_FlaskOnTableList marks a flask that stands on the table
                    // rather than under a funnel.
                    var searchPositionInList = m_FlaskOnTableList.Contains(m_FirstSelectObject);
                    if (searchPositionInList == false)
                    {
                        var results = FunnglesGlassStandFalskPositionIndex(m_FirstSelectObject);
                        switch (results)
                        {
                            case 1:
                                if (FunnelsGlass1OpenState == true)
                                {
                                    openState = true;
                                }
                                else
                                {
                                    openState = false;
                                }
                                break;
                            case 2:
                                if (FunnelsGlass2OpenState == true)
                                {
                                    openState = true;
                                }
                                else
                                {
                                    openState = false;
                                }
                                break;
                            case 3:
                                if (FunnelsGlass3OpenState == true)
                                {
                                    openState = true;
                                }
                                else
                                {
                                    openState = false;
                                }
                                break;
                            case 4:
                                if (FunnelsGlass4OpenState == true)
                                {
                                    openState = true;
                                }
                                else
                                {
                                    openState = false;
                                }
                                break;
                            default:
                                openState = false;
                                break;
                        }
                    } else
                    {
                        openState = true;
                    }
                }


                if (openState == false)
                {
                    ShowWarningMessageBox("깔대기가 있어 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }
                m_CurrentTargetObj = target;
                ObjectMoving = true;
                MoveFlaskToTable(m_FirstSelectObject, target, m_FlaskToFrontPositionSpline, MoveToMovePositionCompleted);
                // The table list is kept in step with the destination: a move to a stand removes
                // the flask, and a move to the table adds it. The Contains check keeps the flask
                // from being added twice.
                if (funnelStandTarget) // 스탠드에 움직입니다 => false
                {
                    m_FlaskOnTableList.Remove(m_FirstSelectObject);
                } else  // 스탠드가 아닌 테이블에 움직입니다 => true
                {
                    if (m_FlaskOnTableList.Contains(m_FirstSelectObject) == false)
                        m_FlaskOnTableList.Add(m_FirstSelectObject);
                }

                // Among table targets, only AAS_Table gives the flask a rotation.
                if (target.name.Contains("AAS_Table"))
                {
                    StartCoroutine(RotateObj(m_FirstSelectObject, m_AASTableRotate));
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                break;
            default:
                // Any name not matched above gets the generic spline move, unless the target is a
                // funnel stand.
                if (FunnglesGlassStandTargetPositionCheck(target) == true)
                {
                    ShowWarningMessageBox("깔대기 스탠드로 이동할 수 없습니다");
                    ObjectMoving = false;
                    break;
                }

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;
                MoveObjectToTarget(m_FirstSelectObject, m_defaultSpline, target, MoveToMovePositionCompleted);
                break;
        }
    }
    #endregion

    #region Long PressEvent

    /// <summary>
    /// 오른쪽 스포이트 OnLongPressEvnet
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="longPressed"></param>
    public void OnLongPressEvent(GameObject obj, bool longPressed)
    {
        // Droppers work as a press/release state machine. Presses act in the None and
        // First_Release states, and releases act in First_Press and Second_Press. Each acts only
        // while the dropper hovers over the expected object: a reagent source for None and
        // First_Press, and a beaker for First_Release and Second_Press. UpdateSpoidState is called
        // in every accepted step.
        switch (obj.name)
        {
            case "HydrochoricAcid_Spoid":
            case "NitricAcid_Spoid":
            case "DistilledWater_Spoid":
                // An empty UseSpoidName shuts off all dropper handling. It is cleared when the
                // dropper is set down on the table.
                if (UseSpoidName != string.Empty)
                {
                    if (longPressed == true)
                    {
                        if (SpoidCurrentStayObject != null)
                        {
                            switch (m_SpoidState)
                            {
                                case Spoid_State.None:
                                    switch (SpoidCurrentStayObject.name)
                                    {
                                        case "HydrochoricAcid":
                                        case "NitricAcid":
                                        case "DistilledWaterBeaker":
                                            UpdateSpoidState();
                                            break;
                                    }
                                    break;
                                case Spoid_State.First_Release:
                                    switch (SpoidCurrentStayObject.name)
                                    {
                                        case "B.T3.250_blank":
                                        case "B.T3.250_1":
                                        case "B.T3.250_2":
                                        case "B.T3.250_3":
                                            UpdateSpoidState();
                                            // The outer case limits obj.name to the three dropper
                                            // names, so one of the inner cases always assigns
                                            // liquidFlow before Init is called.
                                            LiquidFlow liquidFlow = null;
                                            switch (obj.name)
                                            {
                                                case "HydrochoricAcid_Spoid":
                                                    m_HydrochoricAcidSpoidEmitterObj.SetActive(true);
                                                    liquidFlow = m_HydrochoricAcidSpoidEmitterObj.GetComponentInChildren<LiquidFlow>();
                                                    break;
                                                case "NitricAcid_Spoid":
                                                    m_NitricAcidSpoidEmitterObj.SetActive(true);
                                                    liquidFlow = m_NitricAcidSpoidEmitterObj.GetComponentInChildren<LiquidFlow>();
                                                    break;
                                                case "DistilledWater_Spoid":
                                                    m_DistilledWaterSpoidEmitterObj.SetActive(true);
                                                    liquidFlow = m_DistilledWaterSpoidEmitterObj.GetComponentInChildren<LiquidFlow>();
                                                    break;
                                            }
                                            liquidFlow.Init(m_SpoidObiStartLifeSpanTime, 0.05f, 4f);
                                            liquidFlow.Show();
                                            // The dropper's liquid is animated with the same call
                                            // used for filling on release, but with its first two
                                            // values swapped. SpoidObiComplete is passed as the
                                            // extra callback.
                                            StartCoroutine(AnimateSpoidLiquidVolume(obj, 0.3f, 0.0f, 1f, true, AnimateSpoidLiquidVolumeCompleted, SpoidObiComplete));
                                            // The dropper's recorded solution is combined into
                                            // m_CurrentEnterObject while it is still registered,
                                            // and the dropper's own record is removed right after.
                                            SingleSceneObject<GLaboratoryToolInfo>.G.CombineLaboratoryToolInfo(obj, m_CurrentEnterObject);
                                            SingleSceneObject<GLaboratoryToolInfo>.G.RemoveLaboratoryToolInfo(obj.name);
                                            // # Beaker 내부 LiquidVolume 업데이트
                                            StartCoroutine(AnimateBeakerLiquidVolume(SpoidCurrentStayObject, obj, 0.0f, 0.05f, 1f, true, AnimateBeakerLiquidVolumeCompleted));
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (SpoidCurrentStayObject != null)
                        {
                            switch (m_SpoidState)
                            {
                                case Spoid_State.First_Press:
                                    switch (SpoidCurrentStayObject.name)
                                    {
                                        case "HydrochoricAcid":
                                        case "NitricAcid":
                                        case "DistilledWaterBeaker":
                                            UpdateSpoidState();
                                            // Releasing over a source fills the dropper and
                                            // records what it holds. SetUseSolutionName receives
                                            // both the dropper and the source object.
                                            StartCoroutine(AnimateSpoidLiquidVolume(obj, 0.0f, 0.3f, 1f, true, AnimateSpoidLiquidVolumeCompleted));
                                            SetUseSolutionName(obj, SpoidCurrentStayObject);
                                            // An empty or non-numeric field is recorded as 0.
                                            float.TryParse(m_VolumeValueInputField.text, out float volume);
                                            // The record is named after m_CurrentEnterObject
                                            // rather than SpoidCurrentStayObject, and carries the
                                            // volume typed into the input field.
                                            SolutionInfo matterInfo = new SolutionInfo(m_CurrentEnterObject.name, volume);
                                            SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(obj, matterInfo);
                                            // The complete tool-info list is written to the log
                                            // after each fill.
                                            SingleSceneObject<GLaboratoryToolInfo>.G.AllListItemLog();
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case Spoid_State.Second_Press:
                                    switch (SpoidCurrentStayObject.name)
                                    {
                                        case "B.T3.250_blank":
                                        case "B.T3.250_1":
                                        case "B.T3.250_2":
                                        case "B.T3.250_3":
                                            UpdateSpoidState();
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                break;
            case "DistilledWaterBottle":
                // This path runs only when m_UseFlaskObj is null; PressTimeEvent handles the
                // bottle when a flask is in use. FallingSamplesState blocks a second pour while
                // one is still running.
                if (longPressed == true)
                {
                    if (m_UseFlaskObj != null)
                        return;

                    if (FallingSamplesState == true)
                        return;

                    var fallCount = GatFlaskSampleFallingCount(m_SelectFunnelsGlassBelowFlaskObj);
                    // A falling count of exactly 3 for the flask below the chosen funnel stops the
                    // pour with a warning. Lower counts continue to the pour below.
                    if (fallCount == 3)
                    {
                        ShowWarningMessageBox("플라스크의 용액이 표시선 근처입니다.");
                        return;
                    }

                    // The flag is raised before the emitter starts, so further long presses return
                    // at the guard above until it is cleared.
                    FallingSamplesState = true;

                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    liquidFlow.Init(0.3f, m_DistilledWaterObiEndLifeSpan, 4f);
                    liquidFlow.Show();

                    // The pour targets m_UseFunnglesGlassObj. The two callbacks are passed for the
                    // end of the volume animation and the end of the liquid flow.
                    StartCoroutine(AnimationDistilledPourLiquidVolume(obj, m_UseFunnglesGlassObj, AnimationBeakerPourLiquidVolumeCompleted, DistilledWaterObiComplete));
                }
                break;
        }
    }
    #endregion

    #region Press Time Event
    /// <summary>
    /// 중류수병 OnLongPressEvnet 누르는 시간에 따른 동작 제어
    /// </summary>
    /// <param name="target"></param>
    /// <param name="pressTime"></param>
    /// <returns></returns>
    public bool PressTimeEvent(GameObject target, float pressTime, bool press)
    {
        // 메스플라스크가 없는 상황이면 기능 패스
        if (m_UseFlaskObj == null)
            return false;

        // Only the distilled water bottle is handled, and only when a flask is in use. The return
        // value is true exactly when LiquidVolumeControl was called; any other name gives false.
        switch (target.name)
        {
            case "DistilledWaterBottle":
                // Each call switches the emitter on and re-initialises its LiquidFlow before
                // passing the press time and press state to LiquidVolumeControl for
                // m_CurrentEnterObject.
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow.Init(0.3f, m_DistilledWaterObiEndLifeSpan, 4f);
                liquidFlow.Show();

                LiquidVolumeControl(m_CurrentEnterObject, pressTime, press, DistilledWaterLiquidVolumeComplete, DistilledWaterObiComplete);
                return true;
            default:
                return false;
        }
    }
    #endregion

    #region Button Click Event

    /// <summary>
    /// 드라프트 챔버 도어 열기와 닫기
    /// </summary>
    /// <param name="obj"></param>
    public void OpenCloseFumeHoodDoor(GameObject obj)
    {
        // The camera is unlocked for every call, including names that match no door.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // Each door toggles on its own state flag. The flag is flipped right after DoorOpen or
        // DoorClose is called, so the next click takes the other action.
        switch (obj.name)
        {
            case "FumeHood1_Door":
                if (Hood1DoorState == true)
                {
                    m_Hood1DoorOpenCloser.DoorClose();
                    Hood1DoorState = false;
                }
                else
                {
                    m_Hood1DoorOpenCloser.DoorOpen();
                    Hood1DoorState = true;
                }
                break;
            case "FumeHood2_Door":
                if (Hood2DoorState == true)
                {
                    m_Hood2DoorOpenCloser.DoorClose();
                    Hood2DoorState = false;
                }
                else
                {
                    m_Hood2DoorOpenCloser.DoorOpen();
                    Hood2DoorState = true;
                }
                break;
            case "FumeHood3_Door":
                if (Hood3DoorState == true)
                {
                    m_Hood3DoorOpenCloser.DoorClose();
                    Hood3DoorState = false;
                }
                else
                {
                    m_Hood3DoorOpenCloser.DoorOpen();
                    Hood3DoorState = true;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 스위치 회전 함수
    /// </summary>
    /// <param name="obj"></param>
    public void RotateSwitch(GameObject obj, bool state)
    {
        // A click is ignored while HoodSwitchRotateState is set. Every rotation started here
        // passes FumeHoodSwitchRotateCompleted as its callback.
        if (HoodSwitchRotateState == true)
            return;

        // A switch acts only when the requested state differs from its current flag. For example,
        // with Hood1LampState true, state true returns and state false turns the lamp off.
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (Hood1LampState == true)
                {
                    if (state == true)
                        return;
                    OnOffLampSwitch(obj, state);
                }
                else
                {
                    if (state == false)
                        return;
                    OnOffLampSwitch(obj, state);
                }
                break;
            case "FumeHood2_LampSwitch":
                if (Hood2LampState == true)
                {
                    if (state == true)
                        return;
                    OnOffLampSwitch(obj, state);
                }
                else
                {
                    if (state == false)
                        return;
                    OnOffLampSwitch(obj, state);
                }
                break;
            case "FumeHood3_LampSwitch":
                if (Hood3LampState == true)
                {
                    if (state == true)
                        return;
                    OnOffLampSwitch(obj, state);
                }
                else
                {
                    if (state == false)
                        return;
                    OnOffLampSwitch(obj, state);
                }
                break;
            case "FumeHood1_BlowerSwitch":

                if (Hood1BlowerState == true)
                {
                    if (state == true)
                        return;
                    // The blower sound is stopped when switching off and played when switching on,
                    // but only if an AudioSource is assigned.
                    if (m_FumeHood1_Blower_AudioSource != null)
                    {
                        m_FumeHood1_Blower_AudioSource.Stop();
                    }
                    OnOffBlowerSwitch(obj, state);
                }
                else
                {
                    if (state == false)
                        return;
                    if (m_FumeHood1_Blower_AudioSource != null)
                    {
                        m_FumeHood1_Blower_AudioSource.Play();
                    }
                    OnOffBlowerSwitch(obj, state);
                }
                break;

            case "FumeHood2_BlowerSwitch":
                if (Hood2BlowerState == true)
                {
                    if (state == true)
                        return;
                    if (m_FumeHood2_Blower_AudioSource != null)
                    {
                        m_FumeHood2_Blower_AudioSource.Stop();
                    }
                    OnOffBlowerSwitch(obj, state);
                }
                else
                {
                    if (state == false)
                        return;
                    if (m_FumeHood2_Blower_AudioSource != null)
                    {
                        m_FumeHood2_Blower_AudioSource.Play();
                    }
                    OnOffBlowerSwitch(obj, state);
                }
                break;
            case "FumeHood3_BlowerSwitch":
                if (Hood3BlowerState == true)
                {
                    if (state == true)
                        return;
                    if (m_FumeHood3_Blower_AudioSource != null)
                    {
                        m_FumeHood3_Blower_AudioSource.Stop();
                    }
                    OnOffBlowerSwitch(obj, state);
                }
                else
                {
                    if (state == false)
                        return;
                    if (m_FumeHood3_Blower_AudioSource != null)
                    {
                        m_FumeHood3_Blower_AudioSource.Play();
                    }
                    OnOffBlowerSwitch(obj, state);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 드라프트 챔버 LED 온오프 함수
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="state"></param>
    public void OnOffLampSwitch(GameObject obj, bool state)
    {
        // The on position rotates the switch to (0, 90, 45) and the off position to (0, 90, -45),
        // each over 0.5. The lamp's on and off objects are swapped so exactly one of them is
        // active.
        switch (obj.name)
        {
            case "FumeHood1_LampSwitch":
                if (state == true)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, FumeHoodSwitchRotateCompleted));
                    m_FumeHood1_Lamp_On.SetActive(true);
                    m_FumeHood1_Lamp_Off.SetActive(false);
                    m_HumeHood1LampOn = true;
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, FumeHoodSwitchRotateCompleted));
                    m_FumeHood1_Lamp_On.SetActive(false);
                    m_FumeHood1_Lamp_Off.SetActive(true);
                    m_HumeHood1LampOn = false;
                }
                break;
            case "FumeHood2_LampSwitch":
                if (state == true)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, FumeHoodSwitchRotateCompleted));
                    m_FumeHood2_Lamp_On.SetActive(true);
                    m_FumeHood2_Lamp_Off.SetActive(false);
                    m_HumeHood2LampOn = true;
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, FumeHoodSwitchRotateCompleted));
                    m_FumeHood2_Lamp_On.SetActive(false);
                    m_FumeHood2_Lamp_Off.SetActive(true);
                    m_HumeHood2LampOn = false;
                }
                break;
            case "FumeHood3_LampSwitch":
                if (state == true)
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, FumeHoodSwitchRotateCompleted));
                    m_FumeHood3_Lamp_On.SetActive(true);
                    m_FumeHood3_Lamp_Off.SetActive(false);
                }
                else
                {
                    StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, FumeHoodSwitchRotateCompleted));
                    m_FumeHood3_Lamp_On.SetActive(false);
                    m_FumeHood3_Lamp_Off.SetActive(true);
                }
                break;
            default:
                break;
        }
        // BlowerNLampOnCheck runs after every call, whichever switch was named.
        BlowerNLampOnCheck();
    }

    /// <summary>
    /// 드라프트 챔버 BLOWER 온오프 함수
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="state"></param>
    public void OnOffBlowerSwitch(GameObject obj, bool state)
    {
        // The rotation starts before the name is checked, so every switch passed in turns, whether
        // or not a flag is recorded for it.
        if (state == true)
        {
            StartCoroutine(DoRotate(obj, new Vector3(0, 90, 45), 0.5f, FumeHoodSwitchRotateCompleted));
        }
        else
        {
            StartCoroutine(DoRotate(obj, new Vector3(0, 90, -45), 0.5f, FumeHoodSwitchRotateCompleted));
        }

        // The on flag is recorded for the hood 1 and hood 2 blower switches.
        switch (obj.name)
        {
            case "FumeHood1_BlowerSwitch":
                if (state == true)
                {
                    m_HumeHood1BlowerOn = true;
                }
                else
                {
                    m_HumeHood1BlowerOn = false;
                }
                break;
            case "FumeHood2_BlowerSwitch":
                if (state == true)
                {
                    m_HumeHood2BlowerOn = true;
                }
                else
                {
                    m_HumeHood2BlowerOn = false;
                }
                break;
        }
        // As with the lamps, the combined blower and lamp check follows every switch change.
        BlowerNLampOnCheck();
    }
    /// <summary>
    /// 핫 플레이트 HEAT UP 함수
    /// </summary>
    public void HeatupHotPlateTemperature()
    {
        // Heat-up starts only when the hot plate is powered and no heat-up is already running.
        // Otherwise the call does nothing.
        if (HotPlatePowerOnState == false)
            return;

        if (HotPlateHeatUpStartState == true)
            return;

        // Raised before the coroutine starts, so a repeated click returns at the guard above.
        HotPlateHeatUpStartState = true;
        // The heat-up lasts COPPER_DISSOLUTION_TIME, and the start flag stays raised until the
        // coroutine's callback runs.
        StartCoroutine(HotPlateHeatUp(COPPER_DISSOLUTION_TIME, CompleteHeatUp));
    }

    /// <summary>
    /// 경고 문구 팝업 닫기 버튼
    /// </summary>
    void OnClickWarningPopupCloseButton()
    {
        // Only the popup object is deactivated; no other state is touched.
        m_WarningMessageBoxObj.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Enabling gives a constant highlight with tweening off. Disabling turns the Highlighter
    /// component off and sets tween on.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable, Action<GameObject> callback = null)
    {
        // obj must carry a Highlighter. GetComponent returns null otherwise, and the first
        // assignment below throws.
        Highlighter hs = obj.GetComponent<Highlighter>();

        // 활성화 상태를 변경한다.
        hs.enabled = enable;

        // 트위저닝 효과 활성화 여부를 강조 상태와 반대로 설정한다.
        hs.tween = !enable;

        // 강조 상태를 설정한다.
        hs.constant = enable;
    }
}
