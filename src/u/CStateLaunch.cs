/*
 * First state in the chain. Entering it only requests a switch to the logo state, which
 * StateManager applies on its next Update. Leaving it unloads all asset bundles and unused
 * resources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace u
{
	public class CStateLaunch : IGameState
	{
		public const string StateName = "CStateLaunch";

		public void OnStateExit()
		{
			AssetBundleManager.UnloadAllBundles();
			Resources.UnloadUnusedAssets();
		}

		public void OnStateEnter()
		{
			StateManager.SwitchState("CStateLogo", false);
		}

		public void OnPause()
		{
		}

		public void OnUpdate()
		{
		}

		public void Release()
		{
		}

		public void OnResume()
		{
		}

		public void Initialize()
		{
		}
	}
}
