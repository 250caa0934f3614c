// The scene table's part for the UV-VIS exercise stages (the stage names the exercise storyboards give):
// LaboratoryCheck, SafetyEquipmentWearing, PreparationOfReferenceMaterials, PreparationOfAnalysisSample,
// SpectroscopyExperiment and LaboratoryArrangements, their substages (each on its own object, named after
// the storyboards' TargetName and carrying its props) and the lab objects and panels they read.
using System;
using System.Collections.Generic;
using System.Reflection;
using HighlightingSystem;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class SceneTable
{
    /// <summary>
    /// Builds the whole UV-VIS exercise in a new lab under the scene root. It adds six stages, then
    /// the marks and the starting slots, and then the tool usage stages.
    /// </summary>
    static partial void AddUVVISExerciseStages(CourseScene scene)
    {
        UVExercise.Build(scene);
    }

    // The lab check (StageLaboratoryCheck), which the FT-IR and AAS exercises tell too, in its own lab.
    static void AddLaboratoryCheckStage(CourseScene scene)
    {
        // Builds the same lab but stops after the lab check. None of the other five stages, the
        // kMarks marks or the tool usage stages are made. Each call makes its own "UVExerciseLab"
        // object under the scene root.
        UVExercise.Build(scene, labCheckOnly: true);
    }

    /// <summary>
    /// Builds one lab's objects and the stages that read them, all within a single Build call. The
    /// four static fields hold that build's state. They are set at its start, and all but s_Props
    /// go back to null at its end, so the helpers below work only while a Build is running.
    /// </summary>
    static class UVExercise
    {
        /// <summary>
        /// The lab root. Obj puts every object here when it is made with no parent given.
        /// </summary>
        static Transform s_Lab;
        /// <summary>
        /// The lab's objects by key: a plain name, an "A/B" path or a "K|N" key. Obj reads and
        /// fills this table, so asking for a key a second time returns the same object, not a new
        /// one.
        /// </summary>
        static Dictionary<string, GameObject> s_Objects;
        /// <summary>
        /// The props of the stage being built. Stage starts a new list, Sub appends each substage's
        /// props and EndStage writes them to the stage. A stage's substages must therefore be made
        /// between its Stage and EndStage calls.
        /// </summary>
        static List<StageProps> s_Props;
        /// <summary>
        /// The scene objects AddShared registers: the lab root, the camera director and the main
        /// camera. Decorate gives them no highlighter or collider.
        /// </summary>
        static HashSet<GameObject> s_Shared;

        public static void Build(CourseScene scene, bool labCheckOnly = false)
        {
            // s_Lab and s_Objects must exist before AddShared and the stages run, because both
            // read them.
            s_Lab = new GameObject("UVExerciseLab").transform;
            s_Lab.SetParent(scene.Root, false);
            s_Objects = new Dictionary<string, GameObject>();
            // AddShared registers "Laboratory" and the cameras before any stage, so fields naming
            // them get those scene objects and not new empty ones.
            AddShared();
            // The stages go into scene.Stages in the order of these calls, and LaboratoryCheck
            // comes first in both modes.
            scene.Stages.Add(LaboratoryCheck(scene.Root));
            if (labCheckOnly)
            {
                // Slots are filled after the stages, so objects the stages made can take their
                // places. In this mode only the objects the lab check made are placed.
                StandOnSlots();
                s_Lab = null;
                s_Objects = null;
                s_Shared = null;
                return;
            }
            scene.Stages.Add(SafetyEquipmentWearing(scene.Root));
            scene.Stages.Add(PreparationOfReferenceMaterials(scene.Root));
            scene.Stages.Add(PreparationOfAnalysisSample(scene.Root));
            scene.Stages.Add(SpectroscopyExperiment(scene.Root));
            scene.Stages.Add(LaboratoryArrangements(scene.Root));
            // Marks go only on objects some stage has already made, since TryGetValue never
            // creates one. Running after all stages means objects made in any stage get their
            // marks.
            foreach (var marked in kMarks)
                if (s_Objects.TryGetValue(marked.Key, out var go))
                    Marks(go, marked.Value);
            StandOnSlots();
            // The build's state is cleared here. Obj, LabWire and the other helpers cannot run
            // again until the next Build sets it.
            s_Lab = null;
            s_Objects = null;
            s_Shared = null;
            // The tool usage stories of the course (Pipette, MicroScale, HotPlate, FumeHood,
            // MassflaskUsage) play on the tool usage stages in the same lab.
            AddUVVISToolUsageStages(scene);
        }

        // ------------------------------------------------------------------------------------------
        // The lab: one set of objects, known by name. A substage's field names its object (m_ and a
        // trailing Obj dropped, or the name the code compares), and every substage reading that name
        // shares it, as the substages of the scene share its lab.

        // The field names whose object the code knows by another name (a substage's own first).
        static readonly Dictionary<string, string> kAliases = new Dictionary<string, string>
        {
            { "m_PotassiumObj", "Potassium" }, { "m_Sample", "Potassium" }, { "m_Sample_Cap", "Potassium/Potassium_Cap" },
            { "m_NitricAcidObj", "NitricAcid" }, { "m_HydrochoricAcidObj", "HydrochoricAcid" },
            { "m_NitricAcidBigObj", "Nitric_Acid_Group" }, { "m_HydrochoricBigObj", "Hydrochoric_Group" },
            { "m_PowerButton", "MicroScalePowerButton" }, { "m_MicroSacle_PowerButton", "MicroScalePowerButton" },
            { "m_MicroSacle", "MicroScale" }, { "m_GlasswareGroupObj", "GlasswareGroup01" }, { "m_Flask1000", "Flask_1000ml" },
            { "m_Beaker1000", "Beaker1000ml" }, { "m_SpoidObj", "Pipette" }, { "m_Beaker500", "Beaker500ml" },
            { "m_Beaker250", "Beaker250ml" }, { "m_Flask500", "Flask_500ml" }, { "m_Flask500_Cap", "Flask_500ml/Flask_Cap" },
            { "m_DistilledWaterOpenerObj", "Distilled_Water_Opener" }, { "m_TemperatureDial", "HotPlate_TemperatureDial" },
            { "m_Messzylinder_NitricAcid_100ml", "Messzylinder NitricAcid 100ml" },
            { "m_Messzylinder_NitricAcid_25ml", "Messzylinder NitricAcid 25ml" },
            { "m_SuitObj", "Suit" }, { "m_GoggleObj", "Goggle" }, { "m_GlobeObj", "Globes" }, { "m_MaskObj", "Mask" },
            { "m_AvartarObj", "Avatar" },
            { "m_Pipet5000Obj", "Pipette5000" }, { "m_Pipet5000PlungerObj", "Pipette5000/Digital_Pipet_Button5" },
            { "m_Pipet5000EjectorObj", "Pipette5000/Ejection Button5" }, { "m_Pipet5000LockObj", "Pipette5000/Volume lock" }, { "m_PipetTipGreenBlueContainerObj", "Pipette GreenBlue Tips Box" },
            { "m_Flask_blank", "Flask_100ml_blank" }, { "m_Flask_5ppm", "Flask_100ml_5ppm" }, { "m_Flask_10ppm", "Flask_100ml_10ppm" },
            { "m_Flask_15ppm", "Flask_100ml_15ppm" }, { "m_Flask_blank_Cap", "Flask_100ml_blank/Flask_100ml_blank_Cap" },
            { "m_Flask_5ppm_Cap", "Flask_100ml_5ppm/Flask_100ml_5ppm_Cap" }, { "m_Flask_10ppm_Cap", "Flask_100ml_10ppm/Flask_100ml_10ppm_Cap" },
            { "m_Flask_15ppm_Cap", "Flask_100ml_15ppm/Flask_100ml_15ppm_Cap" }, { "m_Flask_ReferenceMaterials", "Flask_100ml_ReferenceMaterials" },
            { "m_Flask_ReferenceMaterials_Cap", "Flask_100ml_ReferenceMaterials/Flask_100ml_ReferenceMaterials_Cap" },
            { "m_Messzylinder_ReferenceMaterials", "Messzylinder_100ppmStandard" },
            { "SubstageReferenceMaterialsDilution.m_Flask_ColorReagent", "Flask_500ml_colorReagent" },
            { "SubstageReferenceMaterialsDilution.m_Flask_ColorReagent_Cap", "Flask_500ml_colorReagent/Flask_500ml_colorReagent_Cap" },
            { "SubstageReferenceMaterialsDilution.m_Messzylinder_ColorReagent", "Messzylinder_colorReagent" },
            // The liquids the dilution pours into a flask are the flask's own (found under it).
            { "m_FlaskBlankLiquidVolume", "Flask_100ml_blank/Liquid" }, { "m_Flask5ppmLiquidVolume", "Flask_100ml_5ppm/Liquid" },
            { "m_Flask10ppmLiquidVolume", "Flask_100ml_10ppm/Liquid" }, { "m_Flask15ppmLiquidVolume", "Flask_100ml_15ppm/Liquid" },
            { "SubstagePreparationOfAnalysisSample.m_Flask_100mlLiquidVolume", "Flask_100ml/Liquid" },
            { "m_ErlenmeyerFlaskBlankLiquidVolume", "Erlenmeyer Flask Blank/Liquid" }, { "m_ErlenmeyerFlask5ppmLiquidVolume", "Erlenmeyer Flask 5ppm/Liquid" },
            { "m_ErlenmeyerFlask10ppmLiquidVolume", "Erlenmeyer Flask 10ppm/Liquid" }, { "m_ErlenmeyerFlask15ppmLiquidVolume", "Erlenmeyer Flask 15ppm/Liquid" },
            { "m_ErlenmeyerFlaskSampleLiquidVolume", "Erlenmeyer Flask Sample/Liquid" },
            // The colour reagent's nitric acid, 500 mL beaker and distilled water are its own, in its
            // group (it puts them away when it starts and ends); the analysis sample and the dilution
            // use the lab's.
            { "SubstageColorReagent.m_NitricAcid", "ColorReagentGroup/NitricAcid" },
            { "SubstageColorReagent.m_NitricAcid_Cap", "ColorReagentGroup/NitricAcid/NitricAcid_Cap" },
            { "SubstageColorReagent.m_Beaker500", "ColorReagentGroup/Beaker500ml" },
            { "SubstageColorReagent.m_DistilledWater", "ColorReagentGroup/DistilledWater" },
            { "SubstagePreparationOfAnalysisSample.m_Flask_ColorReagent", "Flask_500ml ColorReagent" },
            { "SubstagePreparationOfAnalysisSample.m_Flask_ColorReagent_Cap", "Flask_500ml ColorReagent/Flask_500ml ColorReagent_Cap" },
            { "SubstagePreparationOfAnalysisSample.m_Messzylinder_ColorReagent", "Messzylinder ColorReagent" },
            { "SubstagePreparationOfAnalysisSample.m_Flask", "Flask_1000ml" },
            { "SubstagePreparationOfAnalysisSample.m_Flask_Cap", "Flask_1000ml/Flask_Cap" },
            { "m_Flask_Table", "Flask_Table|Flask_1000ml" },
            { "m_Messzylinder_HydrochoricAcid", "Messzylinder HydrochoricAcid" }, { "m_Messzylinder_NitricAcid", "Messzylinder NitricAcid" },
            { "m_Spoid_5ppm", "Spoid 5ppm" }, { "m_Spoid_10ppm", "Spoid 10ppm" }, { "m_Spoid_15ppm", "Spoid 15ppm" },
            { "m_Spoid_sample", "Spoid Sample" }, { "m_CuvetteBlank", "Cuvette Blank" }, { "m_Cuvette5ppm", "Cuvette 5ppm" },
            { "m_Cuvette10ppm", "Cuvette 10ppm" }, { "m_Cuvette15ppm", "Cuvette 15ppm" }, { "m_CuvetteSample", "Cuvette Sample" },
            { "m_UVVIS_Cover", "Optizen_UV_Cover" }, { "m_CommunicationButton", "Button_6" }, { "m_ErlenmeyerFlaskBlank", "Erlenmeyer Flask Blank" },
            { "m_ErlenmeyerFlask5ppm", "Erlenmeyer Flask 5ppm" }, { "m_ErlenmeyerFlask10ppm", "Erlenmeyer Flask 10ppm" },
            { "m_ErlenmeyerFlask15ppm", "Erlenmeyer Flask 15ppm" }, { "m_ErlenmeyerFlaskSample", "Erlenmeyer Flask Sample" },
            { "m_ErlenmeyerFlaskBlank_Cap", "Erlenmeyer Flask Blank/Erlenmeyer Flask Blank_Cap" }, { "m_ErlenmeyerFlask5ppm_Cap", "Erlenmeyer Flask 5ppm/Erlenmeyer Flask 5ppm_Cap" },
            { "m_ErlenmeyerFlask10ppm_Cap", "Erlenmeyer Flask 10ppm/Erlenmeyer Flask 10ppm_Cap" }, { "m_ErlenmeyerFlask15ppm_Cap", "Erlenmeyer Flask 15ppm/Erlenmeyer Flask 15ppm_Cap" },
            { "m_ErlenmeyerFlaskSample_Cap", "Erlenmeyer Flask Sample/Erlenmeyer Flask Sample_Cap" },
        };

        /// <summary>
        /// Maps a script's field to the key of its lab object. A type-qualified alias wins over a
        /// bare one. For example, SubstageColorReagent.m_Beaker500 gives
        /// "ColorReagentGroup/Beaker500ml", while m_Beaker500 on any other substage gives
        /// "Beaker500ml".
        /// </summary>
        static string ObjectName(FieldInfo f)
        {
            if (kAliases.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var alias) || kAliases.TryGetValue(f.Name, out alias))
                return alias;
            // With no alias the key is derived from the field name. "m_DoorHandleObj" loses "m_"
            // and "Obj" and becomes "DoorHandle". A field named just "m_Obj" stays "Obj", because
            // the length check keeps a bare "Obj".
            string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
            if (name.EndsWith("Obj") && name.Length > 3)
                name = name.Substring(0, name.Length - 3);
            // A cap sits on its bottle or flask.
            if (name.EndsWith("_Cap"))
                name = name.Substring(0, name.Length - 4) + "/" + name;
            // Example of a cap: "m_NitricAcid_Cap" on a substage without an alias becomes
            // "NitricAcid_Cap" and then "NitricAcid/NitricAcid_Cap", which is the cap made under
            // the bottle.
            return name;
        }

        // The lab object of that name, made under parent (the lab when null) on first use. Panels,
        // pop-ups and message boxes of the lab start hidden, as the scene has them until a substage
        // shows them. A name "A/B" is B on the object A; "K|N" is an object named N known as K
        // (another object of a name the code compares).
        static GameObject Obj(string name, Transform parent = null)
        {
            // A cached object that has been destroyed fails Unity's bool test, so it is made again
            // under the same key.
            if (s_Objects.TryGetValue(name, out var go) && go)
                return go;
            // A bar at index 0 does not count, so a name like "|N" falls through to the path and
            // plain cases.
            int bar = name.IndexOf('|');
            if (bar > 0)
            {
                // K is looked up or made with the given parent, renamed to N on every call, and
                // stays registered under K too. For example, "Used Spoid|Spoid" makes "Used Spoid"
                // under SpoidGroup and names it "Spoid", an object apart from the one keyed
                // "Spoid".
                go = Obj(name.Substring(0, bar), parent);
                go.name = name.Substring(bar + 1);
                s_Objects[name] = go;
                return go;
            }
            // The split is at the last slash. So "A/B/C" is C under the object keyed "A/B", which
            // is itself made as B under A.
            int slash = name.LastIndexOf('/');
            if (slash > 0)
            {
                string own = name.Substring(slash + 1);
                go = new GameObject(own);
                // The parent comes from Obj on the path part, called without the parent argument.
                // So this call's parent is not used here, and a child made this way is never
                // hidden by StartsHidden.
                go.transform.SetParent(Obj(name.Substring(0, slash)).transform, false);
                s_Objects[name] = go;
                // The child's short name is registered only if it is still free. This is how the
                // lab's "DistilledWater" keeps its key when "ColorReagentGroup/DistilledWater" is
                // made later.
                if (!s_Objects.ContainsKey(own))
                    s_Objects[own] = go;
                return go;
            }
            go = new GameObject(name);
            go.transform.SetParent(parent ?? s_Lab, false);
            s_Objects[name] = go;
            // Only objects made directly under the lab are hidden; an object given a parent keeps
            // its active state. For example, "Avatar" made here starts inactive, while
            // "Avatar_Suit" made under it does not, so its caller hides it.
            if (parent == null && StartsHidden(name))
                go.SetActive(false);
            return go;
        }

        /// <summary>
        /// A name is hidden when it contains one of kHidden's parts, unless it ends with Text,
        /// Title, Image01 or Scrollbar. "LaboratoryCheckPrologue" is hidden;
        /// "ReferenceMaterialsPrologueTitle" would not be.
        /// </summary>
        static bool StartsHidden(string name)
        {
            return NameHas(name, kHidden) && !name.EndsWith("Text") && !name.EndsWith("Title") && !name.EndsWith("Image01") && !name.EndsWith("Scrollbar");
        }

        static readonly string[] kHidden = { "Panel", "Popup", "MessageBox", "MsgBox", "Prologue", "Description", "CheckList", "Label", "CheckEquipmentBtn", "Avatar", "Emitter" };
        /// <summary>
        /// Every part of kHidden except Emitter, plus container names such as Content, ScrollView,
        /// Canvas and Display. So a screen that starts shown still gets no highlighter or collider
        /// from Decorate.
        /// </summary>
        static readonly string[] kScreens = { "Panel", "Popup", "MessageBox", "MsgBox", "Prologue", "Description", "CheckList", "Label", "CheckEquipmentBtn", "Avatar", "Content", "CheckItems", "ScrollView", "Canvas", "Display" };

        // The screens of the lab's UI (no highlighter or collider of a lab object on them).
        static bool IsPanel(string name)
        {
            return NameHas(name, kScreens);
        }

        /// <summary>
        /// A case-sensitive substring test that returns true on the first part found. For example,
        /// "MeasureResultPopup" matches "Popup".
        /// </summary>
        static bool NameHas(string name, string[] parts)
        {
            foreach (string part in parts)
                if (name.Contains(part))
                    return true;
            return false;
        }

        /// <summary>
        /// Gets the component on the named lab object, or adds one. Repeated calls for the same
        /// name therefore share one component.
        /// </summary>
        static T Comp<T>(string name, Transform parent = null) where T : Component
        {
            var go = Obj(name, parent);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        // Gives the script's empty GameObject and component references their lab objects (the scene's
        // one for a SingleSceneObject), with the parts the code reads on them: a highlighter on the lab
        // objects, a button, text, scrollbar, input field, blinker or liquid flow on what the code
        // takes them from.
        static T LabWire<T>(T script) where T : Component
        {
            // Walks from the script's own type up through its base types, stopping before
            // MonoBehaviour. DeclaredOnly reads each level's own fields once, so inherited private
            // fields are covered too.
            for (var t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields Unity would serialize are filled: public or [SerializeField],
                    // not [NonSerialized] and not readonly.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized || f.IsInitOnly)
                        continue;
                    var type = f.FieldType;
                    // Only GameObject and concrete Component types pass. Arrays, lists, materials,
                    // abstract component types and value fields are left for the caller, which is
                    // why the stages set lists such as m_TargetPositionObjList themselves.
                    if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
                        continue;
                    // A field that already holds a live Unity object is kept, so anything the
                    // caller set before LabWire wins. Fields listed in kMadeAtRuntime stay empty
                    // for the substage to fill.
                    if (f.GetValue(script) as UnityEngine.Object || Array.IndexOf(kMadeAtRuntime, f.Name) >= 0)
                        continue;
                    // Splines come from Path, which also gives each one its two anchors.
                    if (type == typeof(Spline))
                    {
                        f.SetValue(script, Path(ObjectName(f)));
                        continue;
                    }
                    // A field whose type SingleOf returns an object for gets that scene object,
                    // not a lab object.
                    var single = SingleOf(type);
                    if (single != null)
                    {
                        f.SetValue(script, single);
                        continue;
                    }
                    // Every other field gets the lab object named by ObjectName, made on first
                    // use. A GameObject field also gets the parts Decorate picks from its field
                    // name.
                    var go = Obj(ObjectName(f));
                    if (type == typeof(GameObject))
                    {
                        Decorate(go, f.Name);
                        f.SetValue(script, go);
                    }
                    else if (type == typeof(Transform))
                        f.SetValue(script, go.transform);
                    else
                        f.SetValue(script, go.GetComponent(type) ?? go.AddComponent(type));
                }
            }
            return script;
        }

        // The references the substages fill themselves (the powder they instantiate).
        static readonly string[] kMadeAtRuntime =
        {
            "m_PowderParticle", "m_PowderParticle_MetaVanadate", "m_PowderParticle_Molybdate", "m_PowderParticle_MetaVanadate_InDish",
            "m_PowderParticle_Molybdate_InDish2", "m_PowderParticle_Potassium", "m_PowderParticle_Potassium_onFlask",
        };

        /// <summary>
        /// Picks parts by the field's suffix, and the first match wins. Callers without a field
        /// pass the object's name instead, which usually lands in the last case.
        /// </summary>
        static void Decorate(GameObject go, string field)
        {
            if (field.EndsWith("HighlightObj"))
            {
                // A blinking mark over what the user is to use next.
                var blink = Need<MarkTargetBlink>(go);
                // The blinker's image is on the same object and starts disabled, so the mark stays
                // unseen until the substage turns it on.
                blink.m_TargetImage = Need<Image>(go);
                blink.m_TargetImage.enabled = false;
            }
            else if (field.EndsWith("ButtonObj") || field == "m_ClosePopupObj")
                Need<Button>(go);
            else if (field.EndsWith("TextObj") || field.EndsWith("TitleObj") || field.EndsWith("TextObject") || field == "m_PrologueTitleText"
                || field == "m_SampleNameObj" || field.EndsWith("TemperatureText"))
                Need<Text>(go);
            else if (field.EndsWith("ScrollbarObj"))
                Need<Scrollbar>(go);
            else if (field.EndsWith("Image01"))
                Need<Image>(go);
            else if (field.EndsWith("Emitter") || field.EndsWith("EmitterObj"))
                Flow(go);
            else if (!go.GetComponent<RectTransform>() && !IsPanel(go.name) && !s_Shared.Contains(go))
            {
                // The last case is for 3D lab objects: not UI (no RectTransform), not a screen by
                // name and not a shared scene object. Each gets a disabled Highlighter, added only
                // when missing, and a BoxCollider. Examples are the object for "m_DoorHandleObj"
                // and the cap "Potassium/Potassium_Cap".
                if (!go.GetComponent<Highlighter>())
                    go.AddComponent<Highlighter>().enabled = false;
                Need<BoxCollider>(go);
            }
        }

        // A liquid stream (LiquidFlow on its Obi emitter and particle renderer).
        static GameObject Flow(GameObject go)
        {
            // Each of the three parts is added only when missing, so calling Flow twice on one
            // object adds nothing. It returns the object so calls can be chained.
            Need<Obi.ObiEmitter>(go);
            Need<Obi.ObiParticleRenderer>(go);
            Need<LiquidFlow>(go);
            return go;
        }

        /// <summary>
        /// The GameObject form of Comp. It never adds a second component of the same type.
        /// </summary>
        static T Need<T>(GameObject go) where T : Component
        {
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        // The objects of the scene the substages name too: the lab itself (where objects are put
        // back), the camera director's and the main camera's.
        static void AddShared()
        {
            // A fresh set for each build. The lab root is stored under the key "Laboratory" and
            // added to the set in the same statement, because the assignment yields the object.
            s_Shared = new HashSet<GameObject>();
            // Objects put back in the lab go under the lab.
            s_Shared.Add(s_Objects["Laboratory"] = s_Lab.gameObject);
            // The director and the camera are registered only when found. With neither in the
            // scene, a field naming them gets a new empty lab object instead.
            var director = SingleOf(typeof(GCameraDirector)) as GCameraDirector;
            if (director)
                s_Shared.Add(s_Objects["CameraDirector"] = director.gameObject);
            // Camera.main is tried first, then any camera in the scene.
            var camera = Camera.main ?? UnityEngine.Object.FindObjectOfType<Camera>();
            if (camera)
                s_Shared.Add(s_Objects["MainCamera"] = camera.gameObject);
        }

        // The marks on the lab objects the substages move things to, by the names they find them.
        static readonly string[] kFlaskMarks = { "Position_Cap_Close", "Position_Cap_Open", "Position_DistilledWater", "Position_Messzylinder", "Position_Pipet" };
        /// <summary>
        /// The marks shared by the two graduated cylinders of the dilution.
        /// </summary>
        static readonly string[] kCylinderMarks = { "Position_Flask100", "Position_Flask500", "Position_DistilledWater", "Position_Messzylinder" };
        /// <summary>
        /// Build applies these after all stages. The keys are s_Objects keys, so
        /// "Flask_Table|Flask_1000ml" names the table flask and "ColorReagentGroup/Beaker500ml" the
        /// colour reagent's own beaker, apart from "Flask_1000ml" and "Beaker500ml". Six flasks
        /// share the one kFlaskMarks array.
        /// </summary>
        static readonly Dictionary<string, string[]> kMarks = new Dictionary<string, string[]>
        {
            { "Potassium", new[] { "Position_Spoon", "Position_SpoonOnSample", "Position Cap Close", "Position Cap Open" } },
            { "Dish", new[] { "Position_Spoon" } }, { "Dish2", new[] { "Position_Spoon" } },
            { "MetaVanadate", new[] { "Position_SpoonOnSample" } }, { "Molybdate", new[] { "Position_SpoonOnSample" } },
            { "Beaker250ml", new[] { "Position_TongsHandle" } }, { "Beaker500ml", new[] { "Position_TongsHandle", "Position_Messzylinder", "Position_Pipet" } },
            { "ColorReagentGroup/Beaker500ml", new[] { "Position_TongsHandle", "Position_Messzylinder" } },
            { "Messzylinder NitricAcid", new[] { "Position_NitricAcid" } }, { "Messzylinder HydrochoricAcid", new[] { "Position_HydrochoricAcid" } },
            { "Messzylinder ColorReagent", new[] { "Position_Flask500" } }, { "Flask_Table|Flask_1000ml", new[] { "Position_DishOnFlask" } },
            { "MicroScale", new[] { "Position_Dish" } }, { "Flask_100ml", new[] { "Position_DistilledWater", "Position_Pipet" } },
            { "Messzylinder NitricAcid 100ml", new[] { "Position_NitricAcid" } }, { "Messzylinder NitricAcid 25ml", new[] { "Position_NitricAcid" } },
            { "Messzylinder", new[] { "Position_FlaskOnMesszylinder", "Position_SpoidOnMesszylinder" } },
            { "Beaker1000ml", new[] { "Position_MesszylinderOnBeaker" } },
            { "Flask_1000ml", new[] { "Position_SpoidOnFlask", "Position_DistilledWater", "Position Messzylinder" } },
            { "Flask_100ml_blank", kFlaskMarks }, { "Flask_100ml_5ppm", kFlaskMarks }, { "Flask_100ml_10ppm", kFlaskMarks },
            { "Flask_100ml_15ppm", kFlaskMarks }, { "Flask_100ml_ReferenceMaterials", kFlaskMarks }, { "Flask_500ml_colorReagent", kFlaskMarks },
            { "Messzylinder_100ppmStandard", kCylinderMarks }, { "Messzylinder_colorReagent", kCylinderMarks },
            { "WasteBasket", new[] { "PositionUnMountPipette" } }, { "Pipette GreenBlue Tips Box", new[] { "PositionMountPipette", "PositionUnMountPipette" } },
        };


        // Where the lab objects stand at the start: ObjectLocationControl's placement slots they occupy
        // (the code finds an object's slot by its name; slots below 40 are the objects' own places,
        // the analysis sample puts the flask, potassium, dish and spoon back on 10, 20, 34 and 37).
        static readonly (int slot, string name)[] kStanding =
        {
            (0, "Beaker1000ml"), (1, "Flask_1000ml"), (2, "Messzylinder"), (3, "Beaker500ml"), (4, "Beaker250ml"),
            (5, "Flask_500ml"), (10, "Flask_Table|Flask_1000ml"), (20, "Potassium"), (21, "Molybdate"), (22, "MetaVanadate"),
            (23, "NitricAcid"), (24, "HydrochoricAcid"), (25, "Acetone"), (26, "Nitric_Acid_Group"),
            (27, "Hydrochoric_Group"), (30, "Pipette"), (31, "Spoid"), (34, "Dish"), (35, "Dish2"), (37, "Spoon"), (38, "Spoon2"),
        };

        // The lab objects take the slots they stand on in ObjectLocationControl's list (the lab
        // tools' placement slots, an entry for each slot).
        static void StandOnSlots()
        {
            // Uses the scene's ObjectLocationControl, or makes one of that name when none is
            // found.
            var location = UnityEngine.Object.FindObjectOfType<ObjectLocationControl>() ?? Add<ObjectLocationControl>("ObjectLocationControl");
            // An existing list is kept and padded with nulls to at least 40 entries; a longer list
            // is not cut. Entries for objects this build has not made keep their old values.
            var list = location.m_ObjectList ?? new List<GameObject>();
            while (list.Count < 40)
                list.Add(null);
            // For example, once ChemicalsCheck has made "Potassium", entry 20 becomes that object.
            // "Flask_Table|Flask_1000ml" fills entry 10 only if some substage's field has made it.
            foreach (var (slot, name) in kStanding)
                if (s_Objects.TryGetValue(name, out var go))
                    list[slot] = go;
            // Written back, since a new list may have replaced a null one.
            location.m_ObjectList = list;
        }

        // The lab tools' placement slots of those numbers ("Target Pos42" ...), which the substages
        // look up by name. When the lab tools have not made them yet, hidden marks of those names
        // stand for them.
        static GameObject[] Slots(int from, int to)
        {
            // For each number from `from` to `to` inclusive, the name is "Target Pos" plus the
            // number in two digits. So Slots(42, 49) gives eight entries, "Target Pos42" to
            // "Target Pos49", and Slots(41, 60) gives twenty.
            var table = UnityEngine.Object.FindObjectOfType<TableTargetLocationControl>();
            var slots = new List<GameObject>();
            for (int i = from; i <= to; i++)
            {
                string name = "Target Pos" + i.ToString("00");
                GameObject slot = null;
                // A table slot is matched by exact object name, skipping null entries, and is not
                // put in s_Objects.
                if (table && table.m_LocationList != null)
                    slot = Array.Find(table.m_LocationList, each => each && each.name == name);
                if (!slot)
                {
                    // With no table slot, a mark of that name is made under the lab object
                    // "SlotNames" and cached, so later calls get the same marks; several substages
                    // ask for 41 to 60. The whole SlotNames object is set inactive, not each mark.
                    slot = Obj(name, Obj("SlotNames").transform);
                    slot.transform.parent.gameObject.SetActive(false);
                }
                slots.Add(slot);
            }
            return slots.ToArray();
        }

        // ------------------------------------------------------------------------------------------
        // Stages and substages.

        static T Stage<T>(Transform root, string stageName) where T : StoryStage
        {
            // The stage's component goes on a new object, named after its type, under root.
            var stage = Add<T>(typeof(T).Name, root);
            stage.m_StageName = stageName;
            // m_CustomProps is set empty and s_Props starts over, so props made from here on
            // belong to this stage only.
            Set(stage, "m_CustomProps", new StageProps[0]);
            s_Props = new List<StageProps>();
            return stage;
        }

        static void EndStage(StoryStage stage)
        {
            // The props reach the stage in the order Sub made them, e.g. the seven of
            // LaboratoryCheck from "Proloque" to "DoorCheck".
            Set(stage, "m_Props", s_Props.ToArray());
        }

        // A substage on its own object under the stage, carrying its props, named as the storyboards'
        // TargetName gives them.
        static TSub Sub<TSub, TProps>(StoryStage stage, string name) where TSub : MonoBehaviour where TProps : StageProps
        {
            // Each substage gets a new object named after its type under the stage. Its props
            // component sits on the same object, with PropsName set to the given name, which need
            // not match the type: SubstageSafetyKitCheck's props are named "SafetyKit".
            var sub = Add<TSub>(typeof(TSub).Name, stage.transform);
            var props = sub.gameObject.AddComponent<TProps>();
            props.PropsName = name;
            s_Props.Add(props);
            return sub;
        }

        static Button Btn(string name, UnityAction onClick, Transform parent)
        {
            // The parent is used only when the button object is made; a cached name keeps its
            // place. With a null action no listener is added here, and only the Button itself is
            // made.
            var go = Obj(name, parent);
            var button = Need<Button>(go);
            if (onClick != null)
                Host.AddPersistentListener(button.onClick, onClick);
            return button;
        }

        /// <summary>
        /// Always makes a new object and never registers it in s_Objects, which is why callers
        /// check transform.Find before calling it.
        /// </summary>
        static GameObject Child(GameObject parent, string name, bool active = true)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            child.SetActive(active);
            return child;
        }

        // A bottle's cap, whose opening and closing clips tell the end through an animation event.
        static GameObject Cap(string name, string open, string opened, string close, string closed)
        {
            // The cap is looked up by its path key and decorated by that key, which lands in
            // Decorate's last case and so gets a highlighter and collider, before it gets an
            // Animation.
            var cap = Obj(name);
            Decorate(cap, name);
            var animation = Need<Animation>(cap);
            // Makes two clips, open and close, each named as given. Each carries one event at its
            // length that calls AnimationEventString with the message; e.g. "Potassium_Cap_Open"
            // sends "OpenPotassiumCap". The receiver is added by the caller.
            foreach (var (clip, message) in new[] { (open, opened), (close, closed) })
            {
                var c = new AnimationClip { name = clip };
                c.AddEvent(new AnimationEvent { time = c.length, functionName = "AnimationEventString", stringParameter = message });
                animation.AddClip(c, clip);
            }
            return cap;
        }

        // The distilled water bottle's stream.
        static void DistilledWater(GameObject bottle)
        {
            // The stream child starts inactive and is made once per bottle. The dilution and the
            // analysis sample both call this on the lab's bottle, and the second call finds the
            // stream already there.
            if (!bottle.transform.Find("DistilledWater_Emitter"))
                Flow(Child(bottle, "DistilledWater_Emitter", false));
        }

        // The digital pipette's tips in their box, each with the marks the pipette mounts and leaves
        // it by.
        static void PipetTips(GameObject box, GameObject tips)
        {
            // Children mean the tips are already built. The dilution and the analysis sample share
            // the box and tips objects, so only the first call moves the tips into the box and
            // makes them.
            if (tips.transform.childCount > 0)
                return;
            tips.transform.SetParent(box.transform, false);
            // Five tips, all named "Pipette_Tips", each carrying both marks.
            for (int i = 0; i < 5; i++)
                Marks(Child(tips, "Pipette_Tips"), "PositionMountPipette", "PositionUnMountPipette");
        }

        // The digital pipette's volume display (its set volume, in microlitres; found by "Volume Text"
        // in its name).
        static void VolumeText(GameObject pipette)
        {
            // For the object "Pipette5000" the display is "Pipette5000 Volume Text", starting at
            // "1000.0". An existing display keeps its text.
            string name = pipette.name + " Volume Text";
            if (!pipette.transform.Find(name))
                Child(pipette, name).AddComponent<Text>().text = "1000.0";
        }

        // The marks on an object the substages move things to (found by name under it).
        static void Marks(GameObject go, params string[] names)
        {
            // Only missing marks are made. So a name that kMarks and PipetTips both give to the
            // same object, such as the tips box's mount marks, is added once.
            foreach (string name in names)
                if (!go.transform.Find(name))
                    Child(go, name);
        }

        // A video panel (VideoPlayControl on a RawImage with its VideoPlayer) with its play and stop
        // buttons.
        static GameObject Video(string name, GameObject parent, UnityAction play, UnityAction stop)
        {
            // The panel is made under parent unless already cached, and gets its UI parts before
            // its buttons and VideoPlayControl.
            var video = Obj(name, parent.transform);
            Need<RectTransform>(video);
            Need<RawImage>(video);
            Need<UnityEngine.Video.VideoPlayer>(video);
            // Buttons are registered under unique keys such as "PrologueVideoPlayButton" and then
            // renamed, so every video's buttons carry the child names "PlayButton" and
            // "StopButton".
            Btn(name + "PlayButton", play, video.transform).name = "PlayButton";
            Btn(name + "StopButton", stop, video.transform).name = "StopButton";
            // VideoPlayControl is added last, once the image, player and buttons exist.
            Need<VideoPlayControl>(video);
            return video;
        }

        // A spline the substages reshape through its "StartAnchor" and "EndAnchor" anchors.
        static Spline Path(string name)
        {
            // The spline is the lab object of that name. Anchors are made only when it has no
            // children, so asking again returns it unchanged.
            var spline = Comp<Spline>(name);
            if (spline.transform.childCount == 0)
            {
                Child(spline.gameObject, "StartAnchor").AddComponent<SplineAnchor>();
                Child(spline.gameObject, "EndAnchor").AddComponent<SplineAnchor>();
            }
            return spline;
        }

        // ------------------------------------------------------------------------------------------
        // LaboratoryCheck: prologue, look around, chemicals, test residues, glassware, safety kit, door.

        static StageLaboratoryCheck LaboratoryCheck(Transform root)
        {
            // The substages are made in this order, which is the order of the stage's props. Each
            // is wired here, and its object is then handed to the stage.
            var stage = Stage<StageLaboratoryCheck>(root, "LaboratoryCheck");

            var prologue = Sub<SubstagePrologue, ProloqueProps>(stage, "Proloque");
            var panel = Obj("LaboratoryCheckPrologue");
            // The close and cancel buttons get no listener here. Setting them on the prologue's
            // fields makes LabWire leave those fields alone.
            prologue.m_CloseButton = Btn("PrologueCloseButton", null, panel.transform);
            prologue.m_CancelButton = Btn("PrologueCancelButton", null, panel.transform);
            prologue.m_Asterisk2Button = Btn("Asterisk2Button", prologue.OnClickAsterisk2Button, panel.transform);
            prologue.m_Asterisk3Button = Btn("Asterisk3Button", prologue.OnClickAsterisk3Button, panel.transform);
            prologue.m_Asterisk4Button = Btn("Asterisk4Button", prologue.OnClickAsterisk4Button, panel.transform);
            // Makes the five item buttons, Button1 to Button5. item is declared inside the loop,
            // so each lambda keeps its own name; the third button calls
            // OnClickItemDescriptionButton("Button3").
            for (int i = 1; i <= 5; i++)
            {
                string item = "Button" + i;
                Btn(item, () => prologue.OnClickItemDescriptionButton(item), panel.transform);
            }
            // m_VodeoPlay is set before LabWire, which then skips that field.
            prologue.m_VodeoPlay = Video("PrologueVideo", panel, prologue.OnClickPlayButton, prologue.OnClickStopButton);
            // The scrollbar is made on "PrologueScrollbar" under the panel's "ScrollView" child,
            // and is not assigned to a field here.
            Comp<Scrollbar>("PrologueScrollbar", Obj("ScrollView", panel.transform).transform);
            LabWire(prologue);

            var lookAround = Sub<SubstageLookAround, LookAroundProps>(stage, "LookAround");
            LabWire(lookAround);
            // LabWire must run first, because the OK button goes under m_FreeMoveGuidePanelObj,
            // which LabWire has just filled.
            Btn("FreeMoveGuideOKButton", lookAround.OnClickFreeMoveGuideOKButton, lookAround.m_FreeMoveGuidePanelObj.transform);

            stage.m_PrologueObj = prologue.gameObject;
            stage.m_LookAroundObj = lookAround.gameObject;
            // The other five substages are built by helpers that each return their substage's
            // object.
            stage.m_ChemicalsCheckObj = ChemicalsCheck(stage);
            stage.m_ERCleanupObj = ExperimentResidueCleanup(stage);
            stage.m_GlasswareCheckObj = GlasswareCheck(stage);
            stage.m_SafetyKitCheckObj = SafetyKitCheck(stage);
            stage.m_DoorCheckObj = DoorCheck(stage);
            EndStage(stage);
            return stage;
        }

        // The reagent bottles on the shelf (their names as the code compares them), each with its
        // camera look-at mark and label.
        static readonly string[] kBottles = { "Potassium", "Molybdate", "MetaVanadate", "NitricAcid", "HydrochoricAcid", "Acetone", "Nitric_Acid_Group", "Hydrochoric_Group" };

        static GameObject ChemicalsCheck(StoryStage stage)
        {
            var sub = Sub<SubstageChemicalsCheck, ChemicalsCheckProps>(stage, "ChemicalsCheck");
            var shelf = Obj("SampleGroup");
            var labels = new List<GameObject>();
            foreach (string name in kBottles)
            {
                // A bottle goes on the shelf only when it is made here; one made earlier keeps its
                // parent. Each bottle gets a hidden "Main Cam LookAt" child once and a
                // "<name>Label" under it. The labels go into m_SampleObjectList in kBottles order.
                var bottle = Obj(name, shelf.transform);
                Decorate(bottle, name);
                if (!bottle.transform.Find("Main Cam LookAt"))
                    Child(bottle, "Main Cam LookAt", false);
                labels.Add(Obj(name + "Label", bottle.transform));
            }
            sub.m_SampleObjectList = labels.ToArray();
            LabWire(sub);
            // Comes after LabWire, because the close button goes under the detail panel that
            // LabWire supplies.
            Btn("SampleDetailCloseButton", sub.OnClickCloseButton, sub.m_SampleDetailDescriptionObj.transform);
            return sub.gameObject;
        }

        static GameObject ExperimentResidueCleanup(StoryStage stage)
        {
            var sub = Sub<SubstageExperimentResidueCleanup, ExperimentResidueCleanupProps>(stage, "ExperimentResidueCleanup");
            // Three residues, and the two lists stay index-aligned: index 1 pairs "Potassium" with
            // its target "Potassium Origin".
            string[] residues = { "Beaker1000ml", "Potassium", "Dish" };
            sub.m_ExperimentResidueObjList = new GameObject[residues.Length];
            sub.m_TargetPositionObjList = new GameObject[residues.Length];
            for (int i = 0; i < residues.Length; i++)
            {
                var residue = Obj(residues[i]);
                Decorate(residue, residues[i]);
                if (!residue.transform.Find("ResidueLabel"))
                    Child(residue, "ResidueLabel", false);
                sub.m_ExperimentResidueObjList[i] = residue;
                // The target is a separate lab object with a MovePositionClickControl. It is
                // decorated by its own name, so it gets a highlighter and collider.
                var target = Obj(residues[i] + " Origin");
                Decorate(target, target.name);
                Need<MovePositionClickControl>(target);
                sub.m_TargetPositionObjList[i] = target;
            }
            // Set before LabWire, so the field keeps this spline.
            sub.m_defaultSpline = Path("DefaultSpline");
            LabWire(sub);
            return sub.gameObject;
        }

        static GameObject GlasswareCheck(StoryStage stage)
        {
            var sub = Sub<SubstageGlasswareCheck, GlasswareCheckProps>(stage, "GlasswareCheck");
            // ModelFader goes on the substage's own object.
            sub.gameObject.AddComponent<ModelFader>();
            var group = Obj("GlasswareGroup01");
            // Two of the four kinds of glassware on the bench are cracked.
            string[] glassware = { "Beaker1000ml", "Flask_1000ml", "Messzylinder", "Beaker500ml" };
            var cracked = new List<GameObject>();
            foreach (string name in glassware)
            {
                var glass = Obj(name, group.transform);
                // The explicit SetParent moves a glass made earlier into the group, e.g.
                // "Beaker1000ml" made by the residue cleanup under the lab. Obj alone would leave
                // it where it is.
                glass.transform.SetParent(group.transform, false);
                Decorate(glass, name);
                Need<MeshRenderer>(glass);
                Need<MeshCollider>(glass);
                // The cracked pieces, in list order: Flask_1000ml, then Messzylinder. Each gets a
                // hidden crack label once.
                if (name == "Flask_1000ml" || name == "Messzylinder")
                {
                    if (!glass.transform.Find("CrackGlasswareLabel"))
                        Child(glass, "CrackGlasswareLabel", false);
                    cracked.Add(glass);
                }
            }
            sub.m_CrackGlasswares = cracked.ToArray();
            // LabWire fills only GameObject and Component fields, so both materials are made here,
            // with only a name.
            sub.m_NormalGlassMaterial = new Material((Shader)null) { name = "NormalGlass" };
            sub.m_CrackGlassMaterial = new Material((Shader)null) { name = "CrackGlass" };
            LabWire(sub);
            // Both buttons go under the confirm box that LabWire has just filled.
            Btn("KeepGlasswareButton", sub.OnClickOKButton, sub.m_AbrogationConfirmMsgBoxObj.transform);
            Btn("DiscardGlasswareButton", sub.OnClickAbrogationButton, sub.m_AbrogationConfirmMsgBoxObj.transform);
            return sub.gameObject;
        }

        // The safety kit cabinet: two doors (leaf with its handle) and the equipment, each with the
        // slot it returns to.
        static readonly string[] kSafetyEquipment = { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes" };

        /// <summary>
        /// Called by both SafetyKitCheck and SafetyEquipmentWearing. Obj's cache gives both the
        /// same cabinet, doors and equipment, and the childCount check builds each door's leaf and
        /// handle only once.
        /// </summary>
        static GameObject SafetyKitCabinet(out GameObject[] doors)
        {
            var kit = Obj("SafetyEquipmentGroup");
            doors = new GameObject[2];
            string[] doorNames = { "UpperDoor", "BottomDoor" };
            for (int i = 0; i < doors.Length; i++)
            {
                var door = Obj(doorNames[i], kit.transform);
                if (door.transform.childCount == 0)
                {
                    // Each door gets "<door>Leaf", with "Handle" under it. The handle is decorated
                    // as a 3D object.
                    var handle = Child(Child(door, doorNames[i] + "Leaf"), "Handle");
                    Decorate(handle, "Handle");
                }
                doors[i] = door;
            }
            foreach (string name in kSafetyEquipment)
            {
                Decorate(Obj(name, kit.transform), name);
                // Each item gets a "Position_<name>" mark beside it under the cabinet.
                Obj("Position_" + name, kit.transform);
            }
            return kit;
        }

        static GameObject SafetyKitCheck(StoryStage stage)
        {
            var sub = Sub<SubstageSafetyKitCheck, SafetyKitProps>(stage, "SafetyKit");
            // m_DoorList is filled through the out argument, because LabWire does not fill arrays.
            sub.m_SafetyEquipmentGroup = SafetyKitCabinet(out sub.m_DoorList);
            sub.m_Spline = Path("SafetyKitSpline");
            LabWire(sub);
            // m_MainCameraObj resolves to "MainCamera", which is AddShared's camera when one was
            // found. The mark goes under it once.
            if (!sub.m_MainCameraObj.transform.Find("SafekitObjectPosition"))
                Child(sub.m_MainCameraObj, "SafekitObjectPosition");
            // The video player object gets a RectTransform before the video panel is made under
            // it.
            Need<RectTransform>(sub.m_VideoPlayerObj);
            Video("SafetyKitVideo", sub.m_VideoPlayerObj, sub.OnClickPlayButton, sub.OnClickStopButton);
            // One description page for each piece of equipment, under the description content.
            foreach (string name in kSafetyEquipment)
                Child(sub.m_EquipmentContentObj, name, false);
            // The checklist: the cabinet's equipment and two pieces it does not hold.
            foreach (string name in new[] { "Breather", "FireBlenket", "FirstAidKit", "GasMask", "Suit", "Goggle", "Mask", "Globes", "FireExtinguisher", "SafetyShoes" })
                Child(sub.m_CheckItemsObj, name).AddComponent<Toggle>().isOn = false;
            // CheckItems, holding the ten toggles, all off, is moved under the checklist panel.
            sub.m_CheckItemsObj.transform.SetParent(sub.m_SafetyCheckListObj.transform, false);
            // The field ends in "BtnObj", which Decorate's ButtonObj case does not match. So the
            // Button is added here and its listener attached directly.
            Need<Button>(sub.m_CheckEquipmentBtnObj);
            Host.AddPersistentListener(sub.m_CheckEquipmentBtnObj.GetComponent<Button>().onClick, sub.OnClickCheckEquipmentButton);
            Btn("CheckListConfirmButton", sub.OnClickCheckListConfirmButton, sub.m_SafetyCheckListObj.transform);
            Btn("CheckListCancelButton", sub.OnClickCheckListCancelButton, sub.m_SafetyCheckListObj.transform);
            Btn("EquipmentCloseButton", sub.OnClickCloseButton, sub.m_EquipmentDescriptionObj.transform);
            return sub.gameObject;
        }

        static GameObject DoorCheck(StoryStage stage)
        {
            var sub = Sub<SubstageDoorCheck, DoorCheckProps>(stage, "DoorCheck");
            // The handle is made under the door and assigned before LabWire.
            var door = Obj("LaboratoryDoor");
            sub.m_DoorHandleObj = Obj("DoorHandle", door.transform);
            Decorate(sub.m_DoorHandleObj, "DoorHandle");
            LabWire(sub);
            return sub.gameObject;
        }

        // ------------------------------------------------------------------------------------------
        // SafetyEquipmentWearing: prologue and wearing the equipment from the safety kit.

        static StageSafetyEquipmentWearing SafetyEquipmentWearing(Transform root)
        {
            var stage = Stage<StageSafetyEquipmentWearing>(root, "SafetyEquipmentWearing");

            var prologue = Sub<SubstageSafetyEquipmentPrologue, SafetyEquipmentPrologueProps>(stage, "SafetyEquipmentPrologue");
            // The panel's name contains "Prologue", so it starts hidden.
            var panel = Obj("SEWearingPrologue");
            prologue.m_CloseButton = Btn("SEPrologueCloseButton", null, panel.transform);
            prologue.m_CancelButton = Btn("SEPrologueCancelButton", null, panel.transform);
            Btn("SuitButton", prologue.OnClickSuitButton, panel.transform);
            Btn("GoggleButton", prologue.OnClickGoggleButton, panel.transform);
            Btn("GlobeButton", prologue.OnClickGlobeButton, panel.transform);
            Btn("MaskButton", prologue.OnClickMaskButton, panel.transform);
            LabWire(prologue);

            var wearing = Sub<SubstageSafetyEquipmentWearing, SafetyEquipmentWearingProps>(stage, "SafetyEquipmentWearing");
            // The same cabinet the lab check's SafetyKit substage uses.
            wearing.m_SafetyEquipmentGroup = SafetyKitCabinet(out wearing.m_DoorList);
            var avatar = Obj("Avatar");
            // Four avatar parts, each inactive under the Avatar, which itself starts hidden
            // because of its name.
            foreach (string name in new[] { "Suit", "Goggle", "Globes", "Mask" })
                Obj("Avatar_" + name, avatar.transform).SetActive(false);
            LabWire(wearing);

            stage.m_PrologueObj = prologue.gameObject;
            stage.m_WearingObj = wearing.gameObject;
            EndStage(stage);
            return stage;
        }

        // The prologue panel of a stage: its title, close and cancel buttons and scrollbar.
        static void ProloguePanel(string panelName, out Text title, out Button close, out Button cancel, out Scrollbar scrollbar)
        {
            // Names are built from panelName. For example, "AnalysisSamplePrologue" gives
            // "AnalysisSamplePrologueTitle", "AnalysisSamplePrologueCloseButton",
            // "AnalysisSamplePrologueCancelButton" and "AnalysisSamplePrologueScrollbar" under it.
            // The outs go straight into the prologue's fields, so LabWire leaves them.
            var panel = Obj(panelName);
            title = Comp<Text>(panelName + "Title", panel.transform);
            close = Btn(panelName + "CloseButton", null, panel.transform);
            cancel = Btn(panelName + "CancelButton", null, panel.transform);
            scrollbar = Comp<Scrollbar>(panelName + "Scrollbar", panel.transform);
        }

        // ------------------------------------------------------------------------------------------
        // PreparationOfReferenceMaterials: prologue, weighing, 1000 mg/L and 100 mg/L standards, colour
        // reagent and the dilutions.

        static StagePreparationOfReferenceMaterials PreparationOfReferenceMaterials(Transform root)
        {
            var stage = Stage<StagePreparationOfReferenceMaterials>(root, "PreparationOfReferenceMaterials");

            var prologue = Sub<SubStagePreparationOfReferenceMaterialsPrologue, PreparationOfReferenceMaterialsProloqueProps>(stage, "PreparationOfReferenceMaterialsProloque");
            // The same cached object that ProloguePanel then finds under the same name.
            prologue.m_PreparationOfReferenceMaterialsPrologue = Obj("ReferenceMaterialsPrologue");
            ProloguePanel("ReferenceMaterialsPrologue", out prologue.m_Title, out prologue.m_CloseButton, out prologue.m_CancelButton, out prologue.m_Scrollbar);
            // An empty array, since LabWire does not fill arrays.
            prologue.m_Dish = new GameObject[0];
            LabWire(prologue);

            var weight = Sub<SubStageWeightMeasurement, WeightMeasurementProps>(stage, "WeightMeasurement");
            // The weighing uses eight slots, 42 to 49.
            weight.m_TargetPositionObjList = Slots(42, 49);
            // The key matches the alias of m_Sample_Cap, so this is the cap on the potassium
            // bottle.
            weight.m_Sample_Cap = Cap("Potassium/Potassium_Cap", "Potassium_Cap_Open", "OpenPotassiumCap", "Potassium_Cap_Close", "ClosePotassiumCap");
            // The receiver on the cap holds the weighing substage, so the cap clips' events reach
            // it.
            weight.m_Sample_Cap.AddComponent<receiveAniEvent>().m_SubStageWeightMeasurementScript = weight;
            LabWire(weight);
            var m1000 = Sub<SubStageReferenceMaterial1000mg, ReferenceMaterial1000mgProps>(stage, "ReferenceMaterial1000mg");
            // The 1000 mg/L, 100 mg/L, dilution, analysis sample and arrangements substages all
            // ask for slots 41 to 60, and so share the same slot objects.
            m1000.m_TargetPositionObjList = Slots(41, 60);
            LabWire(m1000);
            var m100 = Sub<SubStageReferenceMaterial100mg, ReferenceMaterial100mgProps>(stage, "ReferenceMaterial100mg");
            m100.m_TargetPositionObjList = Slots(41, 60);
            LabWire(m100);
            var reagent = Sub<SubstageColorReagent, ColorReagentProps>(stage, "ColorReagent");
            // The lab's distilled water bottle stands before the colour reagent's own.
            Obj("DistilledWater");
            LabWire(reagent);
            // The colour reagent's own bottle gets its own stream.
            DistilledWater(reagent.m_DistilledWater);
            // Its own bottles and beaker stand out of sight until it brings them out.
            foreach (var own in new[] { reagent.m_NitricAcid, reagent.m_Beaker500, reagent.m_DistilledWater })
                own.SetActive(false);
            var dilution = Sub<SubstageReferenceMaterialsDilution, ReferenceMaterialsDilutionProps>(stage, "ReferenceMaterialsDilution");
            dilution.m_TargetPositionObjList = Slots(41, 60);
            LabWire(dilution);
            DistilledWater(dilution.m_DistilledWater);
            // The dilution makes the first call, so it builds the tips here.
            PipetTips(dilution.m_PipetTipGreenBlueContainerObj, dilution.m_PipetTipsGreenBlueObj);
            VolumeText(dilution.m_Pipet5000Obj);
            // The cylinders and the stock flasks pour through their own streams.
            foreach (var vessel in new[] { dilution.m_Messzylinder_ReferenceMaterials, dilution.m_Messzylinder_ColorReagent, dilution.m_Flask_ReferenceMaterials, dilution.m_Flask_ColorReagent })
                if (!vessel.transform.Find("Emitter"))
                    Flow(Child(vessel, "Emitter", false));

            stage.m_PrologueObj = prologue.gameObject;
            stage.m_WeightObj = weight.gameObject;
            stage.m_ReferenceMaterial1000mgObj = m1000.gameObject;
            stage.m_ReferenceMaterial100mgObj = m100.gameObject;
            stage.m_ColorReagentObj = reagent.gameObject;
            stage.m_ReferenceMaterialsDilutionObj = dilution.gameObject;
            EndStage(stage);
            return stage;
        }

        // ------------------------------------------------------------------------------------------
        // PreparationOfAnalysisSample: prologue and making the analysis sample.

        static StagePreparationOfAnalysisSample PreparationOfAnalysisSample(Transform root)
        {
            var stage = Stage<StagePreparationOfAnalysisSample>(root, "PreparationOfAnalysisSample");

            var prologue = Sub<SubstagePreparationOfAnalysisSamplePrologue, PreparationOfAnalysisSampleProloqueProps>(stage, "PreparationOfAnalysisSampleProloque");
            prologue.m_PreparationOfAnalysisSamplePrologue = Obj("AnalysisSamplePrologue");
            ProloguePanel("AnalysisSamplePrologue", out prologue.m_Title, out prologue.m_CloseButton, out prologue.m_CancelButton, out prologue.m_Scrollbar);
            LabWire(prologue);

            var sample = Sub<SubstagePreparationOfAnalysisSample, PreparationOfAnalysisSampleProps>(stage, "PreparationOfAnalysisSample");
            sample.m_TargetPositionObjList = Slots(41, 60);
            LabWire(sample);
            // These three find the distilled water stream, tips and display the dilution made on
            // the same objects, and add nothing.
            DistilledWater(sample.m_DistilledWater);
            PipetTips(sample.m_PipetTipGreenBlueContainerObj, sample.m_PipetTipsGreenBlueObj);
            VolumeText(sample.m_Pipet5000Obj);

            stage.m_PrologueObj = prologue.gameObject;
            stage.m_AnalysisSampleObj = sample.gameObject;
            EndStage(stage);
            return stage;
        }

        // ------------------------------------------------------------------------------------------
        // SpectroscopyExperiment: prologue, sample mounting, absorbance measurement and concentration
        // calculation on the spectrophotometer's monitor.

        static StageSpectroscopyExperiment SpectroscopyExperiment(Transform root)
        {
            var stage = Stage<StageSpectroscopyExperiment>(root, "SpectroscopyExperiment");

            var prologue = Sub<SubstageSpectroscopyExperimentPrologue, SpectroscopyExperimentProloqueProps>(stage, "SpectroscopyExperimentProloque");
            prologue.m_SpectroscopyExperimentPrologue = Obj("SpectroscopyPrologue");
            ProloguePanel("SpectroscopyPrologue", out prologue.m_Title, out prologue.m_CloseButton, out prologue.m_CancelButton, out prologue.m_Scrollbar);
            LabWire(prologue);

            var mounting = Sub<SubstageSampleMounting, SampleMountingProps>(stage, "SampleMounting");
            LabWire(mounting);
            // The blank flask's cap comes off upwards.
            mounting.m_OpenErlenmeyerFlaskBlankCapSpline.transform.Find("EndAnchor").position = new Vector3(0f, 0.1f, 0f);
            Btn("CuvetteUsageCloseButton", mounting.OnClickCuvetteUsageCloseButton, mounting.m_CuvetteWarningMessageBoxObj.transform);
            var absorbance = Sub<SubstageAbsorbanceMeasurement, AbsorbanceMeasurementProps>(stage, "AbsorbanceMeasurement");
            // The monitor panels and their texts are made before LabWire, so the fields naming
            // those panels get objects that already have them.
            MonitorPanels();
            LabWire(absorbance);
            // Each toggle is made under the wavelength panel. Its listener ignores the bool value
            // and passes the toggle's name, e.g. "Toggle2".
            foreach (string toggle in new[] { "ToggleB", "Toggle1", "Toggle2", "Toggle3", "Toggle4" })
            {
                var cell = Comp<Toggle>(toggle, absorbance.m_WaveLengthPanelObj.transform);
                string name = toggle;
                Host.AddPersistentListener(cell.onValueChanged, on => absorbance.OnToggle(name));
            }
            var calculation = Sub<SubstageConcentrationCalculation, ConcentrationCalculationProps>(stage, "ConcentrationCalculation");
            LabWire(calculation);

            stage.m_PrologueObj = prologue.gameObject;
            stage.m_SampleMountingObj = mounting.gameObject;
            stage.m_AbsorbanceMeasurementObj = absorbance.gameObject;
            stage.m_ConcentrationCalculationObj = calculation.gameObject;
            EndStage(stage);
            return stage;
        }

        // The monitor's panels and pop-ups with the texts the measurement and calculation fill.
        static void MonitorPanels()
        {
            // "Wavelength Text" goes on every panel. The result panels get eleven texts and the
            // two STC panels get two.
            string[] wavelengths = { "Wavelength Text", "Wavelength1 Text", "Wavelength2 Text", "Wavelength3 Text", "Wavelength4 Text", "WavelengthB Text" };
            string[] results = { "Wavelength Text", "Concentration1 Text", "Concentration2 Text", "Concentration3 Text", "Concentration4 Text", "ConcentrationB Text",
                "ABS1 Text", "ABS2 Text", "ABS3 Text", "ABS4 Text", "ABSB Text" };
            string[] stc = { "Wavelength Text", "Wavelength Text Right" };
            Texts("MeasurePanel", wavelengths);
            Texts("MeasureResultPopup", wavelengths);
            Texts("MeasurePopup", new[] { "Wavelength Text" });
            Texts("AutoZeroPanel", new[] { "Wavelength Text" });
            Texts("NewSTCPanel", new[] { "Wavelength Text" });
            Texts("STCManagerPopup", new[] { "Wavelength Text" });
            Texts("STCPanel", stc);
            Texts("STCPopup", stc);
            Texts("STCResultPanel", results);
            Texts("STCResultPopup", results);
        }

        /// <summary>
        /// Adds only the missing Text children. The panel is a top-level lab object, and starts
        /// hidden by its name when made here.
        /// </summary>
        static void Texts(string panel, string[] names)
        {
            var go = Obj(panel);
            foreach (string name in names)
                if (!go.transform.Find(name))
                    Child(go, name).AddComponent<Text>();
        }

        // ------------------------------------------------------------------------------------------
        // LaboratoryArrangements: putting the tools back and disposing of the waste.

        static StageLaboratoryArrangements LaboratoryArrangements(Transform root)
        {
            var stage = Stage<StageLaboratoryArrangements>(root, "LaboratoryArrangements");
            var sub = Sub<SubstageLaboratoryArrangements, LaboratoryArrangementsProps>(stage, "LaboratoryArrangements");
            // The tools put back on their places, the used flasks and spoids, and the waste bottles
            // (each with the place a flask pours from) and box.
            sub.m_ExperimentResidueObjList = new[] { Obj("Potassium"), Obj("Dish"), Obj("Spoon") };
            sub.m_TargetPositionObjList = Slots(41, 60);
            // The used flasks and spoids on the bench are other objects than the ones mounted
            // before, of the same names.
            foreach (string flask in new[] { "Blank", "5ppm", "10ppm", "15ppm", "Sample" })
            {
                // The mark goes on the flask made earlier under its own key. The next line makes a
                // second object under FlaskGroup, keyed "Used Flask Blank" and named "Erlenmeyer
                // Flask Blank", decorated as a 3D object.
                Marks(Obj("Erlenmeyer Flask " + flask), "Glove_hands_ErlenmeyerFlask");
                Decorate(Obj("Used Flask " + flask + "|Erlenmeyer Flask " + flask, Obj("FlaskGroup").transform), "Flask");
            }
            foreach (string spoid in new[] { "Spoid", "Spoid 5ppm", "Spoid 10ppm", "Spoid 15ppm", "Spoid Sample" })
                Decorate(Obj("Used " + spoid + "|" + spoid, Obj("SpoidGroup").transform), "Spoid");
            // The group is keyed "WasteBottleGroup" and named "WastLiquidBottle_Group".
            var bottles = Obj("WasteBottleGroup|WastLiquidBottle_Group");
            foreach (string bottle in new[] { "WasteLiquidBottle_Acid", "WasteLiquidBottle_Alkali", "WasteLiquidBottle_Halogenatied", "WasteLiquidBottle_WasteOrganicSolvent" })
            {
                // Each waste bottle is made under the group, decorated, and given a
                // "FlaskPosition" mark.
                var waste = Obj(bottle, bottles.transform);
                Decorate(waste, bottle);
                Marks(waste, "FlaskPosition");
            }
            // The cover is made as a child of the acid bottle above, found through its path key.
            sub.m_WasteBottleAcidCover = Obj("WasteLiquidBottle_Acid/WasteLiquidBottle_Acid_Cover");
            // LabWire must run before the level is set, because it supplies the liquid component
            // through the "Erlenmeyer Flask Sample/Liquid" alias.
            LabWire(sub);
            // The analysis sample flask stands with its 100 mL of sample (the substage fills only the
            // standards' flasks).
            sub.m_ErlenmeyerFlaskSampleLiquidVolume.level = 0.6332f;
            stage.m_LaboratoryArrangementsObj = sub.gameObject;
            EndStage(stage);
            return stage;
        }
    }
}
