// Stand-in for UnityEngine.EventSystems.ExecuteEvents: sends a UI event to the handler components of an object.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only the seven event functions below are declared here, while Unity's ExecuteEvents has one
    /// for each handler interface, such as drag, scroll and submit.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>
        /// Event data of the wrong type reaches the handler as null through "as" here; Unity's
        /// ExecuteEvents throws an ArgumentException instead, which Execute catches and logs.
        /// </summary>
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } =
            (handler, eventData) => handler.OnPointerEnter(eventData as PointerEventData);

        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } =
            (handler, eventData) => handler.OnPointerExit(eventData as PointerEventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } =
            (handler, eventData) => handler.OnPointerDown(eventData as PointerEventData);

        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } =
            (handler, eventData) => handler.OnPointerUp(eventData as PointerEventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
            (handler, eventData) => handler.OnPointerClick(eventData as PointerEventData);

        public static EventFunction<ISelectHandler> selectHandler { get; } =
            (handler, eventData) => handler.OnSelect(eventData);

        public static EventFunction<IDeselectHandler> deselectHandler { get; } =
            (handler, eventData) => handler.OnDeselect(eventData);

        // Calls the handler on every active and enabled component of target that implements T.
        // Returns whether any did.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            List<T> handlers = GetHandlers<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        // Sends the event to the first object from root upwards that handles it; returns that object.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction)
            where T : IEventSystemHandler
        {
            GameObject handlerObject = GetEventHandler<T>(root);
            if (handlerObject == null)
                return null;
            Execute(handlerObject, eventData, callbackFunction);
            return handlerObject;
        }

        // The first object from root upwards with a component that handles T.
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null)
                return null;
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                if (GetHandlers<T>(t.gameObject).Count > 0)
                    return t.gameObject;
            }
            return null;
        }

        private static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
        {
            var handlers = new List<T>();
            if (target == null || !target.activeInHierarchy)
                return handlers;
            foreach (Component component in target.GetComponents<Component>())
            {
                if (!(component is T handler))
                    continue;
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                    continue;
                handlers.Add(handler);
            }
            return handlers;
        }
    }
}
