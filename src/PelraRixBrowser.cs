/*
 * Toolbar front end that dispatches StoryBrowserID buttons. Panel buttons (hide, show, index,
 * fullscreen) are handled here, and script and playback buttons are forwarded to
 * PelraRixScriptBrowser. m_ShowState tracks whether the toolbar panel is shown, and
 * UpdateShowState makes the SHOW button visible only while the panel is hidden. Other components
 * call UpdateIndexState and UpdateScriptState to mirror their panel states onto button activation.
 * RunPlayActor lets story scripts click, show, enable or activate a button named by its enum text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PelraRixBrowser : SingleSceneObject<PelraRixBrowser>, IRunPlayActor
{
    // 버튼 목록
    public ToolbarButtonControl[]   m_Controls;
    /// <summary>
    /// Raised by OnFullscreen; the listeners are whatever is wired to it.
    /// </summary>
    public UnityEvent m_FullScreenAction;

    // 숨기기 패널.
    public PanelShowHider m_Slider;

    // ShowHide 상태를 가지고 있음.
    public bool             m_ShowState;

    // *. Toolbar Guide 을 위하여 숨기기 기능 확장.
    public bool             m_HideOnStart;

    #region Public Methods

    /// <summary>
    /// Syncs the SHOW button with the serialized m_ShowState first, then applies the optional hide,
    /// whose completion callback syncs the button again.
    /// </summary>
    private void Start()
    {
        // 상태 업데이트
        UpdateShowState();

        // Guide 를 위해서 ... 특정 조건에서는 소스에서 실행 가능하도록 처리.
        // *. Setting..
        if (m_HideOnStart)
            OnHide();
    }

    /// <summary>
    /// Panel buttons are handled here; script and playback buttons are passed on to
    /// PelraRixScriptBrowser when it exists.
    /// </summary>
    public void OnClickButton(StoryBrowserID buttonID)
    { 
        Debug.Log(buttonID.ToString());

        switch(buttonID)
        {
            case StoryBrowserID.HIDE: 
                OnHide();
                break;
            case StoryBrowserID.SHOW:
                OnShow();
                break;
            case StoryBrowserID.INDEX:
                OnIndex();
                break;
            case StoryBrowserID.FULLSCREEN:
                OnFullscreen();
                break;

            // 스턱립트 이벤트를 넘김.
            case StoryBrowserID.SCRIPT:
            // Playback and script IDs are passed on unchanged; if no script browser is present
            // they are dropped.
            case StoryBrowserID.REPLAY:
            case StoryBrowserID.PLAY:
            case StoryBrowserID.STOP:
            case StoryBrowserID.PREVIOUS:
            case StoryBrowserID.NEXT:
                // 컨트롤러가 실제 구현한 객체를 실행시킴
                if(PelraRixScriptBrowser.G)
                    PelraRixScriptBrowser.G.OnClickButton(buttonID);

                break;
        }
    }



    ToolbarButtonControl GetControl(StoryBrowserID storyBrowserID)
    { 
        // Returns the first control with a matching m_ButtonID, or null. UpdateShowState,
        // EnableButton, ActivateButton and RunPlayActor's SHOW use the result directly, so each ID
        // passed to them needs an entry in m_Controls.
        if(m_Controls == null || m_Controls.Length == 0)
            return null;

        foreach(ToolbarButtonControl control in m_Controls)
        { 
            if(control.m_ButtonID == storyBrowserID)
                return control;

        }
        return null;
    }

    public void UpdateShowState()
    {
        // SHOW is active exactly while the panel is hidden: m_ShowState false gives
        // SetActive(true).
        GetControl(StoryBrowserID.SHOW).gameObject.SetActive(!m_ShowState);
    }

    public void OnHide()
    {
        if(!m_Slider)
            return ;

        // The state flips as soon as the slide starts, but the SHOW button is updated only in the
        // completion callback.
        m_ShowState = false;
        m_Slider.StartHide(-1f, () => {
            UpdateShowState();
        });
    }

    public void OnShow()
    {
        if(!m_Slider)
            return ;

        m_ShowState = true;
        m_Slider.StartShow(-1f, () => {
            UpdateShowState();
        });
    }

    public void OnIndex()
    {
        // Toggles using the INDEX button's Activated flag as the current open state: when it is
        // activated the storyline is hidden. GStorylineBrowser sets the flag back through
        // UpdateIndexState.
        if(!GStorylineBrowser.Exist)
            return;

        // 인덱스의 상태 토글..
        GStorylineBrowser.G.ShowHideStoryline(!GetControl( StoryBrowserID.INDEX).Activated );
    }

    public void OnFullscreen()
    { 
        // 이벤트를 날린다.
        m_FullScreenAction.Invoke();
    }
    #endregion

    #region State Update from Other Components

    /// <summary>
    /// Called from GStorylineBrowser's OnHide and OnSHow.
    /// </summary>
    public void UpdateIndexState(bool Opened)
    {
        ActivateButton(StoryBrowserID.INDEX, Opened);
    }
    /// <summary>
    /// Called from PelraRixScriptBrowser's OnHide and OnShow.
    /// </summary>
    public void UpdateScriptState(bool Opened)
    {
        ActivateButton(StoryBrowserID.SCRIPT, Opened);
    }

    #endregion

    #region Extention

    public void EnableButton(StoryBrowserID controlButtonID, bool enableButton)
    {
        var control = GetControl(controlButtonID);
        // Requires a Button component on the control's own GameObject.
        control.GetComponent<Button>().interactable = enableButton;
    }

    public void ActivateButton(StoryBrowserID controlButtonID, bool activateButton)
    {
        var control = GetControl(controlButtonID);
        control.Activated = activateButton;
    }

    public void RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        StoryBrowserID toolbarID;
        try
        {
            // Enum.Parse matches the target text to a member name, so "INDEX" gives
            // StoryBrowserID.INDEX. Unknown or null text throws, and the catch still calls done so
            // the caller is not left waiting.
            toolbarID = (StoryBrowserID)System.Enum.Parse(typeof(StoryBrowserID), playActor.CommandTarget);
        }
        catch (System.Exception)
        {
            Debug.LogWarning("해당 Target을 찾을 수 없습니다. " + playActor.ToLog);
            if (done != null)
                done();
            return;
        }

        switch (playActor.Command)
        {
            case StoryMaker.EActionCommand.ACTION:
                // ACTION behaves exactly like a user click on that button.
                OnClickButton(toolbarID); break;

            case StoryMaker.EActionCommand.SHOW:
                // The first bool parameter decides visibility; ENABLE and ACTIVATE below read the
                // same parameter.
                GetControl(toolbarID).gameObject.SetActive(playActor.BoolParamsAt(0)); break;

            case StoryMaker.EActionCommand.ENABLE:
                EnableButton(toolbarID, playActor.BoolParamsAt(0)); break;

            case StoryMaker.EActionCommand.ACTIVATE:
                ActivateButton(toolbarID, playActor.BoolParamsAt(0)); break;

            case StoryMaker.EActionCommand.HIGHLIGHT:
            case StoryMaker.EActionCommand.SELECT:
            case StoryMaker.EActionCommand.BLINK:
            case StoryMaker.EActionCommand.TRANSFORM:
            case StoryMaker.EActionCommand.TRANSITION:
            case StoryMaker.EActionCommand.CUSTOM:
            default:
                Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
                break;

        }
        // done is called after supported and unsupported commands alike.
        if (done != null)
            done();
    }

    public string GetRunnerName()
    {
        return "StoryBrowser";
    }
    #endregion
}
