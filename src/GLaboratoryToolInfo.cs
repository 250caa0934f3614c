/*
 * Keeps a list of laboratory tools, each with the solutions it holds, keyed by tool name, as a
 * scene singleton. Adding a tool whose name is already listed merges its solutions into the
 * existing entry instead of adding a second one. The combine methods move or copy solutions
 * between entries as liquid passes from one tool to another. Lookups scan the list and take the
 * first entry whose name matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class GLaboratoryToolInfo : SingleSceneObject<GLaboratoryToolInfo>
{
    [Tooltip("도구들의 정보 리스트")]
    [SerializeField] private List<LaboratoryToolInfo> m_LaboratoryToolInfo = new List<LaboratoryToolInfo>();

    /// <summary>
    /// On a name match, item's solutions go into the existing entry, item is emptied and the method
    /// returns early. Because of that return, the full-list log at the end runs only when a new
    /// entry is appended.
    /// </summary>
    public void AddLaboratoryToolInfo(LaboratoryToolInfo item)
    {
        bool isExists = false;
        foreach(var k in m_LaboratoryToolInfo)
        {
            if(k.Name == item.Name)
            {
                isExists = true;
                Debug.LogWarning("실험기구의 Info가 존재합니다.");

                CombineLaboratoryToolInfo(item, k);
                return;
            }
        }

        if(isExists == false)
        {
            m_LaboratoryToolInfo.Add(item);
        }

        AllListItemLog();
    }

    /// <summary>
    /// The GameObject's name is the key. An unlisted tool gets a new entry built from the object
    /// and the one solution, added through the singleton's G instance so it passes the same
    /// duplicate check above.
    /// </summary>
    public void AddLaboratoryToolInfo(GameObject obj, SolutionInfo item)
    {
        foreach (var k in m_LaboratoryToolInfo)
        {
            if (k.Name == obj.name)
            {
                Debug.LogWarning("실험기구의 Info가 존재합니다.");
                
                CombineLaboratoryToolInfo(item, k);
                return;
            }
        }

        LaboratoryToolInfo newInfo = new LaboratoryToolInfo(obj, item);
        GLaboratoryToolInfo.G.AddLaboratoryToolInfo(newInfo);
    }

    /// <summary>
    /// Only the first entry with that name is removed; an unknown name leaves the list unchanged.
    /// </summary>
    public void RemoveLaboratoryToolInfo(string name)
    {
        LaboratoryToolInfo info = GetLaboratoryToolInfo(name);

        if (info != null)
        {
            m_LaboratoryToolInfo.Remove(info);
        }
    }


    public LaboratoryToolInfo GetLaboratoryToolInfo(string name)
    {
        foreach (var k in m_LaboratoryToolInfo)
        {
            if (k.Name == name)
            {
                return k;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller that adds or removes items changes this
    /// registry directly.
    /// </summary>
    public List<LaboratoryToolInfo> GetAllLaboratoryToolInfo()
    {
        return m_LaboratoryToolInfo;
    }

    /// <summary>
    /// This overload moves rather than copies: the source is cleared after the loop, so the
    /// solutions end up only in infoTo.
    /// </summary>
    public void CombineLaboratoryToolInfo(LaboratoryToolInfo infoFrom, LaboratoryToolInfo infoTo)
    {
        foreach(var k in infoFrom.GetAllSolutionInfo())
        {
            infoTo.AddSolutionInfo(k);
        }

        infoFrom.ClearSolutionInfo();
    }

    public void CombineLaboratoryToolInfo(SolutionInfo infoFrom, LaboratoryToolInfo infoTo)
    {
        infoTo.AddSolutionInfo(infoFrom);
    }

    /// <summary>
    /// Unlike the overload above, the source keeps its solutions when both tools are listed. If
    /// only the target is unlisted, it gets a new entry built from the source's solutions. With no
    /// source entry, nothing changes beyond the warnings.
    /// </summary>
    public void CombineLaboratoryToolInfo(GameObject itemFrom, GameObject itemTo)
    {
        LaboratoryToolInfo infoFrom = GetLaboratoryToolInfo(itemFrom.name);
        LaboratoryToolInfo infoTo = GetLaboratoryToolInfo(itemTo.name);

        if (infoFrom != null && infoTo != null)
        {
            foreach (var k in infoFrom.GetAllSolutionInfo())
            {
                infoTo.AddSolutionInfo(k);
            }
        }
        else if(infoFrom != null && infoTo == null)
        {
            LaboratoryToolInfo tmp = new LaboratoryToolInfo(itemTo,infoFrom.GetAllSolutionInfo());
            m_LaboratoryToolInfo.Add(tmp);
        }
        else
        {
            if(infoFrom == null)
            {
                Debug.LogWarning("첫번째 실험기구의 정보가 없습니다.");
            }

            if (infoTo == null)
            {
                Debug.LogWarning("두번째 실험기구의 정보가 없습니다.");
            }
        }

    }

    public void AllListItemLog()
    {
        foreach(var k in m_LaboratoryToolInfo)
        {
            foreach(var v in k.GetAllSolutionInfo())
            {
                Debug.Log("### AddLaboratoryToolInfo v.name = " + k.Name + ", k.name = " +v.Name + ", k.Capacity = " + v.Capacity);
            }
        }
    }
}
