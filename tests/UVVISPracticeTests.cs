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

// The UV-VIS practice (exam) stages, with their proctors.
public class UVVISPracticeTests : PracticeSession
{
    // The glassware check gives 4 points less one a wrong disposal while fewer than four were wrong;
    // four wrong disposals fail it. Each piece is picked up and discarded from its box. The door
    // counts as it is left when the exam ends.
    [Theory]
    [InlineData(3, "성공", 1)]
    [InlineData(4, "실패", 0)]
    public void TheLaboratoryCheckScoresTheGlasswareByTheWrongDisposals(int wrong, string status, int points)
    {
        OpenExam(0);
        Click("CloseButton");
        RunUntilOutline("LaboratoryCheck");
        string[] glassware = { "F.T1.1000_4", "B.T1.500_2", "F.T1.1000_2", "F.T1.1000_3", "B.T1.250_2", "B.T1.1000_3" };
        for (int i = 0; i < 2 + wrong; i++)
        {
            Click("GlasswareGroupObj/" + glassware[i]);
            Host.Step(40);
            Click("CrackGlassAbrogationBtn");
            Host.Step(40);
            Assert.False(Host.FindAny("GlasswareGroupObj/" + glassware[i]).activeSelf);
        }
        Click("Door_Handle");
        Click("Door_Handle");

        NextExam();
        var proctor = Proctor<ProctorLaboratoryCheck>();
        Assert.Equal((status, points), (Row(proctor, "GLASSES.CHECK").Status, Row(proctor, "GLASSES.CHECK").CheckCount));
        Assert.Equal("실패", Row(proctor, "DOOR.CHECK").Status);
        Assert.Equal(points, proctor.Score);
    }

    // Both cracked pieces looked at and kept with OK: nothing was thrown away, so the glassware fails.
    [Fact]
    public void KeepingTheCrackedGlasswareFailsTheGlasswareCheck()
    {
        OpenExam(0);
        Click("CloseButton");
        RunUntilOutline("LaboratoryCheck");
        foreach (string glass in new[] { "F.T1.1000_4", "B.T1.500_2" })
        {
            Click("GlasswareGroupObj/" + glass);
            Host.Step(40);
            Click("CrackGlassOKBtn");
            Host.Step(40);
            Assert.True(Host.FindAny("GlasswareGroupObj/" + glass).activeSelf);
        }

        NextExam();
        var proctor = Proctor<ProctorLaboratoryCheck>();
        Assert.Equal(("실패", 0), (Row(proctor, "GLASSES.CHECK").Status, Row(proctor, "GLASSES.CHECK").CheckCount));
    }

    // A chemical's sheet counts once it is closed; the sheets pass with every bottle's, the acetone's too.
    [Fact]
    public void TheLaboratoryCheckRatesTheSheetsOfEveryBottle()
    {
        OpenExam(0);
        Click("CloseButton");
        RunUntilOutline("LaboratoryCheck");
        foreach (string bottle in new[] { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone", "Nitric_Acid_Group", "Hydrochoric_Group" })
        {
            Click("SampleGroup/" + bottle);
            Host.Step(50);
            Click("ConfirmBtn");
            Host.Step(50);
        }

        NextExam();
        var proctor = Proctor<ProctorLaboratoryCheck>();
        Assert.Equal(("성공", 4), (Row(proctor, "SAMPLE.MSDS").Status, Row(proctor, "SAMPLE.MSDS").CheckCount));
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

    // The scale is on and zeroed with a dish on it; a spoonful of the reagent goes into the dish
    // with the weight the panel shows (or one typed over it), then the dish into the vessel.
    // Returns what the scale read with the reagent in the dish.
    static string WeighInto(string dish, string bottle, string vessel, string typed = null)
    {
        Click(dish);
        Click("Target Pos49");
        Host.Step(200);
        Click(bottle + "_Cap");
        Host.Step(120);
        Click("Spoon");
        Click(bottle);
        Host.Step(200);
        Click("Spoon");
        if (typed != null)
            Send("WeightValueInputField", "set_text", typed);
        Click(dish);
        Host.Step(600);
        string reading = GameObject.Find("Scale_Text").GetComponent<UnityEngine.UI.Text>().text;
        Click(dish);
        Click(vessel);
        Host.Step(600);
        return reading;
    }

    // Pours from a bottle or cylinder into a vessel (caps opened as named).
    static void Pour(string from, string into, params string[] caps)
    {
        foreach (string cap in caps)
        {
            Click(cap);
            Host.Step(120);
        }
        Click(from);
        Click(into);
        Host.Step(400);
    }

    // Turns a hood switch on: the wheel turned up with the pointer over it.
    static void TurnOn(string hoodSwitch)
    {
        Host.PointerOver = GameObject.Find(hoodSwitch);
        Host.Axis("Mouse ScrollWheel", 1f);
        Host.Step(40);
        Host.PointerOver = null;
    }

    // The potassium standard counts only weighed exactly on the zeroed scale into the standard
    // flask; a weight typed over the panel's goes into the flask as typed.
    [Theory]
    [InlineData(null, "성공", 5)]
    [InlineData("1.9000", "실패", 0)]
    public void TheReferenceMaterialsExamRatesThePotassiumWeighedIntoTheStandardFlask(string typed, string status, int points)
    {
        OpenExam(2);
        Click("MicroScalePowerButton");
        Click("ZeroButton");
        Click("F.T1.1000_5_Cap");
        Assert.Equal(typed ?? "1.9177", WeighInto("D.T1.1", "Potassium", "F.T1.1000_5", typed));

        NextExam();
        var proctor = Proctor<ProctorReferenceMaterials>();
        Assert.Equal((status, points), (Row(proctor, "REFERENCEMATERIALS.POTASSIUM").Status, Row(proctor, "REFERENCEMATERIALS.POTASSIUM").CheckCount));
        Assert.Equal(points, proctor.Score);
    }

    // Held half a second, the weight panel's plus steps the weight by ten-thousandths, faster the
    // longer it is held.
    [Fact]
    public void HoldingTheWeightPanelsPlusRaisesTheWeightByTenThousandths()
    {
        OpenExam(2);
        Click("MicroScalePowerButton");
        Click("ZeroButton");
        Click("D.T1.1");
        Click("Target Pos49");
        Host.Step(200);
        Click("Potassium_Cap");
        Host.Step(120);
        Click("Spoon");
        Click("Potassium");
        Host.Step(200);
        Click("Spoon");
        var weight = Host.FindAny("WeightValueInputField").GetComponent<UnityEngine.UI.InputField>();
        Assert.True(weight.gameObject.activeInHierarchy);
        float before = float.Parse(weight.text);
        Assert.True(Host.Press(Host.FindAny("WeightPlus")));
        Host.Step(30);
        Host.Release();
        Host.Step();
        Assert.InRange(float.Parse(weight.text) - before, 0.005f, 0.01f);
    }

    // The colour reagent's metavanadate and molybdate weighed into their beakers and the nitric acid
    // measured 100 + 25 in the hood, with the hood's lamp and blower on; the water poured from a
    // filled cylinder into a 100 mL flask; the pipette dialled (L held, wheel over the dial), a
    // tip mounted, a standard drawn and given into the 5 ppm flask. The dilution never passes: the
    // pipetted standard is recorded, the colour reagent in the standards' flasks never is.
    [Fact]
    public void TheReferenceMaterialsExamRatesTheColourReagentTheHoodAndTheWater()
    {
        OpenExam(2);
        TurnOn("FumeHood1_LampSwitch");
        TurnOn("FumeHood1_BlowerSwitch");
        Click("MicroScalePowerButton");
        Click("ZeroButton");
        WeighInto("D.T1.2", "MetaVanadate", "B.T1.500_1");
        WeighInto("D.T1.3", "Molybdate", "B.T1.250_1");
        Pour("NitricAcid.H1", "C.H1.100_1", "NitricAcid.H1_Cap");
        Pour("NitricAcid.H1", "C.H1.100_2");

        Pour("DistilledWater", "C.T1.100_1");
        Host.Press(GameObject.Find("DistilledWater"));
        Host.Step(150);
        Host.Release();
        Host.Step(130);
        Assert.True(GameObject.Find("C.T1.100_1").GetComponent<LiquidVolumeFX.LiquidVolume>().level > 0.4f);
        Pour("C.T1.100_1", "F.T1.100_5", "F.T1.100_5_Cap");
        Host.Step(150);

        Click("Pipette5000");
        Click("Pipette GreenBlue Tips Box");
        Host.Step(200);
        Host.PointerOver = GameObject.Find("Pipette5000");
        Host.Key(KeyCode.L, true);
        Host.Step();
        Host.PointerOver = GameObject.Find("Digital_Pipet_Button5");
        for (int i = 0; i < 2; i++)
        {
            Host.Axis("Mouse ScrollWheel", -0.4f);
            Host.Step(2);
        }
        Host.Key(KeyCode.L, false);
        Host.PointerOver = null;
        Host.Step();
        Assert.Equal("4800.0", GameObject.Find("Volume Text").GetComponent<UnityEngine.UI.Text>().text);
        Pour("Pipette5000", "F.T1.100_5");
        foreach (string flask in new[] { null, "F.T3.100_2_5ppm" })
        {
            if (flask != null)
                Pour("Pipette5000", flask, flask + "_Cap");
            Host.Press(GameObject.Find("Digital_Pipet_Button5"));
            Host.Step(100);
            Host.Release();
            Host.Step(80);
        }
        Assert.True(GEvaluationUVVIS.G.STD_5PPM_VOLUME);

        NextExam();
        var proctor = Proctor<ProctorReferenceMaterials>();
        foreach (string row in new[] { "COLORREAGENT", "SWITCH", "DISTILLEDWATER" })
            Assert.Equal(("성공", 5), (Row(proctor, "REFERENCEMATERIALS." + row).Status, Row(proctor, "REFERENCEMATERIALS." + row).CheckCount));
        Assert.Equal("실패", Row(proctor, "REFERENCEMATERIALS.DILUTION").Status);
        Assert.Equal(15, proctor.Score);
    }

    // The sample's monoammonium phosphate weighed into its flask with the nitric and hydrochloric
    // acid measured in hood 2 and poured in, the hood's lamp and blower on. The acids count only
    // both poured; the melting is never rated right (no step records it).
    [Theory]
    [InlineData(true, "성공", 15)]
    [InlineData(false, "실패", 5)]
    public void TheAnalysisSampleExamRatesTheReagentsAndTheHood(bool bothAcids, string status, int score)
    {
        OpenExam(3);
        TurnOn("FumeHood2_LampSwitch");
        TurnOn("FumeHood2_BlowerSwitch");
        Click("MicroScalePowerButton");
        Click("ZeroButton");
        Click("F.T1.1000_1_Cap");
        WeighInto("D.T1.1", "MonoAmmonium Phosphate", "F.T1.1000_1");
        Pour("NitricAcid.H2", "C.H2.100_2", "NitricAcid.H2_Cap");
        Pour("C.H2.100_2", "F.T1.1000_1");
        if (bothAcids)
        {
            Pour("HydrochoricAcid.H2", "C.H2.100_3", "HydrochoricAcid.H2_Cap");
            Pour("C.H2.100_3", "F.T1.1000_1");
        }

        NextExam();
        var proctor = Proctor<ProctorAnalysisSamples>();
        Assert.Equal(status, Row(proctor, "ANALYSISSAMPLES.CAPACITY").Status);
        Assert.Equal(("성공", 5), (Row(proctor, "ANALYSISSAMPLES.SWITCH").Status, Row(proctor, "ANALYSISSAMPLES.SWITCH").CheckCount));
        Assert.Equal("실패", Row(proctor, "ANALYSISSAMPLES.MELTING").Status);
        Assert.Equal(score, proctor.Score);
    }

    // The pipette leaves its slot for the hood's 100 mL flask; topping the flask up from the wash
    // bottle standing at it then sends the pipette back to where it stood.
    [Fact]
    public void ToppingUpTheFlaskAfterPipettingPutsThePipetteBack()
    {
        OpenExam(3);
        var pipette = GameObject.Find("Pipette5000");
        Vector3 home = pipette.transform.position;
        Pour("DistilledWater.H2", "F.H2.100_1", "F.H2.100_1_Cap");
        Click("Pipette5000");
        Click("Pipette GreenBlue Tips Box");
        Host.Step(200);
        Pour("Pipette5000", "F.H2.100_1");
        Assert.NotEqual(home, pipette.transform.position);
        Host.Press(GameObject.Find("DistilledWater.H2"));
        Host.Step(300);
        Host.Release();
        Host.Step(130);
        Assert.Equal(home, pipette.transform.position);
    }

    // The cuvettes go into their cells with the cover open, each is filled from its flask with its
    // own spoid, and the measurement starts only with the cover closed; the program then runs from
    // the wavelength to the new standard curve, and the absorbances typed right are rated.
    [Fact]
    public void TheSpectroscopyExamMountsFillsAndMeasuresTheCuvettes()
    {
        OpenExam(4);
        string[] kinds = { "Blank", "5ppm", "10ppm", "15ppm", "Sample" };
        Click("Optizen_UV_Cover");
        Host.Step(130);
        for (int i = 0; i < kinds.Length; i++)
        {
            Click("Cuvette " + kinds[i]);
            Click("UVVIS Target Pos" + (6 + i).ToString("00"));
            Host.Step(250);
        }
        foreach (string kind in kinds)
        {
            string spoid = kind == "Blank" ? "Spoid" : "Spoid " + kind;
            Pour(spoid, "Erlenmeyer Flask " + kind, "Erlenmeyer Flask " + kind + "_Cap");
            foreach (string into in new[] { "Cuvette " + kind, null })
            {
                Host.Press(GameObject.Find(spoid));
                Host.Step(70);
                Host.Release();
                Host.Step(into == null ? 250 : 130);
                if (into != null)
                    Click(into);
                Host.Step(130);
            }
            Assert.Equal(0.67f, GameObject.Find("Cuvette " + kind).GetComponent<LiquidVolumeFX.LiquidVolume>().level);
        }

        Click("Button_6");
        Assert.Equal("분광분석기기의 커버가 열려 있습니다.", GameObject.Find("MessageText").GetComponent<UnityEngine.UI.Text>().text);
        Click("Optizen_UV_Cover");
        Host.Step(130);
        Click("Button_6");
        Click("MonitorButtonObj");
        Type("WavelengthInputField", "400");
        foreach (string toggle in new[] { "ToggleB", "Toggle1", "Toggle2", "Toggle3", "Toggle4" })
            Click(toggle);
        foreach (string step in new[] { "AutoZeroButtonObj", "MeasureButtonObj", "STCManagerButtonObj", "NewSTCButtonObj" })
            Click(step);
        Assert.True(GameObject.Find("STCPopupObj").activeSelf);

        string[] absorbances = { "0.017", "0.122", "0.231", "0.339", "0.178" };
        for (int i = 0; i < absorbances.Length; i++)
            Type("AbsorbanceorbanceInputField" + (i + 1), absorbances[i]);
        var proctor = Proctor<ProctorSpectroscopyExperiment>();
        Assert.Equal(string.Empty, Row(proctor, "UVVIS.VALUE").Status);
        Type("AbsorbanceorbanceInputField5", "0.187");
        Assert.Equal(("성공", 10), (Row(proctor, "UVVIS.VALUE").Status, Row(proctor, "UVVIS.VALUE").CheckCount));
        Assert.Equal(15, proctor.Score);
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
