/*
 * Drives an in-game options side panel. While enabled, it hooks up its buttons. It shows a
 * stand-up or sit-down toggle depending on whether the logged-in account appears in the current
 * room's member list, and it slides the panel in and out with DOTween. The seat toggle either
 * sends a game message through PageManager or opens a buy-in page with a free chair index; the
 * back button opens a confirm box whose callback sends another game message. Room state is read
 * fresh from the LobbyManager room-enter body on each call rather than cached.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using Big2Proto;
using UI;

public class UIGame14Options : MonoBehaviour
{
    /// <summary>
    /// The panel whose RectTransform is moved along local x by every slide tween in this class.
    /// </summary>
    [SerializeField]
    Image mRootImage;

    [SerializeField]
    Button mCloseButton;

    [SerializeField]
    Button mCloseMask;

    [SerializeField]
    private Button RuleBtn;

    [SerializeField]
    private Button mStandOprButton;

    [SerializeField]
    private Button mBackToRoomButton;

    [SerializeField]
    private Image mStandOprUpImage;

    [SerializeField]
    private Image mStandOprDownImage;

    [SerializeField]
    private Text mStandOprText;

    /// <summary>
    /// Update shows one of these two roots and flattens the other, depending on the screen shape.
    /// </summary>
    [SerializeField]
    private GameObject horizontalRoot;

    [SerializeField]
    private GameObject verticalRoot;

    /// <summary>
    /// Controls ending in S form a second set wired to the same handlers, except that mCloseButtonS
    /// closes without the slide-out tween.
    /// </summary>
    [SerializeField]
    private Button mCloseButtonS;

    [SerializeField]
    private Button RuleBtnS;

    [SerializeField]
    private Button mStandOprButtonS;

    [SerializeField]
    private Button mBackToRoomButtonS;

    [SerializeField]
    private Image mStandOprUpImageS;

    [SerializeField]
    private Image mStandOprDownImageS;

    [SerializeField]
    private Text mStandOprTextS;

    /// <summary>
    /// Plays the click sound and, when a room-enter body exists, asks GameManager for a level back
    /// with its room type; the confirm box then opens whether or not that body exists, and the
    /// leave message itself is sent only from BackRoomButtonClickComplete.
    /// </summary>
    void BackLobbyEventHandleBackRoomEvent()
    {
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ButtonClick);
        ClientProto.SC_CMD_ROOM_ENTER_body eNTER_Comm = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (eNTER_Comm != null)
        {
            LMMonoSingleton<GameManager>.GetInstance().RequestLevelBack(eNTER_Comm.roomInfo.roomtype);
        }
        BackToRoomListMessageBox();
    }

    /// <summary>
    /// Mirrors OnEnable one for one, so re-enabling the panel does not leave duplicate click or
    /// event handlers registered.
    /// </summary>
    void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(CloseBackLobbyPanel);
        mCloseButton.onClick.RemoveListener(CloseBackLobbyPanel);
        RuleBtn.onClick.RemoveListener(ShowMarkInfo);
        mStandOprButton.onClick.RemoveListener(StandOpr);
        mBackToRoomButton.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);
        mCloseButtonS.onClick.RemoveListener(CloseBackLobbyPanelS);
        RuleBtnS.onClick.RemoveListener(ShowMarkInfo);
        mStandOprButtonS.onClick.RemoveListener(StandOpr);
        mBackToRoomButtonS.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(7, BackLobbyEventHandleEvent_7);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(8, BackLobbyEventHandleEvent_8);
    }

    /// <summary>
    /// Runs every frame and hides the non-matching layout by setting its Y scale to 0 rather than
    /// deactivating it. Example: at 1920x1080 the width exceeds the height, so horizontalRoot gets
    /// (1,1,1) and verticalRoot gets (1,0,1); a square screen takes the else branch.
    /// </summary>
    private void Update()
    {
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Event ids 7 and 8 from GlobalEventNotify route to the handlers below: 7 slides the panel
    /// shut and closes it, and 8 has an empty handler.
    /// </summary>
    void OnEnable()
    {
        mCloseMask.onClick.AddListener(CloseBackLobbyPanel);
        mCloseButton.onClick.AddListener(CloseBackLobbyPanel);
        RuleBtn.onClick.AddListener(ShowMarkInfo);
        mStandOprButton.onClick.AddListener(StandOpr);
        mBackToRoomButton.onClick.AddListener(BackLobbyEventHandleBackRoomEvent);
        mCloseButtonS.onClick.AddListener(CloseBackLobbyPanelS);
        RuleBtnS.onClick.AddListener(ShowMarkInfo);
        mStandOprButtonS.onClick.AddListener(StandOpr);
        mBackToRoomButtonS.onClick.AddListener(BackLobbyEventHandleBackRoomEvent);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(7, BackLobbyEventHandleEvent_7);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(8, BackLobbyEventHandleEvent_8);
    }

    /// <summary>
    /// Chooses between standing up and sitting down using the room-enter body. isEnter is set when
    /// the account id matches a member id, and isSitFalse is set when the member count equals
    /// roomInfo.maxmember. Membership is checked first, so a seated player in a full room still
    /// stands up.
    /// </summary>
    void StandOpr()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ButtonClick);
        bool isEnter = false;
        bool isSitFalse = false;
        string roomId = string.Empty;

        var account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (account != null)
        {
            string uid = account.id;

            ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enter != null)
            {
                roomId = enter.roomid;
                
                int cnt = enter.memberlist.Length;
                // Example: with maxmember 4 and four members listed, an account not among them
                // gets the full-room tip instead of the buy-in page.
                if (cnt == LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.maxmember)
                {
                    isSitFalse = true;
                }

                for (int i = 0; i < cnt; i++)
                {
                    ClientProto.RoomMember member = enter.memberlist[i];
                    if (member.id == uid)
                    {
                        isEnter = true;
                        break;
                    }
                }
            }
        }

        // The popup closes before either branch runs, so the panel is gone whether a request is
        // sent, a tip is shown or the buy-in page opens.
        PageManager.ClosePopupByKey(PageManager.Game14OptionsPrefab);
        string jsonData = string.Empty;
        if (isEnter)//站起
        {
            // The stand-up request reuses CS_SUBS_SEND_BET with a WAIT bet state, a CT_INVALID
            // card type and no cards. It is serialised with JsonUtility and sent as message 8 for
            // game "14" while the network tips page is open.
            CS_SUBS_SEND_BET standUpRequest = new CS_SUBS_SEND_BET
            {
                betType = (enTPBetState.enTPBetState_WAIT),
                playCardType = (cardType.CT_INVALID),
                cardList = null
            };
            jsonData = JsonUtility.ToJson(standUpRequest);
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "14", 8, jsonData);
        }
        else//坐下
        {
            if (isSitFalse)
            {
                GameObject pageObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (pageObj != (null))
                {
                    UITipsPage tipspage = pageObj.GetComponent<UITipsPage>();
                    if (tipspage != null)
                    {
                        string str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_SITDOWN_FAIL_FULL);
                        tipspage.ShowTips(str, 1f);
                    }
                }
            }
            else
            {
                ClientProto.SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
                ClientProto.FixRoomInfo fixRoomInfo = room.roomInfo;
                // fixRoomPrivate holds JSON text. Its smallStake goes to the buy-in page together
                // with the account's current coin, the room id and the first free chair from
                // GetFreeChair.
                FixRoomBig2Info sangongPrivate = JsonUtility.FromJson<FixRoomBig2Info>(fixRoomInfo.fixRoomPrivate);
                long coin = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
                Debug.Log("当前我的钱为++++++++++++++" + coin);

                GameObject uiObj = PageManager.OpenPage(PageManager.Game14BuyPrefab, PlayerPrefKeys.Big2Name);
                if (uiObj != (null))
                {
                    UIGame14BuyIn buyIn = uiObj.GetComponent<UIGame14BuyIn>();
                    if (buyIn != null)
                    {
                        buyIn.Init(coin, sangongPrivate.smallStake, roomId, GetFreeChair(), false);
                    }
                }
            }
        }
    }

    void FancyPanelToRightComplete()
    {
        PageManager.ClosePopupByKey(PageManager.Game14OptionsPrefab);
    }

    /// <summary>
    /// 返回大厅的提示弹窗
    /// </summary>
    void BackToRoomListMessageBox()
    {
        // Opens an OK/cancel confirm box; the player's choice arrives in
        // BackRoomButtonClickComplete.
        GameObject pageObj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        UIMessageBoxPage page = pageObj.GetComponent<UIMessageBoxPage>();
        if (page != (null))
        {
            page.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE), new MessageBoxCallback(BackRoomButtonClickComplete));
        }
    }

    /// <summary>
    /// Gives both control sets the stand-up look (up image and KEY_GAME4_STAND_UP text) when the
    /// account id is in the member list, and the sit-down look otherwise. It then slides the root
    /// to local x -418 over 0.4s after a 0.1s delay, so each call replays the slide-in.
    /// </summary>
    public void UpdateSeatControls()
    {
        bool isEnter = false;
        var account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (account != null)
        {
            string uid = account.id;

            ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enter != null)
            {
                int cnt = enter.memberlist.Length;
                for (int i = 0; i < cnt; i++)
                {
                    ClientProto.RoomMember member = enter.memberlist[i];
                    if (member.id == uid)
                    {
                        isEnter = true;
                        break;
                    }
                }
            }
        }

        if (isEnter)
        {
            mStandOprUpImage.gameObject.SetActive(true);
            mStandOprDownImage.gameObject.SetActive(false);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_STAND_UP);

            mStandOprUpImageS.gameObject.SetActive(true);
            mStandOprDownImageS.gameObject.SetActive(false);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_STAND_UP);
        }
        else
        {
            mStandOprUpImage.gameObject.SetActive(false);
            mStandOprDownImage.gameObject.SetActive(true);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_SIT_DOWN);

            mStandOprUpImageS.gameObject.SetActive(false);
            mStandOprDownImageS.gameObject.SetActive(true);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_SIT_DOWN);
        }

        Tweener t = mRootImage.rectTransform.DOLocalMoveX(-418f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        t.OnComplete(FancyPanelComplete);
    }

    /// <summary>
    /// Public alias that runs the same refresh and slide-in.
    /// </summary>
    public void UpdateSeatOprView()
    {
        UpdateSeatControls();
    }
    
    void OnDestroy()
    {
        // Listeners are removed only when GetInstanceWithoutCreate returns an instance.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(7, BackLobbyEventHandleEvent_7);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(8, BackLobbyEventHandleEvent_8);
        }

        // Only the references listed here are cleared; the other button fields keep their values.
        mCloseMask = null;
        mRootImage = null;
        mCloseButton = null;
        RuleBtn = null;
        mStandOprButton = null;
        mBackToRoomButton = null;
        mStandOprUpImage = null;
        mStandOprDownImage = null;
        mStandOprText = null;

        mStandOprUpImageS = null;
        mStandOprDownImageS = null;
        mStandOprTextS = null;
    }

    /// <summary>
    /// Closes the confirm box. When the result casts to 0, it sends message 7 for game "14"
    /// carrying a PASS bet state, CT_SINGLE and no cards; any other result only closes the box.
    /// </summary>
    void BackRoomButtonClickComplete(MessageBoxResult btn)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if ((int)btn == 0)
        {
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            string jsonData = JsonUtility.ToJson(new CS_SUBS_SEND_BET
            {
                cardList = null,
                betType = enTPBetState.enTPBetState_PASS,
                playCardType = cardType.CT_SINGLE
            });
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "14", 7, jsonData);
        }
    }

    void BackLobbyEventHandleEvent_8(int msgId, object param)
    {
    }

    /// <summary>
    /// Uses the same slide-out target as CloseBackLobbyPanel (-718) but a 0.25s duration, and
    /// closes the popup when the tween completes.
    /// </summary>
    void BackLobbyEventHandleEvent_7(int msgId, object param)
    {
        Tweener t = mRootImage.rectTransform.DOLocalMoveX(-718f, 0.25f).SetEase(Ease.OutQuad);
        t.OnComplete(FancyActCloseComplete);
    }

    void FancyActCloseComplete()
    {
        PageManager.ClosePopupByKey(PageManager.Game14OptionsPrefab);
    }

    void FancyPanelComplete()
    {

    }

    /// <summary>
    /// Plays the close sound and closes at once, without the slide tween that CloseBackLobbyPanel
    /// uses.
    /// </summary>
    void CloseBackLobbyPanelS()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Close));

        PageManager.ClosePopupByKey(PageManager.Game14OptionsPrefab);
    }

    /// <summary>
    /// Scans chairs 0 to 3 and returns the lowest one that no member's chair matches. Example:
    /// members on chairs 0 and 2 give 1. The result is also 0 when there is no room-enter body or
    /// when all four chairs are taken.
    /// </summary>
    int GetFreeChair()
    {
        int result = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (enter != null)
        {
            int cnt = enter.memberlist.Length;
            for (int i = 0; i < 4; i++)
            {
                bool hasSit = false;

                for (int ii = 0; ii < cnt; ii++)
                {
                    ClientProto.RoomMember member = enter.memberlist[ii];
                    int chair = member.chair;
                    if (i == chair)
                    {
                        hasSit = true;
                        break;
                    }
                }
                if (hasSit == false)
                {
                    result = i;
                    break;
                }
            }

        }
        return result;
    }

    /// <summary>
    /// Closes the options popup before opening the rule page.
    /// </summary>
    void ShowMarkInfo()
    {
        PageManager.ClosePopupByKey(PageManager.Game14OptionsPrefab);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ButtonClick);
        PageManager.OpenPage(PageManager.Game14RulePrefab, PlayerPrefKeys.Big2Name);
    }

    /// <summary>
    /// Plays the close sound and slides the root to local x -718 over 0.3s;
    /// FancyPanelToRightComplete closes the popup once the tween finishes.
    /// </summary>
    void CloseBackLobbyPanel()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Close));
        Tweener t = mRootImage.rectTransform.DOLocalMoveX(-718f, 0.3f).SetEase(Ease.OutQuad);
        t.OnComplete(FancyPanelToRightComplete);
    }
}
