// Scene table part: the FT-IR exercise and practice stages of "FTIRExcerciseScene" and
// "FTIRPracticeScene": the stages the storyboards name, their substages (each on its own object, named
// after the storyboards' TargetName and carrying its props), the practice proctors under GProctor and the
// results panel, and the lab the substages read: one set of objects under "Laboratory", a field's object
// found by its name (or by the name the code compares), shared by every substage reading that field.
using System.Collections.Generic;
using System.Reflection;
using HighlightingSystem;
using Pixelplacement;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    static Transform s_FTIRLab;
    static List<StageProps> s_FTIRProps;

    static partial void AddFTIRExerciseStages(CourseScene scene)
    {
        AddLaboratoryCheckStage(scene);
        FTIRLab(scene);

        var experiment = FTIRStage<StageFTIRSpectroscopyExperiment>(scene, "FTIRSpectroscopyExperiment");
        experiment.m_PrologueObj = FTIRSubstage<SubstageFTIRSpectroscopyExperimentPrologue, SubstageFTIRSpectroscopyExperimentPrologueProps>(experiment, null);
        experiment.m_SubStageObj = FTIRSubstage<SubstageFTIRSpectroscopyExperiment, SubstageFTIRSpectroscopyExperimentProps>(experiment, null);
        FTIREndStage(experiment);

        var arrangements = FTIRStage<StageFTIRLaboratoryArrangements>(scene, "FTIRLaboratoryArrangements");
        arrangements.m_LaboratoryArrangementsObj = FTIRSubstage<SubstageFTIRLaboratoryArrangements, SubstageFTIRLaboratoryArrangementsProps>(arrangements, null);
        FTIREndStage(arrangements);
        FTIRLocations(scene, null);
    }

    static partial void AddFTIRPracticeStages(CourseScene scene)
    {
        FTIRLab(scene);
        FTIRCheckLab();

        // The proctors, one an exam: the rows are the IDs the substages rate, with the most each gives.
        var proctors = Object.FindObjectOfType<GProctor>();
        var labCheck = UVPracticeProctor<ProctorLaboratoryCheck>(proctors, EProctor.STEP_LABORATORYCHECK, "실험실 점검",
            "SAMPLE.MSDS", "화학물질 MSDS 확인", 4, "GLASSES.CHECK", "파손 유리기구 폐기", 4,
            "SAFETY.CHECK", "안전장비 확인", 4, "ARRANGEMENT.CHECK", "실험기구 정리", 4, "DOOR.CHECK", "출입문 개방", 4);
        var safety = UVPracticeProctor<ProctorSafetyWearing>(proctors, EProctor.STEP_SAFETYWEARING, "안전보호구 착용",
            "SUIT.WEARING", "실험복 착용", 5, "GOGLE.WEARING", "보안경 착용", 5,
            "GLOBE.WEARING", "장갑 착용", 5, "MASK.WEARING", "마스크 착용", 5);
        var spectroscopy = UVPracticeProctor<ProctorSpectroscopyExperiment>(proctors, EProctor.STEP_SEPCTROSCOPYEXPERIMENT, "FT-IR 스펙트럼 측정",
            "FTIR.BACKGROUND", "Background 측정", 8, "FTIR.MOUNT", "분석시료 장착", 8, "FTIR.INPUT", "측정 조건 입력", 8,
            "FTIR.SCAN", "시료 스캔", 8, "FTIR.BASELINE", "Baseline Correction", 8);
        var arrangement = UVPracticeProctor<ProctorLaboratoryArrangement>(proctors, EProctor.STEP_LABORATORYARRANGEMENTS, "실험실 정리",
            "SAMPLE.ARRANGEMENT", "분석시료 폐기", 10, "ACETONE.ARRANGEMENT", "아세톤 정리", 10);

        var check = FTIRStage<StageFTIRPracticeLaboratoryCheck>(scene, "FTIRPracticeLaboratoryCheck");
        check.m_PrologueObj = FTIRSubstage<SubstageFTIRPracticePrologue, SubstageFTIRPracticePrologueProps>(check, null);
        check.m_SubStageLaboratoryCheckObj = FTIRSubstage<SubstageFTIRPracticeLaboratoryCheck, SubstageFTIRPracticeLaboratoryCheckProps>(check, labCheck);
        // The glass a cracked glassware shows during the check, and the fader a discarded one fades by.
        var checkScript = check.m_SubStageLaboratoryCheckObj.GetComponent<SubstageFTIRPracticeLaboratoryCheck>();
        checkScript.m_NormalGlassMaterial = new Material(Shader.Find("Standard")) { name = "Glass" };
        checkScript.m_CrackGlassMaterial = new Material(Shader.Find("Standard")) { name = "CrackGlass" };
        checkScript.gameObject.AddComponent<ModelFader>();
        FTIRLocations(scene, checkScript);
        FTIREndStage(check);

        var wearing = FTIRStage<StageFTIRPracticeSafetyWearingCheck>(scene, "FTIRPracticeSafetyWearingCheck");
        wearing.m_SubStageSafetyWearingObj = FTIRSubstage<SubstageFTIRPracticeSafetyWearing, SubstageFTIRPracticeSafetyWearingProps>(wearing, safety);
        FTIREndStage(wearing);

        var experiment = FTIRStage<StageFTIRPracticeSpectroscopyExperiment>(scene, "FTIRPracticeSpectroscopyExperiment");
        experiment.m_SubStageObj = FTIRSubstage<SubstageFTIRPracticeSpectroscopyExperiment, SubstageFTIRPracticeSpectroscopyExperimentProps>(experiment, spectroscopy);
        FTIREndStage(experiment);

        var arrangements = FTIRStage<StageFTIRPracticeLaboratoryArrangements>(scene, "FTIRPracticeLaboratoryArrangements");
        arrangements.m_LaboratoryArrangementsObj = FTIRSubstage<SubstageFTIRPracticeLaboratoryArrangements, SubstageFTIRPracticeLaboratoryArrangementsProps>(arrangements, arrangement);
        UVPracticeRatingPanel(scene.Root);
        arrangements.m_SubStageEvaluationObj = FTIRSubstage<SubstageEvaluation, SubstageEvaluationProps>(arrangements, null);
        FTIREndStage(arrangements);
    }

    static T FTIRStage<T>(CourseScene scene, string stageName) where T : StoryStage
    {
        var stage = Add<T>(typeof(T).Name, scene.Root);
        stage.m_StageName = stageName;
        s_FTIRProps = new List<StageProps>();
        scene.Stages.Add(stage);
        return stage;
    }

    static void FTIREndStage(StoryStage stage)
    {
        Set(stage, "m_Props", s_FTIRProps.ToArray());
        FTIRLabWire(stage);
    }

    // A substage on its own object under the stage, named after its props, with its proctor and the
    // lab objects it reads.
    static GameObject FTIRSubstage<TSub, TProps>(StoryStage stage, ProctorBase proctor) where TSub : MonoBehaviour where TProps : StageProps
    {
        var substage = Add<TSub>(typeof(TSub).Name, stage.transform);
        var props = substage.gameObject.AddComponent<TProps>();
        props.PropsName = substage.name;
        s_FTIRProps.Add(props);
        if (proctor != null)
            Set(substage, "m_ProctorProctorBaseObj", proctor.gameObject);
        FTIRLabWire(substage);
        return substage.gameObject;
    }

    // Gives the script's empty GameObject and component references their lab objects (the scene's one
    // for a SingleSceneObject); lists of lab objects by kFTIRLists.
    static void FTIRLabWire(Component script)
    {
        for (var t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(script) as Object)
                    continue;
                string field = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                if (f.FieldType == typeof(GameObject[]) && kFTIRLists.TryGetValue(field, out var list))
                    f.SetValue(script, System.Array.ConvertAll(list, FTIRLabPath));
                if (f.FieldType != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract))
                    continue;
                var go = field == "CameraDirector" ? Object.FindObjectOfType<GCameraDirector>().gameObject : field == "MainCameraObj" ? Camera.main.gameObject
                    : SingleOf(f.FieldType)?.gameObject ?? FTIRLabPath(kFTIRPaths.TryGetValue(t.Name + "." + field, out var own) ? own
                    : kFTIRPaths.TryGetValue(field, out var path) ? path : field);
                f.SetValue(script, f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
            }
        }
    }

    // The lab object at a path under the lab, made with its parents when missing.
    static GameObject FTIRLabPath(string path)
    {
        var t = s_FTIRLab;
        foreach (string name in path.Split('/'))
        {
            var child = t.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(t, false);
            }
            t = child;
        }
        return t.gameObject;
    }

    static T FTIRNeed<T>(string path) where T : Component
    {
        var go = FTIRLabPath(path);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // The object the lab field of that name (less m_) is, where the code knows it by another name;
    // "Substage.field" for one substage's own. The program's panels and fields are added as the lab is
    // made.
    static readonly Dictionary<string, string> kFTIRPaths = new Dictionary<string, string>
    {
        { "FTIR_Handle", "FTIRGroup/IR_SpectrumHandle" }, { "FTIR_Mount", "FTIRGroup/IR_SpectrumMount" },
        { "FTIR_Dish", "FTIRGroup/IR_Spectrum_dish02" }, { "SubstageFTIRSpectroscopyExperiment.SampleObj", "FTIRGroup/FTIRSample01" },
        { "SampleObj", "SampleParentObj/FTIRSample" }, { "MountSpline", "FTIRGroup/MountSpline" }, { "SampleSpline", "FTIRGroup/SampleSpline" },
        { "MonitorObj", "FTIRMonitor/Monitor Screen" }, { "MonitorButtonObj", "FTIR_Monitor_Canvas/MonitorButton" },
        { "MonitorDisplayPopupObj", "MonitorDisplayPopup" }, { "ProgramPopupCloseButtonObj", "MonitorDisplayPopup/Popup Close Button" },
        { "ScanButtonObj", "MonitorDisplayPopup/Scan Button" }, { "BackgroundButtonObj", "MonitorDisplayPopup/Background Button" },
        { "ProcessButtonObj", "MonitorDisplayPopup/Process Button" }, { "BaselineCorrectionButtonObj", "MonitorDisplayPopup/Baseline Correction Button" },
        { "StateText", "MonitorDisplayPopup/StateText" }, { "StateText2", "FTIR_Monitor_Canvas/StateText" },
        { "StartWaveLengthText", "FTIR_Monitor_Canvas/Conditions/StartWaveLengthText" }, { "EndWaveLengthText", "FTIR_Monitor_Canvas/Conditions/EndWaveLengthText" },
        { "AccumulationsText", "FTIR_Monitor_Canvas/Conditions/AccumulationsText" }, { "SampleIDText", "FTIR_Monitor_Canvas/Conditions/SampleIDText" },
        { "AcetoneObj", "SampleGroup/Acetone" }, { "SubstageFTIRLaboratoryArrangements.AcetoneObj", "Table/Acetone_2" },
        { "SubstageFTIRPracticeLaboratoryArrangements.AcetoneObj", "Table/Acetone_2" },
        { "PotassiumObj", "SampleGroup/Potassium" }, { "MolybdateObj", "SampleGroup/Molybdate" }, { "MetaVanadateObj", "SampleGroup/MetaVanadate" },
        { "NitricAcidObj", "SampleGroup/NitricAcid" }, { "HydrochoricAcidObj", "SampleGroup/HydrochoricAcid" },
        { "AmmoniumPhosphateMonobasicObj", "SampleGroup/MonoAmmonium Phosphate" }, { "NitricAcidGroupObj", "SampleGroup/Nitric_Acid_Group" },
        { "HydrochoricGroupObj", "SampleGroup/Hydrochoric_Group" }, { "GlasswareGroupObj", "GlasswareGroup01" },
        { "WasteBoxObj", "WasteBox" }, { "WasteBoxCover", "WasteBox/WasteBox Cover" }, { "WasteBottleGroupObj", "WastLiquidBottle_Group" },
        { "UpperDoorObj", "SafetyEquipmentGroup/UpperDoor" }, { "BottomDoorObj", "SafetyEquipmentGroup/BottomDoor" },
        { "AvartarObj", "Avatar" }, { "SuitObj", "SafetyEquipmentGroup/Suit" }, { "GoggleObj", "SafetyEquipmentGroup/Goggle" },
        { "GlobeObj", "SafetyEquipmentGroup/Globes" }, { "MaskObj", "SafetyEquipmentGroup/Mask" }, { "RatingPanel", "UIRatingPanel" }, { "DoorHandleObj", "EnterDoor/Door_Handle" },
        { "PrologueObj", "Prologue" }, { "PracticePrologue", "Prologue/PracticePrologue" },
        { "SpectroscopyExperimentPrologue", "Prologue/SpectroscopyExperimentPrologue" }, { "Title", "Prologue/Title" },
        { "CloseButton", "Prologue/CloseButton" }, { "CancelButton", "Prologue/CancelButton" }, { "Scrollbar", "Prologue/Scrollbar" },
        { "WarningMessageBoxObj", "WarningMessageBox" }, { "MessageText", "WarningMessageBox/Message" }, { "MessageButtonObj", "WarningMessageBox/CloseButton" },
        { "SampleDetailDescriptionObj", "SampleDetailDescription" }, { "SampleDetailDescriptionImage", "SampleDetailDescription/Image" },
        { "SampleNameText", "SampleDetailDescription/SampleName" }, { "ScrollViewObj", "SampleDetailDescription/ScrollView" },
        { "ConfirmBtn", "SampleDetailDescription/ConfirmButton" }, { "CancelBtn", "SampleDetailDescription/CancelButton" },
        { "AbrogationConfirmMsgBoxObj", "AbrogationConfirmMsgBox" }, { "CrackGlassOKBtn", "AbrogationConfirmMsgBox/KeepButton" },
        { "CrackGlassAbrogationBtn", "AbrogationConfirmMsgBox/DiscardButton" },
        { "EquipmentDescriptionObj", "EquipmentDescription" }, { "EquipmentDescriptionTitleTxt", "EquipmentDescription/Title" },
        { "EquipmentContentObj", "EquipmentDescription/Content" }, { "ScrollbarObj", "EquipmentDescription/Scrollbar" },
        { "EquipmentOKBtn", "EquipmentDescription/OKButton" }, { "EquipmentCancelBtn", "EquipmentDescription/CancelButton" },
        { "VideoPlayerObj", "EquipmentDescription/VideoPlayer" }, { "VideoPlayBtn", "EquipmentDescription/VideoPlayer/Video/PlayButton" },
        { "VideoStopBtn", "EquipmentDescription/VideoPlayer/Video/StopButton" },
        { "CheckEquipmentBtnObj", "CheckEquipmentButton" }, { "CheckEquipmentBtn", "CheckEquipmentButton" },
        { "SafetyCheckListObj", "SafetyCheckList" }, { "CheckItemsObj", "SafetyCheckList/CheckItems" },
        { "SafetyCheckListOKBtn", "SafetyCheckList/OKButton" }, { "SafetyCheckListCancelBtn", "SafetyCheckList/CancelButton" },
        { "Spline", "SafetyKitSpline" },
    };

    static readonly string[] kFTIRResidues = { "DishPipetteGroup/D.T1.1", "GlasswareGroup02/B.T1.1000_1", "GlasswareGroup02/F.T1.100_1" };

    // The lists of lab objects the substages hold, by field (less m_).
    static readonly Dictionary<string, string[]> kFTIRLists = new Dictionary<string, string[]>
    {
        { "SampleObj", new[] { "FTIRGroup/FTIRSample01", "FTIRGroup/FTIRSample02", "FTIRGroup/FTIRSample03", "FTIRGroup/FTIRSample04" } },
        { "DoorList", new[] { "SafetyEquipmentGroup/UpperDoor", "SafetyEquipmentGroup/BottomDoor" } },
        { "CrackGlasswares", new[] { "GlasswareGroup01/F.T1.1000_4", "GlasswareGroup01/B.T1.500_2" } },
        { "ExperimentResidueObjList", kFTIRResidues },
    };

    static readonly string[] kFTIRChemicals = { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone", "MonoAmmonium Phosphate", "Nitric_Acid_Group", "Hydrochoric_Group" };
    static readonly string[] kFTIRSafetyKit = { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" };

    // The lab of both scenes before the substages read it: the instrument and its program, the bench
    // to clear up, the parts whose names, children and components the code takes, and the panels that
    // start hidden.
    static void FTIRLab(CourseScene scene)
    {
        s_FTIRLab = scene.Root;
        new GameObject("SafekitObjectPosition").transform.SetParent(Camera.main.transform, false);

        // The instrument: handle (with the mount's close and open marks), mount, dish and samples to
        // click, the monitor screen and its program's panels, each with the texts the program fills.
        foreach (string part in new[] { "IR_SpectrumHandle", "IR_SpectrumMount", "IR_Spectrum_dish02", "FTIRSample01", "FTIRSample02", "FTIRSample03", "FTIRSample04" })
            FTIRNeed<Highlighter>("FTIRGroup/" + part);
        foreach (string mark in new[] { "Position Open", "Position Close", "Position Close In Sample" })
            FTIRLabPath("FTIRGroup/IR_SpectrumHandle/" + mark);
        FTIRLabPath("FTIRGroup/IR_SpectrumHandle/Position Close").transform.localPosition = new Vector3(0f, -0.5f, 0f);
        FTIRNeed<Highlighter>("FTIRMonitor/Monitor Screen");
        foreach (string panel in new[] { "Start", "Background", "Preview", "Scan", "Scan Result", "Background Correction", "Background Correction Result" })
        {
            FTIRPanel("MonitorDisplayPopup/Program " + panel + " Popup Panel", "Program" + panel.Replace(" ", "") + "PopupPanelObj");
            if (panel != "Background Correction")
                FTIRPanel("FTIR_Monitor_Canvas/Program " + panel + " Panel", "Program" + panel.Replace(" ", "") + "PanelObj");
        }
        foreach (string button in new[] { "MonitorButtonObj", "ProgramPopupCloseButtonObj", "ScanButtonObj", "BackgroundButtonObj", "ProcessButtonObj", "BaselineCorrectionButtonObj", "MessageButtonObj" })
            FTIRNeed<Button>(kFTIRPaths[button]);
        foreach (string highlight in new[] { "ProgramPopupCloseButton", "ScanButton", "BackgroundButton", "ProcessButton", "BaselineCorrectionButton",
            "StartWaveLengthInputField", "EndWaveLengthInputField", "AccumulationsInputField", "SampleIDInputField" })
        {
            var blink = FTIRNeed<MarkTargetBlink>("MonitorDisplayPopup/" + highlight + "Highlight");
            blink.m_TargetImage = blink.gameObject.AddComponent<Image>();
            kFTIRPaths[highlight + "HighlightObj"] = "MonitorDisplayPopup/" + highlight + "Highlight";
        }
        // The program's input fields, each showing its text on the Text under it.
        foreach (string input in new[] { "StartWaveLength", "EndWaveLength", "Accumulations", "SampleID" })
        {
            string path = "MonitorDisplayPopup/Program Start Popup Panel/" + input + "InputField";
            FTIRNeed<InputField>(path);
            FTIRNeed<Text>(path + "/Text");
            kFTIRPaths[input + "InputField"] = path;
            kFTIRPaths[input + "InputText"] = path + "/Text";
        }

        // The bench: the acetone and the used sample to clear away, the waste box and bottles with
        // their covers and the spot a sample is dropped to.
        FTIRNeed<Highlighter>("Table/Acetone_2");
        FTIRNeed<Highlighter>("SampleParentObj/FTIRSample");
        FTIRNeed<Highlighter>("WasteBox");
        FTIRLabPath("WasteBox/Position Sample");
        FTIRLabPath("WasteBox/WasteBox Cover");
        foreach (string kind in new[] { "Acid", "Alkali", "WasteOrganicSolvent", "Halogenatied" })
        {
            string bottle = "WastLiquidBottle_Group/WasteLiquidBottle_" + kind;
            FTIRNeed<Highlighter>(bottle);
            FTIRLabPath(bottle + "/Position Sample");
            FTIRLabPath(bottle + "/WasteLiquidBottle_" + kind + "_Cover");
            kFTIRPaths["WasteBottle" + kind + "Obj"] = bottle;
            kFTIRPaths["WasteBottle" + kind + "Cover"] = bottle + "/WasteLiquidBottle_" + kind + "_Cover";
        }

        foreach (string spline in new[] { "FTIRGroup/MountSpline", "FTIRGroup/SampleSpline", "DefaultSpline", "ObjectToCameraSpline" })
            FTIRSpline(spline);
        foreach (string hidden in new[] { "Prologue", "MonitorDisplayPopup", "WarningMessageBox" })
            FTIRLabPath(hidden).SetActive(false);
    }

    // The practice's lab for the check and the safety wearing: reagent bottles, glassware (two of them
    // cracked), the residues of an experiment, the safety kit cabinet with its doors and equipment (the
    // check list names the same), the avatar wearing it, and the entrance door.
    static void FTIRCheckLab()
    {
        foreach (string chemical in kFTIRChemicals)
            FTIRNeed<Highlighter>("SampleGroup/" + chemical);
        foreach (string glass in new[] { "F.T1.1000_4", "B.T1.500_2", "B.T1.250_1", "F.T1.250_1" })
            FTIRNeed<MeshRenderer>("GlasswareGroup01/" + glass);
        foreach (string residue in kFTIRResidues)
            FTIRNeed<Highlighter>(residue);
        foreach (string door in new[] { "Upper", "Bottom" })
            FTIRLabPath("SafetyEquipmentGroup/" + door + "Door/" + door + "_SafeKit_Door/Handle");
        foreach (string item in kFTIRSafetyKit)
        {
            FTIRNeed<Highlighter>("SafetyEquipmentGroup/" + item);
            FTIRLabPath("SafetyEquipmentGroup/Position_" + item);
            FTIRLabPath("EquipmentDescription/Content/" + item);
            FTIRNeed<Toggle>("SafetyCheckList/CheckItems/" + item);
        }
        foreach (string wear in new[] { "Suit", "Goggle", "Globes", "Mask" })
            FTIRLabPath("Avatar/Avatar" + wear).SetActive(false);
        // The safety equipment's video (VideoPlayControl on a RawImage with its VideoPlayer and buttons).
        FTIRNeed<RectTransform>("EquipmentDescription/VideoPlayer");
        foreach (var type in new[] { typeof(RectTransform), typeof(UnityEngine.Video.VideoPlayer), typeof(RawImage), typeof(VideoPlayControl) })
            FTIRLabPath("EquipmentDescription/VideoPlayer/Video").AddComponent(type);
        FTIRNeed<Scrollbar>("SampleDetailDescription/ScrollView");
        FTIRNeed<Scrollbar>("EquipmentDescription/Scrollbar");
        FTIRSpline("SafetyKitSpline");
        foreach (string hidden in new[] { "SampleDetailDescription", "AbrogationConfirmMsgBox", "EquipmentDescription", "CheckEquipmentButton", "SafetyCheckList", "Avatar" })
            FTIRLabPath(hidden).SetActive(false);
    }

    // A spline the substages reshape through its "StartAnchor" and "EndAnchor" anchors.
    static void FTIRSpline(string path)
    {
        FTIRNeed<Spline>(path);
        FTIRNeed<SplineAnchor>(path + "/StartAnchor");
        FTIRNeed<SplineAnchor>(path + "/EndAnchor");
    }

    // A program panel: its image and the texts the program writes on it.
    static void FTIRPanel(string path, string field)
    {
        FTIRNeed<Image>(path);
        foreach (string text in new[] { "StartWavelengthText", "EndWavelengthText", "SampleIDText", "SampleID1Text", "SampleID2Text" })
            FTIRNeed<Text>(path + "/" + text);
        kFTIRPaths[field] = path;
    }

    // The lab objects standing on the lab tools' placement slots (ObjectLocationControl; the code finds
    // an object's slot by its name): in the practice the reagent bottles and the residues, and the
    // acetone on slot 64 ("Target Pos65"), its place on the table. The slots' markers
    // (TableTargetLocationControl) are the lab tools' (AddLabTools, which the course scene adds after
    // the stages), so the markers the substages take are joined once those are in (CourseScene.JoinLab): where the
    // residues go back, and the acetone's place, which the exercise expects clickable.
    static void FTIRLocations(CourseScene scene, SubstageFTIRPracticeLaboratoryCheck check)
    {
        var location = Object.FindObjectOfType<ObjectLocationControl>() ?? Add<ObjectLocationControl>("ObjectLocationControl", s_FTIRLab);
        var slots = location.m_ObjectList ?? (location.m_ObjectList = new List<GameObject>());
        while (slots.Count < 65)
            slots.Add(null);
        for (int i = 0; check && i < 12; i++)
            slots[i] = FTIRLabPath(i < 9 ? "SampleGroup/" + kFTIRChemicals[i] : kFTIRResidues[i - 9]);
        slots[64] = FTIRLabPath("Table/Acetone_2");

        scene.JoinLab.Add(() =>
        {
            var markers = Object.FindObjectOfType<TableTargetLocationControl>().m_LocationList;
            markers[64].AddComponent<MovePositionClickControl>();
            if (check)
                check.m_TargetPositionObjList = new[] { markers[9], markers[10], markers[11] };
        });
    }
}
