using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The toolbar and the browsers.
public class ToolbarTests : StorySession
{
    static bool Interactable(string path) => Host.FindAny(path).GetComponent<Button>().interactable;

    [Fact]
    public void TheBrowsersFollowTheOutlineAndItsButtonsMoveThroughIt()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        // The first outline has no previous one.
        Assert.False(Interactable("PelraRixBrowser/PREVIOUS"));
        Assert.True(Interactable("PelraRixBrowser/NEXT"));
        Assert.Equal("분광분석 실험 교육 프로그램의 사용 방법을 안내합니다.", PelraRixScriptBrowser.G.m_ScriptText.text);

        // The index lists the stories and their sub-stories, these closed under their story.
        var list = GStorylineBrowser.G.m_StorylineList.transform;
        Assert.Equal(Manager.ActiveStoryline.StoryOutlineCount(), list.childCount);
        Assert.False(list.Find("MainScreen").gameObject.activeSelf);
        Assert.True(list.Find("TutorialStart").GetComponent<StoryLineTitleControl>().IsStorySelected);

        Click("PelraRixBrowser/NEXT");
        RunUntilTelling("ScreenGuide");
        Click("PelraRixBrowser/NEXT");
        Assert.Equal("MainScreen", Manager.ActiveStoryOutline.Name);
        Assert.True(Interactable("PelraRixBrowser/PREVIOUS"));
        // Selecting a sub-story opens its story's list and highlights it alone.
        Assert.True(list.Find("MainScreen").gameObject.activeSelf);
        Assert.True(list.Find("MainScreen").GetComponent<StoryLineTitleControl>().IsStorySelected);
        Assert.False(list.Find("TutorialStart").GetComponent<StoryLineTitleControl>().IsStorySelected);
        RunUntilTelling("MainScreen");
        Assert.Equal("메인 화면", GStorylineBrowser.G.m_StoryTitle.TargetText.text);
    }

    [Fact]
    public void TheIndexOpensClosesAndPicksTheOutlineToTell()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Assert.Equal(EShowHide.SHOW, GStorylineBrowser.G.m_ShowState);
        var index = Host.FindAny("PelraRixBrowser/INDEX").GetComponent<ToolbarButtonControl>();
        Assert.True(index.Activated);
        // The index slides for half a second each way.
        Click("PelraRixBrowser/INDEX");
        Host.Step(40);
        Assert.Equal(EShowHide.HIDE, GStorylineBrowser.G.m_ShowState);
        Assert.False(index.Activated);
        Click("PelraRixBrowser/INDEX");
        Host.Step(40);
        Assert.Equal(EShowHide.SHOW, GStorylineBrowser.G.m_ShowState);
        Assert.True(index.Activated);

        // A story's button opens its sub-stories; a title picks the outline told next.
        Click("StorylineList/ScreenComponent/Open");
        Assert.True(Host.FindAny("StorylineList/MainTitle").activeSelf);
        Click("StorylineList/MainTitle");
        Assert.Equal("MainTitle", Manager.ActiveStoryOutline.Name);
        RunUntilTelling("MainTitle");
    }

    [Fact]
    public void TheToolbarsButtonsDriveTheCameraAndTheMoveTool()
    {
        OpenCourse("UV-VIS Basics", "CourseSummary", 0, "TheoryScene");
        RunUntilTelling("Synopsis");
        // The camera toolbar's buttons are made from its templates, each answering for its own entry.
        Click("FREEMOVE");
        Assert.True(GCameraDirector.G.IsFreeMove);
        Assert.True(Host.FindAny("FREEMOVE").GetComponent<ToolTipButtonControl>().Activated);
        Assert.False(Host.FindAny("LOCATOR").GetComponent<ToolTipButtonControl>().Activated);
        Click("LOCATOR");
        Assert.False(GCameraDirector.G.IsFreeMove);
        Assert.True(Host.FindAny("LOCATOR").GetComponent<ToolTipButtonControl>().Activated);

        // The move tool goes to holding and back, lit while it waits for a pick.
        var move = Host.FindAny("PelraRixToolbar/MOVE_OBJECT").GetComponent<ToolbarButton>();
        Click("PelraRixToolbar/MOVE_OBJECT");
        Assert.Equal(ToolbarButtonState.HOLD_READY, move.State);
        Assert.True(move.Activated);
        Click("PelraRixToolbar/MOVE_OBJECT");
        Assert.Equal(ToolbarButtonState.NONE, move.State);
        Assert.False(move.Activated);
    }

    [Fact]
    public void TheMoveToolIgnoresClicksDuringTheToolbarGuide()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Send("GMainStoryBrowser", "OnNextMainStory");
        RunUntilTelling("ToolbarGuide", 6000);
        var move = Host.FindAny("PelraRixToolbar/MOVE_OBJECT").GetComponent<ToolbarButton>();
        Click("PelraRixToolbar/MOVE_OBJECT");
        Assert.Equal(ToolbarButtonState.NONE, move.State);
        Assert.False(move.Activated);
    }
}
