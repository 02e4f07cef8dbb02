/*
 * Keeps one WebSocket connection to a game server alive over NativeSocket and sends JSON commands
 * across it. Init hooks the native connect, error and message callbacks once. ConnectToServer
 * stores the host and opens the socket, and UpdateConnection must then be called repeatedly to
 * pump the socket, send heartbeats, notice silence and drive reconnection. These paths share
 * static state: connStatus, the send and receive timestamps, the retry counter and deadline, and
 * the pending reconnect-login flag. After a reconnect succeeds in the game or home state, a
 * reconnect-login command is sent, and the player is moved to the login state if the wait for it
 * runs past its deadline.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class SocketManager
{
    public delegate void ConnectedEventHandler(bool bSuccess);
    /// <summary>
    /// Raised only by OnConnectResult; while it has no subscribers, connect results do not update
    /// connStatus or the retry state.
    /// </summary>
    private static event ConnectedEventHandler Connected;

    public delegate void DisconnectedEventHandler(string reason);
    /// <summary>
    /// Raised by OnWebSocketErrorCallBack, which marks the connection disconnected only when this
    /// event has subscribers.
    /// </summary>
    private static event DisconnectedEventHandler Disconnected;

    public delegate void MessageHandler(JsonEnvelope co);

    public const float HeartBeatIntervalSeconds = 3f;
    /// <summary>
    /// Serves as the heartbeat send interval: once connected, a heartbeat goes out when 2.5 s have
    /// passed since lastHeatBeatTime.
    /// </summary>
    public const float HeartBeatTimeoutSeconds = 2.5f;
    public const float ReconnectDelaySeconds = 5f;

    /// <summary>
    /// These static fields keep a reference to each delegate handed to NativeSocket for as long as
    /// the class lives.
    /// </summary>
    private static NativeSocket.OnWebSocketConnectEventHandler connectCallback;
    private static NativeSocket.OnWebSocketErrorEventHandler errorCallback;
    private static NativeSocket.OnWebSocketRecvByteMessageEventHandler byteMessageCallback;
    private static NativeSocket.OnWebSocketMessageEventHandler stringMessageCallback;

    /// <summary>
    /// Guards Init so the native callbacks are registered only once.
    /// </summary>
    private static bool m_bInitEvent = false;
    private static Queue<string> Ids = new Queue<string>();

    /// <summary>
    /// Set to Connecting after each connect attempt, to Connected only by a successful
    /// OnConnectResult, and to DisConnected by failures, errors and ResetConnectionState.
    /// </summary>
    private static ConnectStatus connStatus = ConnectStatus.enConnectStatus_DisConnected;

    /// <summary>
    /// Maps a command code to its handler; each code has at most one handler, and a later
    /// registration replaces an earlier one.
    /// </summary>
    private static Dictionary<CommandCodes, MessageHandler> Protos = new Dictionary<CommandCodes, MessageHandler>();
    /// <summary>
    /// The outer key is an object name and the inner key an integer code; each inner map is created
    /// on its first registration.
    /// </summary>
    private static Dictionary<string, Dictionary<int, MessageHandler>> luaProtos = new Dictionary<string, Dictionary<int, MessageHandler>>();

    /// <summary>
    /// True while the retry loop in UpdateConnection is active; StartReconnect sets it, and
    /// ConnectToServer or a successful connect clears it.
    /// </summary>
    public static bool isReconnecting = false;

    /// <summary>
    /// Filled only by the first ConnectToServer call with a non-empty url; Reconnect does nothing
    /// while it is empty.
    /// </summary>
    public static string serverHost = string.Empty;
    public static int serverPort = 0;
    /// <summary>
    /// Time of the last received text message or successful connect. It stays at -1 until the first
    /// success, which keeps the 5 s silence check off.
    /// </summary>
    private static float lastGetHeartBeatTime = -1f;
    /// <summary>
    /// Time the last heartbeat was sent; it is also pushed forward while a reconnect-login reply is
    /// awaited.
    /// </summary>
    private static float lastHeatBeatTime = -1f;
    /// <summary>
    /// Counts the attempts in the current retry round; once it exceeds 2 at a deadline, the loop
    /// gives up.
    /// </summary>
    private static int reconnectCount = 0;
    /// <summary>
    /// The next moment UpdateConnection may retry; each retry moves it 3 s ahead.
    /// </summary>
    private static float timeoutReconnect = -1f;

    /// <summary>
    /// When true, incoming text messages are dropped without refreshing lastGetHeartBeatTime. After
    /// 5 s of this the silence check starts a reconnect, and the reconnect clears the flag.
    /// </summary>
    private static bool freezeConnect = false;
    /// <summary>
    /// Set by SendReconnectLogin. It is cleared by ClearGoToLoginPending, by reaching the login
    /// state, or when the deadline expires. While it is set, UpdateConnection skips heartbeats and
    /// retries.
    /// </summary>
    private static bool isContantToRevert = false;
    /// <summary>
    /// Deadline, set 3 s after the reconnect-login is sent, after which UpdateConnection switches
    /// to the login state.
    /// </summary>
    private static float goToLoginPageUntilReconnectSuccess = 0f;

    /// <summary>
    /// add event response function when connect success
    /// </summary>
    /// <param name="e">Function handle response</param>
    public static void AddConnectStateHandler(ConnectedEventHandler e)
    {
        Connected += e;
    }

    public static void RemoveConnectStateListener(ConnectedEventHandler e)
    {
        Connected -= e;
    }

    public static void AddConnectErrorListener(DisconnectedEventHandler e)
    {
        Disconnected += e;
    }

    public static void RemoveConnectErrorListener(DisconnectedEventHandler e)
    {
        Disconnected -= e;
    }

    public static ConnectStatus GetConnectStatus()
    {
        return connStatus;
    }

    /// <summary>
    /// Ends the wait started by SendReconnectLogin, so UpdateConnection resumes heartbeats, silence
    /// checks and retries.
    /// </summary>
    public static void ClearGoToLoginPending()
    {
        isContantToRevert = false;
    }

    /// <summary>
    /// Sends command 51 as text, with no other field set.
    /// </summary>
    public static void SendRevertGame()
    {
        ClientProto.CS_CMD_REVERT_GAME mRevertGame = new ClientProto.CS_CMD_REVERT_GAME();
        mRevertGame.cmd = 51;
        string str = JsonUtility.ToJson(mRevertGame);
        SendRaw(str, false);
    }

    public static void ReturnToBoot()
    {
        Boot.GetInstance().Restart();
    }

    public static void ConnectToServer(string url, int port)
    {
        if (serverHost == null || serverHost == string.Empty)
        {
            if (url == null || url == string.Empty)
            {
                ReturnToBoot();
                return;
            }
            serverHost = url;
            serverPort = port;
        }
        connStatus = ConnectStatus.enConnectStatus_DisConnected;
        // Clearing the retry flag means that when this explicit connect succeeds, OnConnectResult
        // does not send a reconnect-login.
        isReconnecting = false;
        string strUrl = "ws://" + serverHost + ":" + serverPort;
        UnityEngine.Debug.LogError("strUrl:" + strUrl);
        NativeSocket.Connect(strUrl, false);
        connStatus = ConnectStatus.enConnectStatus_Connecting;
    }

    public static void ToggleIgnoreIncoming()
    {
        freezeConnect = !freezeConnect;
    }

    /// <summary>
    /// Sends command 52 with game id "4" and the current account's id and token. It then arms a 3 s
    /// wait for the reply, during which UpdateConnection sends no heartbeat.
    /// </summary>
    public static void SendReconnectLogin()
    {
        UnityEngine.Debug.LogError("SendReconnectLogin" + Time.realtimeSinceStartup);

        ClientProto.CS_CMD_RECONNECT_LOGIN mGetBackLogicSeq = new ClientProto.CS_CMD_RECONNECT_LOGIN();
        mGetBackLogicSeq.cmd = 52;
        mGetBackLogicSeq.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
        mGetBackLogicSeq.body.gameid = "4";
        mGetBackLogicSeq.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id;
        mGetBackLogicSeq.body.token = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().token;
        var mGetBackStr = JsonUtility.ToJson(mGetBackLogicSeq);
        isContantToRevert = true;

        lastHeatBeatTime = Time.realtimeSinceStartup;
        goToLoginPageUntilReconnectSuccess = Time.realtimeSinceStartup + 3f;

        SendRaw(mGetBackStr, false);
    }

    /// <summary>
    /// A null or empty error means success. Success resets the receive timestamp, retry deadline
    /// and counter before listeners run. A reconnect that lands in the game or home state also
    /// sends the reconnect-login, and in the home state it closes the network tips popup. On
    /// failure isReconnecting keeps its value, so an active retry loop tries again at its next
    /// deadline.
    /// </summary>
    private static void OnConnectResult(string error)
    {
        if (Connected != null)
        {
            bool bSuccess = error == null || error.Length == 0;
            if (bSuccess)
            {
                UnityEngine.Debug.LogError("bSuccess:" + lastGetHeartBeatTime);
                lastGetHeartBeatTime = Time.realtimeSinceStartup;
                timeoutReconnect = -1f;
                reconnectCount = 0;
                connStatus = ConnectStatus.enConnectStatus_Connected;
                if (StateManager.GetLastStateName() == "CStateGame" || StateManager.GetLastStateName() == "CStateHome")
                {
                    if (isReconnecting)
                    {
                        SendReconnectLogin();
                    }
                    if (StateManager.GetLastStateName() == "CStateHome")
                    {
                        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
                    }
                }
                isReconnecting = false;
            }
            else
            {
                connStatus = ConnectStatus.enConnectStatus_DisConnected;
            }
            Connected(bSuccess);
        }
        else if (StateManager.GetLastStateName() == "CStateLogin")
        {
            // With no Connected listener the result is not examined; in the login state the
            // connect error tip is shown.
            ShowConnectErrorTips();
        }
    }

    /// <summary>
    /// Opens the tips page and, when it has a UITipsPage component, shows the localized connect
    /// error text.
    /// </summary>
    public static void ShowConnectErrorTips()
    {
        GameObject tips = PageManager.OpenPage(PageManager.TipsPagePath(), false);
        if (tips != null)
        {
            UITipsPage tipsPage = tips.GetComponent<UITipsPage>();
            if (tipsPage != null)
            {
                tipsPage.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_LOGINPAGE_CONNECT_ERROR), 1.0f);
            }
        }
    }

    /// <summary>
    /// Runs three checks in priority order, and the first that acts returns: the reconnect-login
    /// wait, then the retry loop, then silence detection and heartbeat sending.
    /// </summary>
    public static void UpdateConnection()
    {
        NativeSocket.Update();
        // While the reconnect-login reply is awaited outside the login state, nothing else runs;
        // once the deadline passes, the player is sent to the login state.
        if (isContantToRevert)
        {
            lastHeatBeatTime = Time.realtimeSinceStartup;
            if (StateManager.GetLastStateName() != "CStateLogin")
            {
                if (Time.realtimeSinceStartup > goToLoginPageUntilReconnectSuccess)
                {
                    UnityEngine.Debug.LogError("goToLogin:" + goToLoginPageUntilReconnectSuccess + ":" + Time.realtimeSinceStartup);
                    isContantToRevert = false;
                    PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
                    StateManager.SwitchState("CStateLogin", false);
                }
                return;
            }
            // In the login state the wait is dropped and the normal checks run.
            isContantToRevert = false;
        }
        // Retry schedule: StartReconnect(true) tries at once with count 1, then at +3 s (count 2)
        // and +6 s (count 3). At +9 s the count of 3 exceeds 2, and the login state is entered
        // with a reconnect-failed reason.
        if (isReconnecting)
        {
            if (GetConnectStatus() != ConnectStatus.enConnectStatus_Connected && Time.realtimeSinceStartup > timeoutReconnect)
            {
                timeoutReconnect = Time.realtimeSinceStartup + 3f;
                if (reconnectCount > 2)
                {
                    if (StateManager.GetLastStateName() != "CStateLogin")
                    {
                        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText(global::LocKeys.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        StateManager.SwitchState("CStateLogin", false);
                    }
                }
                else
                {
                    reconnectCount++;
                    Reconnect();
                    return;
                }
            }
        }
        else
        {
            // Silence check: if the last receive was at 100.0 s, any call after 105.0 s outside
            // the login state opens the network tips page (unless it is already on top) and
            // restarts the connection.
            if (lastGetHeartBeatTime > 0f && Time.realtimeSinceStartup > lastGetHeartBeatTime + 5f && StateManager.GetLastStateName() != "CStateLogin")
            {
                if (PageManager.GetTopPageNameAlt() != System.IO.Path.GetFileName(PageManager.NetTipsPagePrefab))
                {
                    PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                }
                UnityEngine.Debug.Log("lastGetHeartBeatTime" + lastGetHeartBeatTime + ":" + Time.realtimeSinceStartup);
                StartReconnect(true);
                return;
            }
            // Heartbeats are sent only on a live connection, at most one every 2.5 s.
            if (GetConnectStatus() == ConnectStatus.enConnectStatus_Connected && Time.realtimeSinceStartup > lastHeatBeatTime + HeartBeatTimeoutSeconds)
            {
                lastHeatBeatTime = Time.realtimeSinceStartup;
                SendHeartBeat();
            }
        }
    }

    /// <summary>
    /// The login-state tip is shown whether or not Disconnected has listeners.
    /// </summary>
    private static void OnWebSocketErrorCallBack(string reason)
    {
        if (StateManager.GetLastStateName() == "CStateLogin")
        {
            ShowConnectErrorTips();
        }

        if (Disconnected != null)
        {
            connStatus = ConnectStatus.enConnectStatus_DisConnected;
            Disconnected(reason);
        }
    }

    public static void ResetHeartBeatTime()
    {
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Closes the current socket, clears freezeConnect and starts the retry loop. Both values give
    /// three attempts 3 s apart: true makes the first attempt now, while false starts the same
    /// sequence 3 s later.
    /// </summary>
    public static void StartReconnect(bool value)
    {
        UnityEngine.Debug.LogError("StartReconnect:" + value);
        freezeConnect = false;
        ResetConnectionState();

        isReconnecting = true;

        if (value)
        {
            reconnectCount = 1;
            timeoutReconnect = Time.realtimeSinceStartup + 3f;
            Reconnect();
        }
        else
        {
            reconnectCount = 0;
            timeoutReconnect = Time.realtimeSinceStartup + 3f;
        }
    }

    /// <summary>
    /// Registers each native callback once; later calls do nothing.
    /// </summary>
    public static void Init()
    {
        if (m_bInitEvent == false)
        {
            m_bInitEvent = true;

            if (connectCallback == null)
            {
                connectCallback = OnConnectResult;
            }
            NativeSocket.OnWebSocketConnectCallback(connectCallback);

            if (errorCallback == null)
            {
                errorCallback = OnWebSocketErrorCallBack;
            }
            NativeSocket.OnWebSocketErrorEventCallback(errorCallback);

            if (byteMessageCallback == null)
            {
                byteMessageCallback = _OnWebSocketRcvByteMsg;
            }
            NativeSocket.OnWebSocketRecvByteMessageCallback(byteMessageCallback);

            if (stringMessageCallback == null)
            {
                stringMessageCallback = _OnWebSocketRcvStringMessage;
            }
            NativeSocket.OnWebSocketMessageCallback(stringMessageCallback);
        }
    }

    /// <summary>
    /// Invalid Base64 throws from the conversion, which sits outside the try. Only a failure in the
    /// encoding step is swallowed, and it returns an empty string.
    /// </summary>
    public static string DecodeBase64(System.Text.Encoding encoding, string szBase64)
    {
        string data = string.Empty;
        byte[] bytes = System.Convert.FromBase64String(szBase64);
        try
        {
            data = encoding.GetString(bytes);
        }
        catch
        {

        }
        return data;
    }

    /// <summary>
    /// Nulls the entry rather than removing it, and only when p is non-null and objName is known. p
    /// is not compared with the stored handler.
    /// </summary>
    public static void ClearNamedHandler(string objName, int nodecode, MessageHandler p)
    {
        if (luaProtos != null)
        {
            if (p != null && luaProtos.ContainsKey(objName))
            {
                luaProtos[objName][nodecode] = null;
            }
        }
    }

    /// <summary>
    /// Add response function to a node
    /// </summary>
    /// <param name="nc">Protocol node id</param>
    /// <param name="p">Function handle the protocol</param>
    public static void RegisterIdHandler(CommandCodes nc, MessageHandler p)
    {
        // A null handler is ignored; otherwise it replaces any handler already stored for the
        // code.
        if (Protos != null)
        {
            if (p != null)
            {
                Protos[nc] = p;
            }
        }
    }

    /// <summary>
    /// The receive time is refreshed before the emptiness check, so even an empty message counts as
    /// a sign of life.
    /// </summary>
    static void _OnWebSocketRcvStringMessage(string msg)
    {
        if (freezeConnect)
        {
            return;
        }
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
        if (msg != null && msg.Length > 0)
        {
            DispatchMessage(msg);
        }
        else
        {
            UnityEngine.Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }

    /// <summary>
    /// Overrides the last-sent heartbeat time, which moves when the next heartbeat is due.
    /// </summary>
    public static void SetHeartBeatTime(float time)
    {
        lastHeatBeatTime = time;
    }

    /// <summary>
    /// Marks the connection as down and closes the socket; Reconnect and StartReconnect call it
    /// before opening a new connection.
    /// </summary>
    public static void ResetConnectionState()
    {
        connStatus = ConnectStatus.enConnectStatus_DisConnected;
        NativeSocket.Close();
    }

    /// <summary>
    /// Sends command 50 with a logic sequence and a flag set to 1 when the last state is the game
    /// state. The sequence is -1000 in the login state. Otherwise it comes from the first game root
    /// found in the listed order, or is -1 if none exists. For example, in the home state with only
    /// UIGame5Root present, it is that root's sequence.
    /// </summary>
    public static void SendHeartBeat()
    {
        ClientProto.CS_HEARTBEAT pCS = new ClientProto.CS_HEARTBEAT();
        pCS.cmd = 50;

        int _logicSeq = -1;
        if (StateManager.GetLastStateName() == "CStateLogin")
        {
            _logicSeq = -1000;
        }
        else if (UIGame4Root.GetInstance() != null)
        {
            _logicSeq = UIGame4Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame5Root.GetInstance() != null)
        {
            _logicSeq = UIGame5Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame6Root.GetInstance() != null)
        {
            _logicSeq = UIGame6Root.GetInstance().GetLogicSeq();
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            _logicSeq = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.GetInstance() != null)
        {
            _logicSeq = UIGame8Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame9Root.GetInstance() != null)
        {
            _logicSeq = UIGame9Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame10Root.GetInstance() != null)
        {
            _logicSeq = UIGame10Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame11Root.GetInstance() != null)
        {
            _logicSeq = UIGame11Root.GetInstance().GetLogicSeq();
        }
        else if (Game12.UIGame12Root.GetInstance() != null)
        {
            _logicSeq = Game12.UIGame12Root.GetInstance().GetLogicSeq();
        }
        else if (Game13.UIGame13Root.Instance() != null)
        {
            _logicSeq = Game13.UIGame13Root.Instance().GetLogicSeq();
        }
        else if (UIGame14Root.GetInstance() != null)
        {
            _logicSeq = UIGame14Root.GetInstance().GetLogicSeq();
        }else if (Evrolia.UIGame17Root.Instance() != null)
        {
            _logicSeq = Evrolia.UIGame17Root.Instance().GetLogicSeq();
        }
        else if (Lorvivio.UIGame18Root.GetInstance() != null)
        {
	         _logicSeq = Lorvivio.UIGame18Root.GetInstance().GetLogicSeq();
	    }
        else if (Game19.UIGame19Root.Instance != null)
        {
            _logicSeq = Game19.UIGame19Root.Instance.LogicSeqValue;
        }
        else if (Game20.UIGame20Root.GetInstance() != null)
        {
            _logicSeq = Game20.UIGame20Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame30Root.GetInstance() != null)
        {
            _logicSeq = UIGame30Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame40Root.GetInstance() != null)
        {
            _logicSeq = UIGame40Root.GetInstance().GetLogicSeq();
        }
        else if (RootForPointGame.Instance() != null)
        {
            _logicSeq = RootForPointGame.Instance().GetLogicSeq();
        }
        else
        {
            _logicSeq = -1;
        }
        pCS.logicSeq = _logicSeq;
        pCS.isInRoom = StateManager.GetLastStateName() == "CStateGame" ? 1 : 0;
        UnityEngine.Debug.LogError("heartBeatLogicSeq:" + pCS.logicSeq + UIGame4Root.GetInstance());
        string str = JsonUtility.ToJson(pCS);
        SendRaw(str, false);
    }

    /// <summary>
    /// Binary frames are accepted and discarded; unlike text frames, they do not refresh the
    /// receive time.
    /// </summary>
    private static void _OnWebSocketRcvByteMsg(byte[] buff)
    {

    }

    /// <summary>
    /// Does nothing without a stored host; otherwise it closes the old socket and opens a new one
    /// to the stored address.
    /// </summary>
    public static void Reconnect()
    {
        if (serverHost == null || string.Empty.Equals(serverHost))
        {
            return;
        }
        ResetConnectionState();
        string strUrl = "ws://" + serverHost + ":" + serverPort;
        NativeSocket.Connect(strUrl, false);
        connStatus = ConnectStatus.enConnectStatus_Connecting;
    }

    /// <summary>
    /// Creates the per-object map on first use. A null handler is ignored, and a repeated code
    /// replaces the earlier handler.
    /// </summary>
    public static void RegisterNamedHandler(string objName, int nodecode, MessageHandler p)
    {
        if (luaProtos != null)
        {
            if (p != null)
            {
                if (!luaProtos.ContainsKey(objName))
                {
                    luaProtos[objName] = new Dictionary<int, MessageHandler>();
                }
                luaProtos[objName][nodecode] = p;
            }
        }
    }

    /// <summary>
    /// cancel the protocol response function.
    /// </summary>
    /// <param name="nc">Protocol node id</param>
    public static void ClearHandlerById(CommandCodes nc, MessageHandler p)
    {
        // The handler argument only gates the call: a non-null p nulls whatever handler the code
        // has and keeps the key.
        if (Protos != null)
        {
            if (p != null)
            {
                Protos[nc] = null;
            }
        }
    }

    /// <summary>
    /// With isWebGL the string is sent as bytes in the default encoding, otherwise as text. Any
    /// exception is logged and not rethrown, so callers cannot tell that a send failed. Only the
    /// data length is logged.
    /// </summary>
    public static void SendRaw(string data, bool isWebGL = false)
    {
        UnityEngine.Debug.Log("Send : " + (data == null ? 0 : data.Length));
        try
        {
            if (isWebGL)
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(data);
                NativeSocket.WSSendData(bytes);
            }
            else
            {
                NativeSocket.WSSendTxt(data);
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Send Fail|" + e);
        }
    }
}
