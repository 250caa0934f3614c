/*
 * Moves and rotates a target object through a list of waypoints, and animates liquid levels in lab
 * containers according to the current stage state. Set it up in this order: Init, TypeInit and
 * TimeInit fill three parallel arrays, and SetHandler stores the completion callback. Move then
 * raises a flag, and Update turns that flag into one run of the DoMove coroutine. The liquid
 * methods read and write container values held by the FindManager singleton, branching on
 * StageManage's state. When the waypoint run or a fill ends, the stored completion handler is
 * invoked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class AnimationControl : MonoBehaviour
{
    /// <summary>
    /// Target positions for Move steps, or Euler angles in degrees for Rotate steps, as copied in
    /// by Init.
    /// </summary>
    Vector3[] waypoints;
    Vector3 currPos;
    GameObject m_gameObj;

    /// <summary>
    /// Parallel to waypoints: DoMove reads all three arrays at the same index, so each must be at
    /// least as long as waypoints.
    /// </summary>
    MoveType[] waypointTypes;
    float[] waypointTimes;
    /// <summary>
    /// Used as the loop counter of DoMove; DoMoveTo and DoRotate take a parameter of the same name,
    /// which hides this field inside them.
    /// </summary>
    int waypointIndex = 0;

    /// <summary>
    /// Set by Move and cleared by Update on the frame the coroutine starts, so each Move call
    /// starts at most one run.
    /// </summary>
    bool m_Ready = false;

    /// <summary>
    /// Sum of all step durations passed to TimeInit; it is never reset, so a second TimeInit call
    /// adds to the previous total.
    /// </summary>
    float m_TotalTime;

    /// <summary>
    /// X component of the object named "Laboratory", read once in Start.
    /// </summary>
    float m_LaboratoryScaleFactor;

    /// <summary>
    /// Working copies of the level and turbulence being animated, shared through fields by DoFill
    /// and DoFillOver and written back to the container each frame.
    /// </summary>
    float liquid_level;
    /// <summary>
    /// Level at which the current fill or drain loop stops.
    /// </summary>
    float mLevel;
    float liquid_turbulence2;

    /// <summary>
    /// Replaces any previous waypoint array with a new one sized to courseList; an empty list gives
    /// a run that only calls the completion handler.
    /// </summary>
    public void Init(GameObject gameObj, List<Vector3> courseList)
    {
        m_gameObj = gameObj;

        waypoints = new Vector3[courseList.Count];

        for (int i = 0; i < courseList.Count; i++)
        {
            // Vector3 is a struct, so each position is copied into the array and later changes to
            // the list do not affect it.
            waypoints.SetValue(courseList[i], i);
        }
    }

    public void TypeInit(List<MoveType> waypointTypeList)
    {
        waypointTypes = new MoveType[waypointTypeList.Count];
        for(int i=0; i < waypointTypeList.Count; i++)
        {
            waypointTypes.SetValue(waypointTypeList[i], i);
        }
    }

    /// <summary>
    /// Copies the per-step durations and adds each one to m_TotalTime; for example, times {1, 2.5}
    /// add 3.5.
    /// </summary>
    public void TimeInit(List<float> waypointTimeList)
    {
        waypointTimes = new float[waypointTimeList.Count];
        for (int i = 0; i < waypointTimeList.Count; i++)
        {
            waypointTimes.SetValue(waypointTimeList[i], i);
            m_TotalTime += waypointTimeList[i];
        }
    }

    /// <summary>
    /// Only raises the flag; the motion starts in the next Update, not during this call.
    /// </summary>
    public void Move()
    {
        m_Ready = true;
    }

    void Start()
    {
        // Throws if no active object named "Laboratory" exists when this component starts.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
    }

    void Update()
    {
        // Clearing the flag right after starting keeps later frames from launching overlapping
        // DoMove coroutines.
        if(m_Ready)
        {
            StartCoroutine(DoMove());
            m_Ready = false;
        }
    }

    /// <summary>
    /// Invoked without a null check by DoMove and liquidAnimation, so SetHandler must be called
    /// before either one finishes.
    /// </summary>
    private StageManage.ObjectAnimationCompleteHandler m_CompletionHandler;

    public void SetHandler(StageManage.ObjectAnimationCompleteHandler handler)
    {
        m_CompletionHandler = handler;
    }

    /// <summary>
    /// Runs the steps in order, waiting for each step's coroutine to finish before starting the
    /// next.
    /// </summary>
    IEnumerator DoMove()
    {
        for (waypointIndex = 0; waypointIndex < waypoints.Length; waypointIndex++)
        {
            // Snapshot of the position at the start of each step; DoMoveTo takes its own snapshot
            // every frame.
            currPos = m_gameObj.transform.position;

            if (waypointTypes[waypointIndex] == MoveType.Move)
            {
                yield return StartCoroutine(DoMoveTo(waypointIndex, waypointTimes[waypointIndex]));
            }
            else if (waypointTypes[waypointIndex] == MoveType.Rotate)
            {
                yield return StartCoroutine(DoRotate(waypointIndex, waypointTimes[waypointIndex]));
            }

            // Adds one frame between steps; a step type other than Move or Rotate costs only this
            // frame.
            yield return null;
        }
        // Fires once after the last waypoint, on the frame after that step ends.
        m_CompletionHandler();
        yield break;
    }

    /// <summary>
    /// Each frame it lerps from the object's current position toward the waypoint by ElapsedTime
    /// over the step time, so the object closes in faster as time runs out.
    /// </summary>
    IEnumerator DoMoveTo(int waypointIndex, float elapse)
    {
        float ElapsedTime = 0.0f;

        while (ElapsedTime <= elapse)
        {
            currPos = m_gameObj.transform.position;

            ElapsedTime += Time.deltaTime;
            // Vector3.Lerp clamps t to 1, so the object lands exactly on the waypoint on the frame
            // ElapsedTime passes the step time. With a time of 0, t is ElapsedTime/0, which is
            // infinite and clamps to 1, so the object snaps in one frame. For a 2 s step at 60
            // fps, the first frame moves about 0.8% of the remaining distance.
            m_gameObj.transform.position = Vector3.Lerp(currPos, waypoints[waypointIndex], ElapsedTime / waypointTimes[waypointIndex]);

            yield return null;
        }
    }

    /// <summary>
    /// Same time scheme as DoMoveTo, but it lerps the rotation toward the waypoint read as Euler
    /// angles, starting each frame from the current rotation; Quaternion.Lerp also clamps t to 1.
    /// </summary>
    IEnumerator DoRotate(int waypointIndex, float elapse)
    {
        float ElapsedTime = 0.0f;

        while (ElapsedTime <= elapse)
        {
            ElapsedTime += Time.deltaTime;
            m_gameObj.transform.rotation = Quaternion.Lerp(m_gameObj.transform.rotation, Quaternion.Euler(waypoints[waypointIndex]), ElapsedTime / elapse); // 변경 후 각도 / 기존 시간
            yield return null;
        }
    }

    /// <summary>
    /// The object is activated before its LiquidFlow component is fetched and initialised; this
    /// path does not call the completion handler.
    /// </summary>
    public void animationLiquidFlow(GameObject obj, float startLifeSpan, float endLifeSpan, float duration)
    {
        obj.SetActive(true);

        LiquidFlow lf = obj.GetComponent<LiquidFlow>();
        lf.Init(startLifeSpan, endLifeSpan, duration);
        lf.Show();
    }

    /// <summary>
    /// Returns at once; the completion handler runs when liquidAnimation ends.
    /// </summary>
    public void animationLiquidVolume(GameObject obj, float duration)
    {
        StartCoroutine(liquidAnimation(obj, duration));
    }

    /// <summary>
    /// The FillSpoidClick_100mg state takes the draining path (DoFillOver); every other state takes
    /// the filling path (DoFill).
    /// </summary>
    IEnumerator liquidAnimation(GameObject mObj, float duration)
    {
        if (SingleSceneObject<StageManage>.G.state == StageManage.StageState.FillSpoidClick_100mg) // 피펫으로 50mg 채운 후
        {
            yield return StartCoroutine(DoFillOver(mObj, duration));
        }
        else
        {
            yield return StartCoroutine(DoFill(mObj, duration));
        }

        // Waits one extra frame after the fill before reporting completion.
        yield return null;
        m_CompletionHandler();

    }

    #region Level Animation

    // 100ml 항습기 물 채우기
    IEnumerator DoFill(GameObject mObj, float elapse)
    {
        // ElapsedTime only advances once per outer pass, so the level animation below is paced by
        // frames, not by elapse.
        float ElapsedTime = 0.0f;
        // Loads the start level, target level and turbulence from FindManager, chosen by object
        // name and, for some objects, by stage state. If no case matches, the values left by the
        // previous fill are kept.
        switch (mObj.name)
        {
            case "Flask_1000ml":
                switch (SingleSceneObject<StageManage>.G.state)
                {
                    // 항습기에 100ml 컵 들고 물 받기
                    case StageManage.StageState.H20OpenerClick:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.flask_liquid_1000ml_under;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.turbulence2;
                        break;

                    // 피펫으로 물 추가로 받기
                    case StageManage.StageState.FillH20SpoidClick:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.flask_liquid_1000ml; ;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.turbulence2;
                        break;
                }
                break;

            case "MeasuringCylinder":
                switch (SingleSceneObject<StageManage>.G.state)
                {
                    // 항습기에 100ml 물 받기
                    case StageManage.StageState.Flask1000Click_100mg:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.cylinder_liquid_100ml_over;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.turbulence2;
                        break;

                    // 피펫으로 100mg 물 받기
                    case StageManage.StageState.EmptySpoidClick_100mg:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.cylinder_liquid_100ml;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.turbulence2;
                        break;
                }
                break;

            case "Beaker_1000ml":
                // 피펫으로 100mg까지 조심히 넣기
                if (SingleSceneObject<StageManage>.G.state == StageManage.StageState.Beaker1000Click_100mg)
                {
                    liquid_level = SingleSceneObject<FindManager>.G.liquid_Beaker_1000ml.level;
                    mLevel = SingleSceneObject<FindManager>.G.beaker_liquid_1000ml;
                    liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Beaker_1000ml.turbulence2;
                }

                break;

            // These two beakers take their targets without checking the stage state.
            case "Beaker_500ml_2":
                liquid_level = SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_2.level;
                mLevel = SingleSceneObject<FindManager>.G.beaker_liquid_500ml_225ml;
                liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_2.turbulence2;
                break;

            case "Beaker_500ml_3":
                liquid_level = SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_3.level;
                mLevel = SingleSceneObject<FindManager>.G.beaker_liquid_500ml_100ml;
                liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_3.turbulence2;
                break;

            case "Flask_500ml":
                switch (SingleSceneObject<StageManage>.G.state)
                {
                    // 플라스크에 질산규소 추가
                    case StageManage.StageState.H20Opener_OnHood1_Click:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Flask_500ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.flask_liquid_500ml;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Flask_500ml.turbulence2;
                        break;

                    // 질산바나듐 225ml 추가
                    case StageManage.StageState.OnMetaVanadate_NitricAcid_Beaker_Click:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Flask_500ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.flask_liquid_500ml_225ml;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Flask_500ml.turbulence2;
                        break;

                    // 몰리브덴산암모늄 100ml 추가
                    case StageManage.StageState.OnMolybdate_Beaker_Click:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Flask_500ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.flask_liquid_500ml_325ml;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Flask_500ml.turbulence2;
                        break;
                }
                break;
        }

        // Once the inner loop has reached the target, the outer loop adds Time.deltaTime again and
        // again within the same frame until elapse is passed, so elapse does not stretch the
        // animation.
        while (ElapsedTime < elapse)
        {
            ElapsedTime += Time.deltaTime;

            // Raises the level by a per-state step once per frame until it reaches mLevel. For
            // example, at the H20OpenerClick step of 0.002, going from 0.30 to 0.50 takes 100
            // frames. The step is chosen by the stage state, not by the object.
            while (liquid_level < mLevel)
            {
                switch (SingleSceneObject<StageManage>.G.state)
                {
                    // 100ml 컵까지만 물 받기
                    case StageManage.StageState.H20OpenerClick:
                        liquid_level += 0.002f;
                        liquid_turbulence2 -= 0.005f;
                        break;

                    //  피펫으로 2ml씩 추가로 물 받기
                    case StageManage.StageState.FillH20SpoidClick:
                        liquid_level += 0.0005f;
                        liquid_turbulence2 -= 0.005f;
                        break;

                    // 항습기에 100ml 만들기
                    case StageManage.StageState.Flask1000Click_100mg:
                        liquid_level += 0.002f;
                        liquid_turbulence2 -= 0.001f;
                        break;

                    // 피펫으로 100ml 만들기
                    case StageManage.StageState.Beaker1000Click_100mg:
                        liquid_level += 0.001f;
                        liquid_turbulence2 -= 0.001f;
                        // While the beaker fills, the cylinder is drained by the same amount each
                        // frame, so the liquid appears to pass from one to the other.
                        SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level -= 0.001f;
                        break;

                    case StageManage.StageState.H20Opener_OnHood1_Click:
                        liquid_level += 0.002f;
                        liquid_turbulence2 -= 0.005f;
                        break;

                    // 검액에 질산바나듐 추가
                    case StageManage.StageState.NitricAcid_Sample_Fill:
                        // Each channel is a byte value divided by 255f so it falls in Unity's 0 to
                        // 1 color range; the color is reassigned on every frame of the loop.
                        SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_2.liquidColor1 = new Color(255 / 255f, 255 / 255f, 0 / 255f, 15 / 255f);
                        liquid_level += 0.001f;
                        liquid_turbulence2 -= 0.001f;
                        break;

                    // 650ml 플라스크에 질산바나듐 20ml, 질산암모늄 100ml 넣기
                    case StageManage.StageState.OnMetaVanadate_NitricAcid_Beaker_Click:
                        SingleSceneObject<FindManager>.G.liquid_Flask_500ml.liquidColor1 = new Color(255 / 255f, 255 / 255f, 0 / 255f, 15 / 255f);
                        liquid_level += 0.002f;
                        liquid_turbulence2 -= 0.001f;
                        break;

                    case StageManage.StageState.OnMolybdate_Beaker_Click:
                        SingleSceneObject<FindManager>.G.liquid_Flask_500ml.liquidColor1 = new Color(255 / 255f, 255 / 255f, 18 / 255f, 25 / 255f);
                        liquid_level += 0.002f;
                        liquid_turbulence2 -= 0.001f;
                        break;
                }

                // The working copies are written back to the object's own liquid each frame so the
                // rendered level and turbulence follow the animation.
                switch (mObj.name)
                {
                    case "Flask_1000ml":
                        SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.turbulence2 = liquid_turbulence2;
                        break;

                    case "MeasuringCylinder":
                        SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.turbulence2 = liquid_turbulence2;
                        break;

                    case "Beaker_1000ml":
                        SingleSceneObject<FindManager>.G.liquid_Beaker_1000ml.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Beaker_1000ml.turbulence2 = liquid_turbulence2;
                        break;

                    case "Beaker_500ml_2":
                        SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_2.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_2.turbulence2 = liquid_turbulence2;
                        break;

                    case "Beaker_500ml_3":
                        SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_3.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_3.turbulence2 = liquid_turbulence2;
                        break;

                    case "Flask_500ml":
                        SingleSceneObject<FindManager>.G.liquid_Flask_500ml.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Flask_500ml.turbulence2 = liquid_turbulence2;
                        break;
                }
                yield return null;
            }
        }

        // These checks run after every fill, whatever object was animated, and compare
        // FindManager's current levels with their thresholds. The stage only advances when the
        // state is the one named in each check.
        if ((SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level >= SingleSceneObject<FindManager>.G.cylinder_liquid_100ml_over))
        {
            // 항습기에 100ml 만들 때 80mg 까지 채워지면 100mg 로 만들기
            SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.level = SingleSceneObject<FindManager>.G.flask_liquid_1000ml_100ml;

            if (SingleSceneObject<StageManage>.G.state == StageManage.StageState.Flask1000Click_100mg)
            {
                SingleSceneObject<StageManage>.G.state = StageManage.StageState.OverMassCylinder100Click_100mg;
            }
        }

        // 500ml 피펫으로 1000mg 까지 채워지면 다시 나머지 물 채우기
        if ((SingleSceneObject<FindManager>.G.liquid_Beaker_1000ml.level >= SingleSceneObject<FindManager>.G.beaker_liquid_1000ml))
        {
            // Sets the cylinder's level to a fixed value once the 1000 ml beaker reaches its
            // target.
            SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level = 0.47f;

            if (SingleSceneObject<StageManage>.G.state == StageManage.StageState.Beaker1000Click_100mg)
            {
                SingleSceneObject<StageManage>.G.state = StageManage.StageState.Cylinder100Return_100mg;
            }
        }

        // The two Flask_500ml thresholds are checked separately, so reaching the 325 ml level
        // clears both source beakers.
        if ((SingleSceneObject<FindManager>.G.liquid_Flask_500ml.level >= SingleSceneObject<FindManager>.G.flask_liquid_500ml_225ml))
        {
            // 질산바나듐 20ml 채워지면 비커 안 보이게 하기
            SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_2.level = 0.0f;
        }

        if ((SingleSceneObject<FindManager>.G.liquid_Flask_500ml.level >= SingleSceneObject<FindManager>.G.flask_liquid_500ml_325ml))
        {
            // 질산암모늄 100ml 채워지면 비커 안 보이게 하기
            SingleSceneObject<FindManager>.G.liquid_Beaker_500ml_3.level = 0.0f;
        }
    }

    IEnumerator DoFillOver(GameObject mObj, float elapse)
    {
        // Mirror of DoFill for draining: it handles only MeasuringCylinder and lowers the level
        // instead of raising it.
        float ElapsedTime = 0.0f;
        switch (mObj.name)
        {
            case "MeasuringCylinder":
                switch (SingleSceneObject<StageManage>.G.state)
                {
                    // 끝판왕 100ml, 플라스크에 100ml 넣기 연출 추가
                    case StageManage.StageState.Flask1000Click_100mg: // 피펫으로 50mg 채운 후
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.cylinder_liquid_100ml_over;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.turbulence2;
                        break;

                    // 100ml 끝판왕
                    case StageManage.StageState.FillSpoidClick_100mg:
                        liquid_level = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level;
                        mLevel = SingleSceneObject<FindManager>.G.cylinder_liquid_100ml;
                        liquid_turbulence2 = SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.turbulence2;
                        break;
                }
                break;
        }

        // 항습기, 100ml 실린더 비워지기 애니메이션
        while (ElapsedTime < elapse)
        {

            ElapsedTime += Time.deltaTime;

            // The level drops by 0.001 per frame only in FillSpoidClick_100mg, which is the one
            // state liquidAnimation routes here; the loop ends once the level is at or below
            // mLevel.
            while (liquid_level > mLevel)
            {
                switch (SingleSceneObject<StageManage>.G.state)
                {
                    case StageManage.StageState.FillSpoidClick_100mg: // 피펫으로 100mg 채운 후
                        liquid_level -= 0.001f;
                        liquid_turbulence2 -= 0.001f;
                        break;
                }

                switch (mObj.name)
                {
                    case "MeasuringCylinder":
                        SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level = liquid_level;
                        SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.turbulence2 = liquid_turbulence2;
                        break;
                }
                yield return null;
            }
        }

        // 100ml 실린더는 100mg 로 맞추기
        if (SingleSceneObject<FindManager>.G.liquid_Cylinder_100ml.level >= SingleSceneObject<FindManager>.G.cylinder_liquid_100ml_over)
        {
            // Same threshold check as at the end of DoFill: it sets the 1000 ml flask to its 100
            // ml level and advances the stage only from Flask1000Click_100mg.
            SingleSceneObject<FindManager>.G.liquid_Flask_1000ml.level = SingleSceneObject<FindManager>.G.flask_liquid_1000ml_100ml;

            if (SingleSceneObject<StageManage>.G.state == StageManage.StageState.Flask1000Click_100mg)
            {
                SingleSceneObject<StageManage>.G.state = StageManage.StageState.OverMassCylinder100Click_100mg;
            }
        }
        // Ends the coroutine; liquidAnimation then waits a frame and calls the completion handler.
        yield break;
    }
    #endregion
}
