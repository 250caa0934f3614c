// Stand-in for NAsoft_EasyFlow.Drag_onScreen: drags on the screen area of an EasyFlow_UGUI
// (set in viewport units by ResolutionChanged) scroll it, one cover per stepDistance pixels.
using UnityEngine;

namespace NAsoft_EasyFlow
{
    public class Drag_onScreen : MonoBehaviour
    {
        /// <summary>Area that takes drags, in viewport units (0..1 of the screen).</summary>
        public Rect dragArea = new Rect(0f, 0f, 1f, 1f);
        /// <summary>Horizontal drag, in pixels, that moves the flow by one cover.</summary>
        public float stepDistance = 100f;

        EasyFlow_UGUI m_Flow;
        bool m_Dragging;
        float m_LastX;

        public void ResolutionChanged(Rect viewportRect)
        {
            dragArea = viewportRect;
        }

        void Awake()
        {
            m_Flow = GetComponent<EasyFlow_UGUI>();
        }

        void Update()
        {
            Vector3 mouse = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 viewport = new Vector2(mouse.x / Screen.width, mouse.y / Screen.height);
                m_Dragging = m_Flow != null && dragArea.Contains(viewport);
                m_LastX = mouse.x;
            }
            else if (m_Dragging && Input.GetMouseButton(0))
            {
                float dx = mouse.x - m_LastX;
                if (Mathf.Abs(dx) >= stepDistance)
                {
                    // Dragging to the left brings the next cover in from the right.
                    if (dx < 0f)
                    {
                        m_Flow.MoveNext(1);
                    }
                    else
                    {
                        m_Flow.MovePrev(1);
                    }
                    m_LastX = mouse.x;
                }
            }
            else
            {
                m_Dragging = false;
            }
        }
    }
}
