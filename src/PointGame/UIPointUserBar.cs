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
    public class UIPointUserBar : MonoBehaviour
    {
        /// <summary>Visible at local Y 0, hidden at -110, as the turn bar.</summary>
        [SerializeField] private RectTransform mBarRoot;
        [SerializeField] private UIPointUserBarItem[] mItems;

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
            Move(0f, 0.4f);
        }

        /// <summary>The server's pre-selection: the bar is shown with the current picks.</summary>
        public void OnPreSelection(DominoProto.SC_SUBS_PRE_SELECTION preSelection)
        {
            EditerSetMaxChip(mMode);
        }

        /// <summary>The turn came or the hand ended: the bar slides out; the pick is kept for the turn bar.</summary>
        public void ExitPreSelect()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].Deselect();
            }
            Move(-110f, 0.4f);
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

        private void OnItemClick(int pick)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            bool wasSelected = mItems[pick - 1].IsSelected();
            ClearPick();
            if (!wasSelected)
            {
                mItems[pick - 1].Select();
                mItems[pick - 1].PlayAnimation();
                SetPick(pick);
            }
        }

        private void ClearPick()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].Deselect();
            }
            SetPick(0);
        }

        private static void SetPick(int pick)
        {
            if (RootForPointGame.Instance() != null)
            {
                RootForPointGame.Instance().SetPreSelectIndex2(pick);
            }
        }

        private void Move(float y, float time)
        {
            if (mBarRoot == null)
            {
                return;
            }
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
            }
            mMoveTween = mBarRoot.DOLocalMoveY(y, time).SetEase(Ease.OutQuad);
        }

        private void OnDestroy()
        {
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
            }
            mBarRoot = null;
            mItems = null;
        }
    }
}
