/*
 * Drives one seat of a card table UI. It keeps the seated player's id, name, chair, room, turn
 * chip total, bet state, fold flag and playing flag, and shows the poker container, an invite
 * panel or a sit-down panel. Most display calls are routed by mMode to one of two seat views: the
 * game view in enPlayerMode_Game, the watch view in enPlayerMode_Watch. If the selected view is
 * unassigned, the call does nothing and getters return null or 0. The two views may be the same
 * component, which several methods test before acting on both. A typical sequence is
 * SetPlayerMode, then SetRoomMember or ApplyRoomMember to fill the seat, then AddBet calls that
 * accumulate chips, then HandleTurnEnd or ResetTurnWithChips to empty it; several public methods
 * share identical bodies, so a change to one usually belongs in its twin as well.
 */
namespace PointGame
{
    using ClientProto;
    using DG.Tweening;
    using DominoProto;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIPointPlayer : MonoBehaviour
    {
        /// <summary>
        /// Seat view used in enPlayerMode_Game. SetSeatInfo and ApplySeatInfo write history into it
        /// whatever the mode. It may reference the same component as mUIGame4PlayerPokerWatch.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerGame;
        /// <summary>
        /// Seat view used in enPlayerMode_Watch. HandleTurnEnd, ResetTurnWithChips and SetSeatInfo
        /// deactivate it.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        /// <summary>
        /// Container shown while a member occupies the seat, and hidden when the seat is empty or
        /// the turn ends.
        /// </summary>
        [SerializeField]
        private GameObject mPokerRootObj;
        /// <summary>
        /// Invite panel, shown for an empty seat in game mode.
        /// </summary>
        [SerializeField]
        private GameObject mInviteRootObj;
        /// <summary>
        /// Sit-down panel, shown for an empty seat in watch mode through ShowSitdownPanel.
        /// </summary>
        [SerializeField]
        private GameObject mSitdownRootObj;
        /// <summary>
        /// Both buttons get their click handlers in OnEnable and lose them in OnDisable.
        /// </summary>
        [SerializeField]
        private Button mInviteButton;
        [SerializeField]
        private Button mSitdownButton;
        [SerializeField]
        private UIPointTalk mTalk;
        [SerializeField]
        private UIPointPlayerChip mPlayerStartUpChip;
        /// <summary>
        /// Selects which seat view receives routed calls. A value other than the two checked modes
        /// makes routed calls do nothing.
        /// </summary>
        [SerializeField]
        private PlayerMode mMode;
        /// <summary>
        /// Room id handed to the take-coin page when the sit-down button is clicked; stored by
        /// SetRoomMember and ApplyRoomMember.
        /// </summary>
        private string mRoomID;

        /// <summary>
        /// Running chip total for the current turn. AddBet and ApplyBetChip add to it; SetTurnChip
        /// and SetTurnChipAmount overwrite it; ClearPlayerData, ClearTurnChip and
        /// ResetTurnChipCount zero it.
        /// </summary>
        private long mTurnAllChip;
        /// <summary>
        /// Last bet action, stored as the integer value of BetActionType. It is 0 after
        /// ClearBetState or ZeroBetState and is not touched by ClearPlayerData.
        /// </summary>
        private int mBetState;
        /// <summary>
        /// -1 until SetRoomMember or ApplyRoomMember assigns a chair; also passed to the take-coin
        /// page on sit-down.
        /// </summary>
        private int mChairID = -1;
        private string mID = string.Empty;
        private string mName = string.Empty;
        /// <summary>
        /// True while the player takes part in the round. HandleTurnEnd and ClearPlayerData reset
        /// it. The layout methods and UpdateChipView pass it to the views.
        /// </summary>
        [SerializeField]
        private bool mIsPlaying;

        /// <summary>
        /// Fold flag, read back by IsPlayerFolded and IsFoldedState. Seating a member in game mode
        /// resets it to false.
        /// </summary>
        [SerializeField]
        private bool isPlayerFold = false;
        /// <summary>
        /// Table capacity last used for layout; only 5 and 7 have layouts.
        /// </summary>
        private int mCurRoomCount = -1;
        /// <summary>
        /// Seat index last passed to a layout method; -1 means the seat's own serialized anchor is
        /// used.
        /// </summary>
        private int mCurPosition = -1;
        /// <summary>
        /// Anchors used when a layout call passes no position. A null anchor for the chosen
        /// capacity hides the whole seat.
        /// </summary>
        [SerializeField]
        private Transform playerFivePosition;
        [SerializeField]
        private Transform playerSevenPosition;

        private float PLAYER_MOVE_TIME = 0.5f;
        /// <summary>
        /// Handle of a move coroutine. ResetPlayerSeat and StopPlayerMove stop it when it is
        /// non-null.
        /// </summary>
        private Coroutine mPlayerMoveCor;

        /// <summary>
        /// True only when this GameObject itself is active and mIsPlaying is set. It uses
        /// activeSelf, so an inactive parent does not make this false. Same result as IsSeatActive.
        /// </summary>
        public bool IsActivePlaying()
        {
            bool result = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }
            return result;
        }

        public string GetPlayerName()
        {
            return mName;
        }

        /// <summary>
        /// Clears the choice state on the view of the current mode. Same as ResetGameDisplay.
        /// </summary>
        public void ResetPokerGame()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetChoice();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetChoice();
            }
        }

        /// <summary>
        /// Kills DOTween tweens by id, Move0 through Move6. DOTween.Kill by id stops every tween
        /// with that id, including ones started by other seats. Same as StopMoveTweens.
        /// </summary>
        public void KillMoveTweens()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Reference comparison of the two serialized views. It is false when both fields hold the
        /// same component, or when both are null. Same as IsWatchViewDifferent.
        /// </summary>
        public bool HasSeparateWatchView()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        public void ClearTurnChip()
        {
            mTurnAllChip = 0L;
        }

        public void DoNothing()
        {
        }

        /// <summary>
        /// Overwrites the turn total instead of adding to it, unlike AddBet, and writes the value
        /// to the error log. Same as SetTurnChipAmount.
        /// </summary>
        public void SetTurnChip(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Acts only for the main seat with an active game view, where it restarts the view's timer
        /// sync. Same as RefreshMainPlayerInfo.
        /// </summary>
        public void RefreshPlayerInfo()
        {
            if ((mUIGame4PlayerPokerGame != null) && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                if (this.IsMainPlayerSeat())
                {
                    mUIGame4PlayerPokerGame.SyncTimerStart();
                }
            }
        }

        public void SetTurnChipAmount(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Returns null when the mode's view is unassigned or the mode is neither game nor watch.
        /// Same as GetCardAnimation.
        /// </summary>
        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
            return null;
        }

        public void SetBetState(int state)
        {
            mBetState = state;
        }

        /// <summary>
        /// Passes the two values unchanged to the mode view's ShowBetInfo. Same as
        /// UpdateGameScores.
        /// </summary>
        public void UpdateGameAmounts(int first, int second)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowBetInfo(first, second);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBetInfo(first, second);
            }
        }

        /// <summary>
        /// The main seat is recognised only by GameObject name: the mode must be game and the name
        /// exactly "PlayerInfo_0 (0)". Renaming that object in the scene or prefab makes this false
        /// for every seat, which also changes RefreshPlayerInfo and NotifySelectedSeat. Same as
        /// IsLocalPlayerSeat.
        /// </summary>
        public bool IsMainPlayerSeat()
        {
            return ((mMode == PlayerMode.enPlayerMode_Game) && (base.gameObject.name == "PlayerInfo_0 (0)"));
        }

        /// <summary>
        /// Marks the view's turn chips with SetTurnAllChip(true), then sets the fold flag. When the
        /// mode's view is missing, the flag is left unchanged. Same as FoldPlayerSilently.
        /// </summary>
        public void FoldPlayer()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetTurnAllChip(true);
                    SetPlayerFold(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetTurnAllChip(true);
                SetPlayerFold(true);
            }
        }

        /// <summary>
        /// Shows a history record. It always activates the game view and hides the watch view,
        /// whatever mMode is. info.bIsSet chooses between the poker container with the record
        /// filled in and the invite panel with the history cleared. Same as ApplySeatInfo.
        /// </summary>
        public void SetSeatInfo(hisMemberInfo info, bool flag, bool show = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.InitHistoryInfo(info, flag, show);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.ClearHistoryInfo();
            }
        }

        /// <summary>
        /// Returns the locally accumulated total; GetChipTurnAmount asks the view instead.
        /// </summary>
        public long GetTurnAllChip()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// 设置游戏模式
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="active"></param>
        public void SetPlayerMode(PlayerMode mode, bool active)
        {
            // Clearing first keeps id, name, turn total and playing flag from carrying over into
            // the new mode. Deactivating the GameObject here triggers OnDisable, which removes the
            // button listeners until the seat is enabled again.
            ClearPlayerData();
            mMode = mode;
            base.gameObject.SetActive(active);
        }

        public void ResetTurnChipCount()
        {
            mTurnAllChip = 0L;
        }

        public int GetChairIndex()
        {
            return mChairID;
        }

        public void PrepareChipBet(UIPointPlayerChip.ChipAddCallback callback, bool flag = false)
        {
        }

        /// <summary>
        /// Starts the card-use state on the mode's view. Same as RefreshCardView.
        /// </summary>
        public void PlayPokerTurn()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.BeginUsePoker();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.BeginUsePoker();
            }
        }

        /// <summary>
        /// Plays the click sound and writes a log line; nothing else happens on invite.
        /// </summary>
        private void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        public string GetPlayerId()
        {
            return mID;
        }

        private void Start()
        {
        }

        /// <summary>
        /// Ends the seat's turn, and the order matters. Panels are switched first (invite in game
        /// mode, sit-down in watch mode) and both poker roots are hidden. ClearPlayerData then
        /// zeroes the chip total and playing flag, poker objects are reallocated, and the watch
        /// view is hidden last. turnChip is only logged. Same as ResetTurnWithChips.
        /// </summary>
        public void HandleTurnEnd(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    this.ShowSitdownPanel();
                }
            }
            RefreshGameViews();

            ClearPlayerData();
            Debug.LogError("iTurnJetton:" + turnChip);
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AllocPokerObj();
            }
            // AllocPokerObj runs on the game view only when it is a different object from the
            // watch view, so a shared view is reallocated once.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.AllocPokerObj();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                // Hidden only after its poker objects were reallocated just above.
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Swaps between the invite and sit-down panels, but only away from the panel currently
        /// shown. Example: showSitdown true with the invite panel inactive changes nothing. With it
        /// active, invite hides and ShowSitdownPanel runs. Same as ToggleSitdownPanel.
        /// </summary>
        public void ToggleInviteSitdown(bool showSitdown)
        {
            if (showSitdown)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitdownPanel();
                    }
                }
            }
            else if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
            {
                mSitdownRootObj.gameObject.SetActive(false);
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// An active game view is preferred and is told whether this is the main seat. Otherwise an
        /// active watch view is told false. With neither active, nothing happens. Same as
        /// NotifyActiveSeat.
        /// </summary>
        internal void NotifySelectedSeat(int seat)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
                mUIGame4PlayerPokerGame.PlayerFireEmo(this.IsMainPlayerSeat(), seat);
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                mUIGame4PlayerPokerWatch.PlayerFireEmo(false, seat);
        }

        /// <summary>
        /// Pairs with OnEnable so each enable leaves exactly one listener per button. Without this
        /// removal, repeated enabling would stack handlers and one click would run them several
        /// times.
        /// </summary>
        private void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Passes the player and values to the mode view's PlayerCompareCards. Same as
        /// ApplyCompareResult.
        /// </summary>
        public void ShowCompareResult(CmpPlayer player, int[] values)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayerCompareCards(player, values);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayerCompareCards(player, values);
            }
        }

        public void ApplyCompareResult(CmpPlayer player, int[] values)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayerCompareCards(player, values);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayerCompareCards(player, values);
            }
        }

        public void SetBetStateValue(int state)
        {
            mBetState = state;
        }

        public bool IsLocalPlayerSeat()
        {
            return ((mMode == PlayerMode.enPlayerMode_Game) && (base.gameObject.name == "PlayerInfo_0 (0)"));
        }

        /// <summary>
        /// Same as ZeroBetState.
        /// </summary>
        public void ClearBetState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// Sends the cards of the mode's current animation, if there is one. BeginCardAnimation and
        /// StartCardAnimation clear its moves instead. Same as CompleteCardAnimation.
        /// </summary>
        public void FinishCardAnimation()
        {
            UIPointSendCardAnimation animation = GetCardAnimation();
            if (animation != null)
            {
                animation.SendCards();
            }
        }

        /// <summary>
        /// Places the seat for a table size; roomCount -1 takes RootForPointGame's
        /// MaxTableCapacity. For 5 or 7 seats, position -1 uses this seat's own serialized anchor,
        /// and any other position uses the root's anchor at that index. A missing anchor hides the
        /// seat. Any other capacity only logs an error and leaves the position as it was. Same as
        /// LayoutWithSeat.
        /// </summary>
        public void LayoutByRoomCount(int position = -1, int roomCount = -1)
        {
            if (roomCount == -1)
            {
                mCurRoomCount = RootForPointGame.Instance().MaxTableCapacity;
            }
            else
            {
                mCurRoomCount = roomCount;
            }
            mCurPosition = position;
            // Example: roomCount -1 with MaxTableCapacity 7 and position 2 moves the seat to
            // GetSevenPlayerRoot(2). Position -1 would use playerSevenPosition instead.
            switch (mCurRoomCount)
            {
                case 5:
                    if (this.playerFivePosition == null)
                    {
                        base.gameObject.SetActive(false);
                    }
                    else
                    {
                        base.transform.position = ((position == -1) ? playerFivePosition.position : RootForPointGame.Instance().GetFivePlayerRoot(position).transform.position);
                    }
                    break;

                case 7:
                    if (this.playerSevenPosition == null)
                    {
                        base.gameObject.SetActive(false);
                    }
                    else
                    {
                        base.transform.position = ((position == -1) ? playerSevenPosition.position : RootForPointGame.Instance().GetSevenPlayerRoot(position).transform.position);
                    }
                    break;

                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            // The views hear about the capacity only when the seat uses its own anchor.
            // mCurRoomCount is passed even when it was neither 5 nor 7.
            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ChangePostion(mCurRoomCount,mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ChangePostion(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void LayoutWithSeat(int position = -1, int roomCount = -1)
        {
            if (roomCount == -1)
            {
                mCurRoomCount = RootForPointGame.Instance().MaxTableCapacity;
            }
            else
            {
                mCurRoomCount = roomCount;
            }
            mCurPosition = position;
            switch (mCurRoomCount)
            {
                case 5:
                    if (this.playerFivePosition == null)
                    {
                        base.gameObject.SetActive(false);
                    }
                    else
                    {
                        base.transform.position = ((position == -1) ? playerFivePosition.position : RootForPointGame.Instance().GetFivePlayerRoot(position).transform.position);
                    }
                    break;

                case 7:
                    if (this.playerSevenPosition == null)
                    {
                        base.gameObject.SetActive(false);
                    }
                    else
                    {
                        base.transform.position = ((position == -1) ? playerSevenPosition.position : RootForPointGame.Instance().GetSevenPlayerRoot(position).transform.position);
                    }
                    break;

                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ChangePostion(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ChangePostion(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Forwards to QueueChipBet only when some chips were bet this turn; a zero total skips the
        /// call. Same as PlaceChipBetIfAny.
        /// </summary>
        public void PlaceChipBet(UIPointPlayerChip.ChipAddCallback callback)
        {
            if (mTurnAllChip != 0L)
            {
                this.QueueChipBet(callback,true);
            }
        }

        public void StartCardAnimation()
        {
            UIPointSendCardAnimation animation = GetCardAnimation();
            if (animation != null)
            {
                animation.ClearMoves();
            }
        }

        /// <summary>
        /// Same steps and order as HandleTurnEnd.
        /// </summary>
        public void ResetTurnWithChips(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    this.ShowSitdownPanel();
                }
            }
            RefreshGameViews();
            ClearPlayerData();
            Debug.LogError("iTurnJetton:" + turnChip);
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AllocPokerObj();
            }
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.AllocPokerObj();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        public void PlaceChipBetIfAny(UIPointPlayerChip.ChipAddCallback callback)
        {
            if (mTurnAllChip != 0L)
            {
                this.QueueChipBet(callback,true);
            }
        }

        public void UpdateGameScores(int first, int second)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowBetInfo(first, second);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBetInfo(first, second);
            }
        }

        public void BeginCardAnimation()
        {
            UIPointSendCardAnimation animation = GetCardAnimation();
            if (animation != null)
            {
                animation.ClearMoves();
            }
        }

        public void OnTurnDataReceived(long first, long second, long third)
        {
        }

        /// <summary>
        /// Sit-down flow. The room's fixRoomPrivate JSON is read into FixRoomTexasInfo. A coin
        /// balance below minGold shows a tip and returns before any sound, page or seat-number
        /// change; example: 500 coins with minGold 1000 only shows the tip. Otherwise the take-coin
        /// page opens with the balance, min and max gold, game id, room id and this chair.
        /// </summary>
        private void OnSitdownClick()
        {
            SC_CMD_ROOM_ENTER_body roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            DominoProto.FixRoomTexasInfo info2 = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin < info2.minGold)
            {
                RootForPointGame.Instance().ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
            // OpenPage may return null or a page without UITakeCoinPage. Either case skips
            // ShowTakeCoinInfo but still records the seat number below.
            GameObject uI = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
            if (uI != null)
            {
                UITakeCoinPage component = uI.GetComponent<UITakeCoinPage>();
                if (component != null)
                {
                    component.ShowTakeCoinInfo(coin, info2.minGold, info2.maxGold, roomInfo.gameid, mRoomID, 1, mChairID, true, 0L);
                }
            }
            // The seat number comes from the GameObject name: split on spaces, take the second
            // part and strip the parentheses. Example: "PlayerInfo_3 (3)" gives "(3)", then 3. A
            // name without a space makes index [1] throw. A non-numeric part makes TryParse return
            // false and, through the out argument, set mCurSitNum to 0.
            if (int.TryParse(base.gameObject.name.Split(new char[] { ' ' })[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.Instance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.Instance().mCurSitNum);
            }
        }

        /// <summary>
        /// Hides the poker root on both views whatever the mode. Same as RefreshGameViews.
        /// </summary>
        public void RefreshAllViews()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePokerRoot();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePokerRoot();
            }
        }

        /// <summary>
        /// Toggles card visibility on the mode's view. Same as SetGameSelected.
        /// </summary>
        public void SetGameTurnVisible(bool visible)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerVisible(visible);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPokerVisible(visible);
            }
        }

        public void QueueChipBet(UIPointPlayerChip.ChipAddCallback callback, bool flag = false)
        {
        }


        /// <summary>
        /// Same as ResetPokerGame.
        /// </summary>
        public void ResetGameDisplay()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetChoice();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetChoice();
            }
        }

        /// <summary>
        /// Sets the fold flag without touching the view's chips, but only when the view for the
        /// current mode is assigned. Same as SetFoldedState.
        /// </summary>
        public void ApplyFoldState()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    SetPlayerFold(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                SetPlayerFold(true);
            }
        }

        public long GetTotalTurnChip()
        {
            return mTurnAllChip;
        }

        public void NoopPlayerReset()
        {
        }

        /// <summary>
        /// Same value as GetPlayerId.
        /// </summary>
        public string GetPlayerUid()
        {
            return mID;
        }

        public void SetFoldedState()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    SetPlayerFold(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                SetPlayerFold(true);
            }
        }

        /// <summary>
        /// Shows the sit-down panel and compares the coin balance with twice RootForPointGame's
        /// GetSmallBlind2. Both branches enable mSitdownButton, so the button ends up enabled for
        /// any balance. Same as ShowSitdownPanel.
        /// </summary>
        public void ShowSitdownButton()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin < (RootForPointGame.Instance().GetSmallBlind2() * 2))
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Used by the card-animation methods, which check the result for null before use.
        /// </summary>
        public UIPointSendCardAnimation GetCardAnimation()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
            return null;
        }

        public void OnIdleUpdate()
        {
        }

        public void FoldPlayerSilently()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetTurnAllChip(true);
                    SetPlayerFold(true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetTurnAllChip(true);
                SetPlayerFold(true);
            }
        }

        /// <summary>
        /// Reads the flag written by SetPlayerFold or SetPlayerFoldState.
        /// </summary>
        public bool IsPlayerFolded()
        {
            return isPlayerFold;
        }

        /// <summary>
        /// Passes the pot comparison result to the mode view's SetPokerCard. Same as
        /// DisplayPotResult.
        /// </summary>
        public void ShowPotResult(PotCmpRes result)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerCard(result);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPokerCard(result);
            }
        }

        public void RefreshMainPlayerInfo()
        {
            if ((mUIGame4PlayerPokerGame != null) && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                if (this.IsMainPlayerSeat())
                {
                    mUIGame4PlayerPokerGame.SyncTimerStart();
                }
            }
        }

        /// <summary>
        /// Returns what the mode view's GetFokenNumParent gives, or null when no view applies. Same
        /// as GetSeatPosition.
        /// </summary>
        public Transform GetSeatTransform()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetFokenNumParent();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetFokenNumParent();
            }
            return null;
        }

        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Calls SetSignalUsePoker on both views whatever the mode; a shared view receives it
        /// twice. Same as ClearGameViews.
        /// </summary>
        public void ResetGameViews()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetSignalUsePoker();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetSignalUsePoker();
            }
        }

        /// <summary>
        /// Same as SetPlayerMode, including clearing player data before switching.
        /// </summary>
        public void SetModeAndActive(PlayerMode mode, bool active)
        {
            ClearPlayerData();
            mMode = mode;
            base.gameObject.SetActive(active);
        }

        internal void NotifyActiveSeat(int seat)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
                mUIGame4PlayerPokerGame.PlayerFireEmo(this.IsMainPlayerSeat(), seat);
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                mUIGame4PlayerPokerWatch.PlayerFireEmo(false, seat);
        }

        public void DisplayPotResult(PotCmpRes result)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerCard(result);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPokerCard(result);
            }
        }

        public void SetPlayerFoldState(bool fold)
        {
            isPlayerFold = fold;
        }

        public void ShowSitdownPanel()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin < (RootForPointGame.Instance().GetSmallBlind2() * 2))
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        public void SetPlaying(bool playing)
        {
            mIsPlaying = playing;
        }

        /// <summary>
        /// Forwards to the talk bubble component. Same as ShowTalkBubble.
        /// </summary>
        public void ShowTalkMessage(bool flag, string text, Sprite[] sprites)
        {
            mTalk.ShowTalkBubble(flag, text, sprites);
        }

        public void OnTurnResultReceived(long first, long second, long third)
        {
        }

        public void ClearGameViews()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetSignalUsePoker();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetSignalUsePoker();
            }
        }

        /// <summary>
        /// Same steps as ResetPlayerSeat: reallocates poker objects (once if both views are the
        /// same object), stops the stored move coroutine if there is one, then hides both poker
        /// roots.
        /// </summary>
        public void StopPlayerMove()
        {
            this.NoopPlayerReset();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.AllocPokerObj();
            }
            if ((mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame) && (mUIGame4PlayerPokerWatch != null))
            {
                mUIGame4PlayerPokerWatch.AllocPokerObj();
            }
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            this.RefreshGameViews();
        }

        public int GetSeatIndex()
        {
            return mChairID;
        }

        public void ClearPlayerSlot()
        {
        }

        public bool CanPlayerAct()
        {
            return false;
        }

        public string GetPlayerNickname()
        {
            return mName;
        }

        public void SetPlayingFlag(bool playing)
        {
            mIsPlaying = playing;
        }

        /// <summary>
        /// Fills or empties the seat. chairId and roomId are stored, and ResetPlayerSeat runs
        /// before the new member is drawn. Same as ApplyRoomMember.
        /// </summary>
        public void SetRoomMember(RoomMember member, int chairId, string roomId)
        {
            mChairID = chairId;
            mRoomID = roomId;
            ResetPlayerSeat();
            if (member != null)
            {
                mID = member.id;
                mName = member.name;
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                // Only the current mode's view is activated and initialised with the member, and
                // the other is hidden, so both never show at once.
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.InitPokerInfo(member);
                        // A new member in game mode starts unfolded. In watch mode the fold flag
                        // is left as it was.
                        SetPlayerFold(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.InitPokerInfo(member);
                    }
                }
            }
            else
            {
                // Null member: both views are hidden, game mode offers the invite panel and watch
                // mode the sit-down panel. mID and mName are not changed on this path.
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        ShowSitdownPanel();
                    }
                }
            }
        }

        public void ShowTalkBubble(bool flag, string text, Sprite[] sprites)
        {
            mTalk.ShowTalkBubble(flag, text, sprites);
        }

        public Transform GetSeatPosition()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetFokenNumParent();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetFokenNumParent();
            }
            return null;
        }

        /// <summary>
        /// Same as KillMoveTweens.
        /// </summary>
        public void StopMoveTweens()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Same as SetGameTurnVisible.
        /// </summary>
        public void SetGameSelected(bool selected)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerVisible(selected);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPokerVisible(selected);
            }
        }

        /// <summary>
        /// Reads the mode view's total through GetTrunAllChip instead of mTurnAllChip, and returns
        /// 0 when no view applies. Same as GetTurnChipCount.
        /// </summary>
        public long GetChipTurnAmount()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetTrunAllChip();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetTrunAllChip();
            }
            return 0L;
        }

        public void RefreshCardView()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.BeginUsePoker();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.BeginUsePoker();
            }
        }

        public bool IsPlayingNow()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// Same as ToggleInviteSitdown.
        /// </summary>
        public void ToggleSitdownPanel(bool showSitdown)
        {
            if (showSitdown)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitdownPanel();
                    }
                }
            }
            else if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
            {
                mSitdownRootObj.gameObject.SetActive(false);
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

        public bool IsWatchViewDifferent()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handlers are added here and removed in OnDisable, so they are live only while the seat
        /// is enabled.
        /// </summary>
        private void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Drops the references to serialized objects and the coroutine handle when the seat is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Adds chip to the turn total, stores the action as the bet state, and sends the new total
        /// to the mode's view. Example: after ClearPlayerData the total is 0, and AddBet with 100
        /// then 200 passes 100 and then 300 to SetIsPlaying. Total and state change even when no
        /// view is assigned. Same as ApplyBetChip.
        /// </summary>
        public void AddBet(BetActionType action, long chip, bool flag = false)
        {
            mTurnAllChip += chip;
            mBetState = (int)action;
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetIsPlaying(action, mTurnAllChip, flag);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetIsPlaying(action, mTurnAllChip, flag);
            }
        }

        public int ReadBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Shows the message only in game mode and only when the game view is a separate object
        /// from the watch view; otherwise nothing is shown. Same as ShowFloatingMessage.
        /// </summary>
        public void ShowFloatingText(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowMessage(text, duration);
            }
        }

        /// <summary>
        /// Resets id, name, turn total and playing flag. Chair, room, bet state and fold flag are
        /// kept.
        /// </summary>
        private void ClearPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0L;
            mIsPlaying = false;
        }

        public void ZeroBetState()
        {
            mBetState = 0;
        }

        public bool IsFoldedState()
        {
            return isPlayerFold;
        }

        /// <summary>
        /// Passes chip with true to the mode view's SetBetState; mTurnAllChip is not changed. Same
        /// as ShowChipTotal.
        /// </summary>
        public void ShowChipAmount(long chip)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBetState(chip, true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetBetState(chip, true);
            }
        }

        /// <summary>
        /// With show true, moves the mode view's number display to target and returns the tween
        /// from ChangeFokenNumParent. With show false, resets both views and returns null. It also
        /// returns null when no view applies, so callers must accept null. Same as ToggleSeatTween.
        /// </summary>
        public Tween MoveSeatTween(bool show, Transform target, bool flag = false)
        {
            if (show)
            {
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ChangeFokenNumParent(true, target, flag);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ChangeFokenNumParent(true, target, flag);
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ChangeFokenNumParent(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ChangeFokenNumParent(false, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Sends chip with the current playing flag to the mode's view. Unlike AddBet, it does not
        /// change mTurnAllChip. Same as UpdateChipDisplay.
        /// </summary>
        public void UpdateChipView(long chip, bool flag = false)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetIsPlaying(chip, mIsPlaying, flag);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetIsPlaying(chip, mIsPlaying, flag);
            }
        }

        /// <summary>
        /// Prepares the seat for new content: reallocates poker objects on the game view and, if it
        /// is a distinct object, the watch view. It then stops any stored move coroutine and hides
        /// both poker roots. Called at the start of SetRoomMember and ApplyRoomMember.
        /// </summary>
        public void ResetPlayerSeat()
        {
            NoopPlayerReset();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.AllocPokerObj();
            }
            if ((mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame) && (mUIGame4PlayerPokerWatch != null))
            {
                mUIGame4PlayerPokerWatch.AllocPokerObj();
            }
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            RefreshGameViews();
        }

        public void UpdateChipDisplay(long chip, bool flag = false)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetIsPlaying(chip, mIsPlaying, flag);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetIsPlaying(chip, mIsPlaying, flag);
            }
        }

        /// <summary>
        /// Plain setter behind every fold path. Same as SetPlayerFoldState.
        /// </summary>
        public void SetPlayerFold(bool fold)
        {
            isPlayerFold = fold;
        }

        public void ShowChipTotal(long chip)
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBetState(chip, true);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetBetState(chip, true);
            }
        }

        /// <summary>
        /// Same as IsActivePlaying.
        /// </summary>
        public bool IsSeatActive()
        {
            bool result = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same as SetSeatInfo.
        /// </summary>
        public void ApplySeatInfo(hisMemberInfo info, bool flag, bool show = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.InitHistoryInfo(info, flag, show);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.ClearHistoryInfo();
            }
        }

        public bool HasPendingBet()
        {
            return false;
        }

        /// <summary>
        /// Same as SetRoomMember.
        /// </summary>
        public void ApplyRoomMember(RoomMember member, int chairId, string roomId)
        {
            mChairID = chairId;
            mRoomID = roomId;
            ResetPlayerSeat();
            if (member != null)
            {
                mID = member.id;
                mName = member.name;
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.InitPokerInfo(member);
                        SetPlayerFold(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.InitPokerInfo(member);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        ShowSitdownPanel();
                    }
                }
            }
        }

        /// <summary>
        /// Called by the turn-end and reset paths after the panels are switched. It hides the poker
        /// root on both views regardless of mode.
        /// </summary>
        public void RefreshGameViews()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HidePokerRoot();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HidePokerRoot();
            }
        }

        public void ShowFloatingMessage(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == PlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowMessage(text, duration);
            }
        }

        /// <summary>
        /// Same as FinishCardAnimation.
        /// </summary>
        public void CompleteCardAnimation()
        {
            UIPointSendCardAnimation animation = GetCardAnimation();
            if (animation != null)
            {
                animation.SendCards();
            }
        }

        public Tween ToggleSeatTween(bool show, Transform target, bool flag = false)
        {
            if (show)
            {
                if (mMode == PlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ChangeFokenNumParent(true, target, flag);
                    }
                }
                else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ChangeFokenNumParent(true, target, flag);
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ChangeFokenNumParent(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ChangeFokenNumParent(false, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Same as AddBet, including accumulating into mTurnAllChip before the view is updated.
        /// </summary>
        public void ApplyBetChip(BetActionType action, long chip, bool flag = false)
        {
            mTurnAllChip += chip;
            mBetState = (int)action;
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetIsPlaying(action, mTurnAllChip, flag);
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetIsPlaying(action, mTurnAllChip, flag);
            }
        }

        /// <summary>
        /// Same as GetChipTurnAmount: it reads the view's total, not the local field.
        /// </summary>
        public long GetTurnChipCount()
        {
            if (mMode == PlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetTrunAllChip();
                }
            }
            else if (mMode == PlayerMode.enPlayerMode_Watch && mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetTrunAllChip();
            }
            return 0L;
        }

        public bool IsPlayingFlag()
        {
            return mIsPlaying;
        }
    }
}
