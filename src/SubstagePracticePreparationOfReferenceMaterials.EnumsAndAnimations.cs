using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

// 표준용액의 조제
public partial class SubstagePracticePreparationOfReferenceMaterials : MonoBehaviour
{
	public enum FumeHoodDoorStatus
	{
		NONE = -1,
		OPEN,
		CLOSE,
	};

	public enum DishState
	{
		NONE = -1,
		ORIGIN_POSITION,
		TABLE1,
		TABLE2,
		TABLE3,
		MICROSCALE,
	};
    
	public enum SampleType {
		NONE = -1,
		POTASSIUM,
		METAVANADATE,
		MOLYBDATE,
		MONOAMMONIUM,
		NITRICACID,
		HYDROCHORICACID,
	};

	public enum ToolType {
		NONE = -1,
		DISH,
		SPOON,
		SPOID,
		FLASK,
		BEAKER,
		CYLINDER,
		DISTILLEDWATER,
        PIPETTE,
        SAMPLE,
	};

	public enum ReferenceMaterialStage {
		NONE = -1,             
		PREPARE_SUBSTAGE,      
		DISH_TABLE_DEPLOY,     
		SPOON_TABLE_DEPLOY,    
		SAMPLE_TABLE_DEPLOY,   
		POWERON_MICROSCALE,    
		MOVE_DISH_TO_TABLE,   
		MOVE_DISH_TO_MICROSCALE,
		DISH_ON_MICROSCALE,
		ZERO_BUTTON_CLICK,
		SPOON_ON_SAMPLE,
		SPOON_ON_DISH,
		SAMPLE_IN_DISH_ON_MICROSCALE,
		SPOON_ON_TABLE,
		MOVE_POWDER_TO_FLASK,
		DISH_ON_FLASK,
		DISH_DROP_TO_FLASK,
		MOVE_POWDER_TO_BEAKER500,
		DISH_ON_BEAKER500,
		DISH_DROP_TO_BEAKER500,
		MOVE_POWDER_TO_BEAKER250,
		DISH_ON_BEAKER250,
		DISH_DROP_TO_BEAKER250,
		EMPTY_DISH_ON_TABLE,
        MOVETO_DISTILLEDWATER,
		OPEN_DISTILLEDWATEROPENER,

		// 증류수 담아 두기.
		MOVE_SPOID_TO_BEAKER,
		RAISE_WATER_TO_SPOID,
		MOVE_SPOID_TO_FLASK,
		LOWER_WATER_TO_FLASK,
		MOVE_SPOID_TO_TABLE,

		// 증류수로 100cc 딱 맞게 채우기
		MOVE_FLASK_TO_MESSZYLINDER,
		MOVE_SPOID_TO_MESSZYLINDER,
		LOWER_WATER_TO_MESSZYLINDER,
		MOVE_MESSZYLINDER_TO_BEAKER,

		// 1000cc짜리 bekaer를 선택해서  증류수 받아놓기
		MOVE_DISTILLEDWATER_TO_MESSZYLINDER,
		MOVE_DISTILLEDWATER_TO_BEAKER,
		FILL_DISTILLEDWATER_TO_BEAKER,              // 1000cc짜리 beaker에 물 받기
		MOVE_DISTILLEDWATER_TO_FLASK,
		FILL_DISTILLEDWATER_TO_FLASK,               // 플라스크에 딱 맞게 증류수 채우고	
		MOVE_DISTILLEDWATER_TO_TABLE,               // 증류수 놓기

		MOVE_BEAKER1000_TO_MESSZYLINDER,
		FILL_BEAKER1000_TO_MESSZYLINDER,
		MOVE_MESSZYLINDER_TO_FLASK100,
		FILL_MESSZYLINDER_TO_FLASK100,

		// 마지막으로 질산과 염화수소 2개 넣기.
		MOVE_NITRICACID25_TO_MESSZYLINDER,
        MOVE_NITRICACID100_TO_MESSZYLINDER,
		MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1, // 눈금실린더 800cc 만들기
		MOVE_BEAKER250_TO_FLASK500,
		MOVE_BEAKER500_TO_FLASK500,
		MOVE_DISTILLEDWATER_TO_FLASK500,
        MOVE_BEAKER_TO_HOTPLATE,
		MOVE_NITRICACID10_TO_MESSZYLINDER,
		MOVE_HYDROCHORICACID30_TO_MESSZYLINDER,
		MOVE_MESSZYLINDER_TO_FLASK1000,
		FINALIZE_SUBSTAGE,

	};

	delegate void CompleteHandler();

	/// <summary>
	/// Turns obj toward the rotation given by endPos over about 1.5 seconds. Each frame lerps from
	/// the current rotation, not a fixed start, so the turn eases out and reaches the target once t
	/// / 1.5 reaches 1. The callback runs only when state is true.
	/// </summary>
	IEnumerator Pour(GameObject obj, bool state, System.Action<GameObject> callback)
	{
		float t = 0.0f;
		while(t <= 1.5f)
		{
			t += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), t / 1.5f);
			yield return null;
		}

		if(state)
			callback(obj);
	}

	/// <summary>
	/// Same 1.5 second turn as Pour. When state is true the callback receives obj, target (null
	/// passes through as null) and opening.
	/// </summary>
	IEnumerator PourWater(GameObject obj, bool state, GameObject target, bool opening, System.Action<GameObject, GameObject, bool> callback)
	{
		float t = 0.0f;
		while(t <= 1.5f)
		{
			t += Time.deltaTime;
			obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), t / 1.5f);
			yield return null;
		}

		if(state)
		{
			if(target != null)
				callback(obj, target, opening);
			else
				callback(obj, null, opening);
		}
	}


	/// <summary>
	/// Drives liquidVolume.level from startValue to endValue over totalTime seconds. Only the x
	/// component of a Vector3 lerp is used, so this is a plain float lerp with t / totalTime
	/// clamped to 1. Example: 0.2 to 0.8 over 2 s gives 0.5 at 1 s.
	/// </summary>
	IEnumerator LiquidVolumeAni(LiquidVolumeFX.LiquidVolume liquidVolume, float totalTime, float startValue, float endValue, bool isCallback, System.Action<GameObject> callback = null)
	{
		float t = 0;
		float temp;

		while (t <= totalTime)
		{
			t = t + Time.deltaTime;
			temp = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), t / totalTime).x;
			liquidVolume.level = temp;

			yield return null;
		}

        // The callback receives the parent of the liquid object, so the LiquidVolume must sit
        // under a parent. When isCallback is true, callback must not be null.
        if (isCallback)
			callback(liquidVolume.gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Slides the hood door on local Y only, between m_ClosePosition and m_OpenPosition. openClose
	/// true means open. X and Z keep whatever value the door has.
	/// </summary>
	IEnumerator AnimationHoodDoor(GameObject obj, bool openClose, float t, System.Action callback)
	{
		// A negative duration falls back to 1 second.
		t = t >= 0f ? t : 1f;
		Vector3 fromPos = openClose ? m_ClosePosition : m_OpenPosition;
		Vector3 toPos = openClose ? m_OpenPosition : m_ClosePosition;

		// If the door already sits at the target, it does not animate and the callback still runs.
		if (toPos != obj.transform.localPosition)
		{
			yield return null;

			Vector3 pos = obj.transform.localPosition;
			for (float elapsed = 0f; elapsed < t; elapsed += Time.deltaTime)
			{
				float ratio = elapsed / t;
				// Maps linear progress to -90..90 degrees, then (sin + 1) / 2 gives an ease-in-out
				// curve from 0 to 1. Example: halfway, ratio 0.5 becomes 0 degrees, which gives
				// 0.5.
				ratio = Mathf.Lerp(-90f, 90f, ratio);
				ratio = (Mathf.Sin(ratio * Mathf.Deg2Rad) + 1f) / 2f;

				pos = obj.transform.localPosition;
				Vector3 lerped = Vector3.Lerp(fromPos, toPos, ratio);
				pos.y = lerped.y;
				obj.transform.localPosition = pos;

				yield return null;
			}

			// The loop stops before elapsed reaches t, so Y is snapped to the exact target here.
			pos = obj.transform.localPosition;
			pos.y = toPos.y;
			obj.transform.localPosition = pos;
		}

		if (callback != null)
			callback();
	}

	#if false // repeats SetPipetStatus, SetPipetEjectorStatus of SubstagePracticePreparationOfReferenceMaterials.RotationHoodPipet.cs, the copy callers fit
	/// <summary>
	/// Steps the pipette through FirstStop, then ReleasePosition, then SecondStop, then None. Each
	/// step starts the next one from its completion delegate after 0.5 seconds.
	/// </summary>
	void SetPipetStatus(GameObject obj, Pipette_Stat stat)
    {
        switch (stat)
        {
            case Pipette_Stat.FirstStop:
				StartCoroutine(AnimationScale(obj, false, Vector3.one * STD_10ML_VALUE, 0.5f, delegate
				{
					SetPipetStatus(obj, Pipette_Stat.ReleasePosition);
				}));
                break;
			
            case Pipette_Stat.ReleasePosition:
                {
				StartCoroutine(AnimationRotation(obj, false, Vector3.zero, 0.5f, delegate
	           {
					SetPipetStatus(obj, Pipette_Stat.SecondStop);
			   }));
		}
                break;

            case Pipette_Stat.SecondStop:
				StartCoroutine(AnimationScale(obj, false, Vector3.zero, 0.5f, delegate
				{
					SetPipetStatus(obj, Pipette_Stat.None);
				}));
                break;
		}
	}

	/// <summary>
	/// Ejector sequence is Up, then Press, then None, with 0.8 seconds per step.
	/// </summary>
	void SetPipetEjectorStatus(GameObject model, Pipette_Ejector_Stat stat)
	{
        switch (stat)
		{
			case Pipette_Ejector_Stat.Up:
				{
                    StartCoroutine(AnimationScale(model, false, Vector3.zero, 0.8f, delegate
                    {
                        SetPipetEjectorStatus(model, Pipette_Ejector_Stat.Press);
                    }));
				}
				break;

            case Pipette_Ejector_Stat.Press:
                {
                    StartCoroutine(AnimationScale(model, false, Vector3.zero, 0.8f, delegate
                    {
                        SetPipetEjectorStatus(model, Pipette_Ejector_Stat.None);
                    }));
				}
                break;
		}

	}
	#endif

	/// <summary>
	/// Moves obj in local space from startPos to endPos. Lerp clamps at 1, so the final frame lands
	/// on endPos.
	/// </summary>
	IEnumerator AnimationPosition(GameObject obj, Vector3 startPos, Vector3 endPos, float durationTime, UnityAction done = null)
	{
		float t = 0;

		while (t <= durationTime)
		{
			t = t + Time.deltaTime;

            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, t / durationTime);

			yield return null;
		}

        if (done != null)
			done();
	}

    IEnumerator AnimationRotation(GameObject obj, bool state, Vector3 target, float elapse, System.Action<GameObject>callback)
	{
        // Set when any rotation starts and never cleared in this method.
        HoodSwitchRotateState = true;

        float time = 0.0f;

		while(time <= elapse)
		{
			time += Time.deltaTime;
            // Lerps from the current rotation each frame, which eases out toward target.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(target), time / elapse);
			yield return null;
		}

        if (callback != null)
			callback(obj);
		
	}

	IEnumerator AnimationScale(GameObject target, bool isCamera, Vector3 endScale, float totalTime, System.Action callback = null)
	{
		float t = 0;
		Vector3 startScale = target.transform.localScale;
		// The end scale is a multiple of the current scale: 0.1 for a camera, STD_10ML_VALUE
		// otherwise. The endScale argument does not set it.
		Vector3 setEndScale = (isCamera) ? target.transform.localScale * 0.1f : target.transform.localScale * STD_10ML_VALUE;

        Debug.Log(" ### AnimationScale isCamera = " + isCamera + ", endScale = " + setEndScale);

		while (t <= totalTime)
		{
			t = t + Time.deltaTime;

			target.transform.localScale = Vector3.Lerp(startScale, setEndScale, t / totalTime);

			yield return null;
		}

		// Snaps to the exact end scale in case the last frame stopped short.
		target.transform.localScale = setEndScale;

		if (callback != null)
			callback();
    }
}
