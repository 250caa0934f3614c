// The player's scene table, menus part: the instrument menu scenes (the three courses of an instrument)
// and the course summary scenes (the catalog of a course's main stories on a cover flow), each with the
// auxiliary bar and its catalog layer (every course's main stories, by instrument tab).
using NAsoft_EasyFlow;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    static readonly string[] kInstruments = { "UV-VIS", "FT-IR", "AAS" };

    // The courses of each instrument, in the order of CatalogTabControl's tabs.
    static readonly StoryType[][] kCourses =
    {
        new[] { StoryType.BASICS, StoryType.EXERCISE, StoryType.PRACTICE },
        new[] { StoryType.FTIR_BASICS, StoryType.FTIR_EXERCISE, StoryType.FTIR_PRACTICE },
        new[] { StoryType.AAS_BASICS, StoryType.AAS_EXERCISE, StoryType.AAS_PRACTICE },
    };

    static partial void RegisterMenus()
    {
        Host.RegisterScene("UV-VIS Menu Scene", () => BuildMenu(0));
        Host.RegisterScene("FT-IR Menu Scene", () => BuildMenu(1));
        Host.RegisterScene("AAS Menu Scene", () => BuildMenu(2));
        Host.RegisterScene("CourseSummary", BuildSummary);
        Host.RegisterScene("AASCourseSummary", BuildSummary);
        Host.RegisterScene("FTIRCourseSummary", BuildSummary);
    }

    // An instrument's menu: its three course buttons (SceneHomeControl) and the toolbar.
    static void BuildMenu(int instrument)
    {
        BuildCommon();
        Add<PelraRixManager>("PelraRixManager");
        var home = Add<SceneHomeControl>("SceneHomeControl");
        string name = kInstruments[instrument];
        switch (instrument)
        {
            case 0:
                AddButton(name + " Basics", home.OnMainMenuBasics);
                AddButton(name + " Exercise", home.OnMainMenuExercise);
                AddButton(name + " Practice", home.OnMainMenuPractice);
                break;
            case 1:
                AddButton(name + " Basics", home.OnMainMenuFTIRBasics);
                AddButton(name + " Exercise", home.OnMainMenuFTIRExercise);
                AddButton(name + " Practice", home.OnMainMenuFTIRPractice);
                break;
            default:
                AddButton(name + " Basics", home.OnMainMenuAASBasics);
                AddButton(name + " Exercise", home.OnMainMenuAASExercise);
                AddButton(name + " Practice", home.OnMainMenuAASPractice);
                break;
        }
        AddAuxiliaryBar();
    }

    // A course summary: the course named by STransitionManager's story type (SceneCatalogControl hands
    // it to PelraRixManager, which must wake first), its main stories as covers of the flow, the
    // focused one's synopsis, and the buttons of the flow.
    static void BuildSummary()
    {
        BuildCommon();
        Add<PelraRixManager>("PelraRixManager");
        Add<SceneCatalogControl>("SceneCatalogControl");
        Add<CatalogTitleSetter>("CourseTitle").gameObject.AddComponent<Text>();
        var description = Add<DescriptionTextEffect>("Description");
        description.TargetText = description.gameObject.AddComponent<Text>();
        description.EffectTarget = description.gameObject.AddComponent<CanvasGroup>();

        var catalog = Add<CatalogFlowControl>("CatalogFlow");
        var t = catalog.transform;
        catalog.gameObject.AddComponent<EasyFlow_UGUI>();
        catalog.gameObject.AddComponent<Drag_onScreen>();
        catalog.viewportPanel = catalog.gameObject.AddComponent<RectTransform>();
        catalog.m_AudioSource = catalog.gameObject.AddComponent<AudioSource>();
        catalog.flowCamera = Add<Camera>("FlowCamera");
        catalog.prevButton = AddButton("PrevButton", catalog.OnPrevious, t).gameObject;
        catalog.nextButton = AddButton("NextButton", catalog.OnNext, t).gameObject;
        AddButton("StartButton", catalog.OnStartCurrent, t);
        AddButton("StartFirstButton", catalog.OnStartFirst, t);
        AddLayoutTrigger(catalog);

        // The hover and click sounds the covers' UXHover play.
        Wire(Add<GUXEffect>("GUXEffect"));

        // The card put on each cover: a template left inactive, shown once its story is set.
        var frame = Add<CatalogCoverFrameEffect>("ArticleFrame", t);
        frame.TargetText = Add<Text>("Title", frame.transform);
        frame.EffectTarget = Add<CanvasGroup>("Highlight", frame.transform);
        frame.EffectTargetNormal = Add<CanvasGroup>("Normal", frame.transform);
        frame.gameObject.SetActive(false);
        catalog.ArticleFrame = frame.gameObject;

        AddAuxiliaryBar();
    }

    // The auxiliary bar (AuxiliaryControl: home, tutorial, catalog, settings, full screen, exit), the
    // confirm popup its buttons and the catalogs ask through, and its catalog layer, which reads the
    // scene's PelraRixManager.
    static AuxiliaryControl AddAuxiliaryBar()
    {
        var popup = Add<UserConfirmPopupControl>("UserConfirmPopupControl");
        popup.confirmPanel = new GameObject("ConfirmPanel");
        popup.confirmPanel.transform.SetParent(popup.transform, false);
        popup.confirmPanel.SetActive(false);
        popup.confirmText = Add<Text>("ConfirmText", popup.confirmPanel.transform);
        popup.focusButton = AddButton("OK", popup.OnOk, popup.confirmPanel.transform);
        AddButton("Cancel", popup.OnCancel, popup.confirmPanel.transform);
        popup.audioSource = popup.gameObject.AddComponent<AudioSource>();

        var bar = Add<AuxiliaryControl>("AuxiliaryControl");
        var t = bar.transform;
        bar.Back = AddButton("Back", bar.OnBack, t).gameObject;
        bar.Home = AddButton("Home", bar.OnHome, t).gameObject;
        bar.Tutorial = AddButton("Tutorial", bar.OnTutorial, t).gameObject;
        bar.Catalog = AddButton("Catalog", bar.OnCatalog, t).gameObject;
        bar.Settings = AddButton("Settings", bar.OnSettings, t).gameObject;
        bar.EnterFullScreen = AddButton("EnterFullScreen", () => bar.OnFullScreen(true), t).gameObject;
        bar.ExitFullScreen = AddButton("ExitFullScreen", () => bar.OnFullScreen(false), t).gameObject;
        bar.Exit = AddButton("Exit", bar.OnExit, t).gameObject;
        bar.CatalogLayer = AddCatalogLayer(t);
        bar.SettingsLayer = new GameObject("SettingsLayer");
        bar.SettingsLayer.transform.SetParent(t, false);
        bar.SettingsLayer.SetActive(false);
        AddSettings(bar.SettingsLayer);
        return Wire(bar);
    }

    // The catalog layer, closed at first: the active course's progress (a slider, 0 to 100), and a tab
    // an instrument, whose panel lists its courses' main stories (a CatalogStoryControl a course, named
    // after the story: UV-VIS_Basics ...).
    static GameObject AddCatalogLayer(Transform parent)
    {
        var tabs = Add<CatalogTabControl>("CatalogLayer", parent);
        tabs.gameObject.SetActive(false);
        tabs.m_Normal = new Sprite();
        tabs.m_Selected = new Sprite();
        var progress = Add<CourseProgressUpdater>("CourseProgress", tabs.transform);
        progress.m_ConnectedSlider = progress.gameObject.AddComponent<Slider>();
        progress.m_ConnectedSlider.maxValue = 100f;
        AddProgressPercent(progress.m_ConnectedSlider);
        var buttonPrefab = Resources.Load<GameObject>("Prefabs/MainStoryButton");
        tabs.m_TabObjects = new TabObject[kInstruments.Length];
        for (int i = 0; i < kInstruments.Length; i++)
        {
            int index = i;
            var tab = AddButton(kInstruments[i] + " Tab", () => tabs.OnSelectTab(index), tabs.transform);
            var panel = new GameObject(kInstruments[i] + " Panel");
            panel.transform.SetParent(tabs.transform, false);
            foreach (var course in kCourses[i])
            {
                var list = Add<CatalogStoryControl>(PelraRixManager.StoryName(course), panel.transform);
                list.mStoryType = course;
                list.mContentStoryNameTarget = Add<Text>("Title", list.transform);
                list.mScrollViewContent = new GameObject("Content");
                list.mScrollViewContent.transform.SetParent(list.transform, false);
                list.mMainStoryButtonPrefab = buttonPrefab;
            }
            tabs.m_TabObjects[i] = new TabObject
            {
                m_Name = kInstruments[i],
                m_TargetImage = tab.gameObject.AddComponent<Image>(),
                m_Panel = panel,
            };
        }
        return tabs.gameObject;
    }
}
