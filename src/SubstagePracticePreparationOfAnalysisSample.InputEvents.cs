/*
 * Handles player input for a lab-practice scene as one part of a partial MonoBehaviour: long
 * clicks, drags, press-and-hold, clicks on bottle and flask caps, and clicks on move-target
 * positions, plus a few pipette lookups. Each handler chooses its action from the clicked
 * GameObject's name, from the current stage in m_State, or from the tool type of the selected
 * object. The handlers share scene state: m_FirstSelectObject and m_LastSelectObject are the
 * selected objects, m_CurrentTargetObj is the chosen destination, and the flags
 * m_DistilledWaterOnTable, CapMoving and LiquidState gate later input. An object must already be
 * selected before a move-position click does anything. Animation and movement are handed to
 * coroutines and tweens with completion callbacks, so most results arrive after these methods
 * return.
 */
using Doozy.Engine.UI;
using EPOOutline;
using Pixelplacement;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
    {
        public void OnLongClickEvent(GameObject obj)
        {
          switch (obj.name)
            {
                case "P.T1.1":
                    break;
            }
        }

        /// <summary>
        /// Only the two fume-hood door objects react to a drag. Both go to OpenCloseFumeHoodDoor,
        /// and every other dragged object is ignored.
        /// </summary>
        public void OnDragEvent(GameObject obj)
        {
            switch (obj.name)
            {
                case "FumeHood1_Door":
                case "FumeHood2_Door":
                    OpenCloseFumeHoodDoor(obj);
                    break;
            }
        }

        /// <summary>
        /// Runs while an object is pressed and held; pressTime is how long it has been held. The
        /// current stage in m_State decides which vessel's liquid changes. The water stages animate
        /// a fixed vessel level. The distilled-water stages turn on a pour effect under the pressed
        /// bottle and hand the press time to LiquidVolumeControl for the receiving vessel.
        /// </summary>
        public void PressTimeEvent(GameObject obj, float pressTime, bool press)
        {
            // Once the distilled water has been placed on the table (see the DISTILLEDWATER branch
            // of OnMovePositionClickEvent), every press is ignored for as long as the flag stays
            // true.
            if (m_DistilledWaterOnTable)
            {
                return;
            }

            // A release (press == false) on a distilled-water object is dropped here. A release on
            // any other object still goes through the stage switch below.
            if (!press && obj.name.Contains("DistilledWater"))
            {
                return;
            }

            switch (m_State)
            {
                // Raising water into the dropper: LiquidVolumeControl receives the pressed object
                // itself. A second, fixed animation is then picked by the name of the last
                // selected vessel.
                case PreparationOfAnalysisSample.RAISE_WATER_TO_SPOID:
                    // pressTime is stored in m_CalcPressTime before the call, so the field and the
                    // argument always hold the same value for this press.
                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    switch (m_LastSelectObject.name)
                    {
                        case "B.T1.1000_1":
                            // The beaker's current level is captured as the start of the
                            // animation. For example, a level of 0.3 animates from 0.3 toward 0.75
                            // with a duration argument of 2 and the flag set to true.
                            FILL_LIQUID_CURRNET_LEVEL = m_BeakerLiquidVolume.level;
                            StartCoroutine(AnimateLiquidVolume(m_BeakerLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, 0.75f, 2f, true, CompleteAnimateLiquidVolume));
                            break;
                        case "C.T1.100_1":
                            FILL_LIQUID_CURRNET_LEVEL = m_MesszylinderLiquidVolume.level;
                            // The measuring cylinder animates from its current level to
                            // FILL_CYLINDER_FULL_LEVEL. It uses the same duration and callback as
                            // the beaker case.
                            StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, FILL_CYLINDER_FULL_LEVEL, 2f, true, CompleteAnimateLiquidVolume));
                            break;
                        // For any other selected vessel, only the LiquidVolumeControl call above
                        // runs, with no extra level animation.
                        default:
                            break;
                    }
                    break;
                // Lowering water into the flask animates m_FlaskLiquidVolume from its current
                // level to 0.41.
                case PreparationOfAnalysisSample.LOWER_WATER_TO_FLASK:
                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    FILL_LIQUID_CURRNET_LEVEL = m_FlaskLiquidVolume.level;
                    StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, 0.41f, 2, true, CompleteAnimateLiquidVolume));
                    break;
                // This stage and the next do the same thing: the measuring cylinder animates from
                // its current level to FILL_CYLINDER_FULL_LEVEL.
                case PreparationOfAnalysisSample.LOWER_WATER_TO_MESSZYLINDER:
                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    FILL_LIQUID_CURRNET_LEVEL = m_MesszylinderLiquidVolume.level;
                    StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, FILL_CYLINDER_FULL_LEVEL, 2, true, CompleteAnimateLiquidVolume));
                    break;
                case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_MESSZYLINDER:
                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    FILL_LIQUID_CURRNET_LEVEL = m_MesszylinderLiquidVolume.level;
                    StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, FILL_CYLINDER_FULL_LEVEL, 2, true, CompleteAnimateLiquidVolume));
                    break;
                // The pressed bottle must have a direct child named "DistilledWater_Emitter",
                // because Transform.Find with a plain name searches only immediate children. The
                // field is overwritten on every press, so it holds the most recently activated
                // emitter.
                case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1:
                    m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow liquidFlow_2 = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    // The flow effect is initialised with the turbulence constant,
                    // FILL_BEAKER250_TARGET25_LEVEL and 1.0 before it is shown. All four
                    // distilled-water stages pass these same three arguments.
                    liquidFlow_2.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1.0f);
                    liquidFlow_2.Show();

                    LiquidVolumeFX.LiquidVolume liquidVolume_2 = m_LastSelectObject.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                    m_CalcPressTime = pressTime;
                    // In the distilled-water stages, LiquidVolumeControl targets the receiving
                    // vessel in m_LastSelectObject, not the pressed bottle as in the water stages
                    // above.
                    LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    break;

                case PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_FLASK500:
                    // Same emitter, flow and volume steps as the stage above, here for pouring
                    // into the 500 flask.
                    m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow liquidFlow_3 = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    liquidFlow_3.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1.0f);
                    liquidFlow_3.Show();

                    LiquidVolumeFX.LiquidVolume liquidVolume_3 = m_LastSelectObject.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    break;

                case PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_FLASK:
                    // Same pour sequence again, with the flask as the receiving vessel in
                    // m_LastSelectObject.
                    m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow liquidFlow_1 = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    liquidFlow_1.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1.0f);
                    liquidFlow_1.Show();

                    LiquidVolumeFX.LiquidVolume liquidVolume_1 = m_LastSelectObject.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                   break;

                case PreparationOfAnalysisSample.FILL_DISTILLEDWATER_TO_BEAKER:
                    // Same pour sequence for filling the beaker held in m_LastSelectObject.
                    m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                    m_DistilledWaterEmitterObj.SetActive(true);
                    LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                    liquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1.0f);
                    liquidFlow.Show();

                    LiquidVolumeFX.LiquidVolume liquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                   
                    m_CalcPressTime = pressTime;
                    LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                    break;
            }
        }

        /// <summary>
        /// Caches the volume value reported for the pipette. GetPipetVolume replaces it whenever
        /// the selected pipette has a PracticePipetVolumeControl, and otherwise returns this cached
        /// value.
        /// </summary>
        public void CompletedPipetVolumeEvent(int value)
        {
            m_PipetVolumeValue = value;
        }
        /// <summary>
        /// Toggles one cap between open and closed, then animates it along m_CapSpline. CapMoving
        /// makes the toggles one at a time: a cap click is ignored while it is true.
        /// </summary>
        public void OnCapClickEvent(GameObject obj)
        {
            // The name check is a substring test, so any object whose name contains "_Cap" passes
            // it. Only the exact names in the switch below change any state.
            if (!obj.name.Contains("_Cap") || CapMoving)
            {
                return;
            }

            // Set before the switch, so it also becomes true for a "_Cap" name that no case
            // matches. CompletedCapAction is passed as the callback of each move.
            CapMoving = true;

            switch (obj.name)
            {
                // Each case first flips its own open-state flag and then passes the new value to
                // the move. For example, PotassiumCapOpenState goes from false to true, and true
                // is what MoveCapObjectToTable receives.
                case "Potassium_Cap":
                    PotassiumCapOpenState = !PotassiumCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, PotassiumCapOpenState, CompletedCapAction);
                    break;
                case "MonoAmmonium Phosphate_Cap":
                    MonoAmmoniumCapOpenState = !MonoAmmoniumCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, MonoAmmoniumCapOpenState, CompletedCapAction);
                    break;
                case "Molybdate_Cap":
                    MolybdateCapOpenState = !MolybdateCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, MolybdateCapOpenState, CompletedCapAction);
                    break;
                case "MetaVanadate_Cap":
                    MetaVanadateCapOpenState = !MetaVanadateCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, MetaVanadateCapOpenState, CompletedCapAction);
                    break;
                case "NitricAcid_Cap":
                    NitricAcidCapOpenState = !NitricAcidCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, NitricAcidCapOpenState, CompletedCapAction);
                    break;
                case "NitricAcid.H1_Cap":
                    NitricAcid_H1CapOpenState = !NitricAcid_H1CapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, NitricAcid_H1CapOpenState, CompletedCapAction);
                    break;
                case "NitricAcid.H2_Cap":
                    NitricAcid_H2CapOpenState = !NitricAcid_H2CapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, NitricAcid_H2CapOpenState, CompletedCapAction);
                    break; 
                case "HydrochoricAcid_Cap":
                    HydrochoricAcidCapOpenState = !HydrochoricAcidCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, HydrochoricAcidCapOpenState, CompletedCapAction);
                    break;
                case "HydrochoricAcid.H2_Cap":
                    HydrochoricAcid_H2CapOpenState = !HydrochoricAcid_H2CapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, HydrochoricAcid_H2CapOpenState, CompletedCapAction);
                    break;

                // The two group caps keep their own flags, separate from the per-bottle nitric and
                // hydrochloric acid caps above.
                case "Nitric_Acid_Group_Cap":
                    NitricAcidGroupCapOpenState = !NitricAcidGroupCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, NitricAcidGroupCapOpenState, CompletedCapAction);
                    break;
                case "Hydrochoric_Group_Cap":
                    HydrochoricAcidGroupCapOpenState = !HydrochoricAcidGroupCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, HydrochoricAcidGroupCapOpenState, CompletedCapAction);
                    break;

                // Flask Cap
                case "F.T1.100_5_Cap":
                    // Flask stoppers use the same toggle-then-move pattern, with one flag per
                    // flask name.
                    FlaskSTD100mgCapOpenState = !FlaskSTD100mgCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, FlaskSTD100mgCapOpenState, CompletedCapAction);
                    break;
                case "F.T1.1000_1_Cap":
                    FlaskSample1000mgCapOpenState = !FlaskSample1000mgCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, FlaskSample1000mgCapOpenState, CompletedCapAction);
                    break;
                case "F.T1.1000_2_Cap":
                    Flask1000mg2CapOpenState = !Flask1000mg2CapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask1000mg2CapOpenState, CompletedCapAction);
                    break;
                case "F.T1.1000_5_Cap":
                    FlaskSTD1000mgCapOpenState = !FlaskSTD1000mgCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, FlaskSTD1000mgCapOpenState, CompletedCapAction);
                    break;
                case "F.T3.100_1_blank_Cap":
                    Flask100STDBlankCapOpenState = !Flask100STDBlankCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask100STDBlankCapOpenState, CompletedCapAction);
                    break;
                case "F.T3.100_2_5ppm_Cap":
                    Flask100STD5ppmCapOpenState = !Flask100STD5ppmCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask100STD5ppmCapOpenState, CompletedCapAction);
                    break;
                case "F.T3.100_3_10ppm_Cap":
                    Flask100STD10ppmCapOpenState = !Flask100STD10ppmCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask100STD10ppmCapOpenState, CompletedCapAction);
                    break;
                case "F.T3.100_4_15ppm_Cap":
                    Flask100STD15ppmCapOpenState = !Flask100STD15ppmCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask100STD15ppmCapOpenState, CompletedCapAction);
                    break;
                case "F.T3.100_6_colorReagent_Cap":
                    Flask100ColorReagentCapOpenState = !Flask100ColorReagentCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask100ColorReagentCapOpenState, CompletedCapAction);
                    break;
                case "F.H1.500_1_Cap":
                    Flask500ColorReagentCapOpenState = !Flask500ColorReagentCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask500ColorReagentCapOpenState, CompletedCapAction);
                    break;
                case "F.H2.100_1_Cap":
                    Flask100SampleCapOpenState = !Flask100SampleCapOpenState;
                    MoveCapObjectToTable(obj, m_CapSpline, Flask100SampleCapOpenState, CompletedCapAction);
                    break;
            }
        }

        /// <summary>
        /// Places an object after a target position is clicked. When the toolbar's move button is
        /// in LAY_READY, the object held in front of the camera is set down. Otherwise the object
        /// in m_FirstSelectObject is moved, after checks that depend on the target name and on the
        /// object's tool type.
        /// </summary>
        public void OnMovePositionClickEvent(GameObject target)
        {
            var moveButtonState = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
            if (moveButtonState == ToolbarButtonState.LAY_READY)
            {
                // In lay mode, any target whose name contains "UVVIS Target Pos" is refused with a
                // warning that the object cannot be moved there.
                if (target.name.Contains("UVVIS Target Pos"))
                {
                    ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                }
                else
                {
                    // The held object is looked up by m_HoldObjectName under the first child of
                    // the target camera. If it is not there, focus is still hidden and the target
                    // name still stored, but nothing moves.
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    m_MoveObjectPositionName = target.name;
                    var tr = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
                    if (tr != null)
                    {
                        // The camera is locked before the move starts. MoveObjectToCameraCompleted
                        // is the move's completion callback.
                        SingleSceneObject<GCameraDirector>.G.Lock();
                        MoveObjectToSelectPosition(tr.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
                    }
                }
            }
            else
            {
                // Without a selected object there is nothing to move, so the click is ignored.
                if (m_FirstSelectObject == null)
                {
                    return;
                }

                // Target Pos49 accepts only objects whose name contains "D.T1."; any other object
                // gets the position warning and is not moved.
                if (target.name == "Target Pos49" && !m_FirstSelectObject.name.Contains("D.T1."))
                {
                    ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    return;
                }

                // Targets whose name contains " Hood1_HotPlate" accept only objects whose name
                // contains "B." anywhere in it.
                if(target.name.Contains(" Hood1_HotPlate") && !m_FirstSelectObject.name.Contains("B."))
                {
                    ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                    return;
                }

                // Any move that passes the checks above clears LiquidState.
                if (LiquidState)
                {
                    LiquidState = false;
                }

                // Most branches below first hide the target markers, remove the highlight and
                // record the target in m_CurrentTargetObj. Then they start a move and a rotation,
                // each of which finishes through its own callback.
                switch (GetToolType(m_FirstSelectObject))
                {
                    case ToolType.SPOON: // 스푼
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        ShowHideWiperControl(m_FirstSelectObject, false);

                        SetStageStatus(PreparationOfAnalysisSample.SPOON_ON_TABLE);

                        {
                            // The clicked target's position is remembered as
                            // m_SpoonOriginPosition.
                            m_SpoonOriginPosition = target.transform.position;

                            // The move and the rotation coroutine start in the same call, so they
                            // run at the same time. CompletedSpoonAction is called when the
                            // rotation ends.
                            MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, target, MoveToCompleted);
                            StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90.0f, 180f, 180f), false, CompletedSpoonAction));
                        }
                        break;

                    case ToolType.DISH: // 받침대 dish
                        {
                            // For the micro scale position, this branch does not move the dish
                            // itself. It opens m_MicroScale_Door and hands on to
                            // CompletedTransition.
                            if (target.name == "Target Pos49")
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_CurrentTargetObj = target;

                                SetStageStatus(PreparationOfAnalysisSample.MOVE_DISH_TO_MICROSCALE);

                                StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                            }
                            else
                            {
                                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                                HighlightObj(m_FirstSelectObject, false);
                                m_CurrentTargetObj = target;

                                // Moving the dish off the scale updates the display. A zeroed
                                // scale showing ZERO_MICROSCALE_VALUE switches to
                                // EMPTY_MICROSCALE_VALUE. Otherwise the reading gets a leading "-"
                                // unless it already contains one, so "12.3" becomes "-12.3" and
                                // "-12.3" stays as it is.
                                if (MicroScaleZeroState)
                                {
                                    if (m_Scale_Text.text == ZERO_MICROSCALE_VALUE)
                                    {
                                        SetMicroScaleText(EMPTY_MICROSCALE_VALUE, false);
                                    }
                                    else if (m_Scale_Text.text.IndexOf("-") < 0)
                                    {
                                        SetMicroScaleText("-" + m_Scale_Text.text, false);
                                    }
                                }
                                else
                                {
                                    // When the scale was not zeroed, only the minus-sign rule
                                    // applies.
                                    if (m_Scale_Text.text.IndexOf("-") < 0)
                                    {
                                        SetMicroScaleText("-" + m_Scale_Text.text, false);
                                    }
                                }
                                MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, target, MoveToCompleted);
                            }
                        }
                        break;

                    case ToolType.SPOID: // 스포이드
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        ShowHideWiperControl(m_FirstSelectObject, false);

                        MoveObjectToTarget(m_FirstSelectObject, m_SpoidSpline, target, MoveToCompleted);
                        // The dropper is rotated with a null target in a direct call, not as a
                        // coroutine.
                        RotateObj(m_FirstSelectObject, null, false);
                        break;

                    case ToolType.BEAKER: // 비어커
                        // The 250 beaker goes to the hot plate with tongs when the target contains
                        // " Hood1 HotPlate", or any " Hood1" target while Beaker250InHotPlate is
                        // true. In this branch the beaker is not moved by MoveObjectToTarget; the
                        // tongs tween and CompletedTongsAction drive the next step.
                        if (m_FirstSelectObject.name.Contains("B.T1.250_1") &&
                          ((target.name.Contains(" Hood1 HotPlate") || (target.name.Contains(" Hood1") && Beaker250InHotPlate))))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                            m_CurrentTargetObj = target;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_BEAKER_TO_HOTPLATE);

                            {
                                // The tongs spline is re-anchored on each use. StartAnchor goes to
                                // where the tongs handle is now, and EndAnchor goes to the
                                // beaker's "Position_TongsHandle" child, so the path always runs
                                // from the tongs to this beaker.
                                var childAnchors = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
                                foreach (var anchorInfo in childAnchors)
                                {
                                    if (anchorInfo.name == "StartAnchor")
                                    {
                                        anchorInfo.gameObject.transform.position = m_TongsHandle.transform.position;
                                    }
                                    if (anchorInfo.name == "EndAnchor")
                                    {
                                        GameObject obj_1 = m_FirstSelectObject.transform.Find("Position_TongsHandle").gameObject;
                                        if (obj_1)
                                        {
                                            anchorInfo.gameObject.transform.position = obj_1.transform.position;
                                        }
                                    }
                                }

                                m_GloveHand.SetActive(true);

                                // The tongs handle travels the spline from 0 to 1 over 1.5 with no
                                // delay and ease-in-out. RotateTongs starts at the same time.
                                Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, completeCallback: CompletedTongsAction);
                                RotateTongs(m_FirstSelectObject, true);
                            }
                        }
                     
                        else if ( m_FirstSelectObject.name.Contains("B.T1.500_1") &&
                          ((target.name.Contains(" Hood1 HotPlate") || (target.name.Contains(" Hood1") && Beaker500InHotPlate))))
                        {
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                            m_CurrentTargetObj = target;

                            SetStageStatus(PreparationOfAnalysisSample.MOVE_BEAKER_TO_HOTPLATE);

                            {
                                var childAnchors = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                                foreach (var anchorInfo in childAnchors)
                                {
                                    if (anchorInfo.name == "StartAnchor")
                                    {
                                        anchorInfo.gameObject.transform.position = m_TongsHandle.transform.position;
                                    }
                                    if (anchorInfo.name == "EndAnchor")
                                    {
                                        GameObject obj_1 = m_FirstSelectObject.transform.Find("Position_TongsHandle").gameObject;
                                        if (obj_1)
                                        {
                                            anchorInfo.gameObject.transform.position = obj_1.transform.position;
                                        }
                                    }
                                }

                                m_GloveHand.SetActive(true);

                                Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, completeCallback: CompletedTongsAction);
                                RotateTongs(m_FirstSelectObject, true);

                            }
                        }
                        else
                        {
                            // Any other beaker move uses the flask spline. A rotation coroutine
                            // toward m_TableRotate runs for a hood target or for a beaker whose
                            // parent's name contains "Hood". Otherwise the rotation is based on
                            // the target.
                            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                            HighlightObj(m_FirstSelectObject, false);
                            m_CurrentTargetObj = target;
                            MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, m_CurrentTargetObj, MoveToCompleted);

                            if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
                            {
                                StartCoroutine(RotateObj(m_FirstSelectObject, m_TableRotate));

                            }
                            else if (m_FirstSelectObject.transform.parent.gameObject.name.Contains("Hood"))
                            {
                                StartCoroutine(RotateObj(m_FirstSelectObject, m_TableRotate));
                            }
                            else
                            {
                                RotateObj(m_FirstSelectObject, target, false);
                            }
                        }
                        break;
                    case ToolType.FLASK: // 플라스크
                        // Target Pos50 takes a flask only when GetCapState reports its stopper as
                        // open. Otherwise a warning says the stopper is closed and must be opened
                        // before moving.
                        if (target.name.Contains("Target Pos50"))
                        {
                            if (!GetCapState(m_FirstSelectObject))
                            {
                                ShowWarningMessageBox("플라스크의 마개가 닫혀 있습니다. 플라스크의 마개를 열고 다시 이동시키세요.");
                                return;
                            }

                        }

                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;

                        // The flask rotation is chosen before the move starts. Into a hood it
                        // turns to (-90, 0, 0); out of a hood-parented spot it turns to (-90, 0,
                        // -90); otherwise the rotation is based on the target.
                        if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
                        {
                            StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 0, 0)));
                        }
                        else if (m_FirstSelectObject.transform.parent.gameObject.name.Contains("Hood"))
                        {
                            StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 0, -90f)));
                        }
                        else
                        {
                            RotateObj(m_FirstSelectObject, target, false);
                        }
                        MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, target, MoveToCompleted);
                        break;
                    case ToolType.CYLINDER: // 시험관
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;

                        MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, target, MoveToCompleted);

                        // The cylinder turns to m_FumeHoodRotate when going into a hood and to
                        // m_TableRotate when leaving one.
                        if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
                        {
                            StartCoroutine(RotateObj(m_FirstSelectObject, m_FumeHoodRotate));
                        }
                        else if (m_FirstSelectObject.transform.parent.gameObject.name.Contains("Hood"))
                        {
                            StartCoroutine(RotateObj(m_FirstSelectObject, m_TableRotate));
                        }
                        else
                        {
                            RotateObj(m_FirstSelectObject, target, false);
                        }
                        break;

                    case ToolType.DISTILLEDWATER:
                        // Only the object named exactly "DistilledWater" moves the stage to
                        // MOVE_DISTILLEDWATER_TO_TABLE. Every distilled-water tool still sets
                        // m_DistilledWaterOnTable below.
                        if(m_FirstSelectObject.name == "DistilledWater")
                        {
                            SetStageStatus(PreparationOfAnalysisSample.MOVE_DISTILLEDWATER_TO_TABLE);
                        }
                       
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        // From here on, PressTimeEvent returns at once for every press until this
                        // flag is false again.
                        m_DistilledWaterOnTable = true;
                        MoveObjectToTarget(m_FirstSelectObject, m_DistilledWaterSpline, target, MoveToCompleted);
                        RotateObj(m_FirstSelectObject, m_CurrentTargetObj, false);
                        break;

                    case ToolType.SAMPLE:
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;                     
                        MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, target, MoveToCompleted);

                        // A sample turns to m_FumeHoodRotate for hood targets. Otherwise it
                        // rotates based on the target, with no check of where it came from.
                        if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
                        {
                            StartCoroutine(RotateObj(m_FirstSelectObject, m_FumeHoodRotate));
                        }
                        else
                        {
                            RotateObj(m_FirstSelectObject, m_CurrentTargetObj, false);
                        }
                        break;

                    default:
                        // Tools with no case of their own move along the dish spline, with no
                        // rotation and no stage change.
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, target, MoveToCompleted);
                        break;
                }
            }

        }

        /// <summary>
        /// Returns a pipette object chosen by the name of obj's parent, so obj needs a parent. A
        /// null obj returns null, and only the parent name "Pipette5000" maps to a result,
        /// m_Pipet5000Obj.
        /// </summary>
        private GameObject GetSelectPipette(GameObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            switch (obj.transform.parent.gameObject.name)
            {
                case "Pipette5000":
                    return m_Pipet5000Obj;
                default:
                    return null;
            }

        }
        /// <summary>
        /// Unlike GetSelectPipette, this matches on obj's own name. It returns the first child of
        /// the matching tip rack; for example, "Pipette1000" gives child 0 of m_PipetTipsBlueObj.
        /// Unknown names give null.
        /// </summary>
        private GameObject GetPipetTip(GameObject obj)
        {
            switch (obj.name)
            {
                case "Pipette5000":
                    return m_PipetTipsGreenBlueObj.transform.GetChild(0).gameObject;
                case "Pipette1000":
                    return m_PipetTipsBlueObj.transform.GetChild(0).gameObject;
                case "Pipette100":
                    return m_PipetTipsYellowObj.transform.GetChild(0).gameObject;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the current volume from the selected pipette's PracticePipetVolumeControl and
        /// caches it in m_PipetVolumeValue. If the component is missing, the last cached value is
        /// returned unchanged.
        /// </summary>
        private float GetPipetVolume(GameObject obj)
        {
            var pipetVolume = GetSelectPipette(obj).GetComponent<PracticePipetVolumeControl>();
            if (pipetVolume != null)
            {
                m_PipetVolumeValue = pipetVolume.GetCurrentVolume();
            }

            return m_PipetVolumeValue;
        }
        /// <summary>
        /// A tip counts as mounted when obj has a direct child named "Pipette_Tips". No other check
        /// is made.
        /// </summary>
        private bool IsMountPipetTip(GameObject obj)
        {
            bool hasTip = false;

            var tip_1 = obj.transform.Find("Pipette_Tips");
            if (tip_1 != null)
            {
                hasTip = true;
            }

            return hasTip;
        }
    }
