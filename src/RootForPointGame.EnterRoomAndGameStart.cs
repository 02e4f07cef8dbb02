/*
 * Drives the point-game table screen through room entry and the start of each round, as one part
 * of the RootForPointGame partial class. EnterRoom resets seats, chips, coroutines and popups,
 * reads the room's JSON properties and then passes the saved game status to ApplyGameStatus.
 * OnGameStart resets the table for a new round, replays the opening bets and animates the dealer
 * marker to the banker seat. ProcessSendHandCard and StartCheckCardCountdown deal to live chairs
 * starting just after mZhuangJiaChair, and TickEveryFrame reads the mCheckCardEndTime,
 * mCountAllTime and mCountSubTime values that StartCheckCardCountdown sets. The remaining methods
 * are helpers for seat lookup, move-history text, bet notices and the jackpot display.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using ClientProto;

using DominoProto;
using PointGame;
using DG.Tweening;

public partial class RootForPointGame : MonoBehaviour
{
    /// <summary>
    /// Ignores both arguments and always shows the same localized buy-jackpot tip.
    /// </summary>
    private void ShowBuyJackpotTips(int iChairId, object p2)
    {
        ShowTip(LocManager.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    private void EnterRoom()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnterinfo = LobbyManager.GetInstance().GetRoomEnterBody();
        // Returns at once when the lobby holds no room-enter body, so nothing below runs before
        // that message has arrived.
        if (roomEnterinfo == null)
        {
            return;
        }

        // A win-history line held in PlayerWinHisStr is written to the move history once and then
        // cleared, so a later entry does not repeat it.
        if (!string.IsNullOrEmpty(PlayerWinHisStr))
        {
            AppendMoveHistory(PlayerWinHisStr);
            PlayerWinHisStr = null;
        }

        if (mIsSitDown) // 当前坐下状态，刷新坐下场景 所有玩家都向左移动一位。
        {
            // Cleared first so the rotation runs only on this entry; SetSitDown has to set the
            // flag again for the next one.
            mIsSitDown = false;
            // Layout slots start at mCurSitNum and wrap at mMaxTableCapatily. With mCurSitNum 3
            // and capacity 5, the players get slots 3, 4, 0, 1, 2. Both loops are skipped when
            // mCurSitNum is -1.
            int index = mCurSitNum;
            for (int i = 0; i < mGame4PlayerArray.Length && mCurSitNum != -1; i++)
            {
                mGame4PlayerArray[i].LayoutByRoomCount((index), -1);
                index++;
                index = index > mMaxTableCapatily - 1 ? 0 : index;
            }

            for (int i = 0; i < mMaxTableCapatily && mCurSitNum != -1; i++)
            {
                mGame4PlayerArray[i].LayoutByRoomCount();
            }
        }
        else
        {
            // When not seated, running move tweens are killed before the heads are rebuilt for the
            // room's maxmember and the player list is rebuilt, so tweens from the old layout stop
            // first.
            for (int i = 0; i < mMaxTableCapatily && mCurSitNum != -1; i++)
            {
                mGame4PlayerArray[i].KillMoveTweens();
            }
            InitPlayersHead(roomEnterinfo.roomInfo.maxmember);
            RebuildPlayerList();
        }
        if (mTurnBar != null)
        {
            mTurnBar.CloseTurnBarImmediately();
        }
        if (mUserBar != null)
        {
            mUserBar.InitUI();
        }
        // Stops the effects and each coroutine left over from before, and nulls each handle so
        // later null checks treat it as finished.
        StopRunningEffects();
        if (mCheckCardCor != null)
        {
            StopCoroutine(mCheckCardCor);
            mCheckCardCor = null;
        }
        if (chipsCoroutine != null)
        {
            StopCoroutine(chipsCoroutine);
            chipsCoroutine = null;
        }
        if (mTablePKGo != null)
        {
            ResetPkPosition(0);
        }
        if (mChipTextChangeCor != null)
        {
            StopCoroutine(mChipTextChangeCor);
            mChipTextChangeCor = null;
            ResetPkPosition(0);
        }

        // Each active all-in chip stack goes back to the first chip sprite, its extra chip layers
        // are hidden, and then the root is hidden. The text at the same index is set to "0" even
        // when the root is inactive, so mGame5AllinChipsText must be at least as long as
        // mGame5AllinChipsRoot. OnGameStart runs the same reset.
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].SetActive(false);
                }
                if (mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }
        // Closes the wait-tips popup and brings the top-tip and confirm pages back into view.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        UGUIHelper.ShowObjectName(UGUIHelper.GetInstance().GetTopTipPagePrefab());
        UGUIHelper.ShowObjectName(UGUIHelper.GetInstance().GetConfirmPagePrefab());

        // 断线重连
        if (roomEnterinfo.isReconnect)
        {
            ShowTip(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_REVERT_OVER));
        }
        // fixRoomPrivate carries the room's Texas-style properties as JSON. JsonUtility parses it
        // into FixRoomTexasInfo, which is cached in mFixRoomTexasInfoCache.
        FixRoomInfo fixRoomObj = roomEnterinfo.roomInfo;
        if (fixRoomObj == null)
        {
            Debug.LogError("RoomInfo is null !!");
        }
        // 房间属性json
        string fixRoomJson = fixRoomObj.fixRoomPrivate;
        if (fixRoomJson == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }
        // 房间属性
        DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(fixRoomJson);
        mFixRoomTexasInfoCache = fixRoomTexasInfo;
        mMaxGold = fixRoomTexasInfo.maxGold;
        if (fixRoomTexasInfo == null)
        {
            Debug.LogError("fixRoomTexasInfo is null !!");
        }
        // Pads the numeric room id to at least three digits: 7 gives "007", 42 gives "042" and 123
        // stays "123". int.Parse throws FormatException if roomId is not an integer.
        int iRoomID = int.Parse(fixRoomObj.roomId);
        string sRoomID = string.Empty;
        if (iRoomID < 10)
        {
            sRoomID = "00" + iRoomID.ToString();
        }
        else if (iRoomID >= 10 && iRoomID < 100)
        {
            sRoomID = "0" + iRoomID.ToString();
        }
        else
        {
            sRoomID = iRoomID.ToString();
        }
        // The label is the room type name, a space and the padded id. An unlisted room type gives
        // an empty name, leaving " 007".
        mTypeText.text = GetRoomTypeName((RoomType)fixRoomObj.roomtype) + " " + sRoomID;
        mChipsText.text = CoinFormatter.MoneyMinus(fixRoomTexasInfo.smallStake); 
        mSmallBlind = fixRoomTexasInfo.smallStake;
        mMaxPlayer = fixRoomObj.maxmember;
        mGameID = roomEnterinfo.gameid;
        mRoomID = roomEnterinfo.roomid;
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.ApplyJackpotValues(fixRoomTexasInfo.buyjackpot1, fixRoomTexasInfo.buyjackpot2, fixRoomTexasInfo.buyjackpot3);
        }

        // The 3D controller is active only when the room reports a running countdown.
        if (roomEnterinfo.isCountDownStart)
        {
            SetController3DActive(true);
        }
        else
        {
            SetController3DActive(false);
        }

        // mSetOpenSet[mMaxPlayer, i] == 1 marks the seat objects used at this table size, and only
        // those are set to the default mode. This relies on mMaxPlayer having been set just above.
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                mGame4PlayerArray[i].SetPlayerMode(PlayerMode.enPlayerMode_Default, false);
            }
        }

        m_3DController.ApplyStateToAllSeats(PlayerMode.enPlayerMode_Default);
        // The logic sequence is taken from the saved status before that status is applied below.
        mLogicSeq = fixRoomTexasInfo.gameStatus.logicSeq;

        // The seats are laid out first, then the saved game status and countdown flag are applied,
        // and the seated buttons are refreshed last.
        ProcessPlayerLayout(roomEnterinfo);
        Debug.LogError("isContDownStart:" + roomEnterinfo.isCountDownStart);
        ApplyGameStatus(fixRoomTexasInfo.gameStatus, roomEnterinfo.isCountDownStart);
        UpdateSeatedButtons();
    }

    private void TickEveryFrame()
    {
        // Escape opens the exit box only while mEscapeMessageBox is null, so repeated presses do
        // not stack boxes.
        if (Input.GetKeyDown(KeyCode.Escape) && mEscapeMessageBox == null)
        {
            ShowEscapeMessageBox();
        }
        // Requests the jackpot at most once every 10 seconds of Time.time. An object whose
        // lowercased name ends with "v" never polls.
        if (Time.time > mNextQueryJeackPotTime && !gameObject.name.ToLower().EndsWith("v"))
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LobbyManager.GetInstance().RequestJackpot();
        }
        // The countdown text updates only while mCheckCardEndTime is positive.
        // StartCheckCardCountdown sets it to -1 for a deal, which leaves the text as it was.
        if (mCheckCardEndTime > 0f)
        {
            // The text shows only while the end time is still ahead and the remaining time minus
            // mCountSubTime is within mCountAllTime. Seconds round up, so 2.1 s left shows 3.
            // Time.realtimeSinceStartup is not affected by Time.timeScale.
            if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
            {
                string timeText = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_CHECK_CARD_TIME);
                mCheckCardTimeText.text = timeText.Replace(CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup).ToString());
            }
            else
            {
                mCheckCardTimeText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns _instance, which LockScreenOrientation sets; before that call this returns null.
    /// </summary>
    public static RootForPointGame Instance()
    {
        return _instance;
    }

    private void LockScreenOrientation()
    {
        // Registers this object as the static instance as well as fixing the orientation.
        // Autorotation allows both landscape directions and neither portrait direction.
        _instance = this;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    private void StartCheckCardCountdown(int[] iCards, int iPlayerHandCardCount, bool isDealCard)
    {
        // Integer division: 750 gives 3, and 249 gives 0.
        int iFinalPlayerChair = iPlayerHandCardCount / 250;
        // Collects live, unfolded chairs in deal order: first those after mZhuangJiaChair, then
        // from 0 up to and including it. With banker 2 and five seated players, the order is 3, 4,
        // 0, 1, 2.
        List<int> iCurGameUserCharList = new List<int>();
        for (int i = mZhuangJiaChair + 1; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying() && !mGamePlayerList[i].IsPlayerFolded())
                iCurGameUserCharList.Add(mGamePlayerList[i].GetChairIndex());
        }
        for (int i = 0; i < mZhuangJiaChair + 1; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying() && !mGamePlayerList[i].IsPlayerFolded())
                iCurGameUserCharList.Add(mGamePlayerList[i].GetChairIndex());
        }

        int iSendCount = 0;
        int startCardIndex = 0;
        int cardCount = 3;
        // On a later turn, each player gets one card starting at index 3, and the countdown window
        // mCountAllTime equals mCountTableTime. On the deal, each player gets three cards from
        // index 0 and the window is 0.
        if (!isDealCard)
        {
            iSendCount = iCurGameUserCharList.Count;
            startCardIndex = 3;
            cardCount = 1;

            mCountAllTime = mCountTableTime;
            mCountSubTime = 0;
        }
        else
        {
            iSendCount = iCurGameUserCharList.Count * 3;
            startCardIndex = 0;
            cardCount = 3;

            mCountAllTime = 0;
            mCountSubTime = 0;
        }
        // The end time is iFinalPlayerChair * 0.25 + 0.5 + mCountTableTime seconds from now, so
        // with 3 and mCountTableTime 10 it is 11.25 s ahead. For a deal it is replaced by -1,
        // which TickEveryFrame treats as off.
        mCheckCardEndTime = iFinalPlayerChair * 0.25f + 0.5f + mCountTableTime + Time.realtimeSinceStartup;
        if (isDealCard)
        {
            mCheckCardEndTime = -1;
        }

        // skipCount is the cards to send minus iFinalPlayerChair. For example, 4 live players on a
        // later turn with 750 gives 4 - 3 = 1.
        int skipCount = iSendCount - iFinalPlayerChair;
        m_3DController.DealCards(iCurGameUserCharList.ToArray(), iCards, startCardIndex, cardCount, skipCount, isDealCard);
    }

    void OnJackpotPush(int args, object data)
    {
        // data must be a JackpotEvent. The pushed coin amount becomes both the jump target and
        // mCurJumpValue.
        JackpotEvent ntf = (JackpotEvent)data;
        SC_CMD_JACKPOT_PUSH reporter = ntf.mRefershType;
        SetJumpTarget(reporter.body.coin);
        mCurJumpValue = reporter.body.coin;
    }

    public int GetSmallBlind()
    {
        return mSmallBlind;
    }

    public GameObject GetFivePlayerRoot(int number)
    {
        // An index outside 0..4 falls back to seat 0 instead of throwing, so 7 returns
        // mPlayerFivePtn[0].
        number = (number >= 0 && number <= 4) ? number : 0;
        return mPlayerFivePtn[number];
    }

    public GameObject GetSevenPlayerRoot(int number)
    {
        // An index outside 0..6 falls back to seat 0, so -1 returns mPlayerSevenPtn[0].
        number = (number >= 0 && number <= 6) ? number : 0;
        return mPlayerSevenPtn[number];
    }

    public void SetSitDown(bool val)
    {
        // EnterRoom reads this flag to choose between rotating the current seats and rebuilding
        // them, and then clears it.
        mIsSitDown = val;
    }

    private void OnGameStart(SC_SUBS_GAME_START obj)
    {
        if (mUserBar != null)
        {
            mUserBar.ClearLogData();
        }
        if (mTurnBar != null)
        {
            mTurnBar.AnimateHideBarDelayed();
        }
        // Closes the take-coin popup if the local player holds a seat.
        ReleaseSeatIfSeated();
        AppendMoveHistory(string.Empty);
        mIsStartPlayResult = false;
        // The banker chair set here drives the deal order in ProcessSendHandCard and
        // StartCheckCardCountdown, and the dealer tween below.
        mZhuangJiaChair = obj.button;
        Debug.Log("========================ProcessGameStart============================");
        SetButtonInteractable2(mAddChipsButton, false);
        mGameResultControl.Stop();

        // Resets the table visuals and the 3D cards and table before the round's chips and bets
        // are replayed.
        ResetTableVisuals();
        m_3DController.RefreshCardPositions(true);
        m_3DController.ResetTable(false);
        SetPreSelectIndex2(0);

        StopRunningEffects();
        mIsGameStart = true;
        // The unique game id is written every round but shown only when it is positive.
        mRoomUniqueId.text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + obj.gameUniqueId;
        if (obj.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }
        if (mGame4CutdownRoot != null)
        {
            SetController3DActive(true);
        }
        if (mGame4ChipsText != null)
        {
            mGame4ChipsText.text = "0";
        }
        // 奖池进度奖金条归零。
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
        }
        if (mTableJackPotText != null)
        {
            mTableJackPotText.text = "000000000";
        }

        // Same all-in chip reset as in EnterRoom.
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].SetActive(false);
                }
                if (mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }

        // The pot total and chip level restart at zero for the new round.
        mAllGameChip = 0;
        curChipsLevel = 0;
        ResizeNameBackground(mGame4ChipsText);

        m_3DController.ResetChipsAndSend();

        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        //设置商店中开奖信息
        AppendGameStartHistory(obj.gameUniqueId);

        // The local seat chair is looked up once and compared with each player entry to find the
        // local player's data.
        int mCurSeatId = LobbyManager.GetInstance().FindMySeatChair();
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }
        for (int i = 0; i < obj.playerIdList.Length; i++)
        {
            // Chair ids index mGamePlayerList directly, so each charId must be inside the list.
            mGamePlayerList[obj.playerIdList[i].charId].SetPlaying(true);
            if (mCurSeatId == obj.playerIdList[i].charId)
            {
                LoginManager.GetInstance().SetCoinAmount(obj.playerIdList[i].allPacketJetton);
                Debug.LogError("myJackPot:" + obj.playerIdList[i].lastTurnBuyJackpot + ":" + obj.playerIdList[i].thisTurnBuyJackpot);

                // The bought-last-round label shows only for a positive amount; otherwise it is
                // hidden.
                if (obj.playerIdList[i].lastTurnBuyJackpot > 0)
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                    mLastTurnBuyJackPotValue.text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + obj.playerIdList[i].lastTurnBuyJackpot;
                }
                else
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                }
                // Preselects this round's jackpot purchase only when positive. Init above has
                // already cleared the previous selection.
                if (obj.playerIdList[i].thisTurnBuyJackpot > 0)
                {
                    mGame4BuyJackpot.SetSelectedJackpot(obj.playerIdList[i].thisTurnBuyJackpot);
                }
            }
        }

        // A single SC_SUBS_SEND_BET instance is filled and passed to OnPlayerBet for each entry
        // whose betType is 7.
        SC_SUBS_SEND_BET obj2 = new SC_SUBS_SEND_BET();
        int index = 0;
        int mCurSelect = 0;
        for (; index < obj.playerIdList.Length; index++)
        {
            m_3DController.SetSeatJetton(obj.playerIdList[index].charId, obj.playerIdList[index].totalJetton);
            if (obj.playerIdList[index].betType == 7)
            {
                obj2.betType = 7;
                obj2.betCount = obj.playerIdList[index].iTurnJetton;
                obj2.totalJetton = obj.playerIdList[index].totalJetton;
                obj2.iCharId = obj.playerIdList[index].charId;
                obj2.allPacketJetton = obj.playerIdList[index].allPacketJetton;
                OnPlayerBet(obj2, false);
                // mCurSelect makes only the first such bet add a history line, however many
                // players have betType 7.
                if (mCurSelect == 0)
                {

                    AppendBetHistory(string.Empty, obj2.betType, obj2.betCount);
                    mCurSelect = 1;
                }
            }
        }
        // Chip views and seat jettons are set again after the replayed bets, so every seat ends
        // showing its totalJetton.
        for (int i = 0; i < obj.playerIdList.Length; i++)
        {
            mGamePlayerList[obj.playerIdList[i].charId].UpdateChipView(obj.playerIdList[i].totalJetton, false);
            m_3DController.SetSeatJetton(obj.playerIdList[i].charId, obj.playerIdList[i].totalJetton);
        }

        // Clears the fold state on every player in this round.
        for (int i = 0; i < obj.playerIdList.Length; i++)
        {
            mGamePlayerList[obj.playerIdList[i].charId].GetComponent<UIPointPlayer>().SetPlayerFold(false);
        }
        MonoBehaviour.print("-----------D切换位置开始-----------");

        int mStartPos = -1;
        Transform mStartTrans = null;
        // The first player that has a seat transform gives the start point for the dealer tween.
        // mStartPos stays -1 if none has one.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mStartTrans = mGamePlayerList[i].GetSeatTransform();
            if (mStartTrans != null)
            {
                mStartPos = i;
                break;
            }
        }
        // Every player's seat tween is first run without the banker flag, and then the banker's
        // seat tween runs.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].MoveSeatTween(false, null, false);
        }
        if (mStartPos >= 0)
        {
            Tween mTween = mGamePlayerList[obj.button].MoveSeatTween(true, mStartTrans, false);
            // The completion callback is created once and cached, so later rounds reuse the same
            // delegate; each branch has its own cache field.
            if (mOnShowBankerTweenCallBackAct == null)
            {
                mOnShowBankerTweenCallBackAct = new TweenCallback(OnSwitchAnimationFinished);
            }
            mTween.OnComplete(mOnShowBankerTweenCallBackAct);
        }
        else
        {
            Tween mTween = mGamePlayerList[obj.button].MoveSeatTween(true, null, false);
            if (mOnShowBankerTweenCallBackAct2 == null)
            {
                mOnShowBankerTweenCallBackAct2 = new TweenCallback(OnSwitchAnimationFinished);
            }
            mTween.OnComplete(mOnShowBankerTweenCallBackAct2);
        }
        // The 3D dealer marker moves to the banker seat at the same time as the 2D tween.
        m_3DController.MoveDToSeat(obj.button, true);
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_GAME_START));
    }

    void ProcessSendHandCard(SC_SUBS_SEND_HAND_CARD obj)
    {
        StopRunningEffects();
        // On the first turn, the 3D controller is switched off before the deal.
        if (obj.isFirstTurn)
        {
            SetController3DActive(false);
        }
        // The message is kept in mSendHandCard.
        mSendHandCard = obj;

        // Uses the same chair order as StartCheckCardCountdown: after the banker, wrapping through
        // to the banker.
        List<int> iCurGameUserCharList = new List<int>();
        for (int i = mZhuangJiaChair + 1; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying() && !mGamePlayerList[i].IsPlayerFolded())
                iCurGameUserCharList.Add(mGamePlayerList[i].GetChairIndex());
        }
        for (int i = 0; i < mZhuangJiaChair + 1; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying() && !mGamePlayerList[i].IsPlayerFolded())
                iCurGameUserCharList.Add(mGamePlayerList[i].GetChairIndex());
        }

        int startCardIndex = 0;
        int cardCount = 4;

        // On the first turn the deal starts at card 0 with 3 cards; later turns start at card 3 with
        // 1 card. The same values are used in StartCheckCardCountdown.
        if (obj.isFirstTurn == true)
        {
            startCardIndex = 0;
            cardCount = 3;
        }
        else
        {
            startCardIndex = 3;
            cardCount = 1;
        }

        // skipCount is 0, so no cards are skipped. The first-turn flag tells DealCards it is the
        // initial deal.
        m_3DController.DealCards(iCurGameUserCharList.ToArray(), obj.cardList, startCardIndex, cardCount, 0, obj.isFirstTurn);
    }

    string BuildBetNoticeText(SC_SUBS_NOTICE_BET description)
    {
        // Later checks override earlier ones, so all-in beats call and call beats check. For
        // example, check allowed with callValue 200 gives the call text with 200. With none set,
        // the result is empty.
        bool showCheck = description.bShowCheck;
        long callValue = description.callValue;
        long iAllInVal = description.iAllInVal;

        string tipInfo = string.Empty;
        if (showCheck)
        {
            tipInfo = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_2);
        }
        if (callValue > 0)
        {
            tipInfo = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_1), callValue);
        }
        if (iAllInVal > 0)
        {
            tipInfo = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_0), iAllInVal);
        }
        return tipInfo;
    }

    string FormatBetNotice(SC_SUBS_NOTICE_BET notice)
    {
        // Uses the same keys and the same precedence as BuildBetNoticeText: all-in, then call,
        // then check, and empty otherwise.
        bool canCheck = notice.bShowCheck;
        long callNum = notice.callValue;
        long allInNum = notice.iAllInVal;

        string noticeText = string.Empty;
        if (canCheck)
        {
            noticeText = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_2);
        }
        if (callNum > 0)
        {
            noticeText = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_1), callNum);
        }
        if (allInNum > 0)
        {
            noticeText = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_TIPS_NOTE_0), allInNum);
        }
        return noticeText;
    }

    string GetRoomTypeName(RoomType roomType)
    {
        string resultStr = string.Empty;
        // Any room type not listed returns an empty string.
        switch (roomType)
        {
            case RoomType.enRoomType_Smallest:
                resultStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case RoomType.enRoomType_Small:
                resultStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case RoomType.enRoomType_Medium:
                resultStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case RoomType.enRoomType_Large:
                resultStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_LARGE);
                break;
            case RoomType.enRoomType_VIP:
                resultStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return resultStr;
    }

    public void SetPreSelectIndex(int index)
    {
        mPreSelectIndex = index;
    }

    void AppendMoveHistory(string name, int operType, long betcount, long fee, int iTime, int[] cardData)
    {
        // operType is cast to LocKeys2 to pick the template. Its placeholders are then replaced by
        // the name, bet amount, card points, card type and fee.
        string showName = LocManager.GetInstance().GetText((LocKeys2)operType);
        showName = showName.Replace(MOVEHIS_KEY_NAME, name);
        showName = showName.Replace(MOVEHIS_KEY_MONEY, CoinFormatter.MoneyMinus(betcount));
        string cardStr = string.Empty;
        // Each card value counts its last digit and tens digit, with a 0 digit counted as 10. The
        // first two cards sum into the left figure and the rest into the right.
        if (cardData != null)
        {
            int tens = 0;
            int ones = 0;
            if (cardData.Length >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    int tempCard0 = cardData[i] % 10;
                    int tempCard1 = (cardData[i] / 10) % 10;
                    tens += tempCard1 == 0 ? 10 : tempCard1;
                    tens += tempCard0 == 0 ? 10 : tempCard0;
                }
            }

            if (cardData.Length >= 3)
            {
                for (int i = 2; i < cardData.Length; i++)
                {
                    int tempCard0 = cardData[i] % 10;
                    int tempCard1 = (cardData[i] / 10) % 10;

                    ones += tempCard1 == 0 ? 10 : tempCard1;
                    ones += tempCard0 == 0 ? 10 : tempCard0;
                }
            }

            // Each figure keeps only its last digit. For example, cards 12 and 30 give 1+2+3+10 =
            // 16, so 6; a third card 55 gives 10, so 0; the text is "6/0".
            tens = tens % 10;
            ones = ones % 10;
            cardStr = tens + "/" + ones;
        }
        // With null cardData the card placeholder becomes empty, and the card type text still
        // comes from CardTypeJudge.
        showName = showName.Replace(MOVEHIS_KEY_CARD, cardStr);
        showName = showName.Replace(MOVEHIS_KEY_CARDTYPE, CardTypeJudge.GetWinTypeText(cardData));
        showName = showName.Replace(MOVEHIS_KEY_FEE, CoinFormatter.MoneyMinus(fee));
        AppendMoveHistory(showName);
    }

    void AppendMoveHistoryEntry(string name, int operType, long betcount, long fee, int iTime, int[] cardData)
    {
        // Builds the history line exactly as the AppendMoveHistory overload above does, with the
        // same template, card-point rule and placeholders.
        string showName = LocManager.GetInstance().GetText((LocKeys2)operType);
        showName = showName.Replace(MOVEHIS_KEY_NAME, name);
        showName = showName.Replace(MOVEHIS_KEY_MONEY, CoinFormatter.MoneyMinus(betcount));
        string cardStr = string.Empty;
        if (cardData != null)
        {
            int tens = 0;
            int ones = 0;
            if (cardData.Length >= 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    int tempCard0 = cardData[i] % 10;
                    int tempCard1 = (cardData[i] / 10) % 10;
                    tens += tempCard1 == 0 ? 10 : tempCard1;
                    tens += tempCard0 == 0 ? 10 : tempCard0;
                }
            }

            if (cardData.Length >= 3)
            {
                for (int i = 2; i < cardData.Length; i++)
                {
                    int tempCard0 = cardData[i] % 10;
                    int tempCard1 = (cardData[i] / 10) % 10;

                    ones += tempCard1 == 0 ? 10 : tempCard1;
                    ones += tempCard0 == 0 ? 10 : tempCard0;
                }
            }

            tens = tens % 10;
            ones = ones % 10;
            cardStr = tens + "/" + ones;
        }
        showName = showName.Replace(MOVEHIS_KEY_CARD, cardStr);
        showName = showName.Replace(MOVEHIS_KEY_CARDTYPE, CardTypeJudge.GetWinTypeText(cardData));
        showName = showName.Replace(MOVEHIS_KEY_FEE, CoinFormatter.MoneyMinus(fee));
        AppendMoveHistory(showName);
    }

    void ResetPlayerSeats()
    {
        // Marks every seat object as not playing; OnGameStart sets it again for the listed
        // players.
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].SetPlaying(false);
        }
    }

    public void ShowJackpotWin(JackpotRes res)
    {
        Debug.LogError("showJackPotWin");
        // The sound and the 3-second win animation run only when the page opens and carries a
        // UIPointWinJackpotPage.
        GameObject pageObj = PageManager.OpenPage(PageManager.WinJackpotPagePrefab, false);
        if (pageObj != null)
        {
            UIPointWinJackpotPage winPage = pageObj.GetComponent<UIPointWinJackpotPage>();
            if (winPage != null)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_JACKPOT));
                winPage.PlayWinAnimation(res.winJetton, 3f);
            }
        }
    }

    void SyncPlayingChairs(SC_SUBS_GAME_STATUS status)
    {
        // Only other players who are playing and whose betType is not 1 are updated. The local
        // seat is skipped.
        int mySeat = LobbyManager.GetInstance().FindMySeatChair();
        for (int i = 0; i < status.chairStatusList.Length; i++)
        {
            if (status.chairStatusList[i].charId != mySeat && status.chairStatusList[i].isPlaying && status.chairStatusList[i].betType != 1)
            {
                // Statuses 2 and 3 show 3 hidden cards, and 4 and 9 show 4. Any other status
                // leaves the hand as it is.
                if (status.gamePlayingStatus == 2)
                {
                    m_3DController.UpdateSeatHandCards(status.chairStatusList[i].charId, null, 3);
                }
                else if (status.gamePlayingStatus == 3)
                {
                    m_3DController.UpdateSeatHandCards(status.chairStatusList[i].charId, null, 3);
                }
                else if (status.gamePlayingStatus == 4)
                {
                    m_3DController.UpdateSeatHandCards(status.chairStatusList[i].charId, null, 4);
                }
                else if (status.gamePlayingStatus == 9)
                {
                    m_3DController.UpdateSeatHandCards(status.chairStatusList[i].charId, null, 4);
                }
            }
        }
    }

    public void ShowTip(string tip)
    {
        GameManager.ShowErrorTips(tip, GameManager.MessageBoxKind.enType_Tip, string.Empty);
    }

    public UIPointPlayer GetPlayerByChair(int iChairId)
    {
        // chairId counts only the open seats in row mMaxPlayer of mSetOpenSet. If that row starts
        // 1, 0, 1, chair 1 maps to mGame4PlayerArray[2]. A chair past the last open seat is logged
        // and returns null.
        int openIndex = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (iChairId == openIndex)
                {
                    return mGame4PlayerArray[i];
                }
                openIndex++;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + mMaxPlayer + "当前玩家数量: " + mGame4PlayerArray.Length + " " + openIndex);
        return null;
    }

    bool IsUserNotInRoom()
    {
        // Returns true when either the account or the room-enter data is missing, or when no
        // member id equals the account id.
        bool result = true;
        ClientProto.AccountBaseInfo baseInfo = LoginManager.GetInstance().GetAccountInfo();
        SC_CMD_ROOM_ENTER_body enterInfo = LobbyManager.GetInstance().GetRoomEnterBody();
        if (baseInfo != null && enterInfo != null)
        {
            string sID = baseInfo.id;
            foreach (RoomMember iter in enterInfo.memberlist)
            {
                RoomMember roomInfo = iter;
                if (roomInfo.id == sID)
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }

    DG.Tweening.Tween TweenJumpText(UnityEngine.UI.Text target, float fY, float time)
    {
        // Tweens only the y of anchoredPosition to fY over mJumpTime and keeps x as it was when
        // the tween was created. Each tween is added to mJumpTweenerLst.
        Tweener mTween = DOTween.To(() => { return target.rectTransform.anchoredPosition; },
                x =>
                {
                    target.rectTransform.anchoredPosition = x;
                },
                new Vector2(target.rectTransform.anchoredPosition.x, fY), mJumpTime
        );
        mJumpTweenerLst.Add(mTween);
        return mTween;
    }

    void ReleaseSeatIfSeated()
    {
        int mySeat = LobbyManager.GetInstance().FindMySeatChair();
        // A negative chair means the player is not seated, and the popup is left alone.
        if (mySeat >= 0)
        {
            PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
        }
    }

    int GetRelativeSeat(int seat)
    {
        // Seat 0 stays 0, and any other seat s becomes mMaxPlayer - s; with mMaxPlayer 5, seat 2
        // gives 3.
        return seat == 0 ? 0 : mMaxPlayer - seat;
    }

    UIPointPlayer FindPlayerByName(string name)
    {
        // Returns the first active player with exactly this name and skips inactive ones. Returns
        // null when none matches.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetPlayerName() == name)
            {
                return mGamePlayerList[i];
            }
        }
        return null;
    }

    void ShowSitDownHistory(string charName)
    {
        // Fills only the name placeholder of the sit-down template and appends the line to the
        // move history.
        string showName = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_SITDOWN);
        showName = showName.Replace(MOVEHIS_KEY_NAME, charName);
        AppendMoveHistory(showName);
    }
}
