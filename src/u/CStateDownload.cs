using UnityEngine;
using UnityEngine.SceneManagement;

namespace u
{
	/// <summary>
	/// State that loads the Download scene, indexes the bundle groups on the device once it has loaded, and goes on
	/// to the login state.
	/// </summary>
	internal class CStateDownload : IGameState
	{
		public const string StateName = "CStateDownload";

		public const string SceneName = "Download";

		public void Release()
		{
		}

		public void Initialize()
		{
		}

		public void OnPause()
		{
		}

		public void OnUpdate()
		{
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			AssetBundleManager.ScanBundleDirectories();
			StateManager.SwitchState(CStateLogin.StateName, false);
		}

		public void OnResume()
		{
		}

		/// <summary>
		/// Unhooks the same handler OnStateEnter added, so entering the state again does not fire
		/// it twice.
		/// </summary>
		public void OnStateExit()
		{
			SceneManager.sceneLoaded -= new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
		}

		public void OnStateEnter()
		{
			SceneManager.sceneLoaded += new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
			// Loads without waiting; the scene arrives on later frames.
			SceneManager.LoadSceneAsync(CStateDownload.SceneName);
		}
	}
}
