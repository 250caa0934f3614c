/*
 * Moves the object currently selected in FindManager along a curved path to a numbered slot from
 * ObjectLocationControl, but only when that slot is reported empty. StartMoveTo marks the slot
 * taken and records the object's name as soon as the move begins. A per-frame coroutine then
 * slerps the position around an offset centre until the transition time has run out. MoveToCam
 * follows the same arc and adds a GlasswareRotateControl to the object when it arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObjectHierarchyData;
using UnityEngine.Video;
using UnityEngine.Events;

public class ObjectMover : MonoBehaviour
{
    public int m_Count;
    public GameObject[] m_Objectlist;

    public int m_TargetPostion;
    private GameObject m_Object;
    private int[] m_Index;

    private float m_LaboratoryScaleFactor;

    public float m_DefaultTransitionTime = 0.5f;

    private void Start()
    {
        // Find returns null when no object named "Laboratory" exists, so the scene must contain it
        // before Start runs.
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
        // m_Count is taken from the array assigned in the Inspector, so any value typed into it is
        // replaced at Start.
        m_Count = m_Objectlist.Length;
    }

    public void Init(float t, UnityAction doneAction)
    {
        for (int i = 0; i < m_Count; i++)
        {
            
        }

        if (doneAction != null)
            doneAction();
    }

    public void StartObjectMoveTo()
    {
        StartMoveTo(m_DefaultTransitionTime, null);
    }

    public void StartMoveTo(float t, UnityAction doneAction)
    {
        //FindManager클래스에서 선택된 오브젝트를 찾음
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();

        //현재 위치 캡쳐
        var startPos = m_Object.transform.position;

        // If the slot already has a name, nothing moves, nothing is recorded and doneAction is
        // never called.
        if (SingleSceneObject<ObjectLocationControl>.G.GetPositionName(m_TargetPostion) == string.Empty)
        {
            // The coroutine is started before the slot is marked, so the slot counts as taken from
            // this frame on, while the item is still travelling.
            StartCoroutine(MoveTo(m_Object, startPos, SingleSceneObject<ObjectLocationControl>.G.posList[m_TargetPostion], t, doneAction));

            //포지션이 위치했다는 정보를 업데이트
            SingleSceneObject<ObjectLocationControl>.G.checkpoints.SetValue(true, m_TargetPostion);

            SingleSceneObject<ObjectLocationControl>.G.SetPositionIndex(m_TargetPostion, m_Object.name);
        }
    }

    IEnumerator MoveTo(GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0;

        while (ElapsedTime <= elapse)
        {
            // With start (0,0,0) and end (2,0,0), the centre is (1,0,0) minus (1,1,1) = (0,-1,-1),
            // so the offsets are (0,1,1) and (2,1,1). Slerping between them and adding the centre
            // back starts at start and ends at end, bowing the path away from the shifted centre
            // instead of running straight.
            var center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1f, 1f, 1f);
      
            var riseRelCenter = startPos - center;
            var setRelCenter = endPos - center;

            ElapsedTime += Time.deltaTime;

            var fracComplete = ElapsedTime / elapse;
            // Vector3.Slerp clamps the fraction to 0..1, so the last pass, where ElapsedTime has
            // gone past elapse, puts the object exactly on endPos.
            m_obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
            
            //이동
            m_obj.transform.position += center;
           
            yield return null;
        }

        if (doneAction != null)
            doneAction();
    }
    //포석 돌아서 이동
    IEnumerator MoveToCam(GameObject m_obj, Vector3 startPos, Vector3 endPos, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0;

        while (ElapsedTime <= elapse)
        {
            var center = (startPos + endPos) * 0.5f;
            center -= new Vector3(1f, 1f, 1f);

            var riseRelCenter = startPos - center;
            var setRelCenter = endPos - center;

            ElapsedTime += Time.deltaTime;

            var fracComplete = ElapsedTime / elapse;
            m_obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);

            //이동
            m_obj.transform.position += center;

            yield return null;
        }

        // The component is added only after the arc finishes, so the rotation control starts from
        // the end position.
        m_obj.AddComponent<GlasswareRotateControl>();

        if (doneAction != null)
            doneAction();
    }
}
