/*
 * Builds the story tool's toolbar at startup and routes its button clicks to camera, full-screen
 * and panel actions. Awake clears every panel, sorts the configured buttons by SortOrder, and
 * instantiates one prefab per used button into its panel. The button's ItemType picks the prefab
 * and its PanelType picks the panel. Start then links the locatables dropdown to
 * GLocatableManager, so it relies on Awake having created the icons. Later state changes look
 * buttons up by ActionID, and each toolbar panel is shown or hidden through its PanelShowHider.
 */
using StoryMaker;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// 스토리 작성 도구 컨트롤

public class PelraRixToolbarControl : SingleSceneObject<PelraRixToolbarControl>, IRunPlayActor {
    public Transform[] m_PanelBase;
    public GameObject[] m_ToolbarPrefabs;

    [Header("[외부 제어 도구]")]
    public UnityEvent m_FullScreenAction;

    [Header("[스토리 도구 버튼 목록]")]
    public StoryToolbarButton[] m_Toolbar;
    public string m_DropdownCategory;

    private void Awake() {
        foreach (var panel in m_PanelBase) {
            // Clearing the panels first means only buttons created below remain under them.
            panel.RemoveAllChild();
        }

        var orderedList = new List<StoryToolbarButton>();
        foreach (var item in m_Toolbar) {
            orderedList.Add(item);
        }
        // List.Sort is unstable, so buttons with equal SortOrder may not keep their array order.
        orderedList.Sort((StoryToolbarButton a, StoryToolbarButton b) => {
            return a.SortOrder.CompareTo(b.SortOrder);
        });

        foreach (var item in orderedList) {
            // Skipped buttons get no IconControl, so GetToolbarButton never returns them.
            if (item.NoUse) {
                continue;
            }
            item.IconControl = Instantiate(m_ToolbarPrefabs[(int)item.ItemType], m_PanelBase[(int)item.PanelType]).GetComponent<ToolTipButtonControl>();
            item.IconControl.SetOnClickEvent(item, OnToolBarClicked);
        }
    }

    private void Start() {
        if (GLocatableManager.G) {
            GLocatableManager.G.ConnectToDropdown(GetToolbarButton(StoryToolbarID.LOCATABLES).IconControl.GetComponentInChildren<Dropdown>(), m_DropdownCategory);
        }
    }

    public void OnToolBarClicked(StoryToolbarID eventIndex) {
        switch (eventIndex) {
            case StoryToolbarID.FREEMOVE:
                OnEnableFreeMove(true);
                break;
            case StoryToolbarID.LOCATOR:
            // Both buttons leave free-move mode if it is on. Otherwise they ask the camera
            // director to move to a shoot location with a null argument.
            case StoryToolbarID.LOCATABLES:
                if (GCameraDirector.G) {
                    if (GCameraDirector.G.IsFreeMove) {
                        OnEnableFreeMove(false);
                    } else {
                        GCameraDirector.G.MoveToShootLocation(null);
                    }
                }
                break;
            case StoryToolbarID.FULLSCREEN:
                OnFullScreen();
                break;
            case StoryToolbarID.SHOW_TOOLBAR:
                PanelShowHide(ToolBarPanelType.NORMAL_STATE);
                break;
            case StoryToolbarID.HIDE_TOOLBAR:
                PanelShowHide(ToolBarPanelType.HIDED_STATE);
                break;
            default:
                Debug.LogWarning("Unknown Toolbar");
                break;
        }
    }

    private void OnEnableFreeMove(bool freeMove) {
        if (GCameraDirector.G) {
            GCameraDirector.G.SetMoveMode(freeMove ? MoveControlMode.FREE_MOVE : MoveControlMode.LOOK_AT);
        }
    }

    /// <summary>
    /// Highlights FREEMOVE in free-move mode, and LOCATOR and LOCATABLES otherwise.
    /// </summary>
    public void OnMoveModeChanged(bool freeMove) {
        ButtonActivated(StoryToolbarID.FREEMOVE, freeMove);
        ButtonActivated(StoryToolbarID.LOCATOR, !freeMove);
        ButtonActivated(StoryToolbarID.LOCATABLES, !freeMove);
    }

    public void SetMoveModeEnable(bool activate) {
        ButtonInteractable(StoryToolbarID.LOCATABLES, activate);
        ButtonInteractable(StoryToolbarID.LOCATOR, activate);
        ButtonInteractable(StoryToolbarID.FREEMOVE, activate);
    }

    public void SetLocatableEnable(bool activate) {
        ButtonShow(StoryToolbarID.LOCATOR, activate);
        ButtonShow(StoryToolbarID.LOCATABLES, activate);
    }

    public void OnHideToolbar() {
        PanelShowHide(ToolBarPanelType.HIDED_STATE);
    }

    /// <summary>
    /// A panel's index in m_PanelBase is matched against the enum value. The matching panel shows
    /// over 0.5 s and every other panel hides. For example, HIDED_STATE shows the panel at that
    /// index and hides the one at NORMAL_STATE. Every panel needs a PanelShowHider component.
    /// </summary>
    public void PanelShowHide(ToolBarPanelType activePanel) {
        int panelType = 0;
        foreach (var panel in m_PanelBase) {
            panel.GetComponent<PanelShowHider>().StartShowHide(panelType == (int)activePanel, 0.5f, null);
            ++panelType;
        }
    }

    public void OnFullScreen() {
        m_FullScreenAction.Invoke();
    }

    private void ButtonShow(StoryToolbarID toolbarID, bool value) {
        var button = GetToolbarButton(toolbarID);
        if (button != null) {
            button.IconControl.ButtonHide = value;
        }
    }

    private void ButtonActivated(StoryToolbarID toolbarID, bool value) {
        var button = GetToolbarButton(toolbarID);
        if (button != null) {
            button.IconControl.Activated = value;
        }
    }

    private void ButtonInteractable(StoryToolbarID toolbarID, bool value) {
        var button = GetToolbarButton(toolbarID);
        if (button != null) {
            button.IconControl.Interactable = value;
        }
    }

    /// <summary>
    /// Returns the first button with this ActionID whose IconControl exists, or null. The helpers
    /// above quietly ignore null.
    /// </summary>
    private StoryToolbarButton GetToolbarButton(StoryToolbarID idx) {
        foreach (var button in m_Toolbar) {
            if (button.ActionID == idx && button.IconControl) {
                return button;
            }
        }
        return null;
    }

    public void RunPlayActor(StoryPlayActor playActor, UnityAction done) {
        // Each listed command leads straight to the completion call. Only commands outside the
        // list log a warning.
        switch (playActor.Command) {
            case EActionCommand.ACTION:
                break;
            case EActionCommand.SHOW:
                break;
            case EActionCommand.ENABLE:
                break;
            case EActionCommand.ACTIVATE:
                break;
            case EActionCommand.HIGHLIGHT:
                break;
            case EActionCommand.SELECT:
                break;
            case EActionCommand.BLINK:
                break;
            case EActionCommand.TRANSFORM:
                break;
            case EActionCommand.TRANSITION:
                break;
            case EActionCommand.CUSTOM:
                break;

            default:
                Debug.LogWarning("지원하지 않는 Command 입니다." + playActor.ToLog);
                break;
        }

        // done is called synchronously before returning, whatever the command.
        if (done != null) {
            done.Invoke();
        }
    }

    public string GetRunnerName() {
        return "StoryToolbarControl";
    }
}
