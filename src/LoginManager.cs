/*
 * Works out which app variant is running from the package identifier and handles the account
 * messages for it. It sends register, login, ad-URL and current-room requests as JSON over
 * SocketManager and handles the replies. Init must run first: it clears account state, registers
 * the seven reply handlers and sets the static skin flags from the cached variant. A successful
 * register reply saves the credentials and starts a login. The login reply stores account data and
 * feature flags, and the game-list reply then uses those flags and the variant to pick the game
 * state, the home state or the announcement page. Going home queries the current fixed room, whose
 * reply may enter it, and the handlers are removed again when the object is destroyed.
 */
using ClientProto;
using System;
using UnityEngine;

public sealed class LoginManager : LMMonoSingleton<LoginManager>
{
    public string mBackLoginReason = string.Empty;
    /// <summary>
    /// Set by Init from the detected variant; IsSkin5 is true only for Variant5 and IsSkin6 only
    /// for Variant6.
    /// </summary>
    public static bool IsSkin5 = false;
    public static bool IsSkin6 = false;
    public static bool IsVerticalMode = false;
    /// <summary>
    /// 特别的皮肤
    /// </summary>
    public static bool IsSkin12 = false;
    /// <summary>
    /// 又一个特别的皮肤
    /// </summary>
    public static bool IsSkin11 = false;
    /// <summary>
    /// 是否开启银行需要的流水限制
    /// </summary>
    public static bool IsBankRequireRule = true;
    public static bool IsOpenDomino = false;  //多米诺开关
    public static bool IsOpen7Poker = false;  //7-peker开关
    /// <summary>
    /// Becomes true once an ad-URL reply has been handled, whether or not an ad was shown; nothing
    /// in this class resets it.
    /// </summary>
    public static bool isGetAdUrl = false;
    public static bool isDuoMiNo = false;
    /// <summary>
    /// Sent as body.version in each login request.
    /// </summary>
    public static int version = 213;
    //如果自主下载apk又不想走下载页面那么就改为false,将自主下载的功能关闭
    public static bool isDownLoadFromWebSite = true;
    //当前默认appiD，需要换skin的时候，这个值需要替换。送审时候可以替换为和服务一样的值
    public static string[] NORMAL_APP_ID = new string[] { "com.example.main" };
    /// <summary>
    /// Matched only after every NORMAL_APP_ID entry fails during variant detection; the game-list
    /// handler also compares Application.identifier with it directly. NORMAL_APP_ID[0] is the
    /// fallback id for unknown packages and the appId a Windows player sends.
    /// </summary>
    public static string NORMAL_APP_LIVE_ID = "com.example.live";
    internal bool isReady;
    //  skinid的配置（新的包名配置）
    static string[] mSkinId = new string[] {
        "com.example.variant1,com.example.variant1b,com.example.variant1c,com.example.variant1d",  //1,
"com.example.variant2,com.example.variant2b,com.example.variant2c,com.example.variant2d",   //2,
"com.example.variant3,com.example.variant3b,com.example.variant3c",//3,
"com.example.variant4,com.example.variant4b,com.example.variant4c",//4,
"com.example.variant5,com.example.variant5b",//5,
"com.example.variant6,com.example.variant6b,com.example.variant6c",//6,
"com.example.variant7,com.example.variant7b,com.example.variant7c",//7,
"com.example.variant8,com.example.variant8b",//8,
"com.example.variant9,com.example.variant9b,com.example.variant9c",//9,
"com.example.variant10,com.example.variant10b",//10,
"com.example.variant11",//11,
"com.example.variant12",//12,
"com.example.variant13,com.example.variant13b,com.example.variant13c",//13,
"com.example.variant14,com.example.variant14b",//14
"com.example.variant15,com.example.variant15b",//15,
"com.example.variant16,com.example.variant16b",//16,
"com.example.variant17",//17,
"com.example.variant18,com.example.variant18b",//18,
"com.example.variant19,com.example.variant19b",//19,
"com.example.variant20,com.example.variant20b,com.example.variant20c",//20
"com.example.variant21,com.example.variant21b",//21
"com.example.variant22,com.example.variant22b,com.example.variant22c",//22
"com.example.variant23,com.example.variant23b",//23
"com.example.variant24,com.example.variant24b",//24
"com.example.variant25,com.example.variant25b",//25
    };

    /// <summary>
    /// Hold the credentials of the last RequestRegister call so the register reply can save them
    /// and log in with them.
    /// </summary>
    private string mAccountName;
    private string mAccountPassword;
    /// <summary>
    /// Filled only through SetMusicClips; the getters return null until then.
    /// </summary>
    private AudioClip mLoginMusic;
    private AudioClip mLobbyMusic;
    /// <summary>
    /// Null from Init until a successful login reply fills it; SetCoinAmount writes into it, so it
    /// needs that login first.
    /// </summary>
    public AccountBaseInfo mAccountBaseInfo;
    public SC_CMD_GAMELIST_body mGameListBody;
    public SC_CMD_SERVERLIST_body mServerListBody;
    /// <summary>
    /// Starts true, so before any login reply HasCashier reports true; each successful login
    /// overwrites it.
    /// </summary>
    private bool mIsShowCashier = true;
    private bool mIsShowChat;
    private bool mIsShowChat_Game5;
    private bool mIsLoadingAd;
    private string mGameDownloadUrlBase;
    /// <summary>
    /// Set from the login reply's gameId, newIconGameId and centerGameId; null, null and 0 before a
    /// successful login.
    /// </summary>
    private int[] mGameIdList;
    private int[] mNewIconIds;
    private int mCenterId;
    /// <summary>
    /// Set from the login reply's isChips; when true, the game-list reply sends the player home
    /// unless an earlier routing branch applies.
    /// </summary>
    private bool mIsChipsMode;
    /// <summary>
    /// Set by Init, true only for Variant17 through Variant24.
    /// </summary>
    private bool mIsExtendedSkin;
    /// <summary>
    /// Filled only when login fails with errmsg "329"; UpdateVersion_CB opens it.
    /// </summary>
    private string mUpdateUrl = string.Empty;

    /// <summary>
    /// Stamped by Update each frame with Time.realtimeSinceStartup; -1 means no frame has run yet,
    /// which OnApplicationFocus treats as no gap to measure.
    /// </summary>
    public float focusTime = -1;

    /// <summary>
    /// Resets account and list state, registers the reply handlers and derives the static skin
    /// flags; all flags come from GetSkinType, which detects the variant on its first call and
    /// caches it.
    /// </summary>
    public void Init()
    {
        mAccountName = null;
        mAccountPassword = null;
        mAccountBaseInfo = null;
        mGameListBody = null;
        mServerListBody = null;
        InitMsgHandle();

        IsSkin5 = is_huanpi_5();
        IsSkin6 = is_huanpi_6();
        if (is_huanpi_5() || is_huanpi_6() || is_huanpi_12() || is_huanpi_15() || is_huanpi_16())
        {
            IsVerticalMode = true;
        }
        else
        {
            IsVerticalMode = false;
        }

        IsVerticalMode = true;

        //特殊处理皮肤12
        if (is_huanpi_12())
        {
            IsSkin12 = true;
        }
        else
        {
            IsSkin12 = false;
        }

        //特殊处理皮肤11 
        if (is_huanpi_11())
        {
            IsSkin11 = true;
        }
        else
        {
            IsSkin11 = false;
        }

        // Reset to true on every Init, whatever the variant.
        IsBankRequireRule = true;
        //只有 iSkin 是 18 到 25 的时候才是魔幻开放包
        if(GetSkinType() >= AppVariant.Variant17 && GetSkinType() <= AppVariant.Variant24)
        {
            // The 18 to 25 in the comment above are numeric values: Huanpi_11_COPY takes 17, so
            // Variant17 is 18 and Variant24 is 25, which are the last eight entries of mSkinId.
            SetExtendedSkin(true);
        }
        else
        {
            SetExtendedSkin(false);
        }
    }

    /// <summary>
    /// Values after Normal are ordinals into mSkinId: the group at index i maps to value 1 + i, so
    /// index 0 is Variant1 and index 24, the last group, is Variant24 with value 25, while index 16
    /// lands on Huanpi_11_COPY. Adding a group to mSkinId therefore needs a matching member before
    /// End, and reordering members shifts every later mapping.
    /// </summary>
    private enum AppVariant : int
    {
        None = int.MinValue, //不能识别

        Normal_Live = -1, //直播Appid
        Normal = 0, //正式
        Variant1,
        Variant2,
        Variant3,
        Variant4,
        Variant5,
        Variant6,
        Variant7,
        Variant8,
        Variant9,
        Variant10,
        Variant11,
        Variant12,
        Variant13,
        Variant14,
        Variant15,
        Variant16,
        Huanpi_11_COPY,
        Variant17,
        Variant18,
        Variant19,
        Variant20,
        Variant21,
        Variant22,
        Variant23,
        Variant24,
        End,
    }
    /// <summary>
    /// Filled by _checkCurrentHuanpiType with the id of the configuration that matched, or
    /// NORMAL_APP_ID[0] when none did; empty until detection runs.
    /// </summary>
    private static string normalAppId = string.Empty;
    /// <summary>
    /// None means not yet detected; detection never returns None, so after the first GetSkinType
    /// call the result stays fixed for the process.
    /// </summary>
    private static AppVariant eCurHuanpi = AppVariant.None;
    /// <summary>
    /// Runs detection once and returns the cached variant; Init and every is_huanpi_ check go
    /// through here.
    /// </summary>
    private static AppVariant GetSkinType()
    {
        if (eCurHuanpi == AppVariant.None)
        {
            eCurHuanpi = _checkCurrentHuanpiType();
        }
        return eCurHuanpi;
    }
    /// <summary>
    /// True for values 1 to 25, that is any mSkinId match including Huanpi_11_COPY; false for
    /// Normal and Normal_Live.
    /// </summary>
    public bool IsInVariantRange()
    {
        var skinType = GetSkinType();
        if (skinType >= AppVariant.Variant1 && skinType < AppVariant.End) return true;
        return false;
    }

    /// <summary>
    /// GetSkinType never yields None, so this returns normalAppId, which the same call has made
    /// sure is filled.
    /// </summary>
    public string GetCurrentAppId()
    {
        if (GetSkinType() != AppVariant.None)
        {
            return normalAppId;
        }
        return string.Empty;
    }
    /// <summary>
    /// 根据包名识别对应是否是  是唤皮 还是 正式  以及具体是唤皮 几（唤皮 是咱们对其他厂商，放出的Apk的XXX包号） 
    /// </summary>
    /// <returns></returns>
    static AppVariant _checkCurrentHuanpiType()
    {
        // Checks in order: the normal ids, then the live id, then each comma-separated group of
        // mSkinId; the first match wins and records its app id in normalAppId.
        AppVariant ret = AppVariant.None;
        string curApp = Application.identifier;
        //正式
        for (int i = 0; i < NORMAL_APP_ID.Length; i++)
        {
            if (curApp.CompareTo(NORMAL_APP_ID[i]) == 0)
            {
                ret = AppVariant.Normal;
                normalAppId = NORMAL_APP_ID[i];
                break;
            }
        }

        // The live id is tried only when no normal id matched.
        if (ret == AppVariant.None && curApp.CompareTo(NORMAL_APP_LIVE_ID) == 0)
        {
            ret = AppVariant.Normal_Live;
            normalAppId = NORMAL_APP_LIVE_ID;
        }

        // 唤皮
        if (ret == AppVariant.None && mSkinId != null)
        {
            // Finds the first group whose comma-separated list contains the identifier exactly; it
            // yields -1 when none does, which the range check below filters out.
            int index = Array.FindIndex(mSkinId, (a) => { string[] huanpi = a.Split(new char[] { ',' }); if (huanpi == null) { return false; } for (int j = 0; j < huanpi.Length; j++) { if (huanpi[j].CompareTo(Application.identifier) == 0) { return true; } } return false; });
            if (0 <= index && index < mSkinId.Length)
            {
                ret = (AppVariant)(1 + index);
                // The group's first listed id is recorded, so every alias in a group reports the
                // same app id.
                normalAppId = mSkinId[index].Split(new char[] { ',' })[0];
            }
        }

        // Unknown packages are treated as the normal app with NORMAL_APP_ID[0], so detection never
        // ends at None.
        if (ret == AppVariant.None)
        {
            ret = AppVariant.Normal;
            normalAppId = NORMAL_APP_ID[0];
        }

        Debug.Log("------get huanpi name is :::::  " + (int)ret + " " + ret.ToString());
        return ret;
    }

    static bool is_huanpi_11()
    {
        return GetSkinType() == AppVariant.Variant11;
    }

    static bool is_huanpi_11_COPY()
    {
        return GetSkinType() == AppVariant.Huanpi_11_COPY;
    }

    static bool is_huanpi_6()
    {
        return GetSkinType() == AppVariant.Variant6;
    }

    static bool is_huanpi_5()
    {
        return GetSkinType() == AppVariant.Variant5;
    }

    static bool is_huanpi_12()
    {
        return GetSkinType() == AppVariant.Variant12;
    }

    static bool is_huanpi_15()
    {
        return GetSkinType() == AppVariant.Variant15;
    }

    static bool is_huanpi_16()
    {
        return GetSkinType() == AppVariant.Variant16;
    }

    /// <summary>
    /// True only for Huanpi_11_COPY, the value that mSkinId index 16 maps to.
    /// </summary>
    public bool IsCashierVariant()
    {
        return is_huanpi_11_COPY();
    }

    /// <summary>
    /// 是否显示 收银台
    /// </summary>
    /// <returns></returns>
    public bool CanShowCashier()
    {
        // Both paths come down to mIsShowCashier: when it is false the result is false even for
        // the cashier variant.
        if (mIsShowCashier && IsCashierVariant())
        {
            return true;
        }
        return mIsShowCashier;
    }

    public bool HasCashier()
    {
        return mIsShowCashier;
    }

    public bool IsShowChatFlag()
    {
        return mIsShowChat;
    }

    public bool GetShowChatGame5()
    {
        return mIsShowChat_Game5;
    }

    public AudioClip GetLoginMusic()
    {
        return mLoginMusic;
    }

    private void SetLoginMusic(AudioClip _clip)
    {
        mLoginMusic = _clip;
    }

    public AudioClip GetLobbyMusicClip()
    {
        return mLobbyMusic;
    }

    private void SetLobbyMusic(AudioClip _clip)
    {
        mLobbyMusic = _clip;
    }

    public void SetMusicClips(AudioClip _loginMusic, AudioClip _lobbyMusic)
    {
        SetLoginMusic(_loginMusic);
        SetLobbyMusic(_lobbyMusic);
    }

    internal bool GetLoadingAd()
    {
        return mIsLoadingAd;
    }

    private void SetLoadingAd(bool _value)
    {
        mIsLoadingAd = _value;
    }

    internal string GetGameDownloadUrlBase()
    {
        return mGameDownloadUrlBase;
    }

    /// <summary>
    /// Overwritten by every login reply, success or failure, so it holds the value from the most
    /// recent one.
    /// </summary>
    internal void SetGameDownloadUrl(string _url)
    {
        mGameDownloadUrlBase = _url;
    }

    internal string GetUpdateLink()
    {
        return mUpdateUrl;
    }

    public int[] GetGameIdList()
    {
        return mGameIdList;
    }

    private void SetGameIdList(int[] _gidArray)
    {
        mGameIdList = _gidArray;
    }

    internal int[] GetNewIconIds()
    {
        return mNewIconIds;
    }

    private void SetNewIconIds(int[] _gidArray)
    {
        mNewIconIds = _gidArray;
    }

    internal int GetCenterId()
    {
        return mCenterId;
    }

    private void SetCenterId(int _gid)
    {
        mCenterId = _gid;
    }

    public bool IsChipsMode()
    {
        return mIsChipsMode;
    }

    private void SetChipsMode(bool _value)
    {
        mIsChipsMode = _value;
    }

    internal bool IsExtendedSkin()
    {
        return mIsExtendedSkin;
    }

    private void SetExtendedSkin(bool _value)
    {
        mIsExtendedSkin = _value;
    }

    /// <summary>
    /// Opens the wait page, which _OnSC_CMD_REGISTER closes, and keeps the credentials for the
    /// auto-login after a successful reply. A Windows player sends NORMAL_APP_ID[0] as appid
    /// instead of its own identifier, and media is always "android".
    /// </summary>
    public void RequestRegister(string _account, string _password, string _email, string _phone)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        mAccountName = _account;
        mAccountPassword = _password;

        CS_CMD_REGISTER registerReq = new CS_CMD_REGISTER();
        registerReq.cmd = 2;
        registerReq.body = new CS_CMD_REGISTER_body();
        registerReq.body.account = _account;
        registerReq.body.password = _password;
        registerReq.body.email = _email;
        registerReq.body.phone = _phone;
        registerReq.body.website = isDownLoadFromWebSite;
        registerReq.body.appid = Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : Application.identifier;
        registerReq.body.media = "android";
        registerReq.body.language = UIDropDown.GetCurrentLanguage();
        string registerJson = JsonUtility.ToJson(registerReq);
        SocketManager.SendRaw(registerJson, false);
    }

    private void _OnSC_CMD_REGISTER(JsonEnvelope _inPacket)
    {
        // Closes the wait page first so it goes away whatever the result is.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (_inPacket != null)
        {
            SC_CMD_REGISTER registerRes = _inPacket.Parse<SC_CMD_REGISTER>();
            // On success saves the kept credentials to PlayerPrefs, closes the register page and
            // has the login page log in with them.
            if (registerRes.body.result)
            {
                GameObject poSuccess = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (poSuccess != null)
                {
                    UITipsPage poSuccessCompenet = poSuccess.GetComponent<UITipsPage>();
                    if (poSuccessCompenet != null)
                    {
                        poSuccessCompenet.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_REGISTER_SUCCESS), 1f);
                    }
                }
                PageManager.ClosePopupByKey(PageManager.RegisterPagePrefab);
                PlayerPrefs.SetString(PlayerPrefKeys.LoginUsernameKey, mAccountName);
                PlayerPrefs.SetString(PlayerPrefKeys.LoginPasswordKey, mAccountPassword);
                UILoginPage.GetInstance().SetAccount(mAccountName, mAccountPassword);
                UILoginPage.GetInstance().Login();
            }
            else
            {
                // The server's errmsg is passed straight to the error box.
                GameManager.ShowErrorTips(registerRes.body.errmsg, GameManager.MessageBoxKind.enType_Box, string.Empty);
            }
        }
    }

    // 登录返回
    private void _OnSC_CMD_LOGIN(JsonEnvelope inPacket)
    {
        if (inPacket != null)
        {
            // The download URL base is stored before the result is checked.
            SC_CMD_LOGIN loginRes = JsonUtility.FromJson<SC_CMD_LOGIN>(inPacket.Json);
            SetGameDownloadUrl(loginRes.body.gameDownloadUrlBase);
            if (loginRes.body.result)
            {//登录成功
                // On success the wait page stays open; _OnSC_CMD_GAMELIST closes it.
                mAccountBaseInfo = loginRes.body.data;
                // These flags drive routing in _OnSC_CMD_GAMELIST, so they must already be stored
                // when that reply arrives.
                mIsShowCashier = loginRes.body.isShowCashier;
                mIsShowChat = loginRes.body.isShowChat;
                mIsShowChat_Game5 = loginRes.body.isShowChat_game5;
                SetGameIdList(loginRes.body.gameId);
                SetChipsMode(loginRes.body.isChips);
                SetNewIconIds(loginRes.body.newIconGameId);
                SetCenterId(loginRes.body.centerGameId);

                PlayerPrefs.SetString(PlayerPrefKeys.LoginLogoUrlKey, loginRes.body.logoUrl);
            }
            else
            {   //登录失败
                PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
                GameObject msgBoxObj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
                if (msgBoxObj != null)
                {
                    UIMessageBoxPage msgBoxCompenet = msgBoxObj.GetComponent<UIMessageBoxPage>();
                    if (msgBoxCompenet != null)
                    {
                        // For errmsg "329" the update URL is kept and the box's OK callback opens
                        // it; any other code closes this box again and shows the text as an error
                        // tip instead.
                        if (loginRes.body.errmsg == "329")
                        {
                            Debug.LogError("loginRes.body.updateUrl:" + loginRes.body.updateUrl);
                            mUpdateUrl = loginRes.body.updateUrl;
                            msgBoxCompenet.SetMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_VERSION_IS_OLD), UpdateVersion_CB);
                        }
                        else
                        {
                            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                            GameManager.ShowErrorTips(loginRes.body.errmsg, GameManager.MessageBoxKind.enType_Box, string.Empty);
                        }
                    }
                }

                Debug.LogError("Login Account Failed !!! Error Msg : " + loginRes.body.errmsg);
            }
        }
    }

    //游戏列表
    private void _OnSC_CMD_GAMELIST(JsonEnvelope inPacket)
    {
        // NetTips is closed as soon as the reply arrives; the wait page is closed only once the
        // body has been parsed.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inPacket != null)
        {
            SC_CMD_GAMELIST loginRes = JsonUtility.FromJson<SC_CMD_GAMELIST>(inPacket.Json);
            if (loginRes != null)
            {
                PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
                mGameListBody = loginRes.body;
                // Routing order: without cashier, go to the game state if LobbyManager holds a
                // room-enter body, else home; the live app on a non-Windows player does the same;
                // chips mode or variants 5, 6, 11, 12, 15 and 16 go home; anything else shows the
                // announcement page. Example: a normal app with cashier on and chips off ends on
                // the announcement page.
                if (!HasCashier())
                {
                    //先判断是否有游戏(斗地主)在玩游戏
                    if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody() != null)
                    {
                        //进入斗地主游戏
                        StateManager.SwitchState("CStateGame", false);
                    }
                    else
                    {
                        LMMonoSingleton<LoginManager>.GetInstance().ReturnToHome();
                    }
                }
                else if (Application.identifier == NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
                {
                    if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody() != null)
                    {
                        //进入斗地主游戏
                        StateManager.SwitchState("CStateGame", false);
                    }
                    else
                    {
                        LMMonoSingleton<LoginManager>.GetInstance().ReturnToHome();
                    }
                }
                else if (IsChipsMode() || is_huanpi_12() || is_huanpi_11() || is_huanpi_5() || is_huanpi_6() || is_huanpi_15() || is_huanpi_16())
                {
                    LMMonoSingleton<LoginManager>.GetInstance().ReturnToHome();
                }
                else
                {
                    ShowAnnouncementPage(null);
                }
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }
        }
    }

    // 服务器列表返回
    private void _OnSC_CMD_SERVERLIST(JsonEnvelope inPacket)
    {
        if (inPacket != null)
        {
            SC_CMD_SERVERLIST loginRes = JsonUtility.FromJson<SC_CMD_SERVERLIST>(inPacket.Json);
            if (loginRes != null)
            {
                // Only stored here; GetServerListBody hands it out.
                mServerListBody = loginRes.body;
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }
        }
    }

    //获取当前房间信息
    private void _OnQueryRoomRes(JsonEnvelope inPacket)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inPacket != null)
        {
            SC_CMD_QUERY_CURRENTFIXROOM loginRes = JsonUtility.FromJson<SC_CMD_QUERY_CURRENTFIXROOM>(inPacket.Json);
            // Enters the reported game and room only when isInRoom is set; otherwise the reply
            // changes nothing.
            if (loginRes != null && loginRes.body != null && loginRes.body.isInRoom)
            {
                string gameid = loginRes.body.gameid;
                string roomid = loginRes.body.roomid;

                LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(gameid, roomid, -1L);
            }
        }
    }

    //资产更改推送
    private void _OnSC_CMD_ASSET_CHG(JsonEnvelope inPacket)
    {
    }

    public AccountBaseInfo GetAccountInfo()
    {
        return mAccountBaseInfo;
    }

    public void SetCoinAmount(long _allCoin)
    {
        Debug.LogError("SetAllCoin:" + _allCoin);
        // Needs mAccountBaseInfo from a successful login; it is null before that.
        mAccountBaseInfo.coin = _allCoin;
    }
    /// <summary>
    /// Clears LobbyManager's room-enter info before logging in; the game-list reply later checks
    /// that room-enter body to decide whether to enter the game state. Opens the wait page and
    /// sends cmd 1 with the client version and device token.
    /// </summary>
    public void RequestLogin(string _account, string _password, bool _IsLoginTwice = false)
    {
        Debug.LogError("APPiD:" + Application.identifier);
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(null);
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        CS_CMD_LOGIN loginReq = new CS_CMD_LOGIN();
        loginReq.cmd = 1;
        loginReq.body = new CS_CMD_LOGIN_body();
        loginReq.body.account = _account;
        loginReq.body.password = _password;
        loginReq.body.version = version;
        // isLoginTwice defaults to false and is passed through unchanged.
        loginReq.body.isLoginTwice = _IsLoginTwice;
        loginReq.body.deviceToken = Boot.GetInstance().GetDeviceToken();
        loginReq.body.appId = Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : Application.identifier;
        loginReq.body.website = isDownLoadFromWebSite;
        loginReq.body.media = "android";
        loginReq.body.language = UIDropDown.GetCurrentLanguage();
        Debug.LogError("loginReq.body.deviceToken:" + loginReq.body.deviceToken);
        string json = JsonUtility.ToJson(loginReq);
        SocketManager.SendRaw(json, false);
    }

    /// <summary>
    /// Sends cmd 102 with the current dropdown language; no reply handler for it is registered
    /// here.
    /// </summary>
    public void RequestLanguageChoose()
    {
        CS_LANGUAGE_CHOOSE languageReq = new CS_LANGUAGE_CHOOSE()
        {
            cmd = 102,
            language = UIDropDown.GetCurrentLanguage()
        };
        string languageJson = JsonUtility.ToJson(languageReq);
        SocketManager.SendRaw(languageJson, false);
    }

    #region 公告
    //公告返回
    private void _OnSC_GET_URL_AD(JsonEnvelope inPacket)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inPacket != null)
        {
            SC_GET_URL_AD loginRes = JsonUtility.FromJson<SC_GET_URL_AD>(inPacket.Json);
            // Marked as fetched before isShow is checked, so a reply that shows nothing still
            // counts.
            isGetAdUrl = true;
            // An ad page opens only when isShow is set and the URL is non-empty.
            if (loginRes.isShow && loginRes.url != null && "" != loginRes.url)
            {
                GameObject adObj = PageManager.OpenPage(PageManager.UrlAdsPagePrefab, false);
                if (adObj != null)
                {
                    UIUrlAds adsComp = adObj.GetComponent<UIUrlAds>();
                    adsComp.ShowUrl(loginRes.url);
                }
            }
        }
    }

    /// <summary>
    /// Opens NetTips, which _OnSC_GET_URL_AD closes, and asks for the ad URL with cmd 83, using the
    /// same Windows fallback appId as login.
    /// </summary>
    public void RequestAdUrlNow()
    {
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(null);
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        string adUrlJson = JsonUtility.ToJson(new CS_GET_URL_AD()
        {
            appId = Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : Application.identifier,
            cmd = 83
        });
        SocketManager.SendRaw(adUrlJson, false);
    }
    #endregion

    #region 公告列表

    /// <summary>
    /// Opens the announcement page and asks it to retry loading; args is passed through, and the
    /// game-list route passes null.
    /// </summary>
    void ShowAnnouncementPage(string args = null)
    {
        GameObject obj = PageManager.OpenPage(PageManager.AnnouncementPagePrefab, false);
        if (obj != null)
        {
            UIAnnouncementPage announcementCompenet = obj.GetComponent<UIAnnouncementPage>();
            if (announcementCompenet != null)
            {
                announcementCompenet.RetryAnnouncementLoad(args);
            }
        }
    }

    #endregion

    public SC_CMD_GAMELIST_body GetGameListData()
    {
        return mGameListBody;
    }

    public SC_CMD_SERVERLIST_body GetServerListBody()
    {
        return mServerListBody;
    }
    /// <summary>
    /// Opens the wait page and sends cmd 46 for the given game id; the reply goes to
    /// _OnQueryRoomRes.
    /// </summary>
    public void RequestCurrentFixRoom(string _gameId)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        CS_CMD_QUERY_CURRENTFIXROOM reqVersion = new CS_CMD_QUERY_CURRENTFIXROOM();
        reqVersion.cmd = 46;
        reqVersion.body = new CS_CMD_QUERY_CURRENTFIXROOM_body();
        reqVersion.body.gameid = _gameId;
        string json = JsonUtility.ToJson(reqVersion);
        SocketManager.SendRaw(json, false);
    }

    #region 更改集中到此处来协议统一注册和取消注册
    /// <summary>
    /// Each registration here has a matching ClearHandlerById in UninitMsgHandle, so a new handler
    /// needs both.
    /// </summary>
    public void InitMsgHandle()
    {
        SocketManager.RegisterIdHandler(CommandCodes.CMD_REGISTER, _OnSC_CMD_REGISTER);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_LOGIN, _OnSC_CMD_LOGIN);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_GAMELIST, _OnSC_CMD_GAMELIST);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_SERVERLIST, _OnSC_CMD_SERVERLIST);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_CURRENTFIXROOM, _OnQueryRoomRes);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ASSET_CHG, _OnSC_CMD_ASSET_CHG);
        SocketManager.RegisterIdHandler(CommandCodes.CMD_GET_URL_AD, _OnSC_GET_URL_AD);
    }

    private void UninitMsgHandle()
    {
        SocketManager.ClearHandlerById(CommandCodes.CMD_REGISTER, _OnSC_CMD_REGISTER);
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOGIN, _OnSC_CMD_LOGIN);
        SocketManager.ClearHandlerById(CommandCodes.CMD_GAMELIST, _OnSC_CMD_GAMELIST);
        SocketManager.ClearHandlerById(CommandCodes.CMD_SERVERLIST, _OnSC_CMD_SERVERLIST);
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_CURRENTFIXROOM, _OnQueryRoomRes);
        SocketManager.ClearHandlerById(CommandCodes.CMD_ASSET_CHG, _OnSC_CMD_ASSET_CHG);
        SocketManager.ClearHandlerById(CommandCodes.CMD_GET_URL_AD, _OnSC_GET_URL_AD);
    }
    #endregion

    /// <summary>
    /// Update stamps focusTime every frame it runs, so on regaining focus the gap since the last
    /// frame shows how long the app was away. Example: last frame at 100 s and focus back at 350 s
    /// gives 250 &gt; 200, so NetTips opens unless the last state was CStateLogin; a 150 s gap, or
    /// focusTime still -1, does nothing.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        Debug.LogError("applicationFocus:" + hasFocus + ":" + focusTime + ":" + Time.realtimeSinceStartup);
        if (hasFocus && focusTime > 0 && (Time.realtimeSinceStartup - focusTime) > 200)
        {
            if(StateManager.GetLastStateName() != "CStateLogin")
            {
                PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        focusTime = Time.realtimeSinceStartup;
    }

    private void OnDestroy()
    {
        // Undoes InitMsgHandle when this object is destroyed.
        UninitMsgHandle();
    }

    /// <summary>
    /// Ignores which button was pressed: closes the box and opens mUpdateUrl, which the "329" login
    /// branch set.
    /// </summary>
    private void UpdateVersion_CB(MessageBoxResult _enEvent)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        Application.OpenURL(mUpdateUrl);
    }

    /// <summary>
    /// Marks the home return in GameManager, switches to CStateHome and then queries the current
    /// fixed room for game id "4"; if that reply says the player is in a room, _OnQueryRoomRes
    /// enters it.
    /// </summary>
    public void ReturnToHome()
    {
        LMMonoSingleton<GameManager>.GetInstance().SetReturnHome(true);
        LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_Default);
        StateManager.SwitchState("CStateHome", false);
        LMMonoSingleton<LoginManager>.GetInstance().RequestCurrentFixRoom("4");
    }
}
