/*
 * These tests drive the UV-VIS exercise stages through StorySession the way a learner would. Each
 * test first opens the course at a story index and picks a storyline outline. It then feeds
 * clicks, button holds, typing, wheel turns and keys through Host, and steps frames with RunUntil
 * until the stage reacts. Objects become usable only when the story offers them, which shows as an
 * enabled Highlighter or an attached click-control component, so every action waits for that
 * signal first. Assertions read state that the tests share: the active stage, the storyteller's
 * outline and status, UI texts and liquid levels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The UV-VIS exercise stages, told from the exercise course's catalog and carried out with
// the user's clicks and typing.
public class UVVISExerciseTests : StorySession
{
    /// <summary>
    /// Read through the director's singleton on every access, so it always gives the stage active
    /// at that moment rather than the one active when the test began.
    /// </summary>
    static StoryStage Active => GStageDirector.G.ActiveStage;
    /// <summary>
    /// May return null for an object that does not exist yet, which is why WaitFor and Offered test
    /// for null before anything else.
    /// </summary>
    static GameObject Find(string path) => Host.FindAny(path);
    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent counts as not shown even if its
    /// own flag is on.
    /// </summary>
    static bool Shown(string path) => Find(path).activeInHierarchy;
    static string TextOf(string path) => Find(path).GetComponent<Text>().text;

    /// <summary>
    /// Every test starts here: OpenCourse brings up the exercise scene at the given story index,
    /// and Pick then moves the browser to the wanted outline.
    /// </summary>
    static void OpenExercise(int story, string outline)
    {
        OpenCourse("UV-VIS Exercise", "CourseSummary", story, "ExcerciseScene");
        Pick(outline);
    }

    // Picks a story of the storyline in its browser once the first is told, and runs until it is
    // told.
    static void Pick(string outline)
    {
        // The outline name is only meaningful once something is being told, so it is compared only
        // after the first story starts.
        RunUntil(() => Teller.IsTelling, "the first story told");
        // A click is sent only when the first story told is a different one; when it already
        // matches, the test just waits for it to be told.
        if (Teller.m_StoryOutlineName != outline)
            Click(outline);
        RunUntilTelling(outline);
    }

    static void WaitFor(string path, int maxFrames = 1500)
    {
        // The && short-circuits, so Shown never dereferences a null object while the scene is
        // still loading.
        RunUntil(() => Find(path) != null && Shown(path), path + " shown", maxFrames);
    }

    // Runs until the story offers the object (lights it).
    static void Offered(string path)
    {
        // An enabled Highlighter is the story's sign that the object is the one it asks for now.
        RunUntil(() => Find(path) != null && Shown(path) && Find(path).GetComponent<HighlightingSystem.Highlighter>().enabled, path + " offered");
    }

    static void Use(string path)
    {
        // Waiting first matters: a click on an object that is not offered is ignored, as the
        // Molybdate click in the lab-check test shows.
        Offered(path);
        Click(path);
    }

    // Holds the left button on the offered button past its one second, then lets it go.
    static void Hold(string path)
    {
        Offered(path);
        // Asserting the press catches the case where no object is under the pointer, which would
        // otherwise make the hold do nothing without any error.
        Assert.True(Host.Press(Find(path)));
        Host.Step(120);
        Host.Release();
        // The extra frame lets the release be handled before the caller checks the result.
        Host.Step();
    }

    /// <summary>
    /// Callers compare this with exact float equality, so the stage must set the liquid level to
    /// fixed constants.
    /// </summary>
    static float Level(string path) => Find(path).GetComponent<LiquidVolumeFX.LiquidVolume>().level;

    static void Type(string field, string text)
    {
        // Imitates an edit session: activate, set the text, deactivate, then step one frame so the
        // field's listeners see the new value.
        var input = Find(field).GetComponent<InputField>();
        input.ActivateInputField();
        input.text = text;
        input.DeactivateInputField();
        Host.Step();
    }

    [Fact]
    public void TheLabCheckIsToldOnItsStageAndGoesOnAsTheLearnerActs()
    {
        OpenExercise(0, "PROLOGUE");
        // The prologue belongs to the LaboratoryCheck stage even though the picked outline is
        // PROLOGUE.
        Assert.Equal("LaboratoryCheck", Active.m_StageName);
        WaitFor("PrologueCloseButton");
        // The prologue's third button switches the panel title; the asserted text is the
        // glassware-check title.
        Click("LaboratoryCheckPrologue/Button3");
        Assert.Equal("유리기구 점검", TextOf("TitleTextObject"));
        Click("PrologueCloseButton");
        RunUntilTelling("LookAround");
        WaitFor("FreeMoveGuideOKButton");
        Click("FreeMoveGuideOKButton");

        RunUntilTelling("ChemicalsCheck");
        // The camera look-at child of Potassium appears only once the story turns to that bottle.
        WaitFor("Potassium/Main Cam LookAt");
        // Only the bottle the story points at is taken up.
        Host.Click(Find("Molybdate"));
        // Sixty frames give the ignored click time to open the detail panel, if it were going to.
        Host.Step(60);
        Assert.False(Shown("SampleDetailDescription"));
        Click("Potassium");
        WaitFor("SampleDetailCloseButton");
        Assert.Equal("인산칼륨", TextOf("SampleName"));
        Click("SampleDetailCloseButton");
        // Closing the sheet moves the story on to the next bottle, while the stage stays
        // LaboratoryCheck.
        WaitFor("Molybdate/Main Cam LookAt");
        Assert.Equal("LaboratoryCheck", Active.m_StageName);
    }

    [Fact]
    public void OnlyTheCrackedGlasswareIsDiscardedAndTheCheckEndsWithBoth()
    {
        OpenExercise(0, "GlasswareCheck");
        // An ObjectClickManager appears on the glassware only once the story makes it clickable,
        // so its presence marks the start of the check.
        RunUntil(() => Find("Beaker1000ml").GetComponent<ObjectClickManager>() != null, "glassware offered", 1500);

        // A sound beaker is not to be discarded: the warning leads back to the choice.
        Click("Beaker1000ml");
        WaitFor("DiscardGlasswareButton");
        Click("DiscardGlasswareButton");
        // Discarding the 1000 mL beaker raises a warning instead of hiding it.
        Assert.True(Shown("WarningMessageBox"));
        Assert.Contains("금이 간 유리 실험기구가 아닙니다", TextOf("MessageText"));
        Click("MessageButton");
        // Dismissing the warning brings back the keep/discard choice, and keeping leaves the
        // beaker shown.
        Assert.True(Shown("KeepGlasswareButton"));
        Click("KeepGlasswareButton");
        Host.Step(60);
        Assert.True(Shown("Beaker1000ml"));

        Click("Flask_1000ml");
        WaitFor("DiscardGlasswareButton");
        Click("DiscardGlasswareButton");
        Host.Step(60);
        // The flask is one of the two cracked pieces, so it is hidden, but one cracked piece alone
        // does not end the step.
        Assert.False(Shown("GlasswareGroup01/Flask_1000ml"));
        Assert.Equal("GlasswareCheck", Teller.m_StoryOutlineName);
        Click("Messzylinder");
        WaitFor("DiscardGlasswareButton");
        Click("DiscardGlasswareButton");
        // The second cracked piece, the cylinder, ends the glassware step and the story moves to
        // the safety kit.
        RunUntilTelling("SafetyKitCheck", 1500);
        // Stopping the step puts the discarded glassware back.
        Assert.True(Shown("GlasswareGroup01/Flask_1000ml") && Shown("GlasswareGroup01/Messzylinder"));
    }

    [Fact]
    public void TheSafetyKitChecklistMustMatchWhatTheCabinetHolds()
    {
        OpenExercise(0, "SafetyKitCheck");
        // The door handles receive a click manager only when the safety-kit step offers them.
        RunUntil(() => Find("UpperDoor/UpperDoorLeaf/Handle").GetComponent<ObjectClickManager>() != null, "the doors offered", 1500);
        Click("UpperDoor/UpperDoorLeaf/Handle");
        Click("BottomDoor/BottomDoorLeaf/Handle");
        WaitFor("CheckEquipmentBtn");

        string[] held = { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" };
        Click("CheckEquipmentBtn");
        // The wrong list leaves out GasMask and adds FireExtinguisher, which is not in the
        // cabinet: seven picks where eight are held.
        foreach (string item in held.Where(item => item != "GasMask").Append("FireExtinguisher"))
            Click("CheckItems/" + item);
        Click("CheckListConfirmButton");
        Assert.True(Shown("WarningMessageBox"));
        // A mismatch closes the checklist and shows a warning rather than keeping the list open
        // for correction.
        Assert.False(Shown("SafetyCheckList"));
        // A retry starts from an empty list.
        Assert.All(Find("CheckItems").GetComponentsInChildren<Toggle>(), toggle => Assert.False(toggle.isOn));

        Click("MessageButton");
        Click("CheckEquipmentBtn");
        // Ticking exactly the held items passes; order does not matter, since the list is ticked
        // in array order only.
        foreach (string item in held)
            Click("CheckItems/" + item);
        Click("CheckListConfirmButton");
        Assert.False(Shown("WarningMessageBox"));
        RunUntilTelling("DoorOpenCheck", 1500);
    }

    // The equipment is put on (a double click) only as the story asks for it.
    [Fact]
    public void TheSafetyEquipmentIsWornInTheOrderAsked()
    {
        // Story index 1 opens the safety-equipment storyline.
        OpenExercise(1, "PROLOGUE");
        WaitFor("SEPrologueCloseButton");
        Click("SEPrologueCloseButton");
        RunUntilTelling("SafetyEquipment");
        Use("UpperDoor/UpperDoorLeaf/Handle");
        Click("BottomDoor/BottomDoorLeaf/Handle");
        // Suit is offered first, so the Goggle double click that follows is out of order.
        Offered("Suit");
        Click("Goggle");
        Click("Goggle");
        Assert.Contains("착용할 안전보호구가 아닙니다", TextOf("MessageText"));
        // The refused goggle must not appear on the avatar.
        Assert.False(Find("Avatar/Avatar_Goggle").activeSelf);
        Click("MessageButton");
        // The order Suit, Goggle, Globes, Mask is the one the story offers; each piece is put on
        // only after Use sees it offered.
        foreach (string item in new[] { "Suit", "Goggle", "Globes", "Mask" })
        {
            Use(item);
            // Use clicks once and this second click completes the double click that puts the piece
            // on.
            Click(item);
            Assert.True(Find("Avatar/Avatar_" + item).activeSelf, item);
        }
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the wearing told");
    }

    // Closing the safety equipment prologue frees the camera: at the safety box a left drag turns it.
    [Fact]
    public void TheCameraTurnsAgainOnceTheSafetyEquipmentPrologueIsClosed()
    {
        OpenExercise(1, "PROLOGUE");
        WaitFor("SEPrologueCloseButton");
        Click("SEPrologueCloseButton");
        RunUntilTelling("SafetyEquipment");
        // Sends the location change straight to GLocatableManager instead of walking there by
        // clicks.
        Send("GLocatableManager", "ChangeLocation", "SafetyEquipment");
        // Yaw is read only after the walk ends, so the camera's own motion cannot disturb the
        // measurement.
        RunUntil(() => !GCameraDirector.G.IsWalking, "the camera at the safety box");
        float yaw = Camera.main.transform.eulerAngles.y;
        // One frame with the left button down and a Mouse X axis of 2 is the drag; the button is
        // then released.
        Host.MouseButton(0, true);
        Host.Axis("Mouse X", 2f);
        Host.Step();
        Host.MouseButton(0, false);
        Host.Step();
        // The required turn is 10 degrees for that single frame, compared to 3 decimal places; the
        // modulo keeps the wrap consistent, e.g. a yaw of 355 must become 5.
        Assert.Equal((yaw + 10f) % 360f, Camera.main.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void WeighingReadsTheScaleAtEachStepAndWeighsFromZero()
    {
        OpenExercise(7, "Weight");
        // Each tool is taken and set on its slot in turn: dish on 42, spoon on 43, reagent bottle
        // on 44.
        foreach (var (tool, slot) in new[] { ("Dish", "Target Pos42"), ("Spoon", "Target Pos43"), ("Potassium", "Target Pos44") })
        {
            // ToolObjectClickControl is attached to a tool only when the story offers it.
            RunUntil(() => Find(tool).GetComponent<ToolObjectClickControl>() != null, tool + " offered");
            Click(tool);
            Click(slot);
        }
        RunUntil(() => Find("MicroScalePowerButton").GetComponent<SubStageObjectClickControl>() != null, "the power button offered");
        Click("MicroScalePowerButton");
        // A freshly powered scale shows a fixed reading of 0.1234 before any zeroing.
        Assert.Equal("0.1234", TextOf("Scale_Text"));

        RunUntil(() => Find("Dish").GetComponent<SubStageObjectClickControl>() != null, "the dish offered");
        Click("Dish");
        Click("Target Pos49");
        // The bare dish reads 2.5144, and zeroing with it on the pan brings the display to 0.0000.
        RunUntil(() => TextOf("Scale_Text") == "2.5144", "the dish weighed");
        RunUntil(() => Find("ZeroButton").GetComponent<SubStageObjectClickControl>() != null, "the zero button offered");
        Click("ZeroButton");
        Assert.Equal("0.0000", TextOf("Scale_Text"));

        RunUntil(() => Find("Potassium_Cap").GetComponent<SubStageObjectClickControl>() != null, "the cap offered");
        Click("Potassium_Cap");
        RunUntil(() => Find("Spoon").GetComponent<SubStageObjectClickControl>() != null, "the spoon offered");
        Click("Spoon");
        Click("Potassium");
        // After the spoon dips into the reagent, it is offered again so it can be taken back out
        // with the spoonful.
        RunUntil(() => Find("Spoon").GetComponent<SubStageObjectClickControl>() != null, "the spoon in the reagent");
        Click("Spoon");
        Assert.True(Shown("WeightPanel"));
        Click("Dish");
        // Zeroed with the dish on it, the scale reads the spoonful alone.
        RunUntil(() => TextOf("Scale_Text") == "1.9177", "the sample weighed", 900);
        RunUntil(() => Find("MicroScalePowerButton").GetComponent<SubStageObjectClickControl>() != null, "the power button offered");
        Click("MicroScalePowerButton");
        // Turning the scale off clears the display to an empty string, not to zeros.
        Assert.Equal(string.Empty, TextOf("Scale_Text"));
    }

    [Fact]
    public void AbsorbanceAndConcentrationAreTakenOnlyWithTheirInputsComplete()
    {
        OpenExercise(9, "AbsorbanceMeasurement");
        // The communication button's click control marks that the measurement step is ready.
        RunUntil(() => Find("Button_6").GetComponent<SubStageObjectClickControl>() != null, "the communication button offered");
        Click("Button_6");
        RunUntil(() => Find("Monitor").GetComponent<HighlightingSystem.Highlighter>().enabled, "the program offered");
        Click("MonitorButton");

        // Auto zero wants the mounted cells checked, then the wavelength.
        Click("AutoZeroButton");
        Assert.Contains("Cell 번호", TextOf("MessageText"));
        Click("MessageButton");
        // Cell B (blank) and cells 1 to 4 are ticked; the second auto zero then complains only
        // that the wavelength is missing.
        foreach (string cell in new[] { "ToggleB", "Toggle1", "Toggle2", "Toggle3", "Toggle4" })
            Click(cell);
        Click("AutoZeroButton");
        Assert.Equal("파장을 입력하세요.", TextOf("MessageText"));
        Click("MessageButton");
        Type("WavelengthInputField", "880");
        Click("AutoZeroButton");
        // The auto zero panel echoes the typed wavelength as entered, while the measure panel
        // formats it with one decimal: 880 becomes 880.0.
        Assert.Equal("880", TextOf("AutoZeroPanel/Wavelength Text"));
        var measurement = Object.FindObjectOfType<SubstageAbsorbanceMeasurement>();
        // Measure is clicked only once the substage reports START_MEASURE; an earlier click would
        // not be taken.
        RunUntil(() => measurement.GetStageStatus() == SubstageAbsorbanceMeasurement.AbsorbanceMeasurement.START_MEASURE, "measuring");
        Click("MeasureButton");
        Assert.Equal("880.0", TextOf("MeasurePanel/Wavelength1 Text"));

        RunUntilTelling("ConcentrationCalculation");
        RunUntil(() => Find("Monitor").GetComponent<HighlightingSystem.Highlighter>().enabled, "the STC manager offered");
        Click("MonitorButton");
        // The wavelength taken at measurement carries over to the result popup of the next
        // outline.
        Assert.Equal("880", TextOf("MeasureResultPopup/Wavelength Text"));
        Click("STCManagerButton");
        Click("NewSTCButton");
        // Focus on the blank field means the new standard-curve popup is open and ready for input.
        RunUntil(() => Find("ConcentrationBlankInputField").GetComponent<InputField>().isFocused, "the standards asked for");

        // The calibration wants every standard's concentration.
        Type("ConcentrationBlankInputField", "0");
        Type("Concentration5ppmInputField", "5");
        Type("Concentration10ppmInputField", "10");
        Click("STCButton");
        // With the 15 mg/L field still empty, the calibration is refused and the story stays on
        // ConcentrationCalculation.
        Assert.Equal("농도 입력값을 확인하세요.", TextOf("MessageText"));
        Assert.Equal("ConcentrationCalculation", Teller.m_StoryOutlineName);
        Click("MessageButton");
        Type("Concentration15ppmInputField", "15");
        Type("ConcentrationSampleInputField", "8");
        Type("ABSSampleInputField", "0.187");
        Click("STCButton");
        // The result panel reproduces the typed inputs, so the 15 standard, the sample
        // concentration 8 and its absorbance 0.187 appear as entered.
        Assert.Equal("15", TextOf("STCResultPanel/Concentration3 Text"));
        Assert.Equal("8", TextOf("STCResultPanel/Concentration4 Text"));
        Assert.Equal("0.187", TextOf("STCResultPanel/ABS4 Text"));
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the calculation told");
    }

    // The digital pipette, set to 5 mL under the L key, takes 5 mL into the 5 mg/L flask and twice
    // 5 mL into the 10 mg/L one, then leaves its tip in the waste basket.
    [Fact]
    public void TheDilutionPipettesTheVolumeSetUnderTheLKeyAndDropsTheTip()
    {
        OpenExercise(7, "ReferenceMaterialsDilution");
        // Flasks are placed on slots 41 to 44 in this order, i + 1 giving the slot suffix, and
        // each cap is taken off after its flask is set.
        string[] flasks = { "Flask_100ml_blank", "Flask_100ml_5ppm", "Flask_100ml_10ppm", "Flask_100ml_15ppm" };
        for (int i = 0; i < flasks.Length; i++)
        {
            Use(flasks[i]);
            Click("Target Pos4" + (i + 1));
            Use(flasks[i] + "_Cap");
        }
        Use("Messzylinder_100ppmStandard");
        Click("Target Pos45");
        Use("Messzylinder_colorReagent");
        Click("Target Pos46");
        Use("DistilledWater");
        Click("Target Pos47");
        Use("Flask_100ml_ReferenceMaterials_Cap");
        Use("Pipette5000");
        Use("Pipette GreenBlue Tips Box");
        // The pipette is ready only when its tip child exists and a PracticePipetVolumeControl has
        // been attached.
        RunUntil(() => Find("Pipette5000/Pipette_Tips") != null && Find("Pipette5000").GetComponent<PracticePipetVolumeControl>() != null, "the tip on");

        // The dial turns only while L is held over it.
        Host.PointerOver = Find("Pipette5000/Digital_Pipet_Button5");
        Host.Axis("Mouse ScrollWheel", 0.4f);
        Host.Step();
        // Wheel input without L leaves the dial at its starting 1000.0.
        Assert.Equal("1000.0", TextOf("Pipette5000 Volume Text"));
        Host.Key(KeyCode.L, true);
        for (int i = 0; i < 40; i++)
        {
            Host.Axis("Mouse ScrollWheel", 0.4f);
            Host.Step();
        }
        Host.Key(KeyCode.L, false);
        Host.PointerOver = null;
        // Forty wheel frames at 0.4 with L held take the display from 1000.0 to 5000.0.
        Assert.Equal("5000.0", TextOf("Pipette5000 Volume Text"));

        // 5 mL into the 5 mg/L flask, then twice 5 mL into the 10 mg/L flask.
        for (int portion = 0; portion < 3; portion++)
        {
            // Each portion is pipette to source, hold to draw, pipette to target, hold to give.
            Use("Pipette5000");
            Hold("Pipette5000/Digital_Pipet_Button5");
            Use("Pipette5000");
            Hold("Pipette5000/Digital_Pipet_Button5");
            // Traced: portion 0 brings the 5 mg/L flask to 0.454, portion 1 brings the 10 mg/L
            // flask to 0.454, and portion 2 raises it to 0.51.
            RunUntil(() => Level(portion == 0 ? "Flask_100ml_5ppm/Liquid" : "Flask_100ml_10ppm/Liquid") == (portion < 2 ? 0.454f : 0.51f), "the portion in");
        }
        Use("Pipette5000");
        Use("WasteBasket");
        // The ejection button is held over the waste basket, and the tip then reappears as the
        // basket's child.
        Hold("Pipette5000/Ejection Button5");
        RunUntil(() => Find("WasteBasket/Pipette_Tips") != null, "the tip dropped");
        Assert.Null(Find("Pipette5000/Pipette_Tips"));
        Offered("Flask_100ml_ReferenceMaterials");
        // The final levels must still be the ones set by the portions after the tip is dropped.
        Assert.Equal((0.454f, 0.51f), (Level("Flask_100ml_5ppm/Liquid"), Level("Flask_100ml_10ppm/Liquid")));
    }

    // A flask told again while it moves to its slot is free to be placed anew: the next step comes.
    [Fact]
    public void TheDilutionToldAgainWhileAFlaskMovesTakesItUpAnew()
    {
        OpenExercise(7, "ReferenceMaterialsDilution");
        Use("Flask_100ml_blank");
        Click("Target Pos41");
        // Ten frames leave the flask partway to its slot when REPLAY is pressed.
        Host.Step(10);
        Click("PelraRixBrowser/REPLAY");
        RunUntilTelling("ReferenceMaterialsDilution");

        Use("Flask_100ml_blank");
        Click("Target Pos41");
        // The cap being offered shows that the replayed step accepted the flask placed anew.
        Offered("Flask_100ml_blank_Cap");
    }

    // The mounting told again while the blank flask's cap comes off puts the cap back on the flask.
    [Fact]
    public void TheMountingToldAgainWhileACapComesOffPutsItBack()
    {
        OpenExercise(9, "SampleMounting");
        var cap = Find("Erlenmeyer Flask Blank/Erlenmeyer Flask Blank_Cap").transform;
        var on = cap.position;
        Use("Spoid");
        // After ten frames the cap has left its place, which the next assertion confirms before
        // the replay.
        Host.Step(10);
        Assert.NotEqual(on, cap.position);
        Click("PelraRixBrowser/REPLAY");
        RunUntilTelling("SampleMounting");
        // Exact Vector3 equality requires the replay to restore the very position it had.
        Assert.Equal(on, cap.position);
    }

    // After the colour reagent (which puts its own nitric acid, beaker and water away), the analysis
    // sample is made from the lab's; its pipette goes through the move tool.
    [Fact]
    public void TheAnalysisSampleIsPipettedThroughTheMoveToolAfterTheColourReagent()
    {
        OpenExercise(7, "ColorReagent");
        // NextStory skips the colour reagent and then the dilution, reaching the analysis-sample
        // prologue.
        Click("NextStory");
        RunUntilTelling("ReferenceMaterialsDilution");
        Click("NextStory");
        WaitFor("AnalysisSamplePrologueCloseButton");
        Click("AnalysisSamplePrologueCloseButton");
        RunUntilTelling("PreparationOfAnalysisSamples");
        // Each entry waits for its offer before clicking; repeated names such as Spoon, Spoon are
        // the same object offered twice in a row.
        foreach (string step in new[] { "Potassium", "Target Pos41", "Potassium_Cap", "Dish", "Target Pos42", "Spoon", "Target Pos43",
            "Flask_1000ml", "Target Pos44", "MicroScalePowerButton", "Dish", "Target Pos49", "ZeroButton", "Spoon", "Spoon", "Dish", "Dish",
            "NitricAcid_Cap", "NitricAcid", "HydrochoricAcid_Cap", "HydrochoricAcid", "Flask_1000ml/Flask_Cap", "Messzylinder NitricAcid",
            "Messzylinder HydrochoricAcid", "DistilledWater", "DistilledWater", "Flask_1000ml", "Flask_500ml ColorReagent_Cap",
            "Flask_500ml ColorReagent", "Messzylinder", "Messzylinder ColorReagent", "Pipette5000", "Pipette GreenBlue Tips Box" })
            Use(step);
        var sample = Object.FindObjectOfType<SubstagePreparationOfAnalysisSample>();
        // The substage status, not a highlight, marks that the tipped pipette is ready to go to
        // the beaker.
        RunUntil(() => sample.GetStageStatus() == SubstagePreparationOfAnalysisSample.PreparationOfAnalysisSample.MOVE_PIPETTE_TO_BEAKER500ML, "the tip on");

        // 3 mL on the dial.
        Host.PointerOver = Find("Pipette5000/Digital_Pipet_Button5");
        Host.Key(KeyCode.L, true);
        for (int i = 0; i < 20; i++)
        {
            Host.Axis("Mouse ScrollWheel", 0.4f);
            Host.Step();
        }
        Host.Key(KeyCode.L, false);
        Host.PointerOver = null;

        // Taken up with the move tool and laid at the beaker.
        Click("MOVE_OBJECT");
        Click("Pipette5000");
        RunUntil(() => PelraRixToolbar.G.GetMoveObjectButtonState() == ToolbarButtonState.HOLD_OBJECT, "the pipette held");
        // A held object is reparented under HoldPoint.
        Assert.Equal("HoldPoint", Find("Pipette5000").transform.parent.name);
        // A second MOVE_OBJECT click and a target click lay the held pipette at the beaker.
        Click("MOVE_OBJECT");
        Click("Beaker500ml");
        Use("Flask_100ml_Cap");
        Hold("Pipette5000/Digital_Pipet_Button5");
        Use("Pipette5000");
        Hold("Pipette5000/Digital_Pipet_Button5");
        // The 3 mL set on the dial brings the sample flask's level to 0.475.
        RunUntil(() => Level("Flask_100ml/Liquid") == 0.475f, "3 mL in the flask");

        // The substage then asks for the pipette at the waste basket, and it is carried there by
        // the same move-tool sequence.
        RunUntil(() => sample.GetStageStatus() == SubstagePreparationOfAnalysisSample.PreparationOfAnalysisSample.MOVE_PIPETTE_TO_WASTEBASKET, "the pipette to put away");
        Click("MOVE_OBJECT");
        Click("Pipette5000");
        RunUntil(() => PelraRixToolbar.G.GetMoveObjectButtonState() == ToolbarButtonState.HOLD_OBJECT, "the pipette held");
        Assert.Equal("HoldPoint", Find("Pipette5000").transform.parent.name);
        Click("MOVE_OBJECT");
        Click("WasteBasket");
        Hold("Pipette5000/Ejection Button5");
        Offered("DistilledWater");
        // The distilled water being offered and the tip gone show the pipette step is finished.
        Assert.Null(Find("Pipette5000/Pipette_Tips"));
    }

    // Clearing up: the reagent goes only to its own place; the sample flask, its stopper off, is
    // emptied only into the acid waste bottle and then set down.
    [Fact]
    public void ClearingUpPutsTheToolsBackAndTheSampleOnlyIntoTheAcidWaste()
    {
        OpenExercise(10, "LaboratoryArrangements");
        Use("Potassium");
        // Slot 42 is not the reagent's own place, so a message appears and slot 41 is then
        // accepted.
        Click("Target Pos42");
        Assert.Contains("제1인산칼륨의 원래 위치가 아닙니다", TextOf("MessageText"));
        Click("MessageButton");
        Click("Target Pos41");
        Use("Dish");
        Click("Target Pos42");
        Use("Spoon");
        Click("Target Pos43");

        // The flask is offered for moving only once its stopper is off.
        Use("Erlenmeyer Flask Sample_Cap");
        Offered("Erlenmeyer Flask Sample");
        Click("MOVE_OBJECT");
        Click("Erlenmeyer Flask Sample");
        RunUntil(() => PelraRixToolbar.G.GetMoveObjectButtonState() == ToolbarButtonState.HOLD_OBJECT, "the flask held");
        Click("MOVE_OBJECT");
        Click("WasteLiquidBottle_Alkali");
        // The alkali bottle is refused with a message and the flask stays in hand under HoldPoint.
        Assert.Contains("폐액통이 아닙니다", TextOf("MessageText"));
        Click("MessageButton");
        Assert.Equal("HoldPoint", Find("Erlenmeyer Flask Sample").transform.parent.name);

        Click("WasteLiquidBottle_Acid");
        // Emptying into the acid bottle takes the liquid level to exactly 0.
        RunUntil(() => Level("Erlenmeyer Flask Sample/Liquid") == 0f, "the flask emptied");
        // The flask comes back to hand and the bottle's cover closes.
        Host.Step(240);
        Assert.Equal("LaboratoryArrangements", Teller.m_StoryOutlineName);
        // Setting the flask down on this slot ends the clearing up, and the storyteller reaches
        // DONE.
        Click("UVVIS Target Pos11");
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the clearing up told");
    }
}
