/*
 * Coroutines that drive the timed animations of the lab scene. They tilt glassware toward the
 * shared endPos angles, slide a miniature door or hood along its local Y axis, and raise beaker
 * liquid levels or turbulence. They also heat the hot plate while dissolving copper pieces, and
 * run the filter-paper folding swap. Each coroutine advances by Time.deltaTime once per frame and,
 * when it finishes, invokes an optional callback so the caller can chain the next step. The
 * hot-plate routine reads the HotPlatePowerOnState flag every frame and writes evaluation flags on
 * the GEvaluation scene object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RootMotion.FinalIK;
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using EPOOutline;
using SWS;


public partial class SubstageAASExamAnalysisSamples : MonoBehaviour
{
    //硝酸溶解銅樣品開始
    private IEnumerator FunnelGlassDumpZero(GameObject obj, System.Action<GameObject> callback)
    {
        float currentTime = 0;

        while (currentTime <= 1.5f)
        {
            currentTime += Time.deltaTime;
            // Each frame lerps from the object's current rotation, not a fixed start, by a growing
            // fraction. The motion eases out and lands exactly on endPos once the fraction reaches
            // 1 at 1.5 s.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), currentTime / 1.5f);
            yield return null;
        }

        if (callback != null)
            callback(obj);
    }
    private IEnumerator FunnelGlassDump(float delayTime, Transform source, System.Action<GameObject> callback)
    {
        float currentTime = 0;
        float totalTime = 1.5f;

        if (delayTime != 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        // The loop length depends on the delay. A delay of 0.5 gives 1.0 s of rotation, and a
        // delay of 2 gives 0.5 s.
        if (delayTime > 1.5f)
        {
            totalTime = delayTime - 1.5f;
        }
        else
            totalTime = 1.5f - delayTime;


        while (currentTime <= totalTime)
        {
            currentTime += Time.deltaTime;
            // The fraction is divided by 1.5 regardless of totalTime, so a run shorter than 1.5 s
            // ends before the fraction reaches 1.
            source.rotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), currentTime / 1.5f);
            yield return null;
        }

        if (callback != null)
            callback(source.gameObject);
    }

    private IEnumerator FlaskDumpZero(GameObject obj, float durationTime, System.Action<GameObject> callback)
    {
        float currentTime = 0f;

        while (currentTime <= durationTime)
        {
            currentTime += Time.deltaTime;
            // The fraction is currentTime / durationTime, so a durationTime of zero gives a
            // division by zero here.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), currentTime / durationTime);
            yield return null;
        }

        if (callback != null)
            callback(obj);
    }

    private IEnumerator FlaskTipOver(float delayTime, Transform source, System.Action<GameObject> callback)
    {
        float currentTime = 0f;

        if (delayTime != 0)
        {
            yield return new WaitForSeconds(delayTime); 
        }

        // The rotation runs for 1.5 s minus the delay. A delay above 1.5 skips the loop, and the
        // callback fires right after the wait.
        while (currentTime <= 1.5f-delayTime)
        {
            currentTime += Time.deltaTime;
            source.localRotation = Quaternion.Lerp(source.rotation, Quaternion.Euler(endPos), currentTime / 1.5f);
            
            yield return null;
        }
        if (callback != null)
            callback(source.gameObject);
    }
    //銅樣品結束-------------------------
    //硝酸溶解開始

    #region 微縮模型門動畫

    private IEnumerator MicroScaleDoorAnimation(float t, bool openClose, GameObject obj, System.Action callback)
    {
        // A negative duration falls back to 1.5 s. A duration of zero skips the loop and snaps
        // straight to the destination height.
        t = t >= 0 ? t : 1.5f;
        Vector3 src = openClose ? m_ClosePosition : m_OpenPosition;
        Vector3 dest = openClose ? m_OpenPosition : m_ClosePosition;

        // If the object is already at the destination, no animation runs, but the state is still
        // stored and the callback still fires.
        if (dest != obj.transform.localPosition)
        {
            yield return null;
            Vector3 _localPosition = obj.transform.localPosition;
            float elasped = 0f;
            while (elasped < t)
            {
                float percent = elasped / t;
                // These steps map progress 0..1 to -90..90 degrees and then to (sin + 1) / 2,
                // which gives an ease-in-out curve. At half the duration, the angle is 0 and the
                // height is exactly midway.
                percent = Mathf.Lerp(-90f, 90f, percent);
                percent = (Mathf.Sin(percent * Mathf.Deg2Rad) + 1) / 2;
                // Only Y is interpolated. X and Z are re-read each frame so that other movement of
                // the object on those axes is kept.
                _localPosition = obj.transform.localPosition;
                Vector3 _leap = Vector3.Lerp(src, dest, percent);
                _localPosition.y = _leap.y;
                obj.transform.localPosition = _localPosition;
                yield return null;
                elasped += Time.deltaTime;
            }
            _localPosition = obj.transform.localPosition;
            // Snapping to dest.y removes any leftover from the last frame, where progress stopped
            // just short of 1.
            _localPosition.y = dest.y;
            obj.transform.localPosition = _localPosition;
        }

        MicroScaleDoorState = openClose;
        if (callback != null)
            callback();
    }
    #endregion

    #region 微縮模型烟罩移動動畫
    /// <summary>
    /// Public overload with the same movement as the Action version, but it notifies through a
    /// UnityEvent so the caller can wire it up in the Inspector.
    /// </summary>
    public IEnumerator MicroScaleDoorAnimation(float t, bool openClose, GameObject obj, UnityEngine.Events.UnityEvent callback)
    {
        t = t >= 0 ? t : 1.5f;
        Vector3 src = openClose ? m_ClosePosition : m_OpenPosition;
        Vector3 dest = openClose ? m_OpenPosition : m_ClosePosition;
        if (dest != obj.transform.localPosition)
        {
            yield return null;
            Vector3 _localPosition = obj.transform.localPosition;
            float elasped = 0f;
            while (elasped < t)
            {
                float percent = elasped / t;
                percent = Mathf.Lerp(-90f, 90f, percent);
                percent = (Mathf.Sin(percent * Mathf.Deg2Rad) + 1) / 2;
                _localPosition = obj.transform.localPosition;
                Vector3 _leap = Vector3.Lerp(src, dest, percent);
                _localPosition.y = _leap.y;
                obj.transform.localPosition = _localPosition;
                yield return null;
                elasped += Time.deltaTime;
            }
            _localPosition = obj.transform.localPosition;
            _localPosition.y = dest.y;
            obj.transform.localPosition = _localPosition;
        }

        MicroScaleDoorState = openClose;
        if (callback != null)
            callback.Invoke();
    }
    #endregion

    #region 微縮模型烟罩排風
    private IEnumerator MicroScaleHoodSwitchRotateDoorAnimation(GameObject obj, float elapse, System.Action<GameObject> callback)
    {
        float currentTime = 0;
        // The hood state is set to true when the rotation starts rather than when it ends.
        HoodSwitchRotateState = true;

        while (currentTime <= elapse)
        {
            currentTime += Time.deltaTime;
            // This is the same ease-out lerp as the glassware tilts, but toward the target angles
            // over the given elapse time.
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(target), currentTime / elapse);
            yield return null;
        }
        if (callback != null)
            callback(obj);
    }
    #endregion

    private IEnumerator CopperNitrateBeaker_ShowLVFX(GameObject beakerObj, GameObject spoidObj, float startValue, float endValue, float totalTime, bool islevel, System.Action<GameObject> callback)
    {
        LiquidVolumeFX.LiquidVolume beakerLVFX = beakerObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        float currentTime = 0;
        float currentLevel = beakerLVFX.level;
        Color surfaceColor1 = new Color(0.4f, 0.6156863f, 0.17254902f, 0.3137255f);
        bool checkHydrochoricAcid = false;
        // The endValue argument is always overwritten. An empty beaker uses the first-fill level
        // and a partly filled one uses the other-fill level.
        if (currentLevel == 0)
        {
            endValue = FIRST_FILL_BEAKER_LEVEL;
        }
        else
            endValue = OTHER_FILL_BEAKER_LEVEL;

        GameObject copperObj = GetCopperObject(beakerObj);
        // Only a beaker holding copper whose spoid reports the "HydrochoricAcid" solution switches
        // its surface color while filling.
        if (copperObj != null && !string.IsNullOrEmpty(GetUseSolutionName(spoidObj)))
        {
            string solutionName = GetUseSolutionName(spoidObj);
            if (solutionName == "HydrochoricAcid")
                checkHydrochoricAcid = true;
        }

        while (currentTime <= totalTime)
        {
            currentTime += Time.deltaTime;
            var value = Mathf.Lerp(startValue, endValue, currentTime / totalTime);
            if (islevel)
            {
                // The added amount is relative to the level read at the start, so repeated fills
                // stack on top of each other.
                beakerLVFX.level = currentLevel + value;
                if (checkHydrochoricAcid)
                    beakerLVFX.liquidColor1 = surfaceColor1;
            }
            else
                beakerLVFX.turbulence2 = value;

            yield return null;
        }

        if (callback != null)
            callback(beakerObj);
    }

    private IEnumerator HotPlateHeatUp(float totalTime, System.Action endCallback)
    {
        float currentTime = 0;
        // Both temperatures come from the UI texts, so those texts must hold numbers for
        // float.Parse to succeed.
        float currentTemperature = float.Parse(m_HotPlateCurrentTemperatureText.text);
        float settingTemperature = float.Parse(m_HotPlateSettingTemperatureText.text);
        Color heatedColor1 = new Color(0.78039217f, 0.7607843f, 0.11764706f, 0.19607843f);
        bool liquidHeated = false;
        List<GameObject> copperObjList = new List<GameObject>();

        // The evaluation flag records whether the set temperature is at least 200.
        if (settingTemperature >= 200f)
        {
            SingleSceneObject<GEvaluation>.G.SET_HOTPLATE_TEMPERATURE = true;
        }
        else
            SingleSceneObject<GEvaluation>.G.SET_HOTPLATE_TEMPERATURE = false;

        while (currentTemperature < settingTemperature && HotPlatePowerOnState)
        {
            currentTime += Time.deltaTime;
            // The temperature rises linearly and reaches the setting after 5 s. With a setting of
            // 200, the display shows 100 at 2.5 s.
            currentTemperature = settingTemperature / 5f * currentTime;
            m_HotPlateCurrentTemperatureText.text = currentTemperature.ToString("N0");

            // This block runs once, half a second into heating. Every vessel on the plate starts
            // to bubble and smoke, copper pieces are gathered for dissolving, and copper-free
            // vessels change color.
            if (!liquidHeated && currentTime > 0.5f)
            {
                liquidHeated = true;
                foreach (GameObject hotPlateObj in m_ObjectOnHotPlateList)
                {
                    LiquidVolumeFX.LiquidVolume objLVFX = hotPlateObj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
                    objLVFX.turbulence2 = 0.3f;
                    objLVFX.smokeEnabled = true;
                    List<GameObject> copperList = GetCopperObjectList(hotPlateObj);
                    if (copperList.Count > 0)
                        copperObjList.AddRange(copperList);
                    else
                        objLVFX.liquidColor1 = heatedColor1;
                }
            }
            yield return null;
        }

        if (HotPlatePowerOnState)
            m_HotPlateCurrentTemperatureText.text = m_HotPlateSettingTemperatureText.text;

        // The shrink continues on the same clock, so the scale starts at currentTime / totalTime.
        // With a totalTime of 10, copper starts at about half size; with a totalTime of 5 or less,
        // it jumps straight to zero below.
        while (currentTime < totalTime && HotPlatePowerOnState)
        {
            currentTime += Time.deltaTime;
            foreach (GameObject copperObj in copperObjList)
            {
                copperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, currentTime / totalTime);
            }
            yield return null;
        }

        if (HotPlatePowerOnState)
        {
            foreach (GameObject copperObj in copperObjList)
            {
                copperObj.transform.localScale = Vector3.zero;
                // The dissolution flag is set only if at least one copper piece was collected.
                SingleSceneObject<GEvaluation>.G.CU_DISSOLUTION = true;
            }
        }

        // Switching the power off during either loop ends the routine early. The heat-up state is
        // then cleared and no end callback is sent.
        if (!HotPlatePowerOnState)
            HotPlateHeatUpStartState = false;

        if (endCallback != null && HotPlatePowerOnState)
            endCallback();
    }

    //硝酸溶解銅樣品結束
    //加熱過濾

    private IEnumerator FilterPaperFoldAnimation(System.Action callback)
    {
        float currentTime = 0;
        float totalTime = 0.75f;
        // Each of the two phases takes 0.75 s. First the full paper shrinks while the half-folded
        // one grows, then the half shrinks while the folded one grows.
        m_FullFilterPaperObj.SetActive(true);
        m_HalfFilterPaperObj.SetActive(true);

        while (currentTime <= totalTime)
        {
            currentTime += Time.deltaTime;
            m_FullFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, currentTime / totalTime);
            m_HalfFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, currentTime / totalTime);
            yield return null;
        }

        m_FullFilterPaperObj.SetActive(false);
        m_FoldFilterPaperObj.SetActive(true);
        currentTime = 0;

        while (currentTime <= totalTime)
        {
            currentTime += Time.deltaTime;
            m_HalfFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, currentTime / totalTime);
            m_FoldFilterPaperObj.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, currentTime / totalTime);
            yield return null;
        }

        m_HalfFilterPaperObj.SetActive(false);
        // Both remaining paper models are hidden at the end, so the callback starts with no paper
        // visible.
        m_FoldFilterPaperObj.SetActive(false);
        if (callback != null)
            callback();
    }

    private IEnumerator FunnelGlassFillTipOver(float delayTime, GameObject obj, System.Action<GameObject> callback)
    {
        float currentTime = 0f;
        LiquidVolumeFX.LiquidVolume objLVFX = obj.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        if (delayTime != 0)
        {
            yield return new WaitForSeconds(delayTime);
        }

        while (currentTime <= 1.5f - delayTime)
        {
            currentTime += Time.deltaTime;
            obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, Quaternion.Euler(endPos), currentTime / 1.5f);
            // The liquid starts rising only after 0.3 s. With no delay it reaches 0.845 at 1.5 s,
            // while a delay of 0.5 ends the loop at 1 s with a level of about 0.56.
            if (currentTime > 0.3)
                objLVFX.level = Mathf.Lerp(0f, 0.845f, currentTime / 1.5f);
            yield return null;
        }

        if (callback != null)
            callback(obj);
    }
}
