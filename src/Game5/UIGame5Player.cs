/*
 * Runs one seat at the Game5 table. It holds the seat's chair, its player's id and name, and a
 * running bet total for the turn, and it sends each display request to one of two poker views,
 * picked by the PlayerRole stored in mMode. SetPlayerMode clears the player's identity and sets
 * the role; SitPlayerAtChair or ShowSeatedPlayer then switches between the poker, invite and
 * sit-down roots. PlaceAtSeat records the table size and slot that AnimatePlayerSeatMove later
 * walks through with a DOTween sequence. Bets build up in mTurnAllChip and are cleared by
 * ResetTurnChip or CleanPlayerID, while the sit-down button checks the account's coin against the
 * room minimum before it opens the take-coin page.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// One component sits on each seat object. Several paths read gameObject.name (IsLocalSeat and
    /// DoChooseSitdown), so the names of the seat objects are part of how this class behaves.
    /// </summary>
    public class UIGame5Player : MonoBehaviour
    {
        /// <summary>
        /// Poker view used when mMode is enPlayerMode_Game. Several methods compare it by reference
        /// with the watch view, so both fields may hold the same component; IsSeatWatching is true
        /// only when they differ.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerGame;

        /// <summary>
        /// Poker view used when mMode is enPlayerMode_Watch. SitPlayerAtChair makes only one of the
        /// two views active, according to the mode.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerWatch;


        /// <summary>
        /// Root that is shown while a member sits in this seat. It is hidden when the seat is
        /// empty, when history info has no entry, or when the player leaves.
        /// </summary>
        [SerializeField]
        private GameObject mPokerRootObj;

        /// <summary>
        /// Invite root, shown for an empty seat in game mode. ToggleInviteSitdown swaps it with the
        /// sit-down root.
        /// </summary>
        [SerializeField]
        private GameObject mInviteRootObj;

        /// <summary>
        /// Sit-down root, shown only through RefreshSitdownButton, which also sets its child marker
        /// from the account's coin.
        /// </summary>
        [SerializeField]
        private GameObject mSitdownRootObj;

        [SerializeField]
        private Button mInviteButton;

        [SerializeField]
        private Button mSitdownButton;

        [SerializeField]
        private UIGame5Talk mTalk;

        /// <summary>
        /// Chip display for the seat's starting bet. AddTurnBet and OnPlayerLost write amounts to
        /// it, and ApplyChipAction falls back to it while the seat is not playing.
        /// </summary>
        [SerializeField]
        UIGame5PlayerChip mPlayerStartUpChip;

        /// <summary>
        /// Picks which poker view each forwarding method targets. With a value other than Game or
        /// Watch, most forwarders do nothing and the getters return null or 0.
        /// </summary>
        [SerializeField]
        PlayerRole mMode;//当前的模式

        /// <summary>
        /// Room id stored when the player is seated; DoChooseSitdown passes it to the take-coin
        /// page.
        /// </summary>
        string mRoomID;


        /// <summary>
        /// Resets the startup chip through Init(true). ReleasePlayerSlot calls this first so that
        /// an amount left from an earlier occupant is not shown.
        /// </summary>
        public void InitStartUpChip()
        {
            mPlayerStartUpChip.Init(true);
        }

        /// <summary>
        /// Stays -1 until SitPlayerAtChair sets it. CleanPlayerID does not reset it, so the chair
        /// id outlives the player's identity.
        /// </summary>
        int mChairID = -1;

        string mID = string.Empty;

        string mName = string.Empty;

        /// <summary>
        /// Running total this seat has put in during the current turn. AddTurnBet adds to it,
        /// SetTurnChipAmount overwrites it, and ResetTurnChip and CleanPlayerID set it to zero.
        /// ApplyChipActionIfBet acts only while it is non-zero.
        /// </summary>
        long mTurnAllChip = 0;

        /// <summary>
        /// Last BetActionType stored as an int. AddTurnBet and SetBetValue set it, and
        /// ResetBetState puts it back to 0.
        /// </summary>
        int mBetState = 0;

        /// <summary>
        /// When false, ApplyChipAction touches only the startup chip and returns. The value is also
        /// passed to the views in ShowTurnChipValue and PlaceAtSeat.
        /// </summary>
        [SerializeField]
        private bool mIsPlaying = false;

        /// <summary>
        /// Table size recorded by PlaceAtSeat. Only 5 and 7 are laid out; any other value is logged
        /// and the seat is left where it is.
        /// </summary>
        int mCurRoomCount = -1;

        /// <summary>
        /// Slot index recorded by PlaceAtSeat, where -1 means the home position.
        /// AnimatePlayerSeatMove returns at once while it is negative.
        /// </summary>
        int mCurPosition = -1;

        /// <summary>
        /// AnimatePlayerSeatMove divides this by the number of collected seats, so it sets the pace
        /// of the walk rather than the time of each step.
        /// </summary>
        float PLAYER_MOVE_TIME = 0.5f; //玩家移动的时间间隔


        /// <summary>
        /// Set by RefreshFoldState and ConfirmFold, and cleared by SitPlayerAtChair in game mode.
        /// While it is true, ShowCardsDefault deals nothing.
        /// </summary>
        [SerializeField]
        private bool isPlayerFold;

        /// <summary>
        /// Besides being the placement when PlaceAtSeat gets -1, this marks where
        /// AnimatePlayerSeatMove stops: the walk ends at the first seat whose position equals this
        /// one.
        /// </summary>
        [SerializeField]
        Transform playerFivePosition; //五人坐下的时候的初始位置

        /// <summary>
        /// Seven-seat counterpart of playerFivePosition, used the same way for placement and as the
        /// stop point of the walk.
        /// </summary>
        [SerializeField]
        Transform playerSevenPosition;//七人坐下的时候的初始位置

        Coroutine mPlayerMoveCor;

        /// <summary>
        /// Adds value to the turn total and sends the new total to the view for the current mode.
        /// For example, with both views inactive and a total of 200, AddTurnBet(state, 100) shows
        /// 100 (the increment, not the total) on the startup chip and leaves mTurnAllChip at 300.
        /// </summary>
        public void AddTurnBet(BetActionType state, long value, bool isWatch = false)
        {
            // The startup chip shows a bet only when neither poker view is active; otherwise the
            // view shows it through SetIsPlaying below.
            bool isShow = true;
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                isShow = false;
            }
            if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                isShow = false;
            }
            
            if (isShow && value > 0)
            {
                mPlayerStartUpChip.SetState(BlindAction.FOLD, value, false);
            }

            Debug.LogError("AddTurnChip：" + value);
            mTurnAllChip = mTurnAllChip + value;
            // Records the last action, which GetBetState returns, whatever the amount.
            mBetState = (int)state;

            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetIsPlaying(state, mTurnAllChip, isWatch);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetIsPlaying(state, mTurnAllChip, isWatch);
                }
            }



        }

        /// <summary>
        /// Starts the timer of the view for the current mode; the last flag is true for the game
        /// view and false for the watch view. Neither call checks for null, so the view for the
        /// current mode must be assigned.
        /// </summary>
        public void ShowPokersDefault(float value = 0, int isAllIn = 0)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.StartTimer(value, isAllIn, true, true);

            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.StartTimer(value, isAllIn, true, false);

            }
        }


        /// <summary>
        /// Marks the view's turn chip as folded. The fold flag is set only when the view for the
        /// current mode exists, so with no view GetFoldState is left unchanged.
        /// </summary>
        public void RefreshFoldState()
        {

            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetTurnAllChip(true);
                    SetPlayerFolded(true);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetTurnAllChip(true);
                    SetPlayerFolded(true);
                }
            }
        }

        public int GetChairId()
        {
            return mChairID;
        }

        /// <summary>
        /// Passes isWatch as true. A seat that has bet nothing this turn is left as it is.
        /// </summary>
        public void ApplyChipActionIfBet(UIGame5PlayerChip.ChipAction action)
        {
            if (mTurnAllChip != 0)
            {
                ApplyChipAction(action, true);
            }
        }


        /// <summary>
        /// Gets the seat ready for a new occupant: it resets the startup chip, calls AllocPokerObj
        /// on each view, stops the stored move coroutine if there is one, and hides the poker roots
        /// of both views.
        /// </summary>
        public void ReleasePlayerSlot()
        {
            InitStartUpChip();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.AllocPokerObj();
            }

            // The reference check keeps a single shared component from getting AllocPokerObj
            // twice.
            if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AllocPokerObj();
            }
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            RefreshPokerPlayers();
        }






        /// <summary>
        /// When the seat is not playing, the action goes to the startup chip instead of a poker
        /// view. This happens only while the chip's local y scale is exactly 1; at any other scale
        /// the call returns without doing anything.
        /// </summary>
        public void ApplyChipAction(UIGame5PlayerChip.ChipAction state, bool isWatch = false)
        {
            if (!mIsPlaying)
            {
                if (mPlayerStartUpChip.transform.localScale.y == 1)
                {
                    mPlayerStartUpChip.ShowStartupBet(false, 0, state, isWatch);
                }
                return;
            }


            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetState(state, isWatch);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetState(state, isWatch);
                }
            }
        }



        /// <summary>
        /// Shows a total supplied by the caller, not mTurnAllChip, along with the current playing
        /// flag.
        /// </summary>
        public void ShowTurnChipValue(long turnAllChip, bool isWatch = false)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetIsPlaying(turnAllChip, mIsPlaying, isWatch);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetIsPlaying(turnAllChip, mIsPlaying, isWatch);
                }
            }
        }



        /// <summary>
        /// Sends a pot comparison result to the view for the current mode so it can set the cards
        /// shown for it.
        /// </summary>
        public void ShowPotResult(DominoProto.PotCmpRes res)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerCard(res);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPokerCard(res);
                }
            }
        }


        //设置玩家的手牌信息
        public void ShowCardsDefault(int[] idArrays, bool flag = false, float delayTime = 0, bool isAllIn = false, int mAllIn = -1)
        {
            // Only logs when the two view fields hold the same component; the call still goes on.
            if (!IsSeatWatching())
            {
                Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
            }

            // A folded seat gets no card update. mAllIn is not passed on; only isAllIn reaches the
            // view.
            if (GetFoldState())
            {
                return;
            }
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                // Neither branch checks the view for null, unlike most forwarders in this class.
                mUIGame4PlayerPokerGame.UpdateSelfCardInfo(idArrays, flag, delayTime, isAllIn);
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.UpdateSelfCardInfo(idArrays, flag, delayTime, isAllIn);
            }
        }

        /// <summary>
        /// Sends the compared player and its card ids to the view for the current mode.
        /// </summary>
        public void ShowCompareCards(DominoProto.CmpPlayer player, int[] cardIds)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayerCompareCards(player, cardIds);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayerCompareCards(player, cardIds);
                }
            }
        }

        /// <summary>
        /// Kills sequences by id across DOTween, not only this seat's. AnimatePlayerSeatMove uses
        /// the ids "Move" plus the slot index, so these seven ids cover slots 0 to 6 of a
        /// seven-seat table, whichever seat started them.
        /// </summary>
        public void KillMoveTweens()
        {
            DG.Tweening.DOTween.Kill("Move1");
            DG.Tweening.DOTween.Kill("Move2");
            DG.Tweening.DOTween.Kill("Move3");
            DG.Tweening.DOTween.Kill("Move4");
            DG.Tweening.DOTween.Kill("Move5");
            DG.Tweening.DOTween.Kill("Move6");
            DG.Tweening.DOTween.Kill("Move0");
        }

        /// <summary>
        /// With true, a visible invite root is replaced by the sit-down root; with false, a visible
        /// sit-down root is replaced by the invite root. If the root to hide is already hidden,
        /// nothing changes.
        /// </summary>
        public void ToggleInviteSitdown(bool _active)
        {
            if (_active)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        RefreshSitdownButton();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Acts on both views and the startup chip whatever the mode, so a view that is not shown
        /// is reset too.
        /// </summary>
        public void RefreshPlayerVisuals()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetSignalUsePoker();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetSignalUsePoker();
            }
            if (mPlayerStartUpChip != null)
            {
                mPlayerStartUpChip.HideJetonNum();
            }
        }

        public void SetPokerVisible(bool visible)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPokerVisible(visible);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPokerVisible(visible);
                }
            }
        }

        /// <summary>
        /// Returns null when the view for the current mode is unassigned or the mode is neither
        /// Game nor Watch. PlaySendCardAnim and PlayEndCardAnim depend on this null.
        /// </summary>
        public UIGame5SendCardAnimation GetSendCardAnimation()
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }
            return null;
        }

        /// <summary>
        /// Always shows the game view and hides the watch view, whatever mMode is. info.bIsSet
        /// decides whether the history entry is filled in or the seat falls back to the invite
        /// root. Both branches call the game view without a null check.
        /// </summary>
        public void ShowSeatedPlayer(DominoProto.hisMemberInfo info, bool flag, bool isShow = true)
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
                mUIGame4PlayerPokerGame.InitHistoryInfo(info, flag, isShow);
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
        /// Stores the chair and room, frees the slot, then fills it from member. A null member
        /// leaves an empty seat that offers invite in game mode and sit-down in watch mode.
        /// </summary>
        public void SitPlayerAtChair(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;
            // Runs before the new identity is taken, so cards and chips from the previous occupant
            // are cleared first.
            ReleasePlayerSlot();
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

                if (mMode == PlayerRole.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.InitPokerInfo(member);

                        // The fold flag is cleared only in game mode; in watch mode the earlier
                        // value stays.
                        SetPlayerFolded(false);
                    }
                }
                else if (mMode == PlayerRole.enPlayerMode_Watch)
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
                // Empty seat: the poker root and both views are hidden before the mode picks the
                // invite or sit-down prompt.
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
                if (mMode == PlayerRole.enPlayerMode_Game)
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
                else if (mMode == PlayerRole.enPlayerMode_Watch)
                {

                    if (mInviteRootObj != null)
                    {

                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        RefreshSitdownButton();
                    }
                }
            }
        }

        /// <summary>
        /// Sends id to PlayerFireEmo on whichever view is active, and the game view wins when both
        /// are active. Only the game view gets the local-seat flag; the watch view always gets
        /// false.
        /// </summary>
        internal void ShowChipPositionAt(int id)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {

                mUIGame4PlayerPokerGame.PlayerFireEmo(IsLocalSeat(), id);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.PlayerFireEmo(false, id);
            }
        }
        /// <summary>
        /// Calls CleanFlyNode on the send-card animation of the view for the current mode, if there
        /// is one.
        /// </summary>
        public void PlaySendCardAnim()
        {
            UIGame5SendCardAnimation mCardAnimation = GetSendCardAnimation();
            if (mCardAnimation != null)
            {
                mCardAnimation.CleanFlyNode();
            }
        }

        /// <summary>
        /// Calls FinishFlyNode on the same animation object that PlaySendCardAnim uses.
        /// </summary>
        public void PlayEndCardAnim()
        {
            UIGame5SendCardAnimation mCardAnimation = GetSendCardAnimation();
            if (mCardAnimation != null)
            {
                mCardAnimation.FinishFlyNode();
            }
        }



        /// <summary>
        /// 获取玩家下注的筹码金额
        /// </summary>
        /// <returns></returns>
        public long GetCurrentChipValue()
        {
            // Reads the total from the view, which may differ from mTurnAllChip (GetTurnAllChip).
            // Returns 0 when there is no view for the mode.
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetTrunAllChip();
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetTrunAllChip();
                }
            }
            return 0;
        }



        /// <summary>
        /// Clears the identity, the turn total and the playing flag before switching mode, then
        /// shows or hides the seat object by flag. The views are not switched here;
        /// SitPlayerAtChair does that.
        /// </summary>
        public void SetPlayerMode(PlayerRole mode, bool flag)
        {
            CleanPlayerID();
            mMode = mode;
            gameObject.SetActive(flag);
        }

        /// <summary>
        /// Moves the seat back to its home position by visiting each slot in turn. It collects slot
        /// transforms from mCurPosition upward, wraps round to 0, and stops at the first slot equal
        /// to the home position. It then tweens through every collected slot after the first.
        /// </summary>
        public void AnimatePlayerSeatMove()
        {
            if (mCurPosition < 0)
            {
                return;
            }
            List<Transform> mTranformList = new List<Transform>();
            bool isOver = false;

            // For example, on a five-seat table with mCurPosition 3 and slot 0 at home, this adds
            // slots 3 and 4, and the next loop adds slot 0 and stops. With no match, every slot is
            // collected once.
            for (int i = mCurPosition; i < mCurRoomCount && !isOver; i++)
            {
                mTranformList.Add(mCurRoomCount == 5 ? UIGame5Root.GetInstance().GetFivePtnPlayerObject(i).transform : UIGame5Root.GetInstance().GetSevenPtnObject(i).transform);

                if ((mCurRoomCount == 5 ? mTranformList[mTranformList.Count - 1].position == playerFivePosition.position : mTranformList[mTranformList.Count - 1].position == playerSevenPosition.position))
                {
                    isOver = true;
                }
            }

            // Wraps round from slot 0 up to the starting slot; it is skipped once the first loop
            // has found home.
            for (int i = 0; i < mCurPosition && !isOver; i++)
            {
                mTranformList.Add(mCurRoomCount == 5 ? UIGame5Root.GetInstance().GetFivePtnPlayerObject(i).transform : UIGame5Root.GetInstance().GetSevenPtnObject(i).transform);

                if ((mCurRoomCount == 5 ? mTranformList[mTranformList.Count - 1].position == playerFivePosition.position : mTranformList[mTranformList.Count - 1].position == playerSevenPosition.position))
                {
                    isOver = true;
                }
            }

            // A list with one entry means the starting slot is already home, so no tween is built.
            if (mTranformList.Count > 1)
            {
                // In the example above the count is 3, so each move takes 0.5 / 3 ≈ 0.167 s. Only
                // count − 1 moves are appended (to slots 4 and 0), so the walk lasts about 0.333
                // s.
                float DOTime = PLAYER_MOVE_TIME / (float)mTranformList.Count;

                Sequence mMoveSequence = DOTween.Sequence();
                // This id lets KillMoveTweens stop the walk from outside.
                mMoveSequence.SetId("Move" + mCurPosition);
                for (int i = 1; i < mTranformList.Count; i++)
                {
                    // Copies the loop counter so that each step keeps its own index.
                    int index = i;
                    bool bIsLast = (index == mTranformList.Count - 1)?true:false;
                    // OnComplete is set on the sequence on every pass, and each call replaces
                    // the previous one. Only the callback from the final pass survives, and
                    // bIsLast is true there. Because of this, the chip and poker layout switch
                    // happens only once, after the whole walk ends. With exactly two entries,
                    // the one pass is the last.
                    mMoveSequence.Append(transform.DOMove(mTranformList[index].position, DOTime).SetEase(Ease.Linear)).OnComplete(delegate ()
                    {
                        if (bIsLast)
                        {
                            if (mPlayerStartUpChip != null)
                            {
                                mPlayerStartUpChip.ChangePositionPipe(mCurRoomCount);
                            }
                            if (mUIGame4PlayerPokerGame != null)
                            {
                                mUIGame4PlayerPokerGame.ChangePostion(mCurRoomCount, false);
                            }
                            if (mUIGame4PlayerPokerWatch != null)
                            {
                                mUIGame4PlayerPokerWatch.ChangePostion(mCurRoomCount, false);
                            }
                        }
                    });
                   
                }
            }

            // The list is used only while the sequence is built; the tweens keep their own copy of
            // each position.
            mTranformList.Clear();
            mTranformList = null;
        }

        /// <summary>
        /// Adding the listeners here and removing them in OnDisable keeps one listener per button
        /// per enable cycle.
        /// </summary>
        private void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(DoInviteFriend);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(DoChooseSitdown);
            }
        }

        /// <summary>
        /// Reads the room's fixed settings by parsing fixRoomPrivate as JSON. If the account's coin
        /// is below minGold it shows a tip and stops; otherwise it plays the click sound and opens
        /// the take-coin page with the coin, the limits, the game id, the room and the chair. It
        /// then parses the seat number from this object's name into the root's mCurSitNum:
        /// "PlayerInfo_3 (3)" splits to "(3)", is stripped to "3" and gives 3. The name must have a
        /// part after a space, and a failed parse writes 0.
        /// </summary>
        void DoChooseSitdown()
        {
            
            ClientProto.SC_CMD_ROOM_ENTER_body GData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            // Parsed anew on every click, so it always uses the room body that LobbyManager holds
            // at that moment.
            DominoProto.FixRoomTexasInfo mTngFixRoomPrivate = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(GData.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin < mTngFixRoomPrivate.minGold)
            {
                UIGame5Root.GetInstance().ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
          
            long gold = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
            GameObject obj = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
            if (obj != null)
            {
                UITakeCoinPage panel = obj.GetComponent<UITakeCoinPage>();
                if (panel != null)
                {
                    // The fixed arguments 1, true and 0 are passed on unchanged, and the chair is
                    // mChairID as set by SitPlayerAtChair.
                    panel.ShowTakeCoinInfo(gold, mTngFixRoomPrivate.minGold, mTngFixRoomPrivate.maxGold, GData.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }
            //判断自己是第几个点击人
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out UIGame5Root.GetInstance().mCurSitNum))
            {
                print("cur Click is " + UIGame5Root.GetInstance().mCurSitNum);
            }
        }





        /// <summary>
        /// 执行邀请好友操作
        /// </summary>
        void DoInviteFriend()
        {
            // Only plays the click sound and logs; no request is sent from here.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            UnityEngine.Debug.Log("邀请好友");
        }

        /// <summary>
        /// With flag true, it calls ChangeFokenNumParent on the view for the current mode with
        /// parent and returns that tween, or null. With flag false, it undoes the change on both
        /// views, drops their results and returns null.
        /// </summary>
        public Tween TweenPlayerMove(bool flag, Transform parent, bool isExchange = false)
        {
            if (flag)
            {
                if (mMode == PlayerRole.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ChangeFokenNumParent(true, parent, isExchange);
                    }
                }
                else if (mMode == PlayerRole.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ChangeFokenNumParent(true, parent, isExchange);
                    }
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
        /// Returns the node from GetFokenNumParent on the view for the current mode, or null when
        /// there is none.
        /// </summary>
        public Transform FindSeatTransform()
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetFokenNumParent();
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetFokenNumParent();
                }
            }
            return null;
        }



        /// <summary>
        /// Starts the timer sync only on the local seat and only while its game view is active.
        /// Other seats ignore the call.
        /// </summary>
        public void ShowPlayerTurn()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                if (IsLocalSeat())
                {
                    mUIGame4PlayerPokerGame.SyncTimerStart();
                }
            }
        }





        /// <summary>
        /// 退出房间 
        /// </summary>
        public void OnPlayerLost(long iTurnJetton)
        {
            // Clearing the playing flag first makes later chip actions on this seat go to the
            // startup chip. The steps below hide the poker root, show the prompt for the mode,
            // clear the player's identity, show any leftover bet, free the poker objects and hide
            // the watch view.
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == PlayerRole.enPlayerMode_Game)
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
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {

                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    RefreshSitdownButton();
                }
            }
            RefreshPokerPlayers();
            CleanPlayerID();
            Debug.LogError("iTurnJetton:" + iTurnJetton);
            // A positive amount is shown on the startup chip so the bet stays on the table after
            // the player leaves.
            if (iTurnJetton > 0)
            {
                mPlayerStartUpChip.SetState(BlindAction.FOLD, iTurnJetton, true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AllocPokerObj();
            }
            // The reference check stops a shared component from getting AllocPokerObj twice; the
            // game view is called without a null check.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.AllocPokerObj();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Resets the choice on the view for the current mode.
        /// </summary>
        public void ResetPokerChoice()
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetChoice();
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetChoice();
                }
            }
        }

        /// <summary>
        /// Shows the marker on the view for the current mode.
        /// </summary>
        public void ShowPokerMarker()
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowMarker();
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowMarker();
                }
            }
        }

        /// <summary>
        /// Records the table size (the root's MaxTableCapacity when -1) and the slot, then moves
        /// the seat there. -1 puts it at the home position; a slot index puts it at that slot's
        /// object. For example, PlaceAtSeat(2, 7) copies the position of seven-seat slot 2 and
        /// leaves the layout unchanged.
        /// </summary>
        public void PlaceAtSeat(int iPosition = -1, int roomCount = -1)
        {
            mCurRoomCount = roomCount == -1 ? UIGame5Root.GetInstance().MaxTableCapacity : roomCount;
            mCurPosition = iPosition;
            switch (mCurRoomCount)
            {
                case 5:
                    // With no home transform for this size the seat is hidden, and the position is
                    // left as it was.
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = iPosition == -1 ? playerFivePosition.position : UIGame5Root.GetInstance().GetFivePtnPlayerObject(iPosition).transform.position;
                    }

                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = iPosition == -1 ? playerSevenPosition.position : UIGame5Root.GetInstance().GetSevenPtnObject(iPosition).transform.position;
                    }

                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            // Only home placement applies the chip and poker layout at once. A seat placed at a
            // slot gets its layout when AnimatePlayerSeatMove finishes.
            if (iPosition == -1)
            {
                if (mPlayerStartUpChip != null)
                {
                    mPlayerStartUpChip.ChangePositionPipe(mCurRoomCount);
                }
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
        /// 判断是否是同一个
        /// </summary>
        /// <returns></returns>
        public bool IsSeatWatching()
        {
            // True only when the watch and game fields refer to different components. It does not
            // look at mMode.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        //清除当前注
        public void ResetTurnChip()
        {
            // Clears only the running total; the bet state is reset separately by ResetBetState.
            mTurnAllChip = 0;
        }

        private void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(DoInviteFriend);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(DoChooseSitdown);
            }
        }




        /// <summary>
        /// Also clears the playing flag. The chair id, bet state and fold flag are kept.
        /// </summary>
        void CleanPlayerID()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }



        public void ShowCardsNotOwner(int[] idArrays, bool flag)
        {
            // Logs when the two view fields differ but does not stop; cards are shown either way.
            if (IsSeatWatching())
            {
                Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
            }
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowOtherCards(idArrays, flag);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowOtherCards(idArrays, flag);
                }
            }
        }

        /// <summary>
        /// Calls EndUsePoker on whichever view is active, and the game view wins when both are
        /// active.
        /// </summary>
        public void ShowPlayerAction()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.EndUsePoker();
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.EndUsePoker();
            }
        }

        /// <summary>
        /// Always shows the sit-down root and enables the button; only the child "jiantou" depends
        /// on the coin. With a small blind of 50, a coin of 80 is below 100 and hides it, and a
        /// coin of 100 shows it. That child must exist under the root.
        /// </summary>
        public void RefreshSitdownButton()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);

                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin < UIGame5Root.GetInstance().GetSmallBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                    mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
                }
                else
                {
                    mSitdownButton.enabled = true;
                    mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Acts in watch mode only and does not check the watch view for null.
        /// </summary>
        public void UpdateWatchCount(int iTurnCount)
        {
            if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.SetTurnCount(iTurnCount);
            }
        }

        /// <summary>
        /// Returns this seat's own running total, which can differ from the view's value returned
        /// by GetCurrentChipValue.
        /// </summary>
        public long GetTurnAllChip()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// 设置下注状态
        /// </summary>
        public void ResetBetState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// 获取玩家下注的状态
        /// </summary>
        /// <returns></returns>
        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Overwrites the bet state directly, with no change to the running total.
        /// </summary>
        public void SetBetValue(int value)
        {
            mBetState = value;
        }

        /// <summary>
        /// Replaces the running total instead of adding to it as AddTurnBet does.
        /// </summary>
        public void SetTurnChipAmount(long value)
        {
            Debug.LogError("SetTurnChip：" + value);
            mTurnAllChip = value;
        }

        //自己是否准备
        public void SetIsPlayingFlag(bool flag)
        {
            mIsPlaying = flag;
        }

        public bool GetIsPlaying()
        {
            return mIsPlaying;
        }

        public bool GetFoldState()
        {
            return isPlayerFold;
        }

        public void SetPlayerFolded(bool isPlayerFold)
        {
            this.isPlayerFold = isPlayerFold;
        }

        public void ShowChipValue(long value)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBetState(value, true);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetBetState(value, true);
                }
            }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsAllowedAction()
        {
            return false;
        }

        /// <summary>
        /// Folds the cards on the view for the current mode. The fold flag is set only when that
        /// view exists.
        /// </summary>
        public void ConfirmFold()
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.FoldPoker();
                    SetPlayerFolded(true);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.FoldPoker();
                    SetPlayerFolded(true);
                }
            }
        }

        /// <summary>
        /// Sends the slot and table size to the view's bet info for the current mode.
        /// </summary>
        public void ShowBetInfo(int iPosition, int roomCount)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowBetInfo(iPosition, roomCount);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowBetInfo(iPosition, roomCount);
                }
            }
        }

        /// <summary>
        /// Checks activeSelf, so a seat whose parent is inactive can still count as playing.
        /// </summary>
        public bool IsActivePlaying()
        {
            return this.gameObject.activeSelf && mIsPlaying;
        }

        /// <summary>
        /// Calls BeginUsePoker on the view for the current mode; EndUsePoker in ShowPlayerAction
        /// closes it.
        /// </summary>
        public void ShowPokerFlip()
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.BeginUsePoker();
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.BeginUsePoker();
                }
            }


        }


        /// <summary>
        /// 判断是否是主玩家
        /// </summary>
        /// <returns></returns>
        public bool IsLocalSeat()
        {
            // True only in game mode on the object named exactly "PlayerInfo_0 (0)". Renaming that
            // object changes what ShowPlayerTurn and ShowChipPositionAt do.
            if (mMode == PlayerRole.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)")
            {
                return true;
            }
            return false;
        }

        public void ShowPlayerTextHint(string strMessage, float fTimer = -1)
        {
            // Shows the message only when the two views are distinct and the seat is in game mode.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == PlayerRole.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowMessage(strMessage, fTimer);
            }
        }

        /// <summary>
        /// Sends the three settlement amounts to BetNumAnimation on the view for the current mode.
        /// </summary>
        public void ShowPotSettlement(long _value, long _betValue, long _foldValue)
        {
            if (mMode == PlayerRole.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.BetNumAnimation(_value, _betValue, _foldValue);
                }
            }
            else if (mMode == PlayerRole.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.BetNumAnimation(_value, _betValue, _foldValue);
                }
            }
        }

        /// <summary>
        /// Calls mTalk without a null check, so the talk component must be assigned.
        /// </summary>
        public void ShowTalkEmoji(bool isMain, string strMessage, Sprite[] sps)
        {
            mTalk.ShowTalkBubble(isMain, strMessage, sps);
        }

        /// <summary>
        /// Hides the poker roots of both views whatever the mode. ReleasePlayerSlot and
        /// OnPlayerLost call it.
        /// </summary>
        public void RefreshPokerPlayers()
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

        // Use this for initialization
        void Start()
        {
            
        }

        /// <summary>
        /// Drops the serialized and coroutine references when the seat is destroyed.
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
        /// Returns an empty string once CleanPlayerID has run or before anyone has been seated.
        /// </summary>
        public string GetPlayerId()
        {
            return mID;
        }

        /// <summary>
        /// Like GetPlayerId, this is empty after CleanPlayerID.
        /// </summary>
        public string GetPlayerName()
        {
            return mName;
        }
    }
}
