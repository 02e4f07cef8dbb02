/*
 * Runs one dice-betting room screen: it builds its state from the room-enter data, turns table
 * clicks and button presses into game commands sent through PageManager, and applies the server
 * replies that reach OnSubscribeMessage through the GlobalEventNotify listener registered in
 * EnterGameScene. Each reply first passes a logic-sequence check and then goes to a handler that
 * updates the local pending, local confirmed and table-wide confirmed dictionaries, the shown
 * balance and the child UI scripts. Table cells are addressed by an area index from 0 to 51:
 * GetBetType turns it into the OddsType and start value the server uses, and GetAreaIndex maps
 * them back. CurPlayerInfo.jetton holds the balance before pending chips, and mPlayerJetton holds
 * the balance after them. When a result arrives, BuildWinBetIndexes lists the winning area indexes
 * and a coroutine highlights them one by one.
 */
using PRISALIXProto;
using Poker7Proto;
using RouletteProto;
using SICBOProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

namespace Game13 {
    public class UIGame13Root : MonoBehaviour {

        /// <summary>
        /// Single live instance, set in Awake and set back to null in OnDestroy, so Instance()
        /// returns null before the component wakes and after it is destroyed.
        /// </summary>
        private static UIGame13Root _instances = null;
        public static UIGame13Root Instance() {
            return _instances;
        }

        [SerializeField]
        private UIGame13TextInfo mTextInfoScp;

        [SerializeField]
        private UIGame13DataHistory m_DataHishtoryScp;

        [SerializeField]
        private UIGame13DataRecord m_DataRecordScp;
        [SerializeField]
        private UIGame13DataRule m_DataRuleScp;
        [SerializeField]
        private UIGame13WhirlManager mWhirlMgScp;

        [SerializeField]
        private UIGame13TableChips mTableChipsScp;

        [SerializeField]
        private UIGame13TableButtons mTableButtonsScp;

        [SerializeField]
        private UIGame13Prompt mTableTipsScp;
        [SerializeField]
        private UIGame13Box mBoxInfoScp;
        [SerializeField]
        private UIGame13Resulet mResultScp;

        [SerializeField]
        private Game7.UIGame7FloatingBox m_FloatingBox;

        [SerializeField]
        private UIGame13PayHistroyItem mHistoryDetail;

        [SerializeField]
        private UIGame13Payment m_DataHishtorysScp;

        [SerializeField]
        private UIGame7LiveStream m_LiveStreamScp;

        [SerializeField]
        private Sprite mArtFontBetConfirmSpt;
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt;
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt;
        [SerializeField]
        private Sprite mArtFontStartdealingSpt;

        [SerializeField]
        private Sprite[] m_CardTypeSpt;

        /// <summary>
        /// mPlayerJetton is the balance shown to the player, which during betting is
        /// CurPlayerInfo.jetton minus mPendingBet. mPendingBet is the sum of chips placed but not
        /// yet confirmed, and mConfirmedBet is the sum confirmed this round. mTotalBet grows with
        /// each pending chip, is reduced by the pending sum in ClearUnconfirmedBets and is set to
        /// zero on confirmation.
        /// </summary>
        private long mPlayerJetton;
        private long mTotalBet;
        private long mOneChip;
        private long mConfirmedBet;
        private long mPendingBet;
        private int mBlindMin;
        private long mPendingResult;
        /// <summary>
        /// mMaxBetLimits and mMinBetLimits are indexed by the OddsType ordinal of a bet, not by
        /// area index; mOddsTable is indexed the same way.
        /// </summary>
        private int[] mBlindShowLists;
        private int[] mMaxBetLimits;
        private int[] mMinBetLimits;
        private int[] mOddsTable;
        /// <summary>
        /// OddsType ordinal of the last bet added by AddPlayerBet whose area total fell outside
        /// that type's limits, or -1 when it was within them; while it is not -1, ConfirmBetAlt
        /// shows an error instead of sending a confirmation.
        /// </summary>
        private int mConfirmErrorIndex;
        private int mBlindMax;
        private long mWinLose;
        private string mGameId;
        private string mRoomId;
        /// <summary>
        /// Last server logic sequence accepted by CheckLogicSeq or CheckPlayerLogicSeq; it becomes
        /// -1 after a mismatch and gets a fresh value when InitRoom reads the room data again.
        /// </summary>
        private int mLogicSeq;
        private string mGameUniqueId;
        private SICBOProto.ChairStatus CurPlayerInfo;
        private SICBOProto.historyBallLists mHistoryBalls;
        public LeopardType leoprardType;
        private Coroutine ShanshuoCor;

        /// <summary>
        /// The argument is 1-based: 1 returns the first sprite, and 0 would index -1 and throw.
        /// </summary>
        internal Sprite GetCardTypeSprite(int mIndex) {
            mIndex--;
            return m_CardTypeSpt[mIndex];
        }

        /// <summary>
        /// Odds are indexed by OddsType ordinal; InitRoom installs this local table with
        /// SetOddsTable, and the room's own odds array is used only to fill CurTenWinType.
        /// </summary>
        private int[] _localOdds = { 1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };
        private float[] _singleODDS = { 50f, 30f, 18f, 12f, 8f, 6f, 6f, 6f, 6f, 8f, 12f, 18f,30f, 50f };
        internal float[] GetSingleOdds() {
            return _singleODDS;
        }

        private long BaseOneChip = 1000;

        private bool IsFirst = true;

        /// <summary>
        /// OddsType values whose room odds are 10 or more; OnGameResult plays the luck sound
        /// instead of the normal win sound when any winning bet has one of these types.
        /// </summary>
        private List<OddsType> CurTenWinType = new List<OddsType>();
        /// <summary>
        /// All three dictionaries are keyed by area index (0–51) and hold chip sums: the local
        /// player's unconfirmed chips, the local player's confirmed chips, and the confirmed chips
        /// of the whole table.
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        private List<int> mWinGameBetLst = new List<int>();
        private int TotalCount = 80000;
        private int CurCount = 80000;

        /// <summary>
        /// Rebuilds all room state and UI from the cached room-enter body; it runs from
        /// EnterGameScene and again from OnRoomEnter. When there is no body it returns before any
        /// field is set, which leaves the game id unset for the commands that follow.
        /// </summary>
        private void InitRoom() {
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null) {
                return;
            }

            ClientProto.FixRoomInfo fixRoomInfo = body.roomInfo;
            if (fixRoomInfo == null) UnityEngine.Debug.LogError("RoomInfo is null !!");

            string privateInfo = fixRoomInfo.fixRoomPrivate;
            if (privateInfo == null) UnityEngine.Debug.LogError("fixRoomPrivate is null!!");

            // The room's game-specific state comes as a JSON string inside the room info and is
            // parsed with JsonUtility into the dice room structure.
            SICBOProto.PveRoomSICBOInfo pveRoomSim = UnityEngine.JsonUtility.FromJson<SICBOProto.PveRoomSICBOInfo>(privateInfo);//解析房间数据
            leoprardType = pveRoomSim.gameStatus.leopardType;
            // Title, screen orientation and chip setup run only once per EnterGameScene, because
            // EnterGameScene sets IsFirst to true and this block clears it; later calls from
            // OnRoomEnter skip it.
            if (IsFirst == true) {
                IsFirst = false;
                mTextInfoScp.SetTitleLabel(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_TITLE));
                mWhirlMgScp.SetScreenStatus(DeviceOrientation.HorizontalScreen);
                mTableChipsScp.Init();
            }
            if (pveRoomSim.gameStatus.gameStatus == 0) {
                UnityEngine.Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }
            //init data
            SetBlindMin(pveRoomSim.blindMin);
            SetBlindMax(pveRoomSim.blindMax);
            BaseOneChip = pveRoomSim.blindMin;
            SetBlindShowLists(pveRoomSim.blindShow);
            SetLogicSeq(pveRoomSim.gameStatus.logicSeq);
            CurPlayerInfo = pveRoomSim.gameStatus.nowPlayer;
            // The server balance is stored as shown balance here and is reduced by the restored
            // pending chips further down; CurPlayerInfo keeps the unreduced value as the base.
            SetPlayerJetton(pveRoomSim.gameStatus.nowPlayer.jetton);
            SetGameId(body.gameid);
            SetRoomId(body.roomid);
            SetConfirmedBet(0);
            SetPendingBet(0);
            SetWinLose(0);
            // A missing pending list is replaced with an empty array so that the pending loop
            // below can run without a null check.
            if (CurPlayerInfo.notSureBetList == null) {
                CurPlayerInfo.notSureBetList = new SICBOProto.oneBet[] { } ;
            }
            SetPendingResult(-1);

            ResetTable();

            //init scene
            mTableChipsScp.ResetHighlights();//init chips...
            mTableButtonsScp.Init(pveRoomSim.blindShow);
            mTextInfoScp.SetPeriodText(pveRoomSim.gameStatus.gameUniqueId);

            // The index of each odds entry is taken as an OddsType ordinal; for example odds[7] =
            // 12 adds OddsType 7 to CurTenWinType, while an entry of 6 is skipped.
            for (int i = 0; i < pveRoomSim.odds.Length; i++) {
                if (pveRoomSim.odds[i] >= 10f) {
                    CurTenWinType.Add((OddsType)i);
                }
            }
            SetMaxBetLimits(pveRoomSim.blindMaxLists);
            SetMinBetLimits(pveRoomSim.blindMinLists);
            // When the server sends zero as the first maximum, every bet type falls back to the
            // room's single min/max blind. The arrays are written in place, so the parsed room
            // object shares the change.
            if (GetMaxBetLimits()[0] == 0) {
                for (int i = 0; i < GetMaxBetLimits().Length; i++) {
                    GetMaxBetLimits()[i] = BlindMax2();
                    GetMinBetLimits()[i] = BlindMin2();
                }
            }
            m_DataHishtoryScp.UpdateLimits(BlindMin2(), BlindMax2(), BlindMin2(), BlindMax2());

            //解析玩家下注信息
            //已经投注
            foreach (SICBOProto.oneBet item in CurPlayerInfo.confirmBetLists) {
                SetConfirmedBet(ConfirmedBet2() + item.betCount);
                AddPlayerBet(false, item);
            }

            mTotalCofmNumberDIc.Clear();
            foreach (SICBOProto.oneBet item in pveRoomSim.gameStatus.allConfirmBetLists) {
                AddTotalConfirmed(item);
            }

            // Unconfirmed chips are restored only during the betting phase; in any other state the
            // server's pending list is left out of the local state.
            if (pveRoomSim.gameStatus.gameStatus == GameState4.enGameState_bet) {
                //已投注
                foreach (SICBOProto.oneBet item in CurPlayerInfo.notSureBetList) {
                    SetPendingBet(PendingBet2() + item.betCount);
                    AddPlayerBet(true, item);
                }
            }

            // Example: a server balance of 5000 with 300 pending gives a shown balance of 4700,
            // while CurPlayerInfo.jetton stays at 5000 as the base ClearUnconfirmedBets goes back
            // to.
            SetTotalBet(PendingBet2());
            SetPlayerJetton(PlayerJetton2() - PendingBet2());

            RefreshPlayerInfo(false);

            // A result state without a last result for a player is shown as dealing. With a last
            // result, OnGameResult sets the result view itself, so UpdateGameState is skipped for
            // that state.
            GameState4 statetemp = pveRoomSim.gameStatus.gameStatus;
            if (pveRoomSim.gameStatus.gameStatus == GameState4.enGameState_result) {
                if (pveRoomSim.gameStatus.lastResult == null || pveRoomSim.gameStatus.lastResult.nowPlayer == null) {
                    statetemp = GameState4.enGameState_dealing;
                }
                else {
                    OnGameResult(pveRoomSim.gameStatus.lastResult);
                }
            }
            if (statetemp != GameState4.enGameState_result) {
                UpdateGameState(statetemp, pveRoomSim.gameStatus.curOpAllSce, pveRoomSim.gameStatus.curOpRemainSec,false);
            }

            // needCheck is false, so only the history and payment queries are sent and no panel is
            // opened or closed.
            OpenPanelRequest(MenuTab.History, false);
            OpenPanelRequest(MenuTab.Payment, false);

            SetOddsTable( _localOdds );
            // On a vertical screen the history panel opened by EnterGameScene is hidden again and
            // no menu tab stays highlighted.
            if (!LMMonoSingleton<GameManager>.GetInstance().IsHorSreen()) {
                m_DataHishtoryScp.HideAndUnbind();
                mTableButtonsScp.HighlightPanelButtonNow(MenuTab.CloseAll);
            }
            //live vedio
            if (!string.IsNullOrEmpty(pveRoomSim.gameStatus.vedioAddress)) {
                m_LiveStreamScp.InitStreamUrl(pveRoomSim.gameStatus.vedioAddress, true);
            }
        }

        /// <summary>
        /// Sets table, buttons, countdown text and result view for one game state. allTime and
        /// remainTime are divided by 1000 with integer division, so 15500 becomes 15. The dealing
        /// case ignores needAnim and always applies without animation, then shows the start-dealing
        /// tip and sound. The result case leaves the result view as it is, because OnGameResult
        /// fills it.
        /// </summary>
        private void UpdateGameState(GameState4 state, int allTime = 0, int remainTime = 0, bool needAnim = true) {
            switch (state) {
                case GameState4.enGameState_noStart:
                    mTableChipsScp.ApplyOrientation(false, needAnim);
                    mTableButtonsScp.ShowButtonsChecked(false);
                    mTextInfoScp.ShowWaitingCountdown(allTime / 1000, remainTime / 1000);
                    RefreshBetButtons(false);
                    mResultScp.HideResult();
                    break;
                case GameState4.enGameState_bet:
                    mTableChipsScp.ApplyOrientation(false, needAnim);
                    mTableButtonsScp.ShowButtonsChecked(needAnim);
                    mTextInfoScp.ShowStartCountdown(allTime / 1000, remainTime / 1000);
                    RefreshBetButtons(true);
                    mResultScp.HideResult();
                    break;
                case GameState4.enGameState_waitDealing:
                    mTableChipsScp.ApplyOrientation(true, needAnim);
                    mTableButtonsScp.HideButtonsNow(needAnim);
                    mTextInfoScp.ShowStopState();
                    RefreshBetButtons(false);
                    mResultScp.HideResult();
                    break;
                case GameState4.enGameState_dealing:
                    mTableChipsScp.ApplyOrientation(true, false);
                    mTableButtonsScp.HideButtonsNow(false);
                    mTextInfoScp.ShowDealingPhase();
                    RefreshBetButtons(false);
                    mResultScp.HideResult();
                    ShowTip(mArtFontStartdealingSpt, 2f);
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_STARTDEALING));
                    break;
                case GameState4.enGameState_result:
                    mTableChipsScp.ApplyOrientation(true, needAnim);
                    mTableButtonsScp.HideButtonsNow(needAnim);
                    mTextInfoScp.ShowResultStatus();
                    RefreshBetButtons(false);
                    break;
                default:
                    UnityEngine.Debug.LogError("Error game status.");
                    break;
            }
        }

        /// <summary>
        /// During betting, pending chips enable the action buttons, confirmed chips with nothing
        /// pending disable all buttons, and an empty table arms only the repeat-bet button; outside
        /// betting all buttons and the table are disabled.
        /// </summary>
        private void RefreshBetButtons(bool canBet) {
            if (canBet) {
                if (PendingBet2() != 0) {
                    mTableButtonsScp.EnableActionButtons();
                }
                else if (ConfirmedBet2() != 0) {
                    mTableButtonsScp.DisableAllButtons();
                }
                else {
                    mTableButtonsScp.ArmSameButtonNow();
                }
                mTableChipsScp.EnableTable();
            }
            else {
                mTableButtonsScp.DisableAllButtons();
                mTableChipsScp.DisableTable();
            }
        }

        /// <summary>
        /// Running tweens are stopped before the name, balance, confirmed amount, limit text and
        /// win/lose figure are set again, with optional animation and delay.
        /// </summary>
        private void RefreshPlayerInfo(bool needPlayerAnim = true, float fDelayUpdate = 0)
        {
            UnityEngine.MonoBehaviour.print("<color=#FF0D0DFF>开始动画</color>");
            mTextInfoScp.StopTweens();
            mTextInfoScp.SetPlayerInfoAndNumbers(CurPlayerInfo.playerNickName, PlayerJetton2(), needPlayerAnim, fDelayUpdate);
            mTextInfoScp.SetConfirmBetAmountAnimated(ConfirmedBet2(), needPlayerAnim, fDelayUpdate);
            mTextInfoScp.SetLimitRangeText(BlindMin2(), BlindMax2());
            mTextInfoScp.UpdateWinLoseAmount(GetWinLose());

        }

        /// <summary>
        /// 一键下注
        /// </summary>
        internal void SendDoubleBet() {
            // Each pending area is checked at twice its amount before anything is sent. For
            // example, with limits 100–5000 an area holding 3000 would become 6000, so the limit
            // error is shown and no request goes out.
            foreach (var item in mUnConfirmNumberDic) {//判断投注额是否有错
                OddsType type;
                GetBetType(out type, item.Key);
                if (GetMinBetLimits()[(int)type] > item.Value * 2 || item.Value * 2 > GetMaxBetLimits()[(int)type]) {
                    ShowBetLimitError(item.Key);
                    return;
                }
            }

            //请求所有投注额*2
            SICBOProto.SC_SUBS_SEND_BET_2X _send = new SICBOProto.SC_SUBS_SEND_BET_2X();
            string _s = UnityEngine.JsonUtility.ToJson(_send);
            // Subcommand 6 is also the Id that OnSubscribeMessage routes to OnBetDouble, where the
            // doubled bets are applied from the server's list.
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 6, _s);
        }
        internal void ShowMessage(string message, float delayRefreshTime = 2f) {
            mTableTipsScp.ShowText(message, delayRefreshTime);
        }
        internal void ShowTip(Sprite sprite, float delayRefreshTime = 2) {
            mTableTipsScp.ShowSpriteMessage(sprite,delayRefreshTime);
        }

        internal void OnNoMoreBet() {
            mTableTipsScp.ShowSpriteMessage(mArtFontChipsBugouSpt, 2f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_NOMOREBET));
        }

        /// <summary>
        /// The index is an area index; it is mapped to its OddsType so that the message shows the
        /// min and max for that type.
        /// </summary>
        private void ShowBetLimitError(int index) {
            OddsType type;
            GetBetType(out type, index);
            string mesage = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_CONFIRM_ERROR);
            mesage = string.Format(mesage, BetUiHelper.FormatAmount(GetMinBetLimits()[(int)type]), BetUiHelper.FormatAmount(GetMaxBetLimits()[(int)type]));
            ShowMessage(mesage);
        }

        /// <summary>
        /// 清空投注
        /// </summary>
        internal void SendBetClear() {
            // Only the request is sent here; the table, balance and buttons change when the reply
            // reaches OnBetClear (Id 4).
            SICBOProto.SC_SUBS_SEND_BET_CLEAR _clear = new SICBOProto.SC_SUBS_SEND_BET_CLEAR();
            string _s = UnityEngine.JsonUtility.ToJson(_clear);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 4, _s);
        }
        internal void SendBetUndo() {
            // Sends subcommand 3; the remaining pending bets are rebuilt from the server's list in
            // OnBetUndo.
            SICBOProto.SC_SUBS_SEND_BET_UNDO _undo = new SICBOProto.SC_SUBS_SEND_BET_UNDO();
            string _s = UnityEngine.JsonUtility.ToJson(_undo);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 3, _s);
        }
        /// <summary>
        /// 重复下注
        /// </summary>
        internal void SendSameGame() {
            // Sends subcommand 5; repeated bets are applied only when OnSameGame receives the
            // server's bet list.
            SICBOProto.SC_SUBS_SEND_SAME_GAME _repeat = new SICBOProto.SC_SUBS_SEND_SAME_GAME();
            string _s = UnityEngine.JsonUtility.ToJson(_repeat);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 5, _s);
        }

        /// <summary>
        /// 处理订阅信息
        /// </summary>
        private void OnSubscribeMessage(int optype, object Data) {
            // Data is cast to SicboEvent without a check, so any other payload type on event 9
            // throws here.
            SicboEvent subscObj = (SicboEvent)Data;

            // First pass: messages with a round sequence are checked, and a mismatch sets isReturn
            // so the message is dropped and a game revert is requested instead.
            bool isReturn = false;
            switch (subscObj.Id) {
                case 1:
                    isReturn = CheckLogicSeq(subscObj.sendBet.logicSeq);
                    break;
                case 6:
                    isReturn = CheckLogicSeq(subscObj.bet2X.logicSeq);
                    break;
                case 8:
                    isReturn = CheckLogicSeq(subscObj.gameStart.logicSeq);
                    break;
                case 5:
                    isReturn = CheckLogicSeq(subscObj.sameGame.logicSeq);
                    break;
                case 3:
                    isReturn = CheckLogicSeq(subscObj.SendBetUndo.logicSeq);
                    break;
                case 7:
                    isReturn = CheckLogicSeq(subscObj.GameResult.logicSeq);
                    break;
                case 4:
                    isReturn = CheckLogicSeq(subscObj.betClear.logicSeq);
                    break;
                case 9:
                    isReturn = CheckLogicSeq(subscObj.SICBO_SC_SUBS_GAME_STOP_BET.logicSeq);
                    break;
                case 10:
                    isReturn = CheckLogicSeq(subscObj.gameDealing.logicSeq);
                    break;
                // Bet confirmations come from every player at the table, so this check can request
                // a revert only for the local player's own confirmations.
                case 2:
                    isReturn = CheckPlayerLogicSeq(subscObj.sendBetConfirm.logicSeq, subscObj.sendBetConfirm.playerid);
                    break;
                case 17:
                    isReturn = CheckLogicSeq(subscObj.BetError.logicSeq);
                    break;
                default:
                    break;
            }


            if (isReturn) return;

            // Second pass runs the handler. Ids 12 to 16 (lobby return and history queries) carry
            // no sequence and reach their handlers without a check.
            switch (subscObj.Id) {
                case 1:
                    OnSendBet(subscObj.sendBet);
                    break;
                case 6:
                    OnBetDouble(subscObj.bet2X);
                    break;
                case 3:
                    OnBetUndo(subscObj.SendBetUndo);
                    break;
                case 4:
                    OnBetClear(subscObj.betClear);
                    break;
                case 5:
                    OnSameGame(subscObj.sameGame);
                    break;
                case 8:
                    OnGameStart(subscObj.gameStart);
                    break;
                case 9:
                    OnStopBet(subscObj.SICBO_SC_SUBS_GAME_STOP_BET);
                    break;
                case 10:
                    OnDealing(subscObj.gameDealing);
                    break;
                case 2:
                    OnBetConfirm(subscObj.sendBetConfirm);
                    break;
                case 7:
                    OnGameResult(subscObj.GameResult);
                    break;
                case 16:
                    OnBallHistory(subscObj.SICBO_SC_SUBS_QUERY_BALL_HISTORY);
                    break;
                case 15:
                    OnHistoryDetail(subscObj.scSubsQueryHistoryDetail);
                    break;
                case 12:
                    OnBackLobby(subscObj.SICBO_SC_SUBS_ROOM_BACKLOBBY);
                    break;
                case 14:
                    OnRowHistory(subscObj.rowHistory);
                    break;
                case 13:
                    OnRecordHistory(subscObj.SICBO_SC_SUBS_QUERY_HISTORY);
                    break;
                case 17:
                    OnBetError(subscObj.BetError);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Accepts an incoming sequence equal to the stored one or up to two ahead. With 10 stored,
        /// 10, 11 and 12 are accepted and stored, while 9 or 13 sets the sequence to -1, pushes the
        /// next heartbeat 2 seconds ahead, sends a revert request and returns true so the caller
        /// drops the message.
        /// </summary>
        private bool CheckLogicSeq(int logicSeq) {
            UnityEngine.Debug.LogError("ISEQ:" + logicSeq + ":" + GetLogicSeq());
            if (GetLogicSeq() != logicSeq && GetLogicSeq() != logicSeq - 1 && GetLogicSeq() != logicSeq - 2) {
                UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + GetLogicSeq());
                SetLogicSeq(-1);
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            SetLogicSeq(logicSeq);
            return false;
        }

        /// <summary>
        /// Same window as CheckLogicSeq, but a mismatch requests a revert only when playerId is the
        /// logged-in account; another player's sequence is stored without any window check.
        /// </summary>
        private bool CheckPlayerLogicSeq(int logicSeq, string playerId) {
            UnityEngine.Debug.LogError("ISEQ:" + logicSeq + ":" + GetLogicSeq());
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playerId) == 0 && GetLogicSeq() != logicSeq && GetLogicSeq() != logicSeq - 1 && GetLogicSeq() != logicSeq - 2) {
                UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + GetLogicSeq());
                SetLogicSeq(-1);
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            SetLogicSeq(logicSeq);
            return false;
        }

        /// <summary>
        /// 获取投注类型
        /// </summary>
        private int GetBetType(out OddsType mOddType, int mBetIndex) {
            int mArtLayoutTableNum;//美术配置的表格序号;
            // Maps an area index to the server's OddsType and start value. Examples: 0 gives
            // BigSmall/4, 1 gives BigSmall/17, 2 gives OddEven/5, 5 gives 2sameIn6/2, 12 gives
            // 3sameIn6/3, 16 gives 3sameIn1/0, and 48 gives 1In6/3.
            if (0 <= mBetIndex && mBetIndex < 2) {
                mOddType = OddsType.enOdds_BigSmall;
                mArtLayoutTableNum = mBetIndex == 0 ? 4 : 17;
            }
            else if (2 <= mBetIndex && mBetIndex < 4) {
                mOddType = OddsType.enOdds_OddEven;
                mArtLayoutTableNum = mBetIndex == 3 ? 6 : 5;
            }
            else if (4 <= mBetIndex && mBetIndex < 10) {
                mOddType = OddsType.enOdds_2sameIn6;
                mArtLayoutTableNum = mBetIndex - 4 + 1;
            }
            else if (10 <= mBetIndex && mBetIndex < 16) {
                mOddType = OddsType.enOdds_3sameIn6;
                mArtLayoutTableNum = mBetIndex - 10 + 1;
            }
            else if (16 <= mBetIndex && mBetIndex < 17) {
                mOddType = OddsType.enOdds_3sameIn1;
                mArtLayoutTableNum = 0;
            }
            else if (17 <= mBetIndex && mBetIndex < 31) {
                mOddType = (OddsType)(7 + mBetIndex - 17);
                mArtLayoutTableNum = mBetIndex - 16 + 3;
            }
            else if (mBetIndex == 31) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 12;
            }
            else if (mBetIndex == 32) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 13;
            }
            else if (mBetIndex == 33) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 14;
            }
            else if (mBetIndex == 34) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 15;
            }
            else if (mBetIndex == 35) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 16;
            }
            else if (mBetIndex == 36) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 23;
            }
            else if (mBetIndex == 37) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 24;
            }
            else if (mBetIndex == 38) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 25;
            }
            else if (mBetIndex == 39) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 26;
            }
            else if (mBetIndex == 40) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 34;
            }
            else if (mBetIndex == 41) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 35;
            }
            else if (mBetIndex == 42) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 36;
            }
            else if (mBetIndex == 43) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 45;
            }
            else if (mBetIndex == 44) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 46;
            }
            else if (mBetIndex == 45) {
                mOddType = OddsType.enOdds_2In15;
                mArtLayoutTableNum = 56;
            }
            else if (46 <= mBetIndex && mBetIndex < 52) {
                mOddType = OddsType.enOdds_1In6;
                mArtLayoutTableNum = mBetIndex - 46 + 1;
            }
            else {
                UnityEngine.Debug.LogError("Error table index " + mBetIndex);
                mArtLayoutTableNum = 0;
                mOddType = OddsType.enOdds_1In6;
            }
            return mArtLayoutTableNum;
        }
        /// <summary>
        /// True only for a three-element array whose values are all equal; null or any other length
        /// returns false.
        /// </summary>
        public bool IsTriple(int[] singleNumber) {
            if (singleNumber == null || singleNumber.Length != 3) {
                return false;
            }
            if (singleNumber[0] == singleNumber[1] && singleNumber[0] == singleNumber[2]) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The result depends only on the room's leoprardType: it is false for the two EAT_EXCEPT
        /// leopard types and true for every other type.
        /// </summary>
        internal bool IsLeopardAllowed(LeopardType type) {
            bool allowed = false;
            if (leoprardType != LeopardType.EAT_EXCEPT_DICE && leoprardType != LeopardType.EAT_EXCEPT_NUMBER_DICE) {
                allowed = true;
            }
            return allowed;
        }
        #region 计算中奖点
        /// <summary>
        /// Returns the area indexes that win for three dice; an area can appear twice when two dice
        /// show the same face. Null or wrong-length input gives an empty array, and a die above
        /// BetUiHelper.GetBaseCount() gives null. Example for 5,2,5: sorted to 2,5,5, total 12,
        /// result 47,50,50 (single faces), 1 (big), 3 (even), 8 (pair of fives), 25 (total 12) and
        /// 38 (two-dice code 25).
        /// </summary>
        internal int[] BuildWinBetIndexes(int[] dices) {
            List<int> winIndex = new List<int>();
            int total = 0;
            if (dices != null && dices.Length == 3) {
                if (dices[0] > BetUiHelper.GetBaseCount() || dices[1] > BetUiHelper.GetBaseCount() || dices[2] > BetUiHelper.GetBaseCount())
                    return null;

                // Array.Sort reorders the caller's array in place; the ascending order also lets
                // the two-dice check below find each code from the lower face first.
                Array.Sort(dices);

                for (int i = 0; i < dices.Length; i++)
                    total = total + dices[i];

                // Single-face areas 46–51: each die d adds area 45 + d, so a pair or triple adds
                // the same area more than once.
                for (int i = 0; i < dices.Length; i++)
                    winIndex.Add(dices[i] + 46 - 1);
                #region 大小
                //大：11~18
                //小：4~10
                //特殊：triple：豹子
                bool needBigSmall = true;
                bool needOddEven = true;
                // A triple wins none of the big/small or odd/even areas.
                if (IsTriple(dices)) {
                    needBigSmall = false;
                    needOddEven = false;
                }
                bool needCheckSinglePoint = true;
                // A triple also drops the total-sum area unless the room's leopard type is
                // EAT_EXCEPT_NUMBER_DICE.
                if (leoprardType != LeopardType.EAT_EXCEPT_NUMBER_DICE && IsTriple(dices)) {
                    needCheckSinglePoint = false;
                }
                #endregion
                // Totals 4–10 win area 0 and totals 11–17 win area 1; a total of 18 can only come
                // from a triple, which is already excluded.
                if (total <= 10 && total >= 4 && needBigSmall)
                    winIndex.Add(0);
                else if (total > 10 && total < 18 && needBigSmall)
                    winIndex.Add(1);

                #region 单双
                //特殊：triple：豹子
                if ((total % 2) == 0 && needOddEven)
                    winIndex.Add(3);
                else if ((total % 2) != 0 && needOddEven)
                    winIndex.Add(2);

                #endregion

                #region 骰子
                // A triple of d wins the any-triple area 16 and the specific-triple area 9 + d, so
                // three fours add 16 and 13.
                if (dices[0] == dices[1] && dices[1] == dices[2]) {
                    winIndex.Add(16);
                    winIndex.Add(10 + dices[0] - 1);
                }

                // The pair area is 3 + d. FindPairValue also finds a pair inside a triple, so
                // three fours add area 7 as well.
                int dice = FindPairValue(dices);
                if (dice != -1) {
                    winIndex.Add(4 + dice - 1);
                }
                Debug.LogError(" winIndex:" + total + ":" + needCheckSinglePoint);
                // Total-sum areas 17–30 hold totals 4–17 at area total + 13, so a total of 12 adds
                // area 25.
                if (total >= 4 && total <= 17 && needCheckSinglePoint)
                    winIndex.Add(17 + (dices[0] + dices[1] + dices[2]) - 4);
                #endregion

                #region two In Six
                // Two-dice codes in area order 31–45. Each of the six ordered face pairs is
                // compared with every code, and each code that matches adds its area once; for
                // dice 2,5,5 only code 25 at position 7 matches, which adds area 38. Codes with
                // two equal faces, such as 33, are not in the list.
                int[] doubles = new int[] { 12, 13, 14, 15, 16, 23, 24, 25, 26, 34, 35, 36, 45, 46, 56 };

                int first = dices[0] * 10 + dices[1];
                int second = dices[0] * 10 + dices[2];
                int third = dices[1] * 10 + dices[0];
                int forth = dices[1] * 10 + dices[2];
                int fifth = dices[2] * 10 + dices[0];
                int sixth = dices[2] * 10 + dices[1];

                for (int i = 0; i < doubles.Length; i++) {
                    if (doubles[i] == first || doubles[i] == second || doubles[i] == third ||
                        doubles[i] == forth || doubles[i] == fifth || doubles[i] == sixth) {
                        winIndex.Add(31 + i);
                    }
                }
                #endregion
            }
            return winIndex.ToArray();
        }
        /// <summary>
        /// Returns the face of the first equal pair found among the first three elements, the
        /// shared face for a triple, or -1 when all three differ.
        /// </summary>
        private int FindPairValue(int[] singleNumber) {
            if (singleNumber[0] == singleNumber[1])
                return singleNumber[0];
            if (singleNumber[0] == singleNumber[2])
                return singleNumber[0];
            if (singleNumber[1] == singleNumber[2])
                return singleNumber[1];
            return -1;   //abc
        }
        #endregion

        /// <summary>
        /// Inverse of GetBetType: it maps a server OddsType and start value back to an area index,
        /// or -1 when the pair is not recognised. Examples: BigSmall/17 gives 1, OddEven/6 gives 3,
        /// 3sameIn6/2 gives 11, 2In15/25 gives 38 and 1In6/6 gives 51.
        /// </summary>
        private int GetAreaIndex(OddsType mOellType, int mBetIndex) {
            int mArtLayoutTableNum = -1;
            // Total-sum ordinals 7–20 are handled before the switch, since they have no case of
            // their own: start 4 gives area 17 and start 17 gives area 30.
            if (7 <= (int)mOellType && (int)mOellType <= 20) {
                mArtLayoutTableNum = mBetIndex + 17 - 4;

            }

            switch (mOellType) {
                case OddsType.enOdds_BigSmall:
                    if (mBetIndex == 4) {
                        mArtLayoutTableNum = 0;
                    }
                    else if (mBetIndex == 17) {
                        mArtLayoutTableNum = 1;
                    }
                    break;
                case OddsType.enOdds_OddEven:
                    mArtLayoutTableNum = mBetIndex - 3;
                    break;
                case OddsType.enOdds_2sameIn6:
                    mArtLayoutTableNum = mBetIndex + 4 - 1;
                    break;
                case OddsType.enOdds_3sameIn6:
                    mArtLayoutTableNum = mBetIndex + 10 - 1;
                    break;
                case OddsType.enOdds_3sameIn1:
                    mArtLayoutTableNum = 16;
                    break;
                case OddsType.enOdds_2In15:
                    if (mBetIndex == 12) {
                        mArtLayoutTableNum = 31;
                    }
                    else if (mBetIndex == 13) {
                        mArtLayoutTableNum = 32;
                    }
                    else if (mBetIndex == 14) {
                        mArtLayoutTableNum = 33;
                    }
                    else if (mBetIndex == 15) {
                        mArtLayoutTableNum = 34;
                    }
                    else if (mBetIndex == 16) {
                        mArtLayoutTableNum = 35;
                    }
                    else if (mBetIndex == 23) {
                        mArtLayoutTableNum = 36;
                    }
                    else if (mBetIndex == 24) {
                        mArtLayoutTableNum = 37;
                    }
                    else if (mBetIndex == 25) {
                        mArtLayoutTableNum = 38;
                    }
                    else if (mBetIndex == 26) {
                        mArtLayoutTableNum = 39;
                    }
                    else if (mBetIndex == 34) {
                        mArtLayoutTableNum = 40;
                    }
                    else if (mBetIndex == 35) {
                        mArtLayoutTableNum = 41;
                    }
                    else if (mBetIndex == 36) {
                        mArtLayoutTableNum = 42;
                    }
                    else if (mBetIndex == 45) {
                        mArtLayoutTableNum = 43;
                    }
                    else if (mBetIndex == 46) {
                        mArtLayoutTableNum = 44;
                    }
                    else if (mBetIndex == 56) {
                        mArtLayoutTableNum = 45;
                    }
                    break;
                case OddsType.enOdds_1In6:
                    mArtLayoutTableNum = mBetIndex + 46 - 1;
                    break;
                default:
                    break;
            }
            return mArtLayoutTableNum;
        }

        /// <summary>
        /// An empty error text is ignored, so the sequence check on Id 17 still runs even when
        /// nothing is shown.
        /// </summary>
        private void OnBetError(SICBOProto.SC_SUBS_BET_ERROR msg) {
            if (string.IsNullOrEmpty(msg.errorMsg)) {
                return;
            }
            ShowMessage(msg.errorMsg, 2f);
        }
        /// <summary>
        /// Handles the server's acceptance of one chip; chips from other players are ignored here
        /// and reach the table only through their confirmations.
        /// </summary>
        private void OnSendBet(SICBOProto.SC_SUBS_SEND_BET msg) {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                return;
            }

            AddPlayerBet(true, msg.bet);
            // The balance before the pending chips becomes the base that ClearUnconfirmedBets goes
            // back to.
            CurPlayerInfo.jetton = msg.totalJetton + PendingBet2() + msg.bet.betCount;
            // Example: with 200 already pending and a 100 chip, a reply totalJetton of 4700 gives
            // a base of 5000; the next lines raise pending to 300 and show 4700.
            SetTotalBet(TotalBet2() + msg.bet.betCount);
            SetPendingBet(PendingBet2() + msg.bet.betCount);
            SetPlayerJetton(msg.totalJetton);
            mTextInfoScp.SetPlayerInfoAndNumbers(CurPlayerInfo.playerNickName, PlayerJetton2(), true, 0);
            mTableButtonsScp.EnableActionButtons();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CHIPS_ADD));

            // AddPlayerBet above has re-evaluated the limit for this chip's area, so a total still
            // outside the type's range is reported right after placing it.
            if (GetConfirmErrorIndex() != -1) {
                string mesage = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_CONFIRM_ERROR);
                mesage = string.Format(mesage, BetUiHelper.FormatAmount(GetMinBetLimits()[GetConfirmErrorIndex()]), BetUiHelper.FormatAmount(GetMaxBetLimits()[GetConfirmErrorIndex()]));
                ShowMessage(mesage);
            }
        }
        /// <summary>
        /// On success the server's full new pending list replaces the local one; an error text or
        /// an empty list leaves the table as it is and only shows a message.
        /// </summary>
        private void OnBetDouble(SICBOProto.SC_SUBS_SEND_BET_2X msg) {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                return;
            }

            if (!string.IsNullOrEmpty(msg.errorMsg)) {
                ShowMessage(msg.errorMsg);
            }
            else if (msg.newBetLists == null || msg.newBetLists.Length == 0) {
                ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_BET_2XBET));
            }
            else {
                // ClearUnconfirmedBets first restores the base balance and empties pending, so the
                // loop rebuilds pending totals from the new list alone.
                ClearUnconfirmedBets();
                for (int i = 0; i < msg.newBetLists.Length; i++) {
                    AddPlayerBet(true, msg.newBetLists[i]);
                    SetTotalBet(TotalBet2() + msg.newBetLists[i].betCount);
                    SetPendingBet(PendingBet2() + msg.newBetLists[i].betCount);
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CHIPS_ADD));
        }

        /// <summary>
        /// With nothing pending locally, the reply only shows the undo prompt. Otherwise pending is
        /// cleared and rebuilt from the bets the server reports as still pending.
        /// </summary>
        private void OnBetUndo(SICBOProto.SC_SUBS_SEND_BET_UNDO msg) {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                return;
            }

            if (mUnConfirmNumberDic.Count == 0) {
                ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_BET_UNDO));
                return;
            }
            ClearUnconfirmedBets();

            for (int i = 0; i < msg.newBetLists.Length; i++) {
                SetTotalBet(TotalBet2() + msg.newBetLists[i].betCount);
                SetPendingBet(PendingBet2() + msg.newBetLists[i].betCount);
                AddPlayerBet(true, msg.newBetLists[i]);
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CHIPS_ADD));

            // Buttons follow the remaining state: an empty table arms repeat-bet, and confirmed
            // chips with nothing pending disable all buttons. When pending chips remain, the
            // buttons are left as they are.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0) {
                mTableButtonsScp.ArmSameButtonNow();
            }
            else if (mUnConfirmNumberDic.Count == 0) {
                mTableButtonsScp.DisableAllButtons();
            }

            // Only the first remaining pending area outside its type's limits is reported, and the
            // loop stops there.
            foreach (var item in mUnConfirmNumberDic) {//判断投注额是否有错
                OddsType type;
                GetBetType(out type, item.Key);
                if (GetMinBetLimits()[(int)type] > item.Value || item.Value > GetMaxBetLimits()[(int)type]) {
                    ShowBetLimitError(item.Key);
                    return;
                }
            }
        } 
        /// <summary>
        /// A clear reply with nothing pending only shows a prompt. Otherwise pending chips are
        /// removed, the balance goes back to the base, and the buttons are set from the confirmed
        /// chips.
        /// </summary>
        private void OnBetClear(SICBOProto.SC_SUBS_SEND_BET_CLEAR msg) {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                return;
            }

            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_BET_CLEAR));
            }
            else
            {
                ClearUnconfirmedBets();
                RefreshPlayerInfo(true);

                // mUnConfirmNumberDic is empty at this point, so the choice depends only on
                // whether any confirmed chips exist.
                if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0) {
                    mTableButtonsScp.ArmSameButtonNow();
                }
                else {
                    mTableButtonsScp.DisableAllButtons();
                }
            }
        }
        /// <summary>
        /// An error text is shown and nothing else changes. An empty list shows the repeat-bet
        /// prompt; otherwise the previous round's bets become the new pending chips.
        /// </summary>
        private void OnSameGame(SICBOProto.SC_SUBS_SEND_SAME_GAME msg) {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                return;
            }

            if (!string.IsNullOrEmpty(msg.errorMsg)) {
                mTableTipsScp.ShowText(msg.errorMsg, 2f);
                return;
            }

            if (msg.newBetLists == null || msg.newBetLists.Length == 0) {
                ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_BET_SAME));
            }
            else {
                ClearUnconfirmedBets();
                for (int i = 0; i < msg.newBetLists.Length; i++) {
                    SetTotalBet(TotalBet2() + msg.newBetLists[i].betCount);
                    SetPendingBet(PendingBet2() + msg.newBetLists[i].betCount);
                    AddPlayerBet(true, msg.newBetLists[i]);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CHIPS_ADD));
                mTableButtonsScp.EnableActionButtons();
            }
        }
        /// <summary>
        /// Confirmations from other players only add their bets to the table-wide totals. The local
        /// player's confirmation moves the chips from pending to confirmed.
        /// </summary>
        private void OnBetConfirm(SICBOProto.SC_SUBS_SEND_BET_CONFIRM msg) {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                foreach (var item in msg.betConfirm) {
                    AddTotalConfirmed(item);
                }
                return;
            }
            OpenPanelRequest(MenuTab.Payment, false);
            // ClearUnconfirmedBets restores the base balance, and each confirmed bet is then
            // subtracted. For example, a base of 5000 and a confirmation of 300 leave 4700, which
            // also becomes the new base.
            ClearUnconfirmedBets();
            foreach (var item in msg.betConfirm) {
                SetConfirmedBet(ConfirmedBet2() + item.betCount);
                SetPlayerJetton(PlayerJetton2() - item.betCount);
                AddPlayerBet(false, item);
            }

            mTableButtonsScp.DisableAllButtons();
            SetTotalBet(0);
            CurPlayerInfo.jetton = PlayerJetton2();
            RefreshPlayerInfo();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_BETCONFIRM));
        }
        /// <summary>
        /// 开始
        /// </summary>
        private void OnGameStart(SICBOProto.SC_SUBS_GAME_START msg) {
            // A new round clears win/lose and all table state, shows the round id and sets the
            // betting state with msg.waitTime as both total and remaining time.
            SetWinLose(0);
            ResetTable();
            RefreshPlayerInfo(false);
            mResultScp.HideResult();
            SetGameUniqueId(msg.gameUniqueId);
            mTextInfoScp.SetPeriodText(GetGameUniqueId());
            UnityEngine.MonoBehaviour.print("cur waite time is " + msg.waitTime);
            UpdateGameState(GameState4.enGameState_bet, msg.waitTime, msg.waitTime);
            ShowTip(mArtFontPlaceBetsSpt);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_PLACEYOURBETS));

            if (!string.IsNullOrEmpty(msg.vedioAddress)) {
                m_LiveStreamScp.InitStreamUrl(msg.vedioAddress, true);
            }
        }

        /// <summary>
        /// Betting has closed, so chips that were never confirmed are dropped and the balance goes
        /// back to the base before the new state is shown.
        /// </summary>
        private void OnStopBet(SICBOProto.SC_SUBS_GAME_STOP_BET msg) {
            ClearPendingBets();
            RefreshPlayerInfo(false);
            UpdateGameState(msg.gameStatus, 0, 0);
            SetGameUniqueId(msg.gameUniqueId);
            mTextInfoScp.SetPeriodText(GetGameUniqueId());
        }

        /// <summary>
        /// Same clean-up as OnStopBet, but the state is applied without animation.
        /// </summary>
        private void OnDealing(SICBOProto.SC_SUBS_GAME_DEALING msg) {
            ClearPendingBets();
            RefreshPlayerInfo(false);
            UpdateGameState(msg.gameStatus, 0, 0, false);
            SetGameUniqueId(msg.gameUniqueId);
            mTextInfoScp.SetPeriodText(GetGameUniqueId());
        }

        /// <summary>
        /// Results addressed to other players are ignored. A first ball of 0 only shows the
        /// result-later message and changes no state.
        /// </summary>
        private void OnGameResult(SICBOProto.SC_SUBS_GAME_RESULET msg) {
            if (msg.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (msg.ball[0] == 0) {
                ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_RESULT_LATER));
                return;
            }
            CurPlayerInfo.playerNickName = msg.nowPlayer.nickName;
            CurPlayerInfo.playerid = msg.nowPlayer.playerid;
            SetConfirmedBet(msg.nowPlayer.confirmBet);
            SetTotalBet(msg.nowPlayer.bet);
            // The balance starts from the server's total and each winJetton is added. For example,
            // a total of 4000 with wins of 300 and 500 gives 4800, which also becomes the base.
            SetPlayerJetton(msg.nowPlayer.totalJetton);
            SetWinLose(msg.nowPlayer.winLose);

            UpdateGameState(GameState4.enGameState_result, 0, 0,false);
            //胜利动画及播报
            mResultScp.ApplyResult(msg.nowPlayer.winLose >= 0, msg.ball, msg.nowPlayer.winLose, msg.nowPlayer.confirmBet != 0);
            mResultScp.ShowResult(msg.nowPlayer.confirmBet != 0 && msg.winBet != null && msg.winBet.Length > 0);

            if (msg.nowPlayer.confirmBet != 0) {
                if (msg.winBet != null) {
                    for (int i = 0; i < msg.winBet.Length; i++) {
                        SetPlayerJetton(PlayerJetton2() + msg.winBet[i].winJetton);
                    }
                }

                CurPlayerInfo.jetton = PlayerJetton2();
                mTextInfoScp.SetPlayerInfoAndNumbers(CurPlayerInfo.playerNickName, PlayerJetton2(), true, 1);
                mTextInfoScp.UpdateWinLoseAmount(GetWinLose());
                if (msg.winBet != null && msg.winBet.Length != 0) {
                    bool isTenWin = false;
                    for (int k = 0; k < msg.winBet.Length; k++) {
                        // One luck sound plays as soon as any winning bet type is in
                        // CurTenWinType; otherwise the normal win sound plays once.
                        if (CurTenWinType.Contains(msg.winBet[k].betType)) {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_WIN_LUCK));
                            isTenWin = true;
                            break;
                        }
                    }
                    if (!isTenWin) {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_WIN));
                    }
                }
            }
            else
                mTextInfoScp.SetPlayerInfoAndNumbers(CurPlayerInfo.playerNickName, PlayerJetton2(), false, 0);
            // Any earlier highlight run is stopped before a new one starts, so only one
            // FlashWinAreas coroutine runs at a time.
            if (ShanshuoCor != null) {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(FlashWinAreas(msg.ball));
            OpenPanelRequest(MenuTab.History, false);
            OpenPanelRequest(MenuTab.Payment, false);
        }
        /// <summary>
        /// Handles the reply to leaving the room, only for the local player. On success it updates
        /// the coin amount and switches to the home state; on failure it shows the reason text.
        /// </summary>
        private void OnBackLobby(SICBOProto.SC_SUBS_ROOM_BACKLOBBY msg) {
            if (msg.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
                return;
            }
            if (msg.result) {
                // A jetton value at or below -999999999 is not written to the coin amount.
                if (msg.jetton > -999999999) {
                    LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(msg.jetton);
                }
                if (StateManager.GetLastStateName() == "CStateGame") {
                    StateManager.SwitchState("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = string.Empty;
                    // A numeric reason is shown as the localized text for that LocKeys value, for
                    // example "12" looks up key 12. Any other non-empty reason except "0" is shown
                    // as it is.
                    if (!string.IsNullOrEmpty(msg.reason) && msg.reason != "0") {
                        int backCode = 0;
                        if (int.TryParse(msg.reason, out backCode)) {
                            LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)backCode);
                        }
                        else {
                            LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = msg.reason;
                        }
                    }
                    UnityEngine.Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage + ":");
                }
            }
            else {
                ShowMessage(msg.reason);
            }
        }

        private void OnRowHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY msg) {
            if (msg.his == null) {
                return;
            }
            m_DataHishtorysScp.RefreshHistoryData(msg.his);
        }
        /// <summary>
        /// The reply is dropped when it belongs to a room other than the one entered, so a late
        /// answer from an earlier room cannot overwrite this one's record view.
        /// </summary>
        private void OnRecordHistory(SICBOProto.SC_SUBS_QUERY_HISTORY msg) {
            ClientProto.SC_CMD_ROOM_ENTER_body enteredRoom = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enteredRoom != null && RoomIdValue() != enteredRoom.roomid) {
                return;
            }

            SicboResultData _datas = new SicboResultData {
                SmallNumbers = msg.bigBallList.balls,
            };
            if (msg.bigBallList.evenLists != null) {
                _datas.HistoryBalls = msg.bigBallList.evenLists;
            }
            if (msg.bigBallList.bigLists != null) {
                _datas.RecentBalls = msg.bigBallList.bigLists;
            }

            m_DataRecordScp.RenderHistory(_datas);
        }
        /// <summary>
        /// Builds one row per history entry with the three dice and the period number; entries with
        /// no dice stay as zeros in their row.
        /// </summary>
        private void OnBallHistory(SICBOProto.SC_SUBS_QUERY_BALL_HISTORY msg) {
            if (msg == null || msg.his == null) {
                return;
            }
            SlotBetState _datas = new SlotBetState {
                SlotMatrix = new int[msg.his.Length, 3],
                SlotValues = new int[msg.his.Length],
                count = msg.his.Length
            };

            for (int i = 0; i < msg.his.Length; i++) {
                if (msg.his[i].ball != null) {
                    _datas.SlotMatrix[i, 0] = msg.his[i].ball[0];
                    _datas.SlotMatrix[i, 1] = msg.his[i].ball[1];
                    _datas.SlotMatrix[i, 2] = msg.his[i].ball[2];
                    _datas.SlotValues[i] = msg.his[i].periode;
                }
            }
            m_DataHishtoryScp.ShowHistory(_datas);
        }

        /// <summary>
        /// Shows the detail only when the reply has a bet list; the row was already selected by
        /// QueryHistoryDetailAlt.
        /// </summary>
        private void OnHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail msg) {
            if (msg.betLists == null) {
                return;
            }
            mHistoryDetail.ShowHistoryList(msg.betLists, msg.ball, msg.gameId);
        }
        /// <summary>
        /// Opens the leave dialog, whose confirm button runs LeaveRoom.
        /// </summary>
        internal void ShowLeaveBox() {
            mBoxInfoScp.ShowDialog(LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_BOX_CONTENT_LEAVE), new UIGame13Box.ConfirmCallback(LeaveRoom), UIGame13Box.ButtonLayout.Button_Ok_Close);
        }

        /// <summary>
        /// Escape toggles the leave dialog: it hides the dialog when visible, otherwise it opens
        /// it.
        /// </summary>
        private void Update() {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                if (mBoxInfoScp.IsVisible()) {
                    mBoxInfoScp.HideDialog();
                }
                else {
                    mBoxInfoScp.ShowDialog(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_BOX_CONTENT_LEAVE), new UIGame13Box.ConfirmCallback(LeaveRoom), UIGame13Box.ButtonLayout.Button_Ok_Close);
                }
            }

            // Away from Windows, a tilt of 0.8 or more on the x axis, read while mWhirlMgScp
            // reports VerticalScreen, closes the floating box and the data panels. The same tilt
            // on the y axis, read while it reports HorizontalScreen, opens the history panel
            // instead.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor) {
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f) {
                    if (mWhirlMgScp.GetScreenStatus(DeviceOrientation.VerticalScreen)) {
                        if (m_FloatingBox) {
                            m_FloatingBox.Close();
                        }
                        LMMonoSingleton<GameManager>.GetInstance().ShowUpdateOrientationTips(false);
                        m_DataHishtoryScp.HideAndUnbind();
                        m_DataHishtorysScp.HideAndUnbindButtons();
                        mTableButtonsScp.HighlightPanelButtonNow(MenuTab.CloseAll);
                    }
                }
                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f) {
                    if (mWhirlMgScp.GetScreenStatus(DeviceOrientation.HorizontalScreen)) {
                        if (m_FloatingBox) {
                            m_FloatingBox.Close();
                        }
                        LMMonoSingleton<GameManager>.GetInstance().ShowUpdateOrientationTips(true);
                        ShowHistoryPanel();
                    }
                }
            }
        }
        /// <summary>
        /// Marks the chosen row at once and asks for its details with subcommand 15; the reply is
        /// shown by OnHistoryDetail.
        /// </summary>
        internal void QueryHistoryDetailAlt(int recordId, string player, int recordUid) {
            mHistoryDetail.ShowItem(recordId, player);
            PRISALIXProto.CS_SUBS_QUERY_HISTORY_Detail _query = new PRISALIXProto.CS_SUBS_QUERY_HISTORY_Detail {
                historyUniqueId = recordUid
            };
            string _s = UnityEngine.JsonUtility.ToJson(_query);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 15, _s);
        }

        private void ShowHistoryPanel() {
            m_DataHishtorysScp.HideAndUnbindButtons();
            m_DataHishtoryScp.OpenPanel(false);
            mTableButtonsScp.HighlightPanelButtonNow(MenuTab.History);
        }

        /// <summary>
        /// The rule panel toggles on its own and leaves the tab highlight unchanged. Each data tab
        /// opens its panel and hides the other two, and any other tab hides all data panels only on
        /// a vertical screen but always hides the rules. The return value is what the opened panel
        /// reports, and it is false for the default case.
        /// </summary>
        internal bool CanOpenPanel(MenuTab tab) {
            bool isOpen = false;
            bool isVertical = mWhirlMgScp.GetScreenStatus() == DeviceOrientation.VerticalScreen;
            if (tab == MenuTab.Rule) {
                isOpen = m_DataRuleScp.ToggleRulePanel(isVertical);
            }
            else {
                switch (tab) {
                    case MenuTab.History:
                        isOpen = m_DataHishtoryScp.OpenPanel(isVertical);
                        m_DataRecordScp.UnbindAndDeactivate();
                        m_DataHishtorysScp.HideAndUnbindButtons();
                        break;
                    case MenuTab.Record:
                        isOpen = m_DataRecordScp.TryOpen(isVertical);
                        m_DataHishtoryScp.HideAndUnbind();
                        m_DataHishtorysScp.HideAndUnbindButtons();
                        break;
                    case MenuTab.Payment:
                        isOpen = m_DataHishtorysScp.OpenPaymentPanel(isVertical);
                        m_DataHishtoryScp.HideAndUnbind();
                        m_DataRecordScp.UnbindAndDeactivate();
                        break;
                    default:
                        if (isVertical) {
                            m_DataHishtoryScp.HideAndUnbind();
                            m_DataRecordScp.UnbindAndDeactivate();
                            m_DataHishtorysScp.HideAndUnbindButtons();
                        }
                        m_DataRuleScp.ClearListenersAndHide();
                        break;
                }
                mTableButtonsScp.HighlightPanelButtonNow(tab);
            }
            return isOpen;
        }

        /// <summary>
        /// With needCheck false the panel state is left unchanged and only the data query is sent:
        /// 16 for History, 13 for Record, 14 for Payment. Rule and other tabs send nothing.
        /// </summary>
        internal void OpenPanelRequest(MenuTab tab, bool needCheck = true) {
            if (needCheck && !CanOpenPanel(tab)) {
                return;
            }
            if (tab == MenuTab.History) {
                SICBOProto.SC_SUBS_QUERY_BALL_HISTORY _query = new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY();
                string _s = UnityEngine.JsonUtility.ToJson(_query);
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 16, _s);
            }
            else if (tab == MenuTab.Record) {
                SICBOProto.SC_SUBS_QUERY_HISTORY _query = new SICBOProto.SC_SUBS_QUERY_HISTORY();
                string _s = UnityEngine.JsonUtility.ToJson(_query);
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 13, _s);
            }
            if (tab == MenuTab.Payment) {
                SICBOProto.SC_SUBS_QUERY_ROW_HISTORY _query = new SICBOProto.SC_SUBS_QUERY_ROW_HISTORY();
                string _s = UnityEngine.JsonUtility.ToJson(_query);
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 14, _s);
            }
        }

        internal DeviceOrientation GetScreenOrientationAlt() {
            return mWhirlMgScp.GetScreenStatus();
        }

        /// <summary>
        /// Zero or negative chip values are ignored, so the previous chip size stays.
        /// </summary>
        internal void TrySetOneChip(long chip) {
            if (chip > 0) {
                UnityEngine.Debug.LogError("setOneChipS:" + chip);
                SetOneChip(chip);
            }
        }

        /// <summary>
        /// Records the game id for the lobby, opens the network tips page and sends the raw
        /// back-to-lobby command 32.
        /// </summary>
        private void LeaveRoom() {
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_NumbergamePage);
            LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(GetGameId());
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            string _s = UnityEngine.JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY {
                cmd = 32
            });
            SocketManager.SendRaw(_s, false);
        }
        internal void CloseFloatingBox() {
            if (m_FloatingBox) {
                m_FloatingBox.Close();
            }
        }

        internal void PlaceBetOnNumber(int index) {
            // Refuses the chip when the balance before pending chips, minus the pending chips and
            // this chip, would drop below zero.
            if (CurPlayerInfo.jetton - PendingBet2() - OneChip2() < 0) {
                // Example: a base of 5000 with 4950 pending and a 100 chip gives -50, so this
                // message is shown and no bet is sent.
                ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_CHIPS_NOTENOUGT));
                return;
            }
            OddsType oddType = OddsType.enOdds_1In6;
            int index2 = GetBetType(out oddType, index);

            UnityEngine.Debug.LogFormat("bet type is : {0}, bet start is {1}.", oddType.ToString(), index2);

            // Unconfirmed and confirmed chips on this area plus the new chip must stay within the
            // limits of the area's OddsType. For example, with limits 100–2000 and 1950 already
            // there, a 100 chip makes 2050 and is refused.
            long total = 0;
            if (mUnConfirmNumberDic.ContainsKey(index)) {
                total += mUnConfirmNumberDic[index];
            }

            if (mConfirmBeNumberDic.ContainsKey(index)) {
                total += mConfirmBeNumberDic[index];
            }
            total = OneChip2() + total;

            if (GetMinBetLimits()[(int)oddType] > total || total > GetMaxBetLimits()[(int)oddType]) {
                ShowBetLimitError(index);
                return;
            }

            SICBOProto.CS_SUBS_SEND_BET _sendBets = new SICBOProto.CS_SUBS_SEND_BET();
            _sendBets.betType = oddType;
            _sendBets.betStart = index2;
            _sendBets.betCount = OneChip2();
            string _s = UnityEngine.JsonUtility.ToJson(_sendBets);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 1, _s);
        }
        /// <summary>
        /// A confirmation is sent only when the last limit check passed; otherwise the min and max
        /// of the offending OddsType are shown.
        /// </summary>
        internal void ConfirmBetAlt() {
            if (GetConfirmErrorIndex() == -1) {
                SICBOProto.SC_SUBS_SEND_BET_CONFIRM _confirm = new SICBOProto.SC_SUBS_SEND_BET_CONFIRM();
                string _s = UnityEngine.JsonUtility.ToJson(_confirm);
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 2, _s);
            }
            else {
                string mesage = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_PROMPT_CONFIRM_ERROR);
                mesage = string.Format(mesage, BetUiHelper.FormatAmount(GetMinBetLimits()[GetConfirmErrorIndex()]), BetUiHelper.FormatAmount(GetMaxBetLimits()[GetConfirmErrorIndex()]));
                ShowMessage(mesage);
            }
        }

        /// <summary>
        /// Highlights each winning area from BuildWinBetIndexes in order and records it in
        /// mWinGameBetLst, yielding between items with a delay of biaozhi seconds. It clears
        /// ShanshuoCor when it finishes, including when the dice were out of range.
        /// </summary>
        IEnumerator FlashWinAreas(int[] singleNumber) {
            int[] leftIndexs = BuildWinBetIndexes(singleNumber);
            if (leftIndexs == null) {
                yield return null;
            }
            else {
                float biaozhi = 0;

                for (int j = 0; j < leftIndexs.Length; j++) {
                    mTableChipsScp.HighlightChip(leftIndexs[j]);
                    mWinGameBetLst.Add(leftIndexs[j]);
                    yield return new WaitForSeconds(biaozhi);
                }
            }
            ShanshuoCor = null;
        }
        /// <summary>
        /// Sizes the child named "image_underline" to the text's preferred width and a height of 1;
        /// a missing child or any other exception is logged rather than thrown.
        /// </summary>
        internal void AddUnderline(UnityEngine.UI.Text mTextSpt) {
            try {
                float mTextLen = mTextSpt.preferredWidth;
                RectTransform mUnderLine = mTextSpt.transform.Find("image_underline") as RectTransform;
                mUnderLine.sizeDelta = new UnityEngine.Vector2(mTextLen, 1);
            }
            catch (Exception ex) {
                Debug.LogError("add underline error.\n" + ex.Message);
            }
        }
        /// <summary>
        /// The instance is published in Awake so that other scripts can reach it during their
        /// Start.
        /// </summary>
        private void Awake() {
            _instances = this;
        }
        private void Start() {
            EnterGameScene();
        }

        /// <summary>
        /// Removes both event listeners when the notifier still exists, without creating it during
        /// shutdown, then drops the references this component holds.
        /// </summary>
        private void OnDestroy() {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate()) {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, new GlobalEventHandler(OnSubscribeMessage));
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, new GlobalEventHandler(OnRoomEnter));
            }
            _instances = null;
            mTextInfoScp = null;
            m_DataHishtoryScp = null;
            m_DataRuleScp = null;
            mWhirlMgScp = null;
            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;
            CurPlayerInfo = null;
            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            CurTenWinType = null;
            mWinGameBetLst = null;
            ShanshuoCor = null;
            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_DataHishtorysScp = null;
            m_LiveStreamScp = null;
        }

        /// <summary>
        /// For each pending area, the display falls back to the local confirmed amount or to zero.
        /// The pending sum is then taken off the total (clamped at 0), pending is emptied, the
        /// shown balance goes back to the base and the limit error is cleared.
        /// </summary>
        private void ClearUnconfirmedBets() {
            foreach (var item in mUnConfirmNumberDic) {
                if (mConfirmBeNumberDic.ContainsKey(item.Key)) {
                    mTableChipsScp.SetBetAmounts(item.Key, -1, 0, mConfirmBeNumberDic[item.Key], false);
                }
                else {
                    mTableChipsScp.SetBetAmounts(item.Key, 0, 0, 0, false);
                }
            }
            SetTotalBet(TotalBet2() - PendingBet2());
            SetTotalBet(TotalBet2() < 0 ? 0 : TotalBet2());
            mUnConfirmNumberDic.Clear();
            SetPendingBet(0);
            SetPlayerJetton(CurPlayerInfo.jetton);
            SetConfirmErrorIndex(-1);
        }
        /// <summary>
        /// Stops the highlight coroutine and zeroes every area that any of the three dictionaries
        /// touched, then empties them and resets all bet sums and the error index for a new round.
        /// </summary>
        private void ResetTable() {
            if (ShanshuoCor != null) {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            mTableChipsScp.ClearBetDisplays();
            foreach (var item in mUnConfirmNumberDic) {
                mTableChipsScp.SetBetAmounts(item.Key, 0, 0, 0, false);
                mConfirmBeNumberDic.Remove(item.Key);
            }
            foreach (var item in mConfirmBeNumberDic) {
                mTableChipsScp.SetBetAmounts(item.Key, 0, 0, 0, false);
            }
            foreach (var item in mTotalCofmNumberDIc) {
                mTableChipsScp.SetBetAmounts(item.Key, 0, 0, 0, false);
            }
            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetLst.Clear();
            SetPendingBet(0);
            SetConfirmedBet(0);
            SetTotalBet(0);
            SetConfirmErrorIndex(-1);
        }

        /// <summary>
        /// 累加投注筹码在总投注筹码上
        /// </summary>
        private void AddTotalConfirmed(SICBOProto.oneBet bet) {
            // Adds a bet to the table-wide total for its area and shows the new total. An
            // unrecognised bet is stored under area -1.
            int mAreaIndex = GetAreaIndex(bet.betType, bet.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(mAreaIndex)) {
                mTotalCofmNumberDIc[mAreaIndex] += bet.betCount;
            }
            else {
                mTotalCofmNumberDIc.Add(mAreaIndex, bet.betCount);
            }
            mTableChipsScp.SetBetAmounts(mAreaIndex, mTotalCofmNumberDIc[mAreaIndex], -1, -1, false);
        }
        private void AddPlayerBet(bool mPlayerIsLocal, SICBOProto.oneBet bet) {
            // Local bets go to the pending dictionary and other bets to the confirmed one, which
            // also updates the table-wide totals. The limit check then covers pending plus
            // confirmed on that area and sets mConfirmErrorIndex to the bet's OddsType ordinal, or
            // to -1 when the total is within range.
            Dictionary<int, long> mTotalOptionChipsNumDic = mPlayerIsLocal ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            int mAreaIndex = GetAreaIndex(bet.betType, bet.betStart);
            if (mAreaIndex != -1) {
                if (mTotalOptionChipsNumDic.ContainsKey(mAreaIndex)) {
                    mTotalOptionChipsNumDic[mAreaIndex] += bet.betCount;
                }
                else {
                    mTotalOptionChipsNumDic.Add(mAreaIndex, bet.betCount);
                }
            }

            if (!mPlayerIsLocal) {
                AddTotalConfirmed(bet);
            }
            bool isSureUnDo = true;
            SetConfirmErrorIndex((int)bet.betType);
            long total = 0;
            if (mUnConfirmNumberDic.ContainsKey(mAreaIndex)) {
                total += mUnConfirmNumberDic[mAreaIndex];
            }

            if (mConfirmBeNumberDic.ContainsKey(mAreaIndex)) {
                total += mConfirmBeNumberDic[mAreaIndex];
            }

            // Example: with limits 100–5000, a total of 50 keeps the error index at the bet's type
            // and flags the area, while 300 clears it.
            if (GetMinBetLimits()[(int)bet.betType] <= total && total <= GetMaxBetLimits()[(int)bet.betType]) {
                isSureUnDo = false;
                SetConfirmErrorIndex(-1);
            }

            if (mPlayerIsLocal) {
                mTableChipsScp.SetBetAmounts(mAreaIndex, -1, mUnConfirmNumberDic[mAreaIndex], -1, isSureUnDo);
            }
            else {
                mTableChipsScp.SetBetAmounts(mAreaIndex, mTotalCofmNumberDIc[mAreaIndex], -1, mConfirmBeNumberDic[mAreaIndex], false);
            }
        }

        /// <summary>
        /// Shows the floating box for an area with the min and max of its OddsType and the odds
        /// from the local odds table; the odds value is -1 when no table is set.
        /// </summary>
        internal void ShowFloatingBox(int index, bool mShowSpeical, bool mShowTenWin, Vector3 merTablePos) {
            if (m_FloatingBox) {
                long mMinBetNumber = 0;
                long mMaxBetNumber = 0;
                float mSpecialOdds = -1;
                OddsType oddType = OddsType.enOdds_1In6;
                GetBetType(out oddType, index);
                mMinBetNumber = GetMinBetLimits()[(int)oddType];
                mMaxBetNumber = GetMaxBetLimits()[(int)oddType];
                if (GetOddsTable() != null) {
                    mSpecialOdds = GetOddsTable()[(int)oddType];
                }

                m_FloatingBox.Show(merTablePos, mMinBetNumber, mMaxBetNumber, mSpecialOdds, mShowTenWin);
            }
        }

        private void SetPlayerJetton(long value) {
            mPlayerJetton = value;
        }
        internal long PlayerJetton2() {
            return mPlayerJetton;
        }

        private void SetTotalBet(long value) {
            mTotalBet = value;//当前投注额
        }
        internal long TotalBet2() {
            return mTotalBet;
        }

        private void SetOneChip(long value) {
            mOneChip = value;
        }
        internal long OneChip2() {
            return mOneChip;
        }

        private void SetConfirmedBet(long value) {
            mConfirmedBet = value;//玩家已经推注
        }
        internal long ConfirmedBet2() {
            return mConfirmedBet;
        }

        private void SetPendingBet(long value) {
            mPendingBet = value;//总投注
        }
        internal long PendingBet2() {
            return mPendingBet;
        }

        private void SetBlindMin(int value) {
            mBlindMin = value;
        }
        internal int BlindMin2() {
            return mBlindMin;
        }

        private void SetPendingResult(long value) {
            mPendingResult = value;
        }
        internal long GetPendingResultAlt() {
            return mPendingResult;
        }

        private void SetBlindShowLists(int[] value) {
            mBlindShowLists = value;
        }
        internal int[] GetBlindShowListsAlt() {
            return mBlindShowLists;
        }

        private void SetMaxBetLimits(int[] value) {
            mMaxBetLimits = value;
        }
        internal int[] GetMaxBetLimits() {
            return mMaxBetLimits;
        }

        private void SetMinBetLimits(int[] value) {
            mMinBetLimits = value;
        }
        internal int[] GetMinBetLimits() {
            return mMinBetLimits;
        }

        private void SetOddsTable(int[] value) {
            mOddsTable = value;
        }
        internal int[] GetOddsTable() {
            return mOddsTable;
        }

        private void SetConfirmErrorIndex(int value) {
            mConfirmErrorIndex = value;//投注index
        }
        internal int GetConfirmErrorIndex() {
            return mConfirmErrorIndex;
        }

        private void SetBlindMax(int value) {
            mBlindMax = value;
        }
        internal int BlindMax2() {
            return mBlindMax;
        }

        private void SetWinLose(long value) {
            mWinLose = value;
        }
        internal long GetWinLose() {
            return mWinLose;
        }

        private void SetGameId(string value) {
            mGameId = value;
        }
        internal string GetGameId() {
            return mGameId;
        }
        //台号
        private void SetRoomId(string value) {
            mRoomId = value;
        }
        internal string RoomIdValue() {
            return mRoomId;
        }
        //局号
        private void SetLogicSeq(int value) {
            mLogicSeq = value;
        }
        internal int GetLogicSeq() {
            return mLogicSeq;
        }
        private void SetGameUniqueId(string value) {
            mGameUniqueId = value;
        }
        internal string GetGameUniqueId() {
            return mGameUniqueId;
        }

        public SICBOProto.historyBallLists GetHistoryBallsAlt() {
            return mHistoryBalls;
        }

        /// <summary>
        /// Order matters: listeners are registered before InitRoom so that no reply is missed, and
        /// the ball-history query is sent after InitRoom because it needs the game id that InitRoom
        /// stores.
        /// </summary>
        internal void EnterGameScene() {
            mTableButtonsScp.InitInputChips();
            m_LiveStreamScp.GoOutRoom();
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_BG), false);
            ShowHistoryPanel();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventHandler(OnSubscribeMessage));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventHandler(OnRoomEnter));
            SetConfirmErrorIndex(-1);
            IsFirst = true;
            InitRoom();

            SICBOProto.SC_SUBS_QUERY_BALL_HISTORY _query = new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY();
            string _s = UnityEngine.JsonUtility.ToJson(_query);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 16, _s);

            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
            m_DataRecordScp.Init();
        }
        /// <summary>
        /// On a reconnect whose room data carries a non-zero logic sequence equal to the stored
        /// one, the local state is kept; in every other case the room is rebuilt with InitRoom.
        /// </summary>
        private void OnRoomEnter(int optype, object Data) {
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null) {
                return;
            }
            if (body.isReconnect == true) {  //断线重连
                ClientProto.FixRoomInfo fixRoomInfo = body.roomInfo;
                // JsonUtility fills only the fields that match the given type, so only
                // gameStatus.logicSeq is read from this parse.
                Poker7Proto.PveRoomPoker7Info pveRoomP7Info = UnityEngine.JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(fixRoomInfo.fixRoomPrivate);
                if (pveRoomP7Info.gameStatus.logicSeq != 0 && pveRoomP7Info.gameStatus.logicSeq == GetLogicSeq()) {
                    return;
                }
            }
            InitRoom();
        }
        /// <summary>
        /// Used when betting closes; it does the same work as ClearUnconfirmedBets.
        /// </summary>
        private void ClearPendingBets() {
            ClearUnconfirmedBets();
        }
    }
}
