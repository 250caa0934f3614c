// Stand-in for UnityEngine.UI.InputField: holds the text and shows it on its text component (the Text set, else
// the Text under it, as Unity's default field holds one), fires onValueChanged when it changes and onEndEdit when
// editing ends (on deselect).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        private Text m_TextComponent;

        public Text textComponent
        {
            get { return m_TextComponent != null ? m_TextComponent : (m_TextComponent = GetComponentInChildren<Text>(true)); }
            set { m_TextComponent = value; }
        }

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        private bool m_AllowInput;

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                    return;
                // Unlike Unity, no character limit, content validation or null-character stripping
                // is applied here.
                m_Text = value ?? string.Empty;
                if (textComponent != null)
                    textComponent.text = m_Text;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        [Obsolete("onValueChange has been renamed to onValueChanged")]
        public OnChangeEvent onValueChange
        {
            get { return onValueChanged; }
            set { onValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        // Focuses the field for typing and makes it the selected object.
        public void ActivateInputField()
        {
            // Unity needs a text component with a font and defers focus to the next update; here
            // focus is immediate.
            if (!IsActive() || !IsInteractable() || m_AllowInput)
                return;
            m_AllowInput = true;
            EventSystem eventSystem = EventSystem.current;
            if (eventSystem != null && eventSystem.currentSelectedGameObject != gameObject && !eventSystem.alreadySelecting)
                eventSystem.SetSelectedGameObject(gameObject);
        }

        // Ends editing and sends onEndEdit with the text.
        public void DeactivateInputField()
        {
            if (!m_AllowInput)
                return;
            m_AllowInput = false;
            // Unity sends onEndEdit only if a text component is set and the field is interactable;
            // here it is always sent.
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }
    }
}
