using StoryMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A course summary's catalog of main stories on the cover flow, the toolbar's catalog layer of
// every course, and opening a story from either (the entry to a course scene: the transition to it).
public class CatalogTests : Session
{
    static STransitionManager Transition => Singleton<STransitionManager>.S;
    static CatalogFlowControl Catalog => Object.FindObjectOfType<CatalogFlowControl>();
    static UserConfirmPopupControl Popup => UserConfirmPopupControl.G;

    // From home, through a course button, to its summary with the catalog built and focused.
    static void OpenSummary(string courseButton, string summaryScene)
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
        Click(courseButton);
        RunUntilScene(summaryScene);
        Host.Step(30);
    }

    // Runs frames until the loading scene takes over and returns the scene it is to load.
    static string RunUntilLoading()
    {
        for (int i = 0; i < 300 && ActiveScene != "AsyncLoading"; i++)
            Host.Step();
        Assert.Equal("AsyncLoading", ActiveScene);
        return Transition.NextScene;
    }

    [Fact]
    public void TheSummaryShowsTheCourseMainStoriesFirstOneFocused()
    {
        OpenSummary("UV-VIS Basics", "CourseSummary");
        var course = ContentStory.LoadStory("UV-VIS_Basics");
        var flow = Catalog.flow;
        Assert.Equal(course.MainStories.Length, flow.coverList.Count);
        for (int i = 0; i < flow.coverList.Count; i++)
        {
            var card = flow.coverList[i].GetComponentInChildren<CatalogCoverFrameEffect>();
            Assert.Equal(course.MainStories[i].Title, card.TargetText.text);
        }
        Assert.Equal(0, flow.currentIndex);
        Assert.Equal(course.MainStories[0].Synopsis, GameObject.Find("Description").GetComponent<Text>().text);
        var first = flow.coverList[0].GetComponentInChildren<CatalogCoverFrameEffect>();
        Assert.Equal(1f, first.EffectTarget.alpha);
        Assert.Equal(0f, first.EffectTargetNormal.alpha);
        Assert.False(Host.FindAny("PrevButton").activeSelf);
        Assert.True(Host.FindAny("NextButton").activeSelf);
    }

    [Fact]
    public void ConfirmingTheFocusedStoryStartsItsCourseSceneAtThatStory()
    {
        OpenSummary("FT-IR Exercise", "FTIRCourseSummary");
        Click("Cover2");
        Host.Step(20);
        Click("StartButton");
        Assert.True(Popup.IsShowing);
        Assert.Contains(PelraRixManager.G.MainStoryAt(2).Title, Popup.confirmText.text);
        Click("OK");
        Assert.Equal("FTIRExcerciseScene", RunUntilLoading());
        Assert.Equal(StoryType.FTIR_EXERCISE, Transition.ActiveStoryType);
        Assert.Equal(2, Transition.StartingStoryIndex);
    }

    // The flow stops at both ends, hiding the arrow there, and stays put while the popup asks;
    // cancelling closes the popup and starts nothing.
    [Fact]
    public void TheFlowStopsAtItsEndsAndHoldsWhileThePopupAsks()
    {
        OpenSummary("AAS Basics", "AASCourseSummary");
        var flow = Catalog.flow;
        int last = flow.coverList.Count - 1;
        Send("CatalogFlow", "OnPrevious");
        Assert.Equal(0, flow.currentIndex);
        for (int i = 0; i < last + 2; i++)
            Send("CatalogFlow", "OnNext");
        Assert.Equal(last, flow.currentIndex);
        Host.Step();
        Assert.False(Host.FindAny("NextButton").activeSelf);
        Assert.True(Host.FindAny("PrevButton").activeSelf);

        Send("CatalogFlow", "OnStartCurrent");
        Host.Key(KeyCode.LeftArrow);
        Host.Step();
        Click("PrevButton");
        Assert.Equal(last, flow.currentIndex);
        Click("Cancel");
        Assert.False(Popup.IsShowing);
        Host.Key(KeyCode.LeftArrow);
        Host.Step(60);
        Assert.Equal(last - 1, flow.currentIndex);
        Assert.Equal("AASCourseSummary", ActiveScene);
    }

    // The toolbar's catalog opens on the tab of the scene's instrument; a tab shows only its panel,
    // whose courses list their main stories numbered from 1; a story asks, then opens its course.
    [Fact]
    public void TheCatalogLayerOpensOnTheInstrumentTabAndStartsAChosenStory()
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
        Click("FT-IR");
        RunUntilScene("FT-IR Menu Scene");
        Click("Catalog");
        var tabs = Object.FindObjectOfType<CatalogTabControl>();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(tabs.m_TabObjects, t => t.m_Panel.activeSelf));
        Assert.Same(tabs.m_Selected, tabs.m_TabObjects[1].m_TargetImage.sprite);

        Click("AAS Tab");
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(tabs.m_TabObjects, t => t.m_Panel.activeSelf));
        Assert.Same(tabs.m_Normal, tabs.m_TabObjects[1].m_TargetImage.sprite);
        Host.Step();
        var course = ContentStory.LoadStory("AAS_Exercise");
        var content = GameObject.Find("AAS_Exercise/Content").transform;
        Assert.Equal(course.MainStories.Length, content.childCount);
        var third = content.GetChild(2);
        Assert.Equal("[3] " + course.MainStories[2].Title, third.GetComponentInChildren<Text>().text);

        Click("AAS_Exercise/Content/" + third.name);
        Assert.Contains(course.MainStories[2].Title, Popup.confirmText.text);
        Click("OK");
        Assert.Equal("AASExcerciseScene", RunUntilLoading());
        Assert.Equal(StoryType.AAS_EXERCISE, Transition.ActiveStoryType);
        Assert.Equal(2, Transition.StartingStoryIndex);
    }

    // In the course scene the main story browser names the story and its neighbours; its arrows go
    // through the story's outlines before moving to another main story, and switch off at the start.
    [Fact]
    public void TheMainStoryBrowserStepsOutlinesBeforeMainStories()
    {
        OpenSummary("UV-VIS Basics", "CourseSummary");
        Click("Cover1");
        Click("StartButton");
        Click("OK");
        RunUntilScene("TheoryScene");
        Host.Step(60);
        var stories = PelraRixManager.G;
        var browser = GMainStoryBrowser.G;
        Assert.Equal(1, stories.ActiveMainStoryIndex);
        Assert.Equal(stories.MainStoryAt(1).Title, browser.MainStoryTitle.TargetText.text);
        Assert.Equal(stories.MainStoryAt(0).Title, browser.PrevMainStoryTitle.text);
        Assert.Equal(stories.MainStoryAt(2).Title, browser.NextMainStoryTitle.text);

        Click("PreviousStory");
        Assert.Equal(0, stories.ActiveMainStoryIndex);
        Assert.Equal(string.Empty, browser.PrevMainStoryTitle.text);
        Assert.False(browser.PrevMainStoryIndicator.interactable);
        Assert.False(browser.PrevMainStoryIndicator.GetComponent<Image>().raycastTarget);

        int outlines = stories.ActiveStoryline.StoryOutlineCount();
        for (int i = 0; i < outlines; i++)
            Click("NextStory");
        Assert.Equal(0, stories.ActiveMainStoryIndex);
        Assert.Equal(outlines - 1, stories.ActiveStoryOutlineIndex);
        Click("NextStory");
        Assert.Equal(1, stories.ActiveMainStoryIndex);
        Assert.True(browser.PrevMainStoryIndicator.interactable);
    }

    // In a course scene the catalog shows the course's progress: the outlines before the active one
    // over all the course's outlines, 0 at the first and 100 at the last. It follows the story as it
    // moves on, and the course's list marks the active main story.
    [Fact]
    public void TheCatalogInACourseShowsItsProgress()
    {
        OpenSummary("UV-VIS Basics", "CourseSummary");
        Click("Cover2");
        Click("StartButton");
        Click("OK");
        RunUntilScene("TheoryScene");
        Click("NextStory");
        Click("Catalog");
        Host.Step();
        var stories = PelraRixManager.G;
        var offsets = new int[stories.MainStoryCount + 1];
        for (int i = 0; i < stories.MainStoryCount; i++)
            offsets[i + 1] = offsets[i] + Storyline.LoadStory(stories.MainStoryAt(i).Name, "UV-VIS_Basics").StoryOutlineCount();
        float total = offsets[stories.MainStoryCount];
        var progress = GameObject.Find("CourseProgress").GetComponent<Slider>();
        Assert.Equal(100f * offsets[2] / (total - 1), progress.value, 3);
        var list = GameObject.Find("UV-VIS_Basics/Content").transform;
        Assert.Equal((Color)new Color32(205, 69, 1, 255), list.GetChild(2).GetComponent<Button>().colors.normalColor);
        Assert.Equal(Color.white, list.GetChild(1).GetComponent<Button>().colors.normalColor);

        Click("NextStory");
        Click("NextStory");
        int active = offsets[stories.ActiveMainStoryIndex] + stories.ActiveStoryOutlineIndex;
        Assert.True(active > offsets[2]);
        Assert.Equal(100f * active / (total - 1), progress.value, 3);
    }
}
