// Part of the engine stand-in (README, "Stand-ins"): Instantiate's copy of a GameObject tree. As in Unity,
// a game script's serialized fields (public or [SerializeField]) are copied, lists and serializable objects
// deeply, and references to objects inside the copied tree point at their copies. The stand-in's own
// components (UnityEngine and the other stand-in libraries) copy all their state, their serialized fields
// the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree for Instantiate in two passes. CopyObjects first builds the new
    /// objects and components depth first, recording each original against its copy in a shared
    /// map. Only after the whole tree exists does CopyFields copy field values, so that references
    /// to objects inside the tree can be redirected through the map. The copy then takes the
    /// source's local transform and an optional parent, position and rotation. It enters the scene
    /// when it has no parent or its parent is in the scene.
    /// </summary>
    static class Cloner
    {
        internal static GameObject CloneTree(GameObject src, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyObjects(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            Transform t = clone.transform;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (parent is not null) t.SetParent(parent, worldPositionStays && !position.HasValue);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            bool inScene = parent is null || parent.gameObject.m_InScene;
            if (inScene)
            {
                Engine.EnterScene(clone);
                if (clone.activeInHierarchy) Engine.HierarchyActiveChanged(clone, true);
            }
            return clone;
        }

        static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map)
        {
            bool rect = src.transform is RectTransform;
            var go = new GameObject(src.name, false, rect ? new[] { typeof(RectTransform) } : new Type[0]);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            if (rect) CopyAll(src.transform, go.transform, typeof(RectTransform), map);
            foreach (var c in src.m_Components.Where(c => !(c is Transform) && !c.m_Destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.m_Components.Add(copy);
                map[c] = copy;
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledSilently(b.enabled);
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CopyObjects(child.gameObject, map);
                cc.transform.SetParentRaw(go.transform);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
                cc.transform.localScale = child.localScale;
            }
            return go;
        }

        static bool IsStandIn(Type t) => t.Assembly == typeof(Object).Assembly && StandInNamespace(t.Namespace);
        static bool StandInNamespace(string ns) =>
            ns is not null && (ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro") || ns.StartsWith("DG.") || ns == "SuperScrollView" || ns == "UniGif");

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                CopyAll(src, dst, t, map);
        }

        static void CopyAll(object src, object dst, Type t, Dictionary<Object, Object> map)
        {
            bool standIn = IsStandIn(t);
            var serialized = JsonUtility.SerializedFields(src.GetType()).ToList();
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsNotSerialized) continue;
                if (!standIn && !serialized.Contains(f)) continue;
                if (standIn && f.IsInitOnly) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, standIn && !serialized.Contains(f)));
            }
        }

        static object CopyValue(object v, Type t, Dictionary<Object, Object> map, bool shallow)
        {
            if (v is null) return null;
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (shallow || t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array a)
            {
                var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map, false), i);
                return arr;
            }
            if (v is IList list && t.IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) l.Add(CopyValue(e, t.GetGenericArguments()[0], map, false));
                return l;
            }
            if (t.IsValueType || !v.GetType().IsSerializable) return v;
            // Unity's serializer also copies classes that have no parameterless constructor (GPUAnimationClip).
            var copy = JsonUtility.Create(v.GetType());
            foreach (var f in JsonUtility.SerializedFields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, false));
            return copy;
        }
    }
}
