// Stand-in for the engine's asset bundles (UnityEngine): nothing can be downloaded or unpacked here, so a file
// that does not exist gives null, as in the engine, and an existing file gives a bundle that holds no assets.
using System.IO;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public string[] GetAllAssetNames() => new string[0];
        public Object LoadAsset(string name) => null;
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}
