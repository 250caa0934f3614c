/*
 * Declares the state enums of the spectroscopy practice substage and two coroutines that animate
 * its objects frame by frame. RotateObjectRoutine turns an object toward a target Euler rotation,
 * and ChangeLiquidValueRoutine moves a LiquidVolume's level or turbulence between two values; each
 * can report completion through a callback.
 */
using System;
using System.Collections;
using LiquidVolumeFX;
using StoryMaker;
using UnityEngine;

public partial class SubstagePracticeSpectroscopyExperiment : MonoBehaviour
{
	private enum Program_State
	{
		NONE,
		EXECUTE_ANALYSIS_PROGRAM,
		AUTO_ZERO,
		START_MEASURE,
		START_STC_MANAGER,
		SELECT_NEW_STC,
		START_STC,
		STC_RESULT
	}

	private enum ConcentrationType
	{
		WAVELENGTH,
		BLANK,
		PPM5,
		PPM10,
		PPM15,
		SAMPLE
	}

	private enum Spoid_State
	{
		None,
		First_Press,
		First_Release,
		Second_Press
	}

	/// <summary>
	/// NONE is -1, so PREPARE_SUBSTAGE is 0 and each later step counts up in declaration order
	/// through FINALIZE_SUBSTAGE.
	/// </summary>
	public enum SampleMounting
	{
		NONE = -1,
		PREPARE_SUBSTAGE,
		OPEN_BLANK_FLASK_CAP,
		MOVE_SPOID_TO_BLANK_FLASK,
		FILL_SPOID_BY_BLANK_FLASK,
		MOVE_BLANK_TO_CUVETTE,
		OPEN_5PPM_FLASK_CAP,
		MOVE_SPOID_TO_5PPM_FLASK,
		FILL_SPOID_BY_5PPM_FLASK,
		MOVE_5PPM_TO_CUVETTE,
		OPEN_10PPM_FLASK_CAP,
		MOVE_SPOID_TO_10PPM_FLASK,
		FILL_SPOID_BY_10PPM_FLASK,
		MOVE_10PPM_TO_CUVETTE,
		OPEN_15PPM_FLASK_CAP,
		MOVE_SPOID_TO_15PPM_FLASK,
		FILL_SPOID_BY_15PPM_FLASK,
		MOVE_15PPM_TO_CUVETTE,
		OPEN_SAMPLE_FLASK_CAP,
		MOVE_SPOID_TO_SAMPLE_FLASK,
		FILL_SPOID_BY_SAMPLE_FLASK,
		MOVE_SAMPLE_TO_CUVETTE,
		OPEN_SPECTROMETER_COVER,
		MOVE_BLANK_CUVETTE_TO_SPECTROMETER,
		MOVE_5PPM_CUVETTE_TO_SPECTROMETER,
		MOVE_10PPM_CUVETTE_TO_SPECTROMETER,
		MOVE_15PPM_CUVETTE_TO_SPECTROMETER,
		MOVE_SAMPLE_CUVETTE_TO_SPECTROMETER,
		CLOSE_SPECTROMETER_COVER,
		FINALIZE_SUBSTAGE
	}

	public enum CheckType
	{
		NONE,
		WAVELENGTH,
		SEQUENCE,
		VALUE
	}

	private IEnumerator RotateObjectRoutine(Vector3 endPos, GameObject obj, bool state, Action<GameObject, bool> callback, bool rotating)
	{
		float elapsed = 0f;
		while (elapsed <= 2f)
		{
			elapsed += Time.deltaTime;
			// Lerps from the current rotation each frame, so the motion eases toward the target; t
			// reaches 1 after 2 seconds, and Quaternion.Lerp clamps any larger t.
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsed / 2f);
			yield return null;
		}
		// The callback, given obj and rotating, runs only when state is true.
		if (state)
		{
			callback(obj, rotating);
		}
	}

	private IEnumerator ChangeLiquidValueRoutine(float totalTime, float startValue, float endValue, LiquidVolume liquidVolume, bool islevel, GameObject sopidObj, Action<GameObject> callback)
	{
		float elapsed = 0f;
		while (elapsed <= totalTime)
		{
			elapsed += Time.deltaTime;
			// Linear interpolation clamped by Vector3.Lerp; for example totalTime 2, start 0, end
			// 0.8 and elapsed 0.5 give 0.25 × 0.8 = 0.2.
			float value = Vector3.Lerp(new Vector3(startValue, 0f, 0f), new Vector3(endValue, 0f, 0f), elapsed / totalTime).x;
			// islevel sends the value to level; otherwise it goes to turbulence2.
			if (islevel)
			{
				liquidVolume.level = value;
			}
			else
			{
				liquidVolume.turbulence2 = value;
			}
			yield return null;
		}
		if (callback != null)
		{
			callback(sopidObj);
		}
	}
}
