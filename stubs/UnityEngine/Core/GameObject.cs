// Stand-in for UnityEngine.GameObject: components, active state, tag and layer, messages and the scene lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;        // a prefab loaded through Resources: no messages, not in the scene
        internal bool m_DontDestroy;    // set on a root by DontDestroyOnLoad
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        /// <summary>
        /// Unity also has GameObject(string, params Type[]), which adds the given components; this
        /// stub has no such constructor.
        /// </summary>
        public GameObject(string name)
        {
            m_Name = name;
            m_IsAsset = Host.s_AssetDepth > 0;
            m_Transform = new Transform();
            Attach(m_Transform);
            Host.RegisterObject(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // Any tag is stored here, unlike Unity, which throws for a tag not defined in the Tag
            // Manager; Unity also has CompareTag, which this stub lacks.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; !(t is null); t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
                return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Host.OnActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                    ReplaceTransform(new RectTransform());
                return m_Transform;
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType.Name);
                return null;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Serialization.InitSerializedFields(c, 0);
            Host.OnComponentAdded(c);
            return c;
        }

        // Adding a RectTransform turns the Transform into one, keeping its place and values.
        void ReplaceTransform(RectTransform rt)
        {
            var old = m_Transform;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (!(old.m_Parent is null))
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var child in rt.m_Children)
                child.m_Parent = rt;
            rt.m_GameObject = this;
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        /// <summary>
        /// Unity also has GetComponents(Type) and overloads that fill a given list; this stub has
        /// only this one.
        /// </summary>
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
                if (c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                var own = GetComponent<T>();
                if (own != null)
                    return own;
            }
            foreach (var child in m_Transform.m_Children)
            {
                var found = child.m_GameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !m_ActiveSelf)
                return;
            if (includeInactive || activeInHierarchy)
                foreach (var c in m_Components)
                    if (c is T t)
                        list.Add(t);
            foreach (var child in m_Transform.m_Children)
                child.m_GameObject.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; !(t is null); t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy)
                    continue;
                var found = t.m_GameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        // Messages go to every MonoBehaviour of an active GameObject, enabled or not.
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// Unity also has SendMessage(string) with no other arguments; this stub does not.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Messages.SendToAll(this, methodName, value);
            NoReceiver(received, methodName, options);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (var t = m_Transform; !(t is null); t = t.m_Parent)
                if (t.m_GameObject.activeInHierarchy)
                    received |= Messages.SendToAll(t.m_GameObject, methodName, value);
            NoReceiver(received, methodName, options);
        }

        static void NoReceiver(bool received, string methodName, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Finds an active loaded GameObject by name, or by path "a/b" ("/a/b" starts at a root).
        public static GameObject Find(string name)
        {
            return Host.FindByPath(name, false);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws; Unity also
            // has FindGameObjectsWithTag, which this stub lacks.
            foreach (var go in Host.LiveObjects())
                if (go.m_Tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }
    }
}
