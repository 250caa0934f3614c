/*
 * Returns the reference-material practice scene to its starting condition and supplies the helpers
 * that turn interaction on scene objects on and off. FinalizeSubstage clears the partial class's
 * shared flags, selection fields and UI texts, and resets the LiquidVolume levels and colours of
 * the vessels it references. It then stops coroutines and tweens, restores saved transforms,
 * re-enables instrument controls and strips glassware controls. Interaction is switched by adding
 * or destroying controller components; the other Enable helpers also add or remove an
 * ObjectMouseOverManager. The scale readout goes through SetMicroScaleText, which shows a value
 * only while MicroScalePowerState is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HighlightingSystem;
using LiquidVolumeFX;
using Pixelplacement;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
	//實習階段最終關閉
	public void FinalizeSubstage()
	{
		SetStageStatus(ReferenceMaterialStage.FINALIZE_SUBSTAGE);
		SingleSceneObject<GCameraDirector>.G.UnLock();
		SingleSceneObject<PelraRixToolbar>.G.InitItemState(EStoryToolbarID.MOVE_OBJECT);
		m_PelraRixToolbarPanel.SetActive(false);
		UpdateStatus();
		// Clearing the held and target names and the scale, temperature, volume and weight texts
		// leaves no value from the run in the UI or in the move fields.
		m_HoldObjectName = string.Empty;
		m_MoveObjectPositionName = string.Empty;
		m_Scale_Text.text = string.Empty;
		m_CurrentTemperatureText.text = string.Empty;
		m_SettingTemperatureText.text = string.Empty;
		m_VolumeValueInputField.text = string.Empty;
		m_WeightValueInputField.text = string.Empty;
		ObjectMoving = false;
		CapMoving = false;
		MicroScalePowerState = false;
		MicroScaleZeroState = false;

		HotplatePowerState = false;
		HeatUPComplete = false;
		Beaker250InHotPlate = false;
		Beaker500InHotPlate = false;

		// 關閉所有安瓿打開狀態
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

		// 關閉其餘全局狀態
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
		m_Sampletype = SampleType.NONE;
		m_DishState = DishState.NONE;
		m_PipetState = Pipette_Stat.None;
		m_PipetEjectorState = Pipette_Ejector_Stat.None;
		// 其他類變數初始化
		m_ToolType = ToolType.NONE;
		m_FirstSelectObject = null;
		m_LastSelectObject = null;
		m_CurrentTargetObj = null;
		SetOriginObjectName(null);
		// 玻璃容器液面高度清空
		m_PipetVolumeValue = 0;
		// The working vessels are emptied to level 0 with the normal colour. Each null check lets
		// a scene lacking that vessel be reset without error.
		if (m_Beaker500mlLiquidVolume != null)
		{
			m_Beaker500mlLiquidVolume.level = 0f;
			m_Beaker500mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
			m_Beaker500mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_Beaker250mlLiquidVolume != null)
		{
			m_Beaker250mlLiquidVolume.level = 0f;
			m_Beaker250mlLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
			m_Beaker250mlLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_FlaskLiquidVolume != null)
		{
			m_FlaskLiquidVolume.level = 0f;
			m_FlaskLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
			m_FlaskLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if(m_MesszylinderLiquidVolume != null)
		{
			m_MesszylinderLiquidVolume.level = 0f;
			m_MesszylinderLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
			m_MesszylinderLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if(m_BeakerLiquidVolume != null)
		{
			m_BeakerLiquidVolume.level = 0f;
			m_BeakerLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
			m_BeakerLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_CurrentLiquidVolume != null)
		{
			// Unlike the vessels above, the current-liquid reference is set to
			// FILL_LIQUID_CURRNET_LEVEL instead of 0, and both turbulence values are reset, not
			// only turbulence2.
			m_CurrentLiquidVolume.level = FILL_LIQUID_CURRNET_LEVEL;
			m_CurrentLiquidVolume.liquidColor1 = NORMAL_LIQUID_COLOR;
			m_CurrentLiquidVolume.turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_CurrentLiquidVolume.turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		// Stock flasks are refilled to preset levels rather than emptied. The test is on the
		// LiquidVolume found under each flask, and Unity's Object-to-bool check is false for a
		// missing or destroyed component, so a flask without one is skipped.
		if (m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>())
		{
			m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK500_TARGET420_LEVEL;
			m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA50;
			m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_FlaskColorReagent500.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>())
		{
			m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK1000_TARGET900_LEVEL;
			m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
			m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_FlaskSTD1000.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_FlaskSTD100.GetComponentInChildren<LiquidVolume>())
		{
			m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_TARGET70_LEVEL;
			m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
			m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_FlaskSTD100.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>())
		{
			m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
			m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA15;
			m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_FlaskSTDBlank.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		// The 5, 10 and 15 ppm flasks take ALHPA20, ALHPA30 and ALHPA40 respectively, while the
		// blank, 100 and 1000 flasks share ALHPA15.
		if (m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>())
		{
			m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
			m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA20;
			m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_FlaskSTD5ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>())
		{
			m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().level = FILL_FLASK100_FULL_LEVEL;
			m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().liquidColor1 = COLOR_REAGENT_ALHPA30;
			m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence1 = FILL_LIQUID_CURRNET_LEVEL;
			m_FlaskSTD10ppm.GetComponentInChildren<LiquidVolume>().turbulence2 = FILL_LIQUID_CURRNET_LEVEL;
		}
		if (m_FlaskSTD15ppm.GetComponentInChildren<LiquidVolume>())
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
		// Stop every coroutine and halt running tweens where they are before the transforms are
		// restored below; otherwise a coroutine or tween still running would move objects away
		// from the restored positions.
		StopAllCoroutines();
		Tween.StopAll();
		// The glove hand shown for a tongs move is hidden by that move's completion, which the
		// stop above skips.
		m_GloveHand.SetActive(false);
		HighlighterInteraction.TriggerAllOff();
		// Put each recorded object back to its saved world position and rotation. This runs after
		// the tweens are stopped, so the saved values are the ones that remain.
		foreach (ObjectOriginTransform t in m_OriginTransformList)
		{
			// World position and angles are written before the parent is reassigned. Assigning
			// transform.parent keeps the world position, so the restored placement survives the
			// reparent. localScale is relative to the parent, so it is applied afterwards.
			t.Object.transform.position = t.Position;
			t.Object.transform.eulerAngles = t.EulerAngle;
			// A null ParentObject keeps the current parent rather than detaching the object.
			if (t.ParentObject != null)
			{
				t.Object.transform.parent = t.ParentObject.transform;
			}
			// A zero LocalScale means no scale was saved, so the current scale is kept. A record
			// that really holds (0,0,0) is therefore never applied.
			if (t.LocalScale != Vector3.zero)
			{
				t.Object.transform.localScale = t.LocalScale;
			}
		}
		SingleSceneObject<ObjectLocationControl>.G.ReinitializeObjets();

		// The three hood doors are set to their closed positions, in line with the door flags
		// cleared above.
		m_Hood1DoorOpenCloser.PositionToClose();
		m_Hood2DoorOpenCloser.PositionToClose();
		m_Hood3DoorOpenCloser.PositionToClose();

		// Instruments get their controllers back. Each helper checks for an existing component
		// first, so an object that still has its controller gets no duplicate.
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
		// For doors, enabling destroys any FumeHoodDoorControl and then adds a
		// ToolObjectClickControl and mouse-over. Disabling leaves a FumeHoodDoorControl in place.
		EnableObjectsDoorController(m_FumeHood1_Door, true);
		EnableObjectsDoorController(m_FumeHood2_Door, true);
		EnableObjectsDoorController(m_FumeHood3_Door, true);

		// Origin positions are looked up by name after ReinitializeObjets has run. The index from
		// GetPositionIndex goes straight into posList.
		m_SpoonOriginPosition = SingleSceneObject<ObjectLocationControl>.G.posList[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex("Spoon")];
		m_DishOriginPosition = SingleSceneObject<ObjectLocationControl>.G.posList[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex("D.T1.1")];
		m_Dish2OriginPosition = SingleSceneObject<ObjectLocationControl>.G.posList[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex("D.T1.2")];
		m_Dish3OriginPosition = SingleSceneObject<ObjectLocationControl>.G.posList[SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex("D.T1.3")];
		// Read after the transform loop, so it holds the restored pipette position.
		m_Pipet5000OriginPos = m_Pipet5000Obj.transform.position;
		//玻璃容器取消控制
		foreach (GameObject obj in new List<GameObject>() { m_DishPipetteGroup, m_PipetteGroup })
		{
			// Only the direct children of each group lose their click and mouse-over controllers;
			// deeper descendants keep theirs.
			for (int i = 0; i < obj.transform.childCount; i++)
			{
				GameObject t = obj.transform.GetChild(i).gameObject;
				EnableObjectsClickController(t, false);
			}
		}

		// Glassware, reagent bottles and their caps lose their controllers, so they cannot be
		// clicked until something enables them again.
		EnableObjectsClickController(m_Beaker250, false);
		EnableObjectsClickController(m_Beaker500, false);
		EnableObjectsClickController(m_Beaker1000_1, false);
		EnableObjectsClickController(m_Beaker1000_2, false);
		EnableObjectsClickController(m_Messzylinder100_1, false);
		EnableObjectsClickController(m_Messzylinder100_2, false);
		EnableObjectsClickController(m_DistilledWater_T1, false);
		EnableObjectsClickController(m_FlaskSTD1000, false);
		EnableObjectsClickController(m_FlaskSTD100, false);
		EnableCapObjectClickController(m_FlaskSTD1000_Cap, false);
		EnableCapObjectClickController(m_FlaskSTD100_Cap, false);
		EnableObjectsClickController(m_Messzylinder100_3, false);
		EnableObjectsClickController(m_Messzylinder100_4, false);
		EnableObjectsClickController(m_DistilledWater_T3, false);
		EnableObjectsClickController(m_FlaskSTDBlank, false);
		EnableCapObjectClickController(m_FlaskSTDBlank_Cap, false);
		EnableObjectsClickController(m_FlaskSTD5ppm, false);
		EnableCapObjectClickController(m_FlaskSTD5ppm_Cap, false);
		EnableObjectsClickController(m_FlaskSTD10ppm, false);
		EnableCapObjectClickController(m_FlaskSTD10ppm_Cap, false);
		EnableObjectsClickController(m_FlaskSTD15ppm, false);
		EnableCapObjectClickController(m_FlaskSTD15ppm_Cap, false);
		EnableObjectsClickController(m_Potassium, false);
		EnableCapObjectClickController(m_PotassiumCapObj, false);
		EnableObjectsClickController(m_MetaVanadate, false);
		EnableCapObjectClickController(m_MetaVanadateCapObj, false);
		EnableObjectsClickController(m_Molybdate, false);
		EnableCapObjectClickController(m_MolybdateCapObj, false);
		EnableObjectsClickController(m_Hood1_Messzylinder100_1, false);
		EnableObjectsClickController(m_Hood1_Messzylinder100_2, false);
		EnableObjectsClickController(m_Hood1_Messzylinder100_3, false);
		EnableObjectsClickController(m_Hood1_Messzylinder100_4, false);
		EnableObjectsClickController(m_Hood1_DistilledWater, false);
		EnableObjectsClickController(m_FlaskColorReagent500, false);
		EnableCapObjectClickController(m_FlaskColorReagent500_Cap, false);
		EnableObjectsClickController(m_Hood1_NitricAcid, false);
		EnableCapObjectClickController(m_Hood1_NitricAcidCapObj, false);
		// RemoveAllListeners drops listeners added from script; listeners set as persistent in the
		// Inspector stay attached.
		m_MessageButtonBtn.onClick.RemoveAllListeners();
	}

	public void SetStageStatus(ReferenceMaterialStage m_Value)
	{
		m_State = m_Value;
	}

	private void HighlightObj(GameObject obj, bool enable)
	{
		// obj must carry a Highlighter; the component is used without a null check.
		Highlighter highlighter = obj.GetComponent<Highlighter>();
		highlighter.enabled = enable;
		// Enabling gives a constant yellow highlight with tweening off. Disabling turns the
		// component off and sets tween back on with constant off.
		highlighter.tween = !enable;
		highlighter.constant = enable;
		highlighter.constantColor = Color.yellow;
	}

	public void OnClickWarningPopupCloseButton()
	{
		m_WarningMessageBoxObj.SetActive(false);
	}

	//設定訊息框callback
	public void SetCallback(UnityAction doneAction)
	{
		// Replaces any earlier callback; nothing in this code invokes it.
		m_DoneAction = doneAction;
	}

	/// <summary>
	/// 設置藥劑安悶控制
	/// </summary>
	public void EnableCapObjectClickController(GameObject obj, bool enable)
	{
		// The existence check makes repeated enable calls add the component once. A disable call
		// on an object without it does nothing.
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
				// DestroyImmediate removes the component within this call, unlike Destroy, which
				// waits until the end of the frame. A GetComponent check right after, such as an
				// enable in the same frame, therefore sees it missing and can add a fresh one.
				DestroyImmediate(obj.GetComponent<PracticeCapObjectClickControl>());
			}
		}
		// The mouse-over manager follows the same enable flag, so a cap that cannot be clicked
		// also gives no hover response.
		EnableObjectMouseOverController(obj, enable);
	}

	public void EnableObjectMouseOverController(GameObject obj, bool enable)
	{
		// Called by every other Enable helper. Calling it twice for one object, as the door helper
		// does, is harmless because of the existence checks.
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
				DestroyImmediate(obj.GetComponent<ObjectMouseOverManager>());
			}
		}
	}

	public void EnableObjectsClickController(GameObject obj, bool enable)
	{
		if (enable)
		{
			// The same add-once and DestroyImmediate pattern as the cap helper, applied to
			// ToolObjectClickControl.
			if (obj.GetComponent<ToolObjectClickControl>() == null)
			{
				obj.AddComponent<ToolObjectClickControl>();
			}
			// When the object's name contains "Pipette5000", the volume control goes onto
			// m_Pipet5000Obj, not onto obj. Disabling removes only the click control, so the
			// volume control stays.
			if (obj.name.Contains("Pipette5000"))
			{
				if (m_Pipet5000Obj.GetComponent<PracticePipetVolumeControl>() == null)
				{
					m_Pipet5000Obj.AddComponent<PracticePipetVolumeControl>();
				}
			}
		}
		else
		{
			if (obj.GetComponent<ToolObjectClickControl>() != null)
			{
				DestroyImmediate(obj.GetComponent<ToolObjectClickControl>());
			}
		}
		EnableObjectMouseOverController(obj, enable);
	}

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
				DestroyImmediate(obj.GetComponent<FumeHoodSwitchControl>());
			}
		}
		EnableObjectMouseOverController(obj, enable);
	}

	/// <summary>
	/// 給溫度錶新增scrips
	/// </summary>
	public void EnableHotPlateTemperatureController(GameObject obj, bool enable)
	{
		// The temperature dial is controlled by HotPlateTemperatureControl. It is added or
		// destroyed in the same way as the other controllers.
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
				DestroyImmediate(obj.GetComponent<HotPlateTemperatureControl>());
			}
		}
		EnableObjectMouseOverController(obj, enable);
	}

	public void EnableObjectsDoorController(GameObject obj, bool enable)
	{
		if (enable)
		{
			// Only the enable branch touches FumeHoodDoorControl, removing it. The click and
			// mouse-over state then follow the flag.
			if (obj.GetComponent<FumeHoodDoorControl>() != null)
			{
				DestroyImmediate(obj.GetComponent<FumeHoodDoorControl>());
			}
		}
		EnableObjectsClickController(obj, enable);
		EnableObjectMouseOverController(obj, enable);
	}

	public void EnablePipetPlungerButtonController(GameObject obj, bool enable)
	{
		if (enable)
		{
			// Adds or destroys the plunger control, with the same add-once and DestroyImmediate
			// pattern.
			if (obj.GetComponent<PracticePipetPlungerButtonControl>() == null)
			{
				obj.AddComponent<PracticePipetPlungerButtonControl>();
			}
		}
		else if (obj.GetComponent<PracticePipetPlungerButtonControl>() != null)
		{
			DestroyImmediate(obj.GetComponent<PracticePipetPlungerButtonControl>());
		}
		EnableObjectMouseOverController(obj, enable);
	}

	public void EnablePipetTipEjectorButtonController(GameObject obj, bool enable)
	{
		if (enable)
		{
			// Not called in this code; it toggles the tip-ejector control with the same pattern as
			// the plunger.
			if (obj.GetComponent<PracticePipetTipEjectorButtonControl>() == null)
			{
				obj.AddComponent<PracticePipetTipEjectorButtonControl>();
			}
		}
		else if (obj.GetComponent<PracticePipetTipEjectorButtonControl>() != null)
		{
			DestroyImmediate(obj.GetComponent<PracticePipetTipEjectorButtonControl>());
		}
		EnableObjectMouseOverController(obj, enable);
	}

	//給伯氏天秤控制開關
	public void OnOffMicroScale(bool state)
	{
		if (state)
		{
			// With a dish on the scale, the readout shows DISH_MICROSCALE_VALUE; otherwise it
			// shows POWERON_MICROSCALE_VALUE. Neither uses the random path.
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
			// Switching off stops coroutines, blanks the readout and clears the zeroed state.
			// After that, a later power-on shows a value but is not zeroed.
			StopAllCoroutines();
			SetMicroScaleText(string.Empty, false);
			MicroScaleZeroState = false;
		}
	}

	public void SetMicroScaleText(string value, bool random = false)
	{
		// StopAllCoroutines stops every coroutine started on this component, not only scale ones.
		// An earlier run started from here is stopped before RandomWeightControl is called again.
		StopAllCoroutines();
		// The text is shown only while MicroScalePowerState is already true. Callers must set that
		// flag before OnOffMicroScale(true), or the readout stays blank.
		if (MicroScalePowerState)
		{
			m_Scale_Text.text = value;
			if (random)
			{
				// RandomWeightControl receives the value just written, and only when random is
				// true and the power is on.
				RandomWeightControl(value);
			}
		}
		else
		{
			m_Scale_Text.text = string.Empty;
		}
	}
}
