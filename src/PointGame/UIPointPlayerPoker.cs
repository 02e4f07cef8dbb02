namespace PointGame
{
    using ClientProto;
    using DG.Tweening;
    using DominoProto;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The panel of one seat as UIPointPlayer shows it (one for the game mode, one for the watch
    /// mode): the player's name, head and chips, this turn's bet and action, the dealer marker,
    /// the hand tiles, the turn timer and a floating message.
    /// </summary>
    public class UIPointPlayerPoker : UIPointPlayerPoker<Image, UIPointSendCardAnimation>
    {
        [SerializeField] private RawImage mHeadImage;

        protected override void SetHead(string icon)
        {
            if (mHeadImage != null && RootForPointGame.Instance() != null)
            {
                mHeadImage.texture = RootForPointGame.Instance().GetHeadTexture(icon);
            }
        }

        protected override void SetCardFace(Image card, int tile)
        {
            if (RootForPointGame.Instance() != null)
            {
                card.sprite = RootForPointGame.Instance().GetCardSprite(tile);
            }
        }
    }

    /// <summary>
    /// A seat's panel with its hand tiles of TCard (the picture of a tile) and the deal animation
    /// of TSendCard; UIPointPlayerPoker and Game5's UIGame5PlayerPoker.
    /// </summary>
    public abstract class UIPointPlayerPoker<TCard, TSendCard> : MonoBehaviour where TCard : Graphic
    {
        [SerializeField] private Text mNameText;
        [SerializeField] private Text mChipsText;
        /// <summary>This turn's bet, under the seat.</summary>
        [SerializeField] protected GameObject mBetRoot;
        [SerializeField] protected Text mBetText;
        [SerializeField] private Text mActionText;
        /// <summary>The dealer ("D") marker; it flies from seat to seat at each game start.</summary>
        [SerializeField] private Transform mBankerMark;
        [SerializeField] private GameObject mPokerRoot;
        [SerializeField] private TCard[] mCardImages;
        [SerializeField] protected GameObject mFoldMark;
        [SerializeField] protected GameObject mWinMark;
        [SerializeField] private Text mCardTypeText;
        [SerializeField] private Image mTimerImage;
        [SerializeField] private Text mMessageText;
        [SerializeField] private TSendCard mSendCardAnimation;

        private string mPlayerId = string.Empty;
        private int mChairId = -1;
        private long mChips;
        private int mRoomCount = -1;
        private Tween mTimerTween;
        private Tween mMessageTween;

        public string GetPlayerShortID()
        {
            return mPlayerId;
        }

        public long GetTrunAllChip()
        {
            return mChips;
        }

        public TSendCard GetSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        public void InitPokerInfo(RoomMember member)
        {
            AllocPokerObj();
            mPlayerId = member.id;
            mChairId = member.chair;
            SetLabel(mNameText, member.name);
            SetHead(member.icon);
            UpdatePlayerPokerChip(member.jetton, false);
        }

        /// <summary>A seat of a past hand: name, win, the dealer marker and, if shown, the tiles.</summary>
        public void InitHistoryInfo(hisMemberInfo info, bool isButton, bool showCards)
        {
            AllocPokerObj();
            mChairId = info.iChairId;
            SetLabel(mNameText, info.name);
            SetHead(info.icon);
            SetLabel(mChipsText, CoinFormatter.MoneyMinus(info.winJetton));
            SetActive(mBankerMark, isButton);
            if (showCards)
            {
                ShowCards(info.handCards, null);
            }
            SetActive(mFoldMark, info.betState == (int)BetActionType.enTPBetState_FOLD);
        }

        public void ClearHistoryInfo()
        {
            AllocPokerObj();
            SetLabel(mNameText, string.Empty);
            SetLabel(mChipsText, string.Empty);
        }

        /// <summary>Clears the panel for the next occupant or the next hand.</summary>
        public void AllocPokerObj()
        {
            mPlayerId = string.Empty;
            mChips = 0;
            SetTimer(0f, 0f);
            SetActive(mBetRoot, false);
            SetLabel(mBetText, "0");
            SetLabel(mActionText, string.Empty);
            SetActive(mBankerMark, false);
            SetActive(mFoldMark, false);
            SetActive(mWinMark, false);
            SetLabel(mCardTypeText, string.Empty);
            HideMessage();
            HidePokerRoot();
        }

        public void HidePokerRoot()
        {
            SetActive(mPokerRoot, false);
            if (mCardImages != null)
            {
                for (int i = 0; i < mCardImages.Length; i++)
                {
                    mCardImages[i].color = Color.white;
                    mCardImages[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>The tiles are shown again (face down until a hand is given).</summary>
        public void BeginUsePoker()
        {
            SetActive(mPokerRoot, true);
        }

        /// <summary>The result marks of the last hand go away.</summary>
        public void SetSignalUsePoker()
        {
            SetActive(mWinMark, false);
            SetLabel(mCardTypeText, string.Empty);
        }

        /// <summary>The tiles lose their compare highlight.</summary>
        public void ResetChoice()
        {
            SetActive(mWinMark, false);
            if (mCardImages != null)
            {
                for (int i = 0; i < mCardImages.Length; i++)
                {
                    mCardImages[i].color = Color.white;
                }
            }
        }

        public void SetPokerVisible(bool visible)
        {
            SetActive(mPokerRoot, visible);
        }

        /// <summary>True marks the seat folded: its tiles grey and the fold mark shows.</summary>
        public void SetTurnAllChip(bool fold)
        {
            SetActive(mFoldMark, fold);
            if (mCardImages != null)
            {
                for (int i = 0; i < mCardImages.Length; i++)
                {
                    mCardImages[i].color = fold ? Color.gray : Color.white;
                }
            }
        }

        /// <summary>This turn's bet: the amount the seat has put in and the action it took.</summary>
        public void SetIsPlaying(BetActionType action, long turnChips, bool isWatch)
        {
            SetActive(mBetRoot, turnChips > 0);
            SetLabel(mBetText, CoinFormatter.MoneyMinus(turnChips));
            SetLabel(mActionText, ActionName(action));
        }

        /// <summary>The seat's chips in front of it.</summary>
        public void SetIsPlaying(long chips, bool isPlaying, bool isWatch)
        {
            UpdatePlayerPokerChip(chips, isWatch);
        }

        /// <summary>The seat's chips after a result.</summary>
        public void SetBetState(long chips, bool isFinal)
        {
            UpdatePlayerPokerChip(chips, isFinal);
        }

        public void UpdatePlayerPokerChip(long chips, bool animate)
        {
            mChips = chips;
            SetLabel(mChipsText, CoinFormatter.MoneyMinus(chips));
        }

        /// <summary>The turn timer: remaining of total seconds, running down to zero.</summary>
        public void ShowBetInfo(int remainSec, int allSec)
        {
            SetTimer(remainSec, allSec);
        }

        /// <summary>The local seat's timer is shown again if it is still running.</summary>
        public void SyncTimerStart()
        {
            if (mTimerImage != null && mTimerTween != null && mTimerTween.IsActive())
            {
                mTimerImage.gameObject.SetActive(true);
            }
        }

        /// <summary>A pot result: the seat is marked when it is one of the pot's winners.</summary>
        public void SetPokerCard(PotCmpRes result)
        {
            bool won = false;
            if (result != null && result.WinnerList != null)
            {
                for (int i = 0; i < result.WinnerList.Length; i++)
                {
                    won |= result.WinnerList[i] == mChairId;
                }
            }
            SetActive(mWinMark, won);
        }

        /// <summary>The seat's compared hand, its key tiles lit, and the hand type.</summary>
        public void PlayerCompareCards(CmpPlayer player, int[] keyCards)
        {
            SetPokerVisible(true);
            ShowCards(player.cardList, keyCards);
            SetLabel(mCardTypeText, CardTypeJudge.GetWinTypeText(player.cardList));
        }

        public void ShowMessage(string message, float duration)
        {
            if (mMessageText == null)
            {
                return;
            }
            HideMessage();
            mMessageText.text = message;
            mMessageText.gameObject.SetActive(true);
            // A duration of zero or less leaves the message up.
            if (duration > 0f)
            {
                mMessageTween = DOTween.To(v => { }, 0f, 1f, duration).OnComplete(HideMessage);
            }
        }

        /// <summary>The layout for a table of roomCount seats.</summary>
        public void ChangePostion(int roomCount, bool isPlaying)
        {
            mRoomCount = roomCount;
        }

        /// <summary>The seat another seat picked (for an emotion or a chip move).</summary>
        public void PlayerFireEmo(bool isMain, int seat)
        {
            SetActive(mWinMark, isMain && seat == mChairId);
        }

        public Transform GetFokenNumParent()
        {
            if (mBankerMark != null && mBankerMark.gameObject.activeSelf)
            {
                return mBankerMark;
            }
            return null;
        }

        /// <summary>
        /// Shows the dealer marker here, flying from another seat's marker if one is given, and
        /// returns the move; hiding returns null.
        /// </summary>
        public Tween ChangeFokenNumParent(bool show, Transform from, bool isExchange)
        {
            if (mBankerMark == null)
            {
                return show ? DOTween.To(v => { }, 0f, 1f, 0f) : null;
            }
            mBankerMark.DOKill();
            if (!show)
            {
                mBankerMark.gameObject.SetActive(false);
                return null;
            }
            Vector3 home = mBankerMark.localPosition;
            mBankerMark.gameObject.SetActive(true);
            if (from == null || from == mBankerMark)
            {
                return mBankerMark.DOScale(Vector3.one, isExchange ? 0f : 0.2f);
            }
            mBankerMark.position = from.position;
            return mBankerMark.DOLocalMove(home, 0.5f);
        }

        /// <summary>The player's head picture, where the panel has one.</summary>
        protected virtual void SetHead(string icon)
        {
        }

        /// <summary>Puts the face of tile (0 to 27) on a hand tile.</summary>
        protected abstract void SetCardFace(TCard card, int tile);

        protected void ShowCards(int[] cards, int[] keyCards)
        {
            SetActive(mPokerRoot, true);
            if (mCardImages == null || cards == null)
            {
                return;
            }
            for (int i = 0; i < mCardImages.Length; i++)
            {
                bool has = i < cards.Length;
                mCardImages[i].gameObject.SetActive(has);
                if (!has)
                {
                    continue;
                }
                SetCardFace(mCardImages[i], TileIndex(cards[i]));
                bool key = keyCards != null && System.Array.IndexOf(keyCards, cards[i]) >= 0;
                mCardImages[i].color = keyCards == null || key ? Color.white : Color.gray;
            }
        }

        /// <summary>A tile ab (a &lt;= b) is the (7 + 6 + ... for each smaller a) + (b - a)th of 28.</summary>
        private static int TileIndex(int cardId)
        {
            int a = cardId / 10;
            int index = 0;
            for (int i = 0; i < a; i++)
            {
                index += 7 - i;
            }
            return Mathf.Clamp(index + cardId % 10 - a, 0, 27);
        }

        private static string ActionName(BetActionType action)
        {
            switch (action)
            {
                case BetActionType.enTPBetState_FOLD: return "FOLD";
                case BetActionType.enTPBetState_CHECK: return "CHECK";
                case BetActionType.enTPBetState_ALLIN: return "ALL IN";
                case BetActionType.enTPBetState_CALL: return "CALL";
                case BetActionType.enTPBetState_BET: return "BET";
                case BetActionType.enTPBetState_RAISE: return "RAISE";
                default: return string.Empty;
            }
        }

        protected void SetTimer(float remain, float all)
        {
            if (mTimerTween != null)
            {
                mTimerTween.Kill();
                mTimerTween = null;
            }
            if (mTimerImage == null)
            {
                return;
            }
            bool run = remain > 0f && all > 0f;
            mTimerImage.gameObject.SetActive(run);
            if (run)
            {
                mTimerImage.fillAmount = Mathf.Clamp01(remain / all);
                Image timer = mTimerImage;
                mTimerTween = DOTween.To(v => timer.fillAmount = v, timer.fillAmount, 0f, remain).SetEase(Ease.Linear).OnComplete(() => timer.gameObject.SetActive(false));
            }
        }

        private void HideMessage()
        {
            if (mMessageTween != null)
            {
                mMessageTween.Kill();
                mMessageTween = null;
            }
            if (mMessageText != null)
            {
                mMessageText.gameObject.SetActive(false);
            }
        }

        protected static void SetLabel(Text label, string value)
        {
            if (label != null)
            {
                label.text = value;
            }
        }

        protected static void SetActive(Component c, bool active)
        {
            if (c != null)
            {
                c.gameObject.SetActive(active);
            }
        }

        protected static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }

        private void OnDestroy()
        {
            if (mTimerTween != null)
            {
                mTimerTween.Kill();
            }
            HideMessage();
        }
    }
}
