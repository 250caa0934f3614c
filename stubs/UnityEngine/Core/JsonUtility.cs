// Stand-in for UnityEngine.JsonUtility: JSON by Unity's rules (public and [SerializeField] fields of
// serializable types, arrays and List<T>, enums as numbers, nested [Serializable] objects; no properties
// or dictionaries), on System.Text.Json's reader.
using System;
using System.Collections;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only reading is offered here, while Unity's JsonUtility also has ToJson.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonDocumentOptions kRead = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            var obj = Serialization.Create(type);
            FromJsonOverwrite(json, obj);
            Serialization.InitSerializedFields(obj, 0);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
                return;
            using (var doc = Parse(json))
                Overwrite(objectToOverwrite, doc.RootElement);
        }

        static JsonDocument Parse(string json)
        {
            try
            {
                var doc = JsonDocument.Parse(json, kRead);
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                return doc;
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
        }

        static void Overwrite(object obj, JsonElement json)
        {
            foreach (var f in Serialization.SerializedFields(obj.GetType()))
                if (json.TryGetProperty(f.Name, out var value))
                    f.SetValue(obj, ReadValue(value, f.FieldType, f.GetValue(obj)));
        }

        // Reads a JSON value as the given type; a value of the wrong kind leaves the old one.
        internal static object ReadValue(JsonElement v, Type t, object existing)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.String:
                    if (t == typeof(string))
                        return v.GetString();
                    if (t.IsEnum)
                        return Enum.TryParse(t, v.GetString(), true, out var e) ? e : existing;
                    return existing;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return t == typeof(bool) ? v.GetBoolean() : existing;
                case JsonValueKind.Number:
                    if (t.IsEnum)
                        return Enum.ToObject(t, v.TryGetInt64(out var n) ? n : (long)v.GetDouble());
                    if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                        return Convert.ChangeType(v.GetDouble(), t);
                    if (t == typeof(bool))
                        return v.GetDouble() != 0.0;
                    if (t.IsPrimitive)
                        return Convert.ChangeType(v.TryGetInt64(out var i) ? i : (long)v.GetDouble(), t);
                    return t == typeof(string) ? v.GetRawText() : existing;
                case JsonValueKind.Array:
                    if (t.IsArray)
                    {
                        var elementType = t.GetElementType();
                        var array = Array.CreateInstance(elementType, v.GetArrayLength());
                        int k = 0;
                        foreach (var item in v.EnumerateArray())
                            array.SetValue(ReadValue(item, elementType, DefaultOf(elementType)), k++);
                        return array;
                    }
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                    {
                        var elementType = t.GetGenericArguments()[0];
                        var list = (IList)Activator.CreateInstance(t);
                        foreach (var item in v.EnumerateArray())
                            list.Add(ReadValue(item, elementType, DefaultOf(elementType)));
                        return list;
                    }
                    return existing;
                case JsonValueKind.Object:
                    // An object reference, which Unity writes as an instanceID entry and resolves,
                    // keeps its old value here.
                    if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t == typeof(string) || t.IsArray || t.IsEnum)
                        return existing;
                    var target = existing ?? Serialization.Create(t);
                    Overwrite(target, v);
                    return target;
                default:
                    return existing;
            }
        }

        static object DefaultOf(Type t)
        {
            if (t.IsValueType)
                return Activator.CreateInstance(t);
            return typeof(Object).IsAssignableFrom(t) || t == typeof(string) ? null : Serialization.Create(t);
        }
    }
}
