// Stand-in for UnityEngine.UI.ScrollRect: holds the 0..1 scroll position, firing onValueChanged on change; nothing moves on screen.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private Vector2 m_NormalizedPosition = new Vector2(0.0f, 1.0f);

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            // Unity derives this from the content's bounds and fires onValueChanged in LateUpdate;
            // here a stored, clamped value fires at once.
            set
            {
                Vector2 clamped = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                if (clamped == m_NormalizedPosition)
                    return;
                m_NormalizedPosition = clamped;
                m_OnValueChanged.Invoke(clamped);
            }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }
    }
}
