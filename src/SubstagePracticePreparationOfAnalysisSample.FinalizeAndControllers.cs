/*
 * Resets the practice substage to its starting state and manages the interaction components that
 * make scene objects clickable. FinalizeSubstage marks the stage as finalized, unlocks the camera
 * and stops coroutines and tweens. It then clears flags, texts and selections, refills the reagent
 * flasks to preset levels, restores the saved transforms, and strips click controllers before
 * closing the hood doors. The Enable helpers each add or remove one control component only when
 * needed, then switch ObjectMouseOverManager the same way so hover follows clickability.
 * OnOffMicroScale and SetMicroScaleText drive the scale display, which shows text only while
 * MicroScalePowerState is true.
 */
using System.Collections.Generic;
using LiquidVolumeFX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// Returns the scene to its starting layout. The state is set before UpdateStatus runs, so
    /// UpdateStatus reads FINALIZE_SUBSTAGE. Coroutines and tweens are stopped before fields and
    /// transforms are reset, so nothing still running can write stale values back afterwards.
    /// </summary>
    public void FinalizeSubstage()
    {
        SetStageStatus(PreparationOfAnalysisSample.FINALIZE_SUBSTAGE);

        SingleSceneObject<GCameraDirector>.G.UnLock();

        // The toolbar item state is set back to MOVE_OBJECT before the toolbar panel is hidden.
        SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
        m_PelraRixToolbarPanel.SetActive(false);

        UpdateStatus();

        // Stops every coroutine on this component, including any started by the scale helpers
        // below, before the scale and temperature texts are cleared.
        base.StopAllCoroutines();

        m_HoldObjectName = string.Empty;
        m_MoveObjectPositionName = string.Empty;

        m_Scale_Text.text = string.Empty;
        m_CurrentTemperatureText.text = string.Empty;
        m_SettingTemperatureText.text = string.Empty;

        m_VolumeValueInputField.text = string.Empty;
        m_WeightValueInputField.text = string.Empty;

        ObjectMoving = false;
        CapMoving = false;

        // Scale and hot-plate power flags go back to off. SetMicroScaleText checks
        // MicroScalePowerState, so the scale display stays blank until the flag is set true again.
        MicroScalePowerState = false;
        MicroScaleZeroState = false;
        HotplatePowerState = false;
        HeatUPComplete = false;

        Beaker250InHotPlate = false;
        Beaker500InHotPlate = false;

        PotassiumCapOpenState = false;

        MonoAmmoniumCapOpenState = false;

        MolybdateCapOpenState = false;

        MetaVanadateCapOpenState = false;

        // Every cap, opener and hood flag returns to false, so the next run starts with all caps
        // closed and the hoods off.
        NitricAcidCapOpenState = false;
        NitricAcid_H1CapOpenState = false;
        NitricAcid_H2CapOpenState = false;
        HydrochoricAcidCapOpenState = false;
        HydrochoricAcid_H2CapOpenState = false;

        NitricAcidGroupCapOpenState = false;
        HydrochoricAcidGroupCapOpenState = false;

        FlaskSTD100mgCapOpenState = false;

        FlaskSample1000mgCapOpenState = false;
        Flask1000mg2CapOpenState = false;
        Flask1000mg3CapOpenState = false;
        Flask1000mg4CapOpenState = false;
        FlaskSTD1000mgCapOpenState = false;

        Flask100STDBlankCapOpenState = false;
        Flask100STD5ppmCapOpenState = false;
        Flask100STD10ppmCapOpenState = false;
        Flask100STD15ppmCapOpenState = false;
        Flask100SampleCapOpenState = false;
        Flask100ColorReagentCapOpenState = false;

        Flask500ColorReagentCapOpenState = false;

        DistilledWaterOpenerState = false;

        LiquidState = false;

        Hood1DoorState = false;
        Hood2DoorState = false;
        Hood3DoorState = false;

        Hood1LampState = false;
        Hood2LampState = false;
        Hood3LampState = false;

        Hood1BlowerState = false;
        Hood2BlowerState = false;
        Hood3BlowerState = false;

        HoodSwitchRotateState = false;

        m_DistilledWaterOnTable = false;

        // The enum states go back to their NONE or None members, and the selection references
        // below are cleared, so no earlier pick carries into the next run.
        m_Sampletype = SampleType.NONE;
        m_DishState = DishState.NONE;
        m_PipetState = Pipette_Stat.None;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;
        m_ToolType = ToolType.NONE;

        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentTargetObj = null;

        SetOriginObjectName(null);

        // Clearing the origin name and the pipette volume leaves no half-finished transfer behind.
        m_PipetVolumeValue = 0;

        // The working containers are emptied: level 0 and the normal colour. Each one is
        // null-checked because the reference may not be assigned in every scene.
        if (m_Beaker500mlLiquidVolume != null)
        {
            m_Beaker500mlLiquidVolume.level = 0.0f;
            m_Beaker500mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_Beaker500mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if (m_Beaker250mlLiquidVolume != null)
        {
            m_Beaker250mlLiquidVolume.level = 0.0f;
            m_Beaker250mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_Beaker250mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if (m_FlaskLiquidVolume != null)
        {
            m_FlaskLiquidVolume.level = 0.0f;
            m_FlaskLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if (m_MesszylinderLiquidVolume != null)
        {
            m_MesszylinderLiquidVolume.level = 0.0f;
            m_MesszylinderLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_MesszylinderLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if (m_BeakerLiquidVolume != null)
        {
            m_BeakerLiquidVolume.level = 0.0f;
            m_BeakerLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_BeakerLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if (m_CurrentLiquidVolume != null)
        {
            // Unlike the containers above, the current liquid is reset to
            // FILL_LIQUID_CURRNET_LEVEL rather than 0, and both of its turbulence values are set.
            m_CurrentLiquidVolume.level = FILL_LIQUID_CURRNET_LEVEL;
            m_CurrentLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_CurrentLiquidVolume.turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_CurrentLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskColorReagent500ml
        if (m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>() != null)
        {
            // The reagent flasks are refilled to their preset levels. GetComponentInChildren
            // searches the flask and its children, and a flask with no LiquidVolume skips its
            // block.
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK500_TARGET400_LEVEL;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA50;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskSTD1000ppm
        if (m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK1000_TARGET900_LEVEL;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskSTD100ppm
        if (m_FlaskSTD100.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_TARGET70_LEVEL;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskSTDBlank100ml
        if (m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>() != null)
        {
            // The 100 ml standards are filled to the full level, and their colour deepens with
            // concentration: blank ALHPA15, 5 ppm ALHPA20, 10 ppm ALHPA30, 15 ppm ALHPA40.
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskSTD5ppm100ml
        if (m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA20;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskSTD10ppm100ml
        if (m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA30;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        //FlaskSTD15ppm100ml
        if (m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA40;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if (m_FirstSelectObject)
        {
            HighlightObj(m_FirstSelectObject, false);
        }

        //초기 오브젝트 위치 재배정
        Pixelplacement.Tween.StopAll();

        // The glove hand shown for a tongs move is hidden by that move's completion, which the
        // stop above skips.
        m_GloveHand.SetActive(false);

        // Turns off all highlighting, so objects lit during the run do not stay lit after the
        // reset.
        HighlightingSystem.HighlighterInteraction.TriggerAllOff();

        foreach (var originTransform in m_OriginTransformList)
        {
            // Position and rotation are set in world space first. Assigning transform.parent keeps
            // that world pose. A saved ParentObject of null leaves the current parent as it is,
            // and a saved LocalScale of Vector3.zero leaves the current scale as it is.
            originTransform.Object.transform.position = originTransform.Position;
            originTransform.Object.transform.eulerAngles = originTransform.EulerAngle;

            if (originTransform.ParentObject != null)
            {
                originTransform.Object.transform.parent = originTransform.ParentObject.transform;
            }

            if (originTransform.LocalScale != Vector3.zero)
            {
                originTransform.Object.transform.localScale = originTransform.LocalScale;
            }
        }

        // The 5000 pipette origin is read only after the loop above, so it records the restored
        // position rather than wherever the pipette was left.
        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;

        // ReinitializeObjets runs after the transforms are restored, so it sees the objects in
        // their starting positions.
        SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

        // Only the direct children of each pipette group lose their click and mouse-over
        // controllers. Grandchildren are not visited.
        List<GameObject> groupdObjs = new List<GameObject>();
        groupdObjs.Add(m_DishPipetteGroup);
        groupdObjs.Add(m_PipetteGroup);

        foreach (var groupObj in groupdObjs)
        {
            for (int index = 0; index < groupObj.transform.childCount; index++)
            {
                var childObj = groupObj.transform.GetChild(index).gameObject;
                EnableObjectsClickController(childObj, false);
            }
        }

        // Each listed flask, bottle, cylinder and beaker loses its click controller, and each
        // paired cap loses its cap controller. Both helpers also remove the mouse-over manager.
        EnableObjectsClickController(m_FlaskSample1000, false);
        EnableCapObjectClickController(m_FlaskSample1000_Cap, false);

        EnableObjectsClickController(m_MonoAmmonium, false);
        EnableCapObjectClickController(m_MonoAmmoniumCapObj, false);

        EnableObjectsClickController(m_FlaskColorReagent500, false);
        EnableCapObjectClickController(m_FlaskColorReagent500_Cap, false);

        EnableObjectsClickController(m_Hood2_NitricAcid, false);
        EnableCapObjectClickController(m_Hood2_NitricAcidCapObj, false);

        EnableObjectsClickController(m_Hood2_HydrochoricAcid, false);
        EnableCapObjectClickController(m_Hood2_HydrochoricAcidCapObj, false);

        EnableObjectsClickController(m_Hood2_Messzylinder100_1, false);
        EnableObjectsClickController(m_Hood2_Messzylinder100_2, false);
        EnableObjectsClickController(m_Hood2_Messzylinder100_3, false);
        EnableObjectsClickController(m_Hood2_Messzylinder100_4, false);

        EnableObjectsClickController(m_Hood2_DistilledWater, false);
        EnableObjectsClickController(m_Hood2_Flask100, false);
        EnableCapObjectClickController(m_Hood2_Flask100_Cap, false);
        EnableObjectsClickController(m_Hood2_Beaker500, false);

        // Detaches the warning popup handler from the message button. Removing a listener that is
        // not attached leaves the button unchanged.
        m_MessageButtonBtn.onClick.RemoveListener(OnClickWarningPopupCloseButton);

        m_Hood1DoorOpenCloser.PositionToClose();
        m_Hood2DoorOpenCloser.PositionToClose();
        m_Hood3DoorOpenCloser.PositionToClose();
    }

    /// <summary>
    /// Only stores the new state. Nothing is refreshed here, so callers such as FinalizeSubstage
    /// call UpdateStatus themselves.
    /// </summary>
    public void SetStageStatus(PreparationOfAnalysisSample m_Value)
    {
        m_State = m_Value;
    }

    /// <summary>
    /// obj must carry a Highlighter. Enabling gives it a steady yellow glow with tween off.
    /// Disabling turns the component off and sets tween back to true with constant false.
    /// </summary>
    void HighlightObj(GameObject obj, bool enable)
    {
        var highlight = obj.GetComponent<HighlightingSystem.Highlighter>();
        highlight.enabled = enable;
        highlight.tween = !enable;
        highlight.constant = enable;
        highlight.constantColor = Color.yellow;
    }

    public void OnClickWarningPopupCloseButton()
    {
        m_WarningMessageBoxObj.SetActive(false);
    }

    /// <summary>
    /// Replaces any previously stored action with the given one.
    /// </summary>
    public void SetCallback(UnityEngine.Events.UnityAction doneAction)
    {
        m_DoneAction = doneAction;
    }

    /// <summary>
    /// Adds or removes the cap click component only when its presence differs from the request, so
    /// repeated calls are harmless. DestroyImmediate removes it at once, so a GetComponent check in
    /// the same frame already sees it gone.
    /// </summary>
    public void EnableCapObjectClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<PracticeCapObjectClickControl>() == null)
            {
                obj.AddComponent<PracticeCapObjectClickControl>();
            }
        }
        else
        {
            if (obj.GetComponent<PracticeCapObjectClickControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<PracticeCapObjectClickControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// Shared last step of the other Enable helpers. It follows the same add-if-missing and
    /// destroy-if-present pattern for ObjectMouseOverManager.
    /// </summary>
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
                Object.DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
            }
        }
    }

    /// <summary>
    /// Adds or removes ToolObjectClickControl. When enabling any object whose name contains
    /// "Pipette5000", it also adds PracticePipetVolumeControl to m_Pipet5000Obj, not to obj.
    /// Disabling removes only the click control and leaves the volume control in place.
    /// </summary>
    public void EnableObjectsClickController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<ToolObjectClickControl>() == null)
            {
                obj.AddComponent<ToolObjectClickControl>();
            }

            if (obj.name.Contains("Pipette5000") && m_Pipet5000Obj.GetComponent<PracticePipetVolumeControl>() == null)
            {
                m_Pipet5000Obj.AddComponent<PracticePipetVolumeControl>();
            }
        }
        else
        {
            if (obj.GetComponent<ToolObjectClickControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// Gives or takes away the fume hood switch behaviour. The mouse-over manager follows the same
    /// flag.
    /// </summary>
    public void EnableObjectsSwitchController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<FumeHoodSwitchControl>() == null)
            {
                obj.AddComponent<FumeHoodSwitchControl>();
            }
        }
        else
        {
            if (obj.GetComponent<FumeHoodSwitchControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<FumeHoodSwitchControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// Gives or takes away the hot plate temperature behaviour. The mouse-over manager follows the
    /// same flag.
    /// </summary>
    public void EnableHotPlateTemperatureController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<HotPlateTemperatureControl>() == null)
            {
                obj.AddComponent<HotPlateTemperatureControl>();
            }
        }
        else
        {
            if (obj.GetComponent<HotPlateTemperatureControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<HotPlateTemperatureControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// Enabling removes any FumeHoodDoorControl and then adds ToolObjectClickControl, so the door
    /// is handled as a clickable tool. Disabling leaves FumeHoodDoorControl untouched and removes
    /// only the click control. The second mouse-over call finds the state already set by
    /// EnableObjectsClickController and changes nothing.
    /// </summary>
    public void EnableObjectsDoorController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<FumeHoodDoorControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<FumeHoodDoorControl>());
            }
        }

        EnableObjectsClickController(obj, enable);
        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// Same add-or-remove pattern for the pipette plunger button component, followed by the
    /// mouse-over manager.
    /// </summary>
    public void EnablePipetPlungerButtonController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<PracticePipetPlungerButtonControl>() == null)
            {
                obj.AddComponent<PracticePipetPlungerButtonControl>();
            }
        }
        else
        {
            if (obj.GetComponent<PracticePipetPlungerButtonControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<PracticePipetPlungerButtonControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    /// <summary>
    /// Same add-or-remove pattern for the pipette tip ejector button component, followed by the
    /// mouse-over manager.
    /// </summary>
    public void EnablePipetTipEjectorButtonController(GameObject obj, bool enable)
    {
        if (enable)
        {
            if (obj.GetComponent<PracticePipetTipEjectorButtonControl>() == null)
            {
                obj.AddComponent<PracticePipetTipEjectorButtonControl>();
            }
        }
        else
        {
            if (obj.GetComponent<PracticePipetTipEjectorButtonControl>() != null)
            {
                Object.DestroyImmediate(obj.GetComponent<PracticePipetTipEjectorButtonControl>());
            }
        }

        EnableObjectMouseOverController(obj, enable);
    }

    //저울 온오프
    public void OnOffMicroScale(bool state)
    {
        // When turned on, the scale shows DISH_MICROSCALE_VALUE if m_DishState is MICROSCALE,
        // otherwise POWERON_MICROSCALE_VALUE, and neither is randomized. SetMicroScaleText shows
        // either value only if MicroScalePowerState is already true, so callers must set that flag
        // before calling with true.
        if (state)
        {
            if (m_DishState == DishState.MICROSCALE)
            {
                SetMicroScaleText(DISH_MICROSCALE_VALUE, false);
            }
            else
            {
                SetMicroScaleText(POWERON_MICROSCALE_VALUE, false);
            }
        }
        else
        {
            // Turning the scale off stops coroutines, blanks the display and clears
            // MicroScaleZeroState, so the scale has to be zeroed again after the next power-on.
            StopAllCoroutines();
            SetMicroScaleText(string.Empty, false);
            MicroScaleZeroState = false;
        }
    }

    //저울 텍스트 설정 영역
    public void SetMicroScaleText(string value, bool random = false)
    {
        // Stops coroutines first, so any earlier update still running cannot overwrite the new
        // value. For example, with power off, a call with "1.2345" and random true shows an empty
        // string and never reaches RandomWeightControl.
        base.StopAllCoroutines();

        if (MicroScalePowerState)
        {
            m_Scale_Text.text = value;

            if (random)
            {
                // Only the random path hands the value on to RandomWeightControl, after it has
                // already been written to the display once.
                RandomWeightControl(value);
            }
        }
        else
        {
            m_Scale_Text.text = string.Empty;
        }
    }
}
