// Part of the engine stand-in's core (no Unity counterpart): finds script messages (Awake, Update,
// OnMouseDown, SendMessage targets ...) by name through reflection, at any access level and inherited,
// caches them per type, and calls them with exceptions logged as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags kDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived method of that name taking no parameter or one; when an argument is given the
        // one-parameter form is preferred, otherwise the parameterless one.
        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (s_Cache.TryGetValue(key, out var found))
                return found;
            MethodInfo zero = null, one = null;
            for (var t = type; t != null && t != typeof(object) && zero == null && one == null; t = t.BaseType)
                foreach (var m in t.GetMethods(kDeclared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null)
                        zero = m;
                    else if (n == 1 && one == null)
                        one = m;
                }
            found = withArg ? (one ?? zero) : (zero ?? one);
            s_Cache[key] = found;
            return found;
        }

        // Sends a message to one script; false when it has no such method.
        internal static bool Send(MonoBehaviour target, string name, object arg = null)
        {
            var method = Find(target.GetType(), name, arg != null);
            if (method == null)
                return false;
            Call(target, method, arg);
            return true;
        }

        // Sends a message to every script of the GameObject; true when any had the method.
        internal static bool SendToAll(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    received |= Send(mb, name, arg);
            return received;
        }

        // A returned IEnumerator (IEnumerator Start() ...) runs as a coroutine of the target.
        static void Call(MonoBehaviour target, MethodInfo method, object arg)
        {
            var ps = method.GetParameters();
            object[] args = ps.Length == 1 ? new[] { Coerce(arg, ps[0].ParameterType) } : null;
            try
            {
                if (method.Invoke(target, args) is IEnumerator routine)
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogError(target.GetType().Name + "." + method.Name + ": " + e.Message);
            }
        }

        static object Coerce(object arg, Type type)
        {
            if (arg == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg))
                return arg;
            try
            {
                if (type.IsEnum)
                    return arg is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, arg);
                return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return arg;
            }
        }
    }
}
