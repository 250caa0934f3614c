// Stand-in for UnityEngine.Resources: loads from the Resources folder beside the program
// (AppContext.BaseDirectory/Resources), looking for, in order:
//   <path>.prefab.json  a GameObject prefab in the stand-in's plain view format:
//       { "name": "Marker", "active": true, "tag": "Untagged", "layer": 0,
//         "components": [ "LocatableMarker", { "type": "UnityEngine.UI.Image", "fields": { "m_Color": { "r": 1, "g": 0, "b": 0, "a": 1 } } },
//                         { "type": "RectTransform", "fields": { "sizeDelta": { "x": 40, "y": 40 } } } ],
//         "children": [ { "name": "Label", "components": [ "UnityEngine.UI.Text" ] } ] }
//     Component types by full or short name; "Transform"/"RectTransform" entries set the object's own
//     transform. "fields" sets fields (any access) or settable properties by name, with JsonUtility's
//     value rules; { "ref": "Child/Path" } refers to an object of the prefab ("" is its root) as a
//     GameObject, Transform or component of the member's type. Only name is required.
//   <path>.json | .txt | .bytes | .xml | .csv  a TextAsset.
//   <path>.asset.json  { "type": "Material" }: a blank asset of that type (an art or data asset type:
//       a UnityEngine.Object subclass with a parameterless constructor other than Component, GameObject
//       and TextAsset: Sprite, Texture2D, AudioClip, Material ...), named after the path.
// A path with no file, or whose file is not of the asked type, is null, as in Unity. Loads are cached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] kTextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            string file = Path.Combine(Root, path);
            string name = Path.GetFileName(path);
            bool wantsPrefab = type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
            if (wantsPrefab && File.Exists(file + ".prefab.json"))
            {
                var prefab = (GameObject)Cached("prefab|" + path, () => PrefabView.Build(File.ReadAllText(file + ".prefab.json"), name));
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in kTextExtensions)
                    if (File.Exists(file + ext))
                        return Cached("text|" + path, () => new TextAsset(File.ReadAllBytes(file + ext), name));
            if (File.Exists(file + ".asset.json"))
            {
                Type assetType;
                using (var doc = JsonDocument.Parse(File.ReadAllText(file + ".asset.json")))
                    assetType = FindType(doc.RootElement.GetProperty("type").GetString(), typeof(Object));
                return assetType != null && type.IsAssignableFrom(assetType) ? Cached("asset|" + path, () => Placeholder(assetType, name)) : null;
            }
            return null;
        }

        // The same asset for the same path, as long as it is not destroyed.
        static Object Cached(string key, Func<Object> load)
        {
            if (s_Cache.TryGetValue(key, out var cached) && !Object.IsNull(cached))
                return cached;
            var loaded = load();
            if (!(loaded is null))
                s_Cache[key] = loaded;
            return loaded;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void Reset() { s_Cache.Clear(); }

        static Object Placeholder(Type type, string name)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)
                || type == typeof(GameObject) || type == typeof(TextAsset)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        // A type by full or short name, from any loaded assembly, that derives from baseType.
        internal static Type FindType(string typeName, Type baseType)
        {
            string key = typeName + "|" + baseType.FullName;
            if (s_Types.TryGetValue(key, out var found))
                return found;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (var t in types)
                    if ((t.FullName == typeName || (found == null && t.Name == typeName)) && baseType.IsAssignableFrom(t))
                    {
                        found = t;
                        if (t.FullName == typeName)
                            return s_Types[key] = t;
                    }
            }
            return s_Types[key] = found;
        }
    }
}
