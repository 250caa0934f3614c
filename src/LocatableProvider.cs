/*
 * Represents one camera location. It loads a saved camera shoot locator in Awake, registers with
 * the locatable manager while enabled and owns an optional child marker. The locator supplies the
 * title, category and camera pose. The editor-facing methods copy that pose to and from the marker
 * and the camera director, and save or reload the locator file. Marker clicks arrive by message
 * and move or rotate the director toward this transform.
 */
using UnityEngine;
using System;

public class LocatableProvider : MonoBehaviour
{
    [ReadOnly(false)]
    private LocatableMarker m_Marker = null;

    public string m_LocatableName;
    public string m_Title;
    public int m_DroplistOrder = 0;

    [Header("[Locatable 옵션]")]

    public bool m_HideInManager = false;
    public bool m_NoLocatableMark = false;

    [ReadOnly(false), Header("[Locatable 정보]")]

    public bool m_HasValidFile = false;
    /// <summary>
    /// Null when no saved file exists; the Shoot getters, UpdateFromDirector and UpdateToDirector
    /// need it to be non-null.
    /// </summary>
    [SerializeField] private CameraShootLocator m_ShootLocator = null;

    private bool m_Activated = false;


    // for editor
    public bool IsEditorMode { get { return m_EditorMode; } }
    public bool m_EditorMode = false;

    public StoryType m_SceneType = StoryType.NONE;

    private void Awake()
    {
        // The file is looked up by name and scene type, so both must be set before Awake.
        if (CameraShootLocator.IsExists(this.m_LocatableName, this.m_SceneType))
        {
            this.m_ShootLocator = CameraShootLocator.LoadLocator(this.m_LocatableName, this.m_SceneType);
            this.m_HasValidFile = (this.m_ShootLocator != null);
        }
        else
        {
            this.m_HasValidFile = false;
        }

        m_EditorMode = false;
    }

    private void Start()
    {
        if (GLocatableManager.Exist)
        {
            GLocatableManager.G.RegisterAllLocatable(this);
        }

        // Both registrations also run in OnEnable; the manager ignores references it already
        // holds, so this repeat adds nothing when OnEnable succeeded.
        if (GLocatableManager.Exist && !m_HideInManager)
        {
            GLocatableManager.G.RegisterLocatable(this);
        }
    }
    
    private void OnEnable()
    {
        if (GLocatableManager.Exist)
        {
            GLocatableManager.G.RegisterAllLocatable(this);
        }

        if (GLocatableManager.Exist && !m_HideInManager)
        {
            GLocatableManager.G.RegisterLocatable(this);
        }
    }

    private void OnDisable()
    {
        if (GLocatableManager.Exist)
        {
            GLocatableManager.G.UnregisterAllLocatable(this);
        }

        // Skipping hidden locatables avoids a dropdown rebuild for a reference the visible list
        // never held.
        if (GLocatableManager.Exist && !m_HideInManager)
        {
            GLocatableManager.G.UnregisterLocatable(this);
        }
    }


    // Get 

    public bool IsShootAvailable { get { return (m_ShootLocator != null) && (!string.IsNullOrEmpty(m_ShootLocator.Name)); } }

    /// <summary>
    /// These require a loaded locator; check IsShootAvailable before calling them.
    /// </summary>
    public Vector3 ShootRotation { get { return m_ShootLocator.Rotation; } }
    public Vector3 ShootTranslation { get { return m_ShootLocator.Translation; } }
    public Vector3 ShootPosition { get { return m_ShootLocator.Position; } }
    /// <summary>
    /// The manager reads this for category filtering whenever its own category is non-empty.
    /// </summary>
    public string ShootCategory { get { return m_ShootLocator.Category; } }

    // Activated
    public bool Activated
    {
        get { return m_Activated; }
        set
        {
            // Assigning the same value again does nothing, including the stage check.
            if (m_Activated == value)
                return;
            m_Activated = value;
            if (value)
                Debug.Log(m_LocatableName + " Locatable Activated.");

            if (!StageManage.Exist)
                return;

            // The stage check runs on both activation and deactivation of the locatable named
            // Table1.
            if (m_LocatableName == "Table1")
                StageManage.G.CheckChangeWorkStage();

            // Reached only when StageManage exists; CreateMarker also copies m_Activated into new
            // markers.
            if (m_Marker)
                m_Marker.MarkerActivated = value;
        }
    }

    /// <summary>
    /// A loaded locator's title wins over m_Title, and the manager requires a non-empty result
    /// before it registers this locatable.
    /// </summary>
    public string Title { get { return m_ShootLocator != null ? m_ShootLocator.Title : m_Title; } }


    public void MarkerClicked()
    {
        RotateToMe();
    }

    public void MarkerPanelClicked()
    {
        MoveToMe();
    }

    public void MarkerShow()
    {
        if (m_NoLocatableMark)
            return;

        // Creates the marker on first show, unless marks are disabled for this locatable.
        if (!m_Marker)
            CreateMarker();
        if (!m_Marker)
            return;

        m_Marker.gameObject.SetActive(true);
    }

    public void MarkerHide()
    {
        if (!m_Marker)
            return;

        m_Marker.gameObject.SetActive(false);
    }

    public void ApplyMarkerOption(bool lookAtCamera, bool distanceScaling, bool alwaysVisible, bool markerRotation, bool enableClick)
    {
        if (!m_Marker)
            return;

        m_Marker.LookAtCamera = lookAtCamera;
        m_Marker.DistanceScaling = distanceScaling;
        // The manager's always-visible option maps to the marker's GUI shader material.
        m_Marker.UseGUIShader = alwaysVisible;
        m_Marker.UseMarkerRotation = markerRotation;
        m_Marker.EnableClick = enableClick;
    }


    // UpdateEtc

    public void UpdateLocator()
    {
        // Captures the marker pose and the camera pose into the locator, then stamps it with this
        // component's name, scene type and title; it needs a loaded locator because
        // UpdateFromDirector writes to it.
        UpdateFromMarker();
        UpdateFromDirector();

        // Update 
        this.m_ShootLocator.Name = this.m_LocatableName;
        this.m_ShootLocator.SceneType = this.m_SceneType;
        this.m_ShootLocator.Title = this.m_Title;
    }

    public void LoadLocator()
    {
        // Prefers the loaded locator's own name and type, so a reload reads the same file even
        // after the fields change.
        string locatorName = this.m_ShootLocator != null ? this.m_ShootLocator.Name : this.m_LocatableName;
        StoryType locatorType = this.m_ShootLocator != null ? this.m_ShootLocator.SceneType : this.m_SceneType;
        if (!CameraShootLocator.IsExists(locatorName, locatorType))
        {
            Debug.Log("지정된 파일을 찾을 수 없습니다.");
        }
        else
        {
            m_ShootLocator = CameraShootLocator.LoadLocator(locatorName, locatorType);
        }
    }

    public void SaveLocator()
    {
        // Writes only when the locator's name and title are set and a scene type is chosen;
        // success marks the file as valid.
        if (this.m_ShootLocator.Name == string.Empty || this.m_ShootLocator.Title == string.Empty || m_SceneType == StoryType.NONE)
        {
            Debug.LogWarning("Name, Title, StoryType이 적절하게 설정되었는지 확인해보세요.");
            return;
        }
        CameraShootLocator.SaveLocator(m_ShootLocator);

        this.m_HasValidFile = true;
    }

    public void ResetLocator()
    {
        // Afterwards, Title falls back to m_Title and the Shoot getters have no locator to read.
        this.m_HasValidFile = false;
        this.m_ShootLocator = null;
    }

    public void UpdateFromMarker()
    {
        // Finds an existing child marker when none is cached, so editor code works before
        // CreateMarker runs.
        if (!m_Marker)
            m_Marker = GetComponentInChildren<LocatableMarker>();
        if (!m_Marker)
        {
            Debug.LogWarning("마커 정보를 찾을 수 없습니다.");
            return;
        }

        if (this.m_ShootLocator == null)
            return;

        // Copies the marker's pose, relative to this transform, into the locator; UpdateToMarker
        // does the reverse.
        m_ShootLocator.Marker.MarkerName = m_Marker.MarkerName;
        m_ShootLocator.Marker.Position = m_Marker.transform.localPosition;
        m_ShootLocator.Marker.Rotation = m_Marker.transform.localEulerAngles;
    }

    public void UpdateToMarker()
    {
        if (!m_Marker)
            m_Marker = GetComponentInChildren<LocatableMarker>();
        if (!m_Marker)
        {
            Debug.LogWarning("마커 정보를 찾을 수 없습니다.");
            return;
        }

        if (this.m_ShootLocator == null)
            return;

        m_Marker.MarkerName = m_ShootLocator.Marker.MarkerName;
        m_Marker.transform.localPosition = m_ShootLocator.Marker.Position;
        m_Marker.transform.localEulerAngles = m_ShootLocator.Marker.Rotation;
    }

    public bool HasMarker()
    {
        // Unity's object test treats a destroyed marker as absent, which lets a new one be
        // created.
        return m_Marker;
    }

    public void CreateMarker()
    {
        if (this.HasMarker())
            return;

        // Create Marker and Init

        m_Marker = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/CameraLocatableMarker"), transform).GetComponent<LocatableMarker>();
        // Instantiated as a child of this transform, so SendMessageUpwards from the marker reaches
        // this component; sibling index 0 makes it the first child.
        m_Marker.gameObject.name = "Marker_" + m_LocatableName;
        m_Marker.transform.SetSiblingIndex(0);
        m_Marker.MarkerActivated = m_Activated;

        // Applies the locator's saved name and pose; without a locator, the prefab defaults stay.
        this.UpdateToMarker();
    }

    public void DeleteMarker()
    {
        if (!this.HasMarker())
            return;

        if (!m_Marker)
            return;

        // DestroyImmediate also works outside play mode, where Destroy cannot be used.
        UnityEngine.Object.DestroyImmediate(m_Marker.gameObject);
        m_Marker = null;
    }

    public bool IsCameraLookAtMe() { return GCameraDirector.G ? (GCameraDirector.G.ShootLocation == gameObject.transform) : false; }

    public void UpdateFromDirector()
    {
        var director = GCameraDirector.G;
        if (!director)
            return;

        // Stores the director camera's position, rotation angle and translation; UpdateToDirector
        // writes the same three back.
        m_ShootLocator.Position = director.m_TargetCamera.position;
        m_ShootLocator.Rotation = director.m_RotationAngle;
        m_ShootLocator.Translation = director.m_Translation;
    }

    public void UpdateToDirector()
    {
        var director = GCameraDirector.G;
        if (!director)
            return;

        director.m_TargetCamera.position = m_ShootLocator.Position;
        director.m_RotationAngle = m_ShootLocator.Rotation;
        director.m_Translation = m_ShootLocator.Translation;
    }

    public void LookAtMe()
    {
        var director = GCameraDirector.G;
        if (!director)
            return;

        // Only sets the target; the move mode and the camera are left as they are.
        director.ShootLocation = transform;
    }

    public void DontLookAtMe()
    {
        var director = GCameraDirector.G;
        if (!director)
            return;

        director.ShootLocation = null;
    }

    public void RotateToMe()
    {
        var director = GCameraDirector.G;
        if (!director)
            return;

        director.ShootLocation = transform;
        // Unlike MoveToMe, leaves the move mode unchanged and calls RotateToShootLocation instead
        // of MoveToShootLocation.
        director.RotateToShootLocation();
    }

    public void MoveToMe()
    {
        var director = GCameraDirector.G;
        if (!director)
            return;

        director.ShootLocation = transform;
        // Unlike the manager's methods, starts the move even while the director is walking.
        director.SetMoveMode(MoveControlMode.LOOK_AT);
        director.MoveToShootLocation();
    }

    private static string GetGameObjectPath(Transform transform)
    {
        // Builds the hierarchy path from the root down; a Marker under Table under Root gives
        // Root/Table/Marker.
        string path = transform.name;
        while (transform.parent != null)
        {
            transform = transform.parent;
            path = transform.name + "/" + path;
        }
        return path;
    }
}
