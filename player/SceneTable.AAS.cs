// Scene table part: the AAS exercise and practice (exam) stages of "AASExcerciseScene" and
// "AASPracticeScene": the stages the storyboards name, their substages and props, and the lab objects
// the substages reach. Those are one set under "Laboratory", shared by name as in the one lab scene:
// a field's object is named after the field (m_ZincCapObj -> ZincCap) unless the code looks it up
// by another name (the names below), and carries the parts the code finds in it by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using LiquidVolumeFX;
using Obi;
using Pixelplacement;
using UnityEngine;
using UnityEngine.UI;
using HighlightingSystem;

public static partial class SceneTable
{
    /// <summary>
    /// Root that AASLabObject resolves every path under. AASLabBegin sets it at the start of each
    /// course scene's build, so it must run before any lab object is looked up or made. An empty
    /// path returns this root itself.
    /// </summary>
    static Transform s_AASLab;
    /// <summary>
    /// Chooses the tables AASLabWire reads: the practice names and lists when true, the exercise
    /// ones when false. AddAASPracticeStages holds it true only while it wires its own stages and
    /// props.
    /// </summary>
    static bool s_AASPractice;
    /// <summary>
    /// One Material per field name (less m_), so fields of the same name on different scripts all
    /// share one instance. AASLabBegin replaces it with an empty table for each course scene.
    /// </summary>
    static Dictionary<string, Material> s_AASMaterials;

    // Lab objects the code names: field name (without m_ and Obj) -> path under Laboratory.
    static readonly Dictionary<string, string> s_AASNames = new Dictionary<string, string>
    {
        { "NitricAcidCap", "NitricAcid/NitricAcidCap" },
        { "NitricAcidCappAni", "NitricAcid/NitricAcidCap" },
        { "Zinc", "AAS_ZN_bottle" },
        { "ZincCap", "AAS_ZN_bottle/ZincCap" },
        { "ZincCapAni", "AAS_ZN_bottle/ZincCap" },
        { "AASBottleLineAnimation", "AASBottleLine" },
        { "BlankFlask", "AAS_Flask_100ml_blank" },
        { "BlankFlaskCappAni", "AAS_Flask_100ml_blank/FlaskCap" },
        { "Pipet5000", "Pipette5000" },
        { "Pipet5000Lock", "Pipette5000/Volume lock" },
        { "Pipet5000EjectButton", "Pipette5000/Pipette_Ejector_Button" },
        { "Pipet1000", "Pipette1000" },
        { "Pipet1000Lock", "Pipette1000/Volume lock" },
        { "Pipet1000EjectButton", "Pipette1000/Pipette_Ejector_Button" },
        { "Pipet100", "Pipette100" },
        { "Pipet100Lock", "Pipette100/Volume lock" },
        { "Pipet100EjectButton", "Pipette100/Pipette_Ejector_Button" },
        { "PipetTipsGreenBlue", "PipetTipGreenBlueContainer/PipetTipsGreenBlue" },
        { "PipetTipsBlue", "PipetTipBlueContainer/PipetTipsBlue" },
        { "PipetTipsYellow", "PipetTipYellowContainer/PipetTipsYellow" },
        { "CopperBottle", "Copper_Bottle" },
        { "CopperBottleCap", "Copper_Bottle/CopperBottleCap" },
        { "Spoon", "AAS_Spoon" },
        { "Dish", "AAS_Dish" },
        { "FirstBeaker", "AAS_Beaker250ml_05mg_01" },
        { "SecondBeaker", "AAS_Beaker250ml_05mg_02" },
        { "ThirdBeaker", "AAS_Beaker250ml_05mg_03" },
        { "HydrochoricAcidCap", "HydrochoricAcid/HydrochoricAcidCap" },
        { "FirstSpoid", "HydrochoricAcid_Spoid" },
        { "SecondSpoid", "NitricAcid_Spoid" },
        { "ThirdSpoid", "DistilledWater_Spoid" },
        { "BlankFunnelsGlass", "Funnels_Glass_Blank" },
        { "FirstFunnelsGlass", "Funnels_Glass_First" },
        { "SecondFunnelsGlass", "Funnels_Glass_Second" },
        { "ThirdFunnelsGlass", "Funnels_Glass_Third" },
        { "SampleBlankFlaskCap", "SampleBlankFlask/SampleBlankFlaskCap" },
        { "SampleFirstFlaskCap", "SampleFirstFlask/SampleFirstFlaskCap" },
        { "SampleSecondFlaskCap", "SampleSecondFlask/SampleSecondFlaskCap" },
        { "SampleThirdFlaskCap", "SampleThirdFlask/SampleThirdFlaskCap" },
        { "STDBlankFlask", "AAS_Flask_100ml_blank" },
        { "STD01mgFlask", "AAS_Flask_100ml_01mg" },
        { "STD05mgFlask", "AAS_Flask_100ml_05mg" },
        { "STD1mgFlask", "AAS_Flask_100ml_1mg" },
        { "STDBlankFlaskCap", "AAS_Flask_100ml_blank/FlaskCap" },
        { "STD01mgFlaskCap", "AAS_Flask_100ml_01mg/FlaskCap" },
        { "STD05mgFlaskCap", "AAS_Flask_100ml_05mg/FlaskCap" },
        { "STD1mgFlaskCap", "AAS_Flask_100ml_1mg/FlaskCap" },
    };

    // Lists of lab objects the code indexes (the others stay empty, as their loops allow).
    static readonly Dictionary<string, string[]> s_AASLists = new Dictionary<string, string[]>
    {
        { "ZincLampObjs", new[] { "ZincLamp" } },
    };

    // Components the code takes from a lab object of that name.
    static readonly Dictionary<string, Type[]> s_AASComponents = new Dictionary<string, Type[]>
    {
        { "AASMachinePowerLamp", new[] { typeof(MeshRenderer) } },
        { "B.T1.1000_1", new[] { typeof(MeshRenderer), typeof(Highlighter) } },
        { "F.T1.100_1", new[] { typeof(MeshRenderer), typeof(Highlighter) } },
        { "B.T1.500_2", new[] { typeof(MeshRenderer), typeof(Highlighter) } },
        { "F.T1.1000_4", new[] { typeof(MeshRenderer), typeof(Highlighter) } },
        { "B.T1.250_1", new[] { typeof(MeshRenderer), typeof(Highlighter) } },
        { "F.T1.250_1", new[] { typeof(MeshRenderer), typeof(Highlighter) } },
        { "D.T1.1", new[] { typeof(Highlighter) } },
    };

    // The parts the code finds by name in a lab object.
    static readonly Dictionary<string, string[]> s_AASParts = AASParts(new Dictionary<string, string[]>
    {
        { "NitricAcid", new[] { "PipetPosition", "OpenCapPosition", "CloseCapPosition", "SpoidPosition", "Wiper_Position" } },
        { "AAS_ZN_bottle", new[] { "PipetPosition" } },
        { "DistilledWater", new[] { "SpoidPosition", "DistilledWaterPosition", "DistilledWater_Emitter" } },
        { "WasteBasket", new[] { "PipetReadyPosition" } },
        { "Copper_Bottle", new[] { "OpenCapPosition", "CloseCapPosition", "UpSpoonPosition", "DownSpoonPosition" } },
        { "Zinc", new[] { "PipetPosition", "OpenCapPosition", "CloseCapPosition" } },
        { "AAS_Spoon", new[] { "Wiper_Position" } },
        { "AAS_Dish", new[] { "SpoonPosition" } },
        { "MicroScale", new[] { "DishPosition" } },
        { "AASMachinePowerButton", new[] { "PowerOnRotate", "PowerOffRotate" } },
        { "HydrochoricAcid", new[] { "OpenCapPosition", "CloseCapPosition", "SpoidPosition", "Wiper_Position" } },
        { "HotPlate", new[] { "BlankBeakerPosition", "FirstBeakerPosition", "SecondBeakerPosition", "ThirdBeakerPosition" } },
    });

    /// <summary>
    /// Fills in the part lists that follow a pattern, then returns the same dictionary as the
    /// initializer of s_AASParts. Keys are single object names, not paths: AASLabObject matches
    /// them against each segment it newly makes, so every new object of that name, under any
    /// parent, gets these children. Assigning through the indexer lets a later entry replace an
    /// earlier one with the same key.
    /// </summary>
    static Dictionary<string, string[]> AASParts(Dictionary<string, string[]> parts)
    {
        // "BlankBeaker" and the three 0.5 mg beakers get the same six parts, Liquid among them, so
        // each one gets a LiquidVolume when it is made.
        foreach (var beaker in new[] { "BlankBeaker", "AAS_Beaker250ml_05mg_01", "AAS_Beaker250ml_05mg_02", "AAS_Beaker250ml_05mg_03" })
            parts[beaker] = new[] { "DishPosition", "SpoidPosition", "WatchGlassPosition", "TongsHandlePosition", "OpenWatchGlassPosition", "Liquid" };
        // Each dropper's UseSolution part gets a "None" child of its own, because "UseSolution" is
        // also a key below.
        foreach (var spoid in new[] { "HydrochoricAcid_Spoid", "NitricAcid_Spoid", "DistilledWater_Spoid" })
            parts[spoid] = new[] { "Wiper_Position", "UseSolution", "Liquid" };
        // For "First" this adds both "Funnels_Glass_First" and "SampleFirstFlask". These match the
        // exercise paths that FirstFunnelsGlass and SampleFirstFlaskCap resolve to.
        foreach (var funnel in new[] { "Blank", "First", "Second", "Third" })
        {
            parts["Funnels_Glass_" + funnel] = new[] { "FilterPaperPosition", "BeakerPosition", "DistilledWaterPosition", "ThisBackPosition", "Liquid" };
            parts["Sample" + funnel + "Flask"] = new[] { "ThisFrontPosition", "DistilledWaterPosition", "CloseCapPosition", "OpenCapPosition", "ShakePosition", "Liquid" };
        }
        // The exam's reference flasks on table 3: what stands in each (EnterObject) and its liquid.
        foreach (var flask in new[] { "blank", "01", "05", "1" })
            parts["F.T3.100_" + flask] = new[] { "PipetPosition", "DistilledWaterPosition", "OpenCapPosition", "CloseCapPosition", "EnterObject", "Liquid" };
        // What stands in a vessel (EnterObject) or was drawn into a dropper (UseSolution): "None" when empty.
        parts["EnterObject"] = new[] { "None" };
        // AASLabObject makes parts by calling itself again, and both "EnterObject" and
        // "UseSolution" appear as parts above, so each one made gets a "None" child. The recursion
        // stops there because "None" has no entry.
        parts["UseSolution"] = new[] { "None" };
        // The exam's samples: beakers on table 3, funnels and flasks in fume hood 2, the instrument's
        // standards and samples.
        foreach (var beaker in new[] { "blank", "1", "2", "3" })
        {
            // For "1" this gives "B.T3.250_1" and "F.H2.100_1". These are the same names that
            // AASPracticeNames maps FirstBeaker and Flask1 to.
            parts["B.T3.250_" + beaker] = new[] { "DishPosition", "SpoidPosition", "WatchGlassPosition", "TongsHandlePosition", "BeakerPosition", "EnterObject", "Liquid" };
            // Unlike the exercise sample flasks, these also carry ThisOriginPosition and
            // EnterObject. So each one made also gets the "None" child under EnterObject.
            parts["F.H2.100_" + beaker] = new[] { "ThisFrontPosition", "ThisOriginPosition", "DistilledWaterPosition", "OpenCapPosition", "CloseCapPosition", "EnterObject", "Liquid" };
        }
        // Eight instrument flasks: four standards ("F.AT.100.STD.blank" through "F.AT.100.STD.1")
        // and four samples ("F.AT.100.blank" through "F.AT.100.3"). These match the STDFlask and
        // SamplesFlask paths in AASPracticeNames.
        foreach (var flask in new[] { "STD.blank", "STD.01", "STD.05", "STD.1", "blank", "1", "2", "3" })
            parts["F.AT.100." + flask] = new[] { "OpenCapPosition", "CloseCapPosition", "Liquid" };
        // The practice funnels "Funnels_Glass_1" to "Funnels_Glass_4". Their Filter_Paper_i child
        // is not a part here; it is made when a FilterPaper path or the hidden list names it.
        for (int i = 1; i <= 4; i++)
            parts["Funnels_Glass_" + i] = new[] { "FilterPaperPosition", "BeakerPosition", "DistilledWaterPosition", "ThisBackPosition", "ThisOriginPosition", "EnterObject", "Liquid" };
        parts["DistilledWaterBeaker"] = new[] { "SpoidPosition", "EnterObject", "Liquid" };
        parts["AASPowerButton"] = new[] { "PowerOnRotate", "PowerOffRotate" };
        // "AcidHopper", "AlkaliHopper", "OrganicHopper" and "HalogenHopper". These are the same
        // objects the practice's WasteXHopper fields resolve to.
        foreach (var hopper in new[] { "Acid", "Alkali", "Organic", "Halogen" })
            parts[hopper + "Hopper"] = new[] { "FlaskPosition" };
        return parts;
    }

    // Starts the lab of a course scene: its root and its shared materials.
    static void AASLabBegin()
    {
        // Reuses a Laboratory object the scene already has, and makes a new root only when none is
        // found. Every later lab path hangs under this object.
        var lab = GameObject.Find("Laboratory") ?? new GameObject("Laboratory");
        s_AASLab = lab.transform;
        // A fresh table per scene, so materials from a scene built earlier are never handed out
        // again.
        s_AASMaterials = new Dictionary<string, Material>();
    }

    /// <summary>
    /// Builds the exercise's special lab objects first: the flasks, caps, pipettes, tip boxes and
    /// the bottle line, with their animations and event receivers. This way, when the substages are
    /// wired and find these objects by path, the components are already in place. It then creates
    /// the four stages in the order they are added to scene.Stages, wires the stages' own fields,
    /// and hides the dialogs.
    /// </summary>
    static partial void AddAASExerciseStages(CourseScene scene)
    {
        // Must come first: AASLabObject reads s_AASLab and AASLabWire reads s_AASMaterials.
        AASLabBegin();
        // "blank" gives "AAS_Flask_100ml_blank" with cap event "OpenFlaskBlankCapComplete". "01mg"
        // gives "AAS_Flask_100ml_01mg" with "OpenFlask01mgCapComplete".
        foreach (var flask in new[] { "blank", "01mg", "05mg", "1mg" })
            AASFlask("AAS_Flask_100ml_" + flask, "OpenFlask" + (flask == "blank" ? "Blank" : flask) + "CapComplete");
        AASCapAnimation("NitricAcid/NitricAcidCap", "OpenNitrcAcidCapComplete");
        AASCapAnimation("AAS_ZN_bottle/ZincCap", "OpenZincCapComplete");
        // The second argument is the event string sent at the end of the tip-mount clip. For the
        // 5000 pipette it differs from the other two ("TipMount" rather than "TipMounted").
        AASPipette(5000, "Pipette5000TipMount");
        AASPipette(1000, "Pipette1000TipMounted");
        AASPipette(100, "Pipette100TipMounted");
        AASTipBox("GreenBlue");
        AASTipBox("Blue");
        AASTipBox("Yellow");
        AASBottleLine();

        // A stage comes back with an empty props array; each AASSubstage call below appends one
        // props component to it.
        var reference = AASStage<StageAASReferenceMaterials>(scene, "AASReferenceMaterials");
        reference.m_SubStagePrologueObj = AASSubstage<SubStageAASReferenceMaterialsPrologue, AASReferenceMaterialsProloqueProps>(reference, "AASReferenceMaterialsProloque");
        // The trailing strings pair up as field name and path, for this substage alone. Its
        // FlaskCap is the blank flask's cap, and its blue-tip container and rack fields reach the
        // green-blue box instead.
        reference.m_SubStageStandardBlankObj = AASSubstage<SubStageAASStandardMaterial, AASStandardMaterialProps>(reference, "AASStandardMaterial",
            "FlaskCap", "AAS_Flask_100ml_blank/FlaskCap", "PipetTipBlueContainer", "PipetTipGreenBlueContainer",
            "PipetTipsBlue", "PipetTipGreenBlueContainer/PipetTipsGreenBlue");
        // Flask, FlaskCap and FlaskCapAni all resolve within the 0.1 mg flask. FlaskCap and
        // FlaskCapAni are the same object, which is the one AASCapAnimation fitted with the
        // Animation.
        reference.m_SubStageStandard01mgObj = AASSubstage<SubStageAASStandard01mg, AASStandard01mgProps>(reference, "AASStandard01mg",
            "Flask", "AAS_Flask_100ml_01mg", "FlaskCap", "AAS_Flask_100ml_01mg/FlaskCap", "FlaskCapAni", "AAS_Flask_100ml_01mg/FlaskCap");
        // Same pattern as the 0.1 mg substage, for the 0.5 mg flask.
        reference.m_SubStageStandard05mgObj = AASSubstage<SubStageAASStandard05mg, AASStandard05mgProps>(reference, "AASStandard05mg",
            "Flask", "AAS_Flask_100ml_05mg", "FlaskCap", "AAS_Flask_100ml_05mg/FlaskCap", "FlaskCapAni", "AAS_Flask_100ml_05mg/FlaskCap");
        // Same pattern again, for the 1 mg flask.
        reference.m_SubStageStandard1mgObj = AASSubstage<SubStageAASStandard1mg, AASStandard1mgProps>(reference, "AASStandard1mg",
            "Flask", "AAS_Flask_100ml_1mg", "FlaskCap", "AAS_Flask_100ml_1mg/FlaskCap", "FlaskCapAni", "AAS_Flask_100ml_1mg/FlaskCap");

        // The sample stage's substages; their props names follow the storyboards' TargetName.
        var sample = AASStage<StageAASAnalysisSample>(scene, "AASAnalysisSample");
        sample.m_SubStagePrologueObj = AASSubstage<SubStageAASAnalysisSamplePrologue, SubStageAASAnalysisSamplePrologueProps>(sample, "SubStageAASAnalysisSamplePrologue");
        sample.m_SubStageAASSampleWeightObj = AASSubstage<SubStageAASSampleWeight, AASSampleWeightProps>(sample, "AASSampleWeight");
        sample.m_SubStageAASSampleDissolutionObj = AASSubstage<SubStageAASSampleDissolution, AASSampleDissolutionProps>(sample, "AASSampleDissolution");
        // Maps the generic Blank, First, Second and Third flask fields onto the Sample…Flask
        // objects. Those objects get their positions, caps and Liquid from the part lists the
        // moment they are first made.
        sample.m_SubStageAASSampleMakeObj = AASSubstage<SubStageAASSampleMake, AASSampleMakeProps>(sample, "AASSampleMake",
            "BlankFlask", "SampleBlankFlask", "FirstFlask", "SampleFirstFlask", "SecondFlask", "SampleSecondFlask", "ThirdFlask", "SampleThirdFlask",
            "BlankFlaskCap", "SampleBlankFlask/SampleBlankFlaskCap", "FirstFlaskCap", "SampleFirstFlask/SampleFirstFlaskCap",
            "SecondFlaskCap", "SampleSecondFlask/SampleSecondFlaskCap", "ThirdFlaskCap", "SampleThirdFlask/SampleThirdFlaskCap");

        // Instrumental analysis stage; its substages reach the bottle line set up earlier by
        // AASBottleLine.
        var analysis = AASStage<StageAASInstrumentalAnalysis>(scene, "AASInstrumentalAnalysis");
        analysis.m_SubStagePrologueObj = AASSubstage<SubStageAASInstrumentalAnalysisPrologue, SubStageAASInstrumentalAnalysisPrologueProps>(analysis, "SubStageAASInstrumentalAnalysisPrologue");
        analysis.m_SubStageReadyInstrumentObj = AASSubstage<SubStageAASReadyInstrument, AASReadyInstrumentProps>(analysis, "AASReadyInstrument");
        analysis.m_SubStageSettingMethodObj = AASSubstage<SubStageAASSettingMethod, AASSettingMethodProps>(analysis, "AASSettingMethod");
        analysis.m_SubStageCalibrationCurveObj = AASSubstage<SubStageAASCalibrationCurve, AASCalibrationCurveProps>(analysis, "AASCalibrationCurve");
        analysis.m_SubStageSampleMeasurementObj = AASSubstage<SubStageAASSampleMeasurement, AASSampleMeasurementProps>(analysis, "AASSampleMeasurement");

        // The clean-up stage, with its single substage.
        var arrangement = AASStage<StageAASLaboratoryArrangement>(scene, "AASLaboratoryArrangement");
        arrangement.m_SubStageLaboratoryArrangementObj = AASSubstage<SubStageAASLaboratoryArrangement, AASLaboratoryArrangementProps>(arrangement, "AASLaboratoryArrangement");

        // Wires each stage's remaining empty fields. The substage fields assigned above already
        // hold objects, so AASLabWire leaves them as they are.
        foreach (var stage in new StoryStage[] { reference, sample, analysis, arrangement })
            AASLabWire(stage);
        // AASLabObject makes any of these that do not exist yet, so each one ends up present and
        // inactive. Hiding comes after wiring, so the fields already hold these objects.
        foreach (var hidden in new[] { "WarningMessageBox", "Prologue", "ReferenceMaterialsPrologue", "AnalysisSamplePrologue", "InstrumentalAnalysisPrologue" })
            AASLabObject(hidden).SetActive(false);
        // A null check selects the exercise branch of the join callback.
        AASJoinSlots(scene, null);
        AddLaboratoryCheckStage(scene);
    }

    // Once the lab tools are in (AddLabTools comes after the stages): in the exercise, the table's
    // free slots take the click that puts a selected object down (MovePositionClickControl), as the
    // lab scene's slots carry it (the practice adds it where it offers a slot); in the practice, the
    // laboratory check's residues go back to their slots on the table, the AAS lab's fume hoods
    // hold the hot plate's four places (79-82) and the funnel stand's flasks (96-99), and the AAS
    // table the instrument's place.
    static void AASJoinSlots(CourseScene scene, SubstageAASLaboratoryCheck check)
    {
        // The callback is only queued here, and it runs when scene.JoinLab is invoked. By then the
        // table's TableTargetLocationControl is expected to exist, because FindObjectOfType must
        // return it.
        scene.JoinLab.Add(() =>
        {
            // m_LocationList is an array of slot objects; the practice branch indexes it by
            // position.
            var slots = UnityEngine.Object.FindObjectOfType<TableTargetLocationControl>().m_LocationList;
            // Unity's bool conversion: a null or destroyed check gives the exercise branch.
            if (check)
            {
                // Returns null for a name that no slot carries.
                GameObject Slot(string name) => Array.Find(slots, slot => slot.name == name);
                // Three targets, as many as the practice's ExperimentResidueObjList holds.
                check.m_TargetPositionObjList = new[] { Slot("Target Pos18"), Slot("Target Pos14"), Slot("Target Pos35") };
                // For i = 1 the slots at index 79 and 96 are renamed; for i = 4 those at 82 and
                // 99. So the list must hold at least 100 slots. Indices 96 to 99 are the same
                // places where AddAASPracticeStages puts the fume-hood flasks in
                // ObjectLocationControl's list.
                for (int i = 1; i <= 4; i++)
                {
                    slots[78 + i].name = "FumeHood1 Hotplate Target Pos" + i.ToString("00");
                    slots[95 + i].name = "FumeHood2 Stand Target Pos Flask " + i;
                }
                // The instrument's place on the AAS table, where its default bottle stands.
                var machine = Slot("AAS_Table_Dummy05");
                // The slot is renamed after it is found, so Slot can no longer find it under its
                // old name.
                machine.name = "AAS_Table Machinee Target Pos01";
                // ObjectLocationControl's list is parallel to the slot array by index. The bottle
                // goes in at the same index as the renamed slot, which must fall within the 100
                // entries the practice's list holds.
                UnityEngine.Object.FindObjectOfType<ObjectLocationControl>().m_ObjectList[Array.IndexOf(slots, machine)] =
                    UnityEngine.Object.FindObjectOfType<SubstageAASExamInstrumentalAnalysis>().m_AASDefaultBottleObj;
                // The practice stops here, so MovePositionClickControl is only added in the
                // exercise.
                return;
            }
            // Exercise only: each slot whose name begins with either prefix gets
            // MovePositionClickControl.
            foreach (var slot in slots)
                if (slot.name.StartsWith("AAS_Table_Dummy") || slot.name.StartsWith("Table Position"))
                    slot.AddComponent<MovePositionClickControl>();
        });
    }

    // The practice lab's objects the code names, by field (less m_ and Obj).
    static readonly Dictionary<string, string> s_AASPracticeNames = AASPracticeNames();

    /// <summary>
    /// Keys are field names without m_. A key may keep or drop the trailing "Obj", because
    /// AASLabWire tries the full name first and then the shortened one. "LaboratoryObj" and
    /// "Laboratory" map to the empty path, which AASLabObject answers with the lab root itself.
    /// </summary>
    static Dictionary<string, string> AASPracticeNames()
    {
        var names = new Dictionary<string, string>
        {
            { "LaboratoryObj", "" },
            { "Laboratory", "" },
            { "AASPracticePrologue", "Prologue/AASPracticePrologue" },
            { "Prologue", "Prologue" },
            { "UpperDoor", "SafetyEquipmentGroup/UpperDoor" },
            { "BottomDoor", "SafetyEquipmentGroup/BottomDoor" },
            { "Globe", "Avartar/AvatarGlobes" },
            { "Suit", "Avartar/AvatarSuit" },
            { "Goggle", "Avartar/AvatarGoggle" },
            { "Mask", "Avartar/AvatarMask" },
            { "NitricAcidGroup", "SampleGroup/Nitric_Acid_Group" },
            { "HydrochoricGroup", "SampleGroup/Hydrochoric_Group" },
            { "DoorHandle", "LaboratoryDoor/Door_Handle" },
            // The lab check's boxes, each holding its buttons (the check list its items), shown by the code.
            { "ConfirmBtn", "SampleDetailDescription/ConfirmBtn" },
            { "CancelBtn", "SampleDetailDescription/CancelBtn" },
            { "CrackGlassOKBtn", "AbrogationConfirmMsgBox/CrackGlassOKBtn" },
            { "CrackGlassAbrogationBtn", "AbrogationConfirmMsgBox/CrackGlassAbrogationBtn" },
            { "EquipmentOKBtn", "EquipmentDescription/EquipmentOKBtn" },
            { "EquipmentCancelBtn", "EquipmentDescription/EquipmentCancelBtn" },
            { "CheckItems", "SafetyCheckList/CheckItems" },
            { "SafetyCheckListOKBtn", "SafetyCheckList/SafetyCheckListOKBtn" },
            { "SafetyCheckListCancelBtn", "SafetyCheckList/SafetyCheckListCancelBtn" },
            { "Zinc", "Zinc" },
            { "ZincCap", "Zinc/Zinc_Cap" },
            { "NitricAcidCap", "NitricAcid/NitricAcid_Cap" },
            { "HydrochoricAcidCap", "HydrochoricAcid/HydrochoricAcid_Cap" },
            { "CopperBottle", "Copper_Bottle" },
            { "CopperBottleCap", "Copper_Bottle/Copper_Bottle_Cap" },
            { "Spoon", "AAS_Spoon" },
            { "Dish", "AAS_Dish" },
            { "MicroScaleZeroButton", "ZeroButton" },
            { "HydrochoricAcidSpoid", "HydrochoricAcid_Spoid" },
            { "NitricAcidSpoid", "NitricAcid_Spoid" },
            { "DistilledWaterSpoid", "DistilledWater_Spoid" },
            { "DistilledWaterBottle", "DistilledWaterBottle" },
            { "HotplatePowerButton", "HotPlate_PowerButton" },
            { "ClickFilterPaper", "Click_Filter_paper" },
            { "AcetyleneGasValve", "AcetyleneValve" },
            { "AirGasValve", "AirValve" },
            { "AcetyleneGasGage", "AcetyleneGage" },
            { "AirGasGage", "AirGage" },
            { "LampDoor", "AAS Lamp Door" },
            { "AASDefaultBottle", "AAS Machine Bottle" },
            { "AASMachinePowerButton", "AASPowerButton" },
            { "FireOnSwitch", "AASFireOn" },
            { "FireOffSwitch", "AASFireOff" },
            { "AASBottleLineAnimation", "AASBottleLine" },
            { "Pipet1000Volume", "Pipette1000/Digital_Pipet_Button4" },
            { "Pipet1000Ejection", "Pipette1000/Ejection Button4" },
            { "WasteACIDHopper", "AcidHopper" },
            { "WasteALKALIHopper", "AlkaliHopper" },
            { "WasteORGANICHopper", "OrganicHopper" },
            { "WasteHALOGENHopper", "HalogenHopper" },
        };
        // For i = 2: FumeHood2Door becomes "FumeHood2_Door", FumeHood2Lamp becomes
        // "FumeHood2_LampSwitch", and FumeHood2Blower becomes "FumeHood2_BlowerSwitch".
        for (int i = 1; i <= 3; i++)
        {
            names["FumeHood" + i + "Door"] = "FumeHood" + i + "_Door";
            names["FumeHood" + i + "Lamp"] = "FumeHood" + i + "_LampSwitch";
            names["FumeHood" + i + "Blower"] = "FumeHood" + i + "_BlowerSwitch";
        }
        // For "Acid": WasteACIDHopperCap becomes "AcidHopper/AcidHopper_Cap", and
        // WasteACIDHopperDoor becomes "AcidHopper/AcidHopper_Door".
        foreach (var hopper in new[] { "Acid", "Alkali", "Organic", "Halogen" })
        {
            names["Waste" + hopper.ToUpper() + "HopperCap"] = hopper + "Hopper/" + hopper + "Hopper_Cap";
            names["Waste" + hopper.ToUpper() + "HopperDoor"] = hopper + "Hopper/" + hopper + "Hopper_Door";
        }
        // Copies the exercise's pipette and tip entries. AddAASPracticeStages later replaces the
        // tip container and rack entries with the practice tip boxes, before any wiring reads
        // them.
        foreach (var pair in s_AASNames)
            if (pair.Key.StartsWith("Pipet"))
                names[pair.Key] = pair.Value;
        // The chemicals sit at the root under their own names. AddAASPracticeStages also puts them
        // in table slots from index 20 on.
        foreach (var chemical in new[] { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone" })
            names[chemical] = chemical;
        // For i = 1: WatchGlass1 becomes "WatchGlass_1", FunnelsGlass1 becomes "Funnels_Glass_1",
        // and FilterPaper1 becomes "Funnels_Glass_1/Filter_Paper_1".
        for (int i = 1; i <= 4; i++)
        {
            names["WatchGlass" + i] = "WatchGlass_" + i;
            names["FunnelsGlass" + i] = "Funnels_Glass_" + i;
            names["FilterPaper" + i] = "Funnels_Glass_" + i + "/Filter_Paper_" + i;
        }
        // kinds gives the field suffixes and exam gives the object suffixes, matched by index.
        string[] kinds = { "Blank", "1", "2", "3" }, exam = { "blank", "1", "2", "3" };
        string[] beakers = { "B.T3.250_blank", "B.T3.250_1", "B.T3.250_2", "B.T3.250_3" };
        string[] order = { "Blank", "First", "Second", "Third" };
        // For i = 0: BlankBeaker becomes "B.T3.250_blank", FlaskBlank becomes "F.H2.100_blank",
        // and SamplesFlaskBlank becomes "F.AT.100.blank". For i = 1 the same fields read First…/1
        // and point at "_1".
        for (int i = 0; i < 4; i++)
        {
            names[order[i] + "Beaker"] = beakers[i];
            names["Flask" + kinds[i]] = "F.H2.100_" + exam[i];
            names["Flask" + kinds[i] + "Cap"] = "F.H2.100_" + exam[i] + "/F.H2.100_" + exam[i] + "_Cap";
            names["SamplesFlask" + kinds[i]] = "F.AT.100." + exam[i];
            names["SamplesFlask" + kinds[i] + "Cap"] = "F.AT.100." + exam[i] + "/F.AT.100." + exam[i] + "_Cap";
        }
        // std gives object suffixes; stdField and stdMg give the two field spellings that reach
        // the same standard.
        string[] std = { "blank", "01", "05", "1" }, stdField = { "Blank", "01ml", "05ml", "1ml" }, stdMg = { "Blank", "01mg", "05mg", "1mg" };
        // For i = 0 the field name "FlaskBlank" comes out again. So FlaskBlank and FlaskBlankCap
        // end up pointing at the table-3 flask "F.T3.100_blank". The exam's analysis-samples
        // substage gets the fume-hood flask back through its own names.
        for (int i = 0; i < 4; i++)
        {
            // The exam's reference flasks on table 3, and the standards the instrument measures.
            names["Flask" + stdField[i]] = "F.T3.100_" + std[i];
            names["Flask" + stdField[i] + "Cap"] = "F.T3.100_" + std[i] + "/F.T3.100_" + std[i] + "_Cap";
            // For i = 1, both STDFlask01ml and STDFlask01mg map to "F.AT.100.STD.01", and the same
            // holds for their Cap entries.
            foreach (var field in new[] { "STDFlask" + stdField[i], "STDFlask" + stdMg[i] })
            {
                names[field] = "F.AT.100.STD." + std[i];
                names[field + "Cap"] = "F.AT.100.STD." + std[i] + "/F.AT.100.STD." + std[i] + "_Cap";
            }
        }
        return names;
    }

    // The practice lab's lists of objects, by field (less m_).
    static readonly Dictionary<string, string[]> s_AASPracticeLists = new Dictionary<string, string[]>
    {
        { "DoorList", new[] { "SafetyEquipmentGroup/UpperDoor", "SafetyEquipmentGroup/BottomDoor" } },
        { "CrackGlasswares", new[] { "GlasswareGroup/B.T1.500_2", "GlasswareGroup/F.T1.1000_4" } },
        { "ExperimentResidueObjList", new[] { "GlasswareGroup02/B.T1.1000_1", "GlasswareGroup02/F.T1.100_1", "D.T1.1" } },
        { "ZincLampObjs", new[] { "ZincLamp" } },
    };

    /// <summary>
    /// Each entry is a path, optionally followed by ":" and comma-separated type names.
    /// AddAASPracticeStages makes the path and adds those components, resolved by AASType. The
    /// glassware entries also pick up MeshRenderer and Highlighter from s_AASComponents, because
    /// their segment names are keys there.
    /// </summary>
    static readonly string[] s_AASPracticeLab =
    {
        "SafetyEquipmentGroup/UpperDoor/Upper_SafeKit_Door/Handle", "SafetyEquipmentGroup/BottomDoor/Bottom_SafeKit_Door/Handle",
        "SafetyEquipmentGroup/Suit", "SafetyEquipmentGroup/Goggle", "SafetyEquipmentGroup/Globes", "SafetyEquipmentGroup/Mask",
        "SafetyEquipmentGroup/Breather", "SafetyEquipmentGroup/FireBlenket", "SafetyEquipmentGroup/FirstAidKit", "SafetyEquipmentGroup/GasMask",
        "SafetyEquipmentGroup/Position_Breather", "SafetyEquipmentGroup/Position_FireBlenket", "SafetyEquipmentGroup/Position_FirstAidKit",
        "SafetyEquipmentGroup/Position_GasMask", "SafetyEquipmentGroup/Position_Suit", "SafetyEquipmentGroup/Position_Goggle",
        "SafetyEquipmentGroup/Position_Mask", "SafetyEquipmentGroup/Position_Globes",
        // The lab check's glassware to inspect (two of them cracked), and the residues of an experiment
        // on the table, outside it.
        "GlasswareGroup/B.T1.500_2", "GlasswareGroup/F.T1.1000_4", "GlasswareGroup/B.T1.250_1",
        "GlasswareGroup/F.T1.250_1", "GlasswareGroup02/B.T1.1000_1", "GlasswareGroup02/F.T1.100_1", "D.T1.1",
        "VideoPlayer:RectTransform", "VideoPlayer/Video:RectTransform,VideoPlayer,RawImage,VideoPlayControl",
        "VideoPlayer/Video/PlayButton", "VideoPlayer/Video/StopButton",
        "ScrollView:Scrollbar", "Scrollbar:Scrollbar",
    };

    /// <summary>
    /// Sets the practice flag, then builds the practice lab. That covers the listed objects and
    /// their components, the pipettes, tip boxes and bottle line, the wheel controls, and the
    /// table's location list. It then creates the proctors and the six stages, each with its exam
    /// substage, and wires them. It hides the dialogs and lab details, and clears the flag before
    /// queueing the slot join with the lab-check substage.
    /// </summary>
    static partial void AddAASPracticeStages(CourseScene scene)
    {
        AASLabBegin();
        // Set before anything is wired, so AASLabWire reads the practice names and lists.
        s_AASPractice = true;
        foreach (var entry in s_AASPracticeLab)
        {
            // With no ":" there is one part, and the object is only made.
            var spec = entry.Split(':');
            var go = AASLabObject(spec[0]);
            foreach (var type in spec.Length > 1 ? spec[1].Split(',') : new string[0])
                go.AddComponent(AASType(type));
        }
        // The safety kit's description of each piece, and the check list's items.
        foreach (var equipment in new[] { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" })
        {
            // Each piece of safety equipment gets a description's summary and how-to title, plus a
            // Toggle under the check list's CheckItems.
            AASLabObject("EquipmentContent/" + equipment + "/SummaryText").AddComponent<RectTransform>();
            AASLabObject("EquipmentContent/" + equipment + "/HowtouserTitle").AddComponent<RectTransform>();
            AASLabObject("SafetyCheckList/CheckItems/" + equipment).AddComponent<Toggle>();
        }
        // m_TargetCamera is used here as a Transform; the new marker object is parented under it.
        var camera = UnityEngine.Object.FindObjectOfType<GCameraDirector>().m_TargetCamera;
        new GameObject("SafekitObjectPosition").transform.SetParent(camera, false);
        // All three practice pipettes send "Pipette<volume>TipMounted" when a tip is mounted.
        foreach (var pipette in new[] { 5000, 1000, 100 })
            AASPipette(pipette, "Pipette" + pipette + "TipMounted");
        // The exam's tip boxes: the box takes the click, and the pipette goes to its marks to take a
        // tip off the rack and to stand ready.
        foreach (var color in new[] { "GreenBlue", "Blue", "Yellow" })
        {
            // For "Blue" the box is "Pipette Blue Tips Box". Its container and rack entries now
            // point there, replacing the exercise paths copied into the practice names.
            string box = "Pipette " + color + " Tips Box";
            s_AASPracticeNames["PipetTip" + color + "Container"] = box;
            s_AASPracticeNames["PipetTips" + color] = box + "/PipetTips" + color;
            // Four tips under the rack. Transform.Find by name returns just one of them.
            for (int i = 0; i < 4; i++)
                new GameObject("Pipette_Tips").transform.SetParent(AASLabObject(box + "/PipetTips" + color).transform, false);
            AASLabObject(box + "/TipMountPosition");
            AASLabObject(box + "/PipetReadyPosition");
        }
        // The same sample line and clips as the exercise.
        AASBottleLine();
        // The exam's stock bottles, waste basket and weighing dish take a pipette, a dropper or the
        // spoon in (EnterObject).
        foreach (var vessel in new[] { "NitricAcid", "HydrochoricAcid", "Zinc", "Copper_Bottle", "WasteBasket", "AAS_Dish" })
            AASLabObject(vessel + "/EnterObject");
        // The fume hoods' lamp and blower switches, the hot plate's dial and the gas valves turn with
        // the wheel.
        AASLabObject("HotPlateTemperatureDial").AddComponent<HotPlateTemperatureControl>();
        // Both gas valves get the same wheel handler.
        AASLabObject("AcetyleneValve").AddComponent<MouserWheelEventControl>();
        AASLabObject("AirValve").AddComponent<MouserWheelEventControl>();
        // Six switch objects in all: the lamp and blower of each of the three fume hoods.
        for (int i = 1; i <= 3; i++)
            foreach (var device in new[] { "_LampSwitch", "_BlowerSwitch" })
                AASLabObject("FumeHood" + i + device).AddComponent<FumeHoodSwitchControl>();
        // The sample preparation's move button: the first sample through a funnel turns it off.
        AASLabObject("MoveButton/Button").AddComponent<Button>();
        // The spoon carries the copper it scoops, hidden until then.
        AASLabObject("AAS_Spoon/Copper").SetActive(false);

        // The chemicals stand on table slots (ObjectLocationControl finds a sample's place by its name),
        // from slot 20 on; the lab tools fill the other slots.
        var location = UnityEngine.Object.FindObjectOfType<ObjectLocationControl>() ?? Add<ObjectLocationControl>("ObjectLocationControl");
        // Twenty empty entries, so the first chemical lands at index 20. Potassium is at 20 and
        // Hydrochoric_Group at 27, which leaves Count at 28.
        location.m_ObjectList = new List<GameObject>(new GameObject[20]);
        foreach (var chemical in new[] { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone",
            "SampleGroup/Nitric_Acid_Group", "SampleGroup/Hydrochoric_Group" })
            location.m_ObjectList.Add(AASLabObject(chemical));
        // The sample flasks stand under the funnels of fume hood 2 (slots 96-99).
        location.m_ObjectList.AddRange(new GameObject[96 - location.m_ObjectList.Count]);
        // The pad before this loop adds 96 − 28 = 68 empty entries, so the flasks take indices 96
        // to 99 and the list holds 100. These are the same indices whose slots the join callback
        // renames.
        foreach (var flask in new[] { "blank", "1", "2", "3" })
            location.m_ObjectList.Add(AASLabObject("F.H2.100_" + flask));

        // Each proctor built below is handed to its exam substage, which assigns it to every
        // public field whose type accepts it.
        var proctors = UnityEngine.Object.FindObjectOfType<GProctor>();
        // Each item is a code, a label and a number. This step has five items; the others below
        // have four, four, six, five and three.
        var labCheck = UVPracticeProctor<ProctorLaboratoryCheck>(proctors, EProctor.STEP_LABORATORYCHECK, "실험실 점검",
            "SAMPLE.MSDS", "화학물질 MSDS 확인", 4, "GLASSES.CHECK", "파손 유리기구 폐기", 4,
            "SAFETY.CHECK", "안전장비 확인", 4, "ARRANGEMENT.CHECK", "실험기구 정리", 4, "DOOR.CHECK", "출입문 개방", 4);
        var safety = UVPracticeProctor<ProctorSafetyWearing>(proctors, EProctor.STEP_SAFETYWEARING, "안전보호구 착용",
            "SUIT.WEARING", "실험복 착용", 1, "GOGLE.WEARING", "보안경 착용", 2, "GLOBE.WEARING", "장갑 착용", 1, "MASK.WEARING", "마스크 착용", 1);
        var reference = UVPracticeProctor<ProctorReferenceMaterials>(proctors, EProctor.STEP_REFERENCEMATERIALS, "표준용액 제조",
            "MATERIALS.SETPIPETVOLUME", "피펫 용량 설정", 2, "MATERIALS.USEZINCVOLUME", "아연 표준원액 용량", 5,
            "MATERIALS.FLASKMARK", "부피플라스크 표선", 3, "MATERIALS.USENITRICACIDVOLUME", "질산 용량", 5);
        var sample = UVPracticeProctor<ProctorAnalysisSamples>(proctors, EProctor.STEP_ANALYSISSAMPLES, "분석시료 전처리",
            "ANALYSIS.USECUVOLUME", "구리 시료 무게", 2, "ANALYSIS.HUMEHOODSWITCH", "후드 송풍기와 조명", 5,
            "ANALYSIS.SOLUTIONRATIO", "산 용액 비율", 3, "ANALYSIS.SETTEMPERATURE", "열판 온도 설정", 5,
            "ANALYSIS.CUDISSOLUTION", "구리 용해", 5, "ANALYSIS.USEFILTERPAPER", "거름종이 사용", 5);
        var instrumental = UVPracticeProctor<ProctorSpectroscopyExperiment>(proctors, EProctor.STEP_SEPCTROSCOPYEXPERIMENT, "기기분석",
            "INSTRUMENTAL.READY", "기기 준비", 5, "INSTRUMENTAL.INPUTORDER", "표준용액 입력", 5,
            "INSTRUMENTAL.ORDERANALYSIS", "측정 순서", 5, "INSTRUMENTAL.CONFIRMRVALUE", "검량선 확인", 5,
            "INSTRUMENTAL.CALCCONCENTRATION", "농도 계산", 5);
        var arrangement = UVPracticeProctor<ProctorLaboratoryArrangement>(proctors, EProctor.STEP_LABORATORYARRANGEMENTS, "실험실 정리",
            "LABORATORY.PIPETARRANGEMENT", "피펫 정리", 2, "LABORATORY.GASVALVEARRANGEMENT", "가스 밸브 잠금", 4,
            "LABORATORY.HYDROCHORICACIDARRANGEMENT", "폐액 처리", 4);

        // Stages are added to scene.Stages in the order they are created here.
        var check = AASStage<StageAASPracticeLaboratoryCheck>(scene, "AASPracticeLaboratoryCheck");
        check.m_PrologueObj = AASSubstage<SubstageAASPracticePrologue, SubstageAASPracticePrologueProps>(check, "SubstageAASPracticePrologue");
        // AASExam names the props after the substage type and passes the proctor along.
        check.m_SubStageAASLaboratoryCheckObj = AASExam<SubstageAASLaboratoryCheck, SubstageAASLaboratoryCheckProps>(check, labCheck);
        var wearing = AASStage<StageAASPracticeSafetyWearingCheck>(scene, "AASPracticeSafetyWearingCheck");
        wearing.m_SubStageAASSafetyWearingObj = AASExam<SubstageAASSafetyWearing, SubstageAASSafetyWearingProps>(wearing, safety);
        var materials = AASStage<StageAASPracticeReferenceMaterials>(scene, "AASPracticeReferenceMaterials");
        materials.m_SubStageAASExamReferenceMaterialsObj = AASExam<SubstageAASExamReferenceMaterials, SubstageAASExamReferenceMaterialsProps>(materials, reference);
        var samples = AASStage<StageAASPracticeAnalysisSamples>(scene, "AASPracticeAnalysisSamples");
        // Called directly rather than through AASExam so it can add its own names. These point
        // FlaskBlank and its cap back at the fume-hood flask, which the practice names table had
        // replaced with the table-3 flask.
        samples.m_SubStageAASExamAnalysisSamplesObj = AASSubstage<SubstageAASExamAnalysisSamples, SubstageAASExamAnalysisSamplesProps>(samples,
            "SubstageAASExamAnalysisSamples", sample, "FlaskBlank", "F.H2.100_blank", "FlaskBlankCap", "F.H2.100_blank/F.H2.100_blank_Cap");
        var analysis = AASStage<StageAASPracticeInstrumentalAnalysis>(scene, "AASPracticeInstrumentalAnalysis");
        analysis.m_SubStageAASExamInstrumentalAnalysisObj = AASExam<SubstageAASExamInstrumentalAnalysis, SubstageAASExamInstrumentalAnalysisProps>(analysis, instrumental);
        var cleanup = AASStage<StageAASPracticeArrangement>(scene, "AASPracticeArrangement");
        cleanup.m_SubstageAASExamArrangementObj = AASExam<SubstageAASExamArrangement, SubstageAASExamArrangementProps>(cleanup, arrangement);
        // The rating panel is attached to the last stage.
        cleanup.m_UIRatingPanel = UVPracticeRatingPanel(scene.Root);

        // FindObjectOfType must find a PelraRixToolbar in the scene, or reading .gameObject fails.
        var toolbar = UnityEngine.Object.FindObjectOfType<PelraRixToolbar>().gameObject;
        foreach (var stage in new StoryStage[] { check, wearing, materials, samples, analysis, cleanup })
        {
            // Set before wiring, so AASLabWire sees a filled field and leaves the toolbar in
            // place.
            Set(stage, "m_ToolBarObj", toolbar);
            AASLabWire(stage);
        }
        foreach (var hidden in new[] { "WarningMessageBox", "Prologue", "SampleDetailDescription", "AbrogationConfirmMsgBox",
            "EquipmentDescription", "SafetyCheckList", "CheckEquipmentBtn", "Avartar/AvatarSuit", "Avartar/AvatarGoggle", "Avartar/AvatarGlobes", "Avartar/AvatarMask",
            "WeightSetPanel", "VolumeSetPanel", "FumeHood1_Lamp_On", "FumeHood2_Lamp_On", "FumeHood3_Lamp_On", "FullFilterPaper", "HalfFilterPaper",
            "FoldFilterPaper", "Funnels_Glass_1/Filter_Paper_1", "Funnels_Glass_2/Filter_Paper_2", "Funnels_Glass_3/Filter_Paper_3", "Funnels_Glass_4/Filter_Paper_4" })
            AASLabObject(hidden).SetActive(false);
        // Every practice wiring pass has run by this point. After it, AASLabWire would read the
        // exercise tables again.
        s_AASPractice = false;
        // A non-null substage script selects the practice branch of the join callback.
        AASJoinSlots(scene, check.m_SubStageAASLaboratoryCheckObj.GetComponent<SubstageAASLaboratoryCheck>());
    }

    // An exam substage: its props (named after it, as the storyboards' TargetName) and the proctor
    // that scores it.
    static GameObject AASExam<TSubstage, TProps>(StoryStage stage, ProctorBase proctor)
        where TSubstage : MonoBehaviour where TProps : StageProps
    {
        // The props name equals the substage type's name, as in "SubstageAASLaboratoryCheck".
        return AASSubstage<TSubstage, TProps>(stage, typeof(TSubstage).Name, proctor);
    }

    /// <summary>
    /// Tries the three engine namespaces in order, then looks up the bare name in the assembly that
    /// holds GProctor. Game scripts such as VideoPlayControl are meant to be found that way. It
    /// returns null when nothing matches.
    /// </summary>
    static Type AASType(string name)
    {
        foreach (var space in new[] { "UnityEngine.", "UnityEngine.UI.", "UnityEngine.Video." })
            if (typeof(GameObject).Assembly.GetType(space + name) is Type engine)
                return engine;
        return typeof(GProctor).Assembly.GetType(name);
    }

    /// <summary>
    /// The stage object is named after its type and placed under the scene root. It starts with an
    /// empty props array that each AASSubstage call grows.
    /// </summary>
    static T AASStage<T>(CourseScene scene, string stageName) where T : StoryStage
    {
        var stage = Add<T>(typeof(T).Name, scene.Root);
        stage.m_StageName = stageName;
        Set(stage, "m_Props", new StageProps[0]);
        scene.Stages.Add(stage);
        return stage;
    }

    // A substage object named after its script, carrying its props (named as the storyboards'
    // TargetName) and the lab objects it reads; names: pairs of field name (without m_ and Obj) and
    // lab path for this substage alone.
    static GameObject AASSubstage<TSubstage, TProps>(StoryStage stage, string propsName, params string[] names)
        where TSubstage : MonoBehaviour where TProps : StageProps
    {
        // The overload with no proctor; no field is given one.
        return AASSubstage<TSubstage, TProps>(stage, propsName, null, names);
    }

    static GameObject AASSubstage<TSubstage, TProps>(StoryStage stage, string propsName, ProctorBase proctor, params string[] names)
        where TSubstage : MonoBehaviour where TProps : StageProps
    {
        // A substage object named after its script is made under its stage's transform.
        var substage = Add<TSubstage>(typeof(TSubstage).Name, stage.transform);
        // Every public instance field whose type is the proctor's type, or a type the proctor
        // derives from, receives it.
        foreach (var f in typeof(TSubstage).GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (proctor != null && f.FieldType.IsInstanceOfType(proctor))
                f.SetValue(substage, proctor);
        var props = substage.gameObject.AddComponent<TProps>();
        props.PropsName = propsName;
        // Reads the stage's private props array and replaces it with a copy that ends in the new
        // props, so props keep the order in which their substages were added.
        var list = (StageProps[])typeof(StoryStage).GetField("m_Props", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(stage);
        Set(stage, "m_Props", new List<StageProps>(list) { props }.ToArray());
        var own = new Dictionary<string, string>();
        // Pairs of field name and path. An odd trailing string is ignored, and for a repeated
        // field name the later pair wins.
        for (int i = 0; i + 1 < names.Length; i += 2)
            own[names[i]] = names[i + 1];
        // The substage's own names are checked before the shared table.
        AASLabWire(substage, own);
        return substage.gameObject;
    }

    // Like Wire, but each empty GameObject, component or material field gets the lab's object of
    // its name (a scene-wide SingleSceneObject gets the scene's one, a camera the scene's camera).
    static void AASLabWire(Component script, Dictionary<string, string> own = null)
    {
        // Walks from the script's type up through its bases, stopping at MonoBehaviour or
        // StoryStage, so the fields of those types and of anything above them are never touched.
        // DeclaredOnly makes each level list just its own fields.
        for (var t = script.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(StoryStage); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize are wired: public or marked SerializeField,
                // not NonSerialized, and not readonly.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly)
                    continue;
                var type = f.FieldType;
                // An array field is filled only when the list table has its name (less the first
                // two characters) and the array is still empty. For example, m_ZincLampObjs gets
                // the one ZincLamp object. An array field with no list entry falls through to the
                // type check below and is skipped.
                if (type == typeof(GameObject[]) && (s_AASPractice ? s_AASPracticeLists : s_AASLists).TryGetValue(f.Name.Substring(2), out var list)
                    && ((GameObject[])f.GetValue(script)).Length == 0)
                {
                    f.SetValue(script, Array.ConvertAll(list, AASLabObject));
                    continue;
                }
                bool material = type == typeof(Material);
                // Apart from materials, only GameObject and concrete Component types are filled.
                if (!material && type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
                    continue;
                // A field that already holds a live object keeps it. Unity's conversion counts a
                // destroyed object as empty, so such a field would be filled again.
                if (f.GetValue(script) as UnityEngine.Object)
                    continue;
                string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                if (material)
                {
                    // Example: every m_FlaskMat-style field with the same name gets the same new
                    // Material, named after the field.
                    if (!s_AASMaterials.TryGetValue(name, out var m))
                        s_AASMaterials[name] = m = new Material { name = name };
                    f.SetValue(script, m);
                    continue;
                }
                // m_ZincCapObj becomes "ZincCapObj" and then "ZincCap". A field named just "Obj"
                // stays as it is.
                if (name.EndsWith("Obj") && name.Length > 3)
                    name = name.Substring(0, name.Length - 3);
                string path;
                var names = s_AASPractice ? s_AASPracticeNames : s_AASNames;
                // Lookup order: the substage's own names by the short name, then the table by the
                // full name less m_, then the table by the short name. Failing all three, the
                // short name itself is used as the path. For example, m_ZincCapObj in the exercise
                // ends at "AAS_ZN_bottle/ZincCap", while m_HotPlateObj has no entry and becomes
                // "HotPlate", made with its four beaker positions.
                if ((own == null || !own.TryGetValue(name, out path)) && !names.TryGetValue(f.Name.Substring(2), out path))
                    path = names.TryGetValue(name, out path) ? path : name;
                // Parsed as Camera ? Camera.main : (SingleOf ?? lab part). A camera field always
                // gets the main camera; any other field first takes what SingleOf returns, and
                // gets a lab object only when that is null.
                f.SetValue(script, type == typeof(Camera) ? Camera.main : SingleOf(type) ?? AASLabPart(path, type));
            }
        }
    }

    // The lab object at path (made with its parts if new), or its component of type.
    static object AASLabPart(string path, Type type)
    {
        // The object is made along with its parts if it is new; an existing object comes back
        // unchanged.
        var go = AASLabObject(path);
        // A lab object the code takes whole can be highlighted, as every tool in the lab scene.
        if (type == typeof(GameObject) && !go.GetComponent<Highlighter>())
            go.AddComponent<Highlighter>();
        // The checks below run only for components.
        if (type == typeof(GameObject))
            return go;
        if (type == typeof(Transform))
            return go.transform;
        // An existing component of that type is reused, so two fields of the same type on one
        // object share it.
        var component = go.GetComponent(type) ?? go.AddComponent(type);
        // A program button or input field carries the blinking hand that points at it (its first child).
        if ((component is Button || component is InputField) && go.transform.childCount == 0)
        {
            // The hand's Image is also the blink script's target, and the hand starts hidden.
            var hand = Add<Image>("Hand", go.transform);
            hand.gameObject.AddComponent<MarkTargetBlink>().m_TargetImage = hand;
            hand.gameObject.SetActive(false);
        }
        // A new Spline gets a start anchor and an end anchor as its first two children.
        if (component is Spline && go.transform.childCount == 0)
        {
            Add<SplineAnchor>("StartAnchor", go.transform);
            Add<SplineAnchor>("EndAnchor", go.transform);
        }
        return component;
    }

    /// <summary>
    /// Walks the path one segment at a time from the lab root, using Transform.Find on each name
    /// and making any segment that is not there. Only a newly made segment is decorated: it gets
    /// the parts listed under its name, an emitter if its name ends in "Emitter", a LiquidVolume if
    /// it is "Liquid", and the components listed for its name. For "AAS_ZN_bottle/ZincCap", the
    /// bottle gets PipetPosition when first made, and then ZincCap is made under it.
    /// </summary>
    static GameObject AASLabObject(string path)
    {
        Transform parent = s_AASLab;
        // The empty path that the Laboratory entries map to gives the root itself.
        if (path.Length == 0)
            return parent.gameObject;
        string prefix = "";
        foreach (var name in path.Split('/'))
        {
            prefix += name;
            var child = parent.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(parent, false);
                // The parts go under this child because prefix holds the path walked so far. A
                // part's own parts follow the same way, as with EnterObject and its "None" child.
                if (s_AASParts.TryGetValue(name, out var parts))
                    foreach (var part in parts)
                        AASLabObject(prefix + "/" + part);
                // For example, "DistilledWater_Emitter", made as one of DistilledWater's parts.
                if (name.EndsWith("Emitter"))
                    AASEmitter(child);
                if (name == "Liquid")
                    child.gameObject.AddComponent<LiquidVolume>();
                if (s_AASComponents.TryGetValue(name, out var types))
                    foreach (var type in types)
                        child.gameObject.AddComponent(type);
            }
            // The next segment is looked up under this one.
            parent = child;
            prefix += "/";
        }
        return parent.gameObject;
    }

    // A liquid stream: the flow the code shows and hides, on an Obi emitter.
    static void AASEmitter(Transform emitter)
    {
        // The emitter, a particle renderer and LiquidFlow share one object.
        emitter.gameObject.AddComponent<ObiEmitter>();
        emitter.gameObject.AddComponent<ObiParticleRenderer>();
        emitter.gameObject.AddComponent<LiquidFlow>();
    }

    // A 100 ml volumetric flask: its liquid, the points the pipette and the wash bottle go to, and
    // its cap, whose opening clip tells the substage when it is off.
    static void AASFlask(string name, string capOpened)
    {
        // ZoomInPosition is not in the part lists, so it is made only here.
        foreach (var part in new[] { "PipetPosition", "DistilledWaterPosition", "ZoomInPosition", "OpenCapPosition", "CloseCapPosition" })
            AASLabObject(name + "/" + part);
        AASLabObject(name + "/Liquid");
        // For "AAS_Flask_100ml_blank" the cap is "AAS_Flask_100ml_blank/FlaskCap", and its clip is
        // named "FlaskCapOpen".
        AASCapAnimation(name + "/FlaskCap", capOpened);
    }

    // A cap whose opening clip sends its end to AASReceiveAnimationEvent.
    static void AASCapAnimation(string path, string eventString)
    {
        // The receiver, the highlighter and the Animation are added without checking for existing
        // ones, so each cap path is set up once per scene build.
        var cap = AASLabObject(path);
        cap.AddComponent<AASReceiveAnimationEvent>();
        cap.AddComponent<Highlighter>();
        var animation = cap.AddComponent<Animation>();
        // The clip becomes the default clip and is also added under its own name, so it can be
        // played by name.
        animation.clip = AASClip(cap.name + "Open", "EventString", eventString);
        animation.AddClip(animation.clip, animation.clip.name);
    }

    // The instrument's sample line, lowered into a flask and raised again; its clips tell the
    // instrumental analysis substages when it is down or up.
    static void AASBottleLine()
    {
        // The two clips differ only in name and in the event string they send: up or down
        // complete.
        var line = AASLabObject("AASBottleLine");
        line.AddComponent<AASReceiveAnimationEvent>();
        var animation = line.AddComponent<Animation>();
        animation.AddClip(AASClip("AASDefaultBottle_LineUp", "EventString", "AASBottleLineUpComplete"), "AASDefaultBottle_LineUp");
        animation.AddClip(AASClip("AASDefaultBottle_LineDown", "EventString", "AASBottleLineDownComplete"), "AASDefaultBottle_LineDown");
    }

    static AnimationClip AASClip(string name, string function, string eventString)
    {
        var clip = new AnimationClip { name = name };
        // One event at the clip's end time (clip.length), calling the named function with the
        // string. Caps and the bottle line listen on "EventString", pipettes on
        // "AnimationEventString".
        clip.AddEvent(new AnimationEvent { time = clip.length, functionName = function, stringParameter = eventString });
        return clip;
    }

    // A digital pipette "Pipette<volume>": the plunger (its first child), the volume wheel, the tip
    // ejector (its third child), the volume lock and display, and the clips that take it to the tip
    // box and mount a tip, whose ends ReceivePipetteAniEvent hands to the substage.
    static void AASPipette(int volume, string mounted)
    {
        // The creation order below fixes the child order (plunger first, wheel second, ejector
        // third), because "Pipette<volume>" has no part list. That order holds only when these
        // children are new here.
        string name = "Pipette" + volume;
        var pipette = AASLabObject(name);
        AASLabObject(name + "/Pipette_Plunger_Button").AddComponent<Highlighter>();
        var wheel = AASLabObject(name + "/Digital_Pipet_Button");
        wheel.AddComponent<Highlighter>();
        // Only the volume wheel gets a collider here.
        wheel.AddComponent<MeshCollider>();
        AASLabObject(name + "/Pipette_Ejector_Button").AddComponent<Highlighter>();
        AASLabObject(name + "/Volume lock").AddComponent<Highlighter>();
        // 100 shows "100.00"; 1000 and 5000 show "1000.0" and "5000.0".
        AASLabObject(name + "/Volume Text").AddComponent<Text>().text = volume < 1000 ? volume + ".00" : volume + ".0";
        AASLabObject(name + "/ZoomInPosition");
        pipette.AddComponent<ReceivePipetteAniEvent>();
        var animation = pipette.AddComponent<Animation>();
        // "Pipette5000_MoveToTipBox" sends "Pipette5000MoveToTipBox", and the TipMount clip sends
        // the mounted string.
        animation.AddClip(AASClip(name + "_MoveToTipBox", "AnimationEventString", name + "MoveToTipBox"), name + "_MoveToTipBox");
        animation.AddClip(AASClip(name + "TipMount", "AnimationEventString", mounted), name + "TipMount");
    }

    // A tip box: its rack of tips (the first child), whose tips the pipettes take, and the box lid
    // that takes the click.
    static void AASTipBox(string color)
    {
        // For "Blue": four "Pipette_Tips" go under "PipetTipBlueContainer/PipetTipsBlue". The rack
        // is made first, so it is the container's first child, and the lid "Pipette Blue Tips Box"
        // comes after it and gets a highlighter.
        string box = "PipetTip" + color + "Container";
        for (int i = 0; i < 4; i++)
            new GameObject("Pipette_Tips").transform.SetParent(AASLabObject(box + "/PipetTips" + color).transform, false);
        AASLabObject(box + "/Pipette " + color + " Tips Box").AddComponent<Highlighter>();
    }
}
