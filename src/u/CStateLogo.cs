/*
 * The switch to the download state waits for OnUpdate: the sceneLoaded handler only sets
 * isSceneLoaded, and a later Update call requests the switch. Leaving the state clears the flag,
 * detaches the handler and unloads all asset bundles and unused resources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace u
{
	/// <summary>
	/// State that loads the Logo scene and goes on to the download state once it has finished loading.
	/// </summary>
	public class CStateLogo : IGameState
	{
		public const string StateName = "CStateLogo";

		public const string SceneName = "Logo";

		private bool isSceneLoaded;

		public void Initialize()
		{
			this.isSceneLoaded = false;
		}

		public void OnPause()
		{
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			// Any scene load while subscribed sets the flag, since scene and mode are not checked.
			this.isSceneLoaded = true;
		}

		public void OnResume()
		{
		}

		public void OnUpdate()
		{
			if (this.isSceneLoaded)
			{
				// This repeats every frame while the flag is set, but each call only overwrites
				// the pending name. The flag is cleared when the switch applies and OnStateExit
				// runs.
				StateManager.SwitchState(CStateDownload.StateName, false);
			}
		}

		public void OnStateExit()
		{
			this.isSceneLoaded = false;
			SceneManager.sceneLoaded -= new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
			AssetBundleManager.UnloadAllBundles();
			Resources.UnloadUnusedAssets();
		}

		public void Release()
		{
		}

		public void OnStateEnter()
		{
			this.isSceneLoaded = false;
			SceneManager.sceneLoaded += new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
			SceneManager.LoadSceneAsync(CStateLogo.SceneName);
		}
	}
}
