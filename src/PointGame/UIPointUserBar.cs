using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace PointGame
{
    /// <summary>
    /// The pre-selection bar shown to a seated player while another seat acts: the player may pick
    /// what to do when the turn comes. The pick is the root's pre-select index (item i is pick
    /// i + 1: 1 fold, 2 check or fold, 3 check, 4 call any, 5 call, 6 call any or all in), which
    /// UIPointTurnBar plays when the turn comes.
    /// </summary>
    public class UIPointUserBar : UIPointUserBar<UIPointUserBarItem>
    {
        /// <summary>The server's pre-selection: the bar is shown with the current picks.</summary>
        public void OnPreSelection(DominoProto.SC_SUBS_PRE_SELECTION preSelection)
        {
            ShowBar();
        }

        /// <summary>The turn came or the hand ended: the bar slides out; the pick is kept for the turn bar.</summary>
        public void ExitPreSelect()
        {
            HideBar();
        }

        /// <summary>Someone raised: a pick made before no longer holds.</summary>
        public void CheckCard()
        {
            ClearPick();
        }

        /// <summary>A new hand: no pick.</summary>
        public void ClearLogData()
        {
            ClearPick();
        }

        /// <summary>Entering the room: the bar is hidden at once and holds no pick.</summary>
        public void InitUI()
        {
            ResetBar();
        }

        protected override bool IsSelected(UIPointUserBarItem item)
        {
            return item.IsSelected();
        }

        protected override void Select(UIPointUserBarItem item)
        {
            item.Select();
            item.PlayAnimation();
        }

        protected override void Deselect(UIPointUserBarItem item)
        {
            item.Deselect();
        }

        protected override void SetPick(int pick)
        {
            if (RootForPointGame.Instance() != null)
            {
                RootForPointGame.Instance().SetPreSelectIndex2(pick);
            }
        }
    }

    /// <summary>
    /// A pre-selection bar of TItem picks; UIPointUserBar and Game5's UIGame5UserBar. Visible at
    /// local Y 0, hidden at -110, as the turn bar.
    /// </summary>
    public abstract class UIPointUserBar<TItem> : MonoBehaviour where TItem : Component
    {
        [SerializeField] private RectTransform mBarRoot;
        [SerializeField] private TItem[] mItems;

        /// <summary>Which picks each bar mode offers (see EditerSetMaxChip).</summary>
        private static readonly int[][] ModeItems =
        {
            new[] { 2, 3, 4 },
            new[] { 1, 5, 6 },
            new[] { 1, 6 },
        };

        private int mMode;
        private Tween mMoveTween;

        private void OnEnable()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                Button button = mItems[i].GetComponent<Button>();
                if (button != null)
                {
                    int pick = i + 1;
                    button.onClick.AddListener(() => OnItemClick(pick));
                }
            }
        }

        private void OnDisable()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                Button button = mItems[i].GetComponent<Button>();
                if (button != null)
                {
                    button.onClick.RemoveAllListeners();
                }
            }
        }

        /// <summary>
        /// The bar for the local seat: 0 when it has already put in the most this turn (check
        /// picks), 1 when it is behind but can cover (call picks), 2 when covering takes all its
        /// chips (fold or all in). The bar slides in with the picks of that mode.
        /// </summary>
        public void EditerSetMaxChip(int mode)
        {
            if (mode != mMode)
            {
                // The picks of another mode no longer apply.
                ClearPick();
            }
            mMode = Mathf.Clamp(mode, 0, ModeItems.Length - 1);
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].gameObject.SetActive(System.Array.IndexOf(ModeItems[mMode], i + 1) >= 0);
            }
            Move(0f);
        }

        /// <summary>The bar slides in with the current picks.</summary>
        protected void ShowBar()
        {
            EditerSetMaxChip(mMode);
        }

        /// <summary>The bar slides out; the pick is kept for the turn bar.</summary>
        protected void HideBar()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                Deselect(mItems[i]);
            }
            Move(-110f);
        }

        /// <summary>The bar is hidden at once and holds no pick.</summary>
        protected void ResetBar()
        {
            ClearPick();
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
                mMoveTween = null;
            }
            if (mBarRoot != null)
            {
                mBarRoot.localPosition = new Vector3(mBarRoot.localPosition.x, -110f, mBarRoot.localPosition.z);
            }
        }

        protected abstract bool IsSelected(TItem item);

        /// <summary>The item is marked picked and plays its animation.</summary>
        protected abstract void Select(TItem item);

        protected abstract void Deselect(TItem item);

        /// <summary>The root's pre-select index.</summary>
        protected abstract void SetPick(int pick);

        private void OnItemClick(int pick)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            bool wasSelected = IsSelected(mItems[pick - 1]);
            ClearPick();
            if (!wasSelected)
            {
                Select(mItems[pick - 1]);
                SetPick(pick);
            }
        }

        protected void ClearPick()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                Deselect(mItems[i]);
            }
            SetPick(0);
        }

        private void Move(float y)
        {
            if (mBarRoot == null)
            {
                return;
            }
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
            }
            mMoveTween = mBarRoot.DOLocalMoveY(y, 0.4f).SetEase(Ease.OutQuad);
        }

        private void OnDestroy()
        {
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
            }
        }
    }
}
