/*
 * A state that loads the Logo scene asynchronously on entry and marks its arrival through a
 * sceneLoaded handler; yc unsubscribes, clears the flag, and unloads all asset bundles and unused
 * resources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace r
{
	public class CStateLogo : iv
	{
		public const string rp = "CStateLogo";

		public const string rq = "Logo";

		/// <summary>
		/// Set by whichever scene loads while subscribed, not just Logo; cleared by xy, yc and
		/// entry.
		/// </summary>
		private bool isSceneLoaded;

		public void xy()
		{
			this.isSceneLoaded = false;
		}

		public void xz()
		{
		}

		public void yc()
		{
			this.isSceneLoaded = false;
			SceneManager.sceneLoaded -= this.OnSceneLoaded;
			AssetBundleManager.UnloadAllBundles();
			Resources.UnloadUnusedAssets();
		}

		public void OnStateEnter()
		{
			this.isSceneLoaded = false;
			SceneManager.sceneLoaded += this.OnSceneLoaded;
			SceneManager.LoadSceneAsync("Logo");
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			this.isSceneLoaded = true;
		}

		public void ya()
		{
		}

		public void ye()
		{
		}

		public void yd()
		{
		}
	}
}
