/*
 * Resets the practice scene for the sample-preparation substage and runs a per-frame liquid
 * animation. PrepareSubstage sets the stage status, chooses which instruments and hoods are
 * visible, and clears UI text, selection and interaction flags. It also closes the three hood
 * doors and presets liquid levels and colours in the beakers, flasks and cylinder. It then records
 * the position, rotation and parent of each movable object into m_OriginTransformList, reparents
 * two objects onto the table, and attaches click, cap, switch, door, dial and plunger controllers.
 * Update shares LiquidState and m_CurrentDistilledWaterInObj with this reset; PrepareSubstage
 * clears LiquidState, so the frame loop stays idle until that flag is set true again.
 */
using System.Collections.Generic;
using UnityEngine;
using LiquidVolumeFX;
using UnityEngine.UI;
using UnityEngine.Events;
using EnumOT;


public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    /// <summary>
    /// Runs every frame, but only advances the liquid animation while LiquidState is true and a
    /// target object is set. Either condition being false makes the frame a no-op.
    /// </summary>
    void Update()
    {   
        if(LiquidState)
        {
            if(m_CurrentDistilledWaterInObj != null)
            {
                // Passes Time.deltaTime so the level changes by elapsed time rather than per
                // frame, and hands over CompleteAnimateLiquidVolume to be used when the animation
                // finishes.
                LiquidVolumeControl(m_CurrentDistilledWaterInObj, Time.deltaTime, CompleteAnimateLiquidVolume);
            }
        }
    }

    /// <summary>
    /// Sets up the whole substage in one pass, in this order: visibility, text and flags, door
    /// poses, liquid presets, origin capture, reparenting, then controller hookup. Origin capture
    /// must come before the reparenting further down, or the recorded parents would be the table
    /// instead of the scene parents.
    /// </summary>
    public void PrepareSubstage()
    {
        // Records the stage as PREPARE_SUBSTAGE before any objects are touched.
        SetStageStatus(PreparationOfAnalysisSample.PREPARE_SUBSTAGE);
		
		m_PelraRixToolbarPanel.SetActive(true);

        // Hides the FTIR unit, its monitor and the UV-VIS group, and shows both hoods, so only
        // this substage's equipment is visible.
        m_FTIR.SetActive(false);
        m_FTIRMonitor.SetActive(false);
        m_UVVISGroup.SetActive(false);
        m_Hood1Obj.SetActive(true);
        m_Hood2Obj.SetActive(true);


        // Empty names mean no object is being held or moved to a named position when the substage
        // starts.
        m_HoldObjectName = string.Empty;
        m_MoveObjectPositionName = string.Empty;
        m_Scale_Text.text = string.Empty;
        m_CurrentTemperatureText.text = string.Empty;
        m_SettingTemperatureText.text = string.Empty;

        // Both input fields start at the same ZERO_MICROSCALE_VALUE text rather than an empty
        // string, unlike the labels above.
        m_VolumeValueInputField.text = ZERO_MICROSCALE_VALUE;
        m_WeightValueInputField.text = ZERO_MICROSCALE_VALUE;        

        // Clears the movement flags so no object or cap is treated as mid-motion from an earlier
        // session.
        ObjectMoving = false;
        CapMoving = false;

        // Instrument states start off: the micro scale is unpowered and not zeroed, and the hot
        // plate is unpowered, not heated and holds neither beaker.
        MicroScalePowerState = false;
        MicroScaleZeroState = false;
        HotplatePowerState = false;
        HeatUPComplete = false;
        Beaker250InHotPlate = false;
        Beaker500InHotPlate = false;

        // Every reagent, acid and flask cap starts closed; each flag is cleared separately because
        // each container tracks its own cap.
        PotassiumCapOpenState = false;
        MonoAmmoniumCapOpenState = false;
        MolybdateCapOpenState = false;
        MetaVanadateCapOpenState = false;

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
        // Clearing LiquidState here stops the Update loop from animating any liquid until it is
        // set again.
        LiquidState = false;

        // Each door flag is cleared together with a call that moves that door to its closed pose,
        // so the stored state matches the drawn door.
        Hood1DoorState = false;
        m_Hood1DoorOpenCloser.PositionToClose();
        Hood2DoorState = false;
        m_Hood2DoorOpenCloser.PositionToClose();
        Hood3DoorState = false;
        m_Hood3DoorOpenCloser.PositionToClose();
        
        // Lamps and blowers of all three hoods start off, matching the switch poses recorded
        // further down.
        Hood1LampState = false;
        Hood2LampState = false;
        Hood3LampState = false;

        Hood1BlowerState = false;
        Hood2BlowerState = false;
        Hood3BlowerState = false;

        HoodSwitchRotateState = false;

        m_DistilledWaterOnTable = false;

        // Sample, dish, pipette, ejector and tool states all return to their NONE or None values,
        // so no step of the procedure counts as begun.
        m_Sampletype = SampleType.NONE;
        m_DishState = DishState.NONE;
        m_PipetState = Pipette_Stat.None;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;
        m_ToolType = ToolType.NONE;

        // Drops every selection reference so an object picked before the reset can't be acted on
        // afterwards.
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentTargetObj = null;

        SetOriginObjectName(null);

        // Captures where the 5000 pipette stands now, before any interaction can move it, and
        // empties its volume.
        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
        m_PipetVolumeValue = 0.0f;

        // The empty containers share one pattern: level 0, the normal colour, and turbulence2 set
        // to FILL_LIQUID_CURRNET_LEVEL. The null check skips a container that has no LiquidVolume
        // assigned.
        if(m_Beaker500mlLiquidVolume != null)
        {
            m_Beaker500mlLiquidVolume.level = 0.0f;
            m_Beaker500mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_Beaker500mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        if(m_Beaker250mlLiquidVolume != null)
        {
            m_Beaker250mlLiquidVolume.level = 0.0f;
            m_Beaker250mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_Beaker250mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        if(m_FlaskLiquidVolume != null)
        {
            m_FlaskLiquidVolume.level = 0.0f;
            m_FlaskLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if(m_MesszylinderLiquidVolume != null)
        {
            m_MesszylinderLiquidVolume.level = 0.0f;
            m_MesszylinderLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_MesszylinderLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if(m_BeakerLiquidVolume != null)
        {
            m_BeakerLiquidVolume.level = 0.0f;
            m_BeakerLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_BeakerLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        // Unlike the empty containers above, this one is set to FILL_LIQUID_CURRNET_LEVEL for its
        // level and for both turbulence values.
        if(m_CurrentLiquidVolume != null)
        {
            m_CurrentLiquidVolume.level = FILL_LIQUID_CURRNET_LEVEL;
            m_CurrentLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_CurrentLiquidVolume.turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_CurrentLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        // The reagent and standard flasks start pre-filled. Each gets a level constant named for
        // its flask, a colour constant with its own alpha, and both turbulence values. The check
        // only guards the child LiquidVolume, so the flask reference itself must be assigned.
        if(m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK500_TARGET420_LEVEL;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA50;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        // The 1000 standard flask uses its own target-level constant with the ALHPA15 colour.
        if(m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK1000_TARGET900_LEVEL;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if(m_FlaskSTD100.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_TARGET70_LEVEL;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        // The blank and the 5, 10 and 15 ppm flasks share FILL_FLASK100_FULL_LEVEL and differ only
        // in colour constant: ALHPA15, 20, 30 and 40.
        if(m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        if(m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA20;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        if(m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA30;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        if(m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>() != null)
        {
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA40;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;

        }

        // Records an origin entry for each child of the dish-pipette group: world position, Euler
        // angles and current parent. Entries are appended to whatever the list already holds.
        for(int i = 0; i < m_DishPipetteGroup.transform.childCount; i ++)
        {
            GameObject obj = m_DishPipetteGroup.transform.GetChild(i).gameObject;
            if(obj)
            {
                m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
            }
        }

        // Each single object is recorded only if assigned, but its transform must have a parent,
        // because parent.gameObject is read. An object at the scene root would throw here.
        if(m_FlaskSample1000)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSample1000, m_FlaskSample1000.transform.position, m_FlaskSample1000.transform.eulerAngles, m_FlaskSample1000.transform.parent.gameObject));
        }

        if(m_FlaskSample1000_Cap)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSample1000_Cap, m_FlaskSample1000_Cap.transform.position, m_FlaskSample1000_Cap.transform.eulerAngles, m_FlaskSample1000_Cap.transform.parent.gameObject));
        }

        if(m_Pipet5000Obj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, m_Pipet5000Obj.transform.parent.gameObject));
        }

        if(m_Pipet5000PlungerObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000PlungerObj, m_Pipet5000PlungerObj.transform.position, m_Pipet5000PlungerObj.transform.eulerAngles, m_Pipet5000PlungerObj.transform.parent.gameObject));

        }

        if(m_Pipet5000EjectorObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000EjectorObj, m_Pipet5000EjectorObj.transform.position, m_Pipet5000EjectorObj.transform.eulerAngles, m_Pipet5000EjectorObj.transform.parent.gameObject));

        }

        if(m_MonoAmmonium)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MonoAmmonium, m_MonoAmmonium.transform.position, m_MonoAmmonium.transform.eulerAngles, m_MonoAmmonium.transform.parent.gameObject));

        }

        if(m_MonoAmmoniumCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MonoAmmoniumCapObj, m_MonoAmmoniumCapObj.transform.position, m_MonoAmmoniumCapObj.transform.eulerAngles, m_MonoAmmoniumCapObj.transform.parent.gameObject));

        }

        // The three tip racks are recorded child by child without a per-child check. A child
        // always has its rack as parent, so parent.gameObject is defined.
        for(int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i ++)
        {
            GameObject obj = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
        }

        for(int i = 0; i < m_PipetTipsBlueObj.transform.childCount; i ++)
        {
            GameObject obj = m_PipetTipsBlueObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
        }

        for(int i = 0; i < m_PipetTipsYellowObj.transform.childCount; i ++)
        {
            GameObject obj = m_PipetTipsYellowObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(obj, obj.transform.position, obj.transform.eulerAngles, obj.transform.parent.gameObject));
        }

        if(m_FlaskColorReagent500)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskColorReagent500, m_FlaskColorReagent500.transform.position, m_FlaskColorReagent500.transform.eulerAngles, m_FlaskColorReagent500.transform.parent.gameObject));
        }

        if(m_FlaskColorReagent500_Cap)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskColorReagent500_Cap, m_FlaskColorReagent500_Cap.transform.position, m_FlaskColorReagent500_Cap.transform.eulerAngles, m_FlaskColorReagent500_Cap.transform.parent.gameObject));
        }

        // Hood 2 objects follow: the acids with their caps, the four cylinders, the distilled
        // water, the 100 flask with its cap, and the 500 beaker.
        if(m_Hood2_NitricAcid)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_NitricAcid, m_Hood2_NitricAcid.transform.position, m_Hood2_NitricAcid.transform.eulerAngles, m_Hood2_NitricAcid.transform.parent.gameObject));
        }

        if(m_Hood2_NitricAcidCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_NitricAcidCapObj, m_Hood2_NitricAcidCapObj.transform.position, m_Hood2_NitricAcidCapObj.transform.eulerAngles, m_Hood2_NitricAcidCapObj.transform.parent.gameObject));

        }

        if(m_Hood2_HydrochoricAcid)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_HydrochoricAcid, m_Hood2_HydrochoricAcid.transform.position, m_Hood2_HydrochoricAcid.transform.eulerAngles, m_Hood2_HydrochoricAcid.transform.parent.gameObject));
        }

        if(m_Hood2_HydrochoricAcidCapObj)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_HydrochoricAcidCapObj, m_Hood2_HydrochoricAcidCapObj.transform.position, m_Hood2_HydrochoricAcidCapObj.transform.eulerAngles, m_Hood2_HydrochoricAcidCapObj.transform.parent.gameObject));

        }

        if(m_Hood2_Messzylinder100_1)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Messzylinder100_1, m_Hood2_Messzylinder100_1.transform.position, m_Hood2_Messzylinder100_1.transform.eulerAngles, m_Hood2_Messzylinder100_1.transform.parent.gameObject));
        }
        if(m_Hood2_Messzylinder100_2)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Messzylinder100_2, m_Hood2_Messzylinder100_2.transform.position, m_Hood2_Messzylinder100_2.transform.eulerAngles, m_Hood2_Messzylinder100_2.transform.parent.gameObject));
        }

        if(m_Hood2_Messzylinder100_3)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Messzylinder100_3, m_Hood2_Messzylinder100_3.transform.position, m_Hood2_Messzylinder100_3.transform.eulerAngles, m_Hood2_Messzylinder100_3.transform.parent.gameObject));
        }

        if(m_Hood2_Messzylinder100_4)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Messzylinder100_4, m_Hood2_Messzylinder100_4.transform.position, m_Hood2_Messzylinder100_4.transform.eulerAngles, m_Hood2_Messzylinder100_4.transform.parent.gameObject));
        }

        if(m_Hood2_DistilledWater)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_DistilledWater, m_Hood2_DistilledWater.transform.position, m_Hood2_DistilledWater.transform.eulerAngles, m_Hood2_DistilledWater.transform.parent.gameObject));
        }

        if(m_Hood2_Flask100)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Flask100, m_Hood2_Flask100.transform.position, m_Hood2_Flask100.transform.eulerAngles, m_Hood2_Flask100.transform.parent.gameObject));
        }

        if(m_Hood2_Flask100_Cap)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Flask100_Cap, m_Hood2_Flask100_Cap.transform.position, m_Hood2_Flask100_Cap.transform.eulerAngles, m_Hood2_Flask100_Cap.transform.parent.gameObject));

        }

        if(m_Hood2_Beaker500)
        {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood2_Beaker500, m_Hood2_Beaker500.transform.position, m_Hood2_Beaker500.transform.eulerAngles, m_Hood2_Beaker500.transform.parent.gameObject));
        }


        //FumeHood1 Group Blower Switch
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1_BlowerSwitch, m_FumeHood1_BlowerSwitch.transform.position, m_FumeHood1_BlowerSwitch.transform.eulerAngles, null));

        //FumeHood1 Group Lamp Switch
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1_LampSwitch, m_FumeHood1_LampSwitch.transform.position, m_FumeHood1_LampSwitch.transform.eulerAngles, null));

        //FumeHood2 Group Blower Switch
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2_BlowerSwitch, m_FumeHood2_BlowerSwitch.transform.position, m_FumeHood2_BlowerSwitch.transform.eulerAngles, null));

        //FumeHood2 Group Lamp Switch
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2_LampSwitch, m_FumeHood2_LampSwitch.transform.position, m_FumeHood2_LampSwitch.transform.eulerAngles, null));

        // UnityEvent.AddListener appends, so each call of PrepareSubstage registers this handler
        // one more time.
        m_MessageButtonBtn.onClick.AddListener(OnClickWarningPopupCloseButton);

        //ObjectsClickControllers
        EnableObjectsClickController(m_PowerButton, true);
        // Plain click controllers go on the scale buttons, the water opener, the hot-plate power
        // button, the 5000 pipette, the three tip containers and the waste basket.
        EnableObjectsClickController(m_ZeroButton, true);
        EnableObjectsClickController(m_DistilledWaterOpenerObj, true);
        EnableObjectsClickController(m_HotPlate_PowerButton, true);
        // The temperature dial and the pipette plunger get their own controller kinds instead of a
        // plain click controller.
        EnableHotPlateTemperatureController(m_TemperatureDial, true);
        EnablePipetPlungerButtonController(m_Pipet5000PlungerObj, true);
        EnableObjectsClickController(m_Pipet5000Obj, true);
        EnableObjectsClickController(m_PipetTipGreenBlueContainerObj, true);
        EnableObjectsClickController(m_PipetTipBlueContainerObj, true);
        EnableObjectsClickController(m_PipetTipYellowContainerObj, true);
        EnableObjectsClickController(m_WasteBasketObj, true);

        //ObjectSwitchControllers
        EnableObjectsSwitchController(m_FumeHood1_BlowerSwitch, true);
        // Only the hood 1 and 2 switches get switch controllers, while all three hood doors get
        // door controllers below.
        EnableObjectsSwitchController(m_FumeHood1_LampSwitch, true);
        EnableObjectsSwitchController(m_FumeHood2_BlowerSwitch, true);
        EnableObjectsSwitchController(m_FumeHood2_LampSwitch, true);

        //ObjectDoorControllers
        EnableObjectsDoorController(m_FumeHood1_Door, true);
        EnableObjectsDoorController(m_FumeHood2_Door, true);
        EnableObjectsDoorController(m_FumeHood3_Door, true);

        // Each origin is found by resolving a named slot to an index with GetPositionIndex, then
        // reading that entry of posList. The spoon and three dishes use the slots "Spoon" and
        // "D.T1.1" to "D.T1.3".
        m_SpoonOriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("Spoon")];
        m_DishOriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("D.T1.1")];
        m_Dish2OriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("D.T1.2")];
        m_Dish3OriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("D.T1.3")];

        // Runs after the origin capture, so the recorded parent for these two objects stays their
        // scene parent. Setting transform.parent keeps the world position, so neither object moves
        // on screen.
        m_FlaskSample1000.transform.parent = m_TableObj.transform;

        m_MonoAmmonium.transform.parent = m_TableObj.transform;

        // Both groups are walked the same way so every child of each gets a click controller. Only
        // the dish-pipette group's children were given origin entries above.
        List<GameObject> m_DishPipetteObjList = new List<GameObject>() { m_DishPipetteGroup, m_PipetteGroup };

        foreach(GameObject DPObj in m_DishPipetteObjList)
        {
            for(int i = 0; i < DPObj.transform.childCount; i ++)
            {
                GameObject obj = DPObj.transform.GetChild(i).gameObject;
                EnableObjectsClickController(obj, true);
            }
        }

        // Each container gets a click controller, and its cap gets a separate cap controller, so
        // the body and the cap respond to clicks on their own.
        EnableObjectsClickController(m_FlaskSample1000, true);
        EnableCapObjectClickController(m_FlaskSample1000_Cap, true);

        EnableObjectsClickController(m_MonoAmmonium, true);
        EnableCapObjectClickController(m_MonoAmmoniumCapObj, true);

        EnableObjectsClickController(m_FlaskColorReagent500, true);
        EnableCapObjectClickController(m_FlaskColorReagent500_Cap, true);

        EnableObjectsClickController(m_Hood2_NitricAcid, true);
        EnableCapObjectClickController(m_Hood2_NitricAcidCapObj, true);

        EnableObjectsClickController(m_Hood2_HydrochoricAcid, true);
        EnableCapObjectClickController(m_Hood2_HydrochoricAcidCapObj, true);

        // The four cylinders and the distilled water bottle have no caps and only get click
        // controllers.
        EnableObjectsClickController(m_Hood2_Messzylinder100_1, true);
        EnableObjectsClickController(m_Hood2_Messzylinder100_2, true);
        EnableObjectsClickController(m_Hood2_Messzylinder100_3, true);
        EnableObjectsClickController(m_Hood2_Messzylinder100_4, true);
        EnableObjectsClickController(m_Hood2_DistilledWater, true);

        EnableObjectsClickController(m_Hood2_Flask100, true);
        EnableCapObjectClickController(m_Hood2_Flask100_Cap, true);

        // The 500 beaker is the last hood 2 object made clickable, completing the set recorded in
        // the origin list above.
        EnableObjectsClickController(m_Hood2_Beaker500, true);
    }
}
