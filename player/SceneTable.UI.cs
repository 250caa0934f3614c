// The player's scene table, UI part: the start scene's loading manager and its tutorial check, the
// course progress in percent, the cover flow's layout trigger, and in the course scenes the story
// toolbar's panels and tooltips, the camera mode toggles, the right panel over the lab's warnings,
// the tutorial's start and screen guide panels and the UV-VIS exercise's prologue panel.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class SceneTable
{
    // The start scene's loading manager: its loading indicator (a spinning bar) and the tutorial
    // check, whose buttons start the tutorial or go home.
    static void AddLoadingManager()
    {
        var loading = Add<LoadingManager>("LoadingManager");
        var t = loading.transform;
        loading.m_LoadingBackgroundImg = Add<Image>("LoadingBackground", t);
        var spinner = Add<UIProgressBar>("LoadingProgress", t);
        spinner.loadingBar = Add<Image>("LoadingBar", spinner.transform);
        spinner.progress = Add<Text>("Progress", spinner.transform);
        loading.LoadingProgress = spinner.gameObject;
        loading.TutorialCheck = new GameObject("TutorialCheck");
        loading.TutorialCheck.transform.SetParent(t, false);
        loading.TutorialCheck.SetActive(false);
        loading.m_ConfirmMessageBoxText = Add<Text>("ConfirmText", loading.TutorialCheck.transform);
        TextButton("StartTutorial", "예", loading.StartTutorial, loading.TutorialCheck.transform);
        TextButton("StartMainScene", "아니오", loading.StartMainScene, loading.TutorialCheck.transform);
    }

    // A button with its label, which takes the pointer's colours.
    static void TextButton(string name, string label, UnityAction onClick, Transform parent)
    {
        var button = AddButton(name, onClick, parent);
        var colors = button.gameObject.AddComponent<EventTriggerTextColor>();
        colors.TargetText = Add<Text>("Text", button.transform);
        colors.TargetText.text = label;
        colors.Highlighted = new Color(1f, 0.8f, 0.2f, 1f);
        colors.Pressed = new Color(0.6f, 0.6f, 0.6f, 1f);
        colors.Disabled = new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    // The course progress in percent, on its slider.
    static void AddProgressPercent(Slider slider)
    {
        var percent = Add<ProgressUpdater>("Percent", slider.transform);
        percent.text = percent.gameObject.AddComponent<Text>();
        percent.text.text = "0%";
        Host.AddPersistentListener(slider.onValueChanged, percent.UpdatePercent);
    }

    // The cover flow's viewport spans the screen; its layout trigger has the flow fit its camera and
    // drag area to it at the start and whenever its size changes.
    static void AddLayoutTrigger(CatalogFlowControl catalog)
    {
        catalog.viewportPanel.sizeDelta = new Vector2(1920f, 1080f);
        var trigger = catalog.viewportPanel.gameObject.AddComponent<LayoutTrigger>();
        Host.AddPersistentListener(trigger.onLayoutChange, catalog.OnChangeResolution);
    }

    // The UI of a course scene, once its stages and lab are in.
    static void AddCourseUI(CourseScene scene)
    {
        AddToolbarPanels();
        AddModeToggles();
        AddWarningPanel(scene);
        if (scene.Name == "Tutorial")
            AddTutorialPrologues(UnityEngine.Object.FindObjectOfType<StageTutorial>());
        if (scene.Name == "ExcerciseScene")
            AddPrologueShowHider(scene);
    }

    // The story toolbar's items: each hides its tooltip whenever it is shown again, and raises the
    // panel of its ID (closed at first, and by its Close button), which lights the item while open.
    static void AddToolbarPanels()
    {
        var toolbar = UnityEngine.Object.FindObjectOfType<PelraRixToolbar>();
        var panels = new List<StoryToolbarPanelBase>();
        foreach (var item in toolbar.GetComponentsInChildren<ToolbarButton>(true))
        {
            item.gameObject.AddComponent<TooltipControl>().m_Tooltip = item.m_Tooltip.gameObject;
            var panel = Add<StoryToolbarPanelBase>(item.name + " Panel", toolbar.transform);
            panel.m_StoryToolbarName = item.m_ButtonID;
            panel.gameObject.SetActive(false);
            AddButton("Close", () => panel.gameObject.SetActive(false), panel.transform);
            Host.AddPersistentListener(item.m_OnClicked, id => panel.gameObject.SetActive(true));
            panels.Add(panel);
        }
        toolbar.m_ToolbarPanel = panels.ToArray();
    }

    // The camera mode indicator (look-at or free move, as the camera director has it) and its toggle.
    static void AddModeToggles()
    {
        var toggles = Wire(Add<ModeToggles>("ModeToggles"));
        Host.AddPersistentListener(toggles.gameObject.AddComponent<Button>().onClick, toggles.OnToggle);
    }

    // The right panel, which slides in while a warning under it is shown: the warning boxes that stand
    // in the lab itself (those a substage keeps under it stay there).
    static void AddWarningPanel(CourseScene scene)
    {
        var boxes = new List<Transform>();
        foreach (var t in scene.Root.GetComponentsInChildren<Transform>(true))
            if (t.name == "WarningMessageBox" && t.parent.GetComponent<MonoBehaviour>() == null)
                boxes.Add(t);
        if (boxes.Count == 0)
            return;
        var panel = Add<RightUIPanelSlider>("RightUIPanel");
        Set(panel, "m_ShowPosition", new Vector3(660f, 0f, 0f));
        Set(panel, "m_HidePosition", new Vector3(1260f, 0f, 0f));
        foreach (var box in boxes)
            box.SetParent(panel.transform, false);
    }

    // The tutorial's start and screen guide substages, with their props among the stage's.
    static void AddTutorialPrologues(StageTutorial stage)
    {
        TutorialPrologue<SubstageTutorialStart, SubstageTutorialStartProps>(stage);
        TutorialPrologue<SubstageScreenGuide, SubstageScreenGuideProps>(stage);
        Set(stage, "m_Props", stage.GetComponentsInChildren<StageProps>(true));
    }

    // A close-to-continue panel (its screen, hidden at first, and the page with the title, the
    // scrollbar, which goes back to the top each time the page shows, and the close and cancel
    // buttons).
    static void TutorialPrologue<T, TProps>(StageTutorial stage) where T : MonoBehaviour where TProps : StageProps
    {
        var substage = TutorialSubstage<T, TProps>(stage);
        var screen = new GameObject("Prologue");
        screen.transform.SetParent(substage.transform, false);
        screen.SetActive(false);
        var page = new GameObject("Page");
        page.transform.SetParent(screen.transform, false);
        page.AddComponent<ScrollbarValueControl>();
        Set(substage, "m_PrologueObj", screen);
        Set(substage, "m_AASPracticePrologue", page);
        Set(substage, "m_Title", Add<Text>("Title", page.transform));
        Set(substage, "m_Scrollbar", Add<Scrollbar>("Scrollbar", page.transform));
        Set(substage, "m_CloseButton", Add<Button>("CloseButton", page.transform));
        Set(substage, "m_CancelButton", Add<Button>("CancelButton", page.transform));
    }

    // The UV-VIS exercise's prologue panel: a page for each lesson it tells (the lab check with its
    // five items and video, the safety equipment with its four, pipette, micro scale), its title, its
    // close button (hidden until next shows it), the camera director it stops and the lab's groups
    // whose dragging it stops.
    // The pages' scroll views, which the code reads before it shows the panel, stand beside it.
    static void AddPrologueShowHider(CourseScene scene)
    {
        var hider = Add<PrologueShowHider>("PrologueShowHider");
        var t = hider.transform;
        AddButton("ShowPrologue", hider.Show, t);
        hider.m_ShowObject = new GameObject("ProloguePanel");
        var panel = hider.m_ShowObject.transform;
        panel.SetParent(t, false);
        hider.m_ShowObject.SetActive(false);
        hider.m_PrologueTitleText = Add<Text>("Title", panel).gameObject;
        AddButton("NextButton", () => hider.StartNextShow(true), panel);
        hider.m_CloseButton = AddButton("CloseButton", hider.Hide, panel).gameObject;
        hider.m_CloseButton.SetActive(false);

        var pages = new GameObject[5];
        var views = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            pages[i] = new GameObject("Prologue" + (i + 1));
            pages[i].transform.SetParent(panel, false);
            views[i] = new GameObject("ScrollView" + (i + 1));
            views[i].transform.SetParent(t, false);
            Add<Scrollbar>("Scrollbar", views[i].transform);
        }
        hider.m_Prologue1 = pages[0];
        hider.m_ScrollView = views[0];
        hider.m_TitleTextObject = Add<Text>("ItemTitle", pages[0].transform).gameObject;
        hider.m_TextObject = Add<Text>("ItemText", pages[0].transform).gameObject;
        for (int i = 1; i <= 5; i++)
        {
            string item = "Button" + i;
            AddButton(item, () => hider.OnButtonClick(item), pages[0].transform);
        }
        var video = new GameObject("Video");
        video.transform.SetParent(pages[0].transform, false);
        video.AddComponent<RectTransform>();
        video.AddComponent<RawImage>();
        video.AddComponent<UnityEngine.Video.VideoPlayer>();
        AddButton("PlayButton", hider.OnClickPlayButton, video.transform);
        AddButton("StopButton", hider.OnClickStopButton, video.transform);
        video.AddComponent<VideoPlayControl>();
        hider.m_VodeoPlay = video;

        hider.m_Prologue2 = pages[1];
        hider.m_Prologue2_ScrollView = views[1];
        hider.m_Prologue2_ScrollView_SubPanel = new GameObject("SubPanel");
        hider.m_Prologue2_ScrollView_SubPanel.transform.SetParent(views[1].transform, false);
        var right = new GameObject[4];
        for (int i = 1; i <= 4; i++)
        {
            string item = "SafetyEquipment_Button" + i;
            AddButton(item, () => hider.OnButtonClick(item), pages[1].transform);
            right[i - 1] = new GameObject("RightPanel" + i);
            right[i - 1].transform.SetParent(pages[1].transform, false);
        }
        hider.m_Prologue2_RightPanel1 = right[0];
        hider.m_Prologue2_RightPanel2 = right[1];
        hider.m_Prologue2_RightPanel3 = right[2];
        hider.m_Prologue2_RightPanel4 = right[3];
        hider.m_Prologue3 = pages[2];
        hider.m_Prologue3_ScrollView = views[2];
        hider.m_Prologue4 = pages[3];
        hider.m_Prologue4_ScrollView = views[3];
        hider.m_Prologue5 = pages[4];
        hider.m_Prologue5_ScrollView = views[4];

        hider.m_CameraDirector = UnityEngine.Object.FindObjectOfType<GCameraDirector>().gameObject;
        hider.m_GlasswareGroup01 = FindUnder(scene.Root, "GlasswareGroup01").gameObject;
        hider.m_GlasswareGroup02 = FindUnder(scene.Root, "GlasswareGroup02").gameObject;
        hider.m_GlasswareGroup03 = FindUnder(scene.Root, "GlasswareGroup03").gameObject;
        hider.m_SampleGroup = FindUnder(scene.Root, "SampleGroup").gameObject;
        hider.m_DishPipetteGroup = FindUnder(scene.Root, "DishPipetteGroup").gameObject;
    }
}
