/*
 * Routes the practice stage's input events to scene actions: long clicks, drags, timed presses,
 * cap clicks and move-to-position clicks. Most handlers switch on the clicked GameObject's name or
 * on the current stage m_State. Press events drive liquid transfers: they store the press time in
 * m_CalcPressTime and pass it to LiquidVolumeControl, and some stages also start an
 * AnimateLiquidVolume coroutine on the receiving vessel. Move clicks take m_FirstSelectObject, or
 * the camera-held object in lay-ready toolbar mode, check that the destination is allowed, then
 * choose a spline, rotation and stage status by tool type. Helpers at the end resolve pipettes,
 * tips, pipette volume and whether a tip is mounted.
 */
using UnityEngine;
using System;
using Vectrosity;
using UnityEngine.Events;
using Pixelplacement;
using Obi;
using UnityEngine.UI;
using LiquidVolumeFX;
using System.Linq;
using DarkTonic.MasterAudio;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour {

    /// <summary>
    /// Long clicks are matched by object name, but the only listed name, "P.T1.1", breaks without
    /// acting, so no long click changes any state here.
    /// </summary>
    public void OnLongClickEvent(GameObject obj)
    {
        switch (obj.name)
        {
            case "P.T1.1":
                break;
        }
    }
    /// <summary>
    /// Drags on either fume hood door are passed to OpenCloseFumeHoodDoor with the dragged object;
    /// drags on any other object are ignored.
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
    /// Handles a timed press on a pour source. pressTime is copied into m_CalcPressTime and handed
    /// to LiquidVolumeControl with CompleteAnimateLiquidVolume as its callback. Which vessel
    /// receives liquid depends on m_State, and any stage not listed below does nothing.
    /// </summary>
    public void PressTimeEvent(GameObject obj, float pressTime, bool press)
    {
        // Once the distilled-water bottle has been moved onto the table (the DISTILLEDWATER case
        // of OnMovePositionClickEvent sets this flag), every press is ignored, whatever object was
        // pressed.
        if (m_DistilledWaterOnTable)
        {
            return;
        }
        // A release (press false) on a distilled-water object is dropped here, while releases on
        // other objects still reach the stage switch below.
        if (!press && obj.name.Contains("DistilledWater"))
            return;

        switch (m_State)
        {
            case ReferenceMaterialStage.RAISE_WATER_TO_SPOID:
            {
                m_CalcPressTime = pressTime;
                LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);

                // The extra level animation depends on the container selected last: "B.T1.1000_1"
                // animates toward 0.75, "C.T1.100_1" toward FILL_CYLINDER_FULL_LEVEL, and any
                // other name gets only the LiquidVolumeControl call above.
                switch (m_LastSelectObject.name)
                {
                    case "B.T1.1000_1":
                        // The shared FILL_LIQUID_CURRNET_LEVEL is refreshed from the vessel's
                        // present level just before it is used as the animation start, so the
                        // tween begins where the liquid is now; a beaker at 0.3 animates from 0.3
                        // toward 0.75.
                        FILL_LIQUID_CURRNET_LEVEL = m_BeakerLiquidVolume.level;
                        StartCoroutine(AnimateLiquidVolume(m_BeakerLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, 0.75f, 2f, true,  CompleteAnimateLiquidVolume)); 
                    break;

                    case "C.T1.100_1":
                        FILL_LIQUID_CURRNET_LEVEL = m_MesszylinderLiquidVolume.level;
                        StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, FILL_CYLINDER_FULL_LEVEL, 2f, true, CompleteAnimateLiquidVolume)); 
                    break;
                }            
                break;
            }
            case ReferenceMaterialStage.LOWER_WATER_TO_FLASK:
            {
                m_CalcPressTime = pressTime;
                LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);

                // The flask's level is animated from its current value toward 0.41, using the same
                // refresh of FILL_LIQUID_CURRNET_LEVEL as the other stages.
                FILL_LIQUID_CURRNET_LEVEL = m_FlaskLiquidVolume.level;
                StartCoroutine(AnimateLiquidVolume(m_FlaskLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, 0.41f, 2f, true, CompleteAnimateLiquidVolume));           
                break;
            }
            case ReferenceMaterialStage.LOWER_WATER_TO_MESSZYLINDER:
            {
                m_CalcPressTime = pressTime;
                LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);

                // LOWER_WATER_TO_MESSZYLINDER and MOVE_DISTILLEDWATER_TO_MESSZYLINDER run
                // identical steps, both animating the cylinder toward FILL_CYLINDER_FULL_LEVEL.
                FILL_LIQUID_CURRNET_LEVEL = m_MesszylinderLiquidVolume.level;
                StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, FILL_CYLINDER_FULL_LEVEL, 2f, true, CompleteAnimateLiquidVolume));
                break;
            }
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_MESSZYLINDER:
            {
                m_CalcPressTime = pressTime;
                LiquidVolumeControl(obj, m_CalcPressTime, CompleteAnimateLiquidVolume);

                FILL_LIQUID_CURRNET_LEVEL = m_MesszylinderLiquidVolume.level;
                StartCoroutine(AnimateLiquidVolume(m_MesszylinderLiquidVolume, FILL_LIQUID_CURRNET_LEVEL, FILL_CYLINDER_FULL_LEVEL, 2f, true, CompleteAnimateLiquidVolume));
                break;
            }
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1:
            {
                // The pour is shown through the pressed object's direct child
                // "DistilledWater_Emitter"; if that child is absent, Find returns null and the
                // .gameObject access throws, so the pressed object must carry it.
                m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                // The flow is initialised with the shared turbulence constant,
                // FILL_BEAKER250_TARGET25_LEVEL and 1f before Show; the same three arguments are
                // used in this and the next three stages, whatever the receiving vessel.
                liquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1f);
                liquidFlow.Show();

                LiquidVolume beakerLiquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();

                m_CalcPressTime = pressTime;
                // Unlike the earlier stages, the liquid control target here is m_LastSelectObject,
                // the receiving vessel, not the pressed bottle, and no AnimateLiquidVolume
                // coroutine is started.
                LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                break;
            }
            // This stage and the two after it repeat the emitter, flow and LiquidVolumeControl
            // steps of the stage above unchanged; only the stage value that selects them differs.
            case ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_FLASK500:
            {
                m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1f);
                liquidFlow.Show();

                LiquidVolume flaskLiquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();

                m_CalcPressTime = pressTime;
                LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                break;
            }
            case ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_FLASK:
            {
                m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1f);
                liquidFlow.Show();

                LiquidVolume flaskLiquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();

                m_CalcPressTime = pressTime;
                LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                break;
            }
            case ReferenceMaterialStage.FILL_DISTILLEDWATER_TO_BEAKER:
            {
                m_DistilledWaterEmitterObj = obj.transform.Find("DistilledWater_Emitter").gameObject;
                m_DistilledWaterEmitterObj.SetActive(true);
                LiquidFlow liquidFlow = m_DistilledWaterEmitterObj.GetComponentInChildren<LiquidFlow>();
                liquidFlow.Init(MAX_LIQUIDVOLUME_TURBULENCE, FILL_BEAKER250_TARGET25_LEVEL, 1f);
                liquidFlow.Show();

                LiquidVolume beaker500mlLiquidVolume = m_LastSelectObject.GetComponentInChildren<LiquidVolume>();

                m_CalcPressTime = pressTime;
                LiquidVolumeControl(m_LastSelectObject, m_CalcPressTime, CompleteAnimateLiquidVolume);
                break;
            }
        }
    }

    /// <summary>
    /// Stores a pipette volume reported from elsewhere. GetPipetVolume returns this stored value
    /// whenever the resolved pipette has no PracticePipetVolumeControl.
    /// </summary>
    public void CompletedPipetVolumeEvent(int value)
    {
        m_PipetVolumeValue = value;
    }

    /// <summary>
    /// Only names containing "_Cap" are handled, and CapMoving blocks new clicks while it is set.
    /// Each known cap has its own open flag, which is flipped before MoveCapObjectToTable is
    /// called, so the call receives the new state: a closed cap (false) becomes true and is moved
    /// with true.
    /// </summary>
    public void OnCapClickEvent(GameObject obj)
    {
        if (!obj.name.Contains("_Cap") || CapMoving)
        {
            return;
        }

        // Set before the move starts, so a second click that arrives while this flag is still set
        // returns at the guard above.
        CapMoving = true;
        switch (obj.name)
        {
            case "Potassium_Cap":
                // Example: the first click on "Potassium_Cap" turns PotassiumCapOpenState from
                // false to true, and the next click turns it back to false, each time moving the
                // cap along m_CapSpline.
                this.PotassiumCapOpenState = !this.PotassiumCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.PotassiumCapOpenState, CompletedCapAction);
                break;

            case "MonoAmmonium Phosphate_Cap":
                this.MonoAmmoniumCapOpenState = !this.MonoAmmoniumCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.MonoAmmoniumCapOpenState, CompletedCapAction);
                break;

            case "Molybdate_Cap":
                this.MolybdateCapOpenState = !this.MolybdateCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.MolybdateCapOpenState, CompletedCapAction);
                break;

            case "MetaVanadate_Cap":
                this.MetaVanadateCapOpenState = !this.MetaVanadateCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.MetaVanadateCapOpenState, CompletedCapAction);
                break;

            case "NitricAcid_Cap":
                this.NitricAcidCapOpenState = !this.NitricAcidCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.NitricAcidCapOpenState, CompletedCapAction);
                break;

            case "NitricAcid.H1_Cap":
                this.NitricAcid_H1CapOpenState = !this.NitricAcid_H1CapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.NitricAcid_H1CapOpenState, CompletedCapAction);
                break;

            case "NitricAcid.H2_Cap":
                this.NitricAcid_H2CapOpenState = !this.NitricAcid_H2CapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.NitricAcid_H2CapOpenState, CompletedCapAction);
                break;

            case "HydrochoricAcid_Cap":
                this.HydrochoricAcidCapOpenState = !this.HydrochoricAcidCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.HydrochoricAcidCapOpenState, CompletedCapAction);
                break;

            case "HydrochoricAcid.H2_Cap":
                this.HydrochoricAcid_H2CapOpenState = !this.HydrochoricAcid_H2CapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.HydrochoricAcid_H2CapOpenState, CompletedCapAction);
                break;

            case "Nitric_Acid_Group_Cap":
                this.NitricAcidGroupCapOpenState = !this.NitricAcidGroupCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.NitricAcidGroupCapOpenState, CompletedCapAction);
                break;

            case "Hydrochoric_Group_Cap":
                this.HydrochoricAcidGroupCapOpenState = !this.HydrochoricAcidGroupCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.HydrochoricAcidGroupCapOpenState, CompletedCapAction);
                break;

            case "F.T1.100_5_Cap":
                this.FlaskSTD100mgCapOpenState = !this.FlaskSTD100mgCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.FlaskSTD100mgCapOpenState, CompletedCapAction);
                break;

            case "F.T1.1000_1_Cap":
                this.FlaskSample1000mgCapOpenState = !this.FlaskSample1000mgCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.FlaskSample1000mgCapOpenState, CompletedCapAction);
                break;

            case "F.T1.1000_2_Cap":
                this.Flask1000mg2CapOpenState = !this.Flask1000mg2CapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask1000mg2CapOpenState, CompletedCapAction);
                break;

             case "F.T1.1000_5_Cap":
                this.FlaskSTD1000mgCapOpenState = !this.FlaskSTD1000mgCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.FlaskSTD1000mgCapOpenState, CompletedCapAction);
                break;

            case "F.T3.100_1_blank_Cap":
                this.Flask100STDBlankCapOpenState = !this.Flask100STDBlankCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask100STDBlankCapOpenState, CompletedCapAction);
                break;

            case "F.T3.100_2_5ppm_Cap":
                this.Flask100STD5ppmCapOpenState = !this.Flask100STD5ppmCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask100STD5ppmCapOpenState, CompletedCapAction);
                break;

            case "F.T3.100_3_10ppm_Cap":
                this.Flask100STD10ppmCapOpenState = !this.Flask100STD10ppmCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask100STD10ppmCapOpenState, CompletedCapAction);
                break;

            case "F.T3.100_4_15ppm_Cap":
                this.Flask100STD15ppmCapOpenState = !this.Flask100STD15ppmCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask100STD15ppmCapOpenState, CompletedCapAction);
                break;

            case "F.T3.100_6_colorReagent_Cap":
                this.Flask100ColorReagentCapOpenState = !this.Flask100ColorReagentCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask100ColorReagentCapOpenState, CompletedCapAction);
                break;

            case "F.H1.500_1_Cap":
                this.Flask500ColorReagentCapOpenState = !this.Flask500ColorReagentCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask500ColorReagentCapOpenState, CompletedCapAction);
                break;

            case "F.H2.100_1_Cap":
                this.Flask100SampleCapOpenState = !this.Flask100SampleCapOpenState;
                MoveCapObjectToTable(obj, m_CapSpline, this.Flask100SampleCapOpenState, CompletedCapAction);
                break;
        }
    }

    /// <summary>
    /// Places an object at the clicked target position. In lay-ready mode it moves the camera-held
    /// object; otherwise it moves m_FirstSelectObject after target checks, with the spline,
    /// rotation and stage chosen by tool type.
    /// </summary>
    public void OnMovePositionClickEvent(GameObject target)
    {
        // In LAY_READY mode the object to place is found by m_HoldObjectName under the target
        // camera's first child, not taken from m_FirstSelectObject, and this branch always returns
        // before the tool switch.
        ToolbarButtonState state = SingleSceneObject<PelraRixToolbar>.G.GetMoveObjectButtonState();
        if(state == ToolbarButtonState.LAY_READY)
        {
            if (target.name.Contains("UVVIS Target Pos"))
            {
                // UV-VIS target positions are refused in this mode with a warning, and nothing
                // moves.
                ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
                return;
            }

            SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
            m_MoveObjectPositionName = target.name;
            
            // If no held object has that name, nothing moves, though the focus markers are already
            // hidden and m_MoveObjectPositionName already holds the target name.
            var moveTarget = SingleSceneObject<GCameraDirector>.G.m_TargetCamera.GetChild(0).Find(m_HoldObjectName);
            if(moveTarget != null)
            {
                // The camera director is locked before the move starts, and
                // MoveObjectToCameraCompleted is passed as the move's callback.
                SingleSceneObject<GCameraDirector>.G.Lock();
                MoveObjectToSelectPosition(moveTarget.gameObject, target, m_ObjectToCameraSpline, MoveObjectToCameraCompleted);
            }
            return;
        }

        // Outside lay-ready mode a move needs an earlier selection; without one the click is
        // ignored.
        if (m_FirstSelectObject == null)
        {
            return;
        }

        // Target Pos49 accepts only names containing "D.T1.", and targets containing "
        // Hood1_HotPlate" accept only names containing "B."; a flask named "F.T1.1000_1" clicked
        // onto Target Pos49 gets the warning and stays put.
        if (target.name == "Target Pos49" && !m_FirstSelectObject.name.Contains("D.T1."))
        {
            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
            return;
        }
        if (target.name.Contains(" Hood1_HotPlate") && !m_FirstSelectObject.name.Contains("B."))
        {
            ShowWarningMessageBox("이동 가능한 위치가 아닙니다. 다시 이동시키세요.");
            return;
        }

        // Any move that passes the checks above clears LiquidState.
        if (LiquidState)
        {
            LiquidState = false;
        }
        // Most tool cases repeat the same preamble of hiding the focus markers, unhighlighting the
        // selection and recording the target in m_CurrentTargetObj, then choose a spline and a
        // rotation.
        switch (GetToolType(m_FirstSelectObject))
        {
            case ToolType.SPOON:
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;              

                ShowHideWiperControl(m_FirstSelectObject, false);
                // The stage becomes SPOON_ON_TABLE and the destination position is kept in
                // m_SpoonOriginPosition before the move; the rotation coroutine runs alongside the
                // spline move and calls CompletedSpoonAction when it finishes.
                SetStageStatus(ReferenceMaterialStage.SPOON_ON_TABLE);
                m_SpoonOriginPosition = target.transform.position;
                MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, target, MoveToCompleted);  
                StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 180f, 180f), false, CompletedSpoonAction));
                
                break;
            case ToolType.DISH:
                // A dish sent to Target Pos49 is not moved here: the stage becomes
                // MOVE_DISH_TO_MICROSCALE and the micro-scale door opens through DoorTransition
                // with CompletedTransition as its callback, and no MoveObjectToTarget is called in
                // this branch.
                if (target.name == "Target Pos49")
                {
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                    m_CurrentTargetObj = target;                   
                    SetStageStatus(ReferenceMaterialStage.MOVE_DISH_TO_MICROSCALE);
                    StartCoroutine(DoorTransition(m_MicroScale_Door, true, 0.5f, CompletedTransition));
                }
                else
                {            
                    SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                    HighlightObj(m_FirstSelectObject, false);
                    m_CurrentTargetObj = target;

                    // Taking the dish off the scale updates the display. If the scale was zeroed
                    // and reads ZERO_MICROSCALE_VALUE, it shows EMPTY_MICROSCALE_VALUE. Otherwise
                    // a reading without "-" gets one prefixed, so "1.2345" becomes "-1.2345". A
                    // reading that already contains "-" is left as it is, so repeated moves never
                    // stack signs.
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
                        if (m_Scale_Text.text.IndexOf("-") < 0)
                        {
                            SetMicroScaleText("-" + m_Scale_Text.text, false);
                        }
                    }

                    SetStageStatus(ReferenceMaterialStage.MOVE_DISH_TO_TABLE);
                    MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, target, MoveToCompleted);
                }
                break;
                        
            case ToolType.SPOID:
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;

                ShowHideWiperControl(m_FirstSelectObject, false);
                MoveObjectToTarget(m_FirstSelectObject, m_SpoidSpline, target, MoveToCompleted);        

                // The spoid's rotation is requested with a null target and false, through the
                // RotateObj overload that is called directly rather than started as a coroutine.
                RotateObj(m_FirstSelectObject, null, false);                

                break;

            case ToolType.BEAKER:

                // The beakers "B.T1.250_1" and "B.T1.500_1" take the tongs path when the target is
                // the Hood1 hot plate, or any Hood1 target while their InHotPlate flag is set. An
                // empty beaker (level at or below 0) gets a warning and nothing moves. Every other
                // target falls through to the plain beaker move below.
                if (m_FirstSelectObject.name.Contains("B.T1.250_1"))
                {
                    if (target.name.Contains(" Hood1 HotPlate") || (target.name.Contains(" Hood1") && Beaker250InHotPlate))
                    {
                        if (m_Beaker250mlLiquidVolume.level <= 0)
                        {
                            ShowWarningMessageBox("비커에 증류수를 채우고 핫플레이트에 올립니다.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;

                        SetStageStatus(ReferenceMaterialStage.MOVE_BEAKER_TO_HOTPLATE);

                        // The tongs spline is re-anchored on every use: StartAnchor goes to the
                        // tongs handle's current position and EndAnchor to the beaker's
                        // "Position_TongsHandle" child, so the path always runs from where the
                        // tongs are to where the beaker is.
                        SplineAnchor[] anchors = m_TongsToBeaker250mlSpline.GetComponentsInChildren<SplineAnchor>();
                        foreach (SplineAnchor anchor in anchors)
                        {
                            if (anchor.name == "StartAnchor")
                            {
                                anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                            }
                            if (anchor.name == "EndAnchor")
                            {
                                GameObject targetGlove_Position = m_FirstSelectObject.transform.Find("Position_TongsHandle").gameObject;
                                if (targetGlove_Position)
                                {
                                    anchor.gameObject.transform.position = targetGlove_Position.transform.position;
                                }
                            }
                        }
                        
                        m_GloveHand.SetActive(true);
                        // The handle is tweened along the whole spline (0 to 1) with ease-in-out,
                        // and CompletedTongsAction runs on finish; the break after RotateTongs
                        // skips the plain beaker move.
                        Tween.Spline(m_TongsToBeaker250mlSpline, m_TongsHandle.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedTongsAction, true);
                        
                        RotateTongs(m_FirstSelectObject, true);
                        break;
                    }
                }

                if (m_FirstSelectObject.name.Contains("B.T1.500_1"))
                {
                    if (target.name.Contains(" Hood1 HotPlate") || (target.name.Contains(" Hood1") && Beaker500InHotPlate))
                    {
                        if (m_Beaker500mlLiquidVolume.level <= 0)
                        {
                            ShowWarningMessageBox("비커에 증류수를 채우고 핫플레이트에 올립니다.");
                            return;
                        }
                        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                        HighlightObj(m_FirstSelectObject, false);
                        m_CurrentTargetObj = target;
                        SetStageStatus(ReferenceMaterialStage.MOVE_BEAKER_TO_HOTPLATE);

                        // The same re-anchoring as above, applied to the 500 spline; the glove
                        // hand, tween and tongs rotation follow unchanged.
                        SplineAnchor[] anchors = m_TongsToBeaker500mlSpline.GetComponentsInChildren<SplineAnchor>();
                        foreach (SplineAnchor anchor in anchors)
                        {
                            if (anchor.name == "StartAnchor")
                            {
                                anchor.gameObject.transform.position = m_TongsHandle.transform.position;
                            }
                            if (anchor.name == "EndAnchor")
                            {
                                GameObject targetGlove_Position = m_FirstSelectObject.transform.Find("Position_TongsHandle").gameObject;
                                if (targetGlove_Position)
                                {
                                    anchor.gameObject.transform.position = targetGlove_Position.transform.position;
                                }
                            }
                        }
                        
                        m_GloveHand.SetActive(true);
                        Tween.Spline(m_TongsToBeaker500mlSpline, m_TongsHandle.transform, 0f, 1f, false, 1.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, CompletedTongsAction, true);

                        RotateTongs(m_FirstSelectObject, true);
                        break;
                    }
                }

                // Plain beaker move along m_FlaskSpline. A beaker sent to a Hood1 or Hood2 target,
                // or one whose parent's name contains "Hood", is turned to m_TableRotate by
                // coroutine. Any other beaker is rotated to match the target.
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

                
                break;

            case ToolType.FLASK:
                // A flask sent to Target Pos50 must have its cap open according to GetCapState; a
                // closed cap gets a warning and nothing moves.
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

                // Flask rotation: into a hood (-90, 0, 0), out of a hood parent (-90, 0, -90),
                // otherwise matched to the target. Here the rotation starts before the spline
                // move, whereas the beaker case starts it after.
                if (target.name.Contains("Hood1") || target.name.Contains("Hood2"))
                {
                    StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 0f, 0f)));
                }
                else if (m_FirstSelectObject.transform.parent.gameObject.name.Contains("Hood"))
                {   
                    StartCoroutine(RotateObj(m_FirstSelectObject, new Vector3(-90f, 0f, -90f)));
                }
                else
                {
                    RotateObj(m_FirstSelectObject, target, false);
                }                

                MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, target, MoveToCompleted);
                break;

            case ToolType.CYLINDER:
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;

                MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, target, MoveToCompleted);

                // A cylinder turns to m_FumeHoodRotate when entering a hood and to m_TableRotate
                // when its parent's name contains "Hood".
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

                // Only the object named exactly "DistilledWater" sets
                // MOVE_DISTILLEDWATER_TO_TABLE. m_DistilledWaterOnTable is set for every
                // distilled-water tool, and while it stays true PressTimeEvent returns at its
                // first check.
                if (m_FirstSelectObject.name == "DistilledWater")
                {
                    SetStageStatus(ReferenceMaterialStage.MOVE_DISTILLEDWATER_TO_TABLE);
                }                

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;
                m_DistilledWaterOnTable = true;           
                MoveObjectToTarget(m_FirstSelectObject, m_DistilledWaterSpline, target, MoveToCompleted);
                RotateObj(m_FirstSelectObject, m_CurrentTargetObj, false);
                break;

            case ToolType.SAMPLE:

                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;

                MoveObjectToTarget(m_FirstSelectObject, m_FlaskSpline, target, MoveToCompleted);

                // A sample has no separate case for leaving a hood parent, so any non-hood target
                // uses the target-matched rotation.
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
                // Tool types without their own case move along the dish spline with no rotation
                // and no stage change.
                SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
                HighlightObj(m_FirstSelectObject, false);
                m_CurrentTargetObj = target;
                MoveObjectToTarget(m_FirstSelectObject, m_DishSpline, target, MoveToCompleted);
                break;
        }
    }

    #region Object Specific functions or callback

    /// <summary>
    /// Resolves a pipette part to its pipette through the parent's name: only "Pipette5000" maps to
    /// m_Pipet5000Obj, and every other name returns null. A null input returns null before the
    /// parent is read.
    /// </summary>
    GameObject GetSelectPipette(GameObject obj)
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
    /// Matches the object's own name, unlike GetSelectPipette, which reads the parent's name, and
    /// returns the first child of the matching tip rack; "Pipette1000" gives the first child of
    /// m_PipetTipsBlueObj, and unknown names give null.
    /// </summary>
    GameObject GetPipetTip(GameObject obj)
    {
        switch (obj.name)
        {
            case "Pipette5000":
                return m_PipetTipsGreenBlueObj.transform.GetChild(0).gameObject;      

            case "Pipette1000":
                return m_PipetTipsBlueObj.transform.GetChild(0).gameObject;

            case "Pipette100":
                return m_PipetTipsYellowObj.transform.GetChild(0).gameObject;
        }
        return null;
    }


    /// <summary>
    /// Reads the current volume from the resolved pipette's PracticePipetVolumeControl and stores
    /// it in m_PipetVolumeValue. Without that component it returns the last stored value, from here
    /// or from CompletedPipetVolumeEvent. The input must resolve to a pipette, because GetComponent
    /// on a null result throws.
    /// </summary>
    float GetPipetVolume(GameObject obj)
    {
        PracticePipetVolumeControl ppvControl = GetSelectPipette(obj).GetComponent<PracticePipetVolumeControl>();       
        if(ppvControl != null)
        {
            m_PipetVolumeValue = ppvControl.GetCurrentVolume();
        }
        return m_PipetVolumeValue;
    }

    /// <summary>
    /// A tip counts as mounted when the object has a direct child named "Pipette_Tips";
    /// Transform.Find with a plain name searches only immediate children, so a deeper tip is not
    /// found.
    /// </summary>
    bool IsMountPipetTip(GameObject obj)
    {
        bool mounted = false;

        if (obj.transform.Find("Pipette_Tips"))
        {
            mounted = true;
        }

        return mounted;
    }
    #endregion
}
