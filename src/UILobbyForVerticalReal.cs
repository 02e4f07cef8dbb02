using UnityEngine;

/// <summary>
/// The newer lobby screen, which shows a game's hall as a child page inside itself. Pages reach
/// it through GetInstance(), which is null when this lobby is not on the scene (the older lobby).
/// </summary>
public class UILobbyForVerticalReal : MonoBehaviour
{
    private static UILobbyForVerticalReal _instance;

    /// <summary>
    /// Parent of the child pages (the halls and room pages); the lobby's own panels stay outside it.
    /// </summary>
    [SerializeField]
    private Transform mChildPageRoot;

    public static UILobbyForVerticalReal GetInstance()
    {
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Back from a child page to the lobby: every child page is hidden, for the lobby's buttons to show again.
    /// </summary>
    public void CloseLobbyChildPage()
    {
        for (int i = mChildPageRoot.childCount - 1; i >= 0; i--)
        {
            mChildPageRoot.GetChild(i).gameObject.SetActive(false);
        }
    }
}
