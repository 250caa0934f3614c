// Scene table part: the UV-VIS practice (exam) stages of "PracticeScene": the stages the storyboards
// name, their substages and props, the proctors that score each exam under GProctor, and the results
// panel of the last stage. The lab objects the substages reference are one set under "Laboratory",
// shared by field name, as in the one lab scene, named as the code compares them and standing on
// the placement slots, with the parts the hands-on steps use (marks, liquids, streams, caps).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    /// <summary>
    /// Root that every lab path resolves under, taken from scene.Root at the start of
    /// AddUVVISPracticeStages before anything is built by path; the JoinLab callback also reads it
    /// later, when it resolves the stands again.
    /// </summary>
    static Transform s_UVPracticeLab;

    /// <summary>
    /// Builds the lab objects first: the layout, then the bench, which adds components to paths the
    /// layout may already have made. It then adds the records and the proctors, then the stages and
    /// their substages. It wires each substage as it is made and wires the stages last. The
    /// placement of tools on their slots is only queued, because the slots do not exist yet.
    /// </summary>
    static partial void AddUVVISPracticeStages(CourseScene scene)
    {
        // Must come first: UVPracticeLabPath starts every relative path from this transform, so
        // the layout and bench calls below hang their objects under the scene root.
        s_UVPracticeLab = scene.Root;
        // Layout before bench: the bench's AddComponent calls land on the objects the layout made,
        // or make missing ones through UVPracticeLabPath.
        UVPracticeLabLayout();
        UVPracticeBench();

        // The exam's records: the safety wearing exam (SubstageFTIRPracticeSafetyWearing) keeps its
        // own in GEvaluationFTIR.
        if (!UnityEngine.Object.FindObjectOfType<GEvaluationUVVIS>())
            Add<GEvaluationUVVIS>("GEvaluationUVVIS", scene.Root);
        // The evaluation records are added only when the scene has none of that type, so a scene
        // that already holds one keeps it and gets no second.
        if (!UnityEngine.Object.FindObjectOfType<GEvaluationFTIR>())
            Add<GEvaluationFTIR>("GEvaluationFTIR", scene.Root);
        // Reuses an existing GProctor when the scene has one, otherwise adds one under the root;
        // every proctor below becomes its child.
        var proctors = UnityEngine.Object.FindObjectOfType<GProctor>() ?? Add<GProctor>("GProctor", scene.Root);

        // The proctors, one an exam: the checklist rows are the IDs the substages rate, with the
        // most each row can give.
        var labCheck = UVPracticeProctor<ProctorLaboratoryCheck>(proctors, EProctor.STEP_LABORATORYCHECK, "실험실 점검",
            "SAMPLE.MSDS", "화학물질 MSDS 확인", 4, "GLASSES.CHECK", "파손 유리기구 폐기", 4,
            "SAFETY.CHECK", "안전장비 확인", 4, "ARRANGEMENT.CHECK", "실험기구 정리", 4, "DOOR.CHECK", "출입문 개방", 4);
        // Each row is a triple of ID, title and most points, so this exam gets 4 items worth 5
        // each, adding 20 to its PerfectScore, the same total as the lab check's 5 rows of 4.
        var safety = UVPracticeProctor<ProctorSafetyWearing>(proctors, EProctor.STEP_SAFETYWEARING, "안전보호구 착용",
            "SUIT.WEARING", "실험복 착용", 5, "GOGLE.WEARING", "보안경 착용", 5,
            "GLOBE.WEARING", "장갑 착용", 5, "MASK.WEARING", "마스크 착용", 5);
        // Five rows of 5 points each: 25 added to the reference materials exam's PerfectScore.
        var reference = UVPracticeProctor<ProctorReferenceMaterials>(proctors, EProctor.STEP_REFERENCEMATERIALS, "표준물질 준비",
            "REFERENCEMATERIALS.POTASSIUM", "제1인산칼륨 무게 측정", 5, "REFERENCEMATERIALS.DISTILLEDWATER", "증류수 용량", 5,
            "REFERENCEMATERIALS.SWITCH", "후드 송풍기와 조명", 5, "REFERENCEMATERIALS.COLORREAGENT", "발색시약 제조", 5,
            "REFERENCEMATERIALS.DILUTION", "검량선 표준용액 희석", 5);
        // Rows of 10, 5 and 5: 20 added to this exam's PerfectScore, with the reagent capacity row
        // counting double.
        var sample = UVPracticeProctor<ProctorAnalysisSamples>(proctors, EProctor.STEP_ANALYSISSAMPLES, "분석시료 준비",
            "ANALYSISSAMPLES.CAPACITY", "시약 용량", 10, "ANALYSISSAMPLES.SWITCH", "후드 송풍기와 조명", 5,
            "ANALYSISSAMPLES.MELTING", "시료 용해", 5);
        // Rows of 5, 5 and 10: 20 in all, with the absorbance entry counting double.
        var spectroscopy = UVPracticeProctor<ProctorSpectroscopyExperiment>(proctors, EProctor.STEP_SEPCTROSCOPYEXPERIMENT, "분광 실험",
            "UVVIS.WAVELENGTH", "측정 파장 입력", 5, "UVVIS.SEQUENCE", "표준용액 순서 입력", 5, "UVVIS.VALUE", "흡광도 입력", 10);
        // Two rows of 5: 10 added to the arrangement exam's PerfectScore.
        var arrangement = UVPracticeProctor<ProctorLaboratoryArrangement>(proctors, EProctor.STEP_LABORATORYARRANGEMENTS, "실험실 정리",
            "TOOL.ARRANGEMENT", "실험기구 정리", 5, "LIQUID.ARRANGEMENT", "폐액 처리", 5);

        // Each UVPracticeStage call appends to scene.Stages, so the stages are listed in the order
        // of these calls, from the lab check to the arrangement.
        var checkStage = UVPracticeStage<StagePracticeLaboratoryCheck>(scene, "PracticeLaboratoryCheck");
        // The prologue has no proctor. Its props type is not plain StageProps, so a props
        // component is added and appended to this stage's m_Props.
        checkStage.m_PrologueObj = UVPracticeSubstage<SubstageFTIRPracticePrologue, SubstageFTIRPracticePrologueProps>(checkStage, null);
        // Passing plain StageProps as the props type means no props component is added for this
        // substage; only the proctor and lab objects are wired.
        checkStage.m_SubStageLaboratoryCheckObj = UVPracticeSubstage<SubstageLaboratoryCheck, StageProps>(checkStage, labCheck);
        // The glass a cracked glassware shows during the check, and the fader a discarded one fades by.
        var checkScript = checkStage.m_SubStageLaboratoryCheckObj.GetComponent<SubstageLaboratoryCheck>();
        // Each material is a fresh instance of the Standard shader, told apart only by its name.
        checkScript.m_NormalGlassMaterial = new Material(Shader.Find("Standard")) { name = "Glass" };
        checkScript.m_CrackGlassMaterial = new Material(Shader.Find("Standard")) { name = "CrackGlass" };
        // The fader sits on the lab check substage's own object, next to its script.
        checkScript.gameObject.AddComponent<ModelFader>();

        // The safety exam's stage uses the FTIR safety wearing substage and props types, scored by
        // the safety proctor made above.
        var safetyStage = UVPracticeStage<StagePracticeSafetyWearingCheck>(scene, "PracticeSafetyWearingCheck");
        safetyStage.m_SubStageSafetyWearingObj = UVPracticeSubstage<SubstageFTIRPracticeSafetyWearing, SubstageFTIRPracticeSafetyWearingProps>(safetyStage, safety);

        // The reference materials stage gets its single substage, with its props and proctor,
        // through m_SubStageObj.
        var referenceStage = UVPracticeStage<StagePracticePreparationOfReferenceMaterials>(scene, "PracticePreparationOfReferenceMaterials");
        referenceStage.m_SubStageObj = UVPracticeSubstage<SubstagePracticePreparationOfReferenceMaterials, SubstagePracticePreparationOfReferenceMaterialsProps>(referenceStage, reference);

        var sampleStage = UVPracticeStage<StagePracticePreparationOfAnalysisSample>(scene, "PracticePreparationOfAnalysisSample");
        sampleStage.m_SubStageObj = UVPracticeSubstage<SubstagePracticePreparationOfAnalysisSample, SubstagePracticePreparationOfAnalysisSampleProps>(sampleStage, sample);

        var spectroscopyStage = UVPracticeStage<StagePracticeSpectroscopyExperiment>(scene, "PracticeSpectroscopyExperiment");
        spectroscopyStage.m_SubStageObj = UVPracticeSubstage<SubstagePracticeSpectroscopyExperiment, SubstagePracticeSpectroscopyExperimentProps>(spectroscopyStage, spectroscopy);

        var arrangementStage = UVPracticeStage<StagePracticeLaboratoryArrangements>(scene, "PracticeLaboratoryArrangements");
        arrangementStage.m_SubStageObj = UVPracticeSubstage<SubstagePracticeLaboratoryArrangements, SubstagePracticeLaboratoryArrangementsProps>(arrangementStage, arrangement);
        // The evaluation substage has no proctor; it is the stage's second substage, made after
        // the arrangement one, so its props follow in m_Props.
        arrangementStage.m_SubStageEvaluationObj = UVPracticeSubstage<SubstageEvaluation, SubstageEvaluationProps>(arrangementStage, null);
        // The panel is built under the scene root, not under the stage, and handed over as its
        // GameObject.
        arrangementStage.m_SubStageEvaluationObj.GetComponent<SubstageEvaluation>().RatingPanel = UVPracticeRatingPanel(scene.Root).gameObject;

        // Both scripts are captured now, so that the JoinLab callback can set their target
        // position lists once the slots' markers exist.
        UVPracticeLocations(scene, checkStage.m_SubStageLaboratoryCheckObj.GetComponent<SubstageLaboratoryCheck>(),
            arrangementStage.m_SubStageObj.GetComponent<SubstagePracticeLaboratoryArrangements>());
        // Stages are wired last, after their m_Sub… fields hold the substage objects.
        // UVPracticeLabWire skips fields that already hold an object, so those links stay; wired
        // earlier, such a GameObject field would get a lab object of the same name instead.
        foreach (var stage in new StoryStage[] { checkStage, safetyStage, referenceStage, sampleStage, spectroscopyStage, arrangementStage })
            UVPracticeLabWire(stage);
    }

    /// <summary>
    /// Adds a proctor of type T named after the type under the GProctor. rows is read as flat
    /// triples (string ID, string title, boxed int points). Each triple becomes one item with an
    /// empty status, and its points are added onto PerfectScore.
    /// </summary>
    static T UVPracticeProctor<T>(GProctor parent, EProctor type, string title, params object[] rows) where T : ProctorBase
    {
        var proctor = Add<T>(typeof(T).Name, parent.transform);
        proctor.ProctorType = type;
        proctor.ProctorTitle = title;
        // Integer division sets the item count: 12 values give 4 items, and any trailing one or
        // two values beyond a full triple are ignored.
        proctor.ProctorItems = new ProctorItem[rows.Length / 3];
        for (int i = 0; i < proctor.ProctorItems.Length; i++)
        {
            // The casts throw InvalidCastException when an ID or title is not a string.
            proctor.ProctorItems[i] = new ProctorItem { ID = (string)rows[3 * i], Title = (string)rows[3 * i + 1], Status = string.Empty };
            // Unboxing needs a boxed int exactly; a long or a double in the points position throws
            // InvalidCastException.
            proctor.PerfectScore += (int)rows[3 * i + 2];
        }
        return proctor;
    }

    /// <summary>
    /// Adds a stage of type T named after the type under the scene root, sets its stage name,
    /// starts it with no props, and appends it to scene.Stages.
    /// </summary>
    static T UVPracticeStage<T>(CourseScene scene, string stageName) where T : StoryStage
    {
        var stage = Add<T>(typeof(T).Name, scene.Root);
        stage.m_StageName = stageName;
        // An empty array rather than null, so that UVPracticeSubstage can copy m_Props into a List
        // when it appends props.
        Set(stage, "m_Props", new StageProps[0]);
        scene.Stages.Add(stage);
        return stage;
    }

    // A substage object named after its script (the storyboards' TargetName), carrying its props,
    // its proctor and the lab objects it reads.
    static GameObject UVPracticeSubstage<TSubstage, TProps>(StoryStage stage, ProctorBase proctor)
        where TSubstage : MonoBehaviour where TProps : StageProps
    {
        // The substage object is a child of its stage and is named after its script type, for
        // example "SubstagePracticeSpectroscopyExperiment".
        var substage = Add<TSubstage>(typeof(TSubstage).Name, stage.transform);
        // Plain StageProps is the marker for no props, as with the lab check and evaluation
        // substages.
        if (typeof(TProps) != typeof(StageProps))
        {
            // The props component sits on the substage's own object, and its PropsName is that
            // object's name, the script type's name.
            var props = substage.gameObject.AddComponent<TProps>();
            props.PropsName = substage.name;
            // m_Props is private to StoryStage, so it is read by reflection. The array is copied,
            // the new props are appended and a new array is written back, so props keep the order
            // in which substages are made. For the lab check stage that is just the prologue's
            // props.
            var list = (StageProps[])typeof(StoryStage).GetField("m_Props", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(stage);
            Set(stage, "m_Props", new List<StageProps>(list) { props }.ToArray());
        }
        // A null proctor, as for the prologue and evaluation, leaves m_ProctorProctorBaseObj
        // untouched.
        if (proctor != null)
            Set(substage, "m_ProctorProctorBaseObj", proctor.gameObject);
        // Wired after the proctor field is set, so the wiring sees that field filled and keeps it.
        UVPracticeLabWire(substage);
        return substage.gameObject;
    }

    // Like Wire, but the lab objects are one set: a field names its object under "Laboratory", and
    // every script whose field has that name shares it.
    static void UVPracticeLabWire(Component script)
    {
        // Walks from the script's own type up through its bases and stops before MonoBehaviour.
        // DeclaredOnly visits each field once, at the type that declares it, including private
        // fields of base classes.
        for (var t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize are filled: public or marked SerializeField,
                // and neither NonSerialized nor readonly.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly)
                    continue;
                var type = f.FieldType;
                // The m_ prefix is dropped for lookups, so m_DoorList is looked up as "DoorList".
                string field = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                // For arrays, the key qualified by the declaring type's name wins over the bare
                // field name. SubstageLaboratoryCheck's m_ExperimentResidueObjList gets D.T1.1,
                // B.T1.1000_1 and F.T1.100_1, while SubstagePracticeLaboratoryArrangements' gets
                // D.T1.1, Potassium and Spoon. A matching array is overwritten even when already
                // set.
                if (type.IsArray && (kUVPracticeLabLists.TryGetValue(t.Name + "." + field, out var paths) || kUVPracticeLabLists.TryGetValue(field, out paths)))
                    f.SetValue(script, Array.ConvertAll(paths, UVPracticeLabPath));
                // Only GameObject fields and concrete Component types go on. Arrays, abstract
                // types and plain values stop here.
                if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
                    continue;
                // A field that already holds a live object, such as a substage link or the
                // proctor, is kept. The implicit bool conversion of UnityEngine.Object treats a
                // destroyed object like null.
                if (f.GetValue(script) as UnityEngine.Object)
                    continue;
                // SingleOf's result is used when it is non-null. Otherwise the object is resolved
                // by field name under the lab root.
                f.SetValue(script, SingleOf(type) ?? UVPracticeLabObject(t.Name + "." + field, field, type));
            }
        }
    }

    /// <summary>
    /// Picks the path for a field: its class-qualified alias, then its bare alias, then the field
    /// name itself. It then returns the object there as a GameObject, its Transform, or a component
    /// of the field's type, adding the component when absent.
    /// </summary>
    static object UVPracticeLabObject(string qualified, string field, Type type)
    {
        // m_PotassiumObj resolves through its alias to "SampleGroup/Potassium". An unaliased
        // m_WarningMessageBoxObj resolves to a root child named "WarningMessageBoxObj".
        // LaboratoryObj's empty alias resolves to the root itself.
        string path = kUVPracticeLabAliases.TryGetValue(qualified, out var alias) || kUVPracticeLabAliases.TryGetValue(field, out alias) ? alias : field;
        var go = UVPracticeLabPath(path);
        if (type == typeof(GameObject))
            return go;
        if (type == typeof(Transform))
            return go.transform;
        // A path the code moves things along runs from its start to its end anchor.
        if (type == typeof(Pixelplacement.Spline) && !go.GetComponent(type))
            foreach (string anchor in new[] { "StartAnchor", "EndAnchor" })
                UVPracticeLabPath(path + "/" + anchor).AddComponent<Pixelplacement.SplineAnchor>();
        // An existing component of the type is reused, so two fields of the same type on the same
        // object share one component.
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    // The object at a path under "Laboratory" (or under the scene's camera director or main camera,
    // where the path starts with CameraDirector or MainCameraObj), made with its parents when missing.
    static GameObject UVPracticeLabPath(string path)
    {
        // Resolves a slash-separated path from the lab root, or from the camera director or main
        // camera, creating each missing segment as an empty child. The empty path has no segments
        // and returns the root itself.
        var t = s_UVPracticeLab;
        var names = new List<string>(path.Length == 0 ? new string[0] : path.Split('/'));
        // Looked up on every call, so a director added later is picked up by later calls.
        var director = UnityEngine.Object.FindObjectOfType<GCameraDirector>();
        // When the director or main camera is absent, the first segment is not dropped and is made
        // as a plain child under the lab root instead.
        if (names.Count > 0 && names[0] == "CameraDirector" && director)
            t = director.transform;
        else if (names.Count > 0 && names[0] == "MainCameraObj" && Camera.main)
            t = Camera.main.transform;
        // Drops only the redirecting first segment: "MainCameraObj/SafekitObjectPosition" becomes
        // the child "SafekitObjectPosition" of the main camera.
        if (t != s_UVPracticeLab)
            names.RemoveAt(0);
        foreach (string name in names)
        {
            // Find with a single name matches a direct child, inactive ones included, so objects
            // hidden by the layout are still found. With duplicate names the first match is taken.
            var child = t.Find(name);
            if (child == null)
            {
                // worldPositionStays false leaves a new child at its parent's origin with identity
                // local rotation and scale.
                child = new GameObject(name).transform;
                child.SetParent(t, false);
            }
            t = child;
        }
        return t.gameObject;
    }

    // The lab's layout as the substages read it: "path[#n][:Component,...][!]" makes the object at the
    // path (n of them, numbered 1..n, when #n is given) with the component, inactive when marked !.
    static void UVPracticeLabLayout()
    {
        // Hidden objects are deactivated only after every entry is built, so all their components
        // and children are added while they are still active.
        var hidden = new List<GameObject>();
        foreach (string entry in kUVPracticeLab)
        {
            // The trailing '!' is stripped before parsing. The original entry is checked for it
            // again below.
            string spec = entry.TrimEnd('!');
            string component = null;
            // Everything after the first colon is a comma-separated component list, as in
            // "VideoPlayerObj/VideoPlayer:RectTransform,VideoPlayer,RawImage,VideoPlayControl".
            int colon = spec.IndexOf(':');
            if (colon >= 0)
            {
                component = spec.Substring(colon + 1);
                spec = spec.Substring(0, colon);
            }
            // The count is read after the component part is cut off.
            // "MeasurePanelObj/WavelengthText#8:Text" gives eight objects, WavelengthText1 to
            // WavelengthText8, each with a Text. A non-numeric count makes int.Parse throw.
            int count = 0, hash = spec.IndexOf('#');
            if (hash >= 0)
            {
                count = int.Parse(spec.Substring(hash + 1));
                spec = spec.Substring(0, hash);
            }
            // Without a count the loop runs once with i = 0 and the plain path. With #n it runs i
            // = 1..n and appends i to the last segment.
            for (int i = count == 0 ? 0 : 1; i <= count; i++)
            {
                var go = UVPracticeLabPath(count == 0 ? spec : spec + i);
                // A component is added only when the object lacks one, so entries that repeat a
                // path or meet objects made earlier add nothing twice.
                foreach (string name in component == null ? new string[0] : component.Split(','))
                    if (go.GetComponent(UVPracticeType(name)) == null)
                        go.AddComponent(UVPracticeType(name));
                if (entry.EndsWith("!"))
                    hidden.Add(go);
            }
        }
        foreach (var go in hidden)
            go.SetActive(false);
    }

    /// <summary>
    /// Resolves a component type by its simple name. It searches the assembly of GameObject and
    /// then the assembly of GProctor, takes the first Component subtype with that name, and throws
    /// ArgumentException when neither holds one.
    /// </summary>
    static Type UVPracticeType(string name)
    {
        foreach (var assembly in new[] { typeof(GameObject).Assembly, typeof(GProctor).Assembly })
            foreach (var type in assembly.GetTypes())
                if (type.Name == name && typeof(Component).IsAssignableFrom(type))
                    return type;
        throw new ArgumentException("no component " + name);
    }

    // Lab objects whose scene names the code compares or that sit in a panel, by the field (less m_)
    // that holds them, or Class.Field where only one script's field is meant.
    static readonly Dictionary<string, string> kUVPracticeLabAliases = UVPracticeLabAliases();

    /// <summary>
    /// Builds the field-to-path table in two steps. First comes a literal initializer. Then derived
    /// keys are generated by loops that read some entries already present, so the literal entries
    /// must come first.
    /// </summary>
    static Dictionary<string, string> UVPracticeLabAliases()
    {
        // The collection initializer uses Add, so a repeated key throws when the table is built.
        // The indexer assignments below overwrite quietly instead.
        var aliases = new Dictionary<string, string>
        {
            { "LaboratoryObj", "" },
            { "UpperDoorObj", "SafetyEquipmentGroup/UpperDoor" },
            { "BottomDoorObj", "SafetyEquipmentGroup/BottomDoor" },
            { "PracticePrologue", "PrologueObj/PracticePrologue" },
            { "WavelengthInputText", "WavelengthInputField/Text" },
            { "SubstageFTIRPracticePrologue.Title", "PrologueObj/PracticePrologue/Title" },
            { "SubstageFTIRPracticePrologue.CloseButton", "PrologueObj/PracticePrologue/CloseButton" },
            { "SubstageFTIRPracticePrologue.CancelButton", "PrologueObj/PracticePrologue/CancelButton" },
            { "SubstageFTIRPracticePrologue.Scrollbar", "PrologueObj/PracticePrologue/Scrollbar" },
            { "FlaskSTD1000", "GlasswareGroup/F.T1.1000_5" },
            { "FlaskSTD1000_Cap", "GlasswareGroup/F.T1.1000_5/F.T1.1000_5_Cap" },
            { "FlaskSTD100", "GlasswareGroup/F.T1.100_5" },
            { "FlaskSTD100_Cap", "GlasswareGroup/F.T1.100_5/F.T1.100_5_Cap" },
            { "FlaskColorReagent500", "GlasswareGroup/F.H1.500_1" },
            { "FlaskColorReagent500_Cap", "GlasswareGroup/F.H1.500_1/F.H1.500_1_Cap" },
            { "Spoon", "DishPipetteGroup/Spoon" },
            { "D.T1.1", "DishPipetteGroup/D.T1.1" },
            { "D.T1.2", "DishPipetteGroup/D.T1.2" },
            { "D.T1.3", "DishPipetteGroup/D.T1.3" },
            { "Potassium", "SampleGroup/Potassium" },
            { "PotassiumObj", "SampleGroup/Potassium" },
            { "Molybdate", "SampleGroup/Molybdate" },
            { "MolybdateObj", "SampleGroup/Molybdate" },
            { "MetaVanadate", "SampleGroup/MetaVanadate" },
            { "MetaVanadateObj", "SampleGroup/MetaVanadate" },
            { "NitricAcid", "SampleGroup/NitricAcid" },
            { "NitricAcidObj", "SampleGroup/NitricAcid" },
            { "HydrochoricAcid", "SampleGroup/HydrochoricAcid" },
            { "HydrochoricAcidObj", "SampleGroup/HydrochoricAcid" },
            { "Acetone", "SampleGroup/Acetone" },
            { "AcetoneObj", "SampleGroup/Acetone" },
            { "MonoAmmonium Phosphate", "SampleGroup/MonoAmmonium Phosphate" },
            { "AmmoniumPhosphateMonobasicObj", "SampleGroup/MonoAmmonium Phosphate" },
            { "Nitric_Acid_Group", "SampleGroup/Nitric_Acid_Group" },
            { "NitricAcidGroupObj", "SampleGroup/Nitric_Acid_Group" },
            { "Hydrochoric_Group", "SampleGroup/Hydrochoric_Group" },
            { "HydrochoricGroupObj", "SampleGroup/Hydrochoric_Group" },
            { "DoorHandleObj", "LaboratoryDoor/Door_Handle" },
            { "B.T1.1000_1", "GlasswareGroup/B.T1.1000_1" },
            { "F.T1.100_1", "GlasswareGroup/F.T1.100_1" },
            // The lab check's boxes, each holding its buttons (the checklist its items), shown by the code.
            { "ConfirmBtn", "SampleDetailDescriptionObj/ConfirmBtn" },
            { "CancelBtn", "SampleDetailDescriptionObj/CancelBtn" },
            { "CrackGlassOKBtn", "AbrogationConfirmMsgBoxObj/CrackGlassOKBtn" },
            { "CrackGlassAbrogationBtn", "AbrogationConfirmMsgBoxObj/CrackGlassAbrogationBtn" },
            { "CheckEquipmentBtn", "CheckEquipmentBtnObj" },
            { "CheckItemsObj", "SafetyCheckListObj/CheckItemsObj" },
            { "SafetyCheckListOKBtn", "SafetyCheckListObj/SafetyCheckListOKBtn" },
            { "SafetyCheckListCancelBtn", "SafetyCheckListObj/SafetyCheckListCancelBtn" },
            { "EquipmentOKBtn", "EquipmentDescriptionObj/EquipmentOKBtn" },
            { "EquipmentCancelBtn", "EquipmentDescriptionObj/EquipmentCancelBtn" },
            // The bench of the preparation exams (UVPracticeBench), named as the code compares them.
            { "PowerButton", "MicroScale/MicroScalePowerButton" },
            { "ZeroButton", "MicroScale/ZeroButton" },
            { "Scale_Text", "MicroScale/Scale_Text" },
            { "MicroScale_Door", "MicroScale/MicroScale_Door" },
            { "WeightValueInputField", "WeightPanel/WeightValueInputField" },
            { "VolumeValueInputField", "VolumePanel/VolumeValueInputField" },
            { "DistilledWaterOpenerObj", "Distilled_Water_Opener" },
            { "Pipet5000Obj", "PipetteGroup/Pipette5000" },
            { "Pipet5000PlungerObj", "PipetteGroup/Pipette5000/Digital_Pipet_Button5" },
            { "Pipet5000EjectorObj", "PipetteGroup/Pipette5000/Ejection Button5" },
            { "Pipet5000LockObj", "PipetteGroup/Pipette5000/Volume lock" },
            { "WasteBasketObj", "WasteBasket" },
            { "Beaker250", "GlasswareGroup/B.T1.250_1" },
            { "Beaker500", "GlasswareGroup/B.T1.500_1" },
            { "Beaker1000_1", "GlasswareGroup/B.T1.1000_1" },
            { "Beaker1000_2", "GlasswareGroup/B.T1.1000_2" },
            { "Messzylinder100_1", "GlasswareGroup/C.T1.100_1" },
            { "Messzylinder100_2", "GlasswareGroup/C.T1.100_2" },
            { "Messzylinder100_3", "DilutionStepGroup/C.T3.100_1_STD" },
            { "Messzylinder100_4", "DilutionStepGroup/C.T3.100_2_ColorReagent" },
            { "DistilledWater_T1", "GlasswareGroup/DistilledWater" },
            { "DistilledWater_T3", "DilutionStepGroup/DistilledWater.T3" },
            { "Beaker500mlLiquidVolume", "GlasswareGroup/B.T1.500_1" },
            { "Beaker250mlLiquidVolume", "GlasswareGroup/B.T1.250_1" },
            { "FlaskLiquidVolume", "GlasswareGroup/F.T1.100_5" },
            { "MesszylinderLiquidVolume", "GlasswareGroup/C.T1.100_1" },
            { "BeakerLiquidVolume", "GlasswareGroup/B.T1.1000_1" },
            { "FlaskSample1000", "GlasswareGroup/F.T1.1000_1" },
            { "FlaskSample1000_Cap", "GlasswareGroup/F.T1.1000_1/F.T1.1000_1_Cap" },
            { "MonoAmmonium", "SampleGroup/MonoAmmonium Phosphate" },
            { "Hood1_NitricAcid", "Hood1Obj/NitricAcid.H1" },
            { "Hood1_DistilledWater", "Hood1Obj/DistilledWater.H1" },
            { "Hood2_NitricAcid", "Hood2Obj/NitricAcid.H2" },
            { "Hood2_HydrochoricAcid", "Hood2Obj/HydrochoricAcid.H2" },
            { "Hood2_DistilledWater", "Hood2Obj/DistilledWater.H2" },
            { "Hood2_Flask100", "Hood2Obj/F.H2.100_1" },
            { "Hood2_Flask100_Cap", "Hood2Obj/F.H2.100_1/F.H2.100_1_Cap" },
            { "Hood2_Beaker500", "Hood2Obj/B.H2.500_1" },
        };
        // The tip boxes and their tips.
        foreach (string tips in new[] { "GreenBlue", "Blue", "Yellow" })
        {
            // For "Blue": PipetTipBlueContainerObj is "Pipette Blue Tips Box" and PipetTipsBlueObj
            // is its Tips child, the parent of the four tips the bench makes.
            aliases["PipetTip" + tips + "ContainerObj"] = "Pipette " + tips + " Tips Box";
            aliases["PipetTips" + tips + "Obj"] = "Pipette " + tips + " Tips Box/Tips";
        }
        // The reagent bottles' caps, on their bottles.
        foreach (string bottle in new[] { "Potassium", "MetaVanadate", "Molybdate", "MonoAmmonium Phosphate" })
            aliases[bottle.Split(' ')[0] + "CapObj"] = "SampleGroup/" + bottle + "/" + bottle + "_Cap";
        // The loop above keys the caps by the bottle's first word, so "MonoAmmonium Phosphate"
        // gives MonoAmmoniumCapObj. Here the hood bottles reuse their own aliases, and
        // Substring(9) drops the 9-character "Hood1Obj/" or "Hood2Obj/". Hood2_NitricAcid's
        // "Hood2Obj/NitricAcid.H2" thus gives Hood2_NitricAcidCapObj at
        // "Hood2Obj/NitricAcid.H2/NitricAcid.H2_Cap".
        foreach (string bottle in new[] { "Hood1_NitricAcid", "Hood2_NitricAcid", "Hood2_HydrochoricAcid" })
            aliases[bottle + "CapObj"] = aliases[bottle] + "/" + aliases[bottle].Substring(9) + "_Cap";
        // The hoods' cylinders.
        for (int i = 1; i <= 4; i++)
        {
            // Cylinder i of each hood maps to C.H1.100_i or C.H2.100_i. These are the same paths
            // the stands place on hood slots 73-78 and 85-88.
            aliases["Hood1_Messzylinder100_" + i] = "Hood1Obj/C.H1.100_" + i;
            aliases["Hood2_Messzylinder100_" + i] = "Hood2Obj/C.H2.100_" + i;
        }
        // The UV-VIS program's input fields, each showing its text in a child Text.
        for (int i = 1; i <= 5; i++)
        {
            // Five rows each: ConcentrationInputText3 is "ConcentrationInputField3/Text", and the
            // absorbance keys keep the field names' spelling as they stand.
            aliases["ConcentrationInputText" + i] = "ConcentrationInputField" + i + "/Text";
            aliases["AbsorbanceorbanceInputText" + i] = "AbsorbanceorbanceInputField" + i + "/Text";
        }
        // The calibration standards' flasks, each with its cap.
        foreach (string flask in new[] { "Blank:F.T3.100_1_blank", "5ppm:F.T3.100_2_5ppm", "10ppm:F.T3.100_3_10ppm", "15ppm:F.T3.100_4_15ppm" })
        {
            // "5ppm:F.T3.100_2_5ppm" splits into the key suffix and the object name, giving
            // FlaskSTD5ppm at "DilutionStepGroup/F.T3.100_2_5ppm" and FlaskSTD5ppm_Cap at its
            // child "F.T3.100_2_5ppm_Cap".
            string[] kind = flask.Split(':');
            aliases["FlaskSTD" + kind[0]] = "DilutionStepGroup/" + kind[1];
            aliases["FlaskSTD" + kind[0] + "_Cap"] = "DilutionStepGroup/" + kind[1] + "/" + kind[1] + "_Cap";
        }
        // The UV-VIS bench's container (whose objects the spectroscopy exam makes clickable): the
        // Erlenmeyer flasks of the standards and the sample, each with its cap and liquid, the
        // cuvettes and the spoids, each holding its liquid.
        foreach (string kind in new[] { "Blank", "5ppm", "10ppm", "15ppm", "Sample" })
        {
            // The paths match what UVPracticeBench builds for the same five kinds, so these fields
            // resolve to the objects that carry the highlighters and liquids.
            string flask = "UVVISContainer/Erlenmeyer Flask " + kind;
            aliases["ErlenmeyerFlask" + kind] = flask;
            aliases["ErlenmeyerFlask" + kind + "_Cap"] = flask + "/Erlenmeyer Flask " + kind + "_Cap";
            aliases["ErlenmeyerFlask" + kind + "LiquidVolume"] = flask + "/Liquid";
            // The chained assignment gives a cuvette and its liquid the same object, since the
            // cuvette itself stands for its liquid.
            aliases["Cuvette" + kind] = aliases["Cuvette" + kind + "LiquidVolume"] = "UVVISContainer/Cuvette " + kind;
            string spoid = "UVVISContainer/Spoid" + (kind == "Blank" ? "" : " " + kind);
            // The spoid keys differ by kind. Blank gives "Spoid" at "UVVISContainer/Spoid", Sample
            // gives "Spoid_sample" at "UVVISContainer/Spoid Sample", and 10ppm gives "Spoid_10ppm"
            // at "UVVISContainer/Spoid 10ppm". Each kind also gets a Spoid…LiquidVolume key with
            // the same path.
            aliases[kind == "Blank" ? "Spoid" : "Spoid_" + (kind == "Sample" ? "sample" : kind)] = aliases["Spoid" + kind + "LiquidVolume"] = spoid;
        }
        aliases["UVVIS_Cover"] = "Optizen_UV_Cover";
        aliases["CommunicationButton"] = "Button_6";
        // Qualified by class, so only the spectroscopy substage's SpoidSpline field resolves to
        // the bench's UVVISSpoidSpline; a SpoidSpline field of any other script is not redirected
        // by this entry.
        aliases["SubstagePracticeSpectroscopyExperiment.SpoidSpline"] = "UVVISSpoidSpline";
        aliases["WasteBottleAcidCover"] = "WasteBottleGroupObj/WasteLiquidBottle_Acid/WasteLiquidBottle_Acid_Cover";
        return aliases;
    }

    // The lists of lab objects the substages hold, by field (less m_).
    static readonly Dictionary<string, string[]> kUVPracticeLabLists = new Dictionary<string, string[]>
    {
        { "DoorList", new[] { "SafetyEquipmentGroup/UpperDoor", "SafetyEquipmentGroup/BottomDoor" } },
        { "CrackGlasswares", new[] { "GlasswareGroupObj/F.T1.1000_4", "GlasswareGroupObj/B.T1.500_2" } },
        { "SubstagePracticeLaboratoryArrangements.ExperimentResidueObjList", new[] { "DishPipetteGroup/D.T1.1", "SampleGroup/Potassium", "DishPipetteGroup/Spoon" } },
        { "SubstageLaboratoryCheck.ExperimentResidueObjList", new[] { "DishPipetteGroup/D.T1.1", "GlasswareGroup/B.T1.1000_1", "GlasswareGroup/F.T1.100_1" } },
    };

    /// <summary>
    /// Each entry is read by UVPracticeLabLayout as "path[#n][:Component,...][!]", so the '!'
    /// entries such as PrologueObj start inactive. The numbered entries make eight Text rows per
    /// column in the UV-VIS panels and popups.
    /// </summary>
    static readonly string[] kUVPracticeLab =
    {
        "SafetyEquipmentGroup/Suit", "SafetyEquipmentGroup/Goggle", "SafetyEquipmentGroup/Globes", "SafetyEquipmentGroup/Mask",
        // The marks the safety kit's equipment goes back to after its description.
        "SafetyEquipmentGroup/Position_Suit", "SafetyEquipmentGroup/Position_Goggle", "SafetyEquipmentGroup/Position_Globes",
        "SafetyEquipmentGroup/Position_Mask",
        "SafetyEquipmentGroup/UpperDoor/Upper_SafeKit_Door/Handle", "SafetyEquipmentGroup/BottomDoor/Bottom_SafeKit_Door/Handle",
        "AvartarObj/AvatarSuit!", "AvartarObj/AvatarGoggle!", "AvartarObj/AvatarGlobes!", "AvartarObj/AvatarMask!",
        "SampleDetailDescriptionObj!", "PrologueObj!", "PrologueObj/PracticePrologue!", "WarningMessageBoxObj!",
        "AbrogationConfirmMsgBoxObj!", "EquipmentDescriptionObj!", "SafetyCheckListObj!", "VideoPlayerObj:RectTransform",
        "VideoPlayerObj/VideoPlayer:RectTransform,VideoPlayer,RawImage,VideoPlayControl",
        "VideoPlayerObj/VideoPlayer/PlayButton", "VideoPlayerObj/VideoPlayer/StopButton",
        "AutoZeroButtonObj:Button", "ClosePopupObj:Button", "MeasureButtonObj:Button", "MessageButtonObj:Button",
        "MonitorButtonObj:Button", "NewSTCButtonObj:Button", "STCButtonObj:Button", "STCManagerButtonObj:Button",
        "ScrollViewObj:Scrollbar", "ScrollbarObj:Scrollbar",
        "MainCameraObj/SafekitObjectPosition", "DishPipetteGroup/Spoon/Wiper_Position",
        // The lab check's glassware to inspect (two of them cracked), the button that opens the
        // checklist once both doors of the safety kit are open, and the checklist's items: the
        // equipment the code knows, of which the kit holds some.
        "GlasswareGroupObj/F.T1.1000_2:MeshRenderer,BoxCollider", "GlasswareGroupObj/F.T1.1000_3:MeshRenderer,BoxCollider",
        "GlasswareGroupObj/F.T1.1000_4:MeshRenderer,BoxCollider", "GlasswareGroupObj/B.T1.250_2:MeshRenderer,BoxCollider",
        "GlasswareGroupObj/B.T1.500_2:MeshRenderer,BoxCollider", "GlasswareGroupObj/B.T1.1000_3:MeshRenderer,BoxCollider",
        "CheckEquipmentBtnObj:Button!", "SafetyCheckListObj/CheckItemsObj/Breather:Toggle", "SafetyCheckListObj/CheckItemsObj/FireBlenket:Toggle",
        "SafetyCheckListObj/CheckItemsObj/FirstAidKit:Toggle", "SafetyCheckListObj/CheckItemsObj/GasMask:Toggle",
        "SafetyCheckListObj/CheckItemsObj/Suit:Toggle", "SafetyCheckListObj/CheckItemsObj/Goggle:Toggle",
        "SafetyCheckListObj/CheckItemsObj/Mask:Toggle", "SafetyCheckListObj/CheckItemsObj/Globes:Toggle",
        // The UV-VIS program's panels and popups, with the texts they show.
        "MeasurePopupObj/Wavelength Text:Text", "AutoZeroPanelObj/Wavelength Text:Text", "NewSTCPanelObj/Wavelength Text:Text",
        "STCPanelObj/Wavelength Text:Text", "STCPanelObj/Wavelength Text Right:Text", "STCPopupObj/Wavelength Text:Text",
        "MeasurePanelObj/Wavelength Text:Text", "MeasurePanelObj/WavelengthText#8:Text", "MeasurePanelObj/ConcentrationText#8:Text",
        "MeasurePanelObj/TransmittanceText#8:Text", "MeasurePanelObj/AbsorbanceText#8:Text", "MeasurePanelObj/CellIndexText#8:Text",
        "STCPanelObj/ConcentrationText#8:Text", "STCPanelObj/AbsorbanceText#8:Text",
        "MeasureResultPopupObj/Wavelength Text:Text", "MeasureResultPopupObj/WavelengthText#8:Text",
        "MeasureResultPopupObj/ConcentrationText#8:Text", "MeasureResultPopupObj/TransmittanceText#8:Text",
        "MeasureResultPopupObj/AbsorbanceText#8:Text", "MeasureResultPopupObj/CellIndexText#8:Text",
        "STCResultPanelObj/Wavelength Text:Text", "STCResultPanelObj/ConcentrationText#8:Text", "STCResultPanelObj/AbsorbanceText#8:Text",
        "STCResultPopupObj/Wavelength Text:Text", "STCResultPopupObj/ConcentrationText#8:Text", "STCResultPopupObj/AbsorbanceText#8:Text",
    };

    // The lab tools the substages find in the placement slots (ObjectLocationControl) by name, with
    // the slot each stands on: the table's (0-72), fume hood 1's (73-84) and fume hood 2's (85-99).
    // The slots' markers (TableTargetLocationControl) are where the residues of an experiment go
    // back. The slots are the lab tools' (AddLabTools, which the course scene adds after the stages),
    // so the tools take their places once those are in (CourseScene.JoinLab).
    static readonly (string path, int slot)[] kUVPracticeStands =
    {
        ("GlasswareGroup/B.T1.1000_1", 0), ("GlasswareGroup/B.T1.1000_2", 1), ("GlasswareGroup/F.T1.1000_5", 2),
        ("GlasswareGroup/F.T1.1000_1", 3), ("GlasswareGroup/F.T1.100_5", 4), ("GlasswareGroup/F.T1.100_1", 5),
        ("GlasswareGroup/B.T1.250_1", 6), ("GlasswareGroup/B.T1.500_1", 7), ("GlasswareGroup/C.T1.100_1", 8),
        ("GlasswareGroup/C.T1.100_2", 9), ("GlasswareGroup/DistilledWater", 10), ("GlasswareGroup/F.H1.500_1", 11),
        ("DilutionStepGroup/F.T3.100_1_blank", 12), ("DilutionStepGroup/F.T3.100_2_5ppm", 13), ("DilutionStepGroup/F.T3.100_3_10ppm", 14),
        ("DilutionStepGroup/F.T3.100_4_15ppm", 15), ("DilutionStepGroup/C.T3.100_1_STD", 16), ("DilutionStepGroup/C.T3.100_2_ColorReagent", 17),
        ("DilutionStepGroup/DistilledWater.T3", 18), ("SampleGroup/Potassium", 20), ("SampleGroup/Molybdate", 21),
        ("SampleGroup/MetaVanadate", 22), ("SampleGroup/NitricAcid", 23), ("SampleGroup/HydrochoricAcid", 24), ("SampleGroup/Acetone", 25),
        ("SampleGroup/Nitric_Acid_Group", 26), ("SampleGroup/Hydrochoric_Group", 27), ("SampleGroup/MonoAmmonium Phosphate", 28),
        ("PipetteGroup/Pipette5000", 30), ("DishPipetteGroup/D.T1.1", 34), ("DishPipetteGroup/D.T1.2", 35), ("DishPipetteGroup/D.T1.3", 36),
        ("DishPipetteGroup/Spoon", 37),
        ("Hood1Obj/C.H1.100_1", 73), ("Hood1Obj/C.H1.100_2", 74), ("Hood1Obj/C.H1.100_3", 75), ("Hood1Obj/C.H1.100_4", 78),
        ("Hood1Obj/DistilledWater.H1", 79), ("Hood1Obj/NitricAcid.H1", 80),
        ("Hood2Obj/C.H2.100_1", 85), ("Hood2Obj/C.H2.100_2", 86), ("Hood2Obj/C.H2.100_3", 87), ("Hood2Obj/C.H2.100_4", 88),
        ("Hood2Obj/DistilledWater.H2", 89), ("Hood2Obj/NitricAcid.H2", 90), ("Hood2Obj/HydrochoricAcid.H2", 91),
        ("Hood2Obj/F.H2.100_1", 92), ("Hood2Obj/B.H2.500_1", 93),
    };

    // The glassware the preparation exams pour between, each holding its liquid, with its pouring stream and
    // the marks the code moves things to; the reagent bottles with their caps and the marks of the
    // spoon and the cap; the wash bottles with their streams.
    static readonly string[] kUVPracticeVesselMarks = { "Position Cap Close", "Position Cap Open", "Position_Dish", "Position_Spoid",
        "Position_DistilledWater", "Position_Messzylinder", "Position_Pipet", "Position_Beaker250", "Position_Beaker500",
        "Position_Beaker1000", "Position_Flask", "Position_Flask100", "Position_Flask500", "Position_NitricAcid",
        "Position_HydrochoricAcid", "Position_TongsHandle" };

    /// <summary>
    /// Builds each stand's tool with a disabled Highlighter and a BoxCollider, then adds parts by
    /// name prefix. F., B. and C. glassware get the vessel marks, a LiquidVolume and an Emitter
    /// stream, and flasks also get a cap. D. dishes get a spoon mark, and wash bottles get two
    /// streams. Acid bottles and reagent bottles without an underscore get cap marks, a cap and an
    /// Emitter.
    /// </summary>
    static void UVPracticeBench()
    {
        var lab = s_UVPracticeLab;
        foreach (var (path, _) in kUVPracticeStands)
        {
            var tool = UVPracticeLabPath(path);
            // The components are added without a prior check, so calling this method twice would
            // add them twice.
            tool.AddComponent<HighlightingSystem.Highlighter>().enabled = false;
            tool.AddComponent<BoxCollider>();
            string name = tool.name;
            // F.T1.1000_5 gets its cap at "F.T1.1000_5/F.T1.1000_5_Cap", the path FlaskSTD1000_Cap
            // aliases. B. and C. vessels get no cap.
            if (name.StartsWith("F.") || name.StartsWith("B.") || name.StartsWith("C."))
            {
                foreach (string mark in kUVPracticeVesselMarks)
                    UVPracticeLabPath(path + "/" + mark);
                tool.AddComponent<LiquidVolumeFX.LiquidVolume>();
                UVPracticeStream(path + "/Emitter");
                if (name.StartsWith("F."))
                    UVPracticeLabPath(path + "/" + name + "_Cap");
            }
            else if (name.StartsWith("D."))
                UVPracticeLabPath(path + "/Position_Spoon");
            else if (name.StartsWith("DistilledWater"))
            {
                UVPracticeStream(path + "/DistilledWater_Emitter");
                UVPracticeStream(path + "/Emitter");
            }
            else if (name.Contains("Acid.") || path.StartsWith("SampleGroup/") && !name.Contains("_"))
            {
                foreach (string mark in new[] { "Position Cap Close", "Position Cap Open", "Position_Spoon", "Position_Spoid" })
                    UVPracticeLabPath(path + "/" + mark);
                UVPracticeLabPath(path + "/" + name + "_Cap");
                UVPracticeStream(path + "/Emitter");
            }
        }
        // The scale's door opens by its clip, scrubbed by the substages.
        var door = UVPracticeLabPath("MicroScale/MicroScale_Door").AddComponent<Animation>();
        // The clip is a new empty clip, named and registered under that name, so the Animation can
        // look it up by "FumeHoodDoorAnimation".
        door.clip = new AnimationClip { name = "FumeHoodDoorAnimation" };
        door.AddClip(door.clip, door.clip.name);
        // The weight and volume panels with their fields (a field shows its text in its Text).
        foreach (string panel in new[] { "WeightPanel/WeightValueInputField", "VolumePanel/VolumeValueInputField" })
        {
            // Inside the loop the input field and its Text child are made before the panel
            // (WeightPanel or VolumePanel) is hidden. Later lookups still reach the hidden panel
            // because Find searches inactive children.
            UVPracticeLabPath(panel).AddComponent<InputField>();
            UVPracticeLabPath(panel + "/Text").AddComponent<Text>();
            UVPracticeLabPath(panel).transform.parent.gameObject.SetActive(false);
        }
        // The weight panel's plus and minus buttons step the weight while pressed (SceneTable.Panels.cs).
        var weight = UVPracticeLabPath("WeightPanel").AddComponent<WeightPanelControl>();
        // The weight control shows its value in the weight panel's input field.
        weight.Display = UVPracticeLabPath("WeightPanel/WeightValueInputField").GetComponent<InputField>();
        AddStepButtons(weight.transform, "Weight", weight.OnPointerDown, weight.OnPointerUp);
        // The pipette, its tip boxes (tips are mounted by taking the box's first one) and the basket.
        UVPracticeLabPath("PipetteGroup/Pipette5000/Digital_Pipet_Button5");
        UVPracticeLabPath("PipetteGroup/Pipette5000/Ejection Button5");
        // The volume text starts at "5000.0".
        UVPracticeLabPath("PipetteGroup/Pipette5000/Volume Text").AddComponent<Text>().text = "5000.0";
        foreach (string tips in new[] { "GreenBlue", "Blue", "Yellow" })
        {
            // Each box gets a disabled highlighter and the mount and unmount marks the pipette
            // moves to.
            var box = UVPracticeLabPath("Pipette " + tips + " Tips Box");
            box.AddComponent<HighlightingSystem.Highlighter>().enabled = false;
            foreach (string mark in new[] { "PositionMountPipette", "PositionUnMountPipette" })
                UVPracticeLabPath(box.name + "/" + mark);
            // Four tips per box, twelve in all, each named "Pipette_Tips" with a kinematic
            // Rigidbody. A lookup by that name takes the first of a box's tips.
            for (int i = 0; i < 4; i++)
            {
                var tip = new GameObject("Pipette_Tips");
                tip.transform.SetParent(UVPracticeLabPath(box.name + "/Tips").transform, false);
                tip.AddComponent<Rigidbody>().isKinematic = true;
            }
        }
        var basket = UVPracticeLabPath("WasteBasket");
        basket.AddComponent<HighlightingSystem.Highlighter>().enabled = false;
        // The mark the pipette moves to when its tip is dropped into the basket.
        UVPracticeLabPath("WasteBasket/PositionUnMountPipette");

        // The UV-VIS bench: the flasks (filled as the scene has them), the cuvettes and the spoids,
        // the spoids' path, the instrument's cover and its start button.
        foreach (string kind in new[] { "Blank", "5ppm", "10ppm", "15ppm", "Sample" })
        {
            // Builds the paths the aliases for the same kind point to. The flask's mark is
            // "Position Spoid", with a space, unlike the "Position_Spoid" of the vessel marks.
            string flask = "UVVISContainer/Erlenmeyer Flask " + kind;
            foreach (string part in new[] { "/Position Spoid", "/Glove_hands_ErlenmeyerFlask", "/Erlenmeyer Flask " + kind + "_Cap" })
                UVPracticeLabPath(flask + part);
            // Each flask's liquid starts half full.
            UVPracticeLabPath(flask + "/Liquid").AddComponent<LiquidVolumeFX.LiquidVolume>().level = 0.5f;
            UVPracticeLabPath("UVVISContainer/Cuvette " + kind + "/Position Spoid");
            // The spoid's name mirrors the aliases: plain "Spoid" for Blank, "Spoid 5ppm" and so
            // on for the others.
            foreach (string tool in new[] { flask, "UVVISContainer/Cuvette " + kind, "UVVISContainer/Spoid" + (kind == "Blank" ? "" : " " + kind) })
                UVPracticeLabPath(tool).AddComponent<HighlightingSystem.Highlighter>().enabled = false;
        }
        // The spline is added before its anchors. UVPracticeLabObject then finds a Spline already
        // present and adds no Start or End anchors of its own.
        var spoidPath = UVPracticeLabPath("UVVISSpoidSpline").AddComponent<Pixelplacement.Spline>();
        foreach (string anchor in new[] { "SpoidAnchor", "TargetAnchor" })
            UVPracticeLabPath("UVVISSpoidSpline/" + anchor).AddComponent<Pixelplacement.SplineAnchor>();
        // The instrument's cover and Button_6, aliased UVVIS_Cover and CommunicationButton, can be
        // highlighted but start with highlighting off.
        foreach (string part in new[] { "Optizen_UV_Cover", "Button_6" })
            UVPracticeLabPath(part).AddComponent<HighlightingSystem.Highlighter>().enabled = false;

        // The waste bottles of the arrangement exam, each with its cover and the spot a flask is
        // poured from.
        foreach (string bottle in new[] { "Acid", "Alkali" })
        {
            // Acid and Alkali each get a highlighted bottle, a cover, and a FlaskPosition mark.
            // The acid cover's path is the one WasteBottleAcidCover aliases.
            string path = "WasteBottleGroupObj/WasteLiquidBottle_" + bottle;
            UVPracticeLabPath(path).AddComponent<HighlightingSystem.Highlighter>().enabled = false;
            UVPracticeLabPath(path + "/WasteLiquidBottle_" + bottle + "_Cover");
            UVPracticeLabPath(path + "/FlaskPosition");
        }
    }

    // A liquid stream (LiquidFlow on its Obi emitter and particle renderer), off until poured.
    static void UVPracticeStream(string path)
    {
        // The components are added while the object is active, and the object is then deactivated,
        // so the stream stays off until code turns it on.
        var go = UVPracticeLabPath(path);
        go.AddComponent<Obi.ObiEmitter>();
        go.AddComponent<Obi.ObiParticleRenderer>();
        go.AddComponent<LiquidFlow>();
        go.SetActive(false);
    }

    /// <summary>
    /// Queues the placement on scene.JoinLab, because the slot and marker controls come with the
    /// lab tools added after the stages.
    /// </summary>
    static void UVPracticeLocations(CourseScene scene, SubstageLaboratoryCheck check, SubstagePracticeLaboratoryArrangements arrangement)
    {
        scene.JoinLab.Add(() =>
        {
            // Takes the first ObjectLocationControl and TableTargetLocationControl found in the
            // scene. The stands' slot numbers index both of their lists.
            var slots = UnityEngine.Object.FindObjectOfType<ObjectLocationControl>().m_ObjectList;
            var markers = UnityEngine.Object.FindObjectOfType<TableTargetLocationControl>().m_LocationList;
            foreach (var (path, slot) in kUVPracticeStands)
            {
                var tool = UVPracticeLabPath(path);
                // ("SampleGroup/Potassium", 20) moves the Potassium bottle to marker 20's world
                // position and puts it in slot 20, replacing whatever that slot held.
                tool.transform.position = markers[slot].transform.position;
                slots[slot] = tool;
            }
            // Home finds the first stand whose path ends with "/" plus the name, and returns that
            // stand's marker. Home("Spoon") finds DishPipetteGroup/Spoon at slot 37 and returns
            // markers[37].
            GameObject Home(string tool) => markers[Array.Find(kUVPracticeStands, stand => stand.path.EndsWith("/" + tool)).slot];
            // These homes are listed in the same order as the matching ExperimentResidueObjList
            // entries in kUVPracticeLabLists, so each residue and its home share an index.
            check.m_TargetPositionObjList = new[] { Home("D.T1.1"), Home("B.T1.1000_1"), Home("F.T1.100_1") };
            arrangement.m_TargetPositionObjList = new[] { Home("D.T1.1"), Home("Potassium"), Home("Spoon") };
        });
    }

    // The results panel: a summary row template (PracticeItem) with its details button, and a
    // details panel with its row template (PracticeDetailItem). Hidden until the evaluation opens it.
    static UIRatingPanel UVPracticeRatingPanel(Transform parent)
    {
        // The panel has two areas. Summary rows come from ItemTemplate under Items, and details
        // come from DetailTemplate under DetailsPanel/Details.
        var panel = Add<UIRatingPanel>("UIRatingPanel", parent);
        panel.m_ItemContent = new GameObject("Items").transform;
        panel.m_ItemContent.SetParent(panel.transform, false);
        // The summary template has title, count, score and status texts, and its details button
        // calls OnDetails on that item.
        var item = Add<PracticeItem>("ItemTemplate", panel.m_ItemContent);
        item.m_Title = Add<Text>("Title", item.transform);
        item.m_Count = Add<Text>("Count", item.transform);
        item.m_Score = Add<Text>("Score", item.transform);
        item.m_Status = Add<Text>("Status", item.transform);
        AddButton("DetailsButton", item.OnDetails, item.transform);
        // The template stays inactive. The panel keeps it as m_ItemTemplate, and TotalScore sits
        // beside the Items container.
        item.gameObject.SetActive(false);
        panel.m_ItemTemplate = item.gameObject;
        panel.m_TotalScore = Add<Text>("TotalScore", panel.transform);

        panel.m_DetailsPanel = new GameObject("DetailsPanel");
        panel.m_DetailsPanel.transform.SetParent(panel.transform, false);
        panel.m_DetailsTitle = Add<Text>("DetailsTitle", panel.m_DetailsPanel.transform);
        panel.m_DetailContent = new GameObject("Details").transform;
        panel.m_DetailContent.SetParent(panel.m_DetailsPanel.transform, false);
        // The detail template has title, status and count texts. Like the summary template it
        // stays inactive and is kept as m_DetailTemplate.
        var detail = Add<PracticeDetailItem>("DetailTemplate", panel.m_DetailContent);
        detail.m_Title = Add<Text>("Title", detail.transform);
        detail.m_Status = Add<Text>("Status", detail.transform);
        detail.m_Count = Add<Text>("Count", detail.transform);
        detail.gameObject.SetActive(false);
        panel.m_DetailTemplate = detail.gameObject;
        panel.gameObject.SetActive(false);
        return panel;
    }
}
