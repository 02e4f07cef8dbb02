/*
 * Keeps a static registry of Unity asset bundles stored in per-game folders under the persistent
 * data path, and starts, joins or restarts their download coroutines. ScanBundleDirectories runs
 * once. For each game folder it reads a version-named XML dependency file into bundleValues and
 * bundleSizes, briefly opens each listed bundle to map asset short names to bundle names in
 * assetIndex, and marks the folder in loadedGroups. LoadResource then resolves a lowercase asset
 * name through the prefab cache, the asset cache and assetIndex. It opens the bundle and its
 * parent chain from disk and keeps them in loadedBundles until UnloadAllBundles. RequestBundle
 * keeps one DownloadEntry per name in downloads, so a repeat request joins the running coroutine's
 * callbacks. ScanBundleDirectories must run before LoadResource, because bundleValues and
 * parentBundles start null.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

namespace u
{
	public static partial class AssetBundleManager
	{
		/// <summary>
		/// Suffix added to each bundle name to form its file path under the persistent folder.
		/// </summary>
		private static string bundleExtension = ".bytes";

		private static string zipExtension = ".zip";

		private static string remoteUrl = string.Empty;

		private static string localUrl = string.Empty;

		/// <summary>
		/// Rebuilt by every RequestBundle call as the streaming assets root plus the Android
		/// subfolder.
		/// </summary>
		private static string streamingPath = Application.streamingAssetsPath;

		private static string persistentUrl = "file:///" + Application.persistentDataPath;

		/// <summary>
		/// Root of the per-game folders that ScanBundleDirectories scans and DeleteBundleFolder
		/// removes.
		/// </summary>
		private static string persistentPath = Application.persistentDataPath;

		/// <summary>
		/// Guard that makes ScanBundleDirectories do its work only once; nothing in this class
		/// resets it.
		/// </summary>
		private static bool initialized = false;

		/// <summary>
		/// Bundle names listed by any scanned dependency file; LoadBundleWithDependencies refuses
		/// to open a name that is not here.
		/// </summary>
		private static HashSet<string> availableBundles = new HashSet<string>();

		private static string[] bundleList = null;

		/// <summary>
		/// Group folder name -&gt; (asset file name without folder or extension -&gt; bundle name);
		/// when two bundles in a group hold the same short name, the first one indexed keeps it.
		/// </summary>
		private static Dictionary<string, Dictionary<string, string>> assetIndex = new Dictionary<string, Dictionary<string, string>>();

		private static AssetBundle cachedBundle = null;

		/// <summary>
		/// Holds at most one scene bundle; loading another scene unloads the previous one with
		/// Unload(true) first.
		/// </summary>
		private static AssetBundle sceneBundle = null;

		private static Dictionary<string, List<string>> bundleDependencies;

		/// <summary>
		/// Child bundle -&gt; parent bundle; LoadBundleWithDependencies follows these links up to a
		/// root before opening anything.
		/// </summary>
		private static Dictionary<string, string> parentBundles;

		/// <summary>
		/// Dependency-file NAME -&gt; VALUE text, where VALUE is the bundle file name that the
		/// other methods use.
		/// </summary>
		private static Dictionary<string, string> bundleValues;

		/// <summary>
		/// Filled instead of bundleValues when ReadDependFile is called with pending set.
		/// </summary>
		private static Dictionary<string, string> pendingBundleValues;

		/// <summary>
		/// SIZE text kept as a string; only values that parse as long are added to totalSize.
		/// </summary>
		private static Dictionary<string, string> bundleSizes;

		private static Dictionary<string, string> pendingBundleSizes;

		private static HashSet<string> bundleNameSet;

		private static HashSet<string> sessionBundleSet;

		/// <summary>
		/// Groups whose scan indexed at least one asset; RequestBundle completes at once for these.
		/// </summary>
		private static Dictionary<string, bool> loadedGroups = new Dictionary<string, bool>();

		/// <summary>
		/// Checked first by LoadResource through GetCachedPrefab, before any bundle lookup.
		/// </summary>
		private static Dictionary<string, GameObject> cachedPrefabs = new Dictionary<string, GameObject>();

		/// <summary>
		/// Loaded assets keyed by lowercase asset name; UnloadAllBundles clears it.
		/// </summary>
		private static Dictionary<string, UnityEngine.Object> loadedAssets = new Dictionary<string, UnityEngine.Object>();

		/// <summary>
		/// Bundles opened by LoadBundleWithDependencies; UnloadAllBundles unloads and clears them.
		/// </summary>
		private static Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();

		/// <summary>
		/// Searched like loadedBundles but never cleared by UnloadAllBundles, so bundles here stay
		/// in memory.
		/// </summary>
		private static Dictionary<string, AssetBundle> residentBundles = new Dictionary<string, AssetBundle>();

		public static string ManifestFileName = "assetBundleManifest.bytes";
        public static string DependFileName = "assetBundleDepend.bytes";
        public static string DependXmlName = "assetBundleDepend.xml";

		private static int bufferSize = 1024;

		/// <summary>
		/// Reset at the start of every ReadDependFile call, so it holds only the sum of the most
		/// recently read non-pending file.
		/// </summary>
		private static long totalSize = 0L;

		private static long pendingSize = 0L;

		private static string fileUrlPrefix = "file:///";

		/// <summary>
		/// One entry per requested name while its download is tracked; the callbacks are multicast
		/// delegates that collect every joining caller.
		/// </summary>
		private static Dictionary<string, DownloadEntry> downloads = new Dictionary<string, DownloadEntry>();

		/// <summary>
		/// Detaches every listener but keeps the entries, so a later RequestBundle for the same
		/// name still joins rather than starting a second coroutine.
		/// </summary>
		public static void ClearAllCallbacks()
		{
			foreach (KeyValuePair<string, DownloadEntry> item in downloads)
			{
				item.Value.LoadCallbacks = null;
				item.Value.ProgressCallbacks = null;
			}
		}

		/// <summary>
		/// Delegate subtraction removes the last matching subscription of each handler; an unknown
		/// name does nothing.
		/// </summary>
		public static void RemoveDownloadCallbacks(string _bundeleName, LoadCompleteHandler _finishCallback, ProgressHandler _progressCallback)
		{
			if (downloads.ContainsKey(_bundeleName))
			{
				downloads[_bundeleName].LoadCallbacks -= _finishCallback;
				downloads[_bundeleName].ProgressCallbacks -= _progressCallback;
			}
		}

		/// <summary>
		/// Opens bundle file a synchronously and records each asset's short name against bundle
		/// name b under group c, then unloads it with Unload(true). For example, asset
		/// "assets/ui/card.prefab" in bundle "ui_b" for group "Big2" gives
		/// assetIndex["Big2"]["card"] = "ui_b". A null group returns before any asset is read.
		/// </summary>
		private static void IndexBundleAssets(string a, string b, string c)
		{
			AssetBundle assetBundle = AssetBundle.LoadFromFile(a);
			if (!(assetBundle != null) || c == null)
			{
				return;
			}
			string[] allAssetNames = assetBundle.GetAllAssetNames();
			for (int i = 0; i < allAssetNames.Length; i++)
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(allAssetNames[i]);
				if (fileNameWithoutExtension != null && fileNameWithoutExtension.Length > 0)
				{
					if (!assetIndex.ContainsKey(c))
					{
						assetIndex.Add(c, new Dictionary<string, string>());
					}
					if (!assetIndex[c].ContainsKey(fileNameWithoutExtension))
					{
						assetIndex[c].Add(fileNameWithoutExtension, b);
					}
				}
			}
			assetBundle.Unload(true);
		}

		/// <summary>
		/// Searches every indexed asset name for "game", one or two digits and "root", and keeps
		/// only the digits, so "game12root" adds "12". The list starts with two fixed entries, and
		/// repeats are not removed.
		/// </summary>
		public static string[] ListGameRootIndices()
		{
			List<string> list = new List<string> { "4", "5" };
			string pattern = "game\\d{1,2}root";
			if (assetIndex != null && assetIndex.Count != 0)
			{
				foreach (KeyValuePair<string, Dictionary<string, string>> item in assetIndex)
				{
					foreach (KeyValuePair<string, string> item2 in item.Value)
					{
						foreach (Match item3 in Regex.Matches(item2.Key, pattern))
						{
							list.Add(Regex.Replace(item3.Value, "[^0-9]", string.Empty));
						}
					}
				}
			}
			return list.ToArray();
		}

        /// <summary>
        /// 下载AssetBundle
        /// </summary>
        public static void RequestBundle(string _bundeleName, string netPath, string localPath, LoadCompleteHandler _finishCallback, ProgressHandler _progressCallback)
        {
            // For a group already scanned, both callbacks run synchronously, progress at 1 and
            // then success with an empty message, so both delegates must be non-null.
            if (loadedGroups.ContainsKey(_bundeleName) && loadedGroups[_bundeleName])
            {
                _progressCallback(1f);
                _finishCallback(true, string.Empty);
                return;
            }

            remoteUrl = netPath;
            localUrl = localPath;

            // These suffixes are appended on every call, so repeated requests keep growing
            // remoteUrl and localUrl from the passed paths. streamingPath is rebuilt from the
            // streaming assets root each time.
            remoteUrl += "/Android/";

            localUrl += "/Android/";
            streamingPath = Application.streamingAssetsPath + "/Android/";

            // A second request for a name in flight only adds its handlers to the existing entry.
            if (downloads.ContainsKey(_bundeleName))
            {
                downloads[_bundeleName].LoadCallbacks += _finishCallback;
                downloads[_bundeleName].ProgressCallbacks += _progressCallback;
            }
            else
            {
                downloads.Add(_bundeleName, new DownloadEntry
                {
                    LoadCallbacks = _finishCallback,
                    ProgressCallbacks = _progressCallback
                });
                // Only the first request for a name starts a coroutine, and it passes that
                // caller's delegates straight to Load.
                Coroutiner.StartManagedCoroutine(Load(_bundeleName, _finishCallback, _progressCallback));
            }
        }

        /// <summary>
        /// 删除该AssetBundle并且删除本地的AssetBundle
        /// </summary>
        public static void DeleteBundleFolder(string _bundeleName)
        {
            // If the name still has an entry, another Load is queued with the entry's combined
            // callbacks before the folder is deleted. LoadBundleDirectory calls this for a folder
            // that indexed nothing.
            if (downloads.ContainsKey(_bundeleName))
            {
                Coroutiner.EnqueueCoroutine(Load(_bundeleName, downloads[_bundeleName].LoadCallbacks, downloads[_bundeleName].ProgressCallbacks));
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(persistentPath + "/" + _bundeleName);
            Debug.Log("删除！" + persistentPath + "/" + _bundeleName);
            if (directoryInfo.Exists)
            {
                directoryInfo.Delete(true);
                Debug.Log("删除成功！");
            }
        }

        /// <summary>
        /// Wraps DownloadBundleRoutine in an IEnumerator so it can be either started directly or
        /// queued on the Coroutiner.
        /// </summary>
        private static IEnumerator Load(string _bundeleName, LoadCompleteHandler _finishCallback, ProgressHandler _progressCallback)
        {
            yield return Coroutiner.StartManagedCoroutine(DownloadBundleRoutine(_bundeleName, _finishCallback, _progressCallback));
        }

        /// <summary>
        /// Destroys the coroutine host and forgets every entry, so the next RequestBundle for any
        /// name starts a fresh coroutine.
        /// </summary>
        public static void StopAllDownloads()
        {
            Coroutiner.DestroyHost();
            downloads.Clear();
        }

        public static void PlaceholderStep()
        {
        }

        public static UnityEngine.Object LoadResource(ResourceType resType, string assetName = "", string bundleName = "")
        {
            // Scene requests look up the key "asset_scene_" plus the lowercase name, so "Lobby"
            // becomes "asset_scene_lobby". The bundle is loaded from directly under the persistent
            // folder and returned as the result.
            if (resType == ResourceType.enResType_Scene)
            {
                string text = "asset_scene_" + assetName.ToLower();
                string text2 = null;
                if (bundleValues.ContainsKey(text))
                {
                    bundleValues.TryGetValue(text, out text2);
                }
                if (text2 != null && text2.Length > 0)
                {
                    string path = Path.Combine(persistentPath, text2 + bundleExtension);
                    if (sceneBundle != null)
                    {
                        sceneBundle.Unload(true);
                    }
                    sceneBundle = AssetBundle.LoadFromFile(path);
                    return sceneBundle;
                }
                return null;
            }
            // Every cache and index key below uses the lowercase asset name, so callers may pass
            // any case.
            if (assetName != null && assetName.Length == 0)
            {
                Debug.LogWarning("strAsstName is null");
                return null;
            }
            GameObject gameObject = GetCachedPrefab(assetName.ToLower());
            if (gameObject != null)
            {
                return gameObject;
            }
            UnityEngine.Object obj = null;
            if (loadedAssets.TryGetValue(assetName.ToLower(), out obj))
            {
                return obj;
            }
            string text3;
            // The group name is matched exactly with no lowercasing, unlike the asset name.
            if (assetIndex.ContainsKey(bundleName))
            {
                if (!assetIndex[bundleName].TryGetValue(assetName.ToLower(), out text3))
                {
                    Debug.LogError("未找到[" + assetName.ToLower() + "]依赖的strAsstName");
                    return null;
                }
            }
            else
            {
                Debug.LogError("未找到[" + bundleName.ToLower() + "]依赖的strAsstName");
                return null;
            }
            // text3 is the bundle name from the index; bundleName is also used as the folder to
            // read it from.
            UnityEngine.Object result = LoadAssetFromBundle(bundleName, text3, assetName.ToLower());
            return result;
        }

        /// <summary>
        /// A_0 is the group folder, A_1 the bundle name and A_2 the lowercase asset name. The
        /// result is stored in loadedAssets, so the next LoadResource call for that name returns it
        /// without touching the bundle.
        /// </summary>
        private static UnityEngine.Object LoadAssetFromBundle(string A_0, string A_1, string A_2)
        {
            AssetBundle assetBundle = LoadBundleWithDependencies(A_1, A_0);
            if (assetBundle == null)
            {
                return null;
            }
            UnityEngine.Object @object = assetBundle.LoadAsset(A_2);
            loadedAssets[A_2] = @object;
            return @object;
        }

        /// <summary>
        /// Returns a cached bundle at once. Otherwise it builds the chain from isa up through
        /// parentBundles and reverses it so parents open first. With c-&gt;b and b-&gt;a, the list
        /// [c,b,a] becomes [a,b,c]. Each uncached link is opened from folder isb. isa was not
        /// cached, so it is opened last and its bundle is the one returned.
        /// </summary>
        private static AssetBundle LoadBundleWithDependencies(string isa, string isb)
        {
            AssetBundle assetBundle = null;
            if (loadedBundles.TryGetValue(isa, out assetBundle))
            {
                return assetBundle;
            }
            if (residentBundles.TryGetValue(isa, out assetBundle))
            {
                return assetBundle;
            }
            List<string> list = new List<string>();
            list.Add(isa);
            string text2;
            for (string text = isa; parentBundles.TryGetValue(text, out text2); text = text2)
            {
                list.Add(text2);
            }
            list.Reverse();
            foreach (string item in list)
            {
                if (!loadedBundles.ContainsKey(item) && !residentBundles.ContainsKey(item))
                {
                    // A link missing from availableBundles returns null, but parents opened
                    // earlier in this loop stay in loadedBundles.
                    if (!availableBundles.Contains(item))
                    {
                        Debug.LogError("AssetBundle:" + item + "不存在!!");
                        return null;
                    }
                    string path = Path.Combine(persistentPath, isb + "/" + item + bundleExtension);
                    AssetBundle assetBundle2 = AssetBundle.LoadFromFile(path);
                    loadedBundles[item] = assetBundle2;
                    assetBundle = assetBundle2;
                }
            }
            return assetBundle;
        }

        public static GameObject GetCachedPrefab(string A_0)
        {
            GameObject result = null;
            if (cachedPrefabs.TryGetValue(A_0, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// 释放内存中的所有Assets
        /// </summary>
        public static void UnloadAllBundles()
        {
            loadedAssets.Clear();
            foreach (KeyValuePair<string, AssetBundle> item in loadedBundles)
            {
                if (item.Value == null)
                {
                    Debug.LogError("-----------------item value null !!!" + item.Key);
                    continue;
                }
                Debug.Log(":::::::::::::::::::asset unload : " + item.Value.name);
                item.Value.Unload(true);
            }
            loadedBundles.Clear();
        }

        /// <summary>
        /// Returns false when no download is tracked for the name, and the handlers are then not
        /// kept anywhere.
        /// </summary>
        public static bool TryAppendDownloadCallbacks(string _bundeleName, LoadCompleteHandler _finishCallback, ProgressHandler _progressCallback)
        {
            if (downloads.ContainsKey(_bundeleName))
            {
                downloads[_bundeleName].LoadCallbacks += _finishCallback;
                downloads[_bundeleName].ProgressCallbacks += _progressCallback;
                return true;
            }
            _finishCallback = null;
            _progressCallback = null;
            return false;
        }

        /// <summary>
        /// Expects a root AssetBundleDepend whose child elements carry a NAME attribute and VALUE
        /// and SIZE child elements. A name already in the target dictionary makes Add throw, so
        /// names must be unique across all files read into the same dictionaries.
        /// </summary>
        private static void ReadDependFile(string path, bool pending)
        {
            if (File.Exists(path))
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, the document loads without fetching external DTDs or entities.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(path);
                XmlNodeList childNodes = xmlDocument.SelectSingleNode("AssetBundleDepend").ChildNodes;
                totalSize = 0L;
                pendingSize = 0L;
                foreach (XmlElement element in childNodes)
                {
                    foreach (XmlElement child in element.ChildNodes)
                    {
                        string name = element.GetAttribute("NAME");
                        if (child.Name == "VALUE")
                        {
                            string value = child.InnerText;
                            if (pending)
                            {
                                pendingBundleValues.Add(name, value);
                            }
                            else
                            {
                                bundleValues.Add(name, value);
                            }
                        }
                        else if (child.Name == "SIZE")
                        {
                            string size = child.InnerText;
                            if (pending)
                            {
                                pendingBundleSizes.Add(name, size);
                            }
                            else
                            {
                                bundleSizes.Add(name, size);
                                long number = 0L;
                                if (long.TryParse(size, out number))
                                {
                                    totalSize += number;
                                }
                            }
                        }
                    }
                }
                // A pending file is removed once it has been read; a non-pending file stays on
                // disk.
                if (pending)
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// Creates any missing collections and always replaces sessionBundleSet. It scans four
        /// named folders, then one folder per GameTypeKeys value from Big2 up to but not including
        /// End, and loads each folder that exists.
        /// </summary>
        public static void ScanBundleDirectories()
        {
            if (initialized)
            {
                return;
            }
            if (bundleValues == null)
            {
                bundleValues = new Dictionary<string, string>();
            }
            if (bundleSizes == null)
            {
                bundleSizes = new Dictionary<string, string>();
            }
            if (assetIndex == null)
            {
                assetIndex = new Dictionary<string, Dictionary<string, string>>();
            }
            if (bundleDependencies == null)
            {
                bundleDependencies = new Dictionary<string, List<string>>();
            }
            if (parentBundles == null)
            {
                parentBundles = new Dictionary<string, string>();
            }
            if (availableBundles == null)
            {
                availableBundles = new HashSet<string>();
            }
            if (pendingBundleValues == null)
            {
                pendingBundleValues = new Dictionary<string, string>();
            }
            if (pendingBundleSizes == null)
            {
                pendingBundleSizes = new Dictionary<string, string>();
            }
            if (bundleNameSet == null)
            {
                bundleNameSet = new HashSet<string>();
            }
            sessionBundleSet = new HashSet<string>();
            string text = persistentPath + "/" + PlayerPrefKeys.NumberGameName;
            if (Directory.Exists(text))
            {
                LoadBundleDirectory(text, PlayerPrefKeys.NumberGameName);
            }
            text = persistentPath + "/" + PlayerPrefKeys.TestName;
            if (Directory.Exists(text))
            {
                LoadBundleDirectory(text, PlayerPrefKeys.TestName);
            }
            text = persistentPath + "/" + PlayerPrefKeys.SevenPokerName;
            if (Directory.Exists(text))
            {
                LoadBundleDirectory(text, PlayerPrefKeys.SevenPokerName);
            }
            text = persistentPath + "/" + PlayerPrefKeys.BandarDaDuName;
            if (Directory.Exists(text))
            {
                LoadBundleDirectory(text, PlayerPrefKeys.BandarDaDuName);
            }
            for (PlayerPrefKeys.GameTypeKeys gameType = PlayerPrefKeys.GameTypeKeys.Big2; gameType < PlayerPrefKeys.GameTypeKeys.End; gameType++)
            {
                text = persistentPath + "/" + gameType.ToString();
                if (Directory.Exists(text))
                {
                    LoadBundleDirectory(text, gameType.ToString());
                }
            }
            // Set even when no folder exists, so a later call does not rescan folders created
            // afterwards.
            initialized = true;
        }

        /// <summary>
        /// 读取，关联资源
        /// </summary>
        private static void LoadBundleDirectory(string A_0, string A_1)
        {
            // The file name includes LoginManager.version, so only the dependency file for the
            // current version is read.
            ReadDependFile(A_0 + "/assetBundleDepend_" + LoginManager.version + ".xml", false);

            // Walks every entry gathered so far, not only this file's, and keeps keys ending in
            // the lowercase group name. Manifest entries are marked available but never opened for
            // indexing.
            foreach (KeyValuePair<string, string> item in bundleValues)
            {
                if (item.Key.EndsWith(A_1.ToLower()))
                {
                    if (!item.Key.EndsWith("manifest"))
                    {
                        IndexBundleAssets(A_0 + "/" + item.Value + bundleExtension, item.Value, A_1);
                    }
                    if (!availableBundles.Contains(item.Value))
                    {
                        availableBundles.Add(item.Value);
                    }
                }
            }
            // This tests this folder's own group in the index, so a folder that indexed nothing
            // is deleted rather than marked as loaded.
            if (assetIndex == null || !assetIndex.ContainsKey(A_1) || assetIndex[A_1].Count == 0)
            {
                Debug.Log("load error ");
                DeleteBundleFolder(A_1);
            }
            else
            {
                loadedGroups[A_1] = true;
                Debug.Log(A_0 + " load success");
            }
        }

        /// <summary>
        /// ProgressHandler gets a fraction, and RequestBundle reports 1 when the group is already
        /// loaded. LoadCompleteHandler gets a success flag and a message. AssetLoadedHandler is not
        /// used in this class.
        /// </summary>
        public delegate void ProgressHandler(float a);
        public delegate void AssetLoadedHandler(UnityEngine.Object a, string b);
        public delegate void LoadCompleteHandler(bool a, string b);

        /// <summary>
        /// Tracks a download in flight; each field is a multicast delegate that every caller
        /// joining the same name adds to.
        /// </summary>
        private class DownloadEntry
		{
			public AssetBundleManager.LoadCompleteHandler LoadCallbacks;

			public AssetBundleManager.ProgressHandler ProgressCallbacks;
		}

	}
}
