/*
 * Holds the current selection chain of story type, content story, main story, storyline and story
 * outline, and loads each level from JSON text assets under Resources. Each level's setter resets
 * the level below it. A new content story sets the main story index to -1, a new main story loads
 * its storyline, and a new storyline sets the outline index to -1. Main story, storyline and
 * outline changes are published through UnityEvents only while playing, which is how GStoryteller
 * hears of them. Content stories are cached per story type after a successful load, and a missing
 * file yields a freshly created placeholder.
 */
using StoryMaker;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// 메인 스토리를 변경하면 스토리라인 정보가 변경된다.
/// </summary>
public class MainStoryChangeEvent : UnityEvent<MainStory>
{
}

/// <summary>
/// 스토리라인이 바뀌면 스토리라인에 포함된 전체 스토리라인을 포함하여
/// 상세스토리라인을 선택하게 된다.
/// </summary>
public class StorylineChangeEvent : UnityEvent<Storyline>
{
}

public class StoryOutlineChangeEvent : UnityEvent<StoryOutline>
{
}

public class PelraRixManager : SingleSceneObject<PelraRixManager>
{
    /// <summary>
    /// Indexed by the StoryType integer value, so the order must follow that enum; StoryName and
    /// the loaders read it with (int)storyType.
    /// </summary>
    private static string[] m_FixedStoryNames = new string[]
    {
        "Tutorials",
        "UV-VIS_Basics",
        "UV-VIS_Exercise",
        "UV-VIS_Practice",
        "FT-IR_Basics",
        "FT-IR_Exercise",
        "FT-IR_Practice",
        "AAS_Basics",
        "AAS_Exercise",
        "AAS_Practice"
    };

    /// <summary>
    /// Indexed by the DeviceType integer value; the first entry is empty.
    /// </summary>
    private static string[] m_FixedDeviceTypes = new string[] {
        string.Empty,
        "UV-VIS",
        "FT-IR",
        "AAS"
    };

    /// <summary>
    /// Types below TURORIAL, or at or above LENGTH, give an empty string instead of indexing past
    /// the array.
    /// </summary>
    public static string StoryName(StoryType storyType)
    {
        if (storyType < StoryType.TURORIAL || storyType >= StoryType.LENGTH)
        {
            return string.Empty;
        }

        return m_FixedStoryNames[(int)storyType];
    }

    /// <summary>
    /// Out-of-range device types give an empty string.
    /// </summary>
    public static string DeviceName(DeviceType deviceType)
    {
        if (deviceType < DeviceType.NONE || deviceType >= DeviceType.LENGTH)
        {
            return string.Empty;
        }

        return m_FixedDeviceTypes[(int)deviceType];
    }

    public bool IsValidStoryType
    {
        get
        {
            // This excludes NONE; StoryName instead accepts TURORIAL and up, so NONE's value
            // decides whether it passes there.
            return (m_StoryType > StoryType.NONE && m_StoryType < StoryType.LENGTH);
        }
    }

    /// <summary>
    /// Same range as IsValidStoryType, but for any given type: NONE and LENGTH are both excluded.
    /// </summary>
    public bool IsValidStory(StoryType t)
    {
        return (t > StoryType.NONE && t < StoryType.LENGTH);
    }

    /* 주 스토리라인 정보 */
    [Header("[컨텐츠 스토리]")]
    [ReadOnly]
    public DeviceType m_DeviceType;

    [SerializeField]
    /* 스토리 기본 정보 */
    private ContentStory m_ContentStory;

    /// <summary>
    /// An index of -1 means no main story is selected; the range attribute only limits editing in
    /// the inspector.
    /// </summary>
    [Header("[메인스토리 정보]")]
    [Range(-1, 20)]
    [SerializeField]
    private int m_MainStoryIndex = -1;

    [ReadOnly]
    public string m_MainStoryName;

    [SerializeField]
    [ReadOnly]
    private MainStory m_MainStory;

    [Header("[스토리라인 정보]")]
    [ReadOnly]
    public bool m_StorylineConnected;

    [ReadOnly]
    public string m_StorylineBrief;
    [SerializeField]
    private Storyline m_Storyline;

    [Header("[스토리 Outline 정보]")]
    [ReadOnly]
    [SerializeField]
    private string m_StoryOutlineName;
    [ReadOnly]
    [SerializeField]
    private int m_StoryOutlineIndex;
    [SerializeField]
    [ReadOnly]
    private StoryOutline m_StoryOutline;

    [Header("[에디터 조작플래그]")]
    public bool m_LockStorageSave = true;
    public bool m_UseCacheContent = true;

    /* Editor 에서 스토리를 선택한다. */
    [SerializeField]
    private StoryType m_StoryType = StoryType.NONE;

    /* 이벤트 정의 */
    public MainStoryChangeEvent OnMainStoryChanged = new MainStoryChangeEvent();
    public StorylineChangeEvent OnStorylineChanged = new StorylineChangeEvent();
    public StoryOutlineChangeEvent OnStoryOutlineChanged = new StoryOutlineChangeEvent();

    /// <summary>
    /// Shadow copies of the last applied type and indices. The setters compare against these rather
    /// than the serialized fields, so an inspector edit to a serialized field still counts as a
    /// change when OnValidate pushes it.
    /// </summary>
    private StoryType _StoryType;
    /// <summary>
    /// Editor 에서 선택한 스토리의 스토리 정보
    /// </summary>
    private StoryMaker.SpectroscopicAnalysisContent m_SpectroscopicAnalysisContentCache = new StoryMaker.SpectroscopicAnalysisContent();

    private int _MainStory;
    private int _StoryOutline;

    /// <summary>
    /// Makes InitData run once per instance, so a second call cannot wipe an established selection.
    /// </summary>
    private bool _didInit;

    void Awake()
    {
        InitData();
    }

    /// <summary>
    /// Runs only in edit mode. It pushes inspector values through the setters so the derived fields
    /// refresh; events stay silent because Application.isPlaying is false.
    /// </summary>
    void OnValidate()
    {
        if (Application.isPlaying)
        {
            return;
        }

        ActiveContentStoryType = m_StoryType;
        ActiveMainStoryIndex = m_MainStoryIndex;
        ActiveStoryOutlineIndex = m_StoryOutlineIndex;
    }

    /// <summary>
    /// Writes the fields directly rather than through the setters, so no events fire and nothing is
    /// loaded.
    /// </summary>
    public void InitData()
    {
        if (_didInit)
        {
            return;
        }

        m_StoryType = StoryType.NONE;
        m_DeviceType = DeviceType.NONE;
        m_ContentStory = null;
        m_MainStory = null;
        m_MainStoryIndex = -1;
        m_Storyline = null;

        _StoryType = StoryType.NONE;
        _MainStory = -1;
        _StoryOutline = -1;

        _didInit = true;
    }

    /// <summary>
    /// 메인스크립트를 읽습니다.
    /// 해당 메소드가 실행 또는 m_StoryType 값 변경 시
    /// m_ContentStory 값이 변경됩니다.
    /// </summary>
    public void LoadMainStory()
    {
        StoryType t = m_StoryType;
        Debug.Log("LoadMainStory " + t);
        if (!IsValidStory(t))
        {
            Debug.LogError("스토리 타입이 설정되어 있지 않습니다.");
            // Clearing the content story also sets the main story index to -1 through the setter
            // cascade.
            ActiveContentStory = null;
            return;
        }

        ContentStory contentStory = LoadContentStory(t);
        if (contentStory == null)
        {
            /* 스토리 정보가 없을 때 새로 만든다 */
            Debug.LogWarning("저장된 정보가 없어 신규 생성합니다.");
            // This placeholder has no main stories and is not put in the cache.
            contentStory = new ContentStory(m_FixedStoryNames[(int)t], "신규생성");
        }

        ActiveContentStory = contentStory;
    }

    public ContentStory LoadContentStory(StoryType storyType)
    {
        if (!IsValidStory(storyType))
        {
            return null;
        }

        // Only a successful load is cached, so a missing file is tried again on the next request.
        ContentStory contentStory = ContentStory.LoadStory(m_FixedStoryNames[(int)storyType]);
        if (contentStory != null)
        {
            SetContentStoryToCache(contentStory, storyType);
        }

        return contentStory;
    }

    [ContextMenu("메인스토리(ContentStory) 저장하기")]
    public void SaveMainStory()
    {
        // Saving is refused while m_LockStorageSave is set, which is its default.
        if (m_LockStorageSave)
        {
            Debug.LogError("스토리 정보 쓰기가 잠겨 있습니다. Lock Storage Save 필드를 해제하세요.");
            return;
        }

        if (!IsValidStoryType)
        {
            Debug.LogError("스토리 정보가 설정되어 있지 않습니다.");
            return;
        }

        // On failure the current content story is written to the cache, so later reads return the
        // in-memory version.
        if (!ContentStory.SaveStory(m_ContentStory))
        {
            SetContentStoryToCache(m_ContentStory, m_StoryType);
            Debug.LogError("컨텐츠 저장에 실패하였습니다.");
        }
        else
        {
            Debug.Log(m_ContentStory.Title + "을 저장하였습니다.");
        }
    }

    public void LoadStoryLine()
    {
        ActiveStoryline = LoadStoryline(m_MainStory.Name);
    }

    /// <summary>
    /// The folder comes from m_StoryType through the name table, so the type must be set and in
    /// range before a main story is chosen.
    /// </summary>
    private Storyline LoadStoryline(string storylineName)
    {
        Debug.Log("LoadStoryLine " + storylineName);
        // m_StorylineConnected ends up true only when a saved storyline was found.
        m_StorylineConnected = true;
        Storyline storyline = Storyline.LoadStory(storylineName, m_FixedStoryNames[(int)m_StoryType]);
        if (storyline == null)
        {
            m_StorylineConnected = false;
            Debug.LogWarning("저장된 스토리 라인 정보가 없어 신규 생성합니다.");
            storyline = new Storyline(storylineName, m_MainStory.Title);
        }
        else
        {
            // A storyline whose stories lacked content names is repaired in memory by
            // StorylineValidate and then passed to Save.
            if (!storyline.StorylineValidate())
            {
                storyline.Save(m_FixedStoryNames[(int)m_StoryType]);
            }
        }

        return storyline;
    }

    /// <summary>
    /// Uses m_StoryType as the folder key, so it needs a valid type.
    /// </summary>
    [ContextMenu("스토리라인(Storyline) 저장하기")]
    public void SaveStoryLine()
    {
        if (m_LockStorageSave)
        {
            Debug.LogError("스토리 정보 쓰기가 잠겨 있습니다. Lock Storage Save 필드를 해제하세요.");
            return;
        }

        if (!Storyline.SaveStory(ActiveStoryline, m_FixedStoryNames[(int)m_StoryType]))
        {
            Debug.LogError("스토리 라인 저장에 실패하였습니다.");
        }
        else
        {
            Debug.Log("스토리라인 " + ActiveStoryline.Name + "을 저장하였습니다.");
        }
    }

    /// <summary>
    /// No range check is made here; the ActiveMainStoryIndex setter turns an out-of-range result
    /// into -1.
    /// </summary>
    public void MainStoryTo(int offset)
    {
        ActiveMainStoryIndex += offset;
    }

    /// <summary>
    /// Bounds-checked read that gives null for a missing content story or an index outside 0 to
    /// length minus one.
    /// </summary>
    public MainStory MainStoryAt(int index)
    {
        if (m_ContentStory == null || index < 0 || index >= m_ContentStory.MainStories.Length)
        {
            return null;
        }

        return m_ContentStory.MainStories[index];
    }

    /// <summary>
    /// Returns the cached or freshly loaded content story for any type without changing the active
    /// selection.
    /// </summary>
    public ContentStory ContentStoryAt(StoryType storyType)
    {
        return GetOrLoadContentStory(storyType);
    }

    #region [스토리 정보]
    /// <summary>
    /// LoadMainStory() 호출 시 설정됨
    /// </summary>
    public ContentStory ActiveContentStory
    {
        get
        {
            return m_ContentStory;
        }
        private set
        {
            // A change sets the main story index to -1. Unless the index was already -1, this
            // clears the main story and the storyline and outline below it.
            if (m_ContentStory != value)
            {
                m_ContentStory = value;
                ActiveMainStoryIndex = -1;
            }
        }
    }

    /// <summary>
    /// ActiveContentStoryType  이 Setter/Getter 로 개방되어 있을 때
    /// 게임 시작/ 종료 시 코드가 호출되는 경우도 존재하며 이때!!!!!! 에는
    /// Resources 를 읽지 않는 문제가 수반된다.
    /// => 컨텐츠를 Init 하지 않음
    /// </summary>
    public StoryType ActiveContentStoryType
    {
        get
        {
            return m_StoryType;
        }
        set
        {
            // The comparison uses _StoryType, so an invalid value is still recorded there while
            // m_StoryType falls back to NONE. For example, setting LENGTH leaves _StoryType at
            // LENGTH and m_StoryType at NONE.
            if (_StoryType != value)
            {
                m_StoryType = _StoryType = value;
                if (!IsValidStoryType)
                {
                    ActiveContentStory = null;
                    m_StoryType = StoryType.NONE;
                }
                else
                {
                    // A valid type uses the cached or loaded content story, or a new placeholder
                    // when none exists.
                    ActiveContentStory = CreateContentStoryIfNeed(GetOrLoadContentStory(value), value);
                }
            }
        }
    }

    public int MainStoryCount
    {
        get
        {
            return (m_ContentStory != null) ? m_ContentStory.MainStories.Length : 0;
        }
    }

    public MainStory ActiveMainStory
    {
        get
        {
            return m_MainStory;
        }
        private set
        {
            if (m_MainStory != value)
            {
                m_MainStory = value;

                /* 에디터가 실행되는 동안에는 OnMainStoryChanged 호출하지 않음
                 * 에디터 실행 시 MainStory 는 자동으로 .Invoked 하게 된다.  
                 */
                if (Application.isPlaying)
                {
                    OnMainStoryChanged.Invoke(value);
                }

                /* 스토리라인 읽어오기 */
                m_StorylineConnected = false;
                // A main story change reloads its storyline by name and resets the outline index,
                // so an outline selection does not carry over to another main story.
                ActiveStoryline = (m_MainStory != null) ? LoadStoryline(m_MainStory.Name) : null;
                ActiveStoryOutlineIndex = -1;
            }
        }
    }

    /// <summary>
    /// MainStory 를 가리키는 인덱스
    /// </summary>
    public int ActiveMainStoryIndex
    {
        get
        {
            return m_MainStoryIndex;
        }
        private set
        {
            // With no content story, or with an out-of-range value, -1 and a diagnostic name are
            // stored. For example, with 4 main stories, both 4 and -2 give -1 and the name "Range
            // -1 ~4".
            if (_MainStory != value)
            {
                if (ActiveContentStory == null || ActiveContentStory.MainStories == null)
                {
                    m_MainStoryIndex = _MainStory = -1;
                    ActiveMainStory = null;
                    m_MainStoryName = "Invalid";
                }
                else if (value < 0 || value >= ActiveContentStory.MainStories.Length)
                {
                    m_MainStoryIndex = _MainStory = -1;
                    ActiveMainStory = null;
                    m_MainStoryName = "Range -1 ~" + m_ContentStory.MainStories.Length;
                }
                else
                {
                    m_MainStoryIndex = _MainStory = value;
                    ActiveMainStory = ActiveContentStory.MainStories[value];
                    m_MainStoryName = m_MainStory.Name + " " + m_MainStory.Title;
                }
            }
        }
    }

    /// <summary>
    /// 다음 메인스토리가 있음을 보장합니다.
    /// </summary>
    public bool HasNextMainStory
    {
        get
        {
            if ((ActiveContentStory == null) || (ActiveContentStory.MainStories == null))
            {
                return false;
            }

            // True only for a selected index that is not the last: with 4 main stories, index 2
            // gives true and index 3 gives false.
            if (m_MainStoryIndex < 0)
            {
                return false;
            }

            if ((m_MainStoryIndex + 1) >= ActiveContentStory.MainStories.Length)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 이전 메인스토리가 있음을 보장합니다.
    /// </summary>
    public bool HasPreviousMainStory
    {
        get
        {
            if ((ActiveContentStory == null) || (ActiveContentStory.MainStories == null))
            {
                return false;
            }

            // Index 0 and the unselected -1 both have no previous main story.
            if (m_MainStoryIndex <= 0)
            {
                return false;
            }

            if (m_MainStoryIndex >= ActiveContentStory.MainStories.Length)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Returns the text NONE for an invalid type instead of indexing the name table.
    /// </summary>
    public string ActiveStoryName
    {
        get
        {
            if (IsValidStoryType)
            {
                return m_FixedStoryNames[(int)m_StoryType];
            }

            return "NONE";
        }
    }

    public string ActiveMainStoryName
    {
        get { return (m_MainStory != null && m_MainStory.Name != null) ? m_MainStory.Name : "NONE"; }
    }
    #endregion

    #region [스토리라인 정보]
    public Storyline ActiveStoryline
    {
        get
        {
            return m_Storyline;
        }
        private set
        {
            // A storyline change is published while playing and resets the outline index to -1, so
            // an index from the old storyline is not applied to the new one.
            if (m_Storyline != value)
            {
                m_Storyline = value;
                m_StorylineBrief = (value == null) ? string.Empty : value.Name + " " + value.Title + " > Stories " + ((value.Stories != null) ? value.Stories.Length : 0);
                if (Application.isPlaying)
                {
                    OnStorylineChanged.Invoke(m_Storyline);
                }

                ActiveStoryOutlineIndex = -1;
            }
        }
    }

    public bool HasActiveStoryline
    {
        get
        {
            return (m_Storyline != null);
        }
    }
    #endregion

    #region [스토리 Outline 정보]
    /// <summary>
    /// CompleteWithPlay 또는 CompletePlayOnlyOnce 에 사용되는 Plot 이름
    /// 스토리라인 그룹 내에 있는 Plot 의 이름을 지정해야 한다.
    /// </summary>
    public string ActiveStoryOutlineName
    {
        get
        {
            return m_StoryOutlineName;
        }
        // Looks the name up in the active storyline. An unknown name, or no storyline, clears both
        // the name and the index, and the active outline becomes null.
        set
        {
            if (m_StoryOutlineName != value)
            {
                m_StoryOutlineName = value;
                StoryOutline t = (ActiveStoryline != null) ? ActiveStoryline.FindStory(value) : null;
                if (t != null)
                {
                    m_StoryOutlineIndex = ActiveStoryline.StoryIndex(t.Name);
                }
                else
                {
                    m_StoryOutlineName = null;
                    m_StoryOutlineIndex = -1;
                }

                ActiveStoryOutline = t;
            }
        }
    }

    public int ActiveStoryOutlineIndex
    {
        get
        {
            return m_StoryOutlineIndex;
        }
        set
        {
            // A difference in either the shadow or the visible index counts as a change. So after
            // a failed lookup has reset the visible index to -1, the same value can be set again.
            if ((_StoryOutline != value) || (m_StoryOutlineIndex != value))
            {
                m_StoryOutlineIndex = _StoryOutline = value;
                // StoryAt counts flattened positions, with each Story's Content followed by its
                // SubStories. A null result stores -1, while _StoryOutline keeps the requested
                // value.
                StoryOutline t = (ActiveStoryline != null) ? ActiveStoryline.StoryAt(value) : null;
                if (t != null)
                {
                    m_StoryOutlineName = t.Name;
                }
                else
                {
                    m_StoryOutlineName = null;
                    m_StoryOutlineIndex = -1;
                }

                ActiveStoryOutline = t;
            }
        }
    }

    public StoryOutline ActiveStoryOutline
    {
        get
        {
            return m_StoryOutline;
        }
        private set
        {
            if (m_StoryOutline != value)
            {
                m_StoryOutline = value;
                /* 에디터가 실행되는 동안에는 OnStoryOutlineChanged 호출하지 않음
                 * 에디터 실행 시 StoryOutline 은 자동으로 .Invoked 하게 된다.
                 */
                if (Application.isPlaying)
                {
                    OnStoryOutlineChanged.Invoke(m_StoryOutline);
                }
            }
        }
    }

    public bool HasNextStoryOutline
    {
        get
        {
            if (!HasActiveStoryline)
            {
                return false;
            }

            // Next means the flattened position after the current one. With index -1 this asks for
            // position 0, so an unselected outline reports a next one when the first story has
            // content.
            StoryOutline t = (ActiveStoryline != null) ? ActiveStoryline.StoryAt(m_StoryOutlineIndex + 1) : null;
            return (t != null);
        }
    }

    public bool HasPreviousStoryOutline
    {
        get
        {
            if (!HasActiveStoryline)
            {
                return false;
            }

            // With index 0 or -1 the lookup is at a negative position, which gives null.
            StoryOutline t = (ActiveStoryline != null) ? ActiveStoryline.StoryAt(m_StoryOutlineIndex - 1) : null;
            return (t != null);
        }
    }
    #endregion

    public StoryMaker.Storyboard GetStoryboard(string storyOutlineName)
    {
        // Loads by outline name within the active story type and storyline; ActiveStoryline must
        // be set, since its Name is read without a null check.
        return StoryMaker.Storyboard.LoadStoryboard(storyOutlineName, StoryName(ActiveContentStoryType), ActiveStoryline.Name);
    }

    private void SetContentStoryToCache(ContentStory contentStory, StoryType storyType)
    {
        // Indexed by (int)storyType into the 11-slot array.
        m_SpectroscopicAnalysisContentCache.spectroscopicAnalysisStories[(int)storyType] = contentStory;
    }

    private ContentStory GetContentStoryFromCache(StoryType storyType)
    {
        if (!m_UseCacheContent)
        {
            return null;
        }
        // Returns null when caching is off, whatever the slot holds.
        return m_SpectroscopicAnalysisContentCache.spectroscopicAnalysisStories[(int)storyType];
    }

    private ContentStory GetOrLoadContentStory(StoryType storyType)
    {
        // In edit mode the cache is bypassed and the file is read each time.
        if (!Application.isPlaying)
        {
            return LoadContentStory(storyType);
        }

        if (IsContentStoryCached(storyType))
        {
            return GetContentStoryFromCache(storyType);
        }

        return LoadContentStory(storyType);
    }

    private ContentStory CreateContentStoryIfNeed(ContentStory contentStory, StoryType storyType)
    {
        if (contentStory == null)
        {
            // Out-of-range types get no placeholder, so the caller receives null.
            if (storyType < StoryType.TURORIAL || storyType >= StoryType.LENGTH)
            {
                return null;
            }

            Debug.Log("Content Story 생성 " + m_FixedStoryNames[(int)storyType]);
            /* 스토리 정보가 없으므로 새로 만듭니다. */
            contentStory = new ContentStory(m_FixedStoryNames[(int)storyType], "신규생성");
        }

        return contentStory;
    }

    private bool IsContentStoryCached(StoryType storyType)
    {
        if (!m_UseCacheContent)
        {
            return false;
        }

        if (storyType < 0)
        {
            return false;
        }

        Debug.Log("Content Story Read from cache");
        return (m_SpectroscopicAnalysisContentCache.spectroscopicAnalysisStories[(int)storyType] != null);
    }
}
