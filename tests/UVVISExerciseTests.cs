using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 11: the UV-VIS exercise stages, told from the exercise course's catalog and carried out with
// the user's clicks and typing.
public class UVVISExerciseTests : StorySession
{
    static StoryStage Active => GStageDirector.G.ActiveStage;
    static GameObject Find(string path) => Host.FindAny(path);
    static bool Shown(string path) => Find(path).activeInHierarchy;
    static string TextOf(string path) => Find(path).GetComponent<Text>().text;

    static void OpenExercise(int story, string outline)
    {
        OpenCourse("UV-VIS Exercise", "CourseSummary", story, "ExcerciseScene");
        Pick(outline);
    }

    // Picks a story of the storyline in its browser once the first is told, and runs until it is
    // told.
    static void Pick(string outline)
    {
        RunUntil(() => Teller.IsTelling, "the first story told");
        if (Teller.m_StoryOutlineName != outline)
            Click(outline);
        RunUntilTelling(outline);
    }

    static void WaitFor(string path, int maxFrames = 1500)
    {
        RunUntil(() => Find(path) != null && Shown(path), path + " shown", maxFrames);
    }

    static void Type(string field, string text)
    {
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
        Assert.Equal("LaboratoryCheck", Active.m_StageName);
        WaitFor("PrologueCloseButton");
        Click("LaboratoryCheckPrologue/Button3");
        Assert.Equal("유리기구 점검", TextOf("TitleTextObject"));
        Click("PrologueCloseButton");
        RunUntilTelling("LookAround");
        WaitFor("FreeMoveGuideOKButton");
        Click("FreeMoveGuideOKButton");

        RunUntilTelling("ChemicalsCheck");
        WaitFor("Potassium/Main Cam LookAt");
        // Only the bottle the story points at is taken up.
        Host.Click(Find("Molybdate"));
        Host.Step(60);
        Assert.False(Shown("SampleDetailDescription"));
        Click("Potassium");
        WaitFor("SampleDetailCloseButton");
        Assert.Equal("인산칼륨", TextOf("SampleName"));
        Click("SampleDetailCloseButton");
        WaitFor("Molybdate/Main Cam LookAt");
        Assert.Equal("LaboratoryCheck", Active.m_StageName);
    }

    [Fact]
    public void OnlyTheCrackedGlasswareIsDiscardedAndTheCheckEndsWithBoth()
    {
        OpenExercise(0, "GlasswareCheck");
        RunUntil(() => Find("Beaker1000ml").GetComponent<ObjectClickManager>() != null, "glassware offered", 1500);

        // A sound beaker is not to be discarded: the warning leads back to the choice.
        Click("Beaker1000ml");
        WaitFor("DiscardGlasswareButton");
        Click("DiscardGlasswareButton");
        Assert.True(Shown("WarningMessageBox"));
        Assert.Contains("금이 간 유리 실험기구가 아닙니다", TextOf("MessageText"));
        Click("MessageButton");
        Assert.True(Shown("KeepGlasswareButton"));
        Click("KeepGlasswareButton");
        Host.Step(60);
        Assert.True(Shown("Beaker1000ml"));

        Click("Flask_1000ml");
        WaitFor("DiscardGlasswareButton");
        Click("DiscardGlasswareButton");
        Host.Step(60);
        Assert.False(Shown("GlasswareGroup01/Flask_1000ml"));
        Assert.Equal("GlasswareCheck", Teller.m_StoryOutlineName);
        Click("Messzylinder");
        WaitFor("DiscardGlasswareButton");
        Click("DiscardGlasswareButton");
        RunUntilTelling("SafetyKitCheck", 1500);
        // Stopping the step puts the discarded glassware back.
        Assert.True(Shown("GlasswareGroup01/Flask_1000ml") && Shown("GlasswareGroup01/Messzylinder"));
    }

    [Fact]
    public void TheSafetyKitChecklistMustMatchWhatTheCabinetHolds()
    {
        OpenExercise(0, "SafetyKitCheck");
        RunUntil(() => Find("UpperDoor/UpperDoorLeaf/Handle").GetComponent<ObjectClickManager>() != null, "the doors offered", 1500);
        Click("UpperDoor/UpperDoorLeaf/Handle");
        Click("BottomDoor/BottomDoorLeaf/Handle");
        WaitFor("CheckEquipmentBtn");

        string[] held = { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" };
        Click("CheckEquipmentBtn");
        foreach (string item in held.Where(item => item != "GasMask").Append("FireExtinguisher"))
            Click("CheckItems/" + item);
        Click("CheckListConfirmButton");
        Assert.True(Shown("WarningMessageBox"));
        Assert.False(Shown("SafetyCheckList"));
        // A retry starts from an empty list.
        Assert.All(Find("CheckItems").GetComponentsInChildren<Toggle>(), toggle => Assert.False(toggle.isOn));

        Click("MessageButton");
        Click("CheckEquipmentBtn");
        foreach (string item in held)
            Click("CheckItems/" + item);
        Click("CheckListConfirmButton");
        Assert.False(Shown("WarningMessageBox"));
        RunUntilTelling("DoorOpenCheck", 1500);
    }

    [Fact]
    public void WeighingReadsTheScaleAtEachStepAndWeighsFromZero()
    {
        OpenExercise(7, "Weight");
        foreach (var (tool, slot) in new[] { ("Dish", "Target Pos42"), ("Spoon", "Target Pos43"), ("Potassium", "Target Pos44") })
        {
            RunUntil(() => Find(tool).GetComponent<ToolObjectClickControl>() != null, tool + " offered");
            Click(tool);
            Click(slot);
        }
        RunUntil(() => Find("MicroScalePowerButton").GetComponent<SubStageObjectClickControl>() != null, "the power button offered");
        Click("MicroScalePowerButton");
        Assert.Equal("0.1234", TextOf("Scale_Text"));

        RunUntil(() => Find("Dish").GetComponent<SubStageObjectClickControl>() != null, "the dish offered");
        Click("Dish");
        Click("Target Pos49");
        RunUntil(() => TextOf("Scale_Text") == "2.5144", "the dish weighed");
        RunUntil(() => Find("ZeroButton").GetComponent<SubStageObjectClickControl>() != null, "the zero button offered");
        Click("ZeroButton");
        Assert.Equal("0.0000", TextOf("Scale_Text"));

        RunUntil(() => Find("Potassium_Cap").GetComponent<SubStageObjectClickControl>() != null, "the cap offered");
        Click("Potassium_Cap");
        RunUntil(() => Find("Spoon").GetComponent<SubStageObjectClickControl>() != null, "the spoon offered");
        Click("Spoon");
        Click("Potassium");
        RunUntil(() => Find("Spoon").GetComponent<SubStageObjectClickControl>() != null, "the spoon in the reagent");
        Click("Spoon");
        Assert.True(Shown("WeightPanel"));
        Click("Dish");
        // Zeroed with the dish on it, the scale reads the spoonful alone.
        RunUntil(() => TextOf("Scale_Text") == "1.9177", "the sample weighed", 900);
        RunUntil(() => Find("MicroScalePowerButton").GetComponent<SubStageObjectClickControl>() != null, "the power button offered");
        Click("MicroScalePowerButton");
        Assert.Equal(string.Empty, TextOf("Scale_Text"));
    }

    [Fact]
    public void AbsorbanceAndConcentrationAreTakenOnlyWithTheirInputsComplete()
    {
        OpenExercise(9, "AbsorbanceMeasurement");
        RunUntil(() => Find("Button_6").GetComponent<SubStageObjectClickControl>() != null, "the communication button offered");
        Click("Button_6");
        RunUntil(() => Find("Monitor").GetComponent<HighlightingSystem.Highlighter>().enabled, "the program offered");
        Click("MonitorButton");

        // Auto zero wants the mounted cells checked, then the wavelength.
        Click("AutoZeroButton");
        Assert.Contains("Cell 번호", TextOf("MessageText"));
        Click("MessageButton");
        foreach (string cell in new[] { "ToggleB", "Toggle1", "Toggle2", "Toggle3", "Toggle4" })
            Click(cell);
        Click("AutoZeroButton");
        Assert.Equal("파장을 입력하세요.", TextOf("MessageText"));
        Click("MessageButton");
        Type("WavelengthInputField", "880");
        Click("AutoZeroButton");
        Assert.Equal("880", TextOf("AutoZeroPanel/Wavelength Text"));
        var measurement = Object.FindObjectOfType<SubstageAbsorbanceMeasurement>();
        RunUntil(() => measurement.GetStageStatus() == SubstageAbsorbanceMeasurement.AbsorbanceMeasurement.START_MEASURE, "measuring");
        Click("MeasureButton");
        Assert.Equal("880.0", TextOf("MeasurePanel/Wavelength1 Text"));

        RunUntilTelling("ConcentrationCalculation");
        RunUntil(() => Find("Monitor").GetComponent<HighlightingSystem.Highlighter>().enabled, "the STC manager offered");
        Click("MonitorButton");
        Assert.Equal("880", TextOf("MeasureResultPopup/Wavelength Text"));
        Click("STCManagerButton");
        Click("NewSTCButton");
        RunUntil(() => Find("ConcentrationBlankInputField").GetComponent<InputField>().isFocused, "the standards asked for");

        // The calibration wants every standard's concentration.
        Type("ConcentrationBlankInputField", "0");
        Type("Concentration5ppmInputField", "5");
        Type("Concentration10ppmInputField", "10");
        Click("STCButton");
        Assert.Equal("농도 입력값을 확인하세요.", TextOf("MessageText"));
        Assert.Equal("ConcentrationCalculation", Teller.m_StoryOutlineName);
        Click("MessageButton");
        Type("Concentration15ppmInputField", "15");
        Type("ConcentrationSampleInputField", "8");
        Type("ABSSampleInputField", "0.187");
        Click("STCButton");
        Assert.Equal("15", TextOf("STCResultPanel/Concentration3 Text"));
        Assert.Equal("8", TextOf("STCResultPanel/Concentration4 Text"));
        Assert.Equal("0.187", TextOf("STCResultPanel/ABS4 Text"));
        RunUntil(() => Teller.Status == GStoryteller.EStatus.DONE, "the calculation told");
    }
}
