/*
 * Writes card ranks from an int array into a row of labels, sets a suit sprite from the first
 * card, plays an optional particle effect, then shows the row. ShowResult and DisplayResult run
 * identical steps.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5ResultItem : MonoBehaviour
    {
        [SerializeField]
        Text[] mPokerArray;
        [SerializeField]
        Image mFlushImage;
        [SerializeField]
        GameObject mPaticObj;
        void Start()
        {

        }

        void OnDestroy()
        {
            mPokerArray = null;
            mFlushImage = null;
            mPaticObj = null;
        }
        public void ShowResult(int[] array, int size)
        {
            
            for (int i = 0; i < mPokerArray.Length; i++)
            {
                // If the array is shorter than the labels, the remaining labels keep their old
                // text and one error is logged per missing card; for example, 5 labels and 3
                // values give two logs.
                if (i < array.Length)
                {
                    mPokerArray[i].text = CardResources.GetRankText(array[i]);
                }
                else
                {
                    Debug.LogError("数据不一致 ！！！");
                }
            }
            if (mPaticObj != null)
            {
                // The effect object is activated before Play, and Play runs only if that object
                // carries a ParticleSystem.
                mPaticObj.SetActive(true);
                ParticleSystem particlesys = mPaticObj.GetComponent<ParticleSystem>();
                if (particlesys != null)
                {
                    particlesys.Play();
                }
            }
            if (mFlushImage !=null)
            {
                // Only the first card is read for the suit, so an empty array throws here whenever
                // the image is assigned.
                mFlushImage.sprite = CardResources.GetSuitSignSprite(array[0]);
            }
            // The row becomes visible only after all content is set.
            gameObject.SetActive(true);
        }
        void OnDisable()
        {
            
        }
        void OnEnable()
        {
        }

        /// <summary>
        /// Same steps as ShowResult.
        /// </summary>
        public void DisplayResult(int[] array, int size)
        {

            for (int i = 0; i < mPokerArray.Length; i++)
            {
                if (i < array.Length)
                {
                    mPokerArray[i].text = CardResources.GetRankText(array[i]);
                }
                else
                {
                    Debug.LogError("数据不一致 ！！！");
                }
            }
            if (mPaticObj != null)
            {
                mPaticObj.SetActive(true);
                ParticleSystem particlesys = mPaticObj.GetComponent<ParticleSystem>();
                if (particlesys != null)
                {
                    particlesys.Play();
                }
            }
            if (mFlushImage != null)
            {
                mFlushImage.sprite = CardResources.GetSuitSignSprite(array[0]);
            }
            gameObject.SetActive(true);
        }
    }
}
