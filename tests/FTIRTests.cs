using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The FT-IR exercise and practice stages, from the course summary to the lab steps done with
// clicks, and the rules the practice scores by.
public class FTIRTests : Session
{
    // From home through a course's summary into its scene at the story the catalog's next button
    // reaches after `next` presses, and the story told.
    static void OpenStory(string course, string summary, string scene, int next = 0)
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
        Click(course);
        RunUntilScene(summary);
        for (int i = 0; i < next; i++)
            Click("NextButton");
        Click("StartButton");
        Click("OK");
        RunUntilScene(scene);
        Host.Step(60);
        Click("PelraRixBrowser/PLAY");
    }

    static void Until(Func<bool> done, int maxFrames = 900)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
            Host.Step();
        Assert.True(done());
    }

    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    static string Outline => GStoryteller.G.m_StoryOutlineName;
    static GEvaluationFTIR Evaluation => Find<GEvaluationFTIR>();

    static void DoubleClick(string path)
    {
        Click(path);
        Click(path);
    }

    // Leaves the practice's current main story for the next one (its substage rates on leaving).
    static void NextMainStory(string outline)
    {
        Click("GMainStoryBrowser/NextStory");
        Until(() => Outline == outline);
        Host.Step(30);
    }

    static string Status(ProctorBase proctor, string id) => Array.Find(proctor.ProctorItems, item => item.ID == id).Status;

    [Fact]
    public void TheExerciseMeasuresTheBackgroundAndTheSampleStepByStep()
    {
        OpenStory("FT-IR Exercise", "FTIRCourseSummary", "FTIRExcerciseScene", 1);
        Until(() => GameObject.Find("Prologue/SpectroscopyExperimentPrologue"));
        Click("Prologue/CloseButton");
        var sub = Find<SubstageFTIRSpectroscopyExperiment>();
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH);

        // The handle swings over the dish, then the tip closes onto it.
        Click("IR_SpectrumHandle");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE);
        Click("IR_SpectrumMount");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLICK_MONITOR);

        // The monitor's program: the sample ID, then the background scan.
        Until(() => Host.FindAny("Monitor Screen").GetComponent<HighlightingSystem.Highlighter>().enabled);
        Click("MonitorButton");
        Assert.Equal("4000", Host.FindAny("StartWaveLengthInputField/Text").GetComponent<Text>().text);
        Send("SampleIDInputField", "set_text", "A01");
        Click("Background Button");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE);
        Assert.Equal("A01", Host.FindAny("Conditions/SampleIDText").GetComponent<Text>().text);

        // The tip opens, the handle swings back, the sample goes on the dish and is clamped.
        Click("IR_SpectrumMount");
        Until(() => Host.FindAny("IR_SpectrumHandle").GetComponent<SubStageObjectClickControl>());
        Click("IR_SpectrumHandle");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH);
        Click("FTIRSample01");
        Click("IR_Spectrum_dish02");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE);
        Click("IR_SpectrumHandle");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE);
        Click("IR_SpectrumMount");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLICK_SCAN_BUTTON_PREVIEW);

        // Preview, scan, process and baseline correction.
        Until(() => Host.FindAny("Monitor Screen").GetComponent<HighlightingSystem.Highlighter>().enabled);
        Click("MonitorButton");
        Click("Scan Button");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLICK_SCAN_BUTTON && Host.FindAny("Scan Button").activeInHierarchy);
        Click("Scan Button");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLICK_PROCESS);
        Click("Process Button");
        Click("Baseline Correction Button");
        Assert.Equal("A01_1", Host.FindAny("Program Background Correction Result Panel/SampleID2Text").GetComponent<Text>().text);
        Until(() => GStoryteller.G.Status == GStoryteller.EStatus.DONE);
    }

    // Leaving the experiment while the mount closes puts the mount back where the step found it.
    [Fact]
    public void TheMountClosingWhenTheExerciseIsLeftIsPutBack()
    {
        OpenStory("FT-IR Exercise", "FTIRCourseSummary", "FTIRExcerciseScene", 1);
        Until(() => GameObject.Find("Prologue/SpectroscopyExperimentPrologue"));
        Click("Prologue/CloseButton");
        var sub = Find<SubstageFTIRSpectroscopyExperiment>();
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH);
        var mount = Host.FindAny("IR_SpectrumMount").transform;
        Vector3 origin = mount.position;
        Click("IR_SpectrumHandle");
        Until(() => sub.GetStageStatus() == SubstageFTIRSpectroscopyExperiment.SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE);
        Click("IR_SpectrumMount");
        Host.Step(10);
        Click("PelraRixBrowser/PREVIOUS");
        Until(() => Outline == "Prologue");
        Assert.Equal(origin, mount.position);
    }

    // The lab check rates on leaving: all eight reagents' sheets read, both cracked glasses thrown
    // away with one sound glass (a point off), the safety list confirmed on the second try, the
    // residues put back, and the entrance door opened and shut again (no points).
    [Fact]
    public void TheLabCheckRatesEachItemWhenThePracticeMovesOn()
    {
        OpenStory("FT-IR Practice", "FTIRCourseSummary", "FTIRPracticeScene");
        Until(() => GameObject.Find("Prologue/PracticePrologue"));
        Click("Prologue/CloseButton");
        Until(() => Outline == "LaboratoryCheck");
        Host.Step(30);

        foreach (string reagent in new[] { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone", "Nitric_Acid_Group", "Hydrochoric_Group" })
        {
            Click("SampleGroup/" + reagent);
            Until(() => GameObject.Find("SampleDetailDescription"));
            Click("SampleDetailDescription/ConfirmButton");
            Host.Step(60);
        }

        foreach (string glass in new[] { "B.T1.500_2", "F.T1.1000_4", "B.T1.250_1" })
        {
            Click(glass);
            Until(() => GameObject.Find("AbrogationConfirmMsgBox"));
            Click("AbrogationConfirmMsgBox/DiscardButton");
            Host.Step(60);
            Assert.False(Host.FindAny(glass).activeSelf);
        }
        Assert.Equal(1, Evaluation.MISSING_DISCARD_COUNT);

        Click("Upper_SafeKit_Door/Handle");
        Click("Bottom_SafeKit_Door/Handle");
        Until(() => GameObject.Find("CheckEquipmentButton"));
        string[] kit = { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" };
        for (int attempt = 7; attempt <= 8; attempt++)
        {
            Click("CheckEquipmentButton");
            for (int i = 0; i < attempt; i++)
                Click("CheckItems/" + kit[i]);
            Click("SafetyCheckList/OKButton");
            Assert.Equal(attempt == 8, Evaluation.SAFETY_TOOL_CONFIRM);
            // A wrong list clears every choice.
            Assert.Equal(attempt == 8, Host.FindAny("CheckItems/Breather").GetComponent<Toggle>().isOn);
        }

        var markers = Find<TableTargetLocationControl>().m_LocationList;
        string[] residues = { "D.T1.1", "B.T1.1000_1", "F.T1.100_1" };
        for (int i = 0; i < residues.Length; i++)
        {
            Click(residues[i]);
            Assert.True(Host.Click(markers[9 + i]));
            Host.Step(100);
        }

        Click("Door_Handle");
        Host.Step(100);
        Click("Door_Handle");
        Host.Step(100);

        NextMainStory("SafetyWearing");
        var proctor = Find<ProctorLaboratoryCheck>();
        Assert.Equal("성공", Status(proctor, "SAMPLE.MSDS"));
        Assert.Equal(3, Array.Find(proctor.ProctorItems, item => item.ID == "GLASSES.CHECK").CheckCount);
        Assert.Equal("성공", Status(proctor, "SAFETY.CHECK"));
        Assert.Equal("성공", Status(proctor, "ARRANGEMENT.CHECK"));
        Assert.Equal("실패", Status(proctor, "DOOR.CHECK"));
        Assert.Equal(4 + 3 + 4 + 4, proctor.Score);
    }

    // Only a double click puts an item on; each item worn is rated, the one left off fails.
    [Fact]
    public void SafetyWearingRatesTheItemsPutOnByDoubleClick()
    {
        OpenStory("FT-IR Practice", "FTIRCourseSummary", "FTIRPracticeScene", 1);
        Until(() => Outline == "SafetyWearing" && Host.FindAny("SafetyEquipmentGroup/Suit").GetComponent<ObjectDoubleClickManager>());
        Click("Upper_SafeKit_Door/Handle");
        Click("Bottom_SafeKit_Door/Handle");
        Host.Step(100);

        Click("SafetyEquipmentGroup/Mask");
        Host.Step(60);
        Assert.False(Evaluation.WEAR_MASK);
        foreach (string item in new[] { "Suit", "Goggle", "Globes" })
            DoubleClick("SafetyEquipmentGroup/" + item);
        Assert.True(Evaluation.WEAR_SUIT && Evaluation.WEAR_GOGGLE && Evaluation.WEAR_GLOBE);
        Assert.True(Host.FindAny("Avatar/AvatarGoggle").activeSelf);
        Assert.False(Host.FindAny("Avatar/AvatarMask").activeSelf);

        NextMainStory("SpectroscopyExperiment");
        var proctor = Find<ProctorSafetyWearing>();
        Assert.Equal("성공", Status(proctor, "SUIT.WEARING"));
        Assert.Equal("성공", Status(proctor, "GOGLE.WEARING"));
        Assert.Equal("성공", Status(proctor, "GLOBE.WEARING"));
        Assert.Equal("실패", Status(proctor, "MASK.WEARING"));
        Assert.Equal(15, proctor.Score);
        Assert.False(Host.FindAny("Avatar").activeSelf);
    }

    // The practice's instrument takes its steps in order only: the tip cannot close before the handle
    // is over the dish. A run with the sample ID the only value entered rates every step but the input.
    [Fact]
    public void ThePracticeSpectrumIsRatedStepByStep()
    {
        OpenStory("FT-IR Practice", "FTIRCourseSummary", "FTIRPracticeScene", 2);
        var sub = Find<SubstageFTIRPracticeSpectroscopyExperiment>();
        Until(() => Outline == "SpectroscopyExperiment" && Host.FindAny("IR_SpectrumMount").GetComponent<ToolObjectClickControl>());

        Click("IR_SpectrumMount");
        Assert.True(Host.FindAny("WarningMessageBox").activeSelf);
        Assert.Equal(SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.PREPARE_SUBSTAGE, sub.GetStageStatus());
        Click("WarningMessageBox/CloseButton");

        Click("IR_SpectrumHandle");
        Host.Step(130);
        Click("IR_SpectrumMount");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.CLICK_MONITOR);
        Click("MonitorButton");
        Send("SampleIDInputField", "set_text", "B02");
        Click("Background Button");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.OPEN_SPECTROMETER_HANDLE);

        Click("IR_SpectrumMount");
        Host.Step(100);
        Click("IR_SpectrumHandle");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.MOVE_SAMPLE_TO_SAMPLE_DISH);
        Click("FTIRSample02");
        Click("IR_Spectrum_dish02");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.MOVE_HANDLE_TO_SAMPLE_DISH_IN_SAMPLE);
        Click("IR_SpectrumHandle");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.CLOSE_SPECTROMETER_HANDLE_IN_SAMPLE);
        Click("IR_SpectrumMount");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.CLICK_MONITOR_IN_SAMPLE);
        Assert.True(Evaluation.SAMPLE_MOUNT);

        Click("MonitorButton");
        Click("Scan Button");
        Click("Scan Button");
        Until(() => sub.GetStageStatus() == SubstageFTIRPracticeSpectroscopyExperiment.SpectroscopyExperiment.CLICK_PROCESS);
        Click("Process Button");
        Click("Baseline Correction Button");
        Assert.True(Evaluation.BASELINE_CORRECTION);

        NextMainStory("LaboratoryArrangements");
        var proctor = Find<ProctorSpectroscopyExperiment>();
        foreach (string id in new[] { "FTIR.BACKGROUND", "FTIR.MOUNT", "FTIR.SCAN", "FTIR.BASELINE" })
            Assert.Equal("성공", Status(proctor, id));
        Assert.Equal("실패", Status(proctor, "FTIR.INPUT"));
        Assert.Equal(32, proctor.Score);
    }

    // The used sample counts as cleared only in the waste box: dropped in a waste bottle it fails.
    // The acetone back on its place counts; the results panel then adds up every exam.
    [Fact]
    public void ClearingUpRatesTheSampleByItsContainerAndTheResultsAddUp()
    {
        OpenStory("FT-IR Practice", "FTIRCourseSummary", "FTIRPracticeScene", 3);
        Until(() => Outline == "LaboratoryArrangements" && Host.FindAny("FTIRSample").GetComponent<ToolObjectClickControl>());

        Click("MOVE_OBJECT");
        Click("FTIRSample");
        Host.Step(80);
        Click("MOVE_OBJECT");
        Click("WasteLiquidBottle_Acid");
        Until(() => Host.FindAny("FTIRSample").transform.parent.name == "WasteLiquidBottle_Acid");
        Assert.False(Evaluation.SAMPLE_ARRANGEMENT);
        Host.Step(240);

        Click("MOVE_OBJECT");
        Click("Acetone_2");
        Host.Step(80);
        Click("MOVE_OBJECT");
        Click("Target Pos65");
        Until(() => Evaluation.TABLE_ACETONE_ARRANGEMENT);

        Click("PelraRixBrowser/NEXT");
        Until(() => Outline == "Evaluation" && GameObject.Find("UIRatingPanel"));
        var proctor = Find<ProctorLaboratoryArrangement>();
        Assert.Equal("실패", Status(proctor, "SAMPLE.ARRANGEMENT"));
        Assert.Equal("성공", Status(proctor, "ACETONE.ARRANGEMENT"));
        Assert.Equal("10 / 100", GameObject.Find("UIRatingPanel/TotalScore").GetComponent<Text>().text);
    }

    // A waste container takes the used sample only: with the acetone held, a click on the waste box
    // leaves the sample in its place and its rating unset, and the acetone in hand.
    [Fact]
    public void TheWasteBoxTakesNothingWhileTheAcetoneIsHeld()
    {
        OpenStory("FT-IR Practice", "FTIRCourseSummary", "FTIRPracticeScene", 3);
        Until(() => Outline == "LaboratoryArrangements" && Host.FindAny("FTIRSample").GetComponent<ToolObjectClickControl>());

        Click("MOVE_OBJECT");
        Click("Acetone_2");
        Host.Step(80);
        Click("MOVE_OBJECT");
        Click("WasteBox");
        Host.Step(240);
        Assert.Equal("SampleParentObj", Host.FindAny("FTIRSample").transform.parent.name);
        Assert.False(Evaluation.SAMPLE_ARRANGEMENT);
        Assert.Equal("HoldPoint", Host.FindAny("Acetone_2").transform.parent.name);
    }

    // Clearing up in the exercise: the acetone goes back to its place on the table, and the used
    // sample only into the waste box; a waste bottle is refused with a warning and the sample stays
    // in hand.
    [Fact]
    public void TheExerciseClearsTheAcetoneAndTheSampleOnlyIntoTheWasteBox()
    {
        OpenStory("FT-IR Exercise", "FTIRCourseSummary", "FTIRExcerciseScene", 2);
        Until(() => Host.FindAny("Acetone_2").GetComponent<ToolObjectClickControl>());
        Click("MOVE_OBJECT");
        Click("Acetone_2");
        Host.Step(80);
        Assert.True(Host.FindAny("Target Pos65").GetComponent<HighlightingSystem.Highlighter>().enabled);
        Click("MOVE_OBJECT");
        Click("Target Pos65");
        Until(() => Host.FindAny("FTIRSample").GetComponent<ToolObjectClickControl>());
        Assert.Equal("Acetone_2", Find<ObjectLocationControl>().GetPositionName(64));

        Click("MOVE_OBJECT");
        Click("FTIRSample");
        Host.Step(80);
        Click("MOVE_OBJECT");
        Click("WasteLiquidBottle_Acid");
        Assert.True(Host.FindAny("WarningMessageBox").activeSelf);
        Assert.Equal("HoldPoint", Host.FindAny("FTIRSample").transform.parent.name);
        Click("WarningMessageBox/CloseButton");
        Click("WasteBox");
        Until(() => GStoryteller.G.Status == GStoryteller.EStatus.DONE);
        Assert.Equal("WasteBox", Host.FindAny("FTIRSample").transform.parent.name);
    }
}
