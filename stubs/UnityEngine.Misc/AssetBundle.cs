// Stand-in for the engine's asset bundles (UnityEngine). Nothing is unpacked here: a bundle file, in the stand-in's
// own format, is a plain text list of the asset names it holds, one a line, each the path of a prefab in the host's
// table (EngineLoop.Prefabs) or a bare name. A file that does not exist gives null, as in the engine.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        string[] assetNames;

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var names = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return new AssetBundle { name = Path.GetFileName(path), assetNames = names };
        }

        public string[] GetAllAssetNames() => assetNames.Select(n => n.ToLowerInvariant()).ToArray();

        /// <summary>The host's prefab that the bundle lists under this name (its file name, any case).</summary>
        public Object LoadAsset(string name)
        {
            var path = assetNames.FirstOrDefault(n => string.Equals(Path.GetFileNameWithoutExtension(n), name, StringComparison.OrdinalIgnoreCase)
                                                      || string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return path != null && EngineLoop.Prefabs.ContainsKey(path) ? Resources.Prefab(path) : null;
        }

        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
