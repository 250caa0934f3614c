/*
 * Shows the active main story's title together with the titles of the main stories before and
 * after it, and drives previous/next navigation through PelraRixManager. Start subscribes to the
 * manager's main-story and story-outline change events, then forces one refresh by calling
 * MainStoryChanged(null). Every refresh ends in UpdateButtonState, which enables an arrow when a
 * neighbouring outline or a neighbouring main story exists in that direction. OnNext and OnPreious
 * step through outlines first and move to another main story only when no outline is left that
 * way. NotifyForNextPlay toggles blinking on the child ImageBlinkers collected in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

// 현재 스테이지를 쉽게 찾아갈 수 있도록 해준다.
// MainStory를 지칭
public class GMainStoryBrowser : SingleSceneObject<GMainStoryBrowser>
{
    #region Public Members
    public TextAlphaAnimator    MainStoryTitle;
    public TextAlphaAnimator    StoryTitle;
    
    public Text                 PrevMainStoryTitle;
    public Text                 NextMainStoryTitle;
    public Button                 PrevMainStoryIndicator;
    public Button                 NextMainStoryIndicator;
    #endregion

    #region Private Members
    /// <summary>
    /// Filled in Start only after the first refresh has run, so it is null before that;
    /// BlinkerEnable treats null or empty as nothing to blink.
    /// </summary>
    private ImageBlinker[] m_Blinkers;
    #endregion

    #region MonoBehaviour Methods
    // Use this for initialization
    void Start()
    {
        // 스토리매니저 확인
        if (!PelraRixManager.Exist)
            return;

        // 이벤트 등록 큐 ( main stroy에 연결... )
        PelraRixManager.G.OnMainStoryChanged.AddListener(MainStoryChanged);
        PelraRixManager.G.OnStoryOutlineChanged.AddListener(OnStoryOutlineChanged);

        // 대주제 변경!
        MainStoryChanged(null);

        // Get Blinkers ..
        m_Blinkers = GetComponentsInChildren<ImageBlinker>();
    }
    #endregion

    #region MainStoryControl
    /// <summary>
    /// The mainStory argument is ignored; the indices are always read back from PelraRixManager, so
    /// passing null from Start works.
    /// </summary>
    void MainStoryChanged(StoryMaker.MainStory mainStory)
    { 
        // 스토리매니저 확인
        if (!PelraRixManager.Exist)
        {
            Debug.LogError("Ooops!!");
            return;
        }

        // 활성화 Story index 확인!
        int activeMainStoryIndex = PelraRixManager.G.ActiveMainStoryIndex;
        // A negative index means no main story is active, so every title and both button states
        // are left as they were.
        if (activeMainStoryIndex < 0)
        {
            Debug.LogWarning("MainStoryControl - UpdateMainStory - CurrentStoryLineIndex invalid " + activeMainStoryIndex);
            return;
        }

        // 스토리라인을 가져온다..
        var current = PelraRixManager.G.MainStoryAt(activeMainStoryIndex);
        // A null neighbour leaves its side's title empty, and a null current story shows a
        // placeholder error text instead of a title.
        var prev = PelraRixManager.G.MainStoryAt(activeMainStoryIndex - 1);
        var next = PelraRixManager.G.MainStoryAt(activeMainStoryIndex + 1);

        // 현재 Main Story
        MainStoryTitle.SetText((current==null) ? "오류확인" : current.Title);
        // Clears the outline title so no title from the previous main story stays on screen.
        StoryTitle.SetText(string.Empty);

        // 이전 및 다음 타이틀
        PrevMainStoryTitle.text = (prev==null) ? string.Empty : prev.Title;
        NextMainStoryTitle.text = (next==null) ? string.Empty : next.Title;

        UpdateButtonState();
    }

    public void OnNextMainStory()
    {
        // Passes a relative offset to the manager: +1 here and -1 in OnPreviousMainStory.
        PelraRixManager.G.MainStoryTo(1);
    }

    public void OnPreviousMainStory()
    {
        PelraRixManager.G.MainStoryTo(-1);
    }

    public void OnNext()
    { 
        if(!PelraRixManager.Exist)
            return;

        // Outline steps take priority. While the current main story still has a later outline,
        // Next only raises ActiveStoryOutlineIndex. Only at its last outline does Next move on to
        // the next main story.
        if(PelraRixManager.G.HasNextStoryOutline)
        {
            PelraRixManager.G.ActiveStoryOutlineIndex += 1;
            return;
        }

        if(PelraRixManager.G.HasNextMainStory)
        {
            PelraRixManager.G.MainStoryTo(1);
            return;
        }

        // Reached only when neither an outline nor a main story follows, so the call only logs.
        Debug.LogWarning("다음 스토리를 찾을 수 없습니다.");
    }

    public void OnPreious()
    { 
        if(!PelraRixManager.Exist)
            return;

        // Mirrors OnNext: an earlier outline is tried before the previous main story.
        if(PelraRixManager.G.HasPreviousStoryOutline)
        {
            PelraRixManager.G.ActiveStoryOutlineIndex -= 1;
            return;
        }

        if(PelraRixManager.G.HasPreviousMainStory)
        {
            PelraRixManager.G.MainStoryTo(-1);
            return;
        }

        Debug.LogWarning("다음 스토리를 찾을 수 없습니다.");
    }


    #endregion

    #region String Outline Control
    public void OnStoryOutlineChanged(StoryMaker.StoryOutline outline)
    { 
        // An outline change can put the browser at an edge, so the arrows are re-evaluated even
        // though no titles change.
        UpdateButtonState();
    }

    public void UpdateButtonState()
    {
        if(!PelraRixManager.Exist)
            return;

        // Both levels count. At the last outline of a middle main story, HasNextStoryOutline is
        // false but HasNextMainStory is true, so Next stays enabled.
        bool hasNextStory = PelraRixManager.G.HasNextStoryOutline || PelraRixManager.G.HasNextMainStory;
        bool hasPrevStory = PelraRixManager.G.HasPreviousStoryOutline || PelraRixManager.G.HasPreviousMainStory;

        PrevMainStoryIndicator.interactable      = hasPrevStory;
        // raycastTarget is switched off together with interactable, so a disabled arrow's image
        // stops catching pointer input.
        PrevMainStoryIndicator.GetComponent<Image>().raycastTarget = hasPrevStory;

        NextMainStoryIndicator.interactable      = hasNextStory;
        NextMainStoryIndicator.GetComponent<Image>().raycastTarget = hasNextStory;
    }

    #endregion

    #region Feedback

    public void NotifyForNextPlay(bool on)
    {
        // Affects only blinkers whose m_BlinkerName equals "NEXT_STORY".
        BlinkerEnable("NEXT_STORY", on);
    }

    void BlinkerEnable(string blinkerName, bool on)
    { 
        if(m_Blinkers == null || m_Blinkers.Length == 0)
            return;

        // A null or empty name works as a wildcard that toggles every collected blinker.
        bool blinkerEmpty = (string.IsNullOrEmpty(blinkerName));

        foreach(var blinker in m_Blinkers)
        { 
            if(blinker.m_BlinkerName == blinkerName || blinkerEmpty)
                blinker.EnableBlink(on);
        }
    }

    #endregion
}
