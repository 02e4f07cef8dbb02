/*
 * Picks Resources paths for UI page prefabs, choosing vertical or other layout variants from
 * LoginManager flags, and keeps a static stack of open popups. OpenPage loads a prefab from
 * Resources or from an asset bundle and hands it to OpenPopup, which instantiates it under the
 * DyUIRoot object, sorts its canvases above the current top popup and pushes it. ClosePopupNamed
 * destroys an entry and removes it from the stack by name or path, while the GetTopPage and
 * HasPopupNamed methods only read the stack. SendGameCommand wraps a sub-command and a body string
 * into a game message and sends it as JSON. Head portraits come from a sprite atlas that is loaded
 * into HeadAtlas on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// All members are static, so the popup stack and the head atlas are shared by every caller in the
/// app.
/// </summary>
public class PageManager
{
    /// <summary>
    /// Vertical mode picks the vertical layout variant, and the default path is the fallback.
    /// CheckCardPageAssetPath returns the same two paths.
    /// </summary>
    public static string CheckCardPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }

        return "Prefabs/UI/CheckCardPage";
    }

    public static string Game5ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5ChatPageForVertical";
        }

        return "Prefabs/Game5/Game5ChatPage";
    }

    /// <summary>
    /// Each AltPath method that only calls its partner returns exactly the same path, so callers
    /// can use either one.
    /// </summary>
    public static string Game5ChatPageAltPath()
    {
        return Game5ChatPagePath();
    }

    public static string MessageBoxPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }

        return "Prefabs/UI/MessageBoxPage";
    }

    public static string MessageBoxPageAltPath()
    {
        return MessageBoxPagePath();
    }

    public static string TipsPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TipsPageVertical";
        }

        return "Prefabs/UI/TipsPage";
    }

    public static string TipsPageAltPath()
    {
        return TipsPagePath();
    }

    public static string SendMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }

        return "Prefabs/UI/SendMailPage";
    }

    public static string SendMailPageAltPath()
    {
        return SendMailPagePath();
    }

    public static string MailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MailPageVertical";
        }

        return "Prefabs/UI/MailPage";
    }

    public static string MailPageAltPath()
    {
        return MailPagePath();
    }

    /// <summary>
    /// The vertical bank page here depends on IsBankRequireRule, not on IsVerticalMode, unlike the
    /// other page paths.
    /// </summary>
    public static string BankPageGartaroPath()
    {
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPage_gartaroVertical";
        }

        return "Prefabs/UI/BankPage_gartaro";
    }

    public static string BankPageGartaroAltPath()
    {
        return BankPageGartaroPath();
    }

    /// <summary>
    /// Values that start with "Prefabs/" are Resources paths and are meant for OpenPage(prefabPath,
    /// single).
    /// </summary>
    public static string RegisterPagePrefab = "Prefabs/UI/RegisterPage";
    public static string Game4ConfirmPagePrefab = "Prefabs/UI/Game4ConfirmPage";
    public static string RoomPagePrefab = "Prefabs/UI/RoomPage";
    public static string InputNamePagePrefab = "Prefabs/UI/InputNamePage";
    public static string NetTipsPagePrefab = "Prefabs/UI/NetTipsPage";
    public static string WaitTipsPagePrefab = "Prefabs/UI/waitTipsPage";
    public static string TutorialPagePrefab = "Prefabs/UI/TutorialPage";
    public static string BonusPagePrefab = "Prefabs/UI/BonusPage";
    public static string AnnouncementPagePrefab = "Prefabs/UI/AnnouncementPage";
    public static string HistoryPagePrefab = "Prefabs/UI/HistoryPage";
    public static string JackpotPagePrefab = "Prefabs/UI/JackpotPage";
    public static string Game4JackpotPagePrefab = "Prefabs/UI/Game4JackpotPage";
    public static string Game4ResultPagePrefab = "Prefabs/UI/Game4ResultPage";
    public static string Game4TopTipsPagePrefab = "Prefabs/UI/Game4TopTipsPage";
    public static string WinJackpotPagePrefab = "Prefabs/UI/WinJackpotPage";
    public static string QuickSeatPagePrefab = "Prefabs/UI/QuickSeatPage";
    public static string UrlAdsPagePrefab = "Prefabs/UI/urlAdsPage";
    public static string NotificationTopTipsPagePrefab = "Prefabs/UI/NotificationTopTipsPage";
    public static string BankPageVerticalPrefab = "Prefabs/Special/BankPageVertical";
    public static string BankRecordPageVerticalPrefab = "Prefabs/Special/BankRecordPageVertical";

    /// <summary>
    /// Open popups in opening order, with the newest last. OpenPopup pushes to the end,
    /// ClosePopupNamed removes at any index, and the top-page readers look at the last slot.
    /// </summary>
    static List<GameObject> popupStack = new List<GameObject>();

    static private Dictionary<int, Sprite> headSpriteCache = new Dictionary<int, Sprite>();

    static public string Game5ConfirmPagePrefab = "Prefabs/Game5/Game5ConfirmPage";
    static public string Game5JackpotPagePrefab = "Prefabs/Game5/Game5JackpotPage";
    static public string Game5ProfilePagePrefab = "Prefabs/Game5/Game5ProfilePage";
    static public string Game5TopTipsPagePrefab = "Prefabs/Game5/Game5TopTipsPage";
    static public string Game5RulesPage2Prefab = "Prefabs/Game5/Game5RulesPage2";
    static public string Game5HistoryPagePrefab = "Prefabs/Game5/Game5HistoryPage";
    static public string Game5WinJackpotPagePrefab = "Prefabs/Game5/Game5WinJackpotPage";

    /// <summary>
    /// Bare prefab names such as this one have no Resources folder and go to the asset-bundle
    /// overload OpenPage(prefabName, bundleGroup) together with their bundle group.
    /// </summary>
    static public string NumberGameRoomPagePrefab = "NumberGameRoomPage";

    /// <summary>
    /// Stays null until LoadHeadSprites or GetHeadSpriteAlt loads "SpriteAtlas/headAtlas". After
    /// that, every head lookup reuses this atlas.
    /// </summary>
    static public UnityEngine.U2D.SpriteAtlas HeadAtlas = null;

    static public string BandarDaDuRoomPagePrefab = "BandarDaDuRoomPage";
    static public string BandarSeatPrefab = "BandarSeat";
    static public string BandarBuyPrefab = "BandarBuy";
    static public string BandarRulesPrefab = "BandarRules";
    static public string BandarHistoryPrefab = "BandarHistor";
    static public string BandarStakesPrefab = "BandarStakes";
    static public string BandarTipPrefab = "BandarTip";
    static public string BandarTipsPagePrefab = "BandarTipsPage";

    static public string BandarQRoomPagePrefab = "BandarQRoomPage";
    static public string BandarQSeatPrefab = "BandarQSeat";
    static public string BandarQBuyPrefab = "BandarQBuy";
    static public string BandarQRulesPrefab = "BandarQRules";
    static public string BandarQHistoryPrefab = "BandarQHistor";
    static public string BandarQStakesPrefab = "BandarQStakes";
    static public string BandarQTipPrefab = "BandarQTip";

    static public string BandarADuQRoomPagePrefab = "BandarADuQRoomPage";
    static public string BandarADuQSeatPrefab = "BandarADuQSeat";
    static public string BandarADuQBuyPrefab = "BandarADuQBuy";
    static public string BandarADuQRulesPrefab = "BandarADuQRules";
    static public string BandarADuQHistoryPrefab = "BandarADuQHistor";
    static public string BandarADuQStakesPrefab = "BandarADuQStakes";
    static public string BandarADuQTipPrefab = "BandarADuQTip";

    static public string BandarSaKongRoomPagePrefab = "BandarSaKongRoomPage";
    static public string SaKongSeatPrefab = "SaKongSeat";
    static public string SaKongBuyPrefab = "SaKongBuy";
    static public string SaKongRulesPrefab = "SaKongRules";
    static public string SaKongHistoryPrefab = "SaKongHistor";
    static public string SaKongStakesPrefab = "SaKongStakes";
    static public string SaKongTipPrefab = "SaKongTip";

    static public string Big2RoomPagePrefab = "Big2RoomPage";
    static public string Big2SeatPrefab = "Big2Seat";

    static public string Game14OptionsPrefab = "Game14Options";
    static public string Game14ProfilePagePrefab = "Game14ProfilePage";
    static public string Game14RulePrefab = "Game14Rule";
    static public string Game14ChatPagePrefab = "Game14ChatPage";
    static public string Game14HistoryPagePrefab = "Game14HistoryPage";
    static public string Game14BuyPrefab = "Game14Buy";
    static public string Game14ResultPrefab = "Game14Result";

    /// <summary>
    /// This one is a Resources path for OpenPage(prefabPath, single). The other readonly names
    /// below are bare bundle prefab names.
    /// </summary>
    static internal readonly string RoomSlotMachineInLobbyPrefab = "Prefabs/Special/UIRoomSlotMachineInLobby";

    static internal readonly string RoomFiveDragonForVerticalPrefab = "UIRoomFiveDragonForVertical";

    static internal readonly string Game17RulePagePrefab = "UIGame17RulePage";
    static internal readonly string Game17ChoiceDragonPagePrefab = "UIGame17ChoiceDragonPage";
    static internal readonly string Game17GamblePagePrefab = "UIGame17GamblePage";
    static internal readonly string Game17RecordPagePrefab = "UIGame17RecordPage";

    static internal readonly string RoomTelriVexForVerticalPrefab = "UIRoomTelriVexForVertical";
    static internal readonly string Game18RulePagePrefab = "UIGame18RulePage";
    static internal readonly string Game18RecordPagePrefab = "UIGame18RecordPage";

    static internal readonly string RoomSuperDragonForVerticalPrefab = "UIRoomSuperDragonForVertical";
    static internal readonly string Game19RulePagePrefab = "UIGame19RulePage";
    static internal readonly string Game19RecordPagePrefab = "UIGame19RecordPage";

    static internal readonly string RoomSuperDragonDeluxeForVerticalPrefab = "UIRoomSuperDragonDeluxeForVertical";
    static internal readonly string Game20RulePagePrefab = "UIGame20RulePage";
    static internal readonly string Game20RecordPagePrefab = "UIGame20RecordPage";

    static public string FiveJokerRoomPagePrefab = "FiveJokerRoomPage";
    static public string FiveJokerGamblePrefab = "FiveJokerGamble";
    static public string FiveJokerRoomHistoryPagePrefab = "FivejokerRoomHistroyPage";

    static public string Game30RecordPagePrefab = "UIGame30RecordPage";
    static public string Game30RulePrefab = "UIGame30Rule";

    static public string LotteryPagePrefab = "LotteryPage";
    static public string LotteryBetListPrefab = "LotteryBetList";
    static public string LotterySendBetPrefab = "LotterySendBet";
    static public string LotteryGameGuidePrefab = "LotteryGameGuide";
    static public string LotteryNumbarPrefab = "LotteryNumbar";
    static public string LotteryNumbarDataPrefab = "LotteryNumbarData";
    static public string LotteryNumbarDetailsPrefab = "LotteryNumbarDetails";
    static public string LotteryTransctionPrefab = "LotteryTransction";

    static public string SettingGame40PagePrefab = "SettingGame40Page";

    /// <summary>
    /// Returns an empty string when the stack is empty or when its last entry has been destroyed,
    /// so callers never need a null check.
    /// </summary>
    public static string GetTopPageNameAlt()
    {
        string pageName = string.Empty;
        if (popupStack.Count > 0 && popupStack[popupStack.Count - 1] != null)
        {
            pageName = popupStack[popupStack.Count - 1].name;
        }

        return pageName;
    }

    /// <summary>
    /// Gives the same result as CheckCardPagePath.
    /// </summary>
    public static string CheckCardPageAssetPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }

        return "Prefabs/UI/CheckCardPage";
    }

    /// <summary>
    /// Builds one game message: pType is cast to its int command code, and strBody goes in
    /// unchanged as body.privatedata. For example, a sub-command of 3 for game "7" produces JSON
    /// whose cmd, gameid and subcmd fields hold those values.
    /// </summary>
    public static void SendGameCommand(CommandCodes pType, string pGameID, int pSubCmd, string strBody)
    {
        ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
        msg.cmd = (int)pType;
        msg.gameid = pGameID;
        msg.subcmd = pSubCmd;
        msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        msg.body.privatedata = strBody;

        // JsonUtility serializes the message's serializable fields. The resulting text is passed
        // to SocketManager.SendRaw with false as its second argument.
        string json = JsonUtility.ToJson(msg);
        SocketManager.SendRaw(json, false);
    }

    /// <summary>
    /// Unlike GetTopPageName, this does not check the last entry. It returns whatever the top slot
    /// holds, including a destroyed object, or null when the stack is empty.
    /// </summary>
    public static GameObject GetTopPage()
    {
        GameObject topPage = null;
        if (popupStack.Count > 0)
        {
            topPage = popupStack[popupStack.Count - 1];
        }

        return topPage;
    }

    public static string GetTopPageName()
    {
        string pageName = string.Empty;
        if (popupStack.Count > 0 && popupStack[popupStack.Count - 1] != null)
        {
            pageName = popupStack[popupStack.Count - 1].name;
        }

        return pageName;
    }

    /// <summary>
    /// TakeCoinPageAltPath repeats the same choice.
    /// </summary>
    public static string TakeCoinPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }

        return "Prefabs/UI/TakeCoinPage";
    }
    /// <summary>
    /// Both results are bare bundle prefab names, so they go to the asset-bundle OpenPage overload
    /// rather than to Resources.
    /// </summary>
    public static string SevenPokerRoomPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "SevenPokerRootVertical";
        }

        return "SevenPokerRoomPage";
    }

    public static string SevenPokerRoomPageAltPath()
    {
        return SevenPokerRoomPagePath();
    }

    /// <summary>
    /// Builds and sends the same message as SendGameCommand.
    /// </summary>
    public static void SendGameCommandAlt(CommandCodes pType, string pGameID, int pSubCmd, string strBody)
    {
        ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
        msg.cmd = (int)pType;
        msg.gameid = pGameID;
        msg.subcmd = pSubCmd;
        msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        msg.body.privatedata = strBody;

        string json = JsonUtility.ToJson(msg);
        SocketManager.SendRaw(json, false);
    }

    public static string RoomPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }

        return "Prefabs/RoomPage/RoomPage";
    }

    /// <summary>
    /// Skin 11 is checked before vertical mode, so a skin-11 login gets the point-game room page
    /// even when it is in vertical mode.
    /// </summary>
    public static string DuominoRoomPagePath()
    {
        if (LoginManager.IsSkin11)
        {
            return PointGame.UGUIHelper.S_ROOMPAGE_POINTGAME;
        }

        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/DuominoRoomPageVertical";
        }

        return "Prefabs/RoomPage/DuominoRoomPage";
    }

    public static string DuominoRoomPageAltPath()
    {
        return DuominoRoomPagePath();
    }

    public static string Game4BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4BackPageForVertical";
        }

        return "Prefabs/UI/Game4BackPage";
    }

    public static string Game4BackPageAltPath()
    {
        return Game4BackPagePath();
    }

    /// <summary>
    /// The extended-skin branch chooses among three store pages. Chips mode wins over a cashier, so
    /// a login with both gets StorePage3, and one with only a cashier gets StorePage2.
    /// </summary>
    public static string StorePagePath()
    {
        if (LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin())
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().IsChipsMode())
            {
                return "Prefabs/Special/StorePage3";
            }

            if (LMMonoSingleton<LoginManager>.GetInstance().HasCashier())
            {
                return "Prefabs/Special/StorePage2";
            }

            return "Prefabs/Special/StorePage";
        }

        // Without the extended skin, the store opens a bank page instead. The vertical one is the
        // same path as BankPageVerticalPrefab.
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPageVertical";
        }

        return "Prefabs/UI/BankPage";
    }

    public static string StorePageAltPath()
    {
        return StorePagePath();
    }

    public static string SettingPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SettingPageVertical";
        }

        return "Prefabs/UI/SettingPage";
    }

    public static string SettingPageAltPath()
    {
        return SettingPagePath();
    }

    /// <summary>
    /// A destroyed entry left in the stack is skipped, as in ClosePopupNamed. The match is exact
    /// and case sensitive, with no suffix rule.
    /// </summary>
    public static bool HasPopupNamed(string pageName)
    {
        // The search runs from the bottom of the stack and stops at the first live match.
        for (int i = 0; i < popupStack.Count; i++)
        {
            if (popupStack[i] != null && popupStack[i].name.Equals(pageName))
            {
                return true;
            }
        }

        return false;
    }

    public static string TakeCoinPageAltPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }

        return "Prefabs/UI/TakeCoinPage";
    }

    /// <summary>
    /// Tries the names actor_head_0 up to actor_head_(spriteCount - 1) and skips any that the atlas
    /// lacks. An atlas of 3 sprites named actor_head_1 to actor_head_3 therefore yields 2 sprites,
    /// head 1 at index 0 and head 2 at index 1, so an array index need not equal a head id.
    /// </summary>
    static public Sprite[] LoadHeadSprites()
    {
        if (HeadAtlas == null)
        {
            HeadAtlas = Resources.Load("SpriteAtlas/headAtlas") as UnityEngine.U2D.SpriteAtlas;
        }

        List<Sprite> sprites = new List<Sprite>();
        Sprite sp = null;
        for (int i = 0; i < HeadAtlas.spriteCount; i++)
        {
            sp = HeadAtlas.GetSprite("actor_head_" + i);
            if (sp != null)
            {
                sprites.Add(sp);
            }
        }

        // Copies the list into an array of exactly the number of sprites found.
        Sprite[] arr = new Sprite[sprites.Count];
        for (int i = 0; i < sprites.Count; i++)
        {
            arr[i] = sprites[i];
        }
        return arr;
    }

    static public Sprite[] LoadHeadSpriteArray()
    {
        return LoadHeadSprites();
    }

    /// <summary>
    /// Closes at most one popup: the first match from the bottom of the stack, which may not be the
    /// topmost copy when several share a name.
    /// </summary>
    public static void ClosePopupNamed(string pageName)
    {
        // Every close request is logged at error level, whether or not anything matches.
        Debug.LogError("Pop:" + pageName);
        int index = -1;
        for (int i = 0; i < popupStack.Count; i++)
        {
            if (popupStack[i] != null)
            {
                // The suffix rule lets a full resource path match its page. For example,
                // "Prefabs/UI/TipsPage" closes a popup named "TipsPage", because OpenPopup names
                // each instance after its prefab. Only a whole last path part matches, so closing
                // "Prefabs/UI/SendMailPage" does not close a "MailPage" lower in the stack.
                if (popupStack[i].name.Equals(pageName) || pageName.EndsWith("/" + popupStack[i].name))
                {
                    index = i;
                    break;
                }
            }
        }

        // A name with no match leaves the stack as it is.
        if (index >= 0)
        {
            // The object is destroyed and its slot removed together, so the stack does not keep a
            // reference to a closed page.
            GameObject.Destroy(popupStack[index]);
            popupStack.RemoveAt(index);
        }
    }

    /// <summary>
    /// Uses the same matching as ClosePopupNamed.
    /// </summary>
    public static void ClosePopupByKey(string pageName)
    {
        ClosePopupNamed(pageName);
    }

    public static string Game4ProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical";
        }

        return "Prefabs/UI/Game4ProfilePage";
    }

    public static string Game4ProfilePageAltPath()
    {
        return Game4ProfilePagePath();
    }

    /// <summary>
    /// Here the AltPath method holds the vertical-mode choice, and Game5BackPagePath calls it.
    /// </summary>
    public static string Game5BackPageAltPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5BackPageForVertical";
        }

        return "Prefabs/Game5/Game5BackPage";
    }

    public static string Game5BackPagePath()
    {
        return Game5BackPageAltPath();
    }

    public static string Game5RulesPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5RulesPageForVertical";
        }

        return "Prefabs/Game5/Game5RulesPage";
    }

    public static string Game5RulesPageAltPath()
    {
        return Game5RulesPagePath();
    }

    /// <summary>
    /// The same arrangement applies here: ProfilePagePath calls this method.
    /// </summary>
    public static string ProfilePageAltPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/ProfilePageVertical";
        }

        return "Prefabs/UI/ProfilePage";
    }

    public static string ProfilePagePath()
    {
        return ProfilePageAltPath();
    }

    /// <summary>
    /// Performs the same exact, case-sensitive search as HasPopupNamed.
    /// </summary>
    public static bool HasPopupNamedAlt(string pageName)
    {
        for (int i = 0; i < popupStack.Count; i++)
        {
            if (popupStack[i] != null && popupStack[i].name.Equals(pageName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// BankRecordPageAltPath makes the same choice.
    /// </summary>
    public static string BankRecordPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }

        return "Prefabs/UI/BankRecordPage";
    }

    public static string Game4ChatPageAltPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ChatPageForVertical";
        }

        return "Prefabs/UI/Game4ChatPage";
    }

    public static string Game4ChatPagePath()
    {
        return Game4ChatPageAltPath();
    }

    /// <summary>
    /// Loads the atlas on first use, then asks it for "actor_head_" plus the id. For example, head
    /// id 7 looks up "actor_head_7".
    /// </summary>
    static public Sprite GetHeadSpriteAlt(int headId)
    {
        if (HeadAtlas == null)
        {
            Object atlasObject = (Object)Resources.Load("SpriteAtlas/headAtlas");
            HeadAtlas = atlasObject as UnityEngine.U2D.SpriteAtlas;
        }
        return HeadAtlas.GetSprite("actor_head_" + headId);
    }

    static public Sprite GetHeadSprite(int headId)
    {
        return GetHeadSpriteAlt(headId);
    }

    public static string RoomPageAltPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }

        return "Prefabs/RoomPage/RoomPage";
    }

    /// <summary>
    /// Returns the new instance, or null when the prefab is null. The instance is pushed onto the
    /// stack only when DyUIRoot exists.
    /// </summary>
    public static GameObject OpenPopup(GameObject prefab)
    {
        GameObject popup = null;
        GameObject source = prefab;
        if (source != null)
        {
            popup = GameObject.Instantiate(source);
            if (popup != null)
            {
                // The camera is looked up by the object name "Camera", and its Camera component
                // becomes each canvas's world camera below.
                GameObject cameraObject = GameObject.Find("Camera");
                GameObject uiRoot = GameObject.Find("DyUIRoot");
                if (uiRoot != null)
                {
                    // Instantiate appends "(Clone)" to a copy's name. Renaming the copy to the
                    // prefab's name lets the name lookups and the path-suffix match in
                    // ClosePopupNamed find it.
                    popup.name = prefab.name;
                    // SetParent keeps the world transform by default, so local position and scale
                    // are reset afterwards to place the page at the root's origin at unit scale.
                    popup.transform.SetParent(uiRoot.transform);
                    popup.transform.localPosition = Vector3.zero;
                    popup.transform.localScale = new Vector3(1f, 1f, 1f);

                    // 100 is the base when the stack is empty or its top entry is destroyed or has
                    // no canvas. In that case the new page's canvases get sorting orders 102 and
                    // 103.
                    int baseOrder = 100;
                    if (popupStack.Count > 0 && popupStack[popupStack.Count - 1] != null)
                    {
                        Canvas topCanvas = popupStack[popupStack.Count - 1].GetComponentInChildren<Canvas>();
                        if (topCanvas != null)
                        {
                            // The first canvas found on the current top page sets the base. A top
                            // canvas at order 104 gives the new page 106 and 107, so each new page
                            // sorts above the last one.
                            baseOrder = Mathf.Abs(topCanvas.sortingOrder);
                        }
                    }

                    Canvas[] canvases = popup.GetComponentsInChildren<Canvas>();
                    if (canvases != null)
                    {
                        for (int i = 0; i < canvases.Length; i++)
                        {
                            if (canvases[i] != null)
                            {
                                // The first two canvases, in GetComponentsInChildren order, get
                                // base + 2. Any further canvases get base + 3 and draw above them.
                                if (i < 2)
                                {
                                    canvases[i].sortingOrder = baseOrder + 2;
                                }
                                else
                                {
                                    canvases[i].sortingOrder = baseOrder + 2 + 1;
                                }

                                canvases[i].worldCamera = cameraObject.GetComponent<Camera>();
                            }
                        }
                    }

                    // Push happens only after sorting, so the top-canvas lookup above still sees
                    // the previous page.
                    popupStack.Add(popup);

                    popup.SetActive(true);
                }
                else
                {
                    // When DyUIRoot is missing, the instance keeps its "(Clone)" name, is not
                    // parented, and is not pushed, but it is still returned.
                    UnityEngine.Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Popup prefab not found !!!!");
        }
        return popup;
    }

    /// <summary>
    /// Performs the same steps as OpenPopup, with the same sorting rule, push and return value.
    /// </summary>
    public static GameObject OpenPopupAlt(GameObject prefab)
    {
        GameObject popup = null;
        GameObject source = prefab;
        if (source != null)
        {
            popup = GameObject.Instantiate(source);

            if (popup != null)
            {
                GameObject cameraObject = GameObject.Find("Camera");
                GameObject uiRoot = GameObject.Find("DyUIRoot");
                if (uiRoot != null)
                {
                    popup.name = prefab.name;
                    popup.transform.SetParent(uiRoot.transform);
                    popup.transform.localPosition = Vector3.zero;
                    popup.transform.localScale = new Vector3(1f, 1f, 1f);

                    int baseOrder = 100;
                    if (popupStack.Count > 0 && popupStack[popupStack.Count - 1] != null)
                    {
                        Canvas topCanvas = popupStack[popupStack.Count - 1].GetComponentInChildren<Canvas>();
                        if (topCanvas != null)
                        {
                            baseOrder = Mathf.Abs(topCanvas.sortingOrder);
                        }
                    }

                    Canvas[] canvases = popup.GetComponentsInChildren<Canvas>();
                    if (canvases != null)
                    {
                        for (int i = 0; i < canvases.Length; i++)
                        {
                            if (canvases[i] != null)
                            {
                                if (i < 2)
                                {
                                    canvases[i].sortingOrder = baseOrder + 2;
                                }
                                else
                                {
                                    canvases[i].sortingOrder = baseOrder + 2 + 1;
                                }

                                canvases[i].worldCamera = cameraObject.GetComponent<Camera>();
                            }
                        }
                    }

                    popupStack.Add(popup);

                    popup.SetActive(true);
                }
                else
                {
                    UnityEngine.Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Popup prefab not found !!!!");
        }

        return popup;
    }

    /// <summary>
    /// Returns the same two paths as BankRecordPagePath.
    /// </summary>
    public static string BankRecordPageAltPath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }

        return "Prefabs/UI/BankRecordPage";
    }

    /// <summary>
    /// Loads the page prefab at a Resources path (one of the paths above) and opens it with
    /// OpenPopup: the page goes on top of the stack under the prefab's name, so ClosePopupNamed and
    /// ClosePopupByKey find it by that name or by its path. With single set, a page of that name
    /// that is already on the stack is returned instead of opening a second one. Returns null when
    /// nothing is found at the path.
    /// </summary>
    public static GameObject OpenPage(string prefabPath, bool single = false)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabPath);
        if (single && prefab != null)
        {
            // With single set, the search runs from the top of the stack, so the most recently
            // opened copy with the prefab's name is returned and no new instance is made.
            for (int i = popupStack.Count - 1; i >= 0; i--)
            {
                if (popupStack[i] != null && popupStack[i].name.Equals(prefab.name))
                {
                    return popupStack[i];
                }
            }
        }

        return OpenPopup(prefab);
    }

    /// <summary>
    /// Opens a page whose prefab ships in a downloaded asset bundle: prefabName is one of the bare
    /// prefab names above, bundleGroup the bundle folder that holds it (a game's GameTypeKeys name,
    /// such as PlayerPrefKeys.SlotMachineName). Returns null when no bundle of that folder holds
    /// the prefab.
    /// </summary>
    public static GameObject OpenPage(string prefabName, string bundleGroup)
    {
        // The loaded resource is cast with as, so a non-GameObject result also becomes null.
        // OpenPopup then logs and returns null.
        GameObject prefab = u.AssetBundleManager.LoadResource(ResourceType.enResType_Prefab, prefabName, bundleGroup) as GameObject;
        return OpenPopup(prefab);
    }

    /// <summary>
    /// Returns the same slot as GetTopPage, with no destroyed-entry check.
    /// </summary>
    public static GameObject GetTopPageObject()
    {
        GameObject topPage = null;
        if (popupStack.Count > 0)
        {
            topPage = popupStack[popupStack.Count - 1];
        }

        return topPage;
    }
}
