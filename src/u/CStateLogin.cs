/*
 * Login state that loads the Login scene asynchronously on entry. It attaches a scene-loaded
 * handler that does nothing and detaches it on exit. The state itself triggers no further switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace u
{
	internal class CStateLogin : IGameState
	{
		public const string StateName = "CStateLogin";

		public const string SceneName = "Login";

		public void OnStateEnter()
		{
			SceneManager.sceneLoaded += new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
			SceneManager.LoadSceneAsync(CStateLogin.SceneName);
		}

		public void Release()
		{
		}

		public void Initialize()
		{
		}

		public void OnStateExit()
		{
			SceneManager.sceneLoaded -= new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
		}

		public void OnResume()
		{
		}

		public void OnUpdate()
		{
		}

		public void OnPause()
		{
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
		}
	}
}
