using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// The Sicbo table: holds the 52 bet areas (UIGame13TableChipsItem), passes UIGame13Root's
    /// amounts, lights and click lock on to them, picks each area's chip picture and moves the two
    /// table layouts when betting closes. Twin of Game12.UIGame12TableChips, under the same member
    /// names.
    /// </summary>
    public class UIGame13TableChips : MonoBehaviour
    {
        [SerializeField]
        private UIGame13TableChipsItem mTableChipsItem;
        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;
        [SerializeField]
        private RectTransform mTableTextH;
        [SerializeField]
        private RectTransform mTableTextV;
        [SerializeField]
        private Sprite[] mChipsSprite;
        [SerializeField]
        private Sprite mErrorBetSprite;

        private UIGame13TableChipsItem CurTableChipsItem;
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        /// <summary>
        /// Binds the bet areas and their click; every other member needs it to have run.
        /// </summary>
        public void Init()
        {
            CurTableChipsItem = mTableChipsItem;
            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = Vector3.one;
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();
                // Assigned, not added, so a second Init does not bet twice per click.
                CurTableChipsItem.onTableClickEvent = new UIGame13TableChipsItem.ChipClickHandler(OnTableClicked);
                // Also creates the list of pulse tweens that lighting an area adds to.
                CurTableChipsItem.DisableAllHighlights();
            }
        }

        /// <summary>
        /// Turns off the winning-area lights of the last round.
        /// </summary>
        public void ResetHighlights()
        {
            CurTableChipsItem.ResetTextRoots();
        }

        /// <summary>
        /// Moves both layouts of the table: rotated (betting closed, the table tilts back to show
        /// the dice) or flat (betting open), with a tween when animate is set.
        /// </summary>
        public void ApplyOrientation(bool isRotated, bool animate)
        {
            KillTableTweens();
            Vector2 targetPos = isRotated ? BetUiHelper.TitleOffset : Vector2.zero;
            Vector2 verTargetPos = isRotated ? BetUiHelper.ButtonOffset : Vector2.zero;
            Vector2 targetRotation = isRotated ? BetUiHelper.IconOffset : Vector2.zero;
            Vector3 targetScale = isRotated ? BetUiHelper.PressedScale : Vector3.one;
            Vector3 verTargetScale = isRotated ? BetUiHelper.DimmedScale : Vector3.one;
            ApplyTransform(mTableImgH, targetPos, targetRotation, targetScale, TableTweenersH, animate);
            ApplyTransform(mTableTextH, targetPos, targetRotation, targetScale, TableTweenersH, animate);
            ApplyTransform(CurTableChipsItem.GetFirstChildRect(), targetPos, targetRotation, targetScale, TableChipsTweenersH, animate);
            // The vertical layout never tilts; only its place and size change.
            ApplyTransform(mTableImgV, verTargetPos, Vector3.zero, verTargetScale, TableTweenersV, animate);
            ApplyTransform(mTableTextV, verTargetPos, Vector3.zero, verTargetScale, TableTweenersV, animate);
            ApplyTransform(CurTableChipsItem.GetRightChildRect(), verTargetPos, Vector3.zero, verTargetScale, TableChipsTweenersV, animate);
            CurTableChipsItem.SetButtonScale(isRotated);
        }

        /// <summary>
        /// The chip picture of an area from its amounts (-1 counts as none): the error picture for
        /// an area out of its limits, the first picture when empty, otherwise the picture of the
        /// room's chip level the amount reaches (as Game12.UIGame12TableChips.GetChipSprite).
        /// </summary>
        public Sprite GetBlockIconSprite(long currentBet, long addedBet, Image chipImage, bool isError = false)
        {
            if (isError)
            {
                return mErrorBetSprite;
            }
            int[] levels = UIGame13Root.Instance().GetBlindShowListsAlt();
            if (levels == null || levels.Length < 2)
            {
                return mChipsSprite[0];
            }
            currentBet = currentBet == -1L ? 0L : currentBet;
            addedBet = addedBet == -1L ? 0L : addedBet;
            long temp = currentBet + addedBet;
            if (temp == 0L)
            {
                return mChipsSprite[0];
            }
            if (temp < levels[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            int sliTemp = -1;
            bool flag = true;
            long oneChip = UIGame13Root.Instance().OneChip2();
            for (int i = 0; i < levels.Length - 2; i++)
            {
                if (levels[i] <= temp && temp < levels[i + 1])
                {
                    sliTemp = i;
                }
                if (oneChip == levels[i])
                {
                    flag = false;
                }
            }
            sliTemp = sliTemp != -1 ? sliTemp : levels.Length - 2;
            if (oneChip == levels[levels.Length - 2])
            {
                flag = false;
            }
            if (flag)
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            return mChipsSprite[sliTemp];
        }

        public void EnableTable()
        {
            CurTableChipsItem.SetCanClick(true);
        }

        public void DisableTable()
        {
            CurTableChipsItem.SetCanClick(false);
        }

        public void HighlightChip(int index)
        {
            CurTableChipsItem.SetChipLightChecked(index, true);
        }

        public void ClearBetDisplays()
        {
            CurTableChipsItem.ResetChipStates();
        }

        /// <summary>
        /// Shows an area's amounts: the table total, this player's confirmed and pending chips (-1
        /// leaves one as it is, 0 clears it); isError shows the out-of-limits picture.
        /// </summary>
        public void SetBetAmounts(int betIndex, long allBet, long myBet, long myWillBet, bool isError = false)
        {
            CurTableChipsItem.SetChipAmounts(betIndex, allBet, myBet, myWillBet, isError);
        }

        private void OnTableClicked(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }
            UIGame13Root.Instance().PlaceBetOnNumber(index);
        }

        private void KillTableTweens()
        {
            foreach (Tweener[] tweeners in new[] { TableTweenersH, TableTweenersV, TableChipsTweenersH, TableChipsTweenersV })
            {
                for (int i = 0; i < tweeners.Length; i++)
                {
                    if (tweeners[i] != null)
                    {
                        tweeners[i].Kill(false);
                        tweeners[i] = null;
                    }
                }
            }
        }

        private void ApplyTransform(RectTransform target, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool animate)
        {
            if (target == null)
            {
                return;
            }
            if (animate)
            {
                tweeners[0] = target.DOLocalMove(position, BetUiHelper.DefaultFadeY, false);
                tweeners[1] = target.DOLocalRotate(rotation, BetUiHelper.DefaultFadeY, RotateMode.Fast);
                tweeners[2] = target.DOScale(scale, BetUiHelper.DefaultFadeY);
            }
            else
            {
                target.localPosition = position;
                target.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                target.localScale = scale;
            }
        }
    }
}
