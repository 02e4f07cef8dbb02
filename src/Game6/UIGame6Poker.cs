using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// One of the table's two views of the player's seven cards. The CARD view shows card faces;
    /// the SPROT (sport) view shows each card as a picture with a coloured number over it. The
    /// table drives both the same way, so every call here is made on both views.
    /// Slots are the card positions left to right; a slot without a card is hidden.
    /// </summary>
    public class UIGame6Poker : MonoBehaviour
    {
        public const int CARD_COUNT = 7;

        /// <summary>True for the SPROT view.</summary>
        [SerializeField]
        private bool mIsSportMode;
        /// <summary>Per slot: the card face (CARD) or the sport picture (SPROT).</summary>
        [SerializeField]
        private Image[] mCardImages;
        /// <summary>Per slot, SPROT only: the number drawn over the picture.</summary>
        [SerializeField]
        private Image[] mNumImages;
        /// <summary>Per slot: the frame that marks a card of the winning hand.</summary>
        [SerializeField]
        private GameObject[] mSelectMarks;
        [SerializeField]
        private Sprite mCardBackSprite;
        [SerializeField]
        private GameObject mLogo;
        [SerializeField]
        private GameObject mWinImg;
        [SerializeField]
        private GameObject mFulWinImg;
        [SerializeField]
        private Animator mCardAnimator;

        /// <summary>The cards the slots hold, left to right.</summary>
        private int[] mCards = new int[0];

        /// <summary>
        /// Starts a new hand: clears the win marks, logo and win images, then lays out the cards
        /// (face down when faceDown is set). A null or empty list leaves every slot hidden.
        /// </summary>
        public void Init(int[] cards, bool faceDown)
        {
            ClearSelectMarks();
            ShowLogo(false);
            SetActive(mWinImg, false);
            SetActive(mFulWinImg, false);
            GetPokerFromServer(cards, faceDown);
        }

        /// <summary>
        /// Lays out the cards the server sent, keeping the marks as they are.
        /// </summary>
        public void GetPokerFromServer(int[] cards, bool faceDown)
        {
            mCards = cards != null ? (int[])cards.Clone() : new int[0];
            for (int i = 0; i < mCardImages.Length; i++)
            {
                if (i < mCards.Length && mCards[i] > 0)
                {
                    ShowSlot(i, mCards[i], !faceDown);
                }
                else
                {
                    HideSlot(i);
                }
            }
        }

        /// <summary>
        /// Fixes the hand once the deal is over: every dealt card face up.
        /// </summary>
        public void SetHandCard(int[] cards)
        {
            GetPokerFromServer(cards, false);
        }

        /// <summary>
        /// The last three of the seven cards face up (true) or face down (false).
        /// </summary>
        public void ShowLastThreeCard(bool show)
        {
            for (int i = CARD_COUNT - 3; i < CARD_COUNT && i < mCards.Length && i < mCardImages.Length; i++)
            {
                if (mCards[i] > 0)
                {
                    ShowSlot(i, mCards[i], show);
                }
            }
        }

        public void ShowLogo(bool show)
        {
            SetActive(mLogo, show);
        }

        /// <summary>
        /// One step of the idle animation between rounds: the given cards face up from the left,
        /// the other slots hidden.
        /// </summary>
        public void ShowPokerAni(int[] nums)
        {
            for (int i = 0; i < mCardImages.Length; i++)
            {
                if (nums != null && i < nums.Length)
                {
                    ShowSlot(i, nums[i], true);
                }
                else
                {
                    HideSlot(i);
                }
            }
        }

        /// <summary>
        /// Marks the cards of the winning hand one after another, TWEEN_SELECT_WITE_TIME apart.
        /// The table runs it as a coroutine.
        /// </summary>
        public IEnumerator SelectWinCard(int[] keyCards)
        {
            ClearSelectMarks();
            if (keyCards == null)
            {
                yield break;
            }
            for (int i = 0; i < mCards.Length && i < mSelectMarks.Length; i++)
            {
                if (Array.IndexOf(keyCards, mCards[i]) >= 0)
                {
                    yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WITE_TIME);
                    SetActive(mSelectMarks[i], true);
                }
            }
        }

        /// <summary>
        /// Deals the cards that are not on the table yet, one at a time; a full hand of seven
        /// takes duration seconds. Cards already shown stay. onDone runs after the last card.
        /// The table runs it as a coroutine.
        /// </summary>
        public IEnumerator ShowCardAni2(int[] cards, float duration, Action onDone)
        {
            int[] shown = mCards;
            mCards = cards != null ? (int[])cards.Clone() : new int[0];
            float step = duration / CARD_COUNT;
            for (int i = 0; i < mCardImages.Length; i++)
            {
                if (i >= mCards.Length || mCards[i] <= 0)
                {
                    HideSlot(i);
                    continue;
                }
                if (i < shown.Length && shown[i] == mCards[i] && mCardImages[i].gameObject.activeSelf)
                {
                    continue;
                }
                HideSlot(i);
                yield return new WaitForSeconds(step);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CARD_DEALER));
                ShowSlot(i, mCards[i], true);
            }
            if (onDone != null)
            {
                onDone();
            }
        }

        public void ShowWinImg()
        {
            SetActive(mWinImg, true);
        }

        public void ShowFulWin()
        {
            SetActive(mFulWinImg, true);
        }

        /// <summary>
        /// Stops the cards' own animation and leaves them standing as they are.
        /// </summary>
        public void StopCardAnimator()
        {
            if (mCardAnimator != null)
            {
                mCardAnimator.enabled = false;
            }
        }

        private void ShowSlot(int slot, int card, bool faceUp)
        {
            if (slot >= mCardImages.Length)
            {
                return;
            }
            mCardImages[slot].gameObject.SetActive(true);
            Image num = mIsSportMode && slot < mNumImages.Length ? mNumImages[slot] : null;
            if (!faceUp)
            {
                mCardImages[slot].sprite = mCardBackSprite;
                SetActive(num, false);
            }
            else if (mIsSportMode)
            {
                Sprite man;
                Sprite numSprite;
                Color numColor;
                UIGame6Root.GetInstance().GetSportModeSprites(card, out man, out numSprite, out numColor);
                mCardImages[slot].sprite = man;
                if (num != null)
                {
                    num.gameObject.SetActive(numSprite != null);
                    num.sprite = numSprite;
                    num.color = numColor;
                }
            }
            else
            {
                mCardImages[slot].sprite = UIGame6Root.LoadPokerSprite(card);
            }
        }

        private void HideSlot(int slot)
        {
            if (slot < mCardImages.Length)
            {
                mCardImages[slot].gameObject.SetActive(false);
            }
            if (slot < mSelectMarks.Length)
            {
                SetActive(mSelectMarks[slot], false);
            }
        }

        private void ClearSelectMarks()
        {
            for (int i = 0; i < mSelectMarks.Length; i++)
            {
                SetActive(mSelectMarks[i], false);
            }
        }

        private static void SetActive(Component c, bool active)
        {
            if (c != null)
            {
                c.gameObject.SetActive(active);
            }
        }

        private static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }
    }
}
