using UnityEngine;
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
        public UIPointUserBar() : base(item => item.PlayAnimation(), pick => RootForPointGame.Instance().SetPreSelectIndex2(pick))
        {
        }

        /// <summary>A new hand: no pick.</summary>
        public void ClearLogData()
        {
            CheckCard();
        }
    }

    /// <summary>A pick of a pre-selection bar.</summary>
    public interface IUserBarItem
    {
        bool IsSelected();

        void Select();

        void Deselect();
    }

    /// <summary>
    /// A pre-selection bar of TItem picks; UIPointUserBar and Game5's UIGame5UserBar. Visible at
    /// local Y 0, hidden at -110, as the turn bar.
    /// </summary>
    public abstract class UIPointUserBar<TItem> : MonoBehaviour where TItem : Component, IUserBarItem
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

        /// <summary>A picked item's animation.</summary>
        private readonly System.Action<TItem> mPlayAnimation;
        /// <summary>Sets the root's pre-select index (0: no pick); the root lives as long as its bar.</summary>
        private readonly System.Action<int> mSetPick;
        private int mMode;
        private Tween mMoveTween;

        protected UIPointUserBar(System.Action<TItem> playAnimation, System.Action<int> setPick)
        {
            mPlayAnimation = playAnimation;
            mSetPick = setPick;
        }

        private void Start()
        {
            UGUIHelper.AddClickListeners(mItems, index => OnItemClick(index + 1));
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
                CheckCard();
            }
            mMode = Mathf.Clamp(mode, 0, ModeItems.Length - 1);
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].gameObject.SetActive(System.Array.IndexOf(ModeItems[mMode], i + 1) >= 0);
            }
            Move(0f);
        }

        /// <summary>The server's pre-selection: the bar slides in with the current picks.</summary>
        public void OnPreSelection(DominoProto.SC_SUBS_PRE_SELECTION preSelection)
        {
            EditerSetMaxChip(mMode);
        }

        /// <summary>The turn came or the hand ended: the bar slides out; the pick is kept for the turn bar.</summary>
        public void ExitPreSelect()
        {
            DeselectItems();
            Move(-110f);
        }

        /// <summary>Someone raised: a pick made before no longer holds.</summary>
        public void CheckCard()
        {
            DeselectItems();
            mSetPick(0);
        }

        /// <summary>Entering the room: the bar is hidden at once and holds no pick.</summary>
        public void InitUI()
        {
            CheckCard();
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

        private void DeselectItems()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].Deselect();
            }
        }

        private void OnItemClick(int pick)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            bool wasSelected = mItems[pick - 1].IsSelected();
            CheckCard();
            if (!wasSelected)
            {
                mItems[pick - 1].Select();
                mPlayAnimation(mItems[pick - 1]);
                mSetPick(pick);
            }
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
