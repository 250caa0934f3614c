using System;
using System.Linq;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Job 18: the lab's objects under the mouse (click, double click, long press, drag, hover, turn), the
// learner's moves (camera locations, orbit, free move) in the UV-VIS exercise lab.
public class LabInteractionTests : Session
{
    static Transform CameraTransform => Camera.main.transform;
    static GCameraDirector Director => GCameraDirector.G;

    static void RunUntil(Func<bool> done, int maxFrames = 1500)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            Host.Step();
        Assert.True(done());
    }

    // The exercise scene opened at a main story, as the catalog opens it, with its first outline told.
    static void OpenExercise(int mainStory)
    {
        Singleton<STransitionManager>.S.m_StoryType = StoryType.EXERCISE;
        Singleton<STransitionManager>.S.StartingStoryIndex = mainStory;
        Host.LoadScene("ExcerciseScene");
        RunUntilScene("ExcerciseScene");
        Host.Step(300);
    }

    // The safety equipment story up to the outline where the suit is to be worn.
    static GameObject OpenSafetyEquipmentAtTheSuit()
    {
        OpenExercise(1);
        Click("SEPrologueCloseButton");
        var suit = Host.FindAny("SafetyEquipmentGroup/Suit");
        RunUntil(() => suit.GetComponent<Highlighter>().tween);
        return suit;
    }

    // Where the camera stands looking at a location's saved shot: the given pitch, distance back.
    static Vector3 ShotPosition(string location, float pitch, float distance)
    {
        var at = GLocatableManager.G.FindLocatable(location).position;
        return at - Quaternion.Euler(pitch, 0f, 0f) * Vector3.forward * distance;
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void TheLearnerGoesToTheSafetyBoxAndWearsTheSuitWithADoubleClick()
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
        Click("UV-VIS Exercise");
        RunUntilScene("CourseSummary");
        Click("Cover1");
        Click("StartButton");
        Click("OK");
        RunUntilScene("ExcerciseScene");

        // The toolbar's locations list the scene's locations by their saved titles; picking one walks
        // the camera there in a second and activates it.
        var locations = PelraRixToolbarControl.G.GetComponentInChildren<Dropdown>();
        Assert.Equal(new[] { "[위치선택]", "실험대 1", "표준물질", "안전보호구함" }, locations.options.Select(o => o.text));
        locations.value = 3;
        Host.Step(30);
        Assert.True(Director.IsWalking);
        Host.Step(40);
        AssertNear(ShotPosition("SafetyEquipment", 10f, 1.5f), CameraTransform.position);
        Assert.Equal(10f, CameraTransform.eulerAngles.x, 3);
        Assert.True(GLocatableManager.G.FindLocatable("SafetyEquipment").GetComponent<LocatableProvider>().Activated);

        Click("SEPrologueCloseButton");
        var suit = Host.FindAny("SafetyEquipmentGroup/Suit");
        RunUntil(() => suit.GetComponent<Highlighter>().tween);
        Click("SafetyEquipmentGroup/Suit");
        Assert.False(Host.FindAny("Avatar/Avatar_Suit").activeSelf);
        Click("SafetyEquipmentGroup/Suit");
        Assert.True(Host.FindAny("Avatar/Avatar_Suit").activeSelf);
        Assert.False(suit.GetComponent<Highlighter>().enabled);
    }

    // Two presses count as a double click only less than half a second apart; a late second press
    // starts the interval again, and presses over the UI do not count.
    [Fact]
    public void ADoubleClickIsTwoPressesWithinHalfASecond()
    {
        var suit = OpenSafetyEquipmentAtTheSuit();
        var worn = Host.FindAny("Avatar/Avatar_Suit");

        Host.PointerOver = Host.FindAny("PrologueVideo");
        Host.Click(suit);
        Host.Click(suit);
        Host.Step();
        Assert.False(worn.activeSelf);
        Host.PointerOver = null;

        Host.Click(suit);
        Host.Step(30);
        Host.Click(suit);
        Host.Step();
        Assert.False(worn.activeSelf);
        Host.Click(suit);
        Host.Step();
        Assert.True(worn.activeSelf);

        // A double click on what is not to be worn now warns instead.
        Click("SafetyEquipmentGroup/Mask");
        Click("SafetyEquipmentGroup/Mask");
        Assert.True(Host.FindAny("WarningMessageBox").activeSelf);
        Assert.False(Host.FindAny("Avatar/Avatar_Mask").activeSelf);
    }
}
