using System;
using StoryMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The AAS courses as the user takes them: a course opened from its catalog, a story picked in the
// storyline browser, the lab objects clicked, hovered and scrolled, the program's fields typed in.
public abstract class AASSession : StorySession
{
    protected static void OpenExercise(int story) => OpenCourse("AAS Exercise", "AASCourseSummary", story, "AASExcerciseScene");

    protected static void OpenPractice(int story) => OpenCourse("AAS Practice", "AASCourseSummary", story, "AASPracticeScene");

    // Picks a story of the storyline in its browser and runs until it is told.
    protected static void Pick(string outline)
    {
        Click(outline);
        RunUntilTelling(outline);
    }

    // With the pointer over the pipette, holds L (the volume lock, which turns the button's collider
    // on), moves onto the button and turns the wheel by the steps.
    protected static void TurnVolume(string pipette, params float[] steps)
    {
        Host.PointerOver = Host.FindAny(pipette);
        Host.Key(KeyCode.L, true);
        Host.Step(2);
        Host.PointerOver = Host.FindAny(pipette + "/Digital_Pipet_Button");
        Host.Step();
        foreach (float step in steps)
        {
            Host.Axis("Mouse ScrollWheel", step);
            Host.Step();
        }
        Host.Key(KeyCode.L, false);
        Host.PointerOver = null;
        Host.Step(120);
    }

    // What the storyboard's play actor asks of a substage's props, with the story's done callback.
    protected static Func<bool> Act(string props, string command)
    {
        bool done = false;
        GStageDirector.G.ActiveStage.FindProps(props).RunPlayActor(
            new StoryPlayActor { TargetName = props, Category = StoryPlayActor.EActionCategory.PROPS, Command = EActionCommand.CUSTOM, CustomCommand = command },
            () => done = true);
        Host.Step();
        return () => done;
    }

    // Puts the offered tools on the table's free slots, one after another, as the story asks.
    protected static void MoveToTable(params string[] tools)
    {
        for (int i = 0; i < tools.Length; i++)
        {
            RunUntil(() => Has<ToolObjectClickControl>(tools[i]), tools[i] + " offered");
            Click(tools[i]);
            Click(i < 5 ? "AAS_Table_Dummy0" + (i + 1) : "Table Position0" + (i - 4));
            Host.Step(100);
        }
    }

    // Selects an object and clicks where it goes, then runs the frames its move takes.
    protected static void Move(string what, string where, int frames)
    {
        Click(what);
        Click(where);
        Host.Step(frames);
    }

    // Holds the left button on an object for the frames and lets it go.
    protected static void Hold(string path, int frames)
    {
        Assert.True(Host.Press(Host.FindAny(path)), "nothing took the press on " + path);
        Host.Step(frames);
        Host.Release();
        Host.Step();
    }

    // Turns the mouse wheel over an object by the steps.
    protected static void Wheel(string path, params float[] steps)
    {
        Host.PointerOver = Host.FindAny(path);
        Host.Step();
        foreach (float step in steps)
        {
            Host.Axis("Mouse ScrollWheel", step);
            Host.Step();
        }
        Host.PointerOver = null;
        Host.Step(200);
    }

    protected static bool Has<T>(string path) where T : Component => Host.FindAny(path).GetComponent<T>() != null;

    protected static string TextOf(string path) => Host.FindAny(path).GetComponent<Text>().text;

    protected static string InputOf(string path) => Host.FindAny(path).GetComponent<InputField>().text;

    // Types into a program field as the user does: the field gets the focus, takes the text and
    // loses the focus again.
    protected static void Type(string field, string text)
    {
        var input = Host.FindAny(field).GetComponent<InputField>();
        input.ActivateInputField();
        input.text = text;
        input.DeactivateInputField();
        Host.Step();
    }

    protected static ProctorItem Row<T>(string id) where T : ProctorBase
        => Array.Find(UnityEngine.Object.FindObjectOfType<T>().ProctorItems, item => item.ID == id);
}

// The AAS exercise stages.
public class AASExerciseTests : AASSession
{
    // The standard solutions story prepares its stage, tells the prologue until it is closed, and
    // each step of the blank standard waits for the user's move and hands on to the next.
    [Fact]
    public void TheStandardSolutionsAreToldStepByStepAsTheUserWorks()
    {
        OpenExercise(1);
        RunUntilTelling("PROLOGUE");
        Assert.Equal("AASReferenceMaterials", GStageDirector.G.ActiveStage.m_StageName);
        RunUntil(() => Host.FindAny("ReferenceMaterialsPrologue").activeSelf, "the prologue shown");
        Click("CloseButton");

        RunUntilTelling("StandardBlank");
        MoveToTable("NitricAcid", "AAS_Flask_100ml_blank", "DistilledWater");
        // Shot 3: the cap is to be opened; its clip's end opens the flask's cap next.
        RunUntil(() => Has<SubStageObjectClickControl>("NitricAcidCap"), "the cap offered");
        Click("NitricAcidCap");
        RunUntil(() => Has<SubStageObjectClickControl>("AAS_Flask_100ml_blank/FlaskCap"), "the flask's cap offered");

        // The 5000 µL pipette, already at 5 ml, takes a tip and carries the nitric acid over.
        Click("AAS_Flask_100ml_blank/FlaskCap");
        RunUntil(() => Has<SubStageObjectClickControl>("Pipette5000"), "the pipette offered");
        Click("Pipette5000");
        RunUntil(() => Has<PipetVolumeControl>("Pipette5000"), "the volume offered");
        TurnVolume("Pipette5000");
        RunUntil(() => Has<SubStageObjectClickControl>("Pipette GreenBlue Tips Box"), "the tips offered");
        Click("Pipette GreenBlue Tips Box");
        RunUntil(() => Has<SubStageObjectClickControl>("Laboratory/NitricAcid"), "the acid offered");
        Click("Laboratory/NitricAcid");
        RunUntil(() => Has<PipetPlungerButtonControl>("Pipette5000/Pipette_Plunger_Button"), "the plunger offered");
        Host.Step(100);
        Hold("Pipette5000/Pipette_Plunger_Button", 110);
        RunUntil(() => Has<SubStageObjectClickControl>("AAS_Flask_100ml_blank"), "the flask offered");
        Click("AAS_Flask_100ml_blank");
        Host.Step(200);
        Hold("Pipette5000/Pipette_Plunger_Button", 110);
        RunUntil(() => Has<SubStageObjectClickControl>("WasteBasket"), "the waste basket offered");
        Click("WasteBasket");
        RunUntil(() => Has<PracticePipetTipEjectorButtonControl>("Pipette5000/Pipette_Ejector_Button"), "the ejector offered");
        Host.Step(150);
        Hold("Pipette5000/Pipette_Ejector_Button", 120);

        // The wash bottle fills the flask while its button is held: a short press is not enough,
        // four seconds in all reach the mark and end the blank.
        RunUntil(() => Has<SubStageObjectClickControl>("DistilledWater"), "the wash bottle offered");
        Click("DistilledWater");
        RunUntil(() => Has<ButtonPressTimeChecker>("DistilledWater"), "the wash bottle's button offered");
        Hold("DistilledWater", 120);
        Host.Step(60);
        Assert.Equal("StandardBlank", Teller.m_StoryOutlineName);
        Hold("DistilledWater", 150);
        RunUntilTelling("Standard01mg");
    }

    // A click on the object while it moves to its table slot is ignored: the move ends the step
    // and the next one offers the flask.
    [Fact]
    public void AClickOnTheObjectMovingToTheTableLeavesTheMoveToEndTheStep()
    {
        OpenExercise(1);
        RunUntilTelling("PROLOGUE");
        Pick("StandardBlank");
        RunUntil(() => Has<ToolObjectClickControl>("NitricAcid"), "the acid offered");
        Click("NitricAcid");
        Click("AAS_Table_Dummy01");
        Click("NitricAcid");
        RunUntil(() => Has<ToolObjectClickControl>("AAS_Flask_100ml_blank"), "the flask offered");
    }

    // The 0.5 mg/L standard takes 500 µL of the zinc stock: the 1000 µL pipette's own 1000 is
    // refused with a warning and the lock stays offered; turned down to 500 it goes on to the tips.
    [Fact]
    public void TheDilutionPipetteMustBeSetToTheStandardsVolume()
    {
        OpenExercise(1);
        RunUntilTelling("PROLOGUE");
        Pick("Standard05mg");
        MoveToTable("NitricAcid", "AAS_ZN_bottle", "AAS_Flask_100ml_05mg", "DistilledWater");
        var set = Act("AASStandard05mg", "Set 1000Pipet Volume");

        TurnVolume("Pipette1000");
        Assert.True(Host.FindAny("WarningMessageBox").activeSelf);
        Assert.Equal("설정한 값이 0.5ml(500μl)가 아닙니다. 다시 설정해 주세요.", TextOf("MessageText"));
        Click("MessageButton");
        Assert.True(Has<PipetVolumeControl>("Pipette1000"));

        TurnVolume("Pipette1000", -0.4f, -0.4f, -0.4f, -0.4f, -0.4f);
        Assert.Equal("500.0", TextOf("Pipette1000/Volume Text"));
        Assert.False(Host.FindAny("WarningMessageBox").activeSelf);
        RunUntil(() => Has<SubStageObjectClickControl>("Pipette Blue Tips Box"), "the blue tips offered");
        Assert.False(set());
    }

    // The balance reads as it is used: switched on, with the dish put on, and zeroed with it.
    [Fact]
    public void TheBalanceReadsTheDishAndIsZeroedWithIt()
    {
        OpenExercise(2);
        RunUntilTelling("PROLOGUE");
        Pick("SampleWeight");
        MoveToTable("AAS_Beaker250ml_05mg_01", "AAS_Beaker250ml_05mg_02", "AAS_Beaker250ml_05mg_03", "Copper_Bottle", "AAS_Spoon", "AAS_Dish");

        RunUntil(() => Has<SubStageObjectClickControl>("MicroScalePowerButton"), "the balance's switch offered");
        Click("MicroScalePowerButton");
        Assert.Equal("0.1234", TextOf("MicroScaleWeightText"));
        RunUntil(() => Has<SubStageObjectClickControl>("AAS_Dish"), "the dish offered");
        Click("AAS_Dish");
        RunUntil(() => Has<SubStageObjectClickControl>("MicroScaleZeroButton"), "the zero button offered");
        Assert.Equal("2.5144", TextOf("MicroScaleWeightText"));
        Click("MicroScaleZeroButton");
        Assert.Equal("0.0000", TextOf("MicroScaleWeightText"));
        RunUntil(() => Has<SubStageObjectClickControl>("Copper_Bottle/CopperBottleCap"), "the copper's cap offered");
    }

    // The method takes the standards 0.1, 0.5 and 1.0 mg/L; anything else is refused.
    [Fact]
    public void TheMethodTakesOnlyTheStandardsConcentrations()
    {
        OpenExercise(3);
        RunUntilTelling("PROLOGUE");
        Pick("SettingMethod");
        var input = Act("AASSettingMethod", "Input Setting");
        Type("StandardFirstValueInputField", "0.1");
        Type("StdandardSecondValueInputField", "0.2");
        Type("StandardThirdValueInputField", "1.0");
        Click("ProgramDevelopPanelOKBtn");
        Assert.Equal("표준 원액의 용량이 맞지 않습니다.", TextOf("MessageText"));
        Click("MessageButton");
        Host.Step();
        Assert.False(input());

        Type("StdandardSecondValueInputField", "0.5");
        Click("ProgramDevelopPanelOKBtn");
        Host.Step(2);
        Assert.True(input());
        Assert.False(Host.FindAny("ProgramDevelop").activeSelf);
    }

    // The samples' copper contents: the reading times the flask's volume over the weighed mass, in
    // mg/kg; a weight left at 0.0 is not taken.
    [Fact]
    public void TheSampleConcentrationsFollowTheWeightsAndVolumesEntered()
    {
        OpenExercise(3);
        RunUntilTelling("PROLOGUE");
        Pick("SampleMeasurement");
        var input = Act("AASSampleMeasurement", "Input SampleWeight");
        Click("ProgramLabelsBtn");
        Type("SampleFirstWeightValueInputField", "0.0");
        Assert.True(Host.FindAny("SampleFirstWeightValueInputField/Hand").activeSelf);
        Type("SampleFirstWeightValueInputField", "0.5");
        Type("SampleFirstVolumeValueInputField", "50");
        Type("SampleSecondWeightValueInputField", "0.25");
        Type("SampleSecondVolumeValueInputField", "50");
        Type("SampleThirdWeightValueInputField", "0.5");
        Type("SampleThirdVolumeValueInputField", "100");
        Click("ProgramAnalysisBtn");
        Host.Step(2);

        Assert.Equal(("43.66m", "87.32m", "87.32m"), (InputOf("SampleFirstMeasurementValueInputField"),
            InputOf("SampleSecondMeasurementValueInputField"), InputOf("SampleThirdMeasurementValueInputField")));
        Assert.True(input());
    }

    // A weight left empty does not stop the analysis: the other samples' contents are worked out
    // and the step ends.
    [Fact]
    public void AnEmptyWeightStillEndsTheSampleMeasurement()
    {
        OpenExercise(3);
        RunUntilTelling("PROLOGUE");
        Pick("SampleMeasurement");
        var input = Act("AASSampleMeasurement", "Input SampleWeight");
        Click("ProgramLabelsBtn");
        Type("SampleFirstWeightValueInputField", "");
        Type("SampleFirstVolumeValueInputField", "50");
        Type("SampleSecondWeightValueInputField", "0.25");
        Type("SampleSecondVolumeValueInputField", "50");
        Type("SampleThirdWeightValueInputField", "0.5");
        Type("SampleThirdVolumeValueInputField", "100");
        Click("ProgramAnalysisBtn");
        Host.Step(2);

        Assert.Equal(("87.32m", "87.32m"), (InputOf("SampleSecondMeasurementValueInputField"), InputOf("SampleThirdMeasurementValueInputField")));
        Assert.True(input());
    }
}

// The AAS practice (exam) stages.
public class AASPracticeTests : AASSession
{
    // The safety wearing exam: the kit's doors opened, the suit and the goggles put on by double
    // clicks; going on to the next exam rates it.
    [Fact]
    public void TheSafetyWearingExamRatesWhatIsPutOn()
    {
        OpenPractice(1);
        RunUntilTelling("AASSafetyWearing");
        Assert.Equal("AASPracticeSafetyWearingCheck", GStageDirector.G.ActiveStage.m_StageName);
        Click("Upper_SafeKit_Door/Handle");
        Click("Bottom_SafeKit_Door/Handle");
        Host.Step(100);
        Click("Suit");
        Click("Suit");
        Click("Goggle");
        Click("Goggle");
        Assert.True(GameObject.Find("AvatarSuit").activeSelf);

        Click("NextStory");
        RunUntilTelling("AASExamReferenceMaterials");
        Assert.Equal(("성공", 1), (Row<ProctorSafetyWearing>("SUIT.WEARING").Status, Row<ProctorSafetyWearing>("SUIT.WEARING").CheckCount));
        Assert.Equal(("성공", 2), (Row<ProctorSafetyWearing>("GOGLE.WEARING").Status, Row<ProctorSafetyWearing>("GOGLE.WEARING").CheckCount));
        Assert.Equal("실패", Row<ProctorSafetyWearing>("MASK.WEARING").Status);
        Assert.Equal(3, UnityEngine.Object.FindObjectOfType<ProctorSafetyWearing>().Score);
    }

    // The laboratory check: every chemical's MSDS read and the door opened score, the cracked
    // glassware left in place does not; the evaluation at the end adds the exams up.
    [Fact]
    public void TheLaboratoryCheckRatesTheMsdsReadAndTheDoorAndTheEvaluationAddsUp()
    {
        OpenPractice(0);
        CloseThePrologueForTheLaboratoryCheck();
        foreach (var chemical in new[] { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone", "Nitric_Acid_Group", "Hydrochoric_Group" })
        {
            Click(chemical);
            Host.Step(120);
            Assert.True(Host.FindAny("SampleDetailDescription").activeSelf, chemical);
            Click("ConfirmBtn");
            Host.Step(120);
        }
        Click("Door_Handle");
        Host.Step(100);

        Click("NextStory");
        RunUntilTelling("AASSafetyWearing");
        Assert.Equal(("성공", 4), (Row<ProctorLaboratoryCheck>("SAMPLE.MSDS").Status, Row<ProctorLaboratoryCheck>("SAMPLE.MSDS").CheckCount));
        Assert.Equal("성공", Row<ProctorLaboratoryCheck>("DOOR.CHECK").Status);
        Assert.Equal(("실패", 0), (Row<ProctorLaboratoryCheck>("GLASSES.CHECK").Status, Row<ProctorLaboratoryCheck>("GLASSES.CHECK").CheckCount));
        Assert.Equal(8, UnityEngine.Object.FindObjectOfType<ProctorLaboratoryCheck>().Score);

        while (Teller.m_StoryOutlineName != "AASExamEvaluation")
        {
            string outline = Teller.m_StoryOutlineName;
            Click("NextStory");
            RunUntil(() => Teller.m_StoryOutlineName != outline, "past " + outline);
            RunUntilTelling(Teller.m_StoryOutlineName);
        }
        Assert.True(Host.FindAny("UIRatingPanel").activeSelf);
        Assert.StartsWith("8 / ", TextOf("UIRatingPanel/TotalScore"));
    }

    // The laboratory check played from its boxes: a box's button takes no click while the box is
    // hidden; both cracked pieces and one sound one discarded (the sound one fails the glassware
    // with 2), a piece of the kit looked at, the kit's list confirmed, the residues put back.
    [Fact]
    public void TheLaboratoryCheckRatesTheGlasswareTheSafetyListAndTheResiduesAsPlayed()
    {
        OpenPractice(0);
        CloseThePrologueForTheLaboratoryCheck();
        Assert.False(Host.Click(Host.FindAny("CrackGlassAbrogationBtn")));
        foreach (var glass in new[] { "F.T1.1000_4", "B.T1.500_2", "B.T1.250_1" })
        {
            Click(glass);
            Host.Step(60);
            Click("CrackGlassAbrogationBtn");
            Host.Step(60);
            Assert.False(Host.FindAny(glass).activeSelf, glass);
        }
        Click("Upper_SafeKit_Door/Handle");
        Click("Bottom_SafeKit_Door/Handle");
        Host.Step(120);
        Click("SafetyEquipmentGroup/Suit");
        Host.Step(60);
        Assert.Equal("실험복", TextOf("EquipmentDescriptionTitleTxt"));
        Click("EquipmentOKBtn");
        Host.Step(60);
        Click("CheckEquipmentBtn");
        foreach (var item in new[] { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" })
            Click("CheckItems/" + item);
        Click("SafetyCheckListOKBtn");
        Move("B.T1.1000_1", "Target Pos18", 120);
        Move("F.T1.100_1", "Target Pos14", 120);
        Move("D.T1.1", "Target Pos35", 120);

        Click("NextStory");
        RunUntilTelling("AASSafetyWearing");
        Assert.Equal(("실패", 2), (Row<ProctorLaboratoryCheck>("GLASSES.CHECK").Status, Row<ProctorLaboratoryCheck>("GLASSES.CHECK").CheckCount));
        Assert.Equal("성공", Row<ProctorLaboratoryCheck>("SAFETY.CHECK").Status);
        Assert.Equal("성공", Row<ProctorLaboratoryCheck>("ARRANGEMENT.CHECK").Status);
        Assert.Equal(8, UnityEngine.Object.FindObjectOfType<ProctorLaboratoryCheck>().Score);
    }

    // A piece discarded in the laboratory check is back on its shelf when the check is taken
    // again.
    [Fact]
    public void ADiscardedGlassIsBackWhenTheLaboratoryCheckIsTakenAgain()
    {
        OpenPractice(0);
        CloseThePrologueForTheLaboratoryCheck();
        Click("B.T1.250_1");
        Host.Step(60);
        Click("CrackGlassAbrogationBtn");
        Host.Step(60);
        Assert.False(Host.FindAny("B.T1.250_1").activeSelf);

        Click("NextStory");
        RunUntilTelling("AASSafetyWearing");
        Click("PreviousStory");
        CloseThePrologueForTheLaboratoryCheck();
        Assert.True(Host.FindAny("B.T1.250_1").activeSelf);
    }

    // Closes the practice prologue once it shows, and waits for the laboratory check to be told.
    static void CloseThePrologueForTheLaboratoryCheck()
    {
        RunUntilTelling("Prologue");
        RunUntil(() => Host.FindAny("AASPracticePrologue").activeInHierarchy, "the prologue shown");
        Click("CloseButton");
        RunUntilTelling("AASLaboratoryCheck");
    }

    // Draws with a digital pipette: a tip from its box, the stock's volume at the first stop and
    // back, all of it into the vessel at the second stop, the tip off over the waste basket.
    static void Pipette(string pipette, string tips, string from, string to)
    {
        Move(pipette, tips, 180);
        Move(pipette, from, 120);
        Hold(pipette + "/Pipette_Plunger_Button", 100);
        Host.Step(70);
        Move(pipette, to, 120);
        Hold(pipette + "/Pipette_Plunger_Button", 100);
        Host.Step(40);
        Move(pipette, "WasteBasket", 120);
        Hold(pipette + "/Pipette_Ejector_Button", 100);
        Host.Step(130);
    }

    // The standards exam: nitric acid in each flask and each filled to the mark score those items;
    // with no zinc stock drawn, neither the zinc nor the pipette volume item does.
    [Fact]
    public void TheReferenceMaterialsExamRatesWhatWentIntoEachFlask()
    {
        OpenPractice(2);
        RunUntilTelling("AASExamReferenceMaterials");
        string[] flasks = { "F.T3.100_blank", "F.T3.100_01", "F.T3.100_05", "F.T3.100_1" };
        foreach (var cap in new[] { "NitricAcid_Cap", "F.T3.100_blank_Cap", "F.T3.100_01_Cap", "F.T3.100_05_Cap", "F.T3.100_1_Cap" })
        {
            Click(cap);
            Host.Step(100);
        }
        foreach (var flask in flasks)
            Pipette("Laboratory/Pipette5000", "Pipette GreenBlue Tips Box", "NitricAcid", flask);
        // Held over a flask the wash bottle fills it to the mark; it stays in hand for the next.
        Click("Laboratory/DistilledWater");
        foreach (var flask in flasks)
        {
            Click(flask);
            Host.Step(200);
            Hold("Laboratory/DistilledWater", 250);
            Host.Step(40);
        }
        Click("Laboratory/DistilledWater");

        Click("NextStory");
        RunUntilTelling("AASExamAnalysisSamples");
        Assert.Equal("성공", Row<ProctorReferenceMaterials>("MATERIALS.USENITRICACIDVOLUME").Status);
        Assert.Equal("성공", Row<ProctorReferenceMaterials>("MATERIALS.FLASKMARK").Status);
        Assert.Equal("실패", Row<ProctorReferenceMaterials>("MATERIALS.USEZINCVOLUME").Status);
        Assert.Equal("실패", Row<ProctorReferenceMaterials>("MATERIALS.SETPIPETVOLUME").Status);
        Assert.Equal(8, UnityEngine.Object.FindObjectOfType<ProctorReferenceMaterials>().Score);
    }

    // The sample exam with one sample: copper weighed into its beaker, the three liquids dropped
    // in, the hoods on, heated until the copper is gone, poured through a filter into its flask.
    // The flask holds all of it; the hoods, the temperature and the dissolution score, while the
    // items that need every sample and the blank do not.
    [Fact]
    public void TheSampleExamFollowsOneSampleIntoItsFlask()
    {
        OpenPractice(3);
        RunUntilTelling("AASExamAnalysisSamples");
        Click("MicroScalePowerButton");
        Move("AAS_Dish", "Target Pos AAS_Right_Scale", 150);
        Click("ZeroButton");
        Click("Copper_Bottle_Cap");
        Move("Laboratory/AAS_Spoon", "Copper_Bottle", 150);
        Type("WeightValueInputField", "0.5");
        Move("Laboratory/AAS_Spoon", "AAS_Dish", 500);
        Move("AAS_Dish", "B.T3.250_1", 500);

        string[] liquids = { "HydrochoricAcid", "NitricAcid", "DistilledWater" };
        for (int i = 0; i < liquids.Length; i++)
        {
            string liquid = liquids[i], spoid = "Laboratory/" + liquid + "_Spoid";
            if (liquid != "DistilledWater")
                Click(liquid + "_Cap");
            Move(spoid, "Laboratory/" + (liquid == "DistilledWater" ? "DistilledWaterBeaker" : liquid), 150);
            Type("VolumeValueInputField", "5");
            Hold(spoid, 90);
            Host.Step(30);
            Click("B.T3.250_1");
            Host.Step(120);
            Hold(spoid, 90);
            Host.Step(60);
            Move(spoid, "Target Pos0" + (i + 1), 150);
        }
        foreach (var hood in new[] { "FumeHood1", "FumeHood2" })
        {
            Wheel(hood + "_LampSwitch", 1f);
            Wheel(hood + "_BlowerSwitch", 1f);
        }
        Move("B.T3.250_1", "FumeHood1 Hotplate Target Pos01", 300);
        Click("HotPlate_PowerButton");
        Host.PointerOver = Host.FindAny("HotPlateTemperatureDial");
        Host.Step();
        Host.PointerOver = null;
        RunUntil(() => Host.FindAny("WarningMessageBox").activeSelf, "the copper dissolved", 900);
        Assert.Equal("구리합금(Cu)의 용해가 완료되었습니다.", TextOf("MessageText"));
        Click("MessageButton");
        Move("Click_Filter_paper", "Funnels_Glass_2", 300);
        Move("B.T3.250_1", "Funnels_Glass_2", 500);
        var flask = SingleSceneObject<GLaboratoryToolInfo>.G.GetLaboratoryToolInfo("F.H2.100_1").GetAllSolutionInfo();
        Assert.Equal(new[] { "Cu", "HydrochoricAcid", "NitricAcid", "DistilledWaterBeaker" }, flask.ConvertAll(item => item.Name));

        Click("NextStory");
        RunUntilTelling("AASExamInstrumentalAnalysis");
        foreach (var id in new[] { "ANALYSIS.HUMEHOODSWITCH", "ANALYSIS.SETTEMPERATURE", "ANALYSIS.CUDISSOLUTION" })
            Assert.Equal("성공", Row<ProctorAnalysisSamples>(id).Status);
        foreach (var id in new[] { "ANALYSIS.USECUVOLUME", "ANALYSIS.SOLUTIONRATIO", "ANALYSIS.USEFILTERPAPER" })
            Assert.Equal("실패", Row<ProctorAnalysisSamples>(id).Status);
    }

    // The dropper picked up by its release after a pour is put down by a second click while the
    // beaker still fills.
    [Fact]
    public void TheDropperPickedUpAfterItsPourIsPutDownByASecondClick()
    {
        OpenPractice(3);
        RunUntilTelling("AASExamAnalysisSamples");
        string spoid = "Laboratory/HydrochoricAcid_Spoid";
        Click("HydrochoricAcid_Cap");
        Move(spoid, "Laboratory/HydrochoricAcid", 150);
        Hold(spoid, 90);
        Host.Step(30);
        Click("B.T3.250_1");
        Host.Step(120);
        Hold(spoid, 90);
        Assert.True(Host.FindAny(spoid).GetComponent<HighlightingSystem.Highlighter>().enabled);
        Click(spoid);
        Assert.False(Host.FindAny(spoid).GetComponent<HighlightingSystem.Highlighter>().enabled);
    }

    // A flask moved between two table spots and then onto the stand is held there by the funnel
    // put back over it.
    [Fact]
    public void AFlaskMovedAlongTheTableAndOntoTheStandIsHeldByItsFunnel()
    {
        OpenPractice(3);
        RunUntilTelling("AASExamAnalysisSamples");
        Click("Funnels_Glass_2");
        Host.Step(120);
        Move("F.H2.100_1", "Target Pos01", 150);
        Move("F.H2.100_1", "Target Pos02", 150);
        Move("F.H2.100_1", "FumeHood2 Stand Target Pos Flask 2", 150);
        Click("Funnels_Glass_2");
        Host.Step(120);
        Move("F.H2.100_1", "Target Pos03", 150);
        Assert.True(Host.FindAny("WarningMessageBox").activeSelf);
        Assert.Equal("깔대기가 있어 이동할 수 없습니다", TextOf("MessageText"));
    }

    // A dropper filled with the volume field left empty draws nothing, and goes on to pour into
    // the beaker.
    [Fact]
    public void ADropperFilledWithNoVolumeTypedStillPoursIntoTheBeaker()
    {
        OpenPractice(3);
        RunUntilTelling("AASExamAnalysisSamples");
        string spoid = "Laboratory/HydrochoricAcid_Spoid";
        Click("HydrochoricAcid_Cap");
        Move(spoid, "Laboratory/HydrochoricAcid", 150);
        Type("VolumeValueInputField", "");
        Hold(spoid, 90);
        Host.Step(30);
        Click("B.T3.250_1");
        Host.Step(120);
        Hold(spoid, 90);
        Host.Step(60);
        var beaker = SingleSceneObject<GLaboratoryToolInfo>.G.GetLaboratoryToolInfo("B.T3.250_1");
        Assert.NotNull(beaker);
        Assert.Equal(("HydrochoricAcid", 0f), (beaker.GetAllSolutionInfo()[0].Name, beaker.GetAllSolutionInfo()[0].Capacity));
    }

    // The instrument exam: gas, power and flame, the standards typed in order, the standards and
    // then the samples measured in their turn (a sample first is refused), the curve looked at and
    // the concentrations worked out.
    [Fact]
    public void TheInstrumentExamMeasuresTheStandardsBeforeTheSamples()
    {
        OpenPractice(4);
        RunUntilTelling("AASExamInstrumentalAnalysis");
        Wheel("AcetyleneValve", 1f, 1f, 1f, 1f);
        Wheel("AirValve", 1f, 1f, 1f, 1f);
        Click("AASPowerButton");
        Host.Step(100);
        Click("AASFireOn");
        Click("MoniterScreenBtn");
        Click("ProgramWorksheetBtn");
        Type("Standard1InputInputField", "0.1");
        Type("Standard2InputInputField", "0.5");
        Type("Standard3InputInputField", "1");
        Click("ProgramDevelopPanelOKBtn");
        Click("ProgramAnalysisStartBtn");
        Move("AAS Machine Bottle", "Target Pos40", 250);

        Click("F.AT.100.1_Cap");
        Host.Step(100);
        Move("F.AT.100.1", "AAS_Table Machinee Target Pos01", 1);
        Assert.Equal("표준용액 Blank를 측정해야 합니다.", TextOf("MessageText"));
        Click("MessageButton");
        Click("F.AT.100.1");

        int slot = 41;
        foreach (var flask in new[] { "STD.blank", "STD.01", "STD.05", "STD.1", "blank", "1", "2", "3" })
        {
            if (flask != "1")
                Click("F.AT.100." + flask + "_Cap");
            Host.Step(100);
            Move("F.AT.100." + flask, "AAS_Table Machinee Target Pos01", 200);
            Click("MoniterScreenBtn");
            Click("ProgramConfirmOKBtn");
            Host.Step(150);
            if (flask == "STD.1")
            {
                Click("MoniterScreenBtn");
                Click("CalibrationCurveGraphBtn");
                Click("CalibrationCurveOKBtn");
                Click("ProgramAnalysisStartBtn");
            }
            Move("F.AT.100." + flask, "Target Pos" + slot++, 200);
        }
        Click("MoniterScreenBtn");
        Click("LabelsTabBtn");
        foreach (var sample in new[] { "First", "Second", "Third" })
        {
            Type("Sample" + sample + "WeightValueInputField", "0.5");
            Type("Sample" + sample + "VolumeValueInputField", "50");
        }
        Click("AnalysisTabBtn");

        Click("NextStory");
        RunUntilTelling("AASExamArrangement");
        Assert.All(UnityEngine.Object.FindObjectOfType<ProctorSpectroscopyExperiment>().ProctorItems, item => Assert.Equal(item.ID + " 성공", item.ID + " " + item.Status));
    }

    // The pointer leaving a gas valve straight onto the storyline frees the camera: in free move a
    // drag turns it again.
    [Fact]
    public void LeavingAGasValveOverTheUIFreesTheCamera()
    {
        OpenPractice(4);
        RunUntilTelling("AASExamInstrumentalAnalysis");
        Host.PointerOver = Host.FindAny("AcetyleneValve");
        Host.Step();
        Host.PointerOver = Host.FindAny("StorylineList").transform.GetChild(0).gameObject;
        Host.Step();
        Host.PointerOver = null;
        Host.Key(KeyCode.W);
        Host.Step();
        var heading = Camera.main.transform.eulerAngles.y;
        Host.MouseButton(0, true);
        Host.Axis("Mouse X", 2f);
        Host.Step();
        Host.MouseButton(0, false);
        Host.Step();
        Assert.NotEqual(heading, Camera.main.transform.eulerAngles.y);
    }

    // The arrangement exam: the pipette home, both gas valves shut, a used flask emptied into a
    // waste hopper with the move tool; the results panel shows its rating.
    [Fact]
    public void TheArrangementExamIsRatedOnTheResultsPanel()
    {
        OpenPractice(5);
        RunUntilTelling("AASExamArrangement");
        Click("Pipette1000");
        Host.Step(120);
        Wheel("AcetyleneValve", -1f, -1f, -1f, -1f);
        Wheel("AirValve", -1f, -1f, -1f, -1f);
        Click("MOVE_OBJECT");
        Click("F.AT.100.STD.blank");
        Host.Step(150);
        Click("MOVE_OBJECT");
        Click("AcidHopper");
        Host.Step(400);

        Click("NextStory");
        RunUntilTelling("AASExamEvaluation");
        Assert.Equal(10, UnityEngine.Object.FindObjectOfType<ProctorLaboratoryArrangement>().Score);
        Assert.Equal("10 / 100", TextOf("UIRatingPanel/TotalScore"));
    }
}
