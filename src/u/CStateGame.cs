/*
 * Game state that on entry loads the scene named by the room's game id. Once that scene has
 * loaded, it waits for the next scene unload to release all asset bundles and unused resources.
 * Each handler detaches itself, so each load or unload is handled once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace u
{
	public class CStateGame : IGameState
	{
		public const string StateName = "CStateGame";

		public void OnUpdate()
		{
		}

		/// <summary>
		/// This only logs. The sceneUnloaded handler stays attached, so its cleanup runs when a
		/// later single-mode scene load unloads the game scene.
		/// </summary>
		public void OnStateExit()
		{
			Debug.Log(PlayerPrefKeys.ColorizeText(0xA, "--------------game scene leave--------------"));
		}

		public void Release()
		{
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			SceneManager.sceneLoaded -= new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
			// Removing before adding keeps the unload handler attached at most once.
			SceneManager.sceneUnloaded -= new UnityEngine.Events.UnityAction<Scene>(this.OnSceneUnloaded);
			SceneManager.sceneUnloaded += new UnityEngine.Events.UnityAction<Scene>(this.OnSceneUnloaded);
		}

		private void OnSceneUnloaded(Scene scene)
		{
			SceneManager.sceneUnloaded -= new UnityEngine.Events.UnityAction<Scene>(this.OnSceneUnloaded);
			AssetBundleManager.UnloadAllBundles();
			Resources.UnloadUnusedAssets();
		}

		public void OnStateEnter()
		{
			SceneManager.sceneLoaded += new UnityEngine.Events.UnityAction<Scene, LoadSceneMode>(this.OnSceneLoaded);
			ClientProto.SC_CMD_ROOM_ENTER_body sC_CMD_ROOM_ENTER_body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			// With no room data nothing is loaded, and the scene load handler stays attached.
			if (sC_CMD_ROOM_ENTER_body == null)
			{
				Debug.LogError("Invalid roomEnterBody");
				return;
			}
			SceneManager.LoadSceneAsync(sC_CMD_ROOM_ENTER_body.gameid);
		}

		public void Initialize()
		{
		}

		public void OnResume()
		{
		}

		public void OnPause()
		{
		}
	}
}
