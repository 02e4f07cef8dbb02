/*
 * Deals two card images out of a target image's position into their layout positions, and can move
 * them back again. Play only stores a due time for a card, and Update starts that card's
 * move-and-scale sequence once the time has passed. initUI runs from Awake and from every public
 * method. It records the layout positions once and reserves two tween ids per instance from a
 * static counter, so the Kill calls hit only this instance's sequences. StopAllAnimations,
 * MoveCardsToTarget and ResetCardPositions each first clear pending schedules and kill running
 * tweens before doing their own work.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4SendCardAnimation : MonoBehaviour
{

    [SerializeField]
    private Image[] mPokerImage;
    [SerializeField]
    private Image mTargetPokerImage;
    
    /// <summary>
    /// 是否已经初始化
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// 动画序列号
    /// </summary>
    private int mSeqId = 0;
 
    void Awake()
    {
        initUI();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Shared by all instances and advanced by two per initialized instance, so the first instance
    /// uses ids 1 and 2 and the second uses 3 and 4.
    /// </summary>
    public static int seqId = 1;
    public void Play(int index, float delay)
    { 
        initUI();

        // Both cards' deal sequences are killed, so playing card 0 also stops card 1 if it is
        // mid-flight.
        DOTween.Kill("seq" + mSeqId);
        DOTween.Kill("seq" + (mSeqId + 1));
        if (moveTweener[index] != null && moveTweener[index].IsActive())
        {
            //防止手动重置后，动画没来得及销毁
            moveTweener[index].Kill();
            moveTweener[index] = null;
        }
        // The delay is quartered: a delay of 2 makes the card start moving about 0.5 s later.
        mWillMoveTime[index] = Time.time + delay / 4f;
        // The card stays hidden until Update reveals it at the target position.
        mPokerImage[index].gameObject.SetActive(false);
    }

    public void StopAllAnimations()
    {
        initUI();
        // A value of -1 cancels a pending deal, because Update only fires for positive times.
        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;
        DOTween.Kill("seq" + mSeqId);
        DOTween.Kill("seq" + (mSeqId + 1));

        for (int i = 0; i < moveTweener.Length; i++)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                //防止手动重置后，动画没来得及销毁
                moveTweener[i].Kill();
                moveTweener[i] = null;
            }
        }

    
    }

    public void MoveCardsToTarget()
    {
        initUI();
        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;
        DOTween.Kill("seq" + mSeqId);
        DOTween.Kill("seq" + (mSeqId + 1));

        for (int i = 0; i < moveTweener.Length; i++)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                //防止手动重置后，动画没来得及销毁
                moveTweener[i].Kill();
                moveTweener[i] = null;
            }
        }

        // Both cards fly to the target's world position in 1 s and hide on arrival. The tweeners
        // are kept so a later call can kill them midway.
        moveTweener[0] = mPokerImage[0].rectTransform.DOMove(mTargetPokerImage.transform.position, 1f).SetEase(Ease.OutQuad).OnComplete(()=>
        {
            mPokerImage[0].gameObject.SetActive(false);
        });

        moveTweener[1] = mPokerImage[1].rectTransform.DOMove(mTargetPokerImage.transform.position, 1f).SetEase(Ease.OutQuad).OnComplete(()=>
        {
            mPokerImage[1].gameObject.SetActive(false);
        });

    }

    public void ResetCardPositions()
    {
        initUI();
        mWillMoveTime[0] = -1;
        mWillMoveTime[1] = -1;
        DOTween.Kill("seq" + mSeqId);
        DOTween.Kill("seq" + (mSeqId + 1));

        for (int i = 0; i < moveTweener.Length; i++)
        {
            if (moveTweener[i] != null && moveTweener[i].IsActive())
            {
                //防止手动重置后，动画没来得及销毁
                moveTweener[i].Kill();
                moveTweener[i] = null;
            }
        }

        mPokerImage[0].gameObject.SetActive(true);
        mPokerImage[0].transform.localScale = new Vector3(1,1,1);
        // A recorded position of exactly zero is skipped, and the card keeps its current position.
        if (mPosArray[0] != Vector3.zero)
        {
            mPokerImage[0].rectTransform.localPosition = mPosArray[0];
        }

        mPokerImage[1].gameObject.SetActive(true);
        mPokerImage[1].transform.localScale = new Vector3(1, 1, 1);
        if (mPosArray[1] != Vector3.zero)
        {
            mPokerImage[1].rectTransform.localPosition = mPosArray[1];
        }
    }
    void Update()
    {

        // The time is set to -1 before the sequence starts, so each Play call triggers exactly one
        // deal.
        if (mWillMoveTime[0] > 0 && mWillMoveTime[0] < Time.time)
        {
            mWillMoveTime[0] = -1;

            // The card starts at the target's world position at half scale. It moves back to its
            // recorded local position in 0.5 s while scaling to full size in 0.4 s, and Insert at
            // 0 makes both tweens start together.
            mPokerImage[0].transform.position = mTargetPokerImage.transform.position;
            mPokerImage[0].gameObject.SetActive(true);
            mPokerImage[0].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Sequence seq = DOTween.Sequence();
            seq.SetId("seq" + mSeqId);
            seq.Append(mPokerImage[0].rectTransform.DOLocalMove(mPosArray[0], 0.5f).SetEase(Ease.OutQuad));
            seq.Insert(0, mPokerImage[0].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutQuad));
        }
        if (mWillMoveTime[1] > 0 && mWillMoveTime[1] < Time.time)
        {
            mWillMoveTime[1] = -1;

            mPokerImage[1].transform.position = mTargetPokerImage.transform.position;
            mPokerImage[1].gameObject.SetActive(true);
            mPokerImage[1].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Sequence seq = DOTween.Sequence();
            seq.SetId("seq" + (mSeqId + 1));
            Debug.LogError("seq:" + seq.id);
            seq.Append(mPokerImage[1].rectTransform.DOLocalMove(mPosArray[1], 0.5f).SetEase(Ease.OutQuad));
            seq.Insert(0, mPokerImage[1].rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.4f).SetEase(Ease.OutQuad));
        }
    }

    // 用于记录初始的动画结束位置
    private Vector3[] mPosArray = new Vector3[2];

    // 位移动画控制器
    private DG.Tweening.Tweener[] moveTweener = new DG.Tweening.Tweener[2];

    /// <summary>
    /// 马上要开始的时间记录
    /// </summary>
    private float[] mWillMoveTime = new float[2];

  
    void initUI()
    {
        // The guard makes the positions come from the first call, normally Awake, before any
        // animation has moved the cards.
        if (!isInit)
        {
            mSeqId = seqId;
            seqId += 2;

            isInit = true;
            mPosArray[0] = mPokerImage[0].transform.localPosition;
            mPosArray[1] = mPokerImage[1].transform.localPosition;
        }
    }
}
