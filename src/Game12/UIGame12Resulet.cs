/*
 * Shows a round's result: three card images in two places, a signed win amount with a win or lose
 * badge, and a flying chip in each of two layouts. Awake clones both chip templates under the same
 * parents. The clones become the moving chips, and the templates' positions serve as flight
 * targets. ApplyResult fills the cards and text, while ShowResult only activates the panel and,
 * when asked, starts the chip flights, so ApplyResult must come first. HideResult and
 * ClearChipTween kill the tweens and hide the clones.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
    public class UIGame12Resulet : MonoBehaviour
    {
        #region [Inspector]
        [SerializeField] private Text m_MidWinValueText;
        [SerializeField] private Image[] m_MidWInImg;
        [SerializeField] private Image[] m_LeftWinImg;
        [SerializeField] private Image m_MidInfoImg;
        [SerializeField] private Image m_LeftWinValBgImgH;
        [SerializeField] private Sprite m_WinInfoSpt;
        [SerializeField] private Sprite m_LoseInfoSpt;
        [SerializeField] private Transform m_FlyChipH;
        [SerializeField] private Transform m_FlyChipV;
        
        #endregion

        #region [Unity]
        /// <summary>
        /// CurWinImgH and CurWinImgV are set only here, so the chip flights always start from these
        /// two images.
        /// </summary>
        void Awake()
        {
            CurWinImgH = m_LeftWinValBgImgH;
            CurWinImgV = m_MidInfoImg;
            // Cloning leaves the template in place: its position is read later as the flight
            // target, and the clone is what moves.
            mFlyChipH = Instantiate(m_FlyChipH, m_FlyChipH.parent);
            mFlyChipV = Instantiate(m_FlyChipV, m_FlyChipV.parent);
        }
        #endregion
        
        #region [public]
        Tweener ChipFlyHTweener, ChipFlyVTweener;
        Image CurWinImgH;
        Image CurWinImgV;
        Transform mFlyChipH;
        Transform mFlyChipV;
        private bool IsWin;
        /// <summary>
        /// leftSlotResult must hold exactly three entries; anything else, including null, logs and
        /// returns before IsWin or any image changes. The same card sprite is written at index i
        /// into both m_MidWInImg and m_LeftWinImg, so each of those arrays needs at least three
        /// elements.
        /// </summary>
        public void ApplyResult(bool isWin, int[] leftSlotResult, long midRollWin, bool writeValue)
        {
            if(leftSlotResult == null || leftSlotResult.Length != 3)
            {
                Debug.LogError("error in set result + " + leftSlotResult);
                return; 
            }
            
            IsWin = isWin;
            for (int i = 0; i < leftSlotResult.Length; i++)
            {
                m_MidWInImg[i].sprite = UIGame12Root.GetInstance().GetCardSprite( leftSlotResult[i]);

                m_LeftWinImg[i].sprite = UIGame12Root.GetInstance().GetCardSprite(leftSlotResult[i]);
            }

            if (writeValue)
            {
                m_MidInfoImg.transform.parent.gameObject.SetActive(true);
                m_MidWinValueText.gameObject.SetActive(true);
                // A negative amount is formatted from its absolute value with a leading minus, so
                // -1500 becomes "-" + CoinFormatter.MoneyMinus(1500).
                if (midRollWin < 0)
                {
                    m_MidWinValueText.text = "-" + CoinFormatter.MoneyMinus(-midRollWin);
                }
                else
                {
                    m_MidWinValueText.text = CoinFormatter.MoneyMinus(midRollWin);
                }
                // The rect is widened to the text's preferred width so the new string fits; the
                // height is kept.
                m_MidWinValueText.rectTransform.sizeDelta = new Vector2(m_MidWinValueText.preferredWidth, m_MidWinValueText.rectTransform.sizeDelta.y);
                // The badge follows isWin alone, not the sign of midRollWin.
                m_MidInfoImg.sprite = isWin ? m_WinInfoSpt : m_LoseInfoSpt;
            }
            else
            {
                // With writeValue false, both the amount text and the badge's parent object are
                // hidden.
                m_MidInfoImg.transform.parent.gameObject.SetActive(false);
                m_MidWinValueText.gameObject.SetActive(false);
            }
            
        }

        public void ShowResult(bool writeResult)
        {
            gameObject.SetActive(true);

            // Killing the old flights first stops a repeated ShowResult from leaving two tweens
            // moving the same chip.
            ClearChipTween();
            
            if (CurWinImgH != null)
            {
                CurWinImgH.gameObject.SetActive(true);
                if (mFlyChipH)
                {
                    if (writeResult)
                    {
                        // The chip is placed on the win image, then after a 0.5 s delay it moves
                        // to the template's position over GameTables.AnimationSpeedB seconds with
                        // OutQuad easing. It hides itself when the tween completes.
                        mFlyChipH.transform.position = CurWinImgH.transform.position;
                        mFlyChipH.gameObject.SetActive(true);
                        ChipFlyHTweener = mFlyChipH.DOMove(m_FlyChipH.position, GameTables.AnimationSpeedB).SetDelay(0.5f).SetEase(Ease.OutQuad).OnComplete(Hide_UIGame12Result_HChip);
                    }
                    else
                    {
                        mFlyChipH.gameObject.SetActive(false);
                    }
                }
            }
            if (CurWinImgV != null)
            {
                CurWinImgV.gameObject.SetActive(true);
                if (mFlyChipV)
                {
                    if (writeResult)
                    {
                        mFlyChipV.transform.position = CurWinImgV.transform.position;
                        mFlyChipV.gameObject.SetActive(true);
                        ChipFlyVTweener = mFlyChipV.DOMove(m_FlyChipV.position, GameTables.AnimationSpeedB).SetDelay(0.5f).SetEase(Ease.OutQuad).OnComplete(Hide_UIGame12Result_VChip);
                    }
                    else
                    {
                        mFlyChipV.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// By default, DOTween's Kill does not fire OnComplete, so the clones are hidden here
        /// explicitly rather than by their completion callbacks.
        /// </summary>
        private void ClearChipTween()
        {
            if (ChipFlyHTweener != null)
                ChipFlyHTweener.Kill();
            if (ChipFlyVTweener != null)
                ChipFlyVTweener.Kill();
            ChipFlyHTweener = null;
            ChipFlyVTweener = null;
            if (mFlyChipH)
            {
                mFlyChipH.gameObject.SetActive(false);
            }
            if (mFlyChipV)
            {
                mFlyChipV.gameObject.SetActive(false);
            }
        }

        #endregion

        #region [Destroy]
        /// <summary>
        /// Only inspector references are cleared; the cloned chips and any tweens are not touched
        /// here.
        /// </summary>
        private void OnDestroy()
        {
            m_MidWinValueText = null;
            m_MidWInImg = null;
            m_LeftWinImg = null;
            m_MidInfoImg = null;
            m_LeftWinValBgImgH = null;
            m_WinInfoSpt = null;
            m_LoseInfoSpt = null;
            m_FlyChipH = null;
            m_FlyChipV = null;
        }
        #endregion

        /// <summary>
        /// After the panel is deactivated, the tweens are killed and both win images and both chips
        /// are hidden, so a later ShowResult starts from a hidden state.
        /// </summary>
        public void HideResult()
        {
            gameObject.SetActive(false);
            ClearChipTween();
            if (CurWinImgH != null)
            {
                CurWinImgH.gameObject.SetActive(false);
            }
            if (CurWinImgV != null)
            {
                CurWinImgV.gameObject.SetActive(false);
            }
            if(mFlyChipH != null)
                mFlyChipH.gameObject.SetActive(false);
            if(mFlyChipV != null)
                mFlyChipV.gameObject.SetActive(false);
        }
        
        /// <summary>
        /// OnComplete callbacks for the two chip tweens; each hides only its own chip once it
        /// reaches the target.
        /// </summary>
        void Hide_UIGame12Result_HChip()
        {
            mFlyChipH.gameObject.SetActive(false);
        }
        void Hide_UIGame12Result_VChip()
        {
            mFlyChipV.gameObject.SetActive(false);
        }
    }
}
