/*
 * Shows one pot's comparison result. It hides every result item, plays a series sound chosen by
 * the first player's cardType, and shows the item for that card type with the key cards and notice
 * type. It then scales the root image's Y to 1. The items are serialized in card-type order, so
 * their order in the inspector must follow cardType - 1.
 */
using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 点数游戏结算页面
    /// </summary>
    public class UIPointResultPage : MonoBehaviour
    {
        [SerializeField]
        private UIPointResultItem[] mResultItemArray;
        [SerializeField]
        private Image mRootImage;

        void Start()
        {
        }

        void OnDestroy()
        {
            mResultItemArray = null;
            mRootImage = null;
        }
        
        /// <summary>
        /// 播放结算
        /// </summary>
        /// <param name="data">对应数据</param>
        public void DisplayPotResult(PotCmpRes data, float maxWinSeed)
        {
            // Only the first entry of CmpPlayerList decides the sound and the item shown, so the
            // list must not be empty.
            CmpPlayer[] res = data.CmpPlayerList;
            int[] keyCardIdList = data.ShowKeyCard;
            int winNoticeType = data.winNoticeType;
            if (res[0].cardType == 0)
            {
                Debug.LogError("cardType is 0 !!!");
            }

            // Hiding all items first leaves only this pot's item visible when a previous pot's
            // item was still showing.
            foreach (var itm in mResultItemArray)
            {
                itm.gameObject.SetActive(false);
            }

            // Card types 2 to 5 each have their own sound; type 1 and any other value play none.
            if (res[0].cardType == 2)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_BI_SERIES));
            }
            else if (res[0].cardType == 3)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_SMALL_SERIES));
            }
            else if (res[0].cardType == 4)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_TWIN_SERIES));
            }
            else if (res[0].cardType == 5)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_SIX_GOD));
            }

            // cardType 1 maps to mResultItemArray[0]; a cardType of 0 or below has no item and is
            // logged.
            if (res[0].cardType >= 1 && res[0].cardType - 1 < mResultItemArray.Length)
            {
                mResultItemArray[res[0].cardType - 1].ShowResult(keyCardIdList, winNoticeType);
            }
            else
            {
                Debug.LogError("类型 " + (res[0].cardType - 1) + " 不存在 ！！！！");
            }
            
            // Tweens the root's Y scale to 1 over 0.25 seconds with OutQuad easing; OnShowFinish
            // runs when the tween completes.
            var _tweenerTmp = mRootImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad);
            _tweenerTmp.OnComplete(OnShowFinish);
        }

        void OnShowFinish()
        {
            
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            
        }
    }
}
