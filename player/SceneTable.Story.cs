// The player's scene table, story part: the tutorial and the course scenes. Each holds the story
// infrastructure the scene's classes reach (story manager, storyteller, stage director, message boxes,
// toolbar and browsers, camera director, ...), the course's stages (through its hook) and the lab tools.
using System;
using System.Collections.Generic;
using HighlightingSystem;
using LiquidVolumeFX;
using Pixelplacement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class SceneTable
{
    /// <summary>
    /// Each entry maps a scene name, spelled exactly as Host will look it up (the "Excercise"
    /// scenes included), to a closure that builds that scene when asked. Only the three practice
    /// scenes pass a fourth argument, the evaluation type, which is what makes BuildCourseScene add
    /// an evaluator and a GProctor to them.
    /// </summary>
    static partial void RegisterStoryScenes()
    {
        Host.RegisterScene("Tutorial", () => BuildCourseScene("Tutorial", typeof(SceneTutorialControl), AddTutorialStage));
        Host.RegisterScene("TheoryScene", () => BuildCourseScene("TheoryScene", typeof(SceneBasicsControl), s => AddUVVISBasicsStages(s)));
        Host.RegisterScene("ExcerciseScene", () => BuildCourseScene("ExcerciseScene", typeof(SceneExcerciseControl), s => AddUVVISExerciseStages(s)));
        // GEvaluationUVVIS here, GEvaluation for AAS and GEvaluationFTIR for FT-IR: each practice
        // course gets its own evaluation component type.
        Host.RegisterScene("PracticeScene", () => BuildCourseScene("PracticeScene", typeof(ScenePracticeControl), s => AddUVVISPracticeStages(s), typeof(GEvaluationUVVIS)));
        Host.RegisterScene("AASTheoryScene", () => BuildCourseScene("AASTheoryScene", typeof(SceneAASBasicsControl), s => AddAASBasicsStages(s)));
        Host.RegisterScene("AASExcerciseScene", () => BuildCourseScene("AASExcerciseScene", typeof(SceneAASExcerciseControl), s => AddAASExerciseStages(s)));
        Host.RegisterScene("AASPracticeScene", () => BuildCourseScene("AASPracticeScene", typeof(SceneAASPracticeControl), s => AddAASPracticeStages(s), typeof(GEvaluation)));
        Host.RegisterScene("FTIRTheoryScene", () => BuildCourseScene("FTIRTheoryScene", typeof(SceneFTIRBasicsControl), s => AddFTIRBasicsStages(s)));
        Host.RegisterScene("FTIRExcerciseScene", () => BuildCourseScene("FTIRExcerciseScene", typeof(SceneFTIRExcerciseControl), s => AddFTIRExerciseStages(s)));
        Host.RegisterScene("FTIRPracticeScene", () => BuildCourseScene("FTIRPracticeScene", typeof(SceneFTIRPracticeControl), s => AddFTIRPracticeStages(s), typeof(GEvaluationFTIR)));
    }

    // A course scene: the common objects first (a stage builder's Wire finds them), then the course's
    // stages, the lab tools and what the stages' substages need of them, the stage director's lists,
    // and the scene control last, so that its Awake and Start come after those of the objects it
    // drives.
    static void BuildCourseScene(string name, Type control, Action<CourseScene> addStages, Type evaluation = null)
    {
        BuildCommon();
        Add<PelraRixManager>("PelraRixManager");
        Add<GStoryteller>("GStoryteller");
        // The director is kept so that its stage lists can be filled at the end, once addStages
        // has collected the stages and helpers.
        var director = Add<GStageDirector>("GStageDirector");
        // One message box of each of the four types, each on an object named after its type, e.g.
        // "GMessageBoxStory".
        AddMessageBox<GMessageBoxTitle>();
        AddMessageBox<GMessageBoxStory>();
        AddMessageBox<GMessageBoxStoryline>();
        AddMessageBox<GMessageBoxStep>();
        AddCameraDirector();
        AddToolbar();
        AddToolbarControl();
        AddBrowser();
        AddScriptBrowser();
        AddStorylineBrowser();
        AddMainStoryBrowser();
        // The bar is kept because the two full-screen listeners below call its OnFullScreen.
        var bar = AddAuxiliaryBar();
        // FULLSCREEN on the story browser and the toolbar: the aux bar's full screen, entered, or left
        // when already full screen, as its two buttons do.
        Host.AddPersistentListener(UnityEngine.Object.FindObjectOfType<PelraRixBrowser>().m_FullScreenAction, () => bar.OnFullScreen(!Screen.fullScreen));
        // FindObjectOfType finds the browser and toolbar control made by AddBrowser and
        // AddToolbarControl above, so these two lines must stay after those calls; otherwise it
        // returns null and the call throws. Screen.fullScreen is read at click time: windowed
        // gives OnFullScreen(true), full screen gives OnFullScreen(false).
        Host.AddPersistentListener(UnityEngine.Object.FindObjectOfType<PelraRixToolbarControl>().m_FullScreenAction, () => bar.OnFullScreen(!Screen.fullScreen));
        // Null for every scene but the three practice ones, which then get neither an evaluator
        // nor a proctor.
        if (evaluation != null)
        {
            // The evaluation object is named after its type; AddComponent(Type) needs a Component
            // type here.
            new GameObject(evaluation.Name).AddComponent(evaluation);
            Add<GProctor>("GProctor");
        }

        // The CourseScene collects what the stage hooks produce: the stages, their helpers and the
        // JoinLab actions; Root, an object named "Laboratory", is the parent the stages are put
        // under.
        var scene = new CourseScene { Name = name, Root = new GameObject("Laboratory").transform };
        // The hook fills scene.Stages and scene.Helpers in the order the director will get them,
        // and may queue JoinLab actions rather than build lab-dependent parts at once.
        addStages(scene);
        AddLabTools(scene);
        // The queued actions run only after AddLabTools, so they can find and extend what it made;
        // AddTutorialLab, for one, looks up ObjectLocationControl and TableTargetLocationControl.
        foreach (var join in scene.JoinLab)
            join();
        AddCourseUI(scene);

        // The lists become arrays in the order the hook added them; Set assigns each field by its
        // name.
        Set(director, "m_Stages", scene.Stages.ToArray());
        Set(director, "m_StageHelper", scene.Helpers.ToArray());
        // The cast throws InvalidCastException unless the control type derives from MonoBehaviour.
        var sceneControl = (MonoBehaviour)new GameObject(control.Name).AddComponent(control);
        // If no GSceneLoader is in the scene, FindObjectOfType returns null and the loader field
        // is set to null.
        Set(sceneControl, "loader", UnityEngine.Object.FindObjectOfType<GSceneLoader>());
    }

    // A message box: its panel (shown while a message is up) holds the title, the text and the icon.
    static T AddMessageBox<T>() where T : MessageBoxController<T>
    {
        // The constraint T : MessageBoxController<T> gives direct access to the controller's
        // fields; the object's name is the type's name.
        var box = Add<T>(typeof(T).Name);
        box.m_CanvasPanel = Add<CanvasGroup>("Panel", box.transform);
        // The background Image sits on the panel's own object, so the CanvasGroup's alpha also
        // governs it.
        box.m_Backgournd = box.m_CanvasPanel.gameObject.AddComponent<Image>();
        box.m_TitlePanel = new GameObject("TitlePanel");
        box.m_TitlePanel.transform.SetParent(box.m_CanvasPanel.transform, false);
        // Title under TitlePanel, message and IconPanel straight under the panel: hiding
        // TitlePanel or IconPanel leaves the message shown.
        box.m_TitleText = Add<Text>("Title", box.m_TitlePanel.transform);
        box.m_TargetText = Add<Text>("Message", box.m_CanvasPanel.transform);
        box.m_IconPanel = new GameObject("IconPanel");
        box.m_IconPanel.transform.SetParent(box.m_CanvasPanel.transform, false);
        box.m_TargetIcon = Add<Image>("Icon", box.m_IconPanel.transform);
        // Escape is the key that cancels a box.
        box.m_CancelHotkey = KeyCode.Escape;
        return Wire(box);
    }

    // The camera the director moves; its first child is where held objects are carried.
    static void AddCameraDirector()
    {
        // The tag lets Camera.main find this camera; AddTutorialStage relies on that, and it runs
        // later in BuildCourseScene.
        var camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        // Nothing else is parented to the camera first, so HoldPoint is its child 0.
        new GameObject("HoldPoint").transform.SetParent(camera.transform, false);
        Add<GCameraDirector>("GCameraDirector").m_TargetCamera = camera.transform;
    }

    // The story toolbar: the move tool and the distilled water button.
    static void AddToolbar()
    {
        var toolbar = Add<PelraRixToolbar>("PelraRixToolbar");
        // Only these two IDs get a ToolbarButton, each on an object named after its ID.
        foreach (EStoryToolbarID id in new[] { EStoryToolbarID.MOVE_OBJECT, EStoryToolbarID.DISTILLEDWATER_ORIGIN_POSITION })
        {
            var item = Add<ToolbarButton>(id.ToString(), toolbar.transform);
            item.m_ButtonID = id;
            item.m_ControlButton = item.gameObject.AddComponent<Button>();
            item.m_IconImage = item.gameObject.AddComponent<Image>();
            // The cast gives the conditional operator a delegate type, since two method groups
            // have no type of their own; MOVE_OBJECT goes to OnMoveButtonClicked, the other ID to
            // OnButtonClicked.
            Host.AddPersistentListener(item.m_ControlButton.onClick, id == EStoryToolbarID.MOVE_OBJECT ? (UnityAction)item.OnMoveButtonClicked : item.OnButtonClicked);
            // Each item is wired before the toolbar, so the toolbar's Wire finds its items
            // complete.
            Wire(item);
        }
        Wire(toolbar);
    }

    // The camera toolbar: its buttons are made in Awake from the button and drop-down templates, into
    // the normal and the hidden panel.
    static void AddToolbarControl()
    {
        var control = Add<PelraRixToolbarControl>("PelraRixToolbarControl");
        // Index 0 is the normal panel and index 1 the hidden one; the lines below use that order.
        control.m_PanelBase = new[] { Add<PanelShowHider>("NormalPanel", control.transform).transform, Add<PanelShowHider>("HiddenPanel", control.transform).transform };
        // Both panels slide up out of the screen; the hidden one (SHOW_TOOLBAR) starts there.
        foreach (var panel in control.m_PanelBase)
            Slide(panel.GetComponent<PanelShowHider>(), new Vector3(0f, 120f, 0f));
        // PositionToHide must come after Slide, which leaves a panel at its show end; this moves
        // only the hidden panel to its stored hide end.
        control.m_PanelBase[1].GetComponent<PanelShowHider>().PositionToHide();
        var templates = new GameObject("Templates");
        templates.transform.SetParent(control.transform, false);
        // The templates' parent is inactive so the templates themselves never show; only the
        // copies made from them do.
        templates.SetActive(false);
        // Index 0 is the plain button template and index 1 the drop-down template, which alone
        // gets a Dropdown below.
        control.m_ToolbarPrefabs = new[] { ToolTipButton("ToolbarButton", templates.transform), ToolTipButton("ToolbarDropdown", templates.transform) };
        Add<Dropdown>("Dropdown", control.m_ToolbarPrefabs[1].transform);
        // Six entries, sort orders 1 to 6; SHOW_TOOLBAR alone is on the hidden panel, LOCATABLES
        // alone is a drop-down.
        control.m_Toolbar = new[]
        {
            ToolbarEntry(StoryToolbarID.FREEMOVE, "자유이동", ToolbarItemType.BUTTON_ITEM, ToolBarPanelType.NORMAL_STATE, 1),
            ToolbarEntry(StoryToolbarID.LOCATOR, "시점복귀", ToolbarItemType.BUTTON_ITEM, ToolBarPanelType.NORMAL_STATE, 2),
            ToolbarEntry(StoryToolbarID.LOCATABLES, "위치선택", ToolbarItemType.DROPDOWN_ITEM, ToolBarPanelType.NORMAL_STATE, 3),
            ToolbarEntry(StoryToolbarID.FULLSCREEN, "전체화면", ToolbarItemType.BUTTON_ITEM, ToolBarPanelType.NORMAL_STATE, 4),
            ToolbarEntry(StoryToolbarID.HIDE_TOOLBAR, "도구숨기기", ToolbarItemType.BUTTON_ITEM, ToolBarPanelType.NORMAL_STATE, 5),
            ToolbarEntry(StoryToolbarID.SHOW_TOOLBAR, "도구보이기", ToolbarItemType.BUTTON_ITEM, ToolBarPanelType.HIDED_STATE, 6),
        };
    }

    /// <summary>
    /// A template button: its own Button calls its OnButtonClicked, with an Image for the icon; it
    /// returns the object, which is what m_ToolbarPrefabs holds.
    /// </summary>
    static GameObject ToolTipButton(string name, Transform parent)
    {
        var button = Add<ToolTipButtonControl>(name, parent);
        button.m_ControlButton = button.gameObject.AddComponent<Button>();
        button.m_Icon = button.gameObject.AddComponent<Image>();
        Host.AddPersistentListener(button.m_ControlButton.onClick, button.OnButtonClicked);
        return Wire(button).gameObject;
    }

    static StoryToolbarButton ToolbarEntry(StoryToolbarID id, string tip, ToolbarItemType type, ToolBarPanelType panel, int order)
    {
        // SpriteObject gets an empty array, not null.
        return new StoryToolbarButton { ActionID = id, ToolTip = tip, ItemType = type, PanelType = panel, SortOrder = order, SpriteObject = new Sprite[0] };
    }

    // The story browser bar: its buttons report to PelraRixBrowser.OnClickButton.
    static void AddBrowser()
    {
        var browser = Add<PelraRixBrowser>("PelraRixBrowser");
        // Ten IDs; Array.ConvertAll keeps their order, so m_Controls[i] is the button for ids[i].
        var ids = new[] { StoryBrowserID.HIDE, StoryBrowserID.SHOW, StoryBrowserID.INDEX, StoryBrowserID.SCRIPT, StoryBrowserID.REPLAY,
            StoryBrowserID.PLAY, StoryBrowserID.STOP, StoryBrowserID.PREVIOUS, StoryBrowserID.NEXT, StoryBrowserID.FULLSCREEN };
        browser.m_Controls = Array.ConvertAll(ids, id => BrowserButton(id, browser.transform, browser.OnClickButton));
        // The browser's slider hides 120 units down, so only its Y axis is flagged.
        browser.m_Slider = Slide(Add<PanelShowHider>("Slider", browser.transform), new Vector3(0f, -120f, 0f));
    }

    // A sliding panel's two ends, stored as its context menus store them: the panel placed at the
    // hide end (offset along x or y, the axes it moves) and at the show end, where it stays.
    static PanelShowHider Slide(PanelShowHider slider, Vector3 hideOffset)
    {
        // Only the axes with a nonzero offset are flagged: (0, 120, 0) gives m_X false and m_Y
        // true, (-400, 0, 0) gives m_X true and m_Y false.
        slider.m_X = hideOffset.x != 0f;
        slider.m_Y = hideOffset.y != 0f;
        // Trace for a panel at (0, 0, 0) with offset (0, 120, 0): it is moved to (0, 120, 0), that
        // is stored as the hide end, then it goes back to (0, 0, 0), stored as the show end.
        var show = slider.transform.localPosition;
        slider.transform.localPosition = show + hideOffset;
        slider.UpdateHidePostion();
        slider.transform.localPosition = show;
        slider.UpdateShowPostion();
        return slider;
    }

    /// <summary>
    /// Every button calls its own OnButtonClicked; when onClicked is given, the button's
    /// m_OnClicked event, which carries the button's ID, also reports to it.
    /// </summary>
    static ToolbarButtonControl BrowserButton(StoryBrowserID id, Transform parent, UnityAction<StoryBrowserID> onClicked)
    {
        var control = Add<ToolbarButtonControl>(id.ToString(), parent);
        control.m_ButtonID = id;
        control.m_ControlButton = control.gameObject.AddComponent<Button>();
        Host.AddPersistentListener(control.m_ControlButton.onClick, control.OnButtonClicked);
        if (onClicked != null)
            Host.AddPersistentListener(control.m_OnClicked, onClicked);
        return Wire(control);
    }

    // The script panel: the outline's script and its own replay, previous and next buttons.
    static void AddScriptBrowser()
    {
        var script = Add<PelraRixScriptBrowser>("PelraRixScriptBrowser");
        // These buttons pass no onClicked, so they do not report to PelraRixBrowser; the lines
        // below route their clicks to the script browser instead.
        script.m_ReplayStoryButton = BrowserButton(StoryBrowserID.REPLAY, script.transform, null);
        script.m_PreviousStoryButton = BrowserButton(StoryBrowserID.PREVIOUS, script.transform, null);
        script.m_NextStoryButton = BrowserButton(StoryBrowserID.NEXT, script.transform, null);
        script.m_PlayStoryButton = BrowserButton(StoryBrowserID.PLAY, script.transform, null);
        script.m_StopStoryButton = BrowserButton(StoryBrowserID.STOP, script.transform, null);
        // Replay, previous and next each call the script browser's handler as well as the button's
        // own OnButtonClicked.
        Host.AddPersistentListener(script.m_ReplayStoryButton.m_ControlButton.onClick, script.OnReplayStory);
        Host.AddPersistentListener(script.m_PreviousStoryButton.m_ControlButton.onClick, script.OnPreviousStory);
        Host.AddPersistentListener(script.m_NextStoryButton.m_ControlButton.onClick, script.OnNextStory);
        var panel = Add<PanelShowHiderControl>("PanelControl", script.transform);
        panel.m_ShowButton = AddButton("ShowScript", panel.OnShow, panel.transform).transform;
        panel.m_HideButton = AddButton("HideScript", panel.OnHide, panel.transform).transform;
        // The show and hide buttons go through PanelShowHiderControl, whose m_OnShow and m_OnHide
        // events then call the script browser.
        Host.AddPersistentListener(panel.m_OnShow, script.OnShow);
        Host.AddPersistentListener(panel.m_OnHide, script.OnHide);
        script.m_PanelControl = panel;
        Wire(script);
    }

    // The storyline index: titles of the stories and their sub-stories, made from two templates.
    static void AddStorylineBrowser()
    {
        var browser = Add<GStorylineBrowser>("GStorylineBrowser");
        // The storyline browser slides 400 units left to hide, so only its X axis is flagged; its
        // show and hide ends call the browser's OnSHow and OnHide.
        var slider = Slide(browser.gameObject.AddComponent<PanelShowHider>(), new Vector3(-400f, 0f, 0f));
        Host.AddPersistentListener(slider.m_OnShow, browser.OnSHow);
        Host.AddPersistentListener(slider.m_OnHide, browser.OnHide);
        browser.m_StoryTitle = Add<TextAlphaAnimator>("StoryTitle", browser.transform);
        browser.m_StoryTitle.TargetText = browser.m_StoryTitle.gameObject.AddComponent<Text>();
        var list = browser.m_StorylineList = Add<StoryLineListControl>("StorylineList", browser.transform);
        var templates = new GameObject("Templates");
        templates.transform.SetParent(browser.transform, false);
        templates.SetActive(false);
        // The story title template can open its sub-stories; the sub-story template gets no open
        // or close buttons.
        list.StoryLineTitlePrefab = StorylineTitle("StoryTitleTemplate", templates.transform, true);
        list.SubStoryLineTitlePrefab = StorylineTitle("SubStoryTitleTemplate", templates.transform, false);
    }

    static GameObject StorylineTitle(string name, Transform parent, bool opens)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.AddComponent<RectTransform>();
        var title = go.AddComponent<StoryLineTitleControl>();
        // The whole title is a button: a click anywhere on it calls OnStorySelectedButton.
        Host.AddPersistentListener(go.AddComponent<Button>().onClick, title.OnStorySelectedButton);
        go.AddComponent<Image>();
        Add<Text>("Text", go.transform);
        // Only a title made with opens true gets the Open and Close buttons, wired to OpenChild
        // and CloseChild.
        if (opens)
        {
            title.OpenSubButton = AddButton("Open", title.OpenChild, go.transform).gameObject;
            title.CloseSubButton = AddButton("Close", title.CloseChild, go.transform).gameObject;
        }
        return go;
    }

    // The main story browser: the main story's title and the previous/next arrows.
    static void AddMainStoryBrowser()
    {
        var browser = Add<GMainStoryBrowser>("GMainStoryBrowser");
        // Two titles, main story and story, each a TextAlphaAnimator driving a Text on its own
        // object.
        browser.MainStoryTitle = Add<TextAlphaAnimator>("MainStoryTitle", browser.transform);
        browser.StoryTitle = Add<TextAlphaAnimator>("StoryTitle", browser.transform);
        foreach (var title in new[] { browser.MainStoryTitle, browser.StoryTitle })
            title.TargetText = title.gameObject.AddComponent<Text>();
        browser.PrevMainStoryIndicator = AddButton("PreviousStory", browser.OnPreious, browser.transform);
        browser.NextMainStoryIndicator = AddButton("NextStory", browser.OnNext, browser.transform);
        foreach (var arrow in new[] { browser.PrevMainStoryIndicator, browser.NextMainStoryIndicator })
            arrow.gameObject.AddComponent<Image>();
        // The blinker sits on the next arrow only; its m_TargetImage is the Image added in the
        // loop above, so that loop must come first or GetComponent returns null.
        var blinker = browser.NextMainStoryIndicator.gameObject.AddComponent<ImageBlinker>();
        blinker.m_BlinkerName = "NEXT_STORY";
        blinker.m_RefButton = browser.NextMainStoryIndicator;
        blinker.m_TargetImage = browser.NextMainStoryIndicator.GetComponent<Image>();
        Wire(browser);
    }

    // The tutorial's stage (the Tutorial scene's hook): the guide panels and the substages of the
    // content guide, each with the props the storyboards command by name.
    static void AddTutorialStage(CourseScene scene)
    {
        // Deferred: BuildCourseScene runs this only after AddLabTools.
        scene.JoinLab.Add(() => AddTutorialLab(scene));
        // The stage sits under the Laboratory root.
        var stage = Add<StageTutorial>("StageTutorial", scene.Root);
        stage.m_StageName = "Tutorial";
        stage.m_ScreenGuide = TutorialPanels("ScreenGuide", stage.transform, "Intro", "MainScreen", "MenuScreen", "CourseScreen", "Basic", "Exercise", "Practice");
        stage.m_ScreenComponent = TutorialPanels("ScreenComponent", stage.transform, "ScreenComponent", "MainTitle", "CourseProgress", "ContentHelper",
            "CourseTitle", "CourseContent", "ScriptPanel", "AuxiliaryToolbar", "MessageBox");
        stage.m_MoveAssist = Add<FreeMoveAssistant>("MoveAssist", stage.transform);
        // Camera.main finds the "Main Camera" tagged in AddCameraDirector, which runs before the
        // stage hooks.
        stage.m_MoveAssist.m_Target = Camera.main.transform;
        stage.m_AuxiliaryToobarScript = TutorialSubstage<SubstageAuxiliaryToolbar, SubstageAuxiliaryToolbarProps>(stage);
        stage.m_ClickNClickScript = TutorialSubstage<SubstageClickNClick, SubstageClickNClickProps>(stage);
        stage.m_UsePipetScript = TutorialSubstage<SubstageUsePipet, SubstageUsePipetProps>(stage);
        stage.m_UseSpoidScript = TutorialSubstage<SubstageUseSpoid, SubstageUseSpoidProps>(stage);
        stage.m_UseDistilledWaterScript = TutorialSubstage<SubstageUseDistilledWater, SubstageUseDistilledWaterProps>(stage);
        stage.m_UseHotPlateScript = TutorialSubstage<SubstageUseHotPlate, SubstageUseHotPlateProps>(stage);
        // The true argument includes inactive children, so props under hidden objects are gathered
        // too, among them the props TutorialSubstage adds to each substage.
        Set(stage, "m_Props", stage.GetComponentsInChildren<StageProps>(true));
        Wire(stage);
        // Added last, after Wire, so the director gets a finished stage.
        scene.Stages.Add(stage);
    }

    // A panel selector and its named panels.
    static PanelSelector TutorialPanels(string name, Transform parent, params string[] panels)
    {
        // Each named panel is a bare child object, in the order given.
        var selector = Add<PanelSelector>(name, parent);
        foreach (var panel in panels)
            new GameObject(panel).transform.SetParent(selector.transform, false);
        return selector;
    }

    // A substage and its props, named as the storyboards name the props.
    static T TutorialSubstage<T, TProps>(StageTutorial stage) where T : MonoBehaviour where TProps : StageProps
    {
        var substage = Add<T>(typeof(T).Name, stage.transform);
        // The props take the substage's type name, e.g. "SubstageUsePipet".
        substage.gameObject.AddComponent<TProps>().PropsName = typeof(T).Name;
        return substage;
    }

    // The tutorial's lab, joined after the lab tools: each lesson's tools under its substage, named as
    // the substages compare them, with the marks and liquids they look for; the table and fume hood
    // slots the lessons put their tools on, added to the lab tools' slot lists; and a click handler
    // on every slot, which the tutorial's lessons answer.
    static void AddTutorialLab(CourseScene scene)
    {
        // This finds the StageTutorial AddTutorialStage made under the Laboratory root.
        var stage = UnityEngine.Object.FindObjectOfType<StageTutorial>();
        var lab = scene.Root.gameObject;
        // Table3 holds the table tools and the extra slots added at the end.
        var table = new GameObject("Table3").transform;
        table.SetParent(scene.Root, false);
        // A tool is an object with a disabled Highlighter and one child per mark: "Liquid" gets a
        // LiquidVolume, "EnterObject" and "UseSolution" get an empty child "None", and any other
        // mark stays bare. Tool(at, "WasteBasket", "EnterObject", "PipetReadyPosition",
        // "PipetPosition") gives WasteBasket with three children, the first holding "None".
        GameObject Tool(Transform parent, string name, params string[] marks)
        {
            var tool = new GameObject(name);
            tool.transform.SetParent(parent, false);
            tool.AddComponent<Highlighter>().enabled = false;
            foreach (var mark in marks)
            {
                var child = new GameObject(mark);
                child.transform.SetParent(tool.transform, false);
                if (mark == "Liquid")
                    child.AddComponent<LiquidVolume>();
                else if (mark == "EnterObject" || mark == "UseSolution")
                    new GameObject("None").transform.SetParent(child.transform, false);
            }
            return tool;
        }
        // Each field is named with its "m_" prefix, which Substring(2) cuts off for the object
        // name: "m_defaultSpline" makes a spline object "defaultSpline" with StartAnchor and
        // EndAnchor children, assigned to that field.
        void Paths(MonoBehaviour substage, params string[] fields)
        {
            foreach (var field in fields)
            {
                var spline = Add<Spline>(field.Substring(2), substage.transform);
                Add<SplineAnchor>("StartAnchor", spline.transform);
                Add<SplineAnchor>("EndAnchor", spline.transform);
                Set(substage, field, spline);
            }
        }
        // A liquid stream: LiquidFlow on its Obi emitter and particle renderer, off until poured.
        GameObject Stream(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.AddComponent<Obi.ObiEmitter>();
            go.AddComponent<Obi.ObiParticleRenderer>();
            go.AddComponent<LiquidFlow>();
            go.SetActive(false);
            return go;
        }
        // The warning box starts hidden; its text and OK button are assigned to the substage's
        // fields by name.
        void Warning(MonoBehaviour substage)
        {
            var box = new GameObject("WarningMessageBox");
            box.transform.SetParent(substage.transform, false);
            box.SetActive(false);
            Set(substage, "m_WarningMessageBoxObj", box);
            Set(substage, "m_MessageText", Add<Text>("Message", box.transform));
            Set(substage, "m_WarningMessageOKButton", Add<Button>("OK", box.transform));
        }

        var toolbar = stage.m_AuxiliaryToobarScript;
        toolbar.m_Flask01mlObj = Tool(table, "F.T3.100_01");
        toolbar.m_LaboratoryObj = lab;
        Paths(toolbar, "m_defaultSpline", "m_ObjectToCameraSpline");

        var click = stage.m_ClickNClickScript;
        // The toolbar lesson's flask is reused here, not made twice.
        click.m_Flask01mlObj = toolbar.m_Flask01mlObj;
        click.m_FlaskBlankObj = Tool(table, "F.T3.100_blank");
        click.m_Flask05mlObj = Tool(table, "F.T3.100_05");
        click.m_Flask1mlObj = Tool(table, "F.T3.100_1");
        click.m_ZincObj = Tool(table, "Zinc");
        click.m_DistilledWaterObj = Tool(table, "DistilledWater");
        click.m_LaboratoryObj = lab;
        Paths(click, "m_defaultSpline", "m_ObjectToCameraSpline");

        var pipet = stage.m_UsePipetScript;
        var at = pipet.transform;
        pipet.m_Pipet1000Obj = Tool(at, "Pipette1000");
        // The volume control finds the plunger and the volume text by these names.
        pipet.m_Pipet1000VolumeButtonObj = Tool(pipet.m_Pipet1000Obj.transform, "Digital_Pipet_Button");
        pipet.m_Pipet1000EjectButtonObj = Tool(pipet.m_Pipet1000Obj.transform, "EjectButton");
        pipet.m_Pipet1000VolumeText = Add<Text>("Volume Text", pipet.m_Pipet1000Obj.transform);
        // The volume text starts at "1000.0".
        pipet.m_Pipet1000VolumeText.text = "1000.0";
        pipet.m_PipetTipBlueContainerObj = Tool(at, "Pipette Blue Tips Box", "PipetReadyPosition", "TipMountPosition");
        pipet.m_PipetTipsBlueObj = new GameObject("Pipette Blue Tips");
        pipet.m_PipetTipsBlueObj.transform.SetParent(pipet.m_PipetTipBlueContainerObj.transform, false);
        // Three tips, each with a Rigidbody and all named "Pipette_Tips".
        for (int i = 0; i < 3; i++)
            Add<Rigidbody>("Pipette_Tips", pipet.m_PipetTipsBlueObj.transform);
        pipet.m_WasteBasketObj = Tool(at, "WasteBasket", "EnterObject", "PipetReadyPosition", "PipetPosition");
        pipet.m_DistilledWaterBeakerObj = Tool(at, "DistilledWaterBeaker", "Liquid", "EnterObject", "PipetReadyPosition", "PipetPosition");
        pipet.m_BlankBeakerObj = Tool(at, "BlankBeaker", "Liquid", "EnterObject", "PipetReadyPosition", "PipetPosition");
        // Both beakers start hidden, as do the spoid lesson's tools below.
        pipet.m_DistilledWaterBeakerObj.SetActive(false);
        pipet.m_BlankBeakerObj.SetActive(false);
        Warning(pipet);
        // Four paths: the default, object to camera, tip mount and pipet.
        Paths(pipet, "m_defaultSpline", "m_ObjectToCameraSpline", "m_TipMountSpline", "m_PipetSpline");

        var spoid = stage.m_UseSpoidScript;
        at = spoid.transform;
        spoid.m_SpoidObj = Tool(at, "DistilledWater_Spoid", "Liquid", "UseSolution", "Wiper_Position");
        spoid.m_DistilledWaterSpoidEmitterObj = Stream(at, "SpoidEmitter");
        spoid.m_DistilledWaterBeakerObj = Tool(at, "DistilledWaterBeaker", "Liquid", "EnterObject", "SpoidPosition");
        spoid.m_BlankBeakerObj = Tool(at, "BlankBeaker", "Liquid", "EnterObject", "SpoidPosition");
        // The volume panel: its field reports each change of the typed volume.
        spoid.m_VolumeSetPanelObj = new GameObject("VolumeSetPanel");
        spoid.m_VolumeSetPanelObj.transform.SetParent(at, false);
        spoid.m_VolumeValueInputField = Add<InputField>("VolumeValueInputField", spoid.m_VolumeSetPanelObj.transform);
        Add<Text>("Text", spoid.m_VolumeValueInputField.transform);
        // Set before the listener is added, so this first value is not reported to
        // OnSpoidValueUpdate.
        spoid.m_VolumeValueInputField.text = "5";
        // The typed string is dropped; OnSpoidValueUpdate is only told that the value changed.
        Host.AddPersistentListener(spoid.m_VolumeValueInputField.onValueChanged, _ => spoid.OnSpoidValueUpdate());
        spoid.m_VolumeSetPanelMarkTagetObj = Add<Image>("VolumeSetPanelMark", spoid.m_VolumeSetPanelObj.transform).gameObject;
        spoid.m_VolumeSetPanelMarkTagetObj.SetActive(false);
        // Its plus and minus buttons step the volume while pressed (SceneTable.Panels.cs).
        var volume = spoid.m_VolumeSetPanelObj.AddComponent<VolumePanelControl>();
        volume.Display = spoid.m_VolumeValueInputField;
        AddStepButtons(spoid.m_VolumeSetPanelObj.transform, "Volume", volume.OnPointerDown, volume.OnPointerUp);
        // The panel is hidden only after its field, mark, control and step buttons are in place.
        spoid.m_VolumeSetPanelObj.SetActive(false);
        spoid.m_WiperObj = Tool(at, "Wiper");
        foreach (var tool in new[] { spoid.m_SpoidObj, spoid.m_DistilledWaterBeakerObj, spoid.m_BlankBeakerObj, spoid.m_WiperObj })
            tool.SetActive(false);
        Warning(spoid);
        Paths(spoid, "m_defaultSpline", "m_SpoidToBeakerSpline");

        var water = stage.m_UseDistilledWaterScript;
        at = water.transform;
        water.m_FlaskObj = Tool(at, "DistilledWater_Flask", "Liquid", "EnterObject", "DistilledWaterPosition");
        water.m_DistilledwaterBottleObj = Tool(at, "DistilledWaterBottle");
        water.m_DistilledWaterEmitterObj = Stream(at, "DistilledWaterEmitter");
        water.m_FlaskObj.SetActive(false);
        water.m_DistilledwaterBottleObj.SetActive(false);
        Warning(water);
        Paths(water, "m_defaultSpline", "m_DistilledWaterToFunnelGlassSpline");

        var plate = stage.m_UseHotPlateScript;
        at = plate.transform;
        plate.m_BeakerObj = Tool(at, "DistilledWaterBeaker", "Liquid", "TongsHandlePosition");
        plate.m_HotplatePowerButtonObj = Tool(at, "HotPlate_PowerButton");
        plate.m_HotPlateTemperatureDialObj = Tool(at, "HotPlate_TemperatureDial");
        // The dial carries the HotPlateTemperatureControl.
        plate.m_HotPlateTemperatureDialObj.AddComponent<HotPlateTemperatureControl>();
        plate.m_TongsHandleObj = Tool(at, "TongsHandle");
        plate.m_BeakerObj.SetActive(false);
        // An empty list, not null.
        plate.m_HideObjectList = new List<GameObject>();
        Warning(plate);
        Paths(plate, "m_defaultSpline", "m_TongsHandleToBeakerSpline", "m_BeakerToHotPlateSpline");

        // Each substage is wired only after all of its fields above are set.
        foreach (var substage in new MonoBehaviour[] { toolbar, click, pipet, spoid, water, plate })
            Wire(substage);

        var objects = UnityEngine.Object.FindObjectOfType<ObjectLocationControl>();
        var targets = UnityEngine.Object.FindObjectOfType<TableTargetLocationControl>();
        // A copy of the existing slots, extended here and written back at the end.
        var slots = new List<GameObject>(targets.m_LocationList);
        foreach (var name in new[] { "AAS_T3.Table_Dummy_03", "AAS_T3.Table_Dummy_05", "FumeHood1 Target Pos03" })
        {
            // Each extra slot is a tool under Table3 with a disabled MeshCollider; it joins the
            // slot list and ObjectLocationControl's object list.
            var slot = Tool(table, name);
            slot.AddComponent<MeshCollider>().enabled = false;
            slots.Add(slot);
            objects.m_ObjectList.Add(slot);
        }
        // The fume hood's hot plate slots (79-82), which the lesson offers and tells by their name.
        for (int i = 79; i < 83; i++)
            slots[i].name = "FumeHood1 Hotplate Target Pos" + (i - 78).ToString("00");
        // Written back, the location list also holds the three new slots.
        targets.m_LocationList = slots.ToArray();
        // Every slot, old and new, gets a MovePositionClickControl.
        foreach (var slot in slots)
            slot.AddComponent<MovePositionClickControl>();
    }
}
