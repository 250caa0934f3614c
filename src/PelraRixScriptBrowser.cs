/*
 * Shows the active story outline's script text and keeps the replay, previous and next buttons in
 * step with it. Awake subscribes to PelraRixManager's outline changes. Start runs one refresh with
 * null, which clears the text and disables the buttons. Each refresh writes the same flags to its
 * own buttons and to the matching toolbar buttons on PelraRixBrowser. Clicks, direct or forwarded
 * by PelraRixBrowser.OnClickButton, call GStoryteller to replay or move between stories, and
 * SCRIPT toggles the panel, whose OnHide and OnShow report back to the toolbar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PelraRixScriptBrowser : SingleSceneObject<PelraRixScriptBrowser>, IRunPlayActor
{    
    [Header("[제어 버튼]")]
    public ToolbarButtonControl m_ReplayStoryButton;
    public ToolbarButtonControl m_PreviousStoryButton;
    public ToolbarButtonControl m_NextStoryButton;
    public ToolbarButtonControl m_PlayStoryButton;
    public ToolbarButtonControl m_StopStoryButton;

    // Panel Control
    public PanelShowHiderControl m_PanelControl;
    /// <summary>
    /// Open state of the script panel; only OnHide and OnShow change it, and the SCRIPT button
    /// toggles from it.
    /// </summary>
    public bool m_ShowState;

    // [보여줄 스크립트]
    [Header("[스크립트]")]
    public Text m_ScriptText;

    // 스크립트를 보여주는 컨트롤
    public ScrollRect m_ScrollRect;

    #region MonoBehaviour Methods

    void Awake()
    {
        // The subscription happens only if the manager exists at Awake; otherwise the browser
        // keeps the state from Start and gets no later updates.
        if(PelraRixManager.Exist)
        {
            PelraRixManager.G.OnStoryOutlineChanged.AddListener(OnStoryOutlineChanged);
        }
    }
    void Start()
    {
        // A null outline counts as invalid, so the initial state is an empty script with replay,
        // previous and next disabled.
        OnStoryOutlineChanged(null);
    }

    #endregion

    private void OnStoryOutlineChanged(StoryMaker.StoryOutline storyOutline)
    {
        // The flags start false so the invalid branch also disables the toolbar buttons further
        // down.
        bool Replay = false;
        bool Previous = false;
        bool Next = false;

        // The outline is invalid when it is missing, has an empty Title, or no storyline is
        // active. HasActiveStoryline is only read once an outline is present. A null Title is not
        // caught here; it reaches the else branch, where Replay becomes false.
        if(storyOutline == null || storyOutline.Title == string.Empty || !PelraRixManager.G.HasActiveStoryline)
        {
            Debug.Log("스크립트 브라우저 - 스토리가 무효화 되었습니다.");

            if(m_ReplayStoryButton)
                m_ReplayStoryButton.GetComponent<Button>().interactable = false;

            if(m_PreviousStoryButton)
                m_PreviousStoryButton.GetComponent<Button>().interactable = false;

            if(m_NextStoryButton)
                m_NextStoryButton.GetComponent<Button>().interactable = false;

            // Clearing the script also scrolls the view back to the top.
            ShowStoryScript(string.Empty);
        }
        else
        {
            Debug.Log("스크립트 브라우저 - [" + storyOutline.Title + "]스토리가 활성화 되었습니다. ");

            // 재생버튼 업데이트
            Replay  = !string.IsNullOrEmpty(storyOutline.Title);

            // [이전/다음] 스토리 존재하면 활성화
            Previous = PelraRixManager.G.ActiveStoryline.HasPreviousStory(storyOutline.Name);
            // Neighbours are looked up by the outline's Name within the active storyline.
            Next = PelraRixManager.G.ActiveStoryline.HasNextStory(storyOutline.Name);

            if(m_ReplayStoryButton)
                m_ReplayStoryButton.GetComponent<Button>().interactable = Replay;
            
            if(m_PreviousStoryButton)
                m_PreviousStoryButton.GetComponent<Button>().interactable = Previous;

            if(m_NextStoryButton)
                m_NextStoryButton.GetComponent<Button>().interactable = Next;

            ShowStoryScript(storyOutline.ScriptText);
        }

        // Toolbar에 상태 업데이트
        if(PelraRixBrowser.Exist)
        {
            // Whatever the branch, the toolbar's REPLAY, PREVIOUS and NEXT buttons end up with the
            // same enabled state as this panel's buttons.
            PelraRixBrowser.G.EnableButton(StoryBrowserID.REPLAY, Replay);
            PelraRixBrowser.G.EnableButton(StoryBrowserID.PREVIOUS, Previous);
            PelraRixBrowser.G.EnableButton(StoryBrowserID.NEXT, Next);
        }
    }

    /// <summary>
    /// 활성화된 스토리라인 재생버튼 클릭
    /// </summary>

    public void OnReplayStory()
    {
        Debug.Log("스크립트 브라우저 - OnReplayStory");
        GStoryteller.G.StoryReplay();
    }

    /// <summary>
    /// 이전 스토리 재생버튼 클릭
    /// </summary>

    public void OnPreviousStory()
    {
        Debug.Log("스크립트 브라우저 - OnPreviousStory");
        GStoryteller.G.StoryPrevious();
    }

    /// <summary>
    /// 다음 스토리 재생 버튼 클릭
    /// </summary>
    public void OnNextStory()
    {
        Debug.Log("스크립트 브라우저 - OnNextStory");
        GStoryteller.G.StoryNext();
    }

    /// <summary>
    /// 출력할 스크립트 설정
    /// </summary>
    /// <param name="script"></param>
    public void ShowStoryScript(string script)
    {
        if(m_ScriptText)
            m_ScriptText.text = script;

        // [추가] 스크롤을 위로 강제 이동시킴.
        if(m_ScrollRect)
            m_ScrollRect.verticalNormalizedPosition = 1f;
    }


    #region Button Control From Toolbar

    public void OnClickButton(StoryBrowserID buttonID)
    { 
        Debug.Log(buttonID.ToString());

        // PLAY and STOP are forwarded by PelraRixBrowser but have no case here, so they do
        // nothing.
        switch(buttonID)
        {
            case StoryBrowserID.REPLAY:
                OnReplayStory();
                break;

            case StoryBrowserID.NEXT:
                OnNextStory();
                break;

            case StoryBrowserID.PREVIOUS:
                OnPreviousStory();
                break;

            case StoryBrowserID.SCRIPT:
                // Toggles from m_ShowState, which only OnHide and OnShow update.
                m_PanelControl.ShowHide(!m_ShowState);
                break;
        }
    }

    public void OnHide()
    {
        m_ShowState = false;

        // Mirrors the panel state onto the toolbar SCRIPT button's activation.
        if(PelraRixBrowser.Exist)
            PelraRixBrowser.G.UpdateScriptState(m_ShowState);
    }

    public void OnShow()
    {
        m_ShowState = true;
        if(PelraRixBrowser.Exist)
            PelraRixBrowser.G.UpdateScriptState(m_ShowState);
    }
    #endregion

    #region Extention

    public void RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        // Every case is empty, so each command is logged as unsupported and then completed.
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

    public string GetRunnerName()
    {
        // Identifier this runner reports to whoever dispatches play actors.
        return "StoryScriptBrowser";
    }
    #endregion
}
