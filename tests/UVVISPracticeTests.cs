using UnityEngine;
using Xunit;

// Opens an exam of the UV-VIS practice as the user does: skip the intro, pick the course at home, move
// the catalog to the exam's card, start it and confirm, then run until the exam's stage is told.
public abstract class PracticeSession : Session
{
    protected static void OpenExam(int card)
    {
        Click("SkipButton");
        RunUntilScene("SpectroscopicAnalysisHome");
        Click("UV-VIS Practice");
        RunUntilScene("CourseSummary");
        for (int i = 0; i < card; i++)
            Click("NextButton");
        Click("StartButton");
        Click("OK");
        RunUntilScene("PracticeScene", 900);
        RunUntilTelling();
    }

    // Runs frames until the active stage has prepared its storyboard and the storyteller tells it.
    protected static void RunUntilTelling()
    {
        for (int i = 0; i < 900 && !Telling; i++)
            Host.Step();
        Assert.True(Telling, "no stage is being told");
        Host.Step(10);
    }

    static bool Telling => GStoryteller.G && GStoryteller.G.Status == GStoryteller.EStatus.TELLING
        && GStageDirector.G.ActiveStage && GStageDirector.G.ActiveStage.ActiveStoryboard == GStoryteller.G.m_StoryOutlineName;

    // Runs until the storyteller is on the named story and tells it.
    protected static void RunUntilOutline(string outline)
    {
        for (int i = 0; i < 900 && GStoryteller.G.m_StoryOutlineName != outline; i++)
            Host.Step();
        RunUntilTelling();
    }

    // Goes on to the next exam, which stops (and so rates) the one being told.
    protected static void NextExam()
    {
        var stage = GStageDirector.G.ActiveStage;
        Click("NextStory");
        for (int i = 0; i < 900 && GStageDirector.G.ActiveStage == stage; i++)
            Host.Step();
        RunUntilTelling();
    }

    // Types into one of the UV-VIS program's input fields (its text shows in its child Text) and
    // leaves it by clicking the lab, as the user does.
    protected static void Type(string field, string text)
    {
        Click(field);
        Send(field + "/Text", "set_text", text);
        Host.Click(Host.FindAny("Laboratory"));
        Host.Step();
    }

    protected static T Proctor<T>() where T : ProctorBase => Object.FindObjectOfType<T>();

    protected static ProctorItem Row(ProctorBase proctor, string id) => System.Array.Find(proctor.ProctorItems, item => item.ID == id);
}

// Job 12: the UV-VIS practice (exam) stages, with their proctors.
public class UVVISPracticeTests : PracticeSession
{
    [Fact]
    public void TheSafetyWearingExamIsToldAndTheSuitPutOnIsScored()
    {
        OpenExam(1);
        Assert.Equal("PracticeSafetyWearingCheck", GStageDirector.G.ActiveStage.m_StageName);
        Assert.Equal("SafetyWearing", GStoryteller.G.m_StoryOutlineName);

        Click("Upper_SafeKit_Door/Handle");
        Click("Bottom_SafeKit_Door/Handle");
        Host.Step(100);
        Click("Suit");
        Click("Suit");
        Assert.True(GameObject.Find("AvatarSuit").activeSelf);

        NextExam();
        var proctor = Proctor<ProctorSafetyWearing>();
        Assert.Equal(("성공", 5), (Row(proctor, "SUIT.WEARING").Status, Row(proctor, "SUIT.WEARING").CheckCount));
        Assert.Equal("실패", Row(proctor, "GOGLE.WEARING").Status);
        Assert.Equal(5, proctor.Score);
    }

    // The glassware check gives 4 points less one a wrong disposal while fewer than four were wrong;
    // four wrong disposals fail it. The door counts as it is left when the exam ends.
    [Theory]
    [InlineData(3, "성공", 1)]
    [InlineData(4, "실패", 0)]
    public void TheLaboratoryCheckScoresTheGlasswareByTheWrongDisposals(int wrong, string status, int points)
    {
        OpenExam(0);
        Click("CloseButton");
        RunUntilOutline("LaboratoryCheck");
        var record = GEvaluationUVVIS.G;
        record.CRACK_BEAKER_DISCARD = true;
        record.CRACK_FLASK_DISCARD = true;
        record.MISSING_DISCARD_COUNT = wrong;
        Click("Door_Handle");
        Click("Door_Handle");

        NextExam();
        var proctor = Proctor<ProctorLaboratoryCheck>();
        Assert.Equal((status, points), (Row(proctor, "GLASSES.CHECK").Status, Row(proctor, "GLASSES.CHECK").CheckCount));
        Assert.Equal("실패", Row(proctor, "DOOR.CHECK").Status);
        Assert.Equal(points, proctor.Score);
    }

    // Only the exact wavelength and the exact standards in order are rated; a wrong entry leaves the
    // row unrated until it is put right.
    [Fact]
    public void TheSpectroscopyExamRatesTheWavelengthAndTheStandardsOrder()
    {
        OpenExam(4);
        var proctor = Proctor<ProctorSpectroscopyExperiment>();
        Type("WavelengthInputField", "410");
        Assert.False(GEvaluationUVVIS.G.WAVE_LENGTH);
        Assert.Equal(string.Empty, Row(proctor, "UVVIS.WAVELENGTH").Status);
        Type("WavelengthInputField", "400");
        Assert.Equal(("성공", 5), (Row(proctor, "UVVIS.WAVELENGTH").Status, Row(proctor, "UVVIS.WAVELENGTH").CheckCount));

        string[] standards = { "0", "5", "15", "10", "8" };
        for (int i = 0; i < standards.Length; i++)
            Type("ConcentrationInputField" + (i + 1), standards[i]);
        Assert.Equal(string.Empty, Row(proctor, "UVVIS.SEQUENCE").Status);
        Type("ConcentrationInputField3", "10");
        Type("ConcentrationInputField4", "15");
        Type("ConcentrationInputField5", "8");
        Assert.Equal("성공", Row(proctor, "UVVIS.SEQUENCE").Status);
        Assert.Equal(10, proctor.Score);
    }

    // The standards are rated from what the flasks hold when the exam ends, amounts matched exactly.
    [Fact]
    public void TheReferenceMaterialsExamRatesTheFlasksContents()
    {
        OpenExam(2);
        var tools = GLaboratoryToolInfo.G;
        tools.AddLaboratoryToolInfo(GameObject.Find("F.T1.1000_5"), new SolutionInfo("제1인산칼륨", 1.9177f));
        var reagent = GameObject.Find("F.H1.500_1");
        tools.AddLaboratoryToolInfo(reagent, new SolutionInfo("메타바나드산암모늄", 0.56f));
        tools.AddLaboratoryToolInfo(reagent, new SolutionInfo("몰리브덴산암모늄", 13.4f));

        NextExam();
        var proctor = Proctor<ProctorReferenceMaterials>();
        Assert.Equal(("성공", 5), (Row(proctor, "REFERENCEMATERIALS.POTASSIUM").Status, Row(proctor, "REFERENCEMATERIALS.POTASSIUM").CheckCount));
        Assert.Equal("실패", Row(proctor, "REFERENCEMATERIALS.COLORREAGENT").Status);
        Assert.True(GEvaluationUVVIS.G.METAVANADATE_WEIGHT);
        Assert.False(GEvaluationUVVIS.G.MOLYBDATE_WEIGHT);
        Assert.Equal(5, proctor.Score);
    }

    // The residues set out on the reserved slots go back to their own slots; the tools count only
    // when all three are back, the waste only when poured into the acid bottle.
    [Fact]
    public void TheArrangementExamRatesTheToolsPutBack()
    {
        OpenExam(5);
        var slots = ObjectLocationControl.G;
        var residues = Object.FindObjectOfType<SubstagePracticeLaboratoryArrangements>().m_ExperimentResidueObjList;
        var homes = Object.FindObjectOfType<SubstagePracticeLaboratoryArrangements>().m_TargetPositionObjList;
        for (int i = 0; i < residues.Length; i++)
        {
            Assert.Equal(43 + i, slots.GetPositionIndex(residues[i].name));
            Click(residues[i].name);
            Click(homes[i].name);
            Host.Step(100);
            Assert.Equal(System.Array.IndexOf(TableTargetLocationControl.G.m_LocationList, homes[i]), slots.GetPositionIndex(residues[i].name));
        }

        Click("PelraRixBrowser/NEXT");
        RunUntilOutline("Evaluation");
        var proctor = Proctor<ProctorLaboratoryArrangement>();
        Assert.Equal(("성공", 5), (Row(proctor, "TOOL.ARRANGEMENT").Status, Row(proctor, "TOOL.ARRANGEMENT").CheckCount));
        Assert.Equal("실패", Row(proctor, "LIQUID.ARRANGEMENT").Status);
    }
}
