// The scene table's lab tools part: what every course scene holds for its lab besides the stages (the
// camera and its director come with the story objects): the scene's camera locations (GLocatableManager
// and a LocatableProvider each, their shots in Resources/CameraLocator), the selection and placement
// managers (FindManager; ObjectLocationControl and TableTargetLocationControl over the lab's placement
// slots), the work state that starts at the work table (StageManage), the free move walk
// (FreeMoveAssistant), the mouse-drag feed of the objects turned by the mouse (InputManager), the
// tools' solution registry (GLaboratoryToolInfo), the lab cursor (CursorControl) and the volumes the
// settings set. The settings the auxiliary bar's settings layer holds are made here too (AddSettings).
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    // The camera locations of each scene: the names the code and the locator files give (the files
    // hold their titles and shots), where they stand in the lab.
    static readonly (StoryType course, string name, Vector3 at)[] kLocatables =
    {
        (StoryType.TURORIAL, "TutorialStart", new Vector3(0f, 1.2f, -3f)),
        (StoryType.TURORIAL, "MoveStart", new Vector3(0f, 1.2f, -1.5f)),
        (StoryType.TURORIAL, "LookAt Table3", new Vector3(3f, 0.9f, 0f)),
        (StoryType.TURORIAL, "LookAt Table3 SetPipet", new Vector3(3.2f, 0.95f, 0.1f)),
        (StoryType.TURORIAL, "LookAt FumeHood1", new Vector3(-3f, 1f, 3f)),
        (StoryType.EXERCISE, "Table1", new Vector3(0f, 0.9f, 0f)),
        (StoryType.EXERCISE, "ReferenceMaterials", new Vector3(-1.5f, 1.2f, 2f)),
        (StoryType.EXERCISE, "SafetyEquipment", new Vector3(4f, 1.2f, 3f)),
    };

    static partial void AddLabTools(CourseScene scene)
    {
        var lab = scene.Root;
        StoryType type = UnityEngine.Object.FindObjectOfType<GSceneLoader>().GetCurrentStoryType();

        var locatables = LabSingle<GLocatableManager>();
        locatables.m_Locatables = new List<LocatableProvider>();
        locatables.m_AllLocatables = new List<LocatableProvider>();
        int order = 0;
        foreach (var (owner, name, at) in kLocatables)
        {
            if (owner != type)
                continue;
            var provider = Add<LocatableProvider>(name, lab);
            provider.transform.position = at;
            provider.m_LocatableName = name;
            provider.m_SceneType = type;
            provider.m_DroplistOrder = order++;
        }

        // The WASD walk of free move, turning with the camera it moves (the tutorial's stage has its own).
        if (!UnityEngine.Object.FindObjectOfType<FreeMoveAssistant>())
            Add<FreeMoveAssistant>("FreeMoveAssistant", Camera.main.transform).m_Target = Camera.main.transform;

        LabSingle<FindManager>();
        AddPlacementSlots(lab, type);
        LabSingle<StageManage>();
        LabSingle<InputManager>();
        LabSingle<GLaboratoryToolInfo>();

        var cursor = LabSingle<CursorControl>();
        cursor.m_DefaultCursorTexture = new Texture2D(32, 32) { name = "DefaultCursor" };
        cursor.m_PressCursorTexture = new Texture2D(32, 32) { name = "PressCursor" };

        AddVolumes();
        SoundApply<GMessageBoxTitle>();
        SoundApply<GMessageBoxStory>();
        SoundApply<GMessageBoxStoryline>();
        SoundApply<GMessageBoxStep>();
        // The components on the lab's objects, once the stages have joined their lab (LabObjects).
        scene.JoinLab.Add(() => AddLabObjects(scene));
    }

    // The scene's one T, added when no builder made it yet.
    static T LabSingle<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>() ?? Add<T>(typeof(T).Name);
    }

    // The placement slots, in the order ObjectLocationControl and TableTargetLocationControl index
    // them: the table (0-72), fume hood 1 (73-84, its hot plate at 76-77), fume hood 2 (85-99), the
    // UV-VIS bench (100-109), one more table slot (110), the AAS scale (111), the UV-VIS spoid stands
    // (112-116), then the AAS spoon and table and the FT-IR table that those labs' drops name. Each
    // has a highlight, off until a substage offers the slot, and a collider: in the UV-VIS labs and the
    // FT-IR exercise lab a box left on (substages there offer a slot by its click control alone and
    // switch no collider), elsewhere a mesh collider off until the code offers the slot. A slot is
    // free unless a lab object stands on it.
    static void AddPlacementSlots(Transform lab, StoryType type)
    {
        var names = new List<string>();
        for (int i = 1; i <= 73; i++) names.Add("Target Pos" + i.ToString("00"));
        for (int i = 1; i <= 12; i++) names.Add("Target Pos" + i.ToString("00") + " Hood1" + (i == 4 || i == 5 ? " HotPlate" : ""));
        for (int i = 1; i <= 15; i++) names.Add("Target Pos" + i.ToString("00") + " Hood2");
        for (int i = 1; i <= 10; i++) names.Add("UVVIS Target Pos" + i.ToString("00"));
        names.Add("Target Pos74");
        names.Add("Target Pos AAS_Right_Scale");
        for (int i = 11; i <= 15; i++) names.Add("UVVIS Target Pos" + i);
        names.Add("Target Pos AAS Spoon");
        for (int i = 1; i <= 5; i++) names.Add("AAS_Table_Dummy" + i.ToString("00"));
        for (int i = 1; i <= 5; i++) names.Add("Table Position" + i.ToString("00"));

        var root = new GameObject("PlacementSlots").transform;
        root.SetParent(lab, false);
        var slots = new GameObject[names.Count];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = new GameObject(names[i]);
            slots[i].transform.SetParent(root, false);
            slots[i].transform.localPosition = new Vector3(i / 10 * 0.5f, 0.9f, i % 10 * 0.2f);
            slots[i].AddComponent<Highlighter>().enabled = false;
            if (type == StoryType.EXERCISE || type == StoryType.PRACTICE || type == StoryType.FTIR_EXERCISE)
                slots[i].AddComponent<BoxCollider>();
            else
                slots[i].AddComponent<MeshCollider>().enabled = false;
        }
        // A slot a stage builder put a lab object on is taken by that object.
        var location = LabSingle<ObjectLocationControl>();
        var objects = new List<GameObject>(slots);
        for (int i = 0; location.m_ObjectList != null && i < location.m_ObjectList.Count && i < slots.Length; i++)
            if (location.m_ObjectList[i])
                objects[i] = location.m_ObjectList[i];
        location.m_ObjectList = objects;
        LabSingle<TableTargetLocationControl>().m_LocationList = slots;
    }

    // The scene's event hub (SETTING.CHANGED reaches the volumes and the toolbar through it) and the
    // master volume, applied at the start and on every change.
    static void AddVolumes()
    {
        if (!UnityEngine.Object.FindObjectOfType<GEvents>())
            Set(Add<GEvents>("GEvents"), "m_EventManaging", new List<EventCategory>());
        LabSingle<SoundMasterVolume>();
    }

    // A message box's voice follows the narration volume, its sounds the effect volume.
    static void SoundApply<T>() where T : MessageBoxController<T>
    {
        var box = UnityEngine.Object.FindObjectOfType<T>();
        if (!box)
            return;
        foreach (var (source, key) in new[] { (box.m_AudioSource, "Narration.Volume"), (box.m_EffectSource, "Effect.Volume") })
        {
            if (!source)
                continue;
            var apply = source.gameObject.AddComponent<SoundSettingApply>();
            apply.m_PrefsKey = key;
            apply.m_RefAudio = source;
        }
    }

    // The settings on the settings layer (AuxiliaryControl.SettingsLayer): the master, narration and
    // effect volumes (0 to 100, and mute), automatic graphics quality (read by SStateMonitor) and
    // resolution fitting (read by AuxiliaryControl), and the quality level. The scene's volumes come
    // with them. A layer holds them once.
    static void AddSettings(GameObject layer)
    {
        if (layer.GetComponentInChildren<SoundSettings>(true))
            return;
        AddVolumes();
        var t = layer.transform;
        AddSoundSettings(t, "MasterVolume", "전체 음량", "Master.Volume");
        AddSoundSettings(t, "NarrationVolume", "나레이션 음량", "Narration.Volume");
        AddSoundSettings(t, "EffectVolume", "효과음 음량", "Effect.Volume");
        AddBoolSettings(t, "AutoQuality", "그래픽 품질 자동 조절", "화면이 느려지면 그래픽 품질을 낮춥니다.", "Quality.Auto", 0);
        AddBoolSettings(t, "OptimizeResolution", "해상도 최적화", "창 크기를 1280x720 이상으로 맞춥니다.", "Resolution.Optimize", 1);
        var quality = Add<GraphicQualitySettings>("GraphicQuality", t);
        quality.m_Dropdown = quality.gameObject.AddComponent<Dropdown>();
        Host.AddPersistentListener(quality.m_Dropdown.onValueChanged, quality.OnChangeDropdown);
    }

    static void AddSoundSettings(Transform parent, string name, string title, string key)
    {
        var sound = Add<SoundSettings>(name, parent);
        sound.m_Title = title;
        sound.m_PrefsKey = key;
        sound.m_TitleText = Add<Text>("Title", sound.transform);
        sound.m_ValueText = Add<Text>("Value", sound.transform);
        sound.m_Slider = Add<Slider>("Slider", sound.transform);
        sound.m_Slider.maxValue = 100f;
        sound.m_Slider.wholeNumbers = true;
        Host.AddPersistentListener(sound.m_Slider.onValueChanged, sound.OnChangeSlider);
        sound.m_MuteToggle = Add<Toggle>("Mute", sound.transform);
        Host.AddPersistentListener(sound.m_MuteToggle.onValueChanged, sound.OnChangeToggle);
    }

    static void AddBoolSettings(Transform parent, string name, string title, string guide, string key, int byDefault)
    {
        var toggle = Add<BoolSettings>(name, parent);
        toggle.m_Title = title;
        toggle.m_Guide = guide;
        toggle.m_PrefsKey = key;
        toggle.m_DefaultValue = byDefault;
        toggle.m_TitleText = Add<Text>("Title", toggle.transform);
        toggle.m_GuideText = Add<Text>("Guide", toggle.transform);
        toggle.m_Toggle = Add<Toggle>("Toggle", toggle.transform);
        Host.AddPersistentListener(toggle.m_Toggle.onValueChanged, toggle.OnChangeToggle);
    }
}
