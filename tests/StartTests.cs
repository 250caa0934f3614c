using UnityEngine;
using Xunit;

// The intro, skipped through the fader and the loading scene to home.
public class StartTests : Session
{
    [Fact]
    public void SkippingTheIntroFadesOutAndLoadsHomeThroughTheLoadingScene()
    {
        Assert.Equal("PelnovioIntro", ActiveScene);
        Assert.NotNull(Object.FindObjectOfType<SStateMonitor>());
        Click("SkipButton");
        RunUntilScene("AsyncLoading");
        RunUntilScene("SpectroscopicAnalysisHome");
        // The loading scene consumed the target it was handed.
        Assert.Equal(string.Empty, Singleton<STransitionManager>.S.NextScene);
        // The home scene's loader fades in and removes its overlay when done.
        Host.Step(60);
        Assert.Equal(0, GSceneLoader.G.transform.childCount);
    }

    [Fact]
    public void AfterItsLoadingTheStartSceneAsksForTheTutorialAndStartsIt()
    {
        Assert.True(Host.FindAny("LoadingProgress").activeSelf);
        Host.Step(60);
        Assert.False(Host.FindAny("LoadingProgress").activeSelf);
        Assert.True(Host.FindAny("TutorialCheck").activeSelf);
        Click("StartTutorial");
        RunUntilScene("Tutorial");
    }
}
