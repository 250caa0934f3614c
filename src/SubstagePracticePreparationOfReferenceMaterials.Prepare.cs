/*
 * Puts the scene back to its starting condition so the stage can begin. PrepareSubstage first sets
 * the stage status and shows or hides the instrument and hood groups. It then clears every flag,
 * text field, selection and tool state, and empties or presets the LiquidVolume fills. Next it
 * snapshots the world position, rotation and parent of the listed glassware, caps, pipette parts
 * and reagent bottles into m_OriginTransformList, and only after that reparents flasks and reagent
 * bottles under the table. Finally it calls the Enable helpers with true for the lab objects and
 * moves the three hood doors to their closed pose.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using cakeslice;
using LiquidVolumeFX;
using UnityEngine.EventSystems;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour {
    /// <summary>
    /// Runs as one pass with no early return. Order matters in one place: every snapshot is taken
    /// before the reparenting near the end. Many fields are dereferenced without a null check,
    /// including the flask containers, tip racks, hood switches, table and groups, so those fields
    /// must be assigned before this runs.
    /// </summary>
    public void PrepareSubstage() {
        SetStageStatus(ReferenceMaterialStage.PREPARE_SUBSTAGE);
        // Only the hood 1 and hood 2 objects are activated, while the FTIR, its monitor and the
        // UV-VIS group are hidden. Hood 3 is still given a door controller and a close call
        // further down.
        m_PelraRixToolbarPanel.SetActive(true);
        m_FTIR.SetActive(false);
        m_FTIRMonitor.SetActive(false);
        m_UVVISGroup.SetActive(false);
        m_Hood1Obj.SetActive(true);
        m_Hood2Obj.SetActive(true);

        // The held and move-target names are cleared to empty strings. Both numeric input fields
        // start at ZERO_MICROSCALE_VALUE rather than empty, so the volume and weight fields show
        // that constant at the start of the stage.
        m_HoldObjectName = string.Empty;
        m_MoveObjectPositionName = string.Empty;
        m_Scale_Text.text = string.Empty;
        m_CurrentTemperatureText.text = string.Empty;
        m_SettingTemperatureText.text = string.Empty;
        m_VolumeValueInputField.text = ZERO_MICROSCALE_VALUE;
        m_WeightValueInputField.text = ZERO_MICROSCALE_VALUE;
        // Every interaction flag here starts false, so at reset no object or cap is marked as
        // moving. The micro scale and hot plate flags are off, neither beaker is marked as on the
        // hot plate, and every listed bottle cap is marked closed.
        ObjectMoving = false;
        CapMoving = false;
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
        NitricAcidCapOpenState = false;
        NitricAcid_H1CapOpenState = false;
        NitricAcid_H2CapOpenState = false;
        // The hood-specific and group cap flags for both acids are reset alongside the
        // single-bottle flags, so every acid cap variant starts closed.
        HydrochoricAcidCapOpenState = false;
        HydrochoricAcid_H2CapOpenState = false;
        NitricAcidGroupCapOpenState = false;
        HydrochoricAcidGroupCapOpenState = false;
        // Every flask cap flag starts false as well, covering the 100 and 1000 flasks, the
        // standards, the sample flasks and both colour-reagent flasks.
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

        // The water opener, the liquid flag, and the door, lamp and blower flags of all three
        // hoods also start false. This agrees with the doors being moved to their closed position
        // at the end of the method.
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
        // Each enum state goes to its NONE or None member, and the three selection references go
        // to null, so no sample, dish, pipette or tool state carries over. SetOriginObjectName
        // also receives null.
        m_Sampletype = SampleType.NONE;
        m_DishState = DishState.NONE;
        m_PipetState = Pipette_Stat.None;
        m_PipetEjectorState = Pipette_Ejector_Stat.None;
        m_ToolType = ToolType.NONE;
        m_FirstSelectObject = null;
        m_LastSelectObject = null;
        m_CurrentTargetObj = null;
        SetOriginObjectName(null);

        // The 5000 pipette's world position is stored in its own field, separately from its entry
        // in m_OriginTransformList. The pipette volume then restarts at zero.
        m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
        m_PipetVolumeValue = 0f;

        //Setup liquid level to none.
        if (m_Beaker500mlLiquidVolume != null) {
            m_Beaker500mlLiquidVolume.level = 0f;
            m_Beaker500mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_Beaker500mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_Beaker250mlLiquidVolume != null) {
            m_Beaker250mlLiquidVolume.level = 0f;
            m_Beaker250mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_Beaker250mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_FlaskLiquidVolume != null) {
            m_FlaskLiquidVolume.level = 0;
            m_FlaskLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_MesszylinderLiquidVolume != null) {
            m_MesszylinderLiquidVolume.level = 0;
            m_MesszylinderLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_MesszylinderLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_BeakerLiquidVolume != null) {
            m_BeakerLiquidVolume.level = 0;
            m_BeakerLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_BeakerLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        // m_CurrentLiquidVolume is handled differently: its level is set to
        // FILL_LIQUID_CURRNET_LEVEL instead of 0, and both turbulence1 and turbulence2 take that
        // same constant.
        if (m_CurrentLiquidVolume != null) {
            m_CurrentLiquidVolume.level = FILL_LIQUID_CURRNET_LEVEL;
            m_CurrentLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
            m_CurrentLiquidVolume.turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_CurrentLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        // GetComponentInChildren checks the object itself and then its descendants, returns the
        // first LiquidVolume found, and by default skips inactive children. Each line repeats the
        // search, so all writes land on that first match. This flask starts at
        // FILL_FLASK500_ZERO_LEVEL rather than 0.
        if (m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK500_ZERO_LEVEL;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        // The 1000 standard flask starts at level 0. The four blocks after it set level 0.4, so at
        // reset the 100, blank, 5 ppm, 10 ppm and 15 ppm flasks show a partial fill while the 1000
        // flask shows none.
        if (m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().level = 0f;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_FlaskSTD100.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().level = 0.4f;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().level = 0.4f;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().level = 0.4f;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().level = 0.4f;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }
        if (m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>() != null) {
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().level = 0.4f;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = NORMAL_LIQUID_COLOR;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
            m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
        }

        // Each child of the dish-pipette group is recorded with its world position, Euler angles
        // and current parent. The bare if test uses Unity's bool conversion on objects, which is
        // false for a destroyed object.
        for (int i = 0; i < m_DishPipetteGroup.transform.childCount; i++) {
            GameObject childObj = m_DishPipetteGroup.transform.GetChild(i).gameObject;
            if (childObj) {
                m_OriginTransformList.Add(new ObjectOriginTransform(childObj, childObj.transform.position, childObj.transform.eulerAngles, childObj.transform.parent.gameObject));
            }
        }

        // Individually referenced objects are recorded only when assigned, in a fixed order. Each
        // recorded object must have a parent transform, because parent.gameObject is read without
        // a check.
        if (m_Beaker250) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker250, m_Beaker250.transform.position, m_Beaker250.transform.eulerAngles, m_Beaker250.transform.parent.gameObject));
        }
        if (m_Beaker500) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker500, m_Beaker500.transform.position, m_Beaker500.transform.eulerAngles, m_Beaker500.transform.parent.gameObject));
        }
        if (m_Beaker1000_1) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker1000_1, m_Beaker1000_1.transform.position, m_Beaker1000_1.transform.eulerAngles, m_Beaker1000_1.transform.parent.gameObject));
        }
        if (m_Beaker1000_2) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Beaker1000_2, m_Beaker1000_2.transform.position, m_Beaker1000_2.transform.eulerAngles, m_Beaker1000_2.transform.parent.gameObject));
        }
        if (m_Messzylinder100_1) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder100_1, m_Messzylinder100_1.transform.position, m_Messzylinder100_1.transform.eulerAngles, m_Messzylinder100_1.transform.parent.gameObject));
        }
        if (m_Messzylinder100_2) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder100_2, m_Messzylinder100_2.transform.position, m_Messzylinder100_2.transform.eulerAngles, m_Messzylinder100_2.transform.parent.gameObject));
        }
        if (m_DistilledWater_T1) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWater_T1, m_DistilledWater_T1.transform.position, m_DistilledWater_T1.transform.eulerAngles, m_DistilledWater_T1.transform.parent.gameObject));
        }
        // The flask and reagent bottle entries capture the parent they have before the reparenting
        // to m_TableObj further down. Their recorded parent is therefore the pre-reparent one, not
        // necessarily the table.
        if (m_FlaskSTD1000) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD1000, m_FlaskSTD1000.transform.position, m_FlaskSTD1000.transform.eulerAngles, m_FlaskSTD1000.transform.parent.gameObject));
        }
        if (m_FlaskSTD1000_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD1000_Cap, m_FlaskSTD1000_Cap.transform.position, m_FlaskSTD1000_Cap.transform.eulerAngles, m_FlaskSTD1000_Cap.transform.parent.gameObject));
        }
        if (m_FlaskSTD100) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD100, m_FlaskSTD100.transform.position, m_FlaskSTD100.transform.eulerAngles, m_FlaskSTD100.transform.parent.gameObject));
        }
        if (m_FlaskSTD100_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD100_Cap, m_FlaskSTD100_Cap.transform.position, m_FlaskSTD100_Cap.transform.eulerAngles, m_FlaskSTD100_Cap.transform.parent.gameObject));
        }
        if (m_DistilledWater_T3) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWater_T3, m_DistilledWater_T3.transform.position, m_DistilledWater_T3.transform.eulerAngles, m_DistilledWater_T3.transform.parent.gameObject));
        }
        if (m_Messzylinder100_3) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder100_3, m_Messzylinder100_3.transform.position, m_Messzylinder100_3.transform.eulerAngles, m_Messzylinder100_3.transform.parent.gameObject));
        }
        if (m_Messzylinder100_4) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Messzylinder100_4, m_Messzylinder100_4.transform.position, m_Messzylinder100_4.transform.eulerAngles, m_Messzylinder100_4.transform.parent.gameObject));
        }
        if (m_FlaskSTDBlank) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTDBlank, m_FlaskSTDBlank.transform.position, m_FlaskSTDBlank.transform.eulerAngles, m_FlaskSTDBlank.transform.parent.gameObject));
        }
        if (m_FlaskSTDBlank_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTDBlank_Cap, m_FlaskSTDBlank_Cap.transform.position, m_FlaskSTDBlank_Cap.transform.eulerAngles, m_FlaskSTDBlank_Cap.transform.parent.gameObject));
        }
        if (m_FlaskSTD5ppm) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD5ppm, m_FlaskSTD5ppm.transform.position, m_FlaskSTD5ppm.transform.eulerAngles, m_FlaskSTD5ppm.transform.parent.gameObject));
        }
        if (m_FlaskSTD5ppm_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD5ppm_Cap, m_FlaskSTD5ppm_Cap.transform.position, m_FlaskSTD5ppm_Cap.transform.eulerAngles, m_FlaskSTD5ppm_Cap.transform.parent.gameObject));
        }
        if (m_FlaskSTD10ppm) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD10ppm, m_FlaskSTD10ppm.transform.position, m_FlaskSTD10ppm.transform.eulerAngles, m_FlaskSTD10ppm.transform.parent.gameObject));
        }
        if (m_FlaskSTD10ppm_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD10ppm_Cap, m_FlaskSTD10ppm_Cap.transform.position, m_FlaskSTD10ppm_Cap.transform.eulerAngles, m_FlaskSTD10ppm_Cap.transform.parent.gameObject));
        }
        if (m_FlaskSTD15ppm) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD15ppm, m_FlaskSTD15ppm.transform.position, m_FlaskSTD15ppm.transform.eulerAngles, m_FlaskSTD15ppm.transform.parent.gameObject));
        }
        if (m_FlaskSTD15ppm_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskSTD15ppm_Cap, m_FlaskSTD15ppm_Cap.transform.position, m_FlaskSTD15ppm_Cap.transform.eulerAngles, m_FlaskSTD15ppm_Cap.transform.parent.gameObject));
        }
        if (m_Pipet5000Obj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000Obj, m_Pipet5000Obj.transform.position, m_Pipet5000Obj.transform.eulerAngles, m_Pipet5000Obj.transform.parent.gameObject));
        }
        if (m_Pipet5000PlungerObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000PlungerObj, m_Pipet5000PlungerObj.transform.position, m_Pipet5000PlungerObj.transform.eulerAngles, m_Pipet5000PlungerObj.transform.parent.gameObject));
        }
        if (m_Pipet5000EjectorObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Pipet5000EjectorObj, m_Pipet5000EjectorObj.transform.position, m_Pipet5000EjectorObj.transform.eulerAngles, m_Pipet5000EjectorObj.transform.parent.gameObject));
        }
        if (m_Potassium) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Potassium, m_Potassium.transform.position, m_Potassium.transform.eulerAngles, m_Potassium.transform.parent.gameObject));
        }
        if (m_PotassiumCapObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_PotassiumCapObj, m_PotassiumCapObj.transform.position, m_PotassiumCapObj.transform.eulerAngles, m_PotassiumCapObj.transform.parent.gameObject));
        }
        if (m_MetaVanadate) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MetaVanadate, m_MetaVanadate.transform.position, m_MetaVanadate.transform.eulerAngles, m_MetaVanadate.transform.parent.gameObject));
        }
        if (m_MetaVanadateCapObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MetaVanadateCapObj, m_MetaVanadateCapObj.transform.position, m_MetaVanadateCapObj.transform.eulerAngles, m_MetaVanadateCapObj.transform.parent.gameObject));
        }
        if (m_Molybdate) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Molybdate, m_Molybdate.transform.position, m_Molybdate.transform.eulerAngles, m_Molybdate.transform.parent.gameObject));
        }
        if (m_MolybdateCapObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MolybdateCapObj, m_MolybdateCapObj.transform.position, m_MolybdateCapObj.transform.eulerAngles, m_MolybdateCapObj.transform.parent.gameObject));
        }
        // Every child of the three tip racks is recorded with no per-child check, so each rack
        // object must be assigned. A rack with 0 children adds nothing to the list.
        for (int i = 0; i < m_PipetTipsGreenBlueObj.transform.childCount; i++) {
            GameObject tempcube = m_PipetTipsGreenBlueObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(tempcube, tempcube.transform.position, tempcube.transform.eulerAngles, tempcube.transform.parent.gameObject));
        }
        for (int i = 0; i < m_PipetTipsBlueObj.transform.childCount; i++) {
            GameObject tempcube = m_PipetTipsBlueObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(tempcube, tempcube.transform.position, tempcube.transform.eulerAngles, tempcube.transform.parent.gameObject));
        }
        for (int i = 0; i < m_PipetTipsYellowObj.transform.childCount; i++) {
            GameObject tempcube = m_PipetTipsYellowObj.transform.GetChild(i).gameObject;
            m_OriginTransformList.Add(new ObjectOriginTransform(tempcube, tempcube.transform.position, tempcube.transform.eulerAngles, tempcube.transform.parent.gameObject));
        }
        // The hood 1 items follow the same guarded pattern as the table items: cylinders, water
        // bottle, 500 colour-reagent flask and cap, and nitric acid bottle and cap.
        if (m_Hood1_Messzylinder100_1) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_Messzylinder100_1, m_Hood1_Messzylinder100_1.transform.position, m_Hood1_Messzylinder100_1.transform.eulerAngles, m_Hood1_Messzylinder100_1.transform.parent.gameObject));
        }
        if (m_Hood1_Messzylinder100_2) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_Messzylinder100_2, m_Hood1_Messzylinder100_2.transform.position, m_Hood1_Messzylinder100_2.transform.eulerAngles, m_Hood1_Messzylinder100_2.transform.parent.gameObject));
        }
        if (m_Hood1_Messzylinder100_3) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_Messzylinder100_3, m_Hood1_Messzylinder100_3.transform.position, m_Hood1_Messzylinder100_3.transform.eulerAngles, m_Hood1_Messzylinder100_3.transform.parent.gameObject));
        }
        if (m_Hood1_Messzylinder100_4) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_Messzylinder100_4, m_Hood1_Messzylinder100_4.transform.position, m_Hood1_Messzylinder100_4.transform.eulerAngles, m_Hood1_Messzylinder100_4.transform.parent.gameObject));
        }
        if (m_Hood1_DistilledWater) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_DistilledWater, m_Hood1_DistilledWater.transform.position, m_Hood1_DistilledWater.transform.eulerAngles, m_Hood1_DistilledWater.transform.parent.gameObject));
        }
        if (m_FlaskColorReagent500) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskColorReagent500, m_FlaskColorReagent500.transform.position, m_FlaskColorReagent500.transform.eulerAngles, m_FlaskColorReagent500.transform.parent.gameObject));
        }
        if (m_FlaskColorReagent500_Cap) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskColorReagent500_Cap, m_FlaskColorReagent500_Cap.transform.position, m_FlaskColorReagent500_Cap.transform.eulerAngles, m_FlaskColorReagent500_Cap.transform.parent.gameObject));
        }
        if (m_Hood1_NitricAcid) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_NitricAcid, m_Hood1_NitricAcid.transform.position, m_Hood1_NitricAcid.transform.eulerAngles, m_Hood1_NitricAcid.transform.parent.gameObject));
        }
        if (m_Hood1_NitricAcidCapObj) {
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Hood1_NitricAcidCapObj, m_Hood1_NitricAcidCapObj.transform.position, m_Hood1_NitricAcidCapObj.transform.eulerAngles, m_Hood1_NitricAcidCapObj.transform.parent.gameObject));
        }
        // The four hood switches are added without a null check and with a null parent, unlike
        // every earlier entry. Only their position and rotation are captured.
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1_BlowerSwitch, m_FumeHood1_BlowerSwitch.transform.position, m_FumeHood1_BlowerSwitch.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1_LampSwitch, m_FumeHood1_LampSwitch.transform.position, m_FumeHood1_LampSwitch.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2_BlowerSwitch, m_FumeHood2_BlowerSwitch.transform.position, m_FumeHood2_BlowerSwitch.transform.eulerAngles, null));
        m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2_LampSwitch, m_FumeHood2_LampSwitch.transform.position, m_FumeHood2_LampSwitch.transform.eulerAngles, null));

        // OnClick
        m_MessageButtonBtn.onClick.AddListener(OnClickWarningPopupCloseButton);

        // Each fixture gets the helper for its kind of input. Buttons, the opener, the pipette,
        // the tip containers and the waste basket get click controllers, and the hot-plate dial
        // gets the temperature helper. The plunger gets the plunger helper, the hood blower and
        // lamp switches get switch helpers, and all three hood doors get door helpers.
        EnableObjectsClickController(m_PowerButton, true);
        EnableObjectsClickController(m_ZeroButton, true);
        EnableObjectsClickController(m_DistilledWaterOpenerObj, true);
        EnableObjectsClickController(m_HotPlate_PowerButton, true);
        EnableHotPlateTemperatureController(m_TemperatureDial, true);
        EnablePipetPlungerButtonController(m_Pipet5000PlungerObj, true);
        EnableObjectsClickController(m_Pipet5000Obj, true);
        EnableObjectsClickController(m_PipetTipGreenBlueContainerObj, true);
        EnableObjectsClickController(m_PipetTipBlueContainerObj, true);
        EnableObjectsClickController(m_PipetTipYellowContainerObj, true);
        EnableObjectsClickController(m_WasteBasketObj, true);
        EnableObjectsSwitchController(m_FumeHood1_BlowerSwitch, true);
        EnableObjectsSwitchController(m_FumeHood1_LampSwitch, true);
        EnableObjectsSwitchController(m_FumeHood2_BlowerSwitch, true);
        EnableObjectsSwitchController(m_FumeHood2_LampSwitch, true);
        EnableObjectsDoorController(m_FumeHood1_Door, true);
        EnableObjectsDoorController(m_FumeHood2_Door, true);
        EnableObjectsDoorController(m_FumeHood3_Door, true);


        // Spoon Original Position
        m_SpoonOriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("Spoon")];
        // Dish Original Position
        m_DishOriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("D.T1.1")];
        // Each key string is turned into an index by GetPositionIndex, and that index is used
        // directly on posList. Each key, including the spoon and first dish keys above, must
        // resolve to an index inside posList or the lookup throws.
        m_Dish2OriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("D.T1.2")];
        m_Dish3OriginPosition = ObjectLocationControl.G.posList[ObjectLocationControl.G.GetPositionIndex("D.T1.3")];

        // Assigning transform.parent keeps each object's world position and rotation, so the
        // world-space snapshots taken above stay valid. Only the hierarchy changes: the six flasks
        // and three reagent bottles now sit under m_TableObj.
        m_FlaskSTD100.transform.parent = m_TableObj.transform;
        m_FlaskSTD1000.transform.parent = m_TableObj.transform;
        m_FlaskSTDBlank.transform.parent = m_TableObj.transform;
        m_FlaskSTD5ppm.transform.parent = m_TableObj.transform;
        m_FlaskSTD10ppm.transform.parent = m_TableObj.transform;
        m_FlaskSTD15ppm.transform.parent = m_TableObj.transform;
        m_Potassium.transform.parent = m_TableObj.transform;
        m_MetaVanadate.transform.parent = m_TableObj.transform;
        m_Molybdate.transform.parent = m_TableObj.transform;

        // Children of both groups get click controllers. Only m_DishPipetteGroup's children were
        // recorded in m_OriginTransformList above, so m_PipetteGroup's children are enabled
        // without a snapshot.
        foreach (GameObject subObj in new List<GameObject>() { m_DishPipetteGroup, m_PipetteGroup }) {
            for (int i = 0; i < subObj.transform.childCount; i++) {
                GameObject childObj = subObj.transform.GetChild(i).gameObject;
                EnableObjectsClickController(childObj, true);
            }
        }
        // Vessels and bottles use EnableObjectsClickController, while each cap goes through
        // EnableCapObjectClickController, separate from the body it belongs to. The pairs follow
        // the same order as the snapshot list.
        EnableObjectsClickController(m_Beaker250, true);
        EnableObjectsClickController(m_Beaker500, true);
        EnableObjectsClickController(m_Beaker1000_1, true);
        EnableObjectsClickController(m_Beaker1000_2, true);
        EnableObjectsClickController(m_Messzylinder100_1, true);
        EnableObjectsClickController(m_Messzylinder100_2, true);
        EnableObjectsClickController(m_DistilledWater_T1, true);
        EnableObjectsClickController(m_FlaskSTD1000, true);
        EnableObjectsClickController(m_FlaskSTD100, true);
        EnableCapObjectClickController(m_FlaskSTD1000_Cap, true);
        EnableCapObjectClickController(m_FlaskSTD100_Cap, true);
        EnableObjectsClickController(m_Messzylinder100_3, true);
        EnableObjectsClickController(m_Messzylinder100_4, true);
        EnableObjectsClickController(m_DistilledWater_T3, true);
        EnableObjectsClickController(m_FlaskSTDBlank, true);
        EnableCapObjectClickController(m_FlaskSTDBlank_Cap, true);
        EnableObjectsClickController(m_FlaskSTD5ppm, true);
        EnableCapObjectClickController(m_FlaskSTD5ppm_Cap, true);
        EnableObjectsClickController(m_FlaskSTD10ppm, true);
        EnableCapObjectClickController(m_FlaskSTD10ppm_Cap, true);
        EnableObjectsClickController(m_FlaskSTD15ppm, true);
        EnableCapObjectClickController(m_FlaskSTD15ppm_Cap, true);
        EnableObjectsClickController(m_Potassium, true);
        EnableCapObjectClickController(m_PotassiumCapObj, true);
        EnableObjectsClickController(m_MetaVanadate, true);
        EnableCapObjectClickController(m_MetaVanadateCapObj, true);
        EnableObjectsClickController(m_Molybdate, true);
        EnableCapObjectClickController(m_MolybdateCapObj, true);
        EnableObjectsClickController(m_Hood1_Messzylinder100_1, true);
        EnableObjectsClickController(m_Hood1_Messzylinder100_2, true);
        EnableObjectsClickController(m_Hood1_Messzylinder100_3, true);
        EnableObjectsClickController(m_Hood1_Messzylinder100_4, true);
        EnableObjectsClickController(m_Hood1_DistilledWater, true);
        EnableObjectsClickController(m_FlaskColorReagent500, true);
        EnableCapObjectClickController(m_FlaskColorReagent500_Cap, true);

        // The hood 1 nitric acid bottle and its cap are enabled last among the vessels, with the
        // cap again on the cap-specific helper.
        EnableObjectsClickController(m_Hood1_NitricAcid, true);
        EnableCapObjectClickController(m_Hood1_NitricAcidCapObj, true);


        // All three hood doors are sent to their closed position as the final step, after their
        // door controllers were enabled. This agrees with Hood1DoorState, Hood2DoorState and
        // Hood3DoorState being set false earlier.
        m_Hood1DoorOpenCloser.PositionToClose();
        m_Hood2DoorOpenCloser.PositionToClose();
        m_Hood3DoorOpenCloser.PositionToClose();
    }

}
