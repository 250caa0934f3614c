/*
 * Confirmation popup. RequestConfirm sets the text, replaces both handler lists and opens the
 * panel; OK or Cancel runs the matching handlers. m_Close links the steps: the buttons set it,
 * RequestConfirm clears it, and LateUpdate hides the panel while it is set and then resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UserConfirmPopupControl : SingleSceneObject<UserConfirmPopupControl>
{
    public Text confirmText;
    public Button focusButton;
    public GameObject confirmPanel;

    public UnityEvent OnUserSelect;
    public UnityEvent OnUserCancel;
    public AudioSource audioSource;

    bool m_Close;
    public bool IsShowing
    {
        get{ return confirmPanel.activeSelf; }
    }

    public void RequestConfirm(string text, UnityAction confirmHandler, UnityAction cancelHandler = null)
    {
        confirmText.text = text;
        m_Close = false;
        // Old handlers are dropped first, so only the handlers of the latest request run.
        OnUserSelect.RemoveAllListeners();
        OnUserCancel.RemoveAllListeners();

        OnUserSelect.AddListener(confirmHandler);
        if(cancelHandler != null)
        {
            OnUserCancel.AddListener(cancelHandler);
        }

        confirmPanel.SetActive(true);
        if(audioSource)
        {
            audioSource.Play();
        }
    }

    public void OnOk()
    {
        m_Close = true;
        OnUserSelect.Invoke();
        // Clearing after Invoke is skipped when a callback just registered handlers through
        // RequestConfirm.
        if(m_Close)
        {
            OnUserSelect.RemoveAllListeners();
            OnUserCancel.RemoveAllListeners();
        }
    }

    public void OnCancel()
    {
        m_Close = true;
        OnUserCancel.Invoke();
        if(m_Close)
        {
            OnUserSelect.RemoveAllListeners();
            OnUserCancel.RemoveAllListeners();
        }
    }

    void LateUpdate()
    {
        if(m_Close)
        {
            confirmPanel.SetActive(false);
        }
        // Cleared every frame, so a close request lasts only until the next LateUpdate.
        m_Close = false;
    }
}
