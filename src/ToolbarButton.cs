/*
 * Toolbar button keyed by an EStoryToolbarID. A click toggles the item through PelraRixToolbar.G,
 * deactivating it when m_Activated is set and activating it otherwise, then invokes m_OnClicked. A
 * move button also steps through four hold and lay states via PelraRixToolbar.G.ItemState, and the
 * State setter swaps the hand icon. Activated tints the icon rather than the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class EventStoryToolbar : UnityEngine.Events.UnityEvent<EStoryToolbarID> {}

public class ToolbarButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("[상태정보]")]
    public bool m_Activated = false;
    public Color m_ActivatedNormal = Color.green;
    public Color m_Normal = Color.white;

    [Header("[이동버튼 상태정보]")]
    public ToolbarButtonState m_State;

    [Header("[리소스 연결]")]
    public Text m_Tooltip;
    public Text m_Text;
    public Button m_ControlButton;
    public Image m_IconImage;
    public EStoryToolbarID m_ButtonID;
    public string m_TooltipText;
    public EventStoryToolbar m_OnClicked;

    public bool m_NoPointerAction = false;
    

    /// <summary>
    /// Awake overwrites the object name and both texts from m_ButtonID and m_TooltipText, so scene
    /// edits to them are replaced at startup.
    /// </summary>
    private void Awake()
    {
        name = m_ButtonID.ToString();
        m_Tooltip.gameObject.SetActive(false);
        m_Tooltip.text = m_TooltipText;
        m_Text.text = m_TooltipText;
        gameObject.name = m_ButtonID.ToString();

        UpdateButtonColor();
    }

    public void OnMoveButtonClicked()
    {
        if(PelraRixToolbar.Exist)
        {
            // Clicks toggle within two pairs: NONE with HOLD_READY, and HOLD_OBJECT with
            // LAY_READY. The new state is only sent to the toolbar, and m_State itself is not
            // changed here.
            switch(m_State)
            {
                case ToolbarButtonState.NONE:
                    PelraRixToolbar.G.ItemState(m_ButtonID, ToolbarButtonState.HOLD_READY);
                    break;
                case ToolbarButtonState.HOLD_READY:
                    PelraRixToolbar.G.ItemState(m_ButtonID, ToolbarButtonState.NONE);
                    break;
                case ToolbarButtonState.HOLD_OBJECT:
                    PelraRixToolbar.G.ItemState(m_ButtonID, ToolbarButtonState.LAY_READY);
                    break;
                case ToolbarButtonState.LAY_READY:
                    PelraRixToolbar.G.ItemState(m_ButtonID, ToolbarButtonState.HOLD_OBJECT);
                    break;
            }
        }
    }

    public void UpdateMoveButtonState()
    {
        if(PelraRixToolbar.Exist)
        {
            // This advances a pending state: HOLD_READY becomes HOLD_OBJECT and LAY_READY becomes
            // NONE, while NONE and HOLD_OBJECT are left alone. Together with OnMoveButtonClicked,
            // a cycle runs NONE, HOLD_READY, HOLD_OBJECT, LAY_READY, then back to NONE.
            switch(m_State)
            {
                case ToolbarButtonState.HOLD_READY:
                    PelraRixToolbar.G.ItemState(m_ButtonID, ToolbarButtonState.HOLD_OBJECT);
                    break;
                case ToolbarButtonState.LAY_READY:
                    PelraRixToolbar.G.ItemState(m_ButtonID, ToolbarButtonState.NONE);
                    break;
            }
        }
    }

    public void OnButtonClicked()
    {
        if(PelraRixToolbar.Exist)
        {
            // The button does not flip m_Activated itself; it asks the toolbar for the opposite of
            // its current flag.
            if(m_Activated)
            {
                PelraRixToolbar.G.ItemDeactivated(m_ButtonID);
            }
            else
            {
                PelraRixToolbar.G.ItemActivated(m_ButtonID);
            }
        }

        // m_OnClicked fires whether or not PelraRixToolbar.Exist.
        m_OnClicked.Invoke(m_ButtonID);
    }

    public ToolbarButtonState State
    {
        get{ return m_State; }
        set 
        { 
            m_State = value;
            UpdateMoveButtonIcon();
        }
    }

    public bool Activated
    {
        get{ return m_Activated; }
        set 
        { 
            m_Activated = value; 
            UpdateButtonColor();
        }
    }

    public bool Disabled
    {
        get{ return m_ControlButton.interactable; }
        set { m_ControlButton.interactable = value; }
    }

    public bool Interactable
    {
        get { return m_ControlButton.interactable; }
        set { m_ControlButton.interactable = value;}
    }

    public bool ButtonHide
    {
        get { return m_ControlButton.gameObject.activeSelf;}
        set { m_ControlButton.gameObject.SetActive(value); }
    }

    private void UpdateButtonColor()
    {
        var color = m_ControlButton.colors;

        // Here the icon tint, not the button colours, shows the activated state.
        m_IconImage.color = m_Activated ? m_ActivatedNormal : m_Normal;
    }

    private void UpdateMoveButtonIcon()
    {
        if (PelraRixToolbar.Exist)
        {
            // Only NONE and HOLD_OBJECT have icons, loaded from the ToolBar resource folder. The
            // two ready states keep the previous sprite, and nothing changes when
            // PelraRixToolbar.Exist is false.
            switch (m_State)
            {
                case ToolbarButtonState.NONE:
                    m_IconImage.sprite = Resources.Load<Sprite>("ToolBar/hand2");
                    break;
                case ToolbarButtonState.HOLD_OBJECT:
                    m_IconImage.sprite = Resources.Load<Sprite>("ToolBar/hand3");
                    break;
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(!m_NoPointerAction) m_Tooltip.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(!m_NoPointerAction) m_Tooltip.gameObject.SetActive(false);
    }
}
