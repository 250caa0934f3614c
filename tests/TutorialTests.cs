using UnityEngine;
using Xunit;

// Job 16: the tutorial stage.
public class TutorialTests : StorySession
{
    static StageTutorial Stage => (StageTutorial)GStageDirector.G.ActiveStage;

    [Fact]
    public void TheTutorialTellsItsFirstOutlineAndGoesOnToTheScreenGuide()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Assert.Equal("Tutorial", Stage.m_StageName);
        Assert.Equal(StoryStage.EStatus.READY, Stage.Status);
        // The start shows the storyline only.
        Assert.False(PelraRixScriptBrowser.G.gameObject.activeSelf);
        Assert.False(PelraRixToolbar.G.gameObject.activeSelf);
        RunUntil(() => GMessageBoxStory.G.ActiveMessage != null, "the story message");
        Assert.Equal("분광분석 실험 교육 프로그램의 사용 방법을 안내합니다.", GMessageBoxStory.G.m_TargetText.text);

        // The tutorial moves on by itself once the outline is told.
        RunUntilTelling("ScreenGuide");
        Assert.Equal("Intro", Stage.m_ScreenGuide.m_ActiveChild.name);
        Assert.True(Stage.m_ScreenGuide.m_ActiveChild.gameObject.activeSelf);
        RunUntilTelling("MainScreen");
        Assert.Equal("MainScreen", Stage.m_ScreenGuide.m_ActiveChild.name);
    }

    [Fact]
    public void TheMoveGuidesShowTheirPanelsAndCloseThemWhenLeft()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Send("GMainStoryBrowser", "OnNextMainStory");
        Assert.Equal("MoveGuide", Manager.ActiveStoryline.Name);
        RunUntilTelling("Move01Mouse", 2400);
        Assert.True(Stage.m_MouseGuidePanel.activeSelf);
        Assert.False(Stage.m_MoveAssist.gameObject.activeSelf);
        Assert.True(PelraRixScriptBrowser.G.gameObject.activeSelf);

        RunUntilTelling("Move02Keyboard", 2400);
        Assert.False(Stage.m_MouseGuidePanel.activeSelf);
        Assert.True(Stage.m_KeyboardGuidePanel.activeSelf);
        Assert.True(Stage.m_MoveAssist.gameObject.activeSelf);

        // The toolbar guide shows the toolbar; going back from it hides the toolbar and the guide.
        RunUntilTelling("ToolbarGuide", 2400);
        Assert.True(PelraRixToolbar.G.gameObject.activeSelf);
        Assert.True(Stage.m_ToolbarGuide.activeSelf);
        Assert.False(Stage.m_KeyboardGuidePanel.activeSelf);
        Click("PelraRixBrowser/PREVIOUS");
        RunUntilTelling("Move02Keyboard");
        Assert.False(Stage.m_ToolbarGuide.activeSelf);
        Assert.False(PelraRixToolbar.G.gameObject.activeSelf);
    }

    [Fact]
    public void ScreenComponentsShowTheirPanelAndTheCameraReturnsWhenLeft()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Manager.ActiveStoryOutlineName = "CourseTitle";
        RunUntilTelling("CourseTitle");
        Assert.True(Stage.m_ScreenComponent.gameObject.activeSelf);
        Assert.Equal("CourseTitle", Stage.m_ScreenComponent.m_ActiveChild.name);
        Assert.Equal("TutorialStart", GCameraDirector.G.ShootLocation.name);

        // A screen guide outline hides the components again.
        Manager.ActiveStoryOutlineName = "Basics";
        RunUntilTelling("Basics");
        Assert.False(Stage.m_ScreenComponent.gameObject.activeSelf);
        Assert.Equal("Basic", Stage.m_ScreenGuide.m_ActiveChild.name);
    }

    // Runs until the step box shows the lesson's prompt.
    static void RunUntilPrompt(string prompt)
    {
        RunUntil(() => GMessageBoxStep.G.m_State == GMessageBoxStep.EBoxShowHideState.SHOW && GMessageBoxStep.G.m_TargetText.text == prompt, prompt);
    }

    [Fact]
    public void TheClickAndMoveLessonMovesTheToolsToTheClickedSlots()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Send("GMainStoryBrowser", "OnNextMainStory");
        Send("GMainStoryBrowser", "OnNextMainStory");
        Assert.Equal("ContentGuide", Manager.ActiveStoryline.Name);
        RunUntilTelling("Guide01ClickNClick", 2400);
        var places = Object.FindObjectOfType<ObjectLocationControl>();
        var slots = Object.FindObjectOfType<TableTargetLocationControl>();
        int fifth = slots.GetTargetListPositionIndex("Target Pos05"), sixth = slots.GetTargetListPositionIndex("Target Pos06");

        RunUntilPrompt("옮길 플라스크를 클릭하여 선택하세요.");
        Click("F.T3.100_01");
        RunUntilPrompt("플라스크를 옮길 위치를 클릭하세요.");
        Click("Target Pos05");
        RunUntil(() => places.GetPositionName(fifth) == "F.T3.100_01", "the flask on the fifth slot");
        Assert.Equal(places.posList[fifth], Host.FindAny("F.T3.100_01").transform.position);

        RunUntilPrompt("다른 실험 도구를 한 번 더 선택하세요.");
        Click("F.T3.100_01");
        RunUntilPrompt("선택한 도구를 옮길 위치를 클릭하세요.");
        Click("Target Pos06");
        RunUntil(() => places.GetPositionName(sixth) == "F.T3.100_01", "the flask on the sixth slot");
        Assert.Equal(string.Empty, places.GetPositionName(fifth));
        RunUntilTelling("Guide02UsePipet");
    }
}
