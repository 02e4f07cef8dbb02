using System;
using UnityEngine;

/// <summary>
/// Keeps the screen orientation the games report, answers whether a game can be entered, reads the
/// game config shipped in Resources, and shows server messages as a tips page or a message box.
/// </summary>
public class GameManager : LMMonoSingleton<GameManager>
{
    public enum MessageBoxKind
    {
        enType_Tip = 0,
        enType_Box
    }

    /// <summary>
    /// Resources path of the game config (src/Resources/GameConfig.json), read as a TextAsset.
    /// </summary>
    public static string GameConfigPath = "GameConfig";

    /// <summary>
    /// Seconds a tips page opened by ShowErrorTips stays up.
    /// </summary>
    public static float TipsSeconds = 1f;

    private FunctionPage mFunctionPage = FunctionPage.enFunc_Default;
    private string mLastGameId = string.Empty;
    private int mLevelBackRoomType = -1;
    private bool mIsHorScreen = true;
    private bool mReturnHome = false;
    private JosnConfigData mGameConfig = null;

    void Awake()
    {
        mIsHorScreen = !LoginManager.IsVerticalMode;
    }

    /// <summary>
    /// True when the server lists gameid among the open games (the gameId list of the login reply).
    /// Without a list from the server no game is held back. An id that is not a number is never
    /// open.
    /// </summary>
    public bool GetGameCriticalState(string gameid)
    {
        int[] openGames = LMMonoSingleton<LoginManager>.GetInstance().GetGameIdList();
        if (openGames == null)
        {
            return true;
        }

        int id = 0;
        if (!int.TryParse(gameid, out id))
        {
            return false;
        }

        return Array.IndexOf(openGames, id) >= 0;
    }

    /// <summary>
    /// Ids of the games whose content this client holds: "4" and "5" always, then every game whose
    /// root is in a downloaded bundle.
    /// </summary>
    public string[] GetHavedGame()
    {
        return u.AssetBundleManager.ListGameRootIndices();
    }

    // Where a left game returns to: its page, game id and room level.
    public void SetFunctionPage(FunctionPage page)
    {
        mFunctionPage = page;
    }

    public void SetLastGameId(string gameId)
    {
        mLastGameId = gameId;
    }

    public void RequestLevelBack(int roomType)
    {
        mLevelBackRoomType = roomType;
    }

    public void SetReturnHome(bool returnHome)
    {
        mReturnHome = returnHome;
    }

    public bool IsHorSreen()
    {
        return mIsHorScreen;
    }

    /// <summary>
    /// Called by the live games when the device is turned: true when the game now shows its
    /// horizontal layout, false for the vertical one. IsHorSreen answers with it afterwards.
    /// </summary>
    public void ShowUpdateOrientationTips(bool isHorScreen)
    {
        mIsHorScreen = isHorScreen;
    }

    /// <summary>
    /// The config shipped in Resources (server address in ip_data), read once and kept. Null when
    /// the file is missing.
    /// </summary>
    public JosnConfigData GetGameConfigJson()
    {
        if (mGameConfig == null)
        {
            TextAsset configText = Resources.Load<TextAsset>(GameConfigPath);
            if (configText != null)
            {
                mGameConfig = JsonUtility.FromJson<JosnConfigData>(configText.text);
            }
            else
            {
                Debug.LogError("Game config not found: " + GameConfigPath);
            }
        }

        return mGameConfig;
    }

    /// <summary>
    /// The server sends a reason either as a number, which is a LocKeys text key, or as plain text,
    /// which is shown as it is. Null gives an empty string.
    /// </summary>
    public static string GetServerLocTextByContent(string content)
    {
        if (content == null)
        {
            return string.Empty;
        }

        int keyId = 0;
        if (int.TryParse(content, out keyId))
        {
            return LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)keyId);
        }

        return content;
    }

    /// <summary>
    /// Shows a server message as a tips page for TipsSeconds, or as a message box with an OK button
    /// under the title given, or the notice title when none is given.
    /// </summary>
    public static void ShowErrorTips(string message, MessageBoxKind kind, string title)
    {
        string text = GetServerLocTextByContent(message);
        if (kind == MessageBoxKind.enType_Tip)
        {
            GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tipsObj != null)
            {
                UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.ShowTips(text, TipsSeconds);
                }
            }
        }
        else
        {
            GameObject boxObj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (boxObj != null)
            {
                UIMessageBoxPage boxPage = boxObj.GetComponent<UIMessageBoxPage>();
                if (boxPage != null)
                {
                    if (string.IsNullOrEmpty(title))
                    {
                        title = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE);
                    }
                    boxPage.SetMessageBox(MessageBoxType.enMessageBoxType_OK, title, text, OnErrorBoxClosed);
                }
            }
        }
    }

    private static void OnErrorBoxClosed(MessageBoxResult result)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }
}
