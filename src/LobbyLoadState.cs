/*
 * Implements a game state that loads the Lobby scene. On entering, it asks the lobby manager to
 * reload, frees unused assets, hooks scene load and unload events, then starts an asynchronous
 * load. ReloadLobby repeats these steps without the manager call, and most other callbacks do
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

internal partial class LobbyLoadState : IGameState
{
    public const string HomeStateName = "CStateHome";

    public const string LobbySceneName = "Lobby";

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Removing the handler on its first call means each subscription answers only one scene
        // load.
        SceneManager.sceneLoaded -= this.OnSceneLoaded;
    }

    public void OnTimeout()
    {
    }

    public void OnStateFixedUpdate()
    {
    }

    public void OnUpdate()
    {
    }

    public void Release()
    {
    }

    public void OnPause()
    {
    }

    public void OnStateEnter()
    {
        // The lobby starts anew before any reply to what the lobby asks on entering (a running room) can arrive.
        LMMonoSingleton<LobbyManager>.GetInstance().ReloadLobby();
        Resources.UnloadUnusedAssets();
        // The handlers are attached before the load starts, so the load's completion event is not
        // missed.
        SceneManager.sceneLoaded += this.OnSceneLoaded;
        SceneManager.sceneUnloaded += this.OnSceneUnloaded;
        SceneManager.LoadSceneAsync(LobbyLoadState.LobbySceneName);
    }

    public void OnResume()
    {
    }

    public void OnStateExit()
    {
    }

    public void OnStateDestroy()
    {
    }

    public void OnQuit()
    {
    }

    public void ReloadLobby()
    {
        Resources.UnloadUnusedAssets();
        SceneManager.sceneLoaded += this.OnSceneLoaded;
        SceneManager.sceneUnloaded += this.OnSceneUnloaded;
        SceneManager.LoadSceneAsync(LobbyLoadState.LobbySceneName);
    }

    public void OnGameFocus()
    {
    }

    public void Initialize()
    {
    }

    public void OnStateRefresh()
    {
    }
}
