// Stand-in only: lays out what the host's table says a scene object or a prefab holds beyond its root's
// components, one line a part (EngineLoop.Layouts):
//   a/b+T1+T2           children by path, made when missing, the last carrying the types (their serialized parts
//                       filled, as a part of a scene or prefab is)
//   [path:]m=value      a member (field or property) of a component at path (the object itself when none):
//                       "@key" a prefab of the table, "-" none (a filled part is dropped), a child path for an
//                       object or component, a name for art (a blank placeholder), else a number, flag, text or "x,y"
//   [path:]m[3] or m[a,b,c] [+T] [=@key] [in path]
//                       an array or list of that many items (or of these names): blank children carrying the element
//                       type and the types named, or copies of a prefab, put under the object (or under `in path`);
//                       a name with '/' is the part at that path (each part, with '*'), made when missing; "-" none;
//                       art as placeholders; numbers and texts as written (a dropdown's options as their texts)
//   a/b[3] [+T] [=@key] that many children b0, b1, ... under a, blank with the types named or copies of a prefab
//   [path:]active=false the object shown or hidden
//   [path:]e+=t.M(arg)  a call the event e holds (as the editor sets it on a button's onClick): method M of the
//                       object at path t under the root ("" the root; its own or its components' methods), or a
//                       method of the type named t (an instance one is called on the scene's object of that type);
//                       arg as a member's value, none for a method without one
// A path segment ending in '*' stands for each child whose name starts so. Art of the table takes "m=value" lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Layout
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Apply(GameObject root, IEnumerable<string> lines)
        {
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.Length == 0) continue;
                try { ApplyLine(root, line); }
                catch (Exception ex) { Debug.LogError("layout of " + root.name + ": \"" + line + "\": " + ex.Message); }
            }
        }

        /// <summary>"m=value" lines on art: a number, flag or text for a member of its own.</summary>
        public static void Apply(Object art, IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                int eq = line.IndexOf('=');
                var p = art.GetType().GetProperty(line.Substring(0, eq).Trim(), All);
                p.SetValue(art, Convert.ChangeType(line.Substring(eq + 1).Trim(), p.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        static void ApplyLine(GameObject root, string line)
        {
            int eq = line.IndexOf('='), br = line.IndexOf('[');
            if (eq < 0 && br < 0)
            {
                var parts = line.Split('+');
                foreach (var t in Targets(root, parts[0], true))
                    foreach (var type in parts.Skip(1).Select(EngineLoop.TypeNamed))
                    {
                        if (t.GetComponent(type) != null) continue;
                        Cloner.Carry(t, type);
                        Cloner.Fill(t, 2);
                    }
                return;
            }
            int head = Math.Min(eq < 0 ? int.MaxValue : eq, br < 0 ? int.MaxValue : br);
            int colon = line.LastIndexOf(':', head), slash = line.LastIndexOf('/', head);
            if (head == br && colon < 0 && slash >= 0)
            {
                foreach (var t in Targets(root, line.Substring(0, slash), true))
                    Items(root, t, line.Substring(slash + 1, br - slash - 1), typeof(GameObject[]), line.Substring(br));
                return;
            }
            string path = colon < 0 ? "" : line.Substring(0, colon);
            string member = line.Substring(colon + 1, head - colon - 1).Trim();
            foreach (var target in Targets(root, path, false))
            {
                if (member.EndsWith("+")) { Call(root, target, member.TrimEnd('+'), line.Substring(eq + 1).Trim()); continue; }
                if (member == "active") { target.SetActive(bool.Parse(line.Substring(eq + 1))); continue; }
                var (type, set, get) = Member(target, member);
                if (head == br) set(Items(root, target, member, type, line.Substring(br)));
                else set(Value(root, type, line.Substring(eq + 1).Trim(), get()));
            }
        }

        /// <summary>The objects a path names under the root; made when missing where make is set.</summary>
        static IEnumerable<GameObject> Targets(GameObject root, string path, bool make)
        {
            IEnumerable<Transform> at = new[] { root.transform };
            foreach (var seg in path.Split('/').Where(s => s.Length > 0))
                at = at.SelectMany(t =>
                {
                    if (seg.EndsWith("*")) return t.children.Where(c => c.name.StartsWith(seg.TrimEnd('*'))).ToArray();
                    var found = t.children.FirstOrDefault(c => c.name == seg);
                    if (found == null && make) found = Cloner.Build(seg, Type.EmptyTypes, t, root.isAsset).transform;
                    if (found == null) throw new ArgumentException("no part " + seg + " under " + t.name);
                    return new[] { found };
                }).ToArray();
            return at.Select(t => t.gameObject).ToArray();
        }

        static (Type type, Action<object> set, Func<object> get) Member(GameObject go, string name)
        {
            foreach (var c in go.components.Where(c => !(c is Transform)).Concat(go.components.Where(c => c is Transform)))
                for (var t = c.GetType(); t != null && t != typeof(object); t = t.BaseType)
                {
                    if (t.GetField(name, All | BindingFlags.DeclaredOnly) is FieldInfo f)
                        return (f.FieldType, v => f.SetValue(c, v), () => f.GetValue(c));
                    if (t.GetProperty(name, All | BindingFlags.DeclaredOnly) is PropertyInfo p && p.CanWrite)
                        return (p.PropertyType, v => p.SetValue(c, v), () => p.GetValue(c));
                }
            throw new ArgumentException("no member " + name + " on " + go.name);
        }

        static object Value(GameObject root, Type type, string text, object old)
        {
            if (text == "-")
            {
                var part = old as GameObject ?? (old as Component)?.gameObject;
                if (!Object.IsNull(part) && part.transform.IsChildOf(root.transform) && part != root) Object.DestroyImmediate(part);
                return null;
            }
            if (text.StartsWith("@")) return Of(Resources.Prefab(text.Substring(1)), type);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return Of(Targets(root, text, false).First(), type);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Placeholder(type, text);
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(UI.Dropdown.OptionData)) return new UI.Dropdown.OptionData { text = text };
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                var n = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>"t.M(arg)" added to the persistent calls of the event.</summary>
        static void Call(GameObject root, GameObject owner, string member, string text)
        {
            var (_, _, get) = Member(owner, member);
            int open = text.IndexOf('('), dot = text.LastIndexOf('.', open);
            string at = text.Substring(0, dot), name = text.Substring(dot + 1, open - dot - 1);
            string arg = text.Substring(open + 1, text.LastIndexOf(')') - open - 1).Trim();
            var go = root.transform.Find(at)?.gameObject;
            var targets = go == null ? new object[] { null } : new object[] { go }.Concat(go.components).ToArray();
            foreach (var target in targets)
            {
                var type = target?.GetType() ?? EngineLoop.TypeNamed(at);
                var flags = (target == null ? BindingFlags.Static | BindingFlags.Instance : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
                var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) == (arg.Length == 0 ? 0 : 1));
                if (method == null) continue;
                var args = method.GetParameters().Select((p, i) => i == 0 && arg.Length > 0 ? Value(root, p.ParameterType, arg, null) : p.DefaultValue).ToArray();
                ((Events.UnityEventBase)get()).persistent.Add(((Object)target, method, args));
                return;
            }
            throw new ArgumentException("no method " + text);
        }

        static object Of(GameObject go, Type type) =>
            go == null ? null : type == typeof(GameObject) || type == typeof(Object) ? go : typeof(Transform).IsAssignableFrom(type) ? (object)go.transform : go.GetComponent(type);

        /// <summary>"[n or names] +T.. =@key in path": the array or list of a member.</summary>
        static object Items(GameObject root, GameObject owner, string member, Type type, string spec)
        {
            int close = spec.IndexOf(']');
            var names = spec.Substring(1, close - 1).Split(',').Select(s => s.Trim()).ToArray();
            var rest = spec.Substring(close + 1);
            string under = null, prefab = null;
            int inAt = rest.IndexOf(" in ");
            if (inAt >= 0) { under = rest.Substring(inAt + 4).Trim(); rest = rest.Substring(0, inAt); }
            int at = rest.IndexOf("=@");
            if (at >= 0) { prefab = rest.Substring(at + 2).Trim(); rest = rest.Substring(0, at); }
            var extra = rest.Split('+').Select(s => s.Trim()).Where(s => s.Length > 0).Select(EngineLoop.TypeNamed).ToArray();
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            bool objects = element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element);
            if (names.Length == 1 && int.TryParse(names[0], out int count) && (objects || typeof(Object).IsAssignableFrom(element)))
                names = Enumerable.Range(0, count).Select(i => member + i).ToArray();
            var parent = under == null ? owner.transform : Targets(root, under, true).First().transform;
            var types = (element == typeof(GameObject) || element == typeof(Transform) ? Type.EmptyTypes : new[] { element }).Concat(extra).ToArray();
            var items = new List<object>();
            foreach (var name in names)
            {
                if (!objects && typeof(Object).IsAssignableFrom(element)) { items.Add(Resources.Placeholder(element, name)); continue; }
                if (!objects) { items.Add(Value(root, element, name, null)); continue; }
                if (name == "-") { items.Add(null); continue; }
                GameObject go;
                if (name.Contains('/'))
                {
                    foreach (var part in Targets(root, name, true))
                    {
                        foreach (var t in types) Cloner.Carry(part, t);
                        items.Add(Of(part, element));
                    }
                    continue;
                }
                if (prefab != null)
                {
                    go = Cloner.CloneObject(Resources.Prefab(prefab), parent, root.isAsset);
                    go.name = name;
                    foreach (var t in extra) Cloner.Carry(go, t);
                }
                else
                {
                    go = Cloner.Build(name, types, parent, root.isAsset);
                    Cloner.Fill(go, 2);
                }
                items.Add(Of(go, element));
            }
            if (type.IsArray)
            {
                var arr = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (var i in items) list.Add(i);
            return list;
        }
    }
}
