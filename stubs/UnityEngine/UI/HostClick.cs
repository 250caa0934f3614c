// Stand-in for the mouse over the UI and the scene: Host.PointerOver (what the pointer is over), Host.Click (a
// left click on an object), and Host.Press / Host.Release (a press held across frames).
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Host
    {
        private static GameObject s_PointerOver, s_MouseOver;
        private static readonly List<GameObject> s_Hovered = new List<GameObject>();

        // The object under the pointer (null: nothing). EventSystem.IsPointerOverGameObject and
        // RaycastAll read it. Moving it sends pointer exit and enter up the hierarchy, as Unity's
        // input module does, and OnMouseExit / OnMouseEnter to the objects left and reached that take
        // the mouse (TakesMouse).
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
                MouseOver(null);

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
                MouseOver(value);
            }
        }

        // OnMouseExit to the object the mouse was over and OnMouseEnter to go if it takes the mouse, as
        // Unity sends them when the object under the pointer changes.
        private static void MouseOver(GameObject go)
        {
            GameObject hit = TakesMouse(go) ? go : null;
            if (hit == s_MouseOver)
                return;
            if (s_MouseOver != null)
                s_MouseOver.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            s_MouseOver = hit;
            if (hit != null)
                hit.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
        }

        // Each frame, OnMouseOver to the object under the pointer, as Unity sends it while the mouse stays
        // there (exit or enter first if its collider went off or on), and OnMouseDrag to the pressed object
        // while the button is held, if the press reached it.
        static partial void RunPointer()
        {
            MouseOver(s_PointerOver);
            if (s_MouseOver != null)
                s_MouseOver.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            if (s_MouseDown && s_Pressed != null && s_Pressed.activeInHierarchy)
                s_Pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
        }

        // A left click on go: Press then Release. Returns whether anything received the click.
        public static bool Click(GameObject go)
        {
            return Press(go) | Release();
        }

        // The press in progress (Press to Release).
        private static GameObject s_Pressed, s_PressedHandler, s_ClickHandler;
        private static PointerEventData s_PressData;
        private static bool s_Arrived, s_PressedUI, s_PressReceived, s_MouseDown;

        // Presses the left button on go: pointer down and OnMouseDown, routed as Unity's input module routes
        // them (to the first object from go upwards that handles each); go then gets OnMouseDrag each frame
        // until Release. The mouse messages reach go only if it takes the mouse (TakesMouse). No UI pointer
        // enter is sent; if the pointer is not already over go, it gets OnMouseEnter before the press (and
        // OnMouseExit after the release), as a mouse moving onto a collider would. Returns whether anything
        // received the press.
        public static bool Press(GameObject go)
        {
            Release();
            if (go == null || !go.activeInHierarchy)
                return false;

            bool received = false;
            s_Pressed = go;
            s_MouseDown = TakesMouse(go);
            s_Arrived = s_PointerOver != go && s_MouseDown;
            s_PressedUI = ReachesUI(go);
            s_PressData = NewPointerData(go);
            MouseButton(0, true);

            if (s_Arrived)
                go.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);

            if (s_PressedUI)
            {
                // Pressing something that is not the selection (or a child of it) deselects it.
                EventSystem eventSystem = EventSystem.current;
                if (eventSystem != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != eventSystem.currentSelectedGameObject)
                    eventSystem.SetSelectedGameObject(null, s_PressData);

                s_PressData.rawPointerPress = go;
                s_PressedHandler = ExecuteEvents.ExecuteHierarchy(go, s_PressData, ExecuteEvents.pointerDownHandler);
                s_ClickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
                received |= s_PressedHandler != null;
                s_PressData.pointerPress = s_PressedHandler ?? s_ClickHandler;
            }
            if (s_MouseDown)
                received |= SendMouseMessage(go, "OnMouseDown");
            s_PressReceived = received;
            return received;
        }

        // Releases the press: pointer up, OnMouseUp (to the object the press reached, as Unity sends it),
        // OnMouseUpAsButton (only if it still takes the mouse) and pointer click. Returns whether anything
        // received them; false with no press in progress.
        public static bool Release()
        {
            GameObject go = s_Pressed;
            if (s_PressData == null)
                return false;
            bool received = false;
            PointerEventData eventData = s_PressData;
            s_PressData = null;
            s_Pressed = null;
            MouseButton(0, false);

            if (s_PressedUI)
                received |= ExecuteEvents.Execute(eventData.pointerPress, eventData, ExecuteEvents.pointerUpHandler);
            if (s_MouseDown)
            {
                received |= SendMouseMessage(go, "OnMouseUp");
                if (TakesMouse(go))
                    received |= SendMouseMessage(go, "OnMouseUpAsButton");
            }

            // The click goes to the click handler found at the press if go still leads to it.
            if (s_PressedUI && s_ClickHandler != null && go != null && ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) == s_ClickHandler)
            {
                eventData.clickCount = 1;
                received |= ExecuteEvents.Execute(s_ClickHandler, eventData, ExecuteEvents.pointerClickHandler);
            }
            eventData.pointerPress = null;
            eventData.rawPointerPress = null;
            s_PressedHandler = s_ClickHandler = null;

            if (s_Arrived && go != null)
                go.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            return received || s_PressReceived;
        }

        // Host.Reset: no pointer target, nothing hovered, no event system.
        static partial void ResetUI()
        {
            s_PointerOver = s_MouseOver = null;
            s_Pressed = s_PressedHandler = s_ClickHandler = null;
            s_PressData = null;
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

        // Whether the mouse over go reaches its scripts, as Unity sends mouse messages to the object of the
        // collider under the pointer: go is active and has an enabled collider, or none at all (an object
        // with no collider stands for one whose collider the scene doesn't write).
        private static bool TakesMouse(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
                return false;
            Collider[] colliders = go.GetComponents<Collider>();
            return colliders.Length == 0 || System.Array.Exists(colliders, c => c.enabled);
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
