// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system, the selected object and what the pointer is over.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;

        // The first enabled event system, as in Unity; none in the scene means null.
        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(system => system == null);
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
            set
            {
                int index = s_EventSystems.IndexOf(value);
                if (index > 0)
                {
                    s_EventSystems.RemoveAt(index);
                    s_EventSystems.Insert(0, value);
                }
            }
        }

        internal static void ResetAll()
        {
            s_EventSystems.Clear();
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public bool alreadySelecting
        {
            get { return m_SelectionGuard; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            s_EventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }

        // Deselects the old object and selects the new one, sending IDeselectHandler and ISelectHandler.
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }

            BaseEventData eventData = pointer ?? new BaseEventData(this);
            ExecuteEvents.Execute(m_CurrentSelected, eventData, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, eventData, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, null);
        }

        // True while the host has the pointer over an active UI object (Host.PointerOver): one laid out by a
        // RectTransform or holding a UI graphic or control.
        public bool IsPointerOverGameObject()
        {
            GameObject over = Host.PointerOver;
            return over != null && over.activeInHierarchy
                && (over.transform is RectTransform || over.GetComponent<UI.Graphic>() != null || over.GetComponent<UI.Selectable>() != null);
        }

        // The object under the pointer, if any; nothing is drawn, so it is the host's pointer target.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            GameObject over = Host.PointerOver;
            if (over != null && over.activeInHierarchy)
                raycastResults.Add(new RaycastResult { gameObject = over });
        }
    }
}
