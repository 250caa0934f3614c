/*
 * Keeps the scene's registered locatables in two lists sorted by order and uses them to drive
 * marker visibility, a toolbar dropdown and camera moves. Providers register themselves. Each
 * change to the visible list saves the dropdown selection by reference, rebuilds the options and
 * restores the selection. Dropdown index 0 is a placeholder and index k is the k-th visible
 * locatable whose shoot category matches the stored category, so every index conversion here
 * counts the same way. A user's selection moves the camera director, while selection changes made
 * by this class set a block flag so the handler does not move the camera again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GLocatableManager : SingleSceneObject<GLocatableManager>, IRunPlayActor
{
    [Header("위치마커 설정")]

    [SerializeField] private bool m_LookAtCamera = false;
    /// <summary>
    /// Each of the five option setters pushes all five options to every visible locatable at once;
    /// providers without a marker ignore the call.
    /// </summary>
    public bool LookAtCamera { get { return m_LookAtCamera; } set { m_LookAtCamera = value; ApplyMarkerOption(); } }

    [SerializeField] private bool m_DistanceScaling = false;
    public bool DistanceScaling { get { return m_DistanceScaling; } set { m_DistanceScaling = value; ApplyMarkerOption(); } }

    [SerializeField] private bool m_AlwaysVisible = false;
    public bool AlwaysVisible { get { return m_AlwaysVisible; } set { m_AlwaysVisible = value; ApplyMarkerOption(); } }
    
    /// <summary>
    /// When set, the Left Alt toggle in Update does nothing; nothing in this class writes it.
    /// </summary>
    [SerializeField] private bool m_NoMarker = false;

    [SerializeField] private bool m_AllMarkerRotate = false;
    public bool AllMarkerRotate { get { return m_AllMarkerRotate; } set { m_AllMarkerRotate = value; ApplyMarkerOption(); } }

    [SerializeField] private bool m_EnableDirectClick = false;
    public bool EnableDirectClick { get { return m_EnableDirectClick; } set { m_EnableDirectClick = value; ApplyMarkerOption(); } }

    /// <summary>
    /// Null until ConnectToDropdown supplies one; every dropdown method returns early while it is
    /// null.
    /// </summary>
    [SerializeField] private Dropdown m_ToolbarDropdown = null;
    /// <summary>
    /// Empty means no filtering, so every visible locatable gets an option; otherwise only
    /// locatables whose ShootCategory equals it are listed.
    /// </summary>
    [ReadOnly(false), SerializeField] private string m_DropdownCategory;

    /// <summary>
    /// Visible locatables, sorted by m_DroplistOrder; markers and the dropdown are built from this
    /// list.
    /// </summary>
    public List<LocatableProvider> m_Locatables;
    /// <summary>
    /// Every registered locatable, including those hidden from the manager; only FindAllLocatable
    /// reads it.
    /// </summary>
    public List<LocatableProvider> m_AllLocatables;

    /// <summary>
    /// Tracks the Left Alt toggle rather than the markers' actual state; it starts false, so the
    /// first press shows the markers.
    /// </summary>
    private bool m_isShow = false;

    private void Update()
    {
        if (!m_NoMarker)
        {
            if (Input.GetKeyDown(KeyCode.LeftAlt))
            {
                m_isShow = !m_isShow;
                if (m_isShow)
                    ShowMarkerAll();
                else
                    HideMarkerAll();
            }
        }
    }

    /// <summary>
    /// Rejects null, unnamed or untitled providers and duplicates. Title comes from the provider's
    /// locator or its m_Title, so a provider with neither is never listed.
    /// </summary>
    public void RegisterLocatable(LocatableProvider locatable)
    {
        if (!locatable)
            return;
        if (string.IsNullOrEmpty(locatable.m_LocatableName) || string.IsNullOrEmpty(locatable.Title))
            return;

        if (m_Locatables.Exists((v) => (v == locatable)))
            return;

        // Saved before the add because sorting can shift indices. If B is selected at index 1 and
        // A with a lower order is added, B moves to index 2, and the restore re-selects it there.
        SaveCurrentSelection();
        m_Locatables.Add(locatable);

        // sort by order
        m_Locatables.Sort(delegate (LocatableProvider a, LocatableProvider b) { return a.m_DroplistOrder.CompareTo(b.m_DroplistOrder); });

        RefreshDroplist();
        RestoreCurrentSelection();
    }

    public void UnregisterLocatable(LocatableProvider locatable)
    {
        if (!locatable)
            return;

        // Removing the selected locatable makes the restore fall back to the placeholder.
        SaveCurrentSelection();
        m_Locatables.Remove(locatable);
        RefreshDroplist();
        RestoreCurrentSelection();
    }

    /// <summary>
    /// Same checks as RegisterLocatable, but with no dropdown work, because this list only feeds
    /// lookups.
    /// </summary>
    public void RegisterAllLocatable(LocatableProvider locatable)
    {
        if (!locatable)
            return;
        if (string.IsNullOrEmpty(locatable.m_LocatableName) || string.IsNullOrEmpty(locatable.Title))
            return;

        if (m_AllLocatables.Exists((v) => (v == locatable)))
            return;

        m_AllLocatables.Add(locatable);

        // sort by order
        m_AllLocatables.Sort(delegate (LocatableProvider a, LocatableProvider b) { return a.m_DroplistOrder.CompareTo(b.m_DroplistOrder); });
    }

    public void UnregisterAllLocatable(LocatableProvider locatable)
    {
        if (!locatable)
            return;

        m_AllLocatables.Remove(locatable);
    }

    [ContextMenu("Show Marker")]
    public void ShowMarkerAll()
    {
        // Show comes first because MarkerShow can create the marker, and ApplyMarkerOption is
        // ignored until a marker exists.
        foreach (LocatableProvider locatable in m_Locatables)
        {
            locatable.MarkerShow();
            locatable.ApplyMarkerOption(LookAtCamera, DistanceScaling, AlwaysVisible, AllMarkerRotate, EnableDirectClick);
        }
    }

    [ContextMenu("Hide Marker")]
    public void HideMarkerAll()
    {
        foreach (LocatableProvider locatable in m_Locatables)
        {
            locatable.MarkerHide();
        }
    }

    [ContextMenu("Apply Marker Options")]
    public void ApplyMarkerOption()
    {
        foreach (LocatableProvider locatable in m_Locatables)
        {
            locatable.ApplyMarkerOption(LookAtCamera, DistanceScaling, AlwaysVisible, AllMarkerRotate, EnableDirectClick);
        }
    }

    public void ConnectToDropdown(Dropdown dropdown, string dropdownCategory)
    {
        m_DropdownCategory = dropdownCategory;

        m_ToolbarDropdown = dropdown;
        if (!m_ToolbarDropdown)
            return;

        RefreshDroplist();

        // Listeners are cleared first so repeated connections do not stack handlers.
        m_ToolbarDropdown.onValueChanged.RemoveAllListeners();
        m_ToolbarDropdown.onValueChanged.AddListener(OnDropdownSelectionChanged);

        // Unblocked, so if the value changes, the handler runs and clears the director's shoot
        // location.
        ChangeDropdownSelection(0, false);
    }

    public void OnDropdownSelectionChanged(int index)
    {
        GCameraDirector director = GCameraDirector.G;
        if (!director)
            return;
        // Set while this class changes the dropdown value itself, so syncing the dropdown to the
        // camera does not start a second move.
        if (m_BlockShootLocationChange)
            return;

        if (index == 0)
        {
            director.ShootLocation = null;
        }
        else
        {
            // Counts matching locatables the same way RefreshDroplist adds options. For A
            // (category X), B (Y) and C (X) with category X, the options are placeholder, A, C,
            // and index 2 reaches C. If nothing matches, the previous shoot location stays.
            int menuIndex = 0;
            foreach (LocatableProvider locatable in m_Locatables)
            {
                if (string.IsNullOrEmpty(m_DropdownCategory) || (m_DropdownCategory == locatable.ShootCategory))
                    ++menuIndex;
                if (index == menuIndex)
                {
                    director.ShootLocation = locatable.transform;
                    break;
                }
            }
        }

        // The placeholder means free movement and a location means LOOK_AT; the move starts only
        // when the director is not walking.
        director.SetMoveMode(director.ShootLocation == null ? MoveControlMode.FREE_MOVE : MoveControlMode.LOOK_AT);
        if (director.ShootLocation && !director.IsWalking)
            director.MoveToShootLocation();
    }

    /// <summary>
    /// Searches only the visible list, by m_LocatableName; an unknown name changes nothing and logs
    /// nothing.
    /// </summary>
    public void ChangeLocation(string locatableName)
    {
        GCameraDirector director = GCameraDirector.G;
        if (!director)
            return;

        foreach (LocatableProvider locatable in m_Locatables)
        {
            if (locatable.m_LocatableName == locatableName)
            {
                director.ShootLocation = locatable.transform;
                director.SetMoveMode(director.ShootLocation == null ? MoveControlMode.FREE_MOVE : MoveControlMode.LOOK_AT);
                if (director.ShootLocation && !director.IsWalking)
                    director.MoveToShootLocation();
                return;
            }
        }
    }

    /// <summary>
    /// done is always invoked exactly once. When the location is found but the director is walking,
    /// no move starts and done is invoked at once. In every other path done is invoked here or by
    /// MoveToShootLocation.
    /// </summary>
    public void ChangeLocationWithAction(string locatableName, UnityAction done)
    {
        GCameraDirector director = GCameraDirector.G;
        if (!director)
        {
            done?.Invoke();
            return;
        }

        foreach (LocatableProvider locatable in m_Locatables)
        {
            if (locatable.m_LocatableName == locatableName)
            {
                director.ShootLocation = locatable.transform;
                // The MoveMode setter calls SetMoveMode, as ChangeLocation does.
                director.MoveMode = (director.ShootLocation == null) ? MoveControlMode.FREE_MOVE : MoveControlMode.LOOK_AT;
                if (director.ShootLocation)
                {
                    if (!director.IsWalking)
                        director.MoveToShootLocation(done);
                    else
                        done?.Invoke();
                    return;
                }
                break;
            }
        }

        // Reached when the name has no visible match or the location test fails; done runs before
        // the warning so a waiting caller still proceeds.
        done?.Invoke();
        
        Debug.LogWarning("Location Not Found! - " + locatableName);
    }

    /// <summary>
    /// Syncs the dropdown to the director's look target. The two early placeholder selections are
    /// unblocked, so the handler may run and clear the shoot location; the later selections are
    /// blocked.
    /// </summary>
    public void OnLookAtChanged(Transform lookAt)
    {
        if (!m_ToolbarDropdown)
            return;

        if (lookAt == null)
        {
            ChangeDropdownSelection(0);
            return;
        }

        LocatableProvider targetObj = lookAt.GetComponent<LocatableProvider>();
        if (!targetObj)
        {
            ChangeDropdownSelection(0);
            return;
        }

        int menuIndex = 1; // for select menu '[위치선택]'

        foreach (LocatableProvider locatable in m_Locatables)
        {
            if (targetObj == locatable)
            {
                // A target outside the filtered category has no option, so the loop stops and the
                // placeholder is selected.
                if (!string.IsNullOrEmpty(m_DropdownCategory) && (m_DropdownCategory != locatable.ShootCategory))
                    break;
                ChangeDropdownSelection(menuIndex, true);
                return;
            }

            if (string.IsNullOrEmpty(m_DropdownCategory) || (m_DropdownCategory == locatable.ShootCategory))
                ++menuIndex;
        }

        ChangeDropdownSelection(0, true);
    }

    /// <summary>
    /// Accepts every listed command without acting on it; only an unknown command logs a warning.
    /// done is invoked once on every path.
    /// </summary>
    public void RunPlayActor(StoryMaker.StoryPlayActor playActor, UnityAction done)
    {
        switch (playActor.Command)
        {
            case StoryMaker.EActionCommand.ACTION: break;
            case StoryMaker.EActionCommand.SHOW: break;
            case StoryMaker.EActionCommand.ENABLE: break;
            case StoryMaker.EActionCommand.ACTIVATE: break;
            case StoryMaker.EActionCommand.HIGHLIGHT: break;
            case StoryMaker.EActionCommand.SELECT: break;
            case StoryMaker.EActionCommand.BLINK: break;
            case StoryMaker.EActionCommand.TRANSFORM: break;
            case StoryMaker.EActionCommand.TRANSITION: break;
            case StoryMaker.EActionCommand.CUSTOM: break;
            default:
                Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
                break;
        }

        done?.Invoke();
    }

    public string GetRunnerName()
    {
        return "LocatableManager";
    }

    /// <summary>
    /// Setting the dropdown value runs the onValueChanged handler synchronously, so
    /// OnDropdownSelectionChanged sees the flag, which is reset right after the assignment.
    /// </summary>
    private void ChangeDropdownSelection(int index, bool block = false)
    {
        if (!m_ToolbarDropdown)
            return;

        if (block)
        {
            m_BlockShootLocationChange = true;
            m_ToolbarDropdown.value = index;
            m_BlockShootLocationChange = false;
        }
        else
        {
            m_ToolbarDropdown.value = index;
        }
    }

    public Transform FindLocatable(string locatableName)
    {
        // Searches only the visible list, so hidden locatables need FindAllLocatable. When names
        // repeat, the first match in order wins.
        if (string.IsNullOrEmpty(locatableName) || m_Locatables.Count == 0)
            return null;

        foreach (LocatableProvider locatable in m_Locatables)
        {
            if (locatable.m_LocatableName == locatableName)
                return locatable.transform;
        }

        return null;
    }

    public Transform FindAllLocatable(string locatableName)
    {
        if (string.IsNullOrEmpty(locatableName) || m_AllLocatables.Count == 0)
            return null;

        foreach (LocatableProvider locatable in m_AllLocatables)
        {
            if (locatable.m_LocatableName == locatableName)
                return locatable.transform;
        }

        return null;
    }

    /// <summary>
    /// Rebuilds all options: one placeholder plus the matching locatables, in list order.
    /// </summary>
    private void RefreshDroplist()
    {
        if (!m_ToolbarDropdown)
            return;
        
        m_ToolbarDropdown.ClearOptions();
        
        List<string> dropdownOptions = new List<string>();
        dropdownOptions.Add("[위치선택]");

        foreach (LocatableProvider locatable in m_Locatables)
        {
            if (string.IsNullOrEmpty(m_DropdownCategory))
            {
                dropdownOptions.Add(locatable.Title);
                continue;
            }
            if (m_DropdownCategory == locatable.ShootCategory)
                dropdownOptions.Add(locatable.Title);
        }

        m_ToolbarDropdown.AddOptions(dropdownOptions);
    }
    
    /// <summary>
    /// Selection kept by reference across list edits; SaveCurrentSelection sets it and
    /// RestoreCurrentSelection consumes it.
    /// </summary>
    private LocatableProvider m_currentLocatable = null;

    private bool m_BlockShootLocationChange = false;

    private void SaveCurrentSelection()
    {
        if (!m_ToolbarDropdown)
            return;

        // Read before the options are rebuilt, while the index still refers to the old list order.
        int menuIndex = m_ToolbarDropdown.value;
        if (menuIndex == 0)
        {
            m_currentLocatable = null;
            return;
        }

        int dropdownIndex = 0;
        foreach (LocatableProvider locatable in m_Locatables)
        {
            if (string.IsNullOrEmpty(m_DropdownCategory) || (m_DropdownCategory == locatable.ShootCategory))
                ++dropdownIndex;

            if (dropdownIndex == menuIndex)
            {
                m_currentLocatable = locatable;
                return;
            }
        }

        // No counted match leaves no saved selection.
        m_currentLocatable = null;
    }
    private void RestoreCurrentSelection()
    {
        if (!m_ToolbarDropdown)
            return;

        if (m_currentLocatable == null)
        {
            ChangeDropdownSelection(0);
            return;
        }

        int menuIndex = 1; // for select menu '[위치선택]'

        foreach (LocatableProvider locatable in m_Locatables)
        {
            // The saved locatable is compared before the increment, so when it is the first
            // matching locatable it gets index 1.
            if (locatable == m_currentLocatable)
            {
                ChangeDropdownSelection(menuIndex, true);
                return;
            }

            if (string.IsNullOrEmpty(m_DropdownCategory) || (m_DropdownCategory == locatable.ShootCategory))
                ++menuIndex;
        }

        // The saved locatable is gone, so the placeholder is chosen unblocked and the handler may
        // reset the camera to free movement.
        ChangeDropdownSelection(0);

        m_currentLocatable = null;
    }
}
