// Stand-in for the engine's Resources: a blank placeholder for art (sprite, texture, clip, material), the host's
// table for prefabs, and data files (TextAsset) read from the project's Resources folder.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            if (type == typeof(Object) && EngineLoop.Assets.TryGetValue(path, out var art)) type = art;
            if (EngineLoop.Prefabs.ContainsKey(path) && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                var prefab = Prefab(path);
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var file = DataFile(path);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object)) return null;
            // Any type not handled above, such as a sprite or clip, gives a new blank object named
            // after the path's last part on each call, even where no asset exists, unlike Unity,
            // which returns null for a missing asset.
            var placeholder = Placeholder(type, Path.GetFileName(path));
            if (EngineLoop.Layouts.TryGetValue(path, out var values)) Layout.Apply(placeholder, values);
            return placeholder;
        }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }

        static readonly System.Collections.Generic.Dictionary<string, GameObject> prefabs = new System.Collections.Generic.Dictionary<string, GameObject>();
        internal static void Forget() => prefabs.Clear();
        /// <summary>The prefab of the host's table at this path, built once: its root's components, their serialized
        /// parts filled, then laid out as the table says.</summary>
        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var p) && p != null) return p;
            if (!EngineLoop.Prefabs.TryGetValue(path, out var components)) throw new ArgumentException("no prefab " + path);
            p = prefabs[path] = Cloner.Build(Path.GetFileName(path), components, null, true);
            Cloner.Fill(p, 3);
            if (EngineLoop.Layouts.TryGetValue(path, out var layout)) Layout.Apply(p, layout);
            return p;
        }

        static string DataFile(string path)
        {
            var dir = Path.Combine(EngineLoop.ResourcesFolder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(path);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type.IsAbstract) type = typeof(Sprite);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
    }
}
