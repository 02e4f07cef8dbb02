/*
 * A state that, on entry, subscribes to Unity's sceneLoaded event and starts loading the Login
 * scene asynchronously; yc removes that subscription.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace r
{
	internal class CStateLogin : iv
	{
		public const string rp = "CStateLogin";

		public const string rq = "Login";

		public void yc()
		{
			// Without this removal, re-entering the state would register the handler a second
			// time.
			SceneManager.sceneLoaded -= this.OnSceneLoaded;
		}

		public void xy()
		{
		}

		public void OnStateEnter()
		{
			SceneManager.sceneLoaded += this.OnSceneLoaded;
			SceneManager.LoadSceneAsync("Login");
		}

		public void xz()
		{
		}

		public void ye()
		{
		}

		public void yd()
		{
		}

		public void ya()
		{
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
		}
	}
}
