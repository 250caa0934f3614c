using System;
using UnityEngine;
using Xunit;

// The way in to the story scenes, as a user goes: the tutorial through a menu's toolbar, a course
// through its catalog.
public abstract class StorySession : Session
{
    protected static PelraRixManager Manager => PelraRixManager.G;
    protected static GStoryteller Teller => GStoryteller.G;

    protected static void ReachHome()
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
    }

    // Home, the UV-VIS menu, its toolbar's tutorial button and the confirmation.
    protected static void OpenTutorial()
    {
        ReachHome();
        Click("UV-VIS");
        RunUntilScene("UV-VIS Menu Scene");
        Click("Tutorial");
        Click("OK");
        RunUntilScene("Tutorial");
    }

    // Home, a course button, the catalog moved to the chosen story, its start button and the
    // confirmation.
    protected static void OpenCourse(string homeButton, string summary, int story, string scene)
    {
        ReachHome();
        Click(homeButton);
        RunUntilScene(summary);
        for (int i = 0; i < story; i++)
        {
            Click("NextButton");
            Host.Step(30);
        }
        Click("StartButton");
        Click("OK");
        RunUntilScene(scene);
    }

    // Runs frames until the condition holds, or fails after maxFrames.
    protected static void RunUntil(Func<bool> condition, string what, int maxFrames = 1200)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
            Host.Step();
        Assert.True(condition(), "never: " + what);
    }

    // Runs until the storyteller tells the named outline.
    protected static void RunUntilTelling(string outline, int maxFrames = 1200)
    {
        RunUntil(() => Teller.IsTelling && Teller.m_StoryOutlineName == outline, "telling " + outline, maxFrames);
    }
}

// The tutorial and the course scenes open at the chosen story.
public class CourseSceneTests : StorySession
{
    [Fact]
    public void ACourseOpensAtTheStoryChosenInItsCatalog()
    {
        OpenCourse("UV-VIS Basics", "CourseSummary", 2, "TheoryScene");
        RunUntil(() => Manager.ActiveStoryOutline != null, "an outline");
        Assert.Equal(StoryType.BASICS, Manager.ActiveContentStoryType);
        Assert.Equal(2, Manager.ActiveMainStoryIndex);
        var story = Manager.MainStoryAt(2);
        Assert.Equal(story.Name, Manager.ActiveStoryline.Name);
        Assert.Equal(0, Manager.ActiveStoryOutlineIndex);
    }

    [Fact]
    public void EnteringWithoutTheScenesStoryTypeStartsAtTheFirstStory()
    {
        // The toolbar's tutorial button hands the loader no story type, so the tutorial resets the
        // starting index itself.
        OpenTutorial();
        Assert.Equal(StoryType.NONE, Singleton<STransitionManager>.S.m_StoryType);
        Host.Step(2);
        Assert.Equal(StoryType.TURORIAL, Manager.ActiveContentStoryType);
        Assert.Equal(0, Singleton<STransitionManager>.S.StartingStoryIndex);
        Assert.Equal(0, Manager.ActiveMainStoryIndex);
        Assert.Equal("ScreenGuide", Manager.ActiveStoryline.Name);
    }
}
