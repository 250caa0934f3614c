/*
 * Moves or rotates a target object through a list of waypoints as a chain of coroutines, one step
 * per waypoint. Init, TypeInit and TimeInit fill three parallel arrays: target vectors, step kinds
 * and step durations. Move arms a flag, and Update turns that flag into a DoMove coroutine on the
 * next frame. DoMove hands each index to DoMoveTo or DoRotate. When every index is done, it calls
 * the completion handler, but only if Move was given true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public partial class LocalPositionMoveControl : MonoBehaviour
{
    /// <summary>
    /// Targets in the same order as courseList: local positions for Move steps, Euler angles for
    /// Rotate steps.
    /// </summary>
    Vector3[] waypoints;
    Vector3 currPos;
    private GameObject m_gameObj;

    //IE패턴 변수
    MoveType[] waypointTypes;
    float[] waypointTimes;
    int waypointIndex;

    bool m_Ready = false; //Update함수에서 호출을 위한 Flag변수
    bool m_Callback = false; //callback처리 여부

    float m_TotalTime = 0f;

    float m_LaboratoryScaleFactor = 1;

    float liquid_level, mLevel, liquid_turbulence2;

    private StageManage.ObjectAnimationCompleteHandler m_CompletionHandler;


    // Use this for initialization
    void Start()
    {
        // Takes the x scale of the scene object named "Laboratory"; if no such object exists, Find
        // returns null and this line throws.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Ready)
        {    
            StartCoroutine(DoMove());
            m_Ready = false;
        }         

    }

    /// <summary>
    /// coursList에 포함된 Vector3는 목표 위치이고 m_LaboratoryScaleFactor 값을 곱해주어야 정확한 위치를 얻는다,
    ///Vector3(160f, 40f, 120f) -> Vector3(6400f, 1600f, 4800f)
    /// </summary>
    public void Init(GameObject gameObj, List<Vector3> courseList){
        m_gameObj = gameObj;

        waypoints = new Vector3[courseList.Count];
        for (int i = 0; i < courseList.Count; i++) {
            waypoints.SetValue(courseList[i], i);
        }
    }

    public void TypeInit(List<MoveType> waypointTypeList){
        waypointTypes = new MoveType[waypointTypeList.Count];
        for (int i = 0; i < waypointTypeList.Count; i++) {
            waypointTypes.SetValue(waypointTypeList[i], i);
        }
    }

    public void TimeInit(List<float> waypointTimeList){
        waypointTimes = new float[waypointTimeList.Count];
        for (int i = 0; i < waypointTimeList.Count; i++) {
            waypointTimes.SetValue(waypointTimeList[i], i);
            // The total is never reset, so a second call keeps adding to the earlier sum.
            m_TotalTime += waypointTimeList[i];
        }
    }

    /// <summary>
    /// Before calling this, Init, TypeInit and TimeInit must have been called with at least as many
    /// entries as there are waypoints; if flag is true, SetHandler must also have been called.
    /// </summary>
    public void Move(bool flag)
    {
        m_Ready = true;
        m_Callback = flag;
    }

    public void SetHandler(StageManage.ObjectAnimationCompleteHandler handler) {
        m_CompletionHandler = handler;
    }

    IEnumerator DoMove()
    {
        // The index advances only when a pass leaves the local position unchanged. A Move step
        // therefore repeats until the object already sits on its target. Rotate steps and unknown
        // step kinds never change the position, so they advance after one pass.
        for (waypointIndex = 0; waypointIndex < waypoints.Length; ) {
            currPos = m_gameObj.transform.localPosition;

            //상태에 따른 실행함수 call
            if (waypointTypes[waypointIndex] == MoveType.Move)
            {
                yield return StartCoroutine(DoMoveTo(waypointIndex, waypointTimes[waypointIndex]));
            }
            else if (waypointTypes[waypointIndex] == MoveType.Rotate)
            {
                yield return StartCoroutine(DoRotate(waypointIndex, waypointTimes[waypointIndex]));
            }

            if(Vector3.Distance(m_gameObj.transform.localPosition, currPos) == 0)
                waypointIndex += 1;                
            yield return null;
        }

        if (m_Callback) {
            m_CompletionHandler();
        }
    }

    /// <summary>
    /// Each frame lerps from the current position, not the starting one, so the motion eases out.
    /// On the frame where time/duration reaches 1, the ratio clamps and the object lands exactly on
    /// the waypoint.
    /// </summary>
    IEnumerator DoMoveTo(int waypointIndex, float elapse)
    {

        Debug.LogWarning("<color=blue> ※※※  LocalPositionMoveControl :: DoMoveTo()</color>  ");
        float time = 0;
        while (time <= elapse)
        {
            currPos = m_gameObj.transform.localPosition;
            time += Time.deltaTime;
            m_gameObj.transform.localPosition = Vector3.Lerp(currPos, waypoints[waypointIndex], (time / waypointTimes[waypointIndex]));
            yield return null;
        }        
    }

    IEnumerator DoRotate(int waypointIndex, float elapse)
    {
        float time = 0;

        while (time <= elapse)
        {
            time += Time.deltaTime;
            // Sets world rotation, not local rotation, and treats the waypoint vector as Euler
            // angles.
            m_gameObj.transform.rotation = Quaternion.Lerp(m_gameObj.transform.rotation, Quaternion.Euler(waypoints[waypointIndex]), time / elapse);
            yield return null;
        }
    }
}
