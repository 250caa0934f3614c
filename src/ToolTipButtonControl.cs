/*
 * Toolbar button built from a StoryToolbarButton. SetOnClickEvent adds the listener, names the
 * object after ActionID, fills the tooltip and label from ToolTip and takes the first sprite.
 * Clicks invoke m_Action with that ActionID. The Activated flag picks the button's normal colour,
 * and pointer enter and exit show and hide the tooltip unless m_NoPointerAction is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Serializable so the event shows in the Inspector and its listeners can be wired there.
/// </summary>
[System.Serializable]
public class EventStoryToolbarIndex : UnityEngine.Events.UnityEvent<StoryToolbarID> {}

public class ToolTipButtonControl : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [Header("[상태정보]")]
    public bool m_Activated = false;
    public Color m_ActivatedNormal = Color.green;
    public Color m_Normal = Color.white;

    [Header("[리소스 연결]")]
    public Text m_Tooltip;
    public Text m_Text;
    public Button m_ControlButton;
    public Image m_Icon;
    public StoryToolbarButton m_Info;
    public EventStoryToolbarIndex m_Action;
    public bool m_NoPointerAction = false;
    

    private void Awake()
    {
        m_Tooltip.gameObject.SetActive(false);

        UpdateButtonColor();
    }

    public void SetOnClickEvent(StoryToolbarButton info, UnityEngine.Events.UnityAction<StoryToolbarID> action)
    {
        // Listeners accumulate: each call adds one more, and all of them run on every click.
        m_Action.AddListener(action);

        m_Info = info;
        gameObject.name = info.ActionID.ToString();
        m_Tooltip.text = info.ToolTip;
        m_Text.text = info.ToolTip;

        // An empty sprite array keeps the icon that was set in the scene.
        if(info.SpriteObject.Length > 0)
        {
            m_Icon.sprite = info.SpriteObject[0];
        }
        
        UpdateButtonColor();
    }
    public void OnButtonClicked()
    {
        m_Action.Invoke(m_Info.ActionID);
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
        set 
        { 
            m_ControlButton.interactable = value; 
            // A child Dropdown, if there is one, follows the button's interactable state.
            if(GetComponentInChildren<Dropdown>())
            {
                GetComponentInChildren<Dropdown>().interactable = value;
            }
        }
    }

    public bool Interactable
    {
        get { return m_ControlButton.interactable; }
        set 
        { 
            m_ControlButton.interactable = value;
            if(GetComponentInChildren<Dropdown>())
            {
                GetComponentInChildren<Dropdown>().interactable = value;
            }
        }
    }

    public bool ButtonHide
    {
        get { return m_ControlButton.gameObject.activeSelf;}
        set { m_ControlButton.gameObject.SetActive(value); }
    }

    private void UpdateButtonColor()
    {
        // colors is a struct copy, so it is changed and then written back.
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
