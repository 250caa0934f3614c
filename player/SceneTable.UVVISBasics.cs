// The scene table's part for the basics (theory) stages: Synopsis, Principle, Element, Tool, Beer and
// Curve (the stage names the basics storyboards give), which UV-VIS, FT-IR and AAS basics share, the
// UV-VIS basics' SpectroscopicAnalysis stage and panel flow (UVBasicsFlowControl), and the tool usage
// stages of the UV-VIS lab (Pipette, MicroScale, HotPlate, FumeHood, MassflaskUsage).
using System.Collections.Generic;
using HighlightingSystem;
using LiquidVolumeFX;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class SceneTable
{
    static partial void AddUVVISBasicsStages(CourseScene scene)
    {
        AddBasicsStages(scene);
        AddSynopsisActionProps(scene);
        AddBasicsStage<StageSpectroscopicAnalysis>(scene, "SpectroscopicAnalysis", "StageSpectroscopicAnalysis");
        AddUVBasicsFlow(scene.Root);
    }

    static partial void AddFTIRBasicsStages(CourseScene scene)
    {
        AddBasicsStages(scene);
    }

    static partial void AddAASBasicsStages(CourseScene scene)
    {
        AddBasicsStages(scene);
    }

    // The theory stages in the order of the basics courses' main stories. Each shows its panel and the
    // model it uses and hides the other panels and models.
    static readonly string[] kBasicsPanels = { "Synopsis", "Principle", "Element", "Tool", "Beer", "Curve" };

    static void AddBasicsStages(CourseScene scene)
    {
        var panels = new Dictionary<string, GameObject>();
        foreach (string name in kBasicsPanels)
            panels[name] = BasicsObject(scene.Root, name + "Panel");
        var instrument = BasicsObject(scene.Root, "ValvavoUVModel");
        var instrumentCamera = BasicsObject(instrument.transform, "ValvavoUVModelCamera");
        var toolModels = BasicsObject(scene.Root, "ToolModels");
        var models = new[] { instrument, toolModels };

        var synopsis = AddBasicsStage<StageSynopsis>(scene, "Synopsis", "StageSynopsis");
        synopsis.m_ValvavoUVModelObj = instrument;
        synopsis.m_ValvavoUVModelCameraObj = instrumentCamera.transform;
        BasicsShowsOnly(panels, models, "Synopsis", instrument, out synopsis.m_UseObject, out synopsis.m_UnUsedObject);

        var principle = AddBasicsStage<StagePrinciple>(scene, "Principle", "StagePrinciple");
        principle.m_ValvavoUVModelObj = instrument;
        principle.m_ValvavoUVModelCameraObj = instrumentCamera.transform;
        BasicsShowsOnly(panels, models, "Principle", instrument, out principle.m_UseObject, out principle.m_UnUsedObject);

        var element = AddBasicsStage<StageElement>(scene, "Element", "StageElement");
        element.m_ValvavoUVModelObj = instrument;
        element.m_ValvavoUVModelCameraObj = instrumentCamera.transform;
        BasicsShowsOnly(panels, models, "Element", instrument, out element.m_UseObject, out element.m_UnUsedObject);

        AddToolStage(scene, panels, models, toolModels);

        var beer = AddBasicsStage<StageBeer>(scene, "Beer", "StageBeer");
        BasicsShowsOnly(panels, models, "Beer", null, out beer.m_UseObject, out beer.m_UnUsedObject);

        var curve = AddBasicsStage<StageCurve>(scene, "Curve", "StageCurve");
        BasicsShowsOnly(panels, models, "Curve", null, out curve.m_UseObject, out curve.m_UnUsedObject);
    }

    // The UV-VIS synopsis storyboard's ACTION props: the instrument's showcase, turned by
    // PropsActionRotate, and the synopsis caption, slid out and back by PropsActionShowHider, each
    // registered on its props' OnAction as the inspector would.
    static void AddSynopsisActionProps(CourseScene scene)
    {
        var showcase = Add<StageProps>("ValvavoUVShowcase", scene.Root.Find("ValvavoUVModel"));
        showcase.PropsName = showcase.name;
        var rotate = showcase.gameObject.AddComponent<PropsActionRotate>();
        rotate.m_RotationAmount = new Vector3(0f, 90f, 0f);
        rotate.m_Duration = 2f;
        Host.AddPersistentListener(showcase.OnAction, rotate.DoAction);

        var caption = Add<StageProps>("SynopsisCaption", scene.Root.Find("SynopsisPanel"));
        caption.PropsName = caption.name;
        var showHider = caption.gameObject.AddComponent<PropsActionShowHider>();
        showHider.m_ShowHider = Slide(caption.gameObject.AddComponent<PanelShowHider>(), new Vector3(0f, -120f, 0f));
        showHider.m_TransitionTime = 1f;
        Host.AddPersistentListener(caption.OnAction, showHider.DoAction);

        Set(scene.Root.Find("StageSynopsis").GetComponent<StageSynopsis>(), "m_Props", new[] { showcase, caption });
    }

    static T AddBasicsStage<T>(CourseScene scene, string stageName, string objectName) where T : StoryStage
    {
        var stage = Add<T>(objectName, scene.Root);
        stage.m_StageName = stageName;
        scene.Stages.Add(stage);
        return stage;
    }

    static void BasicsShowsOnly(Dictionary<string, GameObject> panels, GameObject[] models, string panel, GameObject model,
        out GameObject[] use, out GameObject[] unused)
    {
        var shown = new List<GameObject> { panels[panel] };
        var hidden = new List<GameObject>();
        foreach (var each in panels)
            if (each.Key != panel)
                hidden.Add(each.Value);
        foreach (var each in models)
            (each == model ? shown : hidden).Add(each);
        use = shown.ToArray();
        unused = hidden.ToArray();
    }

    // The tools the Tool stage shows: the model's name holds the storyboard name (StageTool matches
    // models and centre targets with Contains), its clickable part has the name ModelClickControl maps.
    static readonly string[,] kBasicsTools =
    {
        { "Beaker", "Beaker1000" },
        { "DigitalPipet", "Digital_Pipet_body" },
        { "MicroScale", "Micro_Scale" },
        { "HotPlate", "HotPlate" },
        { "FumeHood", "FumeHood3" },
    };

    static void AddToolStage(CourseScene scene, Dictionary<string, GameObject> panels, GameObject[] models, GameObject toolModels)
    {
        // ModelClickControl takes clicks only while the active stage's object is named "Stage Tool".
        var tool = AddBasicsStage<StageTool>(scene, "Tool", "Stage Tool");
        BasicsShowsOnly(panels, models, "Tool", toolModels, out tool.m_UseObject, out tool.m_UnUsedObject);
        tool.m_ToolLabelObj = BasicsObject(toolModels.transform, "ToolLabels");
        var rig = BasicsObject(scene.Root, "ToolCameraRig");
        var camera = Add<Camera>("ToolModelsCamera", rig.transform);
        tool.m_ToolModelsCameraObj = camera.transform;

        int count = kBasicsTools.GetLength(0);
        tool.m_ToolModelsObj = new GameObject[count];
        tool.m_ToolModelsCenterObj = new GameObject[count];
        tool.m_Highlights = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            string name = kBasicsTools[i, 0];
            var model = BasicsObject(toolModels.transform, name + "Model");
            model.transform.localPosition = new Vector3(i - 2f, 0f, 1f);
            tool.m_ToolModelsObj[i] = model;
            tool.m_Highlights[i] = BasicsObject(model.transform, kBasicsTools[i, 1]).transform;
            tool.m_ToolModelsCenterObj[i] = BasicsObject(toolModels.transform, name + "Center");
            tool.m_ToolModelsCenterObj[i].transform.localScale = Vector3.one * 1.5f;
        }

        // The splash clip plays on the tool models; its events reach the stage through
        // ReceiveAnimationEvent: "start" at its beginning, "end" at its end.
        var splash = toolModels.AddComponent<Animation>();
        toolModels.AddComponent<ReceiveAnimationEvent>();
        splash.clip = new AnimationClip { name = "ToolSplash" };
        splash.clip.AddEvent(new AnimationEvent { time = 0f, functionName = "EventString", stringParameter = "start" });
        splash.clip.AddEvent(new AnimationEvent { time = splash.clip.length, functionName = "EventString", stringParameter = "end" });
        tool.m_ToolSplashAnimation = splash;

        var beaker = Add<SubStageBeakerTheory>("SubStageBeakerTheory", tool.transform);
        var pipet = Add<SubStageDigitalPipetTheory>("SubStageDigitalPipetTheory", tool.transform);
        var scale = Add<SubStageMicroScaleTheory>("SubStageMicroScaleTheory", tool.transform);
        var plate = Add<SubStageHotPlateTheory>("SubStageHotPlateTheory", tool.transform);
        var hood = Add<SubStageFumeHoodTheory>("SubStageFumeHoodTheory", tool.transform);
        tool.m_SubStageBeaker = beaker;
        tool.m_SubStageDigitalPipet = pipet;
        tool.m_SubStageMicroScale = scale;
        tool.m_SubStageHotPlate = plate;
        tool.m_SubStageFumeHood = hood;
        var theoryPanels = new[]
        {
            JoinToolTheory(tool, beaker, "Beaker", beaker.OnClickCloseButton, beaker.VideoPlayButton, beaker.VideoStopButton),
            JoinToolTheory(tool, pipet, "DigitalPipet", pipet.OnClickCloseButton, pipet.VideoPlayButton, pipet.VideoStopButton),
            JoinToolTheory(tool, scale, "MicroScale", scale.OnClickCloseButton, scale.VideoPlayButton, scale.VideoStopButton),
            JoinToolTheory(tool, plate, "HotPlate", plate.OnClickCloseButton, plate.VideoPlayButton, plate.VideoStopButton),
            JoinToolTheory(tool, hood, "FumeHood", hood.OnClickCloseButton, hood.VideoPlayButton, hood.VideoStopButton),
        };
        // A tool's panel hides the other tools' panels; the overview (PROLOGUE) and leaving the stage
        // hide them all.
        var theories = new MonoBehaviour[] { beaker, pipet, scale, plate, hood };
        for (int i = 0; i < theories.Length; i++)
            Set(theories[i], "m_UnUsedObject", System.Array.FindAll(theoryPanels, p => p != theoryPanels[i]));
        var unused = new List<GameObject>(tool.m_UnUsedObject);
        unused.AddRange(theoryPanels);
        tool.m_UnUsedObject = unused.ToArray();
    }

    // A tool's theory panel: its model and centre target, the tool camera, the panel with its close
    // button and video player. Closing keeps the first two used objects (the camera) and hides the panel.
    static GameObject JoinToolTheory(StageTool tool, MonoBehaviour theory, string name, UnityAction close, UnityAction play, UnityAction stop)
    {
        int index = System.Array.FindIndex(tool.m_ToolModelsObj, m => m.name == name + "Model");
        string model = name == "HotPlate" ? "Hotplate" : name;
        Set(theory, "m_" + model + "ModelObj", tool.m_ToolModelsObj[index]);
        Set(theory, "m_" + model + "ModelCenter", tool.m_ToolModelsCenterObj[index].transform);
        var camera = tool.m_ToolModelsCameraObj.GetComponent<Camera>();
        Set(theory, "m_CameraParentObj", camera.transform.parent.gameObject);
        Set(theory, "m_ToolModelsCamera", camera);

        var panel = BasicsObject(theory.transform, name + "TheoryPanel");
        panel.SetActive(false);
        Set(theory, "m_UseObject", new[] { camera.transform.parent.gameObject, camera.gameObject, panel });
        AddButton(name + "CloseButton", close, panel.transform);

        var video = Add<ToolVideoPlayer>(name + "Video", panel.transform);
        var player = video.gameObject.AddComponent<VideoPlayer>();
        player.playOnAwake = false;
        player.clip = new VideoClip { name = name };
        video.gameObject.AddComponent<RawImage>();
        video.m_VideoPlayer = player;
        video.m_PlayButton = AddButton(name + "VideoPlay", play, panel.transform).gameObject;
        video.m_StopButton = AddButton(name + "VideoStop", stop, panel.transform).gameObject;
        Set(theory, "m_VideoPlayer", video);
        return panel;
    }

    // The earlier panel-by-panel walk through the UV-VIS theory (previous/next), with its own panels
    // and models (SceneTable.Panels.cs): the tool panels' controls and the flow move the same tool
    // models, which FindToolModel knows by their names.
    static void AddUVBasicsFlow(Transform root)
    {
        var flow = Add<UVBasicsFlowControl>("UVBasicsFlowControl", root);
        AddFlowModels(flow);
        AddFlowPanels(flow);
        AddButton("BasicsPreButton", flow.PreButtonClick, flow.transform);
        AddButton("BasicsNextButton", flow.NextButtonClick, flow.transform);
    }

    static GameObject BasicsObject(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    // The tool usage stages of the UV-VIS lab, whose storyboards the UV-VIS exercise course tells:
    // each stage has a prologue (a usage screen closed by its close or cancel button) and the hands-on
    // substage, both carried out through their props. The lab parts they drive are found by name in
    // the scene, or made. Called by the scene that holds the lab.
    static void AddUVVISToolUsageStages(CourseScene scene)
    {
        var lab = new ToolLab(scene);
        AddPipetteStage(scene, lab);
        AddMicroScaleStage(scene, lab);
        AddHotPlateStage(scene, lab);
        AddFumeHoodStage(scene, lab);
        AddMassflaskUsageStage(scene, lab);
    }

    // The lab's apparatus groups, which the substages lock and free, and the prologue screen.
    class ToolLab
    {
        public readonly CourseScene Scene;
        public readonly Dictionary<string, GameObject> Groups = new Dictionary<string, GameObject>();
        public readonly GameObject PrologueScreen;

        public ToolLab(CourseScene scene)
        {
            Scene = scene;
            foreach (string name in new[] { "GlasswareGroup01", "GlasswareGroup02", "GlasswareGroup03", "SampleGroup", "DishPipetteGroup", "PipetteGroup" })
                Groups[name] = LabPart(scene, name, scene.Root);
            PrologueScreen = LabPart(scene, "PrologueScreen", scene.Root);
            PrologueScreen.SetActive(false);
        }

        public Transform this[string group] { get { return Groups[group].transform; } }

        // Gives a substage or prologue the groups it names (m_GlasswareGroup01 ... m_PipetteGroup).
        public void Join(MonoBehaviour script)
        {
            foreach (var group in Groups)
                TrySet(script, "m_" + group.Key, group.Value);
        }
    }

    static void TrySet(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null)
            {
                Set(target, field, value);
                return;
            }
    }

    // The scene's object of that name, or a new one under parent.
    static GameObject LabPart(CourseScene scene, string name, Transform parent)
    {
        var found = FindUnder(scene.Root, name);
        return found != null ? found.gameObject : BasicsObject(parent, name);
    }

    static Transform FindUnder(Transform root, string name)
    {
        if (root.name == name)
            return root;
        foreach (Transform child in root)
        {
            var found = FindUnder(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    static T Has<T>(GameObject go) where T : Component
    {
        var component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }

    // A part the substage highlights (its HighlightObj reads the part's Highlighter).
    static GameObject Lit(GameObject part)
    {
        Has<Highlighter>(part).enabled = false;
        return part;
    }

    // A part's child of that name (a liquid, a position mark), made if missing; first is its first child.
    static GameObject PartChild(GameObject part, string name)
    {
        var found = part.transform.Find(name);
        return found != null ? found.gameObject : BasicsObject(part.transform, name);
    }

    static LiquidVolume Liquid(GameObject vessel)
    {
        var liquid = vessel.transform.childCount > 0 ? vessel.transform.GetChild(0).gameObject : BasicsObject(vessel.transform, "Liquid");
        return Has<LiquidVolume>(liquid);
    }

    // The part's sound, with its clip.
    static AudioSource Sound(GameObject part, string clip)
    {
        var source = Has<AudioSource>(part);
        source.playOnAwake = false;
        if (source.clip == null)
            source.clip = new AudioClip { name = clip };
        return source;
    }

    static Spline NewSpline(Transform parent, string name, params string[] anchors)
    {
        var spline = Add<Spline>(name, parent);
        foreach (string anchor in anchors)
            Add<SplineAnchor>(anchor, spline.transform);
        return spline;
    }

    // An animation clip whose events call function with each name at the given times.
    static void AddClip(Animation animation, string clip, string function, params (float time, string name)[] events)
    {
        var c = new AnimationClip { name = clip };
        foreach (var e in events)
            c.AddEvent(new AnimationEvent { time = e.time, functionName = function, stringParameter = e.name });
        animation.AddClip(c, clip);
    }

    // The usage prologue: its props object (named as the storyboards' target) holds the prologue
    // script; its page on the prologue screen holds the title, scrollbar and close and cancel buttons.
    static TProps AddUsagePrologue<TPrologue, TProps>(ToolLab lab, string tool, string propsName, string pageField)
        where TPrologue : MonoBehaviour where TProps : StageProps
    {
        var props = Add<TProps>(propsName, lab.Scene.Root);
        props.PropsName = propsName;
        var prologue = props.gameObject.AddComponent<TPrologue>();
        lab.Join(prologue);
        Set(prologue, "m_PrologueObj", lab.PrologueScreen);
        var page = BasicsObject(lab.PrologueScreen.transform, tool + "UsagePrologue");
        page.SetActive(false);
        Set(prologue, pageField, page);
        Set(prologue, "m_Title", Add<Text>(tool + "PrologueTitle", page.transform));
        Set(prologue, "m_Scrollbar", Add<Scrollbar>(tool + "PrologueScrollbar", page.transform));
        Set(prologue, "m_CloseButton", Add<Button>(tool + "PrologueCloseButton", page.transform));
        Set(prologue, "m_CancelButton", Add<Button>(tool + "PrologueCancelButton", page.transform));
        Wire(prologue);
        return props;
    }

    // The hands-on substage on its props object ("Substage <tool>": SubStagePipette's wheel control
    // finds "Substage Pipette" by that name).
    static TSub AddUsageSubstage<TSub, TProps>(ToolLab lab, string tool, string propsName)
        where TSub : MonoBehaviour where TProps : StageProps
    {
        var sub = Add<TSub>("Substage " + tool, lab.Scene.Root);
        sub.gameObject.AddComponent<TProps>().PropsName = propsName;
        lab.Join(sub);
        return sub;
    }

    static void AddUsageStage<T>(CourseScene scene, string stageName, StageProps prologue, MonoBehaviour usage, string usageField) where T : StoryStage
    {
        var stage = AddBasicsStage<T>(scene, stageName, "Stage" + stageName);
        Set(stage, "m_Props", new[] { prologue, usage.GetComponent<StageProps>() });
        Set(stage, "m_PrologueObj", prologue.gameObject);
        Set(stage, usageField, usage.gameObject);
    }

    static void AddFumeHoodStage(CourseScene scene, ToolLab lab)
    {
        var prologue = AddUsagePrologue<SubStageFumeHoodPrologue, FumeHoodProloqueProps>(lab, "FumeHood", "FumeHoodProloque", "m_FumeHoodUsagePrologue");
        var sub = AddUsageSubstage<SubStageFumeHood, FumeHoodProps>(lab, "FumeHood", "FumeHood");
        var hood = LabPart(scene, "FumeHood1", scene.Root);
        sub.m_Hood1Group = hood;
        // HighlightObj and the switch controls know these parts by name.
        sub.m_Hood1LampSwitch = Lit(LabPart(scene, "FumeHood1_LampSwitch", hood.transform));
        sub.m_Hood1LampOn = LabPart(scene, "FumeHood1_LampOn", hood.transform);
        sub.m_Hood1LampOff = LabPart(scene, "FumeHood1_LampOff", hood.transform);
        sub.m_Hood1BlowerSwitch = Lit(LabPart(scene, "FumeHood1_BlowerSwitch", hood.transform));
        sub.m_FumeHood1_Blower_AudioSource = Sound(sub.m_Hood1BlowerSwitch, "FumeHoodBlower");
        sub.m_Hood1Door = Lit(LabPart(scene, "FumeHood1_Door", hood.transform));
        var sash = PartChild(sub.m_Hood1Door, "FumeHood_Door");
        sub.m_Hood1DoorOpenCloser = Has<FumeHoodDoorOpenCloser>(sash);
        sub.m_Hood1DoorOpenCloser.m_Y = true;
        Wire(sub);
        AddUsageStage<StageFumeHood>(scene, "FumeHood", prologue, sub, "m_FumeHoodObj");
    }

    static void AddHotPlateStage(CourseScene scene, ToolLab lab)
    {
        var prologue = AddUsagePrologue<SubStageHotPlatePrologue, HotPlateProloqueProps>(lab, "HotPlate", "HotPlateProloque", "m_HotPlateUsagePrologue");
        var sub = AddUsageSubstage<SubStageHotPlate, HotPlateProps>(lab, "HotPlate", "HotPlate");
        sub.m_Beaker = Lit(LabPart(scene, "Beaker1000ml_2", lab["GlasswareGroup01"]));
        Liquid(sub.m_Beaker);
        PartChild(sub.m_Beaker, "TongsHandlePosition");
        var plate = LabPart(scene, "HotPlate1", scene.Root);
        sub.m_StagePosition = new[] { LabPart(scene, "HotPlate_BeakerPosition", plate.transform) };
        sub.m_PowerButton = Lit(LabPart(scene, "HotPlate_PowerButton", plate.transform));
        sub.m_HotPlate_PowerButton_AudioSource = Sound(sub.m_PowerButton, "HotPlatePowerButton");
        sub.m_TemperatureDial = Lit(LabPart(scene, "HotPlate_TemperatureDial", plate.transform));
        sub.m_CurrentTemperatureText = Has<Text>(LabPart(scene, "HotPlate_CurrentTemperature", plate.transform)).gameObject;
        sub.m_SettingTemperatureText = Has<Text>(LabPart(scene, "HotPlate_SettingTemperature", plate.transform)).gameObject;
        sub.m_PowderParticle = LabPart(scene, "HotPlate_PowderParticle", sub.m_Beaker.transform);
        Has<ParticleSystem>(sub.m_PowderParticle);
        Has<PowderParticleControll>(sub.m_PowderParticle);
        var tongs = LabPart(scene, "Tongs", lab["DishPipetteGroup"]);
        sub.m_TongsHandleObj = LabPart(scene, "TongsHandle", tongs.transform);
        sub.m_TongsHandleLeftObj = LabPart(scene, "TongsHandleLeft", sub.m_TongsHandleObj.transform);
        sub.m_TongsHandleRightObj = LabPart(scene, "TongsHandleRight", sub.m_TongsHandleObj.transform);
        sub.m_GlovehandsTongsObj = LabPart(scene, "GlovehandsTongs", tongs.transform);
        sub.m_GlovehandsTongsObj.SetActive(false);
        sub.m_BeakerSpline = NewSpline(sub.transform, "BeakerToHotPlateSpline", "StartAnchor", "EndAnchor");
        sub.m_TongsHandleToBeakerSpline = NewSpline(sub.transform, "TongsHandleToBeakerSpline", "StartAnchor", "EndAnchor");
        Wire(sub);
        AddUsageStage<StageHotPlate>(scene, "HotPlate", prologue, sub, "m_HotPlateObj");
    }

    static void AddMicroScaleStage(CourseScene scene, ToolLab lab)
    {
        var prologue = AddUsagePrologue<SubStageMicroScalePrologue, MicroScaleProloqueProps>(lab, "MicroScale", "MicroScaleProloque", "m_MicroScaleUsagePrologue");
        var sub = AddUsageSubstage<SubStageMicroScale, MicroScaleProps>(lab, "MicroScale", "MicroScale");
        sub.m_Dish = Lit(LabPart(scene, "Dish_2", lab["DishPipetteGroup"]));
        PartChild(sub.m_Dish, "Position_Spoon");
        sub.m_Spoon = Lit(LabPart(scene, "Spoon", lab["DishPipetteGroup"]));
        PartChild(sub.m_Spoon, "Wiper_Position");
        sub.m_WiperObj = LabPart(scene, "Wiper", lab["DishPipetteGroup"]);
        sub.m_Sample = LabPart(scene, "Potassium", lab["SampleGroup"]);
        PartChild(sub.m_Sample, "Potassium_Cap");
        PartChild(sub.m_Sample, "Position_SpoonOnSample");
        var scale = LabPart(scene, "MicroScale1", scene.Root);
        sub.m_StagePosition = new[]
        {
            LabPart(scene, "MicroScale_DishPosition", scale.transform),
            LabPart(scene, "MicroScale_SpoonPosition", scale.transform),
            LabPart(scene, "MicroScale_SamplePosition", scale.transform),
        };
        sub.m_ZeroButton = Lit(LabPart(scene, "ZeroButton", scale.transform));
        sub.m_ZeroButton_AudioSource = Sound(sub.m_ZeroButton, "MicroScaleZeroButton");
        sub.m_Scale_Text = Has<Text>(LabPart(scene, "MicroScale_Text", scale.transform));
        sub.m_MicroScale_Door = LabPart(scene, "MicroScale_Door", scale.transform);
        sub.dishSpline = NewSpline(sub.transform, "DishToMicroScaleSpline", "StartAnchor", "EndAnchor");
        sub.spoonSpline = NewSpline(sub.transform, "SpoonSpline", "SpoonAnchor", "TargetAnchor");
        Wire(sub);
        sub.m_PowderParticle = null; // made from Resources when the spoon takes the powder
        AddUsageStage<StageMicroScale>(scene, "MicroScale", prologue, sub, "m_MicroScaleObj");
    }

    static void AddPipetteStage(CourseScene scene, ToolLab lab)
    {
        var prologue = AddUsagePrologue<SubStagePipettePrologue, PipetteProloqueProps>(lab, "Pipette", "PipetteProloque", "m_PipetteUsagePrologue");
        var sub = AddUsageSubstage<SubStagePipette, PipetteProps>(lab, "Pipette", "Pipette");
        // The stand and the holder the pipette moves to over the beakers (its second child).
        sub.m_PipetteParent = LabPart(scene, "PipetteStand", lab["DishPipetteGroup"]);
        var onStand = LabPart(scene, "Pipette20_OnStand", sub.m_PipetteParent.transform);
        LabPart(scene, "PipetteHolder", sub.m_PipetteParent.transform);

        // Pipette20: its first child is the plunger (the volume button); the volume lock, volume text
        // and zoom position are found by name by its volume control.
        var pipette = Lit(LabPart(scene, "Pipette20", onStand.transform));
        var plunger = Lit(PartChild(pipette, "Digital_Pipet_Button1"));
        plunger.transform.SetSiblingIndex(0);
        Has<MeshCollider>(plunger).enabled = false;
        var volumeLock = Lit(PartChild(pipette, "Volume lock1"));
        var volumeText = Has<Text>(PartChild(pipette, "Volume Text"));
        volumeText.text = "20.00";
        PartChild(pipette, "ZoomInPosition");
        sub.m_Pipette = new[] { pipette };
        sub.m_PipetteButton = new[] { plunger };
        sub.m_PipetteLockButton = new[] { volumeLock };
        sub.m_PipetteVolumeText = new[] { volumeText.gameObject };

        // The pipette's moves end in animation events that ReceivePipetteAniEvent hands to the substage.
        var moves = Has<Animation>(pipette);
        Has<ReceivePipetteAniEvent>(pipette).script = sub;
        AddClip(moves, "Pipette20_MoveToTipBox", "AnimationEventString", (1f, "Pipette20MoveToTipBox"));
        AddClip(moves, "Pipette20TipMount", "AnimationEventString", (0.5f, "Pipette20TipMount"), (1f, "Pipette20TipMounted"));
        AddClip(moves, "Pipette20_MoveToSampleBeaker", "AnimationEventString", (1f, "Pipette20MoveToSampleBeaker"));
        AddClip(moves, "Pipette20_MoveToTargetBeaker", "AnimationEventString", (1f, "Pipette20MoveToTargetBeaker"));
        AddClip(moves, "Pipette20_MoveToPipetteStand", "AnimationEventString", (1f, "Pipette20MoveToPipetteStand"));

        var boxes = new[] { "Pipette Yellow Tips Box", "Pipette Blue Tips Box", "Pipette GreenBlue Tips Box" };
        sub.m_PipetteTipsBox = System.Array.ConvertAll(boxes, b => Lit(LabPart(scene, b, lab["DishPipetteGroup"])));
        // The yellow box's rack: its first child holds the tip that mounts (Pipette_Tips), its second the stand.
        var tips = LabPart(scene, "PipetteTipsGroup20", sub.m_PipetteTipsBox[0].transform);
        var rack = PartChild(tips, "PipetteTipsRack");
        Has<Rigidbody>(PartChild(rack, "Pipette_Tips")).isKinematic = true;
        PartChild(tips, "PipetteTipsStand");
        sub.m_PipetteTipsGroup = new[] { tips };

        sub.m_PipetteOnSatndPosition = new[] { onStand };
        sub.m_PipetteOnSamplePosition = new[] { LabPart(scene, "Pipette20_OnSample", sub.m_PipetteParent.transform) };
        sub.m_PipetteOnTargetPosition = new[] { LabPart(scene, "Pipette20_OnTarget", sub.m_PipetteParent.transform) };
        // [0] the sample beaker (Beaker1000ml_4), [1] the target (Beaker1000ml_3).
        sub.m_Beaker1000ml = new[]
        {
            Lit(LabPart(scene, "Beaker1000ml_4", lab["GlasswareGroup01"])),
            Lit(LabPart(scene, "Beaker1000ml_3", lab["GlasswareGroup01"])),
        };
        // Each beaker takes the pipette over to it when pressed (BeakerControl asks "Substage Pipette"),
        // once the substage offers it and gives it a mesh collider (EnableObjectsMeshCollider adds
        // one); until then no collider of its is on.
        foreach (var beaker in sub.m_Beaker1000ml)
        {
            Liquid(beaker);
            Has<BeakerControl>(beaker);
            Has<BoxCollider>(beaker).enabled = false;
        }
        sub.m_StagePosition = new[] { LabPart(scene, "Pipette_SampleBeakerPosition", scene.Root), LabPart(scene, "Pipette_TargetBeakerPosition", scene.Root) };
        sub.m_WasteBasketObj = Lit(LabPart(scene, "WasteBasket", scene.Root));
        PartChild(sub.m_WasteBasketObj, "PipetReadyPosition");
        sub.m_PipetEjectButtonObj = Lit(PartChild(pipette, "Tip Ejector"));

        var warning = LabPart(scene, "PipetteWarningBox", sub.transform);
        warning.SetActive(false);
        sub.m_WarningMessageBoxObj = warning;
        sub.m_MessageTextObj = Add<Text>("PipetteWarningText", warning.transform).gameObject;
        sub.m_MessageButtonObj = Add<Button>("PipetteWarningCloseButton", warning.transform).gameObject;
        sub.m_PipetSpline = NewSpline(sub.transform, "PipetSpline", "StartAnchor", "EndAnchor");
        Wire(sub);
        AddUsageStage<StagePipette>(scene, "Pipette", prologue, sub, "m_PipetteObj");
    }

    static void AddMassflaskUsageStage(CourseScene scene, ToolLab lab)
    {
        var prologue = AddUsagePrologue<SubstageMassflaskUsagePrologue, MassflaskUsagePrologueProps>(lab, "MassflaskUsage", "MassflaskUsagePrologue", "m_BeakerFlaskUsagePrologueObj");
        var sub = AddUsageSubstage<SubstageMassflaskUsage, MassflaskUsageProps>(lab, "MassflaskUsage", "MassflaskUsage");
        sub.m_FlaskObj = Lit(LabPart(scene, "Massflask100ml", lab["GlasswareGroup02"]));
        sub.m_FlaskLiquidVolume = Liquid(sub.m_FlaskObj);
        PartChild(sub.m_FlaskObj, "Spoid_Position");
        // The spoid is the part the layout knows as "Pipette" (it carries the wiper's position).
        sub.m_SpoidObj = Lit(LabPart(scene, "Pipette", lab["GlasswareGroup03"]));
        PartChild(sub.m_SpoidObj, "Wiper_Position");
        sub.m_SpoidEmitterObj = LabPart(scene, "SpoidEmitter", sub.m_SpoidObj.transform);
        sub.m_SpoidEmitterObj.SetActive(false);
        sub.m_BeakerObj = Lit(LabPart(scene, "Beaker1000ml_1", lab["GlasswareGroup01"]));
        sub.m_BeakerLiquidVolume = Liquid(sub.m_BeakerObj);
        PartChild(sub.m_BeakerObj, "Spoid_Position");
        sub.m_WiperObj = LabPart(scene, "Wiper", lab["DishPipetteGroup"]);
        var water = LabPart(scene, "DistilledWater", scene.Root);
        sub.m_DistilledWaterOpenerObj = Lit(LabPart(scene, "DistilledWaterOpener", water.transform));
        sub.m_DistilledWaterEmitterObj = LabPart(scene, "DistilledWaterEmitter", water.transform);
        sub.m_MoveCameraDistilledWaterObj = LabPart(scene, "DistilledWaterLocation", water.transform);
        sub.m_MoveCameraFlaskZoomInObj = LabPart(scene, "FlaskZoomInLocation", sub.transform);
        // The calibration mark's panel closes with the button that ends the zoom-in and the usage.
        sub.m_FlaskCalibrationMarkObj = LabPart(scene, "FlaskCalibrationMark", sub.transform);
        AddButton("FlaskUsageCloseButton", sub.OnClickFlaskUsageCloseButton, sub.m_FlaskCalibrationMarkObj.transform);
        sub.m_FlaskCalibrationMarkObj.SetActive(false);
        sub.m_FlaskToTableSpline = NewSpline(sub.transform, "FlaskToTableSpline", "StartAnchor", "EndAnchor");
        sub.m_SpoidToTableSpline = NewSpline(sub.transform, "SpoidToTableSpline", "StartAnchor", "EndAnchor");
        sub.m_BeakerToTableSpline = NewSpline(sub.transform, "BeakerToTableSpline", "StartAnchor", "EndAnchor");
        sub.m_SpoidToBeakerSpline = NewSpline(sub.transform, "SpoidToBeakerSpline", "StartAnchor", "EndAnchor");
        sub.m_FlaskToDistilledWaterSpline = NewSpline(sub.transform, "FlaskToDistilledWaterSpline", "StartAnchor", "EndAnchor");
        sub.m_SpoidToFlaskSpline = NewSpline(sub.transform, "SpoidToFlaskSpline", "StartAnchor", "EndAnchor");
        Wire(sub);
        AddUsageStage<StageMassflaskUsage>(scene, "MassflaskUsage", prologue, sub, "m_UsageObj");
    }
}
