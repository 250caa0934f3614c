/*
 * Keeps a show/hide pair of buttons in step with a panel's state. Start applies the initial state,
 * and each state change invokes the matching event, then shows only the button that performs the
 * opposite action. Both button fields must be assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class PanelShowHiderControl : MonoBehaviour {
    public Transform m_ShowButton;
    public Transform m_HideButton;

    public UnityEvent m_OnShow;
    public UnityEvent m_OnHide;

    public bool m_InitialStateHide;

    void Start() {
        // m_InitialStateHide true starts hidden, so the show button is the visible one.
        ShowHide(!m_InitialStateHide);
    }

    public void ShowHide(bool showHide) {
        if (showHide) {
            OnShow();
        } else {
            OnHide();
        }
    }

    public void OnShow() {
        m_OnShow.Invoke();
        UpdateButton(true);
    }

    public void OnHide() {
        m_OnHide.Invoke();
        UpdateButton(false);
    }
    
    /// <summary>
    /// While shown, only the hide button is active, and the reverse holds while hidden.
    /// </summary>
    public void UpdateButton(bool showHide) {
        m_ShowButton.gameObject.SetActive(!showHide);
        m_HideButton.gameObject.SetActive(showHide);
    }
}
