namespace Game5
{
    using DG.Tweening;
    using UnityEngine.UI;

    /// <summary>
    /// The panel of one seat as UIGame5Player shows it (one for the game mode, one for the watch
    /// mode): UIPointPlayerPoker's panel without a head, its tiles pictured by UIGame5Root.
    /// </summary>
    public class UIGame5PlayerPoker : PointGame.UIPointPlayerPoker<RawImage, UIGame5SendCardAnimation>
    {
        protected override void SetCardFace(RawImage card, int tile)
        {
            if (UIGame5Root.GetInstance() != null)
            {
                card.texture = UIGame5Root.GetInstance().GetCardFrontTexture(tile);
            }
        }

        /// <summary>The tiles of another seat, face up (a showdown); directOver shows none.</summary>
        public void ShowOtherCards(int[] cards, bool directOver)
        {
            if (directOver)
            {
                return;
            }
            ShowCards(cards, null);
        }

        /// <summary>The local seat's hand, turned face up (after delay seconds when animated).</summary>
        public void UpdateSelfCardInfo(int[] cards, bool animate, float delay, bool isAllIn)
        {
            if (animate && delay > 0f)
            {
                int[] hand = cards;
                DOTween.To(v => { }, 0f, 1f, delay).OnComplete(() => ShowCards(hand, null));
                return;
            }
            ShowCards(cards, null);
        }

        /// <summary>The tile another seat turned over (throughCardShow) on a watched seat.</summary>
        public void SetTurnCount(int throughCard)
        {
            if (throughCard >= 0)
            {
                ShowCards(new[] { throughCard }, null);
            }
        }

        /// <summary>The seat's tiles are marked to be compared (before the others' hands are shown).</summary>
        public void ShowMarker()
        {
            SetActive(mWinMark, false);
            SetPokerVisible(true);
        }

        /// <summary>The turn is over for the seat: its timer stops.</summary>
        public void EndUsePoker()
        {
            SetTimer(0f, 0f);
        }

        /// <summary>A fold: the tiles go away and the fold mark shows.</summary>
        public void FoldPoker()
        {
            HidePokerRoot();
            SetActive(mFoldMark, true);
        }

        /// <summary>The turn timer of value seconds (the whole turn).</summary>
        public void StartTimer(float value, int isAllIn, bool show, bool isGame)
        {
            SetTimer(show ? value : 0f, value);
        }

        /// <summary>
        /// This turn's bet goes to the pot: the bet label empties and onMoved hears whether chips
        /// moved.
        /// </summary>
        public void SetState(UIGame5PlayerChip.ChipAction onMoved, bool isWatch)
        {
            bool moved = mBetRoot != null && mBetRoot.activeSelf;
            SetActive(mBetRoot, false);
            SetLabel(mBetText, "0");
            if (onMoved != null)
            {
                onMoved(moved);
            }
        }

        /// <summary>A pot paid to the seat: the win shows as a message and the chips become total.</summary>
        public void BetNumAnimation(long win, long total, long fee)
        {
            if (win > 0)
            {
                ShowMessage("+" + CoinFormatter.MoneyMinus(win), 2f);
            }
            UpdatePlayerPokerChip(total, true);
        }
    }
}
