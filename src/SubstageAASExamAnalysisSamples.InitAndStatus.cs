/*
 * Drives the pouring and tilting animations and the scoring checks for the alkali dissolution
 * stage of the sample analysis. Each coroutine adds Time.deltaTime to a timer every frame and uses
 * elapsed / total as the Lerp weight for LiquidVolume levels, turbulence or rotation. When it
 * finishes, it hands an object to a callback so the caller can chain the next step.
 * AddOriginTransformList records the pose and parent of every assigned scene object, and
 * InitLiquidVolume and DestoryCopperObj clear containers. BlowerNLampOnCheck and UpdateStatus
 * latch flags on the GEvaluation singleton, and UpdateStatus then reports each flag with its score
 * to m_AnalysisSamplesScript.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#region 样本分析.Alkali Dissolution of CO(碱溶解-CO)
public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    #region Private Function  

    // 倾倒物体动画(物体，结束的角度，回调函数，延迟时间)
    private IEnumerator RotateLiquidVolumeObj(GameObject obj, Vector3 endPos, Action<GameObject> callback, float delayTime = 0.0f)
    {
        // The delay counts against this 1.5 s budget, so a longer delay leaves less animation
        // time.
        const float totalTime = 1.5f; // 总时间 = 延迟时间 + 动画时间  
        // The timer is also the Lerp weight for the rotation, which blends from the current
        // rotation each frame rather than from a saved start. The tilt therefore closes a growing
        // share of the remaining gap on each frame; at t = 0.5 it covers half of what is left.
        float elapsedTime = 0.0f; // 计时器 

        // The object must have a LiquidVolume in its children; otherwise the level update throws
        // once 0.3 s have passed.
        var liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        // 延迟等待
        if (delayTime != 0.0f)
            yield return new WaitForSeconds(delayTime);

        // Progress is elapsed / totalTime, but the loop runs only for totalTime - delayTime. With
        // a delay of 0.5 s the loop stops near t ≈ 1.0/1.5 ≈ 0.67, so the tilt and the level never
        // reach their end values. With no delay the loop runs the full 1.5 s.
        while (elapsedTime <= totalTime - delayTime)
        {
            // 计算补间动画结束时间
            elapsedTime += Time.deltaTime;

            // 更新物体的倒转角度
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), elapsedTime / totalTime);

            // 倾倒物体内的液体  
            if (elapsedTime > 0.3f)
                liquidVolume.level = Mathf.Lerp(0.0f, 0.845f, elapsedTime / totalTime);

            // The level does not start from 0 at the 0.3 s mark, because the Lerp weight is not
            // offset by that start time. On the first frame past 0.3 s it jumps from 0 to Lerp(0,
            // 0.845, 0.3 / 1.5) = 0.169, and it then rises toward 0.845.
            yield return null;
        }

        // 回调
        if (callback != null)
            callback(obj);
    }

    // 倾倒烧杯内的液体
    private IEnumerator AnimationBeakerPourLiquidVolume(GameObject beakerObj, GameObject funnelsGlassObj, Action<GameObject> callback)
    {
        float elapsedTime = 0.0f; // 计时器 
        const float totalTime = 1.5f; // 总时间

        // Both objects must have a LiquidVolume in their children, or the first level write inside
        // the loop throws.
        var beakerLiquidVolume = beakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        // The funnel glass tween starts at 0 whatever the glass held before, so any earlier liquid
        // there is replaced rather than added to.
        var funnelsGlassLiquidVolume = funnelsGlassObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        // The beaker drops from 0.845 to 0.5 while the funnel glass fills from 0 to 0.4, both on
        // the same t. Mathf.Lerp clamps t, so the overshoot on the last frame is harmless.
        while (elapsedTime <= totalTime)
        {
            // Progress follows real frame time. At 60 fps t rises by about 0.011 per frame, and
            // the loop takes about 90 frames.
            elapsedTime += Time.deltaTime;

            //  理论上烧杯执行后 液体会倾泻到漏斗的玻化器上
            beakerLiquidVolume.level = Mathf.Lerp(0.845f, 0.5f, elapsedTime / totalTime);
            funnelsGlassLiquidVolume.level = Mathf.Lerp(0.0f, 0.4f, elapsedTime / totalTime);

            // After the last pass the beaker sits at 0.5. The line after the loop then sets it to
            // 0 in the same frame that the callback runs, so the visible level snaps from 0.5 to
            // empty.
            yield return null;
        }

        // 将烧杯内部液体 设置为0
        beakerLiquidVolume.level = 0.0f;
        // The callback gets the beaker, not the funnel glass.
        if (callback != null)
            callback(beakerObj);


    }

    // 执行铜液体倾泻动画 
    private IEnumerator AnimationFallingSample(GameObject funnelGlass, GameObject flask, float totalTime, Action<GameObject> callback, Action<GameObject> obiCallback, bool isDistilledWater = false)
    {
        // fix bug 0013575
        if (MoveButtonObj.transform.Find("Button").GetComponent<Button>().interactable)
        {
            // These steps run only while the button is still interactable. If it is already
            // disabled, the button, m_IsPlay and the evaluation update are all left as they are,
            // and the animation runs anyway.
            MoveButtonObj.transform.Find("Button").GetComponent<Button>().interactable = false;
            m_IsPlay = true;
            UpdateEvaluationState();
        }
        
        // totalTime comes from the caller. With 0 the loop still runs once, because 0 <= 0 is
        // true. deltaTime / 0 is positive infinity, which Mathf.Lerp clamps to 1, so the levels
        // jump straight to their end values. A negative totalTime skips the loop and leaves the
        // funnel at its start level plus 0.009.
        float elapsedTime = 0.0f; // 计时器   

        // 默认烧杯液体总容量 = 176
        const float funnelGlassMax = 176.0f;
        // The funnel level is scaled from the LiquidVolume Capacity against a 176 cap. For
        // example, Capacity 88 gives 88 / 176 * 0.3 = 0.15, and a full 176 gives 0.3.
        var funnelGlassLiquidVolume = funnelGlass.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        var flaskLiquidVolume = flask.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        // 根据当前烧杯的容量计算出 代表液体总量的level值
        var funnelGlassLevel = funnelGlassLiquidVolume.Capacity / funnelGlassMax * 0.3f;

        // The flask target is scaled the same way, with a 100 cap and a 0.285 factor. For example,
        // Capacity 50 gives 50 / 100 * 0.285 = 0.1425, and the tween aims 0.009 above that, at
        // 0.1515.
        var secondFlaskMax = 100.0f;

        // The extra 0.009 is only in this first frame's level. The tween below starts from the
        // plain funnelGlassLevel, so the level drops by 0.009 on the next frame.
        funnelGlassLiquidVolume.level = funnelGlassLevel + 0.009f;


        // 根据上面的封顶值
        var secondFlaskLevel = flaskLiquidVolume.Capacity / secondFlaskMax * 0.285f;

        // Both levels and both turbulence values share one weight, so the funnel drains while the
        // flask fills, and the shaking grows toward MIN_LIQUIDVOLUME_TURBULENCE in step.
        while (elapsedTime <= totalTime)
        {
            // 计算补间动画结束时间
            elapsedTime += Time.deltaTime;

            // 漏斗里面液体先倾泻入烧杯
            funnelGlassLiquidVolume.level = Mathf.Lerp(funnelGlassLevel, 0.0f, elapsedTime / totalTime);
            // The flask always starts from 0 here, whatever level it had before.
            flaskLiquidVolume.level = Mathf.Lerp(0.0f, secondFlaskLevel + 0.009f, elapsedTime / totalTime);

            // 初始容器开启晃动效果
            funnelGlassLiquidVolume.turbulence = Mathf.Lerp(0.0f, MIN_LIQUIDVOLUME_TURBULENCE, elapsedTime / totalTime);
            flaskLiquidVolume.turbulence = Mathf.Lerp(0.0f, MIN_LIQUIDVOLUME_TURBULENCE, elapsedTime / totalTime);

            yield return null;
        }

        // 取消初始容器的晃动开启
        funnelGlassLiquidVolume.turbulence = 0.0f;

        // Turbulence is switched off at once rather than eased back down, while both levels keep
        // their final values. The callback then receives the funnel glass, not the flask.
        flaskLiquidVolume.turbulence = 0.0f;

        // 执行回调函数  从第一个烧杯倒入第二个烧杯 第二个烧杯倒入第三个烧杯
        if (callback != null)
            callback(funnelGlass);
    }

    // 执行蒸馏水倾泻动画
    private IEnumerator AnimationDistilledPourLiquidVolume(GameObject distilledWaterObj, GameObject funnelsGlassObj, Action<GameObject> callback, Action<GameObject> obiCallback = null)
    {
        float elapsedTime = 0.0f; // 计时器   
        const float totalTime = 1.5f; // 总时间 

        // Only the funnel glass level changes here. The distilled water object gets no level
        // change of its own, so its liquid stays as it was.
        var funnelsGlassLiquidVolume = funnelsGlassObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        // The loop ends on the first frame past 1.5 s, and because Lerp clamps, the funnel ends at
        // exactly 0.4, the same end value as the beaker pour.
        while (elapsedTime <= totalTime)
        {
            elapsedTime += Time.deltaTime;

            //  理论上烧杯执行后 液体会倾泻到漏斗的玻化器上
            funnelsGlassLiquidVolume.level = Mathf.Lerp(0.0f, 0.4f, elapsedTime / totalTime);

            yield return null;
        }


        // The callback always runs before obiCallback, and both receive the water object rather
        // than the funnel.
        if (callback != null)
            callback(distilledWaterObj);

        if (obiCallback != null)
            obiCallback(distilledWaterObj);
    }

    #endregion
        
    #region Init, Reset
    /// <summary>
    /// Each call appends entries, so calling it twice records every object twice. Unassigned fields
    /// are skipped, but an assigned object must have a parent, or reading transform.parent throws.
    /// </summary>
    private void AddOriginTransformList()
    {
        // 添加沉淀置换的烧杯缩放的转换
        if (m_BlankBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_BlankBeakerObj, m_BlankBeakerObj.transform.position, m_BlankBeakerObj.transform.eulerAngles, m_BlankBeakerObj.transform.parent.gameObject));

        // Each record pairs the world position and world Euler angles with the current parent
        // object. Scale is not recorded.
        if (m_FirstBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstBeakerObj, m_FirstBeakerObj.transform.position, m_FirstBeakerObj.transform.eulerAngles, m_FirstBeakerObj.transform.parent.gameObject));

        if (m_SecondBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondBeakerObj, m_SecondBeakerObj.transform.position, m_SecondBeakerObj.transform.eulerAngles, m_SecondBeakerObj.transform.parent.gameObject));

        if (m_ThirdBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdBeakerObj, m_ThirdBeakerObj.transform.position, m_ThirdBeakerObj.transform.eulerAngles, m_ThirdBeakerObj.transform.parent.gameObject));

        // The copper bottle and its cap further down are separate entries, so each keeps its own
        // pose and parent.
        if (m_CopperBottleObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_CopperBottleObj, m_CopperBottleObj.transform.position, m_CopperBottleObj.transform.eulerAngles, m_CopperBottleObj.transform.parent.gameObject));

        if (m_SpoonObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SpoonObj, m_SpoonObj.transform.position, m_SpoonObj.transform.eulerAngles, m_SpoonObj.transform.parent.gameObject));

        if (m_DishObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DishObj, m_DishObj.transform.position, m_DishObj.transform.eulerAngles, m_DishObj.transform.parent.gameObject));

        if (m_CopperBottleCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_CopperBottleCapObj, m_CopperBottleCapObj.transform.position, m_CopperBottleCapObj.transform.eulerAngles, m_CopperBottleCapObj.transform.parent.gameObject));

        // Each of the three fume hoods contributes its door here, and its lamp and blower further
        // down, as separate entries.
        if (m_FumeHood1DoorObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1DoorObj, m_FumeHood1DoorObj.transform.position, m_FumeHood1DoorObj.transform.eulerAngles, m_FumeHood1DoorObj.transform.parent.gameObject));

        if (m_FumeHood2DoorObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2DoorObj, m_FumeHood2DoorObj.transform.position, m_FumeHood2DoorObj.transform.eulerAngles, m_FumeHood2DoorObj.transform.parent.gameObject));

        if (m_FumeHood3DoorObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood3DoorObj, m_FumeHood3DoorObj.transform.position, m_FumeHood3DoorObj.transform.eulerAngles, m_FumeHood3DoorObj.transform.parent.gameObject));

        if (m_HydrochoricAcidObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidObj, m_HydrochoricAcidObj.transform.position, m_HydrochoricAcidObj.transform.eulerAngles, m_HydrochoricAcidObj.transform.parent.gameObject));

        if (m_NitricAcidObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidObj, m_NitricAcidObj.transform.position, m_NitricAcidObj.transform.eulerAngles, m_NitricAcidObj.transform.parent.gameObject));

        if (m_DistilledWaterBeakerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterBeakerObj, m_DistilledWaterBeakerObj.transform.position, m_DistilledWaterBeakerObj.transform.eulerAngles, m_DistilledWaterBeakerObj.transform.parent.gameObject));

        if (m_TongsHandleObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_TongsHandleObj, m_TongsHandleObj.transform.position, m_TongsHandleObj.transform.eulerAngles, m_TongsHandleObj.transform.parent.gameObject));

        if (m_HydrochoricAcidSpoidObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidSpoidObj, m_HydrochoricAcidSpoidObj.transform.position, m_HydrochoricAcidSpoidObj.transform.eulerAngles, m_HydrochoricAcidSpoidObj.transform.parent.gameObject));

        if (m_NitricAcidSpoidObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidSpoidObj, m_NitricAcidSpoidObj.transform.position, m_NitricAcidSpoidObj.transform.eulerAngles, m_NitricAcidSpoidObj.transform.parent.gameObject));

        if (m_DistilledWaterSpoidObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterSpoidObj, m_DistilledWaterSpoidObj.transform.position, m_DistilledWaterSpoidObj.transform.eulerAngles, m_DistilledWaterSpoidObj.transform.parent.gameObject));

        if (m_WatchGlass1Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WatchGlass1Obj, m_WatchGlass1Obj.transform.position, m_WatchGlass1Obj.transform.eulerAngles, m_WatchGlass1Obj.transform.parent.gameObject));

        if (m_WatchGlass2Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WatchGlass2Obj, m_WatchGlass2Obj.transform.position, m_WatchGlass2Obj.transform.eulerAngles, m_WatchGlass2Obj.transform.parent.gameObject));

        if (m_WatchGlass3Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WatchGlass3Obj, m_WatchGlass3Obj.transform.position, m_WatchGlass3Obj.transform.eulerAngles, m_WatchGlass3Obj.transform.parent.gameObject));

        if (m_WatchGlass4Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WatchGlass4Obj, m_WatchGlass4Obj.transform.position, m_WatchGlass4Obj.transform.eulerAngles, m_WatchGlass4Obj.transform.parent.gameObject));

        if (m_HydrochoricAcidCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_HydrochoricAcidCapObj, m_HydrochoricAcidCapObj.transform.position, m_HydrochoricAcidCapObj.transform.eulerAngles, m_HydrochoricAcidCapObj.transform.parent.gameObject));

        if (m_NitricAcidCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_NitricAcidCapObj, m_NitricAcidCapObj.transform.position, m_NitricAcidCapObj.transform.eulerAngles, m_NitricAcidCapObj.transform.parent.gameObject));

        if (m_FumeHood1LampObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1LampObj, m_FumeHood1LampObj.transform.position, m_FumeHood1LampObj.transform.eulerAngles, m_FumeHood1LampObj.transform.parent.gameObject));

        if (m_FumeHood2LampObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2LampObj, m_FumeHood2LampObj.transform.position, m_FumeHood2LampObj.transform.eulerAngles, m_FumeHood2LampObj.transform.parent.gameObject));

        if (m_FumeHood3LampObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood3LampObj, m_FumeHood3LampObj.transform.position, m_FumeHood3LampObj.transform.eulerAngles, m_FumeHood3LampObj.transform.parent.gameObject));

        if (m_FumeHood1BlowerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood1BlowerObj, m_FumeHood1BlowerObj.transform.position, m_FumeHood1BlowerObj.transform.eulerAngles, m_FumeHood1BlowerObj.transform.parent.gameObject));

        if (m_FumeHood2BlowerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood2BlowerObj, m_FumeHood2BlowerObj.transform.position, m_FumeHood2BlowerObj.transform.eulerAngles, m_FumeHood2BlowerObj.transform.parent.gameObject));

        if (m_FumeHood3BlowerObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FumeHood3BlowerObj, m_FumeHood3BlowerObj.transform.position, m_FumeHood3BlowerObj.transform.eulerAngles, m_FumeHood3BlowerObj.transform.parent.gameObject));

        // Funnel glasses are numbered 1 to 4, while flasks and flask caps use blank, 1, 2 and 3.
        if (m_FunnelsGlass1Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FunnelsGlass1Obj, m_FunnelsGlass1Obj.transform.position, m_FunnelsGlass1Obj.transform.eulerAngles, m_FunnelsGlass1Obj.transform.parent.gameObject));

        if (m_FunnelsGlass2Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FunnelsGlass2Obj, m_FunnelsGlass2Obj.transform.position, m_FunnelsGlass2Obj.transform.eulerAngles, m_FunnelsGlass2Obj.transform.parent.gameObject));

        if (m_FunnelsGlass3Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FunnelsGlass3Obj, m_FunnelsGlass3Obj.transform.position, m_FunnelsGlass3Obj.transform.eulerAngles, m_FunnelsGlass3Obj.transform.parent.gameObject));

        if (m_FunnelsGlass4Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FunnelsGlass4Obj, m_FunnelsGlass4Obj.transform.position, m_FunnelsGlass4Obj.transform.eulerAngles, m_FunnelsGlass4Obj.transform.parent.gameObject));

        if (m_FlaskBlankObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskBlankObj, m_FlaskBlankObj.transform.position, m_FlaskBlankObj.transform.eulerAngles, m_FlaskBlankObj.transform.parent.gameObject));

        if (m_Flask1Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask1Obj, m_Flask1Obj.transform.position, m_Flask1Obj.transform.eulerAngles, m_Flask1Obj.transform.parent.gameObject));

        if (m_Flask2Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask2Obj, m_Flask2Obj.transform.position, m_Flask2Obj.transform.eulerAngles, m_Flask2Obj.transform.parent.gameObject));

        if (m_Flask3Obj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask3Obj, m_Flask3Obj.transform.position, m_Flask3Obj.transform.eulerAngles, m_Flask3Obj.transform.parent.gameObject));

        if (m_ClickFilterPaperObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ClickFilterPaperObj, m_ClickFilterPaperObj.transform.position, m_ClickFilterPaperObj.transform.eulerAngles, m_ClickFilterPaperObj.transform.parent.gameObject));

        if (m_DistilledWaterBottleObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_DistilledWaterBottleObj, m_DistilledWaterBottleObj.transform.position, m_DistilledWaterBottleObj.transform.eulerAngles, m_DistilledWaterBottleObj.transform.parent.gameObject));

        if (m_FlaskBlankCapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FlaskBlankCapObj, m_FlaskBlankCapObj.transform.position, m_FlaskBlankCapObj.transform.eulerAngles, m_FlaskBlankCapObj.transform.parent.gameObject));

        if (m_Flask1CapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask1CapObj, m_Flask1CapObj.transform.position, m_Flask1CapObj.transform.eulerAngles, m_Flask1CapObj.transform.parent.gameObject));

        if (m_Flask2CapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask2CapObj, m_Flask2CapObj.transform.position, m_Flask2CapObj.transform.eulerAngles, m_Flask2CapObj.transform.parent.gameObject));

        if (m_Flask3CapObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_Flask3CapObj, m_Flask3CapObj.transform.position, m_Flask3CapObj.transform.eulerAngles, m_Flask3CapObj.transform.parent.gameObject));

        if (m_MicroScaleDoorObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_MicroScaleDoorObj, m_MicroScaleDoorObj.transform.position, m_MicroScaleDoorObj.transform.eulerAngles, m_MicroScaleDoorObj.transform.parent.gameObject));

        // List order follows the order of these checks. An unassigned field leaves no gap, so
        // later entries shift forward by one position.
        if (m_WiperObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_WiperObj, m_WiperObj.transform.position, m_WiperObj.transform.eulerAngles, m_WiperObj.transform.parent.gameObject));

        if (m_FirstWiperObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_FirstWiperObj, m_FirstWiperObj.transform.position, m_FirstWiperObj.transform.eulerAngles, m_FirstWiperObj.transform.parent.gameObject));

        if (m_SecondWiperObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_SecondWiperObj, m_SecondWiperObj.transform.position, m_SecondWiperObj.transform.eulerAngles, m_SecondWiperObj.transform.parent.gameObject));

        if (m_ThirdWiperObj)
            m_OriginTransformList.Add(new ObjectOriginTransform(m_ThirdWiperObj, m_ThirdWiperObj.transform.position, m_ThirdWiperObj.transform.eulerAngles, m_ThirdWiperObj.transform.parent.gameObject));
    }

    /// <summary>
    /// 初始化容器的液体（主要重置初始化容器）
    /// </summary>
    /// <param name="obj"></param>
    private void InitLiquidVolume(GameObject obj)
    {
        // The object must have a LiquidVolume in its children. Only the level is cleared;
        // turbulence and other settings keep their values.
        var liquidVolume = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        liquidVolume.level = 0.0f;
    }

    /// <summary>
    /// A container with no children is left untouched, and children without "Copper" in their name
    /// stay in place.
    /// </summary>
    private void DestoryCopperObj(GameObject obj)
    {
        // Only direct children whose names contain "Copper" are removed. Grandchildren are not
        // searched.
        int childCount = obj.transform.childCount;
        if(childCount > 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                // The child is fetched by index on every pass, so after a removal it reads the
                // child that moved into the freed slot.
                var child = obj.transform.GetChild(i);
                // string.Contains is ordinal and case-sensitive. "CopperPiece" is removed, but
                // "copperpiece" in lower case is kept.
                if (child.name.Contains("Copper"))
                {
                    // DestroyImmediate removes the child at once, so the later children shift down
                    // one index. Decrementing i and childCount keeps the scan on the same slot
                    // without running past the end.
                    DestroyImmediate(child.gameObject);
                    childCount--;
                    // Tracing children [CopperA, Glass, CopperB]: at i = 0 CopperA goes, so count
                    // becomes 2 and i becomes 0 after the increment, which reads Glass. At i = 1
                    // CopperB goes, so count becomes 1 and i becomes 1, and the loop ends with
                    // only Glass left.
                    i--;
                }
            }
        }
    }

    #endregion

    #region BlowerNLampOnCheck（通风柜鼓风机和开关开启的情况）
    /// <summary>
    /// Reads four on/off fields of this class. Calling it after a blower or lamp toggle latches the
    /// flag on the first call that finds all four on.
    /// </summary>
    private void BlowerNLampOnCheck()
    {
        // Only hoods 1 and 2 are checked. The flag is set to true here and never cleared, so a
        // later switch-off does not undo it.
        if (m_HumeHood1BlowerOn && m_HumeHood1LampOn && m_HumeHood2BlowerOn && m_HumeHood2LampOn)
        {
			// Unlike UpdateStatus, this writes through SingleSceneObject<GEvaluation>.G without
			// checking for null, so the evaluation object must exist when this runs.
			SingleSceneObject<GEvaluation>.G.ON_HUMEHOOD_SWITCH = true;
        }
    }
    #endregion

    #region UpdateStatus（碱溶解公共评估接口）
    /// <summary>
    /// 碱溶解公共评估状态
    /// </summary>
    private void UpdateStatus()
    {
        // If no evaluation object exists, nothing is scored.
        if ((GEvaluation)SingleSceneObject<GEvaluation>.G == null)
            return;

        // The flags latched on this object persist between calls, and they are what the reporting
        // section below reads.
        var evaluation = (GEvaluation)SingleSceneObject<GEvaluation>.G;
        // The blank starts "empty" and is cleared only by finding Cu in it. The three samples
        // start false and are set only by finding Cu. USE_CU_VOLUME therefore needs no Cu in the
        // blank and Cu in each sample flask.
        bool isBlankCuEmpty = true;
        bool isFirstCuEmpty = false,isSecondCuEmpty = false,isThirdCuEmpty = false;
        // The variable names do not follow the flasks one to one. The blank flask's acids go into
        // first*, _1's into second*, _2's into third* and _3's into blank*. The water values go
        // blank into blankDistilledWater, _1 into firstDistilledWater, _2 into
        // secondDistilledWater and _3 into thirdDistilledWater.
        float firstHydrochoricAcid = 0.0f, secondHydrochoricAcid = 0.0f, thirdHydrochoricAcid = 0.0f, blankHydrochoricAcid = 0.0f;
        float firstNitricAcid = 0.0f, secondNitricAcid = 0.0f, thirdNitricAcid = 0.0f, blankNitricAcid = 0.0f;
        // The ratio check needs, for each flask, nonzero HydrochoricAcid equal to NitricAcid, and
        // a DistilledWaterBeaker value equal to both. Blank 5/5/5, _1 4/4/4, _2 3/3/3 and _3 6/6/6
        // pass, but _2 at 4/4/3 fails. The flasks need not match each other. Exact float equality
        // is used, so 4.0 and 4.0001 count as different.
        float firstDistilledWater = 0.0f, secondDistilledWater = 0.0f, thirdDistilledWater = 0.0f,blankDistilledWater = 0.0f;

        // Without GLaboratoryToolInfo every value keeps its default. The blank counts as Cu-free,
        // but no sample counts as having Cu, and all acids stay 0, so neither flag latches and
        // only flags latched earlier are reported.
        if ((GLaboratoryToolInfo)SingleSceneObject<GLaboratoryToolInfo>.G != null)
        {
            // Every solution of every tool is visited. If a tool lists the same solution name
            // twice, the last one's capacity wins.
            var LaboratoryToolInfoList = SingleSceneObject<GLaboratoryToolInfo>.G.GetAllLaboratoryToolInfo();

            foreach (var v in LaboratoryToolInfoList)
            {
                foreach (var k in v.GetAllSolutionInfo())
                {
                    // Logs one line for each solution on each call.
                    Debug.Log($"### AddLaboratoryToolInfo v.name = {v.Name}, k.name = {k.Name}, k.Capacity = {k.Capacity}");
                    // Tool names must match these strings exactly. Any other tool is ignored, and
                    // its acid values stay at 0.
                    switch (v.Name)
                    {
                        case "F.H2.100_blank":
                            if (k.Name == "Cu")
                            {
                                isBlankCuEmpty = false;
                            }                                

                            if (k.Name == "HydrochoricAcid")
                            {
                                // This holds the blank flask's value and pairs with
                                // firstNitricAcid and blankDistilledWater in the ratio check.
                                firstHydrochoricAcid = k.Capacity;
                            }

                            if(k.Name == "NitricAcid")
                            {
                                firstNitricAcid = k.Capacity;
                            }
                            // This bucket is compared with this flask's hydrochloric and nitric
                            // acid values in the ratio check below.
                            if(k.Name == "DistilledWaterBeaker")
                            {
                                blankDistilledWater = k.Capacity;
                            }
                            // break leaves only the switch, so the inner foreach moves on to the
                            // tool's next solution.
                            break;
                        case "F.H2.100_1":
                            if (k.Name == "Cu")
                            {
                                isFirstCuEmpty = true;
                            }

                            if (k.Name == "HydrochoricAcid")
                            {
                                // _1's acids land in the second* variables, and the ratio check
                                // pairs them with firstDistilledWater from this same flask.
                                secondHydrochoricAcid = k.Capacity;
                            }
                            if (k.Name == "NitricAcid")
                            {
                                secondNitricAcid = k.Capacity;
                            }
                            if (k.Name == "DistilledWaterBeaker")
                            {
                                firstDistilledWater = k.Capacity;
                            }
                            break;
                        case "F.H2.100_2":
                            if (k.Name == "Cu")
                            {
                                isSecondCuEmpty = true;
                            }

                            if (k.Name == "HydrochoricAcid")
                            {
                                // _2's acids land in the third* variables, and the ratio check
                                // pairs them with secondDistilledWater from this same flask.
                                thirdHydrochoricAcid = k.Capacity;
                            }
                            if (k.Name == "NitricAcid")
                            {
                                thirdNitricAcid = k.Capacity;
                            }
                            if (k.Name == "DistilledWaterBeaker")
                            {
                                secondDistilledWater = k.Capacity;
                            }
                            break;
                        case "F.H2.100_3":
                            if (k.Name == "Cu")
                            {
                                isThirdCuEmpty = true;
                            }

                            if (k.Name == "HydrochoricAcid")
                            {
                                // _3's acids land in the blank* variables, and the ratio check
                                // pairs them with thirdDistilledWater from this same flask.
                                blankHydrochoricAcid = k.Capacity;
                            }
                            if (k.Name == "NitricAcid")
                            {
                                blankNitricAcid = k.Capacity;
                            }
                            if (k.Name == "DistilledWaterBeaker")
                            {
                                thirdDistilledWater = k.Capacity;
                            }
                            break;
                    }
                }
            }
        }

        // 更新评估标记
        if (isBlankCuEmpty && isFirstCuEmpty && isSecondCuEmpty && isThirdCuEmpty)
            evaluation.USE_CU_VOLUME = true;

        // fix bug 0013540
        if(firstHydrochoricAcid != 0 && 
            secondHydrochoricAcid != 0 &&
            thirdHydrochoricAcid != 0 &&
            blankHydrochoricAcid != 0 &&
            firstHydrochoricAcid == firstNitricAcid &&
            firstNitricAcid == blankDistilledWater &&
            secondHydrochoricAcid == secondNitricAcid &&
            secondNitricAcid == firstDistilledWater &&
            thirdHydrochoricAcid == thirdNitricAcid &&
            thirdNitricAcid == secondDistilledWater &&
            blankHydrochoricAcid == blankNitricAcid &&
            blankNitricAcid == thirdDistilledWater)
        {
            // As with USE_CU_VOLUME, this flag is latched on and not cleared here.
            evaluation.SOLUTION_RATIO = true;
        }
        #region 公共评估信息（必须注释）
        // Every item follows the same pattern: when met, it passes false with its score, and
        // otherwise true with SCORE_NONE. Both branches send the same key, so each item is
        // reported on every call.
        if (evaluation.USE_CU_VOLUME)
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.USECUVOLUME", false, (int)Constant.ScoreType.SCORE_2, 0);
        else
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.USECUVOLUME", true, (int)Constant.ScoreType.SCORE_NONE, 0);

        // ON_HUMEHOOD_SWITCH is latched by BlowerNLampOnCheck, not here, so it reflects whatever
        // toggles ran before this call.
        if (evaluation.ON_HUMEHOOD_SWITCH)
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.HUMEHOODSWITCH", false, (int)Constant.ScoreType.SCORE_5, 0);
        else
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.HUMEHOODSWITCH", true, (int)Constant.ScoreType.SCORE_NONE, 0);

        // SOLUTION_RATIO is worth SCORE_3 and USE_CU_VOLUME SCORE_2, while the hood, temperature,
        // dissolution and filter paper items each pass SCORE_5.
        if (evaluation.SOLUTION_RATIO)
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.SOLUTIONRATIO", false, (int)Constant.ScoreType.SCORE_3, 0);
        else
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.SOLUTIONRATIO", true, (int)Constant.ScoreType.SCORE_NONE, 0);

        // SET_HOTPLATE_TEMPERATURE, CU_DISSOLUTION and USE_FILTER_PAPER are set elsewhere. This
        // method only reports them.
        if (evaluation.SET_HOTPLATE_TEMPERATURE)
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.SETTEMPERATURE", false, (int)Constant.ScoreType.SCORE_5, 0);
        else
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.SETTEMPERATURE", true, (int)Constant.ScoreType.SCORE_NONE, 0);

        if (evaluation.CU_DISSOLUTION)
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.CUDISSOLUTION", false, (int)Constant.ScoreType.SCORE_5, 0);
        else
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.CUDISSOLUTION", true, (int)Constant.ScoreType.SCORE_NONE, 0);

        // The last argument is 0 for every item, and the keys all start with "ANALYSIS.".
        if (evaluation.USE_FILTER_PAPER)
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.USEFILTERPAPER", false, (int)Constant.ScoreType.SCORE_5, 0);
        else
            m_AnalysisSamplesScript.UpdateStatus("ANALYSIS.USEFILTERPAPER", true, (int)Constant.ScoreType.SCORE_NONE, 0);
        #endregion
    }

    #endregion

    #region 镊子手柄的旋转
    /// <summary>
    /// Sets the open pose in a single frame with no animation. The angles are absolute rather than
    /// added, so calling it twice leaves the same pose.
    /// </summary>
    private void TiltTongsHandle()
    {
        // The two halves tilt by the same 2.3 degrees in opposite directions about local Z, so the
        // tongs open symmetrically.
        m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -2.3f));
        // Both handle fields must be assigned, or setting the rotation here throws.
        m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 2.3f));
    }

    private void ResetTongsHandle()
    {
        // Reset writes zero local rotation rather than restoring a saved value, so the handles'
        // resting pose must be identity.
        m_TongsHandleRightObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        // After a reset, a later TiltTongsHandle call gives exactly the same open angles again.
        m_TongsHandleLeftObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
    }
    #endregion




}
#endregion
