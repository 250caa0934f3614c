// Part of the engine stand-in's core (no Unity counterpart): what Object.Instantiate does. A GameObject
// is cloned with its children and components; serialized fields (every field of engine components) are
// copied, and references to objects inside the original are remapped to their clones.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Cloning
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool noParent)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
                return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            GameObject clone;
            Host.s_DeferDepth++;
            try
            {
                clone = CreateTree(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component c)
                        CopyComponent(c, (Component)pair.Value, map);
                clone.m_Name = source.m_Name + "(Clone)";
                var t = clone.m_Transform;
                if (noParent || worldSpace)
                {
                    t.m_LocalPosition = source.m_Transform.position;
                    t.m_LocalRotation = source.m_Transform.rotation;
                }
                if (!noParent && !Object.IsNull(parent))
                    t.SetParent(parent, worldSpace);
            }
            finally
            {
                Host.s_DeferDepth--;
            }
            if (Host.s_DeferDepth == 0)
                Host.Activate(clone);
            return original is GameObject ? clone : map[original];
        }

        // Creates the objects and components first, so that every reference can be remapped afterwards.
        static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.m_Name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            if (source.m_Transform is RectTransform)
                go.AddComponent(typeof(RectTransform));
            map[source] = go;
            map[source.m_Transform] = go.m_Transform;
            foreach (var c in source.m_Components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                Host.OnComponentAdded(copy);
                map[c] = copy;
            }
            foreach (var child in source.m_Transform.m_Children)
            {
                var childCopy = CreateTree(child.m_GameObject, map).m_Transform;
                childCopy.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy);
            }
            return go;
        }

        static void CopyComponent(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Transform t)
            {
                ((Transform)target).CopyLocalFrom(t);
                return;
            }
            if (source is Behaviour b)
                ((Behaviour)target).m_Enabled = b.m_Enabled;
            Serialization.CopyFields(source, target, map, 0);
        }
    }
}
