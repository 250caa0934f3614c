using System;
using System.Linq;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The way into the course scenes that the lab tool tests share.
public abstract class LabSession : Session
{
    protected static void RunUntil(Func<bool> done, int maxFrames = 1500)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            Host.Step();
        Assert.True(done());
    }

    // From the intro, through home and a course's summary, into its course scene at a main story.
    protected static void StartCourse(string courseButton, string summary, int mainStory, string scene)
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
        Click(courseButton);
        RunUntilScene(summary);
        Click("Cover" + mainStory);
        Click("StartButton");
        Click("OK");
        RunUntilScene(scene);
    }

    // A course scene opened at a main story, as the catalog opens it, with its first outline told.
    protected static void OpenCourse(string scene, StoryType course, int mainStory)
    {
        Singleton<STransitionManager>.S.m_StoryType = course;
        Singleton<STransitionManager>.S.StartingStoryIndex = mainStory;
        Host.LoadScene(scene);
        RunUntilScene(scene);
        Host.Step(300);
    }

    protected static void OpenExercise(int mainStory)
    {
        OpenCourse("ExcerciseScene", StoryType.EXERCISE, mainStory);
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
    }
}

// The lab's objects under the mouse (click, double click, long press, drag, hover), the
// learner's moves (camera locations, orbit, free move) in the UV-VIS exercise lab.
public class LabInteractionTests : LabSession
{
    static Transform CameraTransform => Camera.main.transform;
    static GCameraDirector Director => GCameraDirector.G;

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

    [Fact]
    public void TheLearnerGoesToTheSafetyBoxPickedInTheToolbar()
    {
        StartCourse("UV-VIS Exercise", "CourseSummary", 1, "ExcerciseScene");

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
    }

    // Two presses count as a double click only less than half a second apart; a late second press
    // starts the interval again, and presses over the UI do not count.
    [Fact]
    public void ADoubleClickIsTwoPressesWithinHalfASecond()
    {
        var suit = OpenSafetyEquipmentAtTheSuit();
        var highlight = suit.GetComponent<Highlighter>();

        Host.PointerOver = Host.FindAny("StorylineList").transform.GetChild(0).gameObject;
        Host.Click(suit);
        Host.Click(suit);
        Host.Step();
        Assert.True(highlight.tween);
        Host.PointerOver = null;

        Host.Click(suit);
        Host.Step(30);
        Host.Click(suit);
        Host.Step();
        Assert.True(highlight.tween);
        Host.Click(suit);
        Host.Step();
        Assert.False(highlight.tween);
    }

    // A location change walks the camera over the director's transition time to the location's
    // saved shot. The location looked at is the activated one (the work table starts the work), and
    // the toolbar's list follows the camera; an unknown location still answers. No location is free
    // move, shown on the toolbar.
    [Fact]
    public void TheCameraWalksToALocationAndTheToolbarFollows()
    {
        OpenExercise(0);
        var list = PelraRixToolbarControl.G.GetComponentInChildren<Dropdown>();
        Send("GLocatableManager", "ChangeLocation", "Table1");
        Host.Step(29);
        Assert.True(Director.IsWalking);
        Assert.Equal(17.5f, CameraTransform.eulerAngles.x, 3);
        Host.Step(31);
        AssertNear(ShotPosition("Table1", 35f, 1.2f), CameraTransform.position);
        Assert.False(Director.IsWalking);
        Assert.Equal(1, list.value);
        Assert.Equal(StageManage.StageState.H20OpenerClick, StageManage.G.state);

        Send("GLocatableManager", "ChangeLocation", "ReferenceMaterials");
        Host.Step(61);
        Assert.Equal(2, list.value);
        Assert.False(GLocatableManager.G.FindLocatable("Table1").GetComponent<LocatableProvider>().Activated);
        bool answered = false;
        GLocatableManager.G.ChangeLocationWithAction("Nowhere", () => answered = true);
        Assert.True(answered);
        Assert.Same(GLocatableManager.G.FindLocatable("ReferenceMaterials"), Director.ShootLocation);

        list.value = 0;
        Assert.Null(Director.ShootLocation);
        Assert.True(Director.IsFreeMove);
        var toolbar = PelraRixToolbarControl.G.m_Toolbar;
        Assert.True(toolbar.First(b => b.ActionID == StoryToolbarID.FREEMOVE).IconControl.Activated);
        Assert.False(toolbar.First(b => b.ActionID == StoryToolbarID.LOCATOR).IconControl.Activated);
    }

    // The safety box's door swings open over three seconds and the avatar shows; a click during the
    // swing is not taken, and the next click closes the door again.
    [Fact]
    public void TheSafetyBoxDoorTakesNoClickWhileItSwings()
    {
        OpenExercise(1);
        var door = Host.FindAny("Safe_Box_Door1");
        var avatar = Host.FindAny("Avatar");
        Click("Safe_Box_Door1");
        Host.Step(30);
        Click("Safe_Box_Door1");
        Host.Step(240);
        Assert.Equal(90f, door.transform.eulerAngles.y, 3);
        Assert.True(avatar.activeSelf);
        Click("Safe_Box_Door1");
        Host.Step(240);
        Assert.Equal(270f, door.transform.eulerAngles.y, 3);
        Assert.False(avatar.activeSelf);
    }

    // The mode toggle turns a camera looking at a location to free move, and back to looking at it,
    // its indicator following the camera.
    [Fact]
    public void TheModeToggleTurnsTheCameraToFreeMoveAndBack()
    {
        OpenExercise(0);
        Send("GLocatableManager", "ChangeLocation", "Table1");
        Host.Step(61);
        Assert.Equal(MoveControlMode.LOOK_AT, Director.MoveMode);
        Click("ModeToggles");
        Assert.True(Director.IsFreeMove);
        Assert.True(Host.FindAny("ModeToggles/FreeMove").activeSelf);
        Click("ModeToggles");
        Assert.Equal(MoveControlMode.LOOK_AT, Director.MoveMode);
        Assert.True(Host.FindAny("ModeToggles/LookAt").activeSelf);
        Assert.False(Host.FindAny("ModeToggles/FreeMove").activeSelf);
    }

    // Looking around a location, a left drag turns the camera, 5 degrees a unit of mouse movement, its
    // pitch held within 85 degrees; the wheel zooms in proportion to the distance. A locked camera
    // takes none of it. In free move W walks the camera along its heading, a unit a second.
    [Fact]
    public void TheMouseTurnsAndZoomsTheCameraAndWWalksIt()
    {
        OpenExercise(0);
        Click("PrologueCloseButton");
        RunUntil(() => GStoryteller.G.m_StoryOutlineName == "LookAround");
        Send("GLocatableManager", "ChangeLocation", "Table1");
        Host.Step(61);
        Host.MouseButton(0, true);
        Host.Axis("Mouse X", 2f);
        Host.Axis("Mouse Y", -20f);
        Host.Step();
        Host.MouseButton(0, false);
        Host.Step();
        Assert.Equal(10f, CameraTransform.eulerAngles.y, 3);
        Assert.Equal(85f, CameraTransform.eulerAngles.x, 3);

        Host.Axis("Mouse ScrollWheel", 0.5f);
        Host.Step();
        var table = GLocatableManager.G.FindLocatable("Table1").position;
        Assert.Equal(0.6f, Vector3.Distance(table, CameraTransform.position), 3);

        Director.Lock();
        var still = CameraTransform.position;
        Host.Axis("Mouse ScrollWheel", 0.5f);
        Host.Step();
        AssertNear(still, CameraTransform.position);

        Director.UnLock();
        Host.Key(KeyCode.W);
        Host.Step();
        Assert.True(Director.IsFreeMove);
        Host.Key(KeyCode.W, true);
        Host.Step(30);
        Host.Key(KeyCode.W, false);
        var heading = Quaternion.Euler(0f, 10f, 0f) * Vector3.forward;
        AssertNear(still + heading * 0.5f, CameraTransform.position);
    }

    // A lab tool takes a click only when pressed and released on it with the pointer still over it:
    // in the residue cleanup a click picks the beaker and a click on its spot sends it back there.
    [Fact]
    public void AToolTakesAClickPressedAndReleasedOverIt()
    {
        OpenExercise(0);
        Click("StorylineList/TestResiduesClear");
        var beaker = Host.FindAny("GlasswareGroup01/Beaker1000ml");
        RunUntil(() => beaker.GetComponent<ToolObjectClickControl>());
        var highlight = beaker.GetComponent<Highlighter>();

        Host.PointerOver = beaker;
        Send("GlasswareGroup01/Beaker1000ml", "OnMouseDown");
        Host.PointerOver = null;
        Send("GlasswareGroup01/Beaker1000ml", "OnMouseUp");
        Assert.False(highlight.constant);

        Click("GlasswareGroup01/Beaker1000ml");
        Assert.True(highlight.constant);
        Click("Beaker1000ml Origin");
        Host.Step(95);
        AssertNear(Host.FindAny("Beaker1000ml Origin").transform.position, beaker.transform.position);
        Assert.Null(beaker.GetComponent<ToolObjectClickControl>());
    }

    // In the residue cleanup a residue goes back only to its own spot: sent to another residue's
    // spot it is refused with a warning and stays selected, and its own spot then takes it.
    [Fact]
    public void AResidueSentToAnotherResiduesSpotIsRefused()
    {
        OpenExercise(0);
        Click("StorylineList/TestResiduesClear");
        var beaker = Host.FindAny("GlasswareGroup01/Beaker1000ml");
        RunUntil(() => beaker.GetComponent<ToolObjectClickControl>());

        Click("GlasswareGroup01/Beaker1000ml");
        Click("Potassium Origin");
        Host.Step(95);
        Assert.True(Object.FindObjectOfType<SubstageExperimentResidueCleanup>().m_WarningMessageBoxObj.activeSelf);
        Assert.NotNull(beaker.GetComponent<ToolObjectClickControl>());

        Click("Beaker1000ml Origin");
        Host.Step(95);
        AssertNear(Host.FindAny("Beaker1000ml Origin").transform.position, beaker.transform.position);
        Assert.Null(beaker.GetComponent<ToolObjectClickControl>());
    }

    // The residues set out on the reserved slots (43 on) a second time keep those slots: an object
    // already standing on its slot is not struck off it.
    [Fact]
    public void SettingTheResiduesOutAgainKeepsTheirSlots()
    {
        OpenExercise(0);
        Click("StorylineList/TestResiduesClear");
        var cleanup = Object.FindObjectOfType<SubstageExperimentResidueCleanup>();
        cleanup.gameObject.AddComponent<TestResiduesClear>().m_Objectlist = cleanup.m_ExperimentResidueObjList;
        Host.Step();
        Assert.True(Host.Send(cleanup.gameObject, "Init"));
        Assert.True(Host.Send(cleanup.gameObject, "Init"));
        for (int i = 0; i < cleanup.m_ExperimentResidueObjList.Length; i++)
            Assert.Equal(43 + i, ObjectLocationControl.G.GetPositionIndex(cleanup.m_ExperimentResidueObjList[i].name));
    }

    // A press held past one second reports a long press at once, still held; a press released sooner
    // reports its release only; a press begun over the UI starts nothing.
    [Fact]
    public void ALongPressIsReportedAfterASecondOfHolding()
    {
        OpenExercise(6);
        Click("MassflaskUsagePrologueCloseButton");
        RunUntil(() => GStoryteller.G.m_StoryOutlineName == "BeakerFlaskUsage");
        var usage = Object.FindObjectOfType<SubstageMassflaskUsage>().gameObject;
        Host.Send(usage, "RaiseWaterToSpoid");
        var spoid = Object.FindObjectOfType<ObjectLongPressManager>().gameObject;

        Host.PointerOver = Host.FindAny("StorylineList").transform.GetChild(0).gameObject;
        Host.Send(spoid, "OnMouseDown");
        Host.Step(90);
        Host.Send(spoid, "OnMouseUp");
        Assert.NotNull(spoid.GetComponent<ObjectLongPressManager>());
        Host.PointerOver = null;

        Host.Send(spoid, "OnMouseDown");
        Host.Step(55);
        Assert.NotNull(spoid.GetComponent<ObjectLongPressManager>());
        Host.Step(10);
        Assert.Null(spoid.GetComponent<ObjectLongPressManager>());
        Host.Send(spoid, "OnMouseUp");

        Host.Send(usage, "LowerWaterToSpoid");
        Host.Send(spoid, "OnMouseDown");
        Host.Step(20);
        Assert.NotNull(spoid.GetComponent<ObjectLongPressManager>());
        Host.Send(spoid, "OnMouseUp");
        Assert.Null(spoid.GetComponent<ObjectLongPressManager>());
    }

    // A lab object the laboratory check's prologue frees follows the held mouse at its own depth, the
    // camera's turning locked meanwhile; let go, it takes the free slot nearest where it was let go,
    // freeing its own, and glides there in half a second.
    [Fact]
    public void AFreedLabObjectIsDraggedToTheFreeSlotNearestWhereItIsLetGo()
    {
        OpenExercise(0);
        Click("PrologueCloseButton");
        RunUntil(() => GStoryteller.G.m_StoryOutlineName == "LookAround");
        Send("GLocatableManager", "ChangeLocation", "Table1");
        Host.Step(61);
        var slots = ObjectLocationControl.G;
        var flask = Host.FindAny("GlasswareGroup01/Flask_1000ml");
        int home = slots.GetPositionIndex("Flask_1000ml");
        Assert.True(home >= 0);

        var camera = Camera.main;
        var target = slots.posList[57] + new Vector3(0.02f, 0f, 0f);
        Host.MousePosition = camera.WorldToScreenPoint(flask.transform.position);
        Assert.True(Host.Press(flask));
        Host.MousePosition = camera.WorldToScreenPoint(target);
        Host.Step();
        Assert.True(GCameraDirector.G.m_LockAngleX && GCameraDirector.G.m_LockAngleY);
        var dropped = flask.transform.position;
        Assert.Equal(camera.WorldToScreenPoint(target).x, camera.WorldToScreenPoint(dropped).x, 2);
        Assert.Equal(string.Empty, slots.GetPositionName(home));

        Host.Release();
        Assert.False(GCameraDirector.G.m_LockAngleX || GCameraDirector.G.m_LockAngleY);
        int taken = slots.GetPositionIndex("Flask_1000ml");
        for (int i = 0; i < slots.posList.Count; i++)
            if (slots.GetPositionName(i) == string.Empty)
                Assert.True(Vector3.Distance(dropped, slots.posList[i]) >= Vector3.Distance(dropped, slots.posList[taken]));
        Host.Step(32);
        AssertNear(slots.posList[taken], flask.transform.position);
    }

    // Hovering lights a pulsing object and leaving it, onto the UI too, puts it out; an object not
    // pulsing keeps its light as it is.
    [Fact]
    public void HoveringLightsOnlyAPulsingObject()
    {
        OpenExercise(0);
        var flask = Host.FindAny("GlasswareGroup01/Flask_1000ml");
        var beaker = Host.FindAny("GlasswareGroup01/Beaker1000ml");
        flask.AddComponent<ObjectMouseOverManager>();
        beaker.AddComponent<ObjectMouseOverManager>();
        var pulsing = flask.GetComponent<Highlighter>();
        pulsing.tween = true;
        pulsing.enabled = false;
        var steady = beaker.GetComponent<Highlighter>();
        steady.tween = false;
        steady.enabled = true;

        Host.PointerOver = flask;
        Assert.True(pulsing.enabled);
        Host.PointerOver = Host.FindAny("StorylineList").transform.GetChild(0).gameObject;
        Assert.False(pulsing.enabled);
        Host.PointerOver = beaker;
        Host.PointerOver = null;
        Assert.True(steady.enabled);
    }
}
