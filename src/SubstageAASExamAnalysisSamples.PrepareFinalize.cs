/*
 * Sets up and tears down one lab exercise. PrepareSubstage sets dozens of shared state flags to
 * their starting values, calls AddOriginTransformList, attaches click or mouse-over handlers to
 * each interactive object, and records a few starting poses. FinalizeSubstage sets m_Finishing,
 * resets the same flags, and stops coroutines and tweens. It then hides liquids, lamps, emitters
 * and filter papers, detaches the same handlers in the same order, and puts objects back from
 * m_OriginTransformList. The two methods must be called alternately: Prepare adds a button
 * listener and object controls that only Finalize removes.
 */
using System;
using UnityEngine;
using Pixelplacement;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour {

    public void PrepareSubstage()
    {
        // This flag block matches the one in FinalizeSubstage and must be kept in sync with it,
        // except that only Finalize also clears the four m_Funnels_Galss*_FilterPaper flags.
        ObjectMoving = false;
        CapMoving = false;
        CopperBottleCapOpenState = false;
        MicroScalePowerButtonState = false;
        ObjectOnMicroScale = false;
        SpoonCopperGravityState = false;
        DishCopperGravityState = false;
        WeightSetPanelOpenState = false;
        MoveCooperDishState = false;
        MicroScaleDoorState = false;

        m_Hood1DoorState = false;
        m_Hood2DoorState = false;
        m_Hood3DoorState = false;
        m_Hood1LampState = false;
        m_Hood2LampState = false;
        m_Hood3LampState = false;
        m_Hood1BlowerState = false;
        m_Hood2BlowerState = false;
        m_Hood3BlowerState = false;
        m_HoodSwitchRotateState = false;

        // Unlike most flags here, the watch glass, flask cap and funnel-in-flask states start as
        // true.
        m_BlankBeakerWatchGlassOpenState = true;
        m_FirstBeakerWatchGlassOpenState = true;
        m_SecondBeakerWatchGlassOpenState = true;
        m_ThirdBeakerWatchGlassOpenState = true;

        m_HydrochoricAcidCapOpenState = false;
        m_NitricAcidCapOpenState = false;
        m_HotPlatePowerOnState = false;
        m_HotPlateHeatUpStartState = false;

        // An empty name is the reset value, matching FinalizeSubstage.
        m_UseSpoidName = string.Empty;

        m_FummelsGlassMoving = false;
        m_FilterPaperMoving = false;

        m_FlaskBlankCapOpenState = true;
        m_Flask1CapOpenState = true;
        m_Flask2CapOpenState = true;
        m_Flask3CapOpenState = true;

        m_FunnelsGlass1OpenState = false;
        m_FunnelsGlass2OpenState = false;
        m_FunnelsGlass3OpenState = false;
        m_FunnelsGlass4OpenState = false;

        m_FunnelsGlassInFlaskBlankState = true;
        m_FunnelsGlassInFlask1State = true;
        m_FunnelsGlassInFlask2State = true;
        m_FunnelsGlassInFlask3State = true;

        m_FallingSamplesState = false;

        m_UseSpoon = false;
        // Cleared here because FinalizeSubstage sets it to true and nothing else in this file
        // clears it again.
        m_Finishing = false;

        // These target position names are assigned only here; FinalizeSubstage leaves them as they
        // are.
        m_SpooneTablePositionName = "Target Pos AAS Spoon";
        m_MicroscalePositionName = "Target Pos AAS_Right_Scale";
        m_ZeroButtonState = ZeroButton_State.None;
        m_SpoidState = Spoid_State.None;

        // Runs before any handlers are attached. FinalizeSubstage later walks
        // m_OriginTransformList to put objects back.
        AddOriginTransformList();

        //儀器控制
        AddObjectClickControl(m_BlankBeakerObj);
        // Each registration here has a matching DestroyObjectClickControl, DestroyCapClickControl
        // or DestroyObjectMouseOverControl call in FinalizeSubstage, in the same order.
        AddObjectClickControl(m_FirstBeakerObj);
        AddObjectClickControl(m_SecondBeakerObj);
        AddObjectClickControl(m_ThirdBeakerObj);
        AddObjectClickControl(m_CopperBottleObj);
        AddObjectClickControl(m_SpoonObj);
        AddObjectClickControl(m_DishObj);
        AddObjectClickControl(m_MicroScaleObj);
        AddObjectClickControl(m_MicroScalePowerButtonObj);
        AddObjectClickControl(m_MicroScaleZeroButtonObj);
        AddCapClickControl(m_CopperBottleCapObj);
        // Added once per call and removed only by RemoveAllListeners in FinalizeSubstage, so
        // calling Prepare twice without Finalize would register the popup close handler twice.
        m_MessageButton.onClick.AddListener(OnClickWarningPopupCloseButton);

        AddObjectClickControl(m_FumeHood1DoorObj);
        AddObjectClickControl(m_FumeHood2DoorObj);
        AddObjectClickControl(m_FumeHood3DoorObj);
        AddObjectClickControl(m_HydrochoricAcidObj);
        AddObjectClickControl(m_NitricAcidObj);
        AddObjectClickControl(m_DistilledWaterBeakerObj);
        AddObjectClickControl(m_TongsHandleObj);

        AddObjectClickControl(m_HydrochoricAcidSpoidObj);
        AddObjectClickControl(m_NitricAcidSpoidObj);
        AddObjectClickControl(m_DistilledWaterSpoidObj);

        AddObjectClickControl(m_WatchGlass1Obj);
        AddObjectClickControl(m_WatchGlass2Obj);
        AddObjectClickControl(m_WatchGlass3Obj);
        AddObjectClickControl(m_WatchGlass4Obj);
        AddObjectClickControl(m_HotplatePowerButtonObj);

        AddCapClickControl(m_HydrochoricAcidCapObj);
        AddCapClickControl(m_NitricAcidCapObj);
        // The temperature dial, lamps and blowers get mouse-over control rather than click
        // control; Finalize removes them with the matching mouse-over call.
        AddObjectMouseOverControl(m_HotPlateTemperatureDialObj);

        AddObjectMouseOverControl(m_FumeHood1LampObj);
        AddObjectMouseOverControl(m_FumeHood2LampObj);
        AddObjectMouseOverControl(m_FumeHood3LampObj);
        AddObjectMouseOverControl(m_FumeHood1BlowerObj);
        AddObjectMouseOverControl(m_FumeHood2BlowerObj);
        AddObjectMouseOverControl(m_FumeHood3BlowerObj);
        // The tongs handle position and the blank beaker's rotation are read after the flags are
        // reset and before the user can move anything. The single beaker rotation is the one
        // stored for the table beakers.
        m_TongsHandleOriginPosition = m_TongsHandleObj.transform.position;
        m_BeakerTableOriginRotate = m_BlankBeakerObj.transform.eulerAngles;

        AddObjectClickControl(m_FunnelsGlass1Obj);
        AddObjectClickControl(m_FunnelsGlass2Obj);
        AddObjectClickControl(m_FunnelsGlass3Obj);
        AddObjectClickControl(m_FunnelsGlass4Obj);

        AddObjectClickControl(m_FlaskBlankObj);
        AddObjectClickControl(m_Flask1Obj);
        AddObjectClickControl(m_Flask2Obj);
        AddObjectClickControl(m_Flask3Obj);

        AddObjectClickControl(m_ClickFilterPaperObj);
        AddObjectClickControl(m_DistilledWaterBottleObj);

        AddCapClickControl(m_FlaskBlankCapObj);
        AddCapClickControl(m_Flask1CapObj);
        AddCapClickControl(m_Flask2CapObj);
        AddCapClickControl(m_Flask3CapObj);

        // FinalizeSubstage calls this with (false, false), so the first argument differs between
        // setup and teardown.
        InitializeAimationFilterPaper(true, false);

        // This stores the bottle's eulerAngles, a rotation, in a field whose name says position.
        m_DistilledWaterBottleOriginPosition = m_DistilledWaterBottleObj.transform.eulerAngles;
    }

    //關閉實驗時，物體位置回原點
    public void FinalizeSubstage()
    {
        // Set first, so it already reads true while the rest of this teardown runs.
        m_Finishing = true;
        // Same flag values as in PrepareSubstage, so a later Prepare starts from identical state.
        ObjectMoving = false;
        CapMoving = false;
        CopperBottleCapOpenState = false;
        MicroScalePowerButtonState = false;
        ObjectOnMicroScale = false;
        SpoonCopperGravityState = false;
        DishCopperGravityState = false;
        WeightSetPanelOpenState = false;
        MoveCooperDishState = false;
        MicroScaleDoorState = false;

        m_Hood1DoorState = false;
        m_Hood2DoorState = false;
        m_Hood3DoorState = false;
        m_Hood1LampState = false;
        m_Hood2LampState = false;
        m_Hood3LampState = false;
        m_Hood1BlowerState = false;
        m_Hood2BlowerState = false;
        m_Hood3BlowerState = false;
        m_HoodSwitchRotateState = false;

        m_BlankBeakerWatchGlassOpenState = true;
        m_FirstBeakerWatchGlassOpenState = true;
        m_SecondBeakerWatchGlassOpenState = true;
        m_ThirdBeakerWatchGlassOpenState = true;

        m_HydrochoricAcidCapOpenState = false;
        m_NitricAcidCapOpenState = false;
        m_HotPlatePowerOnState = false;
        m_HotPlateHeatUpStartState = false;

        m_UseSpoidName = string.Empty;

        m_FummelsGlassMoving = false;
        m_FilterPaperMoving = false;

        m_FlaskBlankCapOpenState = true;
        m_Flask1CapOpenState = true;
        m_Flask2CapOpenState = true;
        m_Flask3CapOpenState = true;

        m_FunnelsGlass1OpenState = false;
        m_FunnelsGlass2OpenState = false;
        m_FunnelsGlass3OpenState = false;
        m_FunnelsGlass4OpenState = false;

        m_FunnelsGlassInFlaskBlankState = true;
        m_FunnelsGlassInFlask1State = true;
        m_FunnelsGlassInFlask2State = true;
        m_FunnelsGlassInFlask3State = true;

        m_FallingSamplesState = false;

        // The filter paper flags are cleared only here, not in PrepareSubstage.
        m_Funnels_Galss1_FilterPaper = false;
        m_Funnels_Galss2_FilterPaper = false;
        m_Funnels_Galss3_FilterPaper = false;
        m_Funnels_Galss4_FilterPaper = false;

        m_UseSpoon = false;
        m_ZeroButtonState = ZeroButton_State.None;
        m_SpoidState = Spoid_State.None;

        // Empties the scale reading and both hot plate temperature displays.
        m_MicroScaleWeightText.text = string.Empty;
        m_HotPlateCurrentTemperatureText.text = string.Empty;
        m_HotPlateSettingTemperatureText.text = string.Empty;

        // Releases the camera through the scene singleton.
        SingleSceneObject<GCameraDirector>.G.UnLock();

        // The highlight is removed before m_FirstSelectObject is nulled at the end; nulling it
        // first would leave the object highlighted.
        if (m_FirstSelectObject != null)
            HighlightObj(m_FirstSelectObject, false, null);

        SingleSceneObject<TableTargetLocationControl>.G.HideAllMoveToTargetFocus();
        // StopAllCoroutines halts only coroutines started on this MonoBehaviour. Tween.FinishAll
        // then completes active Pixelplacement tweens. Both run before the transform restore loop,
        // so no animation moves an object after it has been put back.
        StopAllCoroutines();
        Tween.FinishAll();
        // Called only after every flag is reset and all animations are stopped.
        UpdateStatus();

        //流體顯示忘記隱藏
        InitLiquidVolume(m_BlankBeakerObj);
        // Each beaker, spoid, flask and funnel gets the same reset through InitLiquidVolume.
        InitLiquidVolume(m_FirstBeakerObj);
        InitLiquidVolume(m_SecondBeakerObj);
        InitLiquidVolume(m_ThirdBeakerObj);

        InitLiquidVolume(m_HydrochoricAcidSpoidObj);
        InitLiquidVolume(m_NitricAcidSpoidObj);
        InitLiquidVolume(m_DistilledWaterSpoidObj);

        InitLiquidVolume(m_FlaskBlankObj);
        InitLiquidVolume(m_Flask1Obj);
        InitLiquidVolume(m_Flask2Obj);
        InitLiquidVolume(m_Flask3Obj);

        InitLiquidVolume(m_FunnelsGlass1Obj);
        InitLiquidVolume(m_FunnelsGlass2Obj);
        InitLiquidVolume(m_FunnelsGlass3Obj);
        InitLiquidVolume(m_FunnelsGlass4Obj);

        //燈光模型顯示
        m_FumeHood1_Lamp_On.SetActive(false);
        // Each hood shows its off lamp model and hides the on model.
        m_FumeHood1_Lamp_Off.SetActive(true);
        m_FumeHood2_Lamp_On.SetActive(false);
        m_FumeHood2_Lamp_Off.SetActive(true);
        m_FumeHood3_Lamp_On.SetActive(false);
        m_FumeHood3_Lamp_Off.SetActive(true);

        // Stops the blower sounds for hoods 1 and 2.
        m_FumeHood1_Blower_AudioSource.Stop();
        m_FumeHood2_Blower_AudioSource.Stop();

        //濾紙位置隱藏
        m_FilterPaper1Obj.SetActive(false);
        // The four placed filter papers are hidden, not destroyed.
        m_FilterPaper2Obj.SetActive(false);
        m_FilterPaper3Obj.SetActive(false);
        m_FilterPaper4Obj.SetActive(false);


        // The four beakers and the dish are cleared through DestoryCopperObj. The spoon is handled
        // by the loop below instead.
        DestoryCopperObj(m_BlankBeakerObj);
        DestoryCopperObj(m_FirstBeakerObj);
        DestoryCopperObj(m_SecondBeakerObj);
        DestoryCopperObj(m_ThirdBeakerObj);
        DestoryCopperObj(m_DishObj);
        // Every child of the spoon is deactivated but kept, so whatever it held stays in the
        // hierarchy and is only hidden.
        for (int i = 0; i < m_SpoonObj.transform.childCount; i++)
        {
            m_SpoonObj.transform.GetChild(i).gameObject.SetActive(false);
        }

        //所有噴頭都隱藏
        m_DistilledWaterEmitterObj.SetActive(false);
        // The spoid emitters and the distilled water emitter are switched off.
        m_HydrochoricAcidSpoidEmitterObj.SetActive(false);
        m_NitricAcidSpoidEmitterObj.SetActive(false);
        m_DistilledWaterSpoidEmitterObj.SetActive(false);

        // Hides the tongs hands and both entry panels, and shows all four wipers again.
        m_GlovehandsTongsObj.SetActive(false);
        m_WeightSetPanelObj.SetActive(false);
        m_VolumeSetPanelObj.SetActive(false);
        m_WiperObj.SetActive(true);
        m_FirstWiperObj.SetActive(true);
        m_SecondWiperObj.SetActive(true);
        m_ThirdWiperObj.SetActive(true);

        //儀器控制
        DestroyObjectClickControl(m_BlankBeakerObj);
        // Same list and order as the registrations in PrepareSubstage.
        DestroyObjectClickControl(m_FirstBeakerObj);
        DestroyObjectClickControl(m_SecondBeakerObj);
        DestroyObjectClickControl(m_ThirdBeakerObj);
        DestroyObjectClickControl(m_CopperBottleObj);
        DestroyObjectClickControl(m_SpoonObj);
        DestroyObjectClickControl(m_DishObj);
        DestroyObjectClickControl(m_MicroScaleObj);
        DestroyObjectClickControl(m_MicroScalePowerButtonObj);
        DestroyObjectClickControl(m_MicroScaleZeroButtonObj);
        DestroyCapClickControl(m_CopperBottleCapObj);

        DestroyObjectClickControl(m_FumeHood1DoorObj);
        DestroyObjectClickControl(m_FumeHood2DoorObj);
        DestroyObjectClickControl(m_FumeHood3DoorObj);
        DestroyObjectClickControl(m_HydrochoricAcidObj);
        DestroyObjectClickControl(m_NitricAcidObj);
        DestroyObjectClickControl(m_DistilledWaterBeakerObj);
        DestroyObjectClickControl(m_TongsHandleObj);

        DestroyObjectClickControl(m_HydrochoricAcidSpoidObj);
        DestroyObjectClickControl(m_NitricAcidSpoidObj);
        DestroyObjectClickControl(m_DistilledWaterSpoidObj);

        DestroyObjectClickControl(m_WatchGlass1Obj);
        DestroyObjectClickControl(m_WatchGlass2Obj);
        DestroyObjectClickControl(m_WatchGlass3Obj);
        DestroyObjectClickControl(m_WatchGlass4Obj);
        DestroyObjectClickControl(m_HotplatePowerButtonObj);

        DestroyCapClickControl(m_HydrochoricAcidCapObj);
        DestroyCapClickControl(m_NitricAcidCapObj);
        DestroyObjectMouseOverControl(m_HotPlateTemperatureDialObj);

        DestroyObjectMouseOverControl(m_FumeHood1LampObj);
        DestroyObjectMouseOverControl(m_FumeHood2LampObj);
        DestroyObjectMouseOverControl(m_FumeHood3LampObj);
        DestroyObjectMouseOverControl(m_FumeHood1BlowerObj);
        DestroyObjectMouseOverControl(m_FumeHood2BlowerObj);
        DestroyObjectMouseOverControl(m_FumeHood3BlowerObj);

        DestroyObjectClickControl(m_FunnelsGlass1Obj);
        DestroyObjectClickControl(m_FunnelsGlass2Obj);
        DestroyObjectClickControl(m_FunnelsGlass3Obj);
        DestroyObjectClickControl(m_FunnelsGlass4Obj);

        DestroyObjectClickControl(m_FlaskBlankObj);
        DestroyObjectClickControl(m_Flask1Obj);
        DestroyObjectClickControl(m_Flask2Obj);
        DestroyObjectClickControl(m_Flask3Obj);

        DestroyObjectClickControl(m_ClickFilterPaperObj);
        DestroyObjectClickControl(m_DistilledWaterBottleObj);

        DestroyCapClickControl(m_FlaskBlankCapObj);
        DestroyCapClickControl(m_Flask1CapObj);
        DestroyCapClickControl(m_Flask2CapObj);
        DestroyCapClickControl(m_Flask3CapObj);

        // Same call as in PrepareSubstage but with a false first argument.
        InitializeAimationFilterPaper(false, false);
        // The list of flasks on the table is emptied, so nothing carries over to the next
        // PrepareSubstage.
        m_FlaskOnTableList.Clear();
        //按S,G,E移动小瓶子会导致mousedown和mouseup问题
        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
        //初始化物品位置
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();
        // Removes every listener on the button, not just OnClickWarningPopupCloseButton.
        m_MessageButton.onClick.RemoveAllListeners();

        // Runs after ObjectLocationControl.ReinitializeObjets, so these saved values are the ones
        // left in place for any object handled by both.
        foreach (var originTransform in m_OriginTransformList)
        {
            // Position and rotation are set in world space before reparenting. Unity keeps world
            // pose when assigning transform.parent, so the restored pose survives the parent
            // change.
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;
            // An entry with no saved parent keeps its current parent.
            if (originTransform.ParentObject != null) originTransform.Object.transform.parent = originTransform.ParentObject.transform;
            // A saved LocalScale of Vector3.zero means the scale was not recorded. For example, an
            // entry holding (0,0,0) leaves the object's current scale untouched, while one holding
            // (1,1,1) resets it.
            if (originTransform.LocalScale != Vector3.zero) originTransform.Object.transform.localScale = originTransform.LocalScale;
        }

        // Selection references are dropped last, after the highlight and transforms that use them
        // have been handled.
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_SpoidCurrentStayObject = null;
        // Closes the warning popup in case the exercise ended while it was shown.
        m_WarningMessageBoxObj.SetActive(false);
    }
}
