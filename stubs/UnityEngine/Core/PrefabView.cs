// Part of the engine stand-in's core (no Unity counterpart): builds a prefab asset from the plain view
// format described in Resources.cs. The prefab is an asset: it gets no messages and is not in the scene
// until it is instantiated.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabView
    {
        const BindingFlags kMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        struct Ref
        {
            public object target;
            public MemberInfo member;
            public string path;
        }

        internal static GameObject Build(string json, string defaultName)
        {
            var refs = new List<Ref>();
            GameObject root;
            Host.s_AssetDepth++;
            try
            {
                using (var doc = JsonDocument.Parse(json))
                    root = BuildNode(doc.RootElement, null, defaultName, refs);
            }
            finally
            {
                Host.s_AssetDepth--;
            }
            foreach (var r in refs)
            {
                var t = r.path.Length == 0 || r.path == "." ? root.transform : root.transform.Find(r.path);
                var type = MemberType(r.member);
                object value = null;
                if (t != null)
                    value = type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
                SetMember(r.target, r.member, value);
            }
            return root;
        }

        static GameObject BuildNode(JsonElement node, Transform parent, string defaultName, List<Ref> refs)
        {
            var go = new GameObject(node.TryGetProperty("name", out var n) ? n.GetString() : defaultName);
            if (parent != null)
                go.transform.SetParent(parent, false);
            if (node.TryGetProperty("active", out var active))
                go.m_ActiveSelf = active.GetBoolean();
            if (node.TryGetProperty("tag", out var tag))
                go.tag = tag.GetString();
            if (node.TryGetProperty("layer", out var layer))
                go.layer = layer.GetInt32();
            if (node.TryGetProperty("components", out var components))
                foreach (var entry in components.EnumerateArray())
                {
                    string typeName = entry.ValueKind == JsonValueKind.String ? entry.GetString() : entry.GetProperty("type").GetString();
                    var type = Resources.FindType(typeName, typeof(Component));
                    if (type == null)
                    {
                        // An unknown component type is dropped from the object with a warning,
                        // whereas a Unity prefab keeps a missing-script slot for it.
                        Debug.LogWarning("Prefab " + defaultName + ": unknown component type " + typeName);
                        continue;
                    }
                    var c = go.AddComponent(type);
                    if (c != null && entry.ValueKind == JsonValueKind.Object && entry.TryGetProperty("fields", out var fields))
                        foreach (var field in fields.EnumerateObject())
                            SetField(c, field, refs);
                }
            if (node.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray())
                    BuildNode(child, go.transform, "GameObject", refs);
            return go;
        }

        static void SetField(Component c, JsonProperty field, List<Ref> refs)
        {
            MemberInfo member = null;
            for (var t = c.GetType(); t != null && member == null; t = t.BaseType)
                member = (MemberInfo)t.GetField(field.Name, kMembers | BindingFlags.DeclaredOnly)
                    ?? t.GetProperty(field.Name, kMembers | BindingFlags.DeclaredOnly);
            if (member == null || (member is PropertyInfo p && !p.CanWrite))
            {
                Debug.LogWarning("Prefab: " + c.GetType().Name + " has no field " + field.Name);
                return;
            }
            if (field.Value.ValueKind == JsonValueKind.Object && field.Value.TryGetProperty("ref", out var path))
            {
                refs.Add(new Ref { target = c, member = member, path = path.GetString() });
                return;
            }
            var current = member is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)member).GetValue(c);
            SetMember(c, member, JsonUtility.ReadValue(field.Value, MemberType(member), current));
        }

        static Type MemberType(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }

        static void SetMember(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo f)
                f.SetValue(target, value);
            else
                ((PropertyInfo)m).SetValue(target, value);
        }
    }
}
