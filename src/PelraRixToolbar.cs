/*
 * Holds the story-mode toolbar's ToolbarButton children and sets their state and activation by
 * EStoryToolbarID. ItemState also checks GStoryteller's current outline name: under "ToolbarGuide"
 * it changes nothing. Under "Toolbar01Move" the active tutorial stage's auxiliary toolbar can stop
 * the change or record the click before the button changes. Other methods read or reset single
 * buttons, and ShowhideToolbar slides the panel through m_ShowHider.
 */
using System.Collections.Generic;
using UnityEngine;

public class PelraRixToolbar : SingleSceneObject<PelraRixToolbar>
{
    // Item List
    [ReadOnly(false)]
    public ToolbarButton[] m_ToolbarItem;
    public StoryToolbarPanelBase[] m_ToolbarPanel;


    // Control
    public PanelShowHider m_ShowHider;

    #region MonoBehaviour Methods

    private void Awake()
    {
        // Rebuilt from the children in Awake, replacing any list set in the Inspector; buttons
        // added under this object later are not found.
        m_ToolbarItem = gameObject.GetComponentsInChildren<ToolbarButton>();
    }
    #endregion
    #region Item State

    // [Convert] 스토리 ID 아이템 상태 설정
    public void ItemState(EStoryToolbarID item, ToolbarButtonState state)
    {
        ToolbarButton toolbarItem = GetToolbarButton(item);
        if (toolbarItem == null)
            return;

        switch (GStoryteller.G.m_StoryOutlineName)
        {
            case "ToolbarGuide":
                return;

            case "Toolbar01Move":
                {
                    var stage = GStageDirector.G.ActiveStage;
                    // The explicit cast throws if the active stage is not a StageTutorial while
                    // this outline runs.
                    var auxiliaryToolbar = ((StageTutorial)stage).m_AuxiliaryToobarScript.GetComponent<SubstageAuxiliaryToolbar>();

                    if (auxiliaryToolbar != null)
                    {
                        // When UsedClick returns false, the method returns and the button keeps
                        // its state.
                        if (!auxiliaryToolbar.UsedClick())
                            return;

                        auxiliaryToolbar.OnclickToolBar();
                    }
                }
                break;

            default:
                break;
        }
                    
        toolbarItem.State = state;
        // Activated is flipped, not set, so two calls in a row return it to its starting value.
        toolbarItem.Activated = !toolbarItem.Activated;
    }


    public void InitItemState(EStoryToolbarID item)
    {
        ToolbarButton toolbarItem = GetToolbarButton(item);
        if (toolbarItem == null)
            return;

        // Resets the button to NONE and inactive, whatever the outline.
        toolbarItem.State = ToolbarButtonState.NONE;
        toolbarItem.Activated = false;
    }

    // Activated, Deactivated ... 
    public void ItemActivated(EStoryToolbarID item)
    {
        var node = GetToolbarButton(item);
        if(node != null)
            node.Activated = true;

        Debug.Log("ItemActivated " + item.ToString());
    }

    public void ItemDeactivated(EStoryToolbarID item)
    {
        var node = GetToolbarButton(item);
        if(node != null)
            node.Activated = false;
    }

    #endregion
    #region Event

    public void OnItemClicked(EStoryToolbarID item)
    {
        Debug.Log("Not Impl...");
    }

    public void OnMoveObjectCompleted()
    {
        var moveObject = GetToolbarButton(EStoryToolbarID.MOVE_OBJECT);
        // MOVE_OBJECT must be among the children; GetToolbarButton returns null otherwise. The two
        // getters below have the same requirement.
        moveObject.UpdateMoveButtonState();
    }

    public ToolbarButtonState GetMoveObjectButtonState()
    {
        var moveObject = GetToolbarButton(EStoryToolbarID.MOVE_OBJECT);
        return moveObject.State;
    }

    public bool GetDistilledWaterButtonActivate()
    {
        var distilledWater = GetToolbarButton(EStoryToolbarID.DISTILLEDWATER_ORIGIN_POSITION);
        return distilledWater.Activated;
    }
    #endregion

    private ToolbarButton GetToolbarButton(EStoryToolbarID item)
    {
        // Linear search that returns the first button with the ID, or null when none has it.
        foreach (var i in m_ToolbarItem)
        {
            if (i.m_ButtonID == item)
            {
                return i;                
            }
        }
        return null;
    }

    #region UI Sliding
    public void ShowhideToolbar(bool show)
    {
        // Without an assigned show-hider, the toolbar cannot slide and the request does nothing.
        if(!m_ShowHider)
            return;

        m_ShowHider.StartShowHide(show);
    }
    #endregion
}
