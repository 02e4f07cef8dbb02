using UnityEngine;
using UnityEngine.UI;
using DominoProto;
using DG.Tweening;
 
namespace Game5
{
    /// <summary>
    /// Shows a round's comparison result by picking one result item from the first compared
    /// player's card type and growing the root image vertically into view.
    /// </summary>
    public class UIGame5ResultPage : MonoBehaviour
    {
        /// <summary>
        /// Result items in card-type order: the item at index cardType-1 displays that type, so
        /// cardType 1 uses element 0.
        /// </summary>
        [SerializeField]
        private UIGame5ResultItem[] mResultItemArray;     
        [SerializeField]
        private Image mRootImage;
 
        private void OnDisable()
        {
            
        }
 
        private void OnEnable()
        {
           
        }
 
        void Start()
        {
        }
 
        /// <summary>
        /// Only the first entry of CmpPlayerList decides what is shown, so the list must hold at
        /// least one player or the indexing throws.
        /// </summary>
        public void ShowResultPage(PotCmpRes potCmpRes, float showTime)
        {
            CmpPlayer[] cmpArray = potCmpRes.CmpPlayerList;
            int[] showIndex = potCmpRes.ShowKeyCard;
            int winNoticeType = potCmpRes.winNoticeType;
            
            // A card type of 0 is only logged here and the method goes on; it later fails the
            // range check as index -1.
            if(cmpArray[0].cardType == 0 )
            {
                Debug.LogError("cardType is 0 !!!");
            }
            // Every item is hidden first so a result from an earlier call does not stay visible
            // next to the new one.
            for(int i = 0;i < mResultItemArray.Length;i++)
            {
                mResultItemArray[i].gameObject.SetActive(false);
            }
            // Types 2 to 5 each play their own sound; type 1 and any other value play none.
            if(cmpArray[0].cardType == 2)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_BI_SERIES));            
            }
            else if(cmpArray[0].cardType == 3)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SMALL_SERIES));
            }
            else if(cmpArray[0].cardType == 4)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_TWIN_SERIES));
            }
            else if(cmpArray[0].cardType == 5)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SIX_GOD));
            }
            // For example, cardType 3 selects element 2; a value of 0 or above the array length
            // logs an error instead.
            if(cmpArray[0].cardType-1 >= 0 && cmpArray[0].cardType-1 < mResultItemArray.Length)
            {
                mResultItemArray[cmpArray[0].cardType-1].ShowResult(showIndex, winNoticeType);                
            }
            else
            {
                Debug.LogError("类型 " + (cmpArray[0].cardType-1) + " 不存在 ！！！！");
            }
            // Scales the root image's Y to 1 over 0.25 seconds with an OutQuad ease.
            mRootImage.rectTransform.DOScaleY(1,0.25f).SetEase(Ease.OutQuad).OnComplete(
                delegate()
                {
                }
                );
          
        } 
 
        void OnDestroy()
        {
            // Serialized references are cleared when the component is destroyed.
            mResultItemArray = null;
            mRootImage = null;
        }
    }
}
