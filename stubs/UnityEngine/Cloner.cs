// Stand-in for the engine's object copy (Instantiate) and for what a scene or prefab would hold: objects are built
// from the host's tables as blank objects carrying the named components, with empty serialized fields filled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not an engine class: CloneObject copies a hierarchy by reflection, making each component
    /// with its parameterless constructor and then copying fields, where Unity goes through its
    /// serializer; fields declared in engine types are copied even when not serialized. Build,
    /// Carry and Fill make scene and prefab objects from component types alone, in place of the
    /// scene or prefab data Unity would read.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly)) yield return f;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true);

        /// <summary>Copies a whole hierarchy as the engine does: each component is made anew and its serialized data
        /// copied (lists, arrays and serializable classes deeply; references inside the hierarchy pointed at the copies,
        /// the rest kept); what is not serialized keeps the new component's own initial value.</summary>
        public static GameObject CloneObject(GameObject original, Transform parent, bool asset = false)
        {
            var map = new Dictionary<Object, Object>();
            bool suspended = Life.suspended;
            Life.suspended = true;
            GameObject root;
            try
            {
                root = CopyTree(original, parent, map, asset);
                root.name = original.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            }
            finally { Life.suspended = suspended; }
            if (!suspended && root.activeInHierarchy) Life.HierarchyActiveChanged(root, true);
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, bool asset)
        {
            var go = new GameObject(src.name, asset, src.transform is RectTransform);
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag; go.layer = src.layer;
            map[src] = go;
            var t = go.transform; var st = src.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform tr)
            {
                tr.anchorMin = sr.anchorMin; tr.anchorMax = sr.anchorMax; tr.pivot = sr.pivot; tr.sizeDelta = sr.sizeDelta;
            }
            if (parent != null) t.SetParentInternal(parent);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in st.children.ToArray()) CopyTree(child.gameObject, t, map, asset);
            return go;
        }

        static bool EngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(src.GetType()))
            {
                if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (!EngineType(f.DeclaringType) && !Serialized(f)) continue;
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    if (f.GetValue(src) is Events.UnityEventBase from && f.GetValue(dst) is Events.UnityEventBase to)
                        foreach (var (target, method, args) in from.persistent)
                            to.persistent.Add((target != null && map.TryGetValue(target, out var t2) ? t2 : target, method, args));
                    continue;
                }
                if (Copy(f.GetValue(src), map, depth, out var copied)) f.SetValue(dst, copied);
            }
        }

        /// <summary>The copy of a serialized value; false where the engine would not copy it (the new value stays).</summary>
        static bool Copy(object v, Dictionary<Object, Object> map, int depth, out object copied)
        {
            copied = v;
            switch (v)
            {
                case null: return true;
                case Object o: copied = map.TryGetValue(o, out var n) ? n : o; return true;
                case string _: return true;
                case Events.UnityEventBase _: return false;
                case Array arr:
                    var a = (Array)arr.Clone();
                    for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, depth + 1, out var e)) a.SetValue(e, i);
                    copied = a; return true;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in list) l.Add(Copy(x, map, depth + 1, out var e2) ? e2 : null);
                    copied = l; return true;
            }
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsValueType) return true;
            if (!type.IsDefined(typeof(SerializableAttribute), false) || depth > 7 || typeof(Delegate).IsAssignableFrom(type)) return false;
            var ctor = type.GetConstructor(All, null, Type.EmptyTypes, null);
            var made = ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, made, map, depth + 1);
            copied = made;
            return true;
        }

        /// <summary>A new object built from component types, inactive life until the whole tree stands.</summary>
        public static GameObject Build(string name, Type[] components, Transform parent, bool asset)
        {
            bool rect = components.Any(t => typeof(UI.Graphic).IsAssignableFrom(t) || t.Namespace == "UnityEngine.UI" || t == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(t));
            var go = new GameObject(name, asset, rect || parent is RectTransform);
            if (parent != null) go.transform.SetParentInternal(parent);
            foreach (var t in components) Carry(go, t);
            return go;
        }

        /// <summary>The component added to an object being built, with the ones it requires.</summary>
        public static void Carry(GameObject go, Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) { if (t == typeof(RectTransform)) go.EnsureRectTransform(); return; }
            foreach (var rt in RequireComponent.Of(t))
                if (!typeof(Transform).IsAssignableFrom(rt) && go.GetComponent(rt) == null) go.AddComponentInternal(rt, false);
            if (go.GetComponent(t) == null) go.AddComponentInternal(t, false);
        }

        /// <summary>Fills each empty serialized field of a component type with a blank child carrying it; arrays and lists empty.</summary>
        public static void Fill(GameObject go, int depth)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is Transform) continue;
                foreach (var f in Fields(c.GetType()))
                {
                    // An unset reference field gets a new blank child object here, where in Unity
                    // it would stay empty; strings and serializable class fields stay null, though
                    // Unity's serializer gives them an empty string and a new instance.
                    if (!Serialized(f) || f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    if (ft.IsArray) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
                    if (depth <= 0) continue;
                    if (ft == typeof(GameObject))
                    {
                        var child = Build(f.Name, Type.EmptyTypes, go.transform, go.isAsset);
                        f.SetValue(c, child);
                    }
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.IsInterface && ft.GetConstructor(All, null, Type.EmptyTypes, null) != null)
                    {
                        var child = Build(f.Name, new[] { ft }, go.transform, go.isAsset);
                        f.SetValue(c, typeof(Transform).IsAssignableFrom(ft) ? (object)child.transform : child.GetComponent(ft));
                        Fill(child, depth - 1);
                    }
                }
            }
        }
    }

}
