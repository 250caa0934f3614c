/*
 * Walks the tutorial stage through its outlines and lessons. It checks which guide panels, toolbar
 * and browsers each outline shows or hides, and plays each hands-on lesson with simulated clicks,
 * key presses, scroll-wheel input and held presses until the next outline is told. The helpers
 * wait for the step box to show a prompt or for a part to be lit with a pulsing highlight, or hold
 * a press for a set number of frames. OpenLesson reaches the content guide storyline and picks a
 * lesson from the index. The lessons check both rejected input, which shows a warning and keeps
 * the outline, and accepted input, tracing liquid levels, temperatures and slot positions.
 */
using HighlightingSystem;
using LiquidVolumeFX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tutorial stage.
public class TutorialTests : StorySession
{
    /// <summary>
    /// Casts the director's active stage, so it throws unless the tutorial stage is the active one;
    /// every test reaches TutorialStart before using it.
    /// </summary>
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
        // The story box fills in after the outline starts, so the test waits for an active message
        // before it reads the text.
        RunUntil(() => GMessageBoxStory.G.ActiveMessage != null, "the story message");
        Assert.Equal("분광분석 실험 교육 프로그램의 사용 방법을 안내합니다.", GMessageBoxStory.G.m_TargetText.text);

        // The tutorial moves on by itself once the outline is told.
        RunUntilTelling("ScreenGuide");
        // The screen guide shows one child at a time and m_ActiveChild names it: Intro here, and
        // MainScreen once that outline is told.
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
        // The storyline name has already changed by the time Send returns, so it is asserted
        // straight after.
        Send("GMainStoryBrowser", "OnNextMainStory");
        Assert.Equal("MoveGuide", Manager.ActiveStoryline.Name);
        RunUntilTelling("Move01Mouse", 2400);
        // The mouse guide shows its own panel and the script browser but not the move assist,
        // which the keyboard guide adds.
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

    // The toolbar guide shown for the toolbar lesson is gone once the content guide follows it.
    [Fact]
    public void TheToolbarGuideIsHiddenWhenTheContentGuideFollows()
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Send("GMainStoryBrowser", "OnNextMainStory");
        // Setting the name picks the outline directly and skips the ones before it in the
        // storyline.
        Manager.ActiveStoryOutlineName = "Toolbar01Move";
        RunUntilTelling("Toolbar01Move", 2400);
        Assert.True(Stage.m_ToolbarGuide.activeSelf);
        // NextStory is clicked by object name while the toolbar guide is still shown, and it moves
        // the tutorial on to ContentGuide.
        Click("NextStory");
        RunUntilTelling("ContentGuide", 2400);
        Assert.False(Stage.m_ToolbarGuide.activeSelf);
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
        // While the screen components are shown, the camera stays at the TutorialStart location.
        Assert.Equal("TutorialStart", GCameraDirector.G.ShootLocation.name);

        // A screen guide outline hides the components again.
        Manager.ActiveStoryOutlineName = "Basics";
        RunUntilTelling("Basics");
        Assert.False(Stage.m_ScreenComponent.gameObject.activeSelf);
        // The Basics outline shows the guide child named Basic, not Basics.
        Assert.Equal("Basic", Stage.m_ScreenGuide.m_ActiveChild.name);
    }

    // Runs until the step box shows the lesson's prompt.
    static void RunUntilPrompt(string prompt)
    {
        // Both checks are needed: the box must be in its SHOW state and must show exactly this
        // prompt; the prompt also serves as RunUntil's description.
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
        // Slot indices are looked up here by target name, while the hot plate lesson below uses
        // fixed indices.
        int fifth = slots.GetTargetListPositionIndex("Target Pos05"), sixth = slots.GetTargetListPositionIndex("Target Pos06");

        RunUntilPrompt("옮길 플라스크를 클릭하여 선택하세요.");
        Click("F.T3.100_01");
        RunUntilPrompt("플라스크를 옮길 위치를 클릭하세요.");
        Click("Target Pos05");
        RunUntil(() => places.GetPositionName(fifth) == "F.T3.100_01", "the flask on the fifth slot");
        // The flask sits exactly on the stored position of the fifth slot, not just near it.
        Assert.Equal(places.posList[fifth], Host.FindAny("F.T3.100_01").transform.position);

        RunUntilPrompt("다른 실험 도구를 한 번 더 선택하세요.");
        Click("F.T3.100_01");
        RunUntilPrompt("선택한 도구를 옮길 위치를 클릭하세요.");
        Click("Target Pos06");
        RunUntil(() => places.GetPositionName(sixth) == "F.T3.100_01", "the flask on the sixth slot");
        // Moving the same flask on to the sixth slot clears the fifth, whose name then reads as an
        // empty string.
        Assert.Equal(string.Empty, places.GetPositionName(fifth));
        RunUntilTelling("Guide02UsePipet");
    }

    static GameObject Find(string path) => Host.FindAny(path);

    // The content guide from the second main story on, and the lesson picked in the storyline index.
    static void OpenLesson(string lesson)
    {
        OpenTutorial();
        RunUntilTelling("TutorialStart");
        Send("GMainStoryBrowser", "OnNextMainStory");
        // The index slides out (half a second) and is rebuilt for the new storyline before the next.
        Host.Step(40);
        Send("GMainStoryBrowser", "OnNextMainStory");
        RunUntilTelling("Guide01ClickNClick", 2400);
        // Clicks the lesson's entry in the storyline index by its outline name, which must match
        // an object in the scene.
        Click(lesson);
        RunUntilTelling(lesson);
    }

    // Runs until the lesson's step lights the part (a pulsing highlight), then clicks it.
    static void WhenLit(string path)
    {
        var part = Find(path).GetComponent<Highlighter>();
        // Both enabled and tween must hold, so an enabled highlighter with no tween does not count
        // as lit.
        RunUntil(() => part.enabled && part.tween, path + " lit", 2400);
    }

    static void Hold(string path, int frames)
    {
        // Press returns false when nothing took the press, and that fails the test; the extra
        // frame after Release lets the release be handled before the caller goes on.
        Assert.True(Host.Press(Find(path)), "nothing took the press on " + path);
        Host.Step(frames);
        Host.Release();
        Host.Step();
    }

    /// <summary>
    /// Inactive children are searched too, so a liquid volume whose object is hidden still reports
    /// its level.
    /// </summary>
    static float Level(string path) => Find(path).GetComponentInChildren<LiquidVolume>(true).level;

    [Fact]
    public void ThePipetLessonTakesOnlyHalfAMillilitreAndEndsWithTheTipInTheBasket()
    {
        OpenLesson("Guide02UsePipet");
        WhenLit("Pipette1000");
        Click("Pipette1000");
        WhenLit("Pipette Blue Tips Box");
        Click("Pipette Blue Tips Box");
        WhenLit("Pipette1000");
        // Clicking the tips box attaches a Pipette_Tips child to the pipette; the last asserts of
        // this test see that same object moved to the basket.
        Assert.NotNull(Find("Pipette1000/Pipette_Tips"));
        Host.PointerOver = Find("Pipette1000");
        // The volume control is added to the pipette only at the L-key step, and one more frame
        // passes before L goes down.
        RunUntil(() => Find("Pipette1000").GetComponent<PracticePipetVolumeControl>() != null, "the L key step");
        Host.Step();
        Host.Key(KeyCode.L, true);
        WhenLit("Pipette1000/Digital_Pipet_Button");

        // Letting L go at 1000 is not the half millilitre asked for: a warning, and the lesson waits.
        Host.Key(KeyCode.L, false);
        Host.Step();
        Assert.True(Find("SubstageUsePipet/WarningMessageBox").activeSelf);
        Click("SubstageUsePipet/WarningMessageBox/OK");
        Host.PointerOver = Find("Pipette1000/Digital_Pipet_Button");
        Host.Step();
        Host.Key(KeyCode.L, true);
        Host.Step();
        // With L held throughout, five frames of scroll at -0.4 take the display from 1000 to
        // 500.0, which is 100 down per frame.
        for (int i = 0; i < 5; i++)
        {
            Host.Axis("Mouse ScrollWheel", -0.4f);
            Host.Step();
        }
        Assert.Equal("500.0", Find("Pipette1000/Volume Text").GetComponent<Text>().text);
        Host.Key(KeyCode.L, false);
        Host.PointerOver = null;

        RunUntil(() => Find("SubstageUsePipet/DistilledWaterBeaker").activeSelf, "the beakers");
        WhenLit("Pipette1000");
        Click("Pipette1000");
        Click("SubstageUsePipet/DistilledWaterBeaker");
        WhenLit("Pipette1000/Digital_Pipet_Button");
        // The first 100-frame hold is over the distilled water beaker and the second is over the
        // blank beaker, which then holds a level of 0.05.
        Hold("Pipette1000/Digital_Pipet_Button", 100);
        WhenLit("Pipette1000");
        Click("Pipette1000");
        Click("SubstageUsePipet/BlankBeaker");
        WhenLit("Pipette1000/Digital_Pipet_Button");
        Hold("Pipette1000/Digital_Pipet_Button", 100);
        WhenLit("Pipette1000");
        Assert.Equal(0.05f, Level("SubstageUsePipet/BlankBeaker"), 3);
        Click("Pipette1000");
        Click("WasteBasket");
        WhenLit("Pipette1000/EjectButton");
        // Ejecting over the waste basket moves the tip object under WasteBasket; this is checked
        // once Guide03UseSpoid is being told.
        Hold("Pipette1000/EjectButton", 100);
        RunUntilTelling("Guide03UseSpoid");
        Assert.Null(Find("Pipette1000/Pipette_Tips"));
        Assert.NotNull(Find("WasteBasket/Pipette_Tips"));
    }

    [Fact]
    public void TheSpoidLessonDrawsTheTypedSixAndDropsItIntoTheBlankBeaker()
    {
        OpenLesson("Guide03UseSpoid");
        WhenLit("DistilledWater_Spoid");
        Click("DistilledWater_Spoid");
        WhenLit("SubstageUseSpoid/DistilledWaterBeaker");
        Click("SubstageUseSpoid/DistilledWaterBeaker");
        RunUntil(() => Find("VolumeSetPanel").activeSelf, "the volume panel");

        // Only the text "6" sets the volume.
        Send("VolumeValueInputField", "set_text", "6.0");
        // Sixty frames after 6.0 is typed the mark is still shown, while after 6 it is hidden
        // without a frame being run.
        Host.Step(60);
        Assert.True(Find("VolumeSetPanelMark").activeSelf);
        Send("VolumeValueInputField", "set_text", "6");
        Assert.False(Find("VolumeSetPanelMark").activeSelf);

        WhenLit("DistilledWater_Spoid");
        // Seventy frames held plus seventy more fill the spoid to 0.3, and a UseSolution child
        // named after the source beaker records where it drew from.
        Hold("DistilledWater_Spoid", 70);
        Host.Step(70);
        Assert.Equal(0.3f, Level("DistilledWater_Spoid"), 3);
        Assert.NotNull(Find("DistilledWater_Spoid/UseSolution/DistilledWaterBeaker"));
        RunUntilPrompt("스포이드를 빈 비커로 옮기세요.");
        Click("DistilledWater_Spoid");
        Click("SubstageUseSpoid/BlankBeaker");
        RunUntilPrompt("스포이드를 다시 눌러 증류수를 떨어뜨리세요.");
        Hold("DistilledWater_Spoid", 70);
        // The drop is checked by level: the blank beaker must reach at least 0.11 before the
        // outline moves on.
        RunUntil(() => Level("SubstageUseSpoid/BlankBeaker") >= 0.11f, "the drops in the blank beaker", 120);
        RunUntilTelling("Guide04UseDistilledWater");
    }

    [Fact]
    public void TheDistilledWaterLessonGoesOnOnlyOnceTheFlaskIsFull()
    {
        OpenLesson("Guide04UseDistilledWater");
        WhenLit("SubstageUseDistilledWater/DistilledWaterBottle");
        Click("SubstageUseDistilledWater/DistilledWaterBottle");
        WhenLit("DistilledWater_Flask");
        Click("DistilledWater_Flask");
        WhenLit("SubstageUseDistilledWater/DistilledWaterBottle");

        // Half a second of holding before the water runs; a pour that stops short is not enough.
        Hold("SubstageUseDistilledWater/DistilledWaterBottle", 120);
        // After the 120-frame hold the flask's level is between 0.1 and 0.2; 400 idle frames leave
        // the outline unchanged, and a second hold of 240 frames fills it to 0.421.
        Assert.InRange(Level("DistilledWater_Flask"), 0.1f, 0.2f);
        Host.Step(400);
        Assert.Equal("Guide04UseDistilledWater", Teller.m_StoryOutlineName);
        Hold("SubstageUseDistilledWater/DistilledWaterBottle", 240);
        Assert.Equal(0.421f, Level("DistilledWater_Flask"), 3);

        RunUntilPrompt("증류수 병을 실험대 위로 되돌려 놓으세요.");
        Click("SubstageUseDistilledWater/DistilledWaterBottle");
        Click("AAS_T3.Table_Dummy_05");
        RunUntilTelling("Guide05UseHotPlate");
        Assert.Equal(Find("AAS_T3.Table_Dummy_05").transform.position, Find("SubstageUseDistilledWater/DistilledWaterBottle").transform.position);
        // By the time Guide05UseHotPlate is told, the bottle stands on the dummy table slot and
        // the flask's level is back to 0.
        Assert.Equal(0f, Level("DistilledWater_Flask"));
    }

    [Fact]
    public void TheHotPlateLessonHeatsOnlyAtOneHundredThirtyAndEndsTheTutorial()
    {
        OpenLesson("Guide05UseHotPlate");
        WhenLit("SubstageUseHotPlate/DistilledWaterBeaker");
        Click("SubstageUseHotPlate/DistilledWaterBeaker");
        Click("FumeHood1 Hotplate Target Pos01");
        WhenLit("HotPlate_PowerButton");
        var places = Object.FindObjectOfType<ObjectLocationControl>();
        // Slot 79 is where the beaker lands after the hot plate target is clicked.
        Assert.Equal("DistilledWaterBeaker", places.GetPositionName(79));
        Click("HotPlate_PowerButton");
        var setting = Find("HotPlateSettingTemperatureText").GetComponent<Text>();
        var current = Find("HotPlateCurrentTemperatureText").GetComponent<Text>();
        // Powering on shows a setting of 100, which the dial must raise to 130.
        Assert.Equal("100", setting.text);
        WhenLit("HotPlate_TemperatureDial");

        // Leaving the dial at 100 starts nothing.
        Host.PointerOver = Find("HotPlate_TemperatureDial");
        Host.Step();
        Host.PointerOver = null;
        Host.Step();
        Assert.True(Find("SubstageUseHotPlate/WarningMessageBox").activeSelf);
        Click("SubstageUseHotPlate/WarningMessageBox/OK");
        // The warning box has to be closed with OK before the dial is tried again.
        Assert.Equal("0", current.text);

        Host.PointerOver = Find("HotPlate_TemperatureDial");
        // Thirty frames of scroll at +0.1 take the setting from 100 to 130, one degree per frame
        // on average.
        for (int i = 0; i < 30; i++)
        {
            Host.Axis("Mouse ScrollWheel", 0.1f);
            Host.Step();
        }
        Assert.Equal("130", setting.text);
        Host.PointerOver = null;
        Host.Step(90);
        // After 90 frames the current reading is between 60 and 130, and it reads 130 by the time
        // the power button is lit again.
        Assert.InRange(float.Parse(current.text), 60f, 130f);
        WhenLit("HotPlate_PowerButton");
        Assert.Equal("130", current.text);
        Click("HotPlate_PowerButton");
        // Turning the power off blanks the current reading instead of setting it to 0.
        Assert.Equal(string.Empty, current.text);

        RunUntilPrompt("비커를 실험대 위로 옮기세요.");
        Click("SubstageUseHotPlate/DistilledWaterBeaker");
        Click("Target Pos11 Hood1");
        // Slot 83 is where the beaker lands after Target Pos11 Hood1 is clicked; there, its
        // liquid's turbulence2 is back to 0.
        RunUntil(() => places.GetPositionName(83) == "DistilledWaterBeaker", "the beaker back in the hood");
        Assert.Equal(0f, Find("SubstageUseHotPlate/DistilledWaterBeaker").GetComponentInChildren<LiquidVolume>().turbulence2);
        RunUntilTelling("EndOfTutorial");
    }

    // A beaker picked up and left held when the lesson is told again is put down by the reset, so
    // the first click on it picks it up again for the hot plate.
    [Fact]
    public void TheHotPlateLessonToldAgainWithTheBeakerHeldTakesItUpAnew()
    {
        OpenLesson("Guide05UseHotPlate");
        WhenLit("SubstageUseHotPlate/DistilledWaterBeaker");
        Click("SubstageUseHotPlate/DistilledWaterBeaker");
        // Replay is pressed while the beaker is still held, before any hot plate target has been
        // clicked.
        Click("PelraRixBrowser/REPLAY");
        RunUntilTelling("Guide05UseHotPlate");

        WhenLit("SubstageUseHotPlate/DistilledWaterBeaker");
        Click("SubstageUseHotPlate/DistilledWaterBeaker");
        Click("FumeHood1 Hotplate Target Pos01");
        WhenLit("HotPlate_PowerButton");
        // The beaker reaches slot 79 again, which shows that the first click after replay picked
        // it up rather than put it down.
        Assert.Equal("DistilledWaterBeaker", Object.FindObjectOfType<ObjectLocationControl>().GetPositionName(79));
    }
}
