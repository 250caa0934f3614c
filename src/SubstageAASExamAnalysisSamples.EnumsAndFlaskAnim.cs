/*
 * Runs as a coroutine that moves liquid from a funnel into a flask. The funnel level falls
 * linearly to zero while the flask level rises toward a target, and that target is chosen from how
 * many samples the flask already holds. The flask liquid is tinted according to whether its tool
 * info lists HydrochoricAcid. An optional callback fires once when the funnel is nearly empty, and
 * a second one fires after the full duration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class SubstageAASExamAnalysisSamples : MonoBehaviour {

    enum DISTILLEDWATER_STATE
    {
        NONE            = 0,
        FILLING         = 1,
        FULL            = 2
    }

    enum Spoid_State
    {
        None            = 0,
        First_Press     = 1,
        First_Release   = 2,
        Second_Press    = 3,
    }
    enum ZeroButton_State
    {
        None            = 0,
        Default_Press   = 1,
        On_Dish_Press   = 2,
        On_Cu_Press     = 3,
    }

    /// <summary>
    /// Start this with StartCoroutine. Each frame adds deltaTime to time and lerps both levels with
    /// t = time/totalTime, which Lerp clamps to 1, so the last pass lands exactly on the end
    /// values.
    /// </summary>
    IEnumerator FlaskIsLargeAnim(GameObject funnelGlass, LiquidVolumeFX.LiquidVolume funnelLiquid, GameObject flask, LiquidVolumeFX.LiquidVolume flaskLiquid, 
        float totalTime, Action<GameObject> obiCallback = null, Action<GameObject> callback = null)
    {
        LiquidVolumeFX.LiquidVolume liquid      = funnelGlass.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();

        LiquidVolumeFX.LiquidVolume cuObjLiquid = flask.GetComponentInChildren<LiquidVolumeFX.LiquidVolume>();
        float time= 0;
        float start = liquid.level;
        float end = 0;

        float cu_fCulLevel          = 0;
        float cu_fCulFillToLevel    = 0;
        // The number of samples already dropped into the flask selects the start and target levels
        // below. Any count other than 0, 1 or 2 leaves both at 0, which keeps the flask at level
        // 0.
        int cu_DroneCount =  GatFlaskSampleFallingCount(flask);
        Color hchloricColor            = new Color(0f, 162f / 255f, 219f / 255f, 30f / 255f);
        Color distilledWaterColor   = new Color(0.25098039215686270f, 0.25098039215686270f, 0.25098039215686270f, 15.0f / 255.0f);
        bool containsBool           = false;
        bool OBIsEnd                = false;

        var LaboratoryToolInfo      = SingleSceneObject<GLaboratoryToolInfo>.G.GetLaboratoryToolInfo(flask.name);
        if (LaboratoryToolInfo != null)
        {
            
            List<SolutionInfo> LTIGetAllSolutionInfo =   LaboratoryToolInfo.GetAllSolutionInfo();
            foreach (SolutionInfo element in LTIGetAllSolutionInfo)
            {
                if (element.Name == "HydrochoricAcid")
                {
                    containsBool = true;
                    break;
                }
            }
        }
        // The acid tint wins whenever any listed solution matches the name, and distilled water is
        // the fallback.
        if (containsBool)
        {
            cuObjLiquid.liquidColor1 = hchloricColor;
        }
        else
        {
            cuObjLiquid.liquidColor1 = distilledWaterColor;
        }
        if (cu_DroneCount == 0)
        {
            // The first sample starts from a fixed 0.09, while later ones continue from the
            // flask's current level.
            cu_fCulLevel        = 0.09f;
            cu_fCulFillToLevel  = m_DistilledWaterObiEndLifeSpan;
        }
        else if (cu_DroneCount == 1)
        {
            cu_fCulLevel        = cuObjLiquid.level;
            cu_fCulFillToLevel  = 0.22f;
        }
        else if (cu_DroneCount == 2)
        {
            cu_fCulLevel        = cuObjLiquid.level;
            cu_fCulFillToLevel  = 0.37f;
        }

        while (time <= totalTime)
        {
            time = time + Time.deltaTime;

            liquid.level = Mathf.Lerp(start, end, time/ totalTime);
            // OBIsEnd latches so obiCallback runs only once. For example, from a start level of
            // 0.5 the funnel drops below 0.06 once time/totalTime passes 0.88.
            if (liquid.level < 0.06 && OBIsEnd == false)
            {
                OBIsEnd = true;
                if (obiCallback != null)
                {
                    obiCallback(funnelGlass);
                }
            }
            cuObjLiquid.level = Mathf.Lerp(cu_fCulLevel, cu_fCulFillToLevel, time/ totalTime);
            yield return null;
        }

        // This runs after the loop, once time exceeds totalTime, and receives the flask rather
        // than the funnel.
        if (callback != null)
        {
            callback(flask);
        }
    }
}
