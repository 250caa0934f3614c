/*
 * Keeps the storyline list and the story title in step with PelraRixManager. Storyline changes go
 * to the StoryLineListControl. Outline changes go to SelectStory, which matches the outline Name
 * against the GameObject names of the highlight controls. Showing and hiding go through a
 * PanelShowHider on the same object. OnHide and OnSHow record the state, raise the Unity events
 * and mirror the open state onto PelraRixBrowser's INDEX button. As a play-actor runner it accepts
 * every command, logs it as unsupported and completes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GStorylineBrowser : SingleSceneObject<GStorylineBrowser>, IRunPlayActor
{
    // 스로리라인 구성 툴
    public StoryLineListControl m_StorylineList;

    // 스토리 타이틀
    public TextAlphaAnimator    m_StoryTitle;

    // 스토리라인 열기/닫기 이벤트 발생
    public UnityEvent           m_OnStoryLineHided;
    public UnityEvent           m_OnStoryLineShowed;

    // 보여줘야 할 스토리 
    public string                   m_StoryToTell;

    // *. Hide on Start
    [Header("Optional")]
    public bool                     m_AutoHideOnStart;
    // *. Hide state
    public EShowHide            m_ShowState  = EShowHide.SHOW;
    // *. Hide Time
    [Range(0,1)]
    public float                m_TransitionTime = 0.5f;

    /// <summary>
    /// Matched by GameObject name against the outline Name, so each control's object must be named
    /// after the story it highlights.
    /// </summary>
    [Header("[외부에서 하이라이트시 필요]")]
    public List<StoryLineTitleControl>  m_ItemHighlighting = new List<StoryLineTitleControl>();

    #region MonoBehaviour Methods

    private void Start()
    { 
        // PelraRixManager.G is used here without an Exist check.
        PelraRixManager.G.OnStorylineChanged.AddListener(OnStorylineChanged);
        PelraRixManager.G.OnStoryOutlineChanged.AddListener(SelectStory);
    }

    #endregion

    #region Story Line Control

    // Storyline 이 활성화 되었다.
    private void OnStorylineChanged(StoryMaker.Storyline storyline)
    {
        // Without an assigned list control, storyline changes are ignored.
        if (m_StorylineList)
            m_StorylineList.SetStoryline(storyline, false);
    }


    // 초기 스토리가 Active 되면,..
    public void SelectStory(StoryMaker.StoryOutline storyToTell)
    {
        // *. 동일 스토리 생략
        if(storyToTell != null && m_StoryToTell == storyToTell.Name)
        { 
            // The same outline name arrived again, so nothing is reselected or retitled.
            Debug.Log("스토리라인 브라우저 - 동일한 스토리가 활성되므로 스킵합니다.");
            return;
        }
            
        // *. 스토리 없음. On 중복
        if(storyToTell == null && m_StoryToTell == null)
        { 
            // No story before and none now: only the title is cleared and the highlight loop is
            // skipped.
            Debug.Log("스토리라인 브라우저 - 활성 스토리가 무효화 되었습니다.");
            if(m_StoryTitle)
                m_StoryTitle.SetText(string.Empty);
            return;
        }

        // StoryToTell...
        if(storyToTell != null)
            m_StoryToTell = storyToTell.Name;
        else
            m_StoryToTell = null;

        // The loop stops at the first control whose name matches. When m_StoryToTell is null, no
        // name matches and every control is told to unselect.
        Debug.Log("GStorylineBrowser Select - " + (string.IsNullOrEmpty(m_StoryToTell) ? "NONE" : m_StoryToTell));
        foreach(var control in m_ItemHighlighting)
        {
            // A match can only happen when m_StoryToTell holds storyToTell.Name, so storyToTell is
            // non-null when its Title is read below.
            if(control.gameObject.name == m_StoryToTell)
            {   
                control.OnStorySelected();
                // 스토리의 타이틀 설정
                if(m_StoryTitle)
                    m_StoryTitle.SetText(storyToTell.Title);

                Debug.Log("스토리라인 브라우저 - [" + storyToTell.Title + "]스토리가 활성화되었습니다. ");
                return ;
            }
            else if(m_StoryToTell == null)
            { 
                control.OnStoryUnselected();
            }


        }

        // Reached when no control carries the outline's name, or when the story was cleared; the
        // title is emptied either way.
        if(m_StoryTitle)
            m_StoryTitle.SetText(string.Empty);

        Debug.Log("스토리라인 브라우저 - 활성 스토리가 없습니다.");
    }

    #endregion

    public void ShowHideStoryline(bool showHide)
    {  
        // With no PanelShowHider on this object, the request does nothing.
        if(GetComponent<PanelShowHider>())
            GetComponent<PanelShowHider>().StartShowHide(showHide);

    }

    public void OnHide()
    { 
        // Pushes the panel state to the toolbar: INDEX is deactivated on hide and activated in
        // OnSHow, which PelraRixBrowser.OnIndex reads to decide its next toggle.
        m_ShowState = EShowHide.HIDE;
        m_OnStoryLineHided.Invoke();
        if(PelraRixBrowser.Exist)
            PelraRixBrowser.G.UpdateIndexState(false);
    }

    public void OnSHow()
    { 
        m_ShowState = EShowHide.SHOW;
        m_OnStoryLineShowed.Invoke();
        if(PelraRixBrowser.Exist)
            PelraRixBrowser.G.UpdateIndexState(true);
    }

    #region Extention

    public void RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        // Every case is empty, so each command falls through to the warning below and then
        // completes.
        switch (playActor.Command)
        {
            case StoryMaker.EActionCommand.ACTION:
                break;

            case StoryMaker.EActionCommand.SHOW:
                break;

            case StoryMaker.EActionCommand.ENABLE:
                break;

            case StoryMaker.EActionCommand.ACTIVATE:
                break;

            case StoryMaker.EActionCommand.HIGHLIGHT:

                break;

            case StoryMaker.EActionCommand.SELECT:
                break;

            case StoryMaker.EActionCommand.BLINK:
                break;

            case StoryMaker.EActionCommand.TRANSFORM:
                break;

            case StoryMaker.EActionCommand.TRANSITION:
                break;

            case StoryMaker.EActionCommand.CUSTOM:
                break;
        }
            Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
        if (done != null)
            done();
    }

    /// <summary>
    /// Identifier this runner reports to whoever dispatches play actors.
    /// </summary>
    public string GetRunnerName()
    {
        return "StorylineBrowser";
    }
    #endregion
}
