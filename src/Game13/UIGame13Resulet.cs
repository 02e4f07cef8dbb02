using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// The Sicbo result box: the three dice (1-based faces, as the server sends them), the win or
    /// lose amount, and on a win a chip that flies from the win picture to the balance. Twin of
    /// Game12.UIGame12Resulet.
    /// </summary>
    public class UIGame13Resulet : MonoBehaviour
    {
        [SerializeField] private Text m_MidWinValueText;
        [SerializeField] private Image[] m_MidWInImg;
        [SerializeField] private Image[] m_LeftWinImg;
        [SerializeField] private Image m_MidInfoImg;
        [SerializeField] private Image m_LeftWinValBgImgH;
        [SerializeField] private Sprite m_WinInfoSpt;
        [SerializeField] private Sprite m_LoseInfoSpt;
        /// <summary>
        /// Where the chip lands in each layout; the chip that flies there is a copy made in Awake.
        /// </summary>
        [SerializeField] private Transform m_FlyChipH;
        [SerializeField] private Transform m_FlyChipV;

        private Tweener ChipFlyHTweener;
        private Tweener ChipFlyVTweener;
        private Image CurWinImgH;
        private Image CurWinImgV;
        private Transform mFlyChipH;
        private Transform mFlyChipV;

        /// <summary>
        /// Runs when the box is first shown, before ShowResult uses these.
        /// </summary>
        private void Awake()
        {
            CurWinImgH = m_LeftWinValBgImgH;
            CurWinImgV = m_MidInfoImg;
            if (m_FlyChipH != null)
            {
                mFlyChipH = Instantiate(m_FlyChipH, m_FlyChipH.parent);
            }
            if (m_FlyChipV != null)
            {
                mFlyChipV = Instantiate(m_FlyChipV, m_FlyChipV.parent);
            }
        }

        /// <summary>
        /// Fills the box: dice must hold three faces 1..6 (otherwise nothing changes); the amount
        /// and the win/lose picture are shown only when writeValue is set (the player had bets).
        /// </summary>
        public void ApplyResult(bool isWin, int[] dice, long winLose, bool writeValue)
        {
            if (dice == null || dice.Length != 3)
            {
                Debug.LogError("error in set result + " + dice);
                return;
            }
            for (int i = 0; i < dice.Length; i++)
            {
                m_MidWInImg[i].sprite = UIGame13Root.Instance().GetCardTypeSprite(dice[i]);
                m_LeftWinImg[i].sprite = UIGame13Root.Instance().GetCardTypeSprite(dice[i]);
            }
            if (writeValue)
            {
                m_MidInfoImg.transform.parent.gameObject.SetActive(true);
                m_MidWinValueText.gameObject.SetActive(true);
                m_MidWinValueText.text = winLose < 0 ? "-" + CoinFormatter.MoneyMinus(-winLose) : CoinFormatter.MoneyMinus(winLose);
                m_MidWinValueText.rectTransform.sizeDelta = new Vector2(m_MidWinValueText.preferredWidth, m_MidWinValueText.rectTransform.sizeDelta.y);
                m_MidInfoImg.sprite = isWin ? m_WinInfoSpt : m_LoseInfoSpt;
            }
            else
            {
                m_MidInfoImg.transform.parent.gameObject.SetActive(false);
                m_MidWinValueText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the box; with flyChip (the player won something) a chip flies from the win picture
        /// of each layout to its landing place after half a second.
        /// </summary>
        public void ShowResult(bool flyChip)
        {
            gameObject.SetActive(true);
            ClearChipTween();
            ChipFlyHTweener = ShowWin(CurWinImgH, mFlyChipH, m_FlyChipH, flyChip);
            ChipFlyVTweener = ShowWin(CurWinImgV, mFlyChipV, m_FlyChipV, flyChip);
        }

        private static Tweener ShowWin(Image winImg, Transform chip, Transform target, bool flyChip)
        {
            if (winImg == null)
            {
                return null;
            }
            winImg.gameObject.SetActive(true);
            if (chip == null || !flyChip)
            {
                return null;
            }
            chip.position = winImg.transform.position;
            chip.gameObject.SetActive(true);
            return chip.DOMove(target.position, BetUiHelper.DefaultFadeY).SetDelay(0.5f).SetEase(Ease.OutQuad).OnComplete(() => HideChip(chip));
        }

        /// <summary>
        /// Hides the box, its win pictures and the flying chips.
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
        }

        /// <summary>
        /// Kill does not run OnComplete, so the chips are hidden here.
        /// </summary>
        private void ClearChipTween()
        {
            if (ChipFlyHTweener != null)
            {
                ChipFlyHTweener.Kill();
            }
            if (ChipFlyVTweener != null)
            {
                ChipFlyVTweener.Kill();
            }
            ChipFlyHTweener = null;
            ChipFlyVTweener = null;
            HideChip(mFlyChipH);
            HideChip(mFlyChipV);
        }

        private static void HideChip(Transform chip)
        {
            if (chip != null)
            {
                chip.gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            ClearChipTween();
        }
    }
}
