/*
 * Base for toolbar panels. When PelraRixToolbar.Exist, enabling or disabling the object reports
 * m_StoryToolbarName to PelraRixToolbar.G as activated or deactivated. It then calls the OnEnabled
 * or OnDisabled hook that subclasses override, and ShowPanel forwards to the overridable
 * StartShowHide.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 툴바에서 선택한 버튼에 대한 Panel에서 참조되는 행위에 대한 정의
/// </summary>
public class StoryToolbarPanelBase : MonoBehaviour {

    public EStoryToolbarID m_StoryToolbarName;
    public EStoryToolbarPanelGroup m_StoryToolbarGroup;

    public virtual void StartShowHide(bool show){}

    protected virtual void OnEnabled(){}
    protected virtual void OnDisabled(){}

    protected void OnEnable()
    {
        if(PelraRixToolbar.Exist)
        {
            PelraRixToolbar.G.ItemActivated(m_StoryToolbarName);
        }
        
        OnEnabled();
    }

    protected void OnDisable()
    {
        if(PelraRixToolbar.Exist)
        {
            PelraRixToolbar.G.ItemDeactivated(m_StoryToolbarName);
        }

        OnDisabled();
    }

    public void ShowPanel(bool show)
    {
        StartShowHide(show);
    }
}
