using Markup;
using StoryMaker;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;

public partial class SubstagePracticePreparationOfAnalysisSample : MonoBehaviour
{
    public enum ToolType
    {
        NONE = -1,
        DISH = 0,
        SPOON ,
        SPOID ,
        FLASK ,
        BEAKER ,
        CYLINDER,
        DISTILLEDWATER,
        PIPETTE,
        SAMPLE
    }
    public enum PreparationOfAnalysisSample
    {
        NONE = -1,
        PREPARE_SUBSTAGE = 0,
        DISH_TABLE_DEPLOY ,
        SPOON_TABLE_DEPLOY ,
        SAMPLE_TABLE_DEPLOY ,
        POWERON_MICROSCALE ,
        MOVE_DISH_TO_MICROSCALE ,
        DISH_ON_MICROSCALE ,
        ZERO_BUTTON_CLICK ,
        SPOON_ON_SAMPLE ,
        SPOON_ON_DISH ,
        SAMPLE_IN_DISH_ON_MICROSCALE ,
        SPOON_ON_TABLE ,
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
        MOVE_SPOID_TO_BEAKER,
        RAISE_WATER_TO_SPOID,
        MOVE_SPOID_TO_FLASK,
        LOWER_WATER_TO_FLASK,
        MOVE_SPOID_TO_TABLE,
        MOVE_FLASK_TO_MESSZYLINDER,
        MOVE_SPOID_TO_MESSZYLINDER,
        LOWER_WATER_TO_MESSZYLINDER,
        MOVE_MESSZYLINDER_TO_BEAKER,
        MOVE_DISTILLEDWATER_TO_MESSZYLINDER,
        MOVE_DISTILLEDWATER_TO_BEAKER,
        FILL_DISTILLEDWATER_TO_BEAKER,
        MOVE_DISTILLEDWATER_TO_FLASK,
        FILL_DISTILLEDWATER_TO_FLASK,
        MOVE_DISTILLEDWATER_TO_TABLE,
        MOVE_BEAKER1000_TO_MESSZYLINDER,
        FILL_BEAKER1000_TO_MESSZYLINDER,
        MOVE_MESSZYLINDER_TO_FLASK100,
        FILL_MESSZYLINDER_TO_FLASK100,
        MOVE_NITRICACID25_TO_MESSZYLINDER,
        MOVE_NITRICACID100_TO_MESSZYLINDER,
        MOVE_DISTILLEDWATER_TO_MESSZYLINDER_IN_HOOD1,
        MOVE_BEAKER250_TO_FLASK500,
        MOVE_BEAKER500_TO_FLASK500,
        MOVE_DISTILLEDWATER_TO_FLASK500,
        MOVE_BEAKER_TO_HOTPLATE,
        MOVE_NITRICACID10_TO_MESSZYLINDER,
        MOVE_HYDROCHORICACID30_TO_MESSZYLINDER,
        MOVE_MESSZYLINDER_TO_FLASK1000,

        FINALIZE_SUBSTAGE
    }
    public enum SampleType
    {
        NONE = -1,
        POTASSIUM = 0,
        METAVANADATE,
        MOLYBDATE,
        MONOAMMONIUM,

        NITRICACID,
        HYDROCHORICACID
    }
    public enum DishState
    {
        NONE = -1,
        ORIGIN_POSITION = 0,
        TABLE1,
        TABLE2,
        TABLE3,
        MICROSCALE,
    }

    public enum FumeHoodDoorStatus
    {
        NONE = -1,
        OPEN = 0,
        CLOSE,
    }

    private delegate void CompleteHandler();

    /// <summary>
    /// Moves only the local Y toward the open or closed position, keeping X and Z as they are, and
    /// invokes the callback even when the part is already at its target.
    /// </summary>
    private IEnumerator OpenAndClose(GameObject obj, bool openClose, float t, System.Action callback)
    {
        // A negative duration falls back to one second; zero is kept, so the loop below is skipped
        // and the part snaps to the end height.
        t = t >= 0 ? t : 1;
        Vector3 startPos = !openClose ? m_OpenPosition : m_ClosePosition;
        Vector3 endPos = openClose ? m_OpenPosition : m_ClosePosition;

        // If the part already sits at the target height, nothing moves and only the callback runs.
        if (endPos != obj.transform.localPosition)
        {
            yield return null;

            Vector3 tempPos = obj.transform.localPosition;
            
            for (float i = 0; i < t;i+=Time.deltaTime)
            {
                float pod = (i / t);
                pod = Mathf.Lerp(-90, 90, pod);
                // Eases in and out: at one quarter of t, sin(-45°) gives a blend of (−0.707+1)/2 ≈
                // 0.15, and at half of t it gives 0.5.
                pod = (Mathf.Sin(pod * Mathf.Deg2Rad) + 1) / 2.0f;
                // X and Z are reread every frame, so other motion of the part during the tween is
                // preserved.
                tempPos = obj.transform.localPosition;
                tempPos.y = Vector3.Lerp(startPos, endPos, pod).y;
                obj.transform.localPosition = tempPos;
                yield return null;
            }
            // The loop stops before reaching t, so the exact end height is set afterwards.
            tempPos = obj.transform.localPosition;
            tempPos.y = endPos.y;
            obj.transform.localPosition = tempPos;
        }
        

        if(callback != null)
        {
            callback();
        }
    }


    /// <summary>
    /// Scales the target to a tenth when isCamera is true, otherwise tenfold, from its current
    /// scale; running it twice compounds the factor.
    /// </summary>
    private IEnumerator ScaleAnimation(GameObject target,bool isCamera,float totalTime,System.Action callback)
    {
        float deltaTime = 0;

        Vector3 beginScale = target.transform.localScale;
        Vector3 finalScle;

        if (isCamera)
        {
            finalScle = target.transform.localScale * 0.1f;
        }
        else
        {
            finalScle = target.transform.localScale * 10f;
        }

        Debug.Log(" ### AnimationScale isCamera = " + isCamera + ", endScale = " + finalScle);

        while (deltaTime <= totalTime)
        {
            deltaTime += Time.deltaTime;
            // The last frame can push deltaTime past totalTime; Vector3.Lerp clamps at 1, and the
            // final scale is set again below.
            target.transform.localScale = Vector3.Lerp(beginScale,finalScle, deltaTime / totalTime);
            yield return null;
        }

        target.transform.localScale = finalScle;

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Tweens the liquid level from startValue to endValue; the callback gets the liquid's parent
    /// object, which must exist when isCallback is true.
    /// </summary>
    private IEnumerator ProgressBarFill(float startValue,float endValue,float totalTime,bool isCallback,System.Action<GameObject> callback,LiquidVolumeFX.LiquidVolume liquidVolume)
    {
        float deltaTime = 0;
        float progress;

        while (deltaTime <= totalTime)
        {
            deltaTime += Time.deltaTime;
            // Only the X component carries the value, so this is a clamped float lerp; the last
            // frame lands exactly on endValue.
            progress = Vector3.Lerp(new Vector3(startValue, 0, 0), new Vector3(endValue, 0, 0), deltaTime / totalTime).x;
            liquidVolume.level = progress;
            yield return null;
        }

        if (isCallback)
        {
            callback(liquidVolume.gameObject.transform.parent.gameObject);
        }

    }


    #if false // repeats SetPipetStatus, SetPipetEjectorStatus of SubstagePracticePreparationOfAnalysisSample.RotationHoodPipet.cs, the copy callers fit
    private void SetPipetStatus(GameObject obj,Pipette_Stat status)
    {
        obj.GetComponent<Pipette>().m_Pipet_Stat = status;
    }

    private void SetPipetEjectorStatus(GameObject obj,Pipette_Ejector_Stat status)
    {
        obj.GetComponent<Pipette>().m_Ejector_Stat = status;
    }
    #endif


    /// <summary>
    /// Despite the name, this writes localPosition, so startPos and endPos are in the parent's
    /// space.
    /// </summary>
    private IEnumerator ObjectGoWorldPos(GameObject obj,Vector3 startPos,Vector3 endPos,UnityEngine.Events.UnityAction done,float durationTime)
    {
        float deltaTime = 0;

        while (deltaTime <= durationTime)
        {
            deltaTime += Time.deltaTime;
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, deltaTime / durationTime);
            yield return null;
        }

        if(done != null)
        {
            done();
        }

    }







    /// <summary>
    /// Sets the switch flag but never clears it here; the callback is the place to reset it.
    /// </summary>
    private IEnumerator HoodAnimation(GameObject obj, Vector3 target, float elapse,System.Action<GameObject> callback)
    {
        HoodSwitchRotateState = true;
        float deltaTime = 0;
        
        while (deltaTime <= elapse)
        {
            deltaTime += Time.deltaTime;
            // Lerps from the current rotation each frame, so the motion eases out and reaches the
            // target only as the ratio reaches 1.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler( target), deltaTime / elapse);
            yield return null;
        }

        if (callback != null)
        {
            callback(obj);
        }
    }



}
