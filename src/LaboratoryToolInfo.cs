/*
 * Records a scene object, its name and the solutions it holds, merging a repeated solution into
 * the existing entry by name instead of adding a duplicate.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaboratoryToolInfo 
{
    private string m_Name = null;
    private GameObject m_Object = null;
    private List<SolutionInfo> m_SolutionList = new List<SolutionInfo>();

    public LaboratoryToolInfo(GameObject Obj,SolutionInfo item)
    {
        // A null object leaves the name null and the list empty; the given item is not stored.
        if (Obj == null) return;
        m_Name = Obj.name;
        m_Object = Obj;
        m_SolutionList.Add(item);
    }

    public LaboratoryToolInfo(GameObject Obj, List<SolutionInfo> item)
    {
        if (Obj == null) return;
        m_Name = Obj.name;
        m_Object = Obj;
        // The list is always empty at this point, so the caller's list becomes this object's list
        // and later changes are seen by both.
        if (m_SolutionList.Count == 0)
            m_SolutionList = item;
    }

    public string Name
    {
        get { return m_Name; }
        set { m_Name = value; }
    }

    public void SetLaboratoryToolInfo(GameObject Obj,SolutionInfo item)
    {
        Name = Obj.name;
        m_Object = Obj;
        AddSolutionInfo(item);
    }

    public List<SolutionInfo> GetAllSolutionInfo()
    {
        return m_SolutionList;
    }

    public void ClearSolutionInfo()
    {
        m_SolutionList.Clear();
    }

    /// <summary>
    /// Every entry with a matching name is updated: DistilledWater takes the new capacity, others
    /// add it, e.g. 10 plus 5 gives 15; with no match the item is appended.
    /// </summary>
    public void AddSolutionInfo(SolutionInfo item)
    {
        bool isAdd = false;
        foreach(SolutionInfo TempItem in m_SolutionList)
        {
            if(TempItem.Name == item.Name)
            {
                if (TempItem.Name == "DistilledWater")
                {
                    TempItem.Capacity = item.Capacity;
                }
                else
                {
                    TempItem.Capacity += item.Capacity;
                }
                isAdd = true;
            }
        }
        if (!isAdd)
            m_SolutionList.Add(item);
    }
}
