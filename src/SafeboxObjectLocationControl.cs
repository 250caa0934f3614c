/*
 * Records at Start the world position and name of each object in m_ObjectList as parallel arrays.
 * Slot i holds a home position in posList and, in objects, the name of the item currently assigned
 * to it. SetPositionIndex moves a name into a slot, and the Get methods map between slots and
 * names.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public partial class SafeboxObjectLocationControl : SingleSceneObject<SafeboxObjectLocationControl>
{
    public List<Vector3> posList;
    public List<GameObject> m_ObjectList;

    /// <summary>
    /// Name of the item in each slot; an empty entry means the slot is free.
    /// </summary>
    public string[] objects;
    public bool[] checkpoints;

    private float m_LaboratoryScaleFactor;

    void Start()
    {
        m_LaboratoryScaleFactor = GameObject.Find("Laboratory").gameObject.transform.localScale.x;
        Pos_Init();
    }

    void Update()
    {

    }

    #region 오브젝트 위치 초기화

    private void Pos_Init()
    {
        posList = new List<Vector3>();

        objects = new string[m_ObjectList.Count];
        checkpoints = new bool[m_ObjectList.Count];

        for (int i = 0; i < m_ObjectList.Count; i++)
        {
            posList.Add(m_ObjectList[i].transform.position);
            objects[i] = m_ObjectList[i].name;
        }

        //위치 인덱스의 체크 여부 초기화
        checkpoints = Enumerable.Repeat(false, posList.Count).ToArray();
    }
    #endregion

    #region 오브젝트 인덱스 위치 설정 및 검색
    /// <summary>
    /// A name is kept in at most one slot. Example: if "Mask" is in slot 2, SetPositionIndex(5,
    /// "Mask") empties slot 2 and writes slot 5, overwriting whatever name slot 5 held.
    /// </summary>
    public void SetPositionIndex(int index, string m_name)
    {
        if (GetPositionIndex(m_name) > -1)
        {
            objects[GetPositionIndex(m_name)] = string.Empty;
            objects[index] = m_name;
        }
        else
        {
            objects[index] = m_name;
        }
    }

    public string GetPositionName(int index)
    {
        string m_return = string.Empty;
        // An index at or past posList.Count logs an error and returns an empty string.
        if (index >= posList.Count)
        {
            Debug.LogError("인덱스 범위를 벗어났습니다. index= " + index);
            return m_return;
        }

        if (null == objects[index] || objects[index] == string.Empty)
        {
            m_return = string.Empty;
        }
        else
        {
            m_return = objects[index];
        }

        return m_return;
    }

    /// <summary>
    /// Linear scan that returns the first slot holding the name, or -1 when none does.
    /// </summary>
    public int GetPositionIndex(string m_name)
    {
        for (int i = 0; i < posList.Count; i++)
        {
            if (m_name == objects[i])
            {
                return i;
            }
        }

        return -1; //인덱스에 이름이 없다면
    }
    #endregion

}
