/*
 * Fills a result row from an array of card values: each text slot gets the rank text for its
 * value, an optional particle effect is shown and restarted, the flush image takes the suit sprite
 * of the first value, and the row is then made visible.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4ResultItem : MonoBehaviour
{
    [SerializeField]
    Text[] mPokerArray;

    [SerializeField]
    Image mFlushImage;

    [SerializeField]
    GameObject mPaticObj;

    private void Start()
    {
       
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    void OnDestroy()
    {
        mPokerArray = null;
        mFlushImage = null;
        mPaticObj = null;
    }

    public void SetPokerResult(int[] pokers, int type)
    {
        // The loop runs over the text slots, not the input, so extra values are ignored and each
        // slot without a value keeps its old text and logs one error.
        for (int i = 0; i < mPokerArray.Length; i++)
        {
            if (i < pokers.Length)
            {
                mPokerArray[i].text = CardSpriteLoader.GetRankText(pokers[i]);
            }
            else
            {
                Debug.LogError("数据不一致 ！！！");
            }
        }

        if (mPaticObj != null)
        {
            mPaticObj.SetActive(true);
            var p = mPaticObj.GetComponent<ParticleSystem>();
            if (p != null)
            {
                p.Play();
            }
        }

        if (mFlushImage != null)
        {
            // The suit comes from pokers[0] alone, whatever the other values are.
            mFlushImage.sprite = CardSpriteLoader.LoadSuitSprite(pokers[0]);
        }

        gameObject.SetActive(true);
    }
}
