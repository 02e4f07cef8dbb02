/*
 * Drives a slide-in side panel in the point game that lets the player sit down or stand up, open
 * the rules, or go back to the room. Button listeners are added in OnEnable and removed in
 * OnDisable. The game-event listeners are added in Start and removed in OnDestroy.
 * RefreshStandOprUi and HidePanel move the same root rect in and out along one axis, picked from
 * the GameObject's name. The sit or stand choice comes from whether the logged-in account's id
 * appears in the room's member list. Server requests go out as JSON strings over SocketManager,
 * after a network tips page opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DominoProto;
using DG.Tweening;

namespace PointGame
{
    //点游戏返回的界面
    public class UIPointBackPage : MonoBehaviour
    {
        /// <summary>
        /// mRootImage is the panel body whose anchored position every slide animation drives:
        /// RefreshStandOprUi brings it to 0, and HidePanel pushes it out by its own width or
        /// height.
        /// </summary>
        [SerializeField]
        Image mRootImage;
        [SerializeField]
        Button mCloseButton;
        /// <summary>
        /// Clicking this mask does the same as mCloseButton, since both route to OnCloseButton.
        /// </summary>
        [SerializeField]
        Button mCloseMask;
        [SerializeField]
        Button mStandOprButton;
        [SerializeField]
        Button mBackToRoomButton;
        [SerializeField]
        Button mRulesButton;
        [SerializeField]
        Button mRulesCloseButton;
        [SerializeField]
        Button mRulesColseButton2; 

        //sit on/stand up
        [SerializeField]
        Image mStandOprUpImage;
        /// <summary>
        /// Only one of the up and down images is active at a time, chosen in RefreshStandOprUi by
        /// whether the player is seated.
        /// </summary>
        [SerializeField]
        Image mStandOprDownImage;
        [SerializeField]
        Text mStandOprText;

        /// <summary>
        /// Listeners are added on each enable and removed on each disable, so turning the object
        /// off and on again does not stack duplicate handlers on the buttons.
        /// </summary>
        void OnEnable()
        {
            mCloseMask.onClick.AddListener(OnCloseButton);
            mCloseButton.onClick.AddListener(OnCloseButton);
            mStandOprButton.onClick.AddListener(OnStandOprBtton);
            mBackToRoomButton.onClick.AddListener(OnBackToRoomButton);
            mRulesButton.onClick.AddListener(OnRulesBtn);
        }
        void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(OnCloseButton);
            mCloseButton.onClick.RemoveListener(OnCloseButton);
            mStandOprButton.onClick.RemoveListener(OnStandOprBtton);
            mBackToRoomButton.onClick.RemoveListener(OnBackToRoomButton);
            mRulesButton.onClick.RemoveListener(OnRulesBtn);
        }

        /// <summary>
        /// Shared by the close button and the mask, it plays the close sound and then starts the
        /// slide-out.
        /// </summary>
        void OnCloseButton()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));

            HidePanel();
        }

        void OnRulesBtn()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            // The rules button creates an instance of the rules prefab from UGUIHelper instead of
            // showing the rules inside this panel.
            UGUIHelper.CreateInstance(UGUIHelper.GetInstance().GetRulesPrefab());
        }

        void OnRulesCloseButton()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));

            Image rulesRoot = mRulesColseButton2.transform.parent.Find("Root").GetComponent<Image>();
            rulesRoot.rectTransform.DOLocalMoveX(-777f, 0.3f, false).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                UGUIHelper.ShowObjectName(UGUIHelper.GetInstance().GetRulesPrefab());
            });
            mRulesCloseButton.onClick.RemoveAllListeners();
            mRulesCloseButton = null;
            mRulesColseButton2.onClick.RemoveAllListeners();
            mRulesColseButton2 = null;
        }

        /// <summary>
        /// 播放窗口退出动画
        /// </summary>
        void HidePanel()
        {
            // The slide distance is the root's own size, so a root sized 600 by 400 moves to
            // anchored X -600, or to Y -400 on the Y axis. Either move takes 0.4 s after a 0.1 s
            // delay.
            float width = mRootImage.rectTransform.sizeDelta.x;
            float height = mRootImage.rectTransform.sizeDelta.y;

            // The GameObject's name picks the axis: "BackPageV" lowercases to "backpagev", ends in
            // "v" and slides on Y, while any other name slides on X. RefreshStandOprUi makes the
            // same test, so slide-in and slide-out use the same axis.
            if (this.gameObject.name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(-height, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
               {
                   // ShowObjectName with the page prefab runs only in the completion callback,
                   // after the delay and tween finish.
                   UGUIHelper.ShowObjectName(UGUIHelper.GetInstance().GetPagePrefab());
               });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(-width, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    UGUIHelper.ShowObjectName(UGUIHelper.GetInstance().GetPagePrefab());

                });
            }
        }

        void OnBackToRoomButton()
        {
            Debug.LogError("BackLobbyEventHandleBackRoomEvent");
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            // The function page and last game id are written before the confirmation dialog opens,
            // so this method sets them whether or not OK is pressed later.
            GameManager.GetInstance().SetFunctionPage(FunctionPage.enFunc_DominoPage);
            GameManager.GetInstance().SetLastGameId(RootForPointGame.Instance().mGameID);
            MessageBoxOpr();
        }

        void OnBackToLobbyButton()
        {
            Debug.LogError("BackLobbyEvent");
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            GameManager.GetInstance().SetFunctionPage(FunctionPage.enFunc_Default);
            GameManager.GetInstance().SetLastGameId(string.Empty);
            MessageBoxOpr();
        }

        void MessageBoxOpr()
        {
            // The dialog is opened as a popup, and its callback closes it by the same path key
            // before acting on the result. Cancel does nothing further.
            GameObject go = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            UIMessageBoxPage page = go.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_NOTICE_TITLE), LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BACKPAGE_BACK_MAKESURE),
                    (a) => {
                        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                        if (a == MessageBoxResult.enButton_OK)
                        {
                            // On OK the network tips page opens first, and then the back-lobby
                            // command is serialized with JsonUtility and sent raw on the socket.
                            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                            string jsonString = JsonUtility.ToJson(new CS_CMD_ROOM_BACKLOBBY()
                            {
                                cmd = 32
                            });
                            SocketManager.SendRaw(jsonString, false);
                        }
                    });
            }
        }

        void OnStandOprBtton()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
         
            // The checks run in a fixed order: being seated wins over a full room, and the coin
            // check runs only when neither holds.
            bool IsSat = false;
            bool IsRoomFull = false;
            string roomID = string.Empty;
            AccountBaseInfo playerInfo = LoginManager.GetInstance().GetAccountInfo();
            if (playerInfo != null)
            {
                string playerID = playerInfo.id;
                SC_CMD_ROOM_ENTER_body enterRoomInfo = LobbyManager.GetInstance().GetRoomEnterBody();
                if (enterRoomInfo != null)
                {
                    roomID = enterRoomInfo.roomid;
                    int count = enterRoomInfo.memberlist.Length;
                    // A full room means the member count equals maxmember exactly, so maxmember 4
                    // with 4 members is full. The search below still runs, so a seated player in a
                    // full room gets the stand-up request and not the full-room tip.
                    if (count == LobbyManager.GetInstance().GetRoomEnterBody().roomInfo.maxmember)
                    {
                        IsRoomFull = true;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        RoomMember member = enterRoomInfo.memberlist[i];
                        // Seating is found by matching the account id against member ids, and the
                        // search stops at the first match.
                        if (member.id == playerID)
                        {
                            IsSat = true;
                            break;
                        }
                    }
                }
            }

            string sendStr = string.Empty;
            if (IsSat)
            {
                sendStr = JsonUtility.ToJson(
                    new CS_CMD_ROOM_STANDUP()
                    {
                        cmd = 30
                    });
                // As on the back-lobby path, the network tips page opens before the request is
                // sent.
                PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                SocketManager.SendRaw(sendStr, false);
            }
            else if (IsRoomFull)
            {
                GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (tipsObj != null)
                {
                    UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        string tips = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_FAIL_FULL);
                        tipsPage.ShowTips(tips, 1f);
                    }
                }
            }
            else
            {
                SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetRoomEnterBody();
                // The house rule is stored as a JSON string in fixRoomPrivate and parsed here to
                // get minGold and maxGold.
                DominoProto.FixRoomTexasInfo houseRule = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
                long playerCoin = LoginManager.GetInstance().GetAccountInfo().coin;
                // With 500 coins and a minGold of 1000, the not-enough tip shows and the panel
                // stays open. With 2000 coins the panel hides and the take-coin page opens.
                if (playerCoin < houseRule.minGold)
                {
                    RootForPointGame.Instance().ShowTip(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                }
                else
                {
                    long currCoin = LoginManager.GetInstance().GetAccountInfo().coin;
                    HidePanel();
                    GameObject cobj = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
                    if (cobj != null)
                    {
                        UITakeCoinPage cpage = cobj.GetComponent<UITakeCoinPage>();
                        if (cpage != null)
                        {
                            // The take-coin page gets the current coin, the house minimum and
                            // maximum, and the room's game and room ids.
                            cpage.ShowTakeCoinInfo(currCoin, houseRule.minGold, houseRule.maxGold, roomInfo.gameid, roomInfo.roomid, 1, -1, true, 0L);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This public method refreshes the sit or stand control and slides the root back to
        /// anchored 0 on the axis HidePanel uses. It runs the same id search as OnStandOprBtton but
        /// skips the full-room check.
        /// </summary>
        public void RefreshStandOprUi()
        {
            //refresh sit on/stand up text
            bool IsSat = false;
            AccountBaseInfo playerInfo = LoginManager.GetInstance().GetAccountInfo();
            if (playerInfo != null)
            {
                string playerID = playerInfo.id;
                SC_CMD_ROOM_ENTER_body enterRoomInfo = LobbyManager.GetInstance().GetRoomEnterBody();
                if (enterRoomInfo != null)
                {
                    int count = enterRoomInfo.memberlist.Length;

                    for (int i = 0; i < count; i++)
                    {
                        RoomMember member = enterRoomInfo.memberlist[i];
                        if (member.id == playerID)
                        {
                            IsSat = true;
                            break;
                        }
                    }
                }
            }
            // A seated player sees the up image with the stand-up text, and anyone else sees the
            // down image with the sit-down text.
            if (IsSat)
            {
                mStandOprUpImage.gameObject.SetActive(true);
                mStandOprDownImage.gameObject.SetActive(false);
                mStandOprText.text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_STAND_UP);
            }
            else
            {
                mStandOprUpImage.gameObject.SetActive(false);
                mStandOprDownImage.gameObject.SetActive(true);
                mStandOprText.text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_SIT_DOWN);
            }
            if (this.gameObject.name.ToLower().EndsWith("v"))
            {
                float delayTime = 0.1f;
                // A target of 0 undoes HidePanel's offset, using the same 0.4 s duration, 0.1 s
                // delay and OutQuad ease.
                mRootImage.rectTransform.DOAnchorPosY(0f, 0.4f, false).SetDelay(delayTime).SetEase(Ease.OutQuad).OnComplete(() => 
               {

               });
            }
            else
            {
                float delayTime = 0.1f;
                mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f, false).SetDelay(delayTime).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                });
            }
        }

        int GetEmptyChair()
        {
            int chair = 0;
            SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetRoomEnterBody();
            if (roomInfo != null)
            {
                int count = roomInfo.memberlist.Length;
                for (int i = 0; i < 9; i++)
                {
                    bool IsMember = false;
                    for (int j = 0; j < count; j++)
                    {
                        RoomMember member = roomInfo.memberlist[j];
                        int memberChair = member.chair;
                        if (i == memberChair)
                        {
                            IsMember = true;
                            break;
                        }
                    }
                    if (!IsMember)
                    {
                        chair = i;
                        break;
                    }
                }
            }
            return chair;
        }

        void CS_CMD_ROOM_CHANGE_CHAIR()
        {
            // The fallback chair is reset to -1 before the auto sit-down request for game "5" in the
            // current room type.
            LobbyManager.GetInstance().SetFallbackChair(-1);
            LobbyManager.GetInstance().RequestAutoSitDown("5", LobbyManager.GetInstance().GetRoomEnterBody().roomInfo.roomtype , -1, -1);
        }

        void OnDestroy()
        {
            // The notifier is fetched with GetInstanceWithoutCreate, and removal is skipped when
            // that returns nothing. Start instead uses GetInstance.
            if (GlobalEventNotify.GetInstanceWithoutCreate())
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EGameEvent.CHANGE_CHAIR, OnChangeChair);
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EGameEvent.SHOW_UITAKE, OnTakeCoin);
            }
            mCloseMask = null;
            mRootImage = null;
            mCloseButton = null;
            mStandOprButton = null;
            mBackToRoomButton = null;
            mStandOprUpImage = null;
            mStandOprDownImage = null;
            mStandOprText = null;
            mRulesButton = null;
            if (mRulesCloseButton != null)
            {
                mRulesCloseButton.onClick.RemoveAllListeners();
                mRulesColseButton2.onClick.RemoveAllListeners(); 
            }
            mRulesCloseButton = null;
            mRulesColseButton2 = null;
        }

        void Start()
        {
            // Game events are registered in Start and removed in OnDestroy, so they stay live
            // while the object is disabled, unlike the button listeners.
            GlobalEventNotify.GetInstance().AddEventListener(EGameEvent.CHANGE_CHAIR, OnChangeChair);
            GlobalEventNotify.GetInstance().AddEventListener(EGameEvent.SHOW_UITAKE, OnTakeCoin);
        }
        /// <summary>
        /// A CHANGE_CHAIR event closes the panel the same way the close button does, and the id and
        /// param arguments are ignored.
        /// </summary>
        void OnChangeChair(int id, object param)
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));

            HidePanel();
        }

        void OnTakeCoin(int id, object param)
        {
        }
    }
}
