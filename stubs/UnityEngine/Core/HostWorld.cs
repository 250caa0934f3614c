// Part of UnityEngine.Host (see Host.cs): the registry of loaded objects and their lifecycle: Awake and
// OnEnable when a GameObject becomes active in the hierarchy, OnDisable when it stops being so or a
// Behaviour is disabled, OnDestroy, destroys at the end of the frame, and the lookups of loaded objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();     // live, non-asset
        internal static readonly List<Component> s_Components = new List<Component>();    // all but Transforms
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        internal static int s_DeferDepth;   // > 0 while a scene builder or Instantiate assembles objects
        internal static int s_AssetDepth;   // > 0 while a prefab asset is built

        static bool Deferred(GameObject go) { return s_DeferDepth > 0 || go.m_IsAsset; }

        internal static void RegisterObject(GameObject go)
        {
            if (!go.m_IsAsset)
                s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed)
                    yield return go;
        }

        internal static void OnComponentAdded(Component c)
        {
            var go = c.m_GameObject;
            if (go.m_IsAsset)
                return;
            s_Components.Add(c);
            if (!Deferred(go) && go.activeInHierarchy)
                Awaken(c);
        }

        // Awake (once) and OnEnable (when enabled) for one component of an active GameObject.
        static void Awaken(Component c)
        {
            if (c.m_Destroyed)
                return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour mb)
                    Messages.Send(mb, "Awake");
            }
            if (!c.m_Destroyed && !c.m_OnEnabled && (!(c is Behaviour b) || b.m_Enabled) && c.m_GameObject.activeInHierarchy)
            {
                c.m_OnEnabled = true;
                if (c is MonoBehaviour mb)
                    Messages.Send(mb, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (!c.m_OnEnabled)
                return;
            c.m_OnEnabled = false;
            if (c is MonoBehaviour mb)
                Messages.Send(mb, "OnDisable");
        }

        // Runs the pending Awake/OnEnable of a GameObject and its active children, parents first.
        internal static void Activate(GameObject go)
        {
            if (go.m_Destroyed || Deferred(go) || !go.activeInHierarchy)
                return;
            foreach (var c in go.m_Components.ToArray())
                Awaken(c);
            foreach (var child in go.m_Transform.m_Children.ToArray())
                Activate(child.m_GameObject);
        }

        // After a scene build: Awake/OnEnable for every component of an active GameObject still waiting.
        internal static void ActivatePending()
        {
            foreach (var c in s_Components.ToArray())
                if (!c.m_Destroyed && (!c.m_Awoken || !c.m_OnEnabled) && c.m_GameObject.activeInHierarchy)
                    Awaken(c);
        }

        // OnDisable for the enabled components of a GameObject and its children; their coroutines stop.
        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb)
                    StopCoroutines(mb, co => true);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                Deactivate(child.m_GameObject);
        }

        // Called after SetActive or SetParent changed what may be active; was = active before.
        internal static void OnActiveChanged(GameObject go, bool was)
        {
            if (Deferred(go))
                return;
            bool now = go.activeInHierarchy;
            if (now && !was)
                Activate(go);
            else if (was && !now)
                Deactivate(go);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            var go = b.m_GameObject;
            if (go is null || Deferred(go) || !go.activeInHierarchy)
                return;
            if (b.m_Enabled)
                Awaken(b);
            else
                Disable(b);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
        }

        static void RunDestroys()
        {
            var due = s_Destroys.FindAll(d => d.Value <= Time.s_Time + kTimeEpsilon);
            s_Destroys.RemoveAll(d => d.Value <= Time.s_Time + kTimeEpsilon);
            foreach (var d in due)
                DestroyNow(d.Key);
        }

        // DestroyImmediate: OnDisable, then OnDestroy (for what was awake), then the objects read as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
                return;
            if (obj is GameObject go)
            {
                if (!go.m_IsAsset && go.activeInHierarchy)
                    Deactivate(go);
                SendDestroy(go);
                var parent = go.m_Transform.m_Parent;
                if (!(parent is null))
                    parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                MarkDestroyed(go);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                Disable(c);
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, co => true);
                    if (mb.m_Awoken)
                        Messages.Send(mb, "OnDestroy");
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else
                obj.m_Destroyed = true;
        }

        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed)
                {
                    StopCoroutines(mb, co => true);
                    Messages.Send(mb, "OnDestroy");
                }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                SendDestroy(child.m_GameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.m_Components)
                c.m_Destroyed = true;
            foreach (var child in go.m_Transform.m_Children)
                MarkDestroyed(child.m_GameObject);
        }

        // Loaded, active objects of a type (components of active GameObjects, or GameObjects).
        internal static List<Object> FindLoaded(Type type, bool all)
        {
            var found = new List<Object>();
            foreach (var go in s_Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (var c in go.m_Components)
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                        if (!all)
                            return found;
                    }
                if (!all && found.Count > 0)
                    return found;
            }
            return found;
        }

        // GameObject.Find: a name, or a path "a/b/c" whose first name may be any object ("/a/b" a root).
        // includeInactive is for the host's own lookups (the player's commands).
        internal static GameObject FindByPath(string path, bool includeInactive)
        {
            bool rooted = path.StartsWith("/");
            var trimmed = path.Trim('/');
            int slash = trimmed.IndexOf('/');
            string first = slash < 0 ? trimmed : trimmed.Substring(0, slash);
            foreach (var go in s_Objects)
            {
                if (go.m_Destroyed || go.m_Name != first || (rooted && !(go.m_Transform.m_Parent is null)))
                    continue;
                var t = slash < 0 ? go.m_Transform : go.m_Transform.Find(trimmed.Substring(slash + 1));
                if (t != null && (includeInactive || t.m_GameObject.activeInHierarchy))
                    return t.m_GameObject;
            }
            return null;
        }

        // Finds a loaded GameObject by name or path, active or not (for the player's commands).
        public static GameObject FindAny(string path)
        {
            return FindByPath(path, false) ?? FindByPath(path, true);
        }
    }
}
