using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.Networking;

namespace u
{
	public static partial class AssetBundleManager
	{
		/// <summary>
		/// Fetches a bundle group's zip (the local copy when there is one, else the server's),
		/// unpacks it into the group's persistent folder and indexes it; then tells every request
		/// that joined the download how it went.
		/// </summary>
		private static IEnumerator DownloadBundleRoutine(string _bundeleName, LoadCompleteHandler _finishCallback, ProgressHandler _progressCallback)
		{
			string zipName = _bundeleName + zipExtension;
			string localZip = Path.Combine(localUrl, zipName);
			string address = File.Exists(localZip) ? fileUrlPrefix + Path.GetFullPath(localZip) : remoteUrl + zipName;
			string error = string.Empty;
			using (UnityWebRequest request = UnityWebRequest.Get(address))
			{
				UnityWebRequestAsyncOperation operation = request.SendWebRequest();
				while (!operation.isDone)
				{
					Progress(_bundeleName, request.downloadProgress);
					yield return null;
				}
				if (string.IsNullOrEmpty(request.error))
				{
					string folder = persistentPath + "/" + _bundeleName;
					using (ZipArchive zip = new ZipArchive(new MemoryStream(request.downloadHandler.data)))
					{
						zip.ExtractToDirectory(folder, true);
					}
					LoadBundleDirectory(folder, _bundeleName);
				}
				else
				{
					error = request.error;
				}
			}
			Progress(_bundeleName, 1f);
			DownloadEntry entry;
			downloads.TryGetValue(_bundeleName, out entry);
			downloads.Remove(_bundeleName);
			if (entry != null && entry.LoadCallbacks != null)
			{
				bool loaded;
				entry.LoadCallbacks(error.Length == 0 && loadedGroups.TryGetValue(_bundeleName, out loaded) && loaded, error);
			}
		}

		private static void Progress(string _bundeleName, float progress)
		{
			DownloadEntry entry;
			if (downloads.TryGetValue(_bundeleName, out entry) && entry.ProgressCallbacks != null)
			{
				entry.ProgressCallbacks(progress);
			}
		}
	}
}
