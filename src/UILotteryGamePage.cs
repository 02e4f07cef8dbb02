/*
 * Drives the lottery lobby page: it wires the game and toolbar buttons when the page is enabled
 * and unwires them when it is disabled. Each game button stores a room number in its GameObject
 * name. A click parses that name and hands it to UIGame40Root.EnterRoom, then hides this page.
 * Start records the lottery as the current function page and last game "40", and shows the first
 * game button. ApplyGameButtonState decides which other buttons appear and what they are named.
 * The remaining handlers play the click sound and open record, bank, mail, rules or settings pages
 * through PageManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILotteryGamePage : MonoBehaviour
{
    /// <summary>
    /// 游戏
    /// </summary>
	[SerializeField] Sprite[] gameSprite;
    /// <summary>
    /// Index 0 always enters room 14 through EnterSpace4D. Buttons from index 1 on join the room
    /// written in their GameObject name, so that name must parse as an int when clicked.
    /// </summary>
    [SerializeField] Button[] gameBtn;
    /// <summary>
    /// 下注记录
    /// </summary>
    [SerializeField] Button betList;
    /// <summary>
    /// 收银台
    /// </summary>
    [SerializeField] Button cashier;
    /// <summary>
    /// 银行记录
    /// </summary>
    [SerializeField] Button transaction;
    /// <summary>
    /// 中奖号码
    /// </summary>
    [SerializeField] Button prizeNum;
    /// <summary>
    /// 游戏规则
    /// </summary>
    [SerializeField] Button rules;
    /// <summary>
    /// 信箱
    /// </summary>
    [SerializeField] Button mail;
    /// <summary>
    /// 设置菜单
    /// </summary>
    [SerializeField] Button setting;
    /// <summary>
    /// 返回游戏大厅按钮
    /// </summary>
    [SerializeField] Button returnGame;
    /// <summary>
    /// 玩家头像
    /// </summary>
    [SerializeField] Image myHead;
    [SerializeField] Text myName;
    [SerializeField] Text myCoin;
    private string mGameID;
    private Dictionary<int, int[]> gameList = new Dictionary<int, int[]>();
    private int mCountyrID;
    /// <summary>
    /// Stays -1 until Start loads the saved "Special4D" value, which PlayerPrefs returns as 0 when
    /// the key is absent.
    /// </summary>
    private int speace4D = -1;

    void OnEnable()
    {
        // Starts at 1 because button 0 gets its own handler below.
        for (int i = 1; i < gameBtn.Length; i++)
        {
            // Copies the loop index so each lambda keeps its own button. Capturing i directly
            // would leave every lambda holding gameBtn.Length, which is out of range.
            var curi = i;
            // The name is parsed at click time, so a rename by ApplyGameButtonState after enabling
            // still changes the room joined.
            gameBtn[i].onClick.AddListener(()=> _JoinGame(int.Parse(gameBtn[curi].name)));
        }

        gameBtn[0].onClick.AddListener(EnterSpace4D);

        returnGame.onClick.AddListener(_OnClickReturnGame);
        cashier.onClick.AddListener(_OnClickCashier);
        setting.onClick.AddListener(OnClickSetting);
        mail.onClick.AddListener(OnClickMail);
        rules.onClick.AddListener(OnClickRulesPage);
        betList.onClick.AddListener(_OnClickBetList);
        transaction.onClick.AddListener(_OnClickTransations);
        //开奖记录号码
        prizeNum.onClick.AddListener(OnClickPrizeNumber);
    }

    void OnDisable()
    {
        // The lambdas have no stored reference to remove, so all runtime listeners are cleared
        // instead. Pairing this with OnEnable keeps handlers from stacking each time the page is
        // re-enabled.
        for (int i = 1; i < gameBtn.Length; i++)
        {
            gameBtn[i].onClick.RemoveAllListeners();
        }
        gameBtn[0].onClick.RemoveAllListeners();
        returnGame.onClick.RemoveListener(_OnClickReturnGame);
        cashier.onClick.RemoveListener(_OnClickCashier);
        setting.onClick.RemoveListener(OnClickSetting);
        mail.onClick.RemoveListener(OnClickMail);
        rules.onClick.RemoveListener(OnClickRulesPage);
        betList.onClick.RemoveListener(_OnClickBetList);
        transaction.onClick.RemoveListener(_OnClickTransations);
        prizeNum.onClick.RemoveListener(OnClickPrizeNumber);
    }

    /// <summary>
    /// With true the three bottom buttons shift left and spread apart; for example, transaction
    /// moves from x 543 to 432. Y stays at -45 in both layouts.
    /// </summary>
    public void SetBottomButtonLayout(bool a)
    {
        Vector2 transactionPos = new Vector2(543, -45);
        Vector2 prizeNumPos = new Vector2(680, -45);
        Vector2 rulesPos = new Vector2(808, -45);

        if (a)
        {
            transactionPos = new Vector2(432, -45);
            prizeNumPos = new Vector2(602, -45);
            rulesPos = new Vector2(765, -45);
        }
        transaction.GetComponent<RectTransform>().anchoredPosition = transactionPos;
        prizeNum.GetComponent<RectTransform>().anchoredPosition = prizeNumPos;
        rules.GetComponent<RectTransform>().anchoredPosition = rulesPos;
    }

    private void OnClickRulesPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        //打开游戏规则界面
        PageManager.OpenPage(PageManager.LotteryGameGuidePrefab, PlayerPrefKeys.LotteryName);
    }

    /// <summary>
    /// Runs once, after the first OnEnable, so button 0 already has its listener when it is
    /// activated here.
    /// </summary>
    private void Start()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_LOST_BG), true);
        speace4D = PlayerPrefs.GetInt("Special4D");
        LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_Lottery);
        LMMonoSingleton<GameManager>.GetInstance().SetLastGameId("40");
        gameBtn[0].gameObject.SetActive(true);
        // EnterSpace4D ignores this name and always joins 14.
        gameBtn[0].transform.name = 0.ToString();
    }


    private void _OnClickReturnGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        // Shows the network tips page while the back-to-lobby request is pending.
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        //发送离开房间
        ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_Lottery);
        LMMonoSingleton<GameManager>.GetInstance().SetLastGameId("40");
        // The request carries only cmd 32. It is serialized with JsonUtility and sent as raw text
        // over the socket.
        var req = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
        req.cmd = 32;
        string str = JsonUtility.ToJson(req);
        SocketManager.SendRaw(str, false);
    }

    public void ApplyGameButtonState(int countyrID, int roomID, bool special)
    {
        // Room numbers 2 or below always reuse button 1 with sprite 1, named after UIGame40Root's
        // speace4D, and ignore countyrID and special.
        if (roomID <= 2)
        {
            gameBtn[1].gameObject.SetActive(true);
            gameBtn[1].transform.name = UIGame40Root.GetInstance().speace4D.ToString(); ;
            gameBtn[1].GetComponent<Image>().sprite = gameSprite[1];
            return;
        }
        // Otherwise the slot is countyrID when special, or countyrID + 1 when not. For example,
        // countyrID 2, roomID 5, not special gives gameBtn[3] named "5" with gameSprite[5]. Both
        // indexes must lie inside their arrays.
        if (special)
        {
            gameBtn[countyrID].gameObject.SetActive(true);
            gameBtn[countyrID].transform.name = roomID.ToString();
            gameBtn[countyrID].GetComponent<Image>().sprite = gameSprite[roomID];
        }
        else
        {
            gameBtn[countyrID + 1].gameObject.SetActive(true);
            gameBtn[countyrID + 1].transform.name = roomID.ToString();
            gameBtn[countyrID + 1].GetComponent<Image>().sprite = gameSprite[roomID];
        }
    }

    private void _JoinGame(int countyrID)
    {
        // The parameter holds the number parsed from the button name, or 14; the log also prints
        // mCountyrID.
        Debug.Log("发送数据: 当前国家为 " + mCountyrID + " 当前进入的小房间为" + countyrID);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        UIGame40Root.GetInstance().EnterRoom(countyrID);
        // Hiding the page fires OnDisable, which removes every listener registered in OnEnable.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 下注记录 0
    /// </summary>
    private void _OnClickBetList()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        // OpenPage may return null, so initialisation only happens when a page came back.
        GameObject page = PageManager.OpenPage(PageManager.LotteryBetListPrefab, PlayerPrefKeys.LotteryName);
        if (page != null)
        {
            // Starts the bet history for the country UIGame40Root currently holds.
            page.GetComponent<UIGame40HisBetList>().initBetInfo(UIGame40Root.GetInstance().curCountryId, true);
        }
    }

    /// <summary>
    /// 收银台 1
    /// </summary>
    private void _OnClickCashier()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        // Any app identifier other than NORMAL_APP_LIVE_ID, or any Windows player, opens the
        // store-path bank page. Only the live identifier on other platforms opens the Gartaro bank
        // page. Both open with the same arguments.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject page = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
            if (page != null)
            {
                UIBankPage bankPage = page.GetComponent<UIBankPage>();
                if (bankPage != null)
                {
                    bankPage.OpenBankPage(true, false, "40");
                }
            }
        }
        else
        {
            GameObject page = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
            if (page != null)
            {
                UIBankGartaroPage bankPage = page.GetComponent<UIBankGartaroPage>();
                if (bankPage != null)
                {
                    bankPage.OpenBankPage(true, false, "40");
                }
            }
        }
    }

    private void EnterSpace4D()
    {
        _JoinGame(14);
    }
    private void OnClickPrizeNumber()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        GameObject page = PageManager.OpenPage(PageManager.LotteryNumbarPrefab, PlayerPrefKeys.LotteryName);
        if (page != null)
        {
            page.GetComponent<UIGame40LotteryNumber>().initLotteryInfo(UIGame40Root.GetInstance().curCountryId, true);
        }
    }

    /// <summary>
    /// 系统设置0
    /// </summary>
    private void OnClickSetting()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        // Toggles the saved "Screen" value. Only 1 switches to 2 and non-landscape; any other
        // value, including a missing key, becomes 1 and landscape.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            PlayerPrefs.SetInt("Screen", 2);
            FindObjectOfType<UIWhirlSet>().GetComponent<UIWhirlSet>().SetOrientationLandscape(false);
        }
        else
        {
            PlayerPrefs.SetInt("Screen", 1);
            FindObjectOfType<UIWhirlSet>().GetComponent<UIWhirlSet>().SetOrientationLandscape(true);
        }
        // UIGame40Root resets its screen after the orientation change.
        UIGame40Root.GetInstance().ResetScreen();
    }

    /// <summary>
    /// //商城邮件信箱0
    /// </summary>
    private void OnClickMail()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        GameObject page = PageManager.OpenPage(PageManager.MailPagePath(), false);
        if (page != null)
        {
            UIMailPageForVertical mailPage = page.GetComponent<UIMailPageForVertical>();
             // Swaps UIWhirlScp for UIWhirlSet on the opened mail page before its tabs are
             // refreshed.
             UIWhirlScp ws = page.GetComponent<UIWhirlScp>();
            if (ws != null)
            {
                Destroy(page.GetComponent<UIWhirlScp>());
            }
            page.AddComponent<UIWhirlSet>();
            if (mailPage != null)
            {
                mailPage.RefreshTabs();
            }
        }
    }

    void Update()
    {

    }

    void OnDestroy()
    {
    }

    private void _OnClickTransations()
    {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_CLICK));
        Debug.Log("银行存取记录");
        // The bank record page gets the same component swap as the mail page, then opens its panel
        // in Lobby mode.
        GameObject page = PageManager.OpenPage(PageManager.BankRecordPagePath(), false);
        if (page != null)
        {
            UIBankRecordPage recordPage = page.GetComponent<UIBankRecordPage>();
            UIWhirlScp ws = page.GetComponent<UIWhirlScp>();
            if (ws != null)
            {
                Destroy(page.GetComponent<UIWhirlScp>());
            }
            page.AddComponent<UIWhirlSet>();
            if (recordPage != null)
            {
                recordPage.ShowRecordPanel(UIBankRecordPageWlClick.Operate.Lobby);
            }
        }
    }
}
