/*
 * Simpler toolbar button keyed by a StoryBrowserID. Awake hides the tooltip, copies m_TooltipText
 * into the tooltip and label and names the object after the ID. A click invokes m_OnClicked with
 * that ID and does no toolbar bookkeeping. Activated sets the button's normal colour, and the
 * pointer shows or hides the tooltip unless m_NoPointerAction is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Serializable UnityEvent subclass, so a StoryBrowserID listener can be wired in the Inspector.
/// </summary>
[System.Serializable]
public class EventStoryBrowser : UnityEngine.Events.UnityEvent<StoryBrowserID> {}

public class ToolbarButtonControl : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [Header("[상태정보]")]
    public bool m_Activated = false;
    public Color m_ActivatedNormal = Color.green;
    public Color m_Normal = Color.white;

    [Header("[리소스 연결]")]
    public Text m_Tooltip;
    public Text m_Text;
    public Button m_ControlButton;
    public StoryBrowserID m_ButtonID;
    public string m_TooltipText;
    public EventStoryBrowser m_OnClicked;

    public bool m_NoPointerAction = false;
    

    private void Awake()
    {
        m_Tooltip.gameObject.SetActive(false);
        m_Tooltip.text = m_TooltipText;
        m_Text.text = m_TooltipText;
        gameObject.name = m_ButtonID.ToString();

        // Awake applies the Inspector's m_Activated colour before any setter runs.
        UpdateButtonColor();
    }

    public void OnButtonClicked()
    {
        m_OnClicked.Invoke(m_ButtonID);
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
        // The ColorBlock is copied, edited and assigned back, because a struct property such as
        // m_ControlButton.colors cannot be edited in place.
        var color = m_ControlButton.colors;
        color.normalColor = m_Activated ? m_ActivatedNormal : m_Normal;
        m_ControlButton.colors = color;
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
