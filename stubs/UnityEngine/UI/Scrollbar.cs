// Stand-in for UnityEngine.UI.Scrollbar: a 0..1 scroll value firing onValueChanged on change.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_Value;

        [SerializeField]
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        /// <summary>
        /// Unity's Scrollbar also rounds the value to numberOfSteps; this stub has no steps.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        private void Set(float input, bool sendCallback)
        {
            float newValue = Mathf.Clamp01(input);
            if (m_Value == newValue)
                return;
            m_Value = newValue;
            if (sendCallback)
                m_OnValueChanged.Invoke(newValue);
        }
    }
}
