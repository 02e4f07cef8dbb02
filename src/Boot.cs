using System;
using System.Collections.Generic;
using UnityEngine;
using u;

/// <summary>
/// The program's start: registers the six states, initialises the socket and the managers, starts the
/// state chain at CStateLaunch, and drives the state machine and the connection every frame.
/// </summary>
public class Boot : LMMonoSingleton<Boot>
{
    /// <summary>
    /// The sprites a game's table is dressed with: background, table 0, table 1, chair, vertical background.
    /// </summary>
    [Serializable]
    public class GameSprites
    {
        public string gameId;
        public Sprite[] sprites;
    }

    private const int GameSpriteCount = 5;
    private const string DeviceTokenKey = "DeviceToken";

    [SerializeField]
    private List<GameSprites> gameSprites = new List<GameSprites>();

    void Awake()
    {
        // The start object lives through every scene the states load.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Begin();
    }

    void Update()
    {
        StateManager.Update();
        SocketManager.UpdateConnection();
    }

    private void Begin()
    {
        StateManager.RegisterState(CStateLaunch.StateName, new CStateLaunch());
        StateManager.RegisterState(CStateLogo.StateName, new CStateLogo());
        StateManager.RegisterState(CStateDownload.StateName, new CStateDownload());
        StateManager.RegisterState(CStateLogin.StateName, new CStateLogin());
        StateManager.RegisterState(LobbyLoadState.HomeStateName, new LobbyLoadState());
        StateManager.RegisterState(CStateGame.StateName, new CStateGame());
        SocketManager.Init();
        SocketManager.RemoveConnectStateListener(OnConnectState);
        SocketManager.AddConnectStateHandler(OnConnectState);
        LMMonoSingleton<LoginManager>.GetInstance().Init();
        LMMonoSingleton<LobbyManager>.GetInstance().Init();
        StateManager.SwitchState(CStateLaunch.StateName, false);
    }

    /// <summary>
    /// The socket counts as connected once a connect listener hears it; on the login screen the net
    /// tips page that waits for the connection is closed then. A failed connect there shows the connect
    /// error tip and tries again after the reconnect wait.
    /// </summary>
    private void OnConnectState(bool connected)
    {
        if (StateManager.GetLastStateName() == CStateLogin.StateName)
        {
            if (connected)
            {
                PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
            }
            else
            {
                SocketManager.ShowConnectErrorTips();
                SocketManager.StartReconnect(false);
            }
        }
    }

    /// <summary>
    /// Starts over from CStateLaunch: the states are left and registered anew and the connection is closed.
    /// </summary>
    public void Restart()
    {
        StateManager.ExitAllStates();
        StateManager.ClearRegisteredStates();
        SocketManager.ResetConnectionState();
        Begin();
    }

    public void Connect(string ip, int port)
    {
        SocketManager.ConnectToServer(ip, port);
    }

    /// <summary>
    /// This device's token, made once and kept in the preferences.
    /// </summary>
    public string GetDeviceToken()
    {
        string token = PlayerPrefs.GetString(DeviceTokenKey, string.Empty);
        if (string.IsNullOrEmpty(token))
        {
            token = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(DeviceTokenKey, token);
        }
        return token;
    }

    /// <summary>
    /// The game's table sprites; entries the game has none for are null.
    /// </summary>
    public Sprite[] GetGameSprites(string gameId)
    {
        Sprite[] result = new Sprite[GameSpriteCount];
        GameSprites found = gameSprites.Find(g => g.gameId == gameId);
        if (found != null && found.sprites != null)
        {
            Array.Copy(found.sprites, result, Math.Min(found.sprites.Length, GameSpriteCount));
        }
        return result;
    }
}
