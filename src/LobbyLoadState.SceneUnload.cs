using UnityEngine;
using UnityEngine.SceneManagement;

internal partial class LobbyLoadState
{
    private void OnSceneUnloaded(Scene scene)
    {
        // Like the game state, the unload handler is a one-shot: it unhooks itself.
        SceneManager.sceneUnloaded -= this.OnSceneUnloaded;
    }
}
