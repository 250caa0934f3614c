// Stand-in for UnityEngine.Object: name, instance id, "destroyed equals null", Instantiate, Destroy and the Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID = ++s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            // Unity throws a MissingReferenceException when the name of a destroyed object is
            // read; this stub has no such check and returns the stored name.
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public int GetInstanceID() { return m_InstanceID; }

        internal static bool IsNull(Object o) { return o is null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null)
                return IsNull(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        // A shallow copy with its own instance id, for plain assets (materials, textures ...).
        internal Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.m_InstanceID = ++s_NextId;
            copy.m_Name = m_Name + "(Clone)";
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloning.Instantiate(original, null, false, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloning.Instantiate(original, parent, false, false);
        }

        // Destroy acts at the end of the frame (or t seconds later); DestroyImmediate at once.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                Host.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // The allowDestroyingAssets argument is ignored here: Unity refuses to destroy an
            // asset unless it is true and logs an error, while this stub destroys any object that
            // does not read as null.
            if (!IsNull(obj))
                Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go))
                return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = Host.FindLoaded(typeof(T), true);
            var result = new T[found.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = (T)found[i];
            return result;
        }

        public static Object FindObjectOfType(Type type)
        {
            var found = Host.FindLoaded(type, false);
            return found.Count > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.FindLoaded(type, true).ToArray();
        }
    }
}
