// Stand-in for the engine's scene loading: a load destroys what is not kept across loads, creates the scene's root
// objects from the host's table (EngineLoop.Scenes) and raises sceneLoaded. Engine scenes themselves are not written.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A load waits for the next EngineLoop.Step and runs there in full, so the operation
    /// LoadSceneAsync returns is done by the end of that step and reports no progress, where Unity
    /// can spread an async load over several frames. Scene carries only a name and IsValid, without
    /// the path, buildIndex, isLoaded or GetRootGameObjects that Unity's Scene has.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        internal string sceneName;
        public string name => sceneName ?? "";
        public bool IsValid() => handle != 0;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        static int nextHandle = 1;
        internal static readonly List<Scene> loaded = new List<Scene>();
        static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineLoop.pendingLoads.Add(() => Load(sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            EngineLoop.pendingLoads.Add(() => Load(sceneName, mode, op));
            return op;
        }
        static void Unload(Scene s)
        {
            foreach (var go in EngineLoop.SceneObjects().Where(g => g.transform.parent == null && g.ownerScene.handle == s.handle && !g.keptAcrossLoads).ToArray())
                go.DestroyNow();
            loaded.Remove(s);
            sceneUnloaded?.Invoke(s);
        }

        static void Load(string sceneName, LoadSceneMode mode, AsyncOperation op)
        {
            if (!EngineLoop.Scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                op?.Finish();
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                EngineLoop.FlushDestroys();
                foreach (var s in loaded.ToArray()) Unload(s);
                foreach (var go in EngineLoop.SceneObjects().Where(g => g.transform.parent == null && !g.keptAcrossLoads).ToArray()) go.DestroyNow();
            }
            var scene = new Scene { handle = nextHandle++, sceneName = sceneName };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single || !active.IsValid()) active = scene;
            var roots = new List<GameObject>();
            var laid = new List<(GameObject, string)>();
            Life.suspended = true;
            try
            {
                foreach (var (path, components) in EngineLoop.Scenes[sceneName])
                {
                    Transform parent = null;
                    var parts = path.Split('/');
                    for (int i = 0; i < parts.Length - 1; i++)
                    {
                        var existing = parent == null ? roots.FirstOrDefault(r => r.name == parts[i])?.transform : parent.Find(parts[i]);
                        if (existing == null)
                        {
                            var made = Cloner.Build(parts[i], Type.EmptyTypes, parent, false);
                            made.ownerScene = scene;
                            if (parent == null) roots.Add(made);
                            existing = made.transform;
                        }
                        parent = existing;
                    }
                    var go = Cloner.Build(parts[parts.Length - 1], components, parent, false);
                    go.ownerScene = scene;
                    if (parent == null) roots.Add(go);
                    laid.Add((go, path));
                }
                foreach (var r in roots) foreach (var g in r.transform.Walk(true).ToArray()) Cloner.Fill(g, 3);
                foreach (var (go, path) in laid)
                    if (EngineLoop.Layouts.TryGetValue(sceneName + ":" + path, out var layout)) Layout.Apply(go, layout);
            }
            finally { Life.suspended = false; }
            foreach (var r in roots) Life.HierarchyActiveChanged(r, true);
            sceneLoaded?.Invoke(scene, mode);
            op?.Finish();
        }

        /// <summary>
        /// No engine counterpart: this forgets the loaded and active scenes and drops every
        /// sceneLoaded and sceneUnloaded handler.
        /// </summary>
        internal static void Reset()
        {
            loaded.Clear(); active = default; sceneLoaded = null; sceneUnloaded = null;
        }
    }
}
