using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The basics (theory) stages, the UV-VIS basics panel flow, and the tool usage stages of the
// UV-VIS lab.
public class UVVISBasicsTests : StorySession
{
    static StoryStage Active => GStageDirector.G.ActiveStage;
    static GameObject Find(string name) => Host.FindAny(name);

    static void OpenBasics(int story, string outline)
    {
        OpenCourse("UV-VIS Basics", "CourseSummary", story, "TheoryScene");
        RunUntilTelling(outline);
    }

    [Fact]
    public void ABasicsOutlineIsToldOnItsStageToTheEnd()
    {
        OpenBasics(0, "Synopsis");
        Assert.Equal("Synopsis", Active.m_StageName);
        Assert.True(Active.IsReady);
        Assert.True(Find("SynopsisPanel").activeSelf);
        Assert.True(Find("ValvavoUVModel").activeSelf);
        Assert.False(Find("ToolPanel").activeSelf);
        Assert.False(Find("ToolModels").activeSelf);
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the outline told");
        // A basics outline stays where it ended; the learner moves on.
        Host.Step(120);
        Assert.Equal("Synopsis", Teller.m_StoryOutlineName);
        Assert.Equal("Synopsis", Active.m_StageName);
    }

    // The synopsis storyboard's ACTION play actors: its props turn the showcase by its amount and slide
    // the caption out and back, and each next shot waits for the action before it.
    [Fact]
    public void TheStoryboardsActionsTurnAndSlideTheirPropsAndTheStoryWaits()
    {
        OpenBasics(0, "Synopsis");
        var showcase = Find("ValvavoUVShowcase").transform;
        var caption = Find("SynopsisCaption").transform;
        var shown = caption.localPosition;
        RunUntil(() => showcase.localEulerAngles.y > 1f, "the showcase turning");
        while (showcase.localEulerAngles.y < 89.9f)
        {
            Assert.Equal(shown, caption.localPosition);
            Host.Step();
        }
        RunUntil(() => caption.localPosition.y < shown.y - 100f, "the caption slid out");
        Assert.NotEqual(GStoryteller.EStatus.DONE, Teller.Status);
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the outline told");
        Assert.Equal(shown, caption.localPosition);
        Assert.Equal(90f, showcase.localEulerAngles.y, 3);
    }

    [Fact]
    public void TheToolOverviewOpensAToolOnlyAfterItsSplashAndClosesItBack()
    {
        OpenBasics(3, "PROLOGUE");
        Assert.Equal("Tool", Active.m_StageName);
        // The tools are picked only once the splash has played to its end.
        Assert.Null(Find("Micro_Scale").GetComponent<ModelClickControl>());
        RunUntil(() => Find("Micro_Scale").GetComponent<ModelClickControl>() != null, "clickable tools", 120);
        Assert.True(Find("FumeHood3").GetComponent<Highlighter>().enabled);

        Click("Micro_Scale");
        RunUntilTelling("MicroScale");
        RunUntil(() => Active.IsReady, "the copy centred");
        // The centred copy turns with the mouse and takes no clicks.
        var copy = Object.FindObjectOfType<ObjectRotateControl>().gameObject;
        Assert.Equal("MicroScale", copy.name);
        Assert.Null(copy.GetComponentInChildren<ModelClickControl>());
        Assert.Equal(Find("MicroScaleCenter").transform.localScale, copy.transform.localScale);
        Assert.False(Find("MicroScaleModel").activeSelf);
        Assert.True(Find("MicroScaleTheoryPanel").activeSelf);
        Assert.False(Find("BeakerTheoryPanel").activeSelf);

        Click("MicroScaleCloseButton");
        RunUntilTelling("PROLOGUE");
        Assert.Null(Object.FindObjectOfType<ObjectRotateControl>());
        Assert.True(Find("MicroScaleModel").activeSelf);
        Assert.True(Find("BeakerModel").activeSelf);
        Assert.False(Find("MicroScaleTheoryPanel").activeSelf);
    }

    [Fact]
    public void LeavingTheToolStageEndsOnlyWhenTheSplashHasRewound()
    {
        OpenBasics(3, "PROLOGUE");
        RunUntil(() => Find("Beaker1000").GetComponent<ModelClickControl>() != null, "clickable tools", 120);
        Send("GMainStoryBrowser", "OnNextMainStory");
        RunUntil(() => Active.Status == StoryStage.EStatus.STOPPING, "the tool stage stopping");
        var splash = Find("ToolModels").GetComponent<Animation>();
        Assert.True(splash.isPlaying);
        Assert.True(splash["ToolSplash"].speed < 0f);
        Host.Step(30);
        Assert.Equal("Tool", Active.m_StageName);
        Assert.True(Active.IsBusy);
        RunUntilTelling("Beer");
        Assert.Equal("Beer", Active.m_StageName);
        Assert.Null(Find("Beaker1000").GetComponent<ModelClickControl>());
        Assert.False(Find("ToolModels").activeSelf);
    }

    // Leaving the tool stage from an open tool puts its model back, so the overview shows it on return.
    [Fact]
    public void LeavingFromAnOpenToolShowsItsModelOnReturn()
    {
        OpenBasics(3, "PROLOGUE");
        RunUntil(() => Find("Micro_Scale").GetComponent<ModelClickControl>() != null, "clickable tools", 120);
        Click("Micro_Scale");
        RunUntilTelling("MicroScale");
        RunUntil(() => Active.IsReady, "the copy centred");
        Send("GMainStoryBrowser", "OnNextMainStory");
        RunUntilTelling("Beer");
        Send("GMainStoryBrowser", "OnPreviousMainStory");
        RunUntilTelling("PROLOGUE");
        Assert.Equal("Tool", Active.m_StageName);
        Assert.True(Find("MicroScaleModel").activeSelf);
        Assert.True(Find("BeakerModel").activeSelf);
        Assert.False(Find("MicroScaleTheoryPanel").activeSelf);
    }

    // The panel flow: a tool's panel, shown by next or previous, sends the model in focus back to its
    // stand and brings its own to its centre target, hides its label and lets the tools' camera
    // turn with a left drag. Back from the absorbance panel, the fume hood's panel shows again.
    [Fact]
    public void TheBasicsPanelFlowBringsEachToolIntoFocusInTurn()
    {
        OpenBasics(0, "Synopsis");
        var flow = Object.FindObjectOfType<UVBasicsFlowControl>();
        var beaker = flow.m_BeakerModelObj.transform;
        var pipet = flow.m_DigitalPipetModelObj.GetComponent<ToolModelControl>();
        var hood = flow.m_FumeHoodModelObj.GetComponent<ToolModelControl>();
        var camera = flow.m_ToolCamera.transform;
        // Back from the first panel does nothing.
        Click("BasicsPreButton");
        Assert.True(flow.m_SynopsisPanelObj.activeSelf);
        for (int i = 0; i < 3; i++)
            Click("BasicsNextButton");
        Assert.True(flow.m_ToolPanelObj.activeSelf);
        Assert.False(flow.m_UVModelObj.activeSelf);
        Host.Step(100);
        Assert.Equal(Vector3.one * 1.5f, beaker.localScale);

        Click("BasicsNextButton");
        Assert.True(flow.m_DigitalPipetPanelObj.activeInHierarchy);
        Host.Step(100);
        Assert.Equal(Vector3.zero, beaker.localPosition);
        Assert.Equal(Vector3.one, beaker.localScale);
        Assert.Equal(pipet.m_CenterObj.transform.localPosition, pipet.transform.localPosition);
        Assert.Equal(Vector3.one * 1.5f, pipet.transform.localScale);
        Assert.False(pipet.m_HideObj[0].activeSelf);
        // A 40 pixel drag to the right turns the camera 4 degrees a frame, easing to a stop.
        Host.MousePosition = new Vector3(1000f, 500f, 0f);
        Host.Step();
        Host.MouseButton(0, true);
        Host.MousePosition = new Vector3(1040f, 500f, 0f);
        Host.Step(120);
        Host.MouseButton(0, false);
        Assert.Equal(4f * 0.85f / 0.15f, camera.eulerAngles.y, 2);

        for (int i = 0; i < 4; i++)
        {
            Click("BasicsNextButton");
            Host.Step(100);
        }
        Assert.True(flow.m_BeerPanelObj.activeSelf);
        Assert.False(flow.m_ToolModelsObj.activeSelf);
        Click("BasicsPreButton");
        Assert.True(flow.m_FumeHoodPanelObj.activeInHierarchy);
        Host.Step(100);
        Assert.Equal(hood.m_CenterObj.transform.localPosition, hood.transform.localPosition);
        Assert.False(hood.m_HideObj[0].activeSelf);
        Assert.Equal(0f, camera.eulerAngles.y, 2);

        Click("BasicsPreButton");
        Host.Step(100);
        Assert.Equal(Vector3.one, hood.transform.localScale);
        Assert.True(hood.m_HideObj[0].activeSelf);
        Assert.Equal(Vector3.one * 1.5f, flow.m_HotplateModelObj.transform.localScale);
    }

    // Next from the elements opens the tool section on the beaker's panel; back from the elements
    // shows the principle model again, as next from the synopsis does.
    [Fact]
    public void TheToolSectionOpensOnTheBeakersPanelAndThePrincipleReturnsWithItsModel()
    {
        OpenBasics(0, "Synopsis");
        var flow = Object.FindObjectOfType<UVBasicsFlowControl>();
        Click("BasicsNextButton");
        Click("BasicsNextButton");
        Assert.False(flow.m_UVPrincipleModelObj.activeSelf);
        Click("BasicsPreButton");
        Assert.True(flow.m_PrinciplePanelObj.activeSelf);
        Assert.True(flow.m_UVPrincipleModelObj.activeSelf);

        Click("BasicsNextButton");
        Click("BasicsNextButton");
        Assert.True(flow.m_BeakerPanelObj.activeInHierarchy);
    }

    // ---- The tool usage stages, told by the UV-VIS exercise course.

    // The course at a tool usage story, its prologue closed, the hands-on outline telling.
    static void OpenToolUsage(int story, string tool, string outline)
    {
        OpenCourse("UV-VIS Exercise", "CourseSummary", story, "ExcerciseScene");
        RunUntilTelling(outline == "BeakerFlaskUsage" ? "Prologue" : "PROLOGUE");
        RunUntil(() => Find(tool + "UsagePrologue").activeInHierarchy, "the prologue shown");
        Click(tool + "PrologueCloseButton");
        RunUntilTelling(outline);
    }

    static void ClickWhenItTakes<T>(string part) where T : Component
    {
        RunUntil(() => Find(part).GetComponent<T>() != null, part + " ready to take a click");
        Click(part);
    }

    [Fact]
    public void TheHotPlateHeatsToItsSettingBeforeTheStepEnds()
    {
        OpenToolUsage(4, "HotPlate", "HotPlate");
        ClickWhenItTakes<SubStageObjectClickControl>("Beaker1000ml_2");
        ClickWhenItTakes<SubStageObjectClickControl>("HotPlate_PowerButton");
        var current = Find("HotPlate_CurrentTemperature").GetComponent<Text>();
        Assert.Equal("0", current.text);
        Assert.Equal("100", Find("HotPlate_SettingTemperature").GetComponent<Text>().text);

        RunUntil(() => Find("HotPlate_TemperatureDial").GetComponent<HotPlateTemperatureControl>() != null, "the dial");
        // The pointer passes over the dial and leaves it at the set 100 degrees.
        Host.PointerOver = Find("HotPlate_TemperatureDial");
        Host.Step();
        Host.PointerOver = null;
        Host.Step();
        var sub = Find("Substage HotPlate").GetComponent<SubStageHotPlate>();
        Assert.Equal(HotPlateStageStatus.SET_TEMPERATURE, sub.GetStageStatus());
        Host.Step(120); // 25 degrees a second
        Assert.InRange(float.Parse(current.text), 45f, 55f);
        RunUntil(() => Find("HotPlate_TemperatureDial").GetComponent<HotPlateTemperatureControl>() == null, "the setting reached", 240);
        Assert.Equal("100", current.text);
        // The step ends a second after the setting is reached.
        Host.Step(50);
        Assert.Null(Find("HotPlate_PowerButton").GetComponent<SubStageObjectClickControl>());
        RunUntil(() => Find("HotPlate_PowerButton").GetComponent<SubStageObjectClickControl>() != null, "the power off step", 600);

        Click("HotPlate_PowerButton");
        Assert.Equal(string.Empty, current.text);
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the outline told");
    }

    // The pointer leaving the dial straight onto the storyline frees the camera: the wheel zooms it
    // again.
    [Fact]
    public void LeavingTheHotPlateDialOverTheUIFreesTheCamera()
    {
        OpenToolUsage(4, "HotPlate", "HotPlate");
        ClickWhenItTakes<SubStageObjectClickControl>("Beaker1000ml_2");
        ClickWhenItTakes<SubStageObjectClickControl>("HotPlate_PowerButton");
        RunUntil(() => Find("HotPlate_TemperatureDial").GetComponent<HotPlateTemperatureControl>() != null, "the dial");
        AssertLeavingOntoTheUIFreesTheCamera(Find("HotPlate_TemperatureDial"));
    }

    [Fact]
    public void TheMicroScaleWeighsTheSpoonfulOnTheZeroedDish()
    {
        OpenToolUsage(3, "MicroScale", "MicroScale");
        var display = Find("MicroScale_Text").GetComponent<Text>();
        Assert.Equal("0.1234", display.text);
        ClickWhenItTakes<SubStageObjectClickControl>("Dish_2");
        RunUntil(() => display.text == "2.5144", "the dish weighed");
        Assert.Equal(Find("MicroScale_DishPosition").transform.position, Find("Dish_2").transform.position);
        ClickWhenItTakes<SubStageObjectClickControl>("ZeroButton");
        Assert.Equal("0.0000", display.text);
        ClickWhenItTakes<SubStageObjectClickControl>("Spoon");
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the usage told");
        Assert.Equal("1.9177", display.text);
        Assert.Equal("Dish_2", Find("Powder_Potassium(Clone)").transform.parent.name);
    }

    // The usage left while the spoon sets out for the reagent: nothing of the step goes on after the
    // reset, so the spoon keeps the pose the reset gave it.
    [Fact]
    public void LeavingTheMicroScaleWhileTheSpoonMovesLeavesItAsTheResetPutIt()
    {
        OpenToolUsage(3, "MicroScale", "MicroScale");
        var display = Find("MicroScale_Text").GetComponent<Text>();
        ClickWhenItTakes<SubStageObjectClickControl>("Dish_2");
        RunUntil(() => display.text == "2.5144", "the dish weighed");
        ClickWhenItTakes<SubStageObjectClickControl>("ZeroButton");
        ClickWhenItTakes<SubStageObjectClickControl>("Spoon");
        Host.Step(10);
        Send("GMainStoryBrowser", "OnNextMainStory");
        RunUntil(() => Teller.Status == GStoryteller.EStatus.READY, "the usage stopped");
        var spoon = Find("Spoon").transform;
        var reset = spoon.eulerAngles;
        Host.Step(180);
        Assert.Equal(reset, spoon.eulerAngles);
    }

    [Fact]
    public void AFumeHoodSwitchTurnsOnlyTheWayItIsNotSet()
    {
        OpenToolUsage(5, "FumeHood", "FumeHood");
        var sub = Find("Substage FumeHood").GetComponent<SubStageFumeHood>();
        var lamp = Find("FumeHood1_LampSwitch");
        RunUntil(() => lamp.GetComponent<FumeHoodSwitchControl>() != null, "the lamp switch");
        Scroll(lamp, -0.1f); // the lamp is off: turning it off again does nothing
        Assert.NotNull(lamp.GetComponent<FumeHoodSwitchControl>());
        Assert.True(lamp.GetComponent<Highlighter>().enabled);

        Scroll(lamp, 0.1f);
        Assert.Null(lamp.GetComponent<FumeHoodSwitchControl>());
        Assert.True(Find("FumeHood1_LampOn").activeSelf);
        Assert.Equal(SubStageFumeHood.FumeHoodLampStatus.POWER_OFF, sub.GetLampPowerStatus());
        Host.Step(130); // the switch turns for two seconds
        Assert.Equal(SubStageFumeHood.FumeHoodLampStatus.POWER_ON, sub.GetLampPowerStatus());

        var blower = Find("FumeHood1_BlowerSwitch");
        RunUntil(() => blower.GetComponent<FumeHoodSwitchControl>() != null, "the blower switch");
        Scroll(blower, 0.1f);
        Assert.True(blower.GetComponent<AudioSource>().isPlaying);
        ClickWhenItTakes<SubStageObjectClickControl>("FumeHood_Door");
        Assert.Equal(SubStageFumeHood.FumeHoodDoorStatus.OPEN, sub.GetDoorStatus());

        // After the work: the lamp and the blower off, the door closed.
        RunUntil(() => lamp.GetComponent<FumeHoodSwitchControl>() != null, "the lamp switch again");
        Scroll(lamp, -0.1f);
        RunUntil(() => blower.GetComponent<FumeHoodSwitchControl>() != null, "the blower switch again");
        Scroll(blower, -0.1f);
        Assert.False(blower.GetComponent<AudioSource>().isPlaying);
        ClickWhenItTakes<SubStageObjectClickControl>("FumeHood_Door");
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the usage told");
        Assert.Equal(SubStageFumeHood.FumeHoodLampStatus.POWER_OFF, sub.GetLampPowerStatus());
        Assert.Equal(SubStageFumeHood.FumeHoodDoorStatus.CLOSE, sub.GetDoorStatus());
    }

    // The pointer leaving the switch straight onto the storyline frees the camera: the wheel zooms
    // it again.
    [Fact]
    public void LeavingAFumeHoodSwitchOverTheUIFreesTheCamera()
    {
        OpenToolUsage(5, "FumeHood", "FumeHood");
        var lamp = Find("FumeHood1_LampSwitch");
        RunUntil(() => lamp.GetComponent<FumeHoodSwitchControl>() != null, "the lamp switch");
        AssertLeavingOntoTheUIFreesTheCamera(lamp);
    }

    // Walks the camera to the table, hovers the part, leaves it straight onto the storyline, then
    // turns the wheel: a freed camera zooms.
    static void AssertLeavingOntoTheUIFreesTheCamera(GameObject part)
    {
        Send("LOCATABLES/Dropdown", "set_value", 1);
        Host.Step(90); // the camera walks to the table
        Host.PointerOver = part;
        Host.Step();
        Host.PointerOver = Find("StorylineList").transform.GetChild(0).gameObject;
        Host.Step();
        Host.PointerOver = null;
        Host.Step();
        var camera = Camera.main.transform.position;
        Host.Axis("Mouse ScrollWheel", 0.1f);
        Host.Step();
        Assert.NotEqual(camera, Camera.main.transform.position);
    }

    // Turns the wheel one notch with the pointer over the part, then takes the pointer off.
    static void Scroll(GameObject over, float wheel)
    {
        Host.PointerOver = over;
        Host.Axis("Mouse ScrollWheel", wheel);
        Host.Step();
        Host.PointerOver = null;
        Host.Step();
    }

    [Fact]
    public void APipetteTakesOnlyTheVolumeTheStepAsksForAndEndsWithTheTipInTheBasket()
    {
        OpenToolUsage(2, "Pipette", "Pipette");
        // The learner stands at the table (the toolbar's locations); the volume's zoom comes back there.
        Send("LOCATABLES/Dropdown", "set_value", 1);
        // A beaker takes no click before the step offers it.
        Assert.False(Host.Click(Find("Beaker1000ml_3")));
        ClickWhenItTakes<SubStageObjectClickControl>("Pipette20");
        ClickWhenItTakes<SubStageObjectClickControl>("Pipette Yellow Tips Box");
        RunUntil(() => Find("Pipette20").GetComponent<PipetVolumeControl>() != null, "the volume control");
        Assert.NotNull(Find("Pipette20").transform.Find("Pipette_Tips"));

        SetVolume(3); // 20 down to 17
        Assert.Equal("17.00", Find("Volume Text").GetComponent<Text>().text);
        Assert.True(Find("PipetteWarningBox").activeSelf);
        Assert.True(Find("Volume lock1").GetComponent<Highlighter>().enabled);
        Assert.Equal(PipetteStageStatus.PIPETTE_VOLUME_LOCK_CLICK, Find("Substage Pipette").GetComponent<SubStagePipette>().GetStageStatus());
        Click("PipetteWarningCloseButton");
        Assert.False(Find("PipetteWarningBox").activeSelf);

        SetVolume(2); // 17 down to 15
        Assert.False(Find("PipetteWarningBox").activeSelf);
        Assert.False(Find("Volume lock1").GetComponent<Highlighter>().enabled);
        Host.Step(2);
        Assert.Null(Find("Pipette20").GetComponent<PipetVolumeControl>());

        // Draw from the sample, let it out into the target beaker, drop the tip into the basket.
        ClickWhenItTakes<SubStageObjectClickControl>("Beaker1000ml_3");
        HoldWhenItTakes("Digital_Pipet_Button1");
        ClickWhenItTakes<SubStageObjectClickControl>("Beaker1000ml_4");
        HoldWhenItTakes("Digital_Pipet_Button1");
        ClickWhenItTakes<SubStageObjectClickControl>("WasteBasket");
        HoldWhenItTakes("Tip Ejector");
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the usage told");
        Assert.Null(Find("Pipette20").transform.Find("Pipette_Tips"));
    }

    // Holds the left button on the part for three seconds once its step lights it.
    static void HoldWhenItTakes(string part)
    {
        RunUntil(() => Find(part).GetComponent<Highlighter>().enabled, part + " ready to be pressed");
        Assert.True(Host.Press(Find(part)));
        Host.Step(180);
        Host.Release();
        Host.Step();
    }

    // Holds L over the pipette, turns the volume button down one step a notch, and lets go.
    static void SetVolume(int notches)
    {
        Host.PointerOver = Find("Pipette20");
        Host.Step();
        Host.Key(KeyCode.L, true);
        Host.Step(2);
        Host.PointerOver = Find("Digital_Pipet_Button1");
        Host.Step();
        for (int i = 0; i < notches; i++)
        {
            Host.Axis("Mouse ScrollWheel", -0.1f);
            Host.Step();
        }
        Host.Key(KeyCode.L, false);
        Host.PointerOver = null;
        Host.Step(90);
    }

    [Fact]
    public void AMassflaskIsFilledToItsMarkWithTheSpoid()
    {
        OpenToolUsage(6, "MassflaskUsage", "BeakerFlaskUsage");
        var sub = Find("Substage MassflaskUsage").GetComponent<SubstageMassflaskUsage>();
        RunUntil(() => sub.m_FlaskCalibrationMarkObj.activeSelf, "the calibration mark");
        Assert.Equal(0.8f, sub.m_BeakerLiquidVolume.level);
        Click("FlaskUsageCloseButton");
        ClickWhenItTakes<ObjectClickManager>("Massflask100ml");
        ClickWhenItTakes<ObjectClickManager>("DistilledWaterOpener");
        Assert.True(Find("DistilledWaterEmitter").activeSelf);
        Host.Step(250); // four seconds to the first level
        Assert.Equal(0.37f, sub.m_FlaskLiquidVolume.level, 3);
        ClickWhenItTakes<ObjectClickManager>("Pipette");
        ClickWhenItTakes<ObjectLongPressManager>("Pipette");
        ClickWhenItTakes<ObjectLongPressManager>("Pipette");
        Host.Step(150);
        Assert.Equal(0.41f, sub.m_FlaskLiquidVolume.level, 3);
        Assert.Equal(0.75f, sub.m_BeakerLiquidVolume.level, 3);
        RunUntil(() => sub.m_FlaskCalibrationMarkObj.activeSelf, "the mark shown again");
        Click("FlaskUsageCloseButton");
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the usage told");
    }
}
