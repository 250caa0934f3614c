/*
 * Drives the hands-on steps of a lab-practice scene for preparing reference solutions. It animates
 * pipette plunger and tip-eject button presses, moves the pipette along splines between tip box,
 * vessel, waste basket and stand, rotates hood switches, heats the hot plate, and jitters a
 * micro-balance readout. Most actions start coroutines on this MonoBehaviour that animate over
 * several frames and then run a callback that records the new state. State is shared through
 * fields of this partial class (m_OriginObject, m_LastSelectObject, hood and cap flags) and
 * through scene singletons reached by SingleSceneObject. UpdateStatus turns those singletons' tool
 * and solution records into progress flags and reports them to a proctor component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Pixelplacement;
using UnityChan;
using ezy.slip;

using LiquidVolumeFX;

public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour 
{
	#region Public function
	/// <summary>
	/// Presses the plunger to the second stop and advances the fill level of the last selected
	/// vessel by one step. Nothing happens until SetOriginObjectName has stored an origin object.
	/// </summary>
	public void SetSecondStopSelectedPipette(GameObject obj)
	{
		if (this.m_OriginObject == null)
			return;

		Vector3 start = obj.transform.localPosition;
		// The button travels 0.025 along local z over 0.5 s. Its status becomes SecondStop only
		// when the coroutine finishes, so reading the status during the animation still gives the
		// old value.
		Vector3 end = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.025f);
		StartCoroutine(PlungerButtonMove(obj, start, end, 0.5f, delegate () {
			SetPipetStatus(obj, Pipette_Stat.SecondStop);
		}));
		
		// The liquid step starts at once and runs alongside the button animation. It acts on the
		// last selected object, not on the pressed button.
		LiquidVolume lv = this.m_LastSelectObject.GetComponentInChildren<LiquidVolume>();
		if (lv != null )
		{
			// Levels below 0.4 are raised to 0.4, so the ladder below always has a first rung to
			// match.
			if (lv.level < 0.4f)
			{
				lv.level = 0.4f;
			}

			// A ladder of exact float equality checks that advances one rung per call. From 0.4 it
			// goes to TARGET03 or TARGET05, then 05→10→15→20→25→30. Because the branches are
			// else-if, at most one animation starts. A level matching none of these values,
			// including TARGET03 and TARGET30, starts nothing.
			if (lv.level == 0.4f)
			{

				// A pipette reading of exactly 3000 picks the TARGET03 rung as the first step; any
				// other reading picks TARGET05.
				if(GetPipetVolume(m_Pipet5000PlungerObj) == 3000)
				{
					StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET03_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
				}
				else
				{
					StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET05_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
				}
			}
			else if (lv.level == FILL_FLASK100_TARGET05_LEVEL)
			{
				StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET10_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
			}
			else if (lv.level == FILL_FLASK100_TARGET10_LEVEL)
			{
				StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET15_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
			}
			else if (lv.level == FILL_FLASK100_TARGET15_LEVEL)
			{
				StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET20_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
			}
			else if (lv.level == FILL_FLASK100_TARGET20_LEVEL)
			{
				StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET25_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
			}
			else if (lv.level == FILL_FLASK100_TARGET25_LEVEL)
			{
				StartCoroutine(AnimateLiquidVolume(lv, lv.level, FILL_FLASK100_TARGET30_LEVEL, 0.5f, false, CompleteAnimateLiquidVolume));
			}

			
			#region
			// Flags for the progress check. Contains is a case-sensitive substring test, so any
			// name holding this text qualifies.
			if (this.m_LastSelectObject.name.Contains("F.T3.100_2_5ppm"))
			{
				SingleSceneObject<GEvaluationUVVIS>.G.STD_5PPM_VOLUME = true;
			}
			else if (this.m_LastSelectObject.name.Contains("F.T3.100_3_10ppm"))
			{
				// Records 5.0 of the named standard solution against this flask, then rescans
				// every tool's records. The flag is set when any tool, not only this flask, holds
				// that solution with a capacity exactly equal to STD_10ML_VALUE.
				SolutionInfo k = new SolutionInfo("표준물질", 5.0f);
				SingleSceneObject<GLaboratoryToolInfo>.G.AddLaboratoryToolInfo(this.m_LastSelectObject, k);

				if (SingleSceneObject<GLaboratoryToolInfo>.G != null)
				{
					List<LaboratoryToolInfo> allToolInfo = SingleSceneObject<GLaboratoryToolInfo>.G.GetAllLaboratoryToolInfo();
					foreach (var laboratoryToolInfo in allToolInfo)
					{
						foreach (var solutionInfo in laboratoryToolInfo.GetAllSolutionInfo())
						{
							if (solutionInfo.Name == "표준물질")
							{
								if (solutionInfo.Capacity == STD_10ML_VALUE)
								{
									SingleSceneObject<GEvaluationUVVIS>.G.STD_10PPM_VOLUME = true;
								}
							}
						}
					}
				}
			}
			#endregion
		}
	}

	/// <summary>
	/// Reverses the second stop: the button moves back 0.025 and the status resets to None. With
	/// equal durations, a press followed by a release returns the button to where it started.
	/// </summary>
	public void SetSecondReleasePositionSetPipette(GameObject obj)
	{
		if (this.m_OriginObject == null)
			return;

		Vector3 start = obj.transform.localPosition;
		Vector3 end = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.025f);
		StartCoroutine(PlungerButtonMove(obj, start, end, 0.5f, delegate () {
			SetPipetStatus(obj, Pipette_Stat.None);
		}));
	}
	
	/// <summary>
	/// Starts a tip ejection on the 5000 pipette. If no tip is mounted, it shows the warning box
	/// and nothing moves. The ejector status becomes Press only after the 0.01 travel ends.
	/// </summary>
	public void SetTipEjectButtonPressEvent(GameObject obj)
	{
		if (this.m_OriginObject == null)
			return;

		GameObject pipet = m_Pipet5000Obj;
		if (pipet == null)
			return;

		if (!IsMountPipetTip(pipet))
		{
			this.m_WarningMessageBoxObj.SetActive(true);
			this.m_MessageText.text = "팁이 장착되어 있지 않습니다.";
			return;
		}
		GameObject tip = pipet.transform.GetChild(0).gameObject;

		Vector3 start = obj.transform.localPosition;
		Vector3 end = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + 0.01f);
		StartCoroutine(PlungerButtonMove(obj, start, end, 0.5f, delegate ()
        {
			SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.Press);
		}));
	}

	/// <summary>
	/// Has no origin or tip check, so it always animates 0.01 back and resets the ejector status to
	/// None.
	/// </summary>
	public void SetTipEjectButtonReleaseEvent(GameObject obj)
	{
		Vector3 start = obj.transform.localPosition;
		Vector3 end = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 0.01f);
		StartCoroutine(PlungerButtonMove(obj, start, end, 0.5f, delegate ()
        {
			SetPipetEjectorStatus(obj, Pipette_Ejector_Stat.None);
		}));
	}
	#endregion

	#region Private function
	/// <summary>
	/// Every spline mover follows one pattern. StartAnchor is placed at the object's current world
	/// position, and EndAnchor at a named marker child of the target. Tween.Spline then moves the
	/// transform from 0 to 1 and passes the moved object to callback at the end. Because the
	/// anchors are reset on each call, one spline can serve many trips. Here the end is the tip
	/// box's PositionUnMountPipette marker, reached in 1.5 s.
	/// </summary>
	private void MoveToPipetTipBox(GameObject obj, GameObject tipBoxObj, Spline spline, Action<GameObject> callback)
	{
		SplineAnchor[] splineAnchor = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in splineAnchor)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = obj.transform.position;
			}
			if (anchor.name == "EndAnchor")
			{
				GameObject target = tipBoxObj.transform.Find("PositionUnMountPipette").gameObject;
				if(target)
                {
					anchor.gameObject.transform.position = target.transform.position;
				}
			}
		}
		Tween.Spline(spline, obj.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// When state is true the end is PositionMountPipette; when false it is PositionUnMountPipette.
	/// The trip is a shorter 0.5 s.
	/// </summary>
	private void MountPipetTip(GameObject pipetObj, GameObject tipObj, Spline spline, Action<GameObject> callback, bool state = true)
	{
		SplineAnchor[] splineAnchor = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in splineAnchor)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = pipetObj.transform.position;
			}
			if (anchor.name == "EndAnchor")
			{
				GameObject target;
				if (state)
				{
					target = tipObj.transform.Find("PositionMountPipette").gameObject;
				}
				else
				{
					target = tipObj.transform.Find("PositionUnMountPipette").gameObject;
				}
				if (target)
				{
					anchor.gameObject.transform.position = target.transform.position;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0, 1, false, 0.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Ends at the target's Position_Pipet marker, where the pipette sits over the vessel.
	/// </summary>
	private void MovePipetToTargetObject(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
	{
		SplineAnchor[] splineAnchor = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in splineAnchor)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = pipetObj.transform.position;
			}
			if (anchor.name == "EndAnchor")
			{
				GameObject _target = target.transform.Find("Position_Pipet").gameObject;
				if (_target)
				{
					anchor.gameObject.transform.position = _target.transform.position;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Uses the same marker name as the tip-box trip, so the waste basket needs a
	/// PositionUnMountPipette child.
	/// </summary>
	private void MovePipetToWasteBasket(GameObject pipetObj, GameObject target, Spline spline, Action<GameObject> callback)
	{
		SplineAnchor[] splineAnchor = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in splineAnchor)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = pipetObj.transform.position;
			}
			if (anchor.name == "EndAnchor")
			{
				GameObject _target = target.transform.Find("PositionUnMountPipette").gameObject;
				if (_target)
				{
					anchor.gameObject.transform.position = _target.transform.position;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
	}

	/// <summary>
	/// Only an object named exactly "Pipette5000" gets a new end point, m_Pipet5000OriginPos. Any
	/// other name leaves EndAnchor wherever the previous trip put it. The rotation back to
	/// m_PipetOriginRotate runs alongside the tween, not after it.
	/// </summary>
	private void MovePipetToPipetStand(GameObject pipetObj, Spline spline, Action<GameObject> callback)
	{
		SplineAnchor[] splineAnchor = spline.GetComponentsInChildren<SplineAnchor>();
		foreach (SplineAnchor anchor in splineAnchor)
		{
			if (anchor.name == "StartAnchor")
			{
				anchor.gameObject.transform.position = pipetObj.transform.position;
			}
			if (anchor.name == "EndAnchor")
			{
				switch (pipetObj.name)
				{
					case "Pipette5000":
						anchor.gameObject.transform.position = m_Pipet5000OriginPos;
						break;
				}
			}
		}
		Tween.Spline(spline, pipetObj.transform, 0, 1, false, 1.5f, 0, Tween.EaseInOut, Tween.LoopType.None, null, callback, true);
		StartCoroutine(RotateObj(pipetObj, m_PipetOriginRotate, false));
	}

	private void MovePipetToPipetStandCompleted(GameObject target)
	{
	}

	/// <summary>
	/// A linear local-position tween driven by frame time. Vector3.Lerp clamps t at 1, so the last
	/// frame lands exactly on endPos even when elapsedTime overshoots durationTime. done runs right
	/// after that frame.
	/// </summary>
	IEnumerator PlungerButtonMove(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done)
	{
		float elapsedTime = 0f;
		while (elapsedTime <= durationTime)
		{
			elapsedTime += Time.deltaTime;
			obj.transform.localPosition = Vector3.Lerp(startPos, endPos, elapsedTime / durationTime);
			yield return null;
		}
		if (done != null)
			done.Invoke();
	}

	/// <summary>
	/// Each frame lerps from the current rotation with t = elapsed/elapse, so the motion starts
	/// fast and eases out, then snaps to the target once t reaches 1. HoodSwitchRotateState stays
	/// true until CompleteRotateAction clears it, so callers pair this coroutine with that
	/// callback.
	/// </summary>
	IEnumerator DoRotate(GameObject obj, Vector3 target, float elapse, Action<GameObject> callback)
	{
		this.HoodSwitchRotateState = true;
		float ElapsedTime = 0;

		while (ElapsedTime <= elapse)
		{
			ElapsedTime += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(target), ElapsedTime / elapse);
			yield return null;
		}

		if (callback != null)
			callback(obj);
	}

	/// <summary>
	/// Each named hood switch toggles its flag once per finished rotation. An unknown name toggles
	/// nothing but still clears the rotating flag.
	/// </summary>
	void CompleteRotateAction(GameObject target)
	{
		switch (target.name)
		{
			case "FumeHood1_LampSwitch":
				Hood1LampState = !Hood1LampState; break;
			case "FumeHood2_LampSwitch":
				Hood2LampState = !Hood2LampState; break;
			case "FumeHood3_LampSwitch":
				Hood3LampState = !Hood3LampState; break;
			case "FumeHood1_BlowerSwitch":
				Hood1BlowerState = !Hood1BlowerState; break;
			case "FumeHood2_BlowerSwitch":
				Hood2BlowerState = !Hood2BlowerState; break;
			case "FumeHood3_BlowerSwitch":
				Hood3BlowerState = !Hood3BlowerState; break;
		}
		this.HoodSwitchRotateState = false;
	}
	#endregion

	#region Temperature Processing
	public void HeatupHotPlateTemperature()
	{
		StartCoroutine(HeatUp(5.0f));
	}

	/// <summary>
	/// Both texts must parse with float.Parse. The temperature rises 25 degrees per second of frame
	/// time; for example, heating from 0 to a set point of 100 takes about 4 s. The set point is
	/// re-read every frame, so SetTemperatureText during heating changes when the loop ends. The
	/// loop compares the unrounded float, while the text shows it rounded by N0.
	/// </summary>
	IEnumerator HeatUp(float elapse)
	{
		bool processed = false;
		float currentTemperature = float.Parse(this.m_CurrentTemperatureText.text);
		float settingTemperature = float.Parse(m_SettingTemperatureText.text);
		
		while (currentTemperature < settingTemperature)
		{
			settingTemperature = float.Parse(m_SettingTemperatureText.text);
			currentTemperature += (Time.deltaTime * 25.0f);
			this.m_CurrentTemperatureText.text = currentTemperature.ToString("N0");

			// Smoke turns on for both beakers once the boiling constant is reached while the power
			// flag is true. Nothing in this loop turns it off again.
			if(currentTemperature >= (float)DISTILLEDWATER_BOILING_POINT && HotplatePowerState == true)
            {
				m_Beaker500mlLiquidVolume.smokeEnabled = true;
				m_Beaker250mlLiquidVolume.smokeEnabled = true;
			}

			processed = true;
			yield return null;
		}

		if (m_TemperatureDial.activeSelf && SingleSceneObject<GCameraDirector>.G.m_LockZoom == true)
		{
			SingleSceneObject<GCameraDirector>.G.UnLock();

		}

		// processed stays false if the temperature already met the set point at the start, so an
		// instant finish does not count. HeatUPComplete makes CompleteAction run at most once
		// across repeated heat-ups.
		if (processed && !this.HeatUPComplete)
		{
			this.HeatUPComplete = true;
			CompleteAction();
		}
	}

	/// <summary>
	/// Writes the set point that a running HeatUp re-reads on its next frame.
	/// </summary>
	public void SetTemperatureText(string m_Value)
	{
		this.m_SettingTemperatureText.GetComponent<Text>().text = m_Value;
	}

	/// <summary>
	/// Turning on needs one of the beaker flags; otherwise it shows a warning and leaves the
	/// readouts unchanged. Turning on writes "0" and the default set point, so HeatUp gets numbers
	/// it can parse. Turning off blanks both readouts.
	/// </summary>
	public void OnOffHotPlate(bool state)
	{
		if(state)
		{
			if (!Beaker250InHotPlate && !Beaker500InHotPlate)
			{
				this.m_WarningMessageBoxObj.SetActive(true);
				this.m_MessageText.text = "비커를 핫플레이트에 올린 후 핫플레이트 전원을 켭니다.";
				return;
			}
			m_CurrentTemperatureText.text = "0";
			this.m_SettingTemperatureText.text = HOTPLATE_DEFAULT_SET_VELUE;
		}
		else
        {
			this.m_CurrentTemperatureText.GetComponent<Text>().text = string.Empty;
			this.m_SettingTemperatureText.GetComponent<Text>().text = string.Empty;
		}
	}
	#endregion

	#region Update State
	/// <summary>
	/// Hides the powder particle effects; HeatUp calls this once, after the first counted heat-up.
	/// </summary>
	void CompleteAction()
	{
		if (this.m_PowderParticleMetaVanadate != null)
			this.m_PowderParticleMetaVanadate.SetActive(false);
		if (this.m_PowderParticleMolybdate != null)
			this.m_PowderParticleMolybdate.SetActive(false);
	}

	void SetOriginObjectName(GameObject obj)
	{
		this.m_OriginObject = obj;
	}

	string GetOriginObjectName()
	{	
		if (m_OriginObject == null)
			return null;
		else
			return m_OriginObject.name;
	}

	/// <summary>
	/// The first matching substring wins, so the order of checks matters. For example,
	/// "F.T3.100_2_5ppm" contains none of "D.", "Spoon" or "P.", so it becomes FLASK. The result is
	/// also stored in m_ToolType, but a null object returns NONE without touching the field.
	/// </summary>
	ToolType GetToolType(GameObject obj)
	{
		if (obj == null)
			return ToolType.NONE;

		if (obj.name.Contains("D."))
		{
			this.m_ToolType = ToolType.DISH;
		}
		else if (obj.name.Contains("Spoon"))
		{
			this.m_ToolType = ToolType.SPOON;
		}
		else if (obj.name.Contains("P."))
		{
			this.m_ToolType = ToolType.SPOID;
		}
		else if (obj.name.Contains("F."))
		{
			this.m_ToolType = ToolType.FLASK;
		}
		else if (obj.name.Contains("B."))
		{
			this.m_ToolType = ToolType.BEAKER;
		}
		else if (obj.name.Contains("C."))
		{
			this.m_ToolType = ToolType.CYLINDER;
		}
		else if (obj.name.Contains("DistilledWater"))
		{
			this.m_ToolType = ToolType.DISTILLEDWATER;
		}
		else if (obj.name.Contains("Pipette"))
		{
			this.m_ToolType = ToolType.PIPETTE;
		}
		else if (obj.name.Contains("NitricAcid") || obj.name.Contains("HydrochoricAcid"))
		{
			this.m_ToolType = ToolType.SAMPLE;
		}
		else
			this.m_ToolType = ToolType.NONE;

		return m_ToolType;
	}

	/// <summary>
	/// Classifies by the parent's name, so obj must have a parent. Hood1 is tested before Hood2,
	/// and anything unmatched counts as "Table".
	/// </summary>
	string GetObjectPosition(GameObject obj)
	{
		string position = string.Empty;

		if (obj.transform.parent.name.Contains("Hood1"))
		{
			position = "Hood1";
		}
		else if(obj.transform.parent.name.Contains("Hood2"))
		{
			position = "Hood2";
		}
		else if(obj.transform.parent.name.Contains("UVVIS"))
		{
			position = "UVVIS";
		}
		else
			position = "Table";

		return position;
	}

	/// <summary>
	/// Looks up a cap flag by exact object name. Any unlisted name returns false, the same as a
	/// closed cap.
	/// </summary>
	bool GetCapState(GameObject obj)
	{
		bool state = false;

		switch(obj.name)
		{
			case "F.T1.1000_1":
				state = FlaskSample1000mgCapOpenState;
				break;
			case "F.T1.1000_2":
				state = m_Flask1000mg2CapOpenState;
				break;
			case "F.T1.1000_3":
				state = m_Flask1000mg3CapOpenState;
				break;
			case "F.T1.1000_4":
				state = m_Flask1000mg4CapOpenState;
				break;
			case "F.T1.1000_5":
				state = m_FlaskSTD1000mgCapOpenState;
				break;
			case "F.T3.100_1_blank":
				state = Flask100STDBlankCapOpenState;
				break;
			case "F.T3.100_2_5ppm":
				state = Flask100STD5ppmCapOpenState;
				break;
			case "F.T3.100_3_10ppm":
				state = Flask100STD10ppmCapOpenState;
				break;
			case "F.T3.100_4_15ppm":
				state = Flask100STD15ppmCapOpenState;
				break;
			case "F.T1.100_5":
				state = FlaskSTD100mgCapOpenState;
				break;
			case "F.H1.500_1":
				state = Flask500ColorReagentCapOpenState;
				break;
			case "F.H2.100_1":
				state = Flask100SampleCapOpenState;
				break;
			case "Potassium":
				state = m_PotassiumCapOpenState;
				break;
			case "Molybdate":
				state = m_MolybdateCapOpenState;
				break;
			case "MetaVanadate":
				state = m_MetaVanadateCapOpenState;
				break;
			case "NitricAcid":
				state = m_NitricAcidCapOpenState;
				break;
			case "NitricAcid.H1":
				state = NitricAcid_H1CapOpenState;
				break;
			case "NitricAcid.H2":
				state = NitricAcid_H2CapOpenState;
				break;
			case "HydrochoricAcid":
				state = m_HydrochoricAcidCapOpenState;
				break;
			case "HydrochoricAcid.H2":
				state = HydrochoricAcid_H2CapOpenState;
				break;
			case "MonoAmmonium Phosphate":
				state = MonoAmmoniumCapOpenState;
				break;
			default:
				break;
		}

		return state;
	}

	void ShowWarningMessageBox(string msg)
	{
		this.m_WarningMessageBoxObj.SetActive(true);
		this.m_MessageText.text = msg;
	}
	#endregion

	#region Micro-weight Processing
	
	/// <summary>
	/// Plays the jitter with no completion callback.
	/// </summary>
	private void RandomWeightControl(string text)
	{
		float originValue = float.Parse(text);

		StartCoroutine(RandomMicroScaleWeight(originValue, 1.5f, null));
	}

	/// <summary>
	/// Each pass adds twice one frame's deltaTime but waits 0.1 s plus a frame, so the real time
	/// far exceeds duration. At a steady 60 fps a pass adds about 0.033, giving about 45 passes and
	/// roughly 5 s. Readings fall between originValue and originValue + 0.0005 (1.9177 shows 1.9177
	/// to 1.9182), then settle on the exact original.
	/// </summary>
	IEnumerator RandomMicroScaleWeight(float originValue, float duration, Action callback)
	{
		float elapsedTime = 0;
		float rangeValue = originValue + 0.0005f;
		float calcValue = 0;

		while (elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime * 2.0f;
			yield return new WaitForSeconds(0.1f);

			calcValue = UnityEngine.Random.Range(originValue, rangeValue);
			this.m_Scale_Text.text = calcValue.ToString("N4");

			yield return null;
		}
		this.m_Scale_Text.text = originValue.ToString("N4");

		if (callback != null)
			callback();
	}
	#endregion

	#region StatusCheck
	/// <summary>
	/// Turns recorded tool contents into progress flags and reports five checks to the proctor.
	/// This method only ever sets flags to true, so a passed check stays passed even if the
	/// contents change later. Capacities must match exactly as floats; for example, the potassium
	/// record passes only at exactly 1.9177f.
	/// </summary>
	void UpdateStatus()
	{
		if (SingleSceneObject<GEvaluationUVVIS>.G == null)
			return;

		GEvaluationUVVIS device = SingleSceneObject<GEvaluationUVVIS>.G;

		if (SingleSceneObject<GLaboratoryToolInfo>.G != null)
		{
			List<LaboratoryToolInfo> allToolInfo = SingleSceneObject<GLaboratoryToolInfo>.G.GetAllLaboratoryToolInfo();
			foreach (var laboratoryToolInfo in allToolInfo)
			{
				foreach (var solutionInfo in laboratoryToolInfo.GetAllSolutionInfo())
				{
					Debug.Log("### AddLaboratoryToolInfo v.name = " + laboratoryToolInfo.Name + ", k.name = " + solutionInfo.Name + ", k.Capacity = " + solutionInfo.Capacity);
					// Matches whole tool names, unlike the substring tests in
					// SetSecondStopSelectedPipette.
					switch (laboratoryToolInfo.Name)
					{
						// Flask : Potassium
						case "F.T1.1000_5":
							if (solutionInfo.Name == "제1인산칼륨")
							{
								if (solutionInfo.Capacity == 1.9177f)
								{
									device.POTASSIUM_WEIGHT = true;
								}
							}
							break;
						// Flask : ReagentOne
						case "F.H1.500_1":
							if (solutionInfo.Name == "메타바나드산암모늄")
							{
								if (solutionInfo.Capacity == 0.56f)
								{
									device.METAVANADATE_WEIGHT = true;
								}
							}
							if (solutionInfo.Name == "몰리브덴산암모늄")
							{
								if (solutionInfo.Capacity == 13.5f)
								{
									device.MOLYBDATE_WEIGHT = true;
								}
							}
							if (solutionInfo.Name == "질산")
							{
								if (solutionInfo.Capacity == STD_NITRICACID_VALUE)
								{
									device.STD_NITRICACID_VOLUME = true;
								}
							}
							break;

						#region
						// Flask : 100
						// Blank
						case "F.T3.100_1_blank":
							if (solutionInfo.Name == "발색시약")
							{
								if (solutionInfo.Capacity == 20.0f)
								{
									device.COLORREAGENT_BLANK_VOLUME = true;
								}
							}
							break;
						// 5ppm
						case "F.T3.100_2_5ppm":
							if (solutionInfo.Name == "표준물질")
							{
								if (solutionInfo.Capacity == 5.0f)
								{
									device.STD_5PPM_VOLUME = true;
								}
							}
							if (solutionInfo.Name == "발색시약")
							{
								if (solutionInfo.Capacity == 20.0f)
								{
									device.COLORREAGENT_5PPM_VOLUME = true;
								}
							}
							break;
						// 10ppm
						case "F.T3.100_3_10ppm":
							if (solutionInfo.Name == "표준물질")
							{
								if (solutionInfo.Capacity == STD_10ML_VALUE)
								{
									device.STD_10PPM_VOLUME = true;
								}
							}
							if (solutionInfo.Name == "발색시약")
							{
								if (solutionInfo.Capacity == 20.0f)
								{
									device.COLORREAGENT_10PPM_VOLUME = true;
								}
							}
							break;
						// 15ppm
						case "F.T3.100_4_15ppm":
							if (solutionInfo.Name == "표준물질")
							{
								if (solutionInfo.Capacity == 15.0f)
								{
									device.STD_15PPM_VOLUME = true;
								}
							}
							if (solutionInfo.Name == "발색시약")
							{
								if (solutionInfo.Capacity == 20.0f)
								{
									device.COLORREAGENT_15PPM_VOLUME = true;
								}
							}
							break;
							#endregion
					}
				}
			}
		}

		// Each check sends false, 5, 0 when it is met and true, 0, 0 otherwise, and sends again on
		// every call. DISTILLEDWATER_VOLUME and the hood flags are read here but never set in this
		// method.
		if (device.POTASSIUM_WEIGHT == true)
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.POTASSIUM", false, 5, 0);
		}
		else
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.POTASSIUM", true, 0, 0);
		}
		if (device.DISTILLEDWATER_VOLUME == true)
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.DISTILLEDWATER", false, 5, 0);
		}
		else
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.DISTILLEDWATER", true, 0, 0);
		}
		if (device.FUMEHOOD1_BLOWER == true && device.FUMEHOOD1_LAMP == true)
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.SWITCH", false, 5, 0);
		}
		else
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.SWITCH", true, 0, 0);
		}
		if (device.MOLYBDATE_WEIGHT == true && device.METAVANADATE_WEIGHT == true && device.STD_NITRICACID_VOLUME == true)
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.COLORREAGENT", false, 5, 0);
		}
		else
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.COLORREAGENT", true, 0, 0);
		}
		#region
		// Dilution passes only when all seven flask flags hold.
		if (device.COLORREAGENT_BLANK_VOLUME == true && device.STD_5PPM_VOLUME == true && device.COLORREAGENT_5PPM_VOLUME == true &&
			device.STD_10PPM_VOLUME == true && device.COLORREAGENT_10PPM_VOLUME == true && device.STD_15PPM_VOLUME == true &&
			device.COLORREAGENT_15PPM_VOLUME == true)
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.DILUTION", false, 5, 0);
		}
		else
		{
			this.m_ProctorProctorBaseObj.GetComponent<ProctorReferenceMaterials>().UpdateStatus("REFERENCEMATERIALS.DILUTION", true, 0, 0);
		}
		#endregion
	}
	
	/// <summary>
	/// GetComponentsInChildren includes obj itself but skips inactive children by default, so
	/// inactive powder pieces keep their kinematic setting.
	/// </summary>
	void PowderSetKinematic(GameObject obj, bool kinematic)
	{
		Transform[] allChildren = obj.GetComponentsInChildren<Transform>();
		foreach (Transform child in allChildren)
		{
			Rigidbody childRigidbody = child.gameObject.GetComponent<Rigidbody>();
			if (childRigidbody)
			{
				childRigidbody.isKinematic = kinematic;
			}
		}
	}

	/// <summary>
	/// Handles only an object named exactly "Spoon": the wiper moves to its Wiper_Position child
	/// and is shown or hidden. Any other name does nothing.
	/// </summary>
	void ShowHideWiperControl(GameObject obj, bool show)
	{
		GameObject wiper_position = null;
		switch (obj.name)
		{
			case "Spoon":

				wiper_position = obj.transform.Find("Wiper_Position").gameObject;
				m_Spoon_WiperObj.transform.position = wiper_position.transform.position;
				m_Spoon_WiperObj.SetActive(show);
				break;
		}
	}
	#endregion
}
