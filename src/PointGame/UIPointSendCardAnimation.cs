/*
 * Animates a hand of four card images that are dealt out from one source image into fanned slots
 * and gathered back into it, using DOTween. Play or DelayCard schedules one card by storing a due
 * time, and Update polls those times each frame. When a card is due, Update flies it from the
 * source to its slot while growing it from half to full size. On first initUI each instance
 * reserves four consecutive sequence ids, so one card's sequence can be killed without touching
 * other cards or other hands. The reset, stop and gather methods all first cancel pending due
 * times, sequences and stored tweeners, then optionally lay the cards out or send them back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
namespace PointGame
{
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        [SerializeField]
        private Image[] mPokerImage;
        [SerializeField]
        private Image mTargetPokerImage;

        /// <summary>
        /// Slot local positions for cards 0-3, captured from the scene in initUI or set by
        /// SetCardLayout; Vector3.zero marks a slot that the reset methods will not move a card to.
        /// </summary>
        private Vector3[] mPosArray = new Vector3[4];

        private bool isInit;
        /// <summary>
        /// Set by the layout methods so initUI keeps those slots instead of overwriting them with
        /// scene positions.
        /// </summary>
        private bool isChange;
        /// <summary>
        /// Next free sequence-id base, shared by all instances; each instance takes four ids, so
        /// the first gets 1-4 and the second 5-8.
        /// </summary>
        public static int seqId = 1;
        /// <summary>
        /// This instance's base id; card n uses the DOTween id "seq" + (mSeqId + n).
        /// </summary>
        private int mSeqId;
        /// <summary>
        /// Gather tweens from SendCards and MoveCardsToTarget: indexes 0-3 hold each card's move,
        /// 4-7 its scale.
        /// </summary>
        private Tweener[] moveTweener = new Tweener[8];

        /// <summary>
        /// Card most recently scheduled; Update uses it to decide which cards to poll.
        /// </summary>
        private int curCardCount = 0;
        /// <summary>
        /// Per-card Time.time at which the deal flight starts; -1 or the initial 0 means nothing is
        /// pending, since Update only acts on positive values that have already passed.
        /// </summary>
        private float[] mWillMoveTime = new float[4];
        /// <summary>
        /// Schedules card cardCount to be dealt after a quarter of moveTime, e.g. moveTime 2 at
        /// Time.time 10 gives a due time of 10.5; the card stays hidden until Update launches it.
        /// Only the move tweener at cardCount is killed, not its scale tweener at cardCount + 4.
        /// </summary>
        public void Play(int cardCount, float moveTime)
        {
            curCardCount = cardCount;
            initUI();
            // Only this card's own sequence is stopped, so other cards already mid-flight keep
            // animating when another card is scheduled.
            DOTween.Kill("seq" + (mSeqId + cardCount));
            if (moveTweener[cardCount] != null && moveTweener[cardCount].IsActive())
            {
                moveTweener[cardCount].Kill(false);
                moveTweener[cardCount] = null;
            }
            mWillMoveTime[cardCount] = Time.time + moveTime / 4f;
            mPokerImage[cardCount].gameObject.SetActive(false);
        }
        /// <summary>
        /// Runs the same steps as Play: cancels this card's sequence and move tweener, sets its due
        /// time to now plus moveTime / 4 and hides it until Update deals it.
        /// </summary>
        public void DelayCard(int cardCount, float moveTime)
        {
            curCardCount = cardCount;
            initUI();
            DOTween.Kill("seq" + (mSeqId + cardCount));
            if (moveTweener[cardCount] != null && moveTweener[cardCount].IsActive())
            {
                moveTweener[cardCount].Kill(false);
                moveTweener[cardCount] = null;
            }
            mWillMoveTime[cardCount] = Time.time + moveTime / 4f;
            mPokerImage[cardCount].gameObject.SetActive(false);
        }
        /// <summary>
        /// Launches each scheduled card whose due time has passed, setting its time to -1 first so
        /// it fires only once.
        /// </summary>
        private void Update()
        {
            // Counts up to 3 poll cards 0-2 together; count 3 also polls card 3.
            if (curCardCount <= 3)
            {
                // A sequence is built each frame; cards that come due in the same frame are
                // appended to it, so their moves play one after another, while every scale tween
                // is inserted at time 0 and runs alongside the first move.
                Sequence seq = DOTween.Sequence();
                for (int i = 0; i < 3; i++)
                {
                    int j = i;
                    if (mWillMoveTime[j] > 0f && mWillMoveTime[j] < Time.time)
                    {
                        // Each due card overwrites the id, so the shared sequence ends up with the
                        // id of the last card due in this frame.
                        seq.SetId("seq" + (mSeqId + i));
                        mWillMoveTime[j] = -1f;
                        // The card starts at the source's world position and then tweens its local
                        // position to the slot; the 0.4 s growth from half scale finishes before
                        // the 0.5 s move.
                        mPokerImage[j].transform.position = mTargetPokerImage.transform.position;
                        mPokerImage[j].gameObject.SetActive(true);
                        mPokerImage[j].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        seq.Append(mPokerImage[j].rectTransform.DOLocalMove(mPosArray[j], 0.5f).SetEase(Ease.OutBack));
                        seq.Insert(0f, mPokerImage[j].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutBack));
                    }
                }
            }
            if (curCardCount == 3)
            {
                // Card 3 gets its own sequence, and after it lands CheckHideCard may hide it
                // again.
                if (mWillMoveTime[3] > 0f && mWillMoveTime[3] < Time.time)
                {
                    mWillMoveTime[3] = -1f;
                    mPokerImage[3].transform.position = mTargetPokerImage.transform.position;
                    mPokerImage[3].gameObject.SetActive(true);
                    mPokerImage[3].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    Sequence seq = DOTween.Sequence();
                    seq.SetId("seq" + (mSeqId + 3));
                    seq.Append(mPokerImage[3].rectTransform.DOLocalMove(mPosArray[3], 0.5f).SetEase(Ease.OutBack).OnComplete(CheckHideCard));
                    seq.Insert(0f, mPokerImage[3].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutBack));
                }
            }
        }
        /// <summary>
        /// Runs its body once per instance: claims four sequence ids and, unless a layout was
        /// already set, records the cards' current local positions as their slots. Every public
        /// entry point calls it, so the ids exist before any Kill uses them.
        /// </summary>
        private void initUI()
        {
            if (!isInit)
            {
                mSeqId = seqId;
                seqId += 4;
                isInit = true;
                if (!isChange)
                {
                    mPosArray[0] = mPokerImage[0].transform.localPosition;
                    mPosArray[1] = mPokerImage[1].transform.localPosition;
                    mPosArray[2] = mPokerImage[2].transform.localPosition;
                    mPosArray[3] = mPokerImage[3].transform.localPosition;
                }
            }
        }
        /// <summary>
        /// Cancels all pending deals, this instance's four sequences and all eight gather tweens,
        /// leaving the cards wherever they currently are.
        /// </summary>
        public void ClearMoves()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill(false);
                    moveTweener[i] = null;
                }
            }
        }
        /// <summary>
        /// Fans the four slots out from pos with fixed offsets and sets z to 0, e.g. pos (100, 50)
        /// gives (100, 50), (130, 57), (160, 54), (190, 46).
        /// </summary>
        public void SetCardLayout(Vector3 pos)
        {
            mPosArray[0] = new Vector3(pos.x, pos.y, 0f);
            mPosArray[1] = new Vector3(pos.x + 30f, pos.y + 7f, 0f);
            mPosArray[2] = new Vector3(pos.x + 60f, pos.y + 4f, 0f);
            mPosArray[3] = new Vector3(pos.x + 90f, pos.y - 4f, 0f);
            isChange = true;
        }
        /// <summary>
        /// After cancelling everything, returns without laying out cards when the parent object is
        /// named PokerGame. Otherwise it shows the first cardCountEx cards at full scale on their
        /// slots; cardCountEx must not exceed 4, the size of mPosArray, and showCards false leaves
        /// the cards as they are.
        /// </summary>
        public void ResetAndShowCards(int cardCountEx = 3, bool showCards = true)
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill(false);
                    moveTweener[i] = null;
                }
            }
            if (transform.parent.gameObject.name == "PokerGame" )
            {
                return;
            }
            for (int i = 0; i < cardCountEx; i++)
            {
                if (showCards)
                {
                    mPokerImage[i].gameObject.SetActive(true);
                    mPokerImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    if (mPosArray[i] != Vector3.zero)
                    {
                        mPokerImage[i].rectTransform.localPosition = mPosArray[i];
                    }
                }
            }
        }
        /// <summary>
        /// Gathers all four cards into the source image: each moves to the source's world position
        /// in 1 s while shrinking to half size in 0.4 s, and is hidden when its move completes. The
        /// stored tweeners let later calls kill this gather.
        /// </summary>
        public void SendCards()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill(false);
                    moveTweener[i] = null;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                moveTweener[index] = mPokerImage[index].rectTransform.DOMove(mTargetPokerImage.transform.position, 1f).SetEase(Ease.OutBack).OnComplete(delegate
                {
                    mPokerImage[index].gameObject.SetActive(false);
                });
                moveTweener[index + 4] = mPokerImage[index].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.OutBack);
            }
        }
        /// <summary>
        /// Performs the same gather as SendCards, cancelling everything first, then flying all four
        /// cards to the source image and hiding each on arrival.
        /// </summary>
        public void MoveCardsToTarget()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill(false);
                    moveTweener[i] = null;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                moveTweener[index] = mPokerImage[index].rectTransform.DOMove(mTargetPokerImage.transform.position, 1f).SetEase(Ease.OutBack).OnComplete(delegate
                {
                    mPokerImage[index].gameObject.SetActive(false);
                });
                moveTweener[index + 4] = mPokerImage[index].rectTransform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).SetEase(Ease.OutBack);
            }
        }
        /// <summary>
        /// Cancels pending deals, sequences and gather tweens, with the same effect as ClearMoves.
        /// </summary>
        public void StopAll()
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill(false);
                    moveTweener[i] = null;
                }
            }
        }

        void Start()
        {

        }
        /// <summary>
        /// Works like ResetAndShowCards, but here showCards is part of the loop condition, so false
        /// skips the loop entirely.
        /// </summary>
        public void ResetCards(int cardCountEx = 3, bool showCards = true)
        {
            initUI();
            mWillMoveTime[0] = -1f;
            mWillMoveTime[1] = -1f;
            mWillMoveTime[2] = -1f;
            mWillMoveTime[3] = -1f;
            DOTween.Kill("seq" + mSeqId);
            DOTween.Kill("seq" + (mSeqId + 1));
            DOTween.Kill("seq" + (mSeqId + 2));
            DOTween.Kill("seq" + (mSeqId + 3));
            for (int i = 0; i < moveTweener.Length; i++)
            {
                if (moveTweener[i] != null && moveTweener[i].IsActive())
                {
                    moveTweener[i].Kill(false);
                    moveTweener[i] = null;
                }
            }
            if (transform.parent.gameObject.name == "PokerGame")
            {
                return;
            }
            for (int i = 0; i < cardCountEx && showCards; i++)
            {
                mPokerImage[i].gameObject.SetActive(true);
                mPokerImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
                if (mPosArray[i] != Vector3.zero)
                {
                    mPokerImage[i].rectTransform.localPosition = mPosArray[i];
                }
            }
        }
        /// <summary>
        /// Sets the same fanned slots as SetCardLayout, e.g. pos (0, 0) gives (0, 0), (30, 7), (60,
        /// 4), (90, -4).
        /// </summary>
        public void SetCardLayoutAt(Vector3 pos)
        {
            mPosArray[0] = new Vector3(pos.x, pos.y, 0f);
            mPosArray[1] = new Vector3(pos.x + 30f, pos.y + 7f, 0f);
            mPosArray[2] = new Vector3(pos.x + 60f, pos.y + 4f, 0f);
            mPosArray[3] = new Vector3(pos.x + 90f, pos.y - 4f, 0f);
            isChange = true;
        }
        /// <summary>
        /// Claims sequence ids and captures slots as soon as the component wakes, so a layout set
        /// afterwards overwrites the captured positions.
        /// </summary>
        private void Awake()
        {
            initUI();
        }
        /// <summary>
        /// Called when card 3 lands; looks up UIPointPlayer on this object's grandparent and hides
        /// card 3 if IsPlayerFolded returns true.
        /// </summary>
        void CheckHideCard()
        {
            if (transform.parent.parent.GetComponent<UIPointPlayer>().IsPlayerFolded())
            {
                mPokerImage[3].gameObject.SetActive(false);
            }
        }
    }
}
