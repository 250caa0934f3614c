// Stand-in for the mouse over the UI and the scene: Host.PointerOver (what the pointer is over) and Host.Click (a left click on an object).
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        private static GameObject s_PointerOver;
        private static readonly List<GameObject> s_Hovered = new List<GameObject>();

        // The object under the pointer (null: nothing). EventSystem.IsPointerOverGameObject and
        // RaycastAll read it. Moving it sends pointer exit and enter up the hierarchy, as Unity's
        // input module does, and OnMouseExit / OnMouseEnter to the objects left and reached.
        public static GameObject PointerOver
        {
            get { return s_PointerOver; }
            set
            {
                GameObject old = s_PointerOver;
                if (old == value)
                    return;
                s_PointerOver = value;
                PointerEventData eventData = NewPointerData(value);

                // Objects from the common root of the old and new targets upwards stay hovered.
                GameObject commonRoot = value != null && ReachesUI(value) ? FindCommonRoot(old, value) : null;
                foreach (GameObject hovered in s_Hovered.ToArray())
                {
                    if (commonRoot != null && hovered != null && IsInHierarchyOf(hovered, commonRoot))
                        continue;
                    s_Hovered.Remove(hovered);
                    ExecuteEvents.Execute(hovered, eventData, ExecuteEvents.pointerExitHandler);
                }
                if (old != null)
                    old.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);

                if (value == null)
                    return;
                if (ReachesUI(value))
                {
                    for (Transform t = value.transform; t != null; t = t.parent)
                    {
                        if (commonRoot != null && t.gameObject == commonRoot)
                            break;
                        s_Hovered.Add(t.gameObject);
                        ExecuteEvents.Execute(t.gameObject, eventData, ExecuteEvents.pointerEnterHandler);
                    }
                }
                value.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
            }
        }

        // A left click on go: pointer down, OnMouseDown, pointer up, OnMouseUp, OnMouseUpAsButton and
        // pointer click, routed as Unity's input module routes them (to the first object from go
        // upwards that handles each). No UI pointer enter is sent; if the pointer is not already
        // over go, it gets OnMouseEnter before the press and OnMouseExit after it, as a mouse
        // moving onto a collider would. Returns whether anything received the click.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
                return false;

            bool received = false;
            bool arrives = s_PointerOver != go;
            bool ui = ReachesUI(go);
            PointerEventData eventData = NewPointerData(go);

            if (arrives)
                go.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);

            GameObject pressed = null;
            GameObject clickHandler = null;
            if (ui)
            {
                // Pressing something that is not the selection (or a child of it) deselects it.
                EventSystem eventSystem = EventSystem.current;
                if (eventSystem != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != eventSystem.currentSelectedGameObject)
                    eventSystem.SetSelectedGameObject(null, eventData);

                eventData.rawPointerPress = go;
                pressed = ExecuteEvents.ExecuteHierarchy(go, eventData, ExecuteEvents.pointerDownHandler);
                clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
                received |= pressed != null;
                eventData.pointerPress = pressed ?? clickHandler;
            }
            received |= SendMouseMessage(go, "OnMouseDown");

            if (ui)
                received |= ExecuteEvents.Execute(eventData.pointerPress, eventData, ExecuteEvents.pointerUpHandler);
            received |= SendMouseMessage(go, "OnMouseUp");
            received |= SendMouseMessage(go, "OnMouseUpAsButton");

            // The click goes to the click handler found at the press if go still leads to it.
            if (ui && clickHandler != null && ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) == clickHandler)
            {
                eventData.clickCount = 1;
                received |= ExecuteEvents.Execute(clickHandler, eventData, ExecuteEvents.pointerClickHandler);
            }
            eventData.pointerPress = null;
            eventData.rawPointerPress = null;

            if (arrives && go != null)
                go.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            return received;
        }

        // Host.Reset: no pointer target, nothing hovered, no event system.
        static partial void ResetUI()
        {
            s_PointerOver = null;
            s_Hovered.Clear();
            EventSystem.ResetAll();
        }

        private static PointerEventData NewPointerData(GameObject over)
        {
            return new PointerEventData(EventSystem.current)
            {
                pointerId = -1,
                button = PointerEventData.InputButton.Left,
                pointerEnter = over
            };
        }

        // UI events reach an object unless the nearest GraphicRaycaster above it is disabled.
        private static bool ReachesUI(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
                if (raycaster != null)
                    return raycaster.enabled;
            }
            return true;
        }

        // GameObject.SendMessage with DontRequireReceiver, telling whether any script had the method.
        private static bool SendMouseMessage(GameObject go, string message)
        {
            return go != null && go.activeInHierarchy && Messages.SendToAll(go, message, null);
        }

        private static GameObject FindCommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null)
                return null;
            for (Transform t = a.transform; t != null; t = t.parent)
            {
                if (IsInHierarchyOf(t.gameObject, b))
                    return t.gameObject;
            }
            return null;
        }

        // Whether go is root or below it.
        private static bool IsInHierarchyOf(GameObject root, GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject == root)
                    return true;
            }
            return false;
        }
    }
}
