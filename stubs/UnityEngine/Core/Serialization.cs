// Part of the engine stand-in's core (no Unity counterpart): Unity's serialization rules, shared by
// AddComponent (serialized fields start non-null, as Unity's serializer leaves them), Instantiate
// (copies serialized fields) and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serialization
    {
        /// <summary>
        /// Nesting stops at depth 7 here, while the depth limit of Unity's serializer is 10.
        /// </summary>
        internal const int kMaxDepth = 7;
        const BindingFlags kDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_Copied = new Dictionary<Type, FieldInfo[]>();

        static bool IsCoreBase(Type t)
        {
            return t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)
                || t == typeof(Transform) || t == typeof(RectTransform);
        }

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // Types Unity serializes: primitives, strings, enums, UnityEngine.Object references, the engine's
        // structs (Vector3, Color ...), [Serializable] classes and structs, and arrays or List<T> of those.
        internal static bool IsSerializableType(Type t, bool element = false)
        {
            if (t.IsPrimitive)
                return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return !element && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), true);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return !element && IsSerializableType(t.GetGenericArguments()[0], true);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters)
                return false;
            if (t.IsValueType && IsEngineType(t))
                return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly;
        }

        static bool IsSerializedField(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized
                && IsSerializableType(f.FieldType);
        }

        // The serialized fields of a type, base class fields first.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Serialized.TryGetValue(type, out var fields))
                return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !IsCoreBase(t); t = t.BaseType)
                list.InsertRange(0, Array.FindAll(t.GetFields(kDeclared), IsSerializedField));
            return s_Serialized[type] = list.ToArray();
        }

        // The fields Instantiate copies: serialized ones of script types, every field of engine types
        // (their state lives in private fields).
        static FieldInfo[] CopiedFields(Type type)
        {
            if (s_Copied.TryGetValue(type, out var fields))
                return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !IsCoreBase(t); t = t.BaseType)
                list.InsertRange(0, IsEngineType(t) ? t.GetFields(kDeclared) : Array.FindAll(t.GetFields(kDeclared), IsSerializedField));
            return s_Copied[type] = list.ToArray();
        }

        internal static object Create(Type t)
        {
            return t.IsValueType || t.GetConstructor(kDeclared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
        }

        // Null serialized strings, arrays, lists and serializable class fields become empty values, nested
        // objects included, as after Unity's deserialization.
        internal static void InitSerializedFields(object obj, int depth)
        {
            foreach (var f in SerializedFields(obj.GetType()))
            {
                var t = f.FieldType;
                if (t.IsValueType || typeof(Object).IsAssignableFrom(t))
                    continue;
                var value = f.GetValue(obj);
                if (value == null)
                {
                    if (t == typeof(string))
                        value = "";
                    else if (t.IsArray)
                        value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (depth < kMaxDepth)
                        value = Create(t);
                    else
                        continue;
                    f.SetValue(obj, value);
                }
                if (depth >= kMaxDepth || value is string)
                    continue;
                if (value is IList list)
                {
                    foreach (var item in list)
                        if (item != null && !(item is Object) && !(item is string) && !item.GetType().IsValueType)
                            InitSerializedFields(item, depth + 1);
                }
                else
                    InitSerializedFields(value, depth + 1);
            }
        }

        // Copies the state of one object into its clone, mapping references to cloned objects.
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in CopiedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            // Past the depth limit, the clone shares the original's object here, whereas Unity's
            // serializer stops and leaves deeper data out.
            if (t.IsValueType || v is string || v is Delegate || depth >= kMaxDepth)
                return v;
            if (v is UnityEventBase e)
                return e.CloneForInstantiate(map);
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                    copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry entry in d)
                    copy[entry.Key] = CopyValue(entry.Value, map, depth + 1);
                return copy;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly)
            {
                var copy = Create(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }
}
