using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves a fixed set of objects into consecutive slots starting at 43, then moves selected items
/// onto their work positions.
/// </summary>
public class TestResiduesClear : MonoBehaviour
{
    public int m_Count;
    //이동 시킬 물체 하나
    public GameObject[] m_Objectlist;

    //선택 물체
    public GameObject m_Object;

    //이동전 인덱스 번호
    private int[] m_Index;
    public float m_DefaultTransitionTime = 0.5f;
    // Use this for initialization
    void Start()
    {
        // The count is taken once in Start, so objects added to m_Objectlist later are ignored.
        m_Count = m_Objectlist.Length;
        m_Index = new int[m_Count];
    }
    public void Init()
    {
        Init(m_DefaultTransitionTime, null);
    }
    public void Init(float t, UnityAction doneAction)
    {
        // Object i goes to slot 43 + i; its old slot is looked up and cleared before the new one
        // is written, so an object already sitting at 43 + i stays registered there.
        for (int i = 0; i < m_Count; i++)
        {
            //위치 초기화
            m_Objectlist[i].transform.position = SingleSceneObject<ObjectLocationControl>.G.posList[43 + i];
            m_Index[i] = SingleSceneObject<ObjectLocationControl>.G.GetPositionIndex(m_Objectlist[i].name);
            //기존 자리 비우기
            SingleSceneObject<ObjectLocationControl>.G.objects[m_Index[i]] = string.Empty;
            //리스트에 등록
            SingleSceneObject<ObjectLocationControl>.G.objects[43 + i] = m_Objectlist[i].name;
        }

        // Positions are set instantly and t is unused, so doneAction runs at once.
        if (doneAction != null)
        {
            doneAction();
        }
    }
    public void StartObjectMoveTo()
    {
        StartMoveTo(m_DefaultTransitionTime, null);
    }

    public void StartMoveTo(float t, UnityAction doneAction)
    {
        m_Object = SingleSceneObject<FindManager>.G.GetSelectGameObject();
        // Unlisted objects do not move and doneAction is never called.
        switch (m_Object.name)
        {
            case "Beaker1000ml":
                StartCoroutine(MoveTo(m_Object, SingleSceneObject<ObjectLocationControl>.G.posList[17], t, doneAction));
                break;
            case "Dish":
                StartCoroutine(MoveTo(m_Object, SingleSceneObject<ObjectLocationControl>.G.posList[34], t, doneAction));
                break;
            case "Potassium":
                StartCoroutine(MoveTo(m_Object, SingleSceneObject<ObjectLocationControl>.G.posList[20], t, doneAction));
                break;
        }

    }

    IEnumerator MoveTo(GameObject m_obj, Vector3 endPos, float elapse, UnityAction doneAction)
    {
        float ElapsedTime = 0.0f;
        Vector3 startPos = m_obj.transform.position;
        while (ElapsedTime <= elapse)
        {
            // The arc pivots around the midpoint shifted by (1,1,1), so the slerp between the two
            // relative vectors bends the path instead of following a straight line.
            Vector3 center = (startPos + endPos) * 0.5F;
            center -= new Vector3(1.0f, 1.0f, 1.0f);
            Vector3 riseRelCenter = startPos - center;
            Vector3 setRelCenter = endPos - center;

            ElapsedTime += Time.deltaTime;
            // The last frame can push fracComplete past 1, and the final position is not snapped
            // exactly to endPos.
            float fracComplete = ElapsedTime / elapse;
            m_obj.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
            m_obj.transform.position += center;
            yield return null;
        }

        // Each item's source slot is fixed (43, 45 or 44) and matches where Init put it, so it
        // assumes Init ran first.
        switch (m_obj.name)
        {
            case "Beaker1000ml":
                //기존 자리 비우기
                SingleSceneObject<ObjectLocationControl>.G.objects[43] = string.Empty;
                //리스트에 등록
                SingleSceneObject<ObjectLocationControl>.G.objects[17] = m_obj.name;
                break;
            case "Dish":
                //기존 자리 비우기
                SingleSceneObject<ObjectLocationControl>.G.objects[45] = string.Empty;
                //리스트에 등록
                SingleSceneObject<ObjectLocationControl>.G.objects[34] = m_obj.name;
                break;
            case "Potassium":
              
                //기존 자리 비우기
                SingleSceneObject<ObjectLocationControl>.G.objects[44] = string.Empty;
                //리스트에 등록
                SingleSceneObject<ObjectLocationControl>.G.objects[20] = m_obj.name;
                break;
        }

        if (doneAction != null)
        {
            doneAction();
        }
    }
}
