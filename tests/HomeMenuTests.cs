using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The home menu, the instrument menus and the way from them to a course summary and back.
public class HomeMenuTests : Session
{
    static STransitionManager Transition => Singleton<STransitionManager>.S;

    void GoHome()
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
    }

    [Fact]
    public void AnInstrumentThenACourseReachesThatCourseSummary()
    {
        GoHome();
        Click("AAS");
        RunUntilScene("AAS Menu Scene");
        Assert.Equal(DeviceType.AAS, Transition.ActiveDeviceType);
        Assert.Null(GameObject.Find("UV-VIS Practice"));

        Click("AAS Practice");
        RunUntilScene("AASCourseSummary");
        Assert.Equal(StoryType.AAS_PRACTICE, Transition.ActiveStoryType);
        Assert.Equal(-1, Transition.StartingStoryIndex);
        var course = PelraRixManager.G.ActiveContentStory;
        Assert.Equal("AAS_Practice", course.Name);
        Assert.Equal(course.CourseSummaryTitle, GameObject.Find("CourseTitle").GetComponent<Text>().text);
    }

    // The toolbar's Home leaves a summary for home and forgets the course; a summary opened with no
    // course set (only a direct load does that) sends the user back home instead of an empty catalog.
    [Fact]
    public void HomeForgetsTheCourseAndASummaryWithoutOneReturnsHome()
    {
        GoHome();
        Click("UV-VIS Exercise");
        RunUntilScene("CourseSummary");
        Click("Home");
        RunUntilScene("SpectroscopicAnalysisHome");
        Assert.Equal(StoryType.NONE, Transition.ActiveStoryType);

        Host.LoadScene("CourseSummary");
        RunUntilScene("CourseSummary");
        Assert.Equal(StoryType.NONE, PelraRixManager.G.ActiveContentStoryType);
        RunUntilScene("SpectroscopicAnalysisHome");
    }
}
