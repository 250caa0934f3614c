/*
 * Holds a solution name fixed at construction and a capacity that stays settable, which
 * LaboratoryToolInfo replaces or adds to when merging.
 */
using UnityEngine;

public class SolutionInfo
{
    private string m_Name;
    private float m_Capacity;

    public SolutionInfo(string name, float capacity)
    {
        m_Name = name;
        m_Capacity = capacity;
    }

    public string Name
    {
        get { return m_Name; }
    }

    public float Capacity
    {
        get { return m_Capacity; }
        set { m_Capacity = value; }
    }

}
